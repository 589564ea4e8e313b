using UnityEngine;

public class ButtonMenuBehaviour : MonoBehaviour
{	
	// Use this for initialization
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTouchExit()
	{
		// Fades to the main menu scene.
		FadeManager.FadeToLevel("MainMenu");
	}
}
