/*
 * Obstacle that slows the player on contact and then plays a death or break effect. On trigger it
 * builds a SlowEffects value, passes it to PlatformerCharacter2D.activeObject, and clears
 * activeEffect so it fires only once. KillThis then runs the Zombie's sound, mission credit,
 * animation and particles, or the NiskaBarikada's particles and sprite swap. A Zombie also
 * switches into a stance animation as the player approaches.
 */
using UnityEngine;

public class SlowerScript : ObsticleScript {
	public enum TipPrepreke {Zombie,NiskaBarikada}
	public TipPrepreke tipPrepreke;
	[Range(0f, 1f)]
	public float slowDownStrength = .5f;
	
	public float slowDownDuration = 3;

	public bool hasStance = true;
	public Sprite spriteToReplace;

	bool inStance = false;
	Transform player;
	ParticleSystem killParticle;

	void Awake() {
		if(tipPrepreke == TipPrepreke.Zombie){
			// For a Zombie, children 0, 1 and 2 are expected to hold particle systems, and a
			// "Robot-0" object must exist in the scene.
			killParticle = transform.GetChild(1).particleSystem;
			player = GameObject.Find("Robot-0").transform;
		}else{
			hasStance = false;
		}
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if(activeEffect)
		{		
			// Only the player's box collider causes a slowdown; the circle collider branch below
			// removes the obstacle without slowing.
			if(other.tag == "Player" && other.GetType().ToString() == "UnityEngine.BoxCollider2D")
			{		
				SlowEffects se;
				se.slowDuration = slowDownDuration;
				se.slowDownStrength = slowDownStrength;
				se.obsticle = this.gameObject;
					PlatformerCharacter2D.activeObject.SlowDown(se);
					activeEffect = false;
					if(tipPrepreke == TipPrepreke.Zombie){
						// The Zombie's death is delayed 0.2 s, giving the slowdown a moment before
						// the death effects play.
						Invoke("KillThis",0.2f);
					}else{
						KillThis();
					}	
					
			}
			if(other.tag == "Player" && other.GetType().ToString() == "UnityEngine.CircleCollider2D")
			{		
				activeEffect = false;
				KillThis();
			}
			if(other.tag == "Shield")
			{	
				// Disabling the collider stops further triggers, although activeEffect stays set.
				collider2D.enabled = false;
				PlatformerCharacter2D.activeObject.StopShield(true);
			}
		}
	}
	void KillThis(){
		if(tipPrepreke == TipPrepreke.Zombie){
			// Each side of the roll picks one of two hit sounds. perZombie records the last side
			// and randomZombie counts repeats of it. For example, with three sound2 rolls in a
			// row, the count goes 1, 2, 3. On the third roll sound1 plays instead and the state
			// resets to perZombie 1, count 1.
			int rand = Random.Range(0,100);
			if(rand < 50){
				if(PlatformerCharacter2D.perZombie == 1){
					PlatformerCharacter2D.randomZombie += 1;
					PlatformerCharacter2D.perZombie = 1;
				}else{
					PlatformerCharacter2D.randomZombie = 1;
					PlatformerCharacter2D.perZombie = 1;
				}
				if(PlatformerCharacter2D.randomZombie <= 2){
					GameObject.Find("playerHitZombieSound1").audio.pitch =Random.Range(0.9f, 1.1f);
					GameObject.Find("playerHitZombieSound1").audio.Play();
				}else{
					PlatformerCharacter2D.perZombie = 2;
					PlatformerCharacter2D.randomZombie = 1;
					GameObject.Find("playerHitZombieSound1").audio.pitch =Random.Range(0.9f, 1.1f);
					GameObject.Find("playerHitZombieSound1").audio.Play();
				}
			}else{
				if(PlatformerCharacter2D.perZombie == 2){
					PlatformerCharacter2D.randomZombie += 1;
					PlatformerCharacter2D.perZombie = 2;
				}else{
					PlatformerCharacter2D.randomZombie = 1;
					PlatformerCharacter2D.perZombie = 2;
				}
				if(PlatformerCharacter2D.randomZombie <= 2){
					GameObject.Find("playerHitZombieSound2").audio.pitch =Random.Range(0.9f, 1.1f);
					GameObject.Find("playerHitZombieSound2").audio.Play();
				}else{
					PlatformerCharacter2D.perZombie = 1;
					PlatformerCharacter2D.randomZombie = 1;
					GameObject.Find("playerHitZombieSound1").audio.pitch =Random.Range(0.9f, 1.1f);
					GameObject.Find("playerHitZombieSound1").audio.Play();
				}
			}
			// Each Zombie kill adds 1 to the "killSecurity" mission.
			MissionManager.activeObject.CheckMission("killSecurity",1);
			gameObject.Animator().SetTrigger("Die");
			transform.GetChild(0).particleSystem.Emit(5);
			transform.GetChild(2).particleSystem.Emit(30);
		}else{
			if(tipPrepreke == TipPrepreke.NiskaBarikada){
				transform.GetChild(0).particleSystem.Emit(50);
				transform.SpriteRenderer().sprite = spriteToReplace;
			}
		}
	}

	void Update(){
		if(hasStance && !inStance)
		{
			// The stance triggers once the player is within 6 units to the left. For example, an
			// obstacle at x = 20 triggers when the player passes x = 14, and only once, because
			// inStance latches.
			if(player.position.x + 6 > transform.position.x){
				killParticle.Emit(4);
				gameObject.Animator().SetBool("Stance",true);
				inStance = true;
			}
		}
	}
}
