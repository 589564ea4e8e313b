/*
 * On touch release, stores the button's game mode as "Story" or "Survival" in secure prefs, then
 * fades to the Shop level.
 */
using UnityEngine;

public class ButtonPlay : MonoBehaviour {

	public gameMode setGameModeInButton;

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnTouchExit() {
		switch(setGameModeInButton){
		case gameMode.story:
			PlayerPrefsSecure.SetString("GameMode","Story");
			break;
		case gameMode.survival:
			PlayerPrefsSecure.SetString("GameMode","Survival");

			break;
		}
		FadeManager.FadeToLevel("Shop");
	}
}
