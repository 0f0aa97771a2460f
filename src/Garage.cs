/*
 * Runs the vehicle showroom. Awake loads every car record, spawns one display model per car under
 * busSpace, and picks the index that matches the user's saved car. Every move between cars (arrow
 * buttons, drags, JumpToCar) goes through BuyCarDragEnd, which sets nowCar and rebuilds the page
 * with FreashPage. Paint and wheel choices arrive as notifications and go through
 * ChangeCustomData, which records the choice as temporary and commits it only when the item is
 * unlocked. ChangeState and ToggleUI move the page between Overview and the custom menus, and
 * leaving a custom menu with a locked temporary choice can revert it to the committed one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using milaTor.Widget;
using EnhancedUI.EnhancedScroller;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;


public class Garage : SDKComponent
{

    /// <summary>
    /// Set in Awake, so the last Garage to wake is the one other code reaches through this field.
    /// </summary>
    public static Garage _instance;
    /// <summary>
    /// Index into both cars and carShows of the vehicle on show. JumpToCar wraps it so it stays
    /// inside the list.
    /// </summary>
    public int nowCar;
    public Transform busSpace;
    public Transform ccamera;

    public Text carNeedMoney;
    public UnlockTypePanel unlockPanel;
    public UnlockTypePanel upgradePanel;

    public Text speedInfo;
    public Text handInfo;




    public BuyCarControl CarControl;
    public EnhancedScroller buyCarScroller { get { return CarControl.scroller; } }
    public PaintItemControl paintItemControl;
    public EnhancedScroller paintScroller { get { return paintItemControl.scroller; } }
    public WheelItemControl wheelControl;
    public EnhancedScroller wheelScroller { get { return wheelControl.scroller; } }

    /// <summary>
    /// Records whether the CarLock tween is shown, so FreashPage plays the show or hide tween only
    /// when the lock state actually changes.
    /// </summary>
    private bool isnowPageLock;
    public ToggleItem[] hideInDetailStateUI;
    public ToggleItem[] hideInCustomStateUI;

    public GarageState currentState;
    public UnlockAllItems_Cars unlockAllDatas;



    public Image levelImg;
    public Text describleText;


    bool isOnce = true;
    /// <summary>
    /// Awake fills cars and carShows in the same order, so one index finds both a car's data and
    /// its display model.
    /// </summary>
    public List<GDECarData> cars = new List<GDECarData>();
    public List<GameObject> carShows = new List<GameObject>();

    public ToggleItem UiRoot;
    public GameObject giftRoot;
    public GameObject mainCamera;

    public List<PropertyDisplayer> carIndexProperty = new List<PropertyDisplayer>();


    [Header("Vehicle Property Infos")]
    public int upgradeMaxLevel = 5;
    public List<PropertyDisplayer> upgradeProperty = new List<PropertyDisplayer>();
    /// <summary>
    /// Speed that fills the speed bar completely; each car's current and maximum speed are drawn
    /// against it.
    /// </summary>
    public int fullSpeedValue = 70;
    public List<PropertyDisplayer> speedProperty = new List<PropertyDisplayer>();
    public int fullHandleValue = 60;
    public List<PropertyDisplayer> handleProperty = new List<PropertyDisplayer>();
    public List<PropertyDisplayer> vehicleLevelProperty = new List<PropertyDisplayer>();

    /// <summary>
    /// Order in which OnCustomClick tries the custom types, looking for one that still has locked
    /// content.
    /// </summary>
    public List<GarageState> onCustomTypeOrder = new List<GarageState>();
    public List<CustomTypeConfig> customTypeConfigs = new List<CustomTypeConfig>();




    public CustomTypeConfig GetCustomConfig(GarageState targetCustomType)
    {
        return CustomTypeConfig.GetCustomConfig(customTypeConfigs, targetCustomType);
    }

    public void Awake()
    {
        _instance = this;
        cars = GDEDataExtensions.GetDataList<GDECarData>();

        for (int i = 0; i < cars.Count; i++)
        {
            // Each car's toshow names a prefab under Resources/ShowBus. SetParent with false keeps
            // the prefab's local position under busSpace.
            GameObject carShow = Instantiate(Resources.Load("ShowBus/" + cars[i].toshow)) as GameObject;
            carShow.transform.SetParent(busSpace, false);

            carShows.Add(carShow);
            // If no car key matches the saved car, nowCar keeps the value it already had.
            if (cars[i].Key == Main.Sington().GetUserData().nowcar)
            {
                nowCar = i;
            }
        }
    }

    void Start()
    {
        // Starts CarLock hidden, which matches isnowPageLock starting false.
        milaTor.Widget.UITween.SetTweenHide("CarLock");
        FreashPage();

        BuyCarClick();


        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeColor");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeWheel");
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPage");
        // Ending a drag on the paint or wheel strip counts as a click on the item that settles at
        // that index.
        paintScroller.DragEndEvent += PaintDragEnd;
        wheelScroller.DragEndEvent += WheelDragEnd;


        AddCustomButtonEvent(GarageState.PaintCustom, PaintClick);
        AddCustomButtonEvent(GarageState.WheelCustom, WheelClick);
        AddCustomButtonEvent(GarageState.UpgradeCustom, UpgradeClick);


        // Waits 0.1 s and ends, because the loop breaks on its first pass.
        StartCoroutine(JumpCar());

        // The gift or popup check runs 0.1 s after Start, through a DOTween delayed call.
        DOVirtual.DelayedCall(0.1f, () =>
        {
            ShowClaimDialog();
        });
        // Unity's object-to-bool check: the unlock-all helper is set up only when one is assigned.
        if (unlockAllDatas)
        {
            unlockAllDatas.targetGarage = this;
            unlockAllDatas.SetDatas(cars);
        }
    }

    public void AddCustomButtonEvent(GarageState customState, UnityEngine.Events.UnityAction call)
    {
        ThreeStateButton tsButton = GetCustomConfig(customState).customButton;

        if (tsButton != null)
        {
            tsButton._button.onClick.AddListener(call);
        }
        else
        {
            Debug.LogError("Null Custom Button of " + customState);
        }
    }


    /// <summary>
    /// Shows at most one startup popup, checked in this order: the first-purchase tip, the level
    /// menu (its flag is cleared so it opens only once), a running special offer, then the daily
    /// bonus on the day's first entry.
    /// </summary>
    private void CheckPushDialog()
    {
        if (NeedFirstPurchaseTip())
        {
            ShowGarageTip1();
        }
        else if (PlayerPrefs.GetInt(CarParkGameRule.isOpenMenue, 0) == 1)
        {
            WidgetManager.Instance.Push(WidgetName.LevelSelectPanel, true, true, false, false, true);
            PlayerPrefs.SetInt(CarParkGameRule.isOpenMenue, 0);
        }
        else if (SpecialOfferScroll.Instance.inShowingTimer)
        {
            WidgetManager.Instance.Push(WidgetName.CompositeShops, WidgetName.SpecialOfferScroll, true, false, false, false, true);
        }
        else if (DailyBonusControl.TodayIsFirstEnterGame())
        {
            WidgetManager.Instance.Push(WidgetName.DailyPanel, true, true, false, false, true);
        }
    }

    /// <summary>
    /// True while the ShowGarageTip1 counter is still 0 and the first-purchase button check passes.
    /// </summary>
    public static bool NeedFirstPurchaseTip()
    {
        return PlayerPrefs.GetInt("ShowGarageTip1", 0) < 1 && FirstPurchaseSingleton.instance.CheckButtonState();
    }

    IEnumerator JumpCar()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            break;
        }
        yield break;
    }

    [ContextMenu("ShowGarageTip1")]
    public void ShowGarageTip1()
    {
        // Spawns the tip only when no widget is on the stack. The counter it raises makes
        // NeedFirstPurchaseTip false from then on.
        if (WidgetManager.Instance.nowStackSize == 0)
        {
            Instantiate(Resources.Load("Garege_Tip1"));
            PlayerPrefs.SetInt("ShowGarageTip1", PlayerPrefs.GetInt("ShowGarageTip1", 0) + 1);
        }
    }

    /// <summary>
    /// Shared endpoint for all car moves. It forces the paint and wheel lists to refresh, because
    /// each car has its own item lists.
    /// </summary>
    public void BuyCarDragEnd(int i)
    {
        nowCar = i;
        FreashPage();
        paintItemControl.FreshView(true);
        wheelControl.FreshView(true);
        MasterAudio.PlaySound("Menu_Click01");
    }

    public void PaintDragEnd(int i)
    {
        MasterAudio.PlaySound("paint");
        // i indexes the current car's paint_list. CheckItemClick clicks the matching cell only if
        // that cell is on screen.
        CheckItemClick(cars[nowCar].paint_list[i], paintScroller, CarItemsView.ItemType.paint);
    }

    public void WheelDragEnd(int i)
    {
        MasterAudio.PlaySound("wheel");
        CheckItemClick(cars[nowCar].wheel_list[i], wheelScroller, CarItemsView.ItemType.wheel);
    }


    /// <summary>
    /// Looks for the item in active cell 3, then cell 2, and clicks whichever holds the same Key.
    /// If neither does, nothing happens. It needs at least four active cell views.
    /// </summary>
    static void CheckItemClick(GDEItemData _data, EnhancedScroller scroller, CarItemsView.ItemType targetType)
    {
        CarItemsView itemview = scroller.activeCellViews[3] as CarItemsView;
        if (itemview._data.Key == _data.Key)
        {
            itemview.type = targetType;
            itemview.OnClick();
        }
        else
        {
            CarItemsView nr_itemview = scroller.activeCellViews[2] as CarItemsView;
            if (nr_itemview._data.Key == _data.Key)
            {
                nr_itemview.type = targetType;
                nr_itemview.OnClick();
            }
        }
    }


    /// <summary>
    /// Before play starts, sets a still-locked temporary paint or wheel back to the committed one
    /// and scrolls its list there. It then posts FreashPartyBusSurface so the bus redraws.
    /// </summary>
    public void CheckCarSurface()
    {
        CheckCarSurface<GDEItemData, PaintItemControl>(paintItemControl, GetNowCar().paint_list, GetNowCar().nowpaint, GetNowCar().temppaint,
            ()=> GetNowCar().temppaint = GetNowCar().nowpaint
            );
        CheckCarSurface<GDEItemData, WheelItemControl>(wheelControl, GetNowCar().wheel_list, GetNowCar().nowwheel, GetNowCar().tempwheel,
            () =>  GetNowCar().tempwheel = GetNowCar().nowwheel
            );
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
    }

    /// <summary>
    /// Acts only when tempData is locked: changeData copies the committed item into the temporary
    /// slot, and the list jumps to the committed item's index.
    /// </summary>
    public static void CheckCarSurface<T,T2>(T2 scroll, List<T> dataList, T nowData, T tempData, UnityEngine.Events.UnityAction changeData) where T : IGDEData, IGDEPropertyIsunlock, IGDEPropertyIcon, new() where T2 : CarItemsControlBase
    {
        if (tempData.isunlock == false)
        {
            changeData();

            scroll.JumpTo(GDEDataExtensions.GetElementIndex(dataList, nowData));
        }
    }

    public void OnLeft()
    {
        ChangeCarByStepOffset(-1);
    }

    public void OnRight()
    {
        ChangeCarByStepOffset(+1);
    }


    public void ChangeCarByStepOffset(int indexOffset)
    {
        JumpToCar(nowCar + indexOffset);
    }

    void JumpToNowCar()
    {
        JumpToCar(nowCar);
    }

    int JumpToCar(int targetCarIndex)
    {
        // Wraps around in both directions. With 6 cars, -1 becomes (-1+6)%6 = 5 and 6 becomes 0.
        // Offsets must not go below -cars.Count, and an empty list would divide by zero.
        int validIndex = (targetCarIndex + cars.Count) % cars.Count;
        BuyCarDragEnd(validIndex);
        return validIndex;
    }

    /// <summary>
    /// Named as a callback in CustomMenu's dialog. It unlocks the pending paint, commits it through
    /// ChangeColor, then closes the unlock info.
    /// </summary>
    public void UnlockTempColorAndFreshView()
    {
        UnlockTempDataAndFreshView(paintItemControl, GetNowCar().temppaint);
        ChangeColor(GetNowCar().temppaint);

        WatchAdToUnlockItem.CloseInfo();
    }
    public void UnlockTempWheelAndFreshView()
    {
        UnlockTempDataAndFreshView(wheelControl, GetNowCar().tempwheel);
        ChangeWheel(GetNowCar().tempwheel);

        WatchAdToUnlockItem.CloseInfo();
    }

    public void UnlockTempDataAndFreshView<T, T2>(T2 scroller, T tempData) where T : IGDEData, IGDEPropertyIsunlock, IGDEPropertyIcon, new() where T2: ScrollerControlBaseDelegate
    {
        // Marks the item unlocked, then redraws the list so its lock state updates.
        tempData.isunlock = true;
        scroller.FreshView();
    }

    /// <summary>
    /// Notification handler. The sender must be a CarItemsView; its item data is passed on.
    /// </summary>
    void ChangeColor(NotificationCenter.Notification note)
    {
        ChangeColor(((CarItemsView)note.sender)._data);
    }

    void ChangeColor(GDEItemData targetData)
    {

        // Passes the committed paint as nowData, so the sound plays only when the choice differs
        // from it.
        ChangeCustomData<GDEItemData>(targetData, GarageState.PaintCustom, GetNowCar().nowpaint,
            () => GetNowCar().nowpaint = targetData,
            () => GetNowCar().temppaint = targetData);
    }

    void ChangeWheel(NotificationCenter.Notification note)
    {
        ChangeWheel(((CarItemsView)note.sender)._data);
    }

    void ChangeWheel(GDEItemData targetData)
    {
        ChangeCustomData(targetData, GarageState.WheelCustom, GetNowCar().nowwheel,
            () => GetNowCar().nowwheel = targetData, 
            ()=>GetNowCar().tempwheel = targetData);
    }

    public void ChangeCustomData<T>(T targetData, GarageState targetCustomType, T nowData, 
        UnityEngine.Events.UnityAction nowDataSetter,
        UnityEngine.Events.UnityAction tempDataSetter
        ) where T : IGDEData, IGDEPropertyIsunlock, IGDEPropertyIcon, new()
    {
        CustomTypeConfig tmpConfig = GetCustomConfig(targetCustomType);
        ChangeCustomData(this, nowData, nowDataSetter, tempDataSetter, targetData, tmpConfig.changeDataSoundEffect, tmpConfig.refreshDataMessage, tmpConfig.refreshTempDataMessage);
    }

    /// <summary>
    /// The sound plays only when targetData is a different object from nowData; the object casts
    /// compare references, not Key. The temporary value is set first if a setter is given. The
    /// committed value changes only for unlocked items, and the message posted tells listeners
    /// which value changed. For example, picking a locked red paint sets temppaint to red, leaves
    /// nowpaint as it was, and posts refreshTempMessage.
    /// </summary>
    public static void ChangeCustomData<T>(Component aSender, T nowData, UnityEngine.Events.UnityAction nowDataSetter, UnityEngine.Events.UnityAction tempDataSetter, T targetData,
        string soundEffect, string refreshMesshage, string refreshTempMessage) where T : IGDEData, IGDEPropertyIsunlock
    {
        if ((object)nowData != (object)targetData && !string.IsNullOrEmpty(soundEffect))
        {
            MasterAudio.PlaySound(soundEffect);
        }
        if (tempDataSetter != null)
        {
            tempDataSetter.Invoke();
        }

        if (targetData.isunlock)
        {
            nowDataSetter.Invoke();

            NotificationCenter.DefaultCenter.PostNotification(aSender, refreshMesshage);
        }
        else
        {
            NotificationCenter.DefaultCenter.PostNotification(aSender, refreshTempMessage);
        }
    }


    public GDECarData GetNowCar()
    {
        return cars[nowCar];
    }

    [ContextMenu("FreashPage")]
    public void FreashPage()
    {
        paintItemControl.FreshView();
        wheelControl.FreshView();

        for (int i = 0; i < carShows.Count; i++)
        {
            UnlockTypePanel.ToggleOjectActive(carShows[i], i == nowCar);
        }

        // Binds the unlock panel to the current car on every refresh; a purchase through it runs
        // UnlockVehicleSuccess.
        unlockPanel.SetUnlockData<GDECarData>(GetNowCar(), UnlockVehicleSuccess);
        if (cars[nowCar].isunlock)
        {
            if (isnowPageLock)
            {
                milaTor.Widget.UITween.HideTween("CarLock");
                isnowPageLock = false;
            }
            // At level 5 or above the upgrade panel hides. Below that it appears only in Overview
            // state.
            if (cars[nowCar].nowLevel >= 5)
            {
                upgradePanel.gameObject.SetActive(false);
            }
            else
            {
                if (currentState == GarageState.Overview)
                {
                    upgradePanel.gameObject.SetActive(true);
                    upgradePanel.gameObject.GetComponent<milaTor.Widget.UITween>().SetShow();
                }
            }
        }
        else
        {
            if (!isnowPageLock)
            {
                milaTor.Widget.UITween.ShowTween("CarLock");
                isnowPageLock = true;
            }
            // A locked car shows its unlock requirement and posts ResetCamera.
            describleText.text = "Unlock " + cars[nowCar].unLockItem.info;
            NotificationCenter.DefaultCenter.PostNotification(this, "ResetCamera");
        }
        // Set again on every refresh, so an upgrade always applies to whichever car is current.
        upgradePanel.SetUnlockSuccessCallback(() =>
        {
            UpgradeVehicleSuccess();
            FreshVehicleInfos();
        });
        FreshVehicleInfos();
   }

    /// <summary>
    /// Stats grow in a straight line with level: base + nowLevel × per-level add. For example,
    /// speed 40 with speedAdd 4 gives 48 at level 2 and 60 at level 5. The bars scale against
    /// fullSpeedValue and fullHandleValue.
    /// </summary>
    void FreshVehicleInfos()
    {

        upgradeMaxLevel = 5;


        PropertyDisplayer.SetFullValue(upgradeProperty, upgradeMaxLevel);
        PropertyDisplayer.Fill(upgradeProperty, GetNowCar().nowLevel);

        float targetSpeedCurrent = cars[nowCar].speed + cars[nowCar].nowLevel * cars[nowCar].speedAdd;
        float targetSpeedMax = cars[nowCar].speed + upgradeMaxLevel * cars[nowCar].speedAdd;
        PropertyDisplayer.SetFullValue(speedProperty, fullSpeedValue);
        PropertyDisplayer.Fill(speedProperty, targetSpeedCurrent, targetSpeedMax);

        speedInfo.text = "" + (cars[nowCar].speed + cars[nowCar].nowLevel * cars[nowCar].speedAdd);
        handInfo.text = "" + (cars[nowCar].handl + cars[nowCar].nowLevel * cars[nowCar].handlAdd);


        float targetHandleCurrent = cars[nowCar].handl + cars[nowCar].nowLevel * cars[nowCar].handlAdd;
        float targetHandleMax = cars[nowCar].handl + upgradeMaxLevel * cars[nowCar].handlAdd;

        PropertyDisplayer.SetFullValue(handleProperty, fullHandleValue);
        PropertyDisplayer.Fill(handleProperty, targetHandleCurrent, targetHandleMax);

        // Dividing by 5f keeps the result fractional: level 3 fills 0.6 of the image.
        levelImg.fillAmount = cars[nowCar].nowLevel / 5f;
    }

    /// <summary>
    /// Runs from the upgrade panel's success callback set in FreashPage.
    /// </summary>
    void UpgradeVehicleSuccess()
    {
        cars[nowCar].nowLevel++;
        FreashPage();
        MasterAudio.PlaySound("upgrade");
    }

    /// <summary>
    /// Marks the current car unlocked and refreshes, which hides the lock tween. It then posts
    /// PurchaseRewardEvent.
    /// </summary>
    void UnlockVehicleSuccess()
    {
        cars[nowCar].isunlock = true;
        FreashPage();
        MasterAudio.PlaySound("Buy");

        NotificationCenter.DefaultCenter.PostNotification(this, "PurchaseRewardEvent");
    }

    /// <summary>
    /// Linear search by Key that skips null entries. It returns -1 for null data or when nothing
    /// matches.
    /// </summary>
    public int GetDataIndex<T>(List<T> list, T data) where T : IGDEData
    {
        if (data == null)
        {
            return -1;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null)
            {
                if (data.Key == list[i].Key)
                {
                    return i;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Play starts only for an unlocked car.
    /// </summary>
    public void Play()
    {
        if (GetNowCar().isunlock)
            PlayWithoutUnlockCheck();
    }

    /// <summary>
    /// Saves the current car as the user's car, reverts locked temporary paint or wheel choices,
    /// and opens the mode select panel. A locked current car first makes it jump back to the saved
    /// car.
    /// </summary>
    void PlayWithoutUnlockCheck()
    {
        if (!GetNowCar().isunlock)
        {
            this.nowCar = GDEDataExtensions.GetElementIndex(cars, Main.Sington().GetUserData().nowcar);
            JumpToCar(this.nowCar);
        }
        else
        {
            Main.Sington().GetUserData().nowcar = GetNowCar().Key;
        }

        Main.Sington().GetUserData().nowcar = GetNowCar().Key;

        CheckCarSurface();

        WidgetManager.Instance.Push(WidgetName.ModesSelectPanel, true, true, false, false, true);
    }

    /// <summary>
    /// The gift panel needs a ready reward ad, the first entry this session, and the FirstenterGame
    /// flag already set. It hides the main camera and the UI root to show the gift scene. Otherwise
    /// CheckPushDialog runs. Because the flag is set only at the end, the very first launch never
    /// shows the gift.
    /// </summary>
    public void ShowClaimDialog()
    {
        if (SDKManager.Instance().IsRewardAdReady() && GiftPanel.FirstEnter && PlayerPrefs.GetInt("FirstenterGame", 0) != 0)
        {
            Debug.LogError("ShowClaimDialog : " + Time.time);
            mainCamera = Camera.main.gameObject;
            mainCamera.SetActive(false);
            giftRoot.gameObject.SetActive(true);
            UiRoot.SetToHideValue();
            WidgetManager.Instance.Push(WidgetName.GiftPanel, true, true, false, false, true);
            GiftPanel.FirstEnter = false;
        }
        else
        {
            CheckPushDialog();
        }
        PlayerPrefs.SetInt("FirstenterGame", 1);
    }

    /// <summary>
    /// Undoes ShowClaimDialog's changes. It needs mainCamera to have been stored there.
    /// </summary>
    public void CloseClaimDiaglog()
    {
        mainCamera.SetActive(true);
        giftRoot.gameObject.SetActive(false);
        UiRoot.SetToShowValue();
    }

    /// <summary>
    /// Opens the first type in onCustomTypeOrder that still has locked content, or the custom menu
    /// if none does. For example, with the order Paint, Wheel, Upgrade, all paints unlocked and one
    /// wheel locked, it opens WheelCustom.
    /// </summary>
    public void OnCustomClick()
    {
        GarageState targetCustomMenu = GarageState.CustomMenu;
        for (int i = 0; i < onCustomTypeOrder.Count; i++)
        {
            if (DetectHasLockItemCustomType(onCustomTypeOrder[i]))
            {
                targetCustomMenu = onCustomTypeOrder[i];
                break;
            }
        }
        InvokeCustomEvent(targetCustomMenu);
    }

    /// <summary>
    /// Paint and wheel count when any item in the current car's list is locked, and upgrade counts
    /// below level 5. Any other case logs an error and returns false.
    /// </summary>
    public bool DetectHasLockItemCustomType(GarageState customType)
    {
        if (customType == GarageState.PaintCustom && GetLockItemIndex(GetNowCar().paint_list) != -1)
        {
            return true;
        }
        if (customType == GarageState.WheelCustom && GetLockItemIndex(GetNowCar().wheel_list) != -1)
        {
            return true;
        }
        if (customType == GarageState.UpgradeCustom && GetNowCar().nowLevel < 5)
        {
            return true;
        }
        Debug.LogError("DetectHasLockItemCustomType //TODO " + customType, gameObject);
        return false;
    }

    void InvokeCustomEvent(GarageState customType)
    {
        if (customType == GarageState.PaintCustom)
        {
            PaintClick();
        }
        else if (customType == GarageState.WheelCustom)
        {
            WheelClick();
        }
        else if (customType == GarageState.UpgradeCustom)
        {
            UpgradeClick();
        }
        else if (customType == GarageState.CustomMenu)
        {
            CustomMenu();
        }
    }

    /// <summary>
    /// Returns the index of the first locked item, or -1 when all are unlocked or the list is
    /// empty.
    /// </summary>
    public int GetLockItemIndex<T>(List<T> itemList) where T : IGDEPropertyIsunlock
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            if (!itemList[i].isunlock)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns to Overview. UI hidden by custom states is shown again only when coming from another
    /// state.
    /// </summary>
    public void BuyCarClick()
    {
        if (currentState != GarageState.Overview)
        {
            ToggleUI(true, false, true);
        }
        WatchAdToUnlockItem.CloseInfo();
        ChangeState(GarageState.Overview);
        FreashPage();
    }

    /// <summary>
    /// Falls back to 0 when the committed paint is not in the list.
    /// </summary>
    public int GetNowPaintNumber()
    {
        int target = GDEDataExtensions.GetElementIndex(GetNowCar().paint_list, GetNowCar().nowpaint);
        return (target == -1) ? 0 : target;
    }

    /// <summary>
    /// Opens the paint menu on the first locked paint, or on the committed paint when all are
    /// unlocked.
    /// </summary>
    public void PaintClick()
    {
        int target = GetLockItemIndex(GetNowCar().paint_list);
        if (target == -1)
        {
            target = GetNowPaintNumber();
        }
        OnCustom(GarageState.PaintCustom, paintItemControl, target);
    }



    public int GetNowWheelNumber()
    {
        int target = GDEDataExtensions.GetElementIndex(GetNowCar().wheel_list, GetNowCar().nowwheel);
        return (target == -1) ? 0 : target;
    }

    public void WheelClick()
    {
        int target = GetLockItemIndex(GetNowCar().wheel_list);
        if (target == -1)
        {
            target = GetNowWheelNumber();
        }
        OnCustom(GarageState.WheelCustom, wheelControl, target);
    }

    /// <summary>
    /// Upgrade has no item list, so null and -1 skip the list jump.
    /// </summary>
    public void UpgradeClick()
    {
        OnCustom(GarageState.UpgradeCustom, null, -1);
    }

    /// <summary>
    /// Leaving a paint or wheel menu with a locked temporary choice, while an ad is ready, opens a
    /// dialog that names CustomMenuWithoutUnlockCheck and the matching UnlockTemp method as its
    /// callbacks. In every other case it continues straight on.
    /// </summary>
    public void CustomMenu()
    {
        if (currentState == GarageState.PaintCustom)
        {
            if (!GetNowCar().temppaint.isunlock && SDKManager.Instance().IsRewardAdReady())
            {
                InfoWindowsCtrl.AddUnlockInfo(gameObject, "Give up customizing your vehicle?", "CustomMenuWithoutUnlockCheck", string.Empty, "UnlockTempColorAndFreshView", GetNowCar().temppaint.unLockItem);
                return;
            }
        }
        else if (currentState == GarageState.WheelCustom)
        {
            if (!GetNowCar().tempwheel.isunlock && SDKManager.Instance().IsRewardAdReady())
            {
                InfoWindowsCtrl.AddUnlockInfo(gameObject, "Give up customizing your vehicle?", "CustomMenuWithoutUnlockCheck", string.Empty, "UnlockTempWheelAndFreshView", GetNowCar().tempwheel.unLockItem);
                return;
            }
        }

        CustomMenuWithoutUnlockCheck();
    }

    /// <summary>
    /// Reverts a locked temporary choice to the committed item and scrolls back to it, then
    /// switches to the custom menu.
    /// </summary>
    public void CustomMenuWithoutUnlockCheck()
    {
        if (currentState == GarageState.PaintCustom && !GetNowCar().temppaint.isunlock)
        {
            ChangeColor(GetNowCar().nowpaint);
            ListControlJump(paintItemControl, GetNowPaintNumber());
        }
        else if (currentState == GarageState.WheelCustom && !GetNowCar().tempwheel.isunlock)
        {
            ChangeWheel(GetNowCar().nowwheel);
            ListControlJump(wheelControl, GetNowWheelNumber());
        }
        OnCustom(GarageState.CustomMenu, null, -1);
    }

    void OnCustom(GarageState targetState, CarItemsControlBase listControl, int _number)
    {
        ChangeState(targetState);
        ToggleUI(false, false, true);
        ListControlJump(listControl, _number);
    }

    /// <summary>
    /// Jumps, refreshes the active cells, then snaps so the cell at _number settles in place. A
    /// null list does nothing.
    /// </summary>
    void ListControlJump(CarItemsControlBase listControl, int _number)
    {
        if (listControl != null)
        {
            listControl.JumpTo(_number);
            listControl.scroller.RefreshActive();
            listControl.scroller.Snap();
        }
    }

    /// <summary>
    /// Every state change also closes any open unlock info and lets each custom config react to the
    /// new state.
    /// </summary>
    public void ChangeState(GarageState targetState)
    {
        currentState = targetState;
        WatchAdToUnlockItem.CloseInfo();
        CustomTypeConfig.ChangeToState(customTypeConfigs, targetState);
    }

    /// <summary>
    /// flag is the visibility to apply; viewDetial and customFlag choose which UI groups it
    /// affects.
    /// </summary>
    public void ToggleUI(bool flag, bool viewDetial, bool customFlag)
    {
        if (viewDetial)
        {
            ToggleItem.Toggle(hideInDetailStateUI, flag, false);
        }
        if (customFlag)
        {
            ToggleItem.Toggle(hideInCustomStateUI, flag, false);
        }
    }
}
