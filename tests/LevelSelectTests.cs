// Job 23: the level map, the bonus gate, the gift timer, the loading tips, the tutorial.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class LevelSelectTests
{
	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		// Child puts the new object at its parent's origin and activates it.
		GameObject go = Scene.Make(name, components);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.SetActive(true);
		return go;
	}

	static Renderer Shown(GameObject parent, string name)
	{
		// Returns the renderer of a fresh mesh child; the tests read its enabled flag as shown or
		// hidden.
		return Child(parent, name, typeof(MeshRenderer)).renderer;
	}

	internal static void NoErrors()
	{
		// Here only "Exception" fails a test; Live and NoErrors are internal, so other test
		// classes in the assembly can call them too.
		Assert.DoesNotContain(Host.Log, line => line.Contains("Exception"));
	}

	// The fade, the loading screen (a tip, then the selected level) and empty levels.
	static void Levels(params string[] names)
	{
		// Each level change fades through the FadeOut prefab. TipLoading shows one of two tip
		// textures for 1 s, and each named level only creates an object called "In" plus its name,
		// so a test can find it.
		Host.RegisterPrefab("Fade/FadeOut", new GameObject("FadeOut", typeof(GUITexture), typeof(FadeScript)));
		Host.RegisterLevel("TipLoading", () => Live<TutorialLoaderController>("TipLoader", t =>
		{
			t.tip = Shown(t.gameObject, "Tip");
			t.texturesTip = new Texture[] { new Texture2D { name = "Tip1" }, new Texture2D { name = "Tip2" } };
			t.timeLoading = 1f;
		}));
		foreach (string name in names)
			Host.RegisterLevel(name, () => Live("In" + name));
	}

	internal static GameObject Live(string name, params Type[] components)
	{
		return Scene.Activate(Scene.Make(name, components));
	}

	// An object with the other components, then T with its fields set, made live.
	internal static T Live<T>(string name, Action<T> set, params Type[] others) where T : Component
	{
		// The callback sets T's fields while the object is still inactive, and only then is the
		// object activated.
		T component = Scene.Make(name, others).AddComponent<T>();
		set(component);
		Scene.Activate(component.gameObject);
		return component;
	}

	// The bonus gate with its key icons, lock, glow and train prompt, and the tip it shows.
	static BonusLevelBehaviour Gate(out TipBehaviour tip)
	{
		tip = Live<TipBehaviour>("Tip", t =>
		{
			t.textTip = Child(t.gameObject, "Text", typeof(TextMesh)).GetComponent<TextMesh>();
			t.backGroundTip = Child(t.gameObject, "Back", typeof(MeshRenderer));
			t.stars = Child(t.gameObject, "Stars", typeof(MeshRenderer));
		}, typeof(ButtonAnimation));
		BonusLevelBehaviour gate = Live<BonusLevelBehaviour>("Bonus", b =>
		{
			b.allKeys = Child(b.gameObject, "AllKeys", typeof(MeshRenderer));
			b.keys = new[] { Shown(b.allKeys, "Key1"), Shown(b.allKeys, "Key2"), Shown(b.allKeys, "Key3") };
			b.lockIcon = Shown(b.gameObject, "Lock");
			b.glow = Shown(b.gameObject, "Glow");
			b.getTheTrain = Shown(b.gameObject, "GetTheTrain");
			// The touch tip starts inactive. With fewer than three keys a tap shows its text; with
			// three, the tap leaves it off.
			b.gameObject.AddComponent<TipDisplayOnTouch>().tipToShow = "Find three keys";
			b.GetComponent<TipDisplayOnTouch>().active = false;
		}, typeof(BoxCollider));
		return gate;
	}

	[Fact]
	public void Job23_BackClosesTheLevelDisplayAndClearsTheSelection()
	{
		Scene.Fresh();
		Scene.MainCamera();
		SelectLevelController select = Live<SelectLevelController>("Map", m => m.selectedMarks = new[] { Shown(m.gameObject, "Mark1"), Shown(m.gameObject, "Mark2") });
		GameObject levelName = null;
		ButtonAnimation display = Live<ButtonAnimation>("LevelDisplay", d => levelName = Child(d.gameObject, "LevelName", typeof(TextMesh)), typeof(MeshRenderer));
		GameObject back = Live<ButtonBack>("Back", b => { b.displaySelectedLevel = display; b.selectLevelController = select; }, typeof(BoxCollider), typeof(Button)).gameObject;
		Host.Step();
		// Before anything is selected, the level name is hidden.
		Assert.False(levelName.activeInHierarchy);

		// A level picked on the map: its display open, its mark on, the map no longer whole.
		display.ShowButton();
		// This stands in for a map pick: the second mark on, the whole map no longer shown, and a
		// level name stored.
		select.selectedMarks[1].enabled = true;
		select.mapCompletVisible = false;
		PlayerStatsController.SetNameLevelSelected("Level2");
		Host.Step();
		Assert.True(levelName.activeInHierarchy);

		// Back hides the display, shows the whole map, clears every mark and stores "SelectLevel"
		// as the selected name.
		Scene.Tap(back);
		Assert.False(levelName.activeInHierarchy || display.renderer.enabled);
		Assert.True(select.mapCompletVisible);
		Assert.All(select.selectedMarks, mark => Assert.False(mark.enabled));
		Assert.Equal("SelectLevel", PlayerStatsController.GetNameLevelSelected());
		NoErrors();
	}

	[Fact]
	public void Job23_TheBonusGateShowsItsTipUntilThreeKeysOpenItThroughTipLoadingAndAreSpent()
	{
		Scene.Fresh();
		// PlayerPrefs are backed by a temp file, so saved keys survive the reload and are removed
		// at the end.
		string file = Path.GetTempFileName();
		Host.PlayerPrefsFile = file;
		Levels("Bonus");
		TipBehaviour tip = null;
		BonusLevelBehaviour gate = null;
		Host.RegisterLevel("SelectLevel", () => { Scene.MainCamera(); gate = Gate(out tip); });
		// With two keys the first two icons show and the lock is on; a tap only shows the tip, no
		// fade starts, and the count stays 2.
		PlayerStatsController.AddBonusKey();
		PlayerStatsController.AddBonusKey();
		Application.LoadLevel("SelectLevel");
		Host.Run(2f / 30);
		Assert.Equal(new[] { true, true, false }, Array.ConvertAll(gate.keys, key => key.enabled));
		Assert.True(gate.lockIcon.enabled);
		Assert.False(gate.glow.enabled || gate.getTheTrain.enabled || tip.textTip.gameObject.activeInHierarchy);
		Scene.Tap(gate.gameObject);
		Host.Run(0.5f);
		Assert.Equal("Find three keys", tip.textTip.text);
		Assert.True(tip.textTip.gameObject.activeInHierarchy && tip.backGroundTip.renderer.enabled);
		Assert.Equal(2, PlayerStatsController.countKey);
		Assert.False(Scene.Logged("Fading to level"));

		// Two more keys (three at most), kept at a quit; back on the map the gate is open.
		PlayerStatsController.AddBonusKey();
		PlayerStatsController.AddBonusKey();
		PlayerPrefs.Save();
		Application.LoadLevel("SelectLevel");
		Host.Run(2f / 30);
		Assert.All(gate.keys, key => Assert.False(key.enabled));
		Assert.False(gate.lockIcon.enabled);
		Assert.True(gate.glow.enabled && gate.getTheTrain.enabled);
		// With three keys a tap spends them (count 0), turns the touch tip off, and fades through
		// TipLoading to Bonus.
		Scene.Tap(gate.gameObject);
		Assert.False(gate.GetComponent<TipDisplayOnTouch>().active || tip.textTip.gameObject.activeInHierarchy);
		Assert.Equal(0, PlayerStatsController.countKey);
		Host.Run(2f / 30);
		// A tip texture is shown 2/30 s after the tap; 0.8 s later TipLoading is the loaded level,
		// and 0.3 s after that the Bonus object exists.
		Assert.StartsWith("Tip", GameObject.Find("Tip").renderer.material.mainTexture.name);
		Host.Run(0.8f);
		Assert.Equal("TipLoading", Application.loadedLevelName);
		Host.Run(0.3f);
		Assert.NotNull(GameObject.Find("InBonus"));
		NoErrors();
		Scene.Restart();
		File.Delete(file);
		// After a restart, with the file deleted, the key count reads 0 again.
		Assert.Equal(0, PlayerStatsController.countKey);
	}

	// A level of the cowboy's domain whose gift is still waiting, with its timer and balloon.
	static TimerGetReawrdBehaviour GiftTimer(string level, string domain, TimeSpan wait, out GameObject balloon)
	{
		// The stored gift time is an hour ahead, in ticks, so the gift is still waiting.
		PlayerPrefsSecure.SetString("Domain_" + level, domain);
		PlayerPrefsSecure.SetString("GiftTime_" + level, DateTime.Now.AddHours(1).Ticks.ToString(CultureInfo.InvariantCulture));
		PlayerStatsController.SetNameLevelSelected(level);
		BallonMoneyBehaviour money = Live<BallonMoneyBehaviour>("Balloon", b => Shown(b.gameObject, "Coins"), typeof(MeshRenderer), typeof(BoxCollider));
		balloon = money.gameObject;
		TimerGetReawrdBehaviour timer = Live<TimerGetReawrdBehaviour>("GiftTimer", t =>
		{
			t.timeText = Child(t.gameObject, "Time", typeof(TextMesh), typeof(MeshRenderer)).GetComponent<TextMesh>();
			t.ballonMoney = money;
		}, typeof(MeshRenderer));
		// The shown countdown is set apart from the stored gift time, and one step then writes the
		// text.
		timer.SetTimeToRegressive(wait);
		Host.Step();
		return timer;
	}

	[Fact]
	public void Job23_TheGiftTimerCountsDownAndShowsTheBalloon()
	{
		Scene.Fresh();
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
		// The first step already shows a second less than the wait, so 3 s reads 00:00:02, then
		// 00:00:01 and 00:00:00. After that the balloon, its coins and its collider come on and
		// the timer hides.
		Assert.Equal(new[] { "00:00:02", "00:00:01", "00:00:00" }, shown.GetRange(0, 3));
		Assert.True(balloon.renderer.enabled && balloon.transform.GetChild(0).renderer.enabled && balloon.collider.enabled);
		Assert.False(timer.renderer.enabled || timer.timeText.renderer.enabled);
		NoErrors();
	}

	[Fact]
	public void GiftTimerDropsDaysBorrowsMinutesAndShowsNoBalloonOutsideTheCowboyDomain()
	{
		Scene.Fresh();
		GameObject balloon;
		// One day and 00:02:00: the day is dropped and the seconds borrow a minute.
		TimerGetReawrdBehaviour timer = GiftTimer("Level4", "NINJA", new TimeSpan(1, 0, 2, 0), out balloon);
		// 1 day 00:02:00 drops the day to 00:02:00, and one second less reads 00:01:59; 1.1 s
		// later it reads 00:01:58.
		Assert.Equal("00:01:59", timer.timeText.text);
		Host.Run(1.1f);
		Assert.Equal("00:01:58", timer.timeText.text);
		// 01:00:02 counts through 01:00:01 and 01:00:00 to 00:59:59 in three seconds, at any frame rate.
		timer.SetTimeToRegressive(new TimeSpan(1, 0, 2));
		Host.Run(3f, 0.75f);
		Assert.Equal("00:59:59", timer.timeText.text);

		// In the NINJA domain a one-second wait runs out, but the balloon stays hidden and the
		// timer stays shown.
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
		Scene.Fresh();
		Levels("Level1");
		TutorialController tutorial = Live<TutorialController>("Tutorial", t =>
		{
			// Two screens one second apart; each new screen is expected at red 0.5, and earlier
			// ones darkened to 0.2.
			t.Screens = new[] { Shown(t.gameObject, "Screen1"), Shown(t.gameObject, "Screen2") };
			t.timeToNextScreen = 1f;
			t.nameLevelToGo = "Level1";
		});
		Host.Step();
		Assert.All(tutorial.Screens, screen => Assert.False(screen.enabled));

		Host.Run(1f);
		// After 1 s only the first screen is on.
		Assert.True(tutorial.Screens[0].enabled && !tutorial.Screens[1].enabled);
		Assert.Equal(0.5f, tutorial.Screens[0].material.color.r);
		Host.Run(1f);
		// The new screen in its colour, the one before darkened behind it.
		Assert.True(tutorial.Screens[0].enabled && tutorial.Screens[1].enabled);
		Assert.Equal(0.5f, tutorial.Screens[1].material.color.r);
		Assert.Equal(0.2f, tutorial.Screens[0].material.color.r);

		Host.Run(2.2f);
		// Within 2.2 s after the second screen the fade to Level1 is logged, and the next step
		// loads it.
		Assert.True(Scene.Logged("Fading to level Level1"));
		Host.Step();
		Assert.NotNull(GameObject.Find("InLevel1"));
		NoErrors();
	}

	[Fact]
	public void Job23_AFirstRunGoesToTutorial1OnlyOnce()
	{
		Scene.Fresh();
		// Level1 holds the component that sends a first run to Tutorial1; two steps are enough for
		// that load.
		Host.RegisterLevel("Level1", () => Live("Level1", typeof(ShowTutorialInGameBehaviour)));
		Levels("Tutorial1");
		Application.LoadLevel("Level1");
		Host.Step();
		Host.Step();
		Assert.Equal("Tutorial1", Application.loadedLevelName);

		// A second load of Level1 stays on Level1, so the redirect happens only once.
		Application.LoadLevel("Level1");
		Host.Run(0.5f);
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Level1"));
		NoErrors();
	}
}
