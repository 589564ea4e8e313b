/*
 * Shows tipToShow in the shared tip popup when the object is touched and active is true.
 */
using UnityEngine;

public class TipDisplayOnTouch : MonoBehaviour {
	
	
	public string tipToShow;
	public bool active = true;
	public TipBehaviour TipPrefab;
	private TipBehaviour Tip;
	private Camera mainCamera;


	// Use this for initialization
	void Start () {

		// All instances share one tip popup: an existing one is reused, otherwise the prefab is
		// instantiated at the origin.
		Tip = FindObjectOfType(typeof(TipBehaviour)) as TipBehaviour;

		if (Tip == null) {

			Tip = Instantiate (TipPrefab, Vector3.zero, TipPrefab.transform.rotation) as TipBehaviour;
			
		} else {

			TipPrefab = Tip;
			
		}

		TouchController.AddTouchProcessor(100, typeof(ButtonTouchProcessor));
		
		gameObject.layer = LayerMask.NameToLayer("Button");

	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	
	void OnTouchExit(){

		if (active) {
			
			Tip.showTip (tipToShow);
		}

	}

}
