using UnityEngine;

/// <summary>
/// Catalogue of the items (one inspector array of prefabs per PropType) and the cowboy's loadout.
/// Awake sets the instance the static calls use, loads every item's saved state and the loadout,
/// and sets the maxima the shop's bars divide by. Item states are saved under their type and name,
/// the loadout by item name.
/// </summary>
public class PropsController : MonoBehaviour {

	public static PropsController instance;

	public PropsBehaviour[] normalWeapons = new PropsBehaviour[0];
	public PropsBehaviour[] specialWeapons = new PropsBehaviour[0];
	public PropsBehaviour[] consumableWeapons = new PropsBehaviour[0];
	public PropsBehaviour[] hats = new PropsBehaviour[0];
	public PropsBehaviour[] riders = new PropsBehaviour[0];

	// Names of the items in the loadout: primary 0 and 1 normal weapons, 2 the special weapon;
	// secondary 0 and 1 the bombs. An empty name is an empty slot.
	private string[] primaryWeapons = new string[3];
	private string[] secondaryWeapons = new string[2];
	private string currentHat;
	private string currentRider;

	// The objects made of the loadout for the cowboy, handed out again while they live.
	private WeaponBase[] livePrimaryWeapons = new WeaponBase[3];
	private WeaponBase[] liveSecondaryWeapons = new WeaponBase[2];
	private HatBehaviour liveHat;
	private RiderBehaviour liveRider;

	void Awake () {
		instance = this;

		foreach (PropType type in System.Enum.GetValues(typeof(PropType))) {
			foreach (PropsBehaviour prop in GetPropsOfType(type)) {
				prop.InitProperties();
				prop.Unserialize(PlayerPrefsSecure.GetString(PropKey(prop)));
			}
		}

		for (int i = 0; i < primaryWeapons.Length; i++) {
			primaryWeapons[i] = PlayerPrefsSecure.GetString("PrimaryWeapon" + i);
		}
		for (int i = 0; i < secondaryWeapons.Length; i++) {
			secondaryWeapons[i] = PlayerPrefsSecure.GetString("SecondaryWeapon" + i);
		}
		currentHat = PlayerPrefsSecure.GetString("CurrentHat");
		currentRider = PlayerPrefsSecure.GetString("CurrentRider");

		// A save without a loadout starts with the first normal weapon, the first hat and the
		// first rider: the shop's buttons read the current hat and rider without a null check.
		if (!PlayerPrefsSecure.HasKey("PrimaryWeapon0") && normalWeapons.Length > 0)
			primaryWeapons[0] = normalWeapons[0].propName;
		if (!PlayerPrefsSecure.HasKey("CurrentHat") && hats.Length > 0)
			currentHat = hats[0].propName;
		if (!PlayerPrefsSecure.HasKey("CurrentRider") && riders.Length > 0)
			currentRider = riders[0].propName;

		// Maxima of the whole catalogue, for LevelBarBehaviour and EfficiencyBarBehaviour.
		WeaponBase.fireDamageMAX = 0;
		WeaponBase.fireRateMAX = 0;
		WeaponBase.fireRangeMAX = 0;
		WeaponBase.efectivityMAX = 0;
		SummarizeWeapons(normalWeapons);
		SummarizeWeapons(specialWeapons);
		SummarizeWeapons(consumableWeapons);

		foreach (PropsBehaviour rider in riders) {
			rider.GetComponent<RiderBehaviour>().SummarizeMaxValues();
		}
	}

	private void SummarizeWeapons (PropsBehaviour[] props) {
		foreach (PropsBehaviour prop in props) {
			WeaponBase weapon = prop.GetComponent<WeaponBase>();
			if (weapon.fireDamageMaxLevel > WeaponBase.fireDamageMAX)
				WeaponBase.fireDamageMAX = weapon.fireDamageMaxLevel;
			if (weapon.fireRateMaxLevel > WeaponBase.fireRateMAX)
				WeaponBase.fireRateMAX = weapon.fireRateMaxLevel;
			if (weapon.fireRangeMaxLevel > WeaponBase.fireRangeMAX)
				WeaponBase.fireRangeMAX = weapon.fireRangeMaxLevel;
			// The efficiency bar places a weapon by how far apart its ninja and alien
			// effectivities are.
			float efectivity = Mathf.Abs(weapon.ninjaEfectivity - weapon.alienEfectivity);
			if (efectivity > WeaponBase.efectivityMAX)
				WeaponBase.efectivityMAX = efectivity;
		}
	}

	private static string PropKey (PropsBehaviour prop) {
		return "Prop_" + prop.type.ToString() + "_" + prop.propName;
	}

	/* Catalogue */

	public static PropsBehaviour[] GetPropsOfType (PropType type) {
		switch (type) {
		case PropType.PROP_NORMALWEAPON:
			return instance.normalWeapons;
		case PropType.PROP_SPECIALWEAPON:
			return instance.specialWeapons;
		case PropType.PROP_CONSUMWEAPON:
			return instance.consumableWeapons;
		case PropType.PROP_HAT:
			return instance.hats;
		default:
			return instance.riders;
		}
	}

	/// <summary>
	/// Index of the item with that name in its type's array, or -1.
	/// </summary>
	public static int GetPropIndex (string propName, PropType type) {
		PropsBehaviour[] props = GetPropsOfType(type);
		for (int i = 0; i < props.Length; i++) {
			if (props[i].propName == propName)
				return i;
		}
		return -1;
	}

	public static int GetTotalNormalWeapons () {
		return instance.normalWeapons.Length;
	}

	public static int GetTotalSpecialWeapons () {
		return instance.specialWeapons.Length;
	}

	public static int GetTotalComsumibles () {
		return instance.consumableWeapons.Length;
	}

	public static int GetTotalHats () {
		return instance.hats.Length;
	}

	public static int GetTotalRiders () {
		return instance.riders.Length;
	}

	/// <summary>
	/// Cheat mode: unlocks the item and gives it to the player, then saves it.
	/// </summary>
	public static void UnlockItem (PropType type, int index) {
		PropsBehaviour prop = GetPropsOfType(type)[index];
		prop.Unlock();
		prop.HaveIt_Force();
		prop.SaveToDisk();
	}

	public static void FoundItem (PropType type, int index) {
		PropsBehaviour prop = GetPropsOfType(type)[index];
		prop.FoundIt();
		prop.SaveToDisk();
	}

	/// <summary>
	/// Stores the item's state. An object made of a catalogue item (the cowboy's weapon, a pickup)
	/// saves for that item, so the catalogue takes the same state.
	/// </summary>
	public static void SaveProp (PropsBehaviour prop) {
		string record = prop.Serialize();
		PlayerPrefsSecure.SetString(PropKey(prop), record);

		int index = GetPropIndex(prop.propName, prop.type);
		if (index >= 0 && GetPropsOfType(prop.type)[index] != prop)
			GetPropsOfType(prop.type)[index].Unserialize(record);
	}

	/* New objects of the catalogue's prefabs */

	public static WeaponBase InstantiateNormalWeapon (int index) {
		return MakeObject(instance.normalWeapons[index].GetComponent<WeaponBase>());
	}

	public static WeaponBase InstantiateSpecialWeapon (int index) {
		return MakeObject(instance.specialWeapons[index].GetComponent<WeaponBase>());
	}

	public static WeaponBase InstantiateConsumableWeapon (int index) {
		return MakeObject(instance.consumableWeapons[index].GetComponent<WeaponBase>());
	}

	/// <summary>
	/// A new object of the item's prefab with the item's state (owned, quantity, level...): the
	/// state is not in the prefab's serialised fields, so Instantiate alone leaves the defaults.
	/// </summary>
	private static T MakeObject<T> (T item) where T : Component {
		T newObject = Instantiate(item) as T;
		newObject.GetComponent<PropsBehaviour>().Unserialize(item.GetComponent<PropsBehaviour>().Serialize());
		return newObject;
	}

	/* Loadout. With live false the catalogue's own item is returned (the shop compares it with
	 * the catalogue's items); with true the object made of it for the cowboy: made from the prefab
	 * the first time, handed back while it lives and still holds that item, so comparing or reading
	 * it leaves no stray copies. Null when the slot is empty. */

	public static WeaponBase GetPrimaryWeapon (int index, bool live) {
		PropType type = (index == 2) ? PropType.PROP_SPECIALWEAPON : PropType.PROP_NORMALWEAPON;
		WeaponBase weapon = GetWeapon(instance.primaryWeapons[index], type);
		if (weapon == null || !live)
			return weapon;
		return LiveObject(ref instance.livePrimaryWeapons[index], weapon);
	}

	public static WeaponBase GetSecondaryWeapon (int index, bool live) {
		WeaponBase weapon = GetWeapon(instance.secondaryWeapons[index], PropType.PROP_CONSUMWEAPON);
		if (weapon == null || !live)
			return weapon;
		return LiveObject(ref instance.liveSecondaryWeapons[index], weapon);
	}

	public static void SetPrimaryWeapon (int index, PropsBehaviour prop) {
		instance.primaryWeapons[index] = prop.propName;
		PlayerPrefsSecure.SetString("PrimaryWeapon" + index, prop.propName);
		PlayerPrefsSecure.SaveToDisk();
	}

	public static void SetSecondaryWeapon (int index, PropsBehaviour prop) {
		instance.secondaryWeapons[index] = prop.propName;
		PlayerPrefsSecure.SetString("SecondaryWeapon" + index, prop.propName);
		PlayerPrefsSecure.SaveToDisk();
	}

	public static HatBehaviour GetCurrentHat (bool live) {
		int index = GetPropIndex(instance.currentHat, PropType.PROP_HAT);
		if (index < 0)
			return null;
		HatBehaviour hat = instance.hats[index].GetComponent<HatBehaviour>();
		if (!live)
			return hat;
		return LiveObject(ref instance.liveHat, hat);
	}

	public static void SetCurrentHat (PropsBehaviour prop) {
		instance.currentHat = prop.propName;
		PlayerPrefsSecure.SetString("CurrentHat", prop.propName);
		PlayerPrefsSecure.SaveToDisk();
	}

	public static RiderBehaviour GetCurrentRider (bool live) {
		int index = GetPropIndex(instance.currentRider, PropType.PROP_RIDER);
		if (index < 0)
			return null;
		RiderBehaviour rider = instance.riders[index].GetComponent<RiderBehaviour>();
		if (!live)
			return rider;
		return LiveObject(ref instance.liveRider, rider);
	}

	public static void SetCurrentRider (PropsBehaviour prop) {
		instance.currentRider = prop.propName;
		PlayerPrefsSecure.SetString("CurrentRider", prop.propName);
		PlayerPrefsSecure.SaveToDisk();
	}

	private static WeaponBase GetWeapon (string propName, PropType type) {
		int index = GetPropIndex(propName, type);
		if (index < 0)
			return null;
		return GetPropsOfType(type)[index].GetComponent<WeaponBase>();
	}

	/// <summary>
	/// The object made of item, or a new one when there is none, it was destroyed or it holds
	/// another item.
	/// </summary>
	private static T LiveObject<T> (ref T liveObject, T item) where T : Component {
		if (liveObject == null || liveObject.GetComponent<PropsBehaviour>().propName != item.GetComponent<PropsBehaviour>().propName)
			liveObject = MakeObject(item);
		return liveObject;
	}
}
