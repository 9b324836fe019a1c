/*
 * When MenuScript.loadingOut is set, plays Spawn on RobotHolder's first child, then asynchronously
 * loads scene 0 one second later.
 */
using UnityEngine;

public class LoadingAnimEvent : MonoBehaviour
{
	void StartLoad ()
	{
		if (MenuScript.loadingOut) {
			StartCoroutine (GameObject.Find ("RobotHolder").transform.GetChild (0).animation.Play ("Spawn", false, what => {
			}));
			Invoke ("Wait", 1f);
		}
	}

	void Wait ()
	{
		Application.LoadLevelAsync (0);
	}
}
