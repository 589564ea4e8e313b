/*
 * Mirrors the survival flag onto the story and survival radios every frame. setValue chooses
 * survival only for the exact string "Survival", and story otherwise.
 */
using UnityEngine;

public class SelectGameModeBehaviour : MonoBehaviour {
	public ButtonRadioBehaviour radioStory;
	public ButtonRadioBehaviour radioSurvival;
	

	void Start () {
	
	}

	void Update () {
		if (PlayerStatsController.survivorMode) {
			radioSurvival.ActiveRadio();
			radioStory.DesactiveRadio();
		} else {
			radioSurvival.DesactiveRadio();
			radioStory.ActiveRadio();
		}

	}
		
	public void setValue(string GameMode){
		PlayerStatsController.survivorMode = GameMode.Equals("Survival");

	}			
}
