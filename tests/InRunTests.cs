/*
 * Tests of events during a run. Each test starts from the menu with the tutorial done, taps Play
 * and waits until the run has begun. Helpers crash the robot into a wall placed just ahead of it,
 * walk through the two menus to the game-over screen, or reload the scene through the loading
 * screen. The asserts read game state from static fields, PlayerPrefs, on-screen texts and Host
 * flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Facebook;
using Parse;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class InRunTests {

	static void Running(Action before = null) {
		Level.Start(() => {
			PlayerPrefs.SetInt("Tutorial", 1);
			if (before != null) {
				before();
			}
		});
		Level.Play(0);
		// Waits up to 600 frames for the run to start, then asserts, so a run that never starts
		// fails here and not in a later step.
		for (int i = 0; i < 600 && !Platformer2DUserControl.start; i++) {
			Level.Run(1);
		}
		Assert.True(Platformer2DUserControl.start);
		Level.Run(10);
	}

	static float X() {
		return PlatformerCharacter2D.activeObject.transform.position.x;
	}

	static void Wall() {
		Level.Ahead<KillerWallScript>("KillerWall", 2f);
		Level.Run(20);
	}

	static void Crash() {
		// First runs (25 − x) × 5 frames so the robot gets near x = 25: at x = 5 that is 100
		// frames, and past 25 it is 0. The wall then comes 2 units ahead, and 80 frames let the
		// game-over state settle. This is why crash scores land between 20 and 30.
		Level.Run(Math.Max(0, (int)((25f - X()) * 5f)));
		Wall();
		Level.Run(80);
	}

	static void ToGameOverMenu() {
		Game.Tap("CancelButton", 30);
		Game.Tap("CancelMissions", 30);
	}

	/// <summary>
	/// The StartLoad message sent to the loading screen rebuilds the scene; 60 frames give it time
	/// to finish.
	/// </summary>
	static void Reload() {
		Level.Run(10);
		Game.Find("LoadingScreen").SendMessage("StartLoad");
		Level.Run(60);
	}

	/// <summary>
	/// A row with only fbID and score, enough for the friend-chasing display.
	/// </summary>
	static void Plays(string id, int score) {
		ParseObject user = new ParseObject("GameUser");
		user["fbID"] = id;
		user["score"] = score;
		user.SaveAsync();
	}

	static string Message() {
		return GameObject.Find("SystemMessaging").transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text;
	}

	[Theory]
	[InlineData(5, true)]
	[InlineData(100000, false)]
	public void GameOverShowsTheScoreAndSavesANewHighScoreAsARecord(int best, bool record) {
		Running(() => PlayerPrefs.SetInt("highScore", best));
		Crash();
		Assert.True(CameraFollow.endGame);
		int score = (int)ScoreManager.activeObject.currentScore;
		Assert.InRange(score, 20, 30);
		ToGameOverMenu();
		Assert.Equal(LanguageManager.scoreText + ": " + score, Game.Text("Last"));
		Assert.StartsWith(LanguageManager.bestText + ": ", Game.Text("Best"));
		Assert.InRange(int.Parse(Game.Text("Best").Substring(LanguageManager.bestText.Length + 2)), Math.Max(best, score - 1), Math.Max(best, score));
		Assert.Equal(Math.Max(best, score), PlayerPrefs.GetInt("highScore"));
		Assert.Equal(record, Game.Find("medalParticle").particleSystem.isPlaying);
		Game.NoErrors();
	}

	[Fact]
	public void LoggedInTheRunChasesTheNextFriendAndTheScoreReachesTheBackend() {
		Running(() => {
			FB.account = new FBAccount("me1", "Zoe").Friend("f1", "Ann Lee").Friend("f2", "Bob Ray");
			Plays("f1", 30);
			Plays("f2", 60);
			PlayerPrefs.SetInt("autoLogin", 1);
		});
		Assert.True(FB.IsLoggedIn);
		Level.Run(40);
		Assert.Equal((30 - (int)ScoreManager.activeObject.currentScore).ToString(), Game.Text("Remaining"));
		Level.Run(150);
		Assert.Equal((60 - (int)ScoreManager.activeObject.currentScore).ToString(), Game.Text("Remaining"));
		Level.Run(200);
		Assert.Equal("", Game.Text("Remaining"));
		Crash();
		int score = (int)ScoreManager.activeObject.currentScore;
		ToGameOverMenu();
		ParseObject me = ParseObject.GetQuery("GameUser").WhereEqualTo("fbID", "me1").FindAsync().Result.Single();
		Assert.Equal(score, me["score"]);
		Assert.Equal(score, me["total"]);
		Game.NoErrors();
	}

	[Fact]
	public void LoggedInWithNoFriendWhoPlaysARetriedRunScoresWithNoFriendToChase() {
		Running(() => {
			FB.account = new FBAccount("me1", "Zoe");
			PlayerPrefs.SetInt("autoLogin", 1);
		});
		Assert.True(FB.IsLoggedIn);
		Game.Tap("InterfacePause", 30);
		Game.Tap("PauseRetryButton", 0);
		Reload();
		Level.Run(50);
		Assert.True(ScoreManager.activeObject.currentScore > 0);
		Assert.Equal("", Game.Text("Remaining"));
		Game.NoErrors();
	}

	[Fact]
	public void HeadStartIsFreeTheFirstTimeThenCostsItsPrice() {
		Running(() => {
			PlayerPrefs.SetInt("headStartLevel", 1);
			PlayerPrefs.SetInt("coins", 0);
		});
		Assert.Equal(LanguageManager.freeText, Game.Text("priceHeadStart"));
		Game.Tap("ButtonHeadStart", 10);
		Assert.True(PlatformerCharacter2D.inHeadStart);
		Assert.Equal(0, CoinManager.coins);
		Assert.True(PlayerPrefs.HasKey("firstWarp"));

		Running(() => {
			PlayerPrefs.SetInt("headStartLevel", 1);
			PlayerPrefs.SetInt("firstWarp", 1);
			PlayerPrefs.SetInt("coins", 250);
		});
		Game.Tap("ButtonHeadStart", 10);
		Assert.True(PlatformerCharacter2D.inHeadStart);
		Assert.Equal(250 - CoinManager.activeObject.HeadStartPrice, CoinManager.coins);

		Running(() => {
			PlayerPrefs.SetInt("headStartLevel", 1);
			PlayerPrefs.SetInt("firstWarp", 1);
			PlayerPrefs.SetInt("coins", 150);
		});
		Assert.False(MenuScript.activeObject.buttonHeadStart.activeSelf);
		Game.NoErrors();
	}

	[Fact]
	public void ShieldCostsCoinsRisesByHalfAndGuardsAgainstAWall() {
		Running(() => {
			PlayerPrefs.SetInt("shieldLevel", 1);
			PlayerPrefs.SetInt("coins", 100);
		});
		Assert.True(MenuScript.activeObject.buttonShield.activeSelf);
		Game.Tap("ButtonShield", 10);
		Assert.True(PlatformerCharacter2D.activeObject.isShilded);
		Assert.Equal(50, CoinManager.coins);
		Assert.Equal(75, CoinManager.activeObject.ShieldUsePrice);
		Assert.Equal("75", CoinManager.activeObject.priceShield.text);
		Assert.False(MenuScript.activeObject.buttonShield.collider.enabled);
		Wall();
		Assert.False(CameraFollow.endGame);
		Game.NoErrors();
	}

	[Fact]
	public void PauseStopsTheRunAndResumeCountsThreeTwoOne() {
		Running();
		// The numbers are switched off first, so only those the countdown turns on are recorded.
		GameObject[] numbers = { MenuScript.activeObject.numberThree, MenuScript.activeObject.numberTwo, MenuScript.activeObject.numberOne };
		foreach (GameObject number in numbers) {
			number.SetActive(false);
		}
		Game.Tap("InterfacePause", 30);
		Assert.Equal(0f, Time.timeScale);
		float x = X();
		Level.Run(20);
		Assert.Equal(x, X());
		Game.Tap("PauseResumeButton", 0);
		List<string> shown = new List<string>();
		// The 10 ms sleeps let real time pass, because scaled time does not advance while
		// timeScale is 0. Each number is recorded once, when it first shows.
		for (int i = 0; i < 400 && Time.timeScale < 1f; i++) {
			Thread.Sleep(10);
			Level.Run(1);
			GameObject number = numbers.SingleOrDefault(n => n.activeSelf);
			if (number != null && (shown.Count == 0 || shown.Last() != number.name)) {
				shown.Add(number.name);
			}
		}
		Assert.Equal(new[] { "numberThree", "numberTwo", "numberOne" }, shown);
		Assert.Equal(1f, Time.timeScale);
		Level.Run(20);
		Assert.True(X() > x);
		Game.NoErrors();
	}

	[Theory]
	[InlineData("PauseRetryButton", true)]
	[InlineData("PauseMenuButton", false)]
	public void PauseRetryStartsAFreshRunAndMenuGoesBackToTheMainMenu(string button, bool run) {
		Running();
		CameraFollow first = Camera.main.GetComponent<CameraFollow>();
		Game.Tap("InterfacePause", 30);
		Game.Tap(button, 0);
		Reload();
		Assert.NotSame(first, Camera.main.GetComponent<CameraFollow>());
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(run, Platformer2DUserControl.start);
		Level.Run(50);
		Assert.Equal(run, ScoreManager.activeObject.currentScore > 0);
		Game.NoErrors();
	}

	[Fact]
	public void SaveMeWithCoinsRevivesAtARisingPriceAndSaysWhenCoinsAreShort() {
		Running(() => PlayerPrefs.SetInt("coins", 200));
		Crash();
		Assert.Equal("100", Game.Text("CoinReviveCount"));
		Game.Tap("CoinReviveButton", 10);
		Assert.False(CameraFollow.endGame);
		Assert.Equal(100, CoinManager.coins);
		float x = X();
		Level.Run(60);
		Assert.True(X() > x);
		Crash();
		Assert.Equal("150", Game.Text("CoinReviveCount"));
		Game.Tap("CoinReviveButton", 10);
		Assert.True(CameraFollow.endGame);
		Assert.Equal(100, CoinManager.coins);
		Assert.Equal(LanguageManager.notEnoughCoinsText, Message());
		Game.NoErrors();
	}

	[Theory]
	[InlineData(true, false, true)]
	[InlineData(false, true, true)]
	[InlineData(false, false, false)]
	public void SaveMeWithAVideoRevivesThroughUnityAdsElseAdColony(bool unityAds, bool adColony, bool revived) {
		Running();
		Crash();
		Advertisement.filled = unityAds;
		AdColony.filled = adColony;
		Game.Tap("WatchButton", 10);
		Assert.Equal(!revived, CameraFollow.endGame);
		Assert.Equal(!revived, Game.Find("WatchButton").activeSelf);
		Assert.False(Host.quit);
		Game.NoErrors();
	}

	[Theory]
	[InlineData("PauseResumeButton", true)]
	[InlineData("PauseMenuButton", false)]
	public void GameOverRetryStartsAFreshRunAndMenuGoesBackToTheMainMenu(string button, bool run) {
		Running();
		Crash();
		ToGameOverMenu();
		Game.Tap(button, 0);
		Reload();
		Assert.False(CameraFollow.endGame);
		Assert.Equal(run, Platformer2DUserControl.start);
		Level.Run(50);
		Assert.Equal(run, ScoreManager.activeObject.currentScore > 0);
		Game.NoErrors();
	}

	[Fact]
	public void EscapePausesARunAndAtTheMainMenuAsksForTheExitAdThenQuitsWithNoPhone() {
		Running();
		Host.KeyUp(KeyCode.Escape);
		Level.Run(30);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Host.quit);

		Level.Start(() => PlayerPrefs.SetInt("Tutorial", 1));
		Host.KeyUp(KeyCode.Escape);
		Level.Run(2);
		Assert.True(Host.quit);
		Game.NoErrors();
	}
}
