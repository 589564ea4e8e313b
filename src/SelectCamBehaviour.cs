/*
 * Keeps the camera view choice in secure prefs and checks the matching radio. On Start it restores
 * the saved view, or defaults to TopView.
 */
using UnityEngine;

public class SelectCamBehaviour : MonoBehaviour {

	public ButtonRadioBehaviour radioTopView;
	public ButtonRadioBehaviour radioSideView;


	void Start () {
		if (!PlayerPrefsSecure.HasKey("SelectedView")) setValue ("TopView");
		else setValue(PlayerPrefsSecure.GetString("SelectedView"));
	}
	
	void Update () {
	
	}

	public void setValue(string view){
		PlayerPrefsSecure.SetString("SelectedView",view);
		// Any value other than "TopView" is saved unchanged and shown as side view.
		if (view == "TopView") {
				radioSideView.DesactiveRadio();
				radioTopView.ActiveRadio();
		} else {
				radioSideView.ActiveRadio();
				radioTopView.DesactiveRadio();
		}
	}
}
