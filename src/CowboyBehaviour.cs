using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's cowboy: carries the loadout saved in the shop (weapons, hat, rider), fires the
/// weapons when told and loses its armour before its life.
/// The life shows as three hearts, so one heart is a third of maxLife; each iron heart of the hat
/// and of the rider adds one heart of life on top. Damage takes the hat's hearts first (the hat
/// flies off), then the rider's (the rider runs away), then the cowboy's own life.
/// </summary>
public class CowboyBehaviour : CharacterLivingBehaviour
{
	/// <summary>
	/// Where the primary weapon is held; the hat goes on hatBone.
	/// </summary>
	public Transform weaponBone;
	public Transform hatBone;

	public float damageMultiplier = 1;

	public ArmorDisplayBehaviour armorDisplay;
	public AnimationClip dyingAnimation;

	public WeaponBase primaryWeapon { get; private set; }
	public WeaponBase secondaryWeapon { get; private set; }

	public CowboyStates currentCowboyState { get; private set; }

	private List<WeaponBase> primaryWeapons = new List<WeaponBase>();
	private List<WeaponBase> secondaryWeapons = new List<WeaponBase>();

	private HatBehaviour hat;
	private RiderBehaviour rider;
	private ClosestAutoAim autoAim;

	private float baseLife;
	private float heartLife;
	private float riderLife;
	private int shownArmor = -1;

	protected override void Start()
	{
		autoAim = GetComponent<ClosestAutoAim>();
		currentCowboyState = CowboyStates.IDLE;

		// The loadout saved in the shop: two normal weapons and a special one, two bombs.
		for(int i = 0; i < 3; i++) {
			WeaponBase weapon = PropsController.GetPrimaryWeapon(i, true);
			if(weapon) {
				HoldWeapon(weapon, primaryWeapons);
			}
		}
		for(int i = 0; i < 2; i++) {
			WeaponBase weapon = PropsController.GetSecondaryWeapon(i, true);
			if(weapon) {
				HoldWeapon(weapon, secondaryWeapons);
			}
		}
		if(primaryWeapons.Count > 0) SelectPrimaryWeapon(primaryWeapons[0]);
		if(secondaryWeapons.Count > 0) secondaryWeapon = secondaryWeapons[0];

		WearingHat(PropsController.GetCurrentHat(true));
		MountRider(PropsController.GetCurrentRider(true));

		baseLife = maxLife;
		heartLife = maxLife / 3;
		riderLife = rider ? rider.ironHearts * heartLife : 0;
		float hatLife = hat ? hat.ironHearts * heartLife : 0;
		ApplyExtraLife(riderLife + hatLife);

		// Fills the life, the armour's included.
		base.Start();
	}

	protected override void Update()
	{
		currentCowboyState = CowboyStates.IDLE;

		base.Update();

		if(inChillyEffect) {
			timerChillyEffect -= Time.deltaTime;
			if(timerChillyEffect <= 0) {
				inChillyEffect = false;
			}
		}

		if(hat && currentLife < baseLife + riderLife) {
			LoseHat();
		}
		if(rider && currentLife < baseLife) {
			LoseRider();
		}

		int armor = Mathf.Clamp(Mathf.CeilToInt((currentLife - baseLife) / heartLife), 0, 3);
		if(armorDisplay && armor != shownArmor) {
			armorDisplay.SetArmor(armor);
			shownArmor = armor;
		}

		if(currentLivingState == LivingStates.DYING) {
			// Dead once the dying clip is over.
			if(!animation || !dyingAnimation || !animation.IsPlaying(dyingAnimation.name)) {
				OnAnimationOver();
			}
		}
		else if(rider && animation) {
			// On a rider the cowboy plays the rider's clips; a mounted cowboy only runs.
			AnimationClip clip = (currentLivingState == LivingStates.RUNNING) ? rider.cowboyWalkAnimation : rider.cowboyIdleAnimation;
			if(clip) {
				animation.CrossFade(clip.name);
			}
		}
	}

	public override bool isRunning()
	{
		return rider != null;
	}

	void OnDying()
	{
		if(animation && dyingAnimation) {
			animation.Play(dyingAnimation.name, PlayMode.StopAll);
		}
	}

	void OnDead()
	{
		CowboyInGameControl.instance.CallEndLevel();
	}

	/// <summary>
	/// Fires the primary weapon if its rate and ammo allow; with auto aim the cowboy first turns
	/// to the closest target.
	/// </summary>
	public bool FirePrimary()
	{
		return Fire(primaryWeapon, CowboyStates.FIRING);
	}

	public bool FireSecondary()
	{
		return Fire(secondaryWeapon, CowboyStates.THROWING);
	}

	private bool Fire(WeaponBase weapon, CowboyStates state)
	{
		if(!weapon || !canControl) {
			return false;
		}
		// fireRate is in shots per second.
		if(Time.time < weapon.lastTimeFired + 1 / weapon.fireRate) {
			return false;
		}
		if(!weapon.isInfinityAmmo && weapon.currentAmmo <= 0) {
			return false;
		}

		if(autoAim && autoAim.closestObject) {
			Vector3 dir = autoAim.closestObject.transform.position - transform.position;
			dir.y = 0;
			if(dir != Vector3.zero) {
				transform.rotation = Quaternion.LookRotation(dir);
			}
		}

		if(!weapon.DoFire(movement.velocity, transform)) {
			return false;
		}
		weapon.lastTimeFired = Time.time;

		if(!weapon.isInfinityAmmo) {
			weapon.currentAmmo--;
			PropsBehaviour prop = weapon.GetComponent<PropsBehaviour>();
			if(prop) {
				prop.UseIt(1);
				prop.SaveToDisk();
			}
		}

		currentCowboyState = state;
		return true;
	}

	/// <summary>
	/// The bombs carried (the pause pop-up lists them).
	/// </summary>
	public WeaponBase[] GetSecondaryWeapons()
	{
		return secondaryWeapons.ToArray();
	}

	/// <summary>
	/// Next weapon of the loadout, round.
	/// </summary>
	public void NextPrimaryWeapon()
	{
		if(primaryWeapons.Count < 2) return;
		int index = (primaryWeapons.IndexOf(primaryWeapon) + 1) % primaryWeapons.Count;
		SelectPrimaryWeapon(primaryWeapons[index]);
		currentCowboyState = CowboyStates.CHANGING_WEAPON;
	}

	public void NextSecondaryWeapon()
	{
		if(secondaryWeapons.Count < 2) return;
		int index = (secondaryWeapons.IndexOf(secondaryWeapon) + 1) % secondaryWeapons.Count;
		secondaryWeapon = secondaryWeapons[index];
		currentCowboyState = CowboyStates.CHANGING_WEAPON;
	}

	/// <summary>
	/// Puts the weapon in the place of the one in hand (the shop's choice).
	/// </summary>
	public void ChangePrimaryWeapon(WeaponBase weapon)
	{
		ReplaceWeapon(primaryWeapon, weapon, primaryWeapons);
		SelectPrimaryWeapon(weapon);
	}

	public void ChangeSecondaryWeapon(WeaponBase weapon)
	{
		ReplaceWeapon(secondaryWeapon, weapon, secondaryWeapons);
		secondaryWeapon = weapon;
	}

	/// <summary>
	/// Adds a weapon found in the level to the loadout and takes it in hand.
	/// </summary>
	public void LoadPrimaryWeapon(WeaponBase weapon)
	{
		HoldWeapon(weapon, primaryWeapons);
		SelectPrimaryWeapon(weapon);
	}

	public void LoadSecondaryWeapon(WeaponBase weapon)
	{
		HoldWeapon(weapon, secondaryWeapons);
		secondaryWeapon = weapon;
	}

	private void ReplaceWeapon(WeaponBase old, WeaponBase weapon, List<WeaponBase> weapons)
	{
		int index = weapons.IndexOf(old);
		HoldWeapon(weapon, weapons);
		if(index >= 0) {
			weapons.Remove(weapon);
			weapons[index] = weapon;
			Destroy(old.gameObject);
		}
	}

	/// <summary>
	/// Weapons are carried on the cowboy, put away (inactive) until taken in hand; the bombs stay
	/// put away and are thrown as copies.
	/// </summary>
	private void HoldWeapon(WeaponBase weapon, List<WeaponBase> weapons)
	{
		weapon.transform.parent = (weapons == primaryWeapons) ? weaponBone : transform;
		weapon.transform.localPosition = Vector3.zero;
		weapon.transform.localRotation = Quaternion.identity;
		PropsBehaviour prop = weapon.GetComponent<PropsBehaviour>();
		if(prop) {
			weapon.currentAmmo = prop.GetQuantity();
		}
		weapon.gameObject.SetActive(false);
		weapons.Add(weapon);
	}

	private void SelectPrimaryWeapon(WeaponBase weapon)
	{
		if(primaryWeapon) {
			primaryWeapon.gameObject.SetActive(false);
		}
		primaryWeapon = weapon;
		primaryWeapon.gameObject.SetActive(true);
	}

	public void WearingHat(HatBehaviour newHat)
	{
		hat = newHat;
		if(hat) {
			hat.transform.parent = hatBone;
			hat.transform.localPosition = Vector3.zero;
			hat.transform.localRotation = Quaternion.identity;
		}
	}

	public void MountRider(RiderBehaviour newRider)
	{
		CharacterController controller = GetComponent<CharacterController>();
		if(rider) {
			RemoveSpeedFactor(rider.speedMultiplier);
			controller.center -= rider.colliderOffset;
		}
		rider = newRider;
		if(rider) {
			rider.transform.parent = transform;
			rider.transform.localPosition = Vector3.zero;
			rider.transform.localRotation = Quaternion.identity;
			ApplySpeedFactor(rider.speedMultiplier);
			controller.center += rider.colliderOffset;
		}
	}

	private void LoseHat()
	{
		hat.FlyWay();
		hat = null;
		currentCowboyState = CowboyStates.LOSING_HAT;
	}

	private void LoseRider()
	{
		rider.OnGetLost();
		RemoveSpeedFactor(rider.speedMultiplier);
		GetComponent<CharacterController>().center -= rider.colliderOffset;
		if(animation && rider.cowboyLoosingAnimation) {
			animation.Play(rider.cowboyLoosingAnimation.name);
		}
		rider = null;
		currentCowboyState = CowboyStates.LOSING_RIDE;
	}
}
