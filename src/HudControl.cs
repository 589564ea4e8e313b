using UnityEngine;

/// <summary>
/// The level's HUD. Its buttons (HudMessageButton with this object as target) send it
/// "OnShootPrimary", "OnShootSecondary", "OnChangeWeapon", "OnChangeBomb" and "OnPause".
/// </summary>
public class HudControl : MonoBehaviour {

	/// <summary>
	/// The HUD buttons that MogaInputControl taps.
	/// </summary>
	public GameObject changeWeapon;
	public GameObject changeBomb;
	public GameObject ShootSecondary;

	public WeaponHudDisplay[] weaponDisplays;

	private CowboyBehaviour cowboy;
	private bool weaponsShown = false;

	void Start () {
		cowboy = CowboyInGameControl.instance.cowboy;
	}

	void Update () {
		// The displays are first filled on the first frame, once every Start has run: the cowboy
		// has taken its loadout and the displays have kept their backgrounds.
		if (!weaponsShown) {
			weaponsShown = true;
			UpdateWeaponsStatus();
		}
	}

	public void OnShootPrimary () {
		if (cowboy.FirePrimary() && !cowboy.primaryWeapon.isInfinityAmmo) {
			UpdateWeaponsStatus();
		}
	}

	public void OnShootSecondary () {
		if (cowboy.FireSecondary()) {
			UpdateWeaponsStatus();
		}
	}

	public void OnChangeWeapon () {
		cowboy.NextPrimaryWeapon();
		UpdateWeaponsStatus();
	}

	public void OnChangeBomb () {
		cowboy.NextSecondaryWeapon();
		UpdateWeaponsStatus();
	}

	public void OnPause () {
		CowboyInGameControl.instance.PauseGame();
	}

	/// <summary>
	/// Shows the weapons in hand, their icons and ammo.
	/// </summary>
	public void UpdateWeaponsStatus () {
		for (int i = 0; i < weaponDisplays.Length; i++) {
			weaponDisplays[i].SwapWeapon();
		}
	}
}
