/*
 * Holds one player's leaderboard entry: an ID, a display name, a picture URL, and all-time, weekly
 * and monthly score and total values. Its constructors each fill a different subset of these
 * fields, and the copy constructor duplicates all of them.
 */
using UnityEngine;
using Facebook;

public class GameUser {
	public int score;
	public int scoreWeek;
	public int scoreMonth;
	public int total;
	public int totalWeek;
	public int totalMonth;
	public string fbID;
	public string name;
	public string pictureURL;

	public GameUser()
	{
	}

	public GameUser (int scr,string id, string nm)
	{
		score = scr;
		fbID = id;
		name = nm;
	}

	public GameUser (int scr, int scrm,string id, string nm)
	{
		scoreMonth = scrm;
		score = scr;
		fbID = id;
		name = nm;
	}

	public GameUser (int scr, int scrm, int scrw,string id, string nm)
	{
		scoreMonth = scrm;
		scoreWeek = scrw;
		score = scr;
		fbID = id;
		name = nm;

	}

	public GameUser (string id, string nm)
	{
		fbID = id;
		name = nm;
	}
	
	public GameUser(int scr,string id,string nm, string pict){
		fbID=id;
		name=nm;
		score=scr;
		pictureURL=pict;
	}

	/// <summary>
	/// Copies all nine fields into a new object, so later changes to either instance do not affect
	/// the other.
	/// </summary>
	public GameUser(GameUser friend){
		fbID = friend.fbID;
		name = friend.name;
		score = friend.score;
		scoreWeek = friend.scoreWeek;
		scoreMonth = friend.scoreMonth;
		pictureURL= friend.pictureURL;
		total = friend.total;
		totalMonth = friend.totalMonth;
		totalWeek = friend.totalWeek;
	}

	public override string ToString ()
	{
		// Joins every field into one tab-separated line, with a trailing tab.
		return string.Concat ("Name: ",name,"\tId: ",fbID,"\tScore: ",score,"\tScoreMonth: ",scoreMonth,"\tScoreWeek: ",scoreWeek,"\tTotal: ",total,"\tTotalMonth: ",totalMonth,"\tTotalWeek: ",totalWeek,"\t");
	}
}
