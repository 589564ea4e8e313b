using UnityEngine;

public class ButtonGiftBehaviour : MonoBehaviour
{	
	public ButtonAnimation GiftMenu;	
	// Use this for initialization
	void Start () {	
		
		// The button stays only when an earlier Connect found the server with data.
		if(!ZalvedorServerManager.isConnected || !ZalvedorServerManager.hasData)
		{
			Destroy(gameObject);
		}
		
		ZalvedorServerManager.Connect();
	}
	
	
	void OnTouchExit()
	{
		GiftMenu.ShowButton();
		
		LogEvents.logClickGift();
	}
}
