/*
 * Forwards its renderer's became-visible event to the Wr3xAttackScript on its grandparent;
 * becoming invisible is ignored.
 */
using UnityEngine;

public class Wr3xAttackHelpScript : ObsticleScript
{
	void OnBecameVisible()
    {
        transform.parent.parent.GetComponent<Wr3xAttackScript>().OnBecameVisible();
    }
    void OnBecameInvisible()
    {
	}
}
