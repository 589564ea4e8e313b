/*
 * Destroys its object at start; touch release shows the free-money menu and logs the click.
 */
using UnityEngine;

public class ButtonFreeMoneyBehaviour : MonoBehaviour
{	
	public ButtonAnimation FreeMoneyMenu;	
	// Use this for initialization
	void Start () {
		Destroy(gameObject);
	}
	void OnTouchExit()
	{
		FreeMoneyMenu.ShowButton();
		
		LogEvents.logClickFreeMoney();
	}
}
