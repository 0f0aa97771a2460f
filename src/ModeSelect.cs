/*
 * Keeps one mode button selected from a list ordered left to right and saves each new choice's
 * index to PlayerPrefs. The starting button is the first locked mode, the last saved choice or a
 * default. Start first hides the panel without animation when autoHideInStart is set, then runs
 * InitSelect, which passes its pick to OnModeSelect to flip every button's select state. The
 * static isFirstShowUp flag is shared by all instances, so the first-show rule applies once per
 * run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using milaTor.Widget;

public class ModeSelect : MonoBehaviour {
	const string LastChooseModeIndexPrefKey = "LastChooseModeIndex";
	[SerializeField] bool initWithLockMode;
	[SerializeField] bool onlyFirstShowInitWithLockMode;
	[SerializeField] bool initWithLastMode;
	public ModeSelectBaseButton currentModeButton;
	[SerializeField] bool autoHideInStart = true;
	[HeaderAttribute ("Sort From Left To Right")]
	public List<ModeSelectBaseButton> modeList = new List<ModeSelectBaseButton>();

	public static bool isFirstShowUp = true;

	public int LastChooseModeIndex {
		get {
			return PlayerPrefs.GetInt (LastChooseModeIndexPrefKey, 0);
		}
		set {
			PlayerPrefs.SetInt (LastChooseModeIndexPrefKey, value);
		}
	}

	[ContextMenu ("GetModeList")]
	public void GetModeList(){
		modeList.Clear ();
		modeList.AddRange (gameObject.GetComponentsInChildren<ModeSelectBaseButton>(true));
		modeList.Sort (delegate(ModeSelectBaseButton a, ModeSelectBaseButton b) {
			// Orders by world x, and Math.Sign turns the float gap into -1, 0 or 1, so buttons at
			// the same x compare equal.
			return Math.Sign(a.transform.position.x - b.transform.position.x);
		});
	}

	void Start () {
		if (autoHideInStart) {
			TogglePanel (false, true);
		}
		InitSelect ();
	}

	[ContextMenu ("InitSelect")]
	public void InitSelect(){
		// The default pick is the current button, or else the last entry in modeList, which must
		// then be non-empty.
		ModeSelectBaseButton selectButton = currentModeButton != null ? currentModeButton : modeList [modeList.Count - 1];
		if (initWithLockMode && (isFirstShowUp || !onlyFirstShowInitWithLockMode)) {
			for (int i = 0; i < modeList.Count; i++) {
				if (!modeList [i].isUnlock) {
					selectButton = modeList [i];
					break;
				}
			}
		} else if (initWithLastMode) {
			// The saved index must fall inside modeList, or indexing throws.
			selectButton = modeList [LastChooseModeIndex];
		}
		isFirstShowUp = false;
		OnModeSelect (selectButton, true);
	}

	public void OnPlayCurrentSeelctMode(){
		currentModeButton.PlayMode ();
	}

	public void OnModeSelect(ModeSelectBaseButton evt){
		OnModeSelect (evt, false);
	}

	public void OnModeSelect(ModeSelectBaseButton evt, bool forceFresh){
		if (evt == null) {
			Debug.LogError ("Null evt Error", gameObject);
			return;
		}
		// A repeat click on the already selected button only refreshes its info, and forceFresh
		// skips this check so InitSelect always reapplies the select states.
		if (!forceFresh && evt == currentModeButton) {
			evt.FreshModeInfo ();
			return;
		}
		for (int i = 0; i < modeList.Count; i++) {
			bool isTarget = modeList [i] == evt;
			if (isTarget) {
				LastChooseModeIndex = i;
			} else {
				modeList [i].FreshSelectState (isTarget);
			}
		}
		evt.FreshSelectState (true);
		currentModeButton = evt;
	}

	public void TogglePanel(bool flag){
		TogglePanel (flag, false);
	}

	public void TogglePanel(bool flag, bool init){
		if (init) {
			if (flag) {
				UITween.SetTweenTarget ("ModelPanel");
			} else {
				UITween.SetTweenHide ("ModelPanel");
			}
			return;
		}
		if (flag) {
			AnalyticsEvent.LogItemShowEvent ("Unlock Mode panel");
			UITween.ShowTween ("ModelPanel");
		} else {
			AnalyticsEvent.LogEvent ("Hide Unlock Mode panel");
			UITween.HideTween ("ModelPanel");
		}
	}
}
