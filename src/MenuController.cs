using UnityEngine;

/// <summary>
/// Main menu: ButtonMenu records the screen to go to in screenToGo, and a new one is handed to
/// the menu camera, which slides to it.
/// </summary>
public class MenuController : MonoBehaviour {
	
	public static screenState screenToGo;
	
	private CameraController menuCamera;
	private screenState lastScreen;
	
	// Use this for initialization
	void Start () {
		CowboyGameController.ChangeState(GameStates.ONMENU);
		
		menuCamera = FindObjectOfType(typeof(CameraController)) as CameraController;
		// The menu camera always starts on the initial screen, so a screen left over from an
		// earlier visit is dropped.
		screenToGo = screenState.INITIALSCREEN;
		lastScreen = screenToGo;
	}
	
	// Update is called once per frame
	void Update () {
		if (screenToGo != lastScreen) {
			lastScreen = screenToGo;
			menuCamera.setNextLook(screenToGo);
		}
	}
}
