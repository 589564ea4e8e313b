/*
 * Saves the difficulty to secure prefs and checks its radio. On Start it restores the saved value,
 * or uses Normal when the saved value is empty.
 */
using UnityEngine;

public class SelectDifficultyBehaviour : MonoBehaviour {

	public ButtonRadioBehaviour radioNormal;
	public ButtonRadioBehaviour radioHard;
	public ButtonRadioBehaviour radioInsane;


	void Start () {
		if (PlayerPrefsSecure.GetString("Difficulty") == string.Empty) setValue ("Normal");
		else setValue(PlayerPrefsSecure.GetString("Difficulty"));
	}
	
	void Update () {
	
	}

	public void setValue(string difficulty){
		PlayerPrefsSecure.SetString("Difficulty", difficulty);
		// An unknown value, or Insane while it is locked, is still saved but leaves all three
		// radios as they were.
		if (difficulty == "Normal") {
			radioInsane.DesactiveRadio();
			radioHard.DesactiveRadio();
			radioNormal.ActiveRadio();
		} else if (difficulty == "Hard") {
			radioInsane.DesactiveRadio();
			radioHard.ActiveRadio();
			radioNormal.DesactiveRadio();
		} else if (difficulty == "Insane" && PlayerStatsController.IsUnlockInsane()) {
			radioInsane.ActiveRadio();
			radioHard.DesactiveRadio();
			radioNormal.DesactiveRadio();
		}
	}
}
