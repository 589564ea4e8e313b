using UnityEngine;

/// <summary>
/// Base of the weapons: their fire attributes, ammo and owner. DoFire is the shot itself; whoever
/// holds the weapon decides when to call it (fireRate shots per second) and notes lastTimeFired.
/// </summary>
public class WeaponBase : MonoBehaviour {

	public float fireDamage = 1;
	public float fireRange = 10;
	/// <summary>
	/// Shots per second.
	/// </summary>
	public float fireRate = 1;
	public float fireSpeed = 10;
	public int fireSpreadQtd = 1;
	public float fireSpreadAngle;

	public bool isInfinityAmmo;
	public int currentAmmo;

	public Transform gunMuzzle;
	public Color muzzleColor = Color.white;
	public Light muzzleLight;

	/// <summary>
	/// Levels drawn by the shop's bars, against the catalogue's maxima below.
	/// </summary>
	public int fireDamageMaxLevel;
	public int fireRateMaxLevel;
	public int fireRangeMaxLevel;
	public float ninjaEfectivity;
	public float alienEfectivity;

	/// <summary>
	/// The catalogue's maxima, set by PropsController when it wakes.
	/// </summary>
	public static float fireDamageMAX;
	public static float fireRateMAX;
	public static float fireRangeMAX;
	public static float efectivityMAX;

	[System.NonSerialized]
	public float lastTimeFired;

	public bool useAgainstPlayer { get; protected set; }

	protected CowboyBehaviour cowboy;

	protected virtual void Awake () {
		// Found at once, so a weapon that is held inactive (a spare bomb) still knows the cowboy
		// when it fires; enemy weapons use it too, for its damage multiplier.
		cowboy = FindObjectOfType(typeof(CowboyBehaviour)) as CowboyBehaviour;
	}

	protected virtual void Start () {
	}

	protected virtual void Update () {
	}

	/// <summary>
	/// The weapon then hurts the player and not the enemies.
	/// </summary>
	public void SetAgainstPlayer () {
		useAgainstPlayer = true;
	}

	public virtual bool DoFire (Vector3 relVelocity, Transform direction) {
		return false;
	}
}
