/*
 * Runs in edit mode too and keeps a configurable key in what.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PauserScript : MonoBehaviour
{
	public KeyCode what;
	
	void Update ()
	{
	}
}
