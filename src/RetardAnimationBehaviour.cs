/*
 * Keeps the object's animation stopped at start and plays it once, after timeToRetard seconds.
 */
using UnityEngine;

public class RetardAnimationBehaviour : MonoBehaviour
{
    public float timeToRetard;
    private float currentTime;
    private bool isPlaying;

    // Use this for initialization
    void Start()
    {
        animation.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        // Once isPlaying is set, the timer stops and Play is never called again.
        if (!isPlaying)
        {
            currentTime += Time.deltaTime;
            if (currentTime > timeToRetard)
            {
                animation.Play();
                isPlaying = true;
            }
        }
    }
}
