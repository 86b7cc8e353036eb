// Stand-ins for the ad services the game calls: AdMob (namespace admob), Heyzap, StartApp, Unity Ads
// (UnityEngine.Advertisements) and the interstitial helper LanteVexADS. No ad service is reached:
// each shown ad or banner prints one line, and a rewarded video completes, so the reward code runs.
using System;
using UnityEngine;

namespace admob
{
    public enum AdSize { Banner }

    public enum AdPosition { TOP_LEFT }

    public static class AdmobEvent
    {
        public const string onRewarded = "onRewarded", onAdFailedToLoad = "onAdFailedToLoad", onAdClosed = "onAdClosed";
    }

    public delegate void AdmobEventHandler(string eventName, string msg);

    public class Admob
    {
        internal static Admob instance;
        bool videoReady;
        public event AdmobEventHandler rewardedVideoEventHandler;

        public static Admob Instance() => instance ??= new Admob();
        public void showBannerRelative(AdSize size, AdPosition position, int marginY, string instanceName) => Debug.Log("[ad] banner " + instanceName);
        public void removeBanner(string instanceName) { }
        public void loadRewardedVideo(string adUnitId) => videoReady = true;
        public bool isRewardedVideoReady() => videoReady;

        public void showRewardedVideo()
        {
            videoReady = false;
            Debug.Log("[ad] AdMob rewarded video");
            rewardedVideoEventHandler?.Invoke(AdmobEvent.onRewarded, "");
            rewardedVideoEventHandler?.Invoke(AdmobEvent.onAdClosed, "");
        }
    }
}

namespace Heyzap
{
    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);
        static AdDisplayListener listener;
        static bool available;

        public static bool IsAvailable() => available;
        public static void SetDisplayListener(AdDisplayListener displayListener) => listener = displayListener;

        public static void Fetch()
        {
            available = true;
            listener?.Invoke("available", "");
        }

        public static void Show()
        {
            available = false;
            Debug.Log("[ad] Heyzap incentivized video");
            listener?.Invoke("incentivized_result_complete", "");
        }
    }
}

namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void showSplash() => Debug.Log("[ad] StartApp splash");
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("[ad] Unity Ads " + placementId);
            // Calls the callback with Finished at once and shows nothing. Unity Ads plays an ad
            // first and can report Skipped or Failed.
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

public static class LanteVexADS
{
    public static void StartAppShowSplash() => Debug.Log("[ad] splash");
    public static void LoadingScreenAD() => Debug.Log("[ad] loading screen");
    public static void LevelCompletedAD() => Debug.Log("[ad] level completed");
    public static void LevelFailedAD() => Debug.Log("[ad] level failed");
    public static void PauseGameAD() => Debug.Log("[ad] pause");
    public static void ExitGameAD() => Debug.Log("[ad] exit");
}
