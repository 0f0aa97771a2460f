/*
 * Loads the ingame scene and steps it frame by frame to check the town. The tests cover the clock
 * and day/night items, NPC cycles and paths, crowds hidden by distance, random car paint, the
 * added city scene, traffic roads and navigation, door sounds and music, trigger rewards and the
 * HUD. Until waits up to 1200 frames for a condition and also requires that no engine exception
 * was recorded. OpenDoorAt starts the engine only when the bus has no CarControl, then drives and
 * opens the door. Pass puts a body at a z for one frame so that its colliders touch a trigger. The
 * constructor clears CityScene's private static hasLoad and the custom reflection, because static
 * state carries from one test to the next.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using FluffyUnderware.Curvy;
using DarkTonic.MasterAudio;
using Xunit;

/// <summary>
/// The town of the ingame scene and the city scene it adds, and the rules they rest on.
/// </summary>
public class WorldTests : GameTest
{
    public WorldTests()
    {
        // Statics of a fresh run: the city not yet added, the default reflection.
        typeof(CityScene).GetField("hasLoad", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        RenderSettings.customReflection = null;
    }

    static T Named<T>(string name) where T : Component
    {
        // GameObject.Find only finds active objects. A missing name gives null, and GetComponent
        // then throws.
        return GameObject.Find(name).GetComponent<T>();
    }

    static void Until(Func<bool> done)
    {
        // Steps one frame at a time and stops as soon as done holds. If all 1200 frames pass, the
        // assert below fails.
        for (int i = 0; i < 1200 && !done(); i++) EngineHost.Step();
        Assert.True(done());
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>Starts the engine, drives to the stop at z and opens the door.</summary>
    static void OpenDoorAt(float z)
    {
        // The engine is started only once, so a second call goes straight to driving.
        if (!CarParkGameRule.single.CarControl)
        {
            CarParkGameRule.single.EngineClicked();
            Run(1.5f);
        }
        Program.DriveTo(z);
        // The bus is given 1.5 seconds at the stop before the door is opened.
        Run(1.5f);
        CarParkGameRule.single.OpenDoorClicked();
    }

    [Fact]
    public void ItemsAndBuildingsFollowTheTimeOfDay()
    {
        Load("ingame", 2.5f);
        LanvozaDayTimeSystem clock = LanvozaDayTimeSystem.GetSington();
        DayNightItem lights = Find<DayNightItem>();
        Material building = Find<BuildLightmapDayTimeHandle>().buildMaterials[0];
        // Buildings that open by day get the day value, though their material still holds night.
        Material stale = new Material { name = "Stale" };
        stale.SetFloat("_LightValue", 1);
        new GameObject("MoreBuildings").AddComponent<BuildLightmapDayTimeHandle>().buildMaterials = new[] { stale };
        Run(0.1f);
        // The new handle sets the stale material to the day value of 0 within 0.1 seconds.
        Assert.Equal(0, stale.GetFloat("_LightValue"));
        // The scene opens at 17.8 h: night falls at 18.
        Assert.True(lights.dayItem[0].activeSelf && !lights.nightItem[0].activeSelf);
        // After two more seconds the clock is past 18: night items show, and the building value is
        // 1.
        Run(2);
        Assert.True(lights.nightItem[0].activeSelf && !lights.dayItem[0].activeSelf);
        Assert.Equal(1, building.GetFloat("_LightValue"));
        // At 20 hours a second, 0.5 seconds adds 10 hours, taking the clock from about 18 past
        // midnight to 4, which is still night.
        clock.hoursPerSecond = 20;
        Run(0.5f);
        Assert.Equal(4, clock.nowTime, 0);
        Assert.True(lights.nightItem[0].activeSelf);
        // Another 0.3 seconds adds 6 hours, to about 10, inside the day span.
        Run(0.3f);
        Assert.True(lights.dayItem[0].activeSelf && !lights.nightItem[0].activeSelf);
        Assert.Equal(0, building.GetFloat("_LightValue"));
    }

    [Fact]
    public void DayBoundsAreExclusive()
    {
        Load("ingame");
        LanvozaDayTimeSystem clock = LanvozaDayTimeSystem.GetSington();
        DayNightItem lights = Find<DayNightItem>();
        // A rate of zero freezes the clock, so each hour set below holds while the frames run.
        clock.hoursPerSecond = 0;
        foreach (float hour in new float[] { 9, 9.1f, 17.9f, 18 })
        {
            clock.nowTime = hour;
            Run(0.05f);
            // Day holds only strictly between 9 and 18: 9 and 18 count as night, and 9.1 and 17.9
            // count as day.
            Assert.Equal(hour > 9 && hour < 18, lights.dayItem[0].activeSelf);
            Assert.Equal(hour > 9 && hour < 18, !lights.nightItem[0].activeSelf);
        }
    }

    [Fact]
    public void NpcsCycleAndWalkFarGroupsHideAndCityPropsAreRandomised()
    {
        Load("ingame", 2.5f);
        Animator talker = Named<NpcPerson>("Talker").animatorNpc;
        NpcPerson walker = Named<NpcPerson>("Walker");
        Vector3 walkerFrom = walker.transform.position;
        bool normal = false, special = false;
        // Within 240 frames the talker has to show both phases: idle with neither Talk nor Laugh,
        // and not idle with Talk or Laugh.
        for (int i = 0; i < 240; i++)
        {
            EngineHost.Step();
            normal |= talker.GetBool("Idle") && !talker.GetBool("Talk") && !talker.GetBool("Laugh");
            special |= !talker.GetBool("Idle") && (talker.GetBool("Talk") || talker.GetBool("Laugh"));
        }
        Assert.True(normal && special);
        Assert.True(walker.animatorNpc.GetBool("IsWalking"));
        // The walker is walking and has moved more than one unit from where it started.
        Assert.True(Vector3.Distance(walkerFrom, walker.transform.position) > 1);
        Assert.True(Named<EnvirenmentNpcItems>("NearCrowd").items[0].activeSelf);
        // The near crowd's items show, and the far crowd's are hidden.
        Assert.False(Named<EnvirenmentNpcItems>("FarCrowd").items[0].activeSelf);

        Assert.Equal(2, GameObject.Find("Props").transform.childCount);
        Material[] paint = Named<RandomSkin>("ParkedCar").targetRendererList[0].sharedMaterials;
        Assert.Equal("Glass", paint[0].name);
        // The Glass slot stays as it is, and only the paint slot takes Red or Blue.
        Assert.Contains(paint[1].name, new[] { "Red", "Blue" });
        // Renderers sharing the source paint all take the random one.
        RandomSkin pair = new GameObject("Pair").AddComponent<RandomSkin>();
        pair.sourceMaterial = new Material { name = "CarPaint" };
        pair.targetMaterialList.Add(new Material { name = "Red" });
        for (int i = 0; i < 2; i++)
        {
            pair.targetRendererList.Add(Scenes.Node("Body" + i, pair.transform).AddComponent<MeshRenderer>());
            pair.targetRendererList[i].sharedMaterials = new[] { pair.sourceMaterial };
        }
        Run(0.1f);
        Assert.All(pair.targetRendererList, r => Assert.Equal("Red", r.sharedMaterials[0].name));
        Run(0);
    }

    [Fact]
    public void NpcTalksForItsSpecialTimeAndIdlesForItsNormalTime()
    {
        Load("ingame", 0.1f);
        Animator talker = Named<NpcPerson>("Talker").animatorNpc;
        // The frames each phase lasted at 60 frames a second, the first one cut: idle 2 s, talk 1 s.
        List<int> idle = new List<int>(), talk = new List<int>();
        bool wasIdle = talker.GetBool("Idle");
        // Starting far below zero means the first phase, cut short by the load, is never recorded.
        int frames = -1000;
        for (int i = 0; i < 60 * 9; i++)
        {
            EngineHost.Step();
            frames++;
            if (talker.GetBool("Idle") == wasIdle) continue;
            // Only positive counts are kept. At each change the count restarts from zero and the
            // tracked phase flips.
            if (frames > 0) (wasIdle ? idle : talk).Add(frames);
            frames = 0;
            wasIdle = !wasIdle;
        }
        Assert.True(idle.Count >= 2 && talk.Count >= 2);
        // Idle lasts 120 frames (2 s) and talk 60 (1 s), each give or take two frames.
        Assert.All(idle, f => Assert.InRange(f, 118, 122));
        Assert.All(talk, f => Assert.InRange(f, 58, 62));
    }

    [Fact]
    public void NpcAtSplineEndTakesTheNextSegmentOrTurnsBack()
    {
        Load("ingame");
        NpcPerson jumper = Named<NpcPerson>("Jumper"), walker = Named<NpcPerson>("Walker");
        List<CurvySplineSegment> a = Named<CurvySpline>("NpcPathA").ControlPoints, b = Named<CurvySpline>("NpcPathB").ControlPoints;
        // The jumper goes on at the segment listed at path A's end; the walker, kept to path B,
        // turns back at each end.
        Until(() => jumper.targetCurvy == b[0]);
        // The jumper switches to path B at path A's last point, a[2].
        Assert.True(Vector3.Distance(jumper.transform.position, a[2].transform.position) < 1);
        Until(() => walker.targetCurvy == b[0]);
        Assert.True(Vector3.Distance(walker.transform.position, b[1].transform.position) < 1);
        Until(() => walker.targetCurvy == b[1]);
        Assert.True(Vector3.Distance(walker.transform.position, b[0].transform.position) < 1);

        // One that rests at an end walks on after resetTime.
        jumper.restChance = 1;
        jumper.resetTime = 1;
        // With a restChance of 1 the jumper rests at its next end, where its target is a[0].
        Until(() => jumper.npcState == NpcPerson.PersonState.rest);
        Assert.Same(a[0], jumper.targetCurvy);
        Assert.True(jumper.animatorNpc.GetBool("Rest") && !jumper.animatorNpc.GetBool("IsWalking"));
        Run(1.1f);
        // The 1.1 seconds of running are just over resetTime, after which the jumper walks again.
        Assert.Equal(NpcPerson.PersonState.walking, jumper.npcState);
    }

    [Fact]
    public void FarItemsAreHiddenAndDestroyedOnesDropped()
    {
        Load("ingame");
        EnvirenmentNpcManager manager = Find<EnvirenmentNpcManager>();
        EnvirenmentNpcItems near = Named<EnvirenmentNpcItems>("NearCrowd");
        // Height does not count: 60 across and 500 up is within 100.
        manager.targetPivot = new GameObject("Pivot").transform;
        manager.targetPivot.position = near.transform.position + new Vector3(60, 500, 0);
        Run(0.1f);
        Assert.True(near.items[0].activeSelf);
        // Exactly 100 across hides the items, so the visible range stops short of 100.
        manager.targetPivot.position = near.transform.position + new Vector3(100, 0, 0);
        Run(0.1f);
        Assert.False(near.items[0].activeSelf);
        UnityEngine.Object.Destroy(near.gameObject);
        Run(0.1f);
        // One frame after the crowd is destroyed, the manager's list has dropped it and holds only
        // FarCrowd.
        Assert.Single(manager.npcItemsList);
        Assert.Equal("FarCrowd", manager.npcItemsList[0].name);
    }

    [Fact]
    public void RoadsAreBuiltSpecialRoadsAnswerAndTheNavigationDemoToggles()
    {
        Load("ingame", 1);
        TrafficPathAdapter adapter = Find<TrafficPathAdapter>();
        adapter.CreateRoadsFromInfoPoint();
        // The scene's info points yield two roads.
        Assert.Equal(2, adapter.roads.Count);

        TrafficNavigationSpecialRoads depot = Find<TrafficNavigationSpecialRoads>();
        // At height 50 the same point is inside the area when the flag is true and not when it is
        // false. (30, 0, 40) is outside even with true.
        Assert.True(depot.CheckInArea(new Vector3(30, 50, 55), true));
        Assert.False(depot.CheckInArea(new Vector3(30, 50, 55), false));
        Assert.False(depot.CheckInArea(new Vector3(30, 0, 40), true));
        Assert.Equal("CrossZ", depot.GetNearstCross(new Vector3(50, 0, 55)).name);
        Vector3 onRoad = Vector3.zero;
        float tf = 0;
        // onRoad is filled with the nearest point on RoadYZ, (30, 0, 60), and tf with its position
        // along the road, halfway.
        Assert.Equal("RoadYZ", depot.GetNearstRoad(new Vector3(30, 0, 55), ref onRoad, ref tf).name);
        Assert.Equal(new Vector3(30, 0, 60), onRoad);
        Assert.Equal(0.5f, tf, 3);

        // The demo guides from the bus to the arrow's target and follows it when it moves.
        TrafficNavigation navigation = Find<TrafficNavigation>();
        // The rule's pending Invoke calls are cancelled before the arrow's target is set by hand.
        CarParkGameRule.single.CancelInvoke();
        CarParkGameRule.single.arrow.lookTarget = GameObject.Find("CrossZ").transform;
        Run(0.1f);
        Assert.Single(navigation.targetNavigationList);
        Assert.Equal(new[] { "RoadXY", "RoadYZ" }, navigation.targetNavigationList[0].route.ConvertAll(r => r.name));
        CarParkGameRule.single.arrow.lookTarget = GameObject.Find("CrossY").transform;
        Run(0.1f);
        // Moving the target replaces the one navigation entry rather than adding a second one. The
        // route to CrossY needs only RoadXY.
        Assert.Single(navigation.targetNavigationList);
        Assert.Equal(new[] { "RoadXY" }, navigation.targetNavigationList[0].route.ConvertAll(r => r.name));

        // Navigation stays enabled through the first nine Escape presses and is off after the
        // tenth.
        for (int i = 0; i < 10; i++)
        {
            Assert.True(navigation.enabled);
            EngineHost.PressKey(KeyCode.Escape);
            Run(0.5f);
        }
        Assert.False(navigation.enabled);
    }

    [Fact]
    public void RoadsStopAtEndPointsForkAtBranchesAndKeepSpacedPoints()
    {
        Load("ingame");
        TrafficPathAdapter adapter = Find<TrafficPathAdapter>();
        adapter.CreateRoadsFromInfoPoint();
        // Start -100, dense -99.4 (under 1 from the start), fork -98.8, then one end each.
        List<float> ends = new List<float>();
        foreach (CurvySpline road in adapter.roads)
        {
            List<CurvySplineSegment> points = road.ControlPoints;
            // Rounded to one decimal, both roads share the start and the fork, then end at -89 in
            // x. Only z tells the two ends apart.
            Assert.Equal(new[] { -100f, -98.8f, -89f }, points.ConvertAll(p => (float)Math.Round(p.transform.position.x, 1)));
            ends.Add(points[2].transform.position.z);
        }
        ends.Sort();
        Assert.Equal(new[] { -105f, -95f }, ends);
        // ClearRoads empties the list, and within a frame the road objects, Road0 among them, are
        // gone.
        adapter.ClearRoads();
        Run(0.1f);
        Assert.Empty(adapter.roads);
        Assert.Null(GameObject.Find("Road0"));

        // One call advances each path by one point: the copies made at a fork are not forked
        // again in the same call, though the branch is a fork too.
        TrafficInfoPoint end = new GameObject("End").AddComponent<TrafficInfoPoint>();
        TrafficInfoPoint inner = new GameObject("Inner").AddComponent<TrafficInfoPoint>();
        TrafficInfoPoint outer = new GameObject("Outer").AddComponent<TrafficInfoPoint>();
        inner.isIn = outer.isIn = true;
        // Inner leads twice to End, and outer leads to Inner and to End. Starting from [Outer],
        // one call gives [Outer, Inner] and [Outer, End]. Forking the Inner copy again would have
        // made three paths.
        inner.connnetPoints = new[] { end, end };
        outer.connnetPoints = new[] { inner, end };
        List<List<TrafficInfoPoint>> paths = new List<List<TrafficInfoPoint>> { new List<TrafficInfoPoint> { outer } };
        TrafficPathAdapter.GetNextPaths(ref paths);
        Assert.Equal(new[] { 2, 2 }, paths.ConvertAll(p => p.Count));
    }

    [Fact]
    public void DoorOpeningRaisesCrowdDucksMusicPlaysBoardingSoundsAndParentsWave()
    {
        Load("ingame", 1);
        SoundsStmosphere sounds = SoundsStmosphere.Instance;
        Animator parent = CarParkGameRule.single.getOnMissionList[0].parentsAnimator[0].parentAnimator;
        OpenDoorAt(40);
        // The crowd is silent when the door first opens.
        Assert.Equal(0, sounds.humanSounds.volume, 2);
        // The parents start waving one frame after the door opens.
        EngineHost.Step();
        Assert.True(parent.GetBool("Wave"));
        Run(2.1f);
        Assert.False(parent.GetBool("Wave"));
        // After two seconds of waving, the crowd is up to 0.8, the music is lowered to 0.25 and
        // both boarding sounds are playing.
        Assert.Equal(0.8f, sounds.humanSounds.volume, 2);
        Assert.Equal(0.25f, MasterAudio.PlaylistMasterVolume, 2);
        Assert.Equal(2, sounds.useGetOnBusSounds.Count);
        Assert.True(sounds.useGetOnBusSounds.TrueForAll(s => s.isPlaying));
    }

    [Fact]
    public void MusicComesBackAtOnceAndCrowdFadesWhenTheDoorClosesThenLeavingSoundsPlay()
    {
        Load("ingame", 1);
        CarParkGameRule rule = CarParkGameRule.single;
        SoundsStmosphere sounds = SoundsStmosphere.Instance;
        OpenDoorAt(40);
        Until(() => rule.closeDoorButton.gameObject.activeSelf);
        Assert.Equal(0.25f, MasterAudio.PlaylistMasterVolume, 2);
        rule.CloseButtonCliced();
        EngineHost.Step();
        // One frame after closing, the music is back at 1 with no fade, while the crowd takes up
        // to three seconds to reach 0.
        Assert.Equal(1, MasterAudio.PlaylistMasterVolume);
        Run(3);
        Assert.Equal(0, sounds.humanSounds.volume, 2);

        OpenDoorAt(100);
        Until(() => rule.closeDoorButton.gameObject.activeSelf);
        // At the drop-off at z 100 both leaving sounds play.
        Assert.Equal(2, sounds.useGetOffBusSounds.Count);
        Assert.True(sounds.useGetOffBusSounds.TrueForAll(s => s.isPlaying));
    }

    [Fact]
    public void CrowdIsSilencedWhenTheMixerVolumeIsZero()
    {
        // The mixer volume is set before loading, so the crowd source starts muted, not playing,
        // not looping and with a maxDistance of 0.
        PersistentAudioSettings.MixerVolume = 0;
        Load("ingame");
        Run(0.1f);
        AudioSource crowd = SoundsStmosphere.Instance.humanSounds;
        Assert.True(crowd.mute && !crowd.isPlaying && !crowd.loop);
        Assert.Equal(0, crowd.maxDistance);
    }

    [Fact]
    public void CityIsAddedDoorCyclesReflectionSwitchesAndTheAppQuits()
    {
        Load("ingame", 1);
        // One second after load the city's Buildings are not in the scene yet.
        Assert.Null(GameObject.Find("Buildings"));
        Run(1.5f);
        Material door = Named<Renderer>("ColorDoor").material;
        Color before = door.color;
        Run(0.3f);
        // ColorDoor's color changes within 0.3 seconds.
        Assert.NotEqual(before, door.color);

        CarParkGameRule.single.userCar.transform.position = new Vector3(0, 0, 70);
        Run(0.1f);
        // Moving the bus to z 70 switches the custom reflection to Tunnel.
        Assert.Equal("Tunnel", RenderSettings.customReflection.name);

        Application.LoadLevel("Quit");
        Run(0.5f);
        Assert.NotNull(GameObject.Find("Buildings"));
        // The Quit scene keeps the city's Buildings and waits before quitting: there is no request
        // after 0.5 seconds, but there is one by 1.1.
        Assert.False(EngineHost.QuitRequested);
        Run(0.6f);
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void CitySceneIsAddedOnlyOnce()
    {
        Load("ingame", 2.5f);
        Load("ingame", 2.5f);
        CityScene.CityCheck();
        Run(0.1f);
        // Two loads plus a direct CityCheck still leave only one building handle, so the city is
        // added once per run.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<BuildLightmapDayTimeHandle>());
    }

    static int Count(string sound)
    {
        // Counts how many times the named sound appears in MasterAudio's played list.
        return MasterAudio.SoundsPlayed.FindAll(s => s == sound).Count;
    }

    /// <summary>Puts a root with a Rigidbody and a box on z for one frame, then takes it away.</summary>
    static void Pass(GameObject body, float z)
    {
        body.transform.position = new Vector3(0, 0, z);
        EngineHost.Step();
        // Moving the body far away for a second frame takes it out of the trigger, so a later pass
        // can enter again.
        body.transform.position = new Vector3(0, 0, -500);
        EngineHost.Step();
    }

    [Fact]
    public void MessageTriggersAndTheGuideNodeFireOnceForThePlayersBusOnly()
    {
        Load("ingame", 1);
        CarParkGameRule rule = CarParkGameRule.single;
        Transform bus = rule.userCar.transform;
        int money = Main.Sington().GetUserData().money;
        // A checkpoint at z 20.
        Scenes.CheckPoint("CheckPoint", null, 20);
        // An NPC car's ParkCube and a trigger of the player count for neither.
        GameObject npc = new GameObject("NPC");
        npc.AddComponent<Rigidbody>();
        Scenes.Node("ParkCube", npc.transform).AddComponent<BoxCollider>();
        GameObject sensor = new GameObject("Sensor");
        sensor.tag = "Player";
        sensor.AddComponent<Rigidbody>();
        sensor.AddComponent<BoxCollider>().isTrigger = true;
        Pass(npc, 20);
        Pass(sensor, 20);
        // Neither the NPC's ParkCube nor a trigger tagged Player pays the checkpoint.
        Assert.Equal(money, Main.Sington().GetUserData().money);

        // Driven through twice, the checkpoint pays once.
        rule.EngineClicked();
        Run(1.5f);
        Program.DriveTo(25);
        bus.position = new Vector3(0, 0, 10);
        EngineHost.Step();
        // The bus drives through, is put back at 10 and drives through again, yet the reward is
        // paid only once.
        Program.DriveTo(25);
        Assert.Equal(money + Main.Sington().GetUserData().normalCheckPointReward, Main.Sington().GetUserData().money);

        // The guide runs after the drop-off and pays once: a second ParkCube entry does nothing.
        foreach (float z in new float[] { 40, 100 })
        {
            OpenDoorAt(z);
            Until(() => rule.closeDoorButton.gameObject.activeSelf);
            rule.CloseButtonCliced();
            Run(0.5f);
        }
        // The guide node's name shows that it is running after both stops.
        Assert.Equal("Guide--Running...", Find<GuideNodeReward>().name);
        Pass(npc, 125);
        // An NPC ParkCube passing the guide's point at 125 plays no checkpoint sound.
        Assert.Equal(0, Count("Checkpoint"));
        Program.DriveTo(135);
        bus.position = new Vector3(0, 0, 115);
        EngineHost.Step();
        Program.DriveTo(135);
        // The bus passes 125 twice, but the sound plays once and only one GuideEffect clone
        // exists.
        Assert.Equal(1, Count("Checkpoint"));
        Assert.Single(Array.FindAll(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == "GuideEffect(Clone)"));

        // The final point wins once, though the bus's box and then its ParkCube enter it.
        Program.DriveTo(150);
        bus.position = new Vector3(0, 0, 150);
        Run(5);
        Assert.True(rule.isWin && rule.uiCtrl.win.activeSelf);
        Assert.Equal(1, Count("LevelComplete"));
    }

    [Fact]
    public void HudSpritesHideAndShowWithTheGameUi()
    {
        Load("ingame");
        CarParkUICtrl ui = CarParkGameRule.single.uiCtrl;
        // gameUIControl holds only the people count text, which HideGameUI and ShowGameUI switch
        // off and on.
        Assert.Equal(new[] { ui.peopleCountText.gameObject }, ui.gameUIControl);
        ui.HideGameUI();
        Assert.False(ui.peopleCountText.gameObject.activeSelf);
        ui.ShowGameUI();
        Assert.True(ui.peopleCountText.gameObject.activeSelf);
    }
}
