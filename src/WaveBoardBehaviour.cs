/*
 * Shows a round board only in survivor mode. It hides itself at start by turning off every
 * renderer and the collider, and ShowBoard turns them back on and replays its animation.
 */
using UnityEngine;

public class WaveBoardBehaviour : MonoBehaviour {
	
	public TextMesh round;
	
	// Use this for initialization
	void Start () {
		// The board begins invisible and cannot be tapped until ShowBoard is called.
		this.hideItem(this.gameObject);	
	}
	
	public void ShowBoard(){
		if (PlayerStatsController.survivorMode){
			this.showItem(this.gameObject);
			// The animation is rewound to the start, so each call replays it from the beginning.
			this.animation.Rewind();
			this.animation.Play();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// This is written every frame, so the text always matches the current survival round.
		round.text = PlayerStatsController.survivalRound.ToString();
	}
	
	private void hideItem(GameObject item){
		// GetComponentsInChildren also returns the object's own renderer, so the parent is turned
		// off here too.
		Renderer[] renders = item.GetComponentsInChildren<Renderer>();
		for(int c=0 ;c<renders.Length; c++){
			renders[c].enabled = false;
		}
		if (item.GetComponent<Renderer>() != null){
			item.GetComponent<Renderer>().enabled = false;
		}
		
		if (item.GetComponent<Collider>() != null){
			item.GetComponent<Collider>().enabled = false;
		}
	}

	private void showItem(GameObject item){
		
		Renderer[] renders = item.GetComponentsInChildren<Renderer>();
		for(int c=0 ;c<renders.Length; c++){
			renders[c].enabled = true;
		}
		if (item.GetComponent<Renderer>() != null){
			item.GetComponent<Renderer>().enabled = true;
		}
		
		if (item.GetComponent<Collider>() != null){
			item.GetComponent<Collider>().enabled = true;
		}
	}
	
	
}
