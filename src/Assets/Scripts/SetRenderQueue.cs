/*
 * Applies the configured render queue to this renderer's material on Awake.
 */
using UnityEngine;

public class SetRenderQueue : MonoBehaviour {

	public int renderQueue = 2000;
	// Use this for initialization
	public void Awake () {
		renderer.material.renderQueue = renderQueue;
	}
	
	void funk() {
		foreach (Material m in renderer.sharedMaterials) {
			m.renderQueue = renderQueue;
		}
	}
}
