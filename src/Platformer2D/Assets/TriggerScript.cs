/*
 * Each frame, maps left mouse press and release and Escape press and release to the Animator
 * triggers trigger1 to trigger4 on this object.
 */
using UnityEngine;

public class TriggerScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetMouseButtonDown(0))
		{
			GetComponent<Animator>().SetTrigger("trigger1");	
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			GetComponent<Animator>().SetTrigger("trigger2");	
		}
		
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			GetComponent<Animator>().SetTrigger("trigger3");	
		}
		
		
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			GetComponent<Animator>().SetTrigger("trigger4");	
		}
		
	}
}
