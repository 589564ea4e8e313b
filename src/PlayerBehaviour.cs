using UnityEngine;

/// <summary>
/// Loadout panel of the shop. Its SlotPlayerBehaviour children show the saved loadout from the
/// start; the open tab marks which of them serve it. selectSlot is the player slot the shop fills.
/// </summary>
public class PlayerBehaviour : MonoBehaviour {

	public static SlotPlayerBehaviour selectSlot;

	public SlotPlayerBehaviour primaryGun;
	public SlotPlayerBehaviour secundaryGun;
	public SlotPlayerBehaviour bomb1;
	public SlotPlayerBehaviour bomb2;

	// Use this for initialization
	void Start () {

		foreach (SlotPlayerBehaviour slot in GetComponentsInChildren<SlotPlayerBehaviour>()) {

			switch (slot.TypeSlot) {
			case TypeSlotPlayer.NormalWeapon1:
				ShowLoadout(slot, PropsController.GetPrimaryWeapon(0, false), PropType.PROP_NORMALWEAPON);
				break;
			case TypeSlotPlayer.NormalWeapon2:
				ShowLoadout(slot, PropsController.GetPrimaryWeapon(1, false), PropType.PROP_NORMALWEAPON);
				break;
			case TypeSlotPlayer.SpecialWeapon:
				ShowLoadout(slot, PropsController.GetPrimaryWeapon(2, false), PropType.PROP_SPECIALWEAPON);
				break;
			case TypeSlotPlayer.Bomb1:
				ShowLoadout(slot, PropsController.GetSecondaryWeapon(0, false), PropType.PROP_CONSUMWEAPON);
				break;
			case TypeSlotPlayer.Bomb2:
				ShowLoadout(slot, PropsController.GetSecondaryWeapon(1, false), PropType.PROP_CONSUMWEAPON);
				break;
			}
		}
	}

	private void ShowLoadout(SlotPlayerBehaviour slot, WeaponBase weapon, PropType type){

		slot.empty = (weapon == null);

		if (weapon != null) {

			PropsBehaviour item = weapon.GetComponent<PropsBehaviour>();
			slot.SetItem(item, PropsController.GetPropIndex(item.propName, type));

		} else {

			slot.refreshSlot();

		}
	}

	public void SetNormalGunDisponible(){

		SetDisponible(TypeSlotPlayer.NormalWeapon1, TypeSlotPlayer.NormalWeapon2);

	}

	/// <summary>
	/// The special tab has a single slot, so it becomes the selected slot that the equip button
	/// fills.
	/// </summary>
	public void SetEspecialGunDisponible(){

		SetDisponible(TypeSlotPlayer.SpecialWeapon);

		foreach (SlotPlayerBehaviour slot in GetComponentsInChildren<SlotPlayerBehaviour>()) {
			if (slot.TypeSlot == TypeSlotPlayer.SpecialWeapon)
				selectSlot = slot;
		}

	}

	public void SetBombDisponible(){

		SetDisponible(TypeSlotPlayer.Bomb1, TypeSlotPlayer.Bomb2);

	}

	// Hats and riders go on the cowboy, so no slot serves their tabs.
	public void SetHatDisponible(){

		SetDisponible();

	}

	public void SetRiderDisponible(){

		SetDisponible();

	}

	/// <summary>
	/// Slots of the given types serve the open tab; a selected slot of another tab is dropped.
	/// </summary>
	private void SetDisponible(params TypeSlotPlayer[] types){

		foreach (SlotPlayerBehaviour slot in GetComponentsInChildren<SlotPlayerBehaviour>()) {

			bool serves = System.Array.IndexOf(types, slot.TypeSlot) >= 0;

			slot.SetDisponible(serves);

			if (!serves && selectSlot == slot)
				selectSlot = null;
		}
	}
}
