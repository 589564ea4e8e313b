/*
 * Drives one category tab of the shop: tapping records it in ShopController.tabClicked, and
 * releasing a touch asks ShopController to go to that tab. HideTab and ShowTab swap the tab
 * texture, slide the tab and its icon and change the icon's alpha. Start calls HideTab, so each
 * tab starts hidden.
 */
using UnityEngine;

public class TabIconBehaviour : MonoBehaviour {

	public float offSetPositionX =0.5f,offSetPositionXIcon = 0.02f;

	public Texture icon;
	public GameObject iconTab,tab;
	public Texture hideTabTexture,showTabTexture;
	public TabCategory idTab;

	Vector3 originalPosition,originalPositionIcon;

	PropsBehaviour[] originalProps = new PropsBehaviour[2];


	Color originalColor;
	Color transparentColor;

	// Use this for initialization
	void Start () {

		iconTab.renderer.material.mainTexture = icon;

		originalPosition = tab.transform.localPosition;
		originalPositionIcon = iconTab.transform.localPosition;

		originalColor.r = 0.5f;
		originalColor.g = 0.5f;
		originalColor.b = 0.5f;
		originalColor.a = 1f;

		transparentColor.r = 0.5f;
		transparentColor.g = 0.5f;
		transparentColor.b = 0.5f;
		transparentColor.a = 0.5f;

		HideTab ();
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTouchExit(){

		ShopController.tabToGo = idTab;
		
		// Opening the hats or riders tab clears the selected player slot.
		if (idTab == TabCategory.HATS || 
		    idTab == TabCategory.RIDERS) {
			
			PlayerBehaviour.selectSlot = null;
			
		}

		ShopController.displayWeaponInCowboy = true;

	}

	void OnTap(){

		ShopController.tabClicked = idTab;
		
	}

	public void HideTab(){
		
		tab.renderer.material.mainTexture = hideTabTexture;
		
		Vector3 position = originalPosition;
		// Offsets start from the positions saved in Start, so repeated calls do not drift.
		position.x -= offSetPositionX;

		tab.transform.localPosition = position;

		
		position = originalPositionIcon;
		position.x -= offSetPositionXIcon;
		iconTab.transform.localPosition = position;
		
		iconTab.renderer.material.color = transparentColor;
		
	}

	public void ShowTab(){

		tab.renderer.material.mainTexture = showTabTexture;
		
		tab.transform.localPosition = originalPosition;
		
		Vector3 position = originalPositionIcon;
		// The icon moves by +offSetPositionXIcon when shown and by -offSetPositionXIcon when
		// hidden, so with the default 0.02 an icon saved at x 1.0 sits at 1.02 or 0.98.
		position.x += offSetPositionXIcon;
		iconTab.transform.localPosition = position;
		
		iconTab.renderer.material.color = originalColor;

	}






}
