/*
 * MoveHim climbs moveParentLevel parents up from this object and shifts that ancestor by
 * translateByX along its local x axis.
 */
using UnityEngine;

public class MoveOnInvisibleScript : MonoBehaviour 
{
	public float translateByX;
	public int moveParentLevel; //ovo je broj roditelja koji ce biti pomeren na senzoru
	
	float duzinaTerena;
	
	Transform myTransform;
	
	void Awake () 
	{
		myTransform = transform;
		if (duzinaTerena == 0f)
		{
			duzinaTerena = translateByX/2f;
		}
	}
	
	void MoveHim ()
	{
		Transform help = myTransform;
		
		// Level 0 moves this object itself.
		for (int i=0; i< moveParentLevel; i++)
		{
			help = help.parent;
		}
		help.Translate (translateByX,0,0);
	}
	
	void OnBecameInvisible() 
	{
	}

}
