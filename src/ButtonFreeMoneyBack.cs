/*
 * Hides the assigned free-money menu when a touch is released.
 */
using UnityEngine;

public class ButtonFreeMoneyBack : MonoBehaviour {
	public ButtonAnimation FreeMoneyMenu;

	void OnTouchExit()
	{
		FreeMoneyMenu.HideButton();
	}
}
