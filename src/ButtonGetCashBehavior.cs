/*
 * On touch release, opens the coin-pack panel through a ButtonAnimation and presets both shop tab
 * fields to NORMALGUNS.
 */
using UnityEngine;

public class ButtonGetCashBehavior : MonoBehaviour
{
	public ButtonAnimation getCoins;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void OnTouchExit()
	{
		// When the check is available and Application.genuine is false, the panel stays closed and
		// a separate event is logged instead.
		if (Application.genuineCheckAvailable && !Application.genuine) {
			EtceteraBindingZalvedor.showAlertWithTitleMessageAndButton("Notification", "Cannot connect to iTunes Store.", "OK", "");
			
			LogEvents.logClickGetCashNotOri ();
			return;
		}
		
		getCoins.ShowButton();
		ShopController.tabToGo = TabCategory.NORMALGUNS;
		ShopController.tabClicked = TabCategory.NORMALGUNS;
		
		LogEvents.logClickGetCash ();
	}
}
