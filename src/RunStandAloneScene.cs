using UnityEngine;

public class RunStandAloneScene : MonoBehaviour 
{
	public string loaderScene = "Loader";
	/// <summary>
	/// LoadScene clears this flag before it loads any scene.
	/// </summary>
	public static bool jumpToLoader = true;

	// Update is called once per frame
	void LateUpdate () 
	{
	}
}
