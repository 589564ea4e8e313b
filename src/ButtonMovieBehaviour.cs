using UnityEngine;

public class ButtonMovieBehaviour : MonoBehaviour {
	public string nameMovie;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Plays nameMovie full screen on black and letterboxed; any touch cancels playback.
	/// </summary>
	void OnTouchExit() {
		Handheld.PlayFullScreenMovie(nameMovie, Color.black,FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
	}
}
