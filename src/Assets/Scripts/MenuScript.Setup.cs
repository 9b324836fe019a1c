/*
 * Builds and refreshes the main menu and in-game UI for one scene load, as one part of the
 * MenuScript partial class. Awake drives most of it: it creates the manager objects that persist
 * across loads, applies one of two colour themes, places the pause buttons, subscribes the text
 * refresher and fills the player badge. The static everyOther counter is shared with
 * ChangeColorPlayer and steps on every Awake, so the theme cycles across loads. TextRefreshFun
 * writes the localized labels now and again whenever LanguageManager raises its refresh event.
 * PauseGame and ShouldScroll cover the pause menu and the leaderboard scrolling.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public partial class MenuScript : MonoBehaviour {

	PlatformerCharacter2D character;
	float forceY;
	float StartY;
	float EndY;
	float aspectRatio;
	float forceX;
	float StartX;
	float EndX;
	bool holdingScroll;
	bool highScoreOut;
	bool upgradesOut;
	bool settingsOut;
	bool animatingSnapUpgrade;
	
	float upgradesAnimationPosition=0.5f;
	float settingsAnimationPosition=0.5f;
	
	//leaderboards 
	[HideInInspector]
	public CameraFollow cmrFollowRef;
	GameUser[] currentLeaderBoard;

	GameObject[] scrolableUsers;
	GameObject[] gameOverScrolableUsers;

	/// <summary>
	/// Unity Color takes channels from 0 to 1, so the 0–255 values are divided by 255; 123/255 is
	/// about 0.48.
	/// </summary>
	Color colorUser = new Color(123f/255,206f/255,108f/255);
	Color colorRegular = new Color(234f/255,200f/255,97f/255);

	string currentTypeSellection = "Single";
	string currentTimeSelection = "AllTime";
	string currentPlayersSelection = "Friends";
	GameObject ScoreBoardUsersHolder;
	
	bool enableTranzition = true;

	/// <summary>
	/// Number of leaderboard rows visible at once; ShouldScroll uses it both as the minimum list
	/// size for scrolling and as the rank offset checked at each end.
	/// </summary>
	int numberOfUsers = 5;
	
	public GameObject numberOne;
	public GameObject numberTwo;
	public GameObject numberThree;
	
	bool paused;
	GameObject load;
	Color colorOfDaily = new Color(0,1,107f/255,1);
	Color colorOfDailyText = new Color(164f/255,1,161f/255,1);
	Color colorOfDailyNijeText = new Color(164f/255,237f/255,251f/255,1);
	Color bojaIgraca = new Color(164f/255,1,135f/255,1);
	
	Texture defNoUserPic;
	
	int waitForTap = -1;
	
	Color colorCompleatedText = new Color(0f,1f,128f/255,1);
	
	//MISSIONS
	public Sprite[] rewardIcons;
	public GameObject missionTextMenu1;
	public GameObject missionTextMenu2;
	public GameObject missionTextMenu3;
	
	public GameObject userHolder;


	/// <summary>
	/// Static handle to the MenuScript of the current scene, set in Awake so other scripts can
	/// reach it without a lookup.
	/// </summary>
	public static MenuScript activeObject;
	string clickedOn = string.Empty;

	/// <summary>
	/// Static, so it survives scene reloads; it lets Awake schedule RepositionButtons only on the
	/// first load of the run.
	/// </summary>
	public static bool firstStart;

	/// <summary>
	/// Set outside this part; Awake reads it once and clears it, so the loading-screen exit plays
	/// on one load only.
	/// </summary>
	public static bool loadingOut=false;

	Camera guiCamera;
	public GameObject buttonHeadStart;
	public GameObject buttonShield;
	public GameObject buttonsMainMenu;
	bool settingsSnapping;
	bool shopOpen;
	[HideInInspector]
	public bool missionsOut;
	public GameObject missionFriends;
	public GameObject missionScore;
	public GameObject missionRewardProgress;
	public GameObject missionMisteryBoxHolder;
	public GameObject missionCurrent;
	public GameObject gameOverFBLogin;
	public GameObject[] pauseScrolableUsers;
	bool loginPopUpOut;
	public TextMesh popupCoins3;
	Vector3 scaleSave;

	/// <summary>
	/// Runs after a login succeeds. GameObject.Find only finds active objects, so the game-over
	/// login object must still be active when endGame is true.
	/// </summary>
	public void JustLoggedIn ()
	{
		if (CameraFollow.endGame) {
			GameObject.Find("GameOverFacebookLogin").SetActive(false);
		}

		LanguageManager.activeObject.AdjustFont(GameObject.Find("TutorailText").TextMesh());
		GameObject.Find("LogoutText").TextMesh().text = LanguageManager.logOutText;

		popupCoins3.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Fills the player badge. When logged in, the picture request takes the user id prefixed with
	/// '|' and the name comes from ServerManager; when logged out, the stored link and id are
	/// cleared so a later NewPic starts fresh.
	/// </summary>
	public void SetPlayerIcon ()
	{

		if (FB.IsLoggedIn) {
			userHolder.GetComponent<SingleUserScript>().NewPic("|"+FB.UserId,true);
			userHolder.transform.FindChild("PlayerName").TextMesh().text = "Robotico";
			userHolder.transform.FindChild("PlayerName").TextMesh().text = ServerManager.activeObject.firstName;
		} else {
			userHolder.GetComponent<SingleUserScript>().piclnk = string.Empty;
			userHolder.GetComponent<SingleUserScript>().usID = string.Empty;
			// This sets the texture on the shared material, so every renderer using that material
			// shows the default picture too.
			userHolder.transform.FindChild("userPic").renderer.sharedMaterial.mainTexture = defNoUserPic;
			userHolder.transform.FindChild("PlayerName").TextMesh().text = "Robotico";
		}

		// The coin count is written in both branches, so it is current whether or not the user is
		// logged in.
		userHolder.transform.FindChild("CoinsTxt2").TextMesh().text = CoinManager.coins.ToString();
	}
	

	/// <summary>
	/// Handler for LanguageManager.RefreshTextsEvent. It ignores both arguments, which is why Awake
	/// can call it with null, null. Each label first gets the language's font, then its text, and
	/// some also get a size adjustment.
	/// </summary>
	void TextRefreshFun (object sender, EventArgs d)
	{
		
		LanguageManager.activeObject.AdjustFont(GameObject.Find("LogoutText").TextMesh());
		
		LanguageManager.activeObject.AdjustFont(GameObject.Find("LoadingTXT").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("LoadingTXT").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("LoadingTXTBGD").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("TutorailMenuText").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("tap to continue").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("LeaderBoardTxt").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("friendsMissionText").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("Play").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("Play2").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("PauseText").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("UpgradesTitle").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("SettingsText").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("MusicText").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("SoundText").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("TutorialText").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("New Record").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("New Record BGD").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("Watch").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("Save me!").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("MissionCompleted").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("MissionCompletedShadow").TextMesh());	
		LanguageManager.activeObject.AdjustFont(GameObject.Find("HiScore").TextMesh());	
		// The game-over login text may be missing or inactive, and Find then returns null, so its
		// font and text are touched only when it is found.
		if (GameObject.Find("GameOverLoginText")!=null) {
			LanguageManager.activeObject.AdjustFont(GameObject.Find("GameOverLoginText").TextMesh());
			
			if (popUpCoinsNov) {
				LanguageManager.activeObject.AdjustFont(popUpCoinsNov);
				LanguageManager.activeObject.AdjustFont(popUpCoinsNov.transform.GetChild(0).TextMesh());
				
				// Every '$' in reviveCoinsText is replaced by facbookLoginGain; with a gain of 50,
				// the 50 stands where the '$' was. The first child gets the same string so both
				// meshes match.
				popUpCoinsNov.text = LanguageManager.reviveCoinsText.Replace("$",CoinManager.facbookLoginGain.ToString());
				popUpCoinsNov.transform.GetChild(0).TextMesh().text = LanguageManager.reviveCoinsText.Replace("$",CoinManager.facbookLoginGain.ToString());
				popUpCoinsNov.transform.GetChild(0).TextMesh().AdjustFontSize(false,true,true);
				popUpCoinsNov.AdjustFontSize(false,true,true);
			}
			
		}

		
		// The button reads "log out" when a Facebook session exists and "log in" otherwise; the
		// login-reward popup is refreshed only in the logged-out case, where it applies.
		if (FB.IsLoggedIn) {
			GameObject.Find("LogoutText").TextMesh().text = LanguageManager.logOutText;
			
		}
		else {
			GameObject.Find("LogoutText").TextMesh().text = LanguageManager.logInText;
			
			if(popupCoins3)
			{
				LanguageManager.activeObject.AdjustFont(popupCoins3);
				LanguageManager.activeObject.AdjustFont(popupCoins3.transform.GetChild(0).TextMesh());
				
				popupCoins3.text = LanguageManager.reviveCoinsText.Replace("$",CoinManager.facbookLoginGain.ToString());
				popupCoins3.transform.GetChild(0).TextMesh().text = LanguageManager.reviveCoinsText.Replace("$",CoinManager.facbookLoginGain.ToString());
				popupCoins3.transform.GetChild(0).TextMesh().AdjustFontSize(false,true,true);
				popupCoins3.AdjustFontSize(false,true,true);
			}
			
		}

		GameObject.Find("HiScore").TextMesh().text = LanguageManager.hiScoreText;
		GameObject.Find("LoadingTXT").TextMesh().text = LanguageManager.loadingText+"...";
		GameObject.Find("LoadingTXTBGD").TextMesh().text = LanguageManager.loadingText+"...";
		GameObject.Find("TutorailMenuText").TextMesh().text = LanguageManager.tutorialText;
		GameObject.Find("tap to continue").TextMesh().text = LanguageManager.tapToContinueText;
		GameObject.Find("LeaderBoardTxt").TextMesh().text = LanguageManager.leaderBoardText;
		GameObject.Find("LeaderBoardTxt").TextMesh().AdjustFontSize(false,false,true);
		if (GameObject.Find("GameOverLoginText")!=null) {
			GameObject.Find("GameOverLoginText").TextMesh().text = LanguageManager.logInText;
		}
		GameObject.Find("friendsMissionText").TextMesh().text = LanguageManager.friendsText;
		GameObject.Find("Play").TextMesh().text = LanguageManager.playText;
		GameObject.Find("Play2").TextMesh().text = LanguageManager.playText;
		GameObject.Find("PauseText").TextMesh().text = LanguageManager.pauseMenuText;
		GameObject.Find("UpgradesTitle").TextMesh().text = LanguageManager.upgradesText;
		GameObject.Find("SettingsText").TextMesh().text = LanguageManager.settingsText;
		GameObject.Find("MusicText").TextMesh().text = LanguageManager.musicText;
		GameObject.Find("SoundText").TextMesh().text = LanguageManager.soundText;
		GameObject.Find("TutorialText").TextMesh().text = LanguageManager.tutorialText;
		GameObject.Find("New Record").TextMesh().text = LanguageManager.newRecordText;
		GameObject.Find("New Record BGD").TextMesh().text = LanguageManager.newRecordText;
		GameObject.Find("Watch").TextMesh().text = LanguageManager.watchVideoText;
		GameObject.Find("Save me!").TextMesh().text = LanguageManager.saveMeText;
		GameObject.Find("MissionCompleted").TextMesh().text = LanguageManager.completedText;
		GameObject.Find("MissionCompletedShadow").TextMesh().text = LanguageManager.completedText;
		
		GameObject.Find("SettingsText").TextMesh().AdjustFontSize(false,true,true);
		GameObject.Find("LogoutText").TextMesh().AdjustFontSize(false,true,true);
		GameObject.Find("Watch").TextMesh().AdjustFontSize(false,true,false);
		GameObject.Find("MusicText").TextMesh().AdjustFontSize(false,true,false);
		GameObject.Find("SoundText").TextMesh().AdjustFontSize(false,true,false);
		GameObject.Find("TutorialText").TextMesh().AdjustFontSize(false,true,false);
	}
	/// <summary>
	/// Starts a colour fade on the robot. The tunnel colour is used on entrance; otherwise, when no
	/// tunnel is starting, the colour follows the same everyOther threshold of 5 that Awake uses
	/// for the theme.
	/// </summary>
	public void ChangeColorPlayer(bool startEntrance)
	{

		if (startEntrance) {
			// StopCoroutine with a string stops a coroutine that was started by the same string,
			// so only one fade runs at a time and the newest target wins.
			StopCoroutine("ChangeColor");
			StartCoroutine("ChangeColor", robotTunelColor);
		} else 
		if (!PlatformerCharacter2D.activeObject.spawnerRef.StartTunel) {
			if(everyOther < 5)
			{
				StopCoroutine("ChangeColor");
				StartCoroutine("ChangeColor", robotOriginalColor);
			}else{
				StopCoroutine("ChangeColor");
				StartCoroutine("ChangeColor", robotAlternativeColor);
			}
		}
	}
	/// <summary>
	/// Static counter that steps once per Awake and wraps from 11 back to 0, so it takes the values
	/// 0 to 10.
	/// </summary>
	public static int everyOther;
	public Material mat1, mat2, mat3, mat4, mat5, mat6, mat7, mat8, mat9, mat10;
	public Material robotMaterial;
	
	public Color robotOriginalColor, robotAlternativeColor, robotTunelColor;
	
	/// <summary>
	/// Lerps the shader's _DiffuseColor a tenth of the remaining way per frame, scaled by
	/// deltaTime, and stops once it equals the target; the first yield delays the start by one
	/// frame.
	/// </summary>
	IEnumerator ChangeColor (Color colr)
	{
		yield return null;
		while(robotMaterial.GetColor("_DiffuseColor")!=colr)
		{
			robotMaterial.SetColor("_DiffuseColor",Color.Lerp(robotMaterial.GetColor("_DiffuseColor"),colr,Time.deltaTime*10f));
			yield return null;
		}
	}
	
	public TextMesh popUpCoinsNov;

	public Texture background1,background2;
	public Texture textureCloud1;
	public Texture textureCloud2;
	
	public Color colorLight1,colorLight2;
	public Color colorMaterialOriginal1,colorMaterialOriginal2,colorMaterialOriginal3,colorMaterialOriginal4,
	colorMaterialOriginal5,colorMaterialOriginal6,colorMaterialOriginal7,colorMaterialOriginal8,colorMaterialOriginal9,colorMaterialOriginal10
	;

	public Color colorMaterialAlternative1,colorMaterialAlternative2,colorMaterialAlternative3,colorMaterialAlternative4,
	colorMaterialAlternative5,colorMaterialAlternative6,colorMaterialAlternative7,colorMaterialAlternative8,colorMaterialAlternative9,colorMaterialAlternative10
	;


/// <summary>
/// The order matters here: activeObject, the persistent managers and the field lookups all come
/// before TextRefreshFun, SetPlayerIcon and LoginPopUp, which use them.
/// </summary>
void Awake()
{
		guiCamera = GameObject.Find("GUI Camera").camera;
		Application.targetFrameRate = 60;

		// Instantiate adds "(Clone)" to the name, so the name is reset to match the Find check; on
		// later loads the check then finds the kept object and no second copy is made.
		if (!GameObject.Find("TotalLoading")) {
		GameObject temp = Instantiate(Resources.Load("TotalLoading")) as GameObject;
		DontDestroyOnLoad(temp);		
		temp.name = "TotalLoading";
		}

	if (loadingOut) {
		loadingOut=false;
		GameObject.Find("LoadingScreen").Animator().SetTrigger("TriggerOut");
		if (SoundManager.soundOn) {
			SoundManager.activeObject.transitionCloseSound.Play();
		}
		GameObject.Find("RobotHolder").transform.GetChild(0).animation.PlayReverseSpeed("Spawn",-2f);
	}

	// Each default selection string is passed in turn to highlight its leaderboard filter button.
	EnableActiveLeaderBoardsButton(currentPlayersSelection);
	EnableActiveLeaderBoardsButton(currentTimeSelection);
	EnableActiveLeaderBoardsButton(currentTypeSellection);



	activeObject=this;

	//COLORSCAPE

	if (everyOther<5) {
		// Original theme: Awake sees 0 to 4 here, while 5 to 10 give the alternative, so over 11
		// loads 5 use the original look and 6 use the alternative.
		transform.GetChild(0).renderer.material.mainTexture = background1;
		GameObject.Find("Directional light").light.color = colorLight1;
		GameObject.Find("MainCloudZ").renderer.sharedMaterial.mainTexture = textureCloud1;
		
		
		mat1.color = colorMaterialOriginal1;
		mat2.SetColor("_DiffuseColor",colorMaterialOriginal2);
		mat3.color = colorMaterialOriginal3;
		mat4.SetColor("_DiffuseColor",colorMaterialOriginal4);
		mat5.color = colorMaterialOriginal5;
		mat6.color = colorMaterialOriginal6;
		robotMaterial.SetColor("_DiffuseColor",robotOriginalColor);
		
		// Only mat7 to mat10 are null-checked, so those four may be left unassigned in the
		// Inspector; mat1 to mat6 and robotMaterial must be set.
		if(mat7!=null)
			mat7.color  =colorMaterialOriginal7;
		if(mat8!=null)
			mat8.color  =colorMaterialOriginal8;
		if(mat9!=null)
			mat9.color  =colorMaterialOriginal9;
		if(mat10!=null)
			mat10.color  =colorMaterialOriginal10;
		
	} else {
		// Rays are hidden only in the alternative theme, and only when the object is present.
		if (GameObject.Find("Rays")!=null) {
			GameObject.Find("Rays").SetActive(false);
		}
		transform.GetChild(0).renderer.material.mainTexture = background2;
		GameObject.Find("MainCloudZ").renderer.sharedMaterial.mainTexture = textureCloud2;
		GameObject.Find("Directional light").light.color = colorLight2;

				
		mat1.color = colorMaterialAlternative1;
		mat2.SetColor("_DiffuseColor",colorMaterialAlternative2);
		mat3.color = colorMaterialAlternative3;
		mat4.SetColor("_DiffuseColor",colorMaterialAlternative4);
		mat5.color = colorMaterialAlternative5;
		mat6.color = colorMaterialAlternative6;
		robotMaterial.SetColor("_DiffuseColor",robotAlternativeColor);
		if(mat7!=null)
			mat7.color  =colorMaterialAlternative7;
		if(mat8!=null)
			mat8.color  =colorMaterialAlternative8;
		if(mat9!=null)
			mat9.color  =colorMaterialAlternative9;
		if(mat10!=null)
			mat10.color  =colorMaterialAlternative10;
		
	}
	

		//INSTANTIATE STATIC OBJECTS
		if (!GameObject.Find("MissionManager")) {
		GameObject missionManager = Instantiate (Resources.Load("MissionManager")) as GameObject;
		DontDestroyOnLoad (missionManager);
		missionManager.name="MissionManager";
		}

		if (!GameObject.Find("ServerManager")) {
		GameObject serverManager = Instantiate (Resources.Load("ServerManager")) as GameObject;
		DontDestroyOnLoad (serverManager);
		serverManager.name="ServerManager";
		}
		if (!GameObject.Find("ParseObject")) {
		GameObject parseObject = Instantiate (Resources.Load("ParseObject")) as GameObject;
		DontDestroyOnLoad (parseObject);
		parseObject.name="ParseObject";
		}
		
		//INSTANTIATE STATIC OBJECTS END

	GameObject.Find("PauseMenuButton").transform.position = guiCamera.ViewportToWorldPoint(new Vector3 (0.1f,0.9f,3));
	GameObject.Find("PauseResumeButton").transform.position = guiCamera.ViewportToWorldPoint(new Vector3 (0.9f,0.1f,3));
	GameObject.Find("PauseRetryButton").transform.position = guiCamera.ViewportToWorldPoint(new Vector3 (0.1f,0.1f,3));

	// The increment comes after the theme choice, so this load keeps the value it read. A read of
	// 10 becomes 11, which wraps to 0.
	everyOther++;
	if (everyOther>10) {
		everyOther = 0;
	}

	// Subscribing here means later language changes rewrite the labels; the direct call below
	// fills them for the current language right away.
	LanguageManager.RefreshTextsEvent += TextRefreshFun;
	
	character = GameObject.Find("Robot-0").GetComponent<PlatformerCharacter2D>();
	load = GameObject.Find("load");
	load.SetActive(false);
	ScoreBoardUsersHolder = GameObject.Find("PlayerHolder");
	defNoUserPic = Resources.Load<Texture2D>("slika");
	cmrFollowRef = Camera.main.GetComponent<CameraFollow>();

	aspectRatio=100f;
	
	if (SoundManager.musicOn) {
			GameObject.Find("Music01Settings").animation.PlayRegular("MusicButtonAnimation");
		}else{
			GameObject.Find("Music01Settings").animation.PlayReverse("MusicButtonAnimation");
		}
		if (SoundManager.soundOn) {
			GameObject.Find("Megaphone01Settings").animation.PlayRegular("MusicButtonAnimation");
		}else{
			GameObject.Find("Megaphone01Settings").animation.PlayReverse("MusicButtonAnimation");
		}
	
		TextRefreshFun(null,null);

	SetPlayerIcon();

	// The login popup shows only when no Facebook session exists, no run has started, no login is
	// in progress and no "autoLogin" key has been stored.
	if (!FB.IsLoggedIn && !Platformer2DUserControl.start && !ServerManager.activeObject.loginInProgres && !PlayerPrefs.HasKey("autoLogin")) {
			LoginPopUp();
		}

	if (!firstStart) {
		firstStart=true;
		// Runs 0.2 s later and only on the first load, giving the cameras time before the anchors
		// are placed.
		Invoke("RepositionButtons",0.2f);
	}

}

	/// <summary>
	/// Pins the HUD anchor holders to the screen corners at depth 20. The offset (16/9 − aspect) ×
	/// 2.5 is 0 at 16:9; at 4:3 it is (1.778 − 1.333) × 2.5 ≈ 1.11, so narrower screens push those
	/// elements farther back.
	/// </summary>
	void RepositionButtons ()
	{
		GameObject.Find("PauseMenuButton").transform.position = guiCamera.ViewportToWorldPoint(new Vector3 (0.1f,0.9f,3));
		GameObject.Find("PauseResumeButton").transform.position = guiCamera.ViewportToWorldPoint(new Vector3 (0.9f,0.1f,3));
		GameObject.Find("PauseRetryButton").transform.position = guiCamera.ViewportToWorldPoint(new Vector3 (0.1f,0.1f,3));


		GameObject.Find("LowerRightHolder").transform.position = guiCamera.ViewportToWorldPoint(new Vector3 (1,0,20));
		GameObject.Find("LowerLeftHolder").transform.position = guiCamera.ViewportToWorldPoint(new Vector3 (0,0,20));
		GameObject.Find("UpperLeftHolder").transform.position = guiCamera.ViewportToWorldPoint(new Vector3 (0,1,20));
		GameObject.Find("UpperRightHolder").transform.position = guiCamera.ViewportToWorldPoint(new Vector3 (1,1,20));
		guiCamera.transform.GetChild(0).transform.localPosition =new Vector3(0f,0f,(16f/9f-camera.aspect) * 2.5f);

		GameObject.Find("shiledFirstHolder").transform.position = guiCamera.ViewportToWorldPoint(new Vector3 (0,0,4.465f));
		GameObject.Find("intHold").transform.position = guiCamera.ViewportToWorldPoint(new Vector3 (0,1,11+(16f/9f-camera.aspect) * 2.5f));
		GameObject.Find("intHold2").transform.position = guiCamera.ViewportToWorldPoint(new Vector3 (1,1,11+(16f/9f-camera.aspect) * 2.5f));
	}

		/// <summary>
		/// Acts only when the app is sent to the background during a live run, which means not at
		/// game end, not in the tutorial and not already paused. It then freezes time and starts
		/// the UnPauseGame coroutine.
		/// </summary>
		void OnApplicationPause (bool paz)
	{
		if (paz&&!CameraFollow.endGame &&!CameraFollow.tutorijalBool&& Platformer2DUserControl.start&&!paused) {
			Time.timeScale = 0;
			paused = false;
			StartCoroutine("UnPauseGame");
		}

		
	}


	/// <summary>
	/// Slides both HUD panels out, hides the skill buttons, cancels any head start and fills the
	/// pause menu's leaderboard before the menu spawns.
	/// </summary>
	IEnumerator PauseGame ()
	{
		if(SoundManager.soundOn)
		{
			SoundManager.activeObject.handGrindSound.Stop();
			SoundManager.activeObject.grindSound.Stop();
		}
					StartCoroutine(GameObject.Find("InterfaceHolder1").animation.Reverse("LeftEnterAnim",false,(what)=>{}));
					StartCoroutine(GameObject.Find("InterfaceHolder2").animation.Reverse("RightEnterAnim",false,(what)=>{}));
					// The head-start button is reversed only when its spawn clip's speed is still
					// positive; the collider is disabled first so it cannot be tapped while it
					// hides.
					if (RewardsScript.headStartLevel>0 && buttonHeadStart.animation["ButtonShieldSpawn"].speed>0) {
						buttonHeadStart.collider.enabled = false;
						StartCoroutine(buttonHeadStart.animation.Reverse("ButtonShieldSpawn",false,(what)=>{}));
					}
					if (RewardsScript.shieldLevel>0) {
						if(!PlatformerCharacter2D.activeObject.isShilded){
							// The shield button is reversed only while no shield is active. The
							// clip depends on whether its collider was already off:
							// "ButtonShieldSpawn 1" if it was, "ButtonShieldSpawn" if not. The
							// collider ends up off either way.
							if(!buttonShield.collider.enabled){
								buttonShield.collider.enabled = false;
								StartCoroutine(buttonShield.animation.Reverse("ButtonShieldSpawn 1",false,(what)=>{}));
							}else{
								buttonShield.collider.enabled = false;
								StartCoroutine(buttonShield.animation.Reverse("ButtonShieldSpawn",false,(what)=>{}));
							}
						}
					}
					cmrFollowRef.CancelHeadStart();
					PopulatePauseMenu();
		if (SoundManager.soundOn) {
			SoundManager.activeObject.menuInSound.Play();
		}
					StartCoroutine(GameObject.Find("PauseMenu").animation.Play("PauseMenuSpawnAnimation",false,(who)=>{}));
			
			// Slows time by 0.1 per frame, clamped at 0, so starting from 1 the game stops after
			// about 10 frames. yield return null keeps running while timeScale is 0.
			while (Time.timeScale>0) {
				Time.timeScale = Mathf.Clamp01(Time.timeScale - 0.1f);
				yield return null;
			}
			
		// The pause buttons animate in only after time has fully stopped.
		AnimatePauseButtonsIn();
	}

	
	/// <summary>
	/// Decides whether the leaderboard rows may move by mov. Scrolling is refused when the list is
	/// missing or shorter than numberOfUsers, because there is then nothing to scroll.
	/// </summary>
	bool ShouldScroll(float mov)
	{
		bool tempBool=true;
		if (scrolableUsers==null) {
			return false;
		}

		if (scrolableUsers.Length<numberOfUsers) {
			return false;
		}
		for (int i = 0; i < scrolableUsers.Length ; i++) {
			// A row that would move past the start of its PlayerScroll clip wraps around; that is
			// refused when its rank minus 5 is below 1. For example, rank 3 gives −2, so the top
			// of the board is already shown.
			if ((scrolableUsers[i].animation["PlayerScroll"].normalizedTime - mov) < 0) {
				if (int.Parse(scrolableUsers[i].transform.FindChild("position").TextMesh().text) - numberOfUsers < 1) {
					tempBool = false;
					break;
				} 
			} else if ((scrolableUsers[i].animation["PlayerScroll"].normalizedTime - mov) >= 1){
				// A row that would move past the end of its clip is refused when its rank plus 5
				// exceeds the board size. With 12 entries, rank 9 gives 14, which is more than 12.
				if (int.Parse(scrolableUsers[i].transform.FindChild("position").TextMesh().text) + numberOfUsers > currentLeaderBoard.Length) {
					tempBool = false;
					break;
				}
			}
		}
		// True only when no visible row hit either bound; the first row that does ends the loop
		// early.
		return tempBool;
	}
	
}
