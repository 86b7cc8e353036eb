/*
 * Tracks fuel for two cars, kept in the PlayerPrefs keys "Fuel" and "Fuel2", and the "switchcar"
 * key picks which car is active. A repeating timer takes one point from the active car's fuel, and
 * Update copies the value into the slider and text. Update also shows a low-fuel warning and, when
 * a tank drops below 1, freezes that car, removes the banner and turns on the ad objects. Entering
 * this object's trigger pauses the game and opens the FuelSystem panel. The refill methods charge
 * coins, add fuel capped at 100, and resume time and sound; when coins fall short they unfreeze
 * the car and open Shop.
 */
using admob;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FuelManagement : MonoBehaviour
{
    public GameObject FuelSystem;
    public AudioSource GameSound;
    public int FullAmount;
    public Text coins;
    public Text FuelText;
    public Slider fuelSlider;
    public float FuelDelaytime;
    /// <summary>
    /// Lets the low-fuel warning show once, then blocks it until Makingtriggertrue sets it back to
    /// true 300 seconds later.
    /// </summary>
    bool trigger = true;
    public GameObject LessFuel;
    public GameObject Shop;
    public GameObject FuelOverMenu;
    public GameObject ads;
    public GameObject ads_Camera;
    public GameObject rccCanvas;

    /// <summary>
    /// Guards the first car's out-of-fuel ad and menu; FalseOnce clears it after 120 seconds, so
    /// the menu can return while Fuel stays below 1.
    /// </summary>
    bool once;
    // The second car's own ad guard, so its ad never holds back the first car's fuel-over menu.
    bool onceFuel2;
    /// <summary>
    /// Set on entry so a second trigger contact does not pause the game again; OnTriggerExit clears
    /// it.
    /// </summary>
    bool isFuelDone;


    Rigidbody Player;
    Rigidbody Player2;

    void Start()
    {
        // Start needs objects tagged Player and Player2, each with a Rigidbody; if either is
        // missing, FindGameObjectWithTag returns null and this line throws.
        Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>();
        Player2 = GameObject.FindGameObjectWithTag("Player2").GetComponent<Rigidbody>();

        // An unsaved key reads as 0, so with no saved fuel the below-1 branch in Update runs on
        // the first frame.
        fuelSlider.value = PlayerPrefs.GetInt("Fuel");
        FuelText.text = fuelSlider.value + "%";
        // Fires after FuelDelaytime, then again every FuelDelaytime seconds; with a delay of 2, a
        // full tank of 100 drains in about 200 seconds.
        InvokeRepeating("SetFuel", FuelDelaytime, FuelDelaytime);
        coins.text = PlayerPrefs.GetInt("Coins").ToString();
        once = false;
        isFuelDone = false;

    }

    void Update()
    {
        // Checks both cars' keys, whichever one is active, so a low second tank also shows the
        // warning.
        if ((PlayerPrefs.GetInt("Fuel") < 15 && trigger) || (PlayerPrefs.GetInt("Fuel2") < 15 && trigger))
        {
            LessFuel.SetActive(true);
            trigger = false;
            StartCoroutine(Makingtriggertrue());
        }

        // Runs on every frame while Fuel is below 1; only the ad and menu inside the once check
        // are rate-limited.
        if (PlayerPrefs.GetInt("Fuel") < 1)
        {
            rccCanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
            ads.SetActive(true);
            ads_Camera.SetActive(true);

            Admob.Instance().removeBanner("defaultBanner");

            Player.isKinematic = true;

            if (!once)
            {
                // An ADSUNLOCK value of 1 skips the interstitial, but the fuel-over menu still
                // opens.
                if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
                {
                    //Interstitial ad when player loose level
                    LanteVexADS.LevelFailedAD();
                }

                FuelOverMenu.SetActive(true);
                ads_Camera.SetActive(true);

                //switching rcc back to screen space camera to keep it out of cam view
                rccCanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;

                //making ads player on
                ads.SetActive(true);

                once = true;
                // WaitForSeconds counts scaled time, so the reset is delayed while Time.timeScale
                // is 0.
                StartCoroutine(FalseOnce());
            }
        }

        // Unlike the first car, this branch opens no FuelOverMenu, and nothing here sets onceFuel2
        // back to false, so its ad plays at most once per component instance.
        if (PlayerPrefs.GetInt("Fuel2") < 1)
        {
            Admob.Instance().removeBanner("defaultBanner");

            rccCanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;

            Player2.isKinematic = true;

            Admob.Instance().removeBanner("defaultBanner");
            ads_Camera.SetActive(true);

            //switching rcc back to screen space camera to keep it out of cam view
            rccCanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;

            //making ads player on
            ads.SetActive(true);

            if (PlayerPrefs.GetInt("ADSUNLOCK") != 1 && !onceFuel2)
            {
                LanteVexADS.LevelFailedAD();
                onceFuel2 = true;
            }
        }

        // Only the exact string "false" selects the first car; any other value, including an empty
        // string from an unsaved key, selects the second.
        if (PlayerPrefs.GetString("switchcar") == "false")
        {
            fuelSlider.value = PlayerPrefs.GetInt("Fuel");
            FuelText.text = fuelSlider.value + "%";
        }

        else
        {
            fuelSlider.value = PlayerPrefs.GetInt("Fuel2");
            FuelText.text = fuelSlider.value + "%";
        }
    }

    void OnTriggerEnter(Collider Other)
    {

        if ((Other.tag == "Player" || Other.tag == "Player2") && !isFuelDone)
        {
            Player.isKinematic = true;
            // Setting the time scale to 0 also stops the InvokeRepeating drain and the scaled
            // coroutines while the panel is open.
            Time.timeScale = 0;
            FuelSystem.SetActive(true);
            GameSound.Stop();
            isFuelDone = true;
        }

    }


    /// <summary>
    /// Clearing the flag on exit lets the next visit pause the game again.
    /// </summary>
    void OnTriggerExit(Collider Other)
    {
        if (Other.tag == "Player" || Other.tag == "Player2")
        {
            isFuelDone = false;
        }
    }




    public void FullRefill()
    {
        // FullAmount is the price of a full tank: with a price of 100 and 150 coins, 50 coins
        // remain and the tank is set to 100.
        if (PlayerPrefs.GetInt("Coins") >= FullAmount)
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - FullAmount);
            // Called before the fuel key changes, so the slider shows the old fuel until the next
            // Update.
            UpdateCashFuel();

            Time.timeScale = 1;

            GameSound.Play();

            if (PlayerPrefs.GetString("switchcar") == "false")
            {
                PlayerPrefs.SetInt("Fuel", 100);
                Player.isKinematic = false;
            }
            else
            {
                PlayerPrefs.SetInt("Fuel2", 100);
                Player2.isKinematic = false;
            }
        }
        else
        {
            if (PlayerPrefs.GetString("switchcar") == "false")
            {
                Player.isKinematic = false;
            }
            else
            {
                Player2.isKinematic = false;
            }
            Shop.SetActive(true);
        }
    }

    public void HalfRefill()
    {


        // Integer division rounds the price down: a FullAmount of 25 costs 12 here.
        if (PlayerPrefs.GetInt("Coins") >= FullAmount / 2)
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - FullAmount / 2);
            UpdateCashFuel();

            Time.timeScale = 1;

            GameSound.Play();

            if (PlayerPrefs.GetString("switchcar") == "false")
            {
                PlayerPrefs.SetInt("Fuel", PlayerPrefs.GetInt("Fuel") + 50);
                Player.isKinematic = false;

                // The clamp runs after the write: a tank at 70 becomes 120 and is then set to 100.
                if (PlayerPrefs.GetInt("Fuel") > 100)
                {
                    PlayerPrefs.SetInt("Fuel", 100);
                }
            }
            else
            {
                PlayerPrefs.SetInt("Fuel2", PlayerPrefs.GetInt("Fuel2") + 50);
                Player2.isKinematic = false;

                if (PlayerPrefs.GetInt("Fuel2") > 100)
                {
                    PlayerPrefs.SetInt("Fuel2", 100);
                }
            }
        }
        else
        {
            if (PlayerPrefs.GetString("switchcar") == "false")
            {
                Player.isKinematic = false;
            }
            else
            {
                Player2.isKinematic = false;
            }

            Shop.SetActive(true);
        }
    }

    public void QuaterRefill()
    {
        // A FullAmount of 100 costs 25 here, and the tank gains 25 points.
        if (PlayerPrefs.GetInt("Coins") >= FullAmount / 4)
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - FullAmount / 4);
            UpdateCashFuel();
            GameSound.Play();

            Time.timeScale = 1;

            if (PlayerPrefs.GetString("switchcar") == "false")
            {
                PlayerPrefs.SetInt("Fuel", PlayerPrefs.GetInt("Fuel") + 25);
                Player.isKinematic = false;
                if (PlayerPrefs.GetInt("Fuel") > 100)
                {
                    PlayerPrefs.SetInt("Fuel", 100);
                }
            }
            else
            {
                PlayerPrefs.SetInt("Fuel2", PlayerPrefs.GetInt("Fuel2") + 25);
                Player2.isKinematic = false;
                if (PlayerPrefs.GetInt("Fuel2") > 100)
                {
                    PlayerPrefs.SetInt("Fuel2", 100);
                }
            }
        }
        else
        {
            if (PlayerPrefs.GetString("switchcar") == "false")
            {
                Player.isKinematic = false;
            }
            else
            {
                Player2.isKinematic = false;
            }

            Shop.SetActive(true);
        }
    }
    public void UpdateCashFuel()
    {
        coins.text = PlayerPrefs.GetInt("Coins").ToString() + "$";

        if (PlayerPrefs.GetString("switchcar") == "false")
        {
            fuelSlider.value = PlayerPrefs.GetInt("Fuel");
            FuelText.text = fuelSlider.value + "%";
        }

        else
        {
            fuelSlider.value = PlayerPrefs.GetInt("Fuel2");
            FuelText.text = fuelSlider.value + "%";
        }

    }

    /// <summary>
    /// A Missions value of -1 stops the drain for the first car only, while the second car always
    /// drains. The value has no floor and can go negative, and Update still treats it as empty.
    /// </summary>
    public void SetFuel()
    {
        if (PlayerPrefs.GetString("switchcar") == "false")
        {
            if (PlayerPrefs.GetInt("Missions") == -1)
            {
                ;
            }
            else
            {
                PlayerPrefs.SetInt("Fuel", PlayerPrefs.GetInt("Fuel") - 1);
            }

            fuelSlider.value = PlayerPrefs.GetInt("Fuel");
            FuelText.text = fuelSlider.value + "%";
        }

        else
        {
            PlayerPrefs.SetInt("Fuel2", PlayerPrefs.GetInt("Fuel2") - 1);
            fuelSlider.value = PlayerPrefs.GetInt("Fuel2");
            FuelText.text = fuelSlider.value + "%";
        }
    }

    /// <summary>
    /// Counts scaled time, so the 300 seconds do not pass while the game is paused.
    /// </summary>
    IEnumerator Makingtriggertrue()
    {
        yield return new WaitForSeconds(300f);
        trigger = true;
    }

    /// <summary>
    /// Resumes play without buying fuel. GetComponentInChildren checks the car's own object first,
    /// so it can return Player's own Rigidbody.
    /// </summary>
    public void cross_btnclicked()
    {
        if (PlayerPrefs.GetString("switchcar") == "false")
        {
            Player.GetComponentInChildren<Rigidbody>().isKinematic = false;
            GameSound.Play();
        }

        else
        {
            Player2.GetComponentInChildren<Rigidbody>().isKinematic = false;
            GameSound.Play();
        }

        Time.timeScale = 1;
    }

    public IEnumerator FalseOnce()
    {
        yield return new WaitForSeconds(120);
        once = false;
    }

}
