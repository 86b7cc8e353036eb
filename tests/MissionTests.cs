/*
 * Plays the mission chain from -1 to 9. Each test seeds Missions and the hitch flags Plow, Seeder,
 * WheatHeader and Trolley through Farm, then sends triggers, clicks, keys and stick values. Most
 * steps check that Missions advances by one, the hitch flag flips, the tool and its _copy trade
 * places, and the camera distance and height follow the hitched tool. Paid steps add 75 to 200
 * coins (275); the last round adds 500 (700) and sets Missions back to 0.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

/// <summary>The chain of missions, -1 to 9, played through the start's commands.</summary>
public class MissionTests : Play
{
    /// <summary>
    /// Maps eulerAngles.z from 0..360 to -180..180 so a tilt either way compares near 0: 6 stays 6,
    /// and 354 gives (354 + 180) % 360 - 180 = -6.
    /// </summary>
    static float Tilt(string name) => (Get(name).transform.rotation.eulerAngles.z + 180) % 360 - 180;

    /// <summary>
    /// Full stick values on both axes for one second must leave the farmer more than a unit from
    /// the origin and turned. GetIn then starts mission 0, enables Camera, turns SmoothFollow off
    /// and hides the farmer.
    /// </summary>
    [Fact]
    public void TheFarmerWalksToTheTractorAndBoardsIt()
    {
        Farm();
        var farmer = Get("Civilian");
        Run("stick walk Vertical 1", "stick walk Horizontal 1", "wait 1");
        Assert.True(farmer.transform.position.magnitude > 1 && farmer.transform.rotation.eulerAngles.y > 1);
        Assert.True(farmer.GetComponent<Animation>().IsPlaying("walk"));
        Run("enter BoardingZone Civilian");
        Assert.True(Shown("Getincar"));
        Run("click BoardingZone GetIn");
        Assert.Equal(0, Pref("Missions"));
        Assert.True(Camera.enabled && !Get("FollowCamera").GetComponent<SmoothFollow>().enabled);
        Assert.False(Shown("Civilian"));
    }

    /// <summary>
    /// Hitching moves Missions from 0 to 1, sets Plow to 1 and sets Camera to 27 by 13 in place of
    /// 20 by 10. After Unattach an immediate enter does not hitch again; eight seconds later it
    /// does.
    /// </summary>
    [Fact]
    public void TheConnectorHitchesThePlowOnMissionZeroAndUnattachDropsItForEightSeconds()
    {
        Farm(("Missions", 0));
        Run("enter PlowMachine Connector");
        Assert.Equal((1, 1), (Pref("Missions"), Pref("Plow")));
        Assert.Equal((27f, 13f), (Camera.distance, Camera.height));
        Assert.True(Shown("Plow") && !Shown("Plow_copy"));
        Run("click PlowMachine Unattach_btnclicked", "enter PlowMachine Connector");
        Assert.Equal(0, Pref("Plow"));
        Assert.True(Shown("Plow_copy") && !Shown("Plow"));
        Run("wait 8", "enter PlowMachine Connector");
        Assert.True(Shown("Plow"));
    }

    /// <summary>
    /// A hitched Trolley blocks the plow on mission 0, and a hitched Plow blocks the seeder on
    /// mission 3; neither Missions nor the refused tool's flag changes.
    /// </summary>
    [Fact]
    public void AHitchIsRefusedWhileAnotherToolIsHitched()
    {
        Farm(("Missions", 0), ("Trolley", 1));
        Run("enter PlowMachine Connector");
        Assert.Equal((0, 0), (Pref("Missions"), Pref("Plow")));
        PlayerPrefs.SetInt("Missions", 3);
        PlayerPrefs.SetInt("Trolley", 0);
        PlayerPrefs.SetInt("Plow", 1);
        Run("enter Seeder_copy Connector");
        Assert.Equal((3, 0), (Pref("Missions"), Pref("Seeder")));
        Assert.True(Shown("Seeder_copy"));
    }

    /// <summary>
    /// Mission 1 becomes 2 and the tractor stops. The plow button tilts the plow to 6 degrees,
    /// checked to two decimal places, and leaving the detector brings it back to 0.
    /// </summary>
    [Fact]
    public void TheDetectorStopsTheTractorAndLowersAndRaisesThePlow()
    {
        Farm(("Missions", 1), ("Plow", 1));
        Run("enter Detector Player");
        Assert.Equal(2, Pref("Missions"));
        Assert.True(Body("Tractor").isKinematic);
        Run("click Detector Plow_btnclicked");
        Assert.Equal(6, Tilt("Plow"), 2);
        Assert.True(StaticVariables.plow);
        Run("exit Detector Player");
        Assert.Equal(0, Tilt("Plow"), 2);
    }

    /// <summary>
    /// With GameComplete at 1, corn is unlocked and sunflower still locked. Picking sunflower only
    /// opens SunflowerUnlock and keeps the panel; picking corn saves Seed and closes it.
    /// </summary>
    [Fact]
    public void OnMissionFourTheDetectorOpensTheSeedPanelWithTheLocksGameCompleteGives()
    {
        Farm(("Missions", 4), ("Seeder", 1), ("GameComplete", 1));
        Run("enter Detector Player");
        Assert.True(Shown("SeedTypePanel") && !Shown("CornLock") && Shown("Sunflowerlock"));
        Run("click Tile0 SunflowerSelected");
        Assert.True(Shown("SunflowerUnlock") && Shown("SeedTypePanel"));
        Run("click Tile0 CornSelected");
        Assert.Equal("Corn", PlayerPrefs.GetString("Seed"));
        Assert.False(Shown("SeedTypePanel"));
    }

    /// <summary>
    /// At GameComplete 3 both locks are off and each pick overwrites Seed.
    /// </summary>
    [Fact]
    public void ASeedOnceEarnedStaysAfterLaterCompletions()
    {
        Farm(("Missions", 4), ("Seeder", 1), ("GameComplete", 3));
        Run("enter Detector Player");
        Assert.False(Shown("CornLock") || Shown("Sunflowerlock"));
        Run("click Tile0 CornSelected");
        Assert.Equal("Corn", PlayerPrefs.GetString("Seed"));
        Run("click Tile0 SunflowerSelected");
        Assert.Equal("Sunflower", PlayerPrefs.GetString("Seed"));
    }

    /// <summary>
    /// The plow is lowered first, then Plower enters Tile*. Passing 85 on Vegetationtext pays 75
    /// (275 coins), moves to mission 3, shows Showpath2 and hides Grass.
    /// </summary>
    [Fact]
    public void PlowingTheFieldPastEightyFivePaysAndMovesToMissionThree()
    {
        Farm(("Missions", 2), ("Plow", 1));
        Run("click Detector Plow_btnclicked", "enter Tile* Plower");
        Assert.Equal((275, 3), (Pref("Coins"), Pref("Missions")));
        Assert.True(float.Parse(Get("Vegetationtext").GetComponent<Text>().text) > 85);
        Assert.True(Shown("Showpath2") && !Shown("Grass"));
    }

    /// <summary>
    /// Tile0 with the plow raised adds nothing. With it lowered, Tile1 entered twice adds 0.25
    /// once, so one tile is worth 0.25 on the bar.
    /// </summary>
    [Fact]
    public void ATileCountsOnlyOnceAndOnlyWithThePlowLowered()
    {
        Farm(("Missions", 2), ("Plow", 1));
        var bar = Get("Vegetationslider").GetComponent<Slider>();
        Run("enter Tile0 Plower");
        Assert.Equal(0, bar.value);
        Run("click Detector Plow_btnclicked", "enter Tile1 Plower", "enter Tile1 Plower");
        Assert.Equal(0.25f, bar.value);
    }

    /// <summary>
    /// Z down as a tile is plowed sets the bar to 90, past the 85 that ends mission 2.
    /// </summary>
    [Fact]
    public void ZDownAsATileIsPlowedFillsTheBarAndEndsThePlowing()
    {
        Farm(("Missions", 2), ("Plow", 1));
        Run("click Detector Plow_btnclicked", "key Z", "enter Tile0 Plower");
        Assert.Equal((90f, 3), (Get("Vegetationslider").GetComponent<Slider>().value, Pref("Missions")));
    }

    /// <summary>
    /// After key H and 0.02 seconds, PlayerPrefs.values must hold no entries at all, Missions
    /// included.
    /// </summary>
    [Fact]
    public void HOnTheFarmWipesTheSave()
    {
        Farm(("Missions", 4));
        Run("key H", "wait 0.02");
        Assert.Empty(PlayerPrefs.values);
    }

    /// <summary>
    /// Mission 3 becomes 4 with Seeder 1 and Camera at 30 by 12. Unattaching clears Seeder, and
    /// after eight seconds the seeder hitches again.
    /// </summary>
    [Fact]
    public void TheSeederHitchesOnMissionThreeAndUnattachClearsItsFlag()
    {
        Farm(("Missions", 3));
        Run("enter Seeder_copy Connector");
        Assert.Equal((4, 1), (Pref("Missions"), Pref("Seeder")));
        Assert.Equal((30f, 12f), (Camera.distance, Camera.height));
        Assert.True(Shown("Seeder") && Shown("unattach_seeder") && Shown("Showpath3"));
        Run("click Seeder_copy Unattach_btnclicked");
        Assert.Equal(0, Pref("Seeder"));
        Assert.True(Shown("Seeder_copy") && !Shown("Seeder"));
        Run("wait 8", "enter Seeder_copy Connector");
        Assert.Equal(1, Pref("Seeder"));
    }

    /// <summary>
    /// Sowing pays 75 (275), moves to mission 5, swaps Tile0's texture to AfterSeeding and saves
    /// Seed as Wheat. Wheat is still hidden at 58 seconds and shown by 61. The stalk is above 1 and
    /// still rising at 64 seconds, then stays put up to 66.
    /// </summary>
    [Fact]
    public void SowingWheatPaysAndTheWheatGrowsAfterAMinute()
    {
        Farm(("Missions", 4), ("Seeder", 1));
        Run("enter Detector Player", "click Tile0 WheatSelected", "enter Tile* Seeder");
        Assert.Equal((5, 275), (Pref("Missions"), Pref("Coins")));
        Assert.Equal("AfterSeeding", Get("Tile0").GetComponent<Renderer>().material.mainTexture.name);
        Assert.Equal("Wheat", PlayerPrefs.GetString("Seed"));
        var stalk = Get("Wheat0").transform;
        Run("wait 58");
        Assert.False(Shown("Wheat"));
        Run("wait 3");
        Assert.True(Shown("Wheat"));
        float risen = stalk.position.y;
        Run("wait 3");
        Assert.True(risen > 1 && stalk.position.y > risen);
        risen = stalk.position.y;
        Run("wait 2");
        Assert.Equal(risen, stalk.position.y);
    }

    /// <summary>
    /// Player2 triggers the header. Mission 5 becomes 6 and WheatHeader swaps with its copy;
    /// Unattach reverses both.
    /// </summary>
    [Fact]
    public void TheHarvesterHitchesTheHeaderOnMissionFive()
    {
        Farm(("Missions", 5));
        Run("enter WheatHeader_copy Player2");
        Assert.Equal((6, 1), (Pref("Missions"), Pref("WheatHeader")));
        Assert.True(Shown("WheatHeader") && !Shown("WheatHeader_copy"));
        Run("click WheatHeader_copy Unattach_btnclicked");
        Assert.Equal(0, Pref("WheatHeader"));
        Assert.True(Shown("WheatHeader_copy") && !Shown("WheatHeader"));
    }

    /// <summary>
    /// Seed is set to Wheat before the scene loads, so mission 6 starts with wheat shown. Cutting
    /// pays 75 (275), moves to 7, hides Wheat and all 108 stalks Wheat0 to Wheat107, and enables
    /// the ProAboveDisplay on Trolley_copy.
    /// </summary>
    [Fact]
    public void CuttingTheWheatPastEightyFivePaysAndMovesToMissionSeven()
    {
        PlayerPrefs.SetString("Seed", "Wheat");
        Farm(("Missions", 6), ("WheatHeader", 1));
        Assert.True(Shown("Wheat") && Shown("WheatHeader"));
        Run("enter Cutter Wheat*");
        Assert.Equal((275, 7), (Pref("Coins"), Pref("Missions")));
        Assert.True(Enumerable.Range(0, 108).All(i => !Shown("Wheat" + i)) && !Shown("Wheat"));
        Assert.True(Get("Trolley_copy").GetComponent<ProAboveDisplay>().enabled);
    }

    /// <summary>
    /// After the trolley is dropped on mission 8, the plow hitches even though Missions is no
    /// longer 0.
    /// </summary>
    [Fact]
    public void TheTrolleyHitchesOnMissionSevenAndAfterDroppingItThePlowHitchesAgain()
    {
        Farm(("Missions", 7));
        Run("enter Trolley_copy Player");
        Assert.Equal((8, 1), (Pref("Missions"), Pref("Trolley")));
        Assert.True(Shown("Trolley") && Shown("Redspot"));
        Run("click Trolley_copy Unattach_btnclicked");
        Assert.Equal(0, Pref("Trolley"));
        Run("enter PlowMachine Connector");
        Assert.True(Shown("Plow"));
        Assert.Equal(1, Pref("Plow"));
    }

    /// <summary>
    /// Entering Redspot with the trolley shows rocks0 and rocks1 within 10 seconds and hides
    /// Redspot; 8 seconds later Missions is 9 and rocks0 sits at 0.9 to one decimal place.
    /// Bluelight pays 500 (700) and wraps Missions to 0. Closing the panel counts GameComplete 1
    /// and reloads Day without touching the coins.
    /// </summary>
    [Fact]
    public void TheRocksLoadInTheRedZoneAndTheLastRoundPaysAndCountsTheGame()
    {
        Farm(("Missions", 8), ("Trolley", 1));
        Run("enter Redspot Trolley", "wait 10");
        Assert.True(Shown("rocks0") && Shown("rocks1") && !Shown("Redspot"));
        Run("wait 8");
        Assert.Equal(9, Pref("Missions"));
        Assert.Equal(0.9f, Get("rocks0").transform.position.y, 1);
        Run("enter Bluelight Player");
        Assert.Equal((700, 0), (Pref("Coins"), Pref("Missions")));
        Assert.True(Shown("Taskcompletepanel"));
        Run("click GameManager cross_btnclicked", "wait 0.1");
        Assert.Equal((700, 1), (Pref("Coins"), Pref("GameComplete")));
        Assert.Equal("Day", Engine.scene);
    }

    /// <summary>
    /// Loading a save at mission 4 with Plow 1 puts the tractor at Spawn2 and restores the plow,
    /// its magnet, Showpath3 and the 27 by 13 camera.
    /// </summary>
    [Fact]
    public void ASavedMissionPlacesTheVehiclesAndTools()
    {
        Farm(("Missions", 4), ("Plow", 1));
        Assert.Equal(Get("Spawn2").transform.position, Get("Tractor").transform.position);
        Assert.True(Shown("Plow") && !Shown("Plow_copy") && Shown("Magnet_plow") && Shown("Showpath3"));
        Assert.Equal((27f, 13f), (Camera.distance, Camera.height));
    }

    /// <summary>
    /// The objective button opens the panel numbered after Missions, here Mission5, while Mission0
    /// stays hidden.
    /// </summary>
    [Fact]
    public void TheObjectiveButtonShowsThePanelOfTheCurrentMission()
    {
        Farm(("Missions", 5));
        Run("click GameManager MissionObjective");
        Assert.True(Shown("Mission5") && !Shown("Mission0"));
    }
}
