// Jobs 27 (enemies) and 31 (level end), EnemyBase's transitions and the spawn rule.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Obj = UnityEngine.Object;
using S = EnemyStates;

public class EnemyTests
{
	/// <summary>
	/// Make builds an object carrying T plus the extra component types and returns its T without
	/// activating it, so callers can set fields before Scene.Activate starts the component.
	/// </summary>
	static T Make<T>(params Type[] more) where T : Component => Scene.Make(typeof(T).Name, new List<Type>(more) { typeof(T) }.ToArray()).GetComponent<T>();
	/// <summary>
	/// New, unlike Make, activates the object at once, for components whose fields need no setup.
	/// </summary>
	static T New<T>(string name) where T : Component => Scene.Activate(Scene.Make(name, typeof(T))).GetComponent<T>();

	/// <summary>
	/// The new object is activated before it is parented, so it is live as soon as Child returns.
	/// </summary>
	static GameObject Child(string name, Component parent, params Type[] types)
	{
		GameObject go = Scene.Activate(Scene.Make(name, types));
		go.transform.parent = parent.transform;
		return go;
	}

	// Ground (top at y 0), the cowboy at the origin (life 30), the props, ads, level controller.
	static CowboyBehaviour Level()
	{
		// Scene.Fresh clears whatever the previous level built, and the fixed random seed keeps
		// spawn picks and waits the same on every run; some tests call Level more than once to
		// start over.
		Scene.Fresh();
		UnityEngine.Random.seed = 1;
		New<AdMobStarter>("AdMob"); New<PropsController>("Props");
		BoxCollider ground = Make<BoxCollider>();
		ground.tag = "Terrain";
		// A centre of -0.5 with height 1 puts the box's top face at y 0, the height that spawn
		// positions are asserted against.
		ground.center = new Vector3(0, -0.5f, 0);
		ground.size = new Vector3(400, 1, 400);
		CowboyBehaviour cowboy = Make<CowboyBehaviour>(typeof(AudioChuckBehaviour));
		cowboy.tag = "Player";
		// Centring the controller one unit up puts its bottom at the object's origin, so it stands
		// on the ground at y 0.
		cowboy.GetComponent<CharacterController>().center = Vector3.up;
		// The tests read each hit on the cowboy as currentLife falling by one from 30.
		cowboy.maxLife = 30; cowboy.maxDamage = 10;
		cowboy.soundDamage = new[] { new AudioClip() };
		cowboy.audioChuck = cowboy.GetComponent<AudioChuckBehaviour>();
		cowboy.audioChuck.audioChuck = new AudioClip[0];
		CowboyInGameControl game = Make<CowboyInGameControl>();
		game.cowboy = cowboy; game.terrain = ground;
		// Ground, then cowboy, then the in-game control, whose cowboy and terrain fields are
		// already set when it starts.
		Scene.Activate(ground.gameObject); Scene.Activate(cowboy.gameObject); Scene.Activate(game.gameObject);
		return cowboy;
	}

	// An enemy prefab: clips walk, dying 1 s, the others 0.5 s; life 2.
	static T Enemy<T>(params Type[] more) where T : Component
	{
		// The enemy type T is added together with the movement, animation, life and pool
		// components the enemy behaviours here use; extra types such as the kamikaze part are
		// added afterwards.
		GameObject go = Make<T>(typeof(CharacterController), typeof(Animation), typeof(EnemyAnimationBehaviour), typeof(DestructibleBehaviour), typeof(SpawnObject)).gameObject;
		foreach (Type type in more)
			go.AddComponent(type);
		go.GetComponent<CharacterController>().center = Vector3.up;
		// Total life 2: the basic-enemy test deals 1, then 0.5, then 1, so only the third hit
		// kills it.
		go.GetComponent<DestructibleBehaviour>().totalLife = 2;
		EnemyAnimationBehaviour ea = go.GetComponent<EnemyAnimationBehaviour>();
		AnimationClip[] c = new AnimationClip[5];
		string[] names = { "walk", "angry", "attack", "preattack", "dying" };
		// Index 0 (walk) and index 4 (dying) get 1 s clips and the rest 0.5 s; each clip is
		// registered under its own name, so IsPlaying can check it by name.
		for (int i = 0; i < 5; i++)
			go.animation.AddClip(c[i] = new AnimationClip(names[i], i == 0 || i == 4 ? 1 : 0.5f), names[i]);
		ea.walkAnimation = c[0]; ea.angryAnimation = c[1]; ea.attackAnimation = c[2]; ea.preAttackAnimation = c[3]; ea.dyingAnimation = c[4];
		return go.GetComponent<T>();
	}

	/// <summary>
	/// The enemy is registered as a prefab and a front spawner produces one group in a single step,
	/// and the first live T found is returned. The default 1000 s interval keeps a second group
	/// from appearing during a test.
	/// </summary>
	static T SpawnInFront<T>(T prefab, float distance, float interval = 1000, int group = 1) where T : Component
	{
		SpawnInFrontBehaviour spawner = Make<SpawnInFrontBehaviour>();
		spawner.spawnObjects = new[] { Host.Prefab(prefab).GetComponent<SpawnObject>() };
		spawner.spawnInterval = interval; spawner.groupSize = group; spawner.distance = distance;
		Scene.Activate(spawner.gameObject);
		Host.Step();
		return (T)Obj.FindObjectOfType(typeof(T));
	}

	static void RunUntil(Func<bool> done, float seconds = 10)
	{
		// Steps the host 1/30 s at a time until the condition holds or the time limit passes; the
		// final assert fails the test if time ran out first.
		for (float t = 0; t < seconds && !done(); t += 1f / 30f)
			Host.Step();
		Assert.True(done());
	}

	/// <summary>
	/// The state is checked between steps and added to the list each time it changes, so a state
	/// entered and left within one step would not appear. It runs for up to 15 s.
	/// </summary>
	static List<S> Track(EnemyBase enemy, Func<bool> done)
	{
		var states = new List<S> { enemy.currentState };
		RunUntil(() => {
			if (states[states.Count - 1] != enemy.currentState)
				states.Add(enemy.currentState);
			return done();
		}, 15);
		return states;
	}

	/// <summary>
	/// Any logged line containing "Exception" or "no receiver" fails the test; the second catches
	/// messages sent to an object with no handler for them.
	/// </summary>
	static void NoErrors() => Assert.DoesNotContain(Host.Log, line => line.Contains("Exception") || line.Contains("no receiver"));
	static void Is(S state, EnemyBase enemy) => Assert.Equal(state, enemy.currentState);
	/// <summary>
	/// Distance to the cowboy held by the in-game control's static instance.
	/// </summary>
	static float Distance(Component a) => Vector3.Distance(a.transform.position, CowboyInGameControl.instance.cowboy.transform.position);

	[Fact]
	public void Job27_EnemyWalksAttacksIsHitPanicsIsPushedDies()
	{
		CowboyBehaviour cowboy = Level();
		BasicEnemyBehaviour enemy = SpawnInFront(Enemy<BasicEnemyBehaviour>(), 10);
		Animation anim = enemy.animation;
		DestructibleBehaviour hp = enemy.GetComponent<DestructibleBehaviour>();
		// It appears 10 units ahead along z, at ground height.
		Assert.Equal(new Vector3(0, 0, 10), enemy.transform.position);
		Host.Step();
		Assert.True(enemy.currentState == S.WALKING && anim.IsPlaying("walk"));
		RunUntil(() => enemy.currentState == S.ATTACKING);
		// It stops 0.9 to 2.3 units short of the cowboy, and the first attack has already taken
		// life from 30 to 29.
		Assert.InRange(enemy.transform.position.z, 0.9f, 2.3f);
		Assert.Equal(29, cowboy.currentLife);
		Assert.True(anim.IsPlaying("attack"));
		// the clip ends: a short wait, then it walks (and hits) again
		RunUntil(() => enemy.currentState == S.POSATTACK);
		Assert.True(anim.IsPlaying("angry"));
		// After the angry post-attack pause it attacks again, taking the cowboy to 28.
		RunUntil(() => cowboy.currentLife == 28);
		// a shot hits it
		hp.ApplyDamage(1);
		// A damage hit switches it to GOTHIT at once, played with the angry clip; 0.6 s is past
		// that 0.5 s clip, and by then it has left GOTHIT.
		Assert.True(enemy.currentState == S.GOTHIT && anim.IsPlaying("angry"));
		Host.Run(0.6f);
		Assert.NotEqual(S.GOTHIT, enemy.currentState);
		// held by a special projectile (a hit or a push does not free it), then let go
		enemy.SendMessage("GoPanic", true);
		float life = cowboy.currentLife;
		hp.ApplyDamage(0.5f);
		enemy.PushAway(Vector3.zero, true);
		Host.Run(3);
		Is(S.PANIC, enemy);
		Assert.Equal(life, cowboy.currentLife);
		// GoIdle releases it, and one step later it is walking again.
		enemy.SendMessage("GoIdle");
		Host.Step();
		Is(S.WALKING, enemy);
		// pushed away by a blast: hurt only if the push says so
		float z = enemy.transform.position.z;
		// A push flagged false leaves it walking; the flagged push puts it in GOTHIT, and after
		// both pushes it stands 4 units further along z than before the first.
		enemy.PushAway(new Vector3(0, 0, 60), false);
		Is(S.WALKING, enemy);
		enemy.PushAway(new Vector3(0, 0, 60), true);
		Assert.Equal(z + 4, enemy.transform.position.z, 3);
		Is(S.GOTHIT, enemy);
		// the last of its life: its dying clip (not interrupted), then back to the pool
		hp.ApplyDamage(1);
		enemy.SendMessage("GoPanic", false);
		enemy.SendMessage("GoIdle");
		enemy.PushAway(Vector3.zero, true);
		Is(S.DYING, enemy);
		Assert.True(anim.IsPlaying("dying") && !anim.IsPlaying("walk"));
		// Its 1 s dying clip plays out, then the object is deactivated for the pool within the 2 s
		// limit and its state is DEAD.
		RunUntil(() => !enemy.gameObject.activeSelf, 2);
		Is(S.DEAD, enemy);
		NoErrors();
	}

	// A train of cars (life 1) along x, 20 ahead; a follow camera; the cowboy's touch input.
	static TrainBehaviour Train(CowboyBehaviour cowboy, int cars)
	{
		// The cowboy gets touch input with two joysticks, so the test can see it disabled while
		// the camera shows the train.
		PlatformInputControl input = cowboy.gameObject.AddComponent<PlatformInputControl>();
		input.moveJoystick = New<Joystick>("Move"); input.dirJoystick = New<Joystick>("Dir");
		TrainBehaviour tb = Make<TrainBehaviour>(typeof(AudioSource));
		// Starting at x -50, 20 ahead, and turned 90 degrees about y, so the train's forward is
		// +x.
		tb.transform.position = new Vector3(-50, 0, 20);
		tb.transform.rotation = Quaternion.Euler(0, 90, 0);
		tb.cars = new DestructibleObjectsBehaviour[cars];
		for (int i = 0; i < cars; i++)
			tb.cars[i] = Child("Car", tb, typeof(BoxCollider), typeof(DestructibleObjectsBehaviour)).GetComponent<DestructibleObjectsBehaviour>();
		tb.lookTrain = Child("LookTrain", tb).transform;
		tb.timerBonus = New<TextMesh>("Timer");
		tb.piuiSound = tb.audio; tb.inGameControl = CowboyInGameControl.instance; tb.cowboy = cowboy;
		// The follow camera sits on the main camera; the test checks which transform it targets.
		tb.cameraCowboy = Scene.MainCamera().gameObject.AddComponent<FollowCameraControl>();
		tb.speedTrain = 0.1f; tb.durationTransition = 1;
		Scene.Activate(tb.gameObject);
		return tb;
	}

	[Fact]
	public void Job31_TrainEndsLevel_EndScreenStarsAndMoney()
	{
		CowboyBehaviour cowboy = Level();
		StarsEndLevelBehaviour stars = null;
		GameObject[] star = new GameObject[3];
		TextMesh money = null;
		// This builder runs only when Shop loads, so stars stays null until the level ends. It
		// sets up three stars with the level-up clip and a counter whose cap is the player's money
		// at that moment.
		Host.RegisterLevel("Shop", () => {
			stars = Make<StarsEndLevelBehaviour>();
			for (int i = 0; i < 3; i++)
				(star[i] = Child("Star", stars, typeof(MeshRenderer), typeof(Animation))).animation.clip = new AnimationClip("star_level_up_animation", 1);
			stars.star1 = star[0]; stars.star2 = star[1]; stars.star3 = star[2];
			stars.bronzeStar = new Texture2D(); stars.silverStar = stars.goldStar = new Texture2D();
			IncreaseNumberBehaviour count = Make<IncreaseNumberBehaviour>(typeof(TextMesh));
			(money = count.GetComponent<TextMesh>()).text = "0";
			// maxValue is read when Shop loads, after the test has added 120 money, so the count
			// stops at 120.
			count.maxValue = PlayerStatsController.GetMoneyAmount(); count.valueToIncrease = 40;
			Scene.Activate(stars.gameObject); Scene.Activate(count.gameObject);
		});
		TrainBehaviour tb = Train(cowboy, 2);
		var input = cowboy.GetComponent<PlatformInputControl>();
		// the camera shows the train rolling; the cowboy cannot move
		Host.Run(1);
		Assert.Same(tb.lookTrain, tb.cameraCowboy.target);
		Assert.False(input.enabled);
		// After 1 s the camera follows lookTrain, input is off, and the train has rolled 3 units
		// from x -50.
		Assert.Equal(-47, tb.transform.position.x, 3);
		// back to the cowboy, who moves again; the clock runs
		Host.Run(5);
		Assert.Same(cowboy.transform, tb.cameraCowboy.target);
		Assert.True(Distance(tb.lookTrain) < 0.01f && input.enabled);
		Assert.Equal("02:27", tb.timerBonus.text);
		// the cars are shot down, left behind; the level ends 5 s later
		PlayerStatsController.IncreaseMoney(120); PlayerStatsController.AddXP(2500);
		// One point of damage on each car.
		tb.cars[0].ApplyDamage(1); tb.cars[1].ApplyDamage(1);
		Host.Step();
		Vector3 left = tb.cars[0].transform.position;
		Host.Run(4.8f);
		// Destroyed cars stay where they were left. Shop has not loaded at 4.8 s, but it has by
		// 5.1 s, and the cowboy has lost control.
		Assert.Equal(left, tb.cars[0].transform.position);
		Assert.Null(stars);
		Host.Run(0.3f);
		Assert.False(cowboy.canControl);
		Assert.Equal("Shop", Application.loadedLevelName);
		// the end screen: two bronze stars, the new one hidden until its effect plays
		for (int i = 0; i < 2; i++)
			Assert.Same(stars.bronzeStar, star[i].renderer.material.mainTexture);
		Assert.True(star[0].renderer.enabled && !star[1].renderer.enabled && !star[2].renderer.enabled);
		stars.PlayEffect(2);
		Assert.True(star[1].renderer.enabled && star[1].animation.IsPlaying("star_level_up_animation"));
		// the money counts up by 40 each 0.3 s
		Host.Run(0.4f);
		Assert.Equal("40", money.text);
		Host.Run(1.2f);
		Assert.Equal("120", money.text);
		NoErrors();
	}

	[Fact]
	public void Train_TimeUpEndsTheLevelOnce()
	{
		int shops = 0;
		TrainBehaviour tb = Train(Level(), 1);
		Host.RegisterLevel("Shop", () => shops++);
		// With timeLevelBonus 8 the clock runs out within the 9 s limit. At "Time's UP" the
		// train's speed is 0, and a second later Shop has loaded exactly once, with a single fade
		// logged.
		tb.timeLevelBonus = 8;
		RunUntil(() => tb.timerBonus.text == "Time's UP", 9);
		Assert.Equal(0, tb.speedTrain);
		Host.Run(1);
		Assert.Equal(1, shops);
		Assert.Single(Host.Log.FindAll(line => line.Contains("Fading to level Shop")));
		NoErrors();
	}

	[Fact]
	public void EnemyBase_SpeedScalesOnceOnNormal_ReuseStartsOver()
	{
		Level();
		// A flat curve at 2 doubles enemy speed, so walkSpeed 1.5 becomes 3.
		CowboyInGameControl.instance.enemiesSpeedMultiply = new AnimationCurve(new Keyframe(0, 2));
		BasicEnemyBehaviour prefab = Enemy<BasicEnemyBehaviour>();
		prefab.walkSpeed = 1.5f;
		// Interval 3 brings a second group 3 s in, and it reuses the killed enemy.
		BasicEnemyBehaviour enemy = SpawnInFront(prefab, 30, 3);
		Host.Run(1);
		Assert.Equal(3, enemy.walkSpeed);
		// It spawned at z 30 and moves at 3 units/s toward the cowboy, so after 1 s it is near z
		// 27.
		Assert.InRange(enemy.transform.position.z, 26.8f, 27.2f);
		// Two points is its whole life; after the 1 s dying clip the object is inactive.
		enemy.GetComponent<DestructibleBehaviour>().ApplyDamage(2);
		Host.Run(1.1f);
		Assert.False(enemy.gameObject.activeSelf);
		// the next group (3 s) takes it back from the pool: full life, walking, same speed
		RunUntil(() => enemy.gameObject.activeSelf, 1);
		Assert.Equal(new Vector3(0, 0, 30), enemy.transform.position);
		Assert.Equal(1, enemy.GetComponent<DestructibleBehaviour>().getRelativeLife());
		Assert.Equal(3, enemy.walkSpeed);
		Host.Step();
		Assert.True(enemy.currentState == S.WALKING && enemy.animation.IsPlaying("walk"));
		NoErrors();
	}

	[Fact]
	public void Surround_CirclesChargesHitsRetreats()
	{
		CowboyBehaviour cowboy = Level();
		EnemySurroundAndHitBehaviour prefab = Enemy<EnemySurroundAndHitBehaviour>();
		// no pre-attack clip: the charge lasts until contact
		prefab.GetComponent<EnemyAnimationBehaviour>().preAttackAnimation = null;
		// The enemy attacks within 4 units and 30 degrees, circles at speed 1, and waits 0.5 to 1
		// s before charging.
		prefab.attackRange = 4; prefab.attackSpeed = 4; prefab.surroundSpeed = 1; prefab.moveAwaySpeed = 3;
		prefab.attackAngle = 30; prefab.minTime2WaitBeforeAttack = 0.5f; prefab.maxTime2WaitBeforeAttack = 1;
		EnemySurroundAndHitBehaviour enemy = SpawnInFront(prefab, 12);
		Host.Step();
		float hitAt = 0;
		// hitAt keeps the distance seen the first time ATTACKING is observed; tracking ends when
		// the enemy goes IDLE.
		var states = Track(enemy, () => {
			if (enemy.currentState == S.ATTACKING && hitAt == 0)
				hitAt = Distance(enemy);
			return enemy.currentState == S.IDLE;
		});
		// The whole cycle in order: the charge gets within 1 unit, one life point is lost, and the
		// retreat at speed 3 leaves it 6 to 8.2 units away. One step after IDLE it walks again.
		Assert.Equal(new[] { S.WALKING, S.THREATENING, S.PREATTACK, S.ATTACKING, S.POSATTACK, S.IDLE }, states);
		Assert.InRange(hitAt, 0, 1);
		Assert.Equal(29, cowboy.currentLife);
		Assert.InRange(Distance(enemy), 6, 8.2f);
		Host.Step();
		Is(S.WALKING, enemy);
		NoErrors();
	}

	static ProjectileBehaviour Shot()
	{
		ProjectileBehaviour shot = Make<ProjectileBehaviour>(typeof(BoxCollider));
		// The projectile gets a small 0.3-unit box collider.
		shot.GetComponent<BoxCollider>().size = Vector3.one * 0.3f;
		return Host.Prefab(shot);
	}

	// In front of the enemy, out of its collider.
	static Transform Hand(Component enemy)
	{
		Transform hand = Child("Hand", enemy).transform;
		hand.localPosition = new Vector3(0, 1, 1.2f);
		return hand;
	}

	static EnemyProjectilAttackBehaviour Thrower(float panicRange, float moveAwaySpeed)
	{
		EnemyProjectilAttackBehaviour prefab = Enemy<EnemyProjectilAttackBehaviour>();
		// Each thrower holds a projectile on its hand bone and fires it at speed 10; the test
		// varies panicRange and moveAwaySpeed.
		prefab.handBone = Hand(prefab); prefab.projectile = Shot(); prefab.projectileSpeed = 10;
		prefab.attackRate = 2; prefab.panicRange = panicRange; prefab.moveAwaySpeed = moveAwaySpeed;
		return prefab;
	}

	[Fact]
	public void Projectil_HoldsShotFiresBurstRunsOff_BacksAwayWhenClose()
	{
		CowboyBehaviour cowboy = Level();
		EnemyProjectilAttackBehaviour prefab = Thrower(2, 4);
		prefab.attackRange = 8; prefab.fireBurstAmount = 2;
		prefab.minTime2WaitBeforeAttack = 0.5f; prefab.maxTime2WaitBeforeAttack = 1;
		EnemyProjectilAttackBehaviour enemy = SpawnInFront(prefab, 12);
		// With attackRange 8 it stops to wind up 4.5 to 7.6 units away, already holding a
		// projectile parented to its hand bone.
		Track(enemy, () => enemy.currentState == S.PREATTACK);
		Assert.InRange(Distance(enemy), 4.5f, 7.6f);
		Transform shot = ((Component)Obj.FindObjectOfType(typeof(ProjectileBehaviour))).transform;
		Assert.Same(enemy.handBone, shot.parent);
		// the wait before the shot is the pre-attack clip, stretched to 0.5 .. 1 s
		Assert.InRange(enemy.animation["preattack"].speed, 0.5f, 1);
		// A two-shot burst takes life from 30 to 28 and releases the held projectile; running away
		// ends 6.4 to 10 units from the cowboy.
		Assert.Equal(new[] { S.PREATTACK, S.ATTACKING, S.RUNNINGAWAY, S.IDLE }, Track(enemy, () => enemy.currentState == S.IDLE));
		Assert.Null(shot.parent);
		Assert.Equal(28, cowboy.currentLife);
		Assert.InRange(Distance(enemy), 6.4f, 10);
		// one that comes out too close backs away, firing every 0.25 s, then walks in again
		cowboy = Level();
		enemy = SpawnInFront(Thrower(3, 2), 2);
		Host.Step();
		Assert.Equal(new[] { S.THREATENING, S.WALKING }, Track(enemy, () => enemy.currentState == S.WALKING));
		Assert.InRange(enemy.transform.position.z, 3, 4);
		Assert.True(cowboy.currentLife < 30);
		// without a pre-attack clip it still waits, then fires
		cowboy = Level();
		prefab = Thrower(2, 4);
		// With no pre-attack clip, the run must still reach RUNNINGAWAY with no error logged.
		prefab.GetComponent<EnemyAnimationBehaviour>().preAttackAnimation = null;
		prefab.attackRange = 8; prefab.fireBurstAmount = 1;
		enemy = SpawnInFront(prefab, 12);
		Track(enemy, () => enemy.currentState == S.RUNNINGAWAY);
		NoErrors();
	}

	/// <summary>
	/// The weapon prefab has base damage 4, the given range, the shared projectile and its own
	/// transform as muzzle, wrapped with a pick chance and a damage factor.
	/// </summary>
	static EnemyWithWeaponBehaviour.WeaponsChance Gun(string name, float range, float chance, float factor, ProjectileBehaviour shot)
	{
		WeaponProjectileBehaviour gun = Scene.Make(name, typeof(WeaponProjectileBehaviour)).GetComponent<WeaponProjectileBehaviour>();
		gun.fireDamage = 4; gun.fireRange = range; gun.projectile = shot; gun.gunMuzzle = gun.transform;
		return new EnemyWithWeaponBehaviour.WeaponsChance { weapon = Host.Prefab(gun), chance = chance, damageFactor = factor };
	}

	[Fact]
	public void WithWeapon_PicksByChanceScalesDamageShoots()
	{
		CowboyBehaviour cowboy = Level();
		EnemyWithWeaponBehaviour prefab = Enemy<EnemyWithWeaponBehaviour>();
		prefab.gunBone = Hand(prefab); prefab.useWeaponRange = true; prefab.fireBurstAmount = 1;
		ProjectileBehaviour shot = Shot();
		// Chances 1 and 3 give the rifle about 3 picks in 4. Pistol damage is 4 × 0.5 = 2 with
		// range 6; rifle damage is 4 × 0.25 = 1 with range 9.
		prefab.weapons = new[] { Gun("Pistol", 6, 1, 0.5f, shot), Gun("Rifle", 9, 3, 0.25f, shot) };
		// Group size 40 spawns forty enemies at once, and each picks its own weapon.
		SpawnInFront(prefab, 12, 1000, 40);
		Host.Step();
		int rifles = 0;
		foreach (EnemyWithWeaponBehaviour enemy in Obj.FindObjectsOfType(typeof(EnemyWithWeaponBehaviour)))
		{
			WeaponBase gun = enemy.gunBone.GetComponentInChildren<WeaponBase>();
			bool rifle = gun.name.StartsWith("Rifle");
			rifles += rifle ? 1 : 0;
			// With useWeaponRange each enemy's attackRange comes from its weapon's range, and the
			// weapon is marked for use against the player.
			Assert.True(gun.fireDamage == (rifle ? 1 : 2) && enemy.attackRange == (rifle ? 9 : 6) && gun.useAgainstPlayer);
		}
		// About 30 of 40 should be rifles; 24 to 36 allows for random spread.
		Assert.InRange(rifles, 24, 36);
		RunUntil(() => cowboy.currentLife < 30);
		NoErrors();
	}

	[Fact]
	public void Kamikaze_BlowsUpOnAttackBackToPool()
	{
		CowboyBehaviour cowboy = Level();
		// The kamikaze part sits beside a basic enemy. Its attack takes one life point, the enemy
		// goes back to the pool, and the explosion clone appears where it stood.
		BasicEnemyBehaviour prefab = Enemy<BasicEnemyBehaviour>(typeof(EnemyKamikazeBehaviour));
		prefab.GetComponent<EnemyKamikazeBehaviour>().explosionEFX = Host.Prefab(Scene.Make("Boom"));
		BasicEnemyBehaviour enemy = SpawnInFront(prefab, 6);
		RunUntil(() => !enemy.gameObject.activeSelf);
		Assert.Equal(29, cowboy.currentLife);
		Assert.True(Vector3.Distance(GameObject.Find("Boom(Clone)").transform.position, enemy.transform.position) < 0.01f);
		NoErrors();
	}

	[Fact]
	public void SpawnOutScreen_GroupsOffScreenOnGround_NoneWithoutGround()
	{
		Level();
		Camera cam = Scene.MainCamera();
		// The camera is raised and tilted 45 degrees down, so a point outside its 0..1 viewport is
		// off screen.
		cam.transform.position = new Vector3(0, 15, -15);
		cam.transform.rotation = Quaternion.Euler(45, 0, 0);
		SpawnOutScreenBehaviour spawner = Make<SpawnOutScreenBehaviour>();
		spawner.spawnObjects = new[] { Host.Prefab(New<SpawnObject>("A")), Host.Prefab(New<SpawnObject>("B")) };
		spawner.spawnInterval = 1; spawner.groupSize = 3;
		Scene.Activate(spawner.gameObject);
		var seen = new HashSet<Obj>();
		for (int g = 0; g < 6; g++)
		{
			// The first group appears after one step, and each later group after the 1 s interval.
			Host.Run(g == 0 ? 1f / 30f : 1);
			// seen.Add returns true only for objects not met before, so this picks out the newest
			// group.
			Obj[] group = Array.FindAll(Obj.FindObjectsOfType(typeof(SpawnObject)), o => seen.Add(o));
			// Each group is three copies of one prefab at one point, 0.3 above the ground, at
			// least about 10 units from the origin horizontally, and outside the camera view.
			Assert.Equal(3, group.Length);
			Vector3 p = ((SpawnObject)group[0]).transform.position;
			foreach (SpawnObject o in group)
				Assert.True(o.name == group[0].name && o.transform.position == p);
			Assert.True(Mathf.Abs(p.y - 0.3f) < 1e-4f && new Vector2(p.x, p.z).magnitude > 9.99f);
			Vector3 v = cam.WorldToViewportPoint(p);
			Assert.True(v.x < 0 || v.x > 1 || v.y < 0 || v.y > 1);
		}
		// no ground: the group's first goes back to the pool, the group stops
		CowboyInGameControl.instance.terrain.enabled = false;
		Host.Run(1);
		Assert.Equal(18, Obj.FindObjectsOfType(typeof(SpawnObject)).Length);
		NoErrors();
	}

	[Fact]
	public void WaveBoardShowsInSurvivalOnly_LevelEdgeFadesForThePlayer()
	{
		CowboyBehaviour cowboy = Level();
		WaveBoardBehaviour wave = Make<WaveBoardBehaviour>(typeof(MeshRenderer), typeof(Animation));
		wave.animation.clip = new AnimationClip("wave", 1);
		wave.round = Child("Round", wave, typeof(TextMesh), typeof(MeshRenderer)).GetComponent<TextMesh>();
		// The round is set before the board starts. Outside survival mode ShowBoard leaves both
		// renderers off, but the text already reads 4.
		PlayerStatsController.survivalRound = 4;
		Scene.Activate(wave.gameObject);
		Host.Step();
		wave.ShowBoard();
		Assert.False(wave.renderer.enabled || wave.round.renderer.enabled);
		Assert.Equal("4", wave.round.text);
		PlayerStatsController.survivorMode = true;
		wave.ShowBoard();
		// In survival mode, calling ShowBoard again 0.5 s later restarts the wave clip from time
		// 0.
		Host.Run(0.5f);
		wave.ShowBoard();
		Assert.True(wave.renderer.enabled && wave.round.renderer.enabled);
		Assert.True(wave.animation["wave"].time == 0 && wave.animation.IsPlaying("wave"));
		// The trigger edge has a 2 s fade clip that does not play on its own; a plain rock
		// collider placed inside does not start it.
		GameObject edge = Make<DelimiaterLevelBehaviour>(typeof(BoxCollider), typeof(Animation)).gameObject;
		edge.collider.isTrigger = true;
		edge.transform.position = new Vector3(5, 1, 0);
		edge.animation.clip = new AnimationClip("DelimiterLevel", 2); edge.animation.playAutomatically = false;
		AnimationState fade = edge.animation["DelimiterLevel"];
		Scene.Activate(edge);
		New<BoxCollider>("Rock").transform.position = new Vector3(5, 1, 0);
		Host.Step();
		Assert.False(edge.animation.isPlaying);
		// With the cowboy inside the trigger the fade plays at half speed, and after 1 s it is
		// 0.45 to 0.5 s in.
		cowboy.transform.position = new Vector3(5, 0, 0);
		Host.Run(1);
		Assert.True(edge.animation.IsPlaying("DelimiterLevel") && fade.speed == 0.5f);
		Assert.InRange(fade.time, 0.45f, 0.5f);
		// Once the cowboy leaves, the fade is reset to time 0 and speed 0.
		cowboy.transform.position = Vector3.zero;
		Host.Step();
		Assert.True(fade.time == 0 && fade.speed == 0);
		// AreaDelimiter: its collider's bounds kept at Start, the collider gone, later moves not followed
		AreaDelimiter area = Make<AreaDelimiter>(typeof(BoxCollider));
		// Started at z 40 and then moved to the origin, it still tests points against bounds
		// around z 40, and its collider has been removed.
		Scene.Activate(area.gameObject).transform.position = new Vector3(0, 0, 40);
		Host.Step();
		area.transform.position = Vector3.zero;
		Assert.True(area.isPointInside(new Vector3(0.4f, 0, 40)) && !area.isPointInside(Vector3.zero) && area.collider == null);
		NoErrors();
	}
}
