/*
 * On start, makes the attached camera generate a depth texture unless it already requests some
 * depth mode.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class EnableCameraDepthInForward : MonoBehaviour {

	void Start ()
	{
		Set ();
	}

	void Set ()
	{
		if( camera.depthTextureMode == DepthTextureMode.None )
			camera.depthTextureMode = DepthTextureMode.Depth;
	}
}
