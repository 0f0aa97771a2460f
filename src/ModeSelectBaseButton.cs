/*
 * Base class for one mode button that shows its name and switches its lock and select marker
 * objects. When the mode is locked, it hands its price and an unlock callback to an
 * UnlockTypePanel. FreshSelectState and FreshModeInfo are the refresh calls ModeSelect makes, and
 * UnlockSuccess marks the mode unlocked and then refreshes. The lock and current-mode state come
 * from virtual properties that report false here, so subclasses supply them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ModeSelectBaseButton : MonoBehaviour {

	public string modeName;
	public bool autoEnterModeAfterUnlock;
	[HeaderAttribute ("Lock State Info")]
	public Text unlockStateDescribleText;
	public List<Text> modeNameTexts = new List<Text>();
	public UnlockTypePanel unLockType;
	public GameDataEditor.GDEUnLockItemData unLockItemPrice;
	public string lockDescribleFormat = "Unlock {0} Now?";
	public string hasUnLockDescribleFormat = "{0} Unlocked";
	public List<GameObject> lockStateItems = new List<GameObject> ();
	public List<GameObject> hasUnLockStateItems = new List<GameObject> ();
	[HeaderAttribute ("Select State Info")]
	public List<GameObject> selectFlags = new List<GameObject> ();
	public List<GameObject> unSelectFlags = new List<GameObject> (); 

	// Use this for initialization
	void Start () {
		FreshModeNameText ();
	}

	[ContextMenu("FreshModeNameText")]
	public void FreshModeNameText(){
		gameObject.name = modeName;
		if (modeNameTexts.Count > 0) {
			for (int i = 0; i < modeNameTexts.Count; i++) {
				modeNameTexts [i].text = modeName;
			}
		}

	}
	public void FreshSelectState(bool flag){
		if (flag) {
			FreshModeInfo ();
		}
		UnlockTypePanel.ToggleOjectActive (selectFlags, flag);
		UnlockTypePanel.ToggleOjectActive (unSelectFlags, !flag);
	}

	public void FreshModeInfo(){
		FreshModeNameText ();
		AnalyticsEvent.LogItemClickEvent (modeName + " Click");
		// Read once so the toggles, unlock setup and text below all use the same value.
		bool isUnlock = this.isUnlock;
		UnlockTypePanel.ToggleOjectActive (lockStateItems, !isUnlock);
		UnlockTypePanel.ToggleOjectActive (hasUnLockStateItems, isUnlock);
		if (!isUnlock) {
			System.Action enterAction = null;
			if (autoEnterModeAfterUnlock) {
				// When this flag is set, PlayMode runs as the extra action passed with the unlock
				// setup.
				enterAction = PlayMode;
			}
			unLockType.SetUnlockType (unLockItemPrice, UnlockSuccess, true, enterAction );
			unLockType.SetUnlockAnalyticsAction (modeName);
		}

		if (unlockStateDescribleText != null) {
			// For example, modeName "Career" gives "Unlock Career Now?" while locked and "Career
			// Unlocked" once unlocked.
			unlockStateDescribleText.text = string.Format (isUnlock ? hasUnLockDescribleFormat : lockDescribleFormat, modeName);
		}
	}
	public void UnlockSuccess(){
		// The base setter stores nothing, so this value sticks only where a subclass persists it.
		isUnlock = true;
		FreshModeInfo ();
	}

	public virtual bool isUnlock{ 
		get{ 
			return false;
		}
		set{ 
		}
	}

	public virtual bool IsCurrentMode {
		get {
			return false;
		}
	}

	public virtual void PlayMode(){
		AnalyticsEvent.LogItemClickEvent (modeName + " Enter");
	}

	public virtual void SaveChangeMode(){
		NotificationCenter.DefaultCenter.PostNotification (this, "SetModeUI");
	}

	public static void LoadGameScene(string sceneName){
		Loading.LoadScene (sceneName, "Loading");
	}
}
