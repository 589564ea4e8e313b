/*
 * Plays a randomly chosen clip from audioChuck through AudioManager as a sound effect at random
 * intervals between timeMinToPlay and timeMaxToPlay seconds, but only while canPlay is set; once
 * cleared, canPlay comes back after timeToCanPlayAgain seconds.
 */
using System;

public class AudioChuckBehaviour : UnityEngine.MonoBehaviour
{
    public UnityEngine.AudioClip[] audioChuck;

    public float timeMinToPlay = 5;
    public float timeMaxToPlay = 20;

    private float currentTime;
    private float timeToPlay;

    public bool canPlay = true;
    public float timeToCanPlayAgain = 2;
    private float currentTimeToCanPlayAgain;

    void Start()
    {
        timeToPlay = UnityEngine.Random.Range(timeMinToPlay, timeMaxToPlay);
    }
    void Update()
    {
        currentTime += UnityEngine.Time.deltaTime;

        // The cooldown counter only advances while canPlay is false, so it measures time since
        // playing was stopped; once over timeToCanPlayAgain it re-enables playing.
        if (!canPlay && currentTimeToCanPlayAgain > timeToCanPlayAgain)
        {
            canPlay = true;
            currentTimeToCanPlayAgain = 0;
        }
        else if (!canPlay)
        {
            currentTimeToCanPlayAgain += UnityEngine.Time.deltaTime;
        }

        if (currentTime >= timeToPlay && canPlay)
        {
            currentTime = 0;
            // The integer Range excludes its maximum, so the index stays within 0..Length-1; with
            // an empty array the index is 0 and is not used, but the timer still resets and a new
            // interval is drawn.
            var indexAudio = UnityEngine.Random.Range(0, audioChuck.Length);
            if(audioChuck.Length > 0)
            {
                AudioManager.PlaySFX(audioChuck[indexAudio], false);
            }

            timeToPlay = UnityEngine.Random.Range(timeMinToPlay, timeMaxToPlay);
        }
    }
}
