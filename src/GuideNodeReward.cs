/*
 * Grants rewardCoin once when a "ParkCube" object outside an "NPC" root enters this trigger while
 * the attached MissionNode is active, then spawns an effect, messages ancestors and plays a sound.
 */
using UnityEngine;
using DarkTonic.MasterAudio;


public class GuideNodeReward : MonoBehaviour {

	public string eatSound = "Checkpoint";
	public GameObject eatEffect;
	public string EnterSendMassage = "EnterMessage";
	public GameObject playerObj;

	public bool useArrow = true;
	public bool useRotate;

	/// <summary>
	/// Cleared on the first qualifying entry, so later entries reward nothing.
	/// </summary>
	bool doOnce = true;
	public int rewardCoin;

	void Start () {

	}
	

	public void OnTriggerEnter (Collider other) {
		BusEnter(other);
	}


	//车辆穿过指示圈的时候，出现特效，发送信息，播放指定音乐。
	public void BusEnter(Collider other) {
		
		if ((other.transform.root.name != "NPC")
			&& (other.gameObject.name == "ParkCube")
			&& (GetComponent<MissionNode>().isActive)) {

			Debug.Log("ParkCube]]]]]]]");
			if (doOnce){//只触发一次，不然整个重生点都吃光了。~
				Debug.Log("doOnce]]]]]]]");

				doOnce = false;

				Instantiate(eatEffect, transform.position, transform.rotation);
				// Set before SendEnterMessage, which sends it as the message argument.
				playerObj = other.transform.root.gameObject;
				Main.Sington().GetUserData().money += rewardCoin;
				SendEnterMessage();

				MasterAudio.PlaySound(eatSound);
			}
		}	
		
	}

	public void SendEnterMessage() {
		SendMessageUpwards(EnterSendMassage, playerObj, SendMessageOptions.DontRequireReceiver);
	}

}
