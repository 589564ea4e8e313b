/*
 * Destroys its object when the frame rate, averaged over a window of timeToAnalize seconds, drops
 * below the limit set by its priority. It reads per-frame values from a HUDFPS that is shared if
 * one exists in the scene.
 */
using UnityEngine;

public class PriorityEffectBehaviour : MonoBehaviour
{
    public priorityEffect priority;
    public HUDFPS FPS;
    private float avgFps = 0.0f;
    private float currentTime = 0.0f;
    private int amountFPS = 0;
    private float maximumFPS = 40;
    private float mediumFPS = 20;
    private float minimumFPS = 15;
    private float timeToAnalize = 20;

    // Use this for initialization
    void Start()
    {
        // An existing HUDFPS is reused; otherwise the assigned one is instantiated.
        HUDFPS instanceFPSHUD = FindObjectOfType(typeof(HUDFPS)) as HUDFPS;
        if (instanceFPSHUD == null)
            FPS = Instantiate(FPS) as HUDFPS;
        else
            FPS = instanceFPSHUD;
    }

    // Update is called once per frame
    void Update()
    {
        currentTime += Time.deltaTime;
        amountFPS++;
        // Readings are summed here and divided by the frame count when the window closes.
        avgFps += FPS.fps;
        if (currentTime >= timeToAnalize)
        {
            avgFps = avgFps / amountFPS;
            amountFPS = 0;
            currentTime = 0.0f;
            // Minimum priority is removed below 40 fps, medium below 20 and maximum below 15, so
            // lower-priority effects go first.
            switch (priority)
            {
                case priorityEffect.minimum:
                    if (avgFps < maximumFPS)
                        Destroy(gameObject);
                    break;
                case priorityEffect.medium:
                    if (avgFps < mediumFPS)
                        Destroy(gameObject);
                    break;
                case priorityEffect.maximum:
                    if (avgFps < minimumFPS)
                        Destroy(gameObject);
                    break;
            }
            // Clears the sum so the next window starts fresh.
            avgFps = 0.0f;
        }
    }
}
