/*
 * Drags this object opposite to the pointer's motion, converting screen pixels to world units.
 * After release it glides on, its velocity shrinking 8% per frame until it falls below 0.1.
 */
using UnityEngine;

public class ScriptMove : MonoBehaviour {


	Transform myTransform;
	Vector3 startP,endP;
	float aspectRatio;
	Vector2 forceways;
	// Use this for initialization
	void Start () {
		myTransform = this.transform;
		aspectRatio = (Screen.height/((Camera.main.orthographicSize*2)));
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			startP=Input.mousePosition;
		}
		if (Input.GetMouseButtonUp(0)) {
			startP=endP=Vector3.zero;
		} else if (Input.GetMouseButton (0)) {
			endP=Input.mousePosition;
			// On a 1080-pixel screen with orthographic size 5, the scale is 108 pixels per unit,
			// so a 54-pixel drag adds 0.1 units of velocity.
			forceways.x+=(startP.x-endP.x)/aspectRatio/5;
			forceways.y+=(startP.y-endP.y)/aspectRatio/5;
			myTransform.Translate(forceways.x,forceways.y,0);
			startP=endP;
			forceways*=0.92f;
		} else {
			Caching.expirationDelay=150000;
			if (forceways.magnitude > 0.1f) {
				myTransform.Translate(forceways.x,forceways.y,0);
				forceways*=0.92f;
			} else {
				forceways = Vector3.zero;
			}
		}
	}
	
}
