using System;
using UnityEngine;
using System.Collections;

[RequireComponent(typeof (PlatformerCharacter2D))]
public class Platformer2DUserControl : MonoBehaviour
{
	static public bool disableInput=false;

	private PlatformerCharacter2D character;
	private bool shld;
	private bool jump;
	private bool slide;
	private bool swipe;	
	private Vector3 startSwipePosition = Vector3.zero;
	private DateTime startSwipeTime = DateTime.MinValue;
	
	[HideInInspector]
	public bool inAir;
	
	private bool kick;
	private float slideTime;				
	
	[HideInInspector]
	public bool jumpControl=false;
			
	//tutorial hand hologram disable variables
	public static bool disableJump;
	public static bool disableSlide;        
	public static bool disableKick;
	public static bool disableShiled;

    bool resume;
    
    private BoxCollider2D boxColider2d;
    Transform myTransform;

    DateTime previousJump;

    [HideInInspector]
    public CameraFollow cmrFollowRef;


	bool turnSlideOff;
	float h;
    public static bool start;
    Vector3 scaleSave;
    IEnumerator tutorialSpawn;

    public void ActivateShield()
    {
        shld = true;
    }

    IEnumerator AnimaterHandHolo(int animWhat)
    {
        GameObject.Find("Tutorial").animation.Stop();
        StopCoroutine(tutorialSpawn);

        StartCoroutine(tutorialSpawn = GameObject.Find("Tutorial").animation.Play("TutorialSpawn", false, what=>{}));
   
        DateTime vreme = DateTime.Now;

        while (vreme.AddSeconds(1) > DateTime.Now)
        {
            yield return null;
        }

        if (animWhat == 1)
        {
            disableJump = false;
        }
        else if (animWhat == 2)
        {            
            disableSlide = false;
        }
        else
        {
            disableKick = false;
        }
    }

    public void JUMP()
    {
        StartCoroutine("AnimaterHandHolo", 1);
        StartCoroutine("ReduceTimeScale");
    }

    public void SLIDE()
    {
        StartCoroutine("AnimaterHandHolo", 2);
        StartCoroutine("ReduceTimeScale");
    }

    public void KICK()
    {
        StartCoroutine("AnimaterHandHolo", 3);
        StartCoroutine("ReduceTimeScale");
    }

    IEnumerator ReduceTimeScale()
    {
        resume = false;

        yield return null;

        while (Time.timeScale > 0)
        {
            Time.timeScale = Mathf.Clamp01(Time.timeScale - 12 * Time.deltaTime);
            yield return null;
        }

        Time.timeScale = 0;
    }

    public void TimeZero()
    {
        if(!resume)
        {
            StopCoroutine("ReduceTimeScale");
            Time.timeScale = 0;
        }
    }

    IEnumerator ResumeTimeScale()
    {		
        resume = true;

        StopCoroutine("AnimaterHandHolo");
        GameObject.Find("Tutorial").animation.Stop();
        StopCoroutine(tutorialSpawn);
        
        StartCoroutine(tutorialSpawn = GameObject.Find("Tutorial").animation.Reverse("TutorialSpawn"));
        
        yield return null;

        while (Time.timeScale < 1)
        {
            Time.timeScale = Mathf.Clamp01(Time.timeScale + 0.1f);
            yield return null;
        }

        Time.timeScale = 1;
    }

		
	private void Awake ()
	{
        myTransform = transform;
        cmrFollowRef = Camera.main.GetComponent<CameraFollow>();
        boxColider2d = myTransform.GetComponent<BoxCollider2D>();
           
        myTransform.GetChild(0).Animator().SetTrigger("StartIdle");
		
		jumpControl = false;


        if (CameraFollow.tutorijalBool)
        {
            disableKick =
            disableSlide =
            disableJump = disableShiled = true;
        }
        else
        {
            disableKick =
            disableSlide =
            disableJump = disableShiled = false;
        }

        character = GetComponent<PlatformerCharacter2D>();
        Invoke("Postavi", 0f);
        slideTime = character.slideTime;
	}

	void AnimNesto()
	{
		GameObject.Find("Gornji interfejs").animation["Pojava interfejsa"].speed = 1;
		GameObject.Find("Gornji interfejs").animation["Pojava interfejsa"].normalizedTime = 0;				
		GameObject.Find("Gornji interfejs").animation.Play("Pojava interfejsa");

        Invoke("AnimNesto2", .5f);
        AndroidExtension.CallMethod("showAdKill");        
	}
	
	void AnimNesto2()
	{
		GameObject.Find("Srednji interfejs").animation["Pojava interfejsa"].speed = 1;
		GameObject.Find("Srednji interfejs").animation["Pojava interfejsa"].normalizedTime = 0;
		GameObject.Find("Srednji interfejs").animation.Play("Pojava interfejsa");

        Invoke("AnimNesto3", .5f);
    }

	void AnimNesto3()
	{

        LanguageManager.activeObject.AdjustFont(GameObject.Find("revive").TextMesh());
        GameObject.Find("revivetxt").TextMesh().text = string.Empty;
        GameObject.Find("revive").TextMesh().text = "Resume";
        GameObject.Find("revive").collider.enabled = true;
        GameObject.Find("revive").TextMesh().color = new Color(1,1,1,0.827451f);
		GameObject.Find("Donji interfejs").animation["Pojava interfejsa"].speed = 1;
		GameObject.Find("Donji interfejs").animation["Pojava interfejsa"].normalizedTime = 0;
		GameObject.Find("Donji interfejs").animation.Play("Pojava interfejsa");
    }

	
	private void Update() 
	{
        if (disableInput)
        {
            return;
        }
		
#if UNITY_EDITOR
        if (Input.GetKeyUp(KeyCode.V))
        {
            ServerManager.activeObject.ShareAppNewHighScore(20);
            kick = true;
        }
#endif
        if (Input.GetKeyUp(KeyCode.B)) { jump = true; }
		if (!CameraFollow.endGame)
		{
			inAir = !character.grounded;

			if (Input.GetButtonDown("Jump")) 
			{
				jump = true;
			}
			
			//swipe
			if(Input.GetMouseButtonDown(0))
			{
				if(inAir == true)
				{
	    			swipe = false;
	    			startSwipeTime = DateTime.Now;
	    			startSwipePosition = Input.mousePosition;
				}
				else
				{
					swipe = false;
	    			startSwipeTime = DateTime.Now;
	    			startSwipePosition = Input.mousePosition;					
				}
			}

			else if (Input.GetMouseButtonUp(0))
			{
																								
				string help = RaycastFunct(Input.mousePosition);									
				
				if(help == string.Empty && !swipe && !jump && !disableJump && !jumpControl && previousJump.AddSeconds(0.1f) < DateTime.Now )
				{
					jumpControl = true;
					previousJump = DateTime.Now;
					jump = true;	

                    if(CameraFollow.tutorijalBool)
                    {
                        disableJump = true;
                        StopCoroutine("ReduceTimeScale");
                        StartCoroutine("ResumeTimeScale");
                    }
				}

			}
			
			
				else if(Input.GetMouseButton(0) && startSwipeTime != DateTime.MinValue && startSwipeTime.AddSeconds(.3f) > DateTime.Now)
				{
	    			if(startSwipePosition.y - Input.mousePosition.y > 0.1f * Screen.height)
					{
						if(disableSlide == false)
						{
							startSwipeTime = DateTime.MinValue;
							swipe = true;
							slide = true;

                            if(CameraFollow.tutorijalBool)
                            {
                                disableSlide = true;
                                StopCoroutine("ReduceTimeScale");
                                StartCoroutine("ResumeTimeScale");
                            }
						}
						
					}
					//kick
					else if(Input.mousePosition.x - startSwipePosition.x > 0.065f * Screen.height)
					{
						if(disableKick == false)
						{
							startSwipeTime = DateTime.MinValue;
							kick = true; 
					 		swipe = true;

                            if (CameraFollow.tutorijalBool)
                            {
                                disableKick = true;
                                StopCoroutine("ReduceTimeScale");
                                StartCoroutine("ResumeTimeScale");
                            }
						}						
					}
					//jump
			 		else if(Input.mousePosition.y - startSwipePosition.y > 0.05f * Screen.height)
					{
						if(previousJump.AddSeconds(0.1f) < DateTime.Now && !disableJump)
						{
							jumpControl = true;
					 		previousJump = DateTime.Now;

							startSwipeTime = DateTime.MinValue;
							jump = true;
							swipe = true;

                            if (CameraFollow.tutorijalBool)
                            {
                                disableJump = true;
                                StopCoroutine("ReduceTimeScale");
                                StartCoroutine("ResumeTimeScale");
                            }
						}	
					}
				}
		}
	}
    void SlajdCold()
    {
    }

	private void Postavi()
	{
		h = 1;
	}

    void Die()
	{		
		cmrFollowRef.isReloading = true;
		ServerManager.activeObject.StopGetDeadTexture();	
		GameObject.Find("LoadingScreen").Animator().SetTrigger("TriggerIn");
		
		if(SoundManager.soundOn)
		{
			SoundManager.activeObject.transitionOpenSound.Play();
		}

		MenuScript.loadingOut = true;		
	}

	public void SlideStart()
	{		
		Invoke("StopSlide",slideTime);
	}
	private void StopSlide()
    {
        boxColider2d.enabled = true; //onoff collider box posle slide-a 
            slide = false;
            character.EndedSlide();
    }

    private void EnableBox()
    {
        boxColider2d.enabled = true;
    }
 
	
	private void FixedUpdate()
    {	
        if (start)
        {
            if (jump || kick)
            {
                if (slide)
                {
                    CancelInvoke("StopSlide");
                    boxColider2d.enabled = true; //onoff collider box posle swipe-a
                    slide = false;
                    character.EndedSlide();
                }
            }

            if (slide)
            {
                if (character.hang || character.grinding)
                {
                    turnSlideOff = true;
                }
            }
				
			character.Move(h, slide, jump, kick,shld);

		
			if(slide)
			{
				if(character.grinding || character.hang)
                {
                    CancelInvoke("StopSlide");
                    boxColider2d.enabled = true; //onoff collider box posle slide-a 
					slide = false;				
					character.EndedSlide();
				}					
			}

            if (turnSlideOff)
            {
                boxColider2d.enabled = true;
                turnSlideOff = slide = false;
            }	

            kick = false;
            jump = false;
            jumpControl = false;

            shld = false;
        }
	}

	public void StopKickDie()
	{
		slide = false;
		kick = false;
	}
	
	public void SlideOf()
	{
        Debug.Log("SlideOf");
        boxColider2d.enabled = true; //onoff collider box
				slide = false;		
	}


	void AnimateButton(GameObject btn,int Onoff)
	{		
		if(btn.name.Contains("Dark"))
		{
			return;
		}
		if(btn.name.Contains("ButtonBGDMusic"))
		{
			return;
		}
		if(btn.name.Contains("ButtonBGDSound"))
		{
			return;
		}
		if(btn.name.Contains("InterfaceBGDCSettings"))
		{
			return;
		}
		if(btn.name == "InterfaceBGDCUpgrades")
		{
			return;
		}
		if(btn.name == "ScoreBoardHolder")
		{
			return;
		}
		if(btn.name.Contains("Crnilo"))
		{
			return;
		}
		if(btn.name.Contains("Darkness"))
		{
			return;
		}
		
		
		if(Onoff == 1)
		{
			scaleSave = btn.transform.localScale;
			btn.transform.localScale = btn.transform.localScale*0.8f;
		}
		else
		{
			btn.transform.localScale = scaleSave;
        }
    }

    string RaycastFunct(Vector3 v)
    {
        Ray ray = GameObject.Find("GUI Camera").camera.ScreenPointToRay(v + Vector3.forward * 10);

        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, 500))
        {

            return hit.transform.name;
        }
        else
        {

            ray = Camera.main.camera.ScreenPointToRay(v + Vector3.forward * 10);


            if (Physics.Raycast(ray, out hit, 500))
            {

                return hit.transform.name;
            }
        }

        return string.Empty;

    }
}        
