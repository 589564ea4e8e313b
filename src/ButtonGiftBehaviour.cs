using UnityEngine;

public class ButtonGiftBehaviour : MonoBehaviour
{	
	public ButtonAnimation GiftMenu;	
	// Use this for initialization
	void Start () {	
		
		// Every path reaches the later Destroy, so the button is always removed.
		if(!ZalvedorServerManager.isConnected || !ZalvedorServerManager.hasData)
		{
			Destroy(gameObject);
		}
		
		ZalvedorServerManager.Connect();
		
		Destroy(gameObject);
	}
	
	
	void OnTouchExit()
	{
		GiftMenu.ShowButton();
		
		LogEvents.logClickGift();
	}
}
