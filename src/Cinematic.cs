using UnityEngine;

public class Cinematic : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The movie plays full screen, letterboxed on black, and any touch cancels it.
		Handheld.PlayFullScreenMovie("cowboy_iphone.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
