/*
 * Drives the game's scripts through one scripted play-through with no player. Main resets
 * EngineHost, has Scenes register every scene and prefab builder, loads Cover, then runs the
 * sessions in a fixed order. Each session works on whatever scene the previous one left loaded: it
 * presses buttons and calls handlers directly, advances the host with Run or Step between actions,
 * and prints what the screens then show. Find and Shown look objects up in the live hierarchy,
 * while PressButton, DriveTo and the small info builders are shared between sessions. The
 * exceptions the host collected are printed at the end and set the exit code.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using GameDataEditor;

/// <summary>
/// The start: does what the Unity player does. It registers the scenes that Scenes builds, loads
/// "Cover" and plays a short session as a player would, printing what the screens show.
/// </summary>
public static class Program
{
    public static int Main()
    {
        // The host is reset, then every builder is registered, and only then is a scene loaded.
        // Registration has to come before the first LoadLevel because Cover is one of the scene
        // builders that RegisterAll hands to the host.
        EngineHost.Reset();
        Scenes.RegisterAll();
        Application.LoadLevel("Cover");
        // Running one second lets the freshly built Cover scene go through its start-up before
        // CoverSession reads its labels.
        EngineHost.Run(1);

        // The order is fixed because each session starts on the scene the previous one ended in.
        // Cover's Pro mode leads into the level that WorldSession and LevelSession read, the
        // level's garage button leads into GarageSession, and the garage's Play leads into
        // ModesSelectSession. Reordering or dropping one session changes what the next one finds.
        CoverSession();
        WorldSession();
        LevelSession();
        GarageSession();
        ModesSelectSession();
        NextLevelSession();
        CutsceneSession();
        FreeRideSession();

        // Every exception the host collected during the run is listed here. With none, Main
        // returns 0; with one or more, it prints the count and returns 1.
        foreach (Exception e in EngineHost.Exceptions) Console.WriteLine("EXCEPTION: " + e);
        Console.WriteLine(EngineHost.Exceptions.Count == 0 ? "Session ended with no exception." : EngineHost.Exceptions.Count + " exception(s).");
        return EngineHost.Exceptions.Count == 0 ? 0 : 1;
    }

    /// <summary>
    /// Returns the first active object that has a T component, or null when there is none.
    /// NextLevelSession's popup loop relies on that null to stop.
    /// </summary>
    static T Find<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    static bool Shown(string name)
    {
        // Returns false both when no active object has the name and when the object is not active
        // in the hierarchy. The names passed are mostly the "…Body" children that NamedPanel
        // makes, so the result tells whether a panel is open.
        GameObject go = GameObject.Find(name);
        return go != null && go.activeInHierarchy;
    }

    static void CoverSession()
    {
        // nowStar and destStar are joined with no separator, so any separator between them comes
        // from the labels' own texts.
        Console.WriteLine("== Cover (scene " + Application.loadedLevelName + ")");
        Cover cover = Find<Cover>();
        Console.WriteLine("Stars: " + cover.nowStar.text + cover.destStar.text + ", free mode price " + cover.freeModeFriceText.text
            + ", free mode " + (cover.LockFreemodeImage.activeSelf ? "locked" : "unlocked"));

        // Setting Toggle.isOn raises onValueChanged only when the value actually changes, and
        // BuildCover wires those events to OnSound and OnMusic. Starting from the true value
        // BuildCover sets, the off pass and the on pass each fire both handlers once, and the two
        // lines show PersistentAudioSettings after each pass.
        cover.sound.isOn = false;
        cover.music.isOn = false;
        Console.WriteLine("Sound off: mixer volume " + PersistentAudioSettings.MixerVolume + ", music volume " + PersistentAudioSettings.MusicVolume);
        cover.sound.isOn = true;
        cover.music.isOn = true;
        Console.WriteLine("Sound on: mixer volume " + PersistentAudioSettings.MixerVolume + ", music volume " + PersistentAudioSettings.MusicVolume);

        // Every open or close is followed by Run(0.5f), which is longer than the 0.2 s show and
        // hide times Panel gives every tween, so the tween has had its full time before Shown
        // reads it.
        cover.OnSetting();
        EngineHost.Run(0.5f);
        // Find only sees active objects, and CtrlChoose sits on SettingBody, so the lookup works
        // only while Settings is open. The single ChooseNExtControl here picks the layout that
        // ControlsSession later steers with.
        CtrlChoose ctrl = Find<CtrlChoose>();
        ctrl.ChooseNExtControl();
        Console.WriteLine("Settings open: " + Shown("SettingBody") + ", control " + ctrl.nowType);
        cover.OnCloseSetting();
        EngineHost.Run(0.5f);
        Console.WriteLine("Settings open after close: " + Shown("SettingBody"));
        // Opening Settings a second time prints the Setting holder's CanvasGroup alpha, which the
        // CanvasGroupAlpha tween from Panel drives toward showTargetAlpha 1.
        cover.OnSetting();
        EngineHost.Run(0.5f);
        Console.WriteLine("Settings pressed again: open " + Shown("SettingBody") + ", alpha " + GameObject.Find("Setting").GetComponent<CanvasGroup>().alpha);
        cover.OnCloseSetting();
        EngineHost.Run(0.5f);

        // Free mode is pressed while it is still locked, so the buy panel is expected to open. The
        // real-money buy that follows goes through billing, and UnlockFreeMode is read afterwards
        // to show the resulting lock state before the panel is hidden.
        cover.OnFreeMode();
        EngineHost.Run(0.5f);
        Console.WriteLine("Free mode pressed: buy panel shown " + Shown("FreeModePanelBody"));
        cover.OnRealMoneyBuy();
        EngineHost.Run(0.5f);
        Console.WriteLine("Buy pressed (billing answers unpaid): free mode " + (ModeInfo.GetSington().UnlockFreeMode() ? "unlocked" : "locked"));
        cover.HideFreePanel();

        // Help is a separate scene, which is why the runs around it are 2.5 s and why the scene
        // name is printed. Cover is looked up again afterwards rather than reusing cover, because
        // the scene was left and entered again.
        cover.OnHelp();
        EngineHost.Run(2.5f);
        Console.WriteLine("== Help (scene " + Application.loadedLevelName + "): panel shown " + Shown("HelpBody"));
        Find<HelpCtrl>().OnBack();
        EngineHost.Run(2.5f);
        Console.WriteLine("Back: scene " + Application.loadedLevelName);

        // One Step after Pro mode shows the scene it passes through first. The half-second run
        // after it shows where it lands and which level the user data now points at.
        Find<Cover>().OnProMode();
        EngineHost.Step();
        Console.WriteLine("Pro mode pressed: scene " + Application.loadedLevelName);
        EngineHost.Run(0.5f);
        // global:: is needed because, inside Program, the simple name Main resolves to the method
        // Program.Main instead of the game's Main class.
        Console.WriteLine("Then: scene " + Application.loadedLevelName + ", level " + global::Main.Sington().GetUserData().nowlevel);
    }

    #region Level
    /// <summary>
    /// Level 1 in pro mode as the cover's Pro mode starts it: engine, pick-up, drop-off, final
    /// point, the win panel, then the button it offers.
    /// </summary>
    static void LevelSession()
    {
        // CarParkGameRule.single is read only after the run, so it belongs to the level Pro mode
        // loaded. Every session that enters a level reads it fresh.
        EngineHost.Run(1);
        CarParkGameRule rule = CarParkGameRule.single;
        CarParkUICtrl ui = rule.uiCtrl;
        // Money is captured before play so that PlayToWin can print the before and after values
        // around the win.
        int moneyBefore = global::Main.Sington().GetUserData().money;
        Console.WriteLine("== Level " + rule.level + " (scene " + Application.loadedLevelName + "): engine button " + rule.enginButton.gameObject.activeSelf
            + ", clock " + ui.gameTimeText.text + ", three stars under " + ui.bestTime.text + ", money " + moneyBefore);
        // The engine is started before any driving. DriveTo stops at once while canControl is
        // false, and RegisterBus creates every bus with canControl false.
        rule.EngineClicked();
        EngineHost.Run(1.5f);
        Console.WriteLine("Engine started: control " + rule.CarControl + ", music " + MasterAudio.CurrentPlaylist);
        // Four presses against the three names in MusicList show the radio stepping past the last
        // track. Each call returns musicNameText as it reads after NextMusic.
        Console.WriteLine("Radio next: " + NextTrack(rule) + ", " + NextTrack(rule) + ", " + NextTrack(rule) + ", " + NextTrack(rule));
        // The controls are tried while the bus still stands at the start, before PlayToWin drives
        // it.
        ControlsSession(rule);
        PlayToWin(rule, moneyBefore);
        // Next level is taken only when the win panel offers it; otherwise the garage button is
        // pressed. GarageSession reads Garage._instance, so it relies on this step reaching the
        // garage.
        if (ui.nextlevelButton.activeSelf)
        {
            rule.OnNextLevel();
        }
        else
        {
            rule.OnGarage();
        }
        EngineHost.Run(1);
        Console.WriteLine("Then: scene " + Application.loadedLevelName + ", level " + global::Main.Sington().GetUserData().nowlevel);
    }

    /// <summary>
    /// The stops and the final point of the level, then what the win panel shows.
    /// </summary>
    static void PlayToWin(CarParkGameRule rule, int moneyBefore)
    {
        // The stops at z 40 and 100 and the final trigger at z 150 match the node positions
        // RegisterLevel gives every level. Driving to 150 also passes the guide node at z 125.
        CarParkUICtrl ui = rule.uiCtrl;
        PlayStop(rule, 40, "Pick-up");
        PlayStop(rule, 100, "Drop-off");
        DriveTo(150);
        // Five seconds after the final point is reached give the win panel time to appear before
        // it is read.
        EngineHost.Run(5);
        GDELevelDataData level = global::Main.Sington().GetNowLevelData(rule.level);
        // The star count is the number of active Star1Body to Star3Body children under the win
        // panel. For example, Star1Body and Star2Body on with Star3Body off gives 2.
        Console.WriteLine("Final point: win panel " + ui.win.activeSelf + " with " + Array.FindAll(new[] { 1, 2, 3 }, i => Shown("Star" + i + "Body")).Length
            + " stars shown, clock " + ui.gameTimeText.text + ", best stars " + level.nowStars
            + ", passengers " + rule.busRoadInfo.totalMissionPeopleCount + ", reward " + ui.rewardGet.rewardTotal.text
            + ", money " + moneyBefore + " -> " + global::Main.Sington().GetUserData().money);
        // The next level's isunlock is printed next to the buttons, so level + 1 must have a
        // record in the level data. The ingame prefabs cover levels 1 to 64.
        Console.WriteLine("Win buttons: next level " + ui.nextlevelButton.activeInHierarchy + ", level select " + ui.levelSelectButton.activeInHierarchy
            + ", garage " + ui.garageButton.activeInHierarchy + "; level " + (rule.level + 1) + " unlocked " + global::Main.Sington().GetNowLevelData(rule.level + 1).isunlock);
    }

    /// <summary>
    /// Level 2 as the level select started it, won; then on to level 3: Next when the win panel
    /// offers it, else through the level select, which hands out level 2's rewards first.
    /// </summary>
    static void NextLevelSession()
    {
        // The bus position and the pick-up's waitPeopleCount show how the level started.
        // RegisterLevel sets that count to 4 for even levels such as this one.
        EngineHost.Run(1);
        CarParkGameRule rule = CarParkGameRule.single;
        Console.WriteLine("== Level " + rule.level + " (scene " + Application.loadedLevelName + "): bus at z " + rule.userCar.transform.position.z
            + ", waiting at the pick-up " + rule.getOnMissionList[0].waitPeopleCount);
        rule.EngineClicked();
        EngineHost.Run(1.5f);
        // Money is read just before PlayToWin, so the printed change covers level 2's win alone.
        PlayToWin(rule, global::Main.Sington().GetUserData().money);
        if (rule.uiCtrl.nextlevelButton.activeSelf)
        {
            rule.OnNextLevel();
        }
        else
        {
            // On the level-select route, each reward popup is closed in turn, with half a second
            // after each close. Find returns the next open ItemsTipW until none is left.
            rule.OnLevelSelect();
            EngineHost.Run(1);
            for (ItemsTipW tip = Find<ItemsTipW>(); tip != null; tip = Find<ItemsTipW>())
            {
                Console.WriteLine("Level select, reward popup \"" + tip.infoText.text + "\"");
                tip.OnClose();
                EngineHost.Run(0.5f);
            }
            // levelList is zero-based, so index 2 is level 3.
            PressButton(Find<LevelSelect>().levelList[2]);
        }
        EngineHost.Run(1);
        // rule is read again because the level load built a new ingame scene with its own
        // CarParkGameRule.
        rule = CarParkGameRule.single;
        Console.WriteLine("Then: scene " + Application.loadedLevelName + ", level " + rule.level + ", bus at z " + rule.userCar.transform.position.z
            + ", waiting at the pick-up " + rule.getOnMissionList[0].waitPeopleCount);
    }

    static string NextTrack(CarParkGameRule rule)
    {
        // Returns the track name as the radio label shows it after the step.
        rule.truckUI.NextMusic();
        return rule.truckUI.musicNameText.text;
    }

    /// <summary>
    /// Drives into a stop, opens the door, waits for the walks, closes the door.
    /// </summary>
    static void PlayStop(CarParkGameRule rule, float z, string stop)
    {
        // DriveTo ends early if canControl goes false, so the printed z is where the bus actually
        // stands, which is not necessarily z.
        DriveTo(z);
        EngineHost.Run(1.5f);
        Console.WriteLine(stop + " stop: bus parked at z " + rule.userCar.transform.position.z + ", open door button " + rule.openDoorButton.gameObject.activeSelf);
        rule.OpenDoorClicked();
        // The walk is waited for one frame at a time, for at most 60 * 30 = 1800 Steps, which is
        // 30 s at the 60 steps a second DriveTo's speed assumes. The loop ends as soon as the
        // close door button shows, and the next line prints whether it did.
        for (int i = 0; i < 60 * 30 && !rule.closeDoorButton.gameObject.activeSelf; i++)
        {
            EngineHost.Step();
        }
        Console.WriteLine("Walks done: close door button " + rule.closeDoorButton.gameObject.activeSelf + ", on board " + rule.uiCtrl.peopleCountText.text
            + ", clock " + rule.uiCtrl.gameTimeText.text);
        // CloseButtonCliced is called even when the wait ran out, followed by half a second for
        // the door.
        rule.CloseButtonCliced();
        EngineHost.Run(0.5f);
    }

    /// <summary>
    /// Drives the bus along the road (+z, on the ground) at 15 m/s, frame by frame, until it
    /// reaches z or the game takes the control away.
    /// </summary>
    public static void DriveTo(float z)
    {
        // The bus is moved by setting its transform, not through physics input. y is pinned to 0,
        // and Math.Min makes it land exactly on z. At 0.25 per Step, driving from z 0 to 40 takes
        // 160 Steps, and the 0.25 per Step equals 15 m/s at 60 Steps a second.
        RCCCarControllerV2 car = CarParkGameRule.single.userCar;
        // The test runs before each move, so a bus already at or past z, or one without control,
        // is left where it is.
        while (car.canControl && car.transform.position.z < z)
        {
            Vector3 p = car.transform.position;
            car.transform.position = new Vector3(p.x, 0, Math.Min(z, p.z + 15f / 60f));
            EngineHost.Step();
        }
    }
    #endregion

    #region Garage
    /// <summary>
    /// The garage as the level's garage button opens it: browse, buy a car it can pay for, try one
    /// it cannot, upgrade, preview a locked paint and equip an unlocked one, then play.
    /// </summary>
    static void GarageSession()
    {
        // The tip is found by "Garege_Tip1(Clone)", the name Unity gives an instantiated copy of
        // the Garege_Tip1 prefab.
        Garage garage = Garage._instance;
        Console.WriteLine("== Garage (scene " + Application.loadedLevelName + "): first purchase tip " + (GameObject.Find("Garege_Tip1(Clone)") != null) + ", " + CarInfo(garage));
        // One Left and two Rights leave the view one car to the right of where it started. That
        // car is bought with coins, and then the next car to the right is tried with coins, after
        // which the InfoWindows text is printed.
        garage.OnLeft();
        EngineHost.Run(0.5f);
        Console.WriteLine("Left: " + CarInfo(garage));
        garage.OnRight();
        garage.OnRight();
        EngineHost.Run(0.5f);
        Console.WriteLine("Right twice: " + CarInfo(garage));
        PressButton(garage.unlockPanel.coinButton);
        Console.WriteLine("Buy with coins: " + CarInfo(garage));
        garage.OnRight();
        EngineHost.Run(0.5f);
        PressButton(garage.unlockPanel.coinButton);
        Console.WriteLine("Right, buy with coins: " + CarInfo(garage) + ", info \"" + Find<InfoWindowsCtrl>().infoText.text + "\"");
        // The dollar buy goes through billing. CarInfo afterwards shows whether the car's lock
        // changed.
        PressButton(garage.unlockPanel.dollarButton);
        Console.WriteLine("Buy for " + garage.unlockPanel.dollarText.text + " (billing answers unpaid): " + CarInfo(garage));
        // Left returns to the car of the first coin purchase before UpgradeClick and the upgrade
        // panel's coin button act on the car now shown.
        garage.OnLeft();
        garage.UpgradeClick();
        PressButton(garage.upgradePanel.coinButton);
        Console.WriteLine("Upgrade for " + garage.upgradePanel.coinText.text + " coins: " + CarInfo(garage));

        // car is taken before the paint page opens, so its temppaint (the preview) and nowpaint
        // (the equipped paint) can be compared across the steps below.
        GDECarData car = garage.GetNowCar();
        garage.PaintClick();
        // activeCellViews[3] is the fourth visible cell of the looping paint scroller. Which paint
        // it holds depends on the list, so its key and lock state are printed with the result.
        CarItemsView paint = (CarItemsView)garage.paintScroller.activeCellViews[3];
        PressButton(paint.gameObject);
        Console.WriteLine("Paint page, tap " + paint._data.Key + (paint._data.isunlock ? "" : " (locked)") + ": preview " + car.temppaint.Key + ", equipped " + car.nowpaint.Key);
        // Leaving for the custom menu after tapping a paint shows whether the preview is kept or
        // reset and whether the equipped paint changed.
        garage.CustomMenu();
        EngineHost.Run(0.5f);
        Console.WriteLine("Back to the custom menu: preview " + car.temppaint.Key + ", equipped " + car.nowpaint.Key);
        garage.PaintClick();
        // A drag of -100 in x followed by an end drag moves the paint list on, the way a swipe
        // would.
        garage.paintScroller.OnDrag(new UnityEngine.EventSystems.PointerEventData { delta = new Vector2(-100, 0) });
        garage.paintScroller.OnEndDrag(new UnityEngine.EventSystems.PointerEventData());
        EngineHost.Run(0.5f);
        Console.WriteLine("Drag the paint list on: preview " + car.temppaint.Key + ", equipped " + car.nowpaint.Key);
        // Play follows BuyCarClick and opens the mode select panel that ModesSelectSession works
        // on.
        garage.BuyCarClick();
        garage.Play();
        EngineHost.Run(0.5f);
        Console.WriteLine("Play: user's car " + global::Main.Sington().GetUserData().nowcar + ", mode select panel shown " + Shown("ModesSelectPanel"));
    }

    static string CarInfo(Garage garage)
    {
        GDECarData car = garage.GetNowCar();
        // Speed and handling come from the garage's labels and the level comes from the car
        // record.
        string info = "car " + car.Key + ", speed " + garage.speedInfo.text + ", handling " + garage.handInfo.text + ", level " + car.nowLevel;
        // The lock part is added only for a locked car. It lists each purchase option whose button
        // is active, for example coins and a dollar price but no ad.
        if (!car.isunlock)
        {
            UnlockTypePanel unlock = garage.unlockPanel;
            info += ", locked (\"" + garage.describleText.text + "\":" + (unlock.coinButton.activeSelf ? " " + unlock.coinText.text + " coins" : "")
                + (unlock.dollarButton.activeSelf ? " " + unlock.dollarText.text : "") + (unlock.watchAdButton.activeSelf ? " watch an ad" : "") + ")";
        }
        return info + ", money " + global::Main.Sington().GetUserData().money;
    }

    static void PressButton(GameObject button)
    {
        // Invoking onClick calls the listeners directly, with no input event, whether or not the
        // button is interactable. The half second after each press lets panels and popups the
        // handler opens settle before they are read.
        button.GetComponent<Button>().onClick.Invoke();
        EngineHost.Run(0.5f);
    }
    #endregion

    #region Controls
    /// <summary>
    /// Steers with the layout chosen on the cover (the wheel), then picks the buttons in the pause
    /// menu and steers with them; the bus reads the axes the controls publish.
    /// </summary>
    static void ControlsSession(CarParkGameRule rule)
    {
        // The wheel's position is used as its centre. A pointer-down 100 to the right and a drag
        // to 100 above sweep a quarter turn counter-clockwise.
        SteeringWheel wheel = Find<SteeringWheel>();
        Vector2 centre = wheel.transform.position;
        wheel.OnPointerDown(new UnityEngine.EventSystems.PointerEventData { position = centre + new Vector2(100, 0) });
        wheel.OnDrag(new UnityEngine.EventSystems.PointerEventData { position = centre + new Vector2(0, 100) });
        // One Step lets the bus pick up the wheel's axis before steerInput is printed. After
        // release, the half second shows the value it returns to.
        EngineHost.Step();
        Console.WriteLine("Wheel turned a quarter left: bus steering " + rule.userCar.steerInput);
        wheel.OnPointerUp(null);
        EngineHost.Run(0.5f);
        Console.WriteLine("Wheel let go: bus steering " + rule.userCar.steerInput);

        // The pause panel has its own CtrlChoose, added by AddControls. Panel builds the pause
        // hidden and Find sees only active objects, so ShowPause and the run must come before the
        // lookup.
        rule.ShowPause();
        EngineHost.Run(0.5f);
        CtrlChoose choose = Find<CtrlChoose>();
        choose.ChooseNExtControl();
        choose.ChooseNExtControl();
        rule.HidePause();
        EngineHost.Run(1);
        // MobileButtonDirHandle can be found only while its layout object is active, so the null
        // check shows whether the pause choice switched to buttons.
        MobileButtonDirHandle buttons = Find<MobileButtonDirHandle>();
        Console.WriteLine("Pause menu, control " + choose.nowType + ": buttons shown " + (buttons != null) + ", wheel shown " + wheel.gameObject.activeInHierarchy);
        // addButton is the "Right" button AddControls made. OnPointerDown and OnPointerUp are
        // called with null event data, as a press held and then released.
        EventTriggerListener.Get(buttons.addButton.gameObject).OnPointerDown(null);
        EngineHost.Run(0.5f);
        Console.WriteLine("Right button held: bus steering " + rule.userCar.steerInput);
        EventTriggerListener.Get(buttons.addButton.gameObject).OnPointerUp(null);
        EngineHost.Run(0.5f);
        Console.WriteLine("Right button let go: bus steering " + rule.userCar.steerInput);
    }
    #endregion

    #region World
    /// <summary>
    /// The town around the level as it opens at dusk: the clock and the lamps, the city added
    /// once, the NPCs, the crowds near and far, and the navigation to the arrow's target.
    /// </summary>
    static void WorldSession()
    {
        // The clock starts at 17.8 h and gains 0.05 h per second (set in AddWorld), so four
        // seconds move it to 17.8 + 4 × 0.05 = 18.00.
        LanvozaDayTimeSystem clock = LanvozaDayTimeSystem.GetSington();
        DayNightItem lights = Find<DayNightItem>();
        // "City added" is tested through the Buildings object BuildCityScene makes, so it is true
        // only once the city scene has been added.
        Console.WriteLine("== Town (scene " + Application.loadedLevelName + "): " + clock.nowTime.ToString("0.00") + " h, lamps on "
            + lights.nightItem[0].activeSelf + ", city added " + (GameObject.Find("Buildings") != null));
        EngineHost.Run(4);
        Console.WriteLine("4 s later: " + clock.nowTime.ToString("0.00") + " h, lamps on " + lights.nightItem[0].activeSelf
            + ", building light " + Find<BuildLightmapDayTimeHandle>().buildMaterials[0].GetFloat("_LightValue")
            + ", city props left " + GameObject.Find("Props").transform.childCount + ", parked car paint " + Find<RandomSkin>().nowUsedMaterial.name);
        NpcPerson talker = GameObject.Find("Talker").GetComponent<NpcPerson>();
        NpcPerson walker = GameObject.Find("Walker").GetComponent<NpcPerson>();
        // The talker line prints "idle" when the animator's Idle bool is set, and otherwise its
        // current state key. items[0] of each crowd is the People node Crowd adds.
        Console.WriteLine("NPCs: talker " + (talker.animatorNpc.GetBool("Idle") ? "idle" : talker.nowStateKey) + ", walker " + walker.npcState
            + " to " + walker.targetCurvy.name + " of " + walker.targetCurvy.Spline.name + ", near crowd shown "
            + GameObject.Find("NearCrowd").GetComponent<EnvirenmentNpcItems>().items[0].activeSelf + ", far crowd shown "
            + GameObject.Find("FarCrowd").GetComponent<EnvirenmentNpcItems>().items[0].activeSelf);
        // Only the first navigation entry is read: its target point and the names of the roads on
        // its route.
        TrafficNavigation.NavigationInfo route = Find<TrafficNavigation>().targetNavigationList[0];
        Console.WriteLine("Navigation to " + route.targetPoint.point.name + " at z " + route.targetPoint.point.position.z + ": roads "
            + string.Join(", ", route.route.ConvertAll(r => r.name)));
    }
    #endregion

    #region Modes
    /// <summary>
    /// The mode select that the garage's Play opens: the mode buttons and the star progress; then
    /// level mode, the level select with the reward popup of the level just won, paging, level 2.
    /// </summary>
    static void ModesSelectSession()
    {
        // modeList[0] is level mode and modeList[1] is free ride, the order in which AddModes
        // creates the buttons. FreeRideSession relies on the same indices.
        ModeSelect select = Find<ModeSelect>();
        UnlockStarShow stars = Find<UnlockStarShow>();
        // nowNum and needNum are joined with no separator, and the bar's fillAmount is printed to
        // two decimals.
        Console.WriteLine("== Mode select: " + ModeButtonInfo(select.modeList[0]) + "; " + ModeButtonInfo(select.modeList[1]) + "; stars "
            + stars.nowNum.text + stars.needNum.text + " (bar " + stars.scheduleImage.fillAmount.ToString("0.00") + ") \"" + stars.ShowHintInfo.text + "\"");
        // The first press only selects level mode. The Play button under its Selected flag is then
        // invoked directly, since ModeButton puts Play there.
        PressButton(select.modeList[0].gameObject);
        Console.WriteLine("Tap level mode: " + ModeButtonInfo(select.modeList[0]) + "; " + ModeButtonInfo(select.modeList[1]));
        // Money is taken before Play so that the popup line can show what the reward popup paid
        // out.
        int money = global::Main.Sington().GetUserData().money;
        select.modeList[0].selectFlags[0].transform.Find("Play").GetComponent<Button>().onClick.Invoke();
        LevelSelect levels = Find<LevelSelect>();
        EngineHost.Run(0.5f);
        Console.WriteLine("Play: mode " + ModeInfo.GetSington().nowModeType + ", level select with " + levels.levelList.Count + " levels on "
            + levels.pageSelect.maxPage + " pages, page " + levels.pageSelect.nowPage + ": " + LevelInfo(levels, 0) + "; " + LevelInfo(levels, 1) + "; " + LevelInfo(levels, 2));
        // The popup is optional. Find returns null when none is open, and this step is then
        // skipped.
        ItemsTipW tip = Find<ItemsTipW>();
        if (tip != null)
        {
            Console.WriteLine("Reward popup of the completed level \"" + tip.infoText.text + "\": money " + money + " -> " + global::Main.Sington().GetUserData().money);
            tip.OnClose();
            EngineHost.Run(0.5f);
        }
        // Index 10 is the first icon past the ten anchors of a page, so after PageStep(1) its
        // number and x show the first slot of the second page.
        levels.PageStep(1);
        EngineHost.Run(0.5f);
        Console.WriteLine("Next page: page " + levels.pageSelect.nowPage + ", content x " + levels.pageSelect.content.anchoredPosition.x + ", level "
            + levels.levelList[10].GetComponent<LevelIcon>().levelNumText.text + " at x " + levels.levelList[10].GetComponent<RectTransform>().anchoredPosition.x);
        levels.PageStep(-1);
        EngineHost.Run(0.5f);
        Console.WriteLine("Previous page: page " + levels.pageSelect.nowPage + ", content x " + levels.pageSelect.content.anchoredPosition.x);
        // Index 1 is level 2. The second run gives the level scene time to load before the user
        // data is read.
        PressButton(levels.levelList[1]);
        EngineHost.Run(1);
        Console.WriteLine("Level 2 chosen: scene " + Application.loadedLevelName + ", level " + global::Main.Sington().GetUserData().nowlevel + ", mode " + ModeInfo.GetSington().nowModeType);
    }

    static string ModeButtonInfo(ModeSelectBaseButton mode)
    {
        // lockStateItems[0] and selectFlags[0] are the Lock and Selected nodes that ModeButton
        // adds first. The price part is added only for a mode that is selected and still locked.
        string info = mode.modeName + (mode.lockStateItems[0].activeSelf ? " locked" : " unlocked");
        if (mode.selectFlags[0].activeSelf)
        {
            info += ", selected: \"" + mode.unlockStateDescribleText.text + "\"" + (mode.isUnlock ? "" : " for " + mode.unLockType.coinText.text + " coins or " + mode.unLockType.dollarText.text);
        }
        return info;
    }

    static string LevelInfo(LevelSelect levels, int i)
    {
        LevelIcon icon = levels.levelList[i].GetComponent<LevelIcon>();
        // Stars counts the icon's active star nodes. "(got)" marks a reward whose root is shown
        // but whose text is hidden.
        string info = "level " + icon.levelNumText.text + " " + icon.stars.FindAll(s => s.activeSelf).Count + " stars" + (icon.lockFlag.activeSelf ? " locked" : "");
        foreach (LevelRewardInfo reward in icon.rewardInfos)
        {
            if (reward.rewardRoot.activeSelf) info += ", reward " + reward.rewardText.text + (reward.rewardText.gameObject.activeSelf ? "" : " (got)");
        }
        return info;
    }
    #endregion

    #region Cutscene
    /// <summary>
    /// Level 4 opens at the school: the black fade, the students placed at the school point and
    /// walking off, the camera tween, the end that gives UI, music and control back and completes
    /// the school node; then the level again, skipped.
    /// </summary>
    static void CutsceneSession()
    {
        // Setting nowlevel and loading ingame directly skips the menus. Level 4 is the level that
        // RegisterSchoolLevel gives a school node.
        global::Main.Sington().GetUserData().nowlevel = 4;
        Application.LoadLevel("ingame");
        // Only 0.2 s is run so that the first line catches the opening state. The later runs of
        // 0.9, 3, 8 and 10 s sample the cutscene as it goes on.
        EngineHost.Run(0.2f);
        FinishSchool school = FinishSchool.single;
        // nowPlayIndex picks the school point in use. AddFinishSchool adds exactly one.
        FinishSchoolAnimationPoint point = school.schoolPoints[school.nowPlayIndex];
        Console.WriteLine("== Level 4 (scene " + Application.loadedLevelName + "), " + UnityEngine.Object.FindObjectOfType<InitLevelDataNode>().name + ": control " + CarParkGameRule.single.CarControl
            + ", engine button " + CarParkGameRule.single.enginButton.gameObject.activeSelf + ", cutscene bars " + Shown("CutsceneBars") + ", music " + MasterAudio.CurrentPlaylist);
        EngineHost.Run(0.9f);
        Console.WriteLine("Black: " + school.nowStudents.Count + " students placed at the school point, " + Walking(school) + " already walking off, school camera on " + point.targetCamera.enabled + ", game UI shown " + Shown("PeopleCount") + ", music \"" + MasterAudio.CurrentPlaylist + "\"");
        EngineHost.Run(3);
        Console.WriteLine("Faded in: camera tween playing " + point.cameraTween.GetAnimationState() + ", camera at " + point.targetCamera.transform.position
            + ", skip button " + CarParkGameRule.single.uiCtrl.skipWalkingAnimationButton.gameObject.activeSelf + ", students walking off " + Walking(school));
        EngineHost.Run(8);
        Console.WriteLine("Later: students walking off " + Walking(school) + ", camera at " + point.targetCamera.transform.position);
        EngineHost.Run(10);
        Console.WriteLine("End: " + CutsceneEnd(school, point));

        // The second load of level 4 runs five seconds into the cutscene and then calls SkipWalk.
        // school and point are fetched again because they belong to the new scene.
        Application.LoadLevel("ingame");
        EngineHost.Run(5);
        school = FinishSchool.single;
        point = school.schoolPoints[school.nowPlayIndex];
        CarParkGameRule.single.SkipWalk();
        EngineHost.Run(2.5f);
        Console.WriteLine("Level 4 again, skip pressed: " + CutsceneEnd(school, point));
    }

    static int Walking(FinishSchool school)
    {
        // Counts the students whose walkingState is WalkForward.
        return school.nowStudents.FindAll(s => s.walkingState == DancePeople.WalkingState.WalkForward).Count;
    }

    static string CutsceneEnd(FinishSchool school, FinishSchoolAnimationPoint point)
    {
        // FindObjectsOfType counts every active DancePeople in the scene, so it can be compared
        // with the students the cutscene still holds.
        return "playing " + school.isPlay + ", students " + school.nowStudents.Count + " (in scene " + UnityEngine.Object.FindObjectsOfType<DancePeople>().Length
            + " people), school camera on " + point.targetCamera.enabled + ", game UI shown " + Shown("PeopleCount") + ", cutscene bars " + Shown("CutsceneBars")
            + ", music " + MasterAudio.CurrentPlaylist + ", control " + CarParkGameRule.single.CarControl + ", engine button " + CarParkGameRule.single.enginButton.gameObject.activeSelf
            + ", node " + UnityEngine.Object.FindObjectOfType<InitLevelDataNode>().name + ", next " + CarParkGameRule.single.getOnMissionList[0].name;
    }
    #endregion

    #region FreeRide
    /// <summary>
    /// Free ride as a player reaches it: with 30 stars the cover's Free mode opens the garage, the
    /// mode select's free ride starts it. A checkpoint, fuel used by driving, the fuel panel (cash,
    /// ad and real-money refills), then quitting with confirmation.
    /// </summary>
    static void FreeRideSession()
    {
        // Levels 1 to 10 are marked unlocked, completed and three-starred, giving 10 × 3 = 30
        // stars.
        for (int i = 1; i <= 10; i++)
        {
            GDELevelDataData level = global::Main.Sington().GetNowLevelData(i);
            level.isunlock = level.isLevelCompleted = true;
            level.nowStars = 3;
        }
        // OnMenu leads back to the cover. Cover is found afresh after the run so that its labels
        // reflect the changed level data.
        CarParkGameRule.single.OnMenu();
        EngineHost.Run(1);
        Cover cover = Find<Cover>();
        Console.WriteLine("== Cover again (ten levels with 3 stars): stars " + cover.nowStar.text + cover.destStar.text + ", free mode " + (cover.LockFreemodeImage.activeSelf ? "locked" : "unlocked"));
        // Here Free mode opens the garage. Its Play then shows the mode select, where modeList[1]
        // is free ride.
        cover.OnFreeMode();
        EngineHost.Run(1);
        Console.WriteLine("Free mode pressed: scene " + Application.loadedLevelName);
        Garage._instance.Play();
        EngineHost.Run(0.5f);
        ModeSelectBaseButton free = Find<ModeSelect>().modeList[1];
        PressButton(free.gameObject);
        Console.WriteLine("Mode select: " + ModeButtonInfo(free));
        // Play is invoked on the Play child of free ride's Selected flag, just as in
        // ModesSelectSession.
        free.selectFlags[0].transform.Find("Play").GetComponent<Button>().onClick.Invoke();
        EngineHost.Run(1);

        CarParkGameRule rule = CarParkGameRule.single;
        // AddFreeRide builds the fuel panel into every ingame scene and lists it in
        // ObjectInFreeMode. It is read here once the free level has loaded.
        OiShowlPanel fuel = Find<OiShowlPanel>();
        Console.WriteLine("== Free ride (scene " + Application.loadedLevelName + ", mode " + ModeInfo.GetSington().nowModeType + "): bus at z " + rule.userCar.transform.position.z
            + ", fuel " + fuel.pesentText.text + ", money " + global::Main.Sington().GetUserData().money);
        // The free level starts the bus at z -20. Driving to 40 crosses the first checkpoint at
        // 30, and driving on to 140 crosses those at 60 and 90.
        rule.EngineClicked();
        EngineHost.Run(1.5f);
        DriveTo(40);
        Console.WriteLine("Past the checkpoint at z 30: checkpoints " + FreeModeCheckPointManager.single.triggerInCount + ", money " + global::Main.Sington().GetUserData().money
            + ", reset point z " + rule.trafficSystem.oldCarPosition.z);
        DriveTo(140);
        Console.WriteLine("Drove to z 140: fuel " + fuel.pesentText.text + " (bar " + fuel.pesentImage.fillAmount.ToString("0.00") + "), refill in " + fuel.remainText.text);
        // One Step after OnResetPosition is enough before the bus's z is read.
        rule.OnResetPosition();
        EngineHost.Step();
        Console.WriteLine("Reset: bus back at z " + rule.userCar.transform.position.z);

        // clickBtn is the BuyFuel button, whose click runs OnBuyOil and opens the OilAddCanvas
        // popup that is found next.
        PressButton(fuel.clickBtn);
        OilAddCanvas canvas = Find<OilAddCanvas>();
        Console.WriteLine("Fuel panel open " + (canvas != null) + ": real money " + canvas.realMoneyText.text + ", refill in " + canvas.remainTime_OneLife.text
            + ", ad " + (canvas.WatchReward.noAdFlag.activeSelf ? "not ready" : "ready"));
        PressButton(canvas.WatchReward.gameObject);
        Console.WriteLine("Watch an ad: \"" + Find<InfoWindowsCtrl>().infoText.text + "\", fuel " + fuel.pesentText.text);
        Find<InfoWindowsCtrl>().OnOk();
        // The real-money button is reached as the parent of its Price label. canvas is kept from
        // before, so the panel can be tested again with Find.
        PressButton(canvas.realMoneyText.transform.parent.gameObject);
        Console.WriteLine("Buy with real money (billing answers unpaid): fuel " + fuel.pesentText.text + ", panel open " + (Find<OilAddCanvas>() != null));
        // Money is read right before the cash buy so the line shows what the buy took.
        // cashMoneybuy is 100, as set in RegisterFreeRidePrefabs, and the Cash button is the
        // parent of cashBuyButtonMask.
        int money = global::Main.Sington().GetUserData().money;
        PressButton(canvas.cashBuyButtonMask.transform.parent.gameObject);
        Console.WriteLine("Buy with " + canvas.cashMoneybuy + " cash: money " + money + " -> " + global::Main.Sington().GetUserData().money + ", fuel " + fuel.pesentText.text
            + ", panel open " + (Find<OilAddCanvas>() != null));

        // Quitting shows a confirmation dialog first. Pressing OK on it and running five seconds
        // brings up the win panel with the free-ride figures.
        rule.QuitFreeModeWithConfirm();
        EngineHost.Run(0.5f);
        InfoWindowsCtrl confirm = Find<InfoWindowsCtrl>();
        Console.WriteLine("Quit: \"" + confirm.infoText.text + "\"");
        confirm.OnOk();
        EngineHost.Run(5);
        // Child 0 of starInfo is the "Reward" label AddFreeRide puts under it. The stored z comes
        // from ModeInfo.
        Console.WriteLine("Confirmed: win panel " + rule.uiCtrl.win.activeSelf + ", checkpoints " + rule.uiCtrl.starInfo.text + ", each " + rule.uiCtrl.starInfo.transform.GetChild(0).GetComponent<Text>().text
            + ", total " + rule.uiCtrl.totalBonus.text + ", money " + global::Main.Sington().GetUserData().money + ", stored z " + ModeInfo.GetSington().oldCarPosition().z);
    }
    #endregion
}
