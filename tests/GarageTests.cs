/*
 * Plays the garage and shop screens of the "Garage" scene through the same calls the UI buttons
 * make, then checks the garage state, the saved car records, the player's money and the messages
 * shown. The helpers open the scene, step between cars, drag scrollers and read the lock, info and
 * colour state, and every helper that acts lets half a second of frames run with no script errors
 * before the asserts. The money numbers trace back to a start of 1000: buying City Bus for 800
 * leaves 200, and one upgrade leaves 600.
 */
using EnhancedUI.EnhancedScroller;
using GameDataEditor;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The garage and the shop, played in the "Garage" scene.
/// </summary>
public class GarageTests : GameTest
{
    /// <summary>
    /// Returns the scene's static garage instance, which exists only after the load has run its
    /// first frames.
    /// </summary>
    static Garage OpenGarage()
    {
        Load("Garage");
        return Garage._instance;
    }

    /// <summary>
    /// The offset is relative and wraps, so -1 from the first car reaches the last one.
    /// </summary>
    static void Step(Garage garage, int offset)
    {
        garage.ChangeCarByStepOffset(offset);
        Run(0.5f);
    }

    /// <summary>
    /// Uses activeInHierarchy, so the lock text counts as shown only while every parent is active
    /// too.
    /// </summary>
    static bool LockShown(Garage garage)
    {
        return garage.describleText.gameObject.activeInHierarchy;
    }

    /// <summary>
    /// Returns null when no info window exists, so a test can assert that a message has closed.
    /// </summary>
    static string Info()
    {
        InfoWindowsCtrl info = Find<InfoWindowsCtrl>();
        return info == null ? null : info.infoText.text;
    }

    /// <summary>
    /// A negative x delta of 100 per cell swipes left, towards later cells. The end-drag call lets
    /// the scroller settle and select the cell it lands on.
    /// </summary>
    static void Drag(EnhancedScroller scroller, int cells)
    {
        scroller.OnDrag(new PointerEventData { delta = new Vector2(-100 * cells, 0) });
        scroller.OnEndDrag(new PointerEventData());
        Run(0.5f);
    }

    /// <summary>
    /// Reads the material colour of the car model that is shown now, indexed by nowCar, which is
    /// how paint previews become visible.
    /// </summary>
    static Color BusColour(Garage garage)
    {
        return garage.carShows[garage.nowCar].GetComponent<MeshRenderer>().material.color;
    }

    /// <summary>
    /// The first car is owned and shows no lock. Stepping once swaps the visible model from index 0
    /// to index 1 and shows that car's stats, unlock text and coin price.
    /// </summary>
    [Fact]
    public void BrowsingShowsEachCarsPreviewStatsAndLock()
    {
        Garage garage = OpenGarage();
        Assert.Equal("SchoolBus", garage.GetNowCar().Key);
        Assert.Equal("20", garage.speedInfo.text);
        Assert.False(LockShown(garage));

        Step(garage, 1);
        Assert.Equal("CityBus", garage.GetNowCar().Key);
        Assert.True(garage.carShows[1].activeSelf);
        Assert.False(garage.carShows[0].activeSelf);
        Assert.Equal("22", garage.speedInfo.text);
        Assert.Equal("28", garage.handInfo.text);
        Assert.True(LockShown(garage));
        Assert.Equal("Unlock City Bus", garage.describleText.text);
        Assert.Equal("800", garage.unlockPanel.coinText.text);
    }

    /// <summary>
    /// Stepping back from the first car wraps to the last one. The four right presses run with no
    /// frames between them, and they come back to index 0, which matches the four cars the other
    /// tests visit.
    /// </summary>
    [Fact]
    public void BrowsingWrapsAroundBothWays()
    {
        Garage garage = OpenGarage();
        Step(garage, -1);
        Assert.Equal("TourBus", garage.GetNowCar().Key);
        Step(garage, 1);
        Assert.Equal("SchoolBus", garage.GetNowCar().Key);
        for (int i = 0; i < 4; i++)
        {
            garage.OnRight();
        }
        Run(0.5f);
        Assert.Equal(0, garage.nowCar);
    }

    /// <summary>
    /// The 1000 starting coins minus the 800 price leaves 200. The unlock is written both to the
    /// garage's car and to the stored "CityBus" record, and the unlock item's count drops to 0. The
    /// page swaps the unlock panel for the upgrade panel.
    /// </summary>
    [Fact]
    public void BuyingACarWithEnoughCoinsUnlocksItAndRefreshesThePage()
    {
        Garage garage = OpenGarage();
        Step(garage, 1);
        Press(garage.unlockPanel.coinButton);
        Assert.Equal(200, Money);
        Assert.True(garage.GetNowCar().isunlock);
        Assert.True("CityBus".TryGetCustom<GDECarData>().isunlock);
        Assert.Equal(0, "carUnlock2".TryGetCustom<GDEUnLockItemData>().goodCount);
        Assert.False(LockShown(garage));
        Assert.False(garage.unlockPanel.gameObject.activeSelf);
        Assert.True(garage.upgradePanel.gameObject.activeSelf);
    }

    /// <summary>
    /// The third car costs more than 1000. The dollar button only sends a billing request, and
    /// because nothing answers it as paid, the car stays locked and money stays at 1000. The fourth
    /// car shows no coin button, and with no ad ready its ad button shows the no-ads message.
    /// </summary>
    [Fact]
    public void ACarStaysLockedWithTooFewCoinsUnpaidDollarsOrNoAd()
    {
        Garage garage = OpenGarage();
        Step(garage, 2);
        Press(garage.unlockPanel.coinButton);
        Assert.Equal("Not enough cash!", Info());
        Press(garage.unlockPanel.dollarButton);
        Assert.Contains("carunlock3", SDKManager.Instance().billRequests);
        Assert.False(garage.GetNowCar().isunlock);
        Assert.Equal(1000, Money);

        Step(garage, 1);
        Assert.False(garage.unlockPanel.coinButton.activeSelf);
        Press(garage.unlockPanel.watchAdButton);
        Assert.Equal(WatchAdToUnlockItem.noAdsAvailable, Info());
        Assert.False(garage.GetNowCar().isunlock);
        Assert.True(LockShown(garage));
    }

    /// <summary>
    /// One level costs 400 (1000 to 600) and raises speed from 20 to 22. The level bar is one of
    /// five steps, 0.2, and the speed bar reads against a maximum of 70.
    /// </summary>
    [Fact]
    public void UpgradingRaisesTheLevelAndTheStats()
    {
        Garage garage = OpenGarage();
        garage.UpgradeClick();
        Press(garage.upgradePanel.coinButton);
        Assert.Equal(1, garage.GetNowCar().nowLevel);
        Assert.Equal(600, Money);
        Assert.Equal("22", garage.speedInfo.text);
        Assert.Equal("33", garage.handInfo.text);
        Assert.Equal(0.2f, garage.levelImg.fillAmount, 3);
        Assert.Equal("22 / 70", garage.speedProperty[0].currentInfoText.text);
    }

    /// <summary>
    /// Five presses take 5000 down to 3000, 400 a level. At level 5 the upgrade panel hides. Speed
    /// reaches 30, that is 20 plus 5 times 2, so its bar fills 30/70.
    /// </summary>
    [Fact]
    public void UpgradesStopAtLevelFiveAndThePanelHides()
    {
        Garage garage = OpenGarage();
        Money = 5000;
        for (int i = 0; i < 5; i++)
        {
            Press(garage.upgradePanel.coinButton);
        }
        Assert.Equal(5, garage.GetNowCar().nowLevel);
        Assert.Equal(3000, Money);
        Assert.False(garage.upgradePanel.gameObject.activeSelf);
        Assert.Equal("30", garage.speedInfo.text);
        Assert.Equal("45", garage.handInfo.text);
        Assert.Equal(30f / 70f, garage.speedProperty[0].current.slotImage.fillAmount, 2);
    }

    /// <summary>
    /// Choosing a locked paint only writes the temporary paint and colours the model with it, while
    /// the equipped paint stays yellow. Going back to the custom menu resets the temporary paint to
    /// the equipped one. A previewed wheel is reset the same way when the player leaves through
    /// Play.
    /// </summary>
    [Fact]
    public void ALockedPaintIsOnlyPreviewedAndRevertedOnLeaving()
    {
        Garage garage = OpenGarage();
        GDECarData car = garage.GetNowCar();
        garage.OnCustomClick();
        Run(0.5f);
        Assert.Equal(GarageState.PaintCustom, garage.currentState);
        CarItemsView red = (CarItemsView)garage.paintScroller.activeCellViews[3];
        Assert.True(red.lockFlag.activeSelf);
        Press(red.gameObject);
        Assert.Equal("SchoolBusPaintRed", car.temppaint.Key);
        Assert.Equal("SchoolBusPaintYellow", car.nowpaint.Key);
        Assert.Equal(car.temppaint.paintcolor, BusColour(garage));

        garage.CustomMenu();
        Run(0.5f);
        Assert.Equal(GarageState.CustomMenu, garage.currentState);
        Assert.Equal("SchoolBusPaintYellow", car.temppaint.Key);
        Assert.Equal(car.nowpaint.paintcolor, BusColour(garage));

        garage.WheelClick();
        Press(garage.wheelScroller.activeCellViews[3].gameObject);
        Assert.Equal("SchoolBusWheelSport", car.tempwheel.Key);
        garage.Play();
        Run(0.5f);
        Assert.Equal("SchoolBusWheelBasic", car.tempwheel.Key);
    }

    /// <summary>
    /// Swiping to an unlocked paint equips it at once, both on the garage's car and in the stored
    /// record.
    /// </summary>
    [Fact]
    public void AnUnlockedPaintIsEquippedAndKept()
    {
        Garage garage = OpenGarage();
        garage.PaintClick();
        Drag(garage.paintScroller, 1);
        Assert.Equal("SchoolBusPaintBlue", garage.GetNowCar().nowpaint.Key);
        Assert.Equal("SchoolBusPaintBlue", "SchoolBus".TryGetCustom<GDECarData>().nowpaint.Key);
    }

    /// <summary>
    /// With an ad ready, leaving a locked preview asks whether to give up and shows the
    /// ad-available sprite. Paying with coins costs 200 (1000 to 800), then unlocks and equips the
    /// red paint and closes the message.
    /// </summary>
    [Fact]
    public void GivingUpAPreviewOffersItsUnlock()
    {
        SDKManager.Instance().rewardAdReady = true;
        Garage garage = OpenGarage();
        garage.PaintClick();
        Press(garage.paintScroller.activeCellViews[3].gameObject);
        garage.CustomMenu();
        Run(0.5f);
        Assert.Equal("Give up customizing your vehicle?", Info());
        WatchAdToUnlockItem watchAd = Find<WatchAdToUnlockItem>();
        Assert.Same(watchAd.havead, watchAd.buttonimage.sprite);
        Press(watchAd.unlockTypePanel.coinButton);
        Assert.Equal(800, Money);
        Assert.Equal("SchoolBusPaintRed", garage.GetNowCar().nowpaint.Key);
        Assert.True(garage.GetNowCar().paint_list[1].isunlock);
        Assert.Null(Info());
    }

    /// <summary>
    /// A request with no item still opens the panel and shows the given text.
    /// </summary>
    [Fact]
    public void TheFirstPlainWatchAdRequestShowsItsPanel()
    {
        OpenGarage();
        WatchAdToUnlockItem.AddInfo(null, "Watch an ad for this item?");
        Run(0.5f);
        WatchAdToUnlockItem watchAd = Find<WatchAdToUnlockItem>();
        Assert.True(watchAd.info.gameObject.activeInHierarchy);
        Assert.Equal("Watch an ad for this item?", watchAd.info.text);
    }

    /// <summary>
    /// With the locked City Bus chosen, Play saves nothing and opens no widget. After the purchase,
    /// Play saves the car and shows mode select.
    /// </summary>
    [Fact]
    public void PlaySavesTheCarAndOpensModeSelectButNotForALockedCar()
    {
        Garage garage = OpenGarage();
        Step(garage, 1);
        garage.Play();
        Run(0.5f);
        Assert.Equal("SchoolBus", Main.Sington().GetUserData().nowcar);
        Assert.Equal(0, WidgetManager.Instance.nowStackSize);

        Press(garage.unlockPanel.coinButton);
        garage.Play();
        Run(0.5f);
        Assert.Equal("CityBus", Main.Sington().GetUserData().nowcar);
        Assert.True(GameObject.Find("ModesSelectPanel").activeInHierarchy);
    }

    /// <summary>
    /// With 100 coins the 200 price is too much. Confirming the message opens the shop. With 1000
    /// coins the buy leaves 800, unlocks the item and hides its lock icon and the buy window. The
    /// coin-buy car button turns off, and its BuyButton child hides, once a car has been bought
    /// with coins.
    /// </summary>
    [Fact]
    public void ItemBuyButtonsBuyWithCoinsOfferTheShopAndCarButtonsTurnOff()
    {
        Garage garage = OpenGarage();
        ItemListCtrl list = Find<ItemListCtrl>();
        ItemBuyButton red = list.buttons[1];
        Assert.True(red.carlock.gameObject.activeSelf);
        Money = 100;
        red.OnClick();
        NewUnlockItem buy = Find<NewUnlockItem>();
        Assert.Equal("200", buy.priceText.text);
        buy.OnBuy();
        Find<InfoWindowsCtrl>().OnOk();
        Run(0.5f);
        Assert.True(GameObject.Find("ShopPanle").activeInHierarchy);
        Money = 1000;
        buy.OnBuy();
        Assert.Equal(800, Money);
        Assert.True(red.data.isunlock);
        Assert.False(red.carlock.gameObject.activeSelf);
        Assert.False(buy.gameObject.activeSelf);

        CheckCarBuyWithCoin carButton = Find<CheckCarBuyWithCoin>();
        Assert.True(carButton.GetComponent<Button>().enabled);
        Step(garage, 1);
        Press(garage.unlockPanel.coinButton);
        Assert.False(carButton.GetComponent<Button>().enabled);
        Assert.False(carButton.transform.Find("BuyButton").gameObject.activeSelf);
    }

    /// <summary>
    /// The third pack carries the hot flag. Buying a pack only sends the "cashpackunlock1" request,
    /// so money stays at 1000.
    /// </summary>
    [Fact]
    public void CashPacksShowTheirOffersAndBillingAnswersUnpaid()
    {
        OpenGarage();
        GameWindowInterface.OpenWindow(GameWindow.Shop);
        Run(0.5f);
        ShopPanel shop = Find<ShopPanel>();
        BuyCashButton pack = shop.packs[0];
        Assert.Equal("1000", pack.coinText.text);
        Assert.Equal("$0.99", pack.priceText.text);
        Assert.NotNull(pack.icon.sprite);
        Assert.True(shop.packs[2].hotFlag.activeSelf);
        pack.ClickBuy();
        Run(0.5f);
        Assert.Contains("cashpackunlock1", SDKManager.Instance().billRequests);
        Assert.Equal(1000, Money);
    }

    /// <summary>
    /// These flags make the gift panel open on entry, which hides the garage UI. Within 0.1 s of
    /// the ad flag changing, the watch-ad button follows it. The completed ad pays 200 (1000 to
    /// 1200), clears the first-entry flag and brings the garage UI and camera back.
    /// </summary>
    [Fact]
    public void TheGiftsWatchAdButtonFollowsTheAdAndRewardsOncePerAd()
    {
        PlayerPrefs.SetInt("FirstenterGame", 1);
        GiftPanel.FirstEnter = true;
        SDKManager.Instance().rewardAdReady = true;
        Garage garage = OpenGarage();
        WatchADsGetRewardNoWait claim = Find<WatchADsGetRewardNoWait>();
        Assert.False(garage.UiRoot.gameObject.activeSelf);
        SDKManager.Instance().rewardAdReady = false;
        Run(0.1f);
        Assert.False(claim.watchAdButton.gameObject.activeSelf);
        Press(claim.noAdButton.gameObject);
        Assert.StartsWith("No Ad Available", Info());

        SDKManager.Instance().rewardAdReady = true;
        Run(0.1f);
        claim.watchAdButton.onClick.Invoke();
        claim.OnRewardAdCompleted();
        Run(0.5f);
        Assert.Equal(1200, Money);
        Assert.False(GiftPanel.FirstEnter);
        Assert.True(garage.UiRoot.gameObject.activeSelf);
        Assert.True(garage.mainCamera.activeSelf);
    }
}
