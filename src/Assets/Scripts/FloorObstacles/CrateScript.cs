/*
 * A floor crate that reacts once to the player or the shield. A hit on the player's box or circle
 * collider slows the player. A shield hit stops the shield. In either case KillThis then smashes
 * or opens the crate, depending on the player's kickTemp.
 */
using UnityEngine;

public class CrateScript : ObsticleScript {

	public Sprite spriteToReplace;
	private ParticleSystem killParticle;
	[Range(0f, 1f)]
	public float slowDownStrength = .5f;

	public float slowDownDuration = 3f;
	
	void Awake() {
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		// Each branch clears activeEffect before KillThis, so later trigger entries on this crate
		// are ignored.
		if(activeEffect) {

			if(other.name == "Shield") {
				activeEffect = false;
				KillThis();
                collider2D.enabled = false;
                PlatformerCharacter2D.activeObject.StopShield(true);
			}
			
			if(other.tag == "Player" && other.GetType().ToString() == "UnityEngine.BoxCollider2D") {
                SlowEffects slow;
				slow.slowDuration = slowDownDuration;
				slow.slowDownStrength = slowDownStrength;
				slow.obsticle = gameObject;
				PlatformerCharacter2D.activeObject.SlowDown(slow);
				activeEffect = false;
				KillThis();
			}

			if(other.tag == "Player" && other.GetType().ToString() == "UnityEngine.CircleCollider2D") {
				SlowEffects slow;
				slow.slowDuration = slowDownDuration;
				slow.slowDownStrength = slowDownStrength;
				slow.obsticle = gameObject;
				PlatformerCharacter2D.activeObject.SlowDown(slow);
				activeEffect = false;
				KillThis();
			}

			if(other.tag == "Shield") {
				activeEffect = false;
				KillThis();
                collider2D.enabled = false;
                PlatformerCharacter2D.activeObject.StopShield(true);
			}

		}

	}
	
	/// <summary>
	/// Any failure, such as a missing child, is swallowed silently.
	/// </summary>
	public void CrateParticle() {
		try {
			transform.GetChild(2).GetChild(1).particleSystem.Play();
		} 
		catch {}
	}
		
	private void KillThis() {
        Debug.Log("EEEEE");
       
		// With kickTemp at 0 or below, the crate is smashed for the crash mission; otherwise it
		// opens and pays 5 + 5 × crateLevel coins, so 15 at level 2. Destroy waits 2 seconds so
		// the animation can play.
		if(PlatformerCharacter2D.activeObject.kickTemp <= 0f ) {
			if(SoundManager.soundOn) {
				SoundManager.activeObject.crateSmashSound.Play();
			}
             Debug.Log("EEEEE2");
			MissionManager.activeObject.CheckMission("crash", 1); 
			transform.GetChild(0).GetChild(0).particleSystem.Play();
			transform.Animator().SetTrigger("Crushed");
			Destroy(gameObject, 2f);
		} else {
			if(SoundManager.soundOn) {
				SoundManager.activeObject.crateOpenSound.Play();
			}
            Debug.Log("EEEEE2");
			transform.Animator().SetTrigger("Open");
            Debug.Log("EEEEE4");
			MissionManager.activeObject.CheckMission("crate", 1);
			MissionManager.activeObject.CheckMission("collectCoins", 5 + 5* RewardsScript.crateLevel);
            Debug.Log("eee");
			if(SoundManager.soundOn) {
				SoundManager.activeObject.coinSound.PlayOneShot(SoundManager.activeObject.coinSound.clip);
            }
            CoinManager.activeObject.AddCoins(5 + 5 * RewardsScript.crateLevel);
            Debug.Log("adasda");
			Destroy(gameObject, 2f);
		}
			
	}
	
}
