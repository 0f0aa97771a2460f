/*
 * Names for each widget, used as the type of IWidget.Id. None comes first, so an unassigned
 * WidgetName is None.
 */
using UnityEngine;

namespace milaTor.Widget {
    public enum WidgetName {
        /// <summary>
        /// Members get sequential values by position, so inserting one mid-list shifts the number
        /// of every later member, which changes the meaning of any value stored as an integer.
        /// </summary>
        None,

        TopBar,
        ShopPanle,
        SettingPanel,
        DailyPanel,
        LevelSelectPanel,
        FirstPurchasePanel,
        FirstPurchaseTipPanel,
        StuntPanel,
        SubmitPanel,
        HighScorePanel,
        GeneraLeaderBoardPanel,
        ModesSelectPanel,
        DialogPanel,
        AchievementPanel,
        ScenePanel,
        SpinPrizeWheelPanel,
        OutletsPanel,
        OutletsTipPanel,
        PurchaseRemoveAdPanel,
        PurchaseRemoveAdTipPanel,
        PhotoPanel,
        NewsPanel,
        SpecialOfferScroll,
        CompositeShops,
        CompositeShopsInGame,
        InfoContact,
        GoldShopPanel,
        UnlockAniamtion,
        ToolPanel,
        ChangePositionAnimation,
        PipeLevel,
        GiftPanel,
        MissionPanel,
    }
}
