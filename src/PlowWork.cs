/*
 * Scores each field tile as the plow or seeder drives over it. A tile counts once, adds to the
 * shared StaticVariables.count and repaints its texture. The slider shows count divided by 4. Once
 * that passes 85, the tile that crossed the mark awards coins, advances the mission, changes the
 * path markers and resets the count. After seeding, the chosen crop field appears 60 seconds
 * later. The seed-selection buttons store the chosen crop in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlowWork : MonoBehaviour {

    public Texture BeforePlow;
    public Texture AfterPlow;
    public Texture AfterSeeding;
    public Slider Vegetationslider;
    public GameObject[] Instructions;
    public GameObject[] Showpath = null;
    public GameObject SeedType;
    public GameObject Switch_button;
    public GameObject CornUnlock;
    public GameObject SunflowerUnlock;
    public Text Coins;
    public Text Vegetationtext;
    public GameObject Sunflowerfield;
    public GameObject Cornfield;
    public GameObject Wheatfield;
    public GameObject SeederMachine;
    public GameObject HarvestMachine;
    public GameObject unattach_plow;
    public GameObject Shop;
    public GameObject AttachPanel;
    public AudioSource GameSound;
    /// <summary>
    /// These flags make each tile count only once: trigger for the plow and triggerone for the
    /// seeder.
    /// </summary>
    private bool trigger;
    /// <summary>
    /// Set on the tile that completes a pass. Update then repaints that tile once and clears the
    /// flag.
    /// </summary>
    private bool afterplow;
    private bool afterseed;
    private Rigidbody Player;
    private Rigidbody Player2;
    private bool triggerone = true;

    void Start ()
    {
        trigger = true;
        Vegetationslider.value = 0f;
        Player = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Rigidbody>();
        Player2 = GameObject.FindGameObjectWithTag("Player2").GetComponentInChildren<Rigidbody>();
    }
	
	void Update ()
    {
        if(Vegetationslider.value > 85f && afterplow)
        {
            GetComponentInChildren<Renderer>().material.mainTexture = AfterPlow;
            afterplow = false;

        }
        
        if(Vegetationslider.value > 85f && afterseed)
        {
            GetComponentInChildren<Renderer>().material.mainTexture = AfterSeeding;
            afterseed = false;
        }
    }
    void OnTriggerEnter(Collider Other)
    {
        // Only counted in mission 2, while StaticVariables.plow is true.
        if(Other.tag == "Plower" && trigger && PlayerPrefs.GetInt("Missions") == 2 && StaticVariables.plow)
        {
            StaticVariables.count++;
            GetComponentInChildren<Renderer>().material.mainTexture = AfterPlow;
            // Each tile adds 0.25 to the slider. 340 tiles give 85, which is not enough. 344 tiles
            // give 86, which completes the pass.
            Vegetationslider.value = StaticVariables.count / 4f;
            Vegetationtext.text = Vegetationslider.value.ToString();
            if(Input.GetKeyDown(KeyCode.Z))
            {
                Vegetationslider.value = 90;
                Debug.Log("Done vegetation;");
            }
            trigger = false;
            if(Vegetationslider.value > 85f)
            {
                afterplow = true;
                Player.isKinematic = true;
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 75);
                UpdateCash();
                PlayerPrefs.SetInt("Missions", 3);
                GameSound.Stop();
                StartCoroutine(Unattchinfo());
                SeederMachine.GetComponentInChildren<ProAboveDisplay>().enabled = true;
                Instructions[1].SetActive(true);
                Showpath[0].SetActive(false);
                Showpath[1].SetActive(true);
                // The count is reset before the coroutine starts. Five seconds later the slider is
                // set to the count, so it reads 0% unless more tiles have counted by then.
                StaticVariables.count = 0;
                StartCoroutine(SetVeegetationslider());

                StaticVariables.plow = false;

                if(PlayerPrefs.GetInt("ADSUNLOCK") != 1)
                {
                    LanteVexADS.LevelCompletedAD();
                }
            }
        }

        // Seeding counts only in mission 4. It clears both tile flags, so a seeded tile can no
        // longer count toward plowing either.
        if (Other.tag == "Seeder" && triggerone && PlayerPrefs.GetInt("Missions") == 4)
        {

            StaticVariables.count++;
            GetComponentInChildren<Renderer>().material.mainTexture = AfterSeeding;
            Vegetationslider.value = StaticVariables.count / 4f;
            Vegetationtext.text = Vegetationslider.value.ToString();
            trigger = false;
            if (Input.GetKeyDown(KeyCode.Z))
            {
                Vegetationslider.value = 90;
            }
            if (Vegetationslider.value > 85f)
            {
                afterseed = true;
                Player.isKinematic = true;
                GameSound.Stop();
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 75);
                UpdateCash();
                PlayerPrefs.SetInt("Missions", 5);
                HarvestMachine.GetComponentInChildren<ProAboveDisplay>().enabled = true;
                Showpath[2].SetActive(false);
                Showpath[3].SetActive(true);
                StaticVariables.count = 0;
                StartCoroutine(SetVeegetationslider());
                Instructions[0].SetActive(true);
                // The crop field matching the stored seed is turned on after 60 seconds of scaled
                // time. An unrecognised seed schedules nothing.
                if (PlayerPrefs.GetString("Seed") == "Wheat")
                {
                    Invoke("GrowWheat", 60f);
                }
                else if (PlayerPrefs.GetString("Seed") == "Sunflower")
                {
                    Invoke("GrowSunflower", 60f);
                }
                if (PlayerPrefs.GetString("Seed") == "Corn")
                {
                    Invoke("GrowCorn", 60f);
                }

                if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
                {
                    LanteVexADS.LevelCompletedAD();
                }
            }
            triggerone = false;
        }
    }

    public void WheatSelected()
    {
        // Wheat can only be picked while Player is the active car, as recorded by SwitchCars in
        // "switchcar". It needs no unlock.
        if (PlayerPrefs.GetString("switchcar") == "false")
        {
            Player.isKinematic = false;
            PlayerPrefs.SetString("Seed", "Wheat");
            Player.isKinematic = false;
            SeedType.SetActive(false);
        }
    }

    public void CornSelected()
    {

        // Corn needs GameComplete 1 or more and sunflower 2 or more.
        if (PlayerPrefs.GetInt("GameComplete") >= 1)
        {
            PlayerPrefs.SetString("Seed", "Corn");
            UpdateCash();
            Player.isKinematic = false;
            SeedType.SetActive(false);
        }
        else
        {
            CornUnlock.SetActive(true);
        }
        
    }

    public void SunflowerSelected()
    {
        // Sunflower needs GameComplete 2 or more. Otherwise the unlock panel is shown.
        if(PlayerPrefs.GetInt("GameComplete") >= 2)
        {
            PlayerPrefs.SetString("Seed", "Sunflower");
            UpdateCash();
            Player.isKinematic = false;
            SeedType.SetActive(false);
        }
        else
        {
            SunflowerUnlock.SetActive(true);
        }
       
    }

    void UpdateCash()
    {
        Coins.text = PlayerPrefs.GetInt("Coins").ToString();
    }
    public void GrowSunflower()
    {
        Sunflowerfield.gameObject.SetActive(true);
    }

    public void GrowWheat()
    {
        Wheatfield.gameObject.SetActive(true);
    }

    public void GrowCorn()
    {
        Cornfield.gameObject.SetActive(true);
    }

    public IEnumerator SetVeegetationslider()
    {
        yield return new WaitForSeconds(5f);
        Vegetationslider.value = StaticVariables.count;
        Vegetationtext.text = (Vegetationslider.value + "%");
    }

    /// <summary>
    /// The unattach button's state is checked only once, at the start. If it is active, AttachPanel
    /// appears 20 seconds later. If not, the coroutine ends at once.
    /// </summary>
    public IEnumerator Unattchinfo()
    {
        if(unattach_plow.activeInHierarchy)
        {
            yield return new WaitForSeconds(20f);
            AttachPanel.SetActive(true);
        }
    }
}
