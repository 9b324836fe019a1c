using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public partial class MenuScript : MonoBehaviour {
	
	/// <summary>
	/// Blocks menu transitions for 0.3 seconds by clearing enableTranzition and scheduling
	/// RenableTranzition through Invoke. Invoke finds the method by its string name, so renaming
	/// RenableTranzition without updating the string leaves the flag false and gives no compile
	/// error.
	/// </summary>
	void TranzitionControl()
	{
		enableTranzition = false;
		Invoke("RenableTranzition", 0.3f);
	}
	
	/// <summary>
	/// Invoke target of TranzitionControl. It sets enableTranzition back so transitions are
	/// accepted again once the 0.3 second delay has passed.
	/// </summary>
	void RenableTranzition()
	{
		enableTranzition = true;
	}
	
	public void ReadyMission()
	{
		
	}
	
	/// <summary>
	/// Lights the trophy slot that matches the current activatedMissions count.
	/// AnimateCupFromMission raises the count before it starts this coroutine, so a count that goes
	/// from 2 to 3 plays the particles and then shows the sprite of "TrophyReward3".
	/// </summary>
	IEnumerator AnimateColor()
	{
		if(SoundManager.soundOn)
			SoundManager.activeObject.peharSound.Play();
		
		// Child 1 of the trophy holds the particle system and child 0 holds the sprite shown at
		// the end. The holder is found by name, so the scene needs a TrophyReward object for every
		// count this coroutine runs with.
		GameObject.Find("TrophyReward" + RewardsScript.activatedMissions).transform.GetChild(1).particleSystem.Play();
		
		yield return new WaitForSeconds(0.1f);
		
		// The name is built again from activatedMissions after the 0.1 second wait. If the count
		// changes during that wait, the sprite is enabled on a different trophy than the one whose
		// particles played.
		GameObject trofee = GameObject.Find("TrophyReward" + RewardsScript.activatedMissions);
		
		yield return new WaitForSeconds(0.3f);
		// The sprite appears 0.4 seconds after the sound and particles start.
		trofee.transform.GetChild(0).SpriteRenderer().enabled = true;
	}
	
	/// <summary>
	/// missionToStartFrom picks the menu mission slot whose completion is animated: 1, 2, or any
	/// other value, which is handled as the third slot. animatingSnapUpgrade stays true for the
	/// whole run and is cleared only at the very end, so a coroutine stopped part way leaves it
	/// set.
	/// </summary>
	IEnumerator AnimateCupFromMission(int missionToStartFrom)
	{
		animatingSnapUpgrade = true;
		// The second if is the body of the first. It runs only when no reward is queued yet and at
		// least five missions are counted. It then either queues the upgrade at rewardsLevel, or
		// sets the count to 0 when rewardsLevel has run past the end of upgrades, so no box is
		// shown.
		if(!PlayerPrefs.HasKey("RewardAnim"))
		if(RewardsScript.activatedMissions >= 5)
		{
			if(RewardsScript.rewardsLevel >= RewardsScript.activeObject.upgrades.Length)
				RewardsScript.activatedMissions = 0;
			else
				PlayerPrefs.SetString("RewardAnim", RewardsScript.activeObject.upgrades[RewardsScript.rewardsLevel].ToString("g"));
		}
		
		// RewardAnim holds reward names separated by '|'. Each entry shows one mystery box and
		// takes five counted missions away, so two entries take activatedMissions from 11 down to
		// 1.
		if(PlayerPrefs.HasKey("RewardAnim"))
		{
			
		string[] toAnimate = PlayerPrefs.GetString("RewardAnim").Split('|');
		
			foreach(string whatImg in toAnimate)
			{
			// Fonts are set for the current language before any label text is written, each time a
			// box is shown.
			LanguageManager.activeObject.AdjustFont(GameObject.Find("Unlocked").TextMesh());
			LanguageManager.activeObject.AdjustFont(GameObject.Find("UnlockedShadow").TextMesh());
			LanguageManager.activeObject.AdjustFont(GameObject.Find("RewardNameShadow").TextMesh());
			LanguageManager.activeObject.AdjustFont(GameObject.Find("RewardName").TextMesh());
				Debug.Log(whatImg);
				// Upgrade rewards show "upgraded" text when their level is above 1, and "unlocked"
				// text at 1 or below. Coin rewards show earned text. Icon indices used here are 0
				// crate, 1 trampoline, 2 rail, 3 shield, 4 warp, 5 headStart and 7 for every coin
				// amount. A name that matches no case leaves the labels and icon as the previous
				// box set them.
				switch (whatImg)
				{
			case "railUnlocked":
				Debug.Log("whatImg");
						GameObject.Find("Unlocked").TextMesh().text = LanguageManager.unlockedText;
						GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.unlockedText;
						GameObject.Find("RewardNameShadow").TextMesh().text = LanguageManager.railText;
						GameObject.Find("RewardName").TextMesh().text = LanguageManager.railText;
						GameObject.Find("RewardIconShieldMachine").SpriteRenderer().sprite = rewardIcons[2];
				break;
			case "warpLevel":
						if(RewardsScript.warpLevel > 1)
						{
							GameObject.Find("Unlocked").TextMesh().text = LanguageManager.upgradedText;
							GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.upgradedText;
						}
						else
						{
							GameObject.Find("Unlocked").TextMesh().text = LanguageManager.unlockedText;
							GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.unlockedText;
						}
						GameObject.Find("RewardName").TextMesh().text = LanguageManager.warpText;
						GameObject.Find("RewardNameShadow").TextMesh().text = LanguageManager.warpText;
						GameObject.Find("RewardIconShieldMachine").SpriteRenderer().sprite = rewardIcons[4];
				break;
					case "trambolineLevel":
						if(RewardsScript.trambolineLevel > 1)
						{
							GameObject.Find("Unlocked").TextMesh().text = LanguageManager.upgradedText;
							GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.upgradedText;
						}
						else
						{
							GameObject.Find("Unlocked").TextMesh().text = LanguageManager.unlockedText;
							GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.unlockedText;
						}
				GameObject.Find("RewardNameShadow").TextMesh().text = LanguageManager.jumpText;
						GameObject.Find("RewardName").TextMesh().text = LanguageManager.jumpText;
				GameObject.Find("RewardIconShieldMachine").SpriteRenderer().sprite = rewardIcons[1];
				break;
					case "shieldLevel":
						if(RewardsScript.shieldLevel > 1)
						{
							GameObject.Find("Unlocked").TextMesh().text = LanguageManager.upgradedText;
							GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.upgradedText;
						}
						else
						{
							GameObject.Find("Unlocked").TextMesh().text = LanguageManager.unlockedText;
							GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.unlockedText;
						}
						GameObject.Find("RewardNameShadow").TextMesh().text = LanguageManager.shieldText ;
						GameObject.Find("RewardName").TextMesh().text = LanguageManager.shieldText ;
						GameObject.Find("RewardIconShieldMachine").SpriteRenderer().sprite = rewardIcons[3];
						
				break;
					case "crateLevel":
						if(RewardsScript.crateLevel > 1)
						{
							GameObject.Find("Unlocked").TextMesh().text = LanguageManager.upgradedText;
							GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.upgradedText;
						}
						else
						{
							GameObject.Find("Unlocked").TextMesh().text = LanguageManager.unlockedText;
							GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.unlockedText;
						}
						GameObject.Find("RewardNameShadow").TextMesh().text = LanguageManager.crateText;
						GameObject.Find("RewardName").TextMesh().text = LanguageManager.crateText;
						GameObject.Find("RewardIconShieldMachine").SpriteRenderer().sprite = rewardIcons[0];
				break;
					case "headStartLevel":
						if(RewardsScript.headStartLevel > 1)
						{
							GameObject.Find("Unlocked").TextMesh().text = LanguageManager.upgradedText;
							GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.upgradedText;
						}
						else
						{
							GameObject.Find("Unlocked").TextMesh().text = LanguageManager.unlockedText;
							GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.unlockedText;
						}
				GameObject.Find("RewardNameShadow").TextMesh().text = LanguageManager.headStartText ;
						GameObject.Find("RewardName").TextMesh().text = LanguageManager.headStartText ;
				GameObject.Find("RewardIconShieldMachine").SpriteRenderer().sprite = rewardIcons[5];
				break;
					case "coins100" :
						GameObject.Find("Unlocked").TextMesh().text = LanguageManager.earnedText;
						GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.earnedText;
				// The "$" placeholder in reviveCoinsText takes the amount, so "coins100" shows
				// that text with "100" in place of "$".
				GameObject.Find("RewardNameShadow").TextMesh().text = LanguageManager.reviveCoinsText.Replace("$", "100");
				GameObject.Find("RewardName").TextMesh().text = LanguageManager.reviveCoinsText.Replace("$", "100");
				GameObject.Find("RewardIconShieldMachine").SpriteRenderer().sprite = rewardIcons[7];
				break;
					case "coins200" :
						GameObject.Find("Unlocked").TextMesh().text = LanguageManager.earnedText;
						GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.earnedText;
						GameObject.Find("RewardNameShadow").TextMesh().text = LanguageManager.reviveCoinsText.Replace("$", "200");
				GameObject.Find("RewardName").TextMesh().text = LanguageManager.reviveCoinsText.Replace("$", "200");
				GameObject.Find("RewardIconShieldMachine").SpriteRenderer().sprite = rewardIcons[7];
				break;
					case "coins500" :
						GameObject.Find("Unlocked").TextMesh().text = LanguageManager.earnedText;
						GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.earnedText;
				GameObject.Find("RewardNameShadow").TextMesh().text = LanguageManager.reviveCoinsText.Replace("$", "500");
				GameObject.Find("RewardName").TextMesh().text = LanguageManager.reviveCoinsText.Replace("$", "500");
				GameObject.Find("RewardIconShieldMachine").SpriteRenderer().sprite = rewardIcons[7];
				break;
					case "coins1000" :
						GameObject.Find("Unlocked").TextMesh().text = LanguageManager.earnedText;
						GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.earnedText;
				GameObject.Find("RewardNameShadow").TextMesh().text = LanguageManager.reviveCoinsText.Replace("$", "1000");
				GameObject.Find("RewardName").TextMesh().text = LanguageManager.reviveCoinsText.Replace("$", "1000");
				GameObject.Find("RewardIconShieldMachine").SpriteRenderer().sprite = rewardIcons[7];
				break;
				}
				
				if(SoundManager.soundOn)
					SoundManager.activeObject.mysteryBoxOpenSound.Play();
				
				// waitForTap is 0 while the box opens. The two loops below finish only when other
				// code changes the animator speed and waitForTap.
				waitForTap = 0;
			
				GameObject.Find("MisteryBoxHolder").Animator().SetTrigger("Trigger");
				// GoToCenterBox is started by its string name and runs alongside this coroutine.
				// Renaming it breaks the call without a compile error.
				StartCoroutine("GoToCenterBox");
				// Waits until other code stops the box animator by setting its speed to 0. Nothing
				// in this method does that, so if it never happens the coroutine stays here every
				// frame.
				while(GameObject.Find("MisteryBoxHolder").Animator().speed != 0)
					yield return null;
				
				if(SoundManager.soundOn)
					SoundManager.activeObject.mysteryBoxIdleSound.Play();
				
				// The tap wait ends only once other code sets waitForTap below 0, for example to
				// -1. A value of 0 or 1 keeps the loop running.
				waitForTap = 1;
				while(waitForTap >= 0)
					yield return null;
				
				if(SoundManager.soundOn)
					SoundManager.activeObject.mysteryBoxIdleSound.Stop();
				
				// Takes five counted missions away for this box and stores the new count. With 6
				// counted, the stored count becomes 1.
				RewardsScript.activatedMissions -= 5;
				PlayerPrefs.SetInt("activatedMissions", RewardsScript.activatedMissions);
				
				// The speed was left at 0 by the pause above. Setting it back to 1 lets the box
				// animator play again.
				GameObject.Find("MisteryBoxHolder").Animator().speed = 1;
				// All five trophy sprites are hidden, because the five missions just taken away no
				// longer fill the trophy row.
				GameObject.Find("TrophyReward1").transform.GetChild(0).SpriteRenderer().enabled = false;
				GameObject.Find("TrophyReward2").transform.GetChild(0).SpriteRenderer().enabled = false;
				GameObject.Find("TrophyReward3").transform.GetChild(0).SpriteRenderer().enabled = false;
				GameObject.Find("TrophyReward4").transform.GetChild(0).SpriteRenderer().enabled = false;
				GameObject.Find("TrophyReward5").transform.GetChild(0).SpriteRenderer().enabled = false;
				
				// A short gap separates one queued box from the next.
				yield return new WaitForSeconds(0.3f);
			}
		}
		
		// Removing the key after every queued entry has been shown stops those entries from being
		// shown again on the next call.
		PlayerPrefs.DeleteKey("RewardAnim");
		
		bool waitAfter = false;
		
		// The count must drop below 5 before this completion is added. Something else has to lower
		// it, such as another run of this coroutine reaching its subtraction. waitAfter records
		// that a wait happened, so one extra short delay follows it.
		while(RewardsScript.activatedMissions >= 5)
		{
			waitAfter = true;
			yield return null;
		}
		
		if(waitAfter)
		yield return new WaitForSeconds(0.01f);
		// This mission's completion is counted and written out at once with PlayerPrefs.Save. A
		// count going from 4 to 5 here leads to the mystery box block near the end.
		RewardsScript.activatedMissions++;
		
		PlayerPrefs.SetInt("activatedMissions", RewardsScript.activatedMissions);
		
		PlayerPrefs.Save();
		
		
		// The mission panel is found as "mission" plus the raw slot number, so slot 3 uses
		// "mission3". The completed label is recolored before the panel animation plays.
		GameObject.Find("mission" + missionToStartFrom).transform.FindChild("COMPLETED!").TextMesh().color = colorCompleatedText;
		GameObject.Find("mission" + missionToStartFrom).animation.PlayRegularSpeed("MissionCompletedMenuAnimation", 1.7f);
		
		// The 0.7 second wait lets the completion animation play before the mission text is
		// replaced.
		yield return new WaitForSeconds(0.7f);
		
		// Started without waiting, so the trophy animation runs during the mission swap. It reads
		// the count already raised above.
		StartCoroutine("AnimateColor");
		
		LanguageManager.activeObject.AdjustFont(missionTextMenu1.TextMesh());
		LanguageManager.activeObject.AdjustFont(missionTextMenu2.TextMesh());
		LanguageManager.activeObject.AdjustFont(missionTextMenu3.TextMesh());
		
		// Only 1 and 2 have their own branches. Every other value replaces mission three, while
		// the panel lookups above and below still use "mission" plus the raw value.
		if(missionToStartFrom == 1)
		{
		MissionManager.activeObject.GetNewMissionOne();
		
				// A new mission is fetched first, so the text is generated from the new mission's
				// type, leftToFinish, singleRun and left, not from the one just completed.
				missionTextMenu1.TextMesh().text = LanguageManager.GenerateMissionText(MissionManager.activeObject.mission1.mission.type, (int)MissionManager.activeObject.mission1.mission.leftToFinish, MissionManager.activeObject.mission1.mission.singleRun, (int)MissionManager.activeObject.mission1.left);
		
		missionTextMenu1.TextMesh().SplitIntoRows(true);
		// '|' opens and ']' closes a green rich-text span, so "Run |500] m" becomes "Run
		// <color=green>500</color> m". The replacement runs after SplitIntoRows, so the row split
		// sees the short markers rather than the full tags.
		missionTextMenu1.TextMesh().text = missionTextMenu1.TextMesh().text.Replace("|", "<color=green>").Replace("]", "</color>");
		}
		else if(missionToStartFrom == 2)
		{
		MissionManager.activeObject.GetNewMissionTwo();
		
				missionTextMenu2.TextMesh().text = LanguageManager.GenerateMissionText(MissionManager.activeObject.mission2.mission.type, (int)MissionManager.activeObject.mission2.mission.leftToFinish, MissionManager.activeObject.mission2.mission.singleRun, (int)MissionManager.activeObject.mission2.left);
		
		missionTextMenu2.TextMesh().SplitIntoRows(true);
		missionTextMenu2.TextMesh().text = missionTextMenu2.TextMesh().text.Replace("|", "<color=green>").Replace("]", "</color>");
		}
		else
		{
		MissionManager.activeObject.GetNewMissionThree();
		
				missionTextMenu3.TextMesh().text = LanguageManager.GenerateMissionText(MissionManager.activeObject.mission3.mission.type, (int)MissionManager.activeObject.mission3.mission.leftToFinish, MissionManager.activeObject.mission3.mission.singleRun, (int)MissionManager.activeObject.mission3.left);
		missionTextMenu3.TextMesh().SplitIntoRows(true);
		missionTextMenu3.TextMesh().text = missionTextMenu3.TextMesh().text.Replace("|", "<color=green>").Replace("]", "</color>");
		}
		// The same clip is played back with PlayReverseSpeed at -1.8 after the text swap. The
		// following 0.7 second wait matches the forward wait above.
		GameObject.Find("mission" + missionToStartFrom).animation.PlayReverseSpeed("MissionCompletedMenuAnimation", -1.8f);
		yield return new WaitForSeconds(0.7f);
		
		LanguageManager.activeObject.AdjustFont(GameObject.Find("SkipMissionText_1").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("SkipMissionText_2").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("SkipMissionText_3").TextMesh());
				
		// All three skip buttons are refreshed whichever slot finished, and all three show the
		// same price: missionDifficulty times skipMultiliperPrice. For example, 3 times 25 is
		// shown as "75".
		GameObject.Find("SkipMissionText_1").TextMesh().text = LanguageManager.skipText;
		GameObject.Find("SkipMissionPrice_1").TextMesh().text = (MissionManager.activeObject.missionDifficulty * CoinManager.skipMultiliperPrice).ToString();
		// The font size is adjusted after the localized skip text is set, so it is sized for the
		// current language's text.
		GameObject.Find("SkipMissionText_1").TextMesh().AdjustFontSize();
		
		GameObject.Find("SkipMissionText_2").TextMesh().text = LanguageManager.skipText;
		GameObject.Find("SkipMissionPrice_2").TextMesh().text = (MissionManager.activeObject.missionDifficulty * CoinManager.skipMultiliperPrice).ToString();
		GameObject.Find("SkipMissionText_2").TextMesh().AdjustFontSize();
		
		GameObject.Find("SkipMissionText_3").TextMesh().text = LanguageManager.skipText;
		GameObject.Find("SkipMissionPrice_3").TextMesh().text = (MissionManager.activeObject.missionDifficulty * CoinManager.skipMultiliperPrice).ToString();
		GameObject.Find("SkipMissionText_3").TextMesh().AdjustFontSize();
		
		// Reached when this completion brought the count to five or more, for example from 4 to 5.
		// The reward name comes straight from Upgrade() instead of from RewardAnim. The same
		// label, icon, open and tap-wait sequence as the queued loop then runs once.
		if(RewardsScript.activatedMissions >= 5)
			{
		
		string whatImg = RewardsScript.activeObject.Upgrade();
		
		Debug.Log(whatImg);
		LanguageManager.activeObject.AdjustFont(GameObject.Find("Unlocked").TextMesh());
			LanguageManager.activeObject.AdjustFont(GameObject.Find("UnlockedShadow").TextMesh());
			LanguageManager.activeObject.AdjustFont(GameObject.Find("RewardNameShadow").TextMesh());
			LanguageManager.activeObject.AdjustFont(GameObject.Find("RewardName").TextMesh());
		
				// The case labels, text choices and icon indices are the same as in the queued
				// loop above. A change to one switch has to be made in both to keep the boxes
				// consistent.
				switch (whatImg) {
				case "railUnlocked":
				Debug.Log("whatImg");
						GameObject.Find("Unlocked").TextMesh().text = LanguageManager.unlockedText;
						GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.unlockedText;
						GameObject.Find("RewardNameShadow").TextMesh().text = LanguageManager.railText;
				GameObject.Find("RewardName").TextMesh().text = LanguageManager.railText;
						GameObject.Find("RewardIconShieldMachine").SpriteRenderer().sprite = rewardIcons[2];
					break;
				case "warpLevel":
					if(RewardsScript.warpLevel > 1)
					{
						GameObject.Find("Unlocked").TextMesh().text = LanguageManager.upgradedText;
						GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.upgradedText;
					}
					else
					{
						GameObject.Find("Unlocked").TextMesh().text = LanguageManager.unlockedText;
						GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.unlockedText;
					}
					GameObject.Find("RewardNameShadow").TextMesh().text = LanguageManager.warpText;
					GameObject.Find("RewardName").TextMesh().text  = LanguageManager.warpText;
					GameObject.Find("RewardIconShieldMachine").SpriteRenderer().sprite = rewardIcons[4];
					break;
				case "trambolineLevel":
					if(RewardsScript.trambolineLevel > 1)
					{
						GameObject.Find("Unlocked").TextMesh().text = LanguageManager.upgradedText;
						GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.upgradedText;
					}
					else
					{
						GameObject.Find("Unlocked").TextMesh().text = LanguageManager.unlockedText;
						GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.unlockedText;
					}
					GameObject.Find("RewardNameShadow").TextMesh().text = LanguageManager.jumpText;
					GameObject.Find("RewardName").TextMesh().text = LanguageManager.jumpText;
					GameObject.Find("RewardIconShieldMachine").SpriteRenderer().sprite = rewardIcons[1];
					break;
				case "shieldLevel":
					if(RewardsScript.shieldLevel > 1)
					{
						GameObject.Find("Unlocked").TextMesh().text = LanguageManager.upgradedText;
						GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.upgradedText;
					}
					else
					{
						GameObject.Find("Unlocked").TextMesh().text = LanguageManager.unlockedText;
						GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.unlockedText;
					}
					GameObject.Find("RewardNameShadow").TextMesh().text = LanguageManager.shieldText ;
					GameObject.Find("RewardName").TextMesh().text = LanguageManager.shieldText ;
					GameObject.Find("RewardIconShieldMachine").SpriteRenderer().sprite = rewardIcons[3];
					
					break;
				case "crateLevel":
					if(RewardsScript.crateLevel > 1)
					{
						GameObject.Find("Unlocked").TextMesh().text = LanguageManager.upgradedText;
						GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.upgradedText;
					}
					else
					{
						GameObject.Find("Unlocked").TextMesh().text = LanguageManager.unlockedText;
						GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.unlockedText;
					}
					GameObject.Find("RewardNameShadow").TextMesh().text = LanguageManager.crateText;
					GameObject.Find("RewardName").TextMesh().text = LanguageManager.crateText;
					GameObject.Find("RewardIconShieldMachine").SpriteRenderer().sprite = rewardIcons[0];
					break;
				case "headStartLevel":
					if(RewardsScript.headStartLevel > 1)
					{
						GameObject.Find("Unlocked").TextMesh().text = LanguageManager.upgradedText;
						GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.upgradedText;
					}
					else
					{
						GameObject.Find("Unlocked").TextMesh().text = LanguageManager.unlockedText;
						GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.unlockedText;
					}
					GameObject.Find("RewardNameShadow").TextMesh().text = LanguageManager.headStartText ;
					GameObject.Find("RewardName").TextMesh().text = LanguageManager.headStartText ;
					GameObject.Find("RewardIconShieldMachine").SpriteRenderer().sprite = rewardIcons[5];
					break;
				case "coins100" :
						GameObject.Find("Unlocked").TextMesh().text = LanguageManager.earnedText;
						GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.earnedText;
					GameObject.Find("RewardNameShadow").TextMesh().text = LanguageManager.reviveCoinsText.Replace("$", "100");
					GameObject.Find("RewardName").TextMesh().text = LanguageManager.reviveCoinsText.Replace("$", "100");
					GameObject.Find("RewardIconShieldMachine").SpriteRenderer().sprite = rewardIcons[7];
					break;
				case "coins200" :
						GameObject.Find("Unlocked").TextMesh().text = LanguageManager.earnedText;
						GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.earnedText;
						GameObject.Find("RewardNameShadow").TextMesh().text = LanguageManager.reviveCoinsText.Replace("$", "200");
					GameObject.Find("RewardName").TextMesh().text = LanguageManager.reviveCoinsText.Replace("$", "200");
					GameObject.Find("RewardIconShieldMachine").SpriteRenderer().sprite = rewardIcons[7];
					break;
				case "coins500" :
						GameObject.Find("Unlocked").TextMesh().text = LanguageManager.earnedText;
						GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.earnedText;
					GameObject.Find("RewardNameShadow").TextMesh().text = LanguageManager.reviveCoinsText.Replace("$", "500");
					GameObject.Find("RewardName").TextMesh().text = LanguageManager.reviveCoinsText.Replace("$", "500");
					GameObject.Find("RewardIconShieldMachine").SpriteRenderer().sprite = rewardIcons[7];
					break;
				case "coins1000" :
						GameObject.Find("Unlocked").TextMesh().text = LanguageManager.earnedText;
						GameObject.Find("UnlockedShadow").TextMesh().text = LanguageManager.earnedText;
					GameObject.Find("RewardNameShadow").TextMesh().text = LanguageManager.reviveCoinsText.Replace("$", "1000");
					GameObject.Find("RewardName").TextMesh().text = LanguageManager.reviveCoinsText.Replace("$", "1000");
					GameObject.Find("RewardIconShieldMachine").SpriteRenderer().sprite = rewardIcons[7];
					break;
				}
				
				if(SoundManager.soundOn)
					SoundManager.activeObject.mysteryBoxOpenSound.Play();
				
				// As above, other code must set the animator speed to 0 and then waitForTap below
				// 0, or this coroutine never reaches its end.
				waitForTap = 0;
			
				GameObject.Find("MisteryBoxHolder").Animator().SetTrigger("Trigger");
				StartCoroutine("GoToCenterBox");
				while(GameObject.Find("MisteryBoxHolder").Animator().speed != 0)
					yield return null;
				
				if(SoundManager.soundOn)
					SoundManager.activeObject.mysteryBoxIdleSound.Play();
				
				waitForTap = 1;
				while(waitForTap >= 0)
					yield return null;
				
				if(SoundManager.soundOn)
					SoundManager.activeObject.mysteryBoxIdleSound.Stop();
				
				// Unlike the queued loop, this block does not itself take five from
				// activatedMissions or save the count. It only restores the animator speed and
				// hides the trophy sprites.
				GameObject.Find("MisteryBoxHolder").Animator().speed = 1;
				GameObject.Find("TrophyReward1").transform.GetChild(0).SpriteRenderer().enabled = false;
				GameObject.Find("TrophyReward2").transform.GetChild(0).SpriteRenderer().enabled = false;
				GameObject.Find("TrophyReward3").transform.GetChild(0).SpriteRenderer().enabled = false;
				GameObject.Find("TrophyReward4").transform.GetChild(0).SpriteRenderer().enabled = false;
				GameObject.Find("TrophyReward5").transform.GetChild(0).SpriteRenderer().enabled = false;
			}
		
		// Cleared only when the whole sequence has run to its end: every queued box, the mission
		// swap, the skip buttons and any final box.
		animatingSnapUpgrade = false;
	}
}
