using UnityEngine;


public class Camerarotate : MonoBehaviour {

	// Use this for initialization
	void Start () {	
	
	}
	
	// Update is called once per frame
	void Update () {
		// Each frame, the axis value turns the camera by that many degrees about its local Y axis.
		transform.Rotate (0,TouchControlsKit.InputManager.GetAxis("cam","Horizontal"),0);
	}
}
