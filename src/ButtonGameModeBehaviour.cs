/*
 * A touch-handler component whose start, update and touch-exit callbacks are all empty.
 */
using UnityEngine;

public class ButtonGameModeBehaviour : MonoBehaviour {
	
	void Start () {
	    
	}
	
	void Update () {
	
	}

	void OnTouchExit() {
	}
}
