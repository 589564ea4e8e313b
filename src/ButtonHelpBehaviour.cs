using UnityEngine;

/// <summary>
/// Opens the help panel when tapped.
/// </summary>
public class ButtonHelpBehaviour : MonoBehaviour {

	public HelpBehaviour helpInfo;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTap(){
		helpInfo.ShowHelp();
	}
}
