/*
 * Bobs the object up and down on a sine wave around a set height, and can spin it about its own up
 * axis.
 */
using UnityEngine;

[AddComponentMenu("zalveDor/Util/Floating")]
public class FloatingBehaviour : MonoBehaviour
{
    public float speed = 4f;
    public float heightVariation = 0.2f;
    public float height;
    public float speedRotation;

    private float referenceHeight;

    void Start()
    {
        // Snaps to the base height at start, which also holds it there when bobbing is off.
        referenceHeight = height;
        Vector3 pos = transform.position;
        pos.y = referenceHeight;
        transform.position = pos;
    }

    void LateUpdate()
    {
        if (speed > 0 && heightVariation > 0)
        {
            Vector3 pos = transform.position;
            referenceHeight = height;
            // With height 2 and variation 0.2 the y value swings from 1.8 to 2.2; at speed 4 one
            // cycle takes about 1.57 s.
            pos.y = referenceHeight + heightVariation * Mathf.Sin(speed * Time.time);
            transform.position = pos;
        }

        if (speedRotation > 0)
            transform.Rotate(Vector3.up * Time.deltaTime * speedRotation);
    }
}
