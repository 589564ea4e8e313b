/*
 * On touch release, fades to the scene named in the nameScene field.
 */
using UnityEngine;

public class LoadSceneButton : MonoBehaviour {	
	public string nameScene;	
	void OnTouchExit()
	{
		FadeManager.FadeToLevel(nameScene);
	}
}
