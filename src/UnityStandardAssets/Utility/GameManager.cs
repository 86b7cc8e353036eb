/*
 * Sets up a farm mission scene from saved PlayerPrefs and handles the mission UI buttons. Start
 * reads the "Missions" number to choose which car (Player or Player2) goes to which spawn, which
 * path marker and props appear, and which camera script runs. It then mounts any owned implements
 * when switchcar is "false". Update watches StaticVariables.moneyincrease, which LastRound raises,
 * pays the reward once and opens the completion panel. It also stores coins, the completed count
 * and switchcar in fields that cross_btnclicked writes back after wiping the prefs. The button
 * handlers freeze or release the active car's Rigidbody through isKinematic, and switchcar names
 * which car is active.
 */
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 618,1692

namespace UnityStandardAssets.Utility
{
    public class GameManager : MonoBehaviour
    {
        /// <summary>
        /// Shown only while the completion panel is up: Update turns these on and cross_btnclicked
        /// turns them off again.
        /// </summary>
        public GameObject ads;
        public GameObject AdsCamera;
        public GameObject rccCanvas;
        /// <summary>
        /// Indexed by mission number, so slot n holds the panel for mission n. The -1 mode uses
        /// slot 11, so at least 12 entries are needed.
        /// </summary>
        public GameObject[] Mission;
        public GameObject Vegetationslider;
        public GameObject Redspot;
        public GameObject Bluelight;
        public GameObject SpawnPoint;
        public GameObject Taskcompletepanel;
        public GameObject FuelSlider;      
        public GameObject Plow;
        public GameObject Seeder;
        public GameObject WheatHeader;
        public GameObject Trolley;
        /// <summary>
        /// The _copy objects are the unmounted implements. Start hides a copy and shows the mounted
        /// version and its Magnet_ object when that implement's pref is 1.
        /// </summary>
        public GameObject Plow_copy;
        public GameObject Seeder_copy;
        public GameObject WheatHeader_copy;
        public GameObject Trolley_copy;
        public GameObject Magnet_plow;
        public GameObject Magnet_Seeder;
        public GameObject Magnet_WheatHeader;
        public GameObject Magnet_trolly;
        public GameObject Controller;
        public GameObject switch_btn;
        public GameObject Spawnpoint_trolley;
        public Text Coins;
        /// <summary>
        /// Start indexes Showpath up to 10 and Spawn up to 5, so both arrays need at least that
        /// many entries.
        /// </summary>
        public GameObject[] Showpath;
        public GameObject[] Spawn;
        public AudioSource GameSound;
        public AudioSource TypeSound;
        public GameObject Touchpad;
        public GameObject Civilian;
        public GameObject trailer;
        public GameObject food;
        public GameObject camera_btn;
        public GameObject Spawnpoint;
        public GameObject Spawnpoint2;

        /// <summary>
        /// Found by tag in Start. Each car needs an RCC_CarControllerV3 and a Rigidbody in its
        /// children, because Update reads the controllers every frame.
        /// </summary>
        GameObject Player;
        GameObject Player2;
        /// <summary>
        /// camwork and cam are fetched the same way from the RCC-tagged object. Only camwork gets
        /// the per-implement distance and height.
        /// </summary>
        RCCCarCamera camwork;
        /// <summary>
        /// Snapshots taken in Update when a mission ends, so cross_btnclicked can restore them
        /// after PlayerPrefs.DeleteAll.
        /// </summary>
        int temp_coins;
        int temp_gamecomplete;
        string temp_switch;
        bool trigger=true;
        private RCCCarCamera cam;
        void Start()
        {
            // Only the mission-complete path in Update turns the ads camera on.
            AdsCamera.SetActive(false);
            Player = GameObject.FindGameObjectWithTag("Player");
            Player2 = GameObject.FindGameObjectWithTag("Player2");
            camwork = GameObject.FindGameObjectWithTag("RCC").GetComponentInChildren<RCCCarCamera>();
			// By default RCCCarCamera drives the view and SmoothFollow is off; only the -1 branch
			// below reverses this.
			GameObject.FindGameObjectWithTag("RCC").GetComponentInChildren<RCCCarCamera>().enabled = true;
			GameObject.FindGameObjectWithTag("RCC").GetComponentInChildren<SmoothFollow>().enabled = false;
           

            // All three copies start without their label; only Plow_copy's label is switched,
            // below.
            WheatHeader_copy.GetComponentInChildren<ProAboveDisplay>().enabled = false;
            Seeder_copy.GetComponentInChildren<ProAboveDisplay>().enabled = false;
            Trolley_copy.GetComponentInChildren<ProAboveDisplay>().enabled = false;


            cam = GameObject.FindGameObjectWithTag("RCC").GetComponentInChildren<RCCCarCamera>();

            if (PlayerPrefs.GetInt("Missions") == 0)
            {
                FuelSlider.SetActive(true);
            }
            else
            {
                FuelSlider.SetActive(true);
            }

			// Plow_copy's label shows only during mission 0.
			if(PlayerPrefs.GetInt("Missions")!=0)
				Plow_copy.GetComponentInChildren<ProAboveDisplay>().enabled = false;
			else
				Plow_copy.GetComponentInChildren<ProAboveDisplay>().enabled = true;
			

            // Missions 8 and 9 get their extra props here. The placement chain below handles them
            // too.
            if (PlayerPrefs.GetInt("Missions") == 8)
            {
                GameSound.Play();
                Redspot.SetActive(true);
            }
            if (PlayerPrefs.GetInt("Missions") == 9)
            {
                GameSound.Play();
                trailer.SetActive(true);
                food.SetActive(true);
                Bluelight.SetActive(true);
            }

            // At most one branch runs per mission value. Values outside 0 to 9 and -1 leave both
            // cars where the scene placed them. Mission 0 gives control to Player and takes it
            // from Player2.
            if (PlayerPrefs.GetInt("Missions") == 0)
            {
                FuelSlider.SetActive(true);
                Showpath[0].SetActive(true);
                Civilian.SetActive(false);

                Player.GetComponentInChildren<RCC_CarControllerV3>().enabled = true;
                Player2.GetComponentInChildren<RCC_CarControllerV3>().enabled = false;
                GameObject.FindGameObjectWithTag("RCC").GetComponentInChildren<RCCCarCamera>().enabled = true;
				GameObject.FindGameObjectWithTag("RCC").GetComponentInChildren<SmoothFollow>().enabled = false;

            }
            else if (PlayerPrefs.GetInt("Missions") == 1 || PlayerPrefs.GetInt("Missions") == 2)
            {
                GameSound.Play();                
                 Showpath[1].SetActive(true);
                Player.transform.position = Spawn[0].transform.position;
                Player.transform.rotation = Spawn[0].transform.rotation;
            }
            else if (PlayerPrefs.GetInt("Missions") == 4)
            {
                GameSound.Play();                
                Showpath[3].SetActive(true);
                Player.transform.position = Spawn[2].transform.position;
                Player.transform.rotation = Spawn[2].transform.rotation;
            }
            else if(PlayerPrefs.GetInt("Missions")==6)
            {
                GameSound.Play();
                Showpath[6].SetActive(true);
                Player.transform.position = Spawn[3].transform.position;
                Player.transform.rotation = Spawn[3].transform.rotation;
            }
            else if (PlayerPrefs.GetInt("Missions") == 3)
            {
                GameSound.Play();               
                 Player.transform.position = Spawn[1].transform.position;
                Player.transform.rotation = Spawn[1].transform.rotation;
                Showpath[2].SetActive(true);
            }
            else if(PlayerPrefs.GetInt("Missions")==5)
            {
                // Missions 5 and 7 place Player2, the car that MissionObjective_done hands control
                // to in mission 5 and takes it back from in mission 7.
                GameSound.Play();
                Showpath[4].SetActive(true);
                Player2.transform.position = Spawn[1].transform.position;
                Player2.transform.rotation = Spawn[1].transform.rotation;
            }
            else if(PlayerPrefs.GetInt("Missions")==7)
            {
                GameSound.Play();
                Player2.transform.position = SpawnPoint.transform.position;
                Player2.transform.rotation = SpawnPoint.transform.rotation;
                Showpath[5].SetActive(true);
            }
            else if (PlayerPrefs.GetInt("Missions") == 8)
            {
                GameSound.Play();
                Player2.transform.position = SpawnPoint.transform.position;
                Player2.transform.rotation = SpawnPoint.transform.rotation;
                Player.transform.position = Spawn[4].transform.position;
                Player.transform.rotation = Spawn[4].transform.rotation;       
                Showpath[8].SetActive(true);
            }
            else if (PlayerPrefs.GetInt("Missions") == 9)
            {
                GameSound.Play();
                Player.transform.position = Spawn[5].transform.position;
                Player.transform.rotation = Spawn[5].transform.rotation;
                Showpath[9].SetActive(true);
            }
            else if(PlayerPrefs.GetInt("Missions") == -1)
            {
                FuelSlider.SetActive(false);
                Civilian.SetActive(true);
                Controller.SetActive(false);
                Showpath[10].SetActive(true);
				GameObject.FindGameObjectWithTag("RCC").GetComponentInChildren<RCCCarCamera>().enabled = false;
				GameObject.FindGameObjectWithTag("RCC").GetComponentInChildren<SmoothFollow>().enabled = true;

                Mission[11].SetActive(true);
            }
            
            // Implements are mounted only when the main car is active. Each camera setting
            // overwrites the one before, so the last owned implement wins: with Plow and Trolley
            // both 1, the result is distance 38 and height 14. WheatHeader is checked only when
            // Trolley is not 1, and it leaves the camera as already set.
            if (PlayerPrefs.GetString ("switchcar") == "false") {
                if (PlayerPrefs.GetInt ("Plow") == 1) {
                    Plow_copy.SetActive (false);
                    Plow.SetActive (true);
                    Magnet_plow.SetActive (true);
                    camwork.distance = 27f;
                    camwork.height = 13f;

                }

                if (PlayerPrefs.GetInt ("Seeder") == 1) {
                    Seeder_copy.SetActive (false);
                    Seeder.SetActive (true);
                    Magnet_Seeder.SetActive (true);
                    camwork.distance = 30f;
                    camwork.height = 12f;
                }

                if (PlayerPrefs.GetInt ("Trolley") == 1) {
                    Trolley_copy.SetActive (false);
                    Magnet_trolly.SetActive (true);
                    Trolley.SetActive (true);
                    camwork.distance = 38f;
                    camwork.height = 14f;
                }
                else if (PlayerPrefs.GetInt ("WheatHeader") == 1) {
                    WheatHeader_copy.SetActive (false);
                    WheatHeader.SetActive (true);
                    Magnet_WheatHeader.SetActive (true);
                }
            }

            // Runs after the mission setup above. On a fresh install every missing key reads as 0,
            // so that setup has already taken the mission 0 path. The value 3 marks the reset as
            // done; any other stored value reruns it, zeroing mission progress, fuel, animals and
            // implements.
            if (PlayerPrefs.GetInt("FirstRun")!=3)
            {
                PlayerPrefs.SetInt("FirstRun",3);
                PlayerPrefs.SetInt("Fuel", 100);
                PlayerPrefs.SetInt("Fuel2", 100);
                PlayerPrefs.SetInt("Missions",0);
                PlayerPrefs.SetString("Seed","Null");
                PlayerPrefs.SetInt("Chicken", 0);
                PlayerPrefs.SetInt("Cow", 0);
                PlayerPrefs.SetInt("Pig", 0);
                PlayerPrefs.SetInt("Goat", 0);
                PlayerPrefs.SetInt("SpecialChicken", 0);
                PlayerPrefs.SetInt("Peacock", 0);
                PlayerPrefs.SetInt("count_chickenbought", 0);
                PlayerPrefs.SetInt("count_cowbought", 0);
                PlayerPrefs.SetInt("count_pigbought", 0);
                PlayerPrefs.SetInt("count_goatbought", 0);              
                PlayerPrefs.SetInt("count_specialchickenbought", 0);
                PlayerPrefs.SetInt("count_peacockbought", 0);
                PlayerPrefs.SetInt("Plow",0);
                PlayerPrefs.SetInt("Trolley", 0);
                PlayerPrefs.SetInt("Seeder", 0);
                PlayerPrefs.SetInt("WheatHeader", 0);
                PlayerPrefs.SetInt("ActiveCar", 0);

            }
            // Missions is read again after a possible reset. In mission 0 the main car stays
            // frozen behind the Mission[0] panel until MissionObjective_done releases it.
            if (PlayerPrefs.GetInt("Missions") == 0)
            {
                Player.GetComponentInChildren<Rigidbody>().isKinematic = true;
                Mission[PlayerPrefs.GetInt("Missions")].SetActive(true);               
                 Vegetationslider.SetActive(false);
            }
        }


        void Update()
        {

            if (Input.GetKeyDown(KeyCode.H)) // To Reset Data, Just for testing purposes
            {
                PlayerPrefs.DeleteAll();
                Debug.Log("PlayerPrefs.DeleteAll ()");
            }
            // If both controllers are enabled, the second check runs last, so the camera button
            // ends up shown.
            if (Player2.GetComponentInChildren<RCC_CarControllerV3>().enabled)
            {
                camera_btn.SetActive(false);
            }
            if (Player.GetComponentInChildren<RCC_CarControllerV3>().enabled)
            {
                camera_btn.SetActive(true);
            }

           
            if (PlayerPrefs.GetInt("Missions") == 8 && trigger)
            {
                trigger = false;
            }
           
            // LastRound sets this flag. Clearing it inside the same block means the 500 coins are
            // paid once per raise: 1200 becomes 1700. temp_gamecomplete is GameComplete plus one,
            // for example 2 becomes 3, and it is only saved when cross_btnclicked runs.
            if (StaticVariables.moneyincrease == true)
            {
                PlayerPrefs.SetInt("Coins", (PlayerPrefs.GetInt("Coins") + 500));
                Coins.text = PlayerPrefs.GetInt("Coins").ToString();
                temp_coins = PlayerPrefs.GetInt("Coins");
                temp_gamecomplete = (PlayerPrefs.GetInt("GameComplete") + 1);
                temp_switch = PlayerPrefs.GetString("switchcar");
                Taskcompletepanel.SetActive(true);
                admob.Admob.Instance().removeBanner("defaultBanner");
                // The canvas renders through a camera while AdsCamera is on; cross_btnclicked
                // switches it back to ScreenSpaceOverlay.
                rccCanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
                AdsCamera.SetActive(true);
                ads.SetActive(true);
                StaticVariables.moneyincrease = false;
                if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)

                {
                    LanteVexADS.LevelCompletedAD();
                }
                // Resets the stored mission to 0 for the next load, and rewrites switchcar from
                // the snapshot taken above.
                PlayerPrefs.SetInt("Missions", 0);
                PlayerPrefs.SetString("switchcar", temp_switch);
            }
        }

        /// <summary>
        /// Freezes whichever car switchcar names, then opens the panel for the current mission
        /// number, so Mission needs an entry at that index. MissionObjective_done releases the car
        /// again.
        /// </summary>
        public void MissionObjective()
        {
            if (PlayerPrefs.GetString("switchcar") == "false")
            {
                Player.GetComponentInChildren<Rigidbody>().isKinematic = true;
            }
            else
            {
                Player2.GetComponentInChildren<Rigidbody>().isKinematic = true; ;
            }
            Mission[PlayerPrefs.GetInt("Missions")].SetActive(true);
        }

        /// <summary>
        /// Sets switchcar for the current mission, then releases the car it names. Mission 0 forces
        /// the main car. Mission 5 hands control to Player2, parks Player at Spawnpoint and hides
        /// both buttons. Mission 7 hands control back and parks Player2 at Spawnpoint2. Other
        /// missions keep the saved switchcar.
        /// </summary>
        public void MissionObjective_done()
        {
            if (PlayerPrefs.GetInt("GameComplete") >= 0 && PlayerPrefs.GetInt("Missions") == 0)
            {
                PlayerPrefs.SetString("switchcar", "false");
            }
            if (PlayerPrefs.GetInt("GameComplete") >= 0 && PlayerPrefs.GetInt("Missions") == 5)
            {              
                PlayerPrefs.SetString("switchcar", "true");
                Player2.GetComponentInChildren<RCC_CarControllerV3>().enabled = true;
                Player.GetComponentInChildren<RCC_CarControllerV3>().enabled = false;
                Player2.GetComponent<RCC_CarControllerV3>().canControl = true;
                switch_btn.SetActive(false);
                camera_btn.SetActive(false);
                Player.transform.position = Spawnpoint.transform.position;
                Player.transform.rotation = Spawnpoint.transform.rotation;
            }
            if (PlayerPrefs.GetInt("GameComplete") >= 0 && PlayerPrefs.GetInt("Missions") == 7)
            {
                PlayerPrefs.SetString("switchcar", "false");
                Player.GetComponentInChildren<RCC_CarControllerV3>().enabled = true;
                Player2.GetComponentInChildren<RCC_CarControllerV3>().enabled = false;
                Player.GetComponent<RCC_CarControllerV3>().canControl = true;
                switch_btn.SetActive(false);
                camera_btn.SetActive(true);
                Player2.transform.position = Spawnpoint2.transform.position;
                Player2.transform.rotation = Spawnpoint2.transform.rotation;
            }
            // switchcar is read after the writes above, so the car that gets released is the one
            // just chosen.
            if (PlayerPrefs.GetString("switchcar") == "false")
            {
                Player.GetComponentInChildren<Rigidbody>().isKinematic = false;
                GameSound.Play();
                TypeSound.Stop();
            }
            else
            {
                Player2.GetComponentInChildren<Rigidbody>().isKinematic = false;
                GameSound.Play();
                TypeSound.Stop();
            }
        }

        /// <summary>
        /// Acts only in mission 0: it reopens the Mission[0] panel and unpauses the AudioListener.
        /// </summary>
        public void Instructions_btnpressed()
        {
            if (PlayerPrefs.GetInt("Missions") == 0)
            {                
                Mission[0].SetActive(true);
                AudioListener.pause = false;
            }

        }

        /// <summary>
        /// Refreshes the coin text, releases the active car and resets timeScale to 1 to undo a
        /// pause.
        /// </summary>
        public void ShowADD()
        {
            Coins.text = PlayerPrefs.GetInt("Coins").ToString();
            GameSound.Play();
            if (PlayerPrefs.GetString("switchcar") == "false")
            {
                Player.GetComponentInChildren<Rigidbody>().isKinematic = false;
            }
            else
            {
                Player2.GetComponentInChildren<Rigidbody>().isKinematic = false;
            }
            Time.timeScale = 1;
        }
        /// <summary>
        /// Wipes all saved data except coins, the completed count and switchcar, then reloads the
        /// scene. The lines after LoadScene still run this frame, because the load takes effect
        /// only at the end of it.
        /// </summary>
        public void cross_btnclicked()
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("Coins", temp_coins);
            PlayerPrefs.SetInt("GameComplete", temp_gamecomplete);
            PlayerPrefs.SetString("switchcar", temp_switch);
            // Always releases Player, whatever switchcar holds.
            Player.GetComponentInChildren<Rigidbody>().isKinematic = false;
            StaticVariables.moneyincrease = false;

            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

            // Undoes the canvas, camera and ads changes made in Update when the mission ended.
            rccCanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
            AdsCamera.SetActive(false);
            ads.SetActive(false);
            GameSound.Play();
            // The banner returns only when ADSUNLOCK is not 1, the same condition the other ad
            // calls use.
            if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
            {
                admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_LEFT, 0, "defaultBanner");
            }
        }

        public void Cross_walkingplayer()
        {
            // Restores the Touchpad and always releases Player, never Player2.
            Touchpad.SetActive(true);           
            GameSound.Play();
            Player.GetComponentInChildren<Rigidbody>().isKinematic = false;
        }

        public void Crossbtn_Shop()
        {          
            // Closes the shop: resets timeScale to 1 and releases whichever car switchcar names.
            Time.timeScale = 1;
            GameSound.Play();
            if (PlayerPrefs.GetString("switchcar") == "false")
            {
                Player.GetComponentInChildren<Rigidbody>().isKinematic = false;
            }
            else
            {
                Player2.GetComponentInChildren<Rigidbody>().isKinematic = false;
            }
        }

    }
}
