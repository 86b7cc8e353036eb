/*
 * Main-menu controller that seeds the saved game state on first launch and shows ads unless
 * ADSUNLOCK is 1. It also holds UI button handlers for exiting, toggling objects, opening links,
 * muting and starting play. Every persistent value lives in PlayerPrefs, so the keys written in
 * Awake are the defaults that the farming scripts read later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainUtility : MonoBehaviour
{
    public GameObject Exit_Panel;
    public AudioSource clickSound;
    public GameObject Loading;
    public GameObject ads;
    public GameObject settings_Panel;
    private bool exit = false;
    public int startingScore = 200;
    // Use this for initialization
    void Awake()
    {
        // GetInt returns 0 for a missing key, so any value other than 3 counts as a fresh install.
        // Seeding then writes fuel 100, Coins from startingScore (200 unless changed in the
        // Inspector), mission -1, and zero for every animal, tool and flag key.
        if (PlayerPrefs.GetInt("FirstRun") != 3)
        {
            PlayerPrefs.SetInt("FirstRun", 3);
            PlayerPrefs.SetInt("Fuel", 100);
            PlayerPrefs.SetInt("Fuel2", 100);
            PlayerPrefs.SetInt("Coins", startingScore);
            PlayerPrefs.SetInt("Missions", -1);
            PlayerPrefs.SetString("Seed", "Null");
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
            PlayerPrefs.SetInt("Plow", 0);
            PlayerPrefs.SetInt("Trolley", 0);
            PlayerPrefs.SetInt("Seeder", 0);
            PlayerPrefs.SetInt("WheatHeader", 0);
            PlayerPrefs.SetInt("GameComplete", 0);
            PlayerPrefs.SetInt("Trade", 0);
            PlayerPrefs.SetInt("buy_cow", 0);
            PlayerPrefs.SetInt("buy_chicken", 0);
            PlayerPrefs.SetInt("buy_goat", 0);
            PlayerPrefs.SetInt("buy_pig", 0);
            PlayerPrefs.SetInt("buy_peacock", 0);
            PlayerPrefs.SetInt("buy_specialchicken", 0);
            PlayerPrefs.SetString("switchcar", "false");
        }
    }
    void Start()
    {
        // A 15 fps cap lowers the load on the menu.
        Application.targetFrameRate = 15;
        admob.Admob.Instance().removeBanner("defaultBanner");
      // Both splash calls are skipped only while ADSUNLOCK is stored as 1. RemoveAds hides the ads
      // object but does not write that key.
      if(PlayerPrefs.GetInt("ADSUNLOCK")!=1)
            LanteVexADS.StartAppShowSplash();

		if (PlayerPrefs.GetInt ("ADSUNLOCK") != 1)
			StartApp.StartAppWrapper.showSplash();
    }
	void Update () 
	{
		if(Input.GetKeyDown (KeyCode.H))
		{
			// Pressing H wipes every saved key. Because FirstRun is gone too, the next Awake seeds
			// the defaults again.
			PlayerPrefs.DeleteAll();
			Debug.Log ("PlayerPrefs.DeleteAll ();");
		}
	}
    public void ExitPanel()
    {
        if(PlayerPrefs.GetInt("ADSUNLOCK")!=1)
            LanteVexADS.ExitGameAD();
        Exit_Panel.SetActive(true);
    }
	public void Exit () 
	{
		Application.Quit ();
	}

	public void SetTrue(GameObject target)
	{
		target.SetActive (true);
	}

	public void SetFalse(GameObject target)
	{
		target.SetActive (false);
	}

	public void ToggleObject(GameObject target)
	{
		target.SetActive (!target.activeSelf);
	}
    public void OpenURL(string val)
    {
        Application.OpenURL(val);
    }
    public void Play_btnPressed()
    {
        // The static field survives the scene change, so the scene that loads next reads day as
        // true.
        SceneManager.LoadScene("Loading");
        StaticVariables.day = true;
    }
    public void Mute()
    {
        AudioListener.pause = true;
    }
    public void UnMute()
    {
        AudioListener.pause = false;
    }
    public void ClickSound()
    {
        clickSound.Play();
    }
    public void RemoveAds()
    {
        ads.SetActive(false);
    }
}
