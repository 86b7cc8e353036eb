/*
 * Grants 100 coins for watching a rewarded video, trying up to three ad sources in order: an AdMob
 * rewarded video if one is ready, otherwise a Heyzap incentivized ad, otherwise a Unity Ads zone.
 * All three reward paths share the reward flag, so a component instance pays out only once.
 */
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using admob;

public class RewardedAds : MonoBehaviour
{

    /// <summary>
    /// Lets the Heyzap listener call Show only once, even if it reports "available" more than once.
    /// </summary>
    bool heyzaponce;
    public Text Coins;
    bool reward;
    // Use this for initialization
    void Start()
    {
        heyzaponce = false;
        reward = false;
        Admob.Instance().loadRewardedVideo("YOUR_ADMOB_REWARDED_AD_UNIT_ID");
        // The handler is attached to the AdMob instance here and detached in OnDestroy, so it does
        // not stay subscribed after this component is destroyed.
        Admob.Instance().rewardedVideoEventHandler += onRewardedEvent;
    }

    void OnDestroy()
    {
        Admob.Instance().rewardedVideoEventHandler -= onRewardedEvent;
    }

    void onRewardedEvent(string eventName, string msg)
    {
        if (eventName == AdmobEvent.onRewarded)
        {
            if (!reward)
            {
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 100);
                reward = true;
                Coins.text = PlayerPrefs.GetInt("Coins").ToString();
            }
        }

        if (eventName == AdmobEvent.onAdFailedToLoad)
        {


        }

        if (eventName == AdmobEvent.onAdClosed)
        {

        }
    }

    public void ViewVideoAd(string name)
    {
        if (Admob.Instance().isRewardedVideoReady())
        {
            // Right after showing, the next video is requested so a later call finds one ready.
            Admob.Instance().showRewardedVideo();
            Admob.Instance().loadRewardedVideo("YOUR_ADMOB_REWARDED_AD_UNIT_ID");
        }
        else if (HZIncentivizedAd.IsAvailable())
        {
            // With Heyzap, the ad is shown from the listener once it reports "available". The
            // coins are paid on "incentivized_result_complete".
            HZIncentivizedAd.AdDisplayListener listener = delegate (string state, string tag)
            {
                if (state.Equals("available") && !heyzaponce)
                {
                    HZIncentivizedAd.Show();
                    heyzaponce = true;
                }
                if (state.Equals("fetch_failed"))
                {

                }
                if (state.Equals("incentivized_result_complete"))
                {
                    if (!reward)
                    {
                        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 100);
                        reward = true;
                        Coins.text = PlayerPrefs.GetInt("Coins").ToString();
                    }
                }
            };

            HZIncentivizedAd.SetDisplayListener(listener);
        }
        else
        {
            ShowAD("rewardedVideoZone");
        }
        // Runs on every path, so Heyzap is asked to fetch an ad whichever provider was used.
        HZIncentivizedAd.Fetch();
    }

    public void ShowAD(string zone = "rewardedVideoZone")
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhanler;

        Advertisement.Show(zone, options);
    }

    void AdCallbackhanler(ShowResult result)
    {
        switch (result)
        {
            // Only a finished view pays out. Skipped and failed results grant nothing.
            case ShowResult.Finished:
                //Reward

                if (!reward)
                {
                    PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 100);
                    reward = true;
                    Coins.text = PlayerPrefs.GetInt("Coins").ToString();
                }
                break;
            case ShowResult.Skipped:

                break;
            case ShowResult.Failed:
                break;
        }
    }
}
