/*
 * Fires once when the Player enters: it reports the mission, notifies the character and triggers
 * the first child's animator.
 */
using UnityEngine;

public class PreasurePadScript : MonoBehaviour {	
	bool activeTrigger = true;

	public void ReEnable()
	{
		activeTrigger = true;
		collider2D.enabled = true;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (activeTrigger && other.tag == "Player") {
			MissionManager.activeObject.CheckMission("preassurePad", 1);
			// Clearing both the flag and the collider blocks repeat triggers until ReEnable
			// restores them.
			activeTrigger = false;
			collider2D.enabled = false;
			PlatformerCharacter2D.activeObject.PreasurePad();
			transform.GetChild(0).Animator().SetTrigger("Trigger");
		}
	}
}
