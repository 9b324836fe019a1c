/*
 * When the player's box collider enters, this trigger makes the character slide and shows the
 * slide tutorial text.
 */
using UnityEngine;

public class SlideTriggerScript : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D other) {
		// Only the player's BoxCollider2D counts; other player collider types are ignored.
		if(other.tag == "Player" && other.GetType().ToString() == "UnityEngine.BoxCollider2D")
		{		
			collider2D.enabled = false;
			PlatformerCharacter2D.activeObject.userCntrl.SLIDE();
			LanguageManager.activeObject.AdjustFont(GameObject.Find("TutorailText").TextMesh());
			// Picks the airborne or grounded tutorial line from the character's state.
			if(PlatformerCharacter2D.activeObject.userCntrl.inAir){
				GameObject.Find("TutorailText").TextMesh().text = LanguageManager.slideAirTutorialText;
			}else{
				GameObject.Find("TutorailText").TextMesh().text = LanguageManager.slideTutorialText;
			}
			GameObject.Find("TutorailText").TextMesh().AdjustFontSize(true,true,true);
		}
	}
}
