using UnityEngine;
#if !UNITY_WEBPLAYER
using Parse;
#endif
using Facebook.MiniJSON;

public class KillerWallScript : ObsticleScript {

	private void OnTriggerEnter2D(Collider2D other){
		if(activeEffect){
			if(other.name=="Shield"){
				collider2D.enabled = false;
				PlatformerCharacter2D.activeObject.StopShield(false);
			}else if(other.tag=="Player"){
				collider2D.enabled = false;
				PlatformerCharacter2D.activeObject.FullHit(gameObject);
				activeEffect = false;
			}
		}
	}
}
