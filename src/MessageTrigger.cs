/*
 * Fires once when a solid collider under a Player-tagged root enters, spawning the optional
 * effect, playing the optional sound and posting the message before disabling itself.
 */
using UnityEngine;
using System;
using DarkTonic.MasterAudio;


public class MessageTrigger : MonoBehaviour
{
    public string targetLayerName;
    public string message;
    public GameObject eatEffect;
    public string eatSound = string.Empty;

		private void  OnTriggerEnter ( Collider other  ){
		if (!string.IsNullOrEmpty (message) && TriggerCondition (other)) {
			if (this.eatEffect != null) {
				GameObject.Instantiate (eatEffect, transform.position, transform.rotation);
			}
			if (!String.IsNullOrEmpty (eatSound)) {
				MasterAudio.PlaySound (eatSound);
			}
			NotificationCenter.DefaultCenter.PostNotification (this, message);
			enabled = false;
		}
	}

	public bool TriggerCondition(Collider other ){
		// Unity still sends trigger callbacks to disabled components, so this enabled check is
		// what blocks repeat firing.
		if (enabled && other.transform.root.gameObject.CompareTag ("Player") && !other.isTrigger) {
			return true;
		}
		return false;
	}
}
