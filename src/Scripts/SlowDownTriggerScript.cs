/*
 * Obstacle trigger that slows the player once, through PlatformerCharacter2D, and plays a sound if
 * enabled.
 */
using UnityEngine;

public class SlowDownTriggerScript : ObsticleScript {

	public int slowDownPercent;

	public int slowDownDuration;
	
	void OnTriggerEnter2D(Collider2D other) {
		if(activeEffect && other.tag == "Player")
		{		
			SlowEffects se;
			se.slowDuration = slowDownDuration;
			// Percent becomes a speed multiplier: slowDownPercent 30 gives (100-30)/100f = 0.7.
			se.slowDownStrength = (100 - slowDownPercent) / 100f ; //between 0 and 1
			se.obsticle = this.gameObject;
			PlatformerCharacter2D.activeObject.SlowDownReal(se);
			activeEffect = false;
			if(SoundManager.soundOn){
				SoundManager.activeObject.slowDownSound.Play();
			}
		}
	}

}
