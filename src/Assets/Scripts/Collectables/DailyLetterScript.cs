/*
 * On player contact, disables its collider, emits one particle from its second child, detaches
 * that child to be destroyed two seconds later, reports the pickup to the main camera's
 * SpawnerScript, then destroys itself.
 */
using UnityEngine;

public class DailyLetterScript : MonoBehaviour {


	void OnTriggerEnter2D(Collider2D collider) {
		if(collider.tag == "Player") {
			collider2D.enabled = false;
			transform.GetChild(1).particleSystem.Emit(1);
			Destroy(transform.GetChild(1).gameObject, 2);
			transform.GetChild(1).parent = null;
			
			Camera.main.GetComponent<SpawnerScript>().CollectedLetter();
			Destroy(gameObject);
		}
	}
}
