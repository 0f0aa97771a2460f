/*
 * Runs a popup that offers to unlock an item, either by buying it or by watching a rewarded ad.
 * The static AddInfo overloads find the panel in the scene, cache it in sington, fill its text and
 * record a target GameObject. The string overload also records method names, which OnBuy and
 * OnRewardAdCompleted call on that target with SendMessage before hiding the panel. The item
 * overload instead hands the item to UnlockTypePanel with UnlockSuccess as its callback, and
 * UnlockSuccess runs the caller's Action and then closes the panel. Update changes the ad button's
 * look each frame to show whether a rewarded ad is ready.
 */
using GameDataEditor;
using milaTor.Widget;
using System;
using UnityEngine;
using UnityEngine.UI;
public class WatchAdToUnlockItem : SDKComponent
{
    public bool isUseAnalytics = false;
    public string analyticsKey;
    public static string noAdsAvailable = "No Ad Available.\nPlease check your internet connection.";
    static WatchAdToUnlockItem sington;

    public Text info;

    public Transform body;
    public GameObject messTarget;

    public string buyFunction = "";
    public string watchadFunction = "";

    public Text itembuyText;
    public Image buttonimage;
    public Sprite noad;
    public Sprite havead;
    public Image imgaAnimation;
    public Text noadText;

    private Action successCallback;
    public UnlockTypePanel unlockTypePanel;
    /// <summary>
    /// SendMessage calls the method named by buyFunction on messTarget, and the panel is hidden
    /// afterwards.
    /// </summary>
    public void OnBuy()
    {
        messTarget.SendMessage(buyFunction);
        Close();
    }

    void Update()
    {
        
        // This is checked every frame, so the button follows ad availability as it changes.
        // imgaAnimation and noadText are optional and are skipped when they are not assigned.
        if (SDKManager.Instance().IsRewardAdReady())
        {
            buttonimage.sprite = havead;
            if (imgaAnimation != null)
            {
                imgaAnimation.gameObject.SetActive(true);
            }
            if (noadText != null)
            {
                noadText.gameObject.SetActive(false);
            }
        }
        else
        {
            buttonimage.sprite = noad;
            if (imgaAnimation != null)
            {
                imgaAnimation.gameObject.SetActive(false);
            }
            if (noadText != null)
            {
                noadText.gameObject.SetActive(true);
            }
        }       
    }
     
    public void OnWatchAd()
    {
        // An empty watchadFunction makes this do nothing, so a panel opened without a watch-ad
        // method name ignores taps. When no ad is ready, an info window is shown instead.
        if (watchadFunction != string.Empty)
        {
            if (SDKManager.Instance().IsRewardAdReady())
            {
                SDKManager.Instance().WatchRewardAd(this);
            }
            else
            {              
                InfoWindowsCtrl.AddInfo(this.gameObject, "No Ad Available PLEASE CHECK YOUR INTERNET CONNECTION.", string.Empty, true, string.Empty);
            }
        }
    }
    
    /// <summary>
    /// Calls the method named by watchadFunction on the target that AddInfo recorded, then hides
    /// the panel.
    /// </summary>
    public override void OnRewardAdCompleted()
    {
        messTarget.SendMessage(watchadFunction);
        Close();
    }

    public void Close()
    {
        UITween.HideTween("WatchAdToUnlockItem", true);
    }

    /// <summary>
    /// Hides the panel through UITween.HideAllThisName on the scene instance. It does nothing until
    /// an AddInfo call has cached sington.
    /// </summary>
    public static void CloseInfo()
    {
        if (sington != null)
        {
            GameObject.FindObjectOfType<WatchAdToUnlockItem>().GetComponent<UITween>().HideAllThisName();
        }
        
    }

    /// <summary>
    /// Both branches show the tween, reset the scale and centre the panel before filling it in. The
    /// only difference is the first-time lookup. An empty itemtext clears the buy label.
    /// </summary>
    public static void AddInfo(GameObject target, string info, string itemtext = "", string buyFunction = "", string watchadFunction = "")
    {
        if (sington != null)
        {
            UITween.ShowTween("WatchAdToUnlockItem", true);					
            sington.transform.localScale = Vector3.one;
            sington.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            sington.info.text = info;
            sington.itembuyText.text = itemtext;
            sington.messTarget = target;
            sington.buyFunction = buyFunction;
            sington.watchadFunction = watchadFunction;
        }
        else
        {
            UITween.ShowTween("WatchAdToUnlockItem", true);
            sington = GameObject.FindObjectOfType<WatchAdToUnlockItem>().GetComponent<WatchAdToUnlockItem>();           
            sington.transform.localScale = Vector3.one;
            sington.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            sington.info.text = info;
            sington.itembuyText.text = itemtext;
            sington.messTarget = target;
            sington.buyFunction = buyFunction;
            sington.watchadFunction = watchadFunction;
        }
    }

    /// <summary>
    /// Unlike the string overload, this one only sets the tween target and does not call ShowTween.
    /// The result is routed through UnlockTypePanel rather than through method names.
    /// </summary>
    public static void AddInfo(GameObject target, string info, GDEUnLockItemData unlockItem, Action successCallback)
    {

        if (sington == null)
        {
            sington = GameObject.FindObjectOfType<WatchAdToUnlockItem>();
        }
        
		UITween.SetTweenTarget("WatchAdToUnlockItem");
        sington.transform.localScale = Vector3.one;
        sington.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        sington.info.text = info;
        sington.messTarget = target;

        sington.SetUnlockType(unlockItem, successCallback);
    }


    /// <summary>
    /// Stores the callback so UnlockSuccess can run it later. The panel receives UnlockSuccess
    /// itself, not the caller's Action.
    /// </summary>
    public void SetUnlockType(GDEUnLockItemData unlockItem, Action callback)
    {
        this.successCallback = callback;
        unlockTypePanel.SetUnlockType(unlockItem, this.UnlockSuccess, true, null);
    }
    
    /// <summary>
    /// A null callback is allowed, and CloseInfo runs in either case.
    /// </summary>
    public void UnlockSuccess()
    {
        if (this.successCallback != null)
        {
            this.successCallback();
        }
        WatchAdToUnlockItem.CloseInfo();
    }

}
