/*
 * Attaches a header to the object tagged Player2 on contact and detaches it on a button press. On
 * trigger, this object hides itself, the toucher's first child appears, and the saved WheatHeader
 * flag is set; at mission step 5 it also advances the mission to 6 and swaps the path markers.
 * Unattach_btnclicked restores it at WheatHeaderCopy's pose and turns the collider off for eight
 * seconds so it does not reattach at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Utility;


public class WheatHeader : MonoBehaviour
{
	public GameObject Unattach_btn;
	public GameObject instruction;
	public GameObject WheatHeaderCopy;
	public GameObject HarvstMAchine;
	public GameObject[] Showpath;
	public AudioSource GameSound;
	Rigidbody Player2;
	
    // Start is called before the first frame update
    void Start()
    {
		Player2 = GameObject.FindGameObjectWithTag("Player2").GetComponentInChildren<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
	void OnTriggerEnter(Collider Other)
	{
		if(Other.tag=="Player2")
		{
			gameObject.SetActive(false);
			Other.transform.GetChild(0).gameObject.SetActive(true);
			Unattach_btn.SetActive(true);
			PlayerPrefs.SetInt("WheatHeader",1);
		}
		// Runs after the first block, which has already hidden this object; for step 5 the shared
		// steps repeat.
		if(Other.tag=="Player2" && PlayerPrefs.GetInt("Missions")==5)
		{
			HarvstMAchine.GetComponentInChildren<ProAboveDisplay>().enabled= false;
		    gameObject.SetActive(false);
			Other.transform.GetChild(0).gameObject.SetActive(true);
			Unattach_btn.SetActive(true);
			instruction.SetActive(true);
			GameSound.Stop();
			PlayerPrefs.SetInt("Missions",6);
		    Player2.isKinematic= true;
			PlayerPrefs.SetInt("WheatHeader",1);
			Showpath[0].SetActive(false);
		    Showpath[1].SetActive(true);
		}
	}
	public void Unattach_btnclicked()
	{
		Unattach_btn.SetActive(false);
		gameObject.SetActive(true);
		gameObject.GetComponentInChildren<BoxCollider>().enabled= false;
		StartCoroutine(Enableboxcollider());
		transform.position= WheatHeaderCopy.transform.position;
		transform.rotation= WheatHeaderCopy.transform.rotation;
		WheatHeaderCopy.SetActive(false);
		PlayerPrefs.SetInt("WheatHeader",0);
	}
	IEnumerator Enableboxcollider()
	{
		yield return new WaitForSeconds(8);
		gameObject.GetComponentInChildren<BoxCollider>().enabled= true;
	}
}
