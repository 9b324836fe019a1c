/*
 * Takes a floor segment out of play once it scrolls off the left of the screen. It tells the
 * camera's SpawnerScript first, then either parks the segment, inactive, under FloorManager for
 * reuse or destroys it. Reactivate walks the segment and every descendant, turning obstacle
 * effects, colliders and pressure pads back on.
 */
using UnityEngine;

public class FloorScript : MonoBehaviour {

	public enum TypeOfSet { FlatFlor, TunnelStart, TunnelContinue, TunnelEnd, RailStart, RailContinue, RaildEnd }
	public TypeOfSet typeOfSet;

	public float currentHeight;
	public float heightChange;
	public bool usePooling;

	public Transform start;
	public Transform end;

	public GameObject[] dailyBonusPosition;
	public GameObject[] cratePosition;
	public GameObject[] warpPosition;

	void Update() {
		// Viewport (0,0) is the world point at the camera's bottom-left, so this fires once the
		// segment's end is fully past the left edge.
		if (end.position.x < Camera.main.ViewportToWorldPoint(Vector3.zero).x) {
			Camera.main.GetComponent<SpawnerScript>().ResetedFloor(this);
			Reset("behind");
		}
	}

	public void Reset(string why) {
		// Pooling needs a FloorManager; without one the segment is destroyed even when usePooling
		// is set.
		if (usePooling && FloorManager.activeObject != null) {
			ClearSpots(dailyBonusPosition);
			ClearSpots(cratePosition);
			ClearSpots(warpPosition);
			transform.parent = FloorManager.activeObject.transform;
			transform.localPosition = Vector3.zero;
			gameObject.SetActive(false);
		} else {
			Destroy(gameObject);
		}
	}

	void ClearSpots(GameObject[] spots) {
		foreach (GameObject spot in spots) {
			for (int i = spot.transform.childCount - 1; i >= 0; i--) {
				Destroy(spot.transform.GetChild(i).gameObject);
			}
		}
	}

	public void Reactivate() {
		TurnOn(transform);
	}

	void TurnOn(Transform t) {
		ObsticleScript obsticle = t.GetComponent<ObsticleScript>();
		if (obsticle != null) {
			obsticle.activeEffect = true;
		}
		// Only obstacles, mission affectors and objects named WarpRings get their 2D collider
		// enabled again.
		if (obsticle != null || t.GetComponent<MissionAffectorScript>() != null || t.name == "WarpRings") {
			t.collider2D.enabled = true;
		}
		if (t.GetComponent<PreasurePadScript>() != null) {
			t.GetComponent<PreasurePadScript>().ReEnable();
		}
		foreach (Transform child in t) {
			TurnOn(child);
		}
	}
}
