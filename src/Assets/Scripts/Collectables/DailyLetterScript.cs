using UnityEngine;

public class DailyLetterScript : MonoBehaviour {


	void OnTriggerEnter2D(Collider2D collider) {
		if(collider.tag == "Player") {
			collider2D.enabled = false;
			transform.GetChild(1).particleSystem.Emit(1);
			
			Camera.main.GetComponent<SpawnerScript>().CollectedLetter();
			Destroy(gameObject);
		}
	}
}
