/*
 * On touch release, hides the selected-level display, makes the full map visible again and clears
 * the level selection.
 */
using UnityEngine;

public class ButtonBack : MonoBehaviour {
	public ButtonAnimation displaySelectedLevel;
	public SelectLevelController selectLevelController;

	void Start () {
		
	}
	
	void Update () {
	
	}

	void OnTouchExit() {
		displaySelectedLevel.HideButton();
		selectLevelController.mapCompletVisible = true;
		selectLevelController.UnselectAllLevels();
	}
}
