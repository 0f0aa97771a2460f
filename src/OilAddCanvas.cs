/*
 * Popup offering three ways to add oil. A rewarded ad adds watchAdAwardPesent, in-game cash spends
 * cashMoneybuy to add cashwardPesent, and a real-money purchase of oilKey stores a purchase flag
 * and a time string, then adds MaxOil. CheckBuyState shows masks over options that don't apply and
 * reruns on a "CheckBuyState" notification. Each frame refreshes the two countdown labels. Every
 * close sets OilAdder.postOnBuyOil, and OnClose destroys the canvas.
 */
using UnityEngine;
using milaTor.Widget;
using UnityEngine.UI;

public  class OilAddCanvas : SDKComponent
{
	public RewardWatchAdButton WatchReward;
	public float watchAdAwardPesent=50;
	public Text GarageTip;
	public Text automaticText;
	public GameObject watchADsMask;
	public GameObject buyButtonMask;
	public GameObject cashBuyButtonMask;
	public GameObject buyButton;
	public GameObject waitBuyButton;

	public Text remainTime_24Hour;
	public Text remainTime_OneLife;

	public Text watchAdAwardPesentText;

	public GameObject garageButton;
	public Text realMoneyText;
	public string oilPrice="$1.99";
	public string oilKey="gas_0.99";

	public int cashMoneybuy=4000;
	public float cashwardPesent=60;
	void Start()
	{
		if(WatchReward != null)
		{
			// The button calls OnClickWatchVideo to start the SDK ad, and a finished ad calls
			// SuccessWatchADs.
			WatchReward.finishWatchAdAction = this.SuccessWatchADs;
			WatchReward.availableActionButton = this.OnClickWatchVideo;
		}
		CheckBuyState();
		NotificationCenter.DefaultCenter.AddObserver(this, "CheckBuyState");
		StartFreshData();
	}
	public void StartFreshData()
	{
		realMoneyText.text=oilPrice.ToString();
	}
	public void CheckBuyState()
	{
		
		// The purchase flag is checked before fullness, so after a purchase the buy button stays
		// unmasked even with a full tank, while the ad and cash options stay masked.
		if(PlayerPrefs.GetInt(OilAdder.GetSington().realMoneyBuy_Oil)==1)
		{
			watchADsMask.SetActive(true);
			cashBuyButtonMask.SetActive(true);
			buyButtonMask.SetActive(false);
		}
		else if(OilAdder.GetSington().OilIsFull())
		{
			watchADsMask.SetActive(true);
			buyButtonMask.SetActive(true);
			cashBuyButtonMask.SetActive(true);
		}
		else
		{
			watchADsMask.SetActive(false);
			buyButtonMask.SetActive(false);
			cashBuyButtonMask.SetActive(false);
		}
		// In the ingame scene the garage exit shows and the one-life timer and automatic text are
		// hidden; other scenes reverse this.
		if(Application.loadedLevelName=="ingame")
		{
			garageButton.SetActive(true);
			remainTime_OneLife.enabled=false;
			if(automaticText!=null) automaticText.enabled=false;
		}
		else
		{
			garageButton.SetActive(false);
			remainTime_OneLife.enabled=true;
			if(automaticText!=null) automaticText.enabled=true;
		}
	}
	public void Update()
	{
		FreshTime();
	}

	public void FreshTime()
	{
		if(!OilAdder.GetSington().OilIsFull())
		{
			OilAdder.GetSington().SetTime(this.remainTime_OneLife, OilAdder.GetSington().remainAddoilTime);
		}
		else
		{
			// A full tank shows zero time left for the next refill.
			OilAdder.GetSington().SetTime(this.remainTime_OneLife, 0);
		}
		OilAdder.GetSington().SetTime(this.remainTime_24Hour, OilAdder.GetSington().RemainTime_24Hour);
	}
	public void OnRealMoneyBuy()
	{
		SDKManager.Instance().BillItem(this, oilKey);
	}
	public void OnCashBuy()
	{
		// With too little money nothing happens and the popup stays open.
		if(Main.Sington().GetUserData().money>=cashMoneybuy)
		{
			Main.Sington().GetUserData().money-=cashMoneybuy;
			DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");

			OilAdder.GetSington().WatchADsdPlayerLife(cashwardPesent);
			OnClose();
		}
	}
	private void GoShop()
	{
		WidgetManager.Instance.Push(milaTor.Widget.WidgetName.ShopPanle, true, false, false, false, true);

		OnClose();
	}

	public override void BuySucceeded()
	{
		DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
		PlayerPrefs.SetInt( OilAdder.GetSington().realMoneyBuy_Oil, 1);
		// The time is saved as text: day-of-year times 86400, plus seconds since midnight, plus a
		// fixed offset.
		PlayerPrefs.SetString( OilAdder.GetSington().futureTime_24Hour_Oil, (System.DateTime.Now.DayOfYear*86400+System.DateTime.Now.TimeOfDay.TotalSeconds+86313600).ToString() );
		OilAdder.GetSington().WatchADsdPlayerLife(Main.Sington().GetUserData().MaxOil);
		
		// The car's control is turned back on only when a CarParkGameRule instance exists.
		if(CarParkGameRule.single!=null)
		{
			CarParkGameRule.single.userCar.canControl=true;
		}
		OilAdder.GetSington().showADsFlag = true;
		OnClose();
	}
	private void SuccessWatchADs()
	{
		DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
		OilAdder.GetSington().WatchADsdPlayerLife(watchAdAwardPesent);
		if(CarParkGameRule.single!=null)
		{
			CarParkGameRule.single.userCar.canControl=true;
		}
		OilAdder.GetSington().showADsFlag = true;
		OnClose();
	}
	private void OnClickWatchVideo(RewardWatchAdButton target)
	{
		SDKManager.Instance().WatchRewardAd(target);
	}
	public void OnClose()
	{
		Debug.Log("Close Oil Add Canvas "+Time.time);
		// OnGarage sets this flag too, so both ways out report the popup as done.
		OilAdder.GetSington().postOnBuyOil=true;
		Destroy(gameObject);
	}
	public void OnGarage()
	{
		OilAdder.GetSington().postOnBuyOil=true;
		Loading.LoadScene("Garage", "Loading");
	}
}
