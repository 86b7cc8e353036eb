using UnityEngine;
using UnityEngine.UI;

public class Clearfield : MonoBehaviour {

	public Slider Vegetationslider; 
	private bool trigger;

	// Use this for initialization
	void Start () {
		trigger = true;
	}
	
	// Update is called once per frame
	void Update () {
		// This is one-shot: once the bar passes 85 the object hides itself and stops checking.
		if (trigger && Vegetationslider.value > 85) {
			if (Input.GetKeyDown (KeyCode.Z)) {
				Vegetationslider.value = 90f;
				Debug.Log ("Done vegetation;");
			}
			this.gameObject.SetActive (false);
			trigger = false;
		}
	}
}
