using UnityEngine;
#if !UNITY_WEBPLAYER
using Parse;
#endif
using Facebook.MiniJSON;

public class KickHelp : MonoBehaviour {

	private Transform myTransform;
	private Transform parentTransform;

	void Awake(){
		myTransform = transform;
		parentTransform = myTransform.parent;
	}


	void KickEnd(){
		PlatformerCharacter2D.activeObject.KickEnd();
	}

	void AddSlideForce(){
		PlatformerCharacter2D.activeObject.AddSlideForce();
	}

	void EndedSlide(){
		PlatformerCharacter2D.activeObject.EndedSlide();
		PlatformerCharacter2D.activeObject.KickEnd();
	}

	void ResetCollidersAndStuff(){
		
		parentTransform.GetComponent<BoxCollider2D>().enabled = true;	
		parentTransform.GetComponent<CircleCollider2D>().enabled = true;
		parentTransform.rigidbody2D.gravityScale = 4;
		PlatformerCharacter2D.activeObject.ResetHangHash();
		Platformer2DUserControl.disableInput = false;
		CheckContinueHang();

		PlatformerCharacter2D.activeObject.KickEnd();
	}

	bool startHangWithoutEnd = false;
	void EndedHangDown(){
		startHangWithoutEnd = false;
		myTransform.localPosition = Vector3.zero;
		parentTransform.Translate(0.0f,-1.8522813f,0.0f);
		parentTransform.FindChild("holder").GetComponent<CircleCollider2D>().enabled = true;
		
		parentTransform.GetComponent<BoxCollider2D>().enabled = true;	
		parentTransform.GetComponent<CircleCollider2D>().enabled = true;
		parentTransform.rigidbody2D.gravityScale = 4;
		
		myTransform.Animator().SetBool("GettingDown",false);
		PlatformerCharacter2D.activeObject.hang = true;
		PlatformerCharacter2D.activeObject.ResetHangHash();
		Platformer2DUserControl.disableInput = false;
		CheckContinueHang();

		PlatformerCharacter2D.activeObject.KickEnd();
	}

	void HeadStartEndReEnableColider(){
		PlatformerCharacter2D.activeObject.HeadStartEndReEnableColider();
	}

	void CheckEndHang(){
		if(startHangWithoutEnd){
			Debug.Log("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA");
			ResetCollidersAndStuff();
		}
	}
	
	void StartHangDown(){
		startHangWithoutEnd = true;
		Invoke("CheckEndHang", 0.3f);
		Platformer2DUserControl.disableInput = true;
		myTransform.Animator().SetBool("GettingDown",true);
		parentTransform.rigidbody2D.gravityScale = 0;
		parentTransform.GetComponent<BoxCollider2D>().enabled = false;	
		parentTransform.GetComponent<CircleCollider2D>().enabled = false;

		PlatformerCharacter2D.activeObject.KickEnd();
	}

	void EndedHangUp(){
		myTransform.localPosition = Vector3.zero;
		parentTransform.rigidbody2D.gravityScale = 4;
		parentTransform.GetComponent<BoxCollider2D>().enabled = true;	
		parentTransform.GetComponent<CircleCollider2D>().enabled = true;
		myTransform.Animator().SetBool("ClimbingUp",false);

		parentTransform.GetComponent<PlatformerCharacter2D>().grinding = true;
		parentTransform.FindChild("grindParticle").particleSystem.Play();
		Platformer2DUserControl.disableInput = false;

		PlatformerCharacter2D.activeObject.KickEnd();
	}

	void StartHangUp(){
		Platformer2DUserControl.disableInput = true;
		myTransform.Animator().SetBool("GettingDown",false);
		Platformer2DUserControl.disableInput = true;
		parentTransform.FindChild("holder").GetComponent<CircleCollider2D>().enabled = false;
		myTransform.Animator().SetBool("ClimbingUp",true);

		transform.parent.Translate(0.0f,1.8522813f,0.0f);
		parentTransform.rigidbody2D.gravityScale = 0;
		parentTransform.GetComponent<BoxCollider2D>().enabled = false;	
		parentTransform.GetComponent<CircleCollider2D>().enabled = false;

		PlatformerCharacter2D.activeObject.KickEnd();
	}



	void RunSoundTrigger(){
		PlatformerCharacter2D.activeObject.RunFunction();
	}


	void LandSoundTrigger(){
		PlatformerCharacter2D.activeObject.LandFunction();
	}

	void CheckContinueHang(){
		if(PlatformerCharacter2D.activeObject.hang){
			parentTransform.FindChild("holder").GetComponent<HangEnd>().CheckHang();
		}
	}

}
