/*
 * Starts the default animation when the renderer becomes visible.
 */
using UnityEngine;

public class Wr3xAttackScript : MonoBehaviour {

	public void OnBecameVisible() {
		animation.Play();
	}
}
