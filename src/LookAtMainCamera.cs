/*
 * Turns the object to face the main camera every frame, then optionally twists it by a fixed angle
 * about a world axis.
 */
using UnityEngine;

[AddComponentMenu("zalveDor/Look At Main Camera")]
public class LookAtMainCamera : MonoBehaviour
{
    Camera cam;
    float angle = 0;
    public Vector3 randomAxis = Vector3.zero;

    void Start()
    {
        cam = Camera.mainCamera;
        if (!cam)
            Debug.LogWarning("No MainCamera Found!!", gameObject);
        // The twist angle is picked once per instance, from 0 to 360 degrees, so copies don't line
        // up.
        if (randomAxis != Vector3.zero)
            angle = Random.Range(0f, 360f);
    }

    void LateUpdate()
    {
        transform.LookAt(cam.transform.position);
        if (randomAxis != Vector3.zero)
            transform.Rotate(randomAxis, angle, Space.World);
    }
}
