/*
 * Moves a background layer with the main camera each LateUpdate by the camera's per-frame movement
 * scaled by movmentRatio. When the layer trails the camera, it jumps ahead by translateByX.
 */
using UnityEngine;

public class PomerajPlanaScript : MonoBehaviour
{
	public float xOffsetFromCamera;
	public Vector3 movmentRatio;		
	public float translateByX = 300;

	CameraFollow cameraPos;
	bool wait;

	Transform myTransform;
	float x;
	float y;
	float z;

	// Use this for initialization
	void Start () {
		myTransform = this.transform;
		cameraPos = Camera.main.transform.CameraFollow();
		if (!CameraFollow.firstAnim) {
			wait = true;
		}
	}

	void StopWait()
	{
		wait = false;
	}

	void LateUpdate()
	{		
		if (Camera.main && !CameraFollow.endGame)
		{		
			if (xOffsetFromCamera != 0)
			{
				// Example: layer at x=0 and camera at x=91 gives 0+90<91, so the layer moves by
				// translateByX (300 by default).
				if (myTransform.position.x + 90f < cameraPos.transform.position.x) {
					myTransform.Translate (translateByX, 0, 0);
				}
			}
			if (movmentRatio != Vector3.zero) {
				x = cameraPos.deltaPosition.x * movmentRatio.x;
				// While wait is set, vertical motion is skipped, and y keeps its previous value,
				// until the camera falls below y 2.25.
				if (wait) {
					if (Camera.main.transform.position.y < 2.25f) {
						wait = false;
					}
				} else {
					y = cameraPos.deltaPosition.y * movmentRatio.y;
				}
				z = 0;
							
				myTransform.Translate(Mathf.Abs(x), y, z);
			}
		}
	}
	
}
