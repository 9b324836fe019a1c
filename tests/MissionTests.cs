using System;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class MissionTests {

	internal static string SystemText() {
		return SystemMessaging.Show.transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text;
	}

	/// <summary>
	/// "oldMissions" makes the start load these saved missions. Start and Left are equal, so no
	/// mission has progress.
	/// </summary>
	static void StartWith(Action saved, params (string type, int left, bool single)[] missions) {
		Game.Start(() => {
			saved();
			PlayerPrefs.SetInt("oldMissions", 1);
			for (int i = 0; i < missions.Length; i++) {
				string n = "mis" + (i + 1);
				PlayerPrefs.SetString(n + "Type", missions[i].type);
				PlayerPrefs.SetFloat(n + "Start", missions[i].left);
				PlayerPrefs.SetFloat(n + "Left", missions[i].left);
				PlayerPrefs.SetInt(n + "Single", missions[i].single ? 1 : 0);
			}
		}, 100);
	}

	static MissionManager.ActiveMission[] Missions() {
		MissionManager m = MissionManager.activeObject;
		return new[] { m.mission1, m.mission2, m.mission3 };
	}

	static string Key(MissionManager.ActiveMission m) {
		return m.mission.type + "/" + m.mission.singleRun;
	}

	/// <summary>
	/// A mission matches when a template entry has its type and single-run flag, a difficulty no
	/// higher than the given one, and a min..max range holding what is left, and the mission isn't
	/// completed.
	/// </summary>
	static bool FromTheList(MissionManager.ActiveMission m, int difficulty) {
		XElement list = XElement.Parse(((TextAsset)Resources.Load("xmls/missionTemplate")).text);
		return list.Elements().Any(e => (string)e.Element("type") == m.mission.type && (bool)e.Element("singleRun") == m.mission.singleRun
			&& (int)e.Element("difficulty") <= difficulty && (int)e.Element("min") <= m.left && m.left <= (int)e.Element("max") && !m.compleated);
	}

	/// <summary>
	/// Whitespace is dropped because the menu may break lines differently.
	/// </summary>
	static string NoSpace(string text) {
		return string.Concat(text.Where(c => !char.IsWhiteSpace(c)));
	}

	static void OpenMissions() {
		Game.Tap("ButtonMissions");
		Game.Frames(100);
	}

	[Fact]
	public void FirstStartGivesThreeDifferentMissionsFromTheListAndTheMissionsMenuListsThem() {
		Game.Start(null, 100);
		Assert.Equal(1, MissionManager.activeObject.missionDifficulty);
		Assert.All(Missions(), m => Assert.True(FromTheList(m, 1), m.ToString()));
		// The three missions differ by type or single-run flag.
		Assert.Equal(3, Missions().Select(m => m.mission.type + m.mission.singleRun).Distinct().Count());
		OpenMissions();
		GameObject[] texts = { MenuScript.activeObject.missionTextMenu1, MenuScript.activeObject.missionTextMenu2, MenuScript.activeObject.missionTextMenu3 };
		for (int i = 0; i < 3; i++) {
			Mission m = Missions()[i].mission;
			string text = texts[i].GetComponent<TextMesh>().text;
			string listed = LanguageManager.GenerateMissionText(m.type, (int)m.leftToFinish, m.singleRun, (int)Missions()[i].left);
			// "|" and "]" in the generated text mark the part shown in green.
			Assert.Equal(NoSpace(listed.Replace("|", "<color=green>").Replace("]", "</color>")), NoSpace(text));
		}
		Game.NoErrors();
	}

	[Fact]
	public void JumpsCompleteAJumpMissionWithItsMessageAndTheMissionsMenuCountsItToTheReward() {
		StartWith(() => PlayerPrefs.SetInt("missionDifficulty", 1), ("jump", 2, true), ("slide", 3, false), ("points", 300, false));
		PlatformerCharacter2D robot = PlatformerCharacter2D.activeObject;
		// Grounded, so the jump is taken. One jump leaves 1 of 2.
		robot.grounded = true;
		robot.Move(1f, false, true, false, false);
		Game.Frames(10);
		Assert.Equal(1f, Missions()[0].left);
		Assert.False(Missions()[0].compleated);
		robot.Move(1f, false, true, false, false);
		Game.Frames(2);
		Assert.True(Missions()[0].compleated);
		// A jump doesn't count toward the slide mission.
		Assert.Equal(3f, Missions()[1].left);
		Assert.Equal("Jump 2 times in a single run", Game.Text("MissionCompletedText"));
		Assert.Equal("Jump 2 times in a single run", Game.Text("MissionCompletedTextShadow"));
		Assert.Equal(1, PlayerPrefs.GetInt("mis1Compl"));

		OpenMissions();
		Game.Frames(100);
		// Opening the menu counts the completed mission toward the reward. It replaces the mission
		// with one from the list that matches none of the three.
		Assert.Equal(1, RewardsScript.activatedMissions);
		Assert.Equal(1, PlayerPrefs.GetInt("activatedMissions"));
		Assert.True(Game.Find("TrophyReward1").transform.GetChild(0).GetComponent<SpriteRenderer>().enabled);
		Assert.True(FromTheList(Missions()[0], 1), Missions()[0].ToString());
		Assert.DoesNotContain(Key(Missions()[0]), new[] { "jump/True", "slide/False", "points/False" });
		Game.NoErrors();
	}

	[Fact]
	public void SingleRunProgressIsLostAtTheEndOfTheRunAndOtherProgressIsKept() {
		StartWith(() => PlayerPrefs.SetInt("missionDifficulty", 1), ("jump", 5, true), ("slide", 3, false), ("points", 300, false));
		PlatformerCharacter2D robot = PlatformerCharacter2D.activeObject;
		robot.grounded = true;
		robot.Move(1f, false, true, false, false);
		robot.AddSlideForce();
		MissionManager.activeObject.EndOfRun();
		// Single-run jump progress goes back to 5 at the end of the run. The slide counted, and 3
		// - 1 = 2 is kept.
		Assert.Equal(5f, PlayerPrefs.GetFloat("mis1Left"));
		Assert.Equal(2f, PlayerPrefs.GetFloat("mis2Left"));
		Assert.Equal(new[] { 5f, 2f, 300f }, Missions().Select(m => m.left));
		Game.NoErrors();
	}

	[Fact]
	public void SkippingAMissionPaysItsPriceInCoinsAndGivesANewOneFromTheList() {
		StartWith(() => {
			PlayerPrefs.SetInt("coins", 250);
			PlayerPrefs.SetInt("missionDifficulty", 2);
		}, ("jump", 20, false), ("slide", 3, false), ("spend", 500, false));
		OpenMissions();
		// Skipping the second mission costs 200, so 250 coins leave 50. The coins spent also count
		// toward the spend mission: 500 - 200 = 300.
		Assert.Equal("200", Game.Text("SkipMissionPrice_2"));
		Game.Tap("SkipMission2");
		Game.Frames(150);
		Assert.Equal(50, CoinManager.coins);
		Assert.Equal(300f, Missions()[2].left);
		Assert.Equal(1, RewardsScript.activatedMissions);
		Assert.True(FromTheList(Missions()[1], 2), Missions()[1].ToString());
		Assert.DoesNotContain(Key(Missions()[1]), new[] { "jump/False", "slide/False", "spend/False" });
		Game.NoErrors();
	}

	[Fact]
	public void SkippingWithoutEnoughCoinsSaysSoAndKeepsTheMission() {
		StartWith(() => {
			PlayerPrefs.SetInt("coins", 150);
			PlayerPrefs.SetInt("missionDifficulty", 2);
		}, ("jump", 20, false), ("slide", 3, false), ("points", 300, false));
		OpenMissions();
		// With 150 coins the skip is refused.
		Game.Tap("SkipMission1");
		Game.Frames(20);
		Assert.Equal(LanguageManager.notEnoughCoinsText, SystemText());
		Assert.Equal(150, CoinManager.coins);
		Assert.Equal("jump", Missions()[0].mission.type);
		Assert.False(Missions()[0].compleated);
		Assert.Equal(0, RewardsScript.activatedMissions);
		Game.NoErrors();
	}

	[Fact]
	public void TheFifthCompletedMissionGivesTheNextUpgradeAndRaisesTheMultiplier() {
		// Four missions are already counted, so this skip is the fifth. The rail unlocks, the
		// count returns to 0, difficulty goes from 1 to 2 and the multiplier from 3 to 4.
		StartWith(() => {
			PlayerPrefs.SetInt("coins", 1000);
			PlayerPrefs.SetInt("missionDifficulty", 1);
			PlayerPrefs.SetInt("activatedMissions", 4);
			PlayerPrefs.SetInt("multiplier", 3);
		}, ("jump", 20, false), ("slide", 3, false), ("points", 300, false));
		OpenMissions();
		Game.Tap("SkipMission3");
		Game.Frames(150);
		Assert.Equal(1, RewardsScript.railUnlocked);
		Assert.Equal(1, PlayerPrefs.GetInt("railUnlocked"));
		Assert.Equal(1, PlayerPrefs.GetInt("rewardsLevel"));
		Assert.Equal(0, RewardsScript.activatedMissions);
		Assert.Equal(2, MissionManager.activeObject.missionDifficulty);
		Assert.Equal(4, ScoreManager.multiplier);
		Assert.Equal("x4", Game.Text("Multiplier"));
		Assert.Equal(LanguageManager.railText, Game.Text("RewardName"));
		Assert.Equal(LanguageManager.unlockedText, Game.Text("Unlocked"));

		// The box animation is paused before the tap. The message puts the new multiplier in place
		// of "$".
		Game.Find("MisteryBoxHolder").SendMessage("PauseAnimation");
		Game.Frames(5);
		Game.Tap("MisteryBoxHolder");
		Game.Frames(80);
		Assert.Equal(LanguageManager.increasedMultiplierText.Replace("$", "x4"), SystemText());
		Game.NoErrors();
	}
}
