/*
 * Reports one unit of progress for mission type tip when the Player enters, while the game is
 * still running.
 */
using UnityEngine;

public class MissionAffectorScript : MonoBehaviour {
	public string tip;
	
	void OnTriggerEnter2D (Collider2D other) {
		if(!CameraFollow.endGame)
		if(other.tag == "Player"){
			// Turned off before reporting, so this object counts only once.
			collider2D.enabled = false;
			MissionManager.activeObject.CheckMission(tip,1);
		}
	}
}
