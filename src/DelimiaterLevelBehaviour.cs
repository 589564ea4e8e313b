/*
 * When an object tagged Player enters the trigger, the DelimiterLevel clip is rewound and played
 * at half speed; when it leaves, the clip is rewound and frozen at speed zero.
 */
using UnityEngine;

public class DelimiaterLevelBehaviour : MonoBehaviour {

	private Animation anim;
	/// <summary>
	/// Set on entry so re-entering triggers cannot restart the clip; it is cleared only on exit.
	/// </summary>
	private bool isFade = false;
	// Use this for initialization
	void Start () {
        anim = GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnTriggerEnter(Collider player)
    {
        if (player.gameObject.tag == "Player" && !isFade)
        {
            anim["DelimiterLevel"].time = 0;
            anim["DelimiterLevel"].speed = 0.5f;
            animation.Play();
            isFade = true;
        }
    }

    void OnTriggerExit(Collider player)
    {
        if (player.gameObject.tag == "Player")
        {
            anim["DelimiterLevel"].time = 0;
            anim["DelimiterLevel"].speed = 0;
            animation.Play();
            isFade = false;
        }
    }
}
