/*
 * Does nothing: it switches itself off as soon as it starts.
 */
using UnityEngine;

public class FollowTerrainBehaviour : MonoBehaviour
{
    private float terrainHeight;

    void Start()
    {
		enabled = false;
    }

    void Update()
    {
		enabled = false;
    }
}
