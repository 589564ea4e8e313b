using UnityEngine;

public class ButtonRetryBehaviour : MonoBehaviour
{	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTouchExit()
	{
		// Loads the Shop scene, not the current level.
		FadeManager.FadeToLevel("Shop");
	}
}
