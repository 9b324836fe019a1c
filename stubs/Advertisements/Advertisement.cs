// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad is filled unless a test sets Advertisement.filled; a filled ad finishes at once.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public bool pause { get; set; }
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement {
		public static bool filled;
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }
		public static bool allowPrecache { get; set; }

		public static void Initialize(string appId, bool testMode) {
			isInitialized = true;
		}

		public static bool isReady() {
			return isInitialized && filled;
		}

		public static void Show(string zoneId, ShowOptions options) {
			ShowResult result = isReady() ? ShowResult.Finished : ShowResult.Failed;
			if (options != null && options.resultCallback != null) options.resultCallback(result);
		}
	}
}
