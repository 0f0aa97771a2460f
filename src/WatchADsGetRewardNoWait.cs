/*
 * Shows a watch-ad button while the SDK reports a reward ad ready and a no-ad button otherwise,
 * checked on Start and again every frame. Clicking asks SDKManager to play an ad with this
 * component as receiver, and OnRewardAdCompleted then raises OnReward.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ExtensityMethodLibrary;

public class WatchADsGetRewardNoWait : SDKComponent
{
    [Header("观看广告的按钮.")]
    public Button watchAdButton;
    [Header("没广告的按钮.")]
    public Button noAdButton;
    public string keyWord = string.Empty;
    bool nowAdState;
    private void Start()
    {
        watchAdButton.onClick.AddListener(OnWatchVideo);
        nowAdState = SDKManager.Instance().IsRewardAdReady();
        if (nowAdState)
        {
            watchAdButton.gameObject.SetActive(true);
            noAdButton.gameObject.SetActive(false);
        }
        else
        {
            watchAdButton.gameObject.SetActive(false);
            noAdButton.gameObject.SetActive(true);
        }
    }
    float keepTime;
    private void Update()
    {
        if (SDKManager.Instance().IsRewardAdReady())
        {
            nowAdState = true;
            watchAdButton.gameObject.SetActive(true);
            noAdButton.gameObject.SetActive(false);
        }
        else
        {
            watchAdButton.gameObject.SetActive(false);
            noAdButton.gameObject.SetActive(true);
        }
        if (keepTime > 0)
        {
            keepTime -= Time.unscaledDeltaTime;
        }
    }
    public void OnWatchVideo()
    {
        SDKManager.Instance().WatchRewardAd(this);
    }
    public override void OnRewardAdCompleted()
    {
        // keepTime counts down in unscaled time, so a second completion within half a second of
        // the first is ignored and OnReward fires once.
        if(keepTime>0)
        {
            return;
        }
        keepTime = 0.5f;
        nowAdState = false;
        // Update shows the watch button again on the next frame if the SDK already reports another
        // ad ready.
        watchAdButton.gameObject.SetActive(false);
        noAdButton.gameObject.SetActive(true);
        if (OnReward != null)
        {
            OnReward.Invoke();
        }
    }
    public void OnNoAd()
    {
        InfoWindowsCtrl.AddInfo(gameObject, "No Ad Available PLEASE CHECK YOUR INTERNET CONNECTION.", string.Empty, true,string.Empty);
    }

    /// <summary>
    /// Serializable so OnReward listeners can be assigned in the inspector.
    /// </summary>
    [System.Serializable]
    public class WatchAdEvent : UnityEvent
    {
    }
    public WatchAdEvent OnReward = new WatchAdEvent();
}
