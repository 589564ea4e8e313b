using UnityEngine;

public class ButtonMenu : MonoBehaviour {

	public screenState screenToGo;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTouchExit()
	{
		// Only records the target screen; the change itself happens elsewhere.
		MenuController.screenToGo = screenToGo;
	}
}
