using UnityEngine;

public class Scroll_Mapping : MonoBehaviour
{
	private float Offset;
	public float ScrollSpeed= 5;
    // Update is called once per frame
    void Update()
    {
        // Offset grows without limit; at ScrollSpeed 5 it rises by 5 texture units each second.
        Offset += (Time.deltaTime * ScrollSpeed);
		// X stays at 0.01, so the texture scrolls only along its V axis.
		GetComponent<Renderer> ().material.mainTextureOffset = new Vector2 (0.01f,Offset);
    }
}
