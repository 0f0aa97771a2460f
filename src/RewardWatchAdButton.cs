using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A watch-ad button: its "no ad" mark follows whether a rewarded ad is ready. A click with an ad
/// ready hands the button to availableActionButton, which asks for the ad with it as target;
/// with no ad it shows the "no ad" notice. The completed ad runs finishWatchAdAction.
/// </summary>
public class RewardWatchAdButton : SDKComponent
{
	public UnityAction finishWatchAdAction;
	public UnityAction<RewardWatchAdButton> availableActionButton;
	public GameObject noAdFlag;

	void Update()
	{
		noAdFlag.SetActive(!SDKManager.Instance().IsRewardAdReady());
	}

	public void OnClick()
	{
		if (SDKManager.Instance().IsRewardAdReady())
		{
			availableActionButton(this);
		}
		else
		{
			InfoWindowsCtrl.AddInfo(gameObject, "No Ad Available PLEASE CHECK YOUR INTERNET CONNECTION.", string.Empty, true, string.Empty);
		}
	}

	public override void OnRewardAdCompleted()
	{
		finishWatchAdAction();
	}
}
