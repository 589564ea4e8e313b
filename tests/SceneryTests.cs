// Job 32: the scenery scripts (sky, water, weeds, props that float, spin, wait or go), the effects
// dropped at a low frame rate and the GUI helper.
using System;
using UnityEngine;
using Xunit;

public class SceneryTests
{
	static GameObject Live(string name, params Type[] components)
	{
		return Scene.Activate(Scene.Make(name, components));
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.001f, expected + " expected, " + actual + " found");
	}

	static void NoErrors()
	{
		Assert.DoesNotContain(Host.Log, line => line.Contains("Exception"));
	}

	[Fact]
	public void Job32_CloudsAndWaterScrollTheirTexturesAndWrap()
	{
		LevelSelectTests.Restart();
		GameObject cloud = Scene.Make("Clouds", typeof(Projector), typeof(Cloud)), water = Scene.Make("River", typeof(MeshRenderer), typeof(WaterEffectBehaviour));
		cloud.GetComponent<Projector>().material = new Material((Shader)null);
		cloud.GetComponent<Cloud>().speed = 30;
		water.GetComponent<WaterEffectBehaviour>().speedWater = 10000;
		Scene.Activate(cloud);
		Scene.Activate(water);
		Material sky = cloud.GetComponent<Projector>().material;
		Material river = water.renderer.material;

		Host.Step();
		Assert.Equal(new Vector2(30, 30), sky.mainTextureOffset);
		Assert.Equal(10f, river.mainTextureOffset.x, 3);
		Host.Run(0.1f);
		Assert.Equal(new Vector2(120, 120), sky.mainTextureOffset);
		Assert.Equal(0f, river.mainTextureOffset.x);
		Host.Step();
		Assert.Equal(Vector2.zero, sky.mainTextureOffset);
		Assert.Equal(new Vector2(0.01f, 0) * 1000, river.mainTextureOffset);
		NoErrors();
	}

	[Fact]
	public void Job32_ThunderFlashesWithItsSoundAfterItsDelay()
	{
		LevelSelectTests.Restart();
		UnityEngine.Random.seed = 1;
		GameObject go = Scene.Make("Thunder", typeof(Animation), typeof(Thunder));
		Animation anim = go.animation;
		anim.clip = new AnimationClip("Thunder", 2f);
		anim.playAutomatically = false;
		Thunder thunder = go.GetComponent<Thunder>();
		thunder.minDelayThunder = 2f;
		thunder.maxDeleyThunder = 3f;
		thunder.timeThunder = 2f;
		thunder.soundThunder = AudioClip.Create("ThunderClap", 44100, 1, 44100, false);
		Scene.Activate(go);
		Host.Step();
		float delay = thunder.delayThunder;

		Host.Run(delay - 0.1f);
		Assert.False(anim.isPlaying || AudioManager.isPlaying(thunder.soundThunder));
		Host.Run(0.1f);
		Assert.True(anim.IsPlaying("Thunder") && AudioManager.isPlaying(thunder.soundThunder));
		Assert.Equal(2f, anim["Thunder"].speed);
		Assert.InRange(thunder.delayThunder, 2f, 3f);
		Assert.NotEqual(delay, thunder.delayThunder);
		// The flash is 2 s long at speed 2: over after one second.
		Host.Run(1.1f);
		Assert.False(anim.isPlaying);
		NoErrors();
	}

	[Fact]
	public void Job32_TumbleweedRollsAndStartsOverWhilePropsFloatAndTurn()
	{
		LevelSelectTests.Restart();
		GameObject weed = Scene.Make("Tumbleweed", typeof(TumbleweedBehaviour));
		weed.transform.rotation = Quaternion.Euler(0, 90, 0);
		TumbleweedBehaviour tumble = weed.GetComponent<TumbleweedBehaviour>();
		tumble.timeToWait = 1f;
		tumble.speed = 2f;
		tumble.timeToRespawn = 3f;
		GameObject coin = Scene.Make("Coin", typeof(FloatingBehaviour));
		coin.transform.position = new Vector3(3, 0, 4);
		FloatingBehaviour floating = coin.GetComponent<FloatingBehaviour>();
		floating.height = 2f;
		floating.heightVariation = 0.5f;
		floating.speedRotation = 90f;
		GameObject mill = Scene.Make("Windmill", typeof(RotateObjectBehaviour));
		mill.GetComponent<RotateObjectBehaviour>().speed = new Vector3(0, 0, 45);
		foreach (GameObject go in new[] { weed, coin, mill })
			Scene.Activate(go);

		float low = 10f, high = -10f;
		for (int i = 0; i < 60; i++)
		{
			Host.Step();
			low = Mathf.Min(low, coin.transform.position.y);
			high = Mathf.Max(high, coin.transform.position.y);
			if (i == 29)
				Assert.Equal(Vector3.zero, weed.transform.position);
		}
		// The weed waits 1 s, rolls along its forward axis (+x) at 2, and is back at the start at 3 s.
		Assert.InRange(weed.transform.position.x, 1.8f, 2.1f);
		Assert.Equal(0f, weed.transform.position.z, 3);
		Assert.InRange(low, 1.5f, 1.51f);
		Assert.InRange(high, 2.49f, 2.5f);
		Near(new Vector3(3, coin.transform.position.y, 4), coin.transform.position);
		Assert.Equal(180f, coin.transform.eulerAngles.y, 1);
		Assert.Equal(90f, mill.transform.eulerAngles.z, 1);
		Host.Run(1.1f);
		Assert.InRange(weed.transform.position.x, 0f, 0.3f);

		// No swing without a variation; a negative turn speed is not turned.
		floating.heightVariation = 0f;
		floating.speedRotation = -90f;
		Vector3 held = coin.transform.position;
		Quaternion turned = coin.transform.rotation;
		Host.Run(0.5f);
		Assert.Equal(held, coin.transform.position);
		Assert.Equal(turned, coin.transform.rotation);
	}

	[Fact]
	public void Job32_ShadowAndFixedPositionKeepTheirAxisWhileFollowing()
	{
		LevelSelectTests.Restart();
		UnityEngine.Random.seed = 1;
		GameObject horse = Live("Horse");
		horse.transform.position = new Vector3(0, 3, 0);
		GameObject shadow = Scene.Make("Shadow", typeof(FakeShadow));
		shadow.transform.parent = horse.transform;
		shadow.transform.localPosition = new Vector3(0.5f, -3, 0);
		FakeShadow fake = shadow.GetComponent<FakeShadow>();
		fake.axle = FakeShadow.Axle.Y;
		fake.position = 0.1f;
		fake.variation = 0.1f;
		GameObject rail = Scene.Make("Rail", typeof(FixedPositionBehaviour));
		rail.transform.parent = horse.transform;
		rail.transform.localPosition = new Vector3(0, 0, 1);
		rail.GetComponent<FixedPositionBehaviour>().axle = FixedPositionBehaviour.Axle.Z;
		rail.GetComponent<FixedPositionBehaviour>().position = 7f;
		Scene.Activate(shadow);
		Scene.Activate(rail);
		Host.Step();
		float ground = shadow.transform.position.y;
		Assert.InRange(ground, 0.05f, 0.15f);

		horse.transform.position = new Vector3(4, 6, 2);
		horse.transform.rotation = Quaternion.Euler(30, 45, 20);
		Vector3 carried = rail.transform.position;
		Host.Step();
		Vector3 at = shadow.transform.position;
		Near(new Vector3(4.5f, ground, 2), at);
		Vector3 angles = shadow.transform.eulerAngles;
		Assert.Equal(0f, Mathf.DeltaAngle(0, angles.x), 2);
		Assert.Equal(0f, Mathf.DeltaAngle(0, angles.z), 2);
		Near(new Vector3(carried.x, carried.y, 7), rail.transform.position);

		// A shadow that is not a child is told so.
		Live("LoneShadow", typeof(FakeShadow));
		Host.Step();
		Assert.True(Scene.Logged("Fake Shadow MUST be used as child!"));
	}

	[Fact]
	public void Job32_DelayedAnimationSelfKillAndTheTerrainFollowerKeepTime()
	{
		LevelSelectTests.Restart();
		GameObject bird = Scene.Make("Vulture", typeof(Animation), typeof(RetardAnimationBehaviour));
		bird.animation.clip = new AnimationClip("Fly", 10f);
		bird.GetComponent<RetardAnimationBehaviour>().timeToRetard = 1f;
		GameObject dust = Scene.Make("Dust", typeof(TimerSelfKillBehaviour));
		dust.GetComponent<TimerSelfKillBehaviour>().timeToKill = 1f;
		Live("Terrain", typeof(Terrain), typeof(BoxCollider)).transform.position = new Vector3(0, 5, 0);
		GameObject rock = Scene.Make("Rock", typeof(FollowTerrainBehaviour));
		rock.transform.position = new Vector3(1, 0, 1);
		Scene.Activate(bird);
		Scene.Activate(dust);
		Scene.Activate(rock);

		Host.Step();
		Assert.False(bird.animation.isPlaying);
		Assert.False(rock.GetComponent<FollowTerrainBehaviour>().enabled);
		Host.Run(0.9f);
		Assert.False(bird.animation.isPlaying);
		Assert.NotNull(GameObject.Find("Dust"));
		Host.Run(0.2f);
		Assert.True(bird.animation.IsPlaying("Fly"));
		Assert.Null(GameObject.Find("Dust"));
		Assert.True(dust == null);
		Assert.Equal(new Vector3(1, 0, 1), rock.transform.position);
		NoErrors();
	}

	static GameObject Effect(string name, priorityEffect priority, HUDFPS prefab)
	{
		GameObject go = Scene.Make(name, typeof(PriorityEffectBehaviour));
		go.GetComponent<PriorityEffectBehaviour>().priority = priority;
		go.GetComponent<PriorityEffectBehaviour>().FPS = prefab;
		return Scene.Activate(go);
	}

	[Fact]
	public void Job32_EffectsOfLowPriorityGoWhenTheFrameRateIsLow()
	{
		LevelSelectTests.Restart();
		Live("HUDFPS", typeof(HUDFPS));
		GameObject rain = Effect("Rain", priorityEffect.minimum, null);
		GameObject smoke = Effect("Smoke", priorityEffect.medium, null);
		GameObject fire = Effect("Fire", priorityEffect.maximum, null);
		Host.Run(19.8f);
		Assert.True(rain != null);
		Host.Run(0.4f);
		Assert.True(rain == null);
		Assert.True(smoke != null);
		Assert.True(fire != null);
		NoErrors();
	}

	[Fact]
	public void PriorityEffectsMakeOneMeterFromThePrefabAndDropEvenTheTopOnesBelow15Fps()
	{
		LevelSelectTests.Restart();
		HUDFPS prefab = Host.Prefab(new GameObject("HUDFPS", typeof(HUDFPS)).GetComponent<HUDFPS>());
		GameObject smoke = Effect("Smoke", priorityEffect.medium, prefab);
		GameObject fire = Effect("Fire", priorityEffect.maximum, prefab);
		Host.Run(20.3f, 0.1f);
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(HUDFPS)));
		Assert.Equal(10f, ((HUDFPS)UnityEngine.Object.FindObjectOfType(typeof(HUDFPS))).fps, 1);
		Assert.True(smoke == null);
		Assert.True(fire == null);
		NoErrors();
	}

	[Fact]
	public void Job32_AModelSpinsUnderASwipeSlowsDownAndIsCaughtByAHold()
	{
		LevelSelectTests.Restart();
		Scene.MainCamera();
		GameObject model = Live("Model", typeof(BoxCollider), typeof(ExampleScene_ModelSpin));
		Vector2 at = Camera.main.WorldToScreenPoint(model.transform.position);
		Host.SetMouse(at, false);
		Action<Vector2, TouchPhase> touch = (p, phase) =>
		{
			Host.SetTouches(Host.MakeTouch(0, p, Vector2.zero, phase));
			Host.Step();
		};
		touch(at, TouchPhase.Began);
		touch(at + new Vector2(50, 0), TouchPhase.Moved);
		Assert.Equal(10f, model.transform.eulerAngles.y, 2);
		touch(at + new Vector2(50, 0), TouchPhase.Ended);
		Assert.Equal(19.5f, model.transform.eulerAngles.y, 2);
		Host.SetTouches();
		Host.Run(4f);
		float stopped = model.transform.eulerAngles.y;
		Assert.InRange(stopped, 190f, 200f);
		Host.Run(1f);
		Assert.Equal(stopped, model.transform.eulerAngles.y);

		// A swipe up tilts it; holding still for two frames catches it.
		touch(at, TouchPhase.Began);
		touch(at + new Vector2(0, 50), TouchPhase.Moved);
		touch(at + new Vector2(0, 50), TouchPhase.Stationary);
		touch(at + new Vector2(0, 50), TouchPhase.Stationary);
		Quaternion caught = model.transform.rotation;
		Host.SetTouches();
		Host.Run(1f);
		Assert.Equal(caught, model.transform.rotation);
		NoErrors();
	}

	[Fact]
	public void Job32_GUIHelperScalesTheReferenceScreenToTheDevice()
	{
		LevelSelectTests.Restart();
		Host.SetScreenSize(1136, 640);
		Scene.MainCamera();
		GUIHelper.MakeRelative();
		Assert.Equal(new Vector3(2, 2, 1), GUI.matrix.MultiplyPoint3x4(Vector3.one));
		Rect full = GUIHelper.GetFullscreenRect();
		Assert.Equal(568f, full.width, 3);
		Assert.Equal(320f, full.height, 3);
		Rect rel = GUIHelper.RelRect(240, 160, 48, 32);
		Assert.Equal(568f, rel.x, 3);
		Assert.Equal(320f, rel.y, 3);
		Assert.Equal(113.6f, rel.width, 3);
		Assert.Equal(64f, rel.height, 3);
		Rect abs = GUIHelper.AbsRect(0.5f, 0.25f, 0.1f, 0.1f);
		Assert.Equal(new Rect(240, 80, 48, 32), abs);

		// A placeholder in the middle of the view gives a rect around the middle of the GUI.
		GameObject placeholder = Live("Placeholder", typeof(MeshRenderer));
		placeholder.transform.localScale = new Vector3(2, 1, 0.001f);
		Rect place = GUIHelper.PlaceholderToRect(placeholder);
		Assert.Equal(284f, place.x + place.width / 2, 2);
		Assert.Equal(160f, place.y + place.height / 2, 2);
		Assert.True(place.width > 0 && place.height > 0);
	}
}
