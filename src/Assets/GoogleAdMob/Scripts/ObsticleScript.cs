using UnityEngine;
using System;

public class ObsticleScript : MonoBehaviour
{
	public bool activeEffect = true;
}

[Serializable]
public struct SlowEffects
{
    public float slowDuration; //secods
    public float slowDownStrength; //as a percent of normal speed. 0.5 = Half of speed
    public GameObject obsticle; //stores reference to object
}
