/*
 * Ends the player's hang unless some collider tagged Rail overlaps this object's circle.
 */
using UnityEngine;

public class HangEnd : MonoBehaviour {

	public void CheckHang() {
		foreach (Collider2D rail in Physics2D.OverlapCircleAll(transform.position, GetComponent<CircleCollider2D>().radius)) {
			if (rail.tag == "Rail") {
				return;
			}
		}
		PlatformerCharacter2D.activeObject.StopHang();
	}
}
