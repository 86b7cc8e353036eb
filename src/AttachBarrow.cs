/*
 * Lets the player hitch a barrow by driving into this object's trigger when the Seeder and Plow
 * flags in PlayerPrefs are not 1. On a hitch it hides itself, shows a carried copy and an unattach
 * button, pulls the chase camera back and sets Trolley to 1. During mission 7 a second block also
 * runs, which moves to mission 8, freezes the player and swaps the path markers.
 * Unattach_btnclicked undoes the hitch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AttachBarrow : MonoBehaviour {
	public GameObject Unattach_btn;
	public GameObject instruction;
	public GameObject BarrowCopy;
	public GameObject Redlight;
	public GameObject TrolleyMachine;
	public GameObject[] Showpath;
	public AudioSource GameSound;
	private Rigidbody Player;
	private bool trigger;
	private RCCCarCamera camwork;

	// Use this for initialization
	void Start () {
		// Start needs objects tagged Player and RCC in the scene, and both lookups run only once.
		Player = GameObject.FindGameObjectWithTag ("Player").GetComponentInChildren<Rigidbody> ();
		camwork = GameObject.FindGameObjectWithTag ("RCC").GetComponentInChildren<RCCCarCamera> ();
		trigger = true;
	}
	
	// Update is called once per frame
	void Update () {

	}


	void OnTriggerEnter(Collider Other){
		if (Other.tag == "Player" && PlayerPrefs.GetInt ("Seeder") != 1 && PlayerPrefs.GetInt ("Plow") != 1) {

			this.gameObject.SetActive (false);
			BarrowCopy.SetActive (true);
			Unattach_btn.SetActive (true);

			camwork.distance = 38;
			camwork.height = 14;
			PlayerPrefs.SetInt ("Trolley", 1);
		}

		if (Other.tag == "Player" && PlayerPrefs.GetInt ("Missions") == 7 && PlayerPrefs.GetInt ("Seeder") != 1 && PlayerPrefs.GetInt ("Plow") != 1) {
			this.gameObject.SetActive (false);
			BarrowCopy.SetActive (true);
			Unattach_btn.SetActive (true);
			instruction.SetActive (true);
			GameSound.Stop ();
			PlayerPrefs.SetInt ("Missions", 8);
			Showpath [0].SetActive (false);
			Showpath [1].SetActive (true);
			TrolleyMachine.GetComponentInChildren<ProAboveDisplay> ().enabled = false;
			Redlight.SetActive (true);
			Player.isKinematic = true;

			camwork.distance = 38;
			camwork.height = 14;
			PlayerPrefs.SetInt ("Trolley", 1);
		}
	}

	public void Unattach_btnclicked(){
		Unattach_btn.SetActive (false);
		// The object must be active again before StartCoroutine is called. Its collider stays off
		// for 8 seconds so the barrow is not rehitched while it still overlaps the player.
		this.gameObject.SetActive (true);
		this.gameObject.GetComponentInChildren<BoxCollider> ().enabled = false;
		StartCoroutine (Enableboxcollider ());
		this.transform.position = BarrowCopy.transform.position;
		this.transform.rotation = BarrowCopy.transform.rotation;
		BarrowCopy.SetActive (false);
		camwork.distance = 20;
		camwork.height = 10;
		PlayerPrefs.SetInt ("Trolley", 0);
	}

	IEnumerator Enableboxcollider(){	
		yield return new WaitForSeconds (8f);
		this.gameObject.GetComponentInChildren<BoxCollider> ().enabled = true;
	}
}
