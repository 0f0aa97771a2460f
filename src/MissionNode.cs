/*
 * A step in a mission tree built from GameObjects. MissionStart marks a node active. A parent node
 * starts all its child nodes when parallel, or only its first child when serial, and an
 * auto-complete node finishes at once. MissionComplete can complete the parent as well, then
 * starts a sibling chosen by jumpType. The flags round-trip through the EasyPrefabExData string
 * list, and the GameObject's name shows the node's status.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionNode : EasyPrefabExData {

	[Header("是否为父节点")]
	public bool isParent;
	[Header("是否为并行")]
	public bool isParallel;
	[Header("是否自动完成")]
	public bool isAutoComplete;
	[Header("完成时完成父节点")]
	public bool isCompleteParent;

	public bool isActive;
	public JumpType jumpType;
	public enum JumpType{
		NEXT,
		BACK,
		JUMP
	}

	public int JumpTo;

	public string nodeName = string.Empty;

	void Start(){
		MissionInit ();
	}

	public override void GetExData ()
	{
		base.GetExData ();
		// The enum is stored as its name, for example "BACK". The base SetExData has no branch for
		// this type, so the override below restores it.
		RegisterValue<JumpType> (jumpType, "jumpType");
		RegisterValue<int> (JumpTo, "JumpTo");
		RegisterValue<bool> (isParent, "isParent");
		RegisterValue<bool> (isParallel, "isParallel");
		RegisterValue<bool> (isAutoComplete, "isAutoComplete");
		RegisterValue<bool> (isCompleteParent, "isCompleteParent");
		// nodeName is taken from the object's name at save time, and MissionInit applies it back.
		nodeName = gameObject.name;
		RegisterValue<string> (nodeName, "nodeName");

	}

	public override void SetExData (List<EasyPrefabsStringData> list)
	{
		base.SetExData (list);
		for (int i = 0; i < list.Count; i++) {
			
			if (list [i].Name == "jumpType") {
				if (list [i].value == JumpType.BACK.ToString ()) {
					jumpType = JumpType.BACK;
				}
				if (list [i].value == JumpType.JUMP.ToString ()) {
					jumpType = JumpType.JUMP;
				}
				if (list [i].value == JumpType.NEXT.ToString ()) {
					jumpType = JumpType.NEXT;
				}
			}
				

		}
	}

	public virtual void MissionInit(){
		name = nodeName;
	}

	public virtual void MissionStart(){

		isActive = true;
		// The status suffix is added to nodeName rather than to the current name, so suffixes
		// don't pile up.
		name = nodeName + "--Running...";
		if (isParent) {
			if (isParallel) {
				for (int i = 0; i < transform.childCount; i++) {
					Transform child = transform.GetChild (i);
					if (child.GetComponent<MissionNode> () != null) {
						child.GetComponent<MissionNode> ().MissionStart ();
					}
				}
			} else {//串行
				// In serial mode only the first child starts here; the later children start
				// through each child's NEXT jump.
				if (transform.childCount > 0) {
					Transform child = transform.GetChild (0);
					if (child.GetComponent<MissionNode> () != null) {
						child.GetComponent<MissionNode> ().MissionStart ();
					}
				}
			}
		} 
		// Auto-complete runs after the children have been started.
		if (isAutoComplete) {
			MissionComplete ();
		}
	}
	public virtual void MissionComplete(){
		name = nodeName + "--Done";
		isActive = false;
		// transform.parent is dereferenced, so this expects the node to have a parent.
		if(isCompleteParent && transform.parent.GetComponent<MissionNode>()!= null){
			// The parent completes, and makes its own jump, before this node's jump runs.
			transform.parent.GetComponent<MissionNode> ().MissionComplete ();
		}
		MissionJump ();
	}

	public void MissionJump(){
		// With index 1 among 3 siblings, child 2 starts; the last sibling starts nothing.
		if (jumpType == JumpType.NEXT && transform.parent.childCount > transform.GetSiblingIndex () + 1) {
			Transform sibling = transform.parent.GetChild (transform.GetSiblingIndex () + 1);
			if (sibling.GetComponent<MissionNode> () != null) {
				sibling.GetComponent<MissionNode> ().MissionStart ();
			}
		}
		if (jumpType == JumpType.BACK  && transform.GetSiblingIndex ()>0) {
			Transform sibling = transform.parent.GetChild (transform.GetSiblingIndex () - 1);
			if (sibling.GetComponent<MissionNode> () != null) {
				sibling.GetComponent<MissionNode> ().MissionStart ();
			}
		}
		// JumpTo is an absolute sibling index: a value of 0 restarts the first sibling.
		if (jumpType == JumpType.JUMP  && transform.parent.childCount > JumpTo) {
			Transform sibling = transform.parent.GetChild (JumpTo);
			if (sibling.GetComponent<MissionNode> () != null) {
				sibling.GetComponent<MissionNode> ().MissionStart ();
			}
		}
	}
}
