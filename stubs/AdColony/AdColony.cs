// Stand-in for the AdColony Unity plug-in: no video is filled unless a test sets AdColony.filled; a filled video finishes at once.
using System;

public static class AdColony {
	public delegate void VideoFinishedDelegate(bool ad_shown);
	public static VideoFinishedDelegate OnVideoFinished;
	public static bool filled;
	static string[] zones = new string[0];

	public static void Configure(string app_version, string app_id, params string[] zone_ids) {
		zones = zone_ids;
	}

	public static bool IsVideoAvailable(string zone_id) {
		return filled && Array.IndexOf(zones, zone_id) >= 0;
	}

	public static bool ShowVideoAd(string zone_id) {
		if (!IsVideoAvailable(zone_id)) return false;
		if (OnVideoFinished != null) OnVideoFinished(true);
		return true;
	}
}
