/*
 * Drives the main camera and the menus around a run. Awake fits the GUI layout and the ortho size
 * to the screen's aspect against 16:9, then either starts gameplay at once (when
 * Platformer2DUserControl.start is already set) or shows the main menu. StartMenu hides the menu
 * and runs GoToCamera, which moves the camera onto the player and starts the run. While a run is
 * live, Update calls Set once and then TrackPlayer every frame. After EndGame it instead reads
 * taps on the revive, game-over and pause buttons. The static endGame, tutorijalBool and firstAnim
 * flags carry state between these paths and other scripts.
 */
using System.Collections;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;

public class CameraFollow : MonoBehaviour {

	public Transform player;			// Reference to the player's transform.

	/// <summary>
	/// Also used as the Lerp rate in TrackPlayer: at 8 and 60 fps the camera closes about 8/60, or
	/// 13%, of the x gap each frame.
	/// </summary>
	public float xSmooth = 8f;			// How smoothly the camera catches up with it's target movement in the x axis.
	public float ySmooth = 8f;			// How smoothly the camera catches up with it's target movement in the y axis.

	/// <summary>
	/// Divides ySmooth in TrackPlayer's vertical speed cap, so 8 and 10 add 0.8 units per second to
	/// the base 2.2.
	/// </summary>
	public float yMovement = 10f;
	/// <summary>
	/// Name of the GUI object under the pointer at mouse-down, or empty; a release only acts if it
	/// hits the same name.
	/// </summary>
	private string clickedOn = string.Empty;
	private Vector3 playerPosition; 
	/// <summary>
	/// Offset from the player to the camera target; x is a fraction of the visible half-width
	/// (ortho size times aspect).
	/// </summary>
	private Vector3 cameraCorrectionPosition; 
	public Vector2 cameraCorrection;
	/// <summary>
	/// Fixed z the camera tracks at; multiplied by mnozioc during setup, so each setup pass scales
	/// it again.
	/// </summary>
	public float cameraZDistance = -15.2f;
	/// <summary>
	/// Seconds before CancelHeadStart retracts the head-start button on its own.
	/// </summary>
	private float headStartWait = 2f;
	
	[HideInInspector]
	public Vector3 deltaPosition;
	private PlatformerCharacter2D plControler;
	
	/// <summary>
	/// Gates TrackPlayer in Update; funk1 and Tutfunk1 set it back to true.
	/// </summary>
	private bool readySkipStuff = true;

	private Camera uiCamera;
	
	/// <summary>
	/// Ratio of 16:9 to the current camera aspect, e.g. 1.7777778 / 1.3333 = 1.333 on a 4:3 screen;
	/// it scales the ortho size, z distance and y correction.
	/// </summary>
	private float mnozioc;
	/// <summary>
	/// Single saved scale, so a press must be followed by a release on the same button before
	/// another press.
	/// </summary>
	private Vector3 scaleSave;
	/// <summary>
	/// Base camera position used when gameplay starts without the GoToCamera move.
	/// </summary>
	public Vector3 CameraPosition; 
	
	/// <summary>
	/// Coin cost of a coin revive, starting at 100 and multiplied by 1.5 after each one.
	/// </summary>
	private int lifePrice = 100;
	public static bool tutorijalBool;
	private SpawnerScript spawnerRef;
	[HideInInspector]
	public bool isReloading;
	private MenuScript menuScript;
	private GameObject interfaceHolder1Animator;
	private GameObject interfaceHolder2Animator;
	private Camera guiCamera;
	private Transform myTransform;
	public GameObject dust1;
	public GameObject dust2;
	public GameObject dust3;
	public GameObject dust4;

	/// <summary>
	/// True once the aspect scaling has run. Update calls Set only while it is false, so the
	/// scaling is not applied twice.
	/// </summary>
	private bool toSet = false;

	/// <summary>
	/// Blocks repeated taps on end-game actions; ReEnable clears it one second after a revive.
	/// </summary>
	private bool disableClick;

	/// <summary>
	/// True while the revive menu is up. Only then do Escape and the Cancel, Watch and CoinRevive
	/// buttons act.
	/// </summary>
	private bool reviveNow = false;
	
	/// <summary>
	/// Static, so it must be reset in Awake; while true, Update stops tracking and handles end-game
	/// input instead.
	/// </summary>
	public static bool endGame = false;
    /// <summary>
    /// When false, TrackPlayer pins the camera height to 3.64; funk and Tutfunk set it back to
    /// true.
    /// </summary>
    private bool yReady = true;
    private Vector3 newPosition;
    /// <summary>
    /// SmoothDamp keeps its running velocity in these fields between frames.
    /// </summary>
    private float yVelocity = 1f;
    private Vector3 cameraVelocity = Vector3.one;

	/// <summary>
	/// Raised at the end of GameOverPlay2. Awake clears it because static events outlive the scene
	/// and would keep old handlers.
	/// </summary>
	public static event EventHandler EndOfGame;
	public static bool firstAnim = true;

	/// <summary>
	/// Shrinks a button to 90% on press (Onoff 1) and restores the saved scale for any other value;
	/// names containing "Dark" are left unscaled.
	/// </summary>
	void AnimateButton(GameObject btn, int Onoff){
		if(btn.name.Contains("Darkness")){
			return;
		}
		if(btn.name.Contains("Dark")){
			return;
		}
		if(Onoff == 1){
			scaleSave = btn.transform.localScale;
			btn.transform.localScale *= 0.9f;
		}
		else{
			btn.transform.localScale = scaleSave;
		}
	}

	/// <summary>
	/// Casts a ray from the GUI camera through the screen point and returns the name of the first
	/// collider hit within 500 units, or an empty string when nothing is hit.
	/// </summary>
	string RaycastFunct(Vector3 v )
	{
		var p = guiCamera.ScreenPointToRay( v+Vector3.forward*10 );
		RaycastHit r;
		if (Physics.Raycast(p, out r, 500)){
			return (r.transform.name );	
		}
		return string.Empty;
	}

	/// <summary>
	/// Runs the same HUD reveal as Awake's gameplay branch and GoToCamera, but after a tutorial
	/// ends. The side panels slide in, and the shield button uses one of two spawn clips depending
	/// on whether coins cover its price.
	/// </summary>
	public void EndTutorial(){
		tutorijalBool = false;
		StartCoroutine(interfaceHolder1Animator.animation.Play("LeftEnterAnim",false, what=>{}));
		StartCoroutine(interfaceHolder2Animator.animation.Play("RightEnterAnim",false, what=>{}));
		
		if(RewardsScript.shieldLevel > 0){
			menuScript.buttonShield.SetActive(true);
			if(CoinManager.activeObject.ShieldUsePrice <= CoinManager.coins){
				menuScript.buttonShield.animation.PlayRegularSpeed("ButtonShieldSpawn",1);
			}
			else{
				menuScript.buttonShield.animation.PlayRegularSpeed("ButtonShieldSpawn 1",1);
			}
		}
		if(RewardsScript.headStartLevel > 0){
			
			// The head-start button appears if it is affordable or if the "firstWarp" key was
			// never saved; in the latter case its price label shows the free text.
			if(CoinManager.activeObject.HeadStartPrice <= CoinManager.coins || !PlayerPrefs.HasKey("firstWarp")){
				menuScript.buttonHeadStart.SetActive(true);
				if(!PlayerPrefs.HasKey("firstWarp")){
					GameObject.Find("priceHeadStart").TextMesh().text = LanguageManager.freeText;
				}
				menuScript.buttonHeadStart.animation.PlayRegularSpeed("ButtonShieldSpawn",1);
				// The button retracts on its own after headStartWait seconds unless it has been
				// used.
				Invoke("CancelHeadStart", headStartWait);
			}
		}
		else{
			// Without a head-start level, the object found by this name is destroyed after 2
			// seconds.
			Destroy(GameObject.Find("F1-5000cA1"),2);
		}
		
	}

	/// <summary>
	/// Caches scene objects, cuts visuals by device memory, and anchors HUD holders to the GUI
	/// camera's corners. It then branches into a direct run start or the main menu.
	/// </summary>
	void Awake(){
		guiCamera = GameObject.Find("GUI Camera").camera;
		myTransform = transform;
		interfaceHolder2Animator = GameObject.Find("InterfaceHolder2");
		interfaceHolder1Animator = GameObject.Find("InterfaceHolder1");
		menuScript = myTransform.GetComponent<MenuScript>();
		spawnerRef = myTransform.GetComponent<SpawnerScript>();
		
		// Memory tiers in MB. Below 600, texture resolution drops one mip level and three
		// background objects are turned off. Below 1900, only Rays is turned off. Only larger
		// devices reach the dust choice.
		if(SystemInfo.systemMemorySize < 600){
			QualitySettings.masterTextureLimit = 1;
			GameObject.Find("BackgroundStructures").SetActive(false);
			if(GameObject.Find("Rays") != null){
				GameObject.Find("Rays").SetActive(false);
			}
			GameObject.Find("Background").SetActive(false);
		}
		else
		if(SystemInfo.systemMemorySize < 1900){
			if(GameObject.Find("Rays") != null){
				GameObject.Find("Rays").SetActive(false);
			}
		}
		else
		if(MenuScript.everyOther < 5){
			dust1.SetActive(true);
			dust2.SetActive(true);
			dust3.SetActive(false);
			dust4.SetActive(false);
		}
		else{
			dust1.SetActive(false);
			dust2.SetActive(false);
			dust3.SetActive(true);
			dust4.SetActive(true);
		}
		
		if(FB.IsLoggedIn){
		}
		
		// Viewport corners (0/1, 0/1) at depth 20 place each holder at a screen corner regardless
		// of resolution.
		GameObject.Find("LowerRightHolder").transform.position = guiCamera.ViewportToWorldPoint(new Vector3(1,0,20));
		GameObject.Find("LowerLeftHolder").transform.position = guiCamera.ViewportToWorldPoint(new Vector3(0,0,20));
		GameObject.Find("UpperLeftHolder").transform.position = guiCamera.ViewportToWorldPoint(new Vector3(0,1,20));
		GameObject.Find("UpperRightHolder").transform.position = guiCamera.ViewportToWorldPoint(new Vector3(1,1,20));
		
		// Pushes the first GUI child deeper on narrower screens: on 4:3, (1.7778 - 1.3333) * 2.5 =
		// 1.11 units, and 0 on 16:9.
		guiCamera.transform.GetChild(0).transform.localPosition = new Vector3(0,0,(1.7777778f- camera.aspect)*2.5f);
		GameObject.Find("shiledFirstHolder").transform.position = guiCamera.ViewportToWorldPoint(new Vector3(0,0,4.465f));
		
		GameObject.Find("intHold").transform.position = guiCamera.ViewportToWorldPoint(new Vector3(0,1, 11f + (1.7777778f- camera.aspect)*2.5f));
		GameObject.Find("intHold2").transform.position = guiCamera.ViewportToWorldPoint(new Vector3(1,1,11f + (1.7777778f- camera.aspect)*2.5f));
		
		
		// Gameplay is already flagged to start, so the menu is skipped. The first menu moves 20
		// units left, the camera is set up in place and the HUD is revealed immediately.
		if(Platformer2DUserControl.start){
			GameObject.Find("FirstMenu").transform.position = Vector3.left*20;
			
			myTransform.rotation= Quaternion.identity;
	 		toSet = true;
			
			
			// Ortho size is 5.3 at 16:9; on 4:3 it becomes 5.3 * 1.333 = 7.07 after rounding to
			// two decimals.
			mnozioc =  1.7777778f/camera.aspect;
			
			float orthoSize = mnozioc*5.3f;
			float oldcrc = cameraCorrection.y;
			cameraZDistance = cameraZDistance*mnozioc;
			cameraCorrection = new Vector2(cameraCorrection.x, mnozioc*cameraCorrection.y);
			
			camera.orthographicSize = (float)Math.Round(orthoSize,2);
			myTransform.Translate(0,cameraCorrection.y - oldcrc, 0);
			 
			// ortho times aspect is the visible half-width: 5.3 * 1.7778 = 9.42, so a correction x
			// of 0.5 puts the player 4.71 units from centre.
			cameraCorrectionPosition = new Vector3(Camera.main.orthographicSize*Camera.main.aspect*cameraCorrection.x, cameraCorrection.y, 0);

			plControler = player.GetComponent<PlatformerCharacter2D>();
			playerPosition = player.position + cameraCorrectionPosition; 

			// The final position comes from CameraPosition plus the correction, replacing the
			// earlier Translate.
			myTransform.position =  CameraPosition + new Vector3(cameraCorrection.x, cameraCorrection.y, 0);
			
			PlatformerCharacter2D.activeObject.StartAnimator();
			
			Platformer2DUserControl.start = true;
			toSet = true;

			StartCoroutine(interfaceHolder1Animator.animation.Play("LeftEnterAnim",false, what=>{}));
			StartCoroutine(interfaceHolder2Animator.animation.Play("RightEnterAnim",false, what=>{}));
			
			if(RewardsScript.shieldLevel > 0){
				menuScript.buttonShield.SetActive(true);
				if(CoinManager.activeObject.ShieldUsePrice <= CoinManager.coins){
					menuScript.buttonShield.animation.PlayRegularSpeed("ButtonShieldSpawn",1);
				}
				else{
					menuScript.buttonShield.animation.PlayRegularSpeed("ButtonShieldSpawn 1",1);
				}
			}
			if(RewardsScript.headStartLevel > 0){
		
				if(CoinManager.activeObject.HeadStartPrice <= CoinManager.coins || !PlayerPrefs.HasKey("firstWarp")){
					menuScript.buttonHeadStart.SetActive(true);
					if(!PlayerPrefs.HasKey("firstWarp")){
						GameObject.Find("priceHeadStart").TextMesh().text = LanguageManager.freeText;
					}
					menuScript.buttonHeadStart.animation.PlayRegularSpeed("ButtonShieldSpawn",1);
					Invoke("CancelHeadStart", headStartWait);
				}
			}
			else{
				Destroy(GameObject.Find("F1-5000cA1"),2);
			}
			
			spawnerRef.ResetedFloor(null);
			menuScript.buttonsMainMenu.SetActive(false);
		}
		else{
			GameObject.Find("BackgroundClouds").animation.Play();
			animation.Play("CameraIdle");
			if(GameObject.Find("ButtonCoin")){
				GameObject.Find("ButtonCoin").collider.enabled = true;
			}
			GameObject.Find("ButtonSettings").collider.enabled = true;
			GameObject.Find("ButtonUpgrades").collider.enabled = true;
			GameObject.Find("ButtonLeaderboards").collider.enabled = true;
			GameObject.Find("ButtonMissions").collider.enabled = true;
			GameObject.Find("Player").animation.PlayRegular("PlayerButtonSpawn");
			GameObject.Find("DailyButton").animation.PlayRegular("DailyBoxEnter");
			GameObject.Find("ButtonSettings").animation.PlayRegular("ButtonSpawn");
			GameObject.Find("ButtonUpgrades").animation.PlayRegular("ButtonSpawn");
			GameObject.Find("ButtonLeaderboards").animation.PlayRegular("ButtonSpawn");
			GameObject.Find("ButtonMissions").animation.PlayRegular("ButtonSpawn");
			
			// The inner button animations start 0.6 s later, once the spawn clips are under way.
			Invoke("StartButtonsInsideAnim",0.6f);
		}
		
		// Static end-of-game state survives the scene load, so it is cleared here for the new
		// scene.
		EndOfGame = null;
		endGame = false;
		Destroy(GameObject.Find("aTutorial"));
		ServerManager.scene++;

	}

	/// <summary>
	/// Enables the Play collider last, so Play cannot be tapped before the menu has finished
	/// appearing.
	/// </summary>
	private void StartButtonsInsideAnim(){
		GameObject.Find("Player").transform.GetChild(1).animation.Play();
		if(GameObject.Find("ButtonCoin")){
			GameObject.Find("ButtonCoin").transform.GetChild(1).animation.Play();
		}
		GameObject.Find("ButtonSettings").transform.GetChild(1).animation.Play();
		GameObject.Find("ButtonUpgrades").transform.GetChild(1).animation.Play();
		GameObject.Find("ButtonLeaderboards").transform.GetChild(1).animation.Play();
		GameObject.Find("ButtonMissions").transform.GetChild(1).animation.Play();
		
		GameObject.Find("Play").collider.enabled = true;
	}
	
	/// <summary>
	/// Leaves the main menu. On the very first launch it forces the tutorial and records the
	/// "Tutorial" key, so later launches use the caller's flag.
	/// </summary>
	public void StartMenu(bool tut){
		
		GameObject.Find("BackgroundClouds").animation.Stop();
		animation.Stop("CameraIdle");
		if(!PlayerPrefs.HasKey("Tutorial")){
			PlayerPrefs.SetInt("Tutorial",1);
			tut = true;
		}
		
		if(tut){
			tutorijalBool = true;
			spawnerRef.TutorailStart();
			
			// The tutorial starts with kick, shield, slide and jump all disabled; funk re-enables
			// them after a non-tutorial ResetY.
			Platformer2DUserControl.disableKick = Platformer2DUserControl.disableShiled = Platformer2DUserControl.disableSlide = Platformer2DUserControl.disableJump = true;
		}
		else{
			spawnerRef.ResetedFloor(null);
		}
		
		
		GameObject.Find("Player").transform.GetChild(1).animation.Stop();
		if(GameObject.Find("ButtonCoin")){
			GameObject.Find("ButtonCoin").transform.GetChild(1).animation.Stop();
		}
		GameObject.Find("ButtonSettings").transform.GetChild(0).animation.Stop();
		GameObject.Find("ButtonSettings").transform.GetChild(1).animation.Stop();
		GameObject.Find("ButtonUpgrades").transform.GetChild(0).animation.Stop();
		GameObject.Find("ButtonUpgrades").transform.GetChild(1).animation.Stop();
		GameObject.Find("ButtonLeaderboards").transform.GetChild(0).animation.Stop();
		GameObject.Find("ButtonLeaderboards").transform.GetChild(1).animation.Stop();
		GameObject.Find("ButtonMissions").transform.GetChild(0).animation.Stop();
		GameObject.Find("ButtonMissions").transform.GetChild(1).animation.Stop();
				
		GameObject.Find("Player").animation.PlayReverse("PlayerButtonSpawn");
		GameObject.Find("DailyButton").animation.PlayReverse("DailyBoxEnter");
		GameObject.Find("ButtonSettings").animation.PlayReverse("ButtonSpawn");
		GameObject.Find("ButtonUpgrades").animation.PlayReverse("ButtonSpawn");
		GameObject.Find("ButtonLeaderboards").animation.PlayReverse("ButtonSpawn");
		GameObject.Find("ButtonMissions").animation.PlayReverse("ButtonSpawn");
		
		// Colliders go off while the buttons animate out, so they cannot be tapped during the
		// exit.
		if(GameObject.Find("ButtonCoin")){
			GameObject.Find("ButtonCoin").collider.enabled = false;
		}
		GameObject.Find("ButtonSettings").collider.enabled = false;
		GameObject.Find("ButtonUpgrades").collider.enabled = false;
		GameObject.Find("ButtonLeaderboards").collider.enabled = false;
		GameObject.Find("ButtonMissions").collider.enabled = false;
		
		// Started by name so it can be matched by name-based StopCoroutine calls.
		StartCoroutine("GoToCamera");
	}
	
	/// <summary>
	/// Scales for the aspect, then moves the camera to a point near the player one axis at a time
	/// before starting the run.
	/// </summary>
	IEnumerator GoToCamera(){
		// Set first so Update's Set fallback does not scale cameraZDistance and cameraCorrection a
		// second time.
		toSet = true;
		mnozioc =  1.7777778f/camera.aspect;
		
		float orthoSize = mnozioc*5.3f;
		float oldcrc = cameraCorrection.y;
		cameraZDistance = cameraZDistance*mnozioc;
		cameraCorrection = new Vector2(cameraCorrection.x, mnozioc*cameraCorrection.y);
		
		plControler = player.GetComponent<PlatformerCharacter2D>();
		
		float newcamo=(float)Math.Round(orthoSize,2);
		cameraCorrectionPosition = new Vector3(newcamo*Camera.main.aspect*cameraCorrection.x, cameraCorrection.y, 0);
		
		// The target is taken once: x sits 1.9 units left of the corrected player x, y adds a
		// third of focusY, and z is the scaled distance.
		Vector3 nplayerPosition = new Vector3(player.position.x + cameraCorrectionPosition.x-1.9f, cameraCorrectionPosition.y + player.position.y +plControler.focusY/3f, cameraZDistance);
		myTransform.animation.Play("menucame");
		// Ends on exact equality; MoveTowards lands exactly on the target value, so the loop ends
		// once all three axes arrive.
		while(myTransform.position != nplayerPosition)
		{
			float x = myTransform.position.x;
			float y = myTransform.position.y;
			float z = myTransform.position.z;
			
			// At 60 fps the per-frame step is 0.077 * mnozioc in x, 0.04 in y and 0.06 in z,
			// independent of frame rate.
			x = Mathf.MoveTowards(x,nplayerPosition.x, Time.deltaTime*60*0.077f*mnozioc);
			y = Mathf.MoveTowards(y,nplayerPosition.y, Time.deltaTime*60*0.04f*mnozioc);
			z = Mathf.MoveTowards(z,nplayerPosition.z, Time.deltaTime*60*0.06f*mnozioc);
			myTransform.position = new Vector3(x,y,z);
			yield return null;
		}
		// Only after arrival do the animator, the start flag and scoring begin.
		PlatformerCharacter2D.activeObject.StartAnimator();
		Platformer2DUserControl.start = true;
		ScoreManager.activeObject.EnableScore();
		
			
		playerPosition = player.position + cameraCorrectionPosition;
		yield return null;
		
		// In the tutorial the HUD reveal is left for EndTutorial.
		if(!tutorijalBool){
			
			StartCoroutine(interfaceHolder1Animator.animation.Play("LeftEnterAnim",false, what=>{}));
			StartCoroutine(interfaceHolder2Animator.animation.Play("RightEnterAnim",false, what=>{}));
			
			if(RewardsScript.shieldLevel > 0){
				menuScript.buttonShield.SetActive(true);
				if(CoinManager.activeObject.ShieldUsePrice <= CoinManager.coins){
					menuScript.buttonShield.animation.PlayRegularSpeed("ButtonShieldSpawn",1);
				}
				else{
					menuScript.buttonShield.animation.PlayRegularSpeed("ButtonShieldSpawn 1",1);
				}
			}
			if(RewardsScript.headStartLevel > 0){
				if(CoinManager.activeObject.HeadStartPrice <= CoinManager.coins || !PlayerPrefs.HasKey("firstWarp")){
					menuScript.buttonHeadStart.SetActive(true);
					if(!PlayerPrefs.HasKey("firstWarp")){
						GameObject.Find("priceHeadStart").TextMesh().text = LanguageManager.freeText;
					}
					menuScript.buttonHeadStart.animation.PlayRegularSpeed("ButtonShieldSpawn",1);
					Invoke("CancelHeadStart", headStartWait);
				}
			}
			else{
				Destroy(GameObject.Find("F1-5000cA1"), 2);
			}
		}
		
		
		toSet = true;
		yield return null;
		
		// Main menu buttons are hidden one second after the run begins.
		yield return new WaitForSeconds(1);
		menuScript.buttonsMainMenu.SetActive(false);
	}

	/// <summary>
	/// Retracts the head-start button only if its spawn clip was last played forward, so an
	/// already-hidden button is not reversed again. Its collider is disabled first.
	/// </summary>
	public void CancelHeadStart(){
		if(RewardsScript.headStartLevel > 0 && menuScript.buttonHeadStart.animation["ButtonShieldSpawn"].speed > 0){
			menuScript.buttonHeadStart.collider.enabled = false;
			menuScript.buttonHeadStart.animation.PlayReverseSpeed("ButtonShieldSpawn",-1);
			Destroy(GameObject.Find("F1-5000cA1"),2);
		}
	}
	
	private void StartPlayer(){
		

	}

	/// <summary>
	/// Fallback setup when a run starts without Awake's or GoToCamera's scaling. It does the same
	/// aspect scaling but places the camera at CameraPosition without the correction offset.
	/// </summary>
	void Set(){
		
		toSet = true;
		
		mnozioc =  1.7777778f/camera.aspect;
		
		float orthoSize = mnozioc*5.3f;
		float oldcrc = cameraCorrection.y;
		cameraZDistance = cameraZDistance*mnozioc;
		cameraCorrection = new Vector2(cameraCorrection.x, mnozioc*cameraCorrection.y);
		
		camera.orthographicSize = (float)Math.Round(orthoSize,2);
		myTransform.Translate(0,cameraCorrection.y - oldcrc, 0);
		
		cameraCorrectionPosition = new Vector3(Camera.main.orthographicSize*Camera.main.aspect*cameraCorrection.x, cameraCorrection.y, 0);
		
		plControler = player.GetComponent<PlatformerCharacter2D>();
		playerPosition = player.position + cameraCorrectionPosition; 
			
		myTransform.position =  CameraPosition;
		
	}
	private void PomeriZombi(){
	}

	/// <summary>
	/// Restarts camera easing: SetXSmooth ramps the x rate after 2.9 s, tracking is re-enabled at
	/// 2.9 s, and the y lock is released at 5.8 s.
	/// </summary>
	public void ResetY(){
		
		StartCoroutine("SetXSmooth", 2.9f);
		if(!tutorijalBool){
			Invoke("funk",5.8f);
			Invoke("funk1",2.9f);
		}
		else{
			Invoke("Tutfunk",5.8f);
			Invoke("Tutfunk1",2.9f);
		}
	}
	
	void Tutfunk1(){
		readySkipStuff = true;
	}
	
	void Tutfunk(){
		firstAnim = true;
        yReady = true;
	}
	
	
	
	void funk1(){
		readySkipStuff = true;
	}
	
	/// <summary>
	/// Besides releasing y, re-enables all four player actions; the tutorial variant Tutfunk leaves
	/// them as they are.
	/// </summary>
	void funk(){
		firstAnim = true;
        yReady = true;
		bool what = false;
		Platformer2DUserControl.disableKick = what;
		Platformer2DUserControl.disableSlide = what;
		Platformer2DUserControl.disableJump = what;
		Platformer2DUserControl.disableShiled = what;
	}

	void LateUpdate(){
	}
	
	
	private void ReEnable(){
		disableClick = false;
	}

	 /// <summary>
	 /// Drops xSmooth to 1 and raises it by 0.02 per frame back to its previous value; from 8 that
	 /// takes (8 - 1) / 0.02 = 350 frames.
	 /// </summary>
	 private IEnumerator SetXSmooth(float delay) {
		yield return new WaitForSeconds(delay);
		float targetXSmooth = xSmooth;
		xSmooth = 1;
		while(xSmooth < targetXSmooth){
			xSmooth+=0.02f;
			yield return null;
		}
		xSmooth = targetXSmooth;
	}

	/// <summary>
	/// Shield revive: the floor revives with no coin charge and no change to lifePrice.
	/// </summary>
	public void ShiledPlayer(){
		reviveNow = false;
		spawnerRef.ReviveFloor();
		Invoke("ReEnable",1f);
		disableClick = true;
		endGame = false;
	}
	
	/// <summary>
	/// Closes the revive menu and revives the floor. Later coin revives cost more, and clicks are
	/// blocked for one second.
	/// </summary>
	public void RevivePlayer(){
		reviveNow = false;
		
		GameObject.Find("ReviveMenu").animation.PlayReverse("ReviveMenuSpawn");
		//revive sound
		if(SoundManager.soundOn) SoundManager.activeObject.menuOutSound.Play();
		
		spawnerRef.ReviveFloor();
		// Truncated to int: 100, then 150, 225, 337.
		lifePrice = (int)(lifePrice*1.5f);
		
		Invoke("ReEnable",1f);
		disableClick = true;
		endGame = false;
	}
	
	/// <summary>
	/// Counts a "revive" mission before the normal revive.
	/// </summary>
	public void ReviveAdColony(){
		MissionManager.activeObject.CheckMission("revive", 1);
		RevivePlayer();
	}
	
	/// <summary>
	/// Hides the shield button with the same clip choice used to show it, then fills the missions
	/// menu with its first entry hidden.
	/// </summary>
	void GameOverPlay(){
		if(RewardsScript.shieldLevel > 0){
			if(CoinManager.activeObject.ShieldUsePrice <= CoinManager.coins){
				menuScript.buttonShield.animation.PlayReverseSpeed("ButtonShieldSpawn",-1);
			}
			else{
				menuScript.buttonShield.animation.PlayReverseSpeed("ButtonShieldSpawn 1",-1);
			}
		}
		menuScript.PopulateMissionsMenu();
		GameObject.Find("MissionMenu").transform.GetChild(0).SpriteRenderer().enabled = false;
		GameObject.Find("MissionMenu").transform.GetChild(0).GetChild(0).collider.enabled = false;
		GameObject.Find("HeaderLongHalf1").SpriteRenderer().enabled = true;
		GameObject.Find("HeaderLongHalf2").SpriteRenderer().enabled = true;
	}
	
	/// <summary>
	/// Fills the game-over text. On a new record it shows the record visuals and counts the
	/// highScore mission, then counts a "die" mission and raises EndOfGame.
	/// </summary>
	public void GameOverPlay2(){
		if(SoundManager.soundOn) SoundManager.activeObject.menuInSound.Play();
		
		LanguageManager.activeObject.AdjustFont(GameObject.Find("MissionsText").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("Best").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("Last").TextMesh());
		GameObject.Find("MissionsText").TextMesh().text = LanguageManager.gameOverText;
		GameObject.Find("Best").TextMesh().text = LanguageManager.bestText +": " + ScoreManager.activeObject.highScore.ToString();
		GameObject.Find("Last").TextMesh().text = LanguageManager.scoreText +": " + ((int)ScoreManager.activeObject.currentScore).ToString();
		
		menuScript.PopulateGameOverMenu();
		
		// Uses less-than-or-equal, so a score equal to the stored best is also treated as a
		// record.
		if(ScoreManager.activeObject.highScore <= ScoreManager.activeObject.currentScore){
			ScoreManager.activeObject.FriendsScoreUpdated(null, null);
			GameObject.Find("Best").transform.localPosition = new Vector3(0,0.6092242f,-0.632f);
			GameObject.Find("Last").transform.localPosition = new Vector3(0,1.032364f,-0.632f);
			GameObject.Find("MissionMenu").animation.PlayQueued("NewRecord");
			GameObject.Find("New Record").renderer.enabled= true;
			GameObject.Find("New Record BGD").renderer.enabled = true;
			GameObject.Find("Medal").renderer.enabled = true;
			GameObject.Find("medalParticle").particleSystem.Play();
			if(SoundManager.soundOn) SoundManager.activeObject.newRecordSound.Play();
			MissionManager.activeObject.CheckMission("highScore", 1);
		}
		MissionManager.activeObject.CheckMission("die", 1);
		if(EndOfGame != null) EndOfGame(null,null);
	}
	
	
	
	/// <summary>
	/// While a run is live it tracks the player. Once endGame is set, it handles Escape and tap
	/// input on the end-game menus.
	/// </summary>
	void Update(){
		
		if(!endGame && Platformer2DUserControl.start){
			if(!toSet) Set();
			if(readySkipStuff) TrackPlayer();
		}
		
		// Forces a garbage collection every 30th frame.
		if(Time.frameCount %30 == 0){
			GC.Collect();
		}
		//keyboard input
		if(endGame){
			// Escape while the revive menu is up does what the Cancel button does.
			if(Input.GetKeyUp(KeyCode.Escape) && reviveNow){
				
				StartCoroutine(GameObject.Find("InterfaceHolder1").animation.Reverse("LeftEnterAnim",false, what=>{}));
				StartCoroutine(GameObject.Find("InterfaceHolder2").animation.Reverse("RightEnterAnim",false, what=>{}));
				
				if(SoundManager.soundOn) SoundManager.activeObject.clickSound.Play();
				
				if(SoundManager.soundOn) SoundManager.activeObject.menuOutSound.Play();
				reviveNow = false;
				
				GameObject.Find("ReviveMenu").animation.PlayReverse("ReviveMenuSpawn");
				GameObject.Find("Player").animation.PlayRegular("PlayerButtonSpawn");
				Invoke("GameOverPlay",0.3f);
			}
			// Press: remember which button was hit and shrink it.
			if(Input.GetMouseButtonDown(0)){
				clickedOn = RaycastFunct(Input.mousePosition);
				if(clickedOn != string.Empty){
					AnimateButton(GameObject.Find(clickedOn), 1);
				}
			}
			// Release: restore the pressed button's size, then act only if the release also hits
			// that same button.
			if(Input.GetMouseButtonUp(0)){
				if(clickedOn != string.Empty){
					AnimateButton(GameObject.Find(clickedOn), 2);
				}
				string whatClicked = RaycastFunct(Input.mousePosition);
				if(whatClicked == clickedOn && whatClicked != string.Empty){
					
					if(reviveNow){
						
						if(whatClicked == "CancelButton"){
							
							StartCoroutine(GameObject.Find("InterfaceHolder1").animation.Reverse("LeftEnterAnim",false, what=>{}));
							StartCoroutine(GameObject.Find("InterfaceHolder2").animation.Reverse("RightEnterAnim",false, what=>{}));
							
							if(SoundManager.soundOn) SoundManager.activeObject.clickSound.Play();
							if(SoundManager.soundOn) SoundManager.activeObject.menuOutSound.Play();
							reviveNow = false;
							
							GameObject.Find("ReviveMenu").animation.PlayReverse("ReviveMenuSpawn");
							Invoke("GameOverPlay",0.3f);
							
							GameObject.Find("Player").animation.PlayRegular("PlayerButtonSpawn");
						}
						
						if(whatClicked == "WatchButton"){
							if(SoundManager.soundOn) SoundManager.activeObject.clickSound.Play();
							
							MyUnityAdsScript.activeObject.PlayAVideo(false);
						}
						
						if(whatClicked == "CoinReviveButton"){
							if(SoundManager.soundOn) SoundManager.activeObject.clickSound.Play();
							if(SoundManager.soundOn) SoundManager.activeObject.clickSound.Play();
							// Coins are checked and taken before the revive; otherwise a
							// not-enough-coins message is shown.
							if(CoinManager.coins >= lifePrice){
								MissionManager.activeObject.CheckMission("revive", 1);
								CoinManager.activeObject.AddCoins(-lifePrice);
								RevivePlayer();
							}
							else
							{
								SystemMessaging.Show.RegularMessage(LanguageManager.notEnoughCoinsText);
							}
						}
					}
					
					if(whatClicked == "Share"){
						ServerManager.activeObject.ShareAppNewHighScore((int)ScoreManager.activeObject.currentScore);
						GameObject.Find("Share").SetActive(false);
					}
					
					
					if(whatClicked == "GameOverFacebookLogin"){
						if(SoundManager.soundOn) SoundManager.activeObject.clickSound.Play();
						if(!ServerManager.activeObject.loginInProgres){
							ServerManager.activeObject.Login(string.Empty);
						}
					}
					if(whatClicked == "Invite"){
						if(FB.IsLoggedIn){
							ServerManager.activeObject.Invite();
						}
					}
					
					// Ignored while the missions panel is out.
					if(whatClicked == "PauseResumeButton" && !menuScript.missionsOut){
						if(SoundManager.soundOn) SoundManager.activeObject.clickSound.Play();
						if(!disableClick){
							if(SoundManager.soundOn) SoundManager.activeObject.menuOutSound.Play();
							MissionManager.activeObject.EndOfRun();
							disableClick = true;
							Invoke("LoadGame",0.1f);
						}
					}
					// Reverses three interface clips by setting speed -1 and starting at
					// normalizedTime 1, so each plays from its end back to its start.
					if(whatClicked == "revive"){
						if(SoundManager.soundOn) SoundManager.activeObject.clickSound.Play();
						
						if(!disableClick){
							spawnerRef.ReviveFloor();
							CoinManager.activeObject.AddCoins(-lifePrice);
							lifePrice = (int)(lifePrice*1.5f);
							GameObject.Find("Donji interfejs").animation["Pojava interfejsa"].speed = -1; 
							GameObject.Find("Donji interfejs").animation["Pojava interfejsa"].normalizedTime = 1f;
							GameObject.Find("Donji interfejs").animation.Play("Pojava interfejsa");
			
							GameObject.Find("Gornji interfejs").animation["Pojava interfejsa"].speed = -1; 
							GameObject.Find("Gornji interfejs").animation["Pojava interfejsa"].normalizedTime = 1f;
							GameObject.Find("Gornji interfejs").animation.Play("Pojava interfejsa");
				
							GameObject.Find("Srednji interfejs").animation["Pojava interfejsa"].speed = -1; 
							GameObject.Find("Srednji interfejs").animation["Pojava interfejsa"].normalizedTime = 1f;
							GameObject.Find("Srednji interfejs").animation.Play("Pojava interfejsa");
							
							
							
							Invoke("ReEnable",1f);
							disableClick = true;
							endGame = false;
							StopCoroutine("AnimateEndCamera");
						}
					}
					if(whatClicked == "PauseMenuButton"){
						if(SoundManager.soundOn) SoundManager.activeObject.clickSound.Play();
						if(!disableClick){
							if(SoundManager.soundOn) SoundManager.activeObject.menuOutSound.Play();
							// Clearing start stops Update's tracking before the reload is
							// triggered.
							Platformer2DUserControl.start = false;
							Invoke("LoadGame",0.1f);
							MissionManager.activeObject.EndOfRun();
							disableClick = true;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Pans the camera right for 1.7 seconds. It starts at 0.03 units per frame and speeds up by
	/// 0.6 per second, with the sky parented to the camera and its own script disabled so it moves
	/// along.
	/// </summary>
	IEnumerator AnimateRetryCamera(){
		yield return null;
		float speed = 0.03f;
		float targetX = 0;
		float waitTime = Time.time;
		GameObject nebo = GameObject.Find("Pozadina NEBO");
		nebo.GetComponent<PomerajPlanaScript>().enabled = false;
		nebo.transform.parent = myTransform;
		while(waitTime +1.7f > Time.time){
			targetX = Mathf.MoveTowards(myTransform.position.x, myTransform.position.x+10, speed);
			Vector3 newPosition = new Vector3(targetX , myTransform.position.y, myTransform.position.z);
			deltaPosition = newPosition - myTransform.position;
			myTransform.position = newPosition;
			speed+= 0.6f*Time.deltaTime;
			yield return null;
		}
	}
	
	
	/// <summary>
	/// Plays the screen clip forward from its start, then triggers LoadGame 0.1 s later.
	/// </summary>
	void LoadGame1(){
		GameObject.Find("Ekran se pali").animation["Ekran se pali"].speed = 1; 
		GameObject.Find("Ekran se pali").animation["Ekran se pali"].normalizedTime = 0f;
		GameObject.Find("Ekran se pali").animation.Play("Ekran se pali");
		Invoke("LoadGame",0.1f);
	}
	
	/// <summary>
	/// Marks the reload and triggers the loading-screen "TriggerIn" animation, after refreshing
	/// high scores and friend data.
	/// </summary>
	void LoadMenu(){
		isReloading = true;
		
		ServerManager.activeObject.GetHighScores();
		ServerManager.activeObject.GetFriendsIDThatPlayTheGame();
		ServerManager.activeObject.StopGetDeadTexture();
		GameObject.Find("LoadingScreen").Animator().SetTrigger("TriggerIn");
		if(SoundManager.soundOn) SoundManager.activeObject.transitionOpenSound.Play();
		MenuScript.loadingOut = true;
	}
	void LoadGame(){
		isReloading = true;
		ServerManager.activeObject.StopGetDeadTexture();
		if(SoundManager.soundOn) SoundManager.activeObject.transitionOpenSound.Play();
		GameObject.Find("LoadingScreen").Animator().SetTrigger("TriggerIn");
		MenuScript.loadingOut = true;
	}
	
	/// <summary>
	/// Hit zoom: out to 105% at 0.6% per frame (about 9 frames), in to 98% at 0.4% per frame (about
	/// 18), then back up at 0.03% per frame (about 68) before snapping exactly to the start size.
	/// </summary>
	IEnumerator CameraSizeAnimation(){
		float startSize = camera.orthographicSize;
		while(camera.orthographicSize < startSize*1.05f){
		camera.orthographicSize = camera.orthographicSize*1.006f;
		yield return null;
		}
		while(camera.orthographicSize > startSize*0.98f){
		camera.orthographicSize = camera.orthographicSize*0.996f;
		yield return null;
		}
		while(camera.orthographicSize <= startSize){
		camera.orthographicSize = camera.orthographicSize*1.0003f;
		yield return null;
		}
		camera.orthographicSize = startSize;
		yield return null;
	}
	
	/// <summary>
	/// Restarting by name means a second hit resets the zoom instead of stacking a second one.
	/// </summary>
	public void AnimateHit(){
		StopCoroutine("CameraSizeAnimation");
		StartCoroutine("CameraSizeAnimation");
	}
	
private void pusti(){
GameObject.Find("ReviveMenu").animation.Play("ReviveMenuIdle");
}
	
	/// <summary>
	/// Shows the revive menu. It retracts the head-start button, shows the current lifePrice, and
	/// plays the spawn clip with idle queued after it.
	/// </summary>
	private void AnimNesto(){
		CancelHeadStart();
		if(SoundManager.soundOn) SoundManager.activeObject.menuInSound.Play();
		GameObject.Find("CoinReviveCount").TextMesh().text = lifePrice.ToString();
		
		GameObject.Find("ReviveMenu").animation.PlayRegular("ReviveMenuSpawn");
		GameObject.Find("ReviveMenu").animation.PlayQueued("ReviveMenuIdle", QueueMode.CompleteOthers);
		// With a "Remaining" text, "$" in the to-go text is replaced by it and the next portrait
		// is copied; otherwise those elements are hidden.
		if(GameObject.Find("Remaining").TextMesh().text != string.Empty){
			LanguageManager.activeObject.AdjustFont(GameObject.Find("MetersNumber").TextMesh());
			GameObject.Find("MetersNumber").TextMesh().text = LanguageManager.toGoPtsText.Replace("$", GameObject.Find("Remaining").TextMesh().text);
			GameObject.Find("MetersNumber").TextMesh().AdjustFontSize(true, true, true);
			GameObject.Find("userPicRevive").renderer.material.mainTexture = GameObject.Find("FaceBookPortraitNext").renderer.material.mainTexture;
		}
		else{
			GameObject.Find("MetersNumber").renderer.enabled = false;
			GameObject.Find("userPicRevive").renderer.enabled = false;
			if(GameObject.Find("FriendRevive")){
				GameObject.Find("FriendRevive").SetActive(false);
			}
		}
		GameObject.Find("MetersNumber").TextMesh().AdjustFontSize(true, true, true);
		// From here Update's revive-menu handling is active.
		reviveNow = true;
		
		Invoke("AnimNesto2",0.5f);
		
		// Calls an Android activity method; any exception, including on platforms without that
		// class, is swallowed.
		try	{
			
			using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject activity = pluginClass.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					activity.Call("showAdKill");
				}
			}
		}
		catch{}
	}
	
	private void AnimNesto2(){
		Invoke("AnimNesto3",0.5f);
	}
	
	private void AnimNesto3(){
		
	}
	
	/// <summary>
	/// Guarded by endGame, so repeated calls start the end sequence once; the revive menu follows
	/// 1.5 s later.
	/// </summary>
	public void EndGame(){
		if(!endGame){
			endGame = true;
			StartCoroutine("AnimateEndCamera");
			
			Invoke("AnimNesto",1.5f);
		}
	}
	
	IEnumerator AnimateEndCamera(){
		yield return null;
	}
	
	
	/// <summary>
	/// Moves the camera toward the player each frame: x by Lerp, y by a speed-capped SmoothDamp,
	/// and a final SmoothDamp of the whole position.
	/// </summary>
	private void TrackPlayer(){
		
		// Only x and z follow the player. y keeps the value set at setup, so the vertical target
		// moves only with focusY.
		playerPosition = new Vector3(player.position.x+cameraCorrectionPosition.x, playerPosition.y, player.position.z+cameraCorrectionPosition.z);
		
		float newXPosition = myTransform.position.x;
		float deltaY = myTransform.position.y;
		
		newXPosition = Mathf.Lerp (myTransform.position.x, playerPosition.x, xSmooth * Time.deltaTime);
		
		if(plControler.grounded){
			// Smooth time is one frame, and the max speed is ySmooth/yMovement + 2.2, e.g. 3.0
			// units/s, rising by 3 when more than 2 units off.
			deltaY = Mathf.SmoothDamp(myTransform.position.y, playerPosition.y+plControler.focusY, ref yVelocity, Time.deltaTime, ySmooth/yMovement+2.2f + (Mathf.Abs(playerPosition.y + plControler.focusY - myTransform.position.y) >2 ? 3:0));
		}
		else{
			float hangOffset = 0;
			// While hanging, the vertical target is 3 units lower.
			if(plControler.hang){
				hangOffset = -3;
			}
			
			deltaY = Mathf.SmoothDamp(myTransform.position.y,hangOffset+ playerPosition.y+plControler.focusY, ref yVelocity, Time.deltaTime,  ySmooth/yMovement+ (plControler.hang ? 2.2f:2.2f) + (Mathf.Abs(playerPosition.y + plControler.focusY - myTransform.position.y) >2 ? 3:0));
		}
		
		// Until yReady is set, the height is held at 3.64.
		if(!yReady){
			deltaY = 3.64f;
		}
		
		// A NaN result keeps the current height instead of moving the camera to an invalid
		// position.
		if(float.IsNaN(deltaY)){
			deltaY = myTransform.position.y;
		}
		
		newPosition = new Vector3(newXPosition, deltaY, cameraZDistance);
		
		// Recorded before moving, so it is the intended step rather than the SmoothDamp result.
		deltaPosition = newPosition - transform.position;
		try
		{
			// A smooth time of a tenth of a frame makes this nearly a direct jump to the target.
			myTransform.position = Vector3.SmoothDamp(myTransform.position, newPosition, ref cameraVelocity, Time.deltaTime/10);
		}
		catch
		{
		}
	}
	
	
}
