// Levels: jobs 24-26, 28-30 and their rules.
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using AC = ThrowableBase.ActivateCondition;

/// <summary>
/// Runs scripted levels end to end: each fact builds a fresh scene through Level, adds its own
/// enemies, buttons or props, then calls Start to wake the cowboy, in-game controller and HUD.
/// Input then comes through Host as touches, axes, buttons or taps via the HUD camera, and the
/// asserts check positions, life, ammo texts, states and time scale. Props and area effects are
/// built as prefabs by the static helpers, and instances come from ReusableObjectManager, so
/// several facts check that pooled objects start over. The fields hold the current level's pieces;
/// Level must run before the instance helpers that use them. xUnit calls Dispose after each fact,
/// and a logged error fails it there.
/// </summary>
public class LevelTests : IDisposable
{
	/// <summary>
	/// Pieces of the current level, set by Level and read by the facts and helpers; xUnit makes a
	/// new instance per fact, so none carry over.
	/// </summary>
	CowboyBehaviour cowboy;
	CowboyInGameControl ctrl;
	HudControl hud;
	Camera hudCam;
	PropsController props;
	WeaponHudDisplay primaryDisplay, bombDisplay;
	/// <summary>
	/// Buttons made so far in this fact; Button uses it to space them 1.5 apart along x.
	/// </summary>
	int buttons;

	static T Get<T>(GameObject go) where T : Component { return go.GetComponent<T>(); }

	/// <summary>
	/// Unity's FindObjectOfType skips inactive objects, so null here means a pooled object has gone
	/// back inactive.
	/// </summary>
	static T Find<T>() where T : Object { return Object.FindObjectOfType(typeof(T)) as T; }

	static GameObject Shown() { return Scene.Activate(Scene.Make("R", typeof(MeshRenderer))); }

	static GameObject Make(string name, Vector3 pos, params Type[] types)
	{
		GameObject go = Scene.Make(name, types);
		go.transform.position = pos; return go;
	}

	/// <summary>
	/// Registers an empty clip under its own name, so playing by that name finds it; Job30 uses
	/// length 5 for the countdown digits.
	/// </summary>
	static AnimationClip Clip(Animation anim, string name, float length = 1)
	{
		AnimationClip clip = new AnimationClip(name, length);
		anim.AddClip(clip, name); return clip;
	}

	/// <summary>
	/// The given components plus a PropsBehaviour whose propName is the name, which facts compare
	/// later, such as "Gatling".
	/// </summary>
	static GameObject Item(string name, PropType type, params Type[] types)
	{
		GameObject go = Scene.Make(name, types);
		PropsBehaviour prop = go.AddComponent<PropsBehaviour>();
		prop.propName = name; prop.type = type;
		return go;
	}

	static PropsBehaviour Prefab(GameObject item) { return Host.Prefab(item).GetComponent<PropsBehaviour>(); }

	/// <summary>
	/// The bullet becomes its own prefab, and the muzzle is the gun's own transform. Only the
	/// normal type gets infinite ammo, so the Gatling is limited to the 2 that Own gives it.
	/// </summary>
	static PropsBehaviour Gun(string name, PropType type)
	{
		GameObject bullet = Scene.Make("Bullet", typeof(BoxCollider), typeof(ProjectileBehaviour));
		GameObject go = Item(name, type, typeof(WeaponProjectileBehaviour));
		WeaponProjectileBehaviour w = Get<WeaponProjectileBehaviour>(go);
		w.projectile = Host.Prefab(bullet).GetComponent<ProjectileBase>();
		w.gunMuzzle = go.transform;
		w.fireRate = 2; w.fireRange = 20; w.fireSpeed = 20;
		w.isInfinityAmmo = type == PropType.PROP_NORMALWEAPON;
		return Prefab(go);
	}

	/// <summary>
	/// TNT armed on touching ground, going off 0.5 s later; with damage 2 and range 4, Job26
	/// expects an enemy 3 away to drop from 3 to 1 and one 20 away to stay whole.
	/// </summary>
	static PropsBehaviour Bomb()
	{
		GameObject go = Item("TNT", PropType.PROP_CONSUMWEAPON, typeof(Rigidbody), typeof(SphereCollider), typeof(TNTBehaviour), typeof(WeaponConsumableBehaviour));
		SphereCollider sc = Get<SphereCollider>(go);
		sc.isTrigger = true; sc.radius = 0.3f;
		TNTBehaviour t = Get<TNTBehaviour>(go);
		t.activateCondition = AC.OnTouchGround; t.delayTime = 0.5f;
		WeaponConsumableBehaviour w = Get<WeaponConsumableBehaviour>(go);
		w.fireDamage = 2; w.fireRange = 4; w.fireSpeed = 4;
		return Prefab(go);
	}

	// A mine planted at the feet: armed, after 0.5 s a flame area of radius 2 for 1.5 s.
	static PropsBehaviour Mine()
	{
		GameObject go = Item("Mine", PropType.PROP_CONSUMWEAPON, typeof(Rigidbody), typeof(SphereCollider), typeof(ThrowableAreaDamage), typeof(WeaponPlantBehaviour));
		Get<SphereCollider>(go).isTrigger = true;
		ThrowableAreaDamage t = Get<ThrowableAreaDamage>(go);
		t.activateCondition = AC.WeaponChoose; t.delayTime = 0.5f; t.timeToLive = 1.5f;
		// The flames are a separate prefab of radius 2, so an enemy 1.5 away is inside them and
		// one 3 away is not.
		t.areaDamage = Area<FlamesAreaBehaviour>();
		WeaponPlantBehaviour w = Get<WeaponPlantBehaviour>(go);
		w.fireAlreadyArmed = true; w.fireDamage = 2; w.fireRange = 2;
		return Prefab(go);
	}

	/// <summary>
	/// Extra types are added after T, as AreaEffects does with SpecialProjectileBehaviour; the
	/// radius of 2 is the area the push test escapes.
	/// </summary>
	static T Area<T>(params Type[] more) where T : AreaDamageBehaviour
	{
		GameObject go = Scene.Make(typeof(T).Name, typeof(SphereCollider), typeof(T));
		foreach (Type t in more) go.AddComponent(t);
		Get<SphereCollider>(go).radius = 2;
		return Host.Prefab(go).GetComponent<T>();
	}

	/// <summary>
	/// Takes an instance from the pool at the point, facing up, and sets damage and lifetime on
	/// that instance, not on the prefab.
	/// </summary>
	static T Spawn<T>(T prefab, Vector3 at, float damage, float ttl) where T : AreaDamageBehaviour
	{
		T area = ReusableObjectManager.GetObject(prefab, at, Vector3.up) as T;
		area.damage = damage; area.timeToLive = ttl;
		return area;
	}

	/// <summary>
	/// Unlocked, owned, 2 more in stock and saved; the "02" that the HUD and pause slot show is
	/// this quantity.
	/// </summary>
	static void Own(PropsBehaviour prop) { prop.Unlock(); prop.HaveIt_Force(); prop.GetMore(2); prop.SaveToDisk(); }

	GameObject Button(string message, GameObject target)
	{
		// x = 100 + 1.5 × n: the first button at 100, the second at 101.5, near the HUD camera at
		// x 102 and away from the level at the origin.
		GameObject go = Make(message, new Vector3(100 + 1.5f * buttons++, 0, 0), typeof(BoxCollider), typeof(HudMessageButton));
		HudMessageButton b = Get<HudMessageButton>(go);
		b.target = target; b.message = message; b.tapOnly = true;
		return Scene.Activate(go);
	}

	WeaponHudDisplay Display(WeaponHudDisplay.WeaponSlot slot)
	{
		// Left inactive until Start. The TextMesh shows the count, and empty is the texture
		// FireRateAndAmmo expects once the stock is spent.
		WeaponHudDisplay d = Get<WeaponHudDisplay>(Scene.Make("Display", typeof(MeshRenderer), typeof(TextMesh), typeof(WeaponHudDisplay)));
		d.slot = slot; d.numberTotal = d.GetComponent<TextMesh>(); d.slotNumber = Shown(); d.empty = new Texture();
		return d;
	}

	// armour: a hat and a rider of one iron heart; equip: special weapon and bomb, 2 of each.
	void Level(bool armour = false, bool equip = false, params Type[] cowboyTypes)
	{
		// A fresh scene and a fixed seed, so random draws such as a sign's random twist repeat
		// from run to run.
		Scene.Fresh();
		Random.seed = 1;
		Scene.Activate(Scene.Make("AdMob", typeof(AdMobStarter)));
		// The prop arrays are filled before Scene.Activate(pc) below.
		GameObject pc = Scene.Make("Props", typeof(PropsController));
		props = Get<PropsController>(pc);
		// Facts use index 0 of each array: Colt, Gatling and TNT; the mine is consumable index 1.
		props.normalWeapons = new[] { Gun("Colt", PropType.PROP_NORMALWEAPON) };
		props.specialWeapons = new[] { Gun("Gatling", PropType.PROP_SPECIALWEAPON) };
		props.consumableWeapons = new[] { Bomb(), Mine() };
		// Job28 expects 50 life from maxLife 30 with hat and rider, and forward speed 6, falling
		// to 3 when the rider leaves.
		if (armour) {
			GameObject hat = Item("Hat", PropType.PROP_HAT, typeof(Rigidbody), typeof(BoxCollider), typeof(MeshRenderer), typeof(HatBehaviour));
			Get<HatBehaviour>(hat).ironHearts = 1;
			GameObject horse = Item("Horse", PropType.PROP_RIDER, typeof(CharacterController), typeof(AudioSource), typeof(Animation), typeof(MeshRenderer), typeof(RiderBehaviour));
			RiderBehaviour rider = Get<RiderBehaviour>(horse);
			rider.ironHearts = 1; rider.speedMultiplier = 2;
			rider.idleAnimation = Clip(horse.animation, "idle");
			rider.walkAnimation = Clip(horse.animation, "walk");
			rider.runAwayAnimation = Clip(horse.animation, "runAway");
			props.hats = new[] { Prefab(hat) };
			props.riders = new[] { Prefab(horse) };
		}
		Scene.Activate(pc);
		// Ownership and slots are set after the controller is active. The cowboy still starts on
		// the Colt, and Job25 needs OnChangeWeapon to reach the Gatling.
		if (equip) {
			Own(props.specialWeapons[0]);
			Own(props.consumableWeapons[0]);
			PropsController.SetPrimaryWeapon(2, props.specialWeapons[0]);
			PropsController.SetSecondaryWeapon(0, props.consumableWeapons[0]);
		}

		// A 100 × 1 × 100 box whose top is at y 0, tagged Terrain, so the cowboy stands at 0.
		GameObject ground = Make("Ground", new Vector3(0, -0.5f, 0), typeof(BoxCollider));
		ground.tag = "Terrain";
		Get<BoxCollider>(Scene.Activate(ground)).size = new Vector3(100, 1, 100);
		Scene.MainCamera().transform.position = new Vector3(0, 2, -10);
		// Sees the buttons from x 102; its layer is Button, like the pause slot's.
		GameObject hc = Make("HudCamera", new Vector3(102, 0, -10), typeof(Camera));
		hc.layer = LayerMask.NameToLayer("Button");
		hudCam = Get<Camera>(Scene.Activate(hc));

		GameObject cb = Make("Cowboy", Vector3.zero, typeof(CharacterController), typeof(CowboyBehaviour), typeof(AudioChuckBehaviour));
		foreach (Type t in cowboyTypes) cb.AddComponent(t);
		cb.tag = "Player";
		Get<CharacterController>(cb).center = new Vector3(0, 1, 0);
		cowboy = Get<CowboyBehaviour>(cb);
		// The gun bone at height 1 and the hat bone at 1.8, both children of the cowboy; Pool
		// expects a reused bullet back at (0, 1, 0).
		cowboy.weaponBone = Scene.Activate(Make("Gun", new Vector3(0, 1, 0))).transform;
		cowboy.hatBone = Scene.Activate(Make("Hat", new Vector3(0, 1.8f, 0))).transform;
		cowboy.weaponBone.parent = cowboy.hatBone.parent = cb.transform;
		// The damage fact expects a hit of 4 to leave 26 life and a damage level of 0.4, that is 4
		// of maxDamage 10.
		cowboy.maxLife = 30; cowboy.maxDamage = 10; cowboy.damageDecay = 5;
		cowboy.soundDamage = new[] { new AudioClip() };
		cowboy.audioChuck = Get<AudioChuckBehaviour>(cb);
		cowboy.audioChuck.audioChuck = new[] { new AudioClip() };

		hud = Get<HudControl>(Scene.Make("Hud", typeof(HudControl)));
		hud.weaponDisplays = new[] { primaryDisplay = Display(WeaponHudDisplay.WeaponSlot.PRIMARY), bombDisplay = Display(WeaponHudDisplay.WeaponSlot.SECONDARY) };
		ctrl = Get<CowboyInGameControl>(Scene.Make("InGame", typeof(CowboyInGameControl)));
		ctrl.cowboy = cowboy; ctrl.hud = hud;
	}

	void Start()
	{
		// These wake only here, after the fact has added its own parts, and one second runs before
		// any input.
		foreach (Component c in new Component[] { cowboy, ctrl, hud, primaryDisplay, bombDisplay }) Scene.Activate(c.gameObject);
		Host.Run(1);
	}

	GameObject Enemy(Vector3 pos)
	{
		GameObject go = Make("Ninja", pos, typeof(CharacterController), typeof(EnemyBase), typeof(DestructibleBehaviour));
		go.tag = "Enemy"; go.layer = LayerMask.NameToLayer("Enemy");
		Get<DestructibleBehaviour>(go).totalLife = 3;
		return Scene.Activate(go);
	}

	static float Life(GameObject enemy) { return Get<DestructibleBehaviour>(enemy).getAbsoluteLife(); }

	// No error logged.
	public void Dispose() { Assert.DoesNotContain(Host.Log, l => l.Contains("Exception") || l.Contains("Error") || l.Contains("no receiver")); }

	/// <summary>
	/// One finger with id 0 followed by one frame, so each call is one frame of touch.
	/// </summary>
	static void Finger(Vector2 at, TouchPhase phase) { Host.SetTouches(Host.MakeTouch(0, at, Vector2.zero, phase)); Host.Step(); }

	[Fact]
	public void Job24_MoveStickWalksCameraFollows()
	{
		Level(false, false, typeof(PlatformInputControl));
		PlatformInputControl input = cowboy.GetComponent<PlatformInputControl>();
		input.moveJoystick = Get<Joystick>(Scene.Activate(Scene.Make("Move", typeof(Joystick))));
		input.dirJoystick = Get<Joystick>(Scene.Make("Aim", typeof(Joystick)));
		// The aim stick listens only on the right half of the screen, so a touch at x 100 drives
		// the move stick.
		input.dirJoystick.touchZone = new Rect(0.5f, 0, 0.5f, 1);
		Scene.Activate(input.dirJoystick.gameObject);
		Camera.main.gameObject.AddComponent<FollowCameraControl>().target = cowboy.transform;
		// A MOGA pad, never connected.
		Scene.Activate(Scene.Make("MogaControllerManager", typeof(Moga_ControllerManager)));
		// A pad control with no pad connected must run without logging an error.
		cowboy.gameObject.AddComponent<MogaInputControl>();
		// The end-of-level camera zooms to its spot looking at the cowboy; two signs face the camera.
		ZoomCameraControl zoom = Get<ZoomCameraControl>(Make("EndCamera", new Vector3(10, 5, 10), typeof(Camera), typeof(ZoomCameraControl)));
		zoom.target = Scene.Activate(Make("Spot", new Vector3(2, 3, -4))).transform;
		// The near plane starts at 1; the fact expects 0.3 once the camera is in its final spot.
		zoom.player = cowboy.transform; zoom.finalLevel = true; zoom.camera.near = 1;
		Scene.Activate(zoom.gameObject);
		Transform sign = Scene.Activate(Make("Sign", new Vector3(-3, 1, 5), typeof(LookAtMainCamera))).transform;
		GameObject twisted = Make("Sign", new Vector3(3, 1, 5), typeof(LookAtMainCamera));
		// This sign keeps a random turn about the vertical instead of facing the camera straight.
		Get<LookAtMainCamera>(twisted).randomAxis = Vector3.up;
		Scene.Activate(twisted);
		Start();
		// The twist is read once and must stay the same after the cowboy and cameras have moved.
		float twist = Twist(twisted.transform);

		// Down on the left half, then 50 px right: the move stick at full right.
		Finger(new Vector2(100, 100), TouchPhase.Began);
		// Thirty frames held at full right, then the lift: half a second later the cowboy should
		// be 2.5 to 3.2 along +x, facing +x.
		for (int i = 0; i < 30; i++) Finger(new Vector2(150, 100), TouchPhase.Moved);
		Finger(new Vector2(150, 100), TouchPhase.Ended);
		Host.Run(0.5f);

		Assert.InRange(cowboy.transform.position.x, 2.5f, 3.2f);
		Assert.True(Vector3.Angle(cowboy.transform.forward, Vector3.right) < 1);
		Assert.Equal(cowboy.transform.position.x, Camera.main.transform.position.x, 2);
		Assert.Equal(-3, Camera.main.transform.position.z, 2);
		Assert.True(Vector3.Angle(sign.forward, Camera.main.transform.position - sign.position) < 1);
		Assert.NotEqual(0, twist, 0);
		Assert.Equal(twist, Twist(twisted.transform), 1);

		// Keys or pad through FPSInputControl: half the stick is a quarter of the speed, along the cowboy's facing.
		input.enabled = false;
		cowboy.gameObject.AddComponent<FPSInputControl>();
		Host.SetAxis("Vertical", 0.5f);
		float x = cowboy.transform.position.x;
		Host.Run(1);
		Assert.InRange(cowboy.transform.position.x - x, 0.7f, 0.76f);
		// Jump: up to jumpHeight, then back on the ground.
		Host.SetAxis("Vertical", 0);
		// Jump is held for one frame; the highest y over the next 30 frames should be near 1, and
		// the cowboy ends back at 0.
		Host.SetButton("Jump", true);
		Host.Step();
		Host.SetButton("Jump", false);
		float top = 0;
		for (int i = 0; i < 30; i++) { Host.Step(); top = Math.Max(top, cowboy.transform.position.y); }
		Assert.InRange(top, 0.95f, 1.1f);
		Assert.Equal(0, cowboy.transform.position.y, 2);
		Assert.True(zoom.inFinalPosition);
		Assert.Equal(0.3f, zoom.camera.near);
		Assert.True(Vector3.Angle(zoom.transform.forward, cowboy.transform.position - zoom.transform.position) < 2);
		// A level without the pad's manager.
		Object.Destroy(GameObject.Find("MogaControllerManager"));
		Host.Step();
		cowboy.gameObject.AddComponent<MogaInputControl>();
		Host.Step();
	}

	// The sign's turn away from the camera, about the vertical.
	static float Twist(Transform t)
	{
		// Both vectors are flattened to y 0, so height does not count; a sign facing the camera
		// gives 0.
		Vector3 to = Camera.main.transform.position - t.position;
		return Vector3.Angle(new Vector3(to.x, 0, to.z), new Vector3(t.forward.x, 0, t.forward.z));
	}

	[Fact]
	public void Job25_ShootButtonHurtsEnemyHudCountsAmmo()
	{
		Level(false, true, typeof(ClosestEnemyAutoAim));
		GameObject shoot = Button("OnShootPrimary", hud.gameObject);
		GameObject change = Button("OnChangeWeapon", hud.gameObject);
		// Straight ahead, 6 along +z.
		GameObject ninja = Enemy(new Vector3(0, 1, 6));
		Start();

		// One Colt shot takes the ninja from 3 to 2, and by then the bullet is inactive again.
		Scene.Tap(shoot, hudCam);
		Host.Run(0.5f);
		Assert.Equal(2, Life(ninja), 3);
		Assert.Null(Find<ProjectileBehaviour>());

		// The Gatling shows its 2 as "02"; one shot leaves 1 in stock and the ninja at 1.
		Scene.Tap(change, hudCam);
		Assert.Equal("Gatling", cowboy.primaryWeapon.GetComponent<PropsBehaviour>().propName);
		Assert.Equal("02", primaryDisplay.numberTotal.text);
		Scene.Tap(shoot, hudCam);
		Host.Run(0.5f);
		Assert.Equal(1, Life(ninja), 3);
		Assert.Equal("01", primaryDisplay.numberTotal.text);
		Assert.Equal(1, props.specialWeapons[0].GetQuantity());

		// With auto aim the cowboy turns to the closest enemy in range, skipping panicking and dying ones.
		GameObject panic = Enemy(new Vector3(-2, 1, 0)), dying = Enemy(new Vector3(0, 1, -2)), right = Enemy(new Vector3(5, 1, 0));
		Enemy(new Vector3(0, 4, 1)); // too high
		Host.Step();
		panic.SendMessage("GoPanic", false);
		// A hit of 10 on life 3 empties it and leaves it dying.
		Get<DestructibleBehaviour>(dying).ApplyDamage(10);
		PlayerStatsController.useAutoAim = true;
		Scene.Tap(shoot, hudCam);
		Host.Run(0.5f);
		// Facing +x within 1° means the shot went to right: right drops to 2, while the ninja and
		// panic keep 1 and 3.
		Assert.True(Vector3.Angle(cowboy.transform.forward, Vector3.right) < 1);
		Assert.Equal(2, Life(right), 3);
		Assert.Equal(1, Life(ninja), 3);
		Assert.Equal(3, Life(panic), 3);
	}

	[Fact]
	public void Job26_BombArmsOnGroundAndBlasts()
	{
		Level(false, true);
		Own(props.consumableWeapons[1]);
		// The mine is owned and set at secondary index 1 beside the TNT at 0; OnChangeBomb
		// switches between them.
		PropsController.SetSecondaryWeapon(1, props.consumableWeapons[1]);
		GameObject bomb = Button("OnShootSecondary", hud.gameObject);
		GameObject change = Button("OnChangeBomb", hud.gameObject);
		GameObject near = Enemy(new Vector3(0, 1, 3));
		GameObject far = Enemy(new Vector3(0, 1, 20));
		Start();
		Assert.Equal("02", bombDisplay.numberTotal.text);

		// The bomb is armed at once; within 1 s it has gone off and is inactive, with near at 1,
		// far at 3 and one TNT left, shown as "01".
		Scene.Tap(bomb, hudCam);
		TNTBehaviour tnt = Find<TNTBehaviour>();
		Assert.True(tnt.isArmed);
		Host.Run(1);
		Assert.False(tnt.gameObject.activeSelf);
		Assert.Equal(1, Life(near), 3);
		Assert.Equal(3, Life(far), 3);
		Assert.Equal("01", bombDisplay.numberTotal.text);
		Assert.Equal(1, props.consumableWeapons[0].GetQuantity());

		// The mine is planted armed at the feet; its flames burn an enemy near by over time.
		GameObject close = Enemy(new Vector3(1.5f, 1, 0));
		Scene.Tap(change, hudCam);
		Scene.Tap(bomb, hudCam);
		ThrowableAreaDamage mine = Find<ThrowableAreaDamage>();
		Assert.Equal(cowboy.transform.position, mine.transform.position);
		Assert.True(mine.isArmed && mine.rigidbody.isKinematic);
		// Still "01", now counting the mine: 2 owned, 1 planted.
		Assert.Equal("01", bombDisplay.numberTotal.text);
		Host.Run(1);
		FlamesAreaBehaviour flames = Find<FlamesAreaBehaviour>();
		Assert.Equal(mine.transform.position, flames.transform.position);
		Assert.Equal(2, Life(close), 1); // half burnt
		// After 2.1 s, past the 0.5 s delay plus 1.5 s of flames, close has lost the full 2, and
		// mine and flames are inactive.
		Host.Run(1.1f);
		Assert.Equal(1, Life(close), 3);
		Assert.Equal(1, Life(near), 3);
		Assert.False(mine.gameObject.activeSelf || flames.gameObject.activeSelf);
	}

	[Fact]
	public void Job28_HatThenRiderThenLifeThenDeath()
	{
		Level(true);
		// The second heart starts iron; the first hit turns it off, and the second hit turns off
		// the first heart.
		ArmorDisplayBehaviour display = cowboy.armorDisplay = Get<ArmorDisplayBehaviour>(Scene.Make("Armor", typeof(ArmorDisplayBehaviour)));
		display.heartOff = new Texture(); display.heartIron = new Texture();
		display.heart1 = Shown(); display.heart2 = Shown(); display.heart3 = Shown();
		Scene.Activate(display.gameObject);
		Start();
		HatBehaviour hat = cowboy.GetComponentInChildren<HatBehaviour>();
		RiderBehaviour rider = cowboy.GetComponentInChildren<RiderBehaviour>();
		Assert.Equal(50, cowboy.currentLife);
		Assert.Same(display.heartIron, display.heart2.renderer.material.mainTexture);
		Assert.Equal(6, cowboy.movement.maxForwardSpeed);

		// As enemies hit.
		cowboy.SendMessage("ApplyDamage", 15f);
		Host.Step();
		Assert.True(hat.flyingWay);
		Assert.Same(display.heartOff, display.heart2.renderer.material.mainTexture);
		Assert.False(cowboy.audioChuck.canPlay);

		// The next 15 costs the rider: unparented, it runs off about 0.5 in 0.5 s, and top speed
		// falls from 6 to 3.
		cowboy.SendMessage("ApplyDamage", 15f);
		Host.Step();
		Assert.Null(rider.transform.parent);
		float z = rider.transform.position.z;
		Host.Run(0.5f);
		Assert.InRange(rider.transform.position.z - z, 0.4f, 0.6f); // runs off at runAwaySpeed 1
		Assert.Equal(3, cowboy.movement.maxForwardSpeed);
		Assert.Same(display.heartOff, display.heart1.renderer.material.mainTexture);

		// 25 is more than the life left, so the cowboy is DEAD, and a second later the Shop level
		// is loaded.
		cowboy.SendMessage("ApplyDamage", 25f);
		Host.Step();
		Assert.Equal(LivingStates.DEAD, cowboy.currentLivingState);
		Host.Run(1);
		Assert.Equal("Shop", Application.loadedLevelName);
	}

	[Fact]
	public void Job29_PickupsAreDrawnAndGiveRewards()
	{
		Level();
		// A coin 3 ahead and a gun pickup 2 behind, both reached without moving.
		GameObject go = Make("Coin", new Vector3(0, 0, 3), typeof(PowerUpBehaviour));
		PowerUpBehaviour p = Get<PowerUpBehaviour>(go);
		p.moneyWon = 10; p.XPWon = 50; p.isBonusKill = p.isKey = p.isPower = true; p.timePower = 5;
		GameObject gun = Make("Gun", new Vector3(0, 0, -2), typeof(PowerUpBehaviour));
		Get<PowerUpBehaviour>(gun).isHiddenWeapon = true;
		Scene.Activate(go); Scene.Activate(gun);
		Start();
		Host.Run(1);
		// Unity's == treats a destroyed object as null, so both were picked up and destroyed.
		Assert.True(go == null && gun == null);
		Assert.Equal(10, PlayerStatsController.GetMoneyAmount());
		Assert.Equal(50, PlayerStatsController.playerXP);
		Assert.Equal(1, ctrl.bonusKills);
		Assert.Equal(1, PlayerStatsController.countKey);
		// With isPower and timePower 5 still running, the hit of 10 does nothing: life stays 30.
		cowboy.ApplyDamage(10);
		Assert.Equal(30, cowboy.currentLife);
		// The hidden weapon, the first special one not found, comes found, owned, with 5 shots.
		Assert.Equal("Gatling", cowboy.primaryWeapon.GetComponent<PropsBehaviour>().propName);
		Assert.Equal(5, cowboy.primaryWeapon.currentAmmo);
		Assert.True(props.specialWeapons[0].isDiscovery() && props.specialWeapons[0].isMine());
		Assert.Null(PlayerStatsController.hiddenWeapon);
	}

	[Fact]
	public void Job30_PauseListsBombsCountdownResumes()
	{
		// The pause popup gets one item slot and a resume button under it, plus three countdown
		// digits with 5 s clips.
		Level(false, true);
		GameObject pause = Button("OnPause", hud.gameObject);
		GameObject popUp = Scene.Make("PausePopUp", typeof(PausePopUpControl));
		PausePopUpControl control = Get<PausePopUpControl>(popUp);
		control.boardBuy = Get<ButtonAnimation>(Scene.Activate(Scene.Make("BoardBuy", typeof(ButtonAnimation))));
		GameObject slotGo = Make("Slot", new Vector3(100, -2, 0), typeof(BoxCollider), typeof(Animation), typeof(TextMesh), typeof(PauseItemSlot));
		slotGo.layer = LayerMask.NameToLayer("Button");
		Clip(slotGo.animation, "Slot_Item");
		PauseItemSlot slot = Get<PauseItemSlot>(slotGo);
		slot.control = control; slot.numberTotal = Get<TextMesh>(slotGo);
		slot.slotNumber = Shown(); slot.slotItem = Shown(); slot.Icon = Shown();
		slot.upgradeBar = new Renderer[0];
		// Parented under the popup, so they hide and show with it.
		Scene.Activate(slotGo).transform.parent = popUp.transform;
		control.slots = new[] { slot };
		GameObject resume = Button("OnResume", popUp);
		resume.transform.parent = slotGo.transform.parent;
		Scene.Activate((ctrl.pausePopUp = control).gameObject);
		CountDownBehaviour countDown = Get<CountDownBehaviour>(Scene.Make("CountDown", typeof(CountDownBehaviour)));
		Animation[] n = new Animation[3];
		for (int i = 0; i < 3; i++) Clip(n[i] = Get<Animation>(Scene.Activate(Scene.Make("N", typeof(Animation), typeof(MeshRenderer)))), "CountDown_" + (i + 1), 5);
		countDown.animNumber1 = n[0]; countDown.animNumber2 = n[1]; countDown.animNumber3 = n[2];
		Scene.Activate((ctrl.countDown = countDown).gameObject);
		Start();

		// Pausing sets timeScale to 0, shows the popup and puts the equipped bomb in the slot;
		// "02" shows after one frame.
		Scene.Tap(pause, hudCam);
		Assert.Equal(0, Time.timeScale);
		Assert.True(popUp.activeSelf);
		Assert.Same(cowboy.secondaryWeapon.GetComponent<PropsBehaviour>(), slot.GetItem());
		Host.Step();
		Assert.Equal("02", slot.numberTotal.text);
		Scene.Tap(slotGo, hudCam);
		Assert.Equal(0, control.GetCurrentSlot());

		// Resuming hides the popup and shows the first digit. Time stays stopped until the 5 s
		// clips have run, then timeScale is 1.
		Scene.Tap(resume, hudCam);
		Assert.False(popUp.activeSelf);
		Assert.True(n[0].renderer.enabled);
		Assert.Equal(0, Time.timeScale);
		Host.Run(5);
		Assert.Equal(1, Time.timeScale);
		slot.SetItem(null);
		Assert.Equal("", slot.numberTotal.text);
	}

	[Fact]
	public void Damage_DecaysChilliBlocksInvincibleLives()
	{
		Level();
		GameObject ninja = Enemy(new Vector3(5, 1, 5));
		// Hard, with its life multiplier at index 1 set to 2, is what halves the ninja's hits
		// below.
		PlayerPrefsSecure.SetString("Difficulty", "Hard");
		ctrl.difficultLifeMultiply[1] = 2;
		Start();
		// After 0.5 s the damage level of 0.4 is expected down by 0.25, to 0.15.
		cowboy.ApplyDamage(4);
		Assert.Equal(0.4f, cowboy.currentDamage, 4);
		Assert.Equal(26, cowboy.currentLife);
		Host.Run(0.5f);
		Assert.Equal(0.15f, cowboy.currentDamage, 3);
		cowboy.useSqrDamageDecay = true;
		Host.Run(1);
		// With squared decay, 0.15 is expected to shrink by a factor of (1 − 0.5/30) thirty times
		// over the second.
		Assert.Equal(0.15f * (float)Math.Pow(1 - 0.5 / 30, 30), cowboy.currentDamage, 3);
		// While the chilli effect lasts, a hit of 10 does nothing; after 1.1 s it has worn off,
		// and 30 empties life and sets damage to its top of 1.
		cowboy.SetChileEffect(1);
		cowboy.ApplyDamage(10);
		Assert.Equal(26, cowboy.currentLife);
		Host.Run(1.1f);
		cowboy.ApplyDamage(30);
		Assert.Equal(0, cowboy.currentLife);
		Assert.Equal(1, cowboy.currentDamage);
		// At 0 life an invincible cowboy stays IDLE; once that is off, the next frame makes it
		// DEAD.
		cowboy.invencible = true;
		Host.Step();
		Assert.Equal(LivingStates.IDLE, cowboy.currentLivingState);
		cowboy.invencible = false;
		Host.Step();
		Assert.Equal(LivingStates.DEAD, cowboy.currentLivingState);

		// Hard halves the damage; only the emptying hit reports the destruction.
		DestructibleBehaviour d = Get<DestructibleBehaviour>(ninja);
		// Traced: 2 halved to 1 takes 3 to 2; 10 empties it and leaves it DYING; a further 10
		// finds it empty and returns false.
		Assert.False(d.ApplyDamage(2));
		Assert.Equal(2, d.getAbsoluteLife(), 3);
		Assert.True(d.ApplyDamage(10));
		Assert.False(d.ApplyDamage(10));
		Assert.Equal(EnemyStates.DYING, Get<EnemyBase>(ninja).currentState);
	}

	/// <summary>
	/// T plus a plain WeaponBase on a trigger sphere, with the given condition and enemy range, a
	/// 0.2 s delay and linear fall-off; the instance comes from the pool.
	/// </summary>
	T Bomb<T>(AC condition, Vector3 at, float enemyRange = 0) where T : ThrowableBase
	{
		GameObject go = Scene.Make("Bomb", typeof(Rigidbody), typeof(SphereCollider), typeof(T), typeof(WeaponBase));
		Get<SphereCollider>(go).isTrigger = true;
		T t = Get<T>(go);
		t.activateCondition = condition; t.enemyRange = enemyRange; t.delayTime = 0.2f; t.linearDamageDecay = true;
		return ReusableObjectManager.GetObject(Host.Prefab(t), at) as T;
	}

	[Fact]
	public void Arming_ByConditionAndBlastFallsOff()
	{
		Level();
		// a lies under the ground bomb; b is 5 from the close bomb; c and d are 3 and about 4.2
		// from the always bomb at z −22.
		GameObject a = Enemy(new Vector3(-20, 1, 0)), b = Enemy(new Vector3(20, 1, 5)), c = Enemy(new Vector3(0, 1, -19)), d = Enemy(new Vector3(3, 1, -19));
		Start();
		// Armed by the ground, not by the enemy it passes.
		TNTBehaviour ground = Bomb<TNTBehaviour>(AC.OnTouchGround, new Vector3(-20, 3, 0.5f));
		ground.SetAttributes(2, 3);
		// Damage 2 and range 3, fired; at 0.3 s it is still falling, so not armed.
		ground.Fire(true);
		// Armed by an enemy within 1.5 only.
		TNTBehaviour close = Bomb<TNTBehaviour>(AC.OnCloseEnemy, new Vector3(20, 1, 0), 1.5f);
		close.SetAttributes(2, 2);
		// Kinematic, so it stays put and can only arm when an enemy comes within 1.5.
		close.rigidbody.isKinematic = true;
		// Idle until thrown; then 3 shots fan out.
		ThrowableProjectilesBehaviour always = Bomb<ThrowableProjectilesBehaviour>(AC.AlwaysON, new Vector3(0, 1, -22));
		always.projectile = Get<WeaponProjectileBehaviour>(props.normalWeapons[0].gameObject).projectile;
		always.fireSpreadQtd = 3; always.fireSpreadAngle = 90; always.projectileSpeed = 10;

		Host.Run(0.3f);
		Assert.False(ground.isArmed);
		// By 1.5 s the ground bomb has gone off, and a, off its centre, lost less than the full 2.
		// The close bomb is still unarmed with b 5 away.
		Host.Run(1.2f);
		Assert.False(ground.gameObject.activeSelf);
		Assert.InRange(Life(a), 1.01f, 2.5f);
		Assert.False(close.isArmed);
		Assert.True(always.isArmed && always.gameObject.activeSelf);

		// Now 1 away, inside 1.5, so the close bomb arms and goes off: with damage 2, range 2 and
		// linear fall-off, b at distance 1 loses 1, from 3 to 2.
		b.transform.position = new Vector3(20, 1, 1);
		// Given attributes and held still, the always bomb fires its shots; c and d each lose 1,
		// and the bomb goes inactive.
		always.SetAttributes(2, 2);
		always.rigidbody.isKinematic = true;
		Host.Run(1);
		Assert.False(close.gameObject.activeSelf);
		Assert.Equal(2, Life(b), 3);
		Assert.False(always.gameObject.activeSelf);
		Assert.Equal(2, Life(c), 3);
		Assert.Equal(2, Life(d), 3);
	}

	[Fact]
	public void AreaEffects_PushLiftAndBeams()
	{
		Level();
		GameObject pushed = Enemy(new Vector3(-10, 1, 1)), lifted = Enemy(new Vector3(10, 1, 0));
		GameObject beamed = Enemy(new Vector3(0, 1, 10)), burnt = Enemy(new Vector3(0, 1, -10));
		Start();
		// Centred 1 from pushed along −z, with radius 2, damage 6 and 0.5 s to live.
		AreaPushBehaviour push = Spawn(Area<AreaPushBehaviour>(), new Vector3(-10, 1, 0), 6, 0.5f);
		AreaProjectileBehaviour area = Area<AreaProjectileBehaviour>(typeof(SpecialProjectileBehaviour));
		area.projectile = Get<SpecialProjectileBehaviour>(area.gameObject);
		area.projectile.levitationHigh = 2;
		// The lift is thrown through its launcher, as a weapon plants it: damage 2, range 2.
		ThrowableAreaDamage launcher = Get<ThrowableAreaDamage>(Host.Prefab(Scene.Make("Lifter", typeof(Rigidbody), typeof(ThrowableAreaDamage))));
		// The thrown launcher gives way to its area right away; the area is found active one frame
		// later.
		launcher.areaDamage = area; launcher.destroyImediate = true;
		ThrowableBase thrown = ReusableObjectManager.GetObject(launcher, new Vector3(10, 1, 0), Vector3.up) as ThrowableBase;
		thrown.SetAttributes(2, 2);
		thrown.Fire(true);
		// Placed on their enemies before firing, so burnt is already inside when the flame beam
		// starts.
		BeamBehaviour beam = Beam<BeamBehaviour>(beamed);
		BeamFlameBehaviour flame = Beam<BeamFlameBehaviour>(burnt);
		Host.Step();
		AreaProjectileBehaviour lift = Find<AreaProjectileBehaviour>();
		Host.Run(0.5f);
		// Pushed away from the centre until out of the area, and hit.
		Assert.InRange(pushed.transform.position.z, 2.4f, 3.2f);
		Assert.Equal(-10, pushed.transform.position.x, 3);
		Assert.Equal(EnemyStates.GOTHIT, Get<EnemyBase>(pushed).currentState);
		// Held in panic and lifted at 2 per second while it drains 2 of life.
		Assert.Equal(EnemyStates.PANIC, Get<EnemyBase>(lifted).currentState);
		Assert.Equal(2, lifted.transform.position.y, 1);
		Assert.Equal(2, Life(lifted), 1);
		Assert.Equal(3, Life(beamed), 3);

		// 0.6 s of firing at 2 per second takes beamed from 3 to 1.8; burnt, already inside, is
		// untouched.
		beam.isFiring = flame.isFiring = true;
		Host.Run(0.6f);
		// Push and lift have both run out; lifted ends just under 3 with life 1 and walks again.
		Assert.False(push.gameObject.activeSelf || lift.gameObject.activeSelf);
		Assert.InRange(lifted.transform.position.y, 2.9f, 3);
		Assert.Equal(1, Life(lifted), 3);
		Assert.Equal(EnemyStates.WALKING, Get<EnemyBase>(lifted).currentState);
		// The beam hurts per second while firing; the flame beam only what enters while it fires, and sets it burning.
		Assert.Equal(1.8f, Life(beamed), 1);
		Assert.Equal(3, Life(burnt), 3);
		// Moving the flame beam off and back makes burnt enter it while it fires, so it burns down
		// to about 2 within half a second.
		flame.transform.position += Vector3.right * 5;
		Host.Step();
		flame.transform.position -= Vector3.right * 5;
		Host.Run(0.5f);
		Assert.Equal(2, Life(burnt), 1);
		beam.isFiring = false;
		float left = Life(beamed);
		Host.Run(0.5f);
		Assert.Equal(left, Life(beamed));
		// One that dies half way is lifted on, faster, to the end of the drain.
		GameObject weak = Enemy(new Vector3(20, 1, 0));
		// Life 1 runs out halfway through the drain of 2, yet after 1.2 s it should still end 3 to
		// 3.5 high.
		Get<DestructibleBehaviour>(weak).totalLife = 1;
		thrown = ReusableObjectManager.GetObject(launcher, weak.transform.position, Vector3.up) as ThrowableBase;
		thrown.SetAttributes(2, 2);
		thrown.Fire(true);
		Host.Run(1.2f);
		Assert.InRange(weak.transform.position.y, 3, 3.5f);
	}

	static T Beam<T>(GameObject on) where T : BeamBehaviour
	{
		// Activated on the enemy's spot with a trigger box and damage 2; it does no harm until
		// isFiring is set.
		T beam = Get<T>(Scene.Activate(Make("Beam", on.transform.position, typeof(BoxCollider), typeof(T))));
		beam.collider.isTrigger = true; beam.damage = 2;
		return beam;
	}

	[Fact]
	public void Pool_ReusedObjectsStartOver()
	{
		Level(false, true);
		Start();
		// 1.5 s after the first Colt shot the bullet is back in the pool, inactive.
		Assert.True(cowboy.FirePrimary());
		ProjectileBehaviour first = Find<ProjectileBehaviour>();
		Host.Run(1.5f);
		Assert.False(first.gameObject.activeSelf);
		// The next shot reuses that same object, placed again at the gun bone.
		Assert.True(cowboy.FirePrimary());
		Assert.Same(first, Find<ProjectileBehaviour>());
		Assert.Equal(new Vector3(0, 1, 0), first.transform.position);

		Assert.True(cowboy.FireSecondary());
		TNTBehaviour bomb = Find<TNTBehaviour>();
		Host.Run(1.5f);
		Assert.False(bomb.gameObject.activeSelf);
		// At y 5 the reused TNT starts in the air; it must not keep the armed state from its last
		// use.
		cowboy.transform.position = new Vector3(0, 5, 0);
		Assert.True(cowboy.FireSecondary());
		Assert.Same(bomb, Find<TNTBehaviour>());
		Assert.False(bomb.isArmed);
	}

	[Fact]
	public void FireRateAndAmmo_LimitShots()
	{
		Level(false, true);
		Start();
		// A second shot at once is refused; after 0.6 s the Colt fires again.
		Assert.True(cowboy.FirePrimary());
		Assert.False(cowboy.FirePrimary());
		Host.Run(0.6f);
		Assert.True(cowboy.FirePrimary());
		// On the Gatling's 2: one direct shot and one through OnShootPrimary, then the third is
		// refused, the stock is 0 and the display shows its empty texture.
		hud.OnChangeWeapon();
		Assert.True(cowboy.FirePrimary());
		Host.Run(0.6f);
		hud.OnShootPrimary();
		Host.Run(0.6f);
		Assert.False(cowboy.FirePrimary());
		Assert.Equal(0, props.specialWeapons[0].GetQuantity());
		Assert.Same(primaryDisplay.empty, primaryDisplay.renderer.material.mainTexture);
		// Back on the Colt, whose ammo never runs out, a cowboy without control still cannot fire.
		hud.OnChangeWeapon();
		cowboy.canControl = false;
		Assert.False(cowboy.FirePrimary());
	}
}
