/*
 * Checks the farm scene's fuel, fuel station, market, pause menu, car switching, rescue and
 * smaller scene parts. Each test seeds saved values with Farm and drives the scene with command
 * strings passed to Run or Printed, such as wait 4.1, click Market buycow or enter FuelStation
 * Player. It then reads the outcome back from saved values, shown objects, component fields and
 * Time.timeScale. Unless a test seeds Coins, the coin sums below start from 200, the first-run
 * value MenuTests checks.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Fuel, the market, the pause menu and the small parts of the farm.</summary>
public class FarmTests : Play
{
    /// <summary>
    /// Reads the label text of a named object; the market and coin assertions compare these
    /// strings, such as Sell 80 and 25$.
    /// </summary>
    static string Label(string name) => Get(name).GetComponent<Text>().text;

    /// <summary>
    /// Starting at 16, 4.1 seconds bring the tank to 14, which is below 15, so the LessFuel warning
    /// shows and the fuel slider mirrors the saved value.
    /// </summary>
    [Fact]
    public void FuelDrainsWithTimeAndWarnsUnderFifteen()
    {
        Farm(("Missions", 0), ("Fuel", 16));
        Run("wait 4.1");
        Assert.Equal(14, Pref("Fuel"));
        Assert.True(Shown("LessFuel"));
        Assert.Equal(14, Get("FuelSlider").GetComponent<Slider>().value);
    }

    /// <summary>
    /// With no Missions seeded the save is still before boarding, so ten seconds leave the tank at
    /// its full 100.
    /// </summary>
    [Fact]
    public void NoFuelDrainsBeforeTheFarmerBoards()
    {
        Farm();
        Run("wait 10");
        Assert.Equal(100, Pref("Fuel"));
    }

    /// <summary>
    /// Runs once with ADSUNLOCK 0 and once with 1, so both ad paths are covered. From 1 unit the
    /// tank reaches 0 within 2.1 seconds of MissionObjective_done, the tractor's body goes
    /// kinematic and the car canvas switches to ScreenSpaceCamera.
    /// </summary>
    [Theory, InlineData(0), InlineData(1)]
    public void AnEmptyTankStopsTheTractorAndShowsTheFuelOverMenuWithAdsOrWithout(int adsUnlock)
    {
        Farm(("Missions", 0), ("Fuel", 1), ("ADSUNLOCK", adsUnlock));
        Run("click GameManager MissionObjective_done", "wait 2.1");
        Assert.Equal(0, Pref("Fuel"));
        Assert.True(Body("Tractor").isKinematic && Shown("FuelOverMenu"));
        Assert.Equal(RenderMode.ScreenSpaceCamera, Get("rccCanvas").GetComponent<Canvas>().renderMode);
    }

    /// <summary>
    /// Regex.Matches counts every level failed line printed in three seconds, and Assert.Single
    /// demands exactly one, so the empty tank must not ask again on later frames.
    /// </summary>
    [Fact]
    public void TheHarvestersEmptyTankStopsItAndAsksForTheAdOnce()
    {
        Farm(("Missions", 5), ("Fuel2", 1));
        string printed = Printed("click GameManager MissionObjective_done", "wait 3");
        Assert.Equal(0, Pref("Fuel2"));
        Assert.True(Body("Harvester").isKinematic);
        Assert.Single(Regex.Matches(printed, "level failed"));
    }

    /// <summary>
    /// A trigger by Plow_copy leaves time running and the tractor free, so only the cars open the
    /// station. After cross_btnclicked, a second enter in the same visit keeps timeScale at 1;
    /// leaving and entering with Player2 opens it again and stops time.
    /// </summary>
    [Fact]
    public void TheFuelStationOpensForEitherCarOnceAVisit()
    {
        Farm(("Missions", 0));
        Run("click GameManager MissionObjective_done", "enter FuelStation Plow_copy");
        Assert.True(Time.timeScale == 1 && !Shown("FuelSystem") && !Body("Tractor").isKinematic);
        Run("enter FuelStation Player", "click FuelStation cross_btnclicked", "enter FuelStation Player");
        Assert.Equal(1, Time.timeScale);
        Run("exit FuelStation Player", "enter FuelStation Player2");
        Assert.Equal(0, Time.timeScale);
    }

    /// <summary>
    /// Worked from 10 fuel and 200 coins: a quarter refill adds 25 for 25 coins (35, 175) and puts
    /// timeScale back to 1. A half refill adds 50 for 50 (85, 125). A full refill costs 100 yet
    /// only adds 15 (100, 25). With 25 coins left, a second full refill changes nothing and opens
    /// the shop.
    /// </summary>
    [Fact]
    public void RefillsCostAndFillAsTheyShouldAndShortOfCoinsTheShopOpens()
    {
        Farm(("Missions", 0), ("Fuel", 10));
        Run("enter FuelStation Player");
        Assert.True(Shown("FuelSystem"));
        Assert.Equal(0, Time.timeScale);
        Run("click FuelStation QuaterRefill");
        Assert.Equal((35, 175, 1f), (Pref("Fuel"), Pref("Coins"), Time.timeScale));
        Run("click FuelStation HalfRefill");
        Assert.Equal((85, 125), (Pref("Fuel"), Pref("Coins")));
        Run("click FuelStation FullRefill");
        Assert.Equal((100, 25), (Pref("Fuel"), Pref("Coins")));
        Assert.Equal("25$", Label("Coins"));
        Run("click FuelStation FullRefill");
        Assert.Equal(25, Pref("Coins"));
        Assert.True(Shown("Shop"));
    }

    /// <summary>
    /// From 80, a half refill of 50 would reach 130, so the tank is capped at 100.
    /// </summary>
    [Fact]
    public void ARefillStopsAtAFullTank()
    {
        Farm(("Missions", 0), ("Fuel", 80));
        Run("click FuelStation HalfRefill");
        Assert.Equal(100, Pref("Fuel"));
    }

    /// <summary>
    /// While the fuel station holds timeScale at 0, 30 seconds change neither the fuel nor the
    /// chicken count; once it is closed, 21 seconds are enough for both to move.
    /// </summary>
    [Fact]
    public void WhileTimeStandsStillNoFuelDrainsAndNoTimerFires()
    {
        Farm(("Missions", 0));
        Run("click Market buychicken", "enter FuelStation Player", "wait 30");
        Assert.Equal((100, 1), (Pref("Fuel"), Pref("count_chickenbought")));
        Run("click FuelStation cross_btnclicked", "wait 21");
        Assert.True(Pref("Fuel") < 100 && Pref("count_chickenbought") > 1);
    }

    /// <summary>
    /// Worked from 200 coins: a cow costs 100, and 20.1 seconds later the count is 2 and the milk
    /// label reads 20 with a sell label of 80. Selling adds the 80 shown (180), resets the count to
    /// 0 and the label to Sell 0. Once TradePanel is hidden through PauseMenu SetFalse, entering
    /// the market again leaves it hidden.
    /// </summary>
    [Fact]
    public void TheMarketSellsAnimalsTheirProduceRisesAndSellingPaysTheLabel()
    {
        Farm(("Missions", 0));
        Run("enter Market Player");
        Assert.True(Shown("CowMilkPanel") && Shown("TradePanel"));
        Run("click Market buycow", "wait 20.1");
        Assert.Equal((100, 2), (Pref("Coins"), Pref("count_cowbought")));
        Assert.Equal(("20", "Sell 80"), (Label("milkproduced_cow"), Label("Sell_cowmilk")));
        Run("click Market SellCow_milk");
        Assert.Equal((180, 0), (Pref("Coins"), Pref("count_cowbought")));
        Assert.Equal("Sell 0", Label("Sell_cowmilk"));
        Run("click Market cross_btnclicked", "click PauseMenu SetFalse TradePanel", "enter Market Player");
        Assert.False(Shown("TradePanel"));
    }

    /// <summary>
    /// A peacock costs 300 of 1000. Selling at once keeps 700 and a count of 1, because the label
    /// still reads zero. The meat label reads 2 after 10.1 seconds and 4 ten seconds later.
    /// </summary>
    [Fact]
    public void ASaleIsBlockedWhileItsLabelReadsZeroAndEachLabelKeepsItsFactor()
    {
        Farm(("Missions", 0), ("Coins", 1000));
        Run("click Market buypeacock", "click Market Sellpeacock_meat");
        Assert.Equal((700, 1), (Pref("Coins"), Pref("count_peacockbought")));
        Run("wait 10.1");
        Assert.Equal("2", Label("meatproduced_peacock"));
        Run("wait 10");
        Assert.Equal("4", Label("meatproduced_peacock"));
    }

    /// <summary>
    /// GamePaused stops time and shows PausedMenu, and Resume undoes both; the three steering
    /// buttons set the two RCC_Settings flags, with SetArrows clearing both.
    /// </summary>
    [Fact]
    public void PauseStopsTimeResumeRestartsItAndTheSteeringModesSetTheCarSettings()
    {
        Farm(("Missions", 0));
        Run("click PauseMenu GamePaused");
        Assert.True(Time.timeScale == 0 && Shown("PausedMenu"));
        Run("click PauseMenu Resume");
        Assert.True(Time.timeScale == 1 && !Shown("PausedMenu"));
        var settings = RCC_Settings.Instance;
        Run("click PauseMenu SetSteeringWheel");
        Assert.Equal((true, false), (settings.useSteeringWheelForSteering, settings.useAccelerometerForSteering));
        Run("click PauseMenu SetTilt");
        Assert.Equal((false, true), (settings.useSteeringWheelForSteering, settings.useAccelerometerForSteering));
        Run("click PauseMenu SetArrows");
        Assert.Equal((false, false), (settings.useSteeringWheelForSteering, settings.useAccelerometerForSteering));
    }

    /// <summary>
    /// Each SwitchCars press hands canControl to the other car and writes switchcar as the string
    /// true or false, so two presses return control to the tractor.
    /// </summary>
    [Fact]
    public void SwitchingCarsHandsControlOverAndFlipsSwitchcar()
    {
        Farm(("Missions", 0));
        var tractor = Get("Tractor").GetComponent<RCC_CarControllerV3>();
        var harvester = Get("Harvester").GetComponent<RCC_CarControllerV3>();
        Run("click PauseMenu SwitchCars");
        Assert.Equal((false, true, "true"), (tractor.canControl, harvester.canControl, PlayerPrefs.GetString("switchcar")));
        Run("click PauseMenu SwitchCars");
        Assert.Equal((true, false, "false"), (tractor.canControl, harvester.canControl, PlayerPrefs.GetString("switchcar")));
    }

    /// <summary>
    /// From 150 coins and 3 fuel, a rescue takes 100 coins, leaves fuel at 50 and moves the tractor
    /// onto EmergencyLanding. The second rescue, with only 50 coins, keeps the coins and opens the
    /// shop.
    /// </summary>
    [Fact]
    public void ARescueCostsAHundredCoinsAndShortOfCoinsOpensTheShop()
    {
        Farm(("Missions", 0), ("Fuel", 3), ("Coins", 150));
        Run("click PauseMenu RescueCar");
        Assert.Equal((50, 50), (Pref("Coins"), Pref("Fuel")));
        Assert.Equal(Get("EmergencyLanding").transform.position, Get("Tractor").transform.position);
        Run("click PauseMenu RescueCar");
        Assert.Equal(50, Pref("Coins"));
        Assert.True(Shown("Shop"));
    }

    /// <summary>
    /// switchcar is seeded as true before the scene loads. After one SwitchCars press it still
    /// reads true, and the rescue moves the harvester and fills Fuel2 to 50 for 100 of the 200
    /// coins.
    /// </summary>
    [Fact]
    public void ARescueAfterASwitchMovesAndRefuelsTheDrivenCar()
    {
        PlayerPrefs.SetString("switchcar", "true");
        Farm(("Missions", 6));
        Run("click PauseMenu SwitchCars", "click PauseMenu RescueCar");
        Assert.Equal(Get("EmergencyLanding").transform.position, Get("Harvester").transform.position);
        Assert.Equal(("true", 50, 100), (PlayerPrefs.GetString("switchcar"), Pref("Fuel2"), Pref("Coins")));
    }

    /// <summary>
    /// xUnit's precision argument rounds both numbers to one decimal place, so after half a second
    /// the arrow's yaw must be 90 to within 0.05 degrees. Placing it 9 units along z from Target
    /// puts it inside the hiding distance, which turns its MeshRenderer off.
    /// </summary>
    [Fact]
    public void TheGuideArrowTurnsToItsTargetAndHidesWithinDistanceToHide()
    {
        Farm();
        var arrow = Get("Arrow");
        Run("wait 0.5");
        Assert.Equal(90, arrow.transform.rotation.eulerAngles.y, 1);
        Assert.True(arrow.GetComponent<MeshRenderer>().enabled);
        arrow.transform.position = Get("Target").transform.position + new Vector3(0, 0, 9);
        Run("wait 0.1");
        Assert.False(arrow.GetComponent<MeshRenderer>().enabled);
    }

    /// <summary>
    /// Within one second the Referencetire's 30-degree pitch must reach Wheel and the road texture
    /// offset must pass 5. The typewriter must by then show a non-empty prefix shorter than 10 of
    /// the 14 characters of Plow the field, and the whole text 4 seconds later.
    /// </summary>
    [Fact]
    public void TheRoadScrollsTheWheelFollowsItsReferenceAndTheTextTypesLetterByLetter()
    {
        Farm();
        Get("Referencetire").transform.rotation = Quaternion.Euler(30, 0, 0);
        Run("wait 1");
        Assert.True(Get("Road").GetComponent<Renderer>().material.mainTextureOffset.y > 5);
        Assert.Equal(30, Get("Wheel").transform.rotation.eulerAngles.x, 1);
        string typed = Label("Typewriter");
        Assert.True(typed.Length > 0 && typed.Length < 10 && "Plow the field".StartsWith(typed));
        Run("wait 4");
        Assert.Equal("Plow the field", Label("Typewriter"));
    }

    /// <summary>
    /// Mission 3 shows Waypoint1 but neither Waypoint0 nor Waypoint3; setting Missions to 7
    /// mid-scene and entering ShowWay again brings up Waypoint3.
    /// </summary>
    [Fact]
    public void ShowWaySwitchesThePathOnMissionsThreeAndSeven()
    {
        Farm(("Missions", 3));
        Run("enter ShowWay Player");
        Assert.True(!Shown("Waypoint0") && Shown("Waypoint1") && !Shown("Waypoint3"));
        PlayerPrefs.SetInt("Missions", 7);
        Run("enter ShowWay Player");
        Assert.True(Shown("Waypoint3"));
    }
}
