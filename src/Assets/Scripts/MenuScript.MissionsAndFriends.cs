/*
 * Builds the missions panel and two friend leaderboard strips, and blends the scene between two
 * color palettes. PopulateMissionsMenuEnum is a coroutine. It fills localized labels and skip
 * prices, shows earned trophies and writes the three mission texts. After a one-second wait it
 * plays a cup animation for each completed mission, in order, then makes either the resume button
 * or the cancel button clickable. AddPauseFriends and AddGameOverFriends lay out three invite
 * thumbnails plus one per entry of ScoreManager.activeObject.sviPrijatelji, freezing each on a
 * point of a shared scroll clip. ChangeThisWorldColor eases lights and materials toward the
 * palette picked by everyOther each frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

public partial class MenuScript : MonoBehaviour 
{
	/// <summary>
	/// Must run through StartCoroutine, because it waits on time and on nested cup coroutines.
	/// </summary>
	IEnumerator PopulateMissionsMenuEnum()
	{
	
		// Set at entry and cleared only by MissionsOutFalsePostponed, so it stays true after this
		// coroutine ends until that method runs.
		missionsOut = true;
	
		// Switches the shared panel to mission view: friend and score parts are hidden, and reward
		// progress, mystery box and current missions are shown.
		missionFriends.SetActive(false);
		missionScore.SetActive(false);
		missionRewardProgress.SetActive(true);
		missionMisteryBoxHolder.SetActive(true);
		missionCurrent.SetActive(true);
		
		
		// Fonts are adjusted before the localized strings are assigned below.
		LanguageManager.activeObject.AdjustFont(GameObject.Find("RewardProgressText").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("CurrentMisisonsText").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("SkipMissionText_1").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("SkipMissionText_2").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("SkipMissionText_3").TextMesh());
		
		GameObject.Find("RewardProgressText").TextMesh().text = LanguageManager.rewardProgressText;
		GameObject.Find("CurrentMisisonsText").TextMesh().text = LanguageManager.currentMissionText;
		
		GameObject.Find("SkipMissionText_1").TextMesh().text = LanguageManager.skipText;
		// Price is missionDifficulty times skipMultiliperPrice, e.g. difficulty 3 and multiplier
		// 50 show "150"; all three skip slots get the same price.
		GameObject.Find("SkipMissionPrice_1").TextMesh().text = (MissionManager.activeObject.missionDifficulty * CoinManager.skipMultiliperPrice).ToString();
		// Called after the text is set, so the resizing works on the final localized string.
		GameObject.Find("SkipMissionText_1").TextMesh().AdjustFontSize(false, true, true);
		
		GameObject.Find("SkipMissionText_2").TextMesh().text = LanguageManager.skipText;
		GameObject.Find("SkipMissionPrice_2").TextMesh().text = (MissionManager.activeObject.missionDifficulty * CoinManager.skipMultiliperPrice).ToString();
		GameObject.Find("SkipMissionText_2").TextMesh().AdjustFontSize(false, true, true);
		
		GameObject.Find("SkipMissionText_3").TextMesh().text = LanguageManager.skipText;
		GameObject.Find("SkipMissionPrice_3").TextMesh().text = (MissionManager.activeObject.missionDifficulty * CoinManager.skipMultiliperPrice).ToString();
		GameObject.Find("SkipMissionText_3").TextMesh().AdjustFontSize(false, true, true);
		
		GameObject.Find("MissionMenu").animation.PlayRegular("GameOverSpawn");
		
		LanguageManager.activeObject.AdjustFont(GameObject.Find("MissionsText").TextMesh());
		GameObject.Find("MissionsText").TextMesh().text = LanguageManager.missionsText;
		
	// Removes the "ShowMissions" key each time this menu is filled.
	PlayerPrefs.DeleteKey("ShowMissions");
	// i is shared by both loops. The first enables trophy sprites 1..min(activatedMissions, 5),
	// and the second disables the rest up to 5. E.g. activatedMissions = 2 lights TrophyReward1
	// and 2 and hides 3 to 5; zero or less hides all five.
	int i = 1;
		for(; i <= RewardsScript.activatedMissions && i <= 5; i++)
		{
			GameObject.Find("TrophyReward" + i).transform.GetChild(0).SpriteRenderer().enabled = true;
		}
		for(; i <= 5; i++)
		{
			GameObject.Find("TrophyReward" + i).transform.GetChild(0).SpriteRenderer().enabled = false;
		}
		// leftToFinish and left are cast to int, so any fractional part is dropped before the text
		// is built.
		missionTextMenu1.TextMesh().text = LanguageManager.GenerateMissionText(MissionManager.activeObject.mission1.mission.type, (int)MissionManager.activeObject.mission1.mission.leftToFinish, MissionManager.activeObject.mission1.mission.singleRun, (int)MissionManager.activeObject.mission1.left);
		
		// Rows are split on the plain text, before the markers are turned into tags.
		missionTextMenu1.TextMesh().SplitIntoRows(true);
		
		// Every "|" becomes an opening green color tag and every "]" a closing one, so the marked
		// span renders green; any other "|" or "]" in the text is replaced too.
		missionTextMenu1.TextMesh().text = missionTextMenu1.TextMesh().text.Replace("|", "<color=green>").Replace("]", "</color>");
		
		missionTextMenu2.TextMesh().text = LanguageManager.GenerateMissionText(MissionManager.activeObject.mission2.mission.type, (int)MissionManager.activeObject.mission2.mission.leftToFinish, MissionManager.activeObject.mission2.mission.singleRun, (int)MissionManager.activeObject.mission2.left);		
		
		missionTextMenu2.TextMesh().SplitIntoRows(true);
		
		missionTextMenu2.TextMesh().text = missionTextMenu2.TextMesh().text.Replace("|", "<color=green>").Replace("]", "</color>");
		
		
		missionTextMenu3.TextMesh().text = LanguageManager.GenerateMissionText(MissionManager.activeObject.mission3.mission.type, (int)MissionManager.activeObject.mission3.mission.leftToFinish, MissionManager.activeObject.mission3.mission.singleRun, (int)MissionManager.activeObject.mission3.left);		
	
		missionTextMenu3.TextMesh().SplitIntoRows(true);
		
		missionTextMenu3.TextMesh().text = missionTextMenu3.TextMesh().text.Replace("|", "<color=green>").Replace("]", "</color>");
		
		// While any completed mission still has its Animate key, the cancel button is made
		// unclickable, so the menu cannot be closed during the pending cup animations.
		if((MissionManager.activeObject.mission3.compleated && PlayerPrefs.HasKey("AnimateMissionThree")) || (MissionManager.activeObject.mission2.compleated && PlayerPrefs.HasKey("AnimateMissionTwo")) || (MissionManager.activeObject.mission1.compleated && PlayerPrefs.HasKey("AnimateMissionOne")))
		{
		
			GameObject.Find("CancelMissions").collider.enabled =false;
		}
		
		// The cup animations start one second after the menu spawn animation is triggered.
		yield return new WaitForSeconds(1);
		
		// The cup plays whenever the mission is completed; deleting the key only means the next
		// open will no longer block the cancel button for this mission.
		if(MissionManager.activeObject.mission1.compleated)
		{
			if(PlayerPrefs.HasKey("AnimateMissionOne"))
			{
				PlayerPrefs.DeleteKey("AnimateMissionOne");
			}
			
			// Yielding the nested coroutine waits for it to finish, so cups animate one after
			// another in the order 1, 2, 3.
			yield return StartCoroutine(AnimateCupFromMission(1));
			yield return null;
		}
		if(MissionManager.activeObject.mission2.compleated)
		{
		Debug.Log("ovdeeeee");
			if(PlayerPrefs.HasKey("AnimateMissionTwo"))
			{
				PlayerPrefs.DeleteKey("AnimateMissionTwo");
			}
			
			yield return StartCoroutine(AnimateCupFromMission(2));
			yield return null;
		}
		if(MissionManager.activeObject.mission3.compleated)
		{
		Debug.Log("ovdeeeee");
			if(PlayerPrefs.HasKey("AnimateMissionThree"))
			{
				PlayerPrefs.DeleteKey("AnimateMissionThree");
			}
			
			yield return StartCoroutine(AnimateCupFromMission(3));
			yield return null;
		}
		if(CameraFollow.endGame)
		{
			GameObject.Find("PauseResumeButton").animation.PlayRegular("ButtonSpawn");
			GameObject.Find("PauseResumeButton").collider.enabled =true;
		}
		else
		{
			GameObject.Find("CancelMissions").collider.enabled =true;
		}
		yield return null;
	}
	
	/// <summary>
	/// Only acts when FB.IsLoggedIn. The thumbnails from the previous call are destroyed first, so
	/// reopening the pause menu does not stack duplicates.
	/// </summary>
	void AddPauseFriends()
{
	if(FB.IsLoggedIn)
	{
			gameOverFBLogin.SetActive(false);
			GameObject holderZaThumb = GameObject.Find("FriendThumbHolderPause");
		
		foreach(var item in pauseScrolableUsers)
		{
			Destroy(item);
		}
			// Three extra slots hold the invite thumbnails, which fill indexes 0 to 2; friends
			// follow from index 3.
			pauseScrolableUsers = new GameObject[ScoreManager.activeObject.sviPrijatelji.Length + 3];
			int k = 0;
			int indexZaScroll = 0;
			
			pauseScrolableUsers[k] = Instantiate(Resources.Load("InviteThumb")) as GameObject;
			pauseScrolableUsers[k].transform.parent = holderZaThumb.transform;				
			pauseScrolableUsers[k].transform.localPosition = Vector3.zero;
			LanguageManager.activeObject.AdjustFont(pauseScrolableUsers[k].transform.FindChild("Name").TextMesh());			
			pauseScrolableUsers[k].transform.FindChild("Name").TextMesh().text = LanguageManager.inviteText;		
			k++;
			
			pauseScrolableUsers[k] = Instantiate(Resources.Load("InviteThumb")) as GameObject;
			pauseScrolableUsers[k].transform.parent = holderZaThumb.transform;				
			pauseScrolableUsers[k].transform.localPosition = Vector3.zero;
			LanguageManager.activeObject.AdjustFont(pauseScrolableUsers[k].transform.FindChild("Name").TextMesh());			
			pauseScrolableUsers[k].transform.FindChild("Name").TextMesh().text = LanguageManager.inviteText;		
			k++;
			
			pauseScrolableUsers[k] = Instantiate(Resources.Load("InviteThumb")) as GameObject;
			pauseScrolableUsers[k].transform.parent = holderZaThumb.transform;				
			pauseScrolableUsers[k].transform.localPosition = Vector3.zero;
			LanguageManager.activeObject.AdjustFont(pauseScrolableUsers[k].transform.FindChild("Name").TextMesh());			
			pauseScrolableUsers[k].transform.FindChild("Name").TextMesh().text = LanguageManager.inviteText;		
			k++;
			
			// Friends keep the order of sviPrijatelji. The picture request string joins pictureURL
			// and fbID with "|".
			for(int i = 0; i < ScoreManager.activeObject.sviPrijatelji.Length; i++)
			{
				pauseScrolableUsers[k] = Instantiate(Resources.Load("FriendThumb")) as GameObject;
				pauseScrolableUsers[k].transform.parent = holderZaThumb.transform;				
				pauseScrolableUsers[k].transform.localPosition = Vector3.zero;
				
				pauseScrolableUsers[k].GetComponent<SingleUserScript>().NewPic(ScoreManager.activeObject.sviPrijatelji[i].pictureURL + "|" + ScoreManager.activeObject.sviPrijatelji[i].fbID, false);		
				pauseScrolableUsers[k].transform.FindChild("Name").TextMesh().text = ScoreManager.activeObject.sviPrijatelji[i].name;
				pauseScrolableUsers[k].transform.FindChild("Score").TextMesh().text = ScoreManager.activeObject.sviPrijatelji[i].score.ToString();
				// The entry whose fbID equals FB.UserId is remembered for centering and tinted
				// with bojaIgraca. GetChild(0) and GetChild(2) depend on the child order of the
				// FriendThumb prefab.
				if(ScoreManager.activeObject.sviPrijatelji[i].fbID == FB.UserId)
				{
					indexZaScroll = k;
					pauseScrolableUsers[k].transform.FindChild("Name").TextMesh().color = bojaIgraca;
					pauseScrolableUsers[k].transform.FindChild("Score").TextMesh().color = bojaIgraca;
					pauseScrolableUsers[k].transform.GetChild(0).SpriteRenderer().color = bojaIgraca;
					pauseScrolableUsers[k].transform.GetChild(2).SpriteRenderer().color = bojaIgraca;
					
				}
				k++;
			}
			// Each thumbnail gets normalizedTime = indexIgraca - (indexZaScroll - i)/5, spacing
			// items 0.2 apart with the player at indexIgraca. E.g. player at 4 gives item 3 → 0.3,
			// item 5 → 0.7, item 0 → -0.3. With no match, indexZaScroll stays 0 and the first
			// invite thumb takes the 0.5 spot.
			float indexIgraca = .5f;
			// When the player is the last thumbnail, it is placed at 0.9 instead of 0.5.
			if(indexZaScroll == pauseScrolableUsers.Length - 1)
			{
				indexIgraca = .9f;
			}
			for(int i = 0; i < pauseScrolableUsers.Length; i++)
			{
				// Speed 0 holds each clip at the time set on the next line instead of letting it
				// play on.
				pauseScrolableUsers[i].animation["FriendThumbScroll"].speed =0.0f;
				pauseScrolableUsers[i].animation["FriendThumbScroll"].normalizedTime = indexIgraca - ((indexZaScroll - i) * 1/5.0f);
				pauseScrolableUsers[i].animation.Play("FriendThumbScroll");
			}	
	}
	else
	{
		
	}
	// Reads the array even when the login branch was skipped, so it then relies on thumbnails from
	// an earlier call.
	Debug.Log(pauseScrolableUsers[pauseScrolableUsers.Length -1].animation["FriendThumbScroll"].normalizedTime);
	Debug.Log(pauseScrolableUsers[0].animation["FriendThumbScroll"].normalizedTime);
}
	
	/// <summary>
	/// Same layout as AddPauseFriends, but earlier thumbnails are not destroyed first, and invite
	/// labels get no AdjustFont call.
	/// </summary>
	void AddGameOverFriends()
	{
		if(FB.IsLoggedIn)
		{
			gameOverFBLogin.SetActive(false);
			GameObject holderZaThumb = GameObject.Find("FriendThumbHolderGameOver");
			gameOverScrolableUsers = new GameObject[ScoreManager.activeObject.sviPrijatelji.Length + 3];
			int k = 0;
			int indexZaScroll = 0;
			
			gameOverScrolableUsers[k] = Instantiate(Resources.Load("InviteThumb")) as GameObject;
			gameOverScrolableUsers[k].transform.parent = holderZaThumb.transform;				
			gameOverScrolableUsers[k].transform.localPosition = Vector3.zero;
			gameOverScrolableUsers[k].transform.FindChild("Name").TextMesh().text = LanguageManager.inviteText;		
			k++;
			
			gameOverScrolableUsers[k] = Instantiate(Resources.Load("InviteThumb")) as GameObject;
			gameOverScrolableUsers[k].transform.parent = holderZaThumb.transform;				
			gameOverScrolableUsers[k].transform.localPosition = Vector3.zero;
			gameOverScrolableUsers[k].transform.FindChild("Name").TextMesh().text = LanguageManager.inviteText;		
			k++;
			
			gameOverScrolableUsers[k] = Instantiate(Resources.Load("InviteThumb")) as GameObject;
			gameOverScrolableUsers[k].transform.parent = holderZaThumb.transform;				
			gameOverScrolableUsers[k].transform.localPosition = Vector3.zero;
			gameOverScrolableUsers[k].transform.FindChild("Name").TextMesh().text = LanguageManager.inviteText;		
			k++;
			
			for(int i = 0; i < ScoreManager.activeObject.sviPrijatelji.Length; i++)
			{
				gameOverScrolableUsers[k] = Instantiate(Resources.Load("FriendThumb")) as GameObject;
				gameOverScrolableUsers[k].transform.parent = holderZaThumb.transform;				
				gameOverScrolableUsers[k].transform.localPosition = Vector3.zero;
				
				gameOverScrolableUsers[k].GetComponent<SingleUserScript>().NewPic(ScoreManager.activeObject.sviPrijatelji[i].pictureURL + "|" + ScoreManager.activeObject.sviPrijatelji[i].fbID, false);		
				gameOverScrolableUsers[k].transform.FindChild("Name").TextMesh().text = ScoreManager.activeObject.sviPrijatelji[i].name;
				gameOverScrolableUsers[k].transform.FindChild("Score").TextMesh().text = ScoreManager.activeObject.sviPrijatelji[i].score.ToString();
				if(ScoreManager.activeObject.sviPrijatelji[i].fbID == FB.UserId)
				{
					indexZaScroll = k;
					gameOverScrolableUsers[k].transform.FindChild("Name").TextMesh().color = bojaIgraca;
					gameOverScrolableUsers[k].transform.FindChild("Score").TextMesh().color = bojaIgraca;
					gameOverScrolableUsers[k].transform.GetChild(0).SpriteRenderer().color = bojaIgraca;
					gameOverScrolableUsers[k].transform.GetChild(2).SpriteRenderer().color = bojaIgraca;
					
				}
				k++;
			}
			float indexIgraca = .5f;
			// With no friends, the array has length 3 and indexZaScroll stays 0, so the default
			// 0.5 is kept.
			if(indexZaScroll == gameOverScrolableUsers.Length - 1)
			{
				indexIgraca = .9f;
			}
			for(int i = 0; i < gameOverScrolableUsers.Length; i++)
			{
				gameOverScrolableUsers[i].animation["FriendThumbScroll"].speed =0.0f;
				gameOverScrolableUsers[i].animation["FriendThumbScroll"].normalizedTime = indexIgraca - ((indexZaScroll - i) * 1/5.0f);
				gameOverScrolableUsers[i].animation.Play("FriendThumbScroll");
			}
			
		}
		else
		{
		
		}
	}
	
	/// <summary>
	/// Resets missionsOut, the flag that PopulateMissionsMenuEnum sets on entry.
	/// </summary>
	void MissionsOutFalsePostponed()
	{
		missionsOut = false;
	}
	
	/// <summary>
	/// Runs one pass per frame until mat3 reaches its target color. finnished is reset to 0 at the
	/// top of each pass and set to 10, past the limit of 9, only on that match. The loop then ends
	/// after the frame's yield.
	/// </summary>
	IEnumerator ChangeThisWorldColor()
	{
		int finnished = 0;
		while(finnished < 9)
		{
		    finnished = 0;
			// everyOther is read on every pass, so changing it during a blend reverses the
			// direction. Below 5 the alternative palette is used; 5 or more uses the original.
			if(everyOther < 5)
			{
			    
			    // Textures switch at once, while colors ease in. Writing renderer.material gives
			    // this child its own material instance, whereas sharedMaterial on MainCloudZ
			    // changes the material shared by every renderer that uses it.
			    transform.GetChild(0).renderer.material.mainTexture = background2;
			    GameObject.Find("MainCloudZ").renderer.sharedMaterial.mainTexture = textureCloud2;
			    // Lerping with t = Time.deltaTime moves each color that fraction of its remaining
			    // gap per frame. At 60 fps, about 1.7% of the gap closes each frame, so progress
			    // slows as the target nears.
			    GameObject.Find("Directional light").light.color = Color.Lerp(GameObject.Find("Directional light").light.color, colorLight2, Time.deltaTime);
				mat1.color = Color.Lerp(mat1.color, colorMaterialAlternative1, Time.deltaTime);
				
				// mat2, mat4 and robotMaterial are tinted through the "_DiffuseColor" shader
				// property, not the main color.
				mat2.SetColor("_DiffuseColor", Color.Lerp(mat2.GetColor("_DiffuseColor"), colorMaterialAlternative2, Time.deltaTime));
				  
				mat3.color = Color.Lerp(mat3.color, colorMaterialAlternative3, Time.deltaTime);
				
				mat4.SetColor("_DiffuseColor", Color.Lerp(mat4.GetColor("_DiffuseColor"), colorMaterialAlternative4, Time.deltaTime));
				  
				mat5.color = Color.Lerp(mat5.color, colorMaterialAlternative5, Time.deltaTime);
				mat6.color = Color.Lerp(mat6.color, colorMaterialAlternative6, Time.deltaTime);
				robotMaterial.SetColor("_DiffuseColor", Color.Lerp(robotMaterial.GetColor("_DiffuseColor"),  robotAlternativeColor, Time.deltaTime));
	
				// Only mat3 decides when the blend stops; the other materials may still be short
				// of their targets.
				if(mat3.color == colorMaterialAlternative3)
				{
					finnished = 10;
				}
				
				// mat7 to mat10 are optional and skipped when null. mat1 to mat6 and robotMaterial
				// are used without checks.
				if(mat7 != null)
					mat7.color = Color.Lerp(mat7.color, colorMaterialAlternative7, Time.deltaTime);
				
				
				if(mat8 != null)
					mat8.color = Color.Lerp(mat8.color, colorMaterialAlternative8, Time.deltaTime);
				
				if(mat9 != null)
					mat9.color = Color.Lerp(mat9.color, colorMaterialAlternative9, Time.deltaTime);
				
				if(mat10 != null)
					mat10.color = Color.Lerp(mat10.color, colorMaterialAlternative10, Time.deltaTime);
			}
			else
			{
				// The mirror branch eases back toward the original textures, light color and
				// material colors.
				transform.GetChild(0).renderer.material.mainTexture = background1;
				GameObject.Find("MainCloudZ").renderer.sharedMaterial.mainTexture = textureCloud1;
				GameObject.Find("Directional light").light.color = Color.Lerp(GameObject.Find("Directional light").light.color, colorLight1, Time.deltaTime);
				mat1.color = Color.Lerp(mat1.color, colorMaterialOriginal1, Time.deltaTime);
				
				mat2.SetColor("_DiffuseColor", Color.Lerp(mat2.GetColor("_DiffuseColor"),  colorMaterialOriginal2, Time.deltaTime));
				
				mat3.color = Color.Lerp(mat3.color, colorMaterialOriginal3, Time.deltaTime);
				
				mat4.SetColor("_DiffuseColor", Color.Lerp(mat4.GetColor("_DiffuseColor"),  colorMaterialOriginal4, Time.deltaTime));
				
				mat5.color = Color.Lerp(mat5.color, colorMaterialOriginal5, Time.deltaTime);
				
				mat6.color = Color.Lerp(mat6.color, colorMaterialOriginal6, Time.deltaTime);
				
				robotMaterial.SetColor("_DiffuseColor", Color.Lerp(robotMaterial.GetColor("_DiffuseColor"),  robotOriginalColor, Time.deltaTime));
				
				if(mat3.color == colorMaterialOriginal3)
				{
					finnished = 10;
				}
				if(mat7 != null)
					mat7.color = Color.Lerp(mat7.color, colorMaterialOriginal7, Time.deltaTime);
				
				
				if(mat8 != null)
					mat8.color = Color.Lerp(mat8.color, colorMaterialOriginal8, Time.deltaTime);
				
				if(mat9 != null)
					mat9.color = Color.Lerp(mat9.color, colorMaterialOriginal9, Time.deltaTime);
				
				if(mat10 != null)
					mat10.color = Color.Lerp(mat10.color, colorMaterialOriginal10, Time.deltaTime);
			}
		
		// Yields one frame per pass, so the blend advances once per rendered frame.
		yield return null;
		}
	}
}
