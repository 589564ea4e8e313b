/*
 * Mirrors the auto-aim flag onto its two radios every frame. setValue turns auto-aim on only for
 * the exact string "Auto"; any other value means manual.
 */
using UnityEngine;

public class SelectAimBehaviour : MonoBehaviour {
	
	public ButtonRadioBehaviour radioAuto;
	public ButtonRadioBehaviour radioManual;



	void Start () {
	
	}

	void Update () {
		if (PlayerStatsController.useAutoAim) {
			radioManual.DesactiveRadio();
			radioAuto.ActiveRadio();
		} else {
			radioManual.ActiveRadio();
			radioAuto.DesactiveRadio();		
		}
	}

	public void setValue(string aim){
		PlayerStatsController.useAutoAim = aim.Equals("Auto");
	}
}
