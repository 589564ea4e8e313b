/*
 * Shows the icon and ammo count of the cowboy's primary or secondary weapon, depending on slot.
 * SwapWeapon sets the icon or the empty texture and then calls UpdateWeapon. UpdateWeapon sets the
 * count, the number background and, when the quantity is positive, the icon again.
 */
using UnityEngine;

public class WeaponHudDisplay : MonoBehaviour {
	public enum WeaponSlot {
		PRIMARY = 0,
		SECONDARY
	}
	
	public TextMesh numberTotal;
	public GameObject slotNumber;
	public WeaponSlot slot;
	public Texture empty;
	private Texture numberBG;
	
	/// <summary>
	/// This reads the weapon fresh on each access, so it always follows the cowboy's current
	/// weapons.
	/// </summary>
	private WeaponBase weapon{
		get{
			if (slot == WeaponSlot.PRIMARY){
				return CowboyInGameControl.instance.cowboy.primaryWeapon;
			}else{
				return CowboyInGameControl.instance.cowboy.secondaryWeapon;
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		// The original number background is saved so UpdateWeapon can bring it back after the
		// empty texture has been shown.
		this.numberBG = slotNumber.renderer.material.mainTexture;
	}
	
	public void UpdateWeapon(){
		PropsBehaviour weaponInfo = null;
		if (weapon){
			weaponInfo = weapon.GetComponent<PropsBehaviour>();
		}
		
		if (weaponInfo){
			// A positive quantity shows a two-digit count, so 7 shows as 07.
			if (weaponInfo.GetQuantity() > 0 ){
				slotNumber.renderer.enabled = true;
				numberTotal.text = weaponInfo.GetQuantity().ToString("D2");
				slotNumber.renderer.material.mainTexture= this.numberBG;
				this.renderer.material.mainTexture = weaponInfo.icon;
			}else{
				// An infinite weapon with quantity 0 hides the number entirely. A finite weapon
				// shows the empty texture with no text.
				if (weapon && weapon.isInfinityAmmo ){
					slotNumber.renderer.enabled = false;
					numberTotal.text = string.Empty;
				}else{
					numberTotal.text = string.Empty;
					slotNumber.renderer.enabled = true;
					slotNumber.renderer.material.mainTexture = this.empty;
				}
			}
		}else{
			slotNumber.renderer.enabled = false;
			numberTotal.text = string.Empty;
		}
	}
	
	
	public void SwapWeapon(){
		PropsBehaviour weaponInfo = null;
		if (weapon){
			weaponInfo = weapon.GetComponent<PropsBehaviour>();
		}
		// The icon shows as empty when there is no weapon or no PropsBehaviour, or when finite
		// ammo has currentAmmo 0.
		if (!weapon || !weaponInfo || (!weapon.isInfinityAmmo && weapon.currentAmmo == 0)){
			this.renderer.material.mainTexture = empty;
		}else{
			this.renderer.material.mainTexture = weaponInfo.icon;
		}
		
		// If currentAmmo is 0 but GetQuantity returns 3, the empty texture set above is replaced
		// by the weapon icon in this call.
		UpdateWeapon();
	}
}
