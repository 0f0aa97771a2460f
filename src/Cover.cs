/*
 * Drives the title screen. Awake runs ModeInfo's start setup. Start shows the cover tween, picks
 * the locked or normal free-mode image, turns the audio toggles off for stored zero volumes, fills
 * the star counters, and replays BuySucceeded when the SDK reports a restorable free-mode
 * purchase. The UI callbacks set volumes, open and close the settings panel, and load scenes.
 * Buying free mode, by billing or restore, writes the unlock flag under the key ModeInfo names and
 * then refreshes the images.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using milaTor.Widget;

public class Cover : SDKComponent
{

	public Toggle music;
	public Toggle sound;
	/// <summary>
	/// Lets OnSetting alternate between showing and hiding the panel; OnCloseSetting clears it so
	/// the next OnSetting opens the panel again.
	/// </summary>
	private bool isSettingOpen 	= 	false;
	public string freeModePrice = "$3.99";
	public Text destStar;
	public Text nowStar;
	public Text destStar2;
	public Text nowStar2;
	public Text destStar3;
	public Text freeModeFriceText;
	public string freeModeKey=	"FreeModeKey_6";
	public GameObject LockFreemodeImage;
	public GameObject nomalFreemodeImage;
	void Awake()
	{
		ModeInfo.GetSington().GameStartSet();
	}
	public void CheckFreeModeIsUnlock()
	{
		if(!ModeInfo.GetSington().UnlockFreeMode())// locked
		{
			LockFreemodeImage.SetActive(true);
			nomalFreemodeImage.SetActive(false);
		}
		else
		{
			LockFreemodeImage.SetActive(false);
			nomalFreemodeImage.SetActive(true);
		}
	}
	void Start()
	{
		UITween.ShowTween("Cover");
		CheckFreeModeIsUnlock();
		// A toggle is only switched off here, for a volume of zero; any other volume leaves the
		// toggle as the scene set it.
		if(PersistentAudioSettings.MixerVolume==0) sound.isOn=false;
		if(PersistentAudioSettings.MusicVolume==0) music.isOn=false;
		Main.Sington();
		FreshStarNumber();
		// A restored purchase goes through the same path as a new one, so it also closes banner
		// and interstitial ads.
		if(SDKManager.Instance().CheckRestoreItem(GetFreeModePurchaseKey(),null)) BuySucceeded();
	}
	
	public void OnSound(bool ison)
	{
		// Volumes are stored as either 1 or 0, with nothing in between.
		if(ison) PersistentAudioSettings.MixerVolume=1;
		else PersistentAudioSettings.MixerVolume=0;
	}
	
	public void OnMusic(bool ison)
	{
		if(ison) PersistentAudioSettings.MusicVolume=1;
		else PersistentAudioSettings.MusicVolume=0;
	}

	public void OnSetting()
	{
		if(!isSettingOpen)
		{
			isSettingOpen=true;
			UITween.ShowTween("Setting");
		}
		else
		{
			isSettingOpen=false;
			UITween.HideTween("Setting");
		}
	}
	public void OnCloseSetting()
	{
		isSettingOpen=false;
		UITween.HideTween("Setting");
	}
	public void OnHelp()
	{
		ChangeScene.StartChange("Help", 2);
	}
	public void OnProMode()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so the first press starts level 1 in the
		// ingame scene; later presses open the Garage.
		if(PlayerPrefs.GetInt("FristTime")==0) // when first time, use default main level
		{
			PlayerPrefs.SetInt("FristTime",1);
			Main.Sington().GetUserData().nowlevel=1;
			Loading.LoadScene("ingame", "Loading");
		}
		else
			Loading.LoadScene("Garage", "Loading");
	}
	public void OnFreeMode()
	{
		// When free mode is locked, the purchase panel opens instead of loading a scene.
		if(ModeInfo.GetSington().UnlockFreeMode())
		{
			Loading.LoadScene("Garage", "Loading");
		}
		else
		{
			UITween.ShowTween("FreeModePanel");
		}
	}
	public void HideFreePanel()
	{
		UITween.HideTween("FreeModePanel");
	}
	public void FreshStarNumber()
	{
		// For example, with 30 stars needed and 12 earned, the counters read "12" and "/30", and
		// destStar3 reads "30" without the slash.
		destStar.text="/"+GameConfiguration.NeedUnlockStar;
		nowStar.text=GameConfiguration.GetNowUnLockStar().ToString();
		destStar2.text="/"+GameConfiguration.NeedUnlockStar;
		nowStar2.text= nowStar.text;
		destStar3.text= GameConfiguration.NeedUnlockStar.ToString();
		freeModeFriceText.text=freeModePrice;
	}
	public void OnRealMoneyBuy()
	{
		SDKManager.Instance().BillItem(this, GetFreeModePurchaseKey());
	}
	
	public string GetFreeModePurchaseKey()
	{
		return freeModeKey;
	}
	/// <summary>
	/// Runs from the SDK billing callback and from Start on restore: it stores the unlock flag,
	/// hides the panel, refreshes the images, and then stops both ad types.
	/// </summary>
	public override void BuySucceeded()
	{
		PlayerPrefs.SetInt(ModeInfo.GetSington().FreeModeIsUnLock,1);
		HideFreePanel();
		CheckFreeModeIsUnlock();
		SDKManager.Instance().CloseAdMobeBannerAllTheTime();
		SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
	}
	public void OnTestBuy()
	{
		// Unlike BuySucceeded, this leaves the lock images and the ads as they are.
		PlayerPrefs.SetInt(ModeInfo.GetSington().FreeModeIsUnLock,1);	
		HideFreePanel();
	}
}
