/*
 * When the entrance animation ends while it plays forward, switch to the idle loop.
 */
using UnityEngine;

public class DailyBoxAnimEvent : MonoBehaviour {

	void EndEvent() {
		if(animation["DailyBoxEnter"].speed > 0f) {
			animation.PlayRegular("MisteryBoxIdle");
		}
	}
	
}
