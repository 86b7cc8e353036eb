/*
 * Handles hitching and unhitching a plow. A loose plow model swaps itself for the attached model
 * OriginalPlowMachine when a "Connector" collider touches it, and the unhitch button swaps them
 * back. The hitch state is stored as the Plow key in PlayerPrefs. During mission 0, a hitch also
 * advances the mission.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlowMachine : MonoBehaviour {

    public GameObject Unattach_btn;
    public GameObject OriginalPlowMachine;
    public GameObject Instruction;
    public GameObject VegetationSlider;
    public GameObject[] Showpath;

    private Rigidbody player;
    private RCCCarCamera camwork;

    void Start ()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Rigidbody>();
        camwork = GameObject.FindGameObjectWithTag("RCC").GetComponentInChildren<RCCCarCamera>();
    }
	
	void Update () {
		
	}

    /// <summary>
    /// If the mission is 0 but a seeder or trolley is hitched, the first branch still matches and
    /// does nothing, so the else-if never runs.
    /// </summary>
    private void OnTriggerEnter(Collider Other)
    {
        // In mission 0 the first hitch also advances Missions to 1, switches the path markers,
        // freezes the player while the instruction shows and stores Plow = 1. Later hitches
        // swap models and the camera and store Plow = 1.
        if(Other.tag == "Connector" && PlayerPrefs.GetInt("Missions") == 0)
        {
            if(PlayerPrefs.GetInt("Seeder") != 1 && PlayerPrefs.GetInt("Trolley") != 1)
            {
                GetComponentInParent<ProAboveDisplay>().enabled = false;
                transform.parent.gameObject.SetActive(false);
                OriginalPlowMachine.SetActive(true);
                Unattach_btn.SetActive(true);
                Showpath[0].SetActive(false);
                Showpath[1].SetActive(true);
                PlayerPrefs.SetInt("Missions", 1);
                camwork.distance = 27;
                camwork.height = 13;
                VegetationSlider.SetActive(true);
                player.isKinematic = true;
                Instruction.SetActive(true);
                PlayerPrefs.SetInt("Plow", 1);
            }

            
        }
      else if (Other.tag == "Connector" && PlayerPrefs.GetInt("Seeder") != 1 && PlayerPrefs.GetInt("Trolley") != 1)
        {
            transform.parent.gameObject.SetActive(false);
            OriginalPlowMachine.SetActive(true);
            Unattach_btn.SetActive(true);
            camwork.distance = 27;
            camwork.height = 13;
            VegetationSlider.SetActive(true);
            PlayerPrefs.SetInt("Plow", 1);
        }
    }
  
    /// <summary>
    /// Puts the loose plow back where the attached one was, restores the camera to 20/10 and clears
    /// the Plow key.
    /// </summary>
    public void Unattach_btnclicked()
    {
        Unattach_btn.SetActive(false);
        transform.parent.gameObject.SetActive(true);
        // The trigger is disabled before the loose plow reappears at the connector's spot. This
        // keeps it from sensing the connector right away and re-hitching.
        gameObject.GetComponentInChildren<BoxCollider>().enabled = false;
        StartCoroutine(Enableboxcollider());
        transform.parent.position = OriginalPlowMachine.transform.position;
        transform.parent.rotation = OriginalPlowMachine.transform.rotation;
        OriginalPlowMachine.SetActive(false);
        camwork.distance = 20;
        camwork.height = 10;
        PlayerPrefs.SetInt("Plow", 0);
    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, so while the game is paused the 8-second wait does not
    /// advance.
    /// </summary>
    IEnumerator Enableboxcollider()
    {

         yield return new WaitForSeconds(8);
         gameObject.GetComponentInChildren<BoxCollider>().enabled = true;
    }
}
