using UnityEngine;

public class ShowTutorialInGameBehaviour : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// The flag is written before loading, so the tutorial opens only the first time.
		if(!PlayerPrefsSecure.HasKey("ViewTutorial"))
		{	
			PlayerPrefsSecure.SetInt("ViewTutorial",1);
			Application.LoadLevel("Tutorial1");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
