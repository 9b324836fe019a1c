/*
 * Gives a picture object a texture from a "link|userId" string: a direct link is downloaded,
 * otherwise the Facebook Graph API is asked for the user's 128x128 square picture URL, and with
 * neither a bundled "pic" resource is used.
 */
using UnityEngine;
using System.Collections;
using Facebook.MiniJSON;
using System.Collections.Generic;
public class SingleUserScript : MonoBehaviour {
	bool shareMat;
	string helpTextire;
	public string pictureName = "userPic";
	public string usID;
	public string piclnk;
	Renderer plPic;
	
	void Awake(){
		// The child named by pictureName must exist with a renderer, since every texture
		// assignment goes through plPic.
		plPic = transform.FindChild(pictureName).renderer;
	}
	
	public void NewPic(string info,bool shareMaterial){
		shareMat = shareMaterial;
		// The info string needs a '|' separator; index 1 is read unconditionally.
		string picLink = info.Split(char.Parse("|"))[0];
		usID = info.Split(char.Parse("|"))[1];
		// Cancels any earlier download so a slower request cannot overwrite this newer picture.
		this.StopCoroutine("GetTexture");
		if(picLink != string.Empty && picLink != null){
			StartCoroutine("GetTexture",picLink);
		}else if(usID != string.Empty && usID != null){
			FB.API("/"+usID+"/picture?redirect=false&height=128&type=square&width=128",Facebook.HttpMethod.GET,MyPictureCallback);
		}else{
			if(!shareMat){
				plPic.material.mainTexture=Resources.Load("pic") as Texture;
			}else{
				plPic.sharedMaterial.mainTexture=Resources.Load("pic") as Texture;
			}
		}
	}
	
	void MyPictureCallback(FBResult result) {
		if (result.Error == null) {
			// The response is expected to carry the image URL at data.url, which then goes through
			// the same download path as a direct link.
			var dict = Json.Deserialize(result.Text) as Dictionary<string, object>;
			
			helpTextire = ((Dictionary<string, object>)dict["data"])["url"].ToString();
			StartCoroutine("GetTexture",helpTextire);
		} else {
			helpTextire = null;
		} 
	}
	
	
	IEnumerator GetTexture(string picUrl) {
		piclnk = picUrl;
		WWW www = new WWW(picUrl);
		yield return www;
		// On a failed download the previous texture stays in place.
		if(www.isDone && string.IsNullOrEmpty(www.error)){
			if(shareMat){
				plPic.sharedMaterial.mainTexture = www.texture;
			}else{
				plPic.material.mainTexture = www.texture;
			}
		}
		
	}
}
