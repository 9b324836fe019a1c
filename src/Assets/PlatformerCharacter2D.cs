using UnityEngine;
using System.Collections;
using System;

public class PlatformerCharacter2D : MonoBehaviour
{
	bool facingRight = true;							
	[SerializeField]
	LayerMask whatIsGround;
	[SerializeField]
	float maxSpeed = 10f;				
	[SerializeField]
	Vector2 jumpForce = new Vector2(400f, 0f);
	[SerializeField]
	Vector2 doubleJumpForce = new Vector2(400f, 0f);
	[SerializeField]
	Vector2 slideForce = new Vector2(400f, 0f);
	[SerializeField]
	Vector2 fallDownForce = new Vector2(0f, -1000f);
	[Range(0, 1)]
	[SerializeField]
	float crouchSpeed = .36f;
	public static int randomZombie;
	Transform groundCheck;
	float groundedRadius = .16f;
	[HideInInspector]
	public bool grounded = false;
	Transform ceilingCheck;
	Animator anim;
	bool doubleJump;
	DateTime previousJump;
	float previousJumpTime = 0f;
	[HideInInspector]
	public float kickTemp = 0f;
	bool airKick = false;
	float angleDifference = 0f;
	ParticleSystem jumpParticle;
	ParticleSystem jump2Particle;
	ParticleSystem runParticle;
	ParticleSystem jumpParticleParts;
	ParticleSystem kickParticle;
	ParticleSystem kickParticleLong;
	ParticleSystem slideParticle;
	ParticleSystem jumpLongParticle;
	ParticleSystem ceDumreParticle;
	public DroneFollow[] zombieCharacters;
	public static int perZombie = 1;
	[HideInInspector]
	public static PlatformerCharacter2D activeObject;
	public FloorScript currentFloor;
	[HideInInspector]
	public float focusY;
	public Vector2 dieForce;
	public Vector2 preasurePadForce;
	public float dieTorque;
	bool dead = false;
	bool fallingDownOnce;
	bool shilded;
	struct HashIDS
	{
		public int deadHash;
		public int deadTriggerHash;
		public int staggerHash;
		public int kickStartHash;
		public int canSlideHash;
		public int groundHash;
		public int notInJumpHash;
		public int vSpeedHash;
		public int kickLengthHash;
		public int kickReadyTriggerHash;
		public int slideHash;
		public int speedHash;
		public int slideReadyHash;
		public int doubleJumpHash;
		public int grindHash;
		public int grindTriggerHash;
		public int hangHash;
		public int hangTriggerHash;
		public int startHash;
		public int hangDownTriggerHash;
	}
	public bool isShilded
	{
		get { return shilded; }
	}
	public ParticleSystem onPunch;
	public ParticleSystem onGrind;
	public GameObject onSlide;
	public GameObject staggerAnimation;
	public GameObject reviveAnimation;

	Animator shieldHolderAnimator;
	public static bool inHeadStart;

	HashIDS hashIDs;
	public GameObject dieObject;
	bool inWarp;

	[HideInInspector]
	public BoxCollider2D boxColider2d;
	[HideInInspector]
	public CircleCollider2D circleColider2d;
	bool animatingStuff;

	[HideInInspector]
	public Platformer2DUserControl userCntrl;
	[HideInInspector]
	public SpawnerScript spawnerRef;
	Transform myTransform;

	bool activePPZ;
	Collider2D groundedCD;

	public bool grinding;
	RaycastHit2D rezHit;
	GameObject grindSound;

	bool skipOne;
	[HideInInspector]
	public bool hang;
	public float slideTime = .6f;
	public float kickTime = 1f;
	public float kickTimeAir = 1f;
	[HideInInspector]
	public float movementEffect = 1f;
	int stopedResetEffects;
	public SpriteRenderer[] barsShield;
	GameObject shieldObject;
	public Vector2 strikeForce = new Vector2(4000f, 0f);
	public float shiledLength = 7f;
	public float shiledCoolDown = 3f;
	[HideInInspector]
	public bool shieldInCoolDown;
	bool inSlide;

	[HideInInspector]
	public bool hangReady = true;

	float destroyParts = 2f;
	[HideInInspector]
	public float lvlSpeed = 1f;
	float currAngle;

	float lvlStep = .0002f;
	float lvlWait = .06f;
	float speedUpFactor = 1f;
	float grvScale = 4f;

	float lastRunSound;
	Vector3 shieldRollPosition = new Vector3(-0.02303461f, 0.9439202f, 0f);
	Vector3 shieldRollScale = new Vector3(4.483358f, 4.483358f, 4.483358f);
	Vector3 shieldRegularPosition = new Vector3(-0.02303461f, 2.552858f, 0f);
	Vector3 shieldRegularScale = new Vector3(8.790898f, 8.790898f, 8.790898f);
	float hangJumpTransitionTime = .2f;
	public float runPause = 0.1f;
	int runValue = 1;
	public LayerMask whatIsEnemy;

	public void StartAnimator()
	{
		anim.SetBool (hashIDs.startHash, true);
	}

	void RevertDrag()
	{
		rigidbody2D.drag = .01f;
		rigidbody2D.angularDrag = .05f;
	}

	public void PreasurePad()
	{
		rigidbody2D.drag = 5.1f;
		rigidbody2D.angularDrag = 5.5f;
		Invoke ("RevertDrag", .1f);
		rigidbody2D.velocity = Vector2.zero;
		rigidbody2D.AddForce (preasurePadForce);
		if (SoundManager.soundOn) {
			SoundManager.activeObject.trambolineSound.Play ();
		}
	}

	public void HeadStart()
	{
		KickEnd ();
		kickTemp = 0f;
		StopCoroutine ("ReduceKick");
		anim.SetFloat (hashIDs.kickLengthHash, kickTemp);
		rigidbody2D.gravityScale = 4f;
		myTransform.position = new Vector3 (myTransform.position.x, .026f, myTransform.position.z);
		rigidbody2D.velocity = Vector2.zero;
		inHeadStart = true;
		Platformer2DUserControl.disableSlide = Platformer2DUserControl.disableShiled = Platformer2DUserControl.disableKick = Platformer2DUserControl.disableJump = true;
		movementEffect = 3f;
		anim.SetBool ("HeadStart",true);
		anim.SetTrigger ("HeadStartTrigger");
		Invoke ("StopHeadStart" ,2.5f+ RewardsScript.headStartLevel/3f);
		rigidbody2D.gravityScale = 0f;
		boxColider2d.enabled = false;
		circleColider2d.enabled = false;
	}

	IEnumerator GoBack()
	{
		float targetZ = -3f;
		while (myTransform.position.z < targetZ) 
		{
			myTransform.position = new Vector3 (myTransform.position.x,transform.position.y+0.1f,Mathf.MoveTowards (myTransform.position.z, targetZ,0.1f));
			yield return null;
		}
		myTransform.position = new Vector3 (myTransform.position.x, myTransform.position.y, targetZ);
	}

	void StopHeadStart()
	{
		if (SoundManager.soundOn) {
			SoundManager.activeObject.headStartSound.Stop ();
		}
		anim.SetTrigger ("EndedHeadStart");
		StartCoroutine ("SlowDownCabby");
	}

	IEnumerator SlowDownCabby()
	{
		while (movementEffect > 1f) 
		{
			movementEffect -= 0.7f * Time.deltaTime;
			yield return null;
		}
		yield return null;
		movementEffect = 1f;
	}

	IEnumerator DriveCar()
	{
		inHeadStart = false;
		GameObject taxi = GameObject.Find ("F1-5000cA1");
		Vector3 pozition = taxi.transform.position;
		taxi.transform.parent = null;
		taxi.transform.position = pozition;
		yield return null;
		float endTime = Time.time;
		while (endTime+3.5f > Time.time) 
		{
			taxi.transform.Translate (0,Time.deltaTime*10f,0);
			yield return null;
		}
		Destroy (taxi);
		SpawnerScript.level += 5;
	}

	public void HeadStartEndReEnableColider()
	{
		StartCoroutine ("DriveCar");
		rigidbody2D.gravityScale = 4f;
		boxColider2d.enabled = true;
		circleColider2d.enabled = true;
		rigidbody2D.velocity = new Vector2 (1, 0);
		Platformer2DUserControl.disableSlide = Platformer2DUserControl.disableShiled = Platformer2DUserControl.disableKick = Platformer2DUserControl.disableJump = false;
	}

	IEnumerator ReturnBack()
	{
		while (movementEffect > 1f) 
		{
			yield return null;
			movementEffect =Mathf.MoveTowards (movementEffect, 1f, 10f*Time.deltaTime);
			yield return null;
		}
		rigidbody2D.velocity = new Vector2 (1, 0);
		movementEffect = 1f;
		float targetZ = -6.224362f;
		while (myTransform.position.z > targetZ) 
		{
			myTransform.position = new Vector3 (myTransform.position.x,transform.position.y,Mathf.MoveTowards (myTransform.position.z, targetZ,0.2f));
			yield return null;
		}
		myTransform.position = new Vector3 (myTransform.position.x, myTransform.position.y, targetZ);
		rigidbody2D.gravityScale = 4f;
		boxColider2d.enabled = true;
		circleColider2d.enabled = true;

		yield return null;
		anim.SetBool ("HeadStart",false);
	
	}

	void Coin()
	{
	}

	void Awake()
	{
		myTransform = transform;
		inHeadStart = false;
		shieldObject = myTransform.FindChild ("Shield").gameObject;
		spawnerRef = Camera.main.GetComponent<SpawnerScript> ();
		userCntrl = myTransform.GetComponent<Platformer2DUserControl> ();
		boxColider2d = myTransform.GetComponent<BoxCollider2D> ();
		circleColider2d = myTransform.GetComponent<CircleCollider2D> ();
		grindSound = GameObject.Find ("grindSound");



		hashIDs.canSlideHash = Animator.StringToHash ("CanSlide");
		hashIDs.deadHash = Animator.StringToHash ("Dead");
		hashIDs.deadTriggerHash = Animator.StringToHash ("DeadTrigger");
		hashIDs.groundHash = Animator.StringToHash ("Ground");
		hashIDs.kickLengthHash = Animator.StringToHash ("KickLength");
		hashIDs.kickReadyTriggerHash = Animator.StringToHash ("KickReadyTrigger");
		hashIDs.kickStartHash = Animator.StringToHash ("KickStart");
		hashIDs.notInJumpHash = Animator.StringToHash ("NotInJump");
		hashIDs.slideHash = Animator.StringToHash ("Slide");
		hashIDs.staggerHash = Animator.StringToHash ("Staggering");
		hashIDs.vSpeedHash = Animator.StringToHash ("vSpeed");
		hashIDs.speedHash = Animator.StringToHash ("Speed");
		hashIDs.slideReadyHash = Animator.StringToHash ("SlideReady");
		hashIDs.doubleJumpHash = Animator.StringToHash ("DoubleJump");
		hashIDs.grindHash = Animator.StringToHash ("Grind");
		hashIDs.grindTriggerHash = Animator.StringToHash ("GrindTrigger");
		hashIDs.hangHash = Animator.StringToHash ("Hang");
		hashIDs.hangTriggerHash = Animator.StringToHash ("HangTrigger");
		hashIDs.startHash = Animator.StringToHash ("Start");
		hashIDs.hangDownTriggerHash = Animator.StringToHash ("HangDownTrigger");

		activeObject = this;

		StartCoroutine ("SpeedUp");

		groundCheck = myTransform.Find("GroundCheck");
		ceilingCheck = myTransform.Find("CeilingCheck");
		anim = myTransform.GetChild(0).GetComponent<Animator>();
		anim.SetBool (hashIDs.startHash, false);
		if (!CameraFollow.firstAnim) {
			animatingStuff = true;
		}
	}

	void IntroAnimDel()
	{
		anim.Play ("Intro animacija");
	}

	IEnumerator SpeedUp()
	{
		grvScale = rigidbody2D.gravityScale;

		while (!CameraFollow.firstAnim) 
		{
			yield return null;
		}
		while (CameraFollow.tutorijalBool)
		{
			yield return null;
		}
		Vector2 jmpForce = jumpForce;
		Vector2 djmpForce = doubleJumpForce;
		Vector2 sldForce = slideForce;
		Vector2 strkForce = strikeForce;
		while (!dead) 
		{
			if (lvlWait == 0f) {
				yield return null;
			} else {
				yield return new WaitForSeconds (lvlWait);
			}
			if (rigidbody2D.gravityScale != 0f) {
				speedUpFactor = 1f * (1 + ((rigidbody2D.gravityScale / grvScale - 1f) / 2.5f));
			}
		}
		yield return null;
	}


	void AnimationStartDash()
	{
		animatingStuff = false;
		Move (1f, false, false, true, false);
		Invoke ("JumpAnim", 1.4f);
	}

	IEnumerator PingPongGlass()
	{
		while (Time.timeScale > 0.3f) 
		{
			Time.timeScale = Mathf.Clamp01 (Time.timeScale - (12 * 1.05f) * Time.deltaTime);
			yield return null;
		}
		int i = 0;
		while ((i) < (1200 * Time.deltaTime)) 
		{
			i++;
			yield return null;
		}
		while (Time.timeScale < 1) 
		{
			Time.timeScale = Mathf.Clamp01 (Time.timeScale + (12 * .15f) * Time.deltaTime);
			yield return null;
		}
		Time.timeScale = 1;
		activePPZ = false;
	}

	void JumpAnim()
	{
		Move (1f, false, false, true, false);
		Invoke ("JumpAnimAgain", .2f);
		rigidbody2D.AddForce (new Vector2 (300f, 0f));
		StartCoroutine ("PingPongGlass");
	}

	void JumpAnimAgain()
	{
		
	}

	public void SlowDown(SlowEffects effects)
	{
		if (shilded) {
			return;
		}
		if (kickTemp <= 0) {
			userCntrl.cmrFollowRef.AnimateHit ();
			float slowDuration = effects.slowDuration;
			movementEffect *= effects.slowDownStrength;
			StartCoroutine (ResetEffect (effects.slowDownStrength, slowDuration));
			staggerAnimation.SetActive (true);
			MissionManager.activeObject.CheckMission ("crash", 1);
			anim.SetTrigger (hashIDs.staggerHash);
		}
	}

	public void SlowDownReal(SlowEffects effects)
	{
		if (shilded) {
			return;
		}
		userCntrl.cmrFollowRef.AnimateHit ();
		float slowDuration = effects.slowDuration;
		movementEffect *= effects.slowDownStrength;
		StartCoroutine (ResetEffect (effects.slowDownStrength, slowDuration));
		anim.SetTrigger (hashIDs.staggerHash);
		staggerAnimation.SetActive (true);
		MissionManager.activeObject.CheckMission ("crash", 1);
		Debug.Log ("Adje");
	}

	void CoolDeath()
	{
		if (activePPZ) {
			StopCoroutine ("PingPongDeath");
			StopCoroutine ("PingPongBreak");
			StopCoroutine ("PingPongBreak");
		}
		StartCoroutine ("PingPongDeath");
	}

	IEnumerator PingPongDeath()
	{
		activePPZ = true;
		yield return null;
		activePPZ = false;
	}

	void CoolBreak()
	{
		if (activePPZ && !CameraFollow.tutorijalBool && Time.timeScale==1f) {
			StopCoroutine ("PingPongBreak");
			StopCoroutine ("PingPongDeath");
		}
		StartCoroutine ("PingPongBreak");
	}

	IEnumerator PingPongBreak()
	{
		activePPZ = true;
		yield return null;
		while (Time.timeScale > 0.3f) 
		{
			Time.timeScale = Mathf.Clamp01 (Time.timeScale - (6) * Time.deltaTime);
			yield return null;
		}
		int i = 0;
		while ((i) < (2400 * Time.deltaTime)) 
		{
			i++;
			yield return null;
		}
		while (Time.timeScale < 1) 
		{
			Time.timeScale = Mathf.Clamp01 (Time.timeScale + 0.01f);
			yield return null;
		}
		Time.timeScale = 1;
		activePPZ = false;
	}

	public void WrexHit(SlowEffects effects)
	{
		if (kickTemp <= 0) {
			MissionManager.activeObject.CheckMission ("crash", 1);
			userCntrl.cmrFollowRef.AnimateHit ();
			AnimateDie ();
		}
	} 

	public void StrongHit(SlowEffects effects)
	{
		if (kickTemp > 0) {
			userCntrl.cmrFollowRef.AnimateHit ();
			float slowDuration = effects.slowDuration;
			movementEffect *= effects.slowDownStrength;
			StartCoroutine (ResetEffect (effects.slowDownStrength, slowDuration));
			anim.SetTrigger (hashIDs.staggerHash);
			staggerAnimation.SetActive (true);
			MissionManager.activeObject.CheckMission ("crash", 1);
		} else {
			MissionManager.activeObject.CheckMission ("crash", 1);
			userCntrl.cmrFollowRef.AnimateHit ();
			AnimateDie ();
		}
	}

	public void FullHit(GameObject g)
	{

		MissionManager.activeObject.CheckMission ("crash", 1);
		if (shilded) {
			return;
		}
		userCntrl.cmrFollowRef.AnimateHit ();
		g.name = "Killer";
		AnimateDie ();
	}

	public void ChangeColor(Color color)
	{
		Extensions.SpriteRenderer (transform).color = color;
	}

	public void KickEnd()
	{
		anim.SetBool (hashIDs.kickStartHash, false);
	}

	void ZombieRunner(SlowEffects effects)
	{
		if (kickTemp <= 0) {
			userCntrl.cmrFollowRef.AnimateHit ();
			AnimateDie ();
		}
	}

	IEnumerator ResetEffect (float val, float dur)
	{
		int stoped = stopedResetEffects;
		yield return new WaitForSeconds (dur);
		if (stoped == stopedResetEffects) {
			movementEffect /= val;
			movementEffect = Mathf.Clamp01 (movementEffect);
		}
		staggerAnimation.SetActive (false);
	}

	IEnumerator FixIt()
	{
		yield return new WaitForSeconds (0.2f);
		boxColider2d.enabled = false;
		yield return new WaitForSeconds (0.1f);
		boxColider2d.enabled = true;
		Debug.LogWarning ("eaea");
		Debug.Log ("eaea");
		Debug.LogError ("eaeaea");
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.tag == "Rail") 
		{
			if (coll.gameObject.transform.position.y > ceilingCheck.transform.position.y && !hang && !grinding) {
				hang = true;
				doubleJump = false;
				if (SoundManager.soundOn) {
					SoundManager.activeObject.handGrindSound.Play ();
				}
				anim.SetBool (hashIDs.hangHash, hang);
				anim.SetTrigger (hashIDs.hangTriggerHash);
				myTransform.FindChild ("holder").GetComponent<CircleCollider2D> ().enabled = true;
			}
			if (coll.gameObject.transform.position.y > groundCheck.transform.position.y) 
			{
				if (myTransform.position.x < coll.gameObject.collider2D.bounds.center.x - (coll.gameObject.collider2D.bounds.size.x) && !hang && !grinding) {
					rigidbody2D.velocity = new Vector2 (100, -5);
					hang = true;
					doubleJump = false;
					if (SoundManager.soundOn) {
						SoundManager.activeObject.handGrindSound.Play ();
					}
					anim.SetBool (hashIDs.hangHash, hang);
					anim.SetTrigger (hashIDs.hangTriggerHash);
					myTransform.FindChild ("holder").GetComponent<CircleCollider2D> ().enabled = true;
				}
			}
		}
	}

	public void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "FloorZona") {
			if (other.transform.name.Contains ("Correct")) {
				if (other.transform.parent.GetComponent<FloorScript> ()) {
					currentFloor = other.transform.parent.GetComponent<FloorScript> ();
				} else if (other.transform.parent.parent.GetComponent<FloorScript> ()) {
					currentFloor = other.transform.parent.parent.GetComponent<FloorScript> ();
				}
			} else if (other.transform.name.Contains ("Pomeraj")) {
				focusY = other.transform.position.y;
				if (other.transform.parent.GetComponent<FloorScript> ()) {
					currentFloor = other.transform.parent.GetComponent<FloorScript> ();
				} else if (other.transform.parent.parent.GetComponent<FloorScript> ()) {
					currentFloor = other.transform.parent.parent.GetComponent<FloorScript> ();
				}
			}
		}

		if (other.name == "WarpRings") {
			other.collider2D.enabled = false;
			inWarp=!inWarp;
			if (!inWarp) {
				spawnerRef.WarpZoneDeactive ();
			} else {
				spawnerRef.WarpZoneActive ();
			}
		}

		if (shilded) {
			return;
		}

		if (other.name == "Hang1End") 
		{
			if (hang) {
				Debug.Log ("HangTFalseEndTrigger");
				hang = false;

				if (SoundManager.soundOn) {
					SoundManager.activeObject.handGrindSound.Stop ();
				}
				myTransform.FindChild ("holder").GetComponent<CircleCollider2D> ().enabled = false;
				anim.SetBool (hashIDs.hangHash, hang);
				rigidbody2D.gravityScale = 4f;
			}
		}

	}

	void FixedUpdate()
	{
#if UNITY_EDITOR
		if (Input.GetKeyUp (KeyCode.A)) {
			CoinManager.activeObject.AddCoins (10);
		}
#endif
		if (!dead && Platformer2DUserControl.start) {
			if (myTransform.position.y < -50) {
				if (shilded) {
					StopShield (false);
				} else {
					userCntrl.cmrFollowRef.AnimateHit ();
					AnimateDie ();					
				}
			}
			if (previousJumpTime + 0.1f < Time.time) {
				bool downBool = false;
				groundedCD = Physics2D.OverlapCircle (groundCheck.position, groundedRadius + 0.01f,whatIsGround);

				if (groundedCD != null) {
					if (groundedCD.isTrigger) {
						downBool = false;
						fallingDownOnce = false;
					} else {
						downBool = groundedCD;
						fallingDownOnce = groundedCD;
					}
				}
				if (kickTemp <= 0) {
					if (groundedCD != null) {
						if (groundedCD.isTrigger) {
							grounded = false;
							grinding = false;
							onGrind.particleSystem.Stop ();
							if (SoundManager.soundOn) {
								grindSound.audio.Stop ();
							}
						} else {
							fallingDownOnce = groundedCD;
							grounded = groundedCD;
						}
					} else {
						fallingDownOnce = groundedCD;
						grounded = groundedCD;
					}
					
					anim.SetBool (hashIDs.canSlideHash, downBool);
					if (groundedCD != null) {
						if (!groundedCD.isTrigger) {
							rezHit = Physics2D.Raycast (groundCheck.position, Vector3.down, 10f, whatIsGround);
							if (rezHit.transform != null) {
								if (rezHit.transform.tag == "Floor") {
									angleDifference = -(Mathf.Atan2 (rezHit.normal.x, rezHit.normal.y) * Mathf.Rad2Deg);
									angleDifference = Mathf.Clamp (angleDifference, -14f, 14f);
									grinding = false;
									onGrind.particleSystem.Stop ();
									if (SoundManager.soundOn) {
										grindSound.audio.Stop ();
									}
								}
								if (rezHit.transform.tag == "Rail") {
									if (!grinding&& !hang) {
										onGrind.particleSystem.Play ();
										if (SoundManager.soundOn) {
											grindSound.audio.Play ();
										}
										grinding = true;
										anim.SetTrigger (hashIDs.grindTriggerHash);
									}
									anim.SetBool (hashIDs.grindHash, true);
								} else {

									if (SoundManager.soundOn) {
										grindSound.audio.Stop ();
									}
									onGrind.particleSystem.Stop ();
									grinding = false;
									anim.SetBool (hashIDs.grindHash, false);
								}
							}
						}
					} else {
						if (grinding) {
							anim.SetBool (hashIDs.grindHash, false);
							grinding = false;
							if (SoundManager.soundOn) {
								grindSound.audio.Stop ();
							}
							onGrind.particleSystem.Stop ();
						}
					}
					anim.SetBool (hashIDs.groundHash, grounded);
					if (grounded) {
						anim.SetBool (hashIDs.doubleJumpHash, false);
					}
				} else {
					onGrind.particleSystem.Stop ();
					if (SoundManager.soundOn) {
						grindSound.audio.Stop ();
					}
					grinding = false;
					anim.SetBool (hashIDs.grindHash, false);

					grounded = false;
					anim.SetBool (hashIDs.groundHash, grounded);
				}

				if (CameraFollow.firstAnim) {
					if (grounded) {
						anim.SetTrigger (hashIDs.notInJumpHash);
						doubleJump = false;
						airKick = false;
					}
				}
			
			}
			anim.SetFloat (hashIDs.vSpeedHash, rigidbody2D.velocity.y);

		}
	}
	IEnumerator ReduceKick()
	{
		anim.SetFloat (hashIDs.kickLengthHash, kickTemp);
		while (kickTemp > 0f) 
		{
			yield return null;
			rigidbody2D.velocity = new Vector2 (rigidbody2D.velocity.x, 0f);
			kickTemp -= Time.deltaTime;
			if (kickTemp <= 0) {
				rigidbody2D.gravityScale = grvScale*lvlSpeed;
				anim.SetTrigger (hashIDs.kickReadyTriggerHash);
				kickTemp = 0;
				break;
			}
			if (CameraFollow.endGame) {
				kickTemp = 0f;
				anim.SetFloat (hashIDs.kickLengthHash, kickTemp);
				StopCoroutine ("ReduceKick");
			}
			anim.SetFloat (hashIDs.kickLengthHash, kickTemp);
		}
		anim.SetFloat (hashIDs.kickLengthHash, kickTemp);
		rigidbody2D.gravityScale =grvScale * lvlSpeed;
	}

	public void SendAnimationStartToZombie(string name)
	{

	}

	public void PlayLandParticle()
	{
		if (CameraFollow.firstAnim) {
			UnityEngine.Random.Range (0, 100);
		} else {
			if (skipOne) {
				UnityEngine.Random.Range (0, 100);
			}
			skipOne = true;
		}
	}

	public void WarpPlayer(Vector3 yPoz)
	{
		anim.gameObject.transform.localPosition = Vector3.zero;
		anim.gameObject.transform.rotation = Quaternion.Euler (0, 90, 0);
		Extensions.Animator (anim.gameObject).enabled = true;
		anim.gameObject.transform.rotation = Quaternion.Euler (0, 90, 0);
		anim.gameObject.SetActive (true);
		anim.gameObject.transform.rotation = Quaternion.Euler (0, 90, 0);

		StopCoroutine ("ResetEffect");
		stopedResetEffects++;
		anim.SetBool (hashIDs.startHash, true);
		movementEffect = 1.7f;
		rigidbody2D.fixedAngle = true;
		rigidbody2D.angularVelocity = 0f;
		rigidbody2D.velocity = Vector2.zero;
		angleDifference = 0f;
		var rezzz = yPoz.x - transform.position.x;
		myTransform.rotation =Quaternion.identity;
		myTransform.position = new Vector3 (yPoz.x, yPoz.y+3f, -6.224362f);
		ScoreManager.activeObject.AddScoreOffset(rezzz);
		boxColider2d.enabled = true;
		circleColider2d.enabled = true;
		Move (1f, false, false, false, false);
		dead = false;
		doubleJump = false;
		anim.SetBool (hashIDs.deadHash, dead);
	}

	public void RevivePlayer(Vector3 yPoz)
	{
		rigidbody2D.velocity = Vector2.zero;
		anim.gameObject.transform.localPosition = Vector3.zero;
		anim.gameObject.transform.rotation = Quaternion.Euler (0, 90, 0);
		Extensions.Animator (anim.gameObject).enabled = true;
		anim.gameObject.transform.rotation = Quaternion.Euler (0, 90, 0);
		anim.gameObject.SetActive (true);
		anim.gameObject.transform.rotation = Quaternion.Euler (0, 90, 0);

		StopCoroutine ("ResetEffect");
		stopedResetEffects++;
		anim.SetBool (hashIDs.startHash, true);
		movementEffect = 1f;
		rigidbody2D.fixedAngle = true;
		rigidbody2D.angularVelocity = 0f;
		rigidbody2D.velocity = Vector2.zero;
		angleDifference = 0f;
		var rezzz = yPoz.x - transform.position.x;
		myTransform.rotation =Quaternion.identity;
		myTransform.position = new Vector3 (yPoz.x, yPoz.y+3f, -6.224362f);
		ScoreManager.activeObject.AddScoreOffset(rezzz);
		boxColider2d.enabled = true;
		circleColider2d.enabled = true;
		Move (1f, false, false, false, false);
		dead = false;
		doubleJump = false;
		anim.SetBool (hashIDs.deadHash, dead);
		reviveAnimation.SetActive (true);
		if (SoundManager.soundOn) {
			SoundManager.activeObject.reviveSound.Play ();
		}
		Invoke ("UgasiReviveStager", 2f);

		boxColider2d.enabled = true;
		circleColider2d.enabled = true;
		rigidbody2D.gravityScale = 4f;
		hang = false;
		ResetHangHash ();
		Platformer2DUserControl.disableInput = false;
	}

	void UgasiReviveStager()
	{
		reviveAnimation.SetActive (false);
	}

	public void AnimateDie()
	{
		if (!dead) {
			if (inWarp) {
				inWarp = !inWarp;
				spawnerRef.WarpZoneDeactive ();
			}
			if (SoundManager.soundOn) {
				SoundManager.activeObject.handGrindSound.Stop ();
			}
			if (SoundManager.soundOn) {
				SoundManager.activeObject.grindSound.Stop ();
			}
			Platformer2DUserControl.disableInput = false;
			staggerAnimation.SetActive (false);
			CoolDeath ();
			dead = true;
			userCntrl.cmrFollowRef.EndGame ();
			userCntrl.StopKickDie ();
			anim.SetBool (hashIDs.deadHash, true);
			anim.SetTrigger (hashIDs.deadTriggerHash);
			anim.SetBool (hashIDs.kickStartHash, false);
			if (SoundManager.soundOn) {
				SoundManager.activeObject.dieSound.Play ();
			}
			myTransform.FindChild ("ExplosionParticle").particleSystem.Emit (1);
			rigidbody2D.fixedAngle = false;
			boxColider2d.enabled = false;
			circleColider2d.enabled = false;
			onPunch.Stop ();
			rigidbody2D.velocity = Vector2.zero;
			Invoke ("umri", 1f);
			anim.GetComponent<Animator> ().StopPlayback (); 
			anim.GetComponent<Animator> ().enabled = false; 
			AnimateDie2 ();
		}
	}

	void AnimateDie2()
	{
		GameObject rezz = Instantiate (dieObject.gameObject, dieObject.gameObject.transform.position, dieObject.gameObject.transform.rotation) as GameObject;
		rezz.transform.localScale = new Vector3 (rezz.transform.localScale.x * myTransform.localScale.x, 
		                                         rezz.transform.localScale.y * myTransform.localScale.y,
		                                         rezz.transform.localScale.z * myTransform.localScale.z);
		anim.gameObject.SetActive (false);
		rezz.SetActive (true);
		destroyParts = 2f;
		DoStuffForChildren (rezz.transform);
		Destroy (rezz.gameObject, destroyParts + 0.2f);
	}

	void DoStuffForChildren(Transform t)
	{
		
		Transform[] childArray = new Transform[t.childCount];
		int i = 0;
		foreach (Transform child in t) {
			childArray [i] = child;
			i++;
		}
		foreach (Transform tt in childArray) {
			
			Vector3 rezPosition = tt.position;
			Quaternion rezRotation = tt.rotation;
			tt.parent = null;
			tt.position = rezPosition;
			tt.rotation = rezRotation;
			tt.rigidbody.AddTorque (new Vector3 (UnityEngine.Random.Range (-200f, 210f), UnityEngine.Random.Range (-200f, 200f), UnityEngine.Random.Range (-200f, 200f)));
			tt.rigidbody.AddForce (new Vector3 (UnityEngine.Random.Range (2f, 10f), UnityEngine.Random.Range (0f, 10f), UnityEngine.Random.Range (0f, 0f)), ForceMode.Impulse);
			Destroy (tt.gameObject, destroyParts);
			destroyParts += Time.deltaTime;
		}

	}


	void umri()
	{
	}

	public void StopHang()
	{
		if (hang) {
			hang = false;
			if (SoundManager.soundOn) {
				SoundManager.activeObject.handGrindSound.Stop ();
			}
			myTransform.FindChild ("holder").GetComponent<CircleCollider2D> ().enabled = false;
			anim.SetBool (hashIDs.hangHash, hang);
			rigidbody2D.gravityScale = 4f;
			boxColider2d.enabled = true;
			circleColider2d.enabled = true;
		}
	}

	public void ResetHangHash()
	{
		anim.SetBool (hashIDs.hangHash, hang);
	}



	public void StopShield(bool breakable)
	{
		if (kickTemp <= 0f || !breakable) {
			if (SoundManager.soundOn) {
				SoundManager.activeObject.shieldBreakSound.Play ();
			}
			userCntrl.StopKickDie ();
			anim.SetBool (hashIDs.deadHash, true);
			anim.SetTrigger (hashIDs.deadTriggerHash);
			anim.SetBool (hashIDs.kickStartHash, false);
			userCntrl.cmrFollowRef.ShiledPlayer ();
			CancelInvoke ("RealShieldStop");
			Invoke ("ShieldStop", .3f);
		}
	}

	void ShieldStop()
	{
			StopCoroutine ("Shild");
			shilded = false;
			barsShield [0].renderer.enabled = false;
			barsShield [1].renderer.enabled = false;
			barsShield [2].renderer.enabled = false;
			barsShield [3].renderer.enabled = false;
			barsShield [4].renderer.enabled = false;
			barsShield [5].renderer.enabled = false;
			barsShield [6].renderer.enabled = false;
			barsShield [7].renderer.enabled = false;
			barsShield [8].renderer.enabled = false;
			barsShield [9].renderer.enabled = false;
	
			GameObject.Find ("ButtonShield").animation.PlayReverseSpeed ("ButtonShieldActivated 1", -1f);
			shieldObject.collider2D.enabled = false;
			shieldObject.renderer.enabled = false;
			Invoke ("ReactivateShieldButton", shiledCoolDown);
	}

	public void ActivateBars()
	{
		if (shilded) {
			for (int i = 0; i < 10; i++) {
				barsShield [i].enabled = true;
			}
			for (int i = 0; i < 10; i++) {
				barsShield [i].color = Color.white;
			}
		}
	}

	IEnumerator FadeOutShiledBar(SpriteRenderer bar)
	{
		float alpha = 1f;
		while (alpha > 0f) 
		{
			alpha -= 0.2f * Time.deltaTime;
			bar.color = new Color (1f, 1f, 1f, bar.color.a - 0.2f * Time.deltaTime);
			yield return null;
			yield return null;
			if (!shilded) {
				break;
			}
		}
		bar.enabled = false;
		yield return null;
	}

	void ReactivateShieldButton()
	{
		shieldInCoolDown = false;
		if (CoinManager.activeObject.ShieldUsePrice <= CoinManager.coins) {
			GameObject.Find ("ButtonShield").animation.PlayReverseSpeed ("ButtonShieldActivated 2", -1f);
		}
	}

	public void Shield()
	{
		StopCoroutine ("Shild");
		shilded = true;
		ActivateBars ();
		StartCoroutine ("Shild");
	}

	IEnumerator Shild()
	{
		GameObject.Find ("ButtonShield").animation.PlayRegularSpeed ("ButtonShieldActivated", 1f);
		GameObject.Find ("ButtonShield").collider.enabled = false;
		shilded = true;
		shieldObject.collider2D.enabled = true;
		shieldObject.renderer.enabled = true;
		yield return new WaitForSeconds (0.6f);
		float timee = Time.time;
		while (timee + (shiledLength + RewardsScript.shieldLevel) > Time.time) 
		{
			if (1 - (Time.time - timee) / (shiledLength + RewardsScript.shieldLevel) < 1) {
				StartCoroutine (FadeOutShiledBar (barsShield [9]));
			}
			if (1 - (Time.time - timee) / (shiledLength + RewardsScript.shieldLevel) < 0.9f) {
				StartCoroutine (FadeOutShiledBar (barsShield [8]));
			}
			if (1 - (Time.time - timee) / (shiledLength + RewardsScript.shieldLevel) < 0.8f) {
				StartCoroutine (FadeOutShiledBar (barsShield [7]));
			}
			if (1 - (Time.time - timee) / (shiledLength + RewardsScript.shieldLevel) < 0.7f) {
				StartCoroutine (FadeOutShiledBar (barsShield [6]));
			}
			if (1 - (Time.time - timee) / (shiledLength + RewardsScript.shieldLevel) < 0.6f) {
				StartCoroutine (FadeOutShiledBar (barsShield [5]));
			}
			if (1 - (Time.time - timee) / (shiledLength + RewardsScript.shieldLevel) < 0.5f) {
				StartCoroutine (FadeOutShiledBar (barsShield [4]));
			}
			if (1 - (Time.time - timee) / (shiledLength + RewardsScript.shieldLevel) < 0.4f) {
				StartCoroutine (FadeOutShiledBar (barsShield [3]));
			}
			if (1 - (Time.time - timee) / (shiledLength + RewardsScript.shieldLevel) < 0.3f) {
				StartCoroutine (FadeOutShiledBar (barsShield [2]));
			}
			if (1 - (Time.time - timee) / (shiledLength + RewardsScript.shieldLevel) < 0.2f) {
				StartCoroutine (FadeOutShiledBar (barsShield [1]));
			}
			if (1 - (Time.time - timee) / (shiledLength + RewardsScript.shieldLevel) < 0.1f) {
				barsShield [0].renderer.enabled = false;
			}
			yield return null;
		}
		shilded = false;
		shieldObject.collider2D.enabled = false;
		shieldObject.renderer.enabled = false;
		shieldInCoolDown = true;
		Invoke ("ReactivateShieldButton", shiledCoolDown);
		if (RewardsScript.shieldLevel > 0) {
			GameObject.Find ("ButtonShield").animation.PlayReverseSpeed ("ButtonShieldActivated 1", -1f);
		}
		MissionManager.activeObject.CheckMission ("shieldNoNeed", 1);
	}

	void ReactivateCollider()
	{
		boxColider2d.enabled = true;
		circleColider2d.enabled = true;
		rigidbody2D.gravityScale = 4;
	}

	public void LandFunction()
	{
		if (SoundManager.soundOn) {
			SoundManager.activeObject.groundedSound.Play ();
		}
	}

	public void RunFunction()
	{
		if (SoundManager.soundOn && Platformer2DUserControl.start && grounded && !grinding && !inSlide && kickTemp == 0f) {
			if (lastRunSound + Time.deltaTime < Time.time) {
				lastRunSound = Time.time;
				GameObject.Find ("run" + runValue + "Sound").audio.Play ();
				runValue++;
				if (runValue == 5) {
					runValue = 1;
				}
			}
		}
	}

	void CheckBeneathPlayer()
	{
		RaycastHit2D rezult =Physics2D.Raycast (groundCheck.position + Vector3.right*0.2f, Vector3.down, 1f, whatIsEnemy);
		if (rezult.transform != null) {
			Debug.Log (rezult.transform.name+"");
			rezult.transform.name = "HubaBuba";
			Invoke ("CallDie", 0.2f);
		}
	}

	void CallDie()
	{
		userCntrl.cmrFollowRef.AnimateHit ();
	}

	public void Move(float move, bool slide, bool jump,bool kick, bool shild)
	{
		if (hang && currAngle != 0f) {
			rigidbody2D.velocity = new Vector2 (move * maxSpeed*Mathf.Cos (currAngle*Mathf.Deg2Rad), move * maxSpeed*Mathf.Sin (currAngle*Mathf.Deg2Rad));
		}
		if (!hang) {
			currAngle = 0f;
		}
		if (jump) {
			if (hang) {
				hang = false;
				if (SoundManager.soundOn) {
					SoundManager.activeObject.handGrindSound.Stop ();
				}
				anim.SetBool (hashIDs.hangHash, hang);
				myTransform.FindChild ("holder").GetComponent<CircleCollider2D> ().enabled = false;
				boxColider2d.enabled = false;
				circleColider2d.enabled = false;
				Invoke ("ReactivateCollider", hangJumpTransitionTime);
			}
		}
		if (shild) {
			shilded = true;
			shieldObject.collider2D.enabled = true;
			shieldObject.renderer.enabled = true;
			StartCoroutine ("Shild");
		}
		


		if (animatingStuff) {
			return;
		}

		
		move *= speedUpFactor;
		if (dead) {
			return;
		}
		move *= movementEffect;
		anim.SetFloat (hashIDs.speedHash, speedUpFactor * movementEffect);
		if (slide) {
			bool hangCollider = false;
			if (grinding && !hang) {
				Platformer2DUserControl.disableInput = true;
				if (SoundManager.soundOn) {
					SoundManager.activeObject.handGrindSound.Play ();
				}
				anim.SetBool (hashIDs.hangHash, hang);
				anim.SetTrigger (hashIDs.hangDownTriggerHash);
				CheckBeneathPlayer ();
				return;
			}
			if (hang) {
				hangCollider = true;
				slide = false;
				if (SoundManager.soundOn) {
					SoundManager.activeObject.handGrindSound.Stop ();
				}
				Debug.Log ("HangTFalseEndTrigger");
				hang = false;
				myTransform.FindChild ("holder").GetComponent<CircleCollider2D> ().enabled = false;
				anim.SetBool (hashIDs.hangHash, hang);
			}
			if (!grounded && !fallingDownOnce &&!inSlide && !hangCollider) {

				RaycastHit2D rezult = Physics2D.Raycast (groundCheck.position, Vector3.down, 2.4f, whatIsGround);
				if (rezult.transform != null) {
					if (rezult.transform.tag == "Floor") {
						anim.SetBool (hashIDs.slideHash, slide);
						inSlide = slide;
						if (shilded) {
							shieldObject.transform.localPosition = shieldRollPosition;
							shieldObject.transform.localScale = shieldRollScale;
						}
					} else {
						rigidbody2D.AddForce (fallDownForce);
						fallingDownOnce = true;
					}
				} else {
					rigidbody2D.AddForce (fallDownForce);
					fallingDownOnce = true;
				}
			} else {
				if (shilded) {
					shieldObject.transform.localPosition = shieldRollPosition;
					shieldObject.transform.localScale = shieldRollScale;
				}
				inSlide = slide;
				anim.SetBool (hashIDs.slideHash, slide);
			}
		} else {

			bool movedOnGround = false;
			if (hang || grounded) {
				if (!jump) {
					if (kickTemp < 0.1f) {
						anim.SetBool (hashIDs.slideHash, slide);
						anim.SetTrigger (hashIDs.slideReadyHash);
						move = slide ? move * crouchSpeed : move;
						rigidbody2D.velocity = new Vector2 (move * maxSpeed, rigidbody2D.velocity.y);
						if (move > 0 && !facingRight)
							Flip ();
						else if (move < 0 && facingRight)
							Flip ();
						movedOnGround = true;
					}
				}
			}
			if (!movedOnGround) {
				if (movementEffect != 1) {

					if (hang && currAngle != 0f) {
						rigidbody2D.velocity = new Vector2 (0f, rigidbody2D.velocity.y + 1f*Mathf.Acos(-currAngle));
					} else {
						rigidbody2D.velocity = new Vector2 (move * maxSpeed, rigidbody2D.velocity.y);
					}
				}
				anim.SetBool (hashIDs.slideHash, slide);
				anim.SetTrigger (hashIDs.slideReadyHash);
			}
		}
		if (grounded && jump && !hang) {
			if (kickTemp > 0f) {
				Debug.Log ("stp KICK jmo");
				StopCoroutine ("ReduceKick");
				kickTemp = 0f;
				onPunch.Stop ();
				anim.SetFloat (hashIDs.kickLengthHash, kickTemp);
				rigidbody2D.gravityScale = grvScale * lvlSpeed;
			}
			if (grounded && hang) {
				Debug.Log ("AA LUDILO");
			}
			previousJumpTime = Time.time;
			anim.SetBool (hashIDs.groundHash, false);
			grounded = false;
			grinding = false;
			onGrind.particleSystem.Stop ();
			if (SoundManager.soundOn) {
				grindSound.audio.Stop ();
			}
			anim.SetBool (hashIDs.grindHash, false);
			rigidbody2D.velocity = Vector2.zero;
			rigidbody2D.AddForce (new Vector2(jumpForce.x ,jumpForce.y));
			
			MissionManager.activeObject.CheckMission ("jump",1);
			if (SoundManager.soundOn) {
				SoundManager.activeObject.jumpSound.Play ();
			}
		}else if (!doubleJump && jump && previousJumpTime + 0.1f < Time.time) {
			anim.SetTrigger (hashIDs.notInJumpHash);
			if (kickTemp > 0) {
				StartCoroutine ("Jump2", kickTemp+2*Time.deltaTime+0.01f);
			} else {
				previousJumpTime = Time.time;
				doubleJump = true;
				anim.SetBool (hashIDs.doubleJumpHash, true);
				rigidbody2D.velocity = Vector2.zero;
				rigidbody2D.velocity = new Vector2 (doubleJumpForce.x / 50f, doubleJumpForce.y / 50f);
				MissionManager.activeObject.CheckMission ("jump",1);
			if (SoundManager.soundOn) {
					SoundManager.activeObject.doubleJumpSound.Play ();
				}
			}
		}


		if (grounded && kick) {
			if (kickTemp <= 0f) {
				anim.SetTrigger (hashIDs.slideReadyHash);
				anim.SetBool (hashIDs.slideHash, false);
				grounded = false;
				kickTemp = kickTime;
				if (SoundManager.soundOn) {
					SoundManager.activeObject.punchSound.Play ();
				}
				onPunch.Play ();
				anim.SetFloat (hashIDs.kickLengthHash, kickTemp);
				anim.SetBool (hashIDs.kickStartHash, kick);
				rigidbody2D.gravityScale = 0f;
				rigidbody2D.velocity = Vector2.zero;
			
				rigidbody2D.AddForce (new Vector2 (strikeForce.x, strikeForce.y));
				StartCoroutine ("ReduceKick");
			}
		} else if(!airKick && kick){
			
			if (kickTemp <= 0f) {
				anim.SetTrigger (hashIDs.slideReadyHash);
				anim.SetBool (hashIDs.slideHash, false);
				grounded = false;
				kickTemp = kickTimeAir;
				anim.SetBool (hashIDs.kickStartHash, kick);
				anim.SetFloat (hashIDs.kickLengthHash, kickTemp);
				rigidbody2D.velocity = Vector2.zero;
				rigidbody2D.AddForce (new Vector2 (strikeForce.x, strikeForce.y));
				if (!hang) {
					airKick = true;
				}
				rigidbody2D.gravityScale = 0f;
				anim.SetTrigger (hashIDs.notInJumpHash);
				onPunch.Play ();
				if (SoundManager.soundOn) {
					SoundManager.activeObject.punchSound.Play ();
				}
				StartCoroutine ("ReduceKick");
			}
		} else if (kick) {
			kick = false;
		} else {

			if (kickTemp <= 0) {
				if (rigidbody2D.gravityScale != 0) {
					rigidbody2D.gravityScale = grvScale * lvlSpeed;
				}

			}
		}
		
		inSlide = slide;
		if (slide) {
			if (shilded) {
				shieldObject.transform.localPosition = shieldRollPosition;
				shieldObject.transform.localScale = shieldRollScale;
			}
		} else {
			if (shilded) {
				shieldObject.transform.localPosition = shieldRegularPosition;
				shieldObject.transform.localScale = shieldRegularScale;
			}
		} 

		}
		
	public void EndedSlide()
	{
		onSlide.SetActive (false);
	}

	IEnumerator Jump2(float wt)
	{
		yield return new WaitForSeconds (wt+0.1f);
		yield return null;
		doubleJump = true;
		anim.SetBool (hashIDs.doubleJumpHash, true);
		rigidbody2D.velocity = Vector2.zero;
		rigidbody2D.velocity = new Vector2 (doubleJumpForce.x / 50f, doubleJumpForce.y / 50f);
		MissionManager.activeObject.CheckMission ("jump",1);
		if (SoundManager.soundOn) {
			SoundManager.activeObject.doubleJumpSound.Play ();
		}
		yield return null;
	}

	public void AddSlideForce()
	{
		boxColider2d.enabled = false;
		onSlide.SetActive (true);
		if(SoundManager.soundOn){
			SoundManager.activeObject.rollSound.Play();
		}
		userCntrl.SlideStart ();
		rigidbody2D.velocity = Vector2.zero;
		rigidbody2D.AddForce (new Vector2(slideForce.x ,slideForce.y));
		MissionManager.activeObject.CheckMission ("slide",1);
	}

	public void Flip() {
		facingRight = !facingRight;
		Vector3 theScale = myTransform.localScale;
		theScale.x *= -1;
		myTransform.localScale = theScale;
	}
}
