/*
 * Builds every scene and prefab in code and registers them with EngineHost under the scene names
 * and Resources paths the game's scripts load. RegisterAll maps scene names to builder methods
 * that run when a scene loads, and builds and registers prefabs at once. Some prefab registrations
 * read earlier ones back through Resources.Load, so their order matters. Small helpers (Node, Add,
 * Label, Root, Panel, NamedPanel) create the objects, and section builders such as AddControls,
 * AddWorld, AddFinishSchool and AddFreeRide each add their part to the ingame scene while it is
 * still inactive. Object names match the GameObject.Find and Transform.Find lookups made
 * elsewhere.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using milaTor.Widget;
using FluffyUnderware.Curvy;

/// <summary>
/// Builds, in code, each scene and prefab that the scripts load: only the objects and fields
/// they look up. Each scene is built under an inactive root that is switched on at the end, so
/// Awake sees its fields set, as Unity's scene loading does.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// RegisterGuidePrefab must run before RegisterLevelPrefabs, because RegisterLevel loads
    /// LevelNodes/GuideNode. RegisterLevelPrefabs must run before RegisterSchoolLevel and
    /// RegisterFreeRidePrefabs, which load its node prefabs. AddFinishSchool loads People/Passenger
    /// only when ingame is built.
    /// </summary>
    public static void RegisterAll()
    {
        EngineHost.RegisterScene("Cover", BuildCover);
        EngineHost.RegisterScene("Help", BuildHelp);
        EngineHost.RegisterScene("Loading", BuildLoading);
        EngineHost.RegisterScene("Garage", BuildGarage);
        RegisterGaragePrefabs();
        EngineHost.RegisterScene("ingame", BuildIngame);
        EngineHost.RegisterScene("CityScene", BuildCityScene);
        EngineHost.RegisterScene("Quit", BuildQuit);
        RegisterGuidePrefab();
        RegisterLevelPrefabs();
        RegisterSchoolLevel();
        EngineHost.RegisterScene("LevelSelect", BuildLevelSelect);
        RegisterModesPrefabs();
        RegisterFreeRidePrefabs();
    }

    #region helpers
    public static GameObject Node(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        // Without a parent the object stays at the top level. SetParent with false keeps the new
        // object's local position, rotation and scale, so the localPosition values set later are
        // relative to the parent.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    public static T Add<T>(string name, Transform parent) where T : Component
    {
        return Node(name, parent).AddComponent<T>();
    }

    /// <summary>A scene root, inactive until the scene is complete.</summary>
    public static GameObject Root(string name)
    {
        GameObject root = new GameObject(name);
        // Prefab roots made with this are never switched on anywhere in Scenes, so registered
        // prefabs stay inactive objects.
        root.SetActive(false);
        return root;
    }

    public static Text Label(string name, Transform parent)
    {
        GameObject go = Node(name, parent);
        go.AddComponent<RectTransform>();
        return go.AddComponent<Text>();
    }

    /// <summary>A named UITween panel whose root object shows and hides with it.</summary>
    public static UITween Panel(string tweenName, Transform parent, bool shown = false)
    {
        GameObject go = Node(tweenName, parent);
        go.AddComponent<RectTransform>();
        go.AddComponent<CanvasGroup>();
        UITween tween = go.AddComponent<UITween>();
        // Show and hide each take 0.2 s on the CanvasGroup alpha, aiming at 1 when shown. isShow
        // and isHide are set as an opposite pair from shown, so a panel built with shown false
        // starts in its hidden state.
        tween.tweenName = tweenName;
        tween.tweenType = UITween.UITweenType.CanvasGroupAlpha;
        tween.rootTarget = go;
        tween.showActive = true;
        tween.hideActive = false;
        tween.showTime = tween.hideTime = 0.2f;
        tween.showTargetAlpha = 1;
        tween.isShow = shown;
        tween.isHide = !shown;
        return tween;
    }
    #endregion

    #region Cover, Help, Loading
    static void BuildCover()
    {
        GameObject root = Root("Cover");
        Transform ui = root.transform;
        // Cover sits on the scene root, with its panel, toggles and labels as children.
        Cover cover = root.AddComponent<Cover>();
        Panel("Cover", ui, true);
        cover.music = Add<Toggle>("Music", ui);
        cover.sound = Add<Toggle>("Sound", ui);
        // isOn is set to true before the listeners are added, so this first value fires neither
        // OnMusic nor OnSound; only later changes do.
        cover.music.isOn = cover.sound.isOn = true;
        cover.destStar = Label("DestStar", ui);
        cover.nowStar = Label("NowStar", ui);
        cover.destStar2 = Label("DestStar2", ui);
        cover.nowStar2 = Label("NowStar2", ui);
        cover.destStar3 = Label("DestStar3", ui);
        cover.freeModeFriceText = Label("FreeModePrice", ui);
        cover.LockFreemodeImage = Node("LockFreemode", ui);
        cover.nomalFreemodeImage = Node("NormalFreemode", ui);
        cover.music.onValueChanged.AddListener(cover.OnMusic);
        cover.sound.onValueChanged.AddListener(cover.OnSound);

        // setting is the SettingBody that NamedPanel returns, so CtrlChoose and its Buttons,
        // SteeringWheel and Tilt layout nodes hide along with the settings page.
        Transform setting = NamedPanel("Setting", ui);
        CtrlChoose ctrl = setting.gameObject.AddComponent<CtrlChoose>();
        ctrl.yess = new GameObject[] { Node("Buttons", setting), Node("SteeringWheel", setting), Node("Tilt", setting) };
        // Its body, FreeModePanelBody, is what CoverSession checks after Free mode is pressed.
        NamedPanel("FreeModePanel", ui);
        root.SetActive(true);
    }

    static void BuildHelp()
    {
        GameObject root = Root("Help");
        // HelpCtrl goes on the Help tween holder, which is the parent of the returned body, so it
        // stays active while the help panel itself is hidden.
        NamedPanel("Help", root.transform).parent.gameObject.AddComponent<HelpCtrl>();
        root.SetActive(true);
    }

    static void BuildLoading()
    {
        GameObject root = Root("Loading");
        // Loading's component sits directly on the root.
        root.AddComponent<Loading>();
        root.SetActive(true);
    }
    #endregion

    #region Controls
    /// <summary>
    /// The touch controls of the ingame HUD (CarParkGameRule.controlRoot): the two steering
    /// buttons and the wheel, the layouts the radio HUD switches, and the joystick, each
    /// publishing its axes to CnInputManager; the pause menu offers the layout choice.
    /// </summary>
    static GameObject AddControls(CarParkGameRule rule)
    {
        // The controls hang under the UI object, so rule.uiCtrl, rule.truckUI and the pause panel
        // must all be set before this is called.
        GameObject root = Node("ControlRoot", rule.uiCtrl.transform);
        MobileButtonDirHandle buttons = Add<MobileButtonDirHandle>("Buttons", root.transform);
        buttons.subButton = Add<Button>("Left", buttons.transform);
        buttons.addButton = Add<Button>("Right", buttons.transform);
        // The joystick sits at x -300 and the wheel at 300, local to ControlRoot. Only the buttons
        // and the wheel are listed as layouts for TruckUi to switch.
        Add<CnControls.SensitiveJoystick>("Joystick", root.transform).transform.localPosition = new Vector3(-300, 0, 0);
        SteeringWheel wheel = Add<SteeringWheel>("SteeringWheel", root.transform);
        wheel.axisName = "Horizontal";
        wheel.transform.localPosition = new Vector3(300, 0, 0);
        rule.truckUI.ctrlLayouts = new GameObject[] { buttons.gameObject, wheel.gameObject };
        Transform pause = rule.uiCtrl.pause.transform;
        // The pause panel's CtrlChoose gets three layout nodes of its own under the pause panel,
        // separate from the Buttons and SteeringWheel objects created above.
        pause.gameObject.AddComponent<CtrlChoose>().yess = new GameObject[] { Node("Buttons", pause), Node("SteeringWheel", pause), Node("Tilt", pause) };
        return root;
    }
    #endregion

    #region Garage
    /// <summary>
    /// The garage: the car preview, stats, lock overlay, unlock and upgrade panels, the custom
    /// tabs with the paint and wheel lists, the older paint list, and the widget panels.
    /// </summary>
    static void BuildGarage()
    {
        GameObject root = Root("Garage");
        Transform scene = root.transform;
        // The garage camera is tagged MainCamera, the tag Camera.main looks up.
        Node("Main Camera", scene).AddComponent<Camera>().tag = "MainCamera";
        Garage garage = root.AddComponent<Garage>();
        garage.busSpace = Node("BusSpace", scene).transform;
        garage.giftRoot = Node("GiftRoot", scene);
        // The gift root starts switched off.
        garage.giftRoot.SetActive(false);
        UITween uiRoot = Panel("UiRoot", scene, true);
        garage.UiRoot = uiRoot.gameObject.AddComponent<ToggleItem>();
        Transform ui = uiRoot.transform;
        // OverviewUI is the single item the garage hides in custom state. The car scroller is
        // placed under it below, so it hides together with it.
        garage.hideInCustomStateUI = new ToggleItem[] { Panel("OverviewUI", ui, true).gameObject.AddComponent<ToggleItem>() };
        garage.speedInfo = Label("Speed", ui);
        garage.handInfo = Label("Handling", ui);
        garage.levelImg = Add<Image>("Level", ui);
        // Each property list gets one displayer: upgrade, speed and handling.
        garage.upgradeProperty.Add(Property("UpgradeBar", ui));
        garage.speedProperty.Add(Property("SpeedBar", ui));
        garage.handleProperty.Add(Property("HandleBar", ui));
        // The lock description sits inside CarLockBody, so it shows only while that panel is open.
        garage.describleText = Label("Describle", NamedPanel("CarLock", ui));
        garage.unlockPanel = UnlockPanel("UnlockPanel", ui);
        garage.upgradePanel = UnlockPanel("UpgradePanel", ui);
        // The upgrade panel carries the carBoardUnlock item, and gets a UITween of its own named
        // "UpgradePanel" on the same object, left at its defaults apart from the name.
        garage.upgradePanel.presetItem = GameDataEditor.GDEUnLockItemDataKeys.carBoardUnlock;
        garage.upgradePanel.gameObject.AddComponent<UITween>().tweenName = "UpgradePanel";

        garage.CarControl = Add<BuyCarControl>("CarList", ui);
        garage.CarControl.scroller = Add<EnhancedUI.EnhancedScroller.EnhancedScroller>("CarScroller", garage.hideInCustomStateUI[0].transform);
        // The car list loops. Its cell template has a Name label and stays inactive.
        garage.CarControl.scroller.Loop = true;
        garage.CarControl.cellViewPrefab = Add<EnhancedUI.EnhancedScroller.EnhancedScrollerCellView>("CarCell", garage.CarControl.transform);
        Label("Name", garage.CarControl.cellViewPrefab.transform);
        garage.CarControl.cellViewPrefab.gameObject.SetActive(false);
        // onCustomTypeOrder and customTypeConfigs list Paint, Wheel and Upgrade in the same order.
        garage.paintItemControl = ItemList<PaintItemControl>("Paint", ui, CarItemsView.ItemType.paint);
        garage.wheelControl = ItemList<WheelItemControl>("Wheel", ui, CarItemsView.ItemType.wheel);
        garage.onCustomTypeOrder = new List<GarageState> { GarageState.PaintCustom, GarageState.WheelCustom, GarageState.UpgradeCustom };
        garage.customTypeConfigs = new List<CustomTypeConfig> { CustomTab(GarageState.PaintCustom, ui), CustomTab(GarageState.WheelCustom, ui), CustomTab(GarageState.UpgradeCustom, ui) };

        Transform watchAd = NamedPanel("WatchAdToUnlockItem", ui);
        // The watch-ad panel's component goes on the tween holder; its labels, ad button and
        // unlock panel sit inside the body.
        WatchAdToUnlockItem watchAdPanel = watchAd.parent.gameObject.AddComponent<WatchAdToUnlockItem>();
        watchAdPanel.info = Label("Info", watchAd);
        watchAdPanel.itembuyText = Label("ItemText", watchAd);
        watchAdPanel.buttonimage = Add<Image>("AdButton", watchAd);
        watchAdPanel.havead = new Sprite();
        watchAdPanel.noad = new Sprite();
        watchAdPanel.unlockTypePanel = UnlockPanel("UnlockType", watchAd);

        ItemListCtrl paintShop = Add<ItemListCtrl>("PaintShop", ui);
        paintShop.type = ItemBuyButton.ItemType.paint;
        NewUnlockItem buyPanel = Add<NewUnlockItem>("BuyPanel", paintShop.transform);
        buyPanel.priceText = Label("Price", buyPanel.transform);
        buyPanel.gameObject.SetActive(false);
        // The three paint items share one BuyPanel, which starts hidden.
        for (int i = 0; i < 3; i++)
        {
            ItemBuyButton item = Add<ItemBuyButton>("PaintItem" + i, paintShop.transform);
            item.paintColor = item.gameObject.AddComponent<Image>();
            item.SelectImage = Add<Image>("Select", item.transform);
            item.button = Add<Image>("Button", item.transform);
            item.carlock = Add<Image>("Lock", item.transform);
            item.needmoney = Label("Money", item.transform);
            item.buyUnlcokButton = buyPanel;
            paintShop.buttons.Add(item);
        }
        Button carButton = Add<Button>("CarButton1", ui);
        // The car button is for car number 1 and has a BuyButton child.
        carButton.gameObject.AddComponent<CheckCarBuyWithCoin>().nowCarNumber = 1;
        Node("BuyButton", carButton.transform);

        // scenePanels first receives the mode select and level select panels from AddModes, then
        // the daily, gift, special offer and shop panels. Widget builds all of them hidden.
        WidgetManager widgets = root.AddComponent<WidgetManager>();
        AddModes(widgets, scene);
        widgets.scenePanels.Add(Widget<WidgetPanel>(WidgetName.DailyPanel, scene).gameObject);
        GiftPanel gift = Widget<GiftPanel>(WidgetName.GiftPanel, scene);
        widgets.scenePanels.Add(gift.gameObject);
        // The gift panel's ad claim calls GiftPanel.Claim through OnReward, and the NoAd button
        // calls OnNoAd.
        WatchADsGetRewardNoWait claim = gift.gameObject.AddComponent<WatchADsGetRewardNoWait>();
        claim.watchAdButton = Add<Button>("WatchAd", gift.transform);
        claim.noAdButton = Add<Button>("NoAd", gift.transform);
        claim.noAdButton.onClick.AddListener(claim.OnNoAd);
        claim.OnReward.AddListener(gift.Claim);
        widgets.scenePanels.Add(Widget<SpecialOfferScroll>(WidgetName.SpecialOfferScroll, scene).gameObject);
        ShopPanel shop = Widget<ShopPanel>(WidgetName.ShopPanle, scene);
        widgets.scenePanels.Add(shop.gameObject);
        // The shop holds five cash packs, each with an icon, coin and price labels and a Hot flag.
        for (int i = 0; i < 5; i++)
        {
            BuyCashButton pack = Add<BuyCashButton>("Pack" + i, shop.transform);
            pack.icon = pack.gameObject.AddComponent<Image>();
            pack.coinText = Label("Coins", pack.transform);
            pack.priceText = Label("Price", pack.transform);
            pack.hotFlag = Node("Hot", pack.transform);
            shop.packs.Add(pack);
        }
        root.SetActive(true);
    }

    /// <summary>
    /// The garage's preview of each car in gde_data, and the first-purchase tip.
    /// </summary>
    static void RegisterGaragePrefabs()
    {
        // These are the same four car keys RegisterLevelPrefabs uses. Each preview's
        // PartyBusSurface gets the MeshRenderer on its own object as its body and is registered as
        // "ShowBus/" plus the key.
        foreach (string car in new string[] { "SchoolBus", "CityBus", "PartyBus", "TourBus" })
        {
            GameObject bus = Root(car);
            bus.AddComponent<PartyBusSurface>().body = bus.AddComponent<MeshRenderer>();
            EngineHost.RegisterPrefab("ShowBus/" + car, bus);
        }
        GameObject tip = Root("Garege_Tip1");
        // The tip prefab holds a single label with its text.
        Label("Tip", tip.transform).text = "Get the first purchase pack!";
        EngineHost.RegisterPrefab("Garege_Tip1", tip);
    }

    /// <summary>
    /// A hidden panel that is shown by its tween name: the tween stays on an active holder, so it
    /// is registered, and switches the panel (returned) on and off.
    /// </summary>
    static Transform NamedPanel(string tweenName, Transform parent, bool shown = false)
    {
        UITween tween = Panel(tweenName, parent, shown);
        // rootTarget is moved from the holder to a new child named after the tween plus "Body".
        // Hiding then switches off only that child, and lookups such as Shown("SettingBody")
        // depend on this naming.
        tween.rootTarget = Node(tweenName + "Body", tween.transform);
        return tween.rootTarget.transform;
    }

    static PropertyDisplayer Property(string name, Transform parent)
    {
        PropertyDisplayer property = Add<PropertyDisplayer>(name, parent);
        // trailStr is a composite format string; for example, string.Format with 5 gives " / 5".
        property.trailStr = " / {0}";
        property.currentInfoText = Label("Value", property.transform);
        // The current and target bars each use an Image on their own object as the slot.
        property.current = Add<ProcessBar>("Current", property.transform);
        property.current.slotImage = property.current.gameObject.AddComponent<Image>();
        property.target = Add<ProcessBar>("Target", property.transform);
        property.target.slotImage = property.target.gameObject.AddComponent<Image>();
        return property;
    }

    static UnlockTypePanel UnlockPanel(string name, Transform parent)
    {
        GameObject go = Node(name, parent);
        go.AddComponent<RectTransform>();
        UnlockTypePanel panel = go.AddComponent<UnlockTypePanel>();
        // Each of the three buttons calls its own handler on the panel. The coin and dollar prices
        // share the name "Price" but sit under different buttons.
        Button coin = Add<Button>("Coin", go.transform);
        coin.onClick.AddListener(panel.OnCoinBuy);
        Button dollar = Add<Button>("Dollar", go.transform);
        dollar.onClick.AddListener(panel.OnDollarBuy);
        Button watchAd = Add<Button>("WatchAd", go.transform);
        watchAd.onClick.AddListener(panel.OnWatchAd);
        panel.coinButton = coin.gameObject;
        panel.dollarButton = dollar.gameObject;
        panel.watchAdButton = watchAd.gameObject;
        panel.coinText = Label("Price", coin.transform);
        panel.dollarText = Label("Price", dollar.transform);
        return panel;
    }

    /// <summary>
    /// A paint or wheel list: the control stays on while its panel (a custom page) hides.
    /// </summary>
    static T ItemList<T>(string name, Transform parent, CarItemsView.ItemType type) where T : CarItemsControlBase
    {
        // The control is created directly under parent and stays active. Its scroller goes inside
        // the body of NamedPanel(name + "Panel"), so the list hides with its custom page. The
        // looping cell template stays inactive under the control, with its click wired to
        // CarItemsView.OnClick.
        T control = Add<T>(name + "List", parent);
        control.type = type;
        control.scroller = Add<EnhancedUI.EnhancedScroller.EnhancedScroller>("Scroller", NamedPanel(name + "Panel", parent));
        control.scroller.Loop = true;
        CarItemsView cell = Add<CarItemsView>(name + "Cell", control.transform);
        cell.icon = cell.gameObject.AddComponent<Image>();
        cell.lockFlag = Node("Lock", cell.transform);
        cell.gameObject.AddComponent<Button>().onClick.AddListener(cell.OnClick);
        cell.gameObject.SetActive(false);
        control.cellViewPrefab = cell;
        return control;
    }

    static CustomTypeConfig CustomTab(GarageState state, Transform parent)
    {
        CustomTypeConfig config = new CustomTypeConfig();
        config.customType = state;
        // Each tab is a ThreeStateButton with its own Button and Choosed flag.
        config.customButton = Add<ThreeStateButton>(state + "Tab", parent);
        config.customButton._button = config.customButton.gameObject.AddComponent<Button>();
        config.customButton.choosedFlag = Node("Choosed", config.customButton.transform);
        // The Paint and Wheel tabs name "PaintPanel" and "WheelPanel", the tween names ItemList
        // gives their pages.
        config.customPanelTweenId = state == GarageState.PaintCustom ? "PaintPanel" : state == GarageState.WheelCustom ? "WheelPanel" : string.Empty;
        config.refreshDataMessage = config.refreshTempDataMessage = "FreashPartyBusSurface";
        return config;
    }

    static T Widget<T>(WidgetName id, Transform parent) where T : WidgetPanel
    {
        // The panel is named by the enum's name, so WidgetName.ShopPanle gives a hidden panel
        // "ShopPanle", and Id holds the same value.
        T widget = Panel(id.ToString(), parent).gameObject.AddComponent<T>();
        widget.Id = id;
        return widget;
    }
    #endregion

    #region Level
    /// <summary>
    /// The level scene: the game rule with its follow camera, arrow, missions and HUD (engine,
    /// door and skip buttons, clock with its stars, people count, camera buttons, radio, pause,
    /// win panel with its stars and reward choice, fail panel). The level itself and the bus come
    /// from the prefabs below.
    /// </summary>
    static void BuildIngame()
    {
        GameObject root = Root("ingame");
        Transform r = root.transform;
        // The game rule sits on the root. Fields the section builders read (uiCtrl, truckUI,
        // pause, peopleCountText, result, win) are set before AddControls, AddFinishSchool and
        // AddFreeRide are called.
        CarParkGameRule rule = root.AddComponent<CarParkGameRule>();
        rule.followCamera = Add<SmoothFollow>("FollowCamera", r);
        rule.followCameraComponent = rule.followCamera.gameObject.AddComponent<Camera>();
        rule.followCamera.gameObject.AddComponent<CarBackCameraDeal>();
        // The follow camera knows five views while the rule cycles four of them, so GetOnBus gets
        // no camera button.
        foreach (string view in new string[] { "CarBack", "CarBack2", "FristCamera", "Top", "GetOnBus" })
        {
            rule.followCamera.cameraList.Add(new FollowData { name = view });
        }
        rule.cameraList = new string[] { "CarBack", "FristCamera", "Top", "CarBack2" };
        rule.lodSourceTrack = Add<TransformTrack>("LodSource", r);
        // The LOD source follows the follow camera.
        rule.lodSourceTrack.target = rule.followCamera.transform;
        rule.ingameMission = Add<InGameMission>("InGameMission", r);
        rule.arrow = Add<MissionArrow>("MissionArrow", r);
        rule.arrow.arrow = Node("Arrow", rule.arrow.transform);
        rule.MusicList = new string[] { "Track1", "Track2", "Track3" };
        rule.npcRoot = Node("NPC", r);
        rule.freeModeShow = Node("FreeModeShow", r);
        rule.proModeShow = Node("ProModeShow", r);
        Add<EasyTrafficSystem>("EasyTrafficSystem", r);
        // AddWorld runs after followCameraComponent, ingameMission and arrow are set, because the
        // NPC manager and the traffic setup read them. It takes the rule from this root.
        AddWorld(r);

        CarParkUICtrl ui = Add<CarParkUICtrl>("UI", r);
        Transform u = ui.transform;
        rule.uiCtrl = ui;
        ui.gameRule = rule;
        rule.blackPanel = Add<Image>("BlackPanel", u);
        rule.blackPanel.color = Color.black;
        ui.blackmask = Node("BlackMask", u);
        rule.enginButton = Add<Button>("EngineButton", u);
        rule.enginTweenTime = 1;
        rule.openDoorButton = Add<Button>("OpenDoorButton", u);
        rule.closeDoorButton = Add<Button>("CloseDoorButton", u);
        ui.skipWalkingAnimationButton = Add<Button>("SkipButton", u);
        ui.gameTimeText = Label("GameTime", u);
        ui.bestTime = Label("BestTime", u);
        // Three best-star panels sit under BestTime and start shown.
        for (int i = 1; i <= 3; i++)
        {
            Panel("BestStar" + i, ui.bestTime.transform, true);
        }
        NamedPanel("EnginStart", u);
        NamedPanel("UIBusInfo", u, true);
        ui.peopleCountText = Label("PeopleCount", u);
        ui.infoText = Label("Info", NamedPanel("ShowInfo", u));
        ui.OverInfo = Label("OverInfo", u);
        ui.timeFillImg = Add<FillImage>("TimeBar", u);
        ui.timeFillImg.image = ui.timeFillImg.gameObject.AddComponent<Image>();
        ui.missionInfoUI = Add<MissionInfoUI>("MissionInfo", u);
        ui.missionInfoUI.infoText = ui.missionInfoUI.gameObject.AddComponent<Text>();
        rule.ingameMission.stars = new GameObject[] { Node("MissionStar1", u), Node("MissionStar2", u), Node("MissionStar3", u) };
        ui.cameraButtons = new TwoStateButton[4];
        for (int i = 0; i < 4; i++)
        {
            TwoStateButton button = Add<TwoStateButton>("CameraButton" + i, u);
            // Button i takes its name from cameraList[i], so CameraButton0 is "CarBack" and
            // CameraButton3 is "CarBack2".
            button.buttonName = rule.cameraList[i];
            button.selectState = Node("Select", button.transform);
            button.normalState = Node("Normal", button.transform);
            ui.cameraButtons[i] = button;
        }
        rule.truckUI = Add<TruckUi>("Radio", u);
        rule.truckUI.musicNameText = Label("MusicName", rule.truckUI.transform);
        rule.moneyTween = Panel("Money", u);
        ui.pause = Panel("Pause", u).gameObject;
        // AddControls needs truckUI and the pause panel from above.
        rule.controlRoot = AddControls(rule);
        ui.fail = Panel("Fail", u).gameObject;
        // ui.result is the tween holder of "result". AddFreeRide later takes its rootTarget,
        // resultBody, for the career reward tables.
        ui.result = NamedPanel("result", u).parent.gameObject;
        ui.win = Panel("win", u).gameObject;
        Transform win = ui.win.transform;
        for (int i = 1; i <= 3; i++)
        {
            // These are NamedPanels, so the stars PlayToWin counts are Star1Body to Star3Body.
            NamedPanel("Star" + i, win);
        }
        NamedPanel("winOver", win);
        NamedPanel("RateOver", win);
        Transform reward = NamedPanel("winReward", win);
        // The compare, reward and watch-ad roots sit inside winRewardBody.
        ui.compareRootLevel = Node("Compare", reward);
        ui.rewardRootLevel = Node("Reward", reward);
        ui.watchAdItemLevel = Node("WatchAd", reward);
        ui.rewardBase = Reward("RewardBase", ui.compareRootLevel.transform);
        ui.rewardAdd = Reward("RewardAdd", ui.compareRootLevel.transform);
        ui.rewardGet = Reward("RewardGet", ui.rewardRootLevel.transform);
        // The reward multiplier is set to 2.
        ui.multipleNum = 2;
        RewardChoice(ui.compareRootLevel, ui.GetReward);
        Transform buttons = NamedPanel("winOverButton", win);
        ui.nextlevelButton = Node("NextLevel", buttons);
        ui.levelSelectButton = Node("LevelSelect", buttons);
        ui.garageButton = Node("Garage", buttons);
        // AddFinishSchool needs peopleCountText, and AddFreeRide needs win and result; both are
        // set above.
        rule.finishSchoolAnimationManager = AddFinishSchool(r, ui);
        AddFreeRide(rule, ui);
        root.SetActive(true);
    }

    /// <summary>
    /// The compare panel's choice: take the base reward, or watch an ad for the bonus.
    /// </summary>
    static void RewardChoice(GameObject compare, UnityEngine.Events.UnityAction<bool> getReward)
    {
        // Take calls getReward(false). The watch-ad button hands its target to SDKManager's
        // rewarded ad and calls getReward(true) when the ad finishes.
        Add<Button>("Take", compare.transform).onClick.AddListener(() => getReward(false));
        RewardWatchAdButton watchAd = WatchAdButton("WatchAdButton", compare.transform);
        watchAd.availableActionButton = target => SDKManager.Instance().WatchRewardAd(target);
        watchAd.finishWatchAdAction = () => getReward(true);
    }

    /// <summary>A watch-ad button with its "no ad" mark.</summary>
    static RewardWatchAdButton WatchAdButton(string name, Transform parent)
    {
        RewardWatchAdButton watchAd = Add<RewardWatchAdButton>(name, parent);
        // The button's click goes to RewardWatchAdButton.OnClick, and NoAd is its child.
        watchAd.noAdFlag = Node("NoAd", watchAd.transform);
        watchAd.gameObject.AddComponent<Button>().onClick.AddListener(watchAd.OnClick);
        return watchAd;
    }

    static RewardInfo Reward(string name, Transform parent)
    {
        // There are three goods, each with price, count and total labels, plus the reward total
        // that PlayToWin prints from rewardGet.
        Transform t = Node(name, parent).transform;
        RewardInfo reward = new RewardInfo();
        reward.good1Price = Label("Good1Price", t);
        reward.good1Num = Label("Good1Num", t);
        reward.good1Total = Label("Good1Total", t);
        reward.good2Price = Label("Good2Price", t);
        reward.good2Num = Label("Good2Num", t);
        reward.good2Total = Label("Good2Total", t);
        reward.good3Price = Label("Good3Price", t);
        reward.good3Num = Label("Good3Num", t);
        reward.good3Total = Label("Good3Total", t);
        reward.rewardTotal = Label("RewardTotal", t);
        return reward;
    }

    /// <summary>
    /// The prefabs a level loads: the levels, their node prefabs, each car of gde_data as the
    /// user's bus, the passengers' BusContainer and the message dialog.
    /// </summary>
    static void RegisterLevelPrefabs()
    {
        // The passenger walks forward at speed 2. The same prefab fills BusContainer's loader and,
        // through Resources, the FinishSchool's students.
        GameObject passenger = Root("Passenger");
        passenger.AddComponent<Animator>();
        passenger.AddComponent<DancePeople>().walkForwardSpeed = 2;
        EngineHost.RegisterPrefab("People/Passenger", passenger);
        GameObject container = Root("BusContainer");
        container.AddComponent<BusContainer>().peoplePrefabLoader = container.AddComponent<PeoplePrefabLoader>();
        container.GetComponent<PeoplePrefabLoader>().peoplePrefabs = new DancePeople[] { passenger.GetComponent<DancePeople>() };
        EngineHost.RegisterPrefab("BusContainer", container);

        GameObject dialog = Root("InfoWindows");
        // Sessions read this dialog's infoText and close it with OnOk.
        InfoWindowsCtrl info = dialog.AddComponent<InfoWindowsCtrl>();
        info.infoText = Label("Info", dialog.transform);
        info.cancelButton = Node("Cancel", dialog.transform);
        EngineHost.RegisterPrefab("InfoWindows", dialog);

        // Every car key gets a user bus under "Bus/" plus the key, so each car the garage offers
        // has a bus.
        foreach (string car in new string[] { "SchoolBus", "CityBus", "PartyBus", "TourBus" })
        {
            RegisterBus(car);
        }

        GameObject carStart = Root("CarStart");
        carStart.AddComponent<SetCarPositionNode>();
        EngineHost.RegisterPrefab("LevelNodes/CarStart", carStart);
        GameObject mission = Root("MissionNode");
        mission.AddComponent<MissionNode>();
        EngineHost.RegisterPrefab("LevelNodes/MissionNode", mission);

        GameObject getOn = Root("GetOnBusNode");
        GetOnBusNode onNode = getOn.AddComponent<GetOnBusNode>();
        // Stop returns the park area and fills peoplePositions through out. The pick-up also gets
        // one NpcParent under Parents and an empty teacher list.
        onNode.parkAre = Stop(getOn.transform, out onNode.peoplePositions);
        onNode.parents = Node("Parents", getOn.transform);
        onNode.parentsAnimator = new NpcParent[] { Parent(onNode.parents.transform) };
        onNode.teachers = new DancePeople[0];
        EngineHost.RegisterPrefab("LevelNodes/GetOnBusNode", getOn);

        GameObject getOff = Root("GetOffBusNode");
        GetOffBusNode offNode = getOff.AddComponent<GetOffBusNode>();
        offNode.parkAre = Stop(getOff.transform, out offNode.peoplePositions);
        offNode.busStation = Node("BusStation", getOff.transform);
        EngineHost.RegisterPrefab("LevelNodes/GetOffBusNode", getOff);

        GameObject final = Root("FinalPoint");
        // The final point is an 8 × 6 × 2 trigger that posts "MissionComplete".
        final.AddComponent<BoxCollider>().isTrigger = true;
        final.GetComponent<BoxCollider>().size = new Vector3(8, 6, 2);
        final.AddComponent<MessageTrigger>().message = "MissionComplete";
        EngineHost.RegisterPrefab("LevelNodes/FinalPoint", final);

        // Every level of gde_data, three or four passengers; level 4 is the school level below.
        for (int n = 1; n <= 64; n++)
        {
            // For example, n = 1 gets 3 passengers and n = 2 gets 4.
            if (n != 4) RegisterLevel(n, n % 2 == 1 ? 3 : 4, carStart, mission, getOn, getOff, final);
        }
    }

    /// <summary>
    /// A serial mission: pick people up at z 40, set them down at z 100, then the final point.
    /// </summary>
    static void RegisterLevel(int n, int people, params GameObject[] nodes)
    {
        GameObject level = Root("Level" + n);
        List<EasyPrefabNodeData> data = level.AddComponent<EasyPrefabNode>().nodeDataList;
        // nodes arrive as CarStart, MissionNode, GetOnBusNode, GetOffBusNode, FinalPoint. Mission
        // is a depth-0 parent, and the pick-up, drop-off and guide nodes are its depth-1 children;
        // FinalPoint is back at depth 0.
        data.Add(NodeData("CarStart", nodes[0], 0, 0));
        data.Add(NodeData("Mission", nodes[1], 0, 0, Ex("nodeName", "Mission"), Ex("isParent", true)));
        data.Add(NodeData("PickUp", nodes[2], 1, 40, Ex("nodeName", "PickUp"), Ex("waitPeopleCount", people)));
        data.Add(NodeData("DropOff", nodes[3], 1, 100, Ex("nodeName", "DropOff"), Ex("peopleNumber", people)));
        // The guide node is loaded by path while this runs, so RegisterGuidePrefab must have
        // registered it already.
        data.Add(NodeData("Guide", (GameObject)Resources.Load("LevelNodes/GuideNode"), 1, 125, Ex("nodeName", "Guide")));
        data.Add(NodeData("FinalPoint", nodes[4], 0, 150));
        EngineHost.RegisterPrefab("Level/Level" + n, level);
    }

    static EasyPrefabNodeData NodeData(string name, GameObject prefab, int depth, float z, params EasyPrefabsStringData[] exData)
    {
        // Every node stands on x 0 at the given z, unrotated and at unit scale.
        return new EasyPrefabNodeData { name = name, prefab = prefab, depth = depth, position = new Vector3(0, 0, z),
            angle = Vector3.zero, scale = Vector3.one, exData = new List<EasyPrefabsStringData>(exData) };
    }

    static EasyPrefabsStringData Ex(string name, object value)
    {
        // The value is stored as text together with its runtime type's full name.
        // Ex("waitPeopleCount", 3) gives "System.Int32" and "3"; Ex("isParent", true) gives
        // "System.Boolean" and "True". A null value would throw on GetType.
        return new EasyPrefabsStringData { Name = name, type = value.GetType().FullName, value = value.ToString() };
    }

    /// <summary>
    /// A stop's park area (its center counts the bus) and the spots beside the road.
    /// </summary>
    static ParkArea Stop(Transform node, out PeoplePositions spots)
    {
        ParkArea area = Add<ParkArea>("ParkArea", node);
        area.center = Add<ParkAreaCenter>("Center", area.transform);
        BoxCollider box = area.center.gameObject.AddComponent<BoxCollider>();
        box.isTrigger = true;
        // The center box is 3 wide, 6 high and 3 long.
        box.size = new Vector3(3, 6, 3);
        spots = Add<PeoplePositions>("PeoplePositions", node);
        for (int i = 0; i < 3; i++)
        {
            // The three spots sit at x 4, beside the road, at z 2, 0 and -2.
            Node("Spot" + i, spots.transform).transform.localPosition = new Vector3(4, 0, 2 - 2 * i);
        }
        return area;
    }

    /// <summary>
    /// The user's bus: two doors on the right, an aisle behind each with two rows of two seats.
    /// The seat tools run as a designer runs them.
    /// </summary>
    static void RegisterBus(string key)
    {
        GameObject bus = Root(key);
        Transform b = bus.transform;
        // The bus is tagged Player and starts without control. ParkCube carries a collider of its
        // own.
        bus.tag = "Player";
        bus.AddComponent<RCCCarControllerV2>().canControl = false;
        bus.AddComponent<Rigidbody>();
        bus.AddComponent<BoxCollider>().size = new Vector3(2.5f, 3, 10);
        Node("ParkCube", b).AddComponent<BoxCollider>();
        // The bus overrides the FristCamera view's distance and height.
        bus.AddComponent<OverrideLanvozaCamera>().overrideData.Add(new FollowData { name = "FristCamera", distance = -4, height = 2 });
        BusRoadInfo road = bus.AddComponent<BusRoadInfo>();
        BusSeatManager seats = bus.AddComponent<BusSeatManager>();
        road.seatManager = seats;
        seats.roadInfo = road;
        for (int d = 0; d < 2; d++)
        {
            // Door 0 is at z 3 and door 1 at z -1. For each door the outside point is at x 1.8,
            // the inside at 0.6, and the aisle rows at z - 0.5 and z - 1.5; for door 0 that puts
            // the rows at 2.5 and 1.5.
            float z = d == 0 ? 3 : -1;
            Transform outside = Point("Door" + d + "Out", b, 1.8f, z);
            Transform inside = Point("Door" + d + "In", b, 0.6f, z);
            Transform row0 = Point("Aisle" + d + "_0", b, 0, z - 0.5f);
            Transform row1 = Point("Aisle" + d + "_1", b, 0, z - 1.5f);
            // Boarding walks from outside to inside and then along both rows, and leaving reverses
            // both paths. The road info uses the outside point for boarding and leaving alike.
            seats.getOnDoorPath.Add(PathOf(outside, inside));
            seats.getOffDoorPath.Add(PathOf(inside, outside));
            seats.walkOnPath.Add(PathOf(inside, row0, row1));
            seats.walkOffPath.Add(PathOf(row1, row0, inside));
            road.inDoorPositionList.Add(outside);
            road.outDoorPositionList.Add(outside);
            foreach (Transform row in new Transform[] { row0, row1 })
            {
                // Side -1 and 1 put a seat 0.7 to either side of each aisle point, giving 2 doors
                // × 2 rows × 2 seats = 8 seats.
                for (int side = -1; side <= 1; side += 2)
                {
                    BusSeatPosition seat = Add<BusSeatPosition>("Seat", row);
                    seat.transform.localPosition = new Vector3(0.7f * side, 0, 0);
                    seat.seatedStatePotiion = Point("Seated", seat.transform, 0, 0);
                }
            }
        }
        EngineHost.RegisterPrefab("Bus/" + key, bus);
        // The seat tools run only after every seat exists, on the object just registered as the
        // prefab.
        seats.GetSeatPositionArray();
        seats.CaculateSeatInfo();
    }

    static Transform Point(string name, Transform parent, float x, float z)
    {
        Transform t = Node(name, parent).transform;
        t.localPosition = new Vector3(x, 0, z);
        return t;
    }

    static BusRoadInfo.PathInfo PathOf(params Transform[] points)
    {
        return new BusRoadInfo.PathInfo { pathPoints = new List<Transform>(points) };
    }
    #endregion

    #region World
    /// <summary>
    /// The town of the ingame scene: the clock with a day/night item, NPCs with their paths and
    /// manager, the traffic graph with its navigation, the bus sounds, a reflection zone and the
    /// city loader.
    /// </summary>
    static void AddWorld(Transform root)
    {
        // The rule is read back from root, so BuildIngame must add CarParkGameRule before calling
        // this.
        CarParkGameRule rule = root.GetComponent<CarParkGameRule>();
        Transform world = Node("World", root).transform;
        // The level opens at dusk; a game day passes in eight minutes.
        LanvozaDayTimeSystem clock = Add<LanvozaDayTimeSystem>("DayTime", world);
        clock.nowTime = 17.8f;
        clock.hoursPerSecond = 0.05f;
        DayNightItem lights = Add<DayNightItem>("StreetLights", world);
        // The day item is the parasols and the night item is the lamps. WorldSession reads the
        // lamps as nightItem[0].
        lights.dayItem = new GameObject[] { Node("Parasols", lights.transform) };
        lights.nightItem = new GameObject[] { Node("Lamps", lights.transform) };

        // One NPC cycles its states; one walks its path back and forth; one jumps from path to path.
        NpcPerson talker = Npc("Talker", world, new Vector3(-20, 0, 10));
        talker.isStatic = true;
        talker.isUseRandom = true;
        talker.keys = new List<string> { "Talk", "Laugh" };
        talker.normalTime = 2;
        talker.specialTIme = 1;
        // Path A runs along x -30 from z 0 to 8, and path B along x -35 from z 8 back to 0. Linked
        // both ways, the end of each leads to the start of the other, forming a loop.
        CurvySpline pathA = NpcPath("NpcPathA", world, new Vector3(-30, 0, 0), new Vector3(-30, 0, 4), new Vector3(-30, 0, 8));
        CurvySpline pathB = NpcPath("NpcPathB", world, new Vector3(-35, 0, 8), new Vector3(-35, 0, 0));
        NextSegment(pathA, pathB);
        NextSegment(pathB, pathA);
        EnvirenmentNpcManager manager = Add<EnvirenmentNpcManager>("NpcManager", world);
        manager.targetCamera = rule.followCameraComponent;
        // Each walker starts on its path's first control point with the second as its target.
        // Jumper is not limited to one path; Walker is.
        manager.npcs = new List<NpcPerson> { Walker("Jumper", world, pathA, false), Walker("Walker", world, pathB, true) };
        manager.curvylists = new List<CurvySpline> { pathA, pathB };
        // The near crowd stands 10 to the left of the start, and the far one at z 400.
        Crowd("NearCrowd", world, new Vector3(-10, 0, 0));
        Crowd("FarCrowd", world, new Vector3(0, 0, 400));

        AddTraffic(world, rule);

        SoundsStmosphere sounds = Add<SoundsStmosphere>("SoundsStmosphere", world);
        sounds.humanSounds = sounds.gameObject.AddComponent<AudioSource>();
        // The crowd sound starts silent and looping. Door-open volume, lerp speed and the 0.5 to 1
        // s boarding-sound interval are set, with two sources each for boarding and leaving.
        sounds.humanSounds.volume = 0;
        sounds.humanSounds.loop = true;
        sounds.humanSounds.Play();
        sounds.gameObject.AddComponent<SoundVolumeCheck>();
        sounds.doorOpenHumanSoundVolume = 0.8f;
        sounds.soundVolumeLerpSpeed = 3;
        sounds.randomGetOnSoundInterval = new Vector2(0.5f, 1f);
        for (int i = 0; i < 2; i++)
        {
            sounds.getOnBusSounds.Add(Add<AudioSource>("GetOn" + i, sounds.transform));
            sounds.getOffBusSounds.Add(Add<AudioSource>("GetOff" + i, sounds.transform));
        }

        ReflectionCubeMapTrigger tunnel = Add<ReflectionCubeMapTrigger>("TunnelReflection", world);
        // The tunnel trigger, 10 × 6 × 4 at z 70, lies between the pick-up at 40 and the drop-off
        // at 100, so the level drive passes through it.
        tunnel.transform.position = new Vector3(0, 0, 70);
        tunnel.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        tunnel.GetComponent<BoxCollider>().size = new Vector3(10, 6, 4);
        tunnel.reflectionSource = new Cubemap { name = "Tunnel" };
        tunnel.targetLayer = 1;
        // The city loader adds the CityScene scenery.
        Add<CitySceneAutoLoad>("CityLoader", world);
    }

    static void Crowd(string name, Transform parent, Vector3 position)
    {
        EnvirenmentNpcItems crowd = Add<EnvirenmentNpcItems>(name, parent);
        crowd.transform.position = position;
        // items[0] is the People node, which WorldSession reads to tell whether a crowd is shown.
        crowd.items.Add(Node("People", crowd.transform));
    }

    /// <summary>A parent at a stop, who waves for two seconds when the door opens.</summary>
    static NpcParent Parent(Transform parent)
    {
        NpcParent npc = Add<NpcParent>("Parent", parent);
        npc.parentAnimator = npc.gameObject.AddComponent<Animator>();
        npc.animatorKey = "Wave";
        npc.playTime = 2;
        return npc;
    }

    static NpcPerson Npc(string name, Transform parent, Vector3 position)
    {
        NpcPerson npc = Add<NpcPerson>(name, parent);
        npc.transform.position = position;
        npc.animatorNpc = npc.gameObject.AddComponent<Animator>();
        // Idle is the normal state key and Rest the current one at start.
        npc.normalStateKey = "Idle";
        npc.nowStateKey = "Rest";
        return npc;
    }

    static NpcPerson Walker(string name, Transform parent, CurvySpline path, bool oneCurvy)
    {
        NpcPerson npc = Npc(name, parent, path.ControlPoints[0].transform.position);
        // targetCurvy is the second control point, so the walker heads from its start point toward
        // it.
        npc.targetCurvy = path.ControlPoints[1];
        npc.useOneCurvy = oneCurvy;
        npc.useRayCast = false;
        return npc;
    }

    static CurvySpline NpcPath(string name, Transform parent, params Vector3[] points)
    {
        CurvySpline path = Add<CurvySpline>(name, parent);
        path.Add(points);
        return path;
    }

    /// <summary>At the end of one path an NPC goes on with the start of the other.</summary>
    static void NextSegment(CurvySpline from, CurvySpline to)
    {
        List<CurvySplineSegment> points = from.ControlPoints;
        // The last control point gets a TrafficPointInfo whose next segment is the first control
        // point of the other path.
        points[points.Count - 1].gameObject.AddComponent<TrafficPointInfo>().nextSegments.Add(to.ControlPoints[0]);
    }

    /// <summary>
    /// The info points a designer turns into roads (a dense start, then a fork into two ends); the
    /// crosses X (0,0,0) and Y (0,0,60) on the level's road and Z (60,0,60), with the roads X-Y,
    /// Y-X and Y-Z; a depot area around Y-Z whose own roads serve inside it, the red arrow's
    /// target; the navigation and its demo.
    /// </summary>
    static void AddTraffic(Transform world, CarParkGameRule rule)
    {
        Transform traffic = Node("Traffic", world).transform;
        Add<TrafficPathAdapter>("TrafficPathAdapter", traffic);
        // start, dense and fork lie 0.6 apart on z -100 (x -100, -99.4, -98.8). fork is the only
        // isIn point and connects to the ends at x -89, z -95 and -105. The point at x -110
        // connects to start.
        TrafficInfoPoint left = Info(traffic, new Vector3(-89, 0, -95), false);
        TrafficInfoPoint right = Info(traffic, new Vector3(-89, 0, -105), false);
        TrafficInfoPoint fork = Info(traffic, new Vector3(-98.8f, 0, -100), true, left, right);
        TrafficInfoPoint dense = Info(traffic, new Vector3(-99.4f, 0, -100), false);
        TrafficInfoPoint start = Info(traffic, new Vector3(-100, 0, -100), false);
        start.nextTrafficPoint = dense;
        dense.nextTrafficPoint = fork;
        Info(traffic, new Vector3(-110, 0, -100), false, start);

        TrafficCross x = Cross("CrossX", traffic, new Vector3(0, 0, 0));
        TrafficCross y = Cross("CrossY", traffic, new Vector3(0, 0, 60));
        TrafficCross z = Cross("CrossZ", traffic, new Vector3(60, 0, 60));
        // Each road ends 3 short of the crosses it joins, and YX runs 3 to the side of XY in the
        // opposite direction. Every cross lists the roads touching it, so Y has all three.
        CurvySpline xy = NpcPath("RoadXY", traffic, new Vector3(0, 0, 3), new Vector3(0, 0, 57));
        CurvySpline yx = NpcPath("RoadYX", traffic, new Vector3(3, 0, 57), new Vector3(3, 0, 3));
        CurvySpline yz = NpcPath("RoadYZ", traffic, new Vector3(3, 0, 60), new Vector3(57, 0, 60));
        x.roads.AddRange(new CurvySpline[] { xy, yx });
        y.roads.AddRange(new CurvySpline[] { xy, yx, yz });
        z.roads.Add(yz);

        TrafficNavigationSpecialRoads depot = Add<TrafficNavigationSpecialRoads>("Depot", traffic);
        BoxCollider area = Add<BoxCollider>("Area", depot.transform);
        // The area is centred at (30, 0, 60) and measures 70 by 20, covering x -5 to 65 and z 50
        // to 70. That takes in crosses Y and Z and road YZ. It is also added to the mission's
        // other targets.
        area.transform.position = new Vector3(30, 0, 60);
        area.size = new Vector3(70, 10, 20);
        depot.areaRangeList.Add(area);
        rule.ingameMission.otherTarget.Add(area.transform);
        depot.renderList.Add(area.gameObject.AddComponent<MeshRenderer>());
        // The gate points are local to the depot, near the two ends of road YZ.
        depot.crossPointList.Add(Point("Gate0", depot.transform, 1, 59));
        depot.crossPointList.Add(Point("Gate1", depot.transform, 59, 61));

        TrafficNavigationTestDemo demo = Add<TrafficNavigationTestDemo>("Navigation", traffic);
        // The navigation sits on the demo's own object, and the demo drives the level's mission
        // arrow. WorldSession reads targetNavigationList[0] from it.
        demo.trafficNavigation = demo.gameObject.AddComponent<TrafficNavigation>();
        demo.missionArrow = rule.arrow;
    }

    static TrafficInfoPoint Info(Transform parent, Vector3 position, bool isIn, params TrafficInfoPoint[] connects)
    {
        TrafficInfoPoint point = Add<TrafficInfoPoint>("InfoPoint", parent);
        point.transform.position = position;
        point.isIn = isIn;
        // connnetPoints takes the params array as it is, so a point given no connections gets an
        // empty array.
        point.connnetPoints = connects;
        return point;
    }

    static TrafficCross Cross(string name, Transform parent, Vector3 position)
    {
        TrafficCross cross = Add<TrafficCross>(name, parent);
        cross.transform.position = position;
        return cross;
    }

    /// <summary>
    /// The city scenery that the ingame scene adds once: lit buildings, a colour door, props of
    /// which two stay, and a car with a random paint. It survives later scene loads.
    /// </summary>
    static void BuildCityScene()
    {
        GameObject root = Root("CityScene");
        CityScene city = root.AddComponent<CityScene>();
        Transform buildings = Node("Buildings", root.transform).transform;
        // The Buildings object is listed as the city's scene object; WorldSession tests for it by
        // name.
        city.citySceneObjectList.Add(buildings.gameObject);
        BuildLightmapDayTimeHandle lightmap = buildings.gameObject.AddComponent<BuildLightmapDayTimeHandle>();
        lightmap.buildMaterials = new Material[] { new Material { name = "Building" } };
        Add<MeshRenderer>("ColorDoor", buildings).sharedMaterial = new Material { name = "Door" };
        // ColorDoor is added to the object that carries the Door material.
        buildings.Find("ColorDoor").gameObject.AddComponent<ColorDoor>();
        RandomDestroy props = Add<RandomDestroy>("Props", buildings);
        // RandomDestroy keeps 2 of the 4 props.
        props.keepCount = 2;
        for (int i = 0; i < 4; i++)
        {
            props.targetList.Add(Node("Prop" + i, props.transform));
        }
        RandomSkin skin = Add<RandomSkin>("ParkedCar", buildings);
        skin.sourceMaterial = new Material { name = "CarPaint" };
        skin.targetMaterialList.Add(new Material { name = "Red" });
        skin.targetMaterialList.Add(new Material { name = "Blue" });
        skin.targetRendererList.Add(skin.gameObject.AddComponent<MeshRenderer>());
        // The renderer holds Glass first and the source CarPaint second, so the paint to swap is
        // not in slot 0. Red and Blue are the choices.
        skin.targetRendererList[0].sharedMaterials = new Material[] { new Material { name = "Glass" }, skin.sourceMaterial };
        root.SetActive(true);
    }

    /// <summary>The scene the app leaves through: it quits after its delay.</summary>
    static void BuildQuit()
    {
        GameObject root = Root("Quit");
        // Quit's only component, AutoQuitApplication, sits on the root.
        root.AddComponent<AutoQuitApplication>();
        root.SetActive(true);
    }
    #endregion

    #region Modes
    /// <summary>
    /// The garage's mode select (the level and free ride buttons with their lock and choice flags,
    /// the unlock panel of a locked mode, the star progress to free ride), the current-mode badges,
    /// the hint line, and the level select panel.
    /// </summary>
    static void AddModes(WidgetManager widgets, Transform scene)
    {
        // Both the mode select and the level select are built hidden and listed with the widget
        // manager.
        WidgetPanel modes = Widget<WidgetPanel>(WidgetName.ModesSelectPanel, scene);
        widgets.scenePanels.Add(modes.gameObject);
        widgets.scenePanels.Add(LevelSelectPanel(scene, false).gameObject);
        Transform panel = modes.transform;
        ModeSelect select = panel.gameObject.AddComponent<ModeSelect>();
        // The inspector's values of its private serialized flags: first show picks the first
        // locked mode, later shows the last chosen one.
        foreach (string flag in new string[] { "initWithLockMode", "onlyFirstShowInitWithLockMode", "initWithLastMode" })
        {
            // The names must match ModeSelect's private fields exactly; a renamed field makes
            // GetField return null and this line throw.
            typeof(ModeSelect).GetField(flag, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(select, true);
        }
        Transform unlockMode = NamedPanel("ModelPanel", panel);
        // ModelPanel holds the unlock panel of a locked mode, and its Close button calls
        // TogglePanel(false).
        Add<Button>("Close", unlockMode).onClick.AddListener(() => select.TogglePanel(false));
        UnlockTypePanel unlock = UnlockPanel("UnlockMode", unlockMode);
        ModeSelectUISetter badges = Add<ModeSelectUISetter>("ModeBadges", scene);
        // Level mode sits at x -200 with no unlock item, and free run at 200 with freeModeUnlock.
        // GetModeList runs after both buttons exist.
        ModeButton<ModeSelect_Level>("Level Mode", -200, select, unlock, null, badges);
        ModeButton<ModeSelect_FreeRide>("Free Run", 200, select, unlock, "freeModeUnlock", badges);
        select.GetModeList();
        // The mode unlock-state items collect the modes from the same panel.
        panel.gameObject.AddComponent<ModeUnlockStateItems>().GetModeList();

        UnlockStarShow stars = Add<UnlockStarShow>("StarProgress", panel);
        stars.scheduleImage = Add<Image>("Bar", stars.transform);
        stars.nowNum = Label("Now", stars.transform);
        stars.needNum = Label("Need", stars.transform);
        stars.starInfo = Label("Info", stars.transform);
        stars.starShow = Add<Image>("Star", stars.transform);
        stars.ShowHintInfo = Label("Hint", stars.transform);
        // FreeModeUnlocked is a hidden NamedPanel inside the star progress.
        NamedPanel("FreeModeUnlocked", stars.transform);
        // Tapping the star progress calls ShowHint, which fills the Hint label ModesSelectSession
        // prints.
        stars.gameObject.AddComponent<Button>().onClick.AddListener(stars.ShowHint);
        FreeModHit hit = Add<FreeModHit>("FreeModHit", scene);
        hit.hitText = Label("Hit", hit.transform);
    }

    /// <summary>
    /// A mode button: tapping it selects it; while selected it offers Play when unlocked, else
    /// Unlock (the unlock panel with the mode's unlock item). It also gets a current-mode badge.
    /// </summary>
    static void ModeButton<T>(string modeName, float x, ModeSelect select, UnlockTypePanel unlock, string unlockItem, ModeSelectUISetter badges) where T : ModeSelectBaseButton
    {
        T button = Add<T>(modeName, select.transform);
        button.transform.localPosition = new Vector3(x, 0, 0);
        button.modeName = modeName;
        button.modeNameTexts.Add(Label("Name", button.transform));
        button.unlockStateDescribleText = Label("State", button.transform);
        button.unLockType = unlock;
        // The click lambda captures button, so each mode button selects itself.
        button.gameObject.AddComponent<Button>().onClick.AddListener(() => select.OnModeSelect(button));
        button.lockStateItems.Add(Node("Lock", button.transform));
        button.hasUnLockStateItems.Add(Node("Unlocked", button.transform));
        Transform selected = Node("Selected", button.transform).transform;
        button.selectFlags.Add(selected.gameObject);
        button.unSelectFlags.Add(Node("Unselected", button.transform));
        // Play and Unlock sit under Selected and show only with the selection. Play counts among
        // the unlocked-state items and Unlock among the locked-state ones, so which of them is
        // offered follows the lock.
        Button play = Add<Button>("Play", selected);
        play.onClick.AddListener(select.OnPlayCurrentSeelctMode);
        button.hasUnLockStateItems.Add(play.gameObject);
        Button unlockButton = Add<Button>("Unlock", selected);
        unlockButton.onClick.AddListener(() => select.TogglePanel(true));
        button.lockStateItems.Add(unlockButton.gameObject);
        if (unlockItem != null)
        {
            // For a mode with an unlock item, the price is read from the data by key, and the
            // shared unlock panel joins its locked-state items.
            button.unLockItemPrice = unlockItem.TryGetCustom<GameDataEditor.GDEUnLockItemData>();
            button.lockStateItems.Add(unlock.gameObject);
        }
        ModeSelectUISetter.ModeItems badge = new ModeSelectUISetter.ModeItems();
        badge.modeType = button;
        // Each mode gets one badge node under ModeBadges.
        badge.items.Add(Node(modeName + " Badge", badges.transform));
        badges.modeItems.Add(badge);
    }

    /// <summary>
    /// The level select: icons made from a template, ten anchors for the slots of a page, the
    /// paged content, page and back buttons, and the "unlock all levels" offer.
    /// </summary>
    static WidgetPanel LevelSelectPanel(Transform parent, bool shown)
    {
        WidgetPanel widget = Panel(WidgetName.LevelSelectPanel.ToString(), parent, shown).gameObject.AddComponent<WidgetPanel>();
        widget.Id = WidgetName.LevelSelectPanel;
        Transform ui = widget.transform;
        LevelSelect select = widget.gameObject.AddComponent<LevelSelect>();
        select.pageSelect = Add<SelectType1>("Pages", ui);
        // The maker puts the icons into the paged content.
        select.pageSelect.content = Node("Content", select.pageSelect.transform).AddComponent<RectTransform>();
        select.maker = Add<LevelListMaker>("Maker", ui);
        select.maker.listParent = select.pageSelect.content;
        Transform anchors = Node("Anchors", ui).transform;
        select.anchorPosition = new List<GameObject>();
        for (int i = 0; i < 10; i++)
        {
            GameObject anchor = Node("Anchor" + i, anchors);
            // x = -400 + 200 × (i % 5), and y is 100 for i below 5, else -100. For example, i = 7
            // gives (0, -100).
            anchor.AddComponent<RectTransform>().anchoredPosition = new Vector2(-400 + 200 * (i % 5), i < 5 ? 100 : -100);
            select.anchorPosition.Add(anchor);
        }

        GameObject icon = Node("LevelIcon", select.maker.transform);
        icon.AddComponent<RectTransform>();
        LevelIcon level = icon.AddComponent<LevelIcon>();
        level.levelNumText = Label("Number", icon.transform);
        level.lockFlag = Node("Lock", icon.transform);
        for (int i = 0; i < 3; i++)
        {
            level.stars.Add(Node("Star" + i, icon.transform));
        }
        for (int i = 0; i < 2; i++)
        {
            LevelRewardInfo reward = new LevelRewardInfo();
            reward.rewardRoot = Node("Reward" + i, icon.transform);
            reward.rewardImg = Add<Image>("Icon", reward.rewardRoot.transform);
            reward.rewardText = Label("Text", reward.rewardRoot.transform);
            level.rewardInfos.Add(reward);
        }
        icon.AddComponent<Button>().onClick.AddListener(level.OnClick);
        // The icon template stays inactive under the maker, with its click going to
        // LevelIcon.OnClick.
        icon.SetActive(false);
        select.maker.iconPrefab = icon;

        // Next and Previous step one page either way, and Back calls LevelSelect.Back.
        Add<Button>("Next", ui).onClick.AddListener(() => select.PageStep(1));
        Add<Button>("Previous", ui).onClick.AddListener(() => select.PageStep(-1));
        Add<Button>("Back", ui).onClick.AddListener(select.Back);
        select.unlockAllLevels = Add<UnlockAllItems_Levels>("UnlockAllLevels", ui);
        select.unlockAllLevels.unlockPanel = UnlockPanel("UnlockPanel", select.unlockAllLevels.transform);
        // The unlock-all offer takes its price item from the data by key.
        select.unlockAllLevels.unlockItem = "levelUnlockAll".TryGetCustom<GameDataEditor.GDEUnLockItemData>();
        return widget;
    }

    /// <summary>
    /// The scene the help screen's Play opens: the level select on its own.
    /// </summary>
    static void BuildLevelSelect()
    {
        GameObject root = Root("LevelSelect");
        // In its own scene the level select is built shown.
        LevelSelectPanel(root.transform, true);
        root.SetActive(true);
    }

    /// <summary>
    /// The reward popup WidgetManager makes on first use: three icon slots, the text, a close
    /// button.
    /// </summary>
    static void RegisterModesPrefabs()
    {
        GameObject tip = Root("OutletsTipPanel");
        ItemsTipW items = tip.AddComponent<ItemsTipW>();
        for (int i = 0; i < 3; i++)
        {
            // The popup has three icon slots, an info label and a Close button wired to OnClose.
            items.icons.Add(Add<Image>("Icon" + i, tip.transform));
        }
        items.infoText = Label("Info", tip.transform);
        Add<Button>("Close", tip.transform).onClick.AddListener(items.OnClose);
        EngineHost.RegisterPrefab("Widgets/OutletsTipPanel", tip);
    }
    #endregion

    #region Cutscene
    /// <summary>
    /// The graduation cutscene of the ingame scene: the black overlay, the cutscene bars that the
    /// "UIControl" tween shows, a HUD item that hides with the game UI, and the FinishSchool with its
    /// student prefabs and one school point beside the school node of level 4: a camera with a
    /// two-shot tween, 15 stand points facing the road and the LOD source.
    /// </summary>
    static FinishSchool AddFinishSchool(Transform root, CarParkUICtrl ui)
    {
        LPHintInfo.HintInfoManage hint = Add<LPHintInfo.HintInfoManage>("BlackEffect", ui.transform);
        hint.blackImage = hint.gameObject.AddComponent<Image>();
        // The black effect image starts fully transparent.
        hint.blackImage.color = new Color(0, 0, 0, 0);
        // The UIControl tween's target is the CutsceneBars node beside it, not a child of it.
        // CutsceneSession reads the bars by that name.
        Panel("UIControl", ui.transform).rootTarget = Node("CutsceneBars", ui.transform);
        // HideUiSprite sits on the people count, which CutsceneSession reads as "game UI shown".
        ui.peopleCountText.gameObject.AddComponent<HideUiSprite>();
        FinishSchool school = Add<FinishSchool>("FinishSchool", root);
        school.peopleload = school.gameObject.AddComponent<PeoplePrefabLoader>();
        // The students load People/Passenger while ingame is being built, so RegisterLevelPrefabs
        // must have run.
        school.peopleload.peoplePrefabs = new DancePeople[] { Resources.Load<DancePeople>("People/Passenger") };
        FinishSchoolAnimationPoint point = Add<FinishSchoolAnimationPoint>("SchoolPoint", school.transform);
        point.transform.position = new Vector3(10, 0, 10);
        point.targetCamera = Add<Camera>("SchoolCamera", point.transform);
        // The school camera starts disabled.
        point.targetCamera.enabled = false;
        point.cameraTween = point.targetCamera.gameObject.AddComponent<LPCameraTween>();
        for (int i = 0; i < 2; i++)
        {
            // Two shots sit at x -4 and 4, z -6, lasting 8 s each.
            point.cameraTween.animList.Add(new LPCameraTween.CameraAnim { point = Point("Shot" + i, point.transform, 8 * i - 4, -6), time = 8 });
        }
        for (int i = 0; i < 15; i++)
        {
            // The 15 stand points form a 5 × 3 grid, x from -2 to 2 and z from 0 to 2 (i / 5 is
            // integer division). For example, i = 7 gives (0, 0, 1).
            point.studentPosition.Add(Point("Stand" + i, point.transform, i % 5 - 2, i / 5));
        }
        // The school's LOD source starts switched off.
        point.lodSourceObject = Node("LodSource", point.transform);
        point.lodSourceObject.SetActive(false);
        school.schoolPoints.Add(point);
        return school;
    }

    /// <summary>
    /// Level 4 opens with the graduation: a school node first in the mission, then level 1's
    /// pick-up, drop-off and final point.
    /// </summary>
    static void RegisterSchoolLevel()
    {
        GameObject node = Root("SchoolNode");
        // CutsceneSession prints the name of the InitLevelDataNode to see which node is current.
        node.AddComponent<InitLevelDataNode>();
        EngineHost.RegisterPrefab("LevelNodes/SchoolNode", node);
        string[] nodes = { "CarStart", "MissionNode", "GetOnBusNode", "GetOffBusNode", "FinalPoint" };
        // Level 4 gets four passengers, with its nodes loaded by path from RegisterLevelPrefabs.
        RegisterLevel(4, 4, Array.ConvertAll(nodes, n => (GameObject)Resources.Load("LevelNodes/" + n)));
        // Inserting at index 2 puts the school node after CarStart and Mission and ahead of the
        // pick-up, as a depth-1 step at z 10.
        Resources.Load<EasyPrefabNode>("Level/Level4").nodeDataList.Insert(2, NodeData("School", node, 1, 10, Ex("nodeName", "School")));
    }
    #endregion

    #region FreeRide
    /// <summary>
    /// The free-ride part of the ingame HUD: the fuel panel (shown in free mode only), the figures
    /// of the win panel that quitting shows, and the reward tables of the result panel.
    /// </summary>
    static void AddFreeRide(CarParkGameRule rule, CarParkUICtrl ui)
    {
        OiShowlPanel fuel = Add<OiShowlPanel>("Fuel", ui.transform);
        fuel.pesentText = Label("Percent", fuel.transform);
        fuel.pesentImage = fuel.gameObject.AddComponent<Image>();
        fuel.remainText = Label("Refill", fuel.transform);
        Button buy = Add<Button>("BuyFuel", fuel.transform);
        buy.onClick.AddListener(fuel.OnBuyOil);
        fuel.clickBtn = buy.gameObject;
        // Only objects listed in ObjectInFreeMode belong to free mode, and the fuel panel is one
        // of them.
        ui.ObjectInFreeMode.Add(fuel.gameObject);

        Transform win = ui.win.transform;
        // These win-panel labels hold the free-ride bonuses and counts.
        ui.starBonue = Label("CheckPointBonus", win);
        ui.timeBonus = Label("TimeBonus", win);
        ui.totalBonus = Label("TotalBonus", win);
        ui.starInfo = Label("CheckPointCount", win);
        // Both info labels get a "Reward" child, which FreeRideSession reads as child 0.
        Label("Reward", ui.starInfo.transform);
        ui.timeInfo = Label("TimeInfo", win);
        Label("Reward", ui.timeInfo.transform);

        // The career reward tables go inside resultBody, the rootTarget of the result tween.
        Transform result = ui.result.GetComponent<UITween>().rootTarget.transform;
        ui.compareRootCareer = Node("Compare", result);
        ui.rewardRootCareer = Node("Reward", result);
        ui.watchAdItemCareer = Node("WatchAd", result);
        ui.rewardBaseCareer = Reward("RewardBase", ui.compareRootCareer.transform);
        ui.rewardAddCareer = Reward("RewardAdd", ui.compareRootCareer.transform);
        ui.rewardGetCareer = Reward("RewardGet", ui.rewardRootCareer.transform);
        RewardChoice(ui.compareRootCareer, ui.GetCareerReward);
    }

    /// <summary>
    /// A checkpoint across the road at z: passing it posts "TriggerCheckPoint" once.
    /// </summary>
    public static GameObject CheckPoint(string name, Transform parent, float z)
    {
        GameObject point = Node(name, parent);
        // z is local to the parent, and the trigger box matches the final point's 8 × 6 × 2.
        point.transform.localPosition = new Vector3(0, 0, z);
        BoxCollider box = point.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(8, 6, 2);
        point.AddComponent<MessageTrigger>().message = "TriggerCheckPoint";
        return point;
    }

    /// <summary>
    /// The free level (its start node at z -20), the checkpoint manager with checkpoints at z 30,
    /// 60 and 90, and the fuel popup (refill with cash, an ad or a pass bought with real money).
    /// </summary>
    static void RegisterFreeRidePrefabs()
    {
        GameObject level = Root("Level_FreeMode");
        // The free level holds only a start node, at z -20.
        level.AddComponent<EasyPrefabNode>().nodeDataList.Add(NodeData("CarStart", (GameObject)Resources.Load("LevelNodes/CarStart"), 0, -20));
        EngineHost.RegisterPrefab("Level/Level_FreeMode", level);

        GameObject manager = Root("FreeModeCheckPointManager");
        manager.AddComponent<FreeModeCheckPointManager>();
        for (int i = 0; i < 3; i++)
        {
            // 30 + 30 × i gives checkpoints at 30, 60 and 90.
            CheckPoint("CheckPoint" + i, manager.transform, 30 + 30 * i);
        }
        EngineHost.RegisterPrefab("Level/FreeModeCheckPointManager", manager);

        GameObject popup = Root("OilAddCanvas");
        Transform p = popup.transform;
        OilAddCanvas canvas = popup.AddComponent<OilAddCanvas>();
        // A cash refill costs 100.
        canvas.cashMoneybuy = 100;
        canvas.WatchReward = WatchAdButton("WatchAd", p);
        // Each buy option has a Mask child, and the real-money option also has its Price label.
        canvas.watchADsMask = Node("Mask", canvas.WatchReward.transform);
        Button cash = Add<Button>("Cash", p);
        cash.onClick.AddListener(canvas.OnCashBuy);
        canvas.cashBuyButtonMask = Node("Mask", cash.transform);
        Button realMoney = Add<Button>("RealMoney", p);
        realMoney.onClick.AddListener(canvas.OnRealMoneyBuy);
        canvas.buyButtonMask = Node("Mask", realMoney.transform);
        canvas.realMoneyText = Label("Price", realMoney.transform);
        Button garage = Add<Button>("Garage", p);
        garage.onClick.AddListener(canvas.OnGarage);
        canvas.garageButton = garage.gameObject;
        Add<Button>("Close", p).onClick.AddListener(canvas.OnClose);
        // The two timer labels show the pass time and the one-life refill time.
        canvas.remainTime_24Hour = Label("PassTime", p);
        canvas.remainTime_OneLife = Label("RefillTime", p);
        EngineHost.RegisterPrefab("OilAddCanvas", popup);
    }
    #endregion

    #region Guide
    /// <summary>
    /// A guide ring across the road: the mission node after the drop-off, so it runs from then on
    /// and passing it makes its effect and plays "Checkpoint" once.
    /// </summary>
    static void RegisterGuidePrefab()
    {
        GameObject effect = Root("GuideEffect");
        // The guide effect is an empty root registered for GuideNodeReward to use.
        EngineHost.RegisterPrefab("Effects/GuideEffect", effect);
        GameObject guide = Root("GuideNode");
        guide.AddComponent<MissionNode>();
        guide.AddComponent<GuideNodeReward>().eatEffect = effect;
        BoxCollider box = guide.AddComponent<BoxCollider>();
        // The guide ring is an 8 × 6 × 2 trigger like the checkpoints.
        box.isTrigger = true;
        box.size = new Vector3(8, 6, 2);
        EngineHost.RegisterPrefab("LevelNodes/GuideNode", guide);
    }
    #endregion
}
