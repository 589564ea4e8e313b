// Job 32: the scenery scripts, the effects dropped at a low frame rate and the GUI helper.
using System;
using UnityEngine;
using Xunit;
using static LevelSelectTests;

public class SceneryTests
{
	/// <summary>
	/// Passes when the two points are within 0.001 of each other, and prints the actual point when
	/// they are not.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.001f, actual.ToString());
	}

	[Fact]
	public void Job32_CloudsAndWaterScrollTheirTexturesAndWrap()
	{
		Scene.Fresh();
		// The projector gets its material in the setup, so the clouds have a texture offset to
		// move; the test keeps that material to read from.
		Material sky = Live<Cloud>("Clouds", c => { c.speed = 30; c.GetComponent<Projector>().material = new Material((Shader)null); }, typeof(Projector)).GetComponent<Projector>().material;
		Material river = Live<WaterEffectBehaviour>("River", w => w.speedWater = 10000, typeof(MeshRenderer)).renderer.material;

		// The expected values assume 30 frames per second of game time. Each frame moves the sky
		// offset by 30 on both axes and the river offset by 10 on x.
		Host.Step();
		Assert.Equal(new Vector2(30, 30), sky.mainTextureOffset);
		Assert.Equal(10f, river.mainTextureOffset.x, 3);
		// Run(0.1f) adds three frames, bringing the sky to 120 and the river back to 0.
		Host.Run(0.1f);
		Assert.Equal(new Vector2(120, 120), sky.mainTextureOffset);
		Assert.Equal(0f, river.mainTextureOffset.x);
		// One frame later the sky wraps back to zero and the river is at 10 again.
		Host.Step();
		Assert.Equal(Vector2.zero, sky.mainTextureOffset);
		Assert.Equal(10f, river.mainTextureOffset.x, 3);
		NoErrors();
	}

	[Fact]
	public void Job32_ThunderFlashesWithItsSoundAfterItsDelay()
	{
		Scene.Fresh();
		// A fixed seed makes the random thunder delay repeat from run to run.
		UnityEngine.Random.seed = 1;
		Thunder thunder = Live<Thunder>("Thunder", t =>
		{
			t.animation.clip = new AnimationClip("Thunder", 2f);
			t.animation.playAutomatically = false;
			t.minDelayThunder = 2f;
			t.maxDeleyThunder = 3f;
			t.timeThunder = 2f;
			t.soundThunder = AudioClip.Create("ThunderClap", 44100, 1, 44100, false);
		}, typeof(Animation));
		Animation anim = thunder.animation;
		Host.Step();
		// The delay is read after the first frame, so the runs below are timed from that point.
		float delay = thunder.delayThunder;

		Host.Run(delay - 0.1f);
		Assert.False(anim.isPlaying || AudioManager.isPlaying(thunder.soundThunder));
		Host.Run(0.1f);
		Assert.True(anim.IsPlaying("Thunder") && AudioManager.isPlaying(thunder.soundThunder));
		Assert.Equal(2f, anim["Thunder"].speed);
		// After the flash a new delay is drawn. It stays inside the 2 to 3 s range, and the
		// assertion on the next line expects it to differ from the first one.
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
		Scene.Fresh();
		GameObject weed = Live<TumbleweedBehaviour>("Tumbleweed", t =>
		{
			t.transform.rotation = Quaternion.Euler(0, 90, 0);
			t.timeToWait = 1f;
			t.speed = 2f;
			t.timeToRespawn = 3f;
		}).gameObject;
		FloatingBehaviour floating = Live<FloatingBehaviour>("Coin", f =>
		{
			f.transform.position = new Vector3(3, 0, 4);
			f.height = 2f;
			f.heightVariation = 0.5f;
			f.speedRotation = 90f;
		});
		GameObject coin = floating.gameObject;
		GameObject mill = Live<RotateObjectBehaviour>("Windmill", r => r.speed = new Vector3(0, 0, 45)).gameObject;

		// The start values lie outside any expected swing, so the first frame replaces both of
		// them.
		float low = 10f, high = -10f;
		for (int i = 0; i < 60; i++)
		{
			Host.Step();
			low = Mathf.Min(low, coin.transform.position.y);
			high = Mathf.Max(high, coin.transform.position.y);
			// Thirty frames make one second, which is still inside the weed's one second wait.
			if (i == 29)
				Assert.Equal(Vector3.zero, weed.transform.position);
		}
		// The weed waits 1 s, rolls along its forward axis (+x) at 2, and is back at the start at 3 s.
		Assert.InRange(weed.transform.position.x, 1.8f, 2.1f);
		Assert.Equal(0f, weed.transform.position.z, 3);
		// A height of 2 with a variation of 0.5 should keep the coin between 1.5 and 2.5 over the
		// 60 frames.
		Assert.InRange(low, 1.5f, 1.51f);
		Assert.InRange(high, 2.49f, 2.5f);
		Near(new Vector3(3, coin.transform.position.y, 4), coin.transform.position);
		// 60 frames are 2 s: 90°/s turns the coin 180° and 45°/s turns the windmill 90°.
		Assert.Equal(180f, coin.transform.eulerAngles.y, 1);
		Assert.Equal(90f, mill.transform.eulerAngles.z, 1);
		Host.Run(1.1f);
		// Another 1.1 s takes the clock past the 3 s respawn, so the weed is near x 0 again.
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
		Scene.Fresh();
		// A fixed seed makes the shadow's random variation repeat from run to run.
		UnityEngine.Random.seed = 1;
		GameObject horse = Live("Horse");
		horse.transform.position = new Vector3(0, 3, 0);
		GameObject shadow = Live<FakeShadow>("Shadow", f =>
		{
			f.transform.parent = horse.transform;
			f.transform.localPosition = new Vector3(0.5f, -3, 0);
			f.axle = FakeShadow.Axle.Y;
			f.position = 0.1f;
			f.variation = 0.1f;
		}).gameObject;
		GameObject rail = Live<FixedPositionBehaviour>("Rail", f =>
		{
			f.transform.parent = horse.transform;
			f.transform.localPosition = new Vector3(0, 0, 1);
			f.axle = FixedPositionBehaviour.Axle.Z;
			f.position = 7f;
		}).gameObject;
		Host.Step();
		// The horse at y 3 and the shadow's local y -3 would put the shadow at 0. Instead its y is
		// pinned near 0.1, within the 0.1 variation.
		float ground = shadow.transform.position.y;
		Assert.InRange(ground, 0.05f, 0.15f);

		// Moving and turning the parent checks which parts of the shadow and the rail follow it.
		horse.transform.position = new Vector3(4, 6, 2);
		horse.transform.rotation = Quaternion.Euler(30, 45, 20);
		Vector3 carried = rail.transform.position;
		Host.Step();
		// The shadow keeps the height from the first frame. Its x and z follow the horse plus the
		// 0.5 offset on x, despite the horse's turn.
		Near(new Vector3(4.5f, ground, 2), shadow.transform.position);
		// Only its turn about the pinned axis is kept.
		Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(0, shadow.transform.eulerAngles.y, 0), shadow.transform.rotation), 2);
		// Only z is pinned, to 7. x and y stay where the parent carried the rail.
		Near(new Vector3(carried.x, carried.y, 7), rail.transform.position);
	}

	[Fact]
	public void Job32_DelayedAnimationSelfKillAndTheTerrainFollowerKeepTime()
	{
		Scene.Fresh();
		GameObject bird = Live<RetardAnimationBehaviour>("Vulture", r => { r.animation.clip = new AnimationClip("Fly", 10f); r.timeToRetard = 1f; }, typeof(Animation)).gameObject;
		GameObject dust = Live<TimerSelfKillBehaviour>("Dust", t => t.timeToKill = 1f).gameObject;
		// The terrain is raised to y 5, yet the rock is expected to stay at y 0 because its
		// follower is off after the first frame.
		Live("Terrain", typeof(Terrain), typeof(BoxCollider)).transform.position = new Vector3(0, 5, 0);
		GameObject rock = Live<FollowTerrainBehaviour>("Rock", f => f.transform.position = new Vector3(1, 0, 1)).gameObject;

		Host.Step();
		Assert.False(bird.animation.isPlaying);
		Assert.False(rock.GetComponent<FollowTerrainBehaviour>().enabled);
		Host.Run(0.9f);
		// About 0.93 s has passed, so the one second delay and the one second kill timer have not
		// fired yet.
		Assert.False(bird.animation.isPlaying || dust == null);
		Host.Run(0.2f);
		// `dust == null` is true once Unity has destroyed the object, even though the reference is
		// still held.
		Assert.True(bird.animation.IsPlaying("Fly") && dust == null);
		Assert.Equal(new Vector3(1, 0, 1), rock.transform.position);
		NoErrors();
	}

	/// <summary>
	/// Builds an effect with a given priority that uses the shared meter prefab.
	/// </summary>
	static GameObject Effect(string name, priorityEffect priority, HUDFPS prefab)
	{
		return Live<PriorityEffectBehaviour>(name, p => { p.priority = priority; p.FPS = prefab; }).gameObject;
	}

	[Fact]
	public void Job32_EffectsOfLowPriorityGoWhenTheFrameRateIsLow()
	{
		Scene.Fresh();
		// No meter in the scene: the first effect makes one from the prefab, the others use it.
		HUDFPS prefab = Host.Prefab(new GameObject("HUDFPS", typeof(HUDFPS)).GetComponent<HUDFPS>());
		GameObject rain = Effect("Rain", priorityEffect.minimum, prefab);
		GameObject smoke = Effect("Smoke", priorityEffect.medium, prefab);
		GameObject fire = Effect("Fire", priorityEffect.maximum, prefab);
		// At the default frame rate the minimum priority effect lasts past 19.8 s but is gone by
		// 20.2 s.
		Host.Run(19.8f);
		Assert.True(rain != null);
		// Only one meter exists even though three effects asked for one.
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(HUDFPS)));
		Host.Run(0.4f);
		Assert.True(rain == null && smoke != null && fire != null);
		// At 10 fps even the top ones go.
		Host.Run(19.5f, 0.1f);
		Assert.True(smoke != null && fire != null);
		// With 0.1 s frames the meter reads 10 fps; by 20.1 s the medium and maximum effects are
		// also gone.
		Host.Run(0.6f, 0.1f);
		Assert.Equal(10f, ((HUDFPS)UnityEngine.Object.FindObjectOfType(typeof(HUDFPS))).fps, 1);
		Assert.True(smoke == null && fire == null);
		NoErrors();
	}

	[Fact]
	public void Job32_AModelSpinsUnderASwipeSlowsDownAndIsCaughtByAHold()
	{
		Scene.Fresh();
		Scene.MainCamera();
		GameObject model = Live("Model", typeof(BoxCollider), typeof(ExampleScene_ModelSpin));
		// The model's centre on screen; the mouse rests there unpressed so it adds no input of its
		// own.
		Vector2 at = Camera.main.WorldToScreenPoint(model.transform.position);
		Host.SetMouse(at, false);
		// Each call sends exactly one touch in the given phase and advances one frame.
		Action<Vector2, TouchPhase> touch = (p, phase) =>
		{
			Host.SetTouches(Host.MakeTouch(0, p, Vector2.zero, phase));
			Host.Step();
		};
		touch(at, TouchPhase.Began);
		touch(at + new Vector2(50, 0), TouchPhase.Moved);
		// A 50 px drag turns the model 10°, which is 0.2° per pixel.
		Assert.Equal(10f, model.transform.eulerAngles.y, 2);
		touch(at + new Vector2(50, 0), TouchPhase.Ended);
		// The release frame adds another 9.5°, so the spin keeps going after the finger lifts.
		Assert.Equal(19.5f, model.transform.eulerAngles.y, 2);
		Host.SetTouches();
		Host.Run(4f);
		float stopped = model.transform.eulerAngles.y;
		// With no touches the spin slows and stops between 190° and 200°, and then stays there.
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
		Scene.Fresh();
		// The screen is 1136×640, twice 568×320, which is why the GUI matrix scales by 2.
		Host.SetScreenSize(1136, 640);
		Scene.MainCamera();
		GUIHelper.MakeRelative();
		Assert.Equal(new Vector3(2, 2, 1), GUI.matrix.MultiplyPoint3x4(Vector3.one));
		Assert.Equal(new Rect(0, 0, 568, 320), GUIHelper.GetFullscreenRect());
		// RelRect maps a 480×320 reference onto the screen: 240/480 × 1136 = 568, 160/320 × 640 =
		// 320, 48/480 × 1136 = 113.6 and 32/320 × 640 = 64.
		Assert.Equal(new Rect(568, 320, 1136 * 0.1f, 64), GUIHelper.RelRect(240, 160, 48, 32));
		// AbsRect takes fractions of the same 480×320 reference: 0.5 × 480 = 240 and 0.25 × 320 =
		// 80.
		Assert.Equal(new Rect(240, 80, 48, 32), GUIHelper.AbsRect(0.5f, 0.25f, 0.1f, 0.1f));

		// A placeholder in the middle of the view gives a rect around the middle of the GUI.
		GameObject placeholder = Live("Placeholder", typeof(MeshRenderer));
		placeholder.transform.localScale = new Vector3(2, 1, 0.001f);
		Rect place = GUIHelper.PlaceholderToRect(placeholder);
		// The centre of the 568×320 GUI rect is (284, 160). The placeholder is wider than it is
		// tall because its scale is 2 by 1.
		Assert.Equal(284f, place.x + place.width / 2, 2);
		Assert.Equal(160f, place.y + place.height / 2, 2);
		Assert.True(place.width > place.height && place.height > 0);
	}
}
