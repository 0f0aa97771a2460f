/*
 * Every frame, rebuilds the show and hide lists from each mode's lock state and then activates or
 * deactivates their objects. Unlocked modes show their unlocked-state objects, and locked modes
 * show their lock-state objects. Objects that land in both lists are culled from the hide list, so
 * shared objects stay shown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ModeUnlockStateItems : MonoBehaviour {
	public List<ModeSelectBaseButton> modeList = new List<ModeSelectBaseButton>();
	public List<GameObject> showItems = new List<GameObject>();
	public List<GameObject> hideItems = new List<GameObject>();
	[ContextMenu ("GetModeList")]
	public void GetModeList(){
		modeList.Clear ();
		modeList.AddRange (gameObject.GetComponentsInChildren<ModeSelectBaseButton>(true));
		modeList.Sort (delegate(ModeSelectBaseButton a, ModeSelectBaseButton b) {
			return Math.Sign(a.transform.position.x - b.transform.position.x);
		});
	}

	void Start () {
		CheckShowItems ();
	}

	void Update(){
		CheckShowItems ();
	}

	[ContextMenu("CheckShowItems")]
	public void CheckShowItems(){
		showItems.Clear ();
		hideItems.Clear ();
		for (int i = 0; i < modeList.Count; i++) {
			AddItem (ref showItems, ref hideItems, modeList [i].isUnlock, modeList [i].hasUnLockStateItems);
			AddItem (ref showItems, ref hideItems, !modeList [i].isUnlock, modeList [i].lockStateItems);
		}
		CullItems (ref hideItems, showItems);
		UnlockTypePanel.ToggleOjectActive (hideItems, false);
		UnlockTypePanel.ToggleOjectActive (showItems, true);
	}

	public static void AddItem(ref List<GameObject> showItems, ref List<GameObject> hideItems, bool flag, List<GameObject> items){
		// ToArray throws if items is null, so each mode's item lists must be assigned.
		AddItem (ref showItems, ref hideItems, flag, items.ToArray());
	}

	public static void AddItem(ref List<GameObject> showItems, ref List<GameObject> hideItems, bool flag, params GameObject[] items){
		if (flag) {
			showItems.AddRange (items);
		} else {
			hideItems.AddRange (items);
		}
	}

	public static void CullItems(ref List<GameObject> allItems, List<GameObject> targetCullItems){
		for (int i = 0; i < targetCullItems.Count; i++) {
			// List.Remove drops one occurrence per call, so an object added to the hide list twice
			// but to the show list once stays in the hide list once.
			allItems.Remove (targetCullItems[i]);
		}
	}
}
