/*
 * Shows or hides a help overlay by switching all Renderers under this object and its own Collider
 * on or off together. It starts hidden and hides again on OnTap.
 */
using UnityEngine;

public class HelpBehaviour : MonoBehaviour {
	
	void Start () {
	HideHelp();
	}
	
	
	void Update () {
	
	}
	
	public void ShowHelp(){
		
		Renderer[] rendererChilds = GetComponentsInChildren<Renderer>();
		
		for(int i =0; i < rendererChilds.Length; i++){
			rendererChilds[i].enabled = true;	
		}
		
		if(GetComponent<Renderer>()!=null){
			GetComponent<Renderer>().enabled = true;
		}
		
		// The Collider is switched with the renderers, so the overlay only receives taps while it
		// is visible.
		if(GetComponent<Collider>()!=null){
			GetComponent<Collider>().enabled = true;
		}
	}
	
	public void HideHelp(){
		
		Renderer[] rendererChilds = GetComponentsInChildren<Renderer>();
		
		for(int i =0; i < rendererChilds.Length; i++){
			rendererChilds[i].enabled = false;	
		}
		
		if(GetComponent<Renderer>()!=null){
			GetComponent<Renderer>().enabled = false;
		}
		
		if(GetComponent<Collider>()!=null){
			GetComponent<Collider>().enabled = false;
		}
	}
	
	void OnTap(){
		HideHelp();
	}
}
