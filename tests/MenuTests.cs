/*
 * Runs the menu flow from a first run: the seeded save, main menu to Loading to Day and back to
 * Canvas, rewarded videos, and the share intent that AndroidJavaObject prints.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The main menu, the Loading scene, the rewarded video and sharing.</summary>
public class MenuTests : Play
{
    /// <summary>
    /// Before any command the save holds the first-run values. At 0.04 seconds the Loading slider
    /// reads 30 to one decimal place, and the 500 coins set before Play survive the round trip.
    /// </summary>
    [Fact]
    public void AFirstRunSeedsTheSaveAndPlayGoesThroughLoadingToTheFarmAndHomeBack()
    {
        Assert.Equal((200, -1, 100, "Null", "false"), (Pref("Coins"), Pref("Missions"), Pref("Fuel"), PlayerPrefs.GetString("Seed"), PlayerPrefs.GetString("switchcar")));
        PlayerPrefs.SetInt("Coins", 500);
        Run("click MainMenu Play_btnPressed", "wait 0.04");
        Assert.Equal("Loading", Engine.scene);
        Assert.Equal(30, Get("slider").GetComponent<Slider>().value, 1);
        Run("wait 0.1");
        Assert.Equal("Day", Engine.scene);
        Run("click PauseMenu Home", "wait 0.2");
        Assert.Equal("Canvas", Engine.scene);
        Assert.Equal(500, Pref("Coins"));
        Run("click MainMenu ExitPanel");
        Assert.True(Get("Exit_Panel").activeSelf);
        Run("click MainMenu Exit");
        Assert.True(Engine.quit);
    }

    /// <summary>
    /// Three views pay 100 only once: 200 plus 100 gives 300, and the Coins label shows the same.
    /// </summary>
    [Fact]
    public void RewardedVideosPayAHundredCoinsOncePerScene()
    {
        Run("click MainMenu Play_btnPressed", "wait 1", "click PauseMenu Home", "wait 1");
        Run("click RewardedAds ViewVideoAd", "click RewardedAds ViewVideoAd", "click RewardedAds ViewVideoAd");
        Assert.Equal(300, Pref("Coins"));
        Assert.Equal("300", Get("Coins").GetComponent<Text>().text);
    }

    [Fact]
    public void SharingSendsTheSubjectAndTheStoreLink()
    {
        string printed = Printed("click Share shareText");
        Assert.Contains("android.intent.action.SEND text/plain", printed);
        Assert.Matches(@"android\.intent\.extra\.SUBJECT=\w", printed);
        Assert.Contains("android.intent.extra.TEXT=https://play.google.com/store/apps/details?id=", printed);
    }
}
