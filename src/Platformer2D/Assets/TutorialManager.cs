/*
 * A Unity component type with no fields or methods.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
	
}
