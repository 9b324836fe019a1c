using UnityEngine;
#if !UNITY_WEBPLAYER
using Parse;
#endif
using Facebook.MiniJSON;

public class IntroAnimScript : MonoBehaviour {

	public ParticleSystem particle1;
	public ParticleSystem particle11;
	public ParticleSystem particle2;
	public ParticleSystem particle3;
	public ParticleSystem particle33;
	public ParticleSystem particle4;

	private void PlayParticle1(){
		particle1.Emit(7);
		particle11.Emit(50);
	}
	private void PlayParticle2(){
		particle2.Emit(50);
	}
	private void PlayParticle3(){
		particle3.Emit(200);
		particle33.Emit(400);
		
		GameObject.Find("Ekran se pali").animation["Ekran se pali do pola drugi deo"].speed = -1; 
		GameObject.Find("Ekran se pali").animation["Ekran se pali do pola drugi deo"].normalizedTime = 1;
		GameObject.Find("Ekran se pali").animation.Play("Ekran se pali do pola drugi deo");
	}
	private void PlayParticle4(){
		particle4.Emit(2);
	}
}
