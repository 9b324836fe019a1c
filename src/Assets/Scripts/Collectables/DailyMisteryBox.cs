/*
 * On first contact with the player, the box disables its own trigger, plays its open animation and
 * particles, shows the daily rewards panel and grants one of four rewards at random.
 */
using UnityEngine;

public class DailyMisteryBox : MonoBehaviour {
	
	void OnTriggerEnter2D(Collider2D collider) {
		if(collider.tag == "Player") {
			collider2D.enabled = false;
			transform.animation.Play();
			transform.GetChild(1).particleSystem.Emit(1);
			
			// The integer overload excludes the upper bound, so rand is 0 to 3 and the default
			// case is never reached.
			int rand = UnityEngine.Random.Range(0,4);
			
			ScoreManager.activeObject.dailyRewards.SetActive(true);
			switch(rand) {
				case 0: PlatformerCharacter2D.activeObject.Shield(); break;
				case 1: Camera.main.GetComponent<SpawnerScript>().AddMystery(); break;
				case 2: CoinManager.activeObject.AddCoins(500); break;
				case 3: Camera.main.GetComponent<SpawnerScript>().SpawnDailyLetter(200); break;
				default: break;
			}
		}
	}
	
}
