/*
 * Keeps three active missions for the player. It restores them from PlayerPrefs when saved slots
 * exist, and otherwise draws a fresh set from template rows read out of an XML resource. Gameplay
 * code reports progress through CheckMission, which counts down every matching uncompleted slot.
 * Reaching zero marks the slot completed, sets an animation flag key, notifies the server manager
 * and queues an on-screen message. Each change is written back under per-slot keys. Replacement
 * missions come from templates near the current difficulty, and consuming a completion flag
 * advances the reward counter. Awake must run ReadXML before any draw, because every draw indexes
 * missionList.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;

public class MissionManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start, so other scripts reach whichever instance started last.
	/// </summary>
	public static MissionManager activeObject;

	[System.Serializable]
	private class MissionsField
	{
		public string typeOfMission;
		public bool singleRun;
		public Vector2 minMaxValue;
		public int difficulty;
	}
	
	/// <summary>
	/// Filled once by ReadXML; FindMissionsByDifficulty returns indexes into this array.
	/// </summary>
	private MissionsField[] missionList;
	[HideInInspector]
	public ActiveMission mission1;
	[HideInInspector]
	public ActiveMission mission2;
	[HideInInspector]
	public ActiveMission mission3;
	[HideInInspector]
	public int missionDifficulty;
	
	[System.Serializable]
	public class ActiveMission
	{
		public Mission mission;
		public bool compleated;
		public float left;
		
		public ActiveMission()
		{
			
		}
		
		/// <summary>
		/// Reads the pipe-separated form written by ToString: type, leftToFinish, singleRun,
		/// compleated, left. Fewer than five fields throws IndexOutOfRangeException, and
		/// unparseable bool or float text throws FormatException.
		/// </summary>
		public ActiveMission(string info)
		{
			string[] tmp = info.Split ('|');
			mission = new Mission (tmp[0], tmp[1], tmp[2]);
			compleated = bool.Parse (tmp[3]);
			left = float.Parse (tmp[4]);
		}
		
		
		/// <summary>
		/// Writes the five fields in exactly the order the string constructor reads them back.
		/// </summary>
		public override string ToString ()
		{
			return mission.type + "|" + mission.leftToFinish + "|" + mission.singleRun + "|" + compleated + "|" + left;
		}
	}
	
	private Animator msgAnimator;
	
	void Awake()
	{
		missionDifficulty = PlayerPrefs.GetInt ("missionDifficulty");
		ReadXML();
		
		// Cached here; QueueMessage looks the object up again if this is still null.
		msgAnimator = GameObject.Find ("MissionCompletedAnimationHolder").Animator ();
	}


	void Start()
	{
					activeObject = this;

				// Any SaveMissionN call sets "oldMissions", so its presence means slot keys were
				// written. All three slots are then rebuilt from their mis1 to mis3 keys, and an
				// absent key reads back as 0 or an empty string.
				if (PlayerPrefs.HasKey ("oldMissions")) 
				{ 


			
										mission1 = new ActiveMission ();
										// PlayerPrefs has no bool type, so flags are stored as
										// ints and any nonzero value counts as true.
										mission1.compleated = PlayerPrefs.GetInt ("mis1Compl")==0?false:true;
										mission1.left = PlayerPrefs.GetFloat ("mis1Left");
										mission1.mission = new Mission (PlayerPrefs.GetString ("mis1Type"), PlayerPrefs.GetFloat ("mis1Start"), PlayerPrefs.GetInt ("mis1Single")==0?false:true);

					
										mission2 = new ActiveMission ();
										mission2.compleated = PlayerPrefs.GetInt ("mis2Compl")==0?false:true;
										mission2.left = PlayerPrefs.GetFloat ("mis2Left");
										mission2.mission = new Mission (PlayerPrefs.GetString ("mis2Type"), PlayerPrefs.GetFloat ("mis2Start"), PlayerPrefs.GetInt ("mis2Single")==0?false:true);

					
										mission3 = new ActiveMission ();
										mission3.compleated = PlayerPrefs.GetInt ("mis3Compl")==0?false:true;
										mission3.left  = PlayerPrefs.GetFloat ("mis3Left");
										mission3.mission = new Mission (PlayerPrefs.GetString ("mis3Type"), PlayerPrefs.GetFloat ("mis3Start"), PlayerPrefs.GetInt ("mis3Single")==0?false:true);
				           		} 
				           		else {
										// No saved slots, so all three are drawn at once and
										// saved.
										GetNewMissions ();
									}
	}

	/// <summary>
	/// Single-run missions must be finished within one run. At run end every unfinished one gets
	/// left reset to its full target, while multi-run missions keep their progress.
	/// </summary>
	public void EndOfRun() 
	{
		if (!mission1.compleated && mission1.mission.singleRun) 
		{
			mission1.left =mission1.mission.leftToFinish;
			SaveMission1 ();
		}
		if (!mission2.compleated && mission2.mission.singleRun)
		{
			mission2.left =mission2.mission.leftToFinish;
			SaveMission2 ();
		}
		if (!mission3.compleated && mission3.mission.singleRun)
		{
			mission3.left =mission3.mission.leftToFinish;
			SaveMission3 ();
		}
	}

	/// <summary>
	/// Subtracts amount and, once left reaches zero or below, clamps it to 0 and marks the slot
	/// complete. For example, left 3 and amount 5 gives -2, then 0 and completed. The
	/// AnimateMissionOne key set here is consumed later by GetNewMissionOne. The slot is saved on
	/// every call, completed or not.
	/// </summary>
	void UpdateMission1(float amount)
	{
		mission1.left -= amount;
		if (mission1.left <= 0) 
		{
			PlayerPrefs.SetInt("AnimateMissionOne",1);
			
			PlayerPrefs.Save ();
			
			ServerManager.activeObject.UpdateUserProgress();
			mission1.left = 0;
			mission1.compleated = true;
			// The text uses leftToFinish, the original target cast to int, because left has just
			// been zeroed.
			StartCoroutine ("QueueMessage", LanguageManager.GenerateMissionText (mission1.mission.type, (int)mission1.mission.leftToFinish,
			                                                                     mission1.mission.singleRun));

		}
		SaveMission1 ();
	}
	
	void UpdateMission2(float amount)
	{
		mission2.left -= amount;
		if (mission2.left <= 0) 
		{
			
			PlayerPrefs.SetInt("AnimateMissionTwo",1);
			
			PlayerPrefs.Save ();
			
			ServerManager.activeObject.UpdateUserProgress();
			mission2.left = 0;
			mission2.compleated = true;
			StartCoroutine("QueueMessage",LanguageManager.GenerateMissionText(mission2.mission.type, (int)mission2.mission.leftToFinish, mission2.mission.singleRun));
		}
		SaveMission2 ();
	}
	
	void UpdateMission3(float amount)
	{
		mission3.left -= amount;
		if (mission3.left <= 0) 
		{

			PlayerPrefs.SetInt("AnimateMissionThree",1);
		
			PlayerPrefs.Save ();
	
			ServerManager.activeObject.UpdateUserProgress();
			mission3.left = 0;
			mission3.compleated = true;
			StartCoroutine("QueueMessage",LanguageManager.GenerateMissionText(mission3.mission.type, (int)mission3.mission.leftToFinish, mission3.mission.singleRun));
		}
		SaveMission3 ();
	}

	/// <summary>
	/// Integer overloads with the same logic; CheckMission(string, int) resolves to these.
	/// </summary>
	void UpdateMission1(int amount)
	{
		mission1.left -= amount;
		if (mission1.left <= 0) 
		{

			PlayerPrefs.SetInt("AnimateMissionOne",1);
		
			PlayerPrefs.Save ();
		
			ServerManager.activeObject.UpdateUserProgress();
			mission1.left = 0;
			mission1.compleated = true;
			StartCoroutine("QueueMessage",LanguageManager.GenerateMissionText(mission1.mission.type, (int)mission1.mission.leftToFinish, mission1.mission.singleRun));

		}
		SaveMission1 ();
	}
	
	void UpdateMission2(int amount)
	{
		mission2.left -= amount;
		if (mission2.left <= 0) 
		{

			PlayerPrefs.SetInt("AnimateMissionTwo",1);
		
			PlayerPrefs.Save ();
	
			ServerManager.activeObject.UpdateUserProgress();
			mission2.left = 0;
			mission2.compleated = true;
			StartCoroutine("QueueMessage",LanguageManager.GenerateMissionText(mission2.mission.type, (int)mission2.mission.leftToFinish, mission2.mission.singleRun));
		}
		SaveMission2 ();
	}
	
	void UpdateMission3(int amount)
	{
		mission3.left -= amount;
		if (mission3.left <= 0) 
		{

			PlayerPrefs.SetInt("AnimateMissionThree",1);
		
			PlayerPrefs.Save ();
		
			ServerManager.activeObject.UpdateUserProgress();
			mission3.left = 0;
			mission3.compleated = true;
			StartCoroutine("QueueMessage",LanguageManager.GenerateMissionText(mission3.mission.type, (int)mission3.mission.leftToFinish, mission3.mission.singleRun));
		}
		SaveMission3 ();
	}

	/// <summary>
	/// Polls every half second while animator layer 0 is in the "MissionCompledetAnimation" state,
	/// so a later completion waits instead of replacing a message already on screen. It then fires
	/// the "DoStuff" trigger, writes msg into both the text and shadow objects, calls Awake on
	/// their SetRenderQueue components again, and plays the completion sound when sound is on.
	/// </summary>
	IEnumerator QueueMessage(string msg)
	{
		if(msgAnimator == null)
		{
			msgAnimator = 	GameObject.Find ("MissionCompletedAnimationHolder").Animator();
		}
				
		while(msgAnimator.GetCurrentAnimatorStateInfo(0).IsName("MissionCompledetAnimation"))
		{
			yield return new WaitForSeconds(0.5f);
		}

		msgAnimator.SetTrigger("DoStuff");
		GameObject.Find ("MissionCompletedText").TextMesh().text = msg;
		GameObject.Find ("MissionCompletedText").TextMesh().AdjustFontSize(true,true);
		GameObject.Find ("MissionCompletedText").GetComponent<SetRenderQueue>().Awake();

		GameObject.Find ("MissionCompletedTextShadow").TextMesh().text = msg;
		GameObject.Find ("MissionCompletedTextShadow").TextMesh().AdjustFontSize(true,true);
		GameObject.Find ("MissionCompletedTextShadow").GetComponent<SetRenderQueue>().Awake();	
		
		if(SoundManager.soundOn) SoundManager.activeObject.compleateMissionInGameSound.Play();
		yield return null;
	}
	
	/// <summary>
	/// Lets other scripts push any text through the same waiting queue.
	/// </summary>
	public void MissionQueueMessagePublicInterface(string text)
	{
		StartCoroutine("QueueMessage",text);
	}
	
	
	void SaveMissions()
	{
		SaveMission1 ();
		SaveMission2 ();
		SaveMission3 ();
	}
	
	/// <summary>
	/// Compares tip to each slot's type by exact string equality. Every uncompleted slot that
	/// matches advances, and completed slots are skipped until replaced.
	/// </summary>
	public void CheckMission(string tip, float amount)
	{
		if (!mission1.compleated && mission1.mission.type == tip)
			UpdateMission1 (amount);
		if (!mission2.compleated && mission2.mission.type == tip)
			UpdateMission2 (amount);
		if (!mission3.compleated && mission3.mission.type == tip)
			UpdateMission3 (amount);
	}
	
	/// <summary>
	/// Uses a substring test, so any type containing "NoCoin" matches. Each such unfinished slot
	/// has left restored to its full target.
	/// </summary>
	public void ResetNoCoinMission()
	{
		if (!mission1.compleated && mission1.mission.type.Contains("NoCoin"))
		{
			mission1.left = mission1.mission.leftToFinish;
			SaveMission1 ();
		}
		
		if (!mission2.compleated && mission2.mission.type.Contains("NoCoin"))
		{
			mission2.left = mission2.mission.leftToFinish;
			SaveMission2 ();
		}
		
		if (!mission3.compleated && mission3.mission.type.Contains("NoCoin"))
		{
			mission3.left = mission3.mission.leftToFinish;
			SaveMission3 ();
		}
	}
	
	public void CheckMission(string tip, int amount)
	{
		if (!mission1.compleated && mission1.mission.type == tip)
			UpdateMission1 (amount);
		if (!mission2.compleated && mission2.mission.type == tip)
			UpdateMission2 (amount);
		if (!mission3.compleated && mission3.mission.type == tip)
			UpdateMission3 (amount);
	}
	
	/// <summary>
	/// Writes all five slot values and flushes them; a null slot is skipped. The "oldMissions"
	/// value differs per slot, but Start only tests whether the key exists.
	/// </summary>
	void SaveMission1()
	{
		if (mission1 != null)
		{
			if(!PlayerPrefs.HasKey ("oldMissions"))
			{
				PlayerPrefs.SetInt ("oldMissions", 1);
			}
			PlayerPrefs.SetInt ("mis1Compl", (mission1.compleated ? 1 : 0));
			PlayerPrefs.SetFloat ("mis1Left", mission1.left);
			PlayerPrefs.SetString ("mis1Type", mission1.mission.type);
			PlayerPrefs.SetFloat ("mis1Start", mission1.mission.leftToFinish);
			PlayerPrefs.SetInt ("mis1Single", (mission1.mission.singleRun?1:0));
			PlayerPrefs.Save ();
		}
	}
	
	void SaveMission2()
	{
		if (mission2 != null)
		{
			if(!PlayerPrefs.HasKey ("oldMissions"))
			{
				PlayerPrefs.SetInt ("oldMissions", 2);
			}
			PlayerPrefs.SetInt ("mis2Compl", (mission2.compleated ? 1 : 0));
			PlayerPrefs.SetFloat ("mis2Left", mission2.left);
			PlayerPrefs.SetString ("mis2Type", mission2.mission.type);
			PlayerPrefs.SetFloat ("mis2Start", mission2.mission.leftToFinish);
			PlayerPrefs.SetInt ("mis2Single", (mission2.mission.singleRun?1:0));
			PlayerPrefs.Save ();
		}
	}
	
	void SaveMission3()
	{
		if (mission3 != null)
		{
			if(!PlayerPrefs.HasKey ("oldMissions"))
			{
				PlayerPrefs.SetInt ("oldMissions", 3);
			}
			PlayerPrefs.SetInt ("mis3Compl", (mission3.compleated ? 1 : 0));
			PlayerPrefs.SetFloat ("mis3Left", mission3.left);
			PlayerPrefs.SetString ("mis3Type", mission3.mission.type);
			PlayerPrefs.SetFloat ("mis3Start", mission3.mission.leftToFinish);
			PlayerPrefs.SetInt ("mis3Single", (mission3.mission.singleRun?1:0));
			PlayerPrefs.Save ();
		}
	}
	
	/// <summary>
	/// Collects indexes of templates at the current difficulty, then tops up from lower levels
	/// until there are at least seven. For example, difficulty 4 with three matches adds level-3
	/// templates until the count reaches 7, then level 2 if it is still short. An exact-level set
	/// larger than seven is kept whole. Each level is scanned once, so indexes are never repeated.
	/// </summary>
	List<int> FindMissionsByDifficulty ()
	{
		List<int> ret = new List<int>();
		
		for (int i=0; i< missionList.Length; i++)
		{
			if (missionList[i].difficulty == missionDifficulty)
				ret.Add (i);		
		}
		
		// Offset below missionDifficulty examined on each pass.
		int j = 1;
		while (ret.Count<7)
		{
			for (int i=0; i< missionList.Length; i++)
			{
				if (missionList[i].difficulty == missionDifficulty-j)
				{
					ret.Add (i);	
					if(ret.Count >=7)
						break;
				}
			}
			j++;
		}
		
		return ret;
	}
		
	/// <summary>
	/// Replaces slot one. If the completion flag is present, it is consumed: activatedMissions is
	/// incremented and persisted. From 5 onward, each claim calls Upgrade and appends the returned
	/// string to the pipe-joined "RewardsAnim" value. A new template is then drawn.
	/// </summary>
	public void GetNewMissionOne()
	{
		if (PlayerPrefs.HasKey("AnimateMissionOne")) 
		{
			
			PlayerPrefs.DeleteKey("AnimateMissionOne");
			RewardsScript.activatedMissions ++;
			PlayerPrefs.SetInt("activatedMissions",RewardsScript.activatedMissions);

			if(RewardsScript.activatedMissions >= 5)
			{
				string str = RewardsScript.activeObject.Upgrade();
				if(PlayerPrefs.HasKey("RewardsAnim"))
				{
					PlayerPrefs.SetString("RewardsAnim",PlayerPrefs.GetString("RewardsAnim")	+ "|"	+	str); 
				}
				else
				{
					PlayerPrefs.SetString("RewardsAnim",str); 
				}
			}
		}
		bool sing = mission1.mission.singleRun;
		string typeOfRun = mission1.mission.type;

		List<int> sveMisije = FindMissionsByDifficulty ();
		int tmpRan = UnityEngine.Random.Range (0, sveMisije.Count);
		int tmp = sveMisije [tmpRan];	

		// j starts at 5 and the loop breaks once it exceeds 20, so at most 16 rerolls happen;
		// after that the last pick is kept even if it repeats.
		int j = 5;
		// Rejects a template whose type and singleRun both equal this slot's old mission, or those
		// of another slot that is still uncompleted.
		while ((missionList [tmp].typeOfMission == typeOfRun && missionList [tmp].singleRun == sing) || 
				(missionList [tmp].typeOfMission == mission2.mission.type && missionList [tmp].singleRun == mission2.mission.singleRun && mission2.compleated == false) ||
				(missionList [tmp].typeOfMission == mission3.mission.type && missionList [tmp].singleRun == mission3.mission.singleRun && mission3.compleated == false)) 
		{
			int ran = UnityEngine.Random.Range (0, sveMisije.Count);
			// Each reroll lands on a different list position than the previous pick; this relies
			// on the list having at least two entries.
			while (ran == tmpRan)
				ran = UnityEngine.Random.Range (0, sveMisije.Count);
			tmpRan = ran;	
			tmp = sveMisije [tmpRan];
		
			Debug.Log (tmp+ "##"+ tmpRan);
			j++;
			if (j > 20) {
				Debug.Log ("brea");
				break;
			}

		}

		mission1 = new ActiveMission ();
		mission1.compleated = false;
		// The float left takes the int draw, so the target is a whole number.
		mission1.left = UnityEngine.Random.Range ((int)missionList [tmp].minMaxValue.x, (int)missionList [tmp].minMaxValue.y);

		// Targets above 100 are rounded down to tens, so 237 becomes 230; targets of 100 or less
		// are kept.
		if (mission1.left > 100)
			mission1.left -= mission1.left % 10;

		// leftToFinish is set to the same value, so progress starts at the full target.
		mission1.mission = new Mission (missionList [tmp].typeOfMission, mission1.left, missionList [tmp].singleRun);


		PlayerPrefs.Save ();
		SaveMission1 ();
		ServerManager.activeObject.UpdateUserProgress (); 
	}

	/// <summary>
	/// Same claim, draw and reroll steps as GetNewMissionOne, with the duplicate check against
	/// slots one and three.
	/// </summary>
	public void GetNewMissionTwo()
	{
		if (PlayerPrefs.HasKey("AnimateMissionTwo")) 
		{
			PlayerPrefs.DeleteKey("AnimateMissionTwo");
			RewardsScript.activatedMissions ++;
			PlayerPrefs.SetInt("activatedMissions",RewardsScript.activatedMissions);
			
			if(RewardsScript.activatedMissions >= 5)
			{
				string str = RewardsScript.activeObject.Upgrade();
				if(PlayerPrefs.HasKey("RewardsAnim"))
				{
					PlayerPrefs.SetString("RewardsAnim",PlayerPrefs.GetString("RewardsAnim")	+ "|"	+	str); 
				}
				else
				{
					PlayerPrefs.SetString("RewardsAnim",str); 
				}
			}
		}
		bool sing = mission2.mission.singleRun;
		string typeOfRun = mission2.mission.type;
		
		List<int> sveMisije = FindMissionsByDifficulty ();
		int tmpRan = UnityEngine.Random.Range (0, sveMisije.Count);
		int tmp = sveMisije [tmpRan];
		
		int j = 5;
		while ((missionList [tmp].typeOfMission == typeOfRun && missionList [tmp].singleRun == sing) || 
				(missionList [tmp].typeOfMission == mission1.mission.type && missionList [tmp].singleRun == mission1.mission.singleRun && mission1.compleated == false) ||
				(missionList [tmp].typeOfMission == mission3.mission.type && missionList [tmp].singleRun == mission3.mission.singleRun && mission3.compleated == false)) 
		{
			int ran = UnityEngine.Random.Range (0, sveMisije.Count);
			while (ran == tmpRan)
				ran = UnityEngine.Random.Range (0, sveMisije.Count);
			tmpRan = ran;	
			tmp = sveMisije [tmpRan];
		
			j++;
			if (j > 20) {
				break;
			}
		}
		

		mission2 = new ActiveMission ();
		mission2.compleated = false;
		mission2.left = UnityEngine.Random.Range ((int)missionList [tmp].minMaxValue.x, (int)missionList [tmp].minMaxValue.y);

		if (mission2.left > 100)
			mission2.left -= mission2.left % 10;

		mission2.mission = new Mission (missionList [tmp].typeOfMission, mission2.left, missionList [tmp].singleRun);
	
		PlayerPrefs.Save ();
		SaveMission2 ();
		ServerManager.activeObject.UpdateUserProgress (); 
	}

	/// <summary>
	/// Same steps for slot three, checked against slots one and two.
	/// </summary>
	public void GetNewMissionThree()
	{
		if (PlayerPrefs.HasKey("AnimateMissionThree")) 
		{
			PlayerPrefs.DeleteKey("AnimateMissionThree");
			RewardsScript.activatedMissions ++;
			PlayerPrefs.SetInt("activatedMissions",RewardsScript.activatedMissions);
			
			if(RewardsScript.activatedMissions >= 5)
			{
				string str = RewardsScript.activeObject.Upgrade();
				if(PlayerPrefs.HasKey("RewardsAnim"))
				{
					PlayerPrefs.SetString("RewardsAnim",PlayerPrefs.GetString("RewardsAnim")	+ "|"	+	str); 
				}
				else
				{
					PlayerPrefs.SetString("RewardsAnim",str); 
				}
			}
		}
		bool sing = mission3.mission.singleRun;
		string typeOfRun = mission3.mission.type;

		List<int> sveMisije = FindMissionsByDifficulty ();
		int tmpRan = UnityEngine.Random.Range (0, sveMisije.Count);
		int tmp = sveMisije [tmpRan];
		
		int j = 5;
		while ((missionList [tmp].typeOfMission == typeOfRun && missionList [tmp].singleRun == sing) || 
				(missionList [tmp].typeOfMission == mission1.mission.type && missionList [tmp].singleRun == mission1.mission.singleRun && mission1.compleated == false) ||
				(missionList [tmp].typeOfMission == mission2.mission.type && missionList [tmp].singleRun == mission2.mission.singleRun && mission2.compleated == false)) 
		{
			int ran = UnityEngine.Random.Range (0, sveMisije.Count);
			while (ran == tmpRan)
				ran = UnityEngine.Random.Range (0, sveMisije.Count);
			tmpRan = ran;	
			tmp = sveMisije [tmpRan];
		
			j++;
			if (j > 20) {
				break;
			}
		}
		
		mission3 = new ActiveMission ();
		mission3.compleated = false;
		mission3.left = UnityEngine.Random.Range ((int)missionList [tmp].minMaxValue.x, (int)missionList [tmp].minMaxValue.y);

		if (mission3.left > 100)
			mission3.left -= mission3.left % 10;

		mission3.mission = new Mission (missionList [tmp].typeOfMission, mission3.left, missionList [tmp].singleRun);
		
		
		PlayerPrefs.Save ();
		SaveMission3 ();
		ServerManager.activeObject.UpdateUserProgress (); 
	}
	
	/// <summary>
	/// Claims any pending completion flags for slots three, two and one in that order, each with
	/// the reward logic of the single-slot methods. It then raises the multiplier and difficulty
	/// and draws three distinct templates.
	/// </summary>
	void GetNewMissions()
	{
		if (PlayerPrefs.HasKey("AnimateMissionThree")) 
		{
			PlayerPrefs.DeleteKey("AnimateMissionThree");
			RewardsScript.activatedMissions ++;
			PlayerPrefs.SetInt("activatedMissions",RewardsScript.activatedMissions);
			
			if(RewardsScript.activatedMissions >= 5)
			{
				string str = RewardsScript.activeObject.Upgrade();
				if(PlayerPrefs.HasKey("RewardsAnim"))
				{
					PlayerPrefs.SetString("RewardsAnim",PlayerPrefs.GetString("RewardsAnim")	+ "|"	+	str); 
				}
				else
				{
					PlayerPrefs.SetString("RewardsAnim",str); 
				}
			}
		}
		if (PlayerPrefs.HasKey("AnimateMissionTwo")) 
		{
			PlayerPrefs.DeleteKey("AnimateMissionTwo");
			RewardsScript.activatedMissions ++;
			PlayerPrefs.SetInt("activatedMissions",RewardsScript.activatedMissions);
			
			if(RewardsScript.activatedMissions >= 5)
			{
				string str = RewardsScript.activeObject.Upgrade();
				if(PlayerPrefs.HasKey("RewardsAnim"))
				{
					PlayerPrefs.SetString("RewardsAnim",PlayerPrefs.GetString("RewardsAnim")	+ "|"	+	str); 
				}
				else
				{
					PlayerPrefs.SetString("RewardsAnim",str); 
				}
			}
		}
		if (PlayerPrefs.HasKey("AnimateMissionOne")) 
		{
			PlayerPrefs.DeleteKey("AnimateMissionOne");
			RewardsScript.activatedMissions ++;
			PlayerPrefs.SetInt("activatedMissions",RewardsScript.activatedMissions);
			
			if(RewardsScript.activatedMissions >= 5)
			{
				string str = RewardsScript.activeObject.Upgrade();
				if(PlayerPrefs.HasKey("RewardsAnim"))
				{
					PlayerPrefs.SetString("RewardsAnim",PlayerPrefs.GetString("RewardsAnim")	+ "|"	+	str); 
				}
				else
				{
					PlayerPrefs.SetString("RewardsAnim",str); 
					PlayerPrefs.Save ();
				}
			}
		}

		PlayerPrefs.Save ();
		PlayerPrefs.SetInt("ShowMissions",1);
		if (ScoreManager.multiplier < 30) 
		{
			// The multiplier is only incremented while below 30, so it tops out at 30. The +=
			// updates the static field before the new value is stored and displayed.
			PlayerPrefs.SetInt ("multiplier", ScoreManager.multiplier+=1);
			GameObject.Find ("Multiplier").TextMesh ().text = "x" + ScoreManager.multiplier;
		}
		// Raised before drawing, so the new set comes from the next difficulty level.
		missionDifficulty++;
		PlayerPrefs.SetInt ("missionDifficulty",missionDifficulty);

		List<int> sveMisije = FindMissionsByDifficulty ();
		int tmpRan = UnityEngine.Random.Range (0, sveMisije.Count);
		int tmp = sveMisije [tmpRan];
		
		mission1 = new ActiveMission ();
		mission1.compleated = false;
		mission1.left = UnityEngine.Random.Range ((int)missionList [tmp].minMaxValue.x, (int)missionList [tmp].minMaxValue.y);
		mission1.mission = new Mission (missionList [tmp].typeOfMission, mission1.left, missionList [tmp].singleRun);
		
		// Removing the chosen position keeps slot one's template out of slot two's draw.
		sveMisije.RemoveAt (tmpRan);
		
		tmpRan = UnityEngine.Random.Range (0, sveMisije.Count);
		int tmpOld = tmp;
		tmp = sveMisije [tmpRan];
		
		while (tmpOld == tmp) 
		{
			tmpRan = UnityEngine.Random.Range (0, sveMisije.Count);
			tmp = sveMisije [tmpRan];
		}
		
		mission2 = new ActiveMission ();
		mission2.compleated = false;
		mission2.left = UnityEngine.Random.Range ((int)missionList [tmp].minMaxValue.x, (int)missionList [tmp].minMaxValue.y);
		if (mission2.left > 100)
			mission2.left -= mission2.left % 10;
		mission2.mission = new Mission (missionList [tmp].typeOfMission, mission2.left, missionList [tmp].singleRun);
		
		
		sveMisije.RemoveAt (tmpRan);
		
		// tmpOld2 keeps slot one's template index and tmpOld takes slot two's, so the loop below
		// rejects both. Templates are distinct only by index, so two slots can share a type if the
		// XML lists it more than once.
		int tmpOld2 = tmpOld;
		
		tmpRan = UnityEngine.Random.Range (0, sveMisije.Count);
		tmpOld = tmp;
		tmp = sveMisije [tmpRan];
		
		while (tmpOld == tmp || tmpOld2 == tmp) 
		{
			tmpRan = UnityEngine.Random.Range (0, sveMisije.Count);
			tmp = sveMisije [tmpRan];
		}
		
		mission3 = new ActiveMission ();
		mission3.compleated = false;
		mission3.left = UnityEngine.Random.Range ((int)missionList [tmp].minMaxValue.x, (int)missionList [tmp].minMaxValue.y);
		
		if (mission3.left > 100)
			mission3.left -= mission3.left % 10;
		mission3.mission = new Mission (missionList [tmp].typeOfMission, mission3.left, missionList [tmp].singleRun);
		
		PlayerPrefs.Save ();
		
		// Saves all three slots, which also sets "oldMissions" so Start restores them next time.
		SaveMissions ();
		
		ServerManager.activeObject.UpdateUserProgress ();
		
		sveMisije.RemoveAt (tmpRan);
	}
	
	/// <summary>
	/// Loads the "xmls/missionTemplate" text asset. Each child of the root element becomes one
	/// template, read by position from its first five child elements: type, singleRun, min, max,
	/// difficulty. singleRun is false only for the exact text "false", and any other text,
	/// including "False", gives true.
	/// </summary>
	void ReadXML ()
	{
		TextAsset asset = (TextAsset)Resources.Load("xmls/missionTemplate");
		XElement missionXml = XElement.Parse(asset.ToString());

		var missions = missionXml.Elements();

		missionList = new MissionsField[missions.Count()];

		for(int i=0; i<missionList.Count(); i++)
		{
			missionList[i] = new MissionsField();
			var data = missions.ElementAt(i).Elements();
			missionList[i].typeOfMission = 	(data.ElementAt(0).Value);
			missionList[i].singleRun = 		(data.ElementAt(1).Value == "false") ? false : true;
			missionList[i].minMaxValue = new Vector2( float.Parse(data.ElementAt(2).Value),
													float.Parse(data.ElementAt(3).Value));
			missionList[i].difficulty = 	int.Parse(data.ElementAt(4).Value);
		}
	}
	
}
