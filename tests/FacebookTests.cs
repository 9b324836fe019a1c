/*
 * Tests of Facebook login, friends, leaderboards, invites and sharing, checked through the FB
 * account object, Host and the Parse store that Game.Start clears. ZoeAndFriends gives the account
 * three friends, but only two of them get backend rows, so the game's friend list ends up with two
 * keys. Backend rows carry a week and a month key; the game compares these with the current
 * period, keyed from UTC time.
 */
using System;
using System.Globalization;
using System.Linq;
using Parse;
using UnityEngine;
using Xunit;

public class FacebookTests {
	/// <summary>
	/// The key is year × 100 + ISO week, so week 7 of year Y becomes Y × 100 + 7. The month key is
	/// built the same way from year and month.
	/// </summary>
	static readonly int week = ISOWeek.GetYear(DateTime.UtcNow) * 100 + ISOWeek.GetWeekOfYear(DateTime.UtcNow);
	static readonly int month = DateTime.UtcNow.Year * 100 + DateTime.UtcNow.Month;

	static void ZoeAndFriends() {
		FB.account = new FBAccount("me1", "Zoe", "Zoe Doe", "pics/zoe.png").Friend("f1", "Ann Lee", "pics/ann.png").Friend("f2", "Bob Ray", "pics/bob.png").Friend("f3", "Cid Nox");
		Backend("f1", "Ann Lee", 500, 1000, 40, 90, 100, 400, week, month).SaveAsync();
		// Bob's week key 201001 is not the current week, so his weekly score counts as 0 on the
		// Weekly board, while his monthly 300 still shows.
		Backend("f2", "Bob Ray", 100, 2000, 70, 80, 300, 300, 201001, month).SaveAsync();
	}

	static ParseObject Backend(string id, string name, int score, int total, int scoreWeek, int totalWeek, int scoreMonth, int totalMonth, int inWeek, int inMonth) {
		ParseObject o = new ParseObject("GameUser");
		o["fbID"] = id;
		o["name"] = name;
		// The stored picture path differs from the account's, so the asserts can tell which source
		// the game displays.
		o["pictureURL"] = "old/" + id + ".png";
		o["score"] = score;
		o["total"] = total;
		o["scoreWeek"] = scoreWeek;
		o["totalWeek"] = totalWeek;
		o["scoreMonth"] = scoreMonth;
		o["totalMonth"] = totalMonth;
		o["week"] = inWeek;
		o["month"] = inMonth;
		return o;
	}

	static ParseObject[] Saved(string id) {
		// Blocks on Result, so the query has finished before any assert.
		return ParseObject.GetQuery("GameUser").WhereEqualTo("fbID", id).FindAsync().Result.ToArray();
	}

	static Transform Icon(string child) {
		return MenuScript.activeObject.userHolder.transform.FindChild(child);
	}

	static string[] Rows() {
		// Rows are sorted by the number in their position text, and each is returned as "name
		// score", best first.
		return GameObject.Find("PlayerHolder").transform.Cast<Transform>()
			.OrderBy(r => int.Parse(r.FindChild("position").GetComponent<TextMesh>().text))
			.Select(r => r.FindChild("user name").GetComponent<TextMesh>().text + " " + r.FindChild("Score").GetComponent<TextMesh>().text).ToArray();
	}

	static string Picture(string name) {
		return GameObject.Find("PlayerHolder").transform.Cast<Transform>()
			.Single(r => r.FindChild("user name").GetComponent<TextMesh>().text == name).GetComponent<SingleUserScript>().piclnk;
	}

	static string Message() {
		return GameObject.Find("SystemMessaging").transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text;
	}

	[Fact]
	public void LogInByTapGivesTheGiftOnceFillsFriendsAndLogOutClearsIt() {
		Game.Start(ZoeAndFriends, 60);
		int coins = CoinManager.coins;
		Game.Tap("FacebookButtonPopUp", 10);
		Assert.True(FB.IsLoggedIn);
		Assert.Equal(coins + CoinManager.facbookLoginGain, CoinManager.coins);
		Assert.Equal("Zoe", Icon("PlayerName").GetComponent<TextMesh>().text);
		Assert.Equal("pics/zoe.png", MenuScript.activeObject.userHolder.GetComponent<SingleUserScript>().piclnk);
		Assert.Equal(LanguageManager.logOutText, Game.Text("LogoutText"));
		Assert.Equal(new[] { "f1", "f2" }, ServerManager.activeObject.fbFriendListAT.Keys.OrderBy(k => k));
		Assert.Equal("Zoe Doe", Saved("me1").Single()["name"]);
		Assert.True(PlayerPrefs.HasKey("autoLogin"));

		Game.Tap("ButtonSettings", 60);
		Game.Tap("FacebookLogin", 10);
		Assert.False(FB.IsLoggedIn);
		Assert.False(PlayerPrefs.HasKey("autoLogin"));
		Assert.Null(ServerManager.activeObject.playerUser);
		Assert.Equal("Robotico", Icon("PlayerName").GetComponent<TextMesh>().text);
		Assert.Equal(LanguageManager.logInText, Game.Text("LogoutText"));

		Game.Tap("FacebookLogin", 10);
		Assert.True(FB.IsLoggedIn);
		Assert.Equal(coins + CoinManager.facbookLoginGain, CoinManager.coins);
		Assert.Single(Saved("me1"));
		Game.NoErrors();
	}

	[Fact]
	public void APlayerWhoLoggedInBeforeIsLoggedInAtStartWithoutThePopUp() {
		// The autoLogin pref alone makes the game log in at start, without any tap.
		Game.Start(() => {
			ZoeAndFriends();
			PlayerPrefs.SetInt("autoLogin", 1);
		}, 60);
		Assert.True(FB.IsLoggedIn);
		Assert.Equal("me1", ServerManager.activeObject.userID);
		Assert.Equal("Zoe", Icon("PlayerName").GetComponent<TextMesh>().text);
		Assert.NotEqual(LanguageManager.logInText, Game.Text("LoginPopUp"));
		Assert.Equal(2, ServerManager.activeObject.fbFriendListAT.Count);
		Game.NoErrors();
	}

	[Fact]
	public void AFailedLogInEndsTheLogInAndSaysSo() {
		// No account is set up before the start, so the tapped login fails, and no coins, pref or
		// backend row may follow.
		Game.Start(null, 60);
		int coins = CoinManager.coins;
		Game.Tap("FacebookButtonPopUp", 60);
		Assert.False(FB.IsLoggedIn);
		Assert.False(ServerManager.activeObject.loginInProgres);
		Assert.Equal("Facebook login failed", Message());
		Assert.Equal(coins, CoinManager.coins);
		Assert.False(PlayerPrefs.HasKey("autoLogin"));
		Assert.Empty(ParseObject.GetQuery("GameUser").FindAsync().Result);
		Game.NoErrors();
	}

	[Fact]
	public void LeaderboardTabsShowFriendsAndWorldBoardsBestFirst() {
		Game.Start(() => {
			ZoeAndFriends();
			ParseObject me = Backend("me1", "Zoe Doe", 300, 900, 50, 60, 200, 500, week, month);
			me["loginGift"] = true;
			me.SaveAsync();
			Backend("s1", "Sam Stranger", 800, 700, 30, 20, 600, 100, week, month).SaveAsync();
		}, 60);
		Game.Tap("CancelPopUp", 60);
		Game.Tap("ButtonLeaderboards", 20);
		// Before login, opening the leaderboards plays the login pop-up forward and shows no rows.
		Assert.True(GameObject.Find("loginpopup").animation["LoginSpawn"].speed > 0);
		Assert.Empty(Rows());
		Game.Tap("FacebookButtonPopUp", 60);
		Game.Tap("ButtonLeaderboards", 60);
		Assert.Equal(new[] { "Ann Lee 500", "Zoe Doe 300", "Bob Ray 100" }, Rows());
		Assert.Equal("pics/ann.png", Picture("Ann Lee"));
		Assert.Equal("pics/zoe.png", Picture("Zoe Doe"));
		// Each entry holds a tab to tap, then its expected rows. Taps run in order, and "Total"
		// appears twice with different results, so each expectation depends on the tab tapped
		// before it. Friends boards leave out the stranger Sam; world boards include him.
		string[][] boards = {
			new[] { "Weekly", "Zoe Doe 50", "Ann Lee 40", "Bob Ray 0" },
			new[] { "World", "Zoe Doe 50", "Ann Lee 40", "Sam Stranger 30" },
			new[] { "Total", "Ann Lee 90", "Zoe Doe 60", "Sam Stranger 20" },
			new[] { "Monthly", "Zoe Doe 500", "Ann Lee 400", "Bob Ray 300", "Sam Stranger 100" },
			new[] { "Single", "Sam Stranger 600", "Bob Ray 300", "Zoe Doe 200", "Ann Lee 100" },
			new[] { "AllTime", "Sam Stranger 800", "Ann Lee 500", "Zoe Doe 300", "Bob Ray 100" },
			new[] { "Total", "Bob Ray 2000", "Ann Lee 1000", "Zoe Doe 900", "Sam Stranger 700" },
			new[] { "Friends", "Bob Ray 2000", "Ann Lee 1000", "Zoe Doe 900" }
		};
		foreach (string[] board in boards) {
			Game.Tap(board[0], 20);
			Assert.Equal(board.Skip(1), Rows());
		}
		Game.NoErrors();
	}

	[Fact]
	public void InviteAndLikeFromTheMenuReachFacebook() {
		Game.Start(ZoeAndFriends, 60);
		Game.Tap("FacebookButtonPopUp", 10);
		Game.Tap("Invite");
		Assert.Equal("Come and run with me in Robotico!", FB.lastAppRequest["message"]);
		Game.Tap("Like");
		Assert.Equal("https://www.facebook.com/robotico", Host.openedUrl);
		Game.NoErrors();
	}

	[Fact]
	public void ANewHighScoreIsSharedAfterTheRunBesideTheFriendsPictures() {
		// The wall ends the run with the first score counting as a new high score. The thumbnails
		// are sorted by text so their order on screen does not matter.
		Level.Start(() => {
			ZoeAndFriends();
			PlayerPrefs.SetInt("Tutorial", 1);
		});
		Game.Tap("FacebookButtonPopUp", 10);
		Level.Play(400);
		Level.Ahead<KillerWallScript>("Wall", 2f);
		Game.Frames(100);
		Game.Tap("CancelButton", 60);
		Game.Tap("CancelMissions", 60);
		int score = (int)ScoreManager.activeObject.currentScore;
		Assert.True(score > 0);
		Assert.Equal(score, ScoreManager.activeObject.highScore);
		Assert.Equal(new[] { "Ann Lee pics/ann.png", "Bob Ray pics/bob.png", "Zoe Doe pics/zoe.png" }, GameObject.Find("FriendThumbHolderGameOver").transform.Cast<Transform>()
			.Where(t => t.GetComponent<SingleUserScript>()).Select(t => t.FindChild("Name").GetComponent<TextMesh>().text + " " + t.GetComponent<SingleUserScript>().piclnk).OrderBy(t => t));
		Game.Tap("Share", 10);
		Assert.Equal(LanguageManager.newRecordText + " " + score, FB.lastFeed["linkCaption"]);
		Game.NoErrors();
	}
}
