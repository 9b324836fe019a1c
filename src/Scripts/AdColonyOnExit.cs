/*
 * Plays an AdColony video and handles its end; Awake must run first to configure the zone and hook
 * OnVideoFinished. With closeOnFinish the app quits after the video, or at once when none is
 * available; otherwise a shown video calls CameraFollow.ReviveAdColony and hides WatchButton.
 */
using UnityEngine;

public class AdColonyOnExit : MonoBehaviour {
	public static AdColonyOnExit activeObject;
	const string zoneId = "YOUR_ADCOLONY_ZONE_ID";
	bool closeOnFinish;

	void Awake () {
		activeObject = this;
		AdColony.Configure("version:1.0,store:google", "YOUR_ADCOLONY_APP_ID", zoneId);
		AdColony.OnVideoFinished = OnVideoFinished;
	}

	public void PlayAVideo (bool closeOnFinish) {
		this.closeOnFinish = closeOnFinish;
		if (AdColony.IsVideoAvailable(zoneId)) {
			AdColony.ShowVideoAd(zoneId);
		} else if (closeOnFinish) {
			Application.Quit();
		}
	}

	void OnVideoFinished (bool shown) {
		if (closeOnFinish) {
			Application.Quit();
		} else if (shown) {
			Camera.main.GetComponent<CameraFollow>().ReviveAdColony();
			GameObject.Find("WatchButton").SetActive(false);
		}
	}
}
