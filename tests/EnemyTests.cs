// Jobs 27 (enemies) and 31 (level end), EnemyBase's transitions and the spawn rule.
using System;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	// Scene.Fresh, whose Restart nulls the game's statics and then calls TypeInitializer.Invoke,
	// which on this runtime does not run an initializer that has run: the static initializers are
	// run again here through a plain call of each one (ReusableObjectManager's pool, ...).
	static void Fresh()
	{
		Scene.Fresh();
		foreach (Assembly assembly in new[] { typeof(Button).Assembly, typeof(Host).Assembly })
			foreach (Type type in assembly.GetTypes())
				if (type.TypeInitializer != null && !type.IsGenericTypeDefinition && (type.Namespace == null || !type.Namespace.StartsWith("UnityEngine")))
				{
					DynamicMethod run = new DynamicMethod("cctor", typeof(void), Type.EmptyTypes, typeof(EnemyTests).Module, true);
					ILGenerator il = run.GetILGenerator();
					il.Emit(OpCodes.Ldftn, type.TypeInitializer);
					il.EmitCalli(OpCodes.Calli, CallingConventions.Standard, typeof(void), Type.EmptyTypes, null);
					il.Emit(OpCodes.Ret);
					((Action)run.CreateDelegate(typeof(Action)))();
				}
	}

	// A level: ground (a thin box, top at y 0), the cowboy at the origin, the props, the ad
	// holder and the level controller.
	static CowboyBehaviour Level()
	{
		Fresh();
		UnityEngine.Random.seed = 1;
		Scene.Activate(Scene.Make("AdMob", typeof(AdMobStarter)));
		Scene.Activate(Scene.Make("Props", typeof(PropsController)));
		GameObject ground = Scene.Make("Ground", typeof(BoxCollider));
		ground.tag = "Terrain";
		ground.transform.position = new Vector3(0, -0.5f, 0);
		ground.GetComponent<BoxCollider>().size = new Vector3(400, 1, 400);
		GameObject cb = Scene.Make("Cowboy", typeof(CowboyBehaviour), typeof(AudioChuckBehaviour));
		cb.tag = "Player";
		cb.GetComponent<CharacterController>().center = Vector3.up;
		CowboyBehaviour cowboy = cb.GetComponent<CowboyBehaviour>();
		cowboy.maxLife = 30;
		cowboy.maxDamage = 10;
		cowboy.soundDamage = new[] { new AudioClip { name = "hurt" } };
		cowboy.audioChuck = cb.GetComponent<AudioChuckBehaviour>();
		cb.GetComponent<AudioChuckBehaviour>().audioChuck = new AudioClip[0];
		GameObject gc = Scene.Make("Game", typeof(CowboyInGameControl));
		CowboyInGameControl game = gc.GetComponent<CowboyInGameControl>();
		game.cowboy = cowboy;
		game.terrain = ground.GetComponent<Collider>();
		Scene.Activate(ground);
		Scene.Activate(cb);
		Scene.Activate(gc);
		return cowboy;
	}

	static AnimationClip Clip(Animation anim, string name, float length)
	{
		AnimationClip clip = new AnimationClip(name, length);
		anim.AddClip(clip, name);
		return clip;
	}

	// An enemy prefab of that behaviour, with its clips (walk 1 s, angry, attack and pre-attack
	// 0.5 s, dying 1 s), a life of 2 and a controller standing on its feet.
	static T Enemy<T>(params Type[] more) where T : Component
	{
		GameObject go = Scene.Make(typeof(T).Name, typeof(CharacterController), typeof(Animation),
			typeof(EnemyAnimationBehaviour), typeof(DestructibleBehaviour), typeof(SpawnObject), typeof(T));
		foreach (Type type in more)
			go.AddComponent(type);
		go.GetComponent<CharacterController>().center = Vector3.up;
		go.GetComponent<DestructibleBehaviour>().totalLife = 2;
		Animation anim = go.GetComponent<Animation>();
		EnemyAnimationBehaviour ea = go.GetComponent<EnemyAnimationBehaviour>();
		ea.walkAnimation = Clip(anim, "walk", 1);
		ea.angryAnimation = Clip(anim, "angry", 0.5f);
		ea.attackAnimation = Clip(anim, "attack", 0.5f);
		ea.preAttackAnimation = Clip(anim, "preattack", 0.5f);
		ea.dyingAnimation = Clip(anim, "dying", 1);
		return go.GetComponent<T>();
	}

	// The prefab is placed by a SpawnInFrontBehaviour, distance ahead of the cowboy.
	static T SpawnInFront<T>(T prefab, float distance, float interval = 1000) where T : Component
	{
		Host.Prefab(prefab);
		GameObject sp = Scene.Make("Spawner", typeof(SpawnInFrontBehaviour));
		SpawnInFrontBehaviour spawner = sp.GetComponent<SpawnInFrontBehaviour>();
		spawner.spawnObjects = new[] { prefab.GetComponent<SpawnObject>() };
		spawner.spawnInterval = interval;
		spawner.distance = distance;
		Scene.Activate(sp);
		Host.Step();
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	static void RunUntil(Func<bool> done, float seconds = 10)
	{
		for (float t = 0; t < seconds && !done(); t += 1f / 30f)
			Host.Step();
		Assert.True(done());
	}

	static void NoErrors()
	{
		Assert.DoesNotContain(Host.Log, line => line.Contains("Exception") || line.Contains("no receiver"));
	}

	[Fact]
	public void Job27_SpawnedEnemyWalksAttacksGetsHitPanicsIsPushedAndDies()
	{
		CowboyBehaviour cowboy = Level();
		BasicEnemyBehaviour enemy = SpawnInFront(Enemy<BasicEnemyBehaviour>(), 10);
		Animation anim = enemy.animation;
		Assert.Equal(new Vector3(0, 0, 10), enemy.transform.position);

		Host.Step();
		Assert.Equal(EnemyStates.WALKING, enemy.currentState);
		Assert.True(anim.IsPlaying("walk"));
		RunUntil(() => enemy.currentState == EnemyStates.ATTACKING);
		Assert.InRange(enemy.transform.position.z, 0.9f, 2.3f);
		Assert.Equal(29, cowboy.currentLife);
		Assert.True(anim.IsPlaying("attack"));
		// the clip ends: the short wait after an attack, then it walks (and hits) again
		RunUntil(() => enemy.currentState == EnemyStates.POSATTACK);
		Assert.True(anim.IsPlaying("angry"));
		RunUntil(() => cowboy.currentLife == 28);

		// a shot hits it
		enemy.GetComponent<DestructibleBehaviour>().ApplyDamage(1);
		Assert.Equal(EnemyStates.GOTHIT, enemy.currentState);
		Assert.True(anim.IsPlaying("angry"));
		Host.Run(0.6f);
		Assert.NotEqual(EnemyStates.GOTHIT, enemy.currentState);

		// held by a special projectile, then let go
		enemy.SendMessage("GoPanic", true);
		Assert.Equal(EnemyStates.PANIC, enemy.currentState);
		float life = cowboy.currentLife;
		Host.Run(3);
		Assert.Equal(EnemyStates.PANIC, enemy.currentState);
		Assert.Equal(life, cowboy.currentLife);
		enemy.SendMessage("GoIdle");
		Host.Step();
		Assert.Equal(EnemyStates.WALKING, enemy.currentState);

		// pushed away by a blast
		Vector3 before = enemy.transform.position;
		enemy.PushAway(new Vector3(0, 0, 60), true);
		Assert.Equal(before.z + 2, enemy.transform.position.z, 3);
		Assert.Equal(EnemyStates.GOTHIT, enemy.currentState);

		// the last of its life: it dies, plays its dying clip and goes back to the pool
		enemy.GetComponent<DestructibleBehaviour>().ApplyDamage(1);
		Assert.Equal(EnemyStates.DYING, enemy.currentState);
		Assert.True(anim.IsPlaying("dying"));
		Assert.False(anim.IsPlaying("walk"));
		RunUntil(() => !enemy.gameObject.activeSelf, 2);
		Assert.Equal(EnemyStates.DEAD, enemy.currentState);
		NoErrors();
	}

	static GameObject Child(string name, Transform parent, params Type[] types)
	{
		GameObject go = Scene.Make(name, types);
		go.SetActive(true);
		go.transform.parent = parent;
		return go;
	}

	// The three stars of the end screen, each with its level-up clip.
	static StarsEndLevelBehaviour Stars()
	{
		GameObject go = Scene.Make("Stars", typeof(StarsEndLevelBehaviour));
		StarsEndLevelBehaviour stars = go.GetComponent<StarsEndLevelBehaviour>();
		GameObject[] star = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			star[i] = Child("Star" + i, go.transform, typeof(MeshRenderer), typeof(Animation));
			star[i].animation.clip = new AnimationClip("star_level_up_animation", 1);
		}
		stars.star1 = star[0];
		stars.star2 = star[1];
		stars.star3 = star[2];
		stars.bronzeStar = new Texture2D(1, 1) { name = "bronze" };
		stars.silverStar = new Texture2D(1, 1) { name = "silver" };
		stars.goldStar = new Texture2D(1, 1) { name = "gold" };
		return stars;
	}

	// A bonus train of that many cars (life 1) coming along x, 20 ahead; the camera follows, the
	// cowboy has touch input.
	static TrainBehaviour Train(CowboyBehaviour cowboy, int cars)
	{
		FollowCameraControl follow = Scene.MainCamera().gameObject.AddComponent<FollowCameraControl>();
		PlatformInputControl input = cowboy.gameObject.AddComponent<PlatformInputControl>();
		input.moveJoystick = Scene.Activate(Scene.Make("Move", typeof(Joystick))).GetComponent<Joystick>();
		input.dirJoystick = Scene.Activate(Scene.Make("Dir", typeof(Joystick))).GetComponent<Joystick>();
		GameObject train = Scene.Make("Train", typeof(TrainBehaviour), typeof(AudioSource));
		train.transform.position = new Vector3(-50, 0, 20);
		train.transform.rotation = Quaternion.Euler(0, 90, 0);
		TrainBehaviour tb = train.GetComponent<TrainBehaviour>();
		tb.cars = new DestructibleObjectsBehaviour[cars];
		for (int i = 0; i < cars; i++)
			tb.cars[i] = Child("Car" + i, train.transform, typeof(BoxCollider), typeof(DestructibleObjectsBehaviour)).GetComponent<DestructibleObjectsBehaviour>();
		tb.lookTrain = Child("LookTrain", train.transform).transform;
		tb.timerBonus = Scene.Activate(Scene.Make("Timer", typeof(TextMesh))).GetComponent<TextMesh>();
		tb.piuiSound = train.GetComponent<AudioSource>();
		tb.inGameControl = CowboyInGameControl.instance;
		tb.cowboy = cowboy;
		tb.cameraCowboy = follow;
		tb.speedTrain = 0.1f;
		tb.durationTransition = 1;
		Scene.Activate(train);
		return tb;
	}

	[Fact]
	public void Job31_BonusTrainEndsTheLevelAndTheEndScreenShowsStarsAndCountsTheMoney()
	{
		CowboyBehaviour cowboy = Level();
		StarsEndLevelBehaviour stars = null;
		TextMesh money = null;
		Host.RegisterLevel("Shop", () => {
			stars = Stars();
			GameObject m = Scene.Make("Money", typeof(TextMesh), typeof(IncreaseNumberBehaviour));
			money = m.GetComponent<TextMesh>();
			money.text = "0";
			m.GetComponent<IncreaseNumberBehaviour>().maxValue = PlayerStatsController.GetMoneyAmount();
			m.GetComponent<IncreaseNumberBehaviour>().valueToIncrease = 40;
			Scene.Activate(stars.gameObject);
			Scene.Activate(m);
		});
		TrainBehaviour tb = Train(cowboy, 2);
		GameObject train = tb.gameObject;
		FollowCameraControl follow = tb.cameraCowboy;
		PlatformInputControl input = cowboy.GetComponent<PlatformInputControl>();

		// the camera shows the train, the cowboy cannot move; the train rolls on
		Host.Run(1);
		Assert.Same(tb.lookTrain, follow.target);
		Assert.False(input.enabled);
		Assert.Equal(-47, train.transform.position.x, 3);
		// then the camera comes back to the cowboy, who moves again, and the clock runs
		Host.Run(5);
		Assert.True(Vector3.Distance(cowboy.transform.position, tb.lookTrain.position) < 0.01f);
		Assert.Same(cowboy.transform, follow.target);
		Assert.True(input.enabled);
		Assert.Equal("02:27", tb.timerBonus.text);

		// the cars are shot down: they stay behind, the level ends 5 s later with its earnings
		PlayerStatsController.IncreaseMoney(120);
		PlayerStatsController.AddXP(2500);
		foreach (DestructibleObjectsBehaviour car in tb.cars)
			car.ApplyDamage(1);
		Host.Step();
		Vector3 left = tb.cars[0].transform.position;
		Assert.Null(tb.cars[0].transform.parent);
		Host.Run(4.8f);
		Assert.Equal(left, tb.cars[0].transform.position);
		Assert.Null(stars);
		Host.Run(0.3f);
		Assert.False(cowboy.canControl);
		Assert.Equal("Shop", Application.loadedLevelName);

		// the end screen: two bronze stars, the new one hidden until its effect plays
		Assert.Same(stars.bronzeStar, stars.star1.renderer.material.mainTexture);
		Assert.Same(stars.bronzeStar, stars.star2.renderer.material.mainTexture);
		Assert.True(stars.star1.renderer.enabled);
		Assert.False(stars.star2.renderer.enabled);
		Assert.False(stars.star3.renderer.enabled);
		stars.PlayEffect(2);
		Assert.True(stars.star2.renderer.enabled);
		Assert.True(stars.star2.animation.IsPlaying("star_level_up_animation"));
		// the money counts up by 40 every 0.3 s to what was earned
		Host.Run(0.4f);
		Assert.Equal("40", money.text);
		Host.Run(1.2f);
		Assert.Equal("120", money.text);
		NoErrors();
	}

	// The states an enemy passes through (each once a row) until done or seconds run out.
	static System.Collections.Generic.List<EnemyStates> Track(EnemyBase enemy, Func<bool> done, float seconds = 15)
	{
		var states = new System.Collections.Generic.List<EnemyStates> { enemy.currentState };
		for (float t = 0; t < seconds && !done(); t += 1f / 30f)
		{
			Host.Step();
			if (states[states.Count - 1] != enemy.currentState)
				states.Add(enemy.currentState);
		}
		Assert.True(done());
		return states;
	}

	static ProjectileBehaviour Shot()
	{
		GameObject go = Scene.Make("Shot", typeof(BoxCollider), typeof(ProjectileBehaviour));
		go.GetComponent<BoxCollider>().size = Vector3.one * 0.3f;
		return Host.Prefab(go).GetComponent<ProjectileBehaviour>();
	}

	// A child of the enemy in front of its body, where it holds its shot or its gun.
	static Transform Hand(Component enemy)
	{
		GameObject hand = Child("Hand", enemy.transform);
		hand.transform.localPosition = new Vector3(0, 1, 1.2f);
		return hand.transform;
	}

	[Fact]
	public void EnemyBase_PanicDyingAndDeadAreNotInterruptedAndPushesHurtOnlyWhenAsked()
	{
		Level();
		BasicEnemyBehaviour enemy = SpawnInFront(Enemy<BasicEnemyBehaviour>(), 10);
		Host.Step();
		DestructibleBehaviour life = enemy.GetComponent<DestructibleBehaviour>();
		Vector3 at = enemy.transform.position;
		enemy.PushAway(new Vector3(30, 0, 0), false);
		Assert.Equal(at.x + 1, enemy.transform.position.x, 3);
		Assert.Equal(EnemyStates.WALKING, enemy.currentState);

		enemy.SendMessage("GoPanic", false);
		life.ApplyDamage(0.5f);
		enemy.PushAway(Vector3.zero, true);
		Assert.Equal(EnemyStates.PANIC, enemy.currentState);
		Host.Run(1);
		Assert.Equal(EnemyStates.PANIC, enemy.currentState);

		// a dying enemy is not hit, held nor woken
		life.ApplyDamage(2);
		Assert.Equal(EnemyStates.DYING, enemy.currentState);
		life.ApplyDamage(1);
		enemy.SendMessage("GoPanic", false);
		enemy.SendMessage("GoIdle");
		enemy.PushAway(Vector3.zero, true);
		Assert.Equal(EnemyStates.DYING, enemy.currentState);
		Host.Run(1.1f);
		Assert.Equal(EnemyStates.DEAD, enemy.currentState);
		Assert.False(enemy.gameObject.activeSelf);
		NoErrors();
	}

	[Fact]
	public void EnemyBase_SpeedScalesOnceOnNormalAndAReusedEnemyStartsOver()
	{
		Level();
		CowboyInGameControl.instance.enemiesSpeedMultiply = new AnimationCurve(new Keyframe(0, 2));
		BasicEnemyBehaviour prefab = Enemy<BasicEnemyBehaviour>();
		prefab.walkSpeed = 1.5f;
		BasicEnemyBehaviour enemy = SpawnInFront(prefab, 30, 3);
		Host.Run(1);
		Assert.Equal(3, enemy.walkSpeed);
		Assert.InRange(enemy.transform.position.z, 26.8f, 27.2f);

		enemy.GetComponent<DestructibleBehaviour>().ApplyDamage(2);
		Host.Run(1.1f);
		Assert.False(enemy.gameObject.activeSelf);
		// the spawner's next group, 3 s after the first, takes it back from the pool: full life,
		// walking from the start
		RunUntil(() => enemy.gameObject.activeSelf, 1);
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(BasicEnemyBehaviour)));
		Assert.Equal(new Vector3(0, 0, 30), enemy.transform.position);
		Assert.Equal(1, enemy.GetComponent<DestructibleBehaviour>().getRelativeLife());
		Assert.Equal(3, enemy.walkSpeed);
		Host.Step();
		Assert.Equal(EnemyStates.WALKING, enemy.currentState);
		Assert.True(enemy.animation.IsPlaying("walk"));

		// on Hard the speed stays as set
		Level();
		PlayerPrefsSecure.SetString("Difficulty", "Hard");
		CowboyInGameControl.instance.enemiesSpeedMultiply = new AnimationCurve(new Keyframe(0, 2));
		enemy = SpawnInFront(Enemy<BasicEnemyBehaviour>(), 30);
		Host.Step();
		Assert.Equal(2, enemy.walkSpeed);
		NoErrors();
	}

	[Fact]
	public void SurroundAndHit_CirclesChargesHitsOnContactAndRetreats()
	{
		CowboyBehaviour cowboy = Level();
		EnemySurroundAndHitBehaviour prefab = Enemy<EnemySurroundAndHitBehaviour>();
		// no pre-attack clip: the charge lasts until contact
		prefab.GetComponent<EnemyAnimationBehaviour>().preAttackAnimation = null;
		prefab.attackRange = 4;
		prefab.attackSpeed = 4;
		prefab.surroundSpeed = 1;
		prefab.moveAwaySpeed = 3;
		prefab.attackAngle = 30;
		prefab.minTime2WaitBeforeAttack = 0.5f;
		prefab.maxTime2WaitBeforeAttack = 1;
		EnemySurroundAndHitBehaviour enemy = SpawnInFront(prefab, 12);
		Host.Step();
		float distance = 0;
		var states = Track(enemy, () => {
			if (enemy.currentState == EnemyStates.ATTACKING && distance == 0)
				distance = Vector3.Distance(enemy.transform.position, cowboy.transform.position);
			return enemy.currentState == EnemyStates.IDLE;
		});
		Assert.Equal(new[] { EnemyStates.WALKING, EnemyStates.THREATENING, EnemyStates.PREATTACK,
			EnemyStates.ATTACKING, EnemyStates.POSATTACK, EnemyStates.IDLE }, states);
		Assert.InRange(distance, 0, 1);
		Assert.Equal(29, cowboy.currentLife);
		Assert.InRange(Vector3.Distance(enemy.transform.position, cowboy.transform.position), 6, 8.2f);
		Host.Step();
		Assert.Equal(EnemyStates.WALKING, enemy.currentState);
		NoErrors();
	}

	[Fact]
	public void ProjectilAttack_AimsWithAShotInHandFiresABurstRunsOffAndBacksAwayFiringWhenTooClose()
	{
		CowboyBehaviour cowboy = Level();
		EnemyProjectilAttackBehaviour prefab = Enemy<EnemyProjectilAttackBehaviour>();
		prefab.handBone = Hand(prefab);
		prefab.projectile = Shot();
		prefab.projectileSpeed = 10;
		prefab.attackRange = 8;
		prefab.attackRate = 2;
		prefab.panicRange = 2;
		prefab.fireBurstAmount = 2;
		prefab.moveAwaySpeed = 4;
		prefab.minTime2WaitBeforeAttack = 0.5f;
		prefab.maxTime2WaitBeforeAttack = 1;
		EnemyProjectilAttackBehaviour enemy = SpawnInFront(prefab, 12);

		Track(enemy, () => enemy.currentState == EnemyStates.PREATTACK);
		Assert.InRange(Vector3.Distance(enemy.transform.position, cowboy.transform.position), 4.5f, 7.6f);
		ProjectileBehaviour shot = (ProjectileBehaviour)UnityEngine.Object.FindObjectOfType(typeof(ProjectileBehaviour));
		Assert.Same(enemy.handBone, shot.transform.parent);
		// the wait before the shot is the pre-attack clip, stretched to 0.5 .. 1 s
		Assert.InRange(enemy.animation["preattack"].speed, 0.5f, 1);
		Assert.True(enemy.animation.IsPlaying("preattack"));

		var states = Track(enemy, () => enemy.currentState == EnemyStates.IDLE);
		Assert.Equal(new[] { EnemyStates.PREATTACK, EnemyStates.ATTACKING, EnemyStates.RUNNINGAWAY, EnemyStates.IDLE }, states);
		Assert.Null(shot.transform.parent);
		Assert.Equal(28, cowboy.currentLife);
		Assert.InRange(Vector3.Distance(enemy.transform.position, cowboy.transform.position), 6.4f, 10);

		// one that comes out too close backs away, firing every 0.25 s, then walks in again
		Level();
		prefab = Enemy<EnemyProjectilAttackBehaviour>();
		prefab.handBone = Hand(prefab);
		prefab.projectile = Shot();
		prefab.projectileSpeed = 10;
		prefab.panicRange = 3;
		prefab.attackRate = 2;
		prefab.moveAwaySpeed = 2;
		enemy = SpawnInFront(prefab, 2);
		Host.Step();
		Assert.Equal(EnemyStates.THREATENING, enemy.currentState);
		states = Track(enemy, () => enemy.currentState == EnemyStates.WALKING);
		Assert.Equal(new[] { EnemyStates.THREATENING, EnemyStates.WALKING }, states);
		Assert.InRange(enemy.transform.position.z, 3, 4);
		Assert.True(CowboyInGameControl.instance.cowboy.currentLife < 30);
		NoErrors();
	}

	[Fact]
	public void Train_TimeUpStopsTheTrainAndEndsTheLevelOnce()
	{
		CowboyBehaviour cowboy = Level();
		int shops = 0;
		Host.RegisterLevel("Shop", () => shops++);
		TrainBehaviour tb = Train(cowboy, 1);
		tb.timeLevelBonus = 8;
		RunUntil(() => tb.timerBonus.text == "Time's UP", 9);
		Assert.Equal(0, tb.speedTrain);
		Host.Run(1);
		Assert.Equal(1, shops);
		Assert.Single(Host.Log.FindAll(line => line.Contains("Fading to level Shop")));
		NoErrors();
	}

	static EnemyWithWeaponBehaviour.WeaponsChance Gun(string name, float range, float chance, float factor, ProjectileBehaviour shot)
	{
		GameObject go = Scene.Make(name, typeof(WeaponProjectileBehaviour));
		WeaponProjectileBehaviour gun = go.GetComponent<WeaponProjectileBehaviour>();
		gun.fireDamage = 4;
		gun.fireRange = range;
		gun.projectile = shot;
		gun.gunMuzzle = go.transform;
		return new EnemyWithWeaponBehaviour.WeaponsChance { weapon = Host.Prefab(gun), chance = chance, damageFactor = factor };
	}

	[Fact]
	public void WithWeapon_PicksAWeaponByItsChanceScalesItsDamageAndShootsWithIt()
	{
		CowboyBehaviour cowboy = Level();
		EnemyWithWeaponBehaviour prefab = Enemy<EnemyWithWeaponBehaviour>();
		prefab.gunBone = Hand(prefab);
		prefab.useWeaponRange = true;
		prefab.fireBurstAmount = 1;
		ProjectileBehaviour shot = Shot();
		prefab.weapons = new[] { Gun("Pistol", 6, 1, 0.5f, shot), Gun("Rifle", 9, 3, 0.25f, shot) };
		Host.Prefab(prefab);
		GameObject sp = Scene.Make("Spawner", typeof(SpawnInFrontBehaviour));
		SpawnInFrontBehaviour spawner = sp.GetComponent<SpawnInFrontBehaviour>();
		spawner.spawnObjects = new[] { prefab.GetComponent<SpawnObject>() };
		spawner.spawnInterval = 1000;
		spawner.groupSize = 40;
		spawner.distance = 12;
		Scene.Activate(sp);
		Host.Run(0.1f);
		int rifles = 0;
		foreach (EnemyWithWeaponBehaviour enemy in UnityEngine.Object.FindObjectsOfType(typeof(EnemyWithWeaponBehaviour)))
		{
			WeaponBase gun = enemy.gunBone.GetComponentInChildren<WeaponBase>();
			bool rifle = gun.name.StartsWith("Rifle");
			rifles += rifle ? 1 : 0;
			Assert.Equal(rifle ? 1 : 2, gun.fireDamage);
			Assert.Equal(rifle ? 9 : 6, enemy.attackRange);
			Assert.True(gun.useAgainstPlayer);
		}
		Assert.InRange(rifles, 24, 36);
		RunUntil(() => cowboy.currentLife < 30);
		NoErrors();
	}

	[Fact]
	public void Kamikaze_BlowsUpOnItsAttackAndGoesBackToThePool()
	{
		CowboyBehaviour cowboy = Level();
		BasicEnemyBehaviour prefab = Enemy<BasicEnemyBehaviour>(typeof(EnemyKamikazeBehaviour));
		prefab.GetComponent<EnemyKamikazeBehaviour>().explosionEFX = Host.Prefab(Scene.Make("Boom"));
		BasicEnemyBehaviour enemy = SpawnInFront(prefab, 6);
		RunUntil(() => !enemy.gameObject.activeSelf);
		Assert.Equal(29, cowboy.currentLife);
		GameObject boom = GameObject.Find("Boom(Clone)");
		Assert.True(Vector3.Distance(boom.transform.position, enemy.transform.position) < 0.01f);
		NoErrors();
	}

	[Fact]
	public void SpawnOutScreen_GroupsOfOnePrefabOnTheGroundOutOfViewAtMinDistance_NoneWithoutGround()
	{
		Level();
		Camera cam = Scene.MainCamera();
		cam.transform.position = new Vector3(0, 15, -15);
		cam.transform.rotation = Quaternion.Euler(45, 0, 0);
		GameObject sp = Scene.Make("Spawner", typeof(SpawnOutScreenBehaviour));
		SpawnOutScreenBehaviour spawner = sp.GetComponent<SpawnOutScreenBehaviour>();
		spawner.spawnObjects = new[] { Host.Prefab(Scene.Make("A", typeof(SpawnObject))).GetComponent<SpawnObject>(),
			Host.Prefab(Scene.Make("B", typeof(SpawnObject))).GetComponent<SpawnObject>() };
		spawner.spawnInterval = 1;
		spawner.groupSize = 3;
		Scene.Activate(sp);
		var seen = new System.Collections.Generic.HashSet<UnityEngine.Object>();
		string kinds = "";
		for (int g = 0; g < 6; g++)
		{
			Host.Run(g == 0 ? 1f / 30f : 1);
			var group = Array.FindAll(UnityEngine.Object.FindObjectsOfType(typeof(SpawnObject)), o => seen.Add(o));
			Assert.Equal(3, group.Length);
			Vector3 p = ((SpawnObject)group[0]).transform.position;
			kinds += group[0].name[0];
			foreach (SpawnObject o in group)
			{
				Assert.Equal(group[0].name, o.name);
				Assert.Equal(p, o.transform.position);
			}
			Assert.Equal(0.3f, p.y, 3);
			Assert.True(new Vector2(p.x, p.z).magnitude > 9.99f);
			Vector3 v = cam.WorldToViewportPoint(p);
			Assert.True(v.x < 0 || v.x > 1 || v.y < 0 || v.y > 1);
		}
		Assert.Contains("A", kinds);
		Assert.Contains("B", kinds);
		CowboyInGameControl.instance.terrain.enabled = false;
		Host.Run(1);
		Assert.Equal(18, UnityEngine.Object.FindObjectsOfType(typeof(SpawnObject)).Length);
		NoErrors();
	}

	[Fact]
	public void WaveBoard_ShowsInSurvivalOnly_AndCountersCountTimeAndFloorAtZero()
	{
		Fresh();
		GameObject board = Scene.Make("Board", typeof(MeshRenderer), typeof(Animation), typeof(WaveBoardBehaviour));
		board.animation.clip = new AnimationClip("wave", 1);
		WaveBoardBehaviour wave = board.GetComponent<WaveBoardBehaviour>();
		wave.round = Child("Round", board.transform, typeof(TextMesh), typeof(MeshRenderer)).GetComponent<TextMesh>();
		PlayerStatsController.survivalRound = 4;
		Scene.Activate(board);
		Host.Step();
		Assert.False(board.renderer.enabled || wave.round.renderer.enabled);
		Assert.Equal("4", wave.round.text);
		wave.ShowBoard();
		Assert.False(board.renderer.enabled);
		PlayerStatsController.survivorMode = true;
		wave.ShowBoard();
		Host.Run(0.5f);
		wave.ShowBoard();
		Assert.True(board.renderer.enabled && wave.round.renderer.enabled);
		Assert.Equal(0, board.animation["wave"].time);
		Assert.True(board.animation.IsPlaying("wave"));

		GameObject clock = Scene.Make("Clock", typeof(TextMesh), typeof(IncreaseNumberBehaviour));
		IncreaseNumberBehaviour count = clock.GetComponent<IncreaseNumberBehaviour>();
		count.isTime = true;
		count.maxValue = 75;
		count.valueToIncrease = 25;
		Scene.Activate(clock);
		Host.Run(0.35f);
		Assert.Equal("00:25", clock.GetComponent<TextMesh>().text);
		Host.Run(2);
		Assert.Equal("01:15", clock.GetComponent<TextMesh>().text);
		clock.GetComponent<TextMesh>().text = "5";
		count.DecreaseValue(7);
		Assert.Equal("0", clock.GetComponent<TextMesh>().text);
		NoErrors();
	}

	[Fact]
	public void Delimiters_TheAreaKeepsItsFirstBoundsAndTheEdgeFadesOnlyForThePlayer()
	{
		CowboyBehaviour cowboy = Level();
		GameObject area = Scene.Make("Area", typeof(BoxCollider), typeof(AreaDelimiter));
		area.transform.localScale = new Vector3(20, 5, 20);
		Scene.Activate(area);
		Host.Step();
		Assert.Null(area.collider);
		area.transform.position = new Vector3(100, 0, 0);
		Assert.True(area.GetComponent<AreaDelimiter>().isPointInside(new Vector3(9, 0, 0)));
		Assert.False(area.GetComponent<AreaDelimiter>().isPointInside(new Vector3(11, 0, 0)));

		GameObject edge = Scene.Make("Edge", typeof(BoxCollider), typeof(Animation), typeof(DelimiaterLevelBehaviour));
		edge.collider.isTrigger = true;
		edge.transform.position = new Vector3(5, 1, 0);
		edge.animation.clip = new AnimationClip("DelimiterLevel", 2);
		edge.animation.playAutomatically = false;
		Scene.Activate(edge);
		Scene.Activate(Scene.Make("Rock", typeof(BoxCollider))).transform.position = new Vector3(5, 1, 0);
		Host.Step();
		Assert.False(edge.animation.isPlaying);
		cowboy.transform.position = new Vector3(5, 0, 0);
		Host.Run(1);
		Assert.True(edge.animation.IsPlaying("DelimiterLevel"));
		Assert.Equal(0.5f, edge.animation["DelimiterLevel"].speed);
		Assert.InRange(edge.animation["DelimiterLevel"].time, 0.45f, 0.5f);
		cowboy.transform.position = Vector3.zero;
		Host.Step();
		Assert.Equal(0, edge.animation["DelimiterLevel"].time);
		Assert.Equal(0, edge.animation["DelimiterLevel"].speed);
		NoErrors();
	}
}
