/*
 * Builds and scrolls the leaderboard rows, animates the pause and game-over buttons, counts down
 * when play resumes, and snaps the upgrade cards to the nearest one. ChangeSelection picks the
 * entries for the current player, type and time selection, using SortFriendsByScore for friends.
 * It then fills a small pool of row objects, and ChangeUsers later moves single rows forward or
 * back by the pool size as they scroll. UnPauseGame runs as a coroutine that hides the pause
 * buttons through AnimatePauseButtonsOut and raises Time.timeScale back to 1 over a 3-2-1
 * countdown. SnapToCard shares upgradesAnimationPosition and forceX with the scrolling code and
 * holds animatingSnapUpgrade true while it runs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public partial class MenuScript : MonoBehaviour
{
    /// <summary>
    /// Puts every friend and the local player into one list for the chosen time and type, sorts it
    /// by score from high to low, and returns at most 25 GameUser entries. For example, friends
    /// scoring 50, 20 and 10 with the player on 30 give four entries, and the one at index 1 is
    /// playerUser.
    /// </summary>
    GameUser[] SortFriendsByScore()
    {
		int max = 0;
		if(ServerManager.activeObject.fbFriendListAT!=null)
			max = ServerManager.activeObject.fbFriendListAT.Count;

		// One slot more than the number of friends, because the last slot always holds the player.
		// With no friend list the array has length 1 and holds only the player.
		ScoreHelp[] tempScore = new ScoreHelp[max+1];
		int ij=0;
		// The loop runs only when the dictionary exists and is not empty, and ij counts the slots
		// filled in enumeration order.
		if(max > 0)
		foreach(KeyValuePair<string,GameUser> obj in ServerManager.activeObject.fbFriendListAT)
		{
			tempScore[ij].id = obj.Value.fbID;
			// Only the exact strings AllTime, Weekly and Monthly, with Single or any other type
			// string, pick a score; for any other time string no score is written.
			if(currentTimeSelection == "AllTime")
			{
				if(currentTypeSellection == "Single")
				{
					tempScore[ij].score = obj.Value.score;
				}
				else
				{
					tempScore[ij].score = obj.Value.total;
				}
			}
			if(currentTimeSelection == "Weekly")
			{
				if(currentTypeSellection == "Single")
				{
					tempScore[ij].score = obj.Value.scoreWeek;
				}
				else
				{
					tempScore[ij].score = obj.Value.totalWeek;
				}
			}
			if(currentTimeSelection == "Monthly")
			{
				if(currentTypeSellection == "Single")
				{
					tempScore[ij].score = obj.Value.scoreMonth;
				}
				else
				{
					tempScore[ij].score = obj.Value.totalMonth;
				}
			}

			ij++;
		}

		// The player goes in the last slot, which the loop above never reaches because it stops at
		// max.
		tempScore[tempScore.Length-1].id = ServerManager.activeObject.userID;
		if(currentTimeSelection == "AllTime")
		{
			if(currentTypeSellection == "Single")
			{
				tempScore[tempScore.Length-1].score = ServerManager.activeObject.playerUser.score;
			}
			else
			{
				tempScore[tempScore.Length-1].score = ServerManager.activeObject.playerUser.total;
			}
		}
		if(currentTimeSelection == "Weekly")
		{
			if(currentTypeSellection == "Single")
			{
				tempScore[tempScore.Length-1].score = ServerManager.activeObject.playerUser.scoreWeek;
			}
			else
			{
				tempScore[tempScore.Length-1].score = ServerManager.activeObject.playerUser.totalWeek;
			}
		}
		if(currentTimeSelection == "Monthly")
		{
			if(currentTypeSellection == "Single")
			{
				tempScore[tempScore.Length-1].score = ServerManager.activeObject.playerUser.scoreMonth;
			}
			else
			{
				tempScore[tempScore.Length-1].score = ServerManager.activeObject.playerUser.totalMonth;
			}
		}

		// Comparing user2 with user1 gives descending order. Array.Sort is not stable, so entries
		// with equal scores can come out in any order.
		System.Array.Sort(tempScore, delegate(ScoreHelp user1, ScoreHelp user2) {
			return user2.score.CompareTo(user1.score);
		});

		// The result holds at most 25 entries, and the loop below skips every sorted index from 25
		// on.
		GameUser[] re = new GameUser[tempScore.Length>25?25:tempScore.Length];

        for (int i = 0; i < tempScore.Length; i++)
        {
            if (i < 25)
            {
                // Each id is mapped back to its GameUser. An id that is not in the friend list,
                // which is the player's own id unless a friend shares it, gives playerUser.
                if (ServerManager.activeObject.fbFriendListAT != null && ServerManager.activeObject.fbFriendListAT.ContainsKey(tempScore[i].id))
                {
					re[i] = ServerManager.activeObject.fbFriendListAT[tempScore[i].id];
                }
                else
                {
					re[i] = ServerManager.activeObject.playerUser;
                }
            }
        }
        return re;
	}

	/// <summary>
	/// Reuses row rec for the entry numberOfUsers places before it (vl negative) or after it (vl
	/// positive), so a pool of numberOfUsers rows can show the whole leaderboard. A vl of zero
	/// changes nothing.
	/// </summary>
	void ChangeUsers(int rec, float vl)
	{	
		// The row's current 1-based rank is read back from its own position text, so that text
		// must always hold a plain integer.
		int pos = int.Parse(scrolableUsers[rec].transform.FindChild("position").TextMesh().text);
		if(vl<0)
		{
			// The row moves back only if the new rank is still at least 1. For example, with 5
			// rows, rank 7 becomes 2, and rank 3 stays as it is.
			if(pos-numberOfUsers>=1)
			{
				scrolableUsers[rec].transform.FindChild("position").TextMesh().text = (pos-numberOfUsers).ToString();
				// Ranks are 1-based and the array is 0-based, so rank 2 reads
				// currentLeaderBoard[1].
				scrolableUsers[rec].transform.FindChild("user name").TextMesh().text = currentLeaderBoard[pos-numberOfUsers-1].name;
				scrolableUsers[rec].transform.FindChild("user name").TextMesh().AdjustFontSize(false,true,false);
				if(currentLeaderBoard[pos-numberOfUsers-1].fbID == ServerManager.activeObject.userID)
				{
					scrolableUsers[rec].transform.FindChild("position").TextMesh().color = colorUser;
					scrolableUsers[rec].transform.FindChild("Score").TextMesh().color = colorUser;
					scrolableUsers[rec].transform.FindChild("user name").TextMesh().color = colorUser;
					scrolableUsers[rec].transform.FindChild("okvir").SpriteRenderer().color = colorUser;
				}
				else
				{
					scrolableUsers[rec].transform.FindChild("position").TextMesh().color = colorRegular;
					scrolableUsers[rec].transform.FindChild("Score").TextMesh().color = colorRegular;
					scrolableUsers[rec].transform.FindChild("user name").TextMesh().color = colorRegular;
					scrolableUsers[rec].transform.FindChild("okvir").SpriteRenderer().color = Color.white;
				}

				// The default picture is shown first so the old portrait doesn't stay up while
				// NewPic loads the new one. NewPic gets the URL and the fbID joined by a pipe.
				scrolableUsers[rec].transform.FindChild("FaceBookPortraitNext").renderer.material.mainTexture = defNoUserPic;
					scrolableUsers[rec].GetComponent<SingleUserScript>().NewPic(currentLeaderBoard[pos-numberOfUsers-1].pictureURL + "|" + currentLeaderBoard[pos-numberOfUsers-1].fbID , false);
				
				// A type other than Single or Total leaves the score text as it was, and a time
				// other than Weekly or Monthly shows the all-time value.
				if(currentTypeSellection == "Single")
				{
					if(currentTimeSelection == "Weekly")
					{
						scrolableUsers[rec].transform.FindChild("Score").TextMesh().text = currentLeaderBoard[pos-numberOfUsers-1].scoreWeek.ToString();
					}
					else if(currentTimeSelection == "Monthly")
					{
						scrolableUsers[rec].transform.FindChild("Score").TextMesh().text = currentLeaderBoard[pos-numberOfUsers-1].scoreMonth.ToString();
					}
					else
					{
						scrolableUsers[rec].transform.FindChild("Score").TextMesh().text = currentLeaderBoard[pos-numberOfUsers-1].score.ToString();
					}
				}
				else if(currentTypeSellection == "Total")
				{
					if(currentTimeSelection == "Weekly")
					{
						scrolableUsers[rec].transform.FindChild("Score").TextMesh().text = currentLeaderBoard[pos-numberOfUsers-1].totalWeek.ToString();
					}
					else if(currentTimeSelection == "Monthly")
					{
						scrolableUsers[rec].transform.FindChild("Score").TextMesh().text = currentLeaderBoard[pos-numberOfUsers-1].totalMonth.ToString();
					}
					else
					{
						scrolableUsers[rec].transform.FindChild("Score").TextMesh().text = currentLeaderBoard[pos-numberOfUsers-1].total.ToString();
					}
				}
			}
		}
		if(vl>0)
		{
			// The row moves forward only while the new rank fits in the board. For example, with 5
			// rows and 12 entries, rank 7 becomes 12 and reads index 11, while rank 8 would need
			// rank 13 and stays as it is.
			if(pos+numberOfUsers<=currentLeaderBoard.Length)
			{

				if(currentLeaderBoard[pos+numberOfUsers-1].fbID == ServerManager.activeObject.userID)
				{
					scrolableUsers[rec].transform.FindChild("position").TextMesh().color = colorUser;
					scrolableUsers[rec].transform.FindChild("Score").TextMesh().color = colorUser;
					scrolableUsers[rec].transform.FindChild("user name").TextMesh().color = colorUser;
					scrolableUsers[rec].transform.FindChild("okvir").SpriteRenderer().color = colorUser;
				}
				else
				{
					scrolableUsers[rec].transform.FindChild("position").TextMesh().color = colorRegular;
					scrolableUsers[rec].transform.FindChild("Score").TextMesh().color = colorRegular;
					scrolableUsers[rec].transform.FindChild("user name").TextMesh().color = colorRegular;
					scrolableUsers[rec].transform.FindChild("okvir").SpriteRenderer().color = Color.white;
				}

				scrolableUsers[rec].transform.FindChild("position").TextMesh().text = (pos+numberOfUsers).ToString();
					scrolableUsers[rec].transform.FindChild("user name").TextMesh().text = currentLeaderBoard[pos+numberOfUsers-1].name;
				scrolableUsers[rec].transform.FindChild("user name").TextMesh().AdjustFontSize(false,true,false);
				scrolableUsers[rec].transform.FindChild("FaceBookPortraitNext").renderer.material.mainTexture = defNoUserPic;
					scrolableUsers[rec].GetComponent<SingleUserScript>().NewPic(currentLeaderBoard[pos+numberOfUsers-1].pictureURL + "|" + currentLeaderBoard[pos+numberOfUsers-1].fbID , false);

				if(currentTypeSellection == "Single")
				{
					if(currentTimeSelection == "Weekly")
					{
						scrolableUsers[rec].transform.FindChild("Score").TextMesh().text = currentLeaderBoard[pos+numberOfUsers-1].scoreWeek.ToString();
					}
					else if(currentTimeSelection == "Monthly")
					{
						scrolableUsers[rec].transform.FindChild("Score").TextMesh().text = currentLeaderBoard[pos+numberOfUsers-1].scoreMonth.ToString();
					}
					else
					{
						scrolableUsers[rec].transform.FindChild("Score").TextMesh().text = currentLeaderBoard[pos+numberOfUsers-1].score.ToString();
					}
				}
				else if(currentTypeSellection == "Total")
				{
					if(currentTimeSelection == "Weekly")
					{
						scrolableUsers[rec].transform.FindChild("Score").TextMesh().text = currentLeaderBoard[pos+numberOfUsers-1].totalWeek.ToString();
					}
					else if(currentTimeSelection == "Monthly")
					{
						scrolableUsers[rec].transform.FindChild("Score").TextMesh().text = currentLeaderBoard[pos+numberOfUsers-1].totalMonth.ToString();
					}
					else
					{
						scrolableUsers[rec].transform.FindChild("Score").TextMesh().text = currentLeaderBoard[pos+numberOfUsers-1].total.ToString();
					}
				}
			}
		}
	}

	/// <summary>
	/// Picks currentLeaderBoard from the Friends selection or from the server's six global lists,
	/// then resizes the row pool to match and fills every row from the top of the board.
	/// </summary>
	void ChangeSelection()
	{
		if(currentPlayersSelection == "Friends")
		{
			currentLeaderBoard = SortFriendsByScore();
		}
		else
		{
			if(currentTypeSellection == "Single")
			{
				if(currentTimeSelection == "Weekly")
				{
					currentLeaderBoard = ServerManager.activeObject.highScoreUserWeek;
				}
				else if(currentTimeSelection == "Monthly")
				{
					currentLeaderBoard = ServerManager.activeObject.highScoreUserMonth;
				}
				else
				{
					currentLeaderBoard = ServerManager.activeObject.highScoreUserAllTime;
				}
			}
			else
			{
				if(currentTimeSelection == "Weekly")
				{
					currentLeaderBoard = ServerManager.activeObject.totalUserWeek;
				}
				else if(currentTimeSelection == "Monthly")
				{
					currentLeaderBoard = ServerManager.activeObject.totalUserMonth;
				}
				else
				{
					currentLeaderBoard = ServerManager.activeObject.totalUserAllTime;
				}
			}
		}
		// Resets the vertical scroll force so the new list starts still.
		forceY = 0;
		// A null pool, left after a board that had not loaded, becomes empty so the length checks
		// below work.
		if(scrolableUsers == null)
		{
			scrolableUsers = new GameObject[0];
		}
		// A board that is null, not yet loaded, shows the loading object and destroys every row.
		// The next call that has data builds the rows again.
		if(currentLeaderBoard==null)
		{
			load.SetActive(true);
			for(int i=0; i < scrolableUsers.Length; i++)
			{
				Destroy(scrolableUsers[i]);
			}
			scrolableUsers = null;
		}
		else
		{
			load.SetActive(false);
			if(scrolableUsers.Length < currentLeaderBoard.Length)
			{
				GameObject[] scrTemp = scrolableUsers;
				// Clamping to 0..numberOfUsers limits the pool to numberOfUsers rows even for a
				// long board. Rows that already exist are kept and reset, and only the gap is
				// filled with new rows.
				scrolableUsers = new GameObject[Mathf.Clamp(currentLeaderBoard.Length, 0, numberOfUsers)];
				int i = 0;
				for(;i < scrTemp.Length; i++)
				{
					scrolableUsers[i] = scrTemp[i];
					scrolableUsers[i].transform.localPosition = Vector3.zero;
					// Each row's scroll clip is frozen at its own phase, 19 hundredths apart:
					// index 0 at 0.85, 1 at 0.66, 2 at 0.47, 3 at 0.28 and 4 at 0.09. Speed 0
					// holds it there.
					scrolableUsers[i].animation["PlayerScroll"].normalizedTime = (85-(i)*19)/100.0f;
					scrolableUsers[i].animation["PlayerScroll"].speed = 0;
					scrolableUsers[i].animation.Play("PlayerScroll");
					scrolableUsers[i].transform.FindChild("position").TextMesh().text = (i+1).ToString();
				}
				for(;i < scrolableUsers.Length; i++)
				{
					// New rows come from the Player prefab in Resources and are parented to
					// ScoreBoardUsersHolder.
					scrolableUsers[i] = Instantiate(Resources.Load("Player")) as GameObject;
					scrolableUsers[i].transform.parent = ScoreBoardUsersHolder.transform;
					scrolableUsers[i].transform.localPosition = Vector3.zero;
					scrolableUsers[i].animation["PlayerScroll"].normalizedTime = (85-(i)*19)/100.0f;
					scrolableUsers[i].animation["PlayerScroll"].speed = 0;
					scrolableUsers[i].animation.Play("PlayerScroll");
					scrolableUsers[i].transform.FindChild("position").TextMesh().text = (i+1).ToString();
				}
			}
			else if(scrolableUsers.Length > currentLeaderBoard.Length)
			{
				// A shorter board keeps the first rows and destroys the rest, so the pool never
				// has more rows than entries.
				GameObject[] scrTemp = scrolableUsers;
				scrolableUsers = new GameObject[currentLeaderBoard.Length];
				int i = 0;
				for(;i < scrolableUsers.Length; i++)
				{
					scrolableUsers[i] = scrTemp[i];
				}
				for(;i < scrTemp.Length; i++)
				{
					Destroy (scrTemp[i]);
				}
			}

			// The pool now has no more rows than the board has entries, so currentLeaderBoard[i]
			// is always in range here.
			for(int i = 0; i < scrolableUsers.Length; i++)
			{
				// The player's own row is picked out by fbID and drawn in colorUser on its text
				// and frame. Other rows use colorRegular with a white frame.
				if(currentLeaderBoard[i].fbID == ServerManager.activeObject.userID)
				{
					scrolableUsers[i].transform.FindChild("position").TextMesh().color = colorUser;
					scrolableUsers[i].transform.FindChild("Score").TextMesh().color = colorUser;
					scrolableUsers[i].transform.FindChild("user name").TextMesh().color = colorUser;
					scrolableUsers[i].transform.FindChild("okvir").SpriteRenderer().color = colorUser;
				}
				else
				{
					scrolableUsers[i].transform.FindChild("position").TextMesh().color = colorRegular;
					scrolableUsers[i].transform.FindChild("Score").TextMesh().color = colorRegular;
					scrolableUsers[i].transform.FindChild("user name").TextMesh().color = colorRegular;
					scrolableUsers[i].transform.FindChild("okvir").SpriteRenderer().color = Color.white;
				}
				scrolableUsers[i].transform.FindChild("user name").TextMesh().text = currentLeaderBoard[i].name;
				scrolableUsers[i].transform.FindChild("user name").TextMesh().AdjustFontSize(false,true,false);

				scrolableUsers[i].transform.FindChild("FaceBookPortraitNext").renderer.material.mainTexture = defNoUserPic;
					scrolableUsers[i].GetComponent<SingleUserScript>().NewPic(currentLeaderBoard[i].pictureURL + "|" + currentLeaderBoard[i].fbID, false);
				if(currentTypeSellection == "Single")
				{
					if(currentTimeSelection == "Weekly")
					{
						scrolableUsers[i].transform.FindChild("Score").TextMesh().text = currentLeaderBoard[i].scoreWeek.ToString();
					}
					else if(currentTimeSelection == "Monthly")
					{
						scrolableUsers[i].transform.FindChild("Score").TextMesh().text = currentLeaderBoard[i].scoreMonth.ToString();
					}
					else
					{
						scrolableUsers[i].transform.FindChild("Score").TextMesh().text = currentLeaderBoard[i].score.ToString();
					}
				}
				else if(currentTypeSellection == "Total")
				{
					if(currentTimeSelection == "Weekly")
					{
						scrolableUsers[i].transform.FindChild("Score").TextMesh().text = currentLeaderBoard[i].totalWeek.ToString();
					}
					else if(currentTimeSelection == "Monthly")
					{
						scrolableUsers[i].transform.FindChild("Score").TextMesh().text = currentLeaderBoard[i].totalMonth.ToString();
					}
					else
					{
						scrolableUsers[i].transform.FindChild("Score").TextMesh().text = currentLeaderBoard[i].total.ToString();
					}
				}
				scrolableUsers[i].transform.localPosition = Vector3.zero;
				scrolableUsers[i].animation["PlayerScroll"].normalizedTime = (85-(i)*19)/100.0f;
				scrolableUsers[i].animation["PlayerScroll"].speed = 0;
				scrolableUsers[i].animation.Play("PlayerScroll");
				scrolableUsers[i].transform.FindChild("position").TextMesh().text = (i+1).ToString();
			}
		}
	}

	/// <summary>
	/// Plays the three pause buttons' spawn clip in reverse and stops their child animations.
	/// </summary>
	void AnimatePauseButtonsOut()
	{
		Vector3 topRightPos = guiCamera.ViewportToWorldPoint(new Vector3(0,0, 4.465f +((16.0f/9.0f)-((Camera.main).camera.aspect))*2.5f)); 

		StartCoroutine(GameObject.Find("PauseResumeButton").animation.Reverse("ButtonSpawn"));
		StartCoroutine(GameObject.Find("PauseRetryButton").animation.Reverse("ButtonSpawn"));
		StartCoroutine(GameObject.Find("PauseMenuButton").animation.Reverse("ButtonSpawn"));
		// Colliders go off at once so the buttons can't be tapped while they leave.
		GameObject.Find("PauseResumeButton").collider.enabled = false;
		GameObject.Find("PauseRetryButton").collider.enabled = false;
		GameObject.Find("PauseMenuButton").collider.enabled = false;
		// Child 1 holds the clips that ButtonsPauseIn plays; both children are stopped here.
		GameObject.Find("PauseResumeButton").transform.GetChild(0).animation.Stop();
		GameObject.Find("PauseResumeButton").transform.GetChild(1).animation.Stop();
		GameObject.Find("PauseRetryButton").transform.GetChild(0).animation.Stop();
		GameObject.Find("PauseRetryButton").transform.GetChild(1).animation.Stop();
		GameObject.Find("PauseMenuButton").transform.GetChild(0).animation.Stop();
		GameObject.Find("PauseMenuButton").transform.GetChild(1).animation.Stop();
	}
	/// <summary>
	/// Starts the child animations of all three pause buttons.
	/// </summary>
	void ButtonsPauseIn()
	{
		GameObject.Find("PauseResumeButton").transform.GetChild(1).animation.Play();
		GameObject.Find("PauseMenuButton").transform.GetChild(1).animation.Play();
		GameObject.Find("PauseRetryButton").transform.GetChild(1).animation.Play();
	}
	/// <summary>
	/// Like ButtonsPauseIn but without the retry button.
	/// </summary>
	void ButtonsGameOverIn()
	{
		GameObject.Find("PauseResumeButton").transform.GetChild(1).animation.Play();
		GameObject.Find("PauseMenuButton").transform.GetChild(1).animation.Play();
	}
	/// <summary>
	/// Only the menu button spawns on game over. Its collider is on straight away, and the child
	/// animation starts 0.6 seconds later.
	/// </summary>
	void AnimateGameOverButtonsIn()
	{
		Vector3 pos = guiCamera.ViewportToWorldPoint(new Vector3(-0.3f,-0.3f, 4.465f +((16.0f/9.0f)-((Camera.main).camera.aspect))*2.5f)); 
		
		GameObject.Find("PauseMenuButton").animation.PlayRegular("ButtonSpawn");
		GameObject.Find("PauseMenuButton").collider.enabled = true;
		// Invoke finds the method by its name string, so renaming ButtonsGameOverIn would stop
		// this call without any compile error.
		Invoke("ButtonsGameOverIn", 0.6f);
	}

	/// <summary>
	/// Plays the spawn clip forward on all three pause buttons. The completion callbacks do
	/// nothing.
	/// </summary>
	void AnimatePauseButtonsIn()
	{
		Vector3 pos = guiCamera.ViewportToWorldPoint(new Vector3(-0.3f,-0.3f, 4.465f +((16.0f/9.0f)-((Camera.main).camera.aspect))*2.5f)); 

		StartCoroutine(GameObject.Find("PauseResumeButton").animation.Play("ButtonSpawn",false,(bool what) => {

		}));
		StartCoroutine(GameObject.Find("PauseRetryButton").animation.Play("ButtonSpawn",false,(bool what) => {
			
		}));
		StartCoroutine(GameObject.Find("PauseMenuButton").animation.Play("ButtonSpawn",false,(bool what) => {
			
		}));
		
		// The colliders go on at once, before the spawn clips finish.
		GameObject.Find("PauseResumeButton").collider.enabled = true;
		GameObject.Find("PauseRetryButton").collider.enabled = true;
		GameObject.Find("PauseMenuButton").collider.enabled = true;
	}

	/// <summary>
	/// Resumes play: it restores sounds and the shield button, hides the pause UI, shows 3, 2, 1
	/// and raises Time.timeScale to 1.
	/// </summary>
	IEnumerator UnPauseGame()
	{
        // The hanging and grinding loops start again only if the character is still in that state.
        if (SoundManager.soundOn)
        {
            if (PlatformerCharacter2D.activeObject.hang)
            {
                SoundManager.activeObject.handGrindSound.Play();
            }
            if (PlatformerCharacter2D.activeObject.grinding)
            {
                SoundManager.activeObject.grindSound.Play();
            }
        }		
		// With the shield upgrade bought and no shield up, the button comes back disabled with the
		// "ButtonShieldSpawn 1" clip when coins are short or the cooldown runs. Otherwise it comes
		// back enabled.
		if(RewardsScript.shieldLevel > 0)
		{
			if(!PlatformerCharacter2D.activeObject.isShilded)
			{
				if(CoinManager.activeObject.ShieldUsePrice > CoinManager.coins || PlatformerCharacter2D.activeObject.shieldInCoolDown)
				{
					buttonShield.collider.enabled = false;
					buttonShield.animation.PlayRegular("ButtonShieldSpawn 1");
				}
				else
				{
					buttonShield.collider.enabled = true;
					buttonShield.animation.PlayRegular("ButtonShieldSpawn");
				}
			}
		}
		AnimatePauseButtonsOut();
		StartCoroutine(GameObject.Find("InterfaceHolder1").animation.Play("LeftEnterAnim",false,(bool what) => {
			
		}));
		StartCoroutine(GameObject.Find("InterfaceHolder2").animation.Play("RightEnterAnim",false,(bool what) => {
			
		}));
        if (SoundManager.soundOn)
        {
            SoundManager.activeObject.menuOutSound.Play();
        }
		// The pause menu is reversed only when it sits above y 0; otherwise the reverse clip is
		// not played.
		if(GameObject.Find("PauseMenu").transform.localPosition.y>0)
		{
			StartCoroutine(GameObject.Find("PauseMenu").animation.Reverse("PauseMenuSpawnAnimation",false,(bool what) => {
				
			}));
		}
		numberThree.SetActive(true);
		StartCoroutine(numberThree.transform.GetChild(0).animation.Play("NumberPopAnimation",false,(bool what) => {
			
		}));
        // Each count step is timed with the DateTime.Now clock, not Time, because Time.timeScale
        // is still near zero. yield return null still resumes once per frame. At 60 fps and
        // starting from 0, the three steps add about 48×0.0005, 36×0.0006 and 30×0.001, so
        // timeScale reaches about 0.075.
        DateTime stTime = DateTime.Now; 
        while (stTime.AddSeconds(0.8f) > DateTime.Now)
        {
			Time.timeScale = Mathf.Clamp01(Time.timeScale + 0.0005f);
            yield return null;
        }
		numberThree.SetActive(false);
		numberTwo.SetActive(true);
		StartCoroutine(numberTwo.transform.GetChild(0).animation.Play("NumberPopAnimation",false,(bool what) => {
			
		}));
		stTime = DateTime.Now; 
		while (stTime.AddSeconds(0.6f) > DateTime.Now)
		{
			Time.timeScale = Mathf.Clamp01(Time.timeScale + 0.0006f);
			yield return null;
		}
		numberTwo.SetActive(false);
		numberOne.SetActive(true);
		StartCoroutine(numberOne.transform.GetChild(0).animation.Play("NumberPopAnimation",false,(bool what) => {
			
		}));
		stTime = DateTime.Now; 
		while (stTime.AddSeconds(0.5f) > DateTime.Now)
		{
			Time.timeScale = Mathf.Clamp01(Time.timeScale + 0.001f);
			yield return null;
		}
		numberOne.SetActive(false);
		// After the count, timeScale rises by 0.1 per frame, about ten frames from 0.075 up to 1.
		// Clamp01 stops it at exactly 1, which ends the loop.
		while (Time.timeScale<1)
		{
			Time.timeScale = Mathf.Clamp01(Time.timeScale + 0.1f);
			yield return null;
		}

	}

	/// <summary>
	/// Finds the upgrade card whose UpgradesScroll time is closest to 0.5, the middle, and slides
	/// every card together until that card sits at exactly 0.5.
	/// </summary>
	IEnumerator SnapToCard()
	{
		animatingSnapUpgrade = true;
		// Waits one frame before reading the clip times.
		yield return null;
		string index = "UpgradeHoldeCrate";
		// The cards are checked in a fixed order, and the strict less-than keeps the earlier card
		// when two are equally close.
		float close = Mathf.Abs(GameObject.Find("UpgradeHoldeCrate").animation["UpgradesScroll"].normalizedTime-0.5f);
		float diff = Mathf.Abs(GameObject.Find("UpgradeHolderHeadStart").animation["UpgradesScroll"].normalizedTime-0.5f);
		if(diff<close)
		{
			index = "UpgradeHolderHeadStart";
			close = diff;
		}
		diff = Mathf.Abs(GameObject.Find("UpgradeHoldeWarp").animation["UpgradesScroll"].normalizedTime-0.5f);
		if(diff<close)
		{
			index = "UpgradeHoldeWarp";
			close = diff;
		}
		diff = Mathf.Abs(GameObject.Find("UpgradeHolderShield").animation["UpgradesScroll"].normalizedTime-0.5f);
		if(diff<close)
		{
			index = "UpgradeHolderShield";
			close = diff;
		}
		diff = Mathf.Abs(GameObject.Find("UpgradeHoldeRail").animation["UpgradesScroll"].normalizedTime-0.5f);
		if(diff<close)
		{
			index = "UpgradeHoldeRail";
			close = diff;
		}
		diff = Mathf.Abs(GameObject.Find("UpgradeHoldeJump").animation["UpgradesScroll"].normalizedTime-0.5f);
		if(diff<close)
		{
			index = "UpgradeHoldeJump";
			close = diff;
		}
		// Clears the horizontal scroll force so it doesn't push against the snap.
		forceX = 0;
		float toAnim = GameObject.Find(index).animation["UpgradesScroll"].normalizedTime-0.5f;
		// Mathf.MoveTowards reaches exactly 0, so the loop ends. It moves 3 units per scaled
		// second: an offset of 0.1 at 60 fps closes in 0.05 steps and takes two frames.
		while(toAnim!=0f)
		{
			float oldAnim = toAnim;
			toAnim = Mathf.MoveTowards(toAnim,0f,3*Time.deltaTime);
			// The shared position changes by the same amount the offset shrinks, so for example
			// 0.1 to 0.05 adds -0.05 and moves the chosen card from 0.6 to 0.55.
			upgradesAnimationPosition += toAnim - oldAnim;

			GameObject.Find("UpgradeHoldeCrate").animation["UpgradesScroll"].speed = 0;
			// The cards sit 0.4×0.713 = 0.2852 apart in clip time around Warp: Crate at -0.5704,
			// HeadStart at -0.2852, Shield at +0.2852, Rail at +0.5704 and Jump at +0.8556.
			GameObject.Find("UpgradeHoldeCrate").animation["UpgradesScroll"].normalizedTime = upgradesAnimationPosition-(0.8f*0.713f);
			GameObject.Find("UpgradeHoldeCrate").animation.Play("UpgradesScroll");
			
			GameObject.Find("UpgradeHolderHeadStart").animation["UpgradesScroll"].speed = 0;
			GameObject.Find("UpgradeHolderHeadStart").animation["UpgradesScroll"].normalizedTime = upgradesAnimationPosition-(0.4f*0.713f);
			GameObject.Find("UpgradeHolderHeadStart").animation.Play("UpgradesScroll");
			
			GameObject.Find("UpgradeHoldeWarp").animation["UpgradesScroll"].speed = 0;
			GameObject.Find("UpgradeHoldeWarp").animation["UpgradesScroll"].normalizedTime = upgradesAnimationPosition;
			GameObject.Find("UpgradeHoldeWarp").animation.Play("UpgradesScroll");
			
			GameObject.Find("UpgradeHolderShield").animation["UpgradesScroll"].speed = 0;
			GameObject.Find("UpgradeHolderShield").animation["UpgradesScroll"].normalizedTime = upgradesAnimationPosition+(0.4f*0.713f);
			GameObject.Find("UpgradeHolderShield").animation.Play("UpgradesScroll");
			
			GameObject.Find("UpgradeHoldeRail").animation["UpgradesScroll"].speed = 0;
			GameObject.Find("UpgradeHoldeRail").animation["UpgradesScroll"].normalizedTime = upgradesAnimationPosition+(0.8f*0.713f);
			GameObject.Find("UpgradeHoldeRail").animation.Play("UpgradesScroll");
			
			GameObject.Find("UpgradeHoldeJump").animation["UpgradesScroll"].speed = 0;
			GameObject.Find("UpgradeHoldeJump").animation["UpgradesScroll"].normalizedTime = upgradesAnimationPosition + 1.2f*0.713f;
			GameObject.Find("UpgradeHoldeJump").animation.Play("UpgradesScroll");


			yield return null;
		}
		// Cleared only when the snap has finished.
		animatingSnapUpgrade = false;
	}
}
