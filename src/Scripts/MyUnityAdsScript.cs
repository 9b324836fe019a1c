/*
 * Initializes Unity Ads in Awake when the platform supports it, then calls the Android-side
 * "startInit". PlayAVideo shows a paused Unity Ads video when one is ready. It revives the player
 * and hides the watch button only on a Finished result, and otherwise hands off to AdColonyOnExit.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using System;

public class MyUnityAdsScript : MonoBehaviour
{
		public static MyUnityAdsScript activeObject;
		static Action<ShowResult> dt;
		void Awake ()
		{
				activeObject = this;
				if (Advertisement.isSupported) {
						Advertisement.allowPrecache = true;
						Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
				} else {
						Debug.Log ("Platform not supported");
				}
		
				StartCoroutine ("WaitForAdMob");
		}

		IEnumerator WaitForAdMob ()
		{
				yield return new WaitForSeconds(1);
				float startTime = Time.time;
				// Waits one second, then polls each frame for up to six more seconds. "startInit"
				// is called whether or not initialization finished.
				while (!Advertisement.isInitialized && (startTime + 6) > Time.time) {
						yield return null;
				}
				AndroidExtension.CallMethod ("startInit");
		}


		public void PlayAVideo (bool CloseOnFinish)
		{
		
				if (Advertisement.isReady()) {
						
			ShowOptions options = new ShowOptions();
						options.pause = true;
						
						options.resultCallback= delegate(ShowResult result)
			{
				Debug.Log(result.ToString());
				if(result != ShowResult.Finished)
					return;
				Camera.main.GetComponent<CameraFollow>().ReviveAdColony();
				GameObject.Find ("WatchButton").SetActive(false);
			};
						Advertisement.Show (null, options);
				}
				else
				{
					AdColonyOnExit.activeObject.PlayAVideo(CloseOnFinish);
				}
		}
}
