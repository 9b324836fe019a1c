/*
 * Decides when the daily reward can be claimed, using the time from a web request. Between
 * requests, CountSecounds moves that time forward one second at a time. The last claim is stored
 * in PlayerPrefs under "LastDailyRewards" plus the user ID, and a claim becomes due 86401 seconds
 * after it. ChecklNotificationDailyRewards sets dailyReady when the claim is due, and otherwise
 * schedules itself to run again just after the due moment. ShowDailyRewards records the claim and
 * grants coins by a streak level from 1 to 5. GetWord loads or downloads the daily word. It all
 * depends on ServerManager.activeObject.userID being available from Start onward.
 */
using UnityEngine;
using System.Collections;
using System;

public class DailyManagerScript : MonoBehaviour {
    /// <summary>
    /// Holds the raw text of the last successful time response.
    /// </summary>
    public static string help;
    [HideInInspector]
    public int rewardsLevel;

    [HideInInspector]
    public string dailyWord;

	[HideInInspector]
	public int positionInDailyWord;
    /// <summary>
    /// Null while the server time is unknown or the request failed.
    /// </summary>
    public static DateTime? serverNow;
    public static bool dailyReady = false;
    public static DailyManagerScript activeObject;

    /// <summary>
    /// The wait between claims in seconds: one day plus one second.
    /// </summary>
    private int durationMultiPlicator = (86400 + 1);
    /// <summary>
    /// Returns a TimeSpan string. When dailyReady is set, it is the time since the claim became
    /// due; otherwise, it is the time left until it does. If no claim time is stored, the server
    /// time is saved and used as the claim time. A past due time also triggers
    /// ChecklNotificationDailyRewards.
    /// </summary>
    public string TimeTillNextDaily() {
        if(dailyReady){
            if (!serverNow.HasValue)
                return "N/A";
		
            DateTime lastLogin;
            if (!DateTime.TryParse(PlayerPrefs.GetString("LastDailyRewards" + ServerManager.activeObject.userID), out lastLogin)) {
                PlayerPrefs.SetString("LastDailyRewards" + ServerManager.activeObject.userID, serverNow.ToString());
                // If there is no variable stored (i.e.: this is the first login), use the server time.
                lastLogin = new DateTime(serverNow.Value.Ticks);
            }
            
            DateTime endTime = lastLogin.AddSeconds(1 * durationMultiPlicator);
            if (endTime < serverNow.Value) {
                ChecklNotificationDailyRewards();
 
            }
            return (serverNow.Value - endTime).ToString();
        }  else {
            if (!serverNow.HasValue)
                return "N/A";
		
            DateTime lastLogin;
            if (!DateTime.TryParse(PlayerPrefs.GetString("LastDailyRewards" + ServerManager.activeObject.userID), out lastLogin)) {
                PlayerPrefs.SetString("LastDailyRewards" + ServerManager.activeObject.userID, serverNow.ToString());
                // If there is no variable stored (i.e.: this is the first login), use the server time.
                lastLogin = new DateTime(serverNow.Value.Ticks);
            }
            
            DateTime endTime = lastLogin.AddSeconds(1 * durationMultiPlicator);
            if (endTime < serverNow.Value) {
           
                ChecklNotificationDailyRewards();
            }
            return (endTime - serverNow.Value).ToString();
        }
    }

    /// <summary>
    /// Fetches the server time and parses it with InvariantCulture. On a first run, the result also
    /// becomes the stored claim time. Whether the request succeeds or not, it ends by starting the
    /// one-second clock.
    /// </summary>
    IEnumerator CheckServerTime() {
        bool isInternet = true;
        if (isInternet) {

            WWW www = new WWW("http://api.example/SweetMania/webPLayer/timeNow.php");

            yield return www;

            if(string.IsNullOrEmpty(www.error)) {
                help = www.text;
                serverNow = DateTime.Parse(www.text,System.Globalization.CultureInfo.InvariantCulture);
				
                if(!PlayerPrefs.HasKey("LastDailyRewards" + ServerManager.activeObject.userID)){
                    PlayerPrefs.SetString("LastDailyRewards" + ServerManager.activeObject.userID, serverNow.ToString());
                    PlayerPrefs.Save();
                }
            } else {
                 serverNow = null;

            }
        }  else {
            serverNow = null;

        }
        // The clock is started by name so that OnApplicationPause can stop it with
        // StopCoroutine("CountSecounds") before fetching again.
        StartCoroutine("CountSecounds");
    }

    private void DateTimeNow()
    {
        StartCoroutine("CheckServerTime");
    }

    /// <summary>
    /// On resume, the local clock is stopped and the time is fetched again. DateTimeNow returns
    /// once the request begins, so serverNow still holds the older value here. That is why the
    /// readiness check waits two seconds in WaitToAllLoad.
    /// </summary>
    void OnApplicationPause(bool pauseStatus) {
        // Be sure not to come to any conclusions on startup, because we potentially don't know the time (website didn't load yet) 
        if (!pauseStatus && Time.realtimeSinceStartup > 1.0f) {
                StopCoroutine("CountSecounds");

            DateTimeNow();
            if (PlayerPrefs.HasKey("LastDailyRewards" + ServerManager.activeObject.userID)){
                StartCoroutine(WaitToAllLoad());
            }
            else{
                PlayerPrefs.SetString("LastDailyRewards" + ServerManager.activeObject.userID, serverNow.ToString());
                PlayerPrefs.Save();
            }
        }
    }
    
    IEnumerator WaitToAllLoad() {
        yield return new WaitForSeconds(2f);
        ChecklNotificationDailyRewards();

    }
    
    /// <summary>
    /// Runs until it is stopped, adding one second to serverNow after each one-second wait, and
    /// only while a time is known.
    /// </summary>
    IEnumerator CountSecounds() {
        while(true) {
            yield return new WaitForSeconds(1f);
            if (serverNow.HasValue)
                serverNow = serverNow.Value.AddSeconds(1);
        }
    }
    
    /// <summary>
    /// Does nothing without a server time. If the claim is past due, it sets dailyReady. Otherwise,
    /// it replaces any pending timer with a new one.
    /// </summary>
    void ChecklNotificationDailyRewards() {
        if (!serverNow.HasValue)
            return;

        int seconds = 1;
        DateTime lastLogin;
        if (!DateTime.TryParse(PlayerPrefs.GetString("LastDailyRewards" + ServerManager.activeObject.userID), out lastLogin)) {
            // If there is no variable stored (i.e.: this is the first login), use the server time.
            lastLogin = new DateTime(serverNow.Value.Ticks);
        }
             
        DateTime endTime = lastLogin.AddSeconds(1 * durationMultiPlicator);
        if (serverNow.Value > endTime) {
            dailyReady = true;
        } else {
            TimeSpan timeLeft = endTime - serverNow.Value;
            // Truncation drops the fraction, so the added second lands the recheck just after the
            // due time. For example, 3600.7 seconds left becomes 3600, the wait is 3601, and the
            // next check finds the claim ready.
            seconds = (int)timeLeft.TotalSeconds;
            
            StopCoroutine("ReciveNotificationDailyRewards");
            StartCoroutine("ReciveNotificationDailyRewards", seconds + 1);
        }
        
    }

    /// <summary>
    /// The previous claim time is read before it is overwritten, because the streak check below
    /// compares against it. If no server time is known, the device clock is used.
    /// </summary>
    public void ShowDailyRewards() {
   
        DateTime lastLogin;
        if (!DateTime.TryParse(PlayerPrefs.GetString("LastDailyRewards" + ServerManager.activeObject.userID), out lastLogin)) {
            lastLogin = DateTime.Now;
        }

        PlayerPrefs.SetString("LastDailyRewards" + ServerManager.activeObject.userID, (serverNow ?? DateTime.Now).ToString());
        PlayerPrefs.Save();
        // Asks the Android side to notify the player one claim interval from now.
        SendNotification("Your Daily Mission is Ready!!!!!",  1 * durationMultiPlicator);
        dailyReady = false;
        Debug.Log("??????????????????????????????????????  ShowDailyRewards");
        if (PlayerPrefs.HasKey("DailyRewadsLevel" + ServerManager.activeObject.userID)){
			rewardsLevel = PlayerPrefs.GetInt("DailyRewadsLevel" + ServerManager.activeObject.userID);
		}
		rewardsLevel += 1;
        MissionManager.activeObject.CheckMission("daily",1);
        
        DateTime? currDate = serverNow;
        // The streak goes back to 1 if the previous claim was more than two days before the
        // current server time. Otherwise, it is capped at 5. For example, a stored level of 4
        // becomes 5, and then stays 5 on later claims.
        if(currDate.HasValue && lastLogin.AddDays(2) < currDate.Value) {
			rewardsLevel = 1;	
		} else if (rewardsLevel >= 5) {
			rewardsLevel = 5;	
		}

		PlayerPrefs.SetInt("DailyRewadsLevel" + ServerManager.activeObject.userID, rewardsLevel);
		PlayerPrefs.Save();

		// Pays 200 coins per level, from 200 up to 1000.
		CoinManager.activeObject.AddCoins(rewardsLevel * 200);
    }
    
    IEnumerator ReciveNotificationDailyRewards(int secDuration) {
        yield return new WaitForSeconds(secDuration);
        ChecklNotificationDailyRewards();
    }
    /// <summary>
    /// Calls sendNotification(text, seconds, id) on the current Unity activity through JNI, always
    /// with the same id. Any exception is caught and only logged, so the caller continues.
    /// </summary>
    public void SendNotification(string text, int secDuration) {

        try {
            int newId = 1112332;
            using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                    jo.Call("sendNotification", text, secDuration, newId);
                }
                
            }
        } catch {
            Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! ERROR Saljem notifikaciju: " + text + " - za period: " + secDuration + " s");
        }


    }

    /// <summary>
    /// Returns the server time moved to the next given weekday, always 1 to 7 days ahead. From
    /// Wednesday (3) to Monday (1), the target becomes 8, so 5 days are added. The same weekday
    /// gives 7. It needs serverNow to have a value.
    /// </summary>
    private DateTime Next(DayOfWeek dayOfWeek) {
        int start = (int)serverNow.Value.DayOfWeek;
        int target = (int)dayOfWeek;
        if (target <= start)
            target += 7;
        return serverNow.Value.AddDays(target - start);
    }

	/// <summary>
	/// The readiness check runs here only when a claim time exists and no "autoLogin" key is
	/// stored. A missing level key reads as 0.
	/// </summary>
	void Start () {
        activeObject = this;
        DateTimeNow();
		if(PlayerPrefs.HasKey("LastDailyRewards" + ServerManager.activeObject.userID) && !PlayerPrefs.HasKey("autoLogin")){
			ChecklNotificationDailyRewards();
		}
	    rewardsLevel = PlayerPrefs.GetInt("DailyRewadsLevel" + ServerManager.activeObject.userID);
		StartCoroutine("GetWord");
	}
	
	/// <summary>
	/// Waits one frame and starts from the word "Daily". A saved word and position are loaded and
	/// written back. A new word is downloaded when no word is saved, or when the stored claim time
	/// is over a day behind the server time; in that case, the claim time is also reset to now. On
	/// a request error, the current word is kept.
	/// </summary>
	IEnumerator GetWord() {
		yield return null;
		dailyWord = "Daily";
		if(PlayerPrefs.HasKey("DailyWord")){
			dailyWord = PlayerPrefs.GetString("DailyWord");
			positionInDailyWord = PlayerPrefs.GetInt("positionInDailyWord");
			PlayerPrefs.SetString("DailyWord", dailyWord);
			PlayerPrefs.SetInt("positionInDailyWord", positionInDailyWord);
			PlayerPrefs.Save();
			
			DateTime notyfDate;
			if (!DateTime.TryParse(PlayerPrefs.GetString("LastDailyRewards" + ServerManager.activeObject.userID), out notyfDate)) {
                notyfDate = DateTime.Now;
            }
			
			if(serverNow.HasValue && notyfDate.AddDays(1) < serverNow.Value) {
				PlayerPrefs.SetString("LastDailyRewards" + ServerManager.activeObject.userID, serverNow.ToString());
	            WWW www = new WWW("http://api.example/SweetMania/webPLayer/words.txt");
		        yield return www;
		        if(!string.IsNullOrEmpty(www.error))
		            yield break;
		
		        // The list is split on newlines. A random line is picked and trimmed, and the
		        // position restarts at 0.
		        string[] helpStringArray = www.text.Split('\n');
		        dailyWord = helpStringArray[UnityEngine.Random.Range(0,helpStringArray.Length)].Trim();
		        positionInDailyWord = 0;
		        Debug.Log("AAAAAAAAAAAAAAAAAA");
		        PlayerPrefs.SetString("DailyWord", dailyWord);
		        PlayerPrefs.SetInt("positionInDailyWord", positionInDailyWord);
		        PlayerPrefs.Save();
			}
		} else {
			WWW www = new WWW("http://api.example/SweetMania/webPLayer/words.txt");
	        yield return www;
	        if(!string.IsNullOrEmpty(www.error))
	            yield break;
		
			string[] helpStringArray = www.text.Split('\n');
	        dailyWord = helpStringArray[UnityEngine.Random.Range(0,helpStringArray.Length)].Trim();
	        positionInDailyWord = 0;
	        Debug.Log("AAAAAAAAAAAAAAAAAA");
	        PlayerPrefs.SetString("DailyWord", dailyWord);
	        PlayerPrefs.SetInt("positionInDailyWord", positionInDailyWord);
	        PlayerPrefs.Save();
		}
	}
}
