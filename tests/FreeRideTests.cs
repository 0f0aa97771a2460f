/*
 * Runs free ride and level mode in the "ingame" scene and checks checkpoint counts and pay, the
 * quit and fail flows, the stored spawn pose, and the fuel tank with its refill panel.
 * EnterFreeRide stores the Free mode in ModeInfo before loading, and can also start the engine and
 * wait for the controls. Program.DriveTo moves the bus, and money and fuel are read from the user
 * data held by Main. Purchases and ads are checked through SDKManager's recorded bill requests and
 * its rewardAdReady flag.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Free ride in the "ingame" scene: the free level starts at z -20, checkpoints
/// stand at z 30, 60 and 90, the fuel panel sits in the HUD; and the rules they rest on.
/// </summary>
public class FreeRideTests : GameTest
{
    CarParkGameRule rule;

    static GameDataEditor.GDEUserDataData User { get { return Main.Sington().GetUserData(); } }

    /// <summary>What the mode select's free ride does: the mode is stored, "ingame" loads.</summary>
    void EnterFreeRide(bool engine = true)
    {
        // The mode is set before Load, so the scene starts in free mode.
        ModeInfo.GetSington().nowModeType = ModeTypes.Free;
        Load("ingame", 1);
        rule = CarParkGameRule.single;
        // Tests that look at the spawn or the tank before driving pass false.
        if (engine)
        {
            rule.EngineClicked();
            Run(1.5f);
        }
    }

    [Fact]
    public void FreeRideFromCoverCountsCheckpointsAndQuitShowsResult()
    {
        // 30 stars unlock free mode on the cover.
        for (int i = 1; i <= 10; i++) Main.Sington().GetNowLevelData(i).nowStars = 3;
        Load("Cover");
        Find<Cover>().OnFreeMode();
        Run(1);
        Garage._instance.Play();
        Run(0.5f);
        // modeList[1] is the free ride button; pressing it shows its flags, and their Play child
        // starts the ride.
        ModeSelectBaseButton free = Find<ModeSelect>().modeList[1];
        Press(free.gameObject);
        Press(free.selectFlags[0].transform.Find("Play").gameObject);
        Run(0.5f);
        rule = CarParkGameRule.single;
        Assert.True(rule.isFreeMode && rule.levelCreator.gameObject.activeSelf);
        // A first entry spawns at the free level's start.
        Assert.Equal(new Vector3(0, 3, -20), rule.userCar.transform.position);
        rule.EngineClicked();
        Run(1.5f);
        // Driving to z 40 passes only the checkpoint at 30, and free mode does not pay yet, so the
        // money stays at 1000.
        Program.DriveTo(40);
        Assert.Equal(1, FreeModeCheckPointManager.single.triggerInCount);
        Assert.Equal(1000, User.money);

        // Quitting asks first; only OnOk ends the ride.
        rule.QuitFreeModeWithConfirm();
        InfoWindowsCtrl confirm = Find<InfoWindowsCtrl>();
        Assert.Equal("Are you sure you want to exit this mode?", confirm.infoText.text);
        confirm.OnOk();
        Run(5);
        Assert.True(rule.uiCtrl.win.activeSelf);
        // One checkpoint shows a bonus of 20.
        Assert.Equal("20", rule.uiCtrl.totalBonus.text);
        // The last checkpoint passed, at z 30, is kept as the spawn for the next entry.
        Assert.Equal(30, ModeInfo.GetSington().oldCarPosition().z);
    }

    [Fact]
    public void FuelDrainsWhileDrivingAndCashRefillsIt()
    {
        EnterFreeRide();
        OiShowlPanel fuel = Find<OiShowlPanel>();
        Assert.Equal("100%", fuel.pesentText.text);
        // Driving from z -20 to 140 covers 160 units and uses 4% of the tank, which is 40 units
        // per percent.
        Program.DriveTo(140);
        Run(0.1f);
        Assert.Equal("96%", fuel.pesentText.text);

        Press(fuel.clickBtn);
        OilAddCanvas canvas = Find<OilAddCanvas>();
        // With no ad ready, pressing the watch button only shows the no-ad message.
        Press(canvas.WatchReward.gameObject);
        Assert.Equal("No Ad Available PLEASE CHECK YOUR INTERNET CONNECTION.", Find<InfoWindowsCtrl>().infoText.text);
        // The real-money buy is only requested and nothing is granted, so the tank stays at 96%.
        canvas.OnRealMoneyBuy();
        Run(0.5f);
        Assert.Contains("gas_0.99", SDKManager.Instance().billRequests);
        Assert.Equal(0, PlayerPrefs.GetInt(OilAdder.GetSington().realMoneyBuy_Oil));
        Assert.Equal("96%", fuel.pesentText.text);
        // A cash refill costs 100, fills the tank to 100% and closes the panel.
        canvas.OnCashBuy();
        Run(0.5f);
        Assert.Equal(900, User.money);
        Assert.Equal("100%", fuel.pesentText.text);
        Assert.Null(Find<OilAddCanvas>());
    }

    [Fact]
    public void CheckpointsPayAtTheEndInFreeModeAndAtOnceInProMode()
    {
        EnterFreeRide();
        // Driving to z 70 passes the checkpoints at 30 and 60.
        Program.DriveTo(70);
        Assert.Equal(2, FreeModeCheckPointManager.single.triggerInCount);
        Assert.Equal(1000, User.money);
        // Free mode pays 20 per checkpoint when the ride ends: 1000 + 2 * 20 = 1040.
        rule.CarDead();
        Run(6);
        Assert.True(rule.uiCtrl.result.GetComponent<milaTor.Widget.UITween>().rootTarget.activeSelf);
        Assert.Equal(1040, User.money);

        ModeInfo.GetSington().nowModeType = ModeTypes.Level;
        Load("ingame", 1);
        rule = CarParkGameRule.single;
        // In level mode, the added checkpoint pays as soon as the bus passes it: 1040 becomes
        // 1050.
        Scenes.CheckPoint("CheckPoint", null, 20);
        rule.EngineClicked();
        Run(1.5f);
        Program.DriveTo(25);
        Run(0.1f);
        Assert.Equal(1050, User.money);
    }

    [Fact]
    public void WithAnAdReadyTheResultsWatchAdButtonPaysTheBonusOnce()
    {
        // The flag is set before the ride, so the result offers the watch-ad choice.
        SDKManager.Instance().rewardAdReady = true;
        EnterFreeRide();
        Program.DriveTo(70);
        rule.CarDead();
        Run(6);
        GameObject compare = rule.uiCtrl.compareRootCareer;
        Assert.True(compare.activeInHierarchy);
        // While the ad is offered, the 40 is not paid when the result opens.
        Assert.Equal(1000, User.money);
        // The ad pays 80, twice the 40 from two checkpoints, and the panel then hides so it cannot
        // pay again.
        Press(compare.transform.Find("WatchAdButton").gameObject);
        Assert.Equal(1080, User.money);
        Assert.False(compare.activeSelf);
    }

    [Fact]
    public void FirstEntryBuildsFreeLevelLaterSpawnsAtStoredPoseAndFailClearsIt()
    {
        EnterFreeRide();
        Program.DriveTo(40);
        // Reset puts the bus at the last checkpoint passed, z 30.
        rule.OnResetPosition();
        Assert.Equal(new Vector3(0, 3, 30), rule.userCar.transform.position);
        rule.OnMenu();
        Run(1);

        // Entering again starts at that stored pose, with no level creator.
        EnterFreeRide(false);
        Assert.Null(rule.levelCreator);
        Assert.Equal(new Vector3(0, 3, 30), rule.userCar.transform.position);

        // A failed level clears the stored pose.
        ModeInfo.GetSington().nowModeType = ModeTypes.Level;
        Load("ingame", 1);
        CarParkGameRule.single.CarDead();
        Run(6);
        Assert.True(CarParkGameRule.single.uiCtrl.fail.activeSelf);

        // So the next entry starts at z -20 again, with the level creator present but inactive.
        EnterFreeRide(false);
        Assert.False(rule.levelCreator.gameObject.activeSelf);
        Assert.Equal(new Vector3(0, 3, -20), rule.userCar.transform.position);
    }

    [Fact]
    public void FuelPercentageAndRefillTimerFollowTheTank()
    {
        // 50 out of 100 shows as 50% and a half-full bar.
        User.gameOil = 50;
        EnterFreeRide(false);
        OiShowlPanel fuel = Find<OiShowlPanel>();
        Assert.Equal("50%", fuel.pesentText.text);
        Assert.Equal(0.5f, fuel.pesentImage.fillAmount);
        // The timer counts down to the next point of fuel, which comes every 60 s.
        Assert.Equal("00:59", fuel.remainText.text);
        // Sixty steps of one second add 1%, and the timer starts over.
        for (int i = 0; i < 60; i++) EngineHost.Step(1);
        Run(0.5f);
        Assert.Equal("51%", fuel.pesentText.text);
        Assert.Equal("00:59", fuel.remainText.text);
        User.gameOil = 100;
        Run(0.1f);
        Assert.Equal("01:00", fuel.remainText.text);
    }

    [Fact]
    public void EmptyTankStopsTheBusAndOpensTheFuelPanelWhichNeedsEnoughCash()
    {
        // One point of fuel lasts 40 units, so a bus starting at z -20 stops near z 20 with the
        // tank at 0.
        User.gameOil = 1;
        EnterFreeRide();
        Program.DriveTo(140);
        Assert.False(rule.userCar.canControl);
        Assert.InRange(rule.userCar.transform.position.z, 20, 30);
        Assert.Equal(0, User.gameOil);
        // An empty tank opens the refill panel by itself within 0.5 s.
        Run(0.5f);
        OilAddCanvas canvas = Find<OilAddCanvas>();
        Assert.NotNull(canvas);

        // 50 is under the price of 100, so nothing is paid or filled and the bus stays stopped.
        User.money = 50;
        canvas.OnCashBuy();
        Run(0.5f);
        Assert.Equal(50, User.money);
        Assert.Equal(0, User.gameOil);
        Assert.False(rule.userCar.canControl);

        // With 150, the price of 100 is paid and the empty tank gets 60; starting from 96 in the
        // earlier test, it stopped at 100.
        User.money = 150;
        canvas.OnCashBuy();
        Run(0.5f);
        Assert.Equal(50, User.money);
        Assert.Equal(60, User.gameOil);
        Assert.True(rule.userCar.canControl);
        Assert.Null(Find<OilAddCanvas>());
    }

    [Fact]
    public void WatchAdButtonFollowsTheAdAndItsRewardRefillsTheTank()
    {
        // The test starts with no ad ready, so the no-ad flag shows.
        User.gameOil = 1;
        EnterFreeRide();
        Program.DriveTo(140);
        Run(0.5f);
        RewardWatchAdButton ad = Find<OilAddCanvas>().WatchReward;
        Assert.True(ad.noAdFlag.activeSelf);
        // The button follows rewardAdReady by itself within 0.1 s.
        SDKManager.Instance().rewardAdReady = true;
        Run(0.1f);
        Assert.False(ad.noAdFlag.activeSelf);
        // The reward adds 50 fuel to the empty tank, gives control back and closes the panel.
        Press(ad.gameObject);
        Assert.Equal(50, User.gameOil);
        Assert.True(rule.userCar.canControl && OilAdder.GetSington().showADsFlag);
        Assert.Null(Find<OilAddCanvas>());
    }
}
