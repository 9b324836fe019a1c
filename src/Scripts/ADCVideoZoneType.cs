/*
 * Video zone kinds with explicit values; None is zero, the default.
 */
using UnityEngine;

public enum ADCVideoZoneType
{
    None = 0,
    Interstitial = 1,
    V4VC = 2,
}
