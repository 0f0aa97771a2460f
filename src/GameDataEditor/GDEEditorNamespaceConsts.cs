/*
 * Three enums whose member names are key names for unlock-item, unlock-type and user-data entries.
 * Each one begins with None, and no member has an explicit value, so every member is numbered by
 * its position.
 */
using GameDataEditor;

namespace GameDataEditor
{
	public enum GDEUnLockItemDataKeys
	{
		None,
		sceneUnlock1,
		cashPackUnlock1,
		cashPackUnlock1_Outlets,
		cashPackUnlock2,
		cashPackUnlock2_Outlets,
		cashPackUnlock3,
		cashPackUnlock3_Outlets,
		cashPackUnlock4,
		cashPackUnlock4_Outlets,
		cashPackUnlock5,
		cashPackUnlock5_Outlets,
		/// <summary>
		/// carUnlock1 has no _Outlets partner, unlike carUnlock2 through carUnlock7, so an _Outlets
		/// member cannot be assumed for every carUnlock key.
		/// </summary>
		carUnlock1,
		carUnlock2,
		carUnlock2_Outlets,
		carUnlock3,
		carUnlock3_Outlets,
		carUnlock4,
		carUnlock4_Outlets,
		carUnlock5,
		carUnlock5_Outlets,
		carUnlock6,
		carUnlock6_Outlets,
		carUnlock7,
		carUnlock7_Outlets,
		carPaintUnlock,
		carWheelUnlock,
		carBoardUnlock,
		specialOfferUnlockItem1,
		specialOfferUnlockItem2,
		specialOfferUnlockItem3,
		specialOfferUnlockItem4,
		specialOfferUnlockItem5,
		specialOfferUnlockItem6,
		LevelRewardCoin1,
		LevelRewardCoin2,
		LevelRewardCoin3,
		LevelRewardCoin4,
		LevelRewardCoin5,
		LevelRewardCoin6,
		LevelRewardCoin7,
		LevelRewardCoin8,
		LotteryChanceUnlock,
		LotteryRewardCoin1,
		LotteryRewardCoin2,
		LotteryRewardCoin3,
		LotteryRewardCoin4,
		LotteryRewardCoin5,
		LotteryRewardCoin6,
		LotteryRewardCoin7,
		LotteryRewardCoin8,
		LotteryRewardCoin9,
		LotteryRewardCoin10,
		LotteryRewardCoin11,
		LotteryRewardCoin12,
		LotteryRewardCoin13,
		LotteryRewardCoin14,
		removead,
		removead_FirstPurchase,
		IgnoreNullUnlockItem,
	}
	public enum GDEUnlockTypeDataKeys
	{
		None,
		Coin,
		Dollar,
		WatchAd,
		/// <summary>
		/// These combined members are separate sequential values, not flag bits. Coin is 1 and
		/// Dollar is 2, so Coin | Dollar gives 3, which is WatchAd rather than CoinAndDollar (4).
		/// </summary>
		CoinAndDollar,
		CoinAndWatchAd,
		WatchAdAndDollar,
		Gift,
		Tip,
	}
	public enum GDEUserDataDataKeys
	{
		None,
		UserData,
	}
}
