/*
 * A trigger zone moves the player through missions 1 and 4. At mission 1 the player is frozen, the
 * mission becomes 2 and the plow button appears; at mission 4 the seed type panel opens with crop
 * locks set from GameComplete. The plow button tilts PlowMachine 6 degrees about its forward axis,
 * and any collider leaving the zone tilts it back.
 */
using UnityEngine;
using TouchControlsKit;

public class Detector : MonoBehaviour {
	public GameObject[] Instructions;
	public GameObject Plow_btn;
	public GameObject PlowMachine;
	public GameObject SeedTypePanel;
	public AudioSource Gamesound;
	public GameObject CornLock;
	public GameObject Sunflowerlock;
	private Rigidbody Player;
	private Rigidbody Player2;
	private bool once ;
	// Use this for initialization
	void Start () {
		Player = GameObject.FindGameObjectWithTag ("Player").GetComponentInChildren<Rigidbody> ();
		Player2 = GameObject.FindGameObjectWithTag ("Player2").GetComponentInChildren<Rigidbody> ();
		once = true;

	}

	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter(Collider Other){
		if (Other.tag == "Player" && PlayerPrefs.GetInt ("Missions") == 1) {
			Player.isKinematic = true;
			PlayerPrefs.SetInt ("Missions",2);
			// Missions is read after being set, so this shows Instructions[2], and the array needs
			// at least three entries.
			Instructions [PlayerPrefs.GetInt ("Missions")].SetActive (true);
			Plow_btn.SetActive (true);
			Gamesound.Stop ();
		}

		// once is reset only in Start, so the panel opens only on the first mission 4 entry per
		// scene load.
		if (Other.tag == "Player" && PlayerPrefs.GetInt ("Missions") == 4 && once == true) {
			SeedTypePanel.SetActive (true);

			// GameComplete 0 locks corn and sunflower, 1 locks only sunflower, and 2 or more unlocks both.
			if (PlayerPrefs.GetInt ("GameComplete") == 0) {
				CornLock.SetActive (true);
				Sunflowerlock.SetActive (true);
			} else if (PlayerPrefs.GetInt ("GameComplete") == 1) {
				CornLock.SetActive (false);
				Sunflowerlock.SetActive (true);
			} else if (PlayerPrefs.GetInt ("GameComplete") >= 2) {
				CornLock.SetActive (false);
				Sunflowerlock.SetActive (false);
			}
			Player.isKinematic = true;
			once = false;
		} 
	}

	public void  Plow_btnclicked(){
		this.PlowMachine.transform.Rotate(Vector3.forward*6);
		Plow_btn.SetActive (false);
		StaticVariables.plow = true;
	}

	void OnTriggerExit(Collider Other){
		this.PlowMachine.transform.Rotate (Vector3.back*6);

	}
}
