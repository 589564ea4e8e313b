using UnityEngine;

public class ButtonBackShopBehaviour : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Goes back to where the shop was opened from: the main menu, or level selection otherwise.
	/// </summary>
	void OnTouchExit(){
		if(CowboyGameController.laststate == GameStates.ONMENU){
			FadeManager.FadeToLevel("MainMenu");
		}else{
			FadeManager.FadeToLevel("SelectLevel");
			// Also marks "SelectLevel" as the selected level name when returning there.
			PlayerStatsController.SetNameLevelSelected("SelectLevel");
		}
	}
}
