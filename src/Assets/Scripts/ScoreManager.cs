/*
 * Tracks the running score of one run from the character's forward travel. It shows that score
 * along with the record, coins and shield price, and counts down to the next friend whose score
 * lies ahead. Start registers this instance as activeObject, subscribes to the friend-score and
 * end-of-game events, and builds an array of friends plus the player sorted by ascending score.
 * FixedUpdate adds score and reports mission progress only after EnableScore has set the baseline
 * x. Update then moves currentFriend forward through the sorted array as each score is passed.
 * EndOfGame saves the record and sends progress to ServerManager.
 */
using UnityEngine;
using System.Collections;
using System;

public class ScoreManager : MonoBehaviour {
	/// <summary>
	/// Static, so it counts friend-score events across the whole session; the chase only restarts
	/// once it reaches the array length.
	/// </summary>
	static int friendScoreCounter;
	Transform myTransform;
	[HideInInspector]
	public static ScoreManager activeObject=null;
	
	TextMesh highScoreText,currentScoreText,friendScoreText,coinsText,coinsText2;
	public TextMesh shieldText;
	public GameObject dailyRewards;
	[HideInInspector]
	public int highScore;
	float prevX;
	[HideInInspector]
	public float currentScore;
	[HideInInspector]
	public float startCountPoz;
	int highScoreWeekly,highScoreMonthly;

	Renderer slikaPrijatelja ;
	GameUser nearestFriend;
	bool noMoreFriends;
	Camera uiCamera;
	bool brokenHighWeekly,brokenHighMonthly,brokenHigh;
	DeadPlayerScript deadPlayerTag;
	public Texture friendTexture;
	[HideInInspector]
	public GameUser[] sviPrijatelji;
	[HideInInspector]
	public int currentFriend;
	public Sprite friends;
	public Sprite user;
	public static int multiplier;
	bool startCounting;

	/// <summary>
	/// Handles ServerManager.friendScoreUpdated. It rebuilds the array when the friend count
	/// changes. Once enough events have arrived, it re-sorts, skips past every entry the current
	/// score already beats, and hands the new target to the dead-player marker.
	/// </summary>
	public void FriendsScoreUpdated(object e, EventArgs d){
		if (FB.IsLoggedIn) {
			friendScoreCounter++;
			if (sviPrijatelji != null) {
				// The length must equal the friend count plus one for the player; a mismatch means
				// the server list changed size since the array was built.
				if (sviPrijatelji.Length != 1 + ServerManager.activeObject.fbFriendListAT.Count) {
					int count = 0;
					sviPrijatelji = new GameUser[1 + ServerManager.activeObject.fbFriendListAT.Count];
					foreach (System.Collections.Generic.KeyValuePair<string,GameUser> pair in ServerManager.activeObject.fbFriendListAT) {
						sviPrijatelji [count++] = pair.Value;
					}
					sviPrijatelji [count++] = ServerManager.activeObject.playerUser;
					Array.Sort (sviPrijatelji, delegate(GameUser user1, GameUser user2) {
						return user1.score.CompareTo (user2.score);
					});
				}
				if (friendScoreCounter >= sviPrijatelji.Length) {

					Array.Sort (sviPrijatelji, delegate(GameUser user1, GameUser user2) {
						return user1.score.CompareTo (user2.score);
					});
					noMoreFriends = false;
					currentFriend = 0;
					nearestFriend = sviPrijatelji [currentFriend++];
					// Applies the same advance rule as Update, but in a loop so a refresh catches
					// up at once. With scores 50, 120 and 300 and a current score of 130,
					// nearestFriend ends at 300 and currentFriend at 3.
					while (nearestFriend.score < currentScore && !noMoreFriends) {
						if (sviPrijatelji.Length > currentFriend) {
							nearestFriend = sviPrijatelji [currentFriend++];
							StartCoroutine ("GetTexture");
						} else {
							noMoreFriends = true;
							DeactivateFriendScore ();
						}
					}
					if (!noMoreFriends) {			
						deadPlayerTag.ResetPlayer (nearestFriend);
					}
				}
			} else if (ServerManager.activeObject.fbFriendListAT!=null &&ServerManager.activeObject.fbFriendListAT.Count>0) {
				int count=0;
				sviPrijatelji = new GameUser[1 + ServerManager.activeObject.fbFriendListAT.Count];
				foreach (System.Collections.Generic.KeyValuePair<string,GameUser> pair in ServerManager.activeObject.fbFriendListAT) {
					sviPrijatelji [count++] = pair.Value;
				}
				sviPrijatelji[count++]=ServerManager.activeObject.playerUser;
				Array.Sort (sviPrijatelji, delegate(GameUser user1, GameUser user2) {
					return user1.score.CompareTo (user2.score);
				});
			}
		}
	}

	public void Start () {
		ServerManager.friendScoreUpdated +=  new EventHandler(FriendsScoreUpdated);

		myTransform = this.transform;

		multiplier = PlayerPrefs.GetInt ("multiplier");
		if (multiplier == 0) {
			multiplier=0;
			PlayerPrefs.SetInt ("multiplier", multiplier);
		}
		// Shows the multiplier with an x prefix, such as x2.
		GameObject.Find("Multiplier").TextMesh().text="x"+multiplier;
		activeObject = this;
		currentScoreText = GameObject.Find("CurrentRun").TextMesh();
		if (FB.IsLoggedIn) {
			if (ServerManager.activeObject.fbFriendListAT != null && ServerManager.activeObject.fbFriendListAT.Count > 0) {
				int count=0;
				sviPrijatelji = new GameUser[1 + ServerManager.activeObject.fbFriendListAT.Count];
				foreach (System.Collections.Generic.KeyValuePair<string,GameUser> pair in ServerManager.activeObject.fbFriendListAT) {
					sviPrijatelji [count++] = pair.Value;
				}
				sviPrijatelji[count++]=ServerManager.activeObject.playerUser;
				Array.Sort (sviPrijatelji, delegate(GameUser user1, GameUser user2) {
					return user1.score.CompareTo (user2.score);
				});
			}
		}
		// With no friend list, a single placeholder entry holding the saved local high score
		// becomes the only target.
		if (sviPrijatelji == null) {
			sviPrijatelji=new GameUser[1];
			sviPrijatelji[0]=new GameUser(PlayerPrefs.GetInt("highScore"),"11111","Rowan");
		}

		if (sviPrijatelji == null) {
			noMoreFriends=true;
			DeactivateFriendScore();
		}else if(sviPrijatelji.Length==0){
			noMoreFriends=true;
			DeactivateFriendScore();
		}else{
			noMoreFriends = false;
		}
		currentFriend = 0;
		// Starts with the lowest score as the target, which leaves currentFriend at 1.
		nearestFriend = sviPrijatelji[currentFriend++];
		activeObject = this;

		highScore = PlayerPrefs.GetInt ("highScore");
		highScoreWeekly = PlayerPrefs.GetInt ("highScoreWeekly");
		highScoreMonthly = PlayerPrefs.GetInt ("highScoreMonthly");
		
		highScoreText = GameObject.Find("Record").TextMesh();
		friendScoreText = GameObject.Find("Remaining").TextMesh();
		coinsText = GameObject.Find("CoinsText").TextMesh();
		coinsText2 = GameObject.Find("CoinsTxt2").TextMesh();
		slikaPrijatelja =  GameObject.Find("FaceBookPortraitNext").renderer;

		// Loads the portrait of the first target; the same coroutine runs again each time the
		// target changes.
		StartCoroutine ("GetTexture");

		deadPlayerTag = GameObject.Find ("deadPlayer").GetComponent<DeadPlayerScript> ();
		
		deadPlayerTag.ResetPlayer (nearestFriend);

		highScoreText.text = highScore.ToString ();

		coinsText.text = CoinManager.coins.ToString ();
		shieldText.text = CoinManager.activeObject.ShieldUsePrice.ToString ();

		CameraFollow.EndOfGame += new EventHandler (EndOfGame);
		// A zero record counts as already broken for that period. The checks cascade because
		// breaking the all-time record also breaks the monthly and weekly ones.
		if (highScore == 0) {
			brokenHigh = brokenHighMonthly = brokenHighWeekly = true;
		} else if (highScoreMonthly == 0) {
			brokenHighMonthly = brokenHighWeekly=true;
		} else if (highScoreWeekly == 0) {
			brokenHighWeekly = true;
		}
		// If play has already started, counting begins at once from the current position.
		if (Platformer2DUserControl.start) {
						activeObject.EnableScore ();
				}
		GameObject.Find ("NumberHiScore").TextMesh ().text = highScore.ToString ();
	}

	/// <summary>
	/// Downloads the current target's pictureURL. The texture is set only when the request finishes
	/// without an error, so a failure keeps the previous image.
	/// </summary>
	IEnumerator GetTexture() {
		WWW www = new WWW(nearestFriend.pictureURL);
		yield return www;
		if( www.isDone && string.IsNullOrEmpty(www.error)) {
			slikaPrijatelja.material.mainTexture = www.texture;
		}
	}
	void EndOfGame(object sender, EventArgs d){
		// A tie also saves. The float score is truncated, so 1234.9 is stored as 1234.
		if (currentScore >= highScore) {
			highScore = (int)currentScore;
			PlayerPrefs.SetInt("highScore",highScore);
			PlayerPrefs.Save();
		}
		ServerManager.activeObject.UpdateUserProgress ();
		ServerManager.activeObject.UpdateProgressFunk ((int)currentScore);
	}
	
	void DeactivateFriendScore(){
	}
	
	/// <summary>
	/// Moves the start position and resets prevX to the current x, so the next FixedUpdate does not
	/// score any travel made before this call.
	/// </summary>
	public void AddScoreOffset(float offset){
		startCountPoz += offset;
		prevX = myTransform.position.x;
	}
	
	void FixedUpdate () {
		if(!startCounting) {
			return;
		}
		if (!CameraFollow.endGame) {
			if(PlatformerCharacter2D.inHeadStart){
				// During a head start each unit of travel earns five times the multiplier; a
				// multiplier of 2 and 0.3 units of travel give 3 points.
				currentScore += 5*multiplier * (myTransform.position.x - prevX);
				MissionManager.activeObject.CheckMission ("points", 5*multiplier * (myTransform.position.x - prevX));
				// The pointsNoCoin mission advances only while firstCoins is false.
				if(!CoinManager.activeObject.firstCoins){
					MissionManager.activeObject.CheckMission ("pointsNoCoin", 5*multiplier * (myTransform.position.x - prevX));
				}
			}else{
				currentScore += multiplier * (myTransform.position.x - prevX);
				MissionManager.activeObject.CheckMission ("points", multiplier * (myTransform.position.x - prevX));
				if(!CoinManager.activeObject.firstCoins){
					MissionManager.activeObject.CheckMission ("pointsNoCoin", multiplier * (myTransform.position.x - prevX));
				}
				// Credits tunnel or rail missions by the floor type. On rails, the hang flag picks
				// the under or top mission.
				if ((PlatformerCharacter2D.activeObject.currentFloor != null)) {
					if (PlatformerCharacter2D.activeObject.currentFloor.typeOfSet == FloorScript.TypeOfSet.TunnelEnd ||
						PlatformerCharacter2D.activeObject.currentFloor.typeOfSet == FloorScript.TypeOfSet.FlatFlor ||
						PlatformerCharacter2D.activeObject.currentFloor.typeOfSet == FloorScript.TypeOfSet.TunnelContinue) {
						MissionManager.activeObject.CheckMission ("pointsTunnel", multiplier * (myTransform.position.x - prevX));
					}
					if (PlatformerCharacter2D.activeObject.currentFloor.typeOfSet == FloorScript.TypeOfSet.RaildEnd ||
						PlatformerCharacter2D.activeObject.currentFloor.typeOfSet == FloorScript.TypeOfSet.RailStart ||
						PlatformerCharacter2D.activeObject.currentFloor.typeOfSet == FloorScript.TypeOfSet.RailContinue) {
						if (PlatformerCharacter2D.activeObject.hang) {
							MissionManager.activeObject.CheckMission ("pointsRailUnder", multiplier * (myTransform.position.x - prevX));
						} else {
							MissionManager.activeObject.CheckMission ("pointsRailTop", multiplier * (myTransform.position.x - prevX));
						}
					}
				}
			}
			// Updated only while the game runs, so each step scores just its own x delta; moving
			// backward gives a negative delta.
			prevX = myTransform.position.x;
		}
	}
	void Update () {
		// Runs before the startCounting check, so the coin labels stay current even before the run
		// begins.
		if (coinsText.text != CoinManager.coins.ToString())
		{
			coinsText2.text=coinsText.text = CoinManager.coins.ToString ();
		}
		if(!startCounting) {
			return;
		}
		if (!CameraFollow.endGame) {
			if(shieldText.text != CoinManager.activeObject.ShieldUsePrice.ToString()) {
				shieldText.text = CoinManager.activeObject.ShieldUsePrice.ToString();
			}
			currentScoreText.text = ((int)currentScore).ToString();
			if (!noMoreFriends) {
				// Advances at most one target per frame. The remaining gap is written only while
				// the target is still ahead.
				if (nearestFriend.score < currentScore) {
					if (sviPrijatelji.Length > currentFriend) {
						nearestFriend = sviPrijatelji [currentFriend++];
						StartCoroutine ("GetTexture");
					} else {
						noMoreFriends = true;
						DeactivateFriendScore ();
					}
				} else {
					// A target of 500 and a score of 320.7 display 180.
					friendScoreText.text = (nearestFriend.score - (int)currentScore).ToString ();
				}
			} else {
				friendScoreText.text = (highScore - (int)currentScore).ToString ();
				friendScoreText.text=string.Empty;
				slikaPrijatelja.renderer.enabled = false;
			}
			// Once the running score passes the record, the displayed record follows it live.
			if (currentScore >= highScore) {			
				highScore = (int)currentScore;
				highScoreText.text = highScore.ToString ();
			}
			// Checks only the widest period not yet broken each frame; breaking a longer period
			// also marks the shorter ones.
			if (!brokenHigh) {
				if (currentScore >= highScore) {
					brokenHigh = brokenHighMonthly = brokenHighWeekly = true;
				}
			} else if (!brokenHighMonthly) {
				if (currentScore >= highScoreMonthly) {
					brokenHighMonthly = brokenHighWeekly = true;
				}
			} else if (!brokenHighWeekly) {
				if (currentScore >= highScoreWeekly) {
					brokenHighWeekly = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Sets the baseline that the first FixedUpdate delta is measured from. It falls back to
	/// transform when Start has not yet cached myTransform.
	/// </summary>
	public void EnableScore(){
		if (myTransform != null) {
						prevX = startCountPoz = myTransform.position.x;
				} else {
						prevX = startCountPoz = transform.position.x;
				}
		startCounting = true;
	}
	/// <summary>
	/// Sends the current target to the dead-player marker again, but only while that component is
	/// enabled.
	/// </summary>
	void ResetPL(){
		if (deadPlayerTag.enabled == true) {
			deadPlayerTag.ResetPlayer (nearestFriend);
		}
	}
}
