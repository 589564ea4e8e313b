/*
 * Waits timeToWait seconds, then moves the object forward along its own axis. Every timeToRespawn
 * seconds it jumps back to where it started.
 */
using UnityEngine;

public class TumbleweedBehaviour : MonoBehaviour
{
    public float timeToRespawn = 30;
    public float timeToWait;
    public float speed = 1.0f;
    private float currentTimeRespawn;
    private float currentTimeToWait;
    private Vector3 startPosition;
    private bool isMoving;

    // Use this for initialization
    void Start()
    {
        startPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // This timer runs from the first frame, including the wait. With a wait of 5 and a respawn
        // of 30, the first run lasts 25 s and later ones 30 s.
        currentTimeRespawn += Time.deltaTime;
        if (currentTimeRespawn > timeToRespawn)
        {
            transform.position = startPosition;
            currentTimeRespawn = 0;
        }

        if (isMoving)
        {
            transform.Translate(Vector3.forward * speed * Time.deltaTime);
        }

        // isMoving is never cleared, so the wait happens only once.
        if (!isMoving)
        {
            currentTimeToWait += Time.deltaTime;
            if (currentTimeToWait > timeToWait)
            {
                isMoving = true;
            }
        }
    }
}
