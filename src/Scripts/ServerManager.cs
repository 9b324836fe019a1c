/*
 * Links the player to Facebook and to a GameUser record in Parse, and loads friend scores and
 * leaderboards. Awake initializes Facebook, and a login saved in PlayerPrefs starts again on its
 * own. LoginRoutine waits for init and for the login answer, reads the profile through Graph and
 * finds or creates the GameUser row by Facebook id. It then saves progress and loads friends and
 * six boards as separate coroutines, each polling its Parse task once per frame. Weekly and
 * monthly figures count only while the stored week or month key matches the current UTC period, so
 * values from an older period read as zero.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Facebook;
using Facebook.MiniJSON;
using Parse;

public class ServerManager : MonoBehaviour {

	public static ServerManager activeObject;
	public static int scene;
	/// <summary>
	/// Raised after the friend list is rebuilt.
	/// </summary>
	public static event EventHandler friendScoreUpdated;

	public string userID = string.Empty;
	public string firstName = string.Empty;
	public bool loginInProgres;
	public GameUser playerUser;
	/// <summary>
	/// Maps a Facebook id to a GameUser for each friend who has a record; it is null until loaded
	/// and again after logout.
	/// </summary>
	public Dictionary<string, GameUser> fbFriendListAT;
	/// <summary>
	/// Each array holds up to 25 rows and is replaced whole when its query succeeds; a failed query
	/// leaves it unchanged.
	/// </summary>
	public GameUser[] highScoreUserWeek, highScoreUserMonth, highScoreUserAllTime, totalUserWeek, totalUserMonth, totalUserAllTime;

	const string pageURL = "https://www.facebook.com/robotico";
	/// <summary>
	/// The player's Parse row; progress writes go through it, so nothing is saved until a login
	/// succeeds.
	/// </summary>
	ParseObject playerObject;

	void Awake() {
		activeObject = this;
		FB.Init(OnInitComplete);
	}

	void OnInitComplete() {
		if (PlayerPrefs.HasKey("autoLogin")) {
			Login(string.Empty);
		}
	}

	public void Login(string scope) {
		// A second call while a login is running is dropped; LoginRoutine clears the flag on its
		// failure exit and at the end of a successful setup.
		if (loginInProgres) {
			return;
		}
		loginInProgres = true;
		// An empty scope asks for the default profile and friends permissions.
		StartCoroutine(LoginRoutine(scope == string.Empty ? "public_profile,user_friends" : scope));
	}

	IEnumerator LoginRoutine(string scope) {
		yield return null;
		while (!FB.IsInitialized) {
			yield return null;
		}
		FBResult login = null;
		// The lambda stores the answer and the loop below polls each frame until it arrives.
		FB.Login(scope, result => login = result);
		while (login == null) {
			yield return null;
		}
		Dictionary<string, object> me = null;
		if (login.Error == null && FB.IsLoggedIn) {
			yield return StartCoroutine(Graph("me?fields=id,first_name,name,picture", answer => me = answer));
		}
		Task<ParseObject> find = null;
		if (me != null) {
			find = ParseObject.GetQuery("GameUser").WhereEqualTo("fbID", FB.UserId).FirstOrDefaultAsync();
			while (!find.IsCompleted) {
				yield return null;
			}
		}
		// find stays null when the login or the profile request failed, so this one check covers
		// Facebook failures and a faulted Parse query alike.
		if (find == null || find.IsFaulted) {
			FB.Logout();
			loginInProgres = false;
			if (SystemMessaging.Show) {
				SystemMessaging.Show.RegularMessage("Facebook login failed");
			}
			yield break;
		}
		userID = FB.UserId;
		firstName = me["first_name"].ToString();
		// With no existing row a new GameUser object is made; UpdateUserProgress saves it.
		playerObject = find.Result ?? new ParseObject("GameUser");
		playerObject["fbID"] = userID;
		playerObject["name"] = me["name"].ToString();
		playerObject["pictureURL"] = PictureOf(me);
		playerUser = ToGameUser(playerObject);
		// loginGift grants the login coins once per record and is stored by the save inside
		// UpdateUserProgress.
		if (!playerObject.ContainsKey("loginGift")) {
			playerObject["loginGift"] = true;
			CoinManager.activeObject.AddCoins(CoinManager.facbookLoginGain);
		}
		// Score 0 leaves the bests unchanged but clears stale week and month values and writes the
		// current period keys and coin count.
		UpdateUserProgress();
		PlayerPrefs.SetInt("autoLogin", 1);
		PlayerPrefs.Save();
		GetFriendsIDThatPlayTheGame();
		GetHighScores();
		loginInProgres = false;
		if (MenuScript.activeObject) {
			MenuScript.activeObject.JustLoggedIn();
			MenuScript.activeObject.SetPlayerIcon();
		}
		StartCoroutine(CheckDaily());
	}

	IEnumerator CheckDaily() {
		while (!DailyManagerScript.activeObject || !DailyManagerScript.serverNow.HasValue) {
			yield return null;
		}
		DailyManagerScript.activeObject.SendMessage("ChecklNotificationDailyRewards", SendMessageOptions.DontRequireReceiver);
	}

	public void LogOut() {
		FB.Logout();
		PlayerPrefs.DeleteKey("autoLogin");
		PlayerPrefs.Save();
		userID = firstName = string.Empty;
		playerUser = null;
		playerObject = null;
		fbFriendListAT = null;
		if (MenuScript.activeObject) {
			MenuScript.activeObject.SetPlayerIcon();
		}
	}

	public void GetFriendsIDThatPlayTheGame() {
		if (FB.IsLoggedIn) {
			StartCoroutine(Friends());
		}
	}

	IEnumerator Friends() {
		Dictionary<string, object> answer = null;
		yield return StartCoroutine(Graph("me/friends?fields=id,name,picture&limit=1000", result => answer = result));
		if (answer == null) {
			yield break;
		}
		Dictionary<string, string> pictures = new Dictionary<string, string>();
		// Graph lists the friends under "data"; each id maps to its picture URL, or to an empty
		// string if it has none.
		foreach (Dictionary<string, object> friend in ((List<object>)answer["data"]).Cast<Dictionary<string, object>>()) {
			pictures[friend["id"].ToString()] = PictureOf(friend);
		}
		Task<IEnumerable<ParseObject>> find = ParseObject.GetQuery("GameUser").WhereContainedIn("fbID", pictures.Keys).Limit(1000).FindAsync();
		while (!find.IsCompleted) {
			yield return null;
		}
		// A logout while the query runs throws the result away.
		if (find.IsFaulted || !FB.IsLoggedIn) {
			yield break;
		}
		Dictionary<string, GameUser> friends = new Dictionary<string, GameUser>();
		foreach (ParseObject o in find.Result) {
			GameUser friend = ToGameUser(o);
			// When Facebook gave no picture, the URL stored in Parse is kept.
			if (pictures[friend.fbID] != string.Empty) {
				friend.pictureURL = pictures[friend.fbID];
			}
			friends[friend.fbID] = friend;
		}
		fbFriendListAT = friends;
		// i runs from 0 up to Count inclusive, so 3 friends raise the event 4 times; with no
		// subscriber it is not raised at all.
		for (int i = 0; i <= friends.Count && friendScoreUpdated != null; i++) {
			friendScoreUpdated(this, EventArgs.Empty);
		}
	}

	public void GetHighScores() {
		// The six queries run at once, and their arrays fill in whatever order they finish.
		StartCoroutine(Board("scoreWeek", "week", WeekNow(), users => highScoreUserWeek = users));
		StartCoroutine(Board("scoreMonth", "month", MonthNow(), users => highScoreUserMonth = users));
		StartCoroutine(Board("score", null, 0, users => highScoreUserAllTime = users));
		StartCoroutine(Board("totalWeek", "week", WeekNow(), users => totalUserWeek = users));
		StartCoroutine(Board("totalMonth", "month", MonthNow(), users => totalUserMonth = users));
		StartCoroutine(Board("total", null, 0, users => totalUserAllTime = users));
	}

	/// <summary>
	/// period is the stored key to filter on; all-time boards pass null, so no filter is added and
	/// number is unused.
	/// </summary>
	IEnumerator Board(string field, string period, int number, Action<GameUser[]> done) {
		ParseQuery<ParseObject> query = ParseObject.GetQuery("GameUser");
		if (period != null) {
			query = query.WhereEqualTo(period, number);
		}
		Task<IEnumerable<ParseObject>> find = query.OrderByDescending(field).Limit(25).FindAsync();
		while (!find.IsCompleted) {
			yield return null;
		}
		if (!find.IsFaulted) {
			done(find.Result.Select(o => ToGameUser(o)).ToArray());
		}
	}

	public void UpdateUserProgress() {
		UpdateProgressFunk(0);
	}

	public void UpdateProgressFunk(int score) {
		if (!FB.IsLoggedIn || playerObject == null) {
			return;
		}
		// Field gives 0 for a missing key, which never equals a period key, so a new row starts
		// its period values at zero.
		if (Field<int>(playerObject, "week") != WeekNow()) {
			playerUser.scoreWeek = playerUser.totalWeek = 0;
		}
		if (Field<int>(playerObject, "month") != MonthNow()) {
			playerUser.scoreMonth = playerUser.totalMonth = 0;
		}
		// Bests take the maximum and totals add the run: with a stored best of 500 and a run of
		// 300, score stays 500 and each total grows by 300.
		playerUser.score = Math.Max(playerUser.score, score);
		playerUser.scoreWeek = Math.Max(playerUser.scoreWeek, score);
		playerUser.scoreMonth = Math.Max(playerUser.scoreMonth, score);
		playerUser.total += score;
		playerUser.totalWeek += score;
		playerUser.totalMonth += score;
		playerObject["score"] = playerUser.score;
		playerObject["scoreWeek"] = playerUser.scoreWeek;
		playerObject["scoreMonth"] = playerUser.scoreMonth;
		playerObject["total"] = playerUser.total;
		playerObject["totalWeek"] = playerUser.totalWeek;
		playerObject["totalMonth"] = playerUser.totalMonth;
		playerObject["week"] = WeekNow();
		playerObject["month"] = MonthNow();
		playerObject["coins"] = CoinManager.coins;
		// The save is not awaited, so a failure is not reported here.
		playerObject.SaveAsync();
	}

	public void Invite() {
		FB.AppRequest(message: "Come and run with me in Robotico!", title: "Robotico");
	}

	public void ShareAppNewHighScore(int score) {
		FB.Feed(link: pageURL, linkName: "Robotico", linkCaption: LanguageManager.newRecordText + " " + score, linkDescription: "I scored " + score + " in Robotico. Can you beat it?");
	}

	public void LikeFBPage() {
		Application.OpenURL(pageURL);
	}

	public void StartGetDeadTexture() {
		// Stopping first keeps at most one string-started GetDeadTexture running.
		StopCoroutine("GetDeadTexture");
		StartCoroutine("GetDeadTexture");
	}

	public void StopGetDeadTexture() {
		StopCoroutine("GetDeadTexture");
	}

	IEnumerator GetDeadTexture() {
		DeadPlayerScript dead = FindObjectsOfType<DeadPlayerScript>().FirstOrDefault();
		if (dead == null || dead.deadPlayer == null) {
			yield break;
		}
		// With no URL the "pic" texture from Resources is shown.
		if (string.IsNullOrEmpty(dead.deadPlayer.pictureURL)) {
			dead.plPic.material.mainTexture = Resources.Load<Texture2D>("pic");
			yield break;
		}
		WWW www = new WWW(dead.deadPlayer.pictureURL);
		yield return www;
		// A failed download leaves the current texture in place.
		if (string.IsNullOrEmpty(www.error)) {
			dead.plPic.material.mainTexture = www.texture;
		}
	}

	IEnumerator Graph(string path, Action<Dictionary<string, object>> done) {
		FBResult result = null;
		FB.API(path, HttpMethod.GET, answer => result = answer);
		while (result == null) {
			yield return null;
		}
		// A Facebook error, or JSON that is not an object, gives the caller null.
		done(result.Error == null ? Json.Deserialize(result.Text) as Dictionary<string, object> : null);
	}

	GameUser ToGameUser(ParseObject o) {
		// A missing picture URL becomes an empty string; other missing fields take defaults from
		// Field.
		GameUser user = new GameUser(Field<int>(o, "score"), Field<string>(o, "fbID"), Field<string>(o, "name"), Field<string>(o, "pictureURL") ?? string.Empty);
		user.total = Field<int>(o, "total");
		// Week and month values are copied only when their stored period is the current one.
		if (Field<int>(o, "week") == WeekNow()) {
			user.scoreWeek = Field<int>(o, "scoreWeek");
			user.totalWeek = Field<int>(o, "totalWeek");
		}
		if (Field<int>(o, "month") == MonthNow()) {
			user.scoreMonth = Field<int>(o, "scoreMonth");
			user.totalMonth = Field<int>(o, "totalMonth");
		}
		return user;
	}

	static T Field<T>(ParseObject o, string key) {
		// A missing key gives default(T): 0 for int, null for string.
		return o.ContainsKey(key) ? o.Get<T>(key) : default(T);
	}

	static string PictureOf(Dictionary<string, object> user) {
		if (!user.ContainsKey("picture")) {
			return string.Empty;
		}
		// Expects Graph's picture, data, url nesting; any other shape throws.
		return ((Dictionary<string, object>)((Dictionary<string, object>)user["picture"])["data"])["url"].ToString();
	}

	static int WeekNow() {
		DateTime now = DateTime.UtcNow;
		// Packs ISO year and week as year*100+week, so days early in January that fall in the
		// previous ISO year's last week keep that earlier year.
		return ISOWeek.GetYear(now) * 100 + ISOWeek.GetWeekOfYear(now);
	}

	static int MonthNow() {
		DateTime now = DateTime.UtcNow;
		// Packs year*100+month in UTC, so the month changes at UTC midnight rather than local
		// midnight.
		return now.Year * 100 + now.Month;
	}
}
