/*
 * A single radio option. It shows or hides its check image, and on touch release it passes its
 * string value to the selector component on the controller object that matches its radio type. The
 * Insane difficulty option also manages a lock icon and a tip while it is still locked.
 */
using UnityEngine;

public class ButtonRadioBehaviour : MonoBehaviour {
	
	public GameObject checkImage;
	public TypeRadio typeRadio;
	public string valueRadio;
	public GameObject controller;
	public Renderer lockIcon;
	
	/// <summary>
	/// Awake runs before the selectors' Start, so resetting to unchecked here does not clear the
	/// choice they restore.
	/// </summary>
	void Awake(){
		DesactiveRadio();
		if (valueRadio == "Insane" && lockIcon != null) {
			if (!PlayerStatsController.IsUnlockInsane()) {
				lockIcon.enabled = true;		
			} else {
				lockIcon.enabled = false;
				this.GetComponent<TipDisplayOnTouch>().active = false;
			}
		} else {
			if (lockIcon != null) {
				lockIcon.enabled = false;
			}
		}
	}

	public void ActiveRadio() {
		checkImage.renderer.enabled = true;
	}

	public void DesactiveRadio() {
		checkImage.renderer.enabled = false;	
	}

	void OnTouchExit() {
		switch (typeRadio) {
		case TypeRadio.Cam:
				controller.GetComponent<SelectCamBehaviour>().setValue(valueRadio);
			break;
		case TypeRadio.Difficulty: 
			// A locked Insane option only enables the tip and never reaches the difficulty
			// selector.
			if(!PlayerStatsController.IsUnlockInsane() && valueRadio == "Insane"){
				this.GetComponent<TipDisplayOnTouch>().active = true;
			} else {
				controller.GetComponent<SelectDifficultyBehaviour>().setValue(valueRadio);
			}
			break;

		case TypeRadio.Aim:
			controller.GetComponent<SelectAimBehaviour>().setValue(valueRadio);
			break;
		case TypeRadio.GameMode:
			controller.GetComponent<SelectGameModeBehaviour>().setValue(valueRadio);
			break;
			
		}
	}	
}
