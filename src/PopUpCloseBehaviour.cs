using UnityEngine;

public class PopUpCloseBehaviour : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Releasing a touch on the close button plays the hide animation of its own ButtonAnimation.
	/// </summary>
	void OnTouchExit(){
			GetComponent<ButtonAnimation>().HideButton();
	}
}
