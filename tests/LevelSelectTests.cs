// Job 23: the level map, the bonus gate, the gift timer, the loading tips, the tutorial.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

public class LevelSelectTests
{
	// Scene.Restart nulls the game's statics, then calls TypeInitializer.Invoke, which on this
	// runtime does not run an initializer that has run: each one is run again here by a plain call.
	internal static void Restart(bool fresh = true)
	{
		if (fresh) Scene.Fresh(); else Scene.Restart();
		foreach (Assembly assembly in new[] { typeof(Button).Assembly, typeof(Host).Assembly })
			foreach (Type type in assembly.GetTypes())
				if (type.TypeInitializer != null && !type.IsGenericTypeDefinition && !(type.Namespace ?? "").StartsWith("UnityEngine"))
				{
					var run = new DynamicMethod("cctor", null, Type.EmptyTypes, typeof(LevelSelectTests).Module, true);
					ILGenerator il = run.GetILGenerator();
					il.Emit(OpCodes.Ldftn, type.TypeInitializer);
					il.EmitCalli(OpCodes.Calli, CallingConventions.Standard, typeof(void), Type.EmptyTypes, null);
					il.Emit(OpCodes.Ret);
					((Action)run.CreateDelegate(typeof(Action)))();
				}
	}

	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = Scene.Make(name, components);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.SetActive(true);
		return go;
	}

	static Renderer Shown(GameObject parent, string name)
	{
		return Child(parent, name, typeof(MeshRenderer)).renderer;
	}

	internal static void NoErrors()
	{
		Assert.DoesNotContain(Host.Log, line => line.Contains("Exception"));
	}

	// The fade, the loading screen (a tip picked from its textures, then the selected level) and
	// the levels that only say they are there.
	static void Levels(params string[] names)
	{
		Host.RegisterPrefab("Fade/FadeOut", new GameObject("FadeOut", typeof(GUITexture), typeof(FadeScript)));
		Host.RegisterLevel("TipLoading", () =>
		{
			GameObject go = Scene.Make("TipLoader", typeof(TutorialLoaderController));
			TutorialLoaderController loader = go.GetComponent<TutorialLoaderController>();
			loader.tip = Shown(go, "Tip");
			loader.texturesTip = new Texture[] { new Texture2D { name = "Tip1" }, new Texture2D { name = "Tip2" } };
			loader.timeLoading = 1f;
			Scene.Activate(go);
		});
		foreach (string name in names)
			Host.RegisterLevel(name, () => Scene.Activate(Scene.Make("In" + name)));
	}

	// The bonus gate with its three key icons, lock, glow, train prompt and the tip it shows.
	class Gate
	{
		public GameObject go, tip;
		public BonusLevelBehaviour bonus;
		public Gate()
		{
			tip = Scene.Make("Tip", typeof(ButtonAnimation), typeof(TipBehaviour));
			tip.transform.position = new Vector3(0, -3, 0);
			TipBehaviour tb = tip.GetComponent<TipBehaviour>();
			tb.textTip = Child(tip, "Text", typeof(TextMesh)).GetComponent<TextMesh>();
			tb.backGroundTip = Child(tip, "Back", typeof(MeshRenderer));
			tb.stars = Child(tip, "Stars", typeof(MeshRenderer));
			go = Scene.Make("Bonus", typeof(BoxCollider), typeof(BonusLevelBehaviour), typeof(TipDisplayOnTouch));
			go.transform.position = new Vector3(2, 1, 0);
			bonus = go.GetComponent<BonusLevelBehaviour>();
			bonus.allKeys = Child(go, "AllKeys", typeof(MeshRenderer));
			bonus.keys = new[] { Shown(bonus.allKeys, "Key1"), Shown(bonus.allKeys, "Key2"), Shown(bonus.allKeys, "Key3") };
			bonus.lockIcon = Shown(go, "Lock");
			bonus.glow = Shown(go, "Glow");
			bonus.getTheTrain = Shown(go, "GetTheTrain");
			TipDisplayOnTouch display = go.GetComponent<TipDisplayOnTouch>();
			display.tipToShow = "Find three keys";
			display.active = false;
			Scene.Activate(tip);
			Scene.Activate(go);
			Host.Step();
		}
	}

	[Fact]
	public void Job23_BackClosesTheLevelDisplayAndClearsTheSelection()
	{
		Restart();
		Scene.MainCamera();
		GameObject map = Scene.Make("Map", typeof(SelectLevelController));
		SelectLevelController select = map.GetComponent<SelectLevelController>();
		select.selectedMarks = new[] { Shown(map, "Mark1"), Shown(map, "Mark2") };
		GameObject display = Scene.Make("LevelDisplay", typeof(MeshRenderer), typeof(ButtonAnimation));
		GameObject levelName = Child(display, "LevelName", typeof(TextMesh));
		GameObject back = Scene.Make("Back", typeof(BoxCollider), typeof(Button), typeof(ButtonBack));
		back.GetComponent<ButtonBack>().displaySelectedLevel = display.GetComponent<ButtonAnimation>();
		back.GetComponent<ButtonBack>().selectLevelController = select;
		foreach (GameObject go in new[] { map, display, back })
			Scene.Activate(go);
		Host.Step();
		Assert.False(levelName.activeInHierarchy);

		// A level picked on the map: its display open, its mark on, the map no longer whole.
		display.GetComponent<ButtonAnimation>().ShowButton();
		select.selectedMarks[1].enabled = true;
		select.mapCompletVisible = false;
		PlayerStatsController.SetNameLevelSelected("Level2");
		Host.Step();
		Assert.True(levelName.activeInHierarchy);

		Scene.Tap(back);
		Assert.False(levelName.activeInHierarchy);
		Assert.False(display.renderer.enabled);
		Assert.True(select.mapCompletVisible);
		Assert.All(select.selectedMarks, mark => Assert.False(mark.enabled));
		Assert.Equal("SelectLevel", PlayerStatsController.GetNameLevelSelected());
		NoErrors();
	}

	[Fact]
	public void Job23_ThreeKeysOpenTheBonusLevelThroughTipLoadingAndAreSpent()
	{
		Restart();
		string file = Path.GetTempFileName();
		try
		{
			Host.PlayerPrefsFile = file;
			Levels("Bonus");
			Scene.MainCamera();
			for (int i = 0; i < 4; i++)
				PlayerStatsController.AddBonusKey();
			PlayerPrefs.Save();
			Gate gate = new Gate();
			Assert.All(gate.bonus.keys, key => Assert.False(key.enabled));
			Assert.False(gate.bonus.lockIcon.enabled);
			Assert.True(gate.bonus.glow.enabled && gate.bonus.getTheTrain.enabled);

			Scene.Tap(gate.go);
			Assert.False(gate.go.GetComponent<TipDisplayOnTouch>().active);
			Assert.False(gate.tip.transform.GetChild(0).gameObject.activeInHierarchy);
			Assert.Equal(0, PlayerStatsController.countKey);
			Host.Run(2f / 30);
			Assert.StartsWith("Tip", GameObject.Find("Tip").renderer.material.mainTexture.name);
			Host.Run(0.8f);
			Assert.Equal("TipLoading", Application.loadedLevelName);
			Host.Run(0.3f);
			Assert.Equal("Bonus", Application.loadedLevelName);
			Assert.NotNull(GameObject.Find("InBonus"));
			NoErrors();

			Restart(false);
			Assert.Equal(0, PlayerStatsController.countKey);
		}
		finally
		{
			File.Delete(file);
		}
	}

	[Fact]
	public void Job23_WithFewerKeysTheGateShowsItsTipAndStaysOnTheMap()
	{
		Restart();
		Levels();
		Scene.MainCamera();
		PlayerStatsController.AddBonusKey();
		PlayerStatsController.AddBonusKey();
		Gate gate = new Gate();
		Assert.Equal(new[] { true, true, false }, Array.ConvertAll(gate.bonus.keys, key => key.enabled));
		Assert.True(gate.bonus.lockIcon.enabled);
		Assert.False(gate.bonus.glow.enabled || gate.bonus.getTheTrain.enabled);
		Assert.False(gate.tip.transform.GetChild(0).gameObject.activeInHierarchy);

		Scene.Tap(gate.go);
		Host.Run(0.5f);
		TipBehaviour tip = gate.tip.GetComponent<TipBehaviour>();
		Assert.Equal("Find three keys", tip.textTip.text);
		Assert.True(tip.textTip.gameObject.activeInHierarchy && tip.backGroundTip.renderer.enabled);
		Assert.Equal(2, PlayerStatsController.countKey);
		Assert.False(Scene.Logged("Fading to level"));
		NoErrors();
	}

	// A level of the cowboy's domain whose gift is still waiting, with its timer and balloon.
	static TimerGetReawrdBehaviour GiftTimer(string level, string domain, TimeSpan wait, out GameObject balloon)
	{
		PlayerPrefsSecure.SetString("Domain_" + level, domain);
		PlayerPrefsSecure.SetString("GiftTime_" + level, DateTime.Now.AddHours(1).Ticks.ToString(CultureInfo.InvariantCulture));
		PlayerStatsController.SetNameLevelSelected(level);
		balloon = Scene.Make("Balloon", typeof(MeshRenderer), typeof(BoxCollider), typeof(BallonMoneyBehaviour));
		Child(balloon, "Coins", typeof(MeshRenderer));
		GameObject go = Scene.Make("GiftTimer", typeof(MeshRenderer), typeof(TimerGetReawrdBehaviour));
		TimerGetReawrdBehaviour timer = go.GetComponent<TimerGetReawrdBehaviour>();
		timer.timeText = Child(go, "Time", typeof(TextMesh), typeof(MeshRenderer)).GetComponent<TextMesh>();
		timer.ballonMoney = balloon.GetComponent<BallonMoneyBehaviour>();
		Scene.Activate(balloon);
		Scene.Activate(go);
		timer.SetTimeToRegressive(wait);
		Host.Step();
		return timer;
	}

	[Fact]
	public void Job23_TheGiftTimerCountsDownAndShowsTheBalloon()
	{
		Restart();
		GameObject balloon;
		TimerGetReawrdBehaviour timer = GiftTimer("Level1", "COWBOY", TimeSpan.FromSeconds(3), out balloon);
		Assert.False(balloon.renderer.enabled || balloon.transform.GetChild(0).renderer.enabled || balloon.collider.enabled);

		var shown = new List<string> { timer.timeText.text };
		for (int i = 0; i < 150 && !balloon.renderer.enabled; i++)
		{
			Host.Step();
			if (!shown.Contains(timer.timeText.text))
				shown.Add(timer.timeText.text);
		}
		Assert.Equal(new[] { "00:00:02", "00:00:01", "00:00:00" }, shown.GetRange(0, 3));
		Assert.True(balloon.renderer.enabled && balloon.transform.GetChild(0).renderer.enabled && balloon.collider.enabled);
		Assert.False(timer.renderer.enabled || timer.timeText.renderer.enabled);
		NoErrors();
	}

	[Fact]
	public void GiftTimerDropsDaysBorrowsMinutesAndShowsNoBalloonOutsideTheCowboyDomain()
	{
		Restart();
		GameObject balloon;
		// One day and 00:02:00: the day is dropped and the seconds borrow a minute.
		TimerGetReawrdBehaviour timer = GiftTimer("Level4", "NINJA", new TimeSpan(1, 0, 2, 0), out balloon);
		Assert.Equal("00:01:59", timer.timeText.text);
		Host.Run(1.1f);
		Assert.Equal("00:01:58", timer.timeText.text);

		timer.SetTimeToRegressive(TimeSpan.FromSeconds(1));
		Host.Run(3f);
		Assert.False(balloon.renderer.enabled);
		Assert.True(timer.renderer.enabled);

		// Once the gift can be taken the count stops where it stands.
		PlayerPrefsSecure.SetString("GiftTime_Level4", DateTime.Now.AddMinutes(-1).Ticks.ToString(CultureInfo.InvariantCulture));
		string before = timer.timeText.text;
		timer.SetTimeToRegressive(TimeSpan.FromSeconds(30));
		Host.Run(2f);
		Assert.Equal(before, timer.timeText.text);
		NoErrors();
	}

	[Fact]
	public void Job23_TheTutorialShowsItsScreensInTurnThenMovesOn()
	{
		Restart();
		Levels("Level1");
		GameObject go = Scene.Make("Tutorial", typeof(TutorialController));
		TutorialController tutorial = go.GetComponent<TutorialController>();
		tutorial.Screens = new[] { Shown(go, "Screen1"), Shown(go, "Screen2") };
		tutorial.timeToNextScreen = 1f;
		tutorial.nameLevelToGo = "Level1";
		Scene.Activate(go);
		Host.Step();
		Assert.All(tutorial.Screens, screen => Assert.False(screen.enabled));

		Host.Run(1f);
		Assert.True(tutorial.Screens[0].enabled && !tutorial.Screens[1].enabled);
		Assert.Equal(0.5f, tutorial.Screens[0].material.color.r);
		Host.Run(1f);
		// The new screen in its colour, the one before darkened behind it.
		Assert.True(tutorial.Screens[0].enabled && tutorial.Screens[1].enabled);
		Assert.Equal(0.5f, tutorial.Screens[1].material.color.r);
		Assert.Equal(0.2f, tutorial.Screens[0].material.color.r);

		Host.Run(2.2f);
		Assert.True(Scene.Logged("Fading to level Level1"));
		Host.Step();
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("InLevel1"));
		NoErrors();
	}

	[Fact]
	public void Job23_AFirstRunGoesToTutorial1OnlyOnce()
	{
		Restart();
		Host.RegisterLevel("Level1", () => Scene.Activate(Scene.Make("Level1", typeof(ShowTutorialInGameBehaviour))));
		Levels("Tutorial1");
		Application.LoadLevel("Level1");
		Host.Step();
		Host.Step();
		Assert.Equal("Tutorial1", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("InTutorial1"));

		Application.LoadLevel("Level1");
		Host.Run(0.5f);
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Level1"));
		NoErrors();
	}
}
