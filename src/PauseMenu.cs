/*
 * Runs the in-game pause, settings, rescue and car-switching UI for a level with two drivable
 * vehicles, reading mission progress, unlocks and coins from PlayerPrefs. GamePaused and
 * SettingPanelSetActive freeze the game by setting Time.timeScale to 0 and swapping the music.
 * Resume, Restart, Home, Success and the three steering setters set it back to 1. SwitchCars moves
 * the canControl flag between the Player and Player2 vehicles, shows or hides the matching hitch
 * magnets, and writes the active car to the "switchcar" key. RescueCar reads that key to pick
 * which car to move. Ads are requested only while ADSUNLOCK is not 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using admob;

public class PauseMenu : MonoBehaviour {

    public GameObject PausedMenu = null;
    public GameObject EmergencyLanding = null;
    public GameObject Cam_btn;
    public GameObject Switch_btn;
    public GameObject Shop;
    public GameObject Magnet_plow;
    public GameObject magnet_trolly;
    public GameObject magnet_seeder;
    public GameObject magnet_wheatheader;
    public GameObject Spawnpoint;
    public GameObject Spawnpoint2;
    public GameObject SettingPanel;
    public GameObject Instruction;
    public GameObject unattachPanel;
    public GameObject Redspot;
    public GameObject Bluelight;
    public GameObject Sunflower;
    public GameObject Corn;
    public GameObject Wheat;
    public GameObject[] Showpath;
    public GameObject Trolley;
    public AudioSource PauseSound;
    public AudioSource GameSound;
    public AudioSource btnclickSound;
    public Text Coins;
    public GameObject Controller;
    public GameObject Pause_btn;
    public GameObject rccCanvas;
    public GameObject ads;
    public GameObject adsCamera;
    public GameObject failads;
    /// <summary>
    /// Found by tag in Start. Every method below assumes both tagged objects exist in the scene.
    /// </summary>
    private GameObject Player;
    private GameObject Player2;
    private RCCCarCamera cam;
    /// <summary>
    /// Makes the mission-5 respawn in SwitchCars happen only on the first switch after the scene
    /// loads.
    /// </summary>
    private bool trigger = true;

    void Start ()
    {
        adsCamera.SetActive(false);
        Player2 = GameObject.FindGameObjectWithTag("Player2");
        Player = GameObject.FindGameObjectWithTag("Player");
        cam = GameObject.FindGameObjectWithTag("RCC").GetComponentInChildren<RCCCarCamera>();
        // A Missions value of -1 locks both cars. Any other value lets only the Player vehicle
        // drive. Player's controller is looked up on a parent and Player2's on a child, so the two
        // objects sit at different depths of their hierarchies.
        if(PlayerPrefs.GetInt("Missions") == -1)
        {
            Player.GetComponentInParent<RCC_CarControllerV3>().canControl = false;
            Player2.GetComponentInChildren<RCC_CarControllerV3>().canControl = false;
        }
        else
        {
            Player.GetComponentInParent<RCC_CarControllerV3>().canControl = true;
            Player2.GetComponentInChildren<RCC_CarControllerV3>().canControl = false;
        }

        // Missions 5 and 6 allow switching cars and show the crop model that matches the stored
        // seed. An unknown or empty seed shows none of them.
        if(PlayerPrefs.GetInt("Missions") == 5 || PlayerPrefs.GetInt("Missions") == 6)
        {
            Switch_btn.SetActive(true);
            if(PlayerPrefs.GetString("Seed") == "Wheat")
            {
                Wheat.SetActive(true);
            }
            else if(PlayerPrefs.GetString("Seed") == "Corn")
            {
                Corn.SetActive(true);
            }
            else if(PlayerPrefs.GetString("Seed") == "Sunflower")
            {
                Sunflower.SetActive(true);
            }
        }

        if(PlayerPrefs.GetInt("ADSUNLOCK") != 1)
        {
            Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_LEFT, 0, "defaultBanner");
        }
    }
	
	void Update ()
    {
		
	}

    public void GamePaused()
    {
        // Order matters: the banner is removed and adsCamera is turned on before the canvas
        // switches to ScreenSpaceCamera, so the canvas has a camera to render through while
        // paused.
        Admob.Instance().removeBanner("defaultBanner");
        adsCamera.SetActive(true);
        rccCanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
        ads.SetActive(true);
        GameSound.Stop();
        PauseSound.Play();
        // A time scale of 0 stops physics and every WaitForSeconds or Invoke timer in the scene
        // until something sets it back to 1.
        Time.timeScale = 0.0f;
        PausedMenu.SetActive(true);
        Pause_btn.SetActive(false);
        if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
        {
            LanteVexADS.PauseGameAD();
        }
    }

    /// <summary>
    /// Undoes GamePaused step by step, restoring the banner, the overlay canvas, the music and
    /// normal time. RescueCar also calls it after a successful rescue.
    /// </summary>
    public void Resume()
    {
        if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
        {
            Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_LEFT, 0, "defaultBanner");
        }
        adsCamera.SetActive(false);
        rccCanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
        ads.SetActive(false);
        PauseSound.Stop();
        GameSound.Play();
        Pause_btn.SetActive(true);
        PausedMenu.SetActive(false);
        Time.timeScale = 1f;
    }

    public void Restart()
    {
        PauseSound.Stop();
        GameSound.Play();

        if (PausedMenu.activeInHierarchy)
        {
            PausedMenu.SetActive(false);
        }

        // Time.timeScale is global and is not reset by loading a scene, so it must go back to 1
        // before the reload. Without this step the reloaded level would start frozen.
        Time.timeScale = 1f;

        Pause_btn.SetActive(true);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void Home()
    {
        rccCanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
        PauseSound.Stop();
        GameSound.Stop();
        Time.timeScale = 1f;
        // Clears the shared day flag before leaving for the "Loading" scene.
        StaticVariables.day = false;
        SceneManager.LoadScene("Loading");
    }

    public void Success()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void SetTrue(GameObject Target)
    {
        Target.SetActive(true);
    }

    public void SetFalse(GameObject Target)
    {
        Target.SetActive(false);
    }

    /// <summary>
    /// The three steering setters differ only in the two RCC_Settings flags: wheel sets (true,
    /// false), tilt sets (false, true), arrows sets (false, false). Each one also unpauses time and
    /// restores the game music.
    /// </summary>
    public void SetSteeringWheel()
    {
        GameSound.Play();
        PauseSound.Stop();
        Time.timeScale = 1f;
        RCC_Settings.Instance.useSteeringWheelForSteering = true;
        RCC_Settings.Instance.useAccelerometerForSteering = false;
        FindTarget();
    }

    public void SetTilt()
    {
        PauseSound.Stop();
        GameSound.Play();
        Time.timeScale = 1f;
        RCC_Settings.Instance.useSteeringWheelForSteering = false;
        RCC_Settings.Instance.useAccelerometerForSteering = true;
        FindTarget();
    }

    public void SetArrows()
    {
        PauseSound.Stop();
        GameSound.Play();
        Time.timeScale = 1f;
        RCC_Settings.Instance.useSteeringWheelForSteering = false;
        RCC_Settings.Instance.useAccelerometerForSteering = false;
        FindTarget();
    }

    /// <summary>
    /// Pauses the same way GamePaused does, but shows the settings panel and makes no ad calls.
    /// </summary>
    public void SettingPanelSetActive()
    {
        PauseSound.Play();
        GameSound.Stop();
        Time.timeScale = 0f;
        SettingPanel.gameObject.SetActive(true);
        Pause_btn.SetActive(false);
    }

    public void SwitchCars()
    {
        // The branch is chosen by whether Player can currently drive. Switching to Player2 pulls
        // the camera back to distance 20 and height 10.
        if (Player.GetComponentInChildren<RCC_CarControllerV3>().canControl)
        {
            Player.GetComponentInChildren<RCC_CarControllerV3>().canControl = false;
            Player2.GetComponentInChildren<RCC_CarControllerV3>().canControl = true;
            cam.distance = 20;
            cam.height = 10;
            // On the first switch in mission 5, this moves Player to Spawnpoint, freezes Player2's
            // rigidbody and shows the instruction. The trigger flag stops it from running again.
            if (PlayerPrefs.GetInt("Missions") == 5 && trigger)
            {
                Player.transform.position = Spawnpoint.transform.position;
                Player.transform.rotation = Spawnpoint.transform.rotation;
                Player2.GetComponentInChildren<Rigidbody>().isKinematic = true;
                Instruction.SetActive(true);
                trigger = false;
            }

            // Plow, Trolley and Seeder are checked in that order, so only the first one flagged 1
            // has its magnet hidden. WheatHeader is tested separately and its magnet is shown
            // instead.
            if(PlayerPrefs.GetInt("Plow") == 1)
            {
                Magnet_plow.SetActive(false);
            }
            else if(PlayerPrefs.GetInt("Trolley") == 1)
            {
                magnet_trolly.SetActive(false);
            }
            else if(PlayerPrefs.GetInt("Seeder") == 1)
            {
                magnet_seeder.SetActive(false);
            }
            if(PlayerPrefs.GetInt("WheatHeader") == 1)
            {
                magnet_wheatheader.SetActive(true);
            }

        }
        else
        {
            Player.GetComponentInChildren<RCC_CarControllerV3>().canControl = true;
            Player2.GetComponentInChildren<RCC_CarControllerV3>().canControl = false;
            // Returning to Player mirrors the branch above: the attached tool's magnet comes back
            // and the wheat header magnet is hidden.
            if(PlayerPrefs.GetInt("Plow") == 1)
            {
                Magnet_plow.SetActive(true);
            }
            else if(PlayerPrefs.GetInt("Trolley") == 1)
            {
                magnet_trolly.SetActive(true);
            }
            else if (PlayerPrefs.GetInt("Seeder") == 1)
            {
                magnet_seeder.SetActive(true);
            }
            if (PlayerPrefs.GetInt("WheatHeader") == 1)
            {
                magnet_wheatheader.SetActive(false);
            }

            // In mission 7, Player2 is put back at Spawnpoint2. If the seeder magnet is still
            // showing, the unattach prompt appears.
            if(PlayerPrefs.GetInt("Missions") == 7)
            {
                Player2.transform.position = Spawnpoint2.transform.position;
                Player2.transform.rotation = Spawnpoint2.transform.rotation;
                if(magnet_seeder.activeInHierarchy)
                {
                    unattachPanel.SetActive(true);
                }
                
            }

            // With GameComplete 1 in mission 5, Player2 stays unable to drive after this switch.
            if(PlayerPrefs.GetInt("GameComplete") == 1 && PlayerPrefs.GetInt("Missions") == 5)
            {
                Player2.GetComponentInChildren<RCC_CarControllerV3>().canControl = false;
            }
        }

       
        // "switchcar" becomes "true" while Player2 is driven and "false" while Player is.
        // RescueCar and WheatSelected read this key.
        if (Player2.GetComponentInChildren<RCC_CarControllerV3>().canControl)
        {
            PlayerPrefs.SetString("switchcar", "true");
        }
        else
        {
            PlayerPrefs.SetString("switchcar", "false");
        }
        print(PlayerPrefs.GetString("switchcar"));

        // The camera button is shown or hidden opposite to its current state on every switch.
        if (Cam_btn.activeInHierarchy)
        {
            Cam_btn.SetActive(false);
        }
        else
        {
            Cam_btn.SetActive(true);
        }
    }

    /// <summary>
    /// Always hides the ad views and the pause menu and returns the canvas to overlay. After that,
    /// the result depends on coins.
    /// </summary>
    public void RescueCar()
    {
        ads.SetActive(false);
        failads.SetActive(false);
        adsCamera.SetActive(false);
        rccCanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
        PausedMenu.SetActive(false);
        // "false" means Player is the active car. Any other value, including "true", rescues
        // Player2 instead.
        if (PlayerPrefs.GetString("switchcar") == "false")
        {
            // A rescue costs 100 coins. For example, 250 coins becomes 150, the car is placed at
            // EmergencyLanding, its fuel key is set to 50 and its rigidbody is unfrozen. Below 100
            // coins, only the shop opens and Resume is not called, so the time scale stays where
            // it was.
            if (PlayerPrefs.GetInt("Coins") >= 100)
            {
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - 100);
                Coins.text = PlayerPrefs.GetInt("Coins").ToString();
                Player.transform.position = EmergencyLanding.transform.position;
                Player.transform.rotation = EmergencyLanding.transform.rotation;
                PlayerPrefs.SetInt("Fuel", 50);
                Player.GetComponentInChildren<Rigidbody>().isKinematic = false;
                Resume();
            }
            else
            {
                Shop.SetActive(true);
            }
        }
        else
        {
            PausedMenu.SetActive(false);
            if (PlayerPrefs.GetInt("Coins") >= 100)
            {
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - 100);
                Coins.text = PlayerPrefs.GetInt("Coins").ToString();
                Player2.transform.position = EmergencyLanding.transform.position;
                Player2.transform.rotation = EmergencyLanding.transform.rotation;
                Player2.GetComponentInChildren<Rigidbody>().isKinematic = false;
                PlayerPrefs.SetInt("Fuel2", 50);
                Resume();
            }
            else
            {
                Shop.SetActive(true);
            }

        }


    }

    public void UpdateCash()
    {
        Coins.text = PlayerPrefs.GetInt("Coins").ToString();
    }
    public void FindTarget()
    {
    }

    /// <summary>
    /// Flips the given object's active state. SetTrue and SetFalse set it one way only.
    /// </summary>
    public void Toggle(GameObject Target)
    {
        if(Target.activeInHierarchy)
        {
            Target.SetActive(false);
        }
        else
        {
            Target.SetActive(true);
        }
    }

    public void btn_clickSound()
    {
        btnclickSound.Play();
    }
}
