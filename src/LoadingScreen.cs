/*
 * Loads either the "Day" or the "Canvas" scene asynchronously, chosen by StaticVariables.day, and
 * shows the load progress on a slider scaled from 0 to 100.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour {
    public Slider slider;
	string level;
    bool once = true;

    void Start () 
	{
        // Resets timeScale to 1 in case the previous scene left the game paused.
        Time.timeScale = 1;
	    admob.Admob.Instance().removeBanner("defaultBanner");
        StartCoroutine(OpenNextScene());
        if (PlayerPrefs.GetInt("ADSUNLOCK") != 1 && once)
        {
            LanteVexADS.LoadingScreenAD();
            once = false;
        }
    }
    


    IEnumerator OpenNextScene()

    {
        if (StaticVariables.day)
        {
            level = "Day";
           
        }
        else
        {
            level = "Canvas";
           
        }

       AsyncOperation async = Application.LoadLevelAsync(level);

        while (!async.isDone)
        {            
            // A progress of 0.45 shows as 45, so the slider's maximum needs to be 100 for a full
            // bar.
            slider.value = async.progress * 100;
            yield return null;
        }
    }
}
