/*
 * Shows and dismisses the tip popup. showTip sets the text, shows the background and button
 * animation, and shows the stars only if showStars is true at that moment. Touching the popup
 * hides it and clears showStars, so callers must set the flag again before each tip that needs
 * stars.
 */
using UnityEngine;

public class TipBehaviour : MonoBehaviour {


	public TextMesh textTip;
	public GameObject backGroundTip;

	public GameObject stars;
	public bool showStars;
	// Use this for initialization
	void Start () {
		hideItem (stars);
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	void OnTouchExit(){

		gameObject.GetComponent<ButtonAnimation>().HideButton();
		backGroundTip.renderer.enabled = false;
		showStars = false;

	}

	public void showTip(string tip){

		textTip.text = tip;
		backGroundTip.renderer.enabled = true;
		gameObject.GetComponent<ButtonAnimation>().ShowButton();

		if (showStars) {
			showItem(stars);
		} else {
			
			hideItem(stars);
		}

	}

	void hideItem(GameObject item){
		
		// Toggles every renderer under the object and the object's own collider, so hidden stars
		// neither draw nor receive touches.
		Renderer[] renderers = item.GetComponentsInChildren<Renderer>();
		
		for(int i=0; i < renderers.Length; i++){
			
			renderers[i].enabled = false;
			
		}
		
		if (item.GetComponent<Renderer> () != null) {
			
			item.GetComponent<Renderer> ().enabled = false;
			
		}
		
		if (item.GetComponent<Collider> () != null) {
			
			item.GetComponent<Collider> ().enabled = false;
			
		}
		
		
	}
	
	void showItem(GameObject item){
		Renderer[] renderers = item.GetComponentsInChildren<Renderer>();
		
		for(int i=0; i < renderers.Length; i++){
			
			renderers[i].enabled = true;
			
		}
		
		if (item.GetComponent<Renderer> () != null) {
			
			item.GetComponent<Renderer> ().enabled = true;
			
		}
		
		if (item.GetComponent<Collider> () != null) {
			
			item.GetComponent<Collider> ().enabled = true;
			
		}
		
	}

}
