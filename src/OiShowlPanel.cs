/*
 * Shows the current oil level every frame, read from the OilAdder singleton, as whole-number
 * percent text, a fill image and an optional FillImage, with a remaining-time label. Once the
 * real-money oil flag is set, it hides the percent text and the buy button and shows full bars. An
 * "OnBuyOil" notification spawns the OilAddCanvas prefab after 0.1 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OiShowlPanel : MonoBehaviour
{
	public Text pesentText;
	public Image pesentImage;
	public FillImage fillImg;
	public Text remainText;
	public GameObject clickBtn;
	private OilAdder oilsinton;
		

	void Start () 
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnBuyOil");
		if(PlayerPrefs.GetInt(OilAdder.GetSington().realMoneyBuy_Oil)==1)
		{
			pesentText.gameObject.SetActive(false);
			clickBtn.SetActive(false);
		}
		// FreshData reads oilsinton each frame; Unity runs Start before the first Update, so the
		// field is set by then.
		oilsinton = OilAdder.GetSington();
	}

	void Update () 
	{
		FreshData();
	}
	public void FreshData()
	{
		if(PlayerPrefs.GetInt(oilsinton.realMoneyBuy_Oil)==1)
		{
			pesentText.gameObject.SetActive(false);
			clickBtn.SetActive(false);
			if(fillImg!=null)fillImg.ChangeValue(1f);
			pesentImage.fillAmount=1f;
		}
		else
		{
			oilsinton.SetTime(this.remainText, oilsinton.remainAddoilTime);
			// The int cast truncates, so 75.9 shows as "75%"; dividing by 100 turns 75.9 into a
			// fill of 0.759.
			pesentText.text=((int)oilsinton.OilPesent()).ToString()+"%";
			pesentImage.fillAmount=oilsinton.OilPesent()/100;
			if(fillImg!=null)fillImg.ChangeValue(oilsinton.OilPesent()/100);
		}
	}
	public void OnBuyOil()
	{
		DOVirtual.DelayedCall(0.1f,delegate {
			GameObject.Instantiate(Resources.Load("OilAddCanvas"));
		});
	}
}
