/*
 * Builds the gift window from server data. It reads the window title, matches up to three gift
 * names against all props of the five prop types, and lays out and fills up to three gift buttons.
 * The matched items go into static fields that GiftBehaviour reads by slot index. Unused buttons
 * are destroyed, and the remaining buttons are moved toward the centre.
 */
using UnityEngine;
using System.Collections.Generic;

public class GiftController : MonoBehaviour {
	public TextMesh windowTitle;
	public string defaultTitle;
	
	public GameObject buttonGift_1;
	public GameObject buttonGift_2;
	public GameObject buttonGift_3;
	
	public TextMesh labelGift_1;
	public TextMesh labelGift_2;
	public TextMesh labelGift_3;
	
	public MeshRenderer iconGift_1;
	public MeshRenderer iconGift_2;
	public MeshRenderer iconGift_3;
	
	/// <summary>
	/// These are static so GetPropsArray can hand them to slot components; they keep their values
	/// across scenes until the next Start overwrites them.
	/// </summary>
	private static PropsBehaviour item_1 = null;
	private static PropsBehaviour item_2 = null;
	private static PropsBehaviour item_3 = null;
	
	private Vector3 position_1;
	private Vector3 position_2;
	private Vector3 position_3;

	void Start () {


		// Destroy takes effect after this frame, so the rest of Start still runs.
		if (!ZalvedorServerManager.isConnected || !ZalvedorServerManager.hasData) {
				Destroy (this.gameObject);
		}

		if(ZalvedorServerManager.GetRawData() != null) {
			windowTitle.text = ZalvedorServerManager.GetRawData().GetString("windowtitle",defaultTitle);
		}

		List<PropsBehaviour> itemsAvailables = new List<PropsBehaviour>();
		itemsAvailables.AddRange(PropsController.GetPropsOfType(PropType.PROP_NORMALWEAPON));
		itemsAvailables.AddRange(PropsController.GetPropsOfType(PropType.PROP_SPECIALWEAPON));
		itemsAvailables.AddRange(PropsController.GetPropsOfType(PropType.PROP_CONSUMWEAPON));
		itemsAvailables.AddRange(PropsController.GetPropsOfType(PropType.PROP_HAT));
		itemsAvailables.AddRange(PropsController.GetPropsOfType(PropType.PROP_RIDER));

		position_1 = buttonGift_1.transform.position;
		position_2 = buttonGift_2.transform.position;
		position_3 = buttonGift_3.transform.position;
		
		int amountGifts = ZalvedorServerManager.GetData().Count;
		
		// With two gifts, button 2 moves to the midpoint of slots 2 and 3, and button 1 moves to
		// the midpoint of slots 1 and 2. For example, x positions of -2, 0 and 2 become -1 and 1.
		if (amountGifts < 3){
			Destroy (buttonGift_3);
			buttonGift_2.transform.position = new Vector3((position_2.x+position_3.x)/2,position_2.y,position_2.z);
			buttonGift_1.transform.position = new Vector3((position_1.x+position_2.x)/2,position_1.y,position_1.z);
		}
		
		// With one gift, button 1's earlier move is overwritten, and it takes slot 2's original
		// centre position.
		if (amountGifts < 2){
			Destroy (buttonGift_2);
			buttonGift_1.transform.position = position_2;
		}
		
		if (amountGifts < 1){
			Destroy (buttonGift_1);
		}
		
		// ZalvedorServerManager.GetData() retorna el arary con losstrings de los guiftos que tenemos que mostrar
		string itemName_1 = amountGifts > 0 ? ZalvedorServerManager.GetData()[0] : null;
		string itemName_2 = amountGifts > 1 ? ZalvedorServerManager.GetData()[1] : null;
		string itemName_3 = amountGifts > 2 ? ZalvedorServerManager.GetData()[2] : null;

		// Find returns null when no prop has that name, which leaves that slot's icon and label
		// unchanged.
		item_1 = itemName_1 != null ? itemsAvailables.Find( item=> item.propName == itemName_1) : null;
		item_2 = itemName_2 != null ? itemsAvailables.Find( item=> item.propName == itemName_2) : null;
		item_3 = itemName_3 != null ? itemsAvailables.Find( item=> item.propName == itemName_3) : null;


		if (item_1 != null){
			iconGift_1.renderer.material.mainTexture = item_1.icon;
			labelGift_1.text = item_1.propName;
		}
		
		if (item_2 != null){
			iconGift_2.renderer.material.mainTexture = item_2.icon;
			labelGift_2.text = item_2.propName;
		}
		
		if (item_3 != null){
			iconGift_3.renderer.material.mainTexture = item_3.icon;
			labelGift_3.text = item_3.propName;
		}
	}

	public static PropsBehaviour[] GetPropsArray() {
		return new PropsBehaviour[] {item_1, item_2, item_3};
	}
}
