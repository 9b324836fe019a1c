// Stands in for the Facebook Unity SDK's FB: signs in the account the host gives it and answers the Graph paths the game asks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Facebook;

public delegate void InitDelegate();
public delegate void FacebookDelegate(FBResult result);

public class FBAccount {
	public string id, firstName, name, picture;
	public List<FBAccount> friends = new List<FBAccount>();

	public FBAccount(string id, string firstName, string name = null, string picture = null) {
		this.id = id; this.firstName = firstName; this.name = name ?? firstName; this.picture = picture;
	}

	public FBAccount Friend(string id, string name, string picture = null) {
		friends.Add(new FBAccount(id, name.Split(' ')[0], name, picture));
		return this;
	}
}

public static class FB {
	public static FBAccount account;
	public static Dictionary<string, object> lastAppRequest, lastFeed;
	static FBAccount user;
	static int posts;

	public static bool IsInitialized { get; private set; }
	public static bool IsLoggedIn { get { return user != null; } }
	public static string UserId { get { return user != null ? user.id : string.Empty; } }

	public static void Clear() {
		account = null; user = null; lastAppRequest = lastFeed = null; IsInitialized = false;
	}

	public static void Init(InitDelegate onInitComplete) {
		IsInitialized = true;
		if (onInitComplete != null) onInitComplete();
	}

	/// <summary>
	/// Signs in whatever account the host set, at once and with no dialog, where the real SDK
	/// answers only after the user acts; a null account gives an error result here.
	/// </summary>
	public static void Login(string scope = "", FacebookDelegate callback = null) {
		user = account;
		if (user == null) Answer(callback, null, "Login failed: no account");
		else Answer(callback, Json(new Dictionary<string, object> { { "is_logged_in", true }, { "user_id", user.id }, { "granted_scopes", scope } }), null);
	}

	public static void Logout() {
		user = null;
	}

	public static void AppRequest(string message, string[] to = null, string data = "", string title = "", FacebookDelegate callback = null) {
		if (user == null) { Answer(callback, null, "Not logged in"); return; }
		lastAppRequest = new Dictionary<string, object> { { "message", message }, { "to", to ?? new string[0] }, { "data", data }, { "title", title } };
		Answer(callback, Json(new Dictionary<string, object> { { "request", "request" + ++posts }, { "to", to ?? new string[0] } }), null);
	}

	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "", FacebookDelegate callback = null) {
		if (user == null) { Answer(callback, null, "Not logged in"); return; }
		lastFeed = new Dictionary<string, object> { { "toId", toId }, { "link", link }, { "linkName", linkName }, { "linkCaption", linkCaption }, { "linkDescription", linkDescription }, { "picture", picture } };
		Answer(callback, Json(new Dictionary<string, object> { { "id", user.id + "_" + ++posts } }), null);
	}

	/// <summary>
	/// Only the user or a friend by id, and their friends or picture, are answered. The fields and
	/// limit in the query are ignored, so every reply carries id, first_name, name and the picture
	/// when set, where Graph returns only the requested fields.
	/// </summary>
	public static void API(string query, HttpMethod method, FacebookDelegate callback) {
		if (user == null) { Answer(callback, null, "An active access token must be used"); return; }
		string[] path = query.Split('?')[0].Trim('/').Split('/');
		FBAccount who = path[0] == "me" ? user : new[] { user }.Concat(user.friends).FirstOrDefault(p => p.id == path[0]);
		if (who == null || path.Length > 2) { Answer(callback, null, "Unsupported path " + query); return; }
		if (path.Length == 1) { Answer(callback, Json(Person(who)), null); return; }
		if (path[1] == "friends" && who == user) {
			Answer(callback, Json(new Dictionary<string, object> { { "data", user.friends.Select(Person).ToList() }, { "summary", new Dictionary<string, object> { { "total_count", user.friends.Count } } } }), null);
		} else if (path[1] == "picture" && who.picture != null) {
			Answer(callback, Json(Picture(who)), null);
		} else {
			Answer(callback, null, "Unsupported path " + query);
		}
	}

	static Dictionary<string, object> Person(FBAccount p) {
		Dictionary<string, object> d = new Dictionary<string, object> { { "id", p.id }, { "first_name", p.firstName }, { "name", p.name } };
		if (p.picture != null) d["picture"] = Picture(p);
		return d;
	}

	static Dictionary<string, object> Picture(FBAccount p) {
		return new Dictionary<string, object> { { "data", new Dictionary<string, object> { { "url", p.picture }, { "is_silhouette", false } } } };
	}

	static string Json(object o) {
		return JsonSerializer.Serialize(o);
	}

	static void Answer(FacebookDelegate callback, string text, string error) {
		if (callback != null) callback(new FBResult(text, error));
	}
}
