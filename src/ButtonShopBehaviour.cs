using UnityEngine;

public class ButtonShopBehaviour : MonoBehaviour
{	
	// Use this for initialization
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTouchExit()
	{
		// Fades to the Shop scene.
		FadeManager.FadeToLevel("Shop");
	}
}
