/*
 * Enumerates video zone kinds with explicit values zero through two.
 */
using UnityEngine;

public enum ADCVideoZoneType
{
    None = 0,
    Interstitial = 1,
    V4VC = 2
}
