using UnityEngine;
using UnityEngine.UI;

public class TireRotation : MonoBehaviour
{
   
	public GameObject Referencetire;  
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
		// Copies world rotation, so this wheel matches Referencetire's orientation every frame.
		transform.rotation= Referencetire.transform.rotation;
    }
}
