/*
 * Switches the player from walking to driving. A Civilian-tagged collider entering the trigger
 * shows the get-in prompt, and GetIn hands over to the vehicle camera, enables vehicle control,
 * resets the mission counter and swaps the on-screen UI.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;
using UnityEngine.UI;
 
namespace UnityStandardAssets.Utility
{
    public class TractorPlay : MonoBehaviour
    {
		public GameObject Player;
		public GameObject Civilian;
		public GameObject Getincar;
		GameObject camwork;
		public GameObject instruction;
		public GameObject Controller;
		public GameObject Showpath;
		public GameObject Showpath_previous;
		public GameObject Touchpad;
		public GameObject FuelSlider;
		public AudioSource GameSound;
		
        // Start is called before the first frame update
        void Start()
        {
		   // Tag lookups replace any Inspector value of Player; both objects must exist before
		   // GetIn runs.
		   Player =  GameObject.FindGameObjectWithTag("Player");
		   camwork =  GameObject.FindGameObjectWithTag("RCC");
		   
        }

        // Update is called once per frame
        void Update()
		{
		
		}
		void OnTriggerEnter(Collider Other)
		{
			if(Other.tag =="Civilian")
			{
				Getincar.SetActive(true);
			}
        }
		public void GetIn()
		{
		 GameSound.Stop();
		 
		 camwork.GetComponentInChildren<SmoothFollow>().enabled= false;
		 camwork.GetComponentInChildren<RCCCarCamera>().enabled= true;
		 Player.GetComponentInChildren<RCC_CarControllerV3>().canControl=true;
		 Civilian.SetActive(false);
		 FuelSlider.SetActive(true);
		 // Resets the saved mission step to 0, which other triggers read (ShowWay checks 3 and 7).
		 PlayerPrefs.SetInt("Missions",0);
		 instruction.SetActive(true);
		 Controller.SetActive(true);
		 Showpath.SetActive(true);
		 Showpath_previous.SetActive(false);
		 Getincar.SetActive(false);
		 Touchpad.SetActive(false);
		}
	}
}
