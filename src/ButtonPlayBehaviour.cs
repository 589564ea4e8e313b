using UnityEngine;

public class ButtonPlayBehaviour : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// From the menu this leads to level selection; otherwise the game goes straight to the loading
	/// tips screen.
	/// </summary>
	void OnTouchExit(){
		if(CowboyGameController.laststate == GameStates.ONMENU){
			FadeManager.FadeToLevel("SelectLevel");

		}else{
			FadeManager.FadeToLevel("TipLoading");
		}
	}
}
