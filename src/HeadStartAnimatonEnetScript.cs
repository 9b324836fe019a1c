using UnityEngine;
#if !UNITY_WEBPLAYER
using Parse;
#endif
using Facebook.MiniJSON;
public class HeadStartAnimatonEnetScript : MonoBehaviour {

	private void EndedHeadStart(){
		Destroy(GameObject.Find("F1-5000cA1"), 2.0f);
	}
}
