/*
 * Scrolls the material's _Texture sideways with the main camera's per-frame movement divided by
 * movmentRatio, keeping the offset below one, until CameraFollow.endGame.
 */
using UnityEngine;

public class OffsetMinMapScript : MonoBehaviour 
{
	public float movmentRatio;
	CameraFollow cameraPos;
	float x, y, z;
	
	void Start () 
	{
		cameraPos = Camera.main.transform.CameraFollow ();
	}
	
	void LateUpdate () 
	{
		if (!CameraFollow.endGame) 
		{
						x += cameraPos.deltaPosition.x / movmentRatio;
						x = x % 1;
						
						renderer.material.SetTextureOffset ("_Texture", new Vector2 (x, 0));
				}
	}
}
