using UnityEngine;

public class ButtonBackGetCoinsBehaviour : MonoBehaviour {
	public ButtonAnimation getCoins;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Closes the get-coins panel when the back button is released.
	/// </summary>
	void OnTouchExit()
	{
		
		getCoins.HideButton();
	}
}
