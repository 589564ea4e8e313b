/*
 * Every timeToNextScreen seconds, enables the next of the Screens and darkens all the others, then
 * fades to nameLevelToGo.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour {

	public Renderer[] Screens;
	public float timeToNextScreen = 5f;
	public string nameLevelToGo;

	private float currentTime;
	private int currentIndexScreen; 

	private Color originalColor;
	private Color darkColor;
	
	// Use this for initialization
	void Start () {
		originalColor.r = 0.5f;
		originalColor.g = 0.5f;
		originalColor.b = 0.5f;
		originalColor.a = 1.0f;
		
		darkColor.r = 0.2f;
		darkColor.g = 0.2f;
		darkColor.b = 0.2f;
		darkColor.a = 1.0f;
		
		HideAllScreens();
	}
	
	// Update is called once per frame
	void Update () {	
		currentTime += Time.deltaTime; 
	
		// With 3 screens and 5 s, screens appear at about 5, 10 and 15 s. The tick at 20 s (index
		// equal to the length) does nothing, and the fade starts at 25 s.
		if(currentTime >timeToNextScreen)
		{		
			currentTime = 0f;
			if(currentIndexScreen < Screens.Length)
			{
				TurnDarkAllItens();
				ShowScreen(currentIndexScreen);
			}
			else if (currentIndexScreen > Screens.Length)
			{
				FadeManager.FadeToLevel(nameLevelToGo);
			}
			currentIndexScreen++; 
		}
	}
	
	private void HideAllScreens()
	{
		for(int i = 0; i<Screens.Length; i++)		
			Screens[i].enabled = false;
	}
	
	private void TurnDarkAllItens()
	{
		for(int i = 0; i<Screens.Length; i++)		
			Screens[i].material.color = darkColor;
	}
	
	private void ShowScreen(int index)
	{
		Screens[index].enabled = true;		
		Screens[index].material.color = originalColor;
	}
}
