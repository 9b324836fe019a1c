/*
 * Handlers for the mission-completed menu animation: when it plays forward, one starts the sound
 * and particles, and the other fades the COMPLETED! child text and then calls ReadyMission on the
 * main camera's MenuScript.
 */
using UnityEngine;
using System.Collections;

public class MissionCompleteAnimEvent : MonoBehaviour {
	
	public ParticleSystem compleatedParticleSystem;
	
	void PlayParticle(){
		if(animation["MissionCompletedMenuAnimation"].speed > 0.0f){
			if(SoundManager.soundOn){
				SoundManager.activeObject.compleateMissionMenuSound.Play();
			}
			compleatedParticleSystem.Play();
		}
	}
	
	void EndedAnimation(){
		if(animation["MissionCompletedMenuAnimation"].speed > 0.0f){
			StartCoroutine("FadeOutComplet");		
		}
	}
	
	IEnumerator FadeOutComplet () {
		TextMesh compleated = transform.FindChild("COMPLETED!").TextMesh();
		yield return new WaitForSeconds(0.1f);
		// Alpha drops 0.005 per frame, so full opacity takes about 200 frames to fade.
		while(compleated.color.a > 0.0f){
			compleated.color = new Color(compleated.color.r,compleated.color.g,compleated.color.b,compleated.color.a-0.005f);
			yield return null;
			
		}
		Camera.main.gameObject.GetComponent<MenuScript>().ReadyMission();
	}
}
