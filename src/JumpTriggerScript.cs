using UnityEngine;
#if !UNITY_WEBPLAYER
using Parse;
#endif
using Facebook.MiniJSON;

public class JumpTriggerScript : MonoBehaviour {

	public string textToWrite = "";

	private void OnTriggerEnter2D(Collider2D other) {


		if(other.tag=="Player" && other.GetType().ToString()=="UnityEngine.BoxCollider2D"){
			LanguageManager.activeObject.AdjustFont (GameObject.Find("TutorailText").TextMesh());

			if(PlatformerCharacter2D.activeObject.userCntrl.inAir){
				GameObject.Find("TutorailText").TextMesh().text = LanguageManager.jumpAirTutorialText;
			}else{
				GameObject.Find("TutorailText").TextMesh().text = LanguageManager.jumpTutorialText;
			}
			GameObject.Find("TutorailText").TextMesh().characterSize = 0.4f;
			GameObject.Find("TutorailText").TextMesh().AdjustFontSize(true, true, true);

			PlatformerCharacter2D.activeObject.userCntrl.JUMP();
			collider2D.enabled = false;
		}
	}
}
