/*
 * Shows queued on-screen messages through a child TextMesh and Animator, and offers a static
 * connectivity probe. Start stores the instance in the static Show, which stays null until then.
 * Each message method starts a coroutine that polls every half second until no message is pending
 * and neither message animation is playing, then plays the short or long animation and sets the
 * text.
 */
using UnityEngine;
using System.Net;
using System.IO;
using System.Collections;

public class SystemMessaging : MonoBehaviour
{
    TextMesh systemText;
    Animator systemAnimator;
    bool showing;
    public static SystemMessaging Show;
	// Use this for initialization
	void Start ()
	{
	    Show = this;
	    systemText = transform.GetChild(0).GetChild(0).TextMesh();
	    systemAnimator = transform.GetChild(0).Animator();
	}
	public void RegularMessage(string msgText)
	{
	    StartCoroutine(QueueMessage(msgText, false, 0));
	}
	
	public void LongerMessage(string msgText)
	{
	    StartCoroutine(QueueMessage(msgText, true, 0));
	}
	
	public void LongerMessageDelay(string msgText, float delay){
	    StartCoroutine(QueueMessage(msgText, true, delay));
	}
    
    /// <summary>
    /// Opening any read stream counts as connected, and any exception counts as offline; the call
    /// blocks while it waits.
    /// </summary>
    public static bool CheckForInternetConnection()
    {
        WebClient webClient = null;
        Stream stream = null;
        try
        {
            webClient = new WebClient();
            stream = webClient.OpenRead("https://games.example/status/");
            return true;
        }
        catch
        {
            return false;
        }
        finally
        {
            if (webClient != null)
            {
                webClient.Dispose();
            }
            if (stream != null)
            {
                stream.Dispose();
            }
        }
        
    }
	
	IEnumerator QueueMessage(string msg, bool longAnim, float delay)
	{
		while(showing || systemAnimator.GetCurrentAnimatorStateInfo(0).IsName("SystemMesage") == true ||
		      systemAnimator.GetCurrentAnimatorStateInfo(0).IsName("SystemMesage2") == true)
		{
		    yield return new WaitForSeconds(0.5f);
		}
        // Set before the delay so later queued messages keep waiting through it.
        showing = true;
        yield return new WaitForSeconds(delay);
        if(longAnim){
            systemAnimator.Play("SystemMesage2");
        }else{
            systemAnimator.Play("SystemMesage");
        }
        
        systemText.text = msg;
        systemText.GetComponent<SetRenderQueue>().Awake();
        systemText.AdjustFontSize(false,true, true);
        
        // Waits one frame so the animator has entered the new state before showing clears and the
        // next queued message checks it.
        yield return null;
        showing = false;
    }
}
