/*
 * Drives a bus through pro-mode levels of the "ingame" scene and checks the level rule, mission
 * nodes, seats, cameras, radio, clock, stars and rewards. StartLevel loads the scene and can start
 * the engine. DriveIn moves the bus to a stop and opens the doors until boarding or alighting
 * ends, Stop also closes them, and Win runs level 1's whole route. The rule is a singleton that
 * each load replaces, so the field has to be read again after any reload or next-level call. The
 * last two tests build a bus's seats and a mission tree by hand.
 */
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;
using DarkTonic.MasterAudio;
using Xunit;

/// <summary>
/// A level in pro mode: scene "ingame", level 1 picks three people up at z 40, sets them down
/// at z 100 and ends at the final point at z 150, and the rules they rest on.
/// </summary>
public class LevelTests : GameTest
{
    /// <summary>
    /// Holds the current level's rule. It goes stale after OnReset or OnNextLevel, which create a
    /// new one.
    /// </summary>
    CarParkGameRule rule;

    /// <summary>
    /// The engine needs about 1.5 s before the bus takes control: after 0.5 s it still has none.
    /// </summary>
    void StartLevel(bool engine = true)
    {
        Load("ingame", 1);
        rule = CarParkGameRule.single;
        if (engine)
        {
            rule.EngineClicked();
            Run(1.5f);
        }
    }

    /// <summary>
    /// Driving past a stop parks the bus at it; driving to 45 leaves it at z 40. Single frames then
    /// run until the close-door button appears, which marks the end of the walks. The 1800-frame
    /// bound stops a stuck walk from looping forever.
    /// </summary>
    void DriveIn(float z)
    {
        Program.DriveTo(z);
        Run(1.5f);
        rule.OpenDoorClicked();
        for (int i = 0; i < 1800 && !rule.closeDoorButton.gameObject.activeSelf; i++) EngineHost.Step();
    }

    /// <summary>
    /// Closing the doors completes the current stop and activates the next mission.
    /// </summary>
    void Stop(float z)
    {
        DriveIn(z);
        rule.CloseButtonCliced();
        Run(0.5f);
    }

    /// <summary>
    /// The optional time is set after both stops, just before the final point, so it decides the
    /// stars. The five seconds give the win panel time to show.
    /// </summary>
    void Win(float timeAtFinal = 0)
    {
        Stop(40);
        Stop(100);
        if (timeAtFinal > 0) rule.time = timeAtFinal;
        Program.DriveTo(150);
        Run(5);
    }

    /// <summary>
    /// Returns the stored record for level n.
    /// </summary>
    static GDELevelDataData Level(int n) { return Main.Sington().GetNowLevelData(n); }

    /// <summary>
    /// Without the engine started, only the pick-up node is active and its park area visible, and
    /// the drop-off stays hidden. The running parent node is renamed "Mission--Running...".
    /// </summary>
    [Fact]
    public void LevelStartBuildsNodesSpawnsBusAndStartsTheMissionTree()
    {
        StartLevel(false);
        GetOnBusNode pickUp = rule.getOnMissionList[0];
        Assert.Equal(new[] { 1, 1 }, new[] { rule.getOnMissionList.Count, rule.getOffMissionList.Count });
        Assert.Equal(3, pickUp.waitPeopleCount);
        Assert.Equal(3, pickUp.getInList.Count);
        Assert.Equal(new Vector3(0, 3, 0), rule.userCar.transform.position);
        Assert.Same(rule.userCar.transform, rule.followCamera.target);
        Assert.True(pickUp.isActive && pickUp.parkAre.gameObject.activeSelf);
        Assert.False(rule.getOffMissionList[0].isActive || rule.getOffMissionList[0].parkAre.gameObject.activeSelf);
        Assert.Equal("Mission--Running...", pickUp.transform.parent.name);
        Assert.Equal("CarBack", rule.followCamera.nowFollowData.name);
        Assert.Equal("mission", MasterAudio.CurrentPlaylist);
        Run(0.1f);
    }

    /// <summary>
    /// "01:30" is the first star limit, 90 s, and the time bar fills at time/180. Once time passes
    /// 90, the best-time text moves to the next limit: at 121 it shows "02:30".
    /// </summary>
    [Fact]
    public void EngineStartsClockAndControlAndStarLimitsFollowTime()
    {
        StartLevel(false);
        Run(3);
        Assert.Equal(1, rule.time);
        Assert.False(rule.CarControl);
        Assert.Equal("01:30", rule.uiCtrl.bestTime.text);
        rule.EngineClicked();
        Run(0.5f);
        Assert.False(rule.CarControl);
        Run(1.5f);
        Assert.True(rule.CarControl && rule.time > 1.5f);
        Assert.Equal(rule.time / 180, rule.uiCtrl.timeFillImg.image.fillAmount, 2);
        rule.time = 121;
        Run(0.1f);
        Assert.Equal("02:30", rule.uiCtrl.bestTime.text);
        Assert.Equal("02:01", rule.uiCtrl.gameTimeText.text);
    }

    /// <summary>
    /// Arriving at a stop takes control away until the bus has parked. Three riders take 3 of the 8
    /// seats, each in a seat tied to a rider of this stop, and a second later each sits within 0.3
    /// of its seat point. Closing the doors gives control back, activates the drop-off and renames
    /// the node "PickUp--Done".
    /// </summary>
    [Fact]
    public void PickUpSeatsTheWaitingPassengers()
    {
        StartLevel();
        List<DancePeople> people = new List<DancePeople>(rule.getOnMissionList[0].getInList);
        Program.DriveTo(45);
        Assert.False(rule.userCar.canControl);
        Run(1.5f);
        Assert.Equal(new Vector3(0, 0, 40), rule.userCar.transform.position);
        Assert.True(rule.openDoorButton.gameObject.activeSelf);
        rule.OpenDoorClicked();
        Run(1);
        Assert.True(rule.busRoadInfo.checkFinishActionFlag);
        Assert.True(SoundsStmosphere.Instance.isDoorOpen);
        for (int i = 0; i < 1800 && !rule.closeDoorButton.gameObject.activeSelf; i++) EngineHost.Step();
        Assert.Equal("3/8", rule.uiCtrl.peopleCountText.text);
        List<BusSeatPosition> used = rule.busRoadInfo.seatManager.usedSeatPositions;
        Assert.All(people, p => Assert.Equal(DancePeople.WalkingState.onVehicle, p.walkingState));
        Assert.All(used, s => Assert.Contains(s.people, people));
        Run(1);
        Assert.All(used, s => Assert.True((s.people.transform.position - s.seatedStatePotiion.position).magnitude < 0.3f));
        rule.CloseButtonCliced();
        Run(0.5f);
        Assert.True(rule.CarControl && rule.getOffMissionList[0].isActive);
        Assert.Equal("PickUp--Done", rule.getOnMissionList[0].name);

        // A seated rider measures 0 to a point off its path, and walks its path again from the start.
        DancePeople rider = used[0].people;
        Assert.Equal(0, rider.GetDistanceOffset(rule.userCar.transform));
        rider.WalkToTarget(rider.walkPoints, true);
        Run(3);
    }

    /// <summary>
    /// After alighting, all seats are free and all three riders stand outside the bus at x greater
    /// than 3, with no walking state.
    /// </summary>
    [Fact]
    public void DropOffSetsThePassengersDown()
    {
        StartLevel();
        Stop(40);
        DriveIn(100);
        GetOffBusNode dropOff = rule.getOffMissionList[0];
        Assert.Equal(3, dropOff.getOutList.Count);
        Assert.Empty(rule.busRoadInfo.seatManager.usedSeatPositions);
        Assert.Equal(3, rule.busRoadInfo.totalMissionPeopleCount);
        Assert.All(dropOff.getOutList, p => Assert.True(p.walkingState == DancePeople.WalkingState.None && !p.inBusSpace && p.transform.position.x > 3));
        rule.CloseButtonCliced();
        Run(0.5f);
        Assert.Equal("DropOff--Done", dropOff.name);
        Assert.Contains("BusDriverGoodBye", MasterAudio.SoundsPlayed);
    }

    /// <summary>
    /// Level 1 won at the start earns 3 stars and 300 coins, unlocks level 2 and freezes time, and
    /// control cannot be turned back on. Level 2 waits for 4 people and level 3 for 3, and each
    /// next level spawns a new bus.
    /// </summary>
    [Fact]
    public void FinalPointWinsTheLevelAndNextLevelLoadsLevelTwo()
    {
        PlayerPrefs.SetInt("ShowGarageTip1", 1);
        Level(1).hadRewarded = true;
        StartLevel();
        int before = Money;
        Win();
        Assert.True(rule.isWin && rule.uiCtrl.win.activeSelf);
        Assert.Equal(0, Time.timeScale);
        rule.CarControl = true;
        Assert.False(rule.CarControl);
        Assert.Equal(3, Level(1).nowStars);
        Assert.True(Level(1).isLevelCompleted && Level(1).isunlock && Level(2).isunlock);
        Assert.Equal(before + 300, Money);
        Assert.Equal("300", rule.uiCtrl.rewardGet.rewardTotal.text);
        Assert.Equal(3, WinStars());
        Assert.True(rule.uiCtrl.nextlevelButton.activeInHierarchy);
        rule.OnNextLevel();
        Run(1);
        Assert.Equal(2, Main.Sington().GetUserData().nowlevel);
        Assert.Equal(4, CarParkGameRule.single.getOnMissionList[0].waitPeopleCount);

        Level(2).hadRewarded = true;
        rule = CarParkGameRule.single;
        rule.EngineClicked();
        Run(1.5f);
        Win();
        Assert.True(rule.uiCtrl.nextlevelButton.activeInHierarchy);
        rule.OnNextLevel();
        Run(1);
        Assert.Equal(3, CarParkGameRule.single.level);
        Assert.Equal(3, CarParkGameRule.single.getOnMissionList[0].waitPeopleCount);
        Assert.NotNull(CarParkGameRule.single.userCar);

        // The last level has no next level to unlock; it is won all the same.
        Main.Sington().GetUserData().nowlevel = 64;
        StartLevel();
        Win();
        Assert.True(rule.uiCtrl.win.activeSelf && Level(64).isLevelCompleted);
    }

    /// <summary>The stars the win panel shows.</summary>
    static int WinStars()
    {
        // GameObject.Find returns only active objects, so this counts the star bodies the panel
        // shows.
        int shown = 0;
        for (int i = 1; i <= 3; i++) if (GameObject.Find("Star" + i + "Body") != null) shown++;
        return shown;
    }

    /// <summary>
    /// After the crash, the camera stops following the bus and "Accident!" shows. The fail panel
    /// comes only a few seconds later, with time frozen and control kept off. Retrying builds a new
    /// rule and restores the time scale.
    /// </summary>
    [Fact]
    public void AccidentFixesTheCameraShowsFailAndRetryReloads()
    {
        StartLevel();
        Program.DriveTo(20);
        rule.CarDead();
        Run(1.1f);
        Assert.NotSame(rule.userCar.transform, rule.followCamera.target);
        Assert.Equal("Accident!", rule.uiCtrl.infoText.text);
        Assert.False(rule.uiCtrl.fail.activeSelf);
        Run(4);
        Assert.True(rule.isFail && rule.uiCtrl.fail.activeSelf);
        Assert.Equal(0, Time.timeScale);
        rule.CarControl = false;
        rule.CarControl = true;
        Assert.False(rule.CarControl);
        rule.OnReset();
        Run(1);
        Assert.NotSame(rule, CarParkGameRule.single);
        Assert.False(CarParkGameRule.single.isFail);
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>
    /// While paused the clock stands still; it runs again after HidePause. Level select stores 1 in
    /// the isOpenMenue preference before leaving, and Menu loads the "Cover" scene.
    /// </summary>
    [Fact]
    public void PauseResumeAndLeavingTheLevel()
    {
        StartLevel();
        rule.ShowPause();
        Run(0.5f);
        Assert.True(rule.uiCtrl.pause.activeSelf);
        float time = rule.time;
        Run(1);
        Assert.Equal(time, rule.time);
        rule.HidePause();
        Run(1.5f);
        Assert.False(rule.uiCtrl.pause.activeSelf);
        Assert.True(rule.time > time);
        rule.OnLevelSelect();
        Run(0.1f);
        Assert.Equal(1, PlayerPrefs.GetInt(CarParkGameRule.isOpenMenue));
        StartLevel();
        rule.OnMenu();
        Run(1);
        Assert.Equal("Cover", Application.loadedLevelName);
    }

    /// <summary>
    /// The next camera after "CarBack" is "FristCamera" at distance -4, and choosing the fourth
    /// camera button selects "CarBack2" and marks only that button. The arrow points green at the
    /// current mission and red at the other target. After the pick-up it points at the drop-off.
    /// </summary>
    [Fact]
    public void CamerasAndTheTargetArrow()
    {
        StartLevel();
        SmoothFollow cam = rule.followCamera;
        rule.CameraNextChange();
        Run(0.5f);
        Assert.Equal("FristCamera", cam.nowFollowData.name);
        Assert.Equal(-4, cam.nowFollowData.distance);
        rule.ChangeCameraByName(rule.uiCtrl.cameraButtons[3].gameObject);
        Assert.Equal("CarBack2", cam.nowFollowData.name);
        Assert.True(rule.uiCtrl.cameraButtons[3].isSelect && !rule.uiCtrl.cameraButtons[0].isSelect);
        rule.ChangeBackCameraNear();
        Assert.Equal("CarBack", cam.nowFollowData.name);
        rule.ChangeBackCameraAngle45();
        Run(0.1f);
        Assert.Equal(45, cam.nowFollowData.angle);
        Assert.Same(rule.getOnMissionList[0].transform, rule.arrow.lookTarget);
        Assert.Equal(Color.green, rule.arrow.nowColor);
        rule.ChangeToLookOther();
        Run(1);
        Assert.Equal(Color.red, rule.arrow.nowColor);
        Assert.Same(rule.ingameMission.otherTarget[0], rule.arrow.lookTarget);
        rule.ChangeToLookMain();
        Stop(40);
        Run(1);
        Assert.Same(rule.getOffMissionList[0].transform, rule.arrow.lookTarget);
    }

    /// <summary>
    /// The radio cycles Track1, Track2, Track3, off, then Track1 again, with no clip while it is
    /// off. Next followed by Previous returns to the same track.
    /// </summary>
    [Fact]
    public void RadioPlaysNextTracksAndClosesAfterTheLast()
    {
        StartLevel();
        List<string> shown = new List<string>();
        for (int i = 0; i < 4; i++)
        {
            rule.truckUI.NextMusic();
            shown.Add(rule.truckUI.musicNameText.text + "/" + MasterAudio.CurrentClip);
        }
        rule.truckUI.NextMusic();
        rule.truckUI.PreviousMusic();
        shown.Add(rule.truckUI.musicNameText.text);
        rule.truckUI.PreviousMusic();
        shown.Add(rule.truckUI.musicNameText.text + "/" + MasterAudio.CurrentClip);
        Assert.Equal(new[] { "Track2/Track2", "Track3/Track3", "Radio off/", "Track1/Track1", "Track1", "Radio off/" }, shown);
        Run(0.1f);
    }

    [Fact]
    public void DoorButtonsCallBackAndSkipEndsTheWalks()
    {
        // Set to 0 before the level starts; the skip button then appears once the doors open.
        Main.Sington().GetUserData().forbiddenSkipLevelCount = 0;
        StartLevel();
        Program.DriveTo(40);
        Run(1.5f);
        // Neither the close button nor the skip button shows before the doors open.
        Assert.False(rule.closeDoorButton.gameObject.activeSelf || rule.uiCtrl.skipWalkingAnimationButton.gameObject.activeSelf);
        rule.OpenDoorClicked();
        Assert.False(rule.openDoorButton.gameObject.activeSelf);
        Assert.True(rule.uiCtrl.skipWalkingAnimationButton.gameObject.activeSelf);
        Assert.Contains("door", MasterAudio.SoundsPlayed);
        Assert.Equal("GetOnBus", rule.followCamera.nowFollowData.name);
        // Skipping ends the walks: 1.3 s later all three riders count as aboard and the close
        // button is back.
        rule.SkipWalk();
        Run(1.3f);
        Assert.Equal("3/8", rule.busRoadInfo.PeopleInfoStr);
        Assert.True(rule.closeDoorButton.gameObject.activeSelf);
        Assert.False(rule.uiCtrl.skipWalkingAnimationButton.gameObject.activeSelf);
        rule.CloseButtonCliced();
        Run(0.1f);
        Assert.False(rule.closeDoorButton.gameObject.activeSelf);
        Assert.Equal("CarBack", rule.followCamera.nowFollowData.name);
    }

    /// <summary>
    /// At 91 s the 90 s limit has passed, so the third star closes and the mission panel shows the
    /// failure in its fail colour. It hides within two seconds. On the win the other two stars
    /// open.
    /// </summary>
    [Fact]
    public void InLevelMissionsCloseAStarWhenMissedAndOpenTheOthersOnWin()
    {
        StartLevel();
        rule.time = 91;
        Run(0.1f);
        Assert.False(rule.ingameMission.stars[2].activeSelf);
        Assert.Equal("Mission failed: not finished within 01:30", rule.uiCtrl.missionInfoUI.infoText.text);
        Assert.Equal(rule.uiCtrl.missionInfoUI.failColor, rule.uiCtrl.missionInfoUI.infoText.color);
        Assert.True(rule.uiCtrl.missionInfoUI.gameObject.activeSelf);
        Run(2);
        Assert.False(rule.uiCtrl.missionInfoUI.gameObject.activeSelf);
        Win();
        Assert.Equal(new[] { true, true, false }, rule.ingameMission.starOpen);
        Assert.StartsWith("Mission complete", rule.uiCtrl.missionInfoUI.infoText.text);
    }

    /// <summary>
    /// Winning at 130 s gives 1 star, the first mission and a total of 100. With 1 star only the
    /// level-select button shows. After the retry with an ad ready, the win asks for a choice and
    /// pays nothing yet. With no ad ready the ad button only shows the no-ad message; with an ad
    /// ready it pays 400 and closes the choice.
    /// </summary>
    [Fact]
    public void StarsFollowTheTimeLimitsAndRewardsSumUp()
    {
        PlayerPrefs.SetInt("ShowGarageTip1", 1);
        StartLevel();
        int before = Money;
        Win(130);
        Assert.Equal(1, Level(1).nowStars);
        Assert.True(Level(1).mission1Completed);
        Assert.False(Level(1).mission2Completed || Level(1).mission3Completed);
        RewardInfo got = rule.uiCtrl.rewardGet;
        Assert.Equal(new[] { "x100", "x1", "100", "x3", "100" }, new[] { got.good1Price.text, got.good1Num.text, got.good1Total.text, got.good3Num.text, got.rewardTotal.text });
        Assert.Equal(before + 100, Money);
        Assert.Equal(1, WinStars());
        Assert.True(rule.uiCtrl.levelSelectButton.activeSelf && !rule.uiCtrl.nextlevelButton.activeSelf);

        // With an ad ready the player chooses: the ad pays the base of 200 twice, once.
        rule.OnReset();
        Run(1);
        SDKManager.Instance().rewardAdReady = true;
        rule = CarParkGameRule.single;
        rule.EngineClicked();
        Run(1.5f);
        Win();
        Assert.True(rule.uiCtrl.compareRootLevel.activeInHierarchy);
        Assert.Equal(before + 100, Money);
        GameObject watchAd = rule.uiCtrl.compareRootLevel.transform.Find("WatchAdButton").gameObject;
        SDKManager.Instance().rewardAdReady = false;
        Press(watchAd);
        Assert.StartsWith("No Ad Available", Find<InfoWindowsCtrl>().infoText.text);
        Assert.Equal(before + 100, Money);
        SDKManager.Instance().rewardAdReady = true;
        Press(watchAd);
        Assert.Equal(before + 100 + 400, Money);
        Assert.Equal("400", rule.uiCtrl.rewardGet.rewardTotal.text);
        Assert.False(rule.uiCtrl.compareRootLevel.activeSelf);
    }

    [Fact]
    public void SeatsFollowTheDoorsRowOrderAndReleaseForbiddenSeats()
    {
        // The seats come from the bus prefab, not from the level's bus. GetSeatPositionArray is
        // called before each case so that all 8 seats start free again.
        Load("ingame");
        BusSeatManager seats = ((GameObject)Object.Instantiate(Resources.Load("Bus/SchoolBus"))).GetComponent<BusSeatManager>();
        List<DancePeople> people = new List<DancePeople>();
        for (int i = 0; i < 5; i++)
        {
            people.Add(Person());
            people[i].doorIndex = i < 4 ? 0 : 1;
        }
        List<BusSeatPosition> got = seats.GetWalkOnSeatPositionList(ref people);
        // Seats at door 0 fill front rows first, rows 1, 1, 2, 2, and the riders keep their door.
        Assert.Equal(new[] { 0, 0, 0, 0, 1 }, got.ConvertAll(s => s.getOnDoorIndex).ToArray());
        Assert.Equal(new[] { 1, 1, 2, 2 }, got.GetRange(0, 4).ConvertAll(s => s.rowIndex).ToArray());
        Assert.Equal(new[] { 0, 0, 0, 0, 1 }, people.ConvertAll(p => p.doorIndex).ToArray());
        // Alighting takes the back rows first, so entries 1 to 4 run 2, 2, 1, 1.
        List<int> rows = seats.GetWalkOffSeatPositionList(5).ConvertAll(s => s.rowIndex);
        Assert.Equal(new[] { 2, 2, 1, 1 }, rows.GetRange(1, 4).ToArray());

        // Two seats kept free are handed out when exactly they are needed.
        seats.GetSeatPositionArray();
        // A quarter of the 8 seats, that is 2, is kept free. Eight riders still get all 8 seats,
        // so the kept seats are used when exactly needed.
        seats.ForbiddenLastSeats(0.25f);
        Assert.Equal(2, seats.forbiddenSeatPositions.Count);
        List<DancePeople> eight = new List<DancePeople>();
        for (int i = 0; i < 8; i++) eight.Add(Person());
        Assert.Equal(8, seats.GetWalkOnSeatPositionList(ref eight).Count);
        Assert.Empty(seats.emptySeatPositions);

        // The kept-free seats are door 1's back row: four riders at door 1 get door 1's four seats.
        seats.GetSeatPositionArray();
        seats.ForbiddenLastSeats(0.25f);
        List<DancePeople> four = eight.GetRange(0, 4);
        four.ForEach(p => p.doorIndex = 1);
        Assert.Equal(new[] { 1, 1, 1, 1 }, seats.GetWalkOnSeatPositionList(ref four).ConvertAll(s => s.getOnDoorIndex).ToArray());

        // Ten riders fill the eight seats; two stay behind.
        seats.GetSeatPositionArray();
        eight.AddRange(new[] { Person(), Person() });
        Assert.Equal(8, seats.GetWalkOnSeatPositionList(ref eight).Count);

        // The last door running short takes the rest from the first.
        seats.GetSeatPositionArray();
        // Door 1 has four seats. After two are taken, a request for three gets one seat from door
        // 0 and the last two at door 1.
        seats.GetSeatPositionList(true, 2, 1);
        Assert.Equal(new[] { 0, 1, 1 }, seats.GetSeatPositionList(true, 3, 1).ConvertAll(s => s.getOnDoorIndex).ToArray());
        Run(0.1f);
    }

    [Fact]
    public void MissionTreeRunsSerialParallelAndJumps()
    {
        // GetComponentsInChildren includes the parent, so index 0 is the parent and 1 to 3 are the
        // children in the order given.
        Load("ingame");
        MissionNode serial = Tree(false, MissionNode.JumpType.NEXT, MissionNode.JumpType.NEXT, MissionNode.JumpType.NEXT);
        serial.MissionStart();
        MissionNode[] c = serial.GetComponentsInChildren<MissionNode>();
        Assert.Equal(new[] { true, true, false, false }, System.Array.ConvertAll(c, n => n.isActive));
        c[1].MissionComplete();
        Assert.Equal(new[] { true, false, true, false }, System.Array.ConvertAll(c, n => n.isActive));

        MissionNode parallel = Tree(true, MissionNode.JumpType.NEXT, MissionNode.JumpType.NEXT, MissionNode.JumpType.NEXT);
        parallel.MissionStart();
        Assert.All(parallel.GetComponentsInChildren<MissionNode>(), n => Assert.True(n.isActive));

        MissionNode jumps = Tree(false, MissionNode.JumpType.JUMP, MissionNode.JumpType.BACK, MissionNode.JumpType.NEXT);
        c = jumps.GetComponentsInChildren<MissionNode>();
        // JumpTo counts children from 0, so 2 means the third child, c[3]. Completing c[1]
        // therefore skips c[2].
        c[1].JumpTo = 2;
        // Completing this child ends the whole tree, which the next asserts check.
        c[3].isCompleteParent = true;
        jumps.MissionStart();
        c[1].MissionComplete();
        Assert.Equal(new[] { true, false, false, true }, System.Array.ConvertAll(c, n => n.isActive));
        c[3].MissionComplete();
        Assert.False(jumps.isActive);
        // A BACK node, when completed, makes the child before it active again.
        c[2].MissionStart();
        c[2].MissionComplete();
        Assert.True(c[1].isActive);
        Run(0.1f);
    }

    static DancePeople Person()
    {
        return ((GameObject)Object.Instantiate(Resources.Load("People/Passenger"))).GetComponent<DancePeople>();
    }

    /// <summary>
    /// The parent sits under a "Level" object, and each child takes its jump type in the order the
    /// types are passed.
    /// </summary>
    static MissionNode Tree(bool parallel, params MissionNode.JumpType[] jumps)
    {
        MissionNode parent = new GameObject("Parent").AddComponent<MissionNode>();
        parent.transform.SetParent(new GameObject("Level").transform);
        parent.isParent = true;
        parent.isParallel = parallel;
        foreach (MissionNode.JumpType jump in jumps)
        {
            MissionNode child = new GameObject("Child").AddComponent<MissionNode>();
            child.transform.SetParent(parent.transform);
            child.jumpType = jump;
        }
        return parent;
    }
}
