/*
 * Tests of the daily word and daily reward. Each test puts one word into WebServer.words, starts a
 * level with saved prefs prepared in a callback, and waits until the game has fetched the word and
 * the server time. In the offline case it stops the server instead and does not wait. The helpers
 * drive single frames, open the daily menu and detect collected letters by watching 2D colliders
 * switch off between frames. WebServer.words is static and shared by every test, so it is always
 * restored afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class DailyTests {

	/// <summary>
	/// The saved word list is put back in finally, so a failing wait or setup cannot leave later
	/// tests serving this one word.
	/// </summary>
	static void Daily(string word, Action before, bool answers = true) {
		string[] words = WebServer.words;
		WebServer.words = new[] { word };
		try {
			Level.Start(() => {
				PlayerPrefs.SetInt("Tutorial", 1);
				// The server has to be stopped inside the callback. Level.Start goes through
				// Game.Start, which calls WebServer.Use and restarts the server before it runs
				// this callback, so an earlier Stop would be undone.
				if (!answers) {
					WebServer.Stop();
				}
				before();
			});
			// With answers false the condition is true at once, so nothing is awaited. Otherwise
			// both the saved word and the server time must have arrived.
			Wait(() => !answers || PlayerPrefs.HasKey("DailyWord") && DailyManagerScript.serverNow.HasValue);
		} finally {
			WebServer.words = words;
		}
	}

	/// <summary>
	/// Polls up to 2000 times and sleeps 2 ms before each single frame, so real time passes for the
	/// server thread to reply. On timeout it returns quietly and leaves the failure to the caller's
	/// asserts.
	/// </summary>
	static void Wait(Func<bool> done) {
		for (int i = 0; i < 2000 && !done(); i++) {
			Thread.Sleep(2);
			Level.Run(1);
		}
	}

	static void OpenDailyMenu() {
		Game.Tap("DailyButton", 0);
		Level.Run(30);
	}

	static Transform Robot {
		get { return PlatformerCharacter2D.activeObject.transform; }
	}

	/// <summary>
	/// Objects whose 2D collider is switched off drop out, so collected letters and opened boxes no
	/// longer count as on the scene.
	/// </summary>
	static T[] OnScene<T>() where T : Component {
		return UnityEngine.Object.FindObjectsOfType<T>().Where(t => t.gameObject.activeInHierarchy && t.collider2D.enabled).ToArray();
	}

	/// <summary>
	/// Any letter collider seen on the previous frame and disabled now counts as picked up; for
	/// example "LetterR(Clone)" is recorded as "LetterR". The loop stops after count letters or
	/// 3000 frames, so a shortfall shows up in the caller's assert.
	/// </summary>
	static List<string> CollectLetters(int count) {
		List<string> collected = new List<string>();
		List<Collider2D> ahead = new List<Collider2D>();
		for (int i = 0; i < 3000 && collected.Count < count; i++) {
			Level.Run(1);
			// This must run before ahead is refreshed: it compares the previous frame's letters
			// with their state after this frame.
			collected.AddRange(ahead.Where(l => !l.enabled).Select(l => l.name.Replace("(Clone)", "")));
			ahead = OnScene<DailyLetterScript>().Select(l => l.collider2D).ToList();
		}
		return collected;
	}

	/// <summary>
	/// TimerText is expected in TimeSpan form, such as "22:59:58"; text like "N/A" would make this
	/// throw.
	/// </summary>
	static TimeSpan Timer() {
		return TimeSpan.Parse(Game.Text("TimerText"));
	}

	[Fact]
	public void DailyMenuCountsDownFromTheServerTimeAndShowsTheWordAndTheDay() {
		// With the last reward one hour ago, about 23 hours remain, and the range allows for
		// seconds already spent. A streak level of 2 makes day 3 today, and position 2 colours the
		// first two letters of the saved ROBOT green, not the server's JUMP.
		Daily("JUMP", () => {
			PlayerPrefs.SetString("LastDailyRewards", DateTime.Now.AddHours(-1).ToString());
			PlayerPrefs.SetString("DailyWord", "ROBOT");
			PlayerPrefs.SetInt("positionInDailyWord", 2);
			PlayerPrefs.SetInt("DailyRewadsLevel", 2);
		});
		OpenDailyMenu();
		TimeSpan left = Timer();
		Assert.InRange(left, new TimeSpan(22, 59, 50), new TimeSpan(23, 0, 2));
		Level.Run(250);
		// The expected 4 to 6 seconds of countdown over 250 frames ties the timer to game frames.
		Assert.InRange((left - Timer()).TotalSeconds, 4, 6);
		Assert.False(DailyManagerScript.dailyReady);
		Assert.Equal("<color=green>R</color> <color=green>O</color> B O T", Game.Text("DailyWordText"));
		Assert.Equal(LanguageManager.todayText, Game.Text("Day3TXT"));
		Assert.Equal(LanguageManager.dayText.Replace("$", "2"), Game.Text("Day2TXT"));
		Game.NoErrors();
	}

	[Fact]
	public void CollectingTheDailyWordsLettersInRunsPaysTheNextDayOfTheStreak() {
		// 25 hours since the last reward makes a reward due. At streak 2 it pays day 3, 3 × 200 =
		// 600 coins, which matches the theory below. Mission 1 is of type daily with 2 left, so
		// finishing the word should leave 1.
		Daily("ROBOT", () => {
			PlayerPrefs.SetString("LastDailyRewards", DateTime.Now.AddHours(-25).ToString());
			PlayerPrefs.SetInt("DailyRewadsLevel", 2);
			PlayerPrefs.SetInt("oldMissions", 1);
			PlayerPrefs.SetString("mis1Type", "daily"); PlayerPrefs.SetFloat("mis1Start", 2); PlayerPrefs.SetFloat("mis1Left", 2);
			PlayerPrefs.SetString("mis2Type", "jump"); PlayerPrefs.SetFloat("mis2Start", 3); PlayerPrefs.SetFloat("mis2Left", 3);
			PlayerPrefs.SetString("mis3Type", "slide"); PlayerPrefs.SetFloat("mis3Start", 3); PlayerPrefs.SetFloat("mis3Left", 3);
		});
		Assert.Equal("ROBOT", DailyManagerScript.activeObject.dailyWord);
		OpenDailyMenu();
		Assert.True(DailyManagerScript.dailyReady);
		Game.Tap("CancelDaily", 0);
		Level.Run(30);
		int coins = CoinManager.coins;
		Level.Play();
		Assert.Equal(new[] { "LetterR", "LetterO", "LetterB", "LetterO", "LetterT" }, CollectLetters(5));
		Assert.Equal(coins + 600, CoinManager.coins);
		Assert.Equal(3, PlayerPrefs.GetInt("DailyRewadsLevel"));
		Assert.Equal(0, PlayerPrefs.GetInt("positionInDailyWord"));
		Assert.InRange(DateTime.Parse(PlayerPrefs.GetString("LastDailyRewards")), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
		Assert.Equal(1f, MissionManager.activeObject.mission1.left);
		Assert.False(DailyManagerScript.dailyReady);
		// After payment no new letters may appear in 1000 frames, and the coin total must stay at
		// exactly the reward.
		Level.Run(1000);
		Assert.Empty(OnScene<DailyLetterScript>());
		Assert.Equal(coins + 600, CoinManager.coins);
		Game.NoErrors();
	}

	[Theory]
	[InlineData(73, 4, 1)]
	[InlineData(25, 5, 5)]
	public void TheStreakStartsAgainAfterAMissedDayAndStopsGrowingAtFiveDays(int hoursAgo, int streak, int day) {
		Daily("GO", () => {
			PlayerPrefs.SetString("LastDailyRewards", DateTime.Now.AddHours(-hoursAgo).ToString());
			PlayerPrefs.SetInt("DailyRewadsLevel", streak);
		});
		OpenDailyMenu();
		Game.Tap("CancelDaily", 0);
		Level.Run(30);
		int coins = CoinManager.coins;
		Level.Play();
		Assert.Equal(2, CollectLetters(2).Count);
		Assert.Equal(coins + day * 200, CoinManager.coins);
		Assert.Equal(day, PlayerPrefs.GetInt("DailyRewadsLevel"));
		Game.NoErrors();
	}

	[Fact]
	public void WithoutTheServerTheTimerSaysNAAndNoRewardComes() {
		try {
			Daily("GO", () => {
				PlayerPrefs.SetString("LastDailyRewards", DateTime.Now.AddHours(-25).ToString());
				PlayerPrefs.SetInt("DailyRewadsLevel", 2);
			}, false);
			OpenDailyMenu();
			Assert.Equal("N/A", Game.Text("TimerText"));
			Assert.False(DailyManagerScript.dailyReady);
			Game.Tap("CancelDaily", 0);
			Level.Run(30);
			int coins = CoinManager.coins;
			Level.Play(1500);
			Assert.Empty(OnScene<DailyLetterScript>());
			Assert.Equal(coins, CoinManager.coins);
			Assert.Equal(2, PlayerPrefs.GetInt("DailyRewadsLevel"));
			// Without a server the default word "Daily" stays, and no DailyWord key is saved.
			Assert.Equal("Daily", DailyManagerScript.activeObject.dailyWord);
			Assert.False(PlayerPrefs.HasKey("DailyWord"));
			Game.NoErrors();
		} finally {
			WebServer.Start();
		}
	}

	[Fact]
	public void TheDailyMysteryBoxGivesAShieldAnotherBoxFiveHundredCoinsOrALetterFurtherOn() {
		Daily("ROBOT", () => { });
		SpawnerScript spawner = Camera.main.GetComponent<SpawnerScript>();
		Level.Play(450);
		bool[] seen = new bool[4];
		HashSet<Component> known = new HashSet<Component>(OnScene<DailyMisteryBox>());
		for (int i = 0; i < 40 && seen.Contains(false); i++) {
			// A shield from an earlier box is waited out first, so it cannot be mistaken for this
			// box's result.
			for (int f = 0; f < 1000 && PlatformerCharacter2D.activeObject.isShilded; f++) {
				Level.Run(1);
			}
			int coins = CoinManager.coins;
			float x = Robot.position.x;
			// The box is placed 3 units ahead and 1 up so the running robot meets it; its collider
			// switching off marks it as opened.
			DailyMisteryBox box = ((GameObject)UnityEngine.Object.Instantiate(spawner.dailyMisteryBox, Robot.position + new Vector3(3f, 1f, 0f), Quaternion.identity)).GetComponent<DailyMisteryBox>();
			known.Add(box);
			Collider2D lid = box.collider2D;
			for (int f = 0; f < 100 && lid.enabled; f++) {
				Level.Run(1);
			}
			if (PlatformerCharacter2D.activeObject.isShilded) {
				seen[0] = true;
			} else if (CoinManager.coins == coins + 500) {
				seen[2] = true;
			} else {
				Component spawned = null;
				for (int f = 0; f < 2000 && spawned == null; f++) {
					Level.Run(1);
					spawned = OnScene<DailyMisteryBox>().FirstOrDefault(b => !known.Contains(b));
					spawned = spawned ?? OnScene<DailyLetterScript>().FirstOrDefault(l => !known.Contains(l));
				}
				Assert.NotNull(spawned);
				known.Add(spawned);
				if (spawned is DailyMisteryBox) {
					seen[1] = true;
				} else {
					// A letter result must be the next letter of the daily word and must appear at
					// least 200 units past where the robot was.
					Assert.Equal("Letter" + DailyManagerScript.activeObject.dailyWord[DailyManagerScript.activeObject.positionInDailyWord] + "(Clone)", spawned.name);
					Assert.True(spawned.transform.position.x >= x + 200f);
					seen[3] = true;
				}
			}
		}
		Assert.DoesNotContain(false, seen);
		Game.NoErrors();
	}
}
