/*
 * A billboard wall obstacle. A body hit counts a mission step, gives the player a StrongHit trip
 * and shatters the wall's mesh pieces. A shield hit counts the mission step, disables the wall's
 * collider and stops the shield according to pointy.
 */
using UnityEngine;

public class TallWallScript : ObsticleScript 
{
    [Range(0,1)]
    public float tripStrength = 0.7f;
    public float tripDuration = 0.6f;
    
    public bool pointy;
    public Sprite spriteToReplace;
    
    
    void OnTriggerEnter2D (Collider2D other)
    {
        if(activeEffect == true)
        {
            if(other.gameObject.tag == "Player" && other.GetType().ToString() == "UnityEngine.BoxCollider2D")
            {
                MissionManager.activeObject.CheckMission("bilboard", 1);
                
                SlowEffects slowSettings;
    
                slowSettings.slowDuration = tripDuration;
                slowSettings.slowDownStrength = tripStrength;
                slowSettings.obsticle = this.gameObject;
    
                PlatformerCharacter2D.activeObject.StrongHit(slowSettings);
                activeEffect = false;
                KillThis();
            }
            if(other.gameObject.name == "Shield")
            {
                MissionManager.activeObject.CheckMission("bilboard", 1);
                this.collider2D.enabled = false;
                PlatformerCharacter2D.activeObject.StopShield(pointy ? false : true);
            }
        }
    }
    
    void AnimateDie2()
    {
        if(SoundManager.soundOn ) SoundManager.activeObject.hitBilbordSound.Play();    
        
        Transform part = transform.GetChild(0).GetChild(0);
        DoStuffForChildren(part);
    }
    
    void DoStuffForChildren(Transform t)
    {
        if(t.name == "BillboardMesh") return;
        // The children are copied to an array first, because detaching them while enumerating t
        // would change the sequence being walked.
        Transform[] children = new Transform[t.childCount];
        int cntr = 0;
        foreach(Transform child in t)
        {
            children[cntr] = child;
            cntr+=1;
        }
        foreach(Transform child in children)
        {
            // The walk is depth-first: descendants are freed before their parent, while the
            // BillboardMesh subtree and the root part under child 0 stay attached.
            DoStuffForChildren(child);
        }
        if(t != transform.GetChild(0).GetChild(0)){
            Vector3 pos = t.position;
            Quaternion rot = t.rotation;
            // Detaches the piece and re-applies its saved world pose, then gives it a Rigidbody, a
            // random spin and an impulse, and destroys it after 2 seconds.
            t.parent = null;
            t.position = pos;
            t.rotation = rot;
            t.gameObject.AddComponent<Rigidbody>();
            t.rigidbody.AddTorque(new Vector3(Random.Range(-20f,21f), Random.Range(-20f,20f), Random.Range(-200f,20f)));
            t.rigidbody.AddForce(new Vector3(Random.Range(2f,10f), Random.Range(0f,10f), Random.Range(0f,0f)), ForceMode.Impulse);
        
            Destroy(t.gameObject, 2);
        }
    }
    
    void KillThis()
    {
	    AnimateDie2();
    }
}
