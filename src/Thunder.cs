/*
 * Triggers thunder at random intervals between the minimum and maximum delay. Each strike rewinds
 * and plays the Thunder clip and plays the sound, then a new delay is drawn.
 */
using UnityEngine;

public class Thunder : MonoBehaviour
{
    public float minDelayThunder = 5f;
    public float maxDeleyThunder = 20f;
    public float delayThunder;
    public float timeThunder = 1.0f;
    public AudioClip soundThunder;
    private float currentTime;
    private Color colorThuder;
    private bool callThunder = false;
    private Animation anim;

    // Use this for initialization
    void Start()
    {
        delayThunder = Random.Range(minDelayThunder, maxDeleyThunder);
        currentTime = 0;
        anim = this.GetComponent<Animation>();
    }

    // Update is called once per frame
    void Update()
    {
        currentTime += Time.deltaTime;
        if (currentTime >= delayThunder)
        {
            currentTime = 0;
            // The flag is set and handled in the same frame, so a strike starts the frame the
            // delay runs out.
            callThunder = true;
            delayThunder = Random.Range(minDelayThunder, maxDeleyThunder);
        }
        if (callThunder)
        {
            // Rewinding to 0 restarts the strike even if the previous one is still playing.
            anim["Thunder"].time = 0;
            // This is a speed factor, not a duration: 2 plays the clip twice as fast.
            anim["Thunder"].speed = timeThunder;
            animation.Play();
            AudioManager.PlaySFX(soundThunder);
            callThunder = false;
        }
    }
}
