using UnityEngine;

public class Clear : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Runs when a touch on this object ends and erases every PlayerPrefs key; the player's stats
	/// are read again, so the game too starts from a new save.
	/// </summary>
	void OnTouchExit() {
		
		PlayerPrefs.DeleteAll();
		PlayerStatsController.Load();
		
	}
}
