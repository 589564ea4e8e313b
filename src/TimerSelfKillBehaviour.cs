using UnityEngine;


[AddComponentMenu("zalveDor/Timer to Self Kill")]
public class TimerSelfKillBehaviour : MonoBehaviour {

	private float startTime;
	public float timeToKill = 1.0f;

	// Use this for initialization
	void Start () {
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		// Strict comparison, so the object is destroyed on the first frame after timeToKill
		// seconds have fully passed since Start.
		if (startTime + timeToKill < Time.time) {
			Destroy(gameObject);
		}
	}
}
