using UnityEngine;

public class ButtonMapBehaviour : MonoBehaviour
{	
	// Use this for initialization
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTouchExit()
	{
		// Stores the selected level name before the fade starts.
		PlayerStatsController.SetNameLevelSelected("SelectLevel");
		FadeManager.FadeToLevel("SelectLevel");
	}
}
