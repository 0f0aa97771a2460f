/*
 * Defines single-property interfaces, each exposing one readable and writable game-data value. A
 * data class can declare which properties it holds, and other code can read or write a property on
 * any class that has it without knowing the concrete class. Property types are int, float, bool,
 * string, UnityEngine's Color and several GDE data types. No interface inherits from another, so
 * each one can be implemented on its own.
 */
using UnityEngine;
using GameDataEditor;

namespace GameDataEditor
{
    public interface IGDEPropertyAvailable
    {
		bool available { get; set; }
    }
    public interface IGDEPropertyBackupRewardItemKey
    {
		string backupRewardItemKey { get; set; }
    }
    public interface IGDEPropertyBackupUnlockItemKey
    {
		string backupUnlockItemKey { get; set; }
    }
    public interface IGDEPropertyBelongscene
    {
		string belongscene { get; set; }
    }
    public interface IGDEPropertyBest
    {
		float best { get; set; }
    }
    public interface IGDEPropertyBottomTexture
    {
		string bottomTexture { get; set; }
    }
    public interface IGDEPropertyBuycarkeykey
    {
		string buycarkeykey { get; set; }
    }
    public interface IGDEPropertyBuycarneedrealmoney
    {
		/// <summary>
		/// buycarneedrealmoney is a string rather than a number, so any arithmetic on it needs
		/// parsing first.
		/// </summary>
		string buycarneedrealmoney { get; set; }
    }
    public interface IGDEPropertyCliffTexture
    {
		string cliffTexture { get; set; }
    }
    public interface IGDEPropertyCoin
    {
		int coin { get; set; }
    }
    public interface IGDEPropertyExmoney
    {
		int exmoney { get; set; }
    }
    public interface IGDEPropertyFirstPurchaseIcon
    {
		string firstPurchaseIcon { get; set; }
    }
    public interface IGDEPropertyFirstPurchaseListOrder
    {
		int firstPurchaseListOrder { get; set; }
    }
    public interface IGDEPropertyFirstPurchaseUnlock
    {
		string firstPurchaseUnlock { get; set; }
    }
    public interface IGDEPropertyForbiddenSkipLevelCount
    {
		int forbiddenSkipLevelCount { get; set; }
    }
    public interface IGDEPropertyFreeModeCheckPointReward
    {
		int freeModeCheckPointReward { get; set; }
    }
    public interface IGDEPropertyFreeModeInitPeopleCount
    {
		int freeModeInitPeopleCount { get; set; }
    }
    public interface IGDEPropertyFullUpdatekey
    {
		string fullUpdatekey { get; set; }
    }
    /// <summary>
    /// g1st, g2st and g3st are declared in three separate interfaces, so a type may implement any
    /// subset of them.
    /// </summary>
    public interface IGDEPropertyG1st
    {
		float g1st { get; set; }
    }
    public interface IGDEPropertyG2st
    {
		float g2st { get; set; }
    }
    public interface IGDEPropertyG3st
    {
		float g3st { get; set; }
    }
    /// <summary>
    /// gameOil, MaxOil, oilAddTime and oilUseEmptyTime are float, while the parallel gamePP and
    /// maxPP are int. With gamePP 3 and maxPP 4, gamePP / maxPP is 0 in integer division unless one
    /// side is cast to float.
    /// </summary>
    public interface IGDEPropertyGameOil
    {
		float gameOil { get; set; }
    }
    public interface IGDEPropertyGamePP
    {
		int gamePP { get; set; }
    }
    public interface IGDEPropertyGoodCount
    {
		int goodCount { get; set; }
    }
    public interface IGDEPropertyGroundTexture
    {
		string groundTexture { get; set; }
    }
    public interface IGDEPropertyHadRewarded
    {
		bool hadRewarded { get; set; }
    }
    public interface IGDEPropertyHandl
    {
		float handl { get; set; }
    }
    public interface IGDEPropertyHandlAdd
    {
		float handlAdd { get; set; }
    }
    public interface IGDEPropertyHotFlag
    {
		bool hotFlag { get; set; }
    }
    public interface IGDEPropertyHp
    {
		int hp { get; set; }
    }
    public interface IGDEPropertyIcon
    {
		string icon { get; set; }
    }
    public interface IGDEPropertyInfo
    {
		string info { get; set; }
    }
    public interface IGDEPropertyInitPeopleCount
    {
		int initPeopleCount { get; set; }
    }
    /// <summary>
    /// isCompleted and isLevelCompleted are separate properties, and no link between them is
    /// declared here.
    /// </summary>
    public interface IGDEPropertyIsCompleted
    {
		bool isCompleted { get; set; }
    }
    public interface IGDEPropertyIsLevelCompleted
    {
		bool isLevelCompleted { get; set; }
    }
    public interface IGDEPropertyIsunlock
    {
		bool isunlock { get; set; }
    }
    public interface IGDEPropertyItemSkin
    {
		int itemSkin { get; set; }
    }
    public interface IGDEPropertyItemType
    {
		/// <summary>
		/// Unlike most properties here, itemType is typed by another GDE data type, so reading it
		/// gives a GDEItemTypeData value rather than a primitive.
		/// </summary>
		GDEItemTypeData itemType { get; set; }
    }
    public interface IGDEPropertyLight
    {
		float light { get; set; }
    }
    public interface IGDEPropertyLightColor
    {
		/// <summary>
		/// Color comes from UnityEngine, which is why that namespace is imported. lightColor,
		/// paintcolor and skyColor are the Color-typed properties.
		/// </summary>
		Color lightColor { get; set; }
    }
    public interface IGDEPropertyLotteryListOrder
    {
		int lotteryListOrder { get; set; }
    }
    public interface IGDEPropertyMaxOil
    {
		/// <summary>
		/// MaxOil, Time and TypeName start with a capital letter, unlike most properties here, and
		/// C# names are case-sensitive, so implementers must match that casing exactly.
		/// </summary>
		float MaxOil { get; set; }
    }
    public interface IGDEPropertyMaxPP
    {
		int maxPP { get; set; }
    }
    public interface IGDEPropertyMission1
    {
		string mission1 { get; set; }
    }
    public interface IGDEPropertyMission1Completed
    {
		bool mission1Completed { get; set; }
    }
    public interface IGDEPropertyMission2
    {
		string mission2 { get; set; }
    }
    public interface IGDEPropertyMission2Completed
    {
		bool mission2Completed { get; set; }
    }
    public interface IGDEPropertyMission3
    {
		string mission3 { get; set; }
    }
    public interface IGDEPropertyMission3Completed
    {
		bool mission3Completed { get; set; }
    }
    public interface IGDEPropertyMoney
    {
		int money { get; set; }
    }
    public interface IGDEPropertyNormalCheckPointReward
    {
		int normalCheckPointReward { get; set; }
    }
    /// <summary>
    /// normalWaitTime and purchaseWaitTime are int, whereas the oil and pp timing properties are
    /// float, so mixing them in one expression promotes the result to float.
    /// </summary>
    public interface IGDEPropertyNormalWaitTime
    {
		int normalWaitTime { get; set; }
    }
    public interface IGDEPropertyNowLanLevel
    {
		int nowLanLevel { get; set; }
    }
    /// <summary>
    /// nowLevel here and nowlevel in IGDEPropertyNowlevel differ only by case. They are two
    /// distinct int properties, and a class implementing both interfaces must provide both.
    /// </summary>
    public interface IGDEPropertyNowLevel
    {
		int nowLevel { get; set; }
    }
    public interface IGDEPropertyNowScene
    {
		string nowScene { get; set; }
    }
    public interface IGDEPropertyNowStars
    {
		int nowStars { get; set; }
    }
    public interface IGDEPropertyNowcar
    {
		string nowcar { get; set; }
    }
    public interface IGDEPropertyNowlevel
    {
		int nowlevel { get; set; }
    }
    public interface IGDEPropertyNowpaint
    {
		/// <summary>
		/// nowpaint and nowwheel pair with temppaint and tempwheel. All four are typed GDEItemData,
		/// so a value can be copied between the now and temp properties by plain assignment.
		/// </summary>
		GDEItemData nowpaint { get; set; }
    }
    public interface IGDEPropertyNowwheel
    {
		GDEItemData nowwheel { get; set; }
    }
    public interface IGDEPropertyNumber
    {
		int number { get; set; }
    }
    public interface IGDEPropertyOilAddTime
    {
		float oilAddTime { get; set; }
    }
    public interface IGDEPropertyOilUseEmptyTime
    {
		float oilUseEmptyTime { get; set; }
    }
    public interface IGDEPropertyOutletsPurchaseListOrder
    {
		int outletsPurchaseListOrder { get; set; }
    }
    public interface IGDEPropertyPaintcolor
    {
		Color paintcolor { get; set; }
    }
    public interface IGDEPropertyPaykey
    {
		string paykey { get; set; }
    }
    public interface IGDEPropertyPpAddTime
    {
		float ppAddTime { get; set; }
    }
    public interface IGDEPropertyProbability
    {
		float probability { get; set; }
    }
    public interface IGDEPropertyPurchaseId
    {
		string purchaseId { get; set; }
    }
    public interface IGDEPropertyPurchaseWaitTime
    {
		int purchaseWaitTime { get; set; }
    }
    public interface IGDEPropertyRepeatbility
    {
		int repeatbility { get; set; }
    }
    public interface IGDEPropertyResouce
    {
		string resouce { get; set; }
    }
    public interface IGDEPropertyRoadTexture
    {
		string roadTexture { get; set; }
    }
    public interface IGDEPropertySceneName
    {
		string sceneName { get; set; }
    }
    public interface IGDEPropertySceneShowName
    {
		string sceneShowName { get; set; }
    }
    public interface IGDEPropertyShowDuration
    {
		int showDuration { get; set; }
    }
    public interface IGDEPropertyShowName
    {
		string showName { get; set; }
    }
    public interface IGDEPropertySkyColor
    {
		Color skyColor { get; set; }
    }
    public interface IGDEPropertySkymat
    {
		string skymat { get; set; }
    }
    public interface IGDEPropertySpeed
    {
		float speed { get; set; }
    }
    public interface IGDEPropertySpeedAdd
    {
		float speedAdd { get; set; }
    }
    public interface IGDEPropertyTemppaint
    {
		GDEItemData temppaint { get; set; }
    }
    public interface IGDEPropertyTempwheel
    {
		GDEItemData tempwheel { get; set; }
    }
    public interface IGDEPropertyTime
    {
		float Time { get; set; }
    }
    public interface IGDEPropertyToshow
    {
		string toshow { get; set; }
    }
    public interface IGDEPropertyTwoTexture
    {
		string twoTexture { get; set; }
    }
    public interface IGDEPropertyTypeName
    {
		string TypeName { get; set; }
    }
    public interface IGDEPropertyUnLockItem
    {
		/// <summary>
		/// unLockItem and unlockType hold GDEUnLockItemData and GDEUnlockTypeData values, not the
		/// GDEUnLockItemDataKeys or GDEUnlockTypeDataKeys enums.
		/// </summary>
		GDEUnLockItemData unLockItem { get; set; }
    }
    public interface IGDEPropertyUnlockMoney
    {
		int unlockMoney { get; set; }
    }
    public interface IGDEPropertyUnlockStarsNumber
    {
		int unlockStarsNumber { get; set; }
    }
    public interface IGDEPropertyUnlockType
    {
		GDEUnlockTypeData unlockType { get; set; }
    }
    public interface IGDEPropertyUpDateMoney
    {
		int upDateMoney { get; set; }
    }
    public interface IGDEPropertyUsd
    {
		/// <summary>
		/// usd is a string, like buycarneedrealmoney, so a value held here is text and needs
		/// parsing before any numeric comparison or sum.
		/// </summary>
		string usd { get; set; }
    }
    public interface IGDEPropertyViewImage
    {
		string viewImage { get; set; }
    }
    public interface IGDEPropertyWeather
    {
		/// <summary>
		/// weather is a plain int, so this interface puts no range or named states on its values.
		/// </summary>
		int weather { get; set; }
    }
}
