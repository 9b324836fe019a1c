/*
 * Keeps the last awakened instance as activeObject and returns the first child whose name, without
 * "(Clone)", matches, else null.
 */
using UnityEngine;

public class FloorManager : MonoBehaviour {

	public static FloorManager activeObject;

	void Awake() {
		activeObject = this;
	}

	public GameObject FindFloor(string floorName) {
		foreach (Transform t in transform) {
			if (t.name.Replace("(Clone)", "") == floorName) {
				return t.gameObject;
			}
		}
		return null;
	}
}
