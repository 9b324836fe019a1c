/*
 * Calls a named no-argument Java method on the current Unity Android activity and returns its
 * boolean result.
 */
using UnityEngine;

public static class AndroidExtension {
	public static bool CallMethod(string name) {
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				return jo.Call<bool>(name);
			}
		}
	}
}
