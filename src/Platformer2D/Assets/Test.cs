/*
 * Loads teksutra.png from streaming assets with WWW in a coroutine and applies it as the main
 * texture of toinst's material.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class Test : MonoBehaviour {
	
	public GameObject toinst;
	// Use this for initialization
	
	Texture2D textureTemp = null;
	
	void Start () {
		
		string fPath = System.IO.Path.Combine (Application.streamingAssetsPath , "teksutra.png");
		if(!fPath.Contains("://"))
			fPath = "file://" + fPath;
		
		
		Debug.Log(fPath);
		
		StartCoroutine(GetTextureFormPath2(fPath));
		
	}
	
	
	 IEnumerator GetTextureFormPath2 (string filePath)
    {
		WWW www = new WWW(filePath);
		
		yield return www;
		
		textureTemp = www.texture;
		
		toinst.renderer.material.mainTexture = textureTemp;
    }
	
	private Texture2D GetTextureFormPath (string filePath)
    {
	
       StartCoroutine(GetTextureFormPath2(filePath));
	   
	   
	   return textureTemp;
    }
}
