/*
 * Fires pooled projectiles from the gun muzzle in an even fan and drives the shot effects: shell
 * particle, muzzle flash animation, sound and muzzle light. Start builds the effect objects under
 * the barrel and muzzle, DoFire spawns the shots and triggers each effect, and Update turns the
 * light off shortly after a shot.
 */
using UnityEngine;

public class WeaponProjectileBehaviour : WeaponBase {
	public float muzzleFireScale = 1f;
	public AudioClip soundFire;
	public ProjectileBase projectile;
    public ParticleSystem gunShellPrefab;
    public GameObject muzzleFirePrefab;
	public float muzzleProjectileOffset;

	public Transform gunBarrel;
	private ParticleSystem gunShell;
	private GameObject muzzleFire;
	private string[] muzzleAnimations;

	protected override void Awake(){
		// The spread count is forced to at least one before base setup runs.
		if (fireSpreadQtd < 1) fireSpreadQtd = 1;
		base.Awake();
	}

	protected override void Start() {
		base.Start();

		lastTimeFired = 0;

		if (gunShellPrefab){
			gunShell = (Instantiate(gunShellPrefab) as ParticleSystem);
			gunShell.transform.parent = gunBarrel;
			gunShell.transform.localPosition = Vector3.zero;
			gunShell.transform.localRotation = Quaternion.identity;

			// With looping and emission off, shells appear only through the Emit(1) call in
			// DoFire.
			gunShell.loop = false;
			gunShell.enableEmission = false;

			// A child named Plane is moved under the cowboy at its origin, so it no longer follows
			// the barrel.
			Transform shellPlane = gunShell.transform.Find("Plane");
			if (shellPlane){
				shellPlane.parent = cowboy.transform;
				shellPlane.localPosition = Vector3.zero;
				shellPlane.localRotation = Quaternion.identity;
			}
		}

		if (muzzleFirePrefab){
			muzzleFire = (Instantiate(muzzleFirePrefab) as GameObject);
			muzzleFire.transform.parent = gunMuzzle;
			muzzleFire.transform.localPosition = Vector3.zero;
			muzzleFire.transform.localRotation = Quaternion.identity;
			muzzleFire.transform.localScale = Vector3.one * muzzleFireScale;

			// Clips play once and not on load; each is recorded by name for a random pick in
			// DoFire and set 99% through.
			muzzleFire.animation.wrapMode = WrapMode.Once;
			muzzleFire.GetComponentInChildren<Renderer>().material.SetColor("_TintColor", muzzleColor);

			muzzleFire.animation.playAutomatically = false;

			muzzleAnimations = new string[muzzleFire.animation.GetClipCount()];
			int iClip = 0;
			foreach (AnimationState animState in muzzleFire.animation) {
				muzzleAnimations[iClip++] = animState.name;
				muzzleFire.animation[animState.name].normalizedTime = 0.99f;
			}
		}
	}

	protected override void Update () {
		base.Update();

		// The light goes off once 0.3/fireRate seconds have passed since lastTimeFired, e.g.
		// fireRate 3 gives 0.1 seconds.
		if (muzzleLight && lastTimeFired + 0.3f / fireRate < Time.time){
			muzzleLight.enabled = false;
		}
	}

	public override bool DoFire(Vector3 relVelocity, Transform direction) {
		if (fireSpreadQtd < 1) fireSpreadQtd = 1;

		float angleRotateStep = (fireSpreadQtd == 1) ? 0 : fireSpreadAngle * 2 / (fireSpreadQtd - 1);
		float angleCurrent = (fireSpreadQtd == 1) ? 0 : -(Mathf.Floor(angleRotateStep * (fireSpreadQtd - 1) / 2));

		for (int i=0; i < fireSpreadQtd; i++){
			ProjectileBase shot = (ReusableObjectManager.GetObject(projectile, gunMuzzle.position) as ProjectileBase);
			
			shot.transform.rotation = direction.rotation;

			// Each shot is pushed forward along its own axis by muzzleProjectileOffset before the
			// fan yaw is applied.
			shot.transform.Translate(Vector3.forward * muzzleProjectileOffset, Space.Self);

			shot.transform.Rotate(Vector3.up, Random.Range(angleCurrent * 0.9f, angleCurrent * 1.1f));
			// Damage is scaled by the cowboy multiplier, then split across the fan, e.g. 30 × 2 /
			// 3 = 20 per shot; speed varies by up to 10%.
			shot.SetAttributes(fireDamage * cowboy.damageMultiplier / fireSpreadQtd, fireRange, 
			                  Random.Range(fireSpeed * 0.9f, fireSpeed * 1.1f), relVelocity);

			if (useAgainstPlayer) shot.SetAgainstPlayer();
			shot.Fire();

			angleCurrent += angleRotateStep;
		}
	
		// Sound, shell, flash and light each fire once per call, however many shots were spawned.
		AudioManager.PlaySFX(soundFire, false);
		if (gunShell) gunShell.Emit(1);

		if (muzzleFire) {
			muzzleFire.animation.Play(muzzleAnimations[Random.Range(0, muzzleAnimations.Length)]);
		}

		if (muzzleLight) muzzleLight.enabled = true;

		return true;
	}
}
