/*
 * Shows the object groups of the modes that report themselves current, hides the rest, runs those
 * modes' init events and sets the tween target to the last shown mode. SetModeUI reads
 * IsCurrentMode from each entry's button and passes the flags to the overload that does the work.
 * It runs in Awake or Start depending on setInAwake, and Start also registers with
 * NotificationCenter under "SetModeUI", the name that ModeSelectBaseButton.SaveChangeMode posts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Events;
public class ModeSelectUISetter : MonoBehaviour {
	public bool setInAwake;
	[SerializeField,GameDataEditor.ReadOnly]List<bool> flags = new List<bool>();
	public List<ModeItems> modeItems = new List<ModeItems>();

	void Awake(){
		if (setInAwake) {
			SetModeUI ();		
		}
	}

	void Start(){
		NotificationCenter.DefaultCenter.AddObserver (this, "SetModeUI");
		if (!setInAwake) {
			SetModeUI ();
		}
	}

	public void SetModeUI(){
		flags.Clear ();
		for (int i = 0; i < modeItems.Count; i++) {
			flags.Add (modeItems[i].IsCurrentMode);
		}
		SetModeUI (flags);
	}

	void OnLevelWasLoaded(int level){
		NotificationCenter.DefaultCenter.AddObserver (this, "SetModeUI");
	}

	public void SetModeUI(List<bool> flags, bool all = false){
		int openIndex = 0;
		List<GameObject> showItems = new List<GameObject> ();
		List<GameObject> hideItems = new List<GameObject> ();
		for (int i = 0; i < modeItems.Count; i++) {
			// If flags is shorter than modeItems, the missing entries count as false, and all
			// shows every group without running any init event.
			bool showFlag = all || (i < flags.Count && flags [i]);
			AddTOItemList (ref showItems, ref hideItems, showFlag, modeItems [i].items);
			if (!all && showFlag) {
				modeItems [i].InvokeInit ();
				// The last flagged index wins, and with none flagged it stays 0, so modeItems must
				// be non-empty. For example, flags false, true, true run the init events for items
				// 1 and 2 and target item 2.
				openIndex = i;
			}
		}
		ToggleOjectActive (hideItems, false);
		// Because showing comes after hiding, an object listed in both groups ends up active.
		ToggleOjectActive (showItems, true);
		milaTor.Widget.UITween.SetTweenTarget (modeItems [openIndex].showTweenName);
	}

	public void AddTOItemList(ref List<GameObject> showItems, ref List<GameObject> hideItems, bool showFlag, List<GameObject> items){
		ModeUnlockStateItems.AddItem (ref showItems, ref hideItems, showFlag, items);
	}


	public static void ToggleOjectActive <T> (List<T> list, bool flag) where T: Component {
		if (list == null) {
			return;
		}
		for (int i = 0; i < list.Count; i++) {
			ToggleOjectActive<T> (list [i], flag);
		}
	}

	public static void ToggleOjectActive <T> (T obj, bool flag) where T:Component {
		if (obj != null) {
			// SetActive is called only when the active state actually differs.
			if (obj.gameObject.activeSelf != flag) {
				obj.gameObject.SetActive (flag);
			}
		}
	}
	public static void ToggleOjectActive (List<GameObject> list, bool flag) {
		if (list == null) {
			return;
		}
		for (int i = 0; i < list.Count; i++) {
			ToggleOjectActive (list [i], flag);
		}
	}

	public static void ToggleOjectActive (GameObject obj, bool flag) {
		if (obj != null) {
			if (obj.activeSelf != flag) {
				obj.SetActive (flag);
			}
		}
	}


	[Serializable]
	public class ModeItems{
		public ModeSelectBaseButton modeType;
		public UnityEvent initAction = new UnityEvent();
		public List<GameObject> items = new List<GameObject> ();
		public string showTweenName = "ModeShow_";

		public void InvokeInit(){
			initAction.Invoke ();
		}

		public bool IsCurrentMode{
			get{
				return modeType != null ? modeType.IsCurrentMode : false;
			}
		}
	}
}
