/*
 * Animation-event handlers keyed to clip direction: forward play activates the bars, reverse play
 * re-enables the collider.
 */
using UnityEngine;

public class ShieldMachineHelperScript : MonoBehaviour {
	
	
	void TurnBarsOn(){
		if(animation["ButtonShieldActivated"].speed >0){
			PlatformerCharacter2D.activeObject.ActivateBars();
		}
	}
	void ActivateColider(){
		if(animation["ButtonShieldActivated 2"].speed <0){
			collider.enabled = true;
		}
	}
}
