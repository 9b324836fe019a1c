/*
 * Freezes this box's animation, plays its particle child, and through the main camera's MenuScript
 * readies a mission, or hides mission texts.
 */
using UnityEngine;

public class MysteryBoxScript : MonoBehaviour 
{
	void PauseAnimation()
	{
		transform.Animator().speed = 0;
	}
	
	void MissionOnSpot()
	{
		// Boxes named Upgrades skip the mission.
		if(name != "Upgrades")
		{
			Camera.main.GetComponent<MenuScript>().ReadyMission();
		}
	}
	
	void PlayParticle()
	{
		transform.FindChild("HexParticle").particleSystem.Play();
	}
	
	
	void TurnTextOff()
	{
		GameObject.Find ("mission1").transform.GetChild(1).renderer.enabled = false;
		GameObject.Find ("mission2").transform.GetChild(1).renderer.enabled = false;
		GameObject.Find ("mission3").transform.GetChild(1).renderer.enabled = false;
	}
}
