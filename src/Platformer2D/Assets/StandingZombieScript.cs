/*
 * A zombie obstacle that slows the player once and then plays a death. Update watches the player
 * and switches the zombie into a stance when the player comes near. A trigger contact then calls
 * SlowDown on the player and schedules KillThis, or, if only the shield reached it, kills it at
 * once. KillThis shares sound-alternation counters stored on PlatformerCharacter2D with all
 * instances.
 */
using UnityEngine;

public class StandingZombieScript : ObsticleScript
{
	[Range(0, 1)]
	public float slowDownStrength = 0.5f; //0 = not slow, 1 = fully stopped
	public float slowDownDuration = 3f;
	private bool inStance = false;
	private Transform player;
	private ParticleSystem killParticle;
    
    private Bounds myBounds;
    
	
	// Use this for initialization
	void Awake ()
	{
		// Child order matters: child 1 holds the stance particles, and children 0 and 2 are
		// emitted in KillThis.
		killParticle = transform.GetChild(1).particleSystem;
		player = GameObject.Find("Robot-0").transform;
        // The zombie's collider box in world space, taken once from its position in Awake. The z
        // extent is padded by 2 so that flat 2D boxes at slightly different depths can still
        // intersect.
        myBounds = new Bounds(transform.GetComponent<BoxCollider2D>().center, transform.GetComponent<BoxCollider2D>().size);
        myBounds.center += transform.position;
        myBounds.extents += Vector3.forward * 2;
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if(activeEffect == true)
		{
			// The player's box collider is its body and its circle collider is its shield; the
			// runtime type name tells them apart.
			if(other.tag == "Player" && other.GetType().ToString() == "UnityEngine.BoxCollider2D"){ //kill player
                Debug.Log("Box");
                SlowEffects slowSettings;
    
                slowSettings.slowDuration = slowDownDuration;
                slowSettings.slowDownStrength = slowDownStrength;
                slowSettings.obsticle = this.gameObject;
    
                PlatformerCharacter2D.activeObject.SlowDown(slowSettings);
				activeEffect = false;
				Invoke("KillThis", 0.2f);
			}
			else if(other.tag == "Player" && other.GetType().ToString() == "UnityEngine.CircleCollider2D"){ //hit shield
				// A shield contact counts as a body hit if the player's box already overlaps the
				// zombie's bounds; otherwise the zombie dies at once without slowing the player.
				Bounds bounds2 = new Bounds(other.GetComponent<BoxCollider2D>().center, other.GetComponent<BoxCollider2D>().size);
                bounds2.center += other.transform.position;
                bounds2.extents += Vector3.forward * 2;
                
                if(bounds2.Intersects(myBounds) == true){
                    SlowEffects slowSettings;
    
                    slowSettings.slowDuration = slowDownDuration;
                    slowSettings.slowDownStrength = slowDownStrength;
                    slowSettings.obsticle = this.gameObject;
    
                    PlatformerCharacter2D.activeObject.SlowDown(slowSettings);

                    activeEffect = false;
                    Invoke("KillThis", 0.2f);
                }
                else{ //Шилд дібіг
                    activeEffect = false;
                    KillThis();         
                }
			}
		}
	}
	
	void KillThis(){
        
        // Picks one of two hit sounds about evenly: perZombie remembers the last sound and
        // randomZombie counts its repeats, forcing a switch on a third repeat. For example, with
        // perZombie 1, randomZombie 2 and rand 30, the count becomes 3, so sound 2 plays and the
        // counters become 2 and 1.
        int rand = Random.Range(0, 100);
        if(rand<50){
            if(PlatformerCharacter2D.perZombie == 1){
                PlatformerCharacter2D.randomZombie ++;
                PlatformerCharacter2D.perZombie = 1;
            }else{
                PlatformerCharacter2D.randomZombie = 1;
                PlatformerCharacter2D.perZombie = 1;
            }
            if(PlatformerCharacter2D.randomZombie <= 2){
                GameObject.Find("playerHitZombieSound1").audio.pitch =  Random.Range(0.9f, 1.1f);
                GameObject.Find("playerHitZombieSound1").audio.Play();
            }else{
                PlatformerCharacter2D.perZombie = 2;
                PlatformerCharacter2D.randomZombie = 1;
                GameObject.Find("playerHitZombieSound2").audio.pitch =  Random.Range(0.9f, 1.1f);
                GameObject.Find("playerHitZombieSound2").audio.Play();
            }
        }else{
            
            if(PlatformerCharacter2D.perZombie == 2){
                PlatformerCharacter2D.randomZombie ++;
                PlatformerCharacter2D.perZombie = 2;
            }else{
                PlatformerCharacter2D.randomZombie = 1;
                PlatformerCharacter2D.perZombie = 2;
            }
            if(PlatformerCharacter2D.randomZombie <= 2){
                GameObject.Find("playerHitZombieSound2").audio.pitch =  Random.Range(0.9f, 1.1f);
                GameObject.Find("playerHitZombieSound2").audio.Play();
            }else{
                PlatformerCharacter2D.perZombie = 1;
                PlatformerCharacter2D.randomZombie = 1;
                GameObject.Find("playerHitZombieSound1").audio.pitch =  Random.Range(0.9f, 1.1f);
                GameObject.Find("playerHitZombieSound1").audio.Play();
            }
        }
	    this.gameObject.Animator().SetTrigger("Die");
		transform.GetChild(0).particleSystem.Emit(5);
		transform.GetChild(2).particleSystem.Emit(30);
	}
	
	void Update ()
	{
		if(inStance == false)
		{
			// Enters the stance only once, when the player is less than 6 units to the left of the
			// zombie or anywhere past it.
			if(player.position.x + 6f > transform.position.x)
			{
				killParticle.Emit(4);
				gameObject.Animator().SetBool("Stance", true);
				inStance = true;
			}
		}
	}
}
