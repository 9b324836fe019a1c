/*
 * Animates a loading label: a repeating timer cycles a dot suffix, and each frame shows the
 * localized loading text followed by that suffix.
 */
using UnityEngine;

public class LoadAnimScript : MonoBehaviour
{
	private string txt = string.Empty;

	void Start ()
	{
		LanguageManager.activeObject.AdjustFont (transform.TextMesh ());
		InvokeRepeating ("Funk", 0.3f, 0.61f);
	}

	private void Funk ()
	{
		if (txt == string.Empty) {
			txt = ".";
		} else if (txt == ".") {
			txt = ". .";
		} else if (txt == ". .") {
			txt = ". . .";
		} else if (txt == ". . .") {
			// After three dots the cycle restarts from an empty suffix.
			txt = string.Empty;
		}
	}

	void Update ()
	{
		transform.TextMesh ().text = LanguageManager.loadingText + " " + txt;
	}
}
