/*
 * Animation event that, only when FB.IsLoggedIn is true, shows the share label and button and
 * makes the button clickable.
 */
using UnityEngine;

public class ShareButtonAnimEvent : MonoBehaviour {
	

	
	void TurnButtonOn() {
		if(FB.IsLoggedIn){
			GameObject.Find("ShareText").TextMesh().text = LanguageManager.shareText;
			GameObject.Find("ShareText").renderer.enabled = true;
			GameObject.Find("Share").renderer.enabled = true;
			GameObject.Find("Share").collider.enabled = true;
		}
		
	}
}
