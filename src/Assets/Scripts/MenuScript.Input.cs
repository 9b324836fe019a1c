/*
 * Handles each frame's pointer and Escape input for the menus and the running game. It sends that
 * input to one screen branch, chosen by shared flags in a fixed priority: the tap-to-continue
 * state, a running snap animation, the shop, missions, settings and upgrades panels, the main menu
 * while no run has started, and finally the in-game pause or game-over screen. Buttons are pressed
 * and released: mouse down stores the raycast hit name in clickedOn, and mouse up acts only when
 * the pointer is still over that same object. Drags turn into clamped forceX or forceY values that
 * move animation normalizedTime values, decay by 0.92 per frame and reverse at list ends. Opening
 * or closing a panel sets the flags that choose the branch, so the change takes effect from the
 * next frame.
 */
using UnityEngine;
using System.Security.Cryptography;

public partial class MenuScript : MonoBehaviour
{
	// Update is called once per frame
	void Update()
	{
		// Checked before every other branch, so E starts the ChangeThisWorldColor coroutine from
		// any screen, even while a tap prompt or snap animation blocks the rest of the input.
		if (Input.GetKeyUp (KeyCode.E))
						StartCoroutine ("ChangeThisWorldColor");
		
		// A non-negative waitForTap means wait for a tap, and it swallows all other input. Only
		// the value 1 reacts: the first left-button release reveals the second child of each of
		// the three mission objects, shows the multiplier message and sets waitForTap to -1, which
		// reopens the normal branches next frame. Any other non-negative value keeps blocking
		// input without reacting to taps.
		if (waitForTap >= 0) {
						if (Input.GetMouseButtonUp (0)) {
								if (waitForTap == 1) {
										if (SoundManager.soundOn) {
												SoundManager.activeObject.mysteryBoxCloseSound.Play ();
										}
										GameObject.Find ("mission1").transform.GetChild (1).renderer.enabled = true;
										GameObject.Find ("mission2").transform.GetChild (1).renderer.enabled = true;
										GameObject.Find ("mission3").transform.GetChild (1).renderer.enabled = true;
										// The "$" in the localized text is replaced by "x" plus
										// the multiplier, so a multiplier of 3 puts "x3" in its
										// place.
										SystemMessaging.Show.LongerMessageDelay (LanguageManager.increasedMultiplierText.Replace ("$", "x" + ScoreManager.multiplier), 1);
										waitForTap = -1;
								}
						}
				} else {
						// While an upgrade snap or a settings snap is animating, no menu or game
						// input is handled at all, so a tap cannot start a second animation on top
						// of the running one.
						if (!(animatingSnapUpgrade || settingsSnapping)) {
								// Branch order sets priority: only the first open panel among
								// shop, missions, settings and upgrades gets input. After them
								// comes the main menu when no run has started, and otherwise the
								// in-game screens.
								if (shopOpen) {
										// Escape clears shopOpen and reverses ShopMenuSpawn. With
										// the flag cleared, the next frame falls through to the
										// later branches.
										if (Input.GetKeyUp (KeyCode.Escape)) {
												shopOpen = false;
												GameObject.Find ("CoinShop").animation.PlayReverseSpeed ("ShopMenuSpawn", -2);
										}
										// Press phase: remember which named collider is under the
										// pointer and show it pressed with state 1. An empty name
										// means nothing was hit, and nothing is animated.
										if (Input.GetMouseButtonDown (0)) {
												clickedOn = RaycastFunct (Input.mousePosition);
												if (clickedOn != string.Empty) {
														AnimateButton (GameObject.Find (clickedOn), 1);
												}
										} else if (Input.GetMouseButtonUp (0) && clickedOn != string.Empty) {
												// Release phase: reset the horizontal drag anchors,
												// restore the button with state 2 and raycast again.
												// The action runs only when the release lands on the
												// same object as the press and no login is in
												// progress, so sliding off a button before letting
												// go cancels it.
												StartX = EndX = 0;
												AnimateButton (GameObject.Find (clickedOn), 2);
												string raycastfunct = RaycastFunct (Input.mousePosition);
												if (raycastfunct == clickedOn && !ServerManager.activeObject.loginInProgres) {
														if (raycastfunct == "CancelShop") {
																if (SoundManager.soundOn) {
																		SoundManager.activeObject.clickSound.Play ();
																}
																shopOpen = false;
																GameObject.Find ("CoinShop").animation.PlayReverseSpeed ("ShopMenuSpawn", -2);
														}
														// The four pack buttons each credit a fixed amount
														// through AddCoins, with no other step in this code:
														// 5000, 10000, 30000 and 99999 coins.
														if (raycastfunct == "BronzePack") {
																if (SoundManager.soundOn) {
																		SoundManager.activeObject.clickSound.Play ();
																}
																CoinManager.activeObject.AddCoins (5000);
														}
														if (raycastfunct == "SilverPack") {
																if (SoundManager.soundOn) {
																		SoundManager.activeObject.clickSound.Play ();
																}
																CoinManager.activeObject.AddCoins (10000);
														}
														
														if (raycastfunct == "GoldenPack") {
																if (SoundManager.soundOn) {
																		SoundManager.activeObject.clickSound.Play ();
																}
																CoinManager.activeObject.AddCoins (30000);
														}
														if (raycastfunct == "PlatinumPack") {
																if (SoundManager.soundOn) {
																		SoundManager.activeObject.clickSound.Play ();
																}
																CoinManager.activeObject.AddCoins (99999);
														}
														
												}
										}
								} else if (missionsOut) {
										// Escape always clears missionsOut. Only when
										// CameraFollow.endGame is set does it also play the
										// transition back to the game-over menu, reactivate its
										// five panels and, if FB.IsLoggedIn is false, refill the
										// login prompt texts. Outside game over the flag changes
										// with no animation.
										if (Input.GetKeyUp (KeyCode.Escape)) {
												missionsOut = false;
												if (CameraFollow.endGame){
														AndroidExtension.CallMethod("showAd");
														GameObject.Find ("MissionMenu").animation.PlayRegular ("MissionsToGameOverMenu");
														missionFriends.SetActive(true);
														missionScore.SetActive(true);
														missionRewardProgress.SetActive(true);
														missionMisteryBoxHolder.SetActive(true);
														missionCurrent.SetActive(true);
														cmrFollowRef.GameOverPlay2 ();
														if (!FB.IsLoggedIn) {
																LanguageManager.activeObject.AdjustFont (GameObject.Find ("GameOverLoginText").TextMesh ());
																GameObject.Find ("GameOverLoginText").TextMesh ().text = LanguageManager.logInText;
																LanguageManager.activeObject.AdjustFont (popUpCoinsNov);
																LanguageManager.activeObject.AdjustFont (popUpCoinsNov.transform.GetChild (0).TextMesh ());
																// The popup text and its first child's TextMesh both
																// get the same reward string, with "$" replaced by
																// CoinManager.facbookLoginGain: a gain of 200 puts
																// "200" in place of "$". AdjustFont runs before the
																// text is set and AdjustFontSize after it.
																popUpCoinsNov.text = LanguageManager.reviveCoinsText.Replace ("$", CoinManager.facbookLoginGain.ToString ());
																popUpCoinsNov.transform.GetChild (0).TextMesh ().text = LanguageManager.reviveCoinsText.Replace ("$", CoinManager.facbookLoginGain.ToString ());
																popUpCoinsNov.transform.GetChild (0).TextMesh ().AdjustFontSize (false, true, true);
																popUpCoinsNov.AdjustFontSize (false, true, true);
														}
														AddGameOverFriends();
												}
										}
										if (Input.GetMouseButtonDown (0)) {
												clickedOn = RaycastFunct (Input.mousePosition);
												if (clickedOn != string.Empty) {
														AnimateButton (GameObject.Find (clickedOn), 1);
												}
										} else if (Input.GetMouseButtonUp (0) && clickedOn != string.Empty) {
												StartX = EndX = 0;
												AnimateButton (GameObject.Find (clickedOn), 2);
												string raycastfunct = RaycastFunct (Input.mousePosition);
												if (raycastfunct == clickedOn && !ServerManager.activeObject.loginInProgres) {
														// Unlike the Escape path, missionsOut is not cleared
														// here. MissionsOutFalsePostponed is scheduled
														// through Invoke to run 0.2 seconds later, and
														// meanwhile the flag stays set, so this branch still
														// owns input in the next frames.
														if (raycastfunct == "CancelMissions" || raycastfunct == "PauseResumeButton") {
																Invoke ("MissionsOutFalsePostponed", 0.2f);
																// At game over the panel returns to the game-over
																// screen and PlayerButtonSpawn is also reversed.
																// Otherwise GameOverSpawn is reversed with -3.
																if (CameraFollow.endGame){
																		AndroidExtension.CallMethod("showAd");
																		GameObject.Find ("Player").animation.PlayReverse ("PlayerButtonSpawn");
																		GameObject.Find ("MissionMenu").animation.PlayRegular ("MissionsToGameOverMenu");
																		missionFriends.SetActive(true);
																		missionScore.SetActive(true);
																		missionRewardProgress.SetActive(true);
																		missionMisteryBoxHolder.SetActive(true);
																		missionCurrent.SetActive(true);
																		cmrFollowRef.GameOverPlay2 ();
																		AddGameOverFriends();
																		// Here the login text is only touched when
																		// GameObject.Find returns an object, using
																		// UnityEngine.Object's implicit bool conversion.
																		if (!FB.IsLoggedIn && GameObject.Find ("GameOverLoginText")) {
																				GameObject.Find ("GameOverLoginText").TextMesh ().text = LanguageManager.logInText;
																				LanguageManager.activeObject.AdjustFont (popUpCoinsNov);
																				LanguageManager.activeObject.AdjustFont (popUpCoinsNov.transform.GetChild (0).TextMesh ());
																				popUpCoinsNov.text = LanguageManager.reviveCoinsText.Replace ("$", CoinManager.facbookLoginGain.ToString ());
																				popUpCoinsNov.transform.GetChild (0).TextMesh ().text = LanguageManager.reviveCoinsText.Replace ("$", CoinManager.facbookLoginGain.ToString ());
																				popUpCoinsNov.transform.GetChild (0).TextMesh ().AdjustFontSize (false, true, true);
																				popUpCoinsNov.AdjustFontSize (false, true, true);
																		}
																} else {
																		GameObject.Find ("MissionMenu").animation.PlayReverseSpeed ("GameOverSpawn", -3);
																}
														} else if (raycastfunct == "SkipMission1") {
																// Skipping a mission costs missionDifficulty times
																// skipMultiliperPrice; for example, difficulty 3 at
																// 150 costs 450. With enough coins, the cost is
																// taken as a negative AddCoins, the slot's remaining
																// count is zeroed and it is marked complete, and the
																// cup animation for that slot starts. Otherwise only
																// the not-enough-coins message appears. Slots 2 and
																// 3 repeat the same rule.
																if (CoinManager.coins >= MissionManager.activeObject.missionDifficulty * CoinManager.skipMultiliperPrice) {
																		CoinManager.activeObject.AddCoins (-MissionManager.activeObject.missionDifficulty * CoinManager.skipMultiliperPrice);
																		MissionManager.activeObject.mission1.left = 0;
																		MissionManager.activeObject.mission1.compleated = true;					
																		StartCoroutine (AnimateCupFromMission (1));
																} else {
																		SystemMessaging.Show.RegularMessage (LanguageManager.notEnoughCoinsText);
																}
														} else if (raycastfunct == "SkipMission2") {
																if (CoinManager.coins >= MissionManager.activeObject.missionDifficulty * CoinManager.skipMultiliperPrice) {
																		CoinManager.activeObject.AddCoins (-MissionManager.activeObject.missionDifficulty * CoinManager.skipMultiliperPrice);
																		MissionManager.activeObject.mission2.left = 0;
																		MissionManager.activeObject.mission2.compleated = true;					
																		StartCoroutine (AnimateCupFromMission (2));
																} else {
																		SystemMessaging.Show.RegularMessage (LanguageManager.notEnoughCoinsText);
																}
														} else if (raycastfunct == "SkipMission3") {
																if (CoinManager.coins >= MissionManager.activeObject.missionDifficulty * CoinManager.skipMultiliperPrice) {
																		CoinManager.activeObject.AddCoins (-MissionManager.activeObject.missionDifficulty * CoinManager.skipMultiliperPrice);
																		MissionManager.activeObject.mission3.left = 0;
																		MissionManager.activeObject.mission3.compleated = true;					
																		StartCoroutine (AnimateCupFromMission (3));
																} else {
																		SystemMessaging.Show.RegularMessage (LanguageManager.notEnoughCoinsText);
																}
														}
												}
										}
								} else if (settingsOut) {
										// Escape closes settings the same way the CancelSettings
										// button does, without the click sound.
										if (Input.GetKeyUp (KeyCode.Escape)) {
												settingsOut = false;
												GameObject.Find ("Settings").animation.PlayReverseSpeed ("SettingsMenuSpawn", -2);
										}
										// Language carousel momentum: while |forceX| exceeds 0.1,
										// the position advances by a tenth of the force and the
										// force then decays by 0.92. Starting from the clamp value
										// 0.3, that gives 14 moving frames: 0.3 × 0.92^13 ≈ 0.1015
										// still passes, and 0.3 × 0.92^14 ≈ 0.0934 does not.
										if (Mathf.Abs (forceX) > 0.1f) {
												settingsAnimationPosition += forceX / 10;
												forceX *= 0.92f;
												int i = 0;
												// Nineteen tiles are posed, reading
												// avaiableLanguages entries 0 to 18 in order. Entry
												// 0 sits at settingsAnimationPosition, entries 1 to
												// 9 at 0.17 steps below it (down to -1.53), and
												// entries 10 to 18 at the same steps above it. Each
												// tile object is named "Language" plus its entry,
												// and its time is set through
												// PlayStopedAtTimeArtificialLoop with the extra
												// arguments -1.03 and 2.2.
												for (int j = 0; j <= 9; j++) {
														GameObject.Find ("Language" + LanguageManager.avaiableLanguages [i++]).animation.PlayStopedAtTimeArtificialLoop ("LanguageSelectAnimation", settingsAnimationPosition - 0.17f * j, -1.03f, 2.2f);
												}
												for (int j = 1; j <= 9; j++) {
														GameObject.Find ("Language" + LanguageManager.avaiableLanguages [i++]).animation.PlayStopedAtTimeArtificialLoop ("LanguageSelectAnimation", settingsAnimationPosition + 0.17f * j, -1.03f, 2.2f);
												}
										} else if (!holdingScroll && forceX != 0) {
												forceX = 0;
												StartCoroutine ("SnapToLanguage");
										}
										if (Input.GetMouseButtonDown (0)) {
												clickedOn = RaycastFunct (Input.mousePosition);
												// A press on the settings background, or on any
												// object whose name contains "Language_", starts a
												// drag rather than a button press, anchoring StartX
												// and EndX at the pointer.
												if (clickedOn.Contains ("InterfaceBGDCSettings") || clickedOn.Contains ("Language_")) {
														holdingScroll = true;
														StartX = EndX = Input.mousePosition.x;
												} else if (clickedOn != string.Empty) {
														AnimateButton (GameObject.Find (clickedOn), 1);
												}
										} else if (Input.GetMouseButtonUp (0)) {
												// Releasing always ends a drag. A tap on a language
												// tile still counts as a click below, because
												// clickedOn keeps the tile's name.
												if (holdingScroll) {
														EndX = StartX = 0;
														holdingScroll = false;
												}
												if (clickedOn != string.Empty) {
														StartX = EndX = 0;
														AnimateButton (GameObject.Find (clickedOn), 2);
														string raycastfunct = RaycastFunct (Input.mousePosition);
														if (raycastfunct == clickedOn && !ServerManager.activeObject.loginInProgres) {
																// A tap on a tile stops the carousel and passes that
																// tile's object name to SnapToClickedLanguage.
																if (raycastfunct.Contains ("Language_")) {
																		forceX = 0;
																		StartCoroutine (SnapToClickedLanguage (raycastfunct));
																} else if (raycastfunct == "CancelSettings") {
																		settingsOut = false;
																		GameObject.Find ("Settings").animation.PlayReverseSpeed ("SettingsMenuSpawn", -2);
																} else if (raycastfunct == "FacebookLogin") {
																		
																		Debug.Log("|");
																		if (SoundManager.soundOn) {
																				SoundManager.activeObject.clickSound.Play ();
																		}
																		// When already logged in, the button logs out
																		// instead. Its label goes back to the login text,
																		// and popupCoins3 is shown with "$" in the reward
																		// string replaced by facbookLoginGain, fitted to the
																		// current language.
																		if (!FB.IsLoggedIn) {
																				Debug.Log("|");
																				ServerManager.activeObject.Login (string.Empty);
																		} else {
																				Debug.Log("|");
																				GameObject.Find ("LogoutText").TextMesh ().text = LanguageManager.logInText;
																				ServerManager.activeObject.LogOut ();
																				popupCoins3.gameObject.SetActive (true);
																				
																				LanguageManager.activeObject.AdjustFont (popupCoins3);
																				LanguageManager.activeObject.AdjustFont (popupCoins3.transform.GetChild (0).TextMesh ());
																				popupCoins3.text = LanguageManager.reviveCoinsText.Replace ("$", CoinManager.facbookLoginGain.ToString ());
																				popupCoins3.transform.GetChild (0).TextMesh ().text = LanguageManager.reviveCoinsText.Replace ("$", CoinManager.facbookLoginGain.ToString ());
																				popupCoins3.transform.GetChild (0).TextMesh ().AdjustFontSize (false, true, true);
																				popupCoins3.AdjustFontSize (false, true, true);
																		}
																} else if (raycastfunct == "MusicButtonBGD") {
																		if (SoundManager.soundOn) {
																				SoundManager.activeObject.clickSound.Play ();
																		}
																		// The value returned by ToggleMusic is used as the
																		// new state: true plays the music and runs
																		// MusicButtonAnimation forward, and false stops it
																		// and runs the animation backwards.
																		if (SoundManager.ToggleMusic ()) {
																				SoundManager.activeObject.music.Play ();
																				GameObject.Find ("Music01Settings").animation.PlayRegular ("MusicButtonAnimation");
																		} else {
																				SoundManager.activeObject.music.Stop ();
																				GameObject.Find ("Music01Settings").animation.PlayReverse ("MusicButtonAnimation");
																		}
																} else if (raycastfunct == "SoundButtonBGD") {
																		// The click sound plays after the toggle, so it is
																		// heard only when sound ends up on; switching sound
																		// off is silent.
																		if (SoundManager.ToggleSound ()) {
																				GameObject.Find ("Megaphone01Settings").animation.PlayRegular ("MusicButtonAnimation");
																		} else {
																				GameObject.Find ("Megaphone01Settings").animation.PlayReverse ("MusicButtonAnimation");
																		}
																		if (SoundManager.soundOn) {
																				SoundManager.activeObject.clickSound.Play ();
																		}
																}  else if (raycastfunct == "ResetTut") {
																		// Deleting the "Tutorial" key and saving straight
																		// away clears that stored value for the next
																		// PlayerPrefs read.
																		PlayerPrefs.DeleteKey ("Tutorial");
																		PlayerPrefs.Save ();
																}
														}
												}
										} else if (Input.GetMouseButton (0) && holdingScroll) {
												// Drag velocity: each frame adds the pointer's
												// movement since the last frame, divided by
												// aspectRatio and then by 5, and clamps the total to
												// ±0.3. With aspectRatio 2, moving 2 pixels left
												// adds 0.2. StartX then becomes EndX, so the next
												// frame measures only new movement.
												EndX = Input.mousePosition.x;
												forceX += (StartX - EndX) / aspectRatio / 5;
												if (forceX > 0.3f)
														forceX = 0.3f;
												if (forceX < -0.3f)
														forceX = -0.3f;
												StartX = EndX;
										}
								} else if (upgradesOut) {
										// Upgrades momentum with bounce. The six holders sit at
										// offsets from -0.5704 to +0.8556 around
										// upgradesAnimationPosition. If the next step would push
										// the first holder past 0.5 (forceX negative), or the last
										// holder below 0.5 (forceX positive), the force reverses
										// at 0.4 of its size and the drag is released. Example: at
										// position 1.06 with forceX -0.2, 1.06 + 0.02 - 0.5704 =
										// 0.5096, so forceX becomes 0.08.
										if (Mathf.Abs (forceX) > 0.1f) {
												if (forceX < 0) {
														if (upgradesAnimationPosition - forceX / 10 - 0.5704f > 0.5f) {
																forceX *= -0.4f;
																holdingScroll = false;
														}
												}
												if (forceX > 0) {
														if (upgradesAnimationPosition - forceX / 10 + 0.8556f < 0.5f) {
																forceX *= -0.4f;
																holdingScroll = false;
														}
												}
												// The position moves against the force (minus
												// forceX/10), the opposite direction to the settings
												// carousel, and the force then decays by 0.92.
												upgradesAnimationPosition -= forceX / 10;
												forceX *= 0.92f;
												// Each holder is frozen at speed 0 on its own
												// normalizedTime and replayed, which poses the
												// shared UpgradesScroll clip at that time. The
												// offsets step by 0.2852, so the holders are evenly
												// spaced along the clip.
												GameObject.Find ("UpgradeHoldeCrate").animation ["UpgradesScroll"].speed = 0;
												GameObject.Find ("UpgradeHoldeCrate").animation ["UpgradesScroll"].normalizedTime = upgradesAnimationPosition - 0.5704f;
												GameObject.Find ("UpgradeHoldeCrate").animation.Play ("UpgradesScroll");
						
												GameObject.Find ("UpgradeHolderHeadStart").animation ["UpgradesScroll"].speed = 0;
												GameObject.Find ("UpgradeHolderHeadStart").animation ["UpgradesScroll"].normalizedTime = upgradesAnimationPosition - 0.2852f;
												GameObject.Find ("UpgradeHolderHeadStart").animation.Play ("UpgradesScroll");

												GameObject.Find ("UpgradeHoldeWarp").animation ["UpgradesScroll"].speed = 0;
												GameObject.Find ("UpgradeHoldeWarp").animation ["UpgradesScroll"].normalizedTime = upgradesAnimationPosition;
												GameObject.Find ("UpgradeHoldeWarp").animation.Play ("UpgradesScroll");

												GameObject.Find ("UpgradeHolderShield").animation ["UpgradesScroll"].speed = 0;
												GameObject.Find ("UpgradeHolderShield").animation ["UpgradesScroll"].normalizedTime = upgradesAnimationPosition + 0.2852f;
												GameObject.Find ("UpgradeHolderShield").animation.Play ("UpgradesScroll");

												GameObject.Find ("UpgradeHoldeRail").animation ["UpgradesScroll"].speed = 0;
												GameObject.Find ("UpgradeHoldeRail").animation ["UpgradesScroll"].normalizedTime = upgradesAnimationPosition + 0.5704f;
												GameObject.Find ("UpgradeHoldeRail").animation.Play ("UpgradesScroll");

												GameObject.Find ("UpgradeHoldeJump").animation ["UpgradesScroll"].speed = 0;
												GameObject.Find ("UpgradeHoldeJump").animation ["UpgradesScroll"].normalizedTime = upgradesAnimationPosition + 0.8556f;
												GameObject.Find ("UpgradeHoldeJump").animation.Play ("UpgradesScroll");
												
										} else if (!holdingScroll && forceX != 0) {
												// Below 0.1 with no drag held, the upgrades list
												// simply stops; unlike settings, no snap coroutine
												// follows.
												forceX = 0;
										}
										if (Input.GetKeyUp (KeyCode.Escape)) {
												upgradesOut = false;
												GameObject.Find ("Upgrades").animation.PlayReverseSpeed ("UpgradesMenuSpawnAnimation", -2);
										}
										if (Input.GetMouseButtonDown (0)) {
												clickedOn = RaycastFunct (Input.mousePosition);
												// Only an exact hit on the upgrades background
												// starts a drag; any other named hit is treated as a
												// button press.
												if (clickedOn == "InterfaceBGDCUpgrades") {
														holdingScroll = true;
														StartX = EndX = Input.mousePosition.x;
												} else if (clickedOn != string.Empty) {
														AnimateButton (GameObject.Find (clickedOn), 1);
												}
										} else if (Input.GetMouseButtonUp (0)) {
												if (holdingScroll) {
														EndX = StartX = 0;
														holdingScroll = false;
												}
												if (clickedOn != string.Empty) {
														StartX = EndX = 0;
														AnimateButton (GameObject.Find (clickedOn), 2);
														string raycastfunct = RaycastFunct (Input.mousePosition);
														if (raycastfunct == clickedOn && !ServerManager.activeObject.loginInProgres) {
																if (raycastfunct == "CancelUpgrades") {
																		upgradesOut = false;
																		GameObject.Find ("Upgrades").animation.PlayReverseSpeed ("UpgradesMenuSpawnAnimation", -2);
																}
														}
												}
										} else if (Input.GetMouseButton (0) && holdingScroll) {
												// Same drag accumulation and ±0.3 clamp as the
												// settings carousel.
												EndX = Input.mousePosition.x;
												forceX += (StartX - EndX) / aspectRatio / 5;
												if (forceX > 0.3f)
														forceX = 0.3f;
												if (forceX < -0.3f)
														forceX = -0.3f;
												StartX = EndX;
										}
								} else if (!Platformer2DUserControl.start) {
										// Main menu, active while Platformer2DUserControl.start is
										// false. Escape here first closes the login popup when it
										// is out; the Escape handling at the end of this branch
										// deals with the leaderboards and leaving the app.
										if (Input.GetKeyUp (KeyCode.Escape)) {
												if (loginPopUpOut) {
														loginPopUpOut = false;
														GameObject.Find ("loginpopup").animation.PlayReverse ("LoginSpawn");
												}
										}
										if (Input.GetMouseButtonDown (0)) {
												clickedOn = RaycastFunct (Input.mousePosition);
												if (clickedOn != string.Empty) {
														AnimateButton (GameObject.Find (clickedOn), 1);
												}
												// A press on the score board starts a vertical drag.
												// Because its name is not empty, it also received
												// the pressed state just above.
												if (clickedOn == "ScoreBoardHolder") {
														holdingScroll = true;
														StartY = EndY = Input.mousePosition.y;
												}
										} else if (Input.GetMouseButtonUp (0)) {
												if (clickedOn != string.Empty) {
								
														AnimateButton (GameObject.Find (clickedOn), 2);
														string raycastfunct = RaycastFunct (Input.mousePosition);
														if (raycastfunct == clickedOn && !ServerManager.activeObject.loginInProgres) {
										
																if (raycastfunct == "Tutorial") {
																		if (SoundManager.soundOn) {
																				SoundManager.activeObject.clickSound.Play ();
																		}
																		cmrFollowRef.StartMenu (true);
																} else if (raycastfunct == "Play") {
																		// Play is ignored while a login is pending or any
																		// panel is out. Its collider is disabled before
																		// StartMenu(false), so a second tap cannot start the
																		// run again.
																		if (!ServerManager.activeObject.loginInProgres && !highScoreOut && !missionsOut && !settingsOut && !upgradesOut) {
																				if (SoundManager.soundOn) {
																						SoundManager.activeObject.clickSound.Play ();
																				}
																				GameObject.Find (raycastfunct).collider.enabled = false;
																				cmrFollowRef.StartMenu (false);
																		}
																} else if (raycastfunct == "Like") {
																		ServerManager.activeObject.LikeFBPage ();
																} else if (raycastfunct == "CancelMissions" || raycastfunct == "PauseResumeButton") {
																		// The main menu repeats the missions close path, but
																		// calls showAd after the game-over setup instead of
																		// before it.
																		Invoke ("MissionsOutFalsePostponed", 0.2f);
																		if (CameraFollow.endGame) {
																				GameObject.Find ("Player").animation.PlayReverse ("PlayerButtonSpawn");
																				GameObject.Find ("MissionMenu").animation.PlayRegular ("MissionsToGameOverMenu");
																				missionFriends.SetActive(true);
																				missionScore.SetActive(true);
																				missionRewardProgress.SetActive(true);
																				missionMisteryBoxHolder.SetActive(true);
																				missionCurrent.SetActive(true);
																				cmrFollowRef.GameOverPlay2 ();
																				AddGameOverFriends();
																				if (!FB.IsLoggedIn) {
																						GameObject.Find ("GameOverLoginText").TextMesh ().text = LanguageManager.logInText;
																						LanguageManager.activeObject.AdjustFont (popUpCoinsNov);
																						LanguageManager.activeObject.AdjustFont (popUpCoinsNov.transform.GetChild (0).TextMesh ());
																						popUpCoinsNov.text = LanguageManager.reviveCoinsText.Replace ("$", CoinManager.facbookLoginGain.ToString ());
																						popUpCoinsNov.transform.GetChild (0).TextMesh ().text = LanguageManager.reviveCoinsText.Replace ("$", CoinManager.facbookLoginGain.ToString ());
																						popUpCoinsNov.transform.GetChild (0).TextMesh ().AdjustFontSize (false, true, true);
																						popUpCoinsNov.AdjustFontSize (false, true, true);
																				}
																				AndroidExtension.CallMethod("showAd");
																		} else {
																				GameObject.Find ("MissionMenu").animation.PlayReverseSpeed ("GameOverSpawn", -3);
																		}
																} else if (raycastfunct == "ButtonUpgrades") {
																		if (SoundManager.soundOn) {
																				SoundManager.activeObject.clickSound.Play ();
																		}
																		upgradesOut = true;
																		// upgradesOut is set here, so from the next frame
																		// the upgrades branch above takes the input.
																		PopulateUpgrades ();
																} else if (raycastfunct == "FacebookButtonPopUp") {
																		if (SoundManager.soundOn) {
																				SoundManager.activeObject.clickSound.Play ();
																		}
																		ServerManager.activeObject.Login (string.Empty);
																		loginPopUpOut = false;
																		GameObject.Find ("loginpopup").animation.PlayReverse ("LoginSpawn");
																} else if (raycastfunct == "CancelPopUp") {
																		if (SoundManager.soundOn) {
																				SoundManager.activeObject.clickSound.Play ();
																		}
																		loginPopUpOut = false;
																		GameObject.Find ("loginpopup").animation.PlayReverse ("LoginSpawn");
																} else if (raycastfunct == "ButtonSettings") {
																		if (SoundManager.soundOn) {
																				SoundManager.activeObject.clickSound.Play ();
																		}	
																		GameObject.Find ("Settings").animation.PlayRegular ("SettingsMenuSpawn");
																		settingsOut = true;
																		// settingsOut is set together with the spawn
																		// animation, so the settings branch takes over from
																		// the next frame.
																		PopulateSettings ();
																} else if (raycastfunct == "CancelSettings") {
																		if (SoundManager.soundOn) {
																				SoundManager.activeObject.clickSound.Play ();
																		}
																		settingsOut = false;
																		GameObject.Find ("Settings").animation.PlayReverseSpeed ("SettingsMenuSpawn", -2);
																} else if (raycastfunct == "CancelUpgrades") {
																		if (SoundManager.soundOn) {
																				SoundManager.activeObject.clickSound.Play ();
																		}
																		upgradesOut = false;
																		GameObject.Find ("Upgrades").animation.PlayReverseSpeed ("UpgradesMenuSpawnAnimation", -2);
																} else if (raycastfunct == "ButtonCoin") {
																		if (SoundManager.soundOn) {
																				SoundManager.activeObject.clickSound.Play ();
																		}
																		PopulateShopMenu ();
																} else if (raycastfunct == "DailyButton") {
																		if (SoundManager.soundOn) {
																				SoundManager.activeObject.clickSound.Play ();
																		}
																		PopulateDailyMenu ();
																} else if (raycastfunct == "CancelDaily") {
																		if (SoundManager.soundOn) {
																				SoundManager.activeObject.clickSound.Play ();
																		}
																		// StopCoroutine with a string stops only coroutines
																		// started under that same string name.
																		StopCoroutine ("RefreshTimer");
																		GameObject.Find ("DailyMenu").animation.PlayReverseSpeed ("DailyMenuSpawn", -2);	
																} else if (raycastfunct == "ButtonMissions") {
																		if (SoundManager.soundOn) {
																				SoundManager.activeObject.clickSound.Play ();
																		}
																		// Opening missions enables the menu's first child
																		// sprite and the collider beneath it, and hides both
																		// HeaderLongHalf sprites, before
																		// PopulateMissionsMenu fills the panel.
																		GameObject.Find ("MissionMenu").transform.GetChild (0).SpriteRenderer ().enabled = true;
																		GameObject.Find ("MissionMenu").transform.GetChild (0).GetChild (0).collider.enabled = true;

																		GameObject.Find ("HeaderLongHalf1").SpriteRenderer ().enabled = false;
																		GameObject.Find ("HeaderLongHalf2").SpriteRenderer ().enabled = false;
																		PopulateMissionsMenu ();
																} else if (raycastfunct == "Invite")
																		ServerManager.activeObject.Invite ();
																else if (raycastfunct == "ButtonLeaderboards" && enableTranzition) {
																		if (SoundManager.soundOn) {
																				SoundManager.activeObject.clickSound.Play ();
																		}
																		if (FB.IsLoggedIn) {
																				if (!highScoreOut) {
																						highScoreOut = true;
																						ChangeSelection ();
																						GameObject.Find ("Learderboards").animation.PlayRegular ("LeaderboardsSpawn");
																				} else {
																						highScoreOut = false;
																						GameObject.Find ("Learderboards").animation.PlayReverseSpeed ("LeaderboardsSpawn", -3);		
																				}
																		} else {
																				LoginPopUp ();
																		}
																} else if (raycastfunct == "CancelLeaderboards" && highScoreOut) {
																		highScoreOut = false;
																		GameObject.Find ("Learderboards").animation.PlayReverseSpeed ("LeaderboardsSpawn", -3);		
																} else if (raycastfunct == "refresh" && enableTranzition) {
																		ChangeSelection ();			
																} else if (raycastfunct == "AllTime" && enableTranzition) {
																		// The filters form three groups, each with its own
																		// current value: time (AllTime, Monthly, Weekly),
																		// type (Total, Single) and players (World, Friends).
																		// Clicking the current choice does nothing. A new
																		// choice runs TranzitionControl, removes the
																		// highlight from the old value before the field is
																		// overwritten, highlights the new one and calls
																		// ChangeSelection.
																		if (currentTimeSelection != raycastfunct) {
																				TranzitionControl ();
																				DisableActiveLeaderBoardsButton (currentTimeSelection);
																				currentTimeSelection = raycastfunct;
																				EnableActiveLeaderBoardsButton (currentTimeSelection);
																				ChangeSelection ();
																		}
																} else if (raycastfunct == "Monthly" && enableTranzition) {
																		if (currentTimeSelection != raycastfunct) {
																				TranzitionControl ();
																				DisableActiveLeaderBoardsButton (currentTimeSelection);
																				currentTimeSelection = raycastfunct;
																				EnableActiveLeaderBoardsButton (currentTimeSelection);
																				ChangeSelection ();
																		}
																} else if (raycastfunct == "Weekly" && enableTranzition) {
																		if (currentTimeSelection != raycastfunct) {
																				TranzitionControl ();
																				DisableActiveLeaderBoardsButton (currentTimeSelection);
																				currentTimeSelection = raycastfunct;
																				EnableActiveLeaderBoardsButton (currentTimeSelection);
																				ChangeSelection ();
																		}
																} else if (raycastfunct == "Total" && enableTranzition) {
																		if (currentTypeSellection != raycastfunct) {
																				TranzitionControl ();
																				DisableActiveLeaderBoardsButton (currentTypeSellection);
																				currentTypeSellection = raycastfunct;
																				EnableActiveLeaderBoardsButton (currentTypeSellection);
																				ChangeSelection ();
																		}
																} else if (raycastfunct == "Single" && enableTranzition) {
																		if (currentTypeSellection != raycastfunct) {
																				TranzitionControl ();
																				DisableActiveLeaderBoardsButton (currentTypeSellection);
																				currentTypeSellection = raycastfunct;
																				EnableActiveLeaderBoardsButton (currentTypeSellection);
																				ChangeSelection ();
																		}
																} else if (raycastfunct == "World" && enableTranzition) {
																		if (currentPlayersSelection != raycastfunct) {
																				TranzitionControl ();
																				DisableActiveLeaderBoardsButton (currentPlayersSelection);
																				currentPlayersSelection = raycastfunct;
																				EnableActiveLeaderBoardsButton (currentPlayersSelection);
																				ChangeSelection ();
																		}
																} else if (raycastfunct == "Friends" && enableTranzition) {
																		if (currentPlayersSelection != raycastfunct) {
																				TranzitionControl ();
																				DisableActiveLeaderBoardsButton (currentPlayersSelection);
																				currentPlayersSelection = raycastfunct;
																				EnableActiveLeaderBoardsButton (currentPlayersSelection);
																				ChangeSelection ();
																		}
																} else if (raycastfunct == "LogIn") {
																		if (SoundManager.soundOn) {
																				SoundManager.activeObject.clickSound.Play ();
																		}
																		Debug.Log("AAA");
																		ServerManager.activeObject.Login (string.Empty);
																} else if (raycastfunct == "LogOut") {
																		if (SoundManager.soundOn) {
																				SoundManager.activeObject.clickSound.Play ();
																		}
																		ServerManager.activeObject.LogOut ();
																}
									
														} else if (ServerManager.activeObject.loginInProgres && !highScoreOut) {
																if (!FB.IsInitialized) {
																		SystemMessaging.Show.RegularMessage (LanguageManager.initializingText);
																} else
																		SystemMessaging.Show.RegularMessage (LanguageManager.loginInProgresText);
														}
												}
										} else if (Input.GetMouseButton (0) && highScoreOut && holdingScroll) {
												// Vertical drag on the open board: movement is
												// divided by aspectRatio and then by 20, and the
												// force is clamped to ±0.1.
												EndY = Input.mousePosition.y;
												forceY += (StartY - EndY) / aspectRatio / 20;
												if (forceY > 0.1f)
														forceY = 0.1f;
												if (forceY < -0.1f)
														forceY = -0.1f;
												// When ShouldScroll refuses this step, the drag is
												// dropped and the force is reversed at a tenth of
												// its size.
												if (ShouldScroll (forceY)) {
														for (int i = 0; i < scrolableUsers.Length; i++) {
																
																// Each row keeps its PlayerScroll time in [0, 1) by
																// wrapping and calling ChangeUsers. Time 0.05 with
																// forceY 0.1 gives -0.05, so the time becomes 0.95
																// and ChangeUsers(i, -1) runs. Time 0.95 with forceY
																// -0.1 gives 1.05, so ChangeUsers(i, 1) runs and the
																// time becomes 0.05.
																if (scrolableUsers [i].animation ["PlayerScroll"].normalizedTime - forceY < 0f) {
																		scrolableUsers [i].animation ["PlayerScroll"].normalizedTime = 1 + scrolableUsers [i].animation ["PlayerScroll"].normalizedTime - forceY;
																		ChangeUsers (i, -1f);
																} else if (scrolableUsers [i].animation ["PlayerScroll"].normalizedTime - forceY >= 1f) {
																		ChangeUsers (i, 1f);
																		scrolableUsers [i].animation ["PlayerScroll"].normalizedTime = scrolableUsers [i].animation ["PlayerScroll"].normalizedTime - forceY - 1;
																} else {
																		scrolableUsers [i].animation ["PlayerScroll"].normalizedTime += -forceY;
																}
													
																// Speed 0 followed by Play holds the row posed at
																// the set time instead of letting the clip run on.
																scrolableUsers [i].animation ["PlayerScroll"].speed = 0;
																scrolableUsers [i].animation.Play ("PlayerScroll");
														}
														StartY = EndY;
												} else {
														holdingScroll = false;
														forceY = -forceY * 0.1f;
												}
										}
										// After release the board coasts at a twentieth of forceY
										// per frame, using the same wrapping. If ShouldScroll
										// refuses, the force reverses at 5 percent of its size.
										if (highScoreOut && !holdingScroll && forceY != 0) {
												if (ShouldScroll (forceY / 20)) {
														for (int i = 0; i < scrolableUsers.Length; i++) {
																
																if (scrolableUsers [i].animation ["PlayerScroll"].normalizedTime - forceY / 20 < 0f) {
																		scrolableUsers [i].animation ["PlayerScroll"].normalizedTime = 1 + scrolableUsers [i].animation ["PlayerScroll"].normalizedTime - forceY / 20;
																		ChangeUsers (i, -1f);
																} else if (scrolableUsers [i].animation ["PlayerScroll"].normalizedTime - forceY / 20 >= 1f) {
																		ChangeUsers (i, 1f);
																		scrolableUsers [i].animation ["PlayerScroll"].normalizedTime = scrolableUsers [i].animation ["PlayerScroll"].normalizedTime - forceY / 20 - 1;
																} else {
																		scrolableUsers [i].animation ["PlayerScroll"].normalizedTime += -forceY / 20;
																}
													
																scrolableUsers [i].animation ["PlayerScroll"].speed = 0;
																scrolableUsers [i].animation.Play ("PlayerScroll");
														}
												} else {
														forceY = -forceY * 0.05f;
												}
										}

										// The 0.92 decay runs every main-menu frame, including
										// during a drag. Once released, the force is zeroed below
										// 0.00001, which ends the coasting above.
										forceY = forceY * 0.92f;
										if (!holdingScroll) {
												if (Mathf.Abs (forceY) < 0.00001f)
														forceY = 0;	
								
												// Escape is ignored during a drag. With the board
												// open it sends the End trigger to
												// LeaderboardsHolder; otherwise it calls showAdExit,
												// and the app quits only when that call returns
												// false.
												if (Input.GetKeyUp (KeyCode.Escape)) {
														if (highScoreOut) {
																highScoreOut = false;
																GameObject.Find ("LeaderboardsHolder").Animator ().SetTrigger ("End");
														} else {
																if (!AndroidExtension.CallMethod ("showAdExit")){
																	Application.Quit ();
																}
														}
												}
										}
								} else {
										// A run has started. While CameraFollow.endGame is false,
										// this handles pause and in-run buttons; otherwise it
										// handles the game-over friend list and buttons.
										if (!CameraFollow.endGame) {
												// Escape toggles pause unless
												// CameraFollow.tutorijalBool is set. At time scale 1
												// and not paused, it flips paused and starts
												// PauseGame. At time scale 0 while paused, it flips
												// back and starts UnPauseGame. Any other
												// combination, such as a scale between 0 and 1, is
												// left alone.
												if (Input.GetKeyUp (KeyCode.Escape) && !CameraFollow.tutorijalBool) {
														if (Time.timeScale == 1) {
																if (!paused) {
																		paused = !paused;
																		StartCoroutine ("PauseGame");
																}
														} else if (Time.timeScale == 0 && paused) {
																paused = !paused;
																StartCoroutine ("UnPauseGame");
														}
												}
												// Friend thumbnail momentum: the force decays first,
												// then the list ends are checked. If moving by
												// forceX/8 would take the last thumbnail below 0.3
												// while it is above 0, or the first thumbnail past
												// 0.7, the drag is released and the force reverses
												// at 0.3 of its size. Movement stops once |forceX|
												// is 0.02 or less.
												if (Mathf.Abs (forceX) > 0.02f) {
														forceX *= 0.92f;
														if (forceX > 0) {
																if (pauseScrolableUsers [pauseScrolableUsers.Length - 1].animation ["FriendThumbScroll"].normalizedTime - forceX / 8 < 0.3f && pauseScrolableUsers [pauseScrolableUsers.Length - 1].animation ["FriendThumbScroll"].normalizedTime > 0) {
																		holdingScroll = false;
																		forceX = -forceX * 0.3f;
																}
														} else {
																if (pauseScrolableUsers [0].animation ["FriendThumbScroll"].normalizedTime - forceX / 8 > 0.7f) {
																		holdingScroll = false;
																		forceX = -forceX * 0.3f;
																}
														}
														// Every thumbnail is shifted by the same forceX/8
														// through PlayStopedAtTimeArtificialLoop, with the
														// extra arguments -500 and 500.
														foreach (GameObject scrolableUser in pauseScrolableUsers) {
																scrolableUser.animation.PlayStopedAtTimeArtificialLoop ("FriendThumbScroll", scrolableUser.animation ["FriendThumbScroll"].normalizedTime - forceX / 8, -500f, 500f);
														}
												}
												if (Input.GetMouseButtonDown (0)) {
														clickedOn = RaycastFunct (Input.mousePosition);
														// Both the friend scroller and Invite start a drag
														// on press. Invite still fires on release, because
														// its name stays in clickedOn.
														if (clickedOn == "FriendScrollerPause" || clickedOn == "Invite") {
																holdingScroll = true;
																StartX = EndX = Input.mousePosition.x;
														}
														if (clickedOn != string.Empty) {
																AnimateButton (GameObject.Find (clickedOn), 1);
														}
												} else if (Input.GetMouseButtonUp (0)) {
														if (holdingScroll) {
																EndX = StartX = 0;
																holdingScroll = false;
														}
														// The anchors are reset on every release here,
														// whether or not a drag was held.
														StartX = EndX = 0;
														if (clickedOn != string.Empty) {
	
																AnimateButton (GameObject.Find (clickedOn), 2);
																string raycastfunct = RaycastFunct (Input.mousePosition);
																if (raycastfunct == clickedOn) {
																		
																		// The pause button follows the same toggle rules as
																		// Escape, without the tutorial check.
																		if (raycastfunct == "InterfacePause") {
																				if (SoundManager.soundOn) {
																						SoundManager.activeObject.clickSound.Play ();
																				}
																				if (Time.timeScale == 1) {
																						if (!paused) {
																								paused = !paused;
																								StartCoroutine ("PauseGame");
																						}
																				} else if (Time.timeScale == 0 && paused) {
																						paused = !paused;
																						StartCoroutine ("UnPauseGame");
																				}
																		} else if (raycastfunct == "Invite") {
																				ServerManager.activeObject.Invite ();
																		} else if (raycastfunct == "ButtonHeadStart") {
																				// Head start is allowed with enough coins or, at no
																				// cost, while the "firstWarp" key does not exist.
																				// That first use writes the key instead of charging,
																				// so every later use deducts HeadStartPrice. Both
																				// buttonHeadStart's collider and the hit object's
																				// collider are disabled, so the button cannot fire
																				// again here.
																				if (CoinManager.coins >= CoinManager.activeObject.HeadStartPrice || !PlayerPrefs.HasKey ("firstWarp")) {
																						if (SoundManager.soundOn) {
																								SoundManager.activeObject.headStartSound.Play ();
																						}
																						MissionManager.activeObject.CheckMission ("headStart", 1);
																						buttonHeadStart.collider.enabled = false;
																						buttonHeadStart.animation.PlayReverseSpeed ("ButtonShieldSpawn", -1);
																						if (PlayerPrefs.HasKey ("firstWarp")) {
																								CoinManager.activeObject.AddCoins (-CoinManager.activeObject.HeadStartPrice);
																						} else {
																								PlayerPrefs.SetInt ("firstWarp", 1);
																						}
																						GameObject.Find (raycastfunct).collider.enabled = false;
																						character.HeadStart ();
																				}
																		} else if (raycastfunct == "ButtonShield") {
																				// The shield needs disableShiled to be false, at
																				// least ShieldUsePrice coins and no game over. The
																				// mission counter is updated before ActivateShield
																				// and CoinManager.UseShield are called.
																				if (Platformer2DUserControl.disableShiled == false && CoinManager.coins >= CoinManager.activeObject.ShieldUsePrice && !CameraFollow.endGame) {
																						if (SoundManager.soundOn) {
																								SoundManager.activeObject.shieldApperSound.Play ();
																						}
																						MissionManager.activeObject.CheckMission ("shield", 1);
																						character.userCntrl.ActivateShield ();
																						CoinManager.activeObject.UseShield ();
																				}
																		} else if (raycastfunct == "PauseResumeButton") {
																				if (SoundManager.soundOn) {
																						SoundManager.activeObject.clickSound.Play ();
																				}
																				if (Time.timeScale == 0 && paused) {
																						paused = !paused;
																						StartCoroutine ("UnPauseGame");
																				}
																		} else if (raycastfunct == "PauseRetryButton") {
																				if (SoundManager.soundOn) {
																						SoundManager.activeObject.clickSound.Play ();
																				}
																				// Retry and Menu share the same reload steps: flag
																				// the reload, call EndOfRun, restore time scale 1 so
																				// the paused freeze no longer holds, stop
																				// StopGetDeadTexture's fetch and trigger the loading
																				// screen. Menu also clears
																				// Platformer2DUserControl.start, which sends later
																				// input to the main menu branch instead of this one.
																				cmrFollowRef.isReloading = true;
																				MissionManager.activeObject.EndOfRun ();
																				Time.timeScale = 1;
																				if (SoundManager.soundOn) {
																						SoundManager.activeObject.transitionOpenSound.Play ();
																				}
																				ServerManager.activeObject.StopGetDeadTexture ();
																				GameObject.Find ("LoadingScreen").Animator ().SetTrigger ("TriggerIn");
																				loadingOut = true;
																				
																		} else if (raycastfunct == "PauseMenuButton") {
																				cmrFollowRef.isReloading = true;
																				MissionManager.activeObject.EndOfRun ();
																				Time.timeScale = 1;
																				if (SoundManager.soundOn) {
																						SoundManager.activeObject.transitionOpenSound.Play ();
																				}
																				Platformer2DUserControl.start = false;
																				ServerManager.activeObject.StopGetDeadTexture ();
																				GameObject.Find ("LoadingScreen").Animator ().SetTrigger ("TriggerIn");
																				loadingOut = true;
																		}
																}
														}
												} else if (Input.GetMouseButton (0) && holdingScroll) {
														// Drags here are clamped to ±0.2 rather than the
														// ±0.3 used by the panels.
														EndX = Input.mousePosition.x;
														forceX += (StartX - EndX) / aspectRatio / 5;
														if (forceX > 0.2f)
																forceX = 0.2f;
														if (forceX < -0.2f)
																forceX = -0.2f;
														StartX = EndX;
												}
										} else {
												// The game-over friend list uses the same decay,
												// bounce and stop thresholds as the pause list,
												// applied to gameOverScrolableUsers.
												if (Mathf.Abs (forceX) > 0.02f) {
														forceX *= 0.92f;
														if (forceX > 0) {
																if (gameOverScrolableUsers [gameOverScrolableUsers.Length - 1].animation ["FriendThumbScroll"].normalizedTime - forceX / 8 < 0.3f && gameOverScrolableUsers [gameOverScrolableUsers.Length - 1].animation ["FriendThumbScroll"].normalizedTime > 0) {
																		holdingScroll = false;
																		forceX = -forceX * 0.3f;
																}
														} else {
																if (gameOverScrolableUsers [0].animation ["FriendThumbScroll"].normalizedTime - forceX / 8 > 0.7f) {
																		holdingScroll = false;
																		forceX = -forceX * 0.3f;
																}
														}
														foreach (GameObject scrolableUser in gameOverScrolableUsers) {
																scrolableUser.animation.PlayStopedAtTimeArtificialLoop ("FriendThumbScroll", scrolableUser.animation ["FriendThumbScroll"].normalizedTime - forceX / 8, -500f, 500f);
														}
												}
												if (Input.GetMouseButtonDown (0)) {
														clickedOn = RaycastFunct (Input.mousePosition);
													// On the game-over screen, a press anywhere other
													// than the scroller or Invite is kept only while
													// Time.timeScale is 0.1 or less. At higher scales
													// clickedOn is cleared, so no button can fire on
													// release. Buttons here get no pressed-state
													// animation.
													if (clickedOn == "FriendScroller" || clickedOn == "Invite") {
																holdingScroll = true;
																StartX = EndX = Input.mousePosition.x;
														} else {
															if (Time.timeScale > 0.1f){
															clickedOn = string.Empty;
															}
														}
												} else if (Input.GetMouseButtonUp (0)) {
														if (holdingScroll) {
																EndX = StartX = 0;
																holdingScroll = false;
														}
														if (clickedOn != string.Empty) {
																StartX = EndX = 0;
																string raycastfunct = RaycastFunct (Input.mousePosition);
																if (raycastfunct == clickedOn) {
																		
																		// Same resume, retry and menu actions as the pause
																		// screen. Resume acts only when time is stopped and
																		// paused is set.
																		if (raycastfunct == "PauseResumeButton") {
																				if (SoundManager.soundOn) {
																						SoundManager.activeObject.clickSound.Play ();
																				}
																				if (Time.timeScale == 0 && paused) {
																						paused = !paused;
																						StartCoroutine ("UnPauseGame");
																				}
																		} else if (raycastfunct == "PauseRetryButton") {
																				if (SoundManager.soundOn) {
																						SoundManager.activeObject.clickSound.Play ();
																				}
																				cmrFollowRef.isReloading = true;
																				MissionManager.activeObject.EndOfRun ();
																				Time.timeScale = 1;
																				if (SoundManager.soundOn) {
																						SoundManager.activeObject.transitionOpenSound.Play ();
																				}
																				ServerManager.activeObject.StopGetDeadTexture ();
																				GameObject.Find ("LoadingScreen").Animator ().SetTrigger ("TriggerIn");
																				loadingOut = true;
																				
																		} else if (raycastfunct == "PauseMenuButton") {
																				cmrFollowRef.isReloading = true;
																				MissionManager.activeObject.EndOfRun ();
																				Time.timeScale = 1;
																				if (SoundManager.soundOn) {
																						SoundManager.activeObject.transitionOpenSound.Play ();
																				}
																				Platformer2DUserControl.start = false;
																				ServerManager.activeObject.StopGetDeadTexture ();
																				GameObject.Find ("LoadingScreen").Animator ().SetTrigger ("TriggerIn");
																				loadingOut = true;
																		}
																}
														}
												} else if (Input.GetMouseButton (0) && holdingScroll) {
														EndX = Input.mousePosition.x;
														forceX += (StartX - EndX) / aspectRatio / 5;
														if (forceX > 0.2f)
																forceX = 0.2f;
														if (forceX < -0.2f)
																forceX = -0.2f;
														StartX = EndX;
												}
										}
								}
						}
				}
	}
}
