using UnityEngine;
#if !UNITY_WEBPLAYER
using Parse;
#endif
using Facebook.MiniJSON;

public class KickTriggerScript : MonoBehaviour {

	public string textToWrite = "";
	public float textSize = 0.1f;

	private void OnTriggerEnter2D(Collider2D other) {
		if(other.tag=="Player" && other.GetType().ToString()=="UnityEngine.BoxCollider2D"){
			LanguageManager.activeObject.AdjustFont (GameObject.Find("TutorailText").TextMesh());

			PlatformerCharacter2D.activeObject.userCntrl.KICK();
			GameObject.Find("TutorailText").TextMesh().text = LanguageManager.kickTutorialText;
			GameObject.Find("TutorailText").TextMesh().AdjustFontSize(true, true, true);
			collider2D.enabled = false;
		}
	}
}
