/*
 * Each physics step reads the walk joystick: forward input plays walk and moves 0.2 units along
 * local z, otherwise idle plays, and sideways input turns by half the axis value in degrees.
 */
using TouchControlsKit;
using UnityEngine;

public class Character_Control : MonoBehaviour {
	public Animation CharacterAnim;
	private bool trigger;
	private bool once=true;

	// Use this for initialization
	void Start () {
		CharacterAnim = GetComponent<Animation> ();
	}
	void FixedUpdate()
	{
		if (InputManager.GetAxis("walk", "Vertical") > 0) {
			CharacterAnim.CrossFade ("walk", 0.15f);
			transform.Translate (0f, 0f, 0.20f);
		}

		if (InputManager.GetAxis ("walk", "Vertical") <= 0) {
			CharacterAnim.CrossFade ("idle", 0.1f);
		}

		if (InputManager.GetAxis ("walk", "Horizontal") > 0 || InputManager.GetAxis("walk","Horizontal")<0) {
			CharacterAnim.CrossFade ("walk", 0.15f);
			transform.Rotate (0f, InputManager.GetAxis("walk","Horizontal")/2, 0f);
		}

	} 
}
