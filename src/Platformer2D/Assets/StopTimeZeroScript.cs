/*
 * Disables its own trigger on the player's first box-collider contact, so TimeZero is called once.
 */
using UnityEngine;

public class StopTimeZeroScript : MonoBehaviour
{
	void OnTriggerEnter2D(Collider2D other)              
	{
		if(other.tag == "Player" && other.GetType().ToString() == "UnityEngine.BoxCollider2D"){
		    this.collider2D.enabled =false;
		    PlatformerCharacter2D.activeObject.userCntrl.TimeZero();
		}
	}
}
