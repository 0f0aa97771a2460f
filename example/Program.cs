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
        EngineHost.Reset();
        Scenes.RegisterAll();
        Application.LoadLevel("Cover");
        EngineHost.Run(1);

        CoverSession();
        LevelSession();
        GarageSession();

        foreach (Exception e in EngineHost.Exceptions) Console.WriteLine("EXCEPTION: " + e);
        Console.WriteLine(EngineHost.Exceptions.Count == 0 ? "Session ended with no exception." : EngineHost.Exceptions.Count + " exception(s).");
        return EngineHost.Exceptions.Count == 0 ? 0 : 1;
    }

    static T Find<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    static bool Shown(string name)
    {
        GameObject go = GameObject.Find(name);
        return go != null && go.activeInHierarchy;
    }

    static void CoverSession()
    {
        Console.WriteLine("== Cover (scene " + Application.loadedLevelName + ")");
        Cover cover = Find<Cover>();
        Console.WriteLine("Stars: " + cover.nowStar.text + cover.destStar.text + ", free mode price " + cover.freeModeFriceText.text
            + ", free mode " + (cover.LockFreemodeImage.activeSelf ? "locked" : "unlocked"));

        cover.sound.isOn = false;
        cover.music.isOn = false;
        Console.WriteLine("Sound off: mixer volume " + PersistentAudioSettings.MixerVolume + ", music volume " + PersistentAudioSettings.MusicVolume);
        cover.sound.isOn = true;
        cover.music.isOn = true;
        Console.WriteLine("Sound on: mixer volume " + PersistentAudioSettings.MixerVolume + ", music volume " + PersistentAudioSettings.MusicVolume);

        cover.OnSetting();
        EngineHost.Run(0.5f);
        CtrlChoose ctrl = Find<CtrlChoose>();
        ctrl.ChooseNExtControl();
        Console.WriteLine("Settings open: " + Shown("SettingBody") + ", control " + ctrl.nowType);
        cover.OnCloseSetting();
        EngineHost.Run(0.5f);
        Console.WriteLine("Settings open after close: " + Shown("SettingBody"));

        cover.OnFreeMode();
        EngineHost.Run(0.5f);
        Console.WriteLine("Free mode pressed: buy panel shown " + Shown("FreeModePanelBody"));
        cover.OnRealMoneyBuy();
        EngineHost.Run(0.5f);
        Console.WriteLine("Buy pressed (billing answers unpaid): free mode " + (ModeInfo.GetSington().UnlockFreeMode() ? "unlocked" : "locked"));
        cover.HideFreePanel();

        cover.OnHelp();
        EngineHost.Run(2.5f);
        Console.WriteLine("== Help (scene " + Application.loadedLevelName + ")");
        Find<HelpCtrl>().OnBack();
        EngineHost.Run(2.5f);
        Console.WriteLine("Back: scene " + Application.loadedLevelName);

        Find<Cover>().OnProMode();
        EngineHost.Step();
        Console.WriteLine("Pro mode pressed: scene " + Application.loadedLevelName);
        EngineHost.Run(0.5f);
        Console.WriteLine("Then: scene " + Application.loadedLevelName + ", level " + global::Main.Sington().GetUserData().nowlevel);
    }

    #region Level
    /// <summary>
    /// Level 1 in pro mode as the cover's Pro mode starts it: engine, pick-up, drop-off, final
    /// point, the win panel, then the button it offers.
    /// </summary>
    static void LevelSession()
    {
        EngineHost.Run(1);
        CarParkGameRule rule = CarParkGameRule.single;
        CarParkUICtrl ui = rule.uiCtrl;
        int moneyBefore = global::Main.Sington().GetUserData().money;
        Console.WriteLine("== Level " + rule.level + " (scene " + Application.loadedLevelName + "): engine button " + rule.enginButton.gameObject.activeSelf
            + ", clock " + ui.gameTimeText.text + ", three stars under " + ui.bestTime.text + ", money " + moneyBefore);
        rule.EngineClicked();
        EngineHost.Run(1.5f);
        Console.WriteLine("Engine started: control " + rule.CarControl + ", music " + MasterAudio.CurrentPlaylist);
        Console.WriteLine("Radio next: " + NextTrack(rule) + ", " + NextTrack(rule) + ", " + NextTrack(rule) + ", " + NextTrack(rule));
        ControlsSession(rule);
        PlayStop(rule, 40, "Pick-up");
        PlayStop(rule, 100, "Drop-off");
        DriveTo(150);
        EngineHost.Run(5);
        GDELevelDataData level = global::Main.Sington().GetNowLevelData(rule.level);
        Console.WriteLine("Final point: win panel " + ui.win.activeSelf + ", clock " + ui.gameTimeText.text + ", stars " + level.nowStars
            + ", passengers " + rule.busRoadInfo.totalMissionPeopleCount + ", reward " + ui.rewardGet.rewardTotal.text
            + ", money " + moneyBefore + " -> " + global::Main.Sington().GetUserData().money);
        Console.WriteLine("Win buttons: next level " + ui.nextlevelButton.activeSelf + ", level select " + ui.levelSelectButton.activeSelf
            + ", garage " + ui.garageButton.activeSelf + "; level 2 unlocked " + global::Main.Sington().GetNowLevelData(2).isunlock);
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

    static string NextTrack(CarParkGameRule rule)
    {
        rule.truckUI.NextMusic();
        return rule.truckUI.musicNameText.text;
    }

    /// <summary>
    /// Drives into a stop, opens the door, waits for the walks, closes the door.
    /// </summary>
    static void PlayStop(CarParkGameRule rule, float z, string stop)
    {
        DriveTo(z);
        EngineHost.Run(1.5f);
        Console.WriteLine(stop + " stop: bus parked at z " + rule.userCar.transform.position.z + ", open door button " + rule.openDoorButton.gameObject.activeSelf);
        rule.OpenDoorClicked();
        for (int i = 0; i < 60 * 30 && !rule.closeDoorButton.gameObject.activeSelf; i++)
        {
            EngineHost.Step();
        }
        Console.WriteLine("Walks done: close door button " + rule.closeDoorButton.gameObject.activeSelf + ", on board " + rule.uiCtrl.peopleCountText.text
            + ", clock " + rule.uiCtrl.gameTimeText.text);
        rule.CloseButtonCliced();
        EngineHost.Run(0.5f);
    }

    /// <summary>
    /// Drives the bus along the road (+z, on the ground) at 15 m/s, frame by frame, until it
    /// reaches z or the game takes the control away.
    /// </summary>
    public static void DriveTo(float z)
    {
        RCCCarControllerV2 car = CarParkGameRule.single.userCar;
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
        Garage garage = Garage._instance;
        Console.WriteLine("== Garage (scene " + Application.loadedLevelName + "): first purchase tip " + (GameObject.Find("Garege_Tip1(Clone)") != null) + ", " + CarInfo(garage));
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
        PressButton(garage.unlockPanel.dollarButton);
        Console.WriteLine("Buy for " + garage.unlockPanel.dollarText.text + " (billing answers unpaid): " + CarInfo(garage));
        garage.OnLeft();
        garage.UpgradeClick();
        PressButton(garage.upgradePanel.coinButton);
        Console.WriteLine("Upgrade for " + garage.upgradePanel.coinText.text + " coins: " + CarInfo(garage));

        GDECarData car = garage.GetNowCar();
        garage.PaintClick();
        CarItemsView paint = (CarItemsView)garage.paintScroller.activeCellViews[3];
        PressButton(paint.gameObject);
        Console.WriteLine("Paint page, tap " + paint._data.Key + (paint._data.isunlock ? "" : " (locked)") + ": preview " + car.temppaint.Key + ", equipped " + car.nowpaint.Key);
        garage.CustomMenu();
        EngineHost.Run(0.5f);
        Console.WriteLine("Back to the custom menu: preview " + car.temppaint.Key + ", equipped " + car.nowpaint.Key);
        garage.PaintClick();
        garage.paintScroller.OnDrag(new UnityEngine.EventSystems.PointerEventData { delta = new Vector2(-100, 0) });
        garage.paintScroller.OnEndDrag(new UnityEngine.EventSystems.PointerEventData());
        EngineHost.Run(0.5f);
        Console.WriteLine("Drag the paint list on: preview " + car.temppaint.Key + ", equipped " + car.nowpaint.Key);
        garage.BuyCarClick();
        garage.Play();
        EngineHost.Run(0.5f);
        Console.WriteLine("Play: user's car " + global::Main.Sington().GetUserData().nowcar + ", mode select panel shown " + Shown("ModesSelectPanel"));
    }

    static string CarInfo(Garage garage)
    {
        GDECarData car = garage.GetNowCar();
        string info = "car " + car.Key + ", speed " + garage.speedInfo.text + ", handling " + garage.handInfo.text + ", level " + car.nowLevel;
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
        SteeringWheel wheel = Find<SteeringWheel>();
        Vector2 centre = wheel.transform.position;
        wheel.OnPointerDown(new UnityEngine.EventSystems.PointerEventData { position = centre + new Vector2(100, 0) });
        wheel.OnDrag(new UnityEngine.EventSystems.PointerEventData { position = centre + new Vector2(0, 100) });
        EngineHost.Step();
        Console.WriteLine("Wheel turned a quarter left: bus steering " + rule.userCar.steerInput);
        wheel.OnPointerUp(null);
        EngineHost.Run(0.5f);
        Console.WriteLine("Wheel let go: bus steering " + rule.userCar.steerInput);

        rule.ShowPause();
        EngineHost.Run(0.5f);
        CtrlChoose choose = Find<CtrlChoose>();
        choose.ChooseNExtControl();
        choose.ChooseNExtControl();
        rule.HidePause();
        EngineHost.Run(1);
        MobileButtonDirHandle buttons = Find<MobileButtonDirHandle>();
        Console.WriteLine("Pause menu, control " + choose.nowType + ": buttons shown " + (buttons != null) + ", wheel shown " + wheel.gameObject.activeInHierarchy);
        EventTriggerListener.Get(buttons.addButton.gameObject).OnPointerDown(null);
        EngineHost.Run(0.5f);
        Console.WriteLine("Right button held: bus steering " + rule.userCar.steerInput);
        EventTriggerListener.Get(buttons.addButton.gameObject).OnPointerUp(null);
        EngineHost.Run(0.5f);
        Console.WriteLine("Right button let go: bus steering " + rule.userCar.steerInput);
    }
    #endregion
}
