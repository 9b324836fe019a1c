/*
 * A speed-up pickup: on its first player contact it passes a multiplier above 1 to SlowDownReal,
 * disables itself and plays a sound if sound is on.
 */
using UnityEngine;

public class SpeedUpTriggerScript : ObsticleScript
{
    public int speedUpPercent;
    public int speedUpDuration;
    void OnTriggerEnter2D (Collider2D other)
	{
		if(activeEffect == true && other.tag == "Player"){
            SlowEffects speedSettings;

            speedSettings.slowDuration = speedUpDuration;
            // For example, a speedUpPercent of 25 gives 125 / 100f = 1.25.
            speedSettings.slowDownStrength = (100+speedUpPercent) / 100f;
            speedSettings.obsticle = this.gameObject;

            PlatformerCharacter2D.activeObject.SlowDownReal(speedSettings);
			activeEffect = false;
            
            //SoundManager Parts
            if (SoundManager.soundOn ) SoundManager.activeObject.speedUpSound.Play();
		}
	}
}
