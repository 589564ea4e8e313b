// Player data: music and SFX choices, options, clearing saves, achievements, and the rules of
// PlayerStatsController, AudioManager and PlayerPrefsSecure.
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class PlayerDataTests
{
	// A tappable button as a scene has it: collider, Button, the behaviours, a label child.
	static GameObject Btn(string name, float x, float y, params Type[] types)
	{
		// The button is left inactive so its behaviours can be set up before it wakes. Callers
		// activate it.
		GameObject go = Scene.Make(name, typeof(BoxCollider), typeof(Button));
		foreach (Type type in types) go.AddComponent(type);
		go.transform.position = new Vector3(x, y, 0);
		go.GetComponent<BoxCollider>().size = new Vector3(1.5f, 0.8f, 0.2f);
		// The label is activated on its own before it is parented, so GetComponentInChildren in
		// Label finds it once the button is active too.
		Scene.Activate(Scene.Make(name + "Label", typeof(TextMesh))).transform.parent = go.transform;
		return go;
	}

	static string Label(GameObject button)
	{
		// The first TextMesh on the button or its children, which is the label child made by Btn.
		return button.GetComponentInChildren<TextMesh>().text;
	}

	// Saved values go to a temp file, as a device keeps them.
	static string UseFile()
	{
		// GetTempFileName creates the file and returns its path. The tests that use it delete it
		// at the end.
		string file = Path.GetTempFileName();
		Host.PlayerPrefsFile = file;
		return file;
	}

	static AudioSource[] Sources()
	{
		return GameObject.Find("AudioManager").GetComponents<AudioSource>();
	}

	static AudioClip Clip(string name, float seconds)
	{
		// 44100 samples per second of mono, so Clip("Shot", 0.5f) has 22050 samples.
		return AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);
	}

	// The main menu's sound part: the camera, the song, the Music and SFX buttons.
	static GameObject[] SoundMenu(AudioClip song)
	{
		Scene.MainCamera();
		GameObject bg = Scene.Make("BGMusic", typeof(BGMusicBehavior));
		bg.GetComponent<BGMusicBehavior>().music = song;
		Scene.Activate(bg);
		GameObject music = Scene.Activate(Btn("Music", -3, 1, typeof(ButtonMusicBehaviour)));
		GameObject sfx = Scene.Activate(Btn("SFX", 3, 1, typeof(ButtonSFXBehaviour)));
		// One frame lets the music start and the two buttons write their labels from the saved
		// choices.
		Host.Step();
		return new[] { music, sfx };
	}

	static bool SongPlaying(AudioClip song)
	{
		// Playing counts only on a source whose clip is this song. A source that is stopped or
		// holding another clip does not.
		return Array.Exists(Sources(), s => s.clip == song && s.isPlaying);
	}

	[Fact]
	public void Job6_MusicAndSfxChoicesSurviveARestart()
	{
		Scene.Fresh();
		string file = UseFile();
		AudioClip song = Clip("Theme", 60), shot = Clip("Shot", 1);
		GameObject[] menu = SoundMenu(song);
		// Fresh defaults: both buttons say On and the song plays.
		Assert.Equal("Music On", Label(menu[0]));
		Assert.Equal("SFX On", Label(menu[1]));
		Assert.True(SongPlaying(song));

		// One tap each mutes the music and the effects. The shot asked for afterwards does not
		// play, and MuteMusic is saved as 1.
		Scene.Tap(menu[0]);
		Scene.Tap(menu[1]);
		Assert.Equal("Music Off", Label(menu[0]));
		Assert.Equal("SFX Off", Label(menu[1]));
		Assert.False(SongPlaying(song));
		AudioManager.PlaySFX(shot);
		Assert.False(AudioManager.isPlaying(shot));
		Assert.Equal(1, PlayerPrefsSecure.GetInt("MuteMusic"));

		// PlayerPrefs.Save writes the file before the restart. The rebuilt menu below must read
		// the Off choices back from it.
		PlayerPrefs.Save();
		Scene.Restart();
		menu = SoundMenu(song);
		Assert.Equal("Music Off", Label(menu[0]));
		Assert.Equal("SFX Off", Label(menu[1]));
		Assert.False(SongPlaying(song));
		AudioManager.PlaySFX(shot);
		Assert.False(AudioManager.isPlaying(shot));

		// Tapping again after the restart turns both back on, and the same song and shot play
		// again.
		Scene.Tap(menu[0]);
		Scene.Tap(menu[1]);
		Assert.Equal("Music On", Label(menu[0]));
		Assert.Equal("SFX On", Label(menu[1]));
		Assert.True(SongPlaying(song));
		AudioManager.PlaySFX(shot);
		Assert.True(AudioManager.isPlaying(shot));
		Assert.False(Scene.Logged("Exception"));
		File.Delete(file);
	}

	// The options screen: difficulty, camera, aim and mode radios, the difficulty label, Play.
	class Options
	{
		/// <summary>
		/// The nine radios in four groups, plus Play, as the tests tap and check them.
		/// </summary>
		public GameObject normal, hard, insane, top, side, auto, manual, story, survival, play;
		public TextMesh label, tipText;
		public Renderer tipBack;

		/// <summary>
		/// Building the object builds the whole screen, then runs one frame so the controllers
		/// check the saved or default radios.
		/// </summary>
		public Options()
		{
			Scene.MainCamera();
			Host.RegisterPrefab("Fade/FadeOut", new GameObject("FadeOut", typeof(GUITexture), typeof(FadeScript)));
			// Play's fade lands in a Shop level that only makes a ShopBuilt marker. Job7 finds it
			// to prove the load happened.
			Host.RegisterLevel("Shop", () => new GameObject("ShopBuilt"));

			GameObject tip = Scene.Make("Tip", typeof(ButtonAnimation), typeof(TipBehaviour));
			TipBehaviour tb = tip.GetComponent<TipBehaviour>();
			tb.textTip = tipText = Scene.Activate(Scene.Make("TipText", typeof(TextMesh))).GetComponent<TextMesh>();
			tb.backGroundTip = Scene.Activate(Scene.Make("TipBack", typeof(MeshRenderer)));
			tb.stars = Scene.Activate(Scene.Make("TipStars", typeof(MeshRenderer)));
			tipBack = tb.backGroundTip.renderer;
			// Only the tip's text is parented under the tip; the background and stars stay
			// top-level.
			tipText.transform.parent = tip.transform;
			Scene.Activate(tip);

			GameObject difficulty = Scene.Make("Difficulty", typeof(SelectDifficultyBehaviour));
			GameObject cam = Scene.Make("Cam", typeof(SelectCamBehaviour));
			GameObject aim = Scene.Make("Aim", typeof(SelectAimBehaviour));
			GameObject mode = Scene.Make("Mode", typeof(SelectGameModeBehaviour));
			// Radios of one TypeRadio share one controller object, which is what makes them a
			// group where checking one unchecks the others.
			normal = Radio("Normal", -4, 3, TypeRadio.Difficulty, difficulty);
			hard = Radio("Hard", 0, 3, TypeRadio.Difficulty, difficulty);
			insane = Radio("Insane", 4, 3, TypeRadio.Difficulty, difficulty, typeof(TipDisplayOnTouch));
			insane.GetComponent<TipDisplayOnTouch>().tipToShow = "Reach three gold stars";
			top = Radio("TopView", -4, 1, TypeRadio.Cam, cam);
			side = Radio("SideView", 0, 1, TypeRadio.Cam, cam);
			auto = Radio("Auto", -4, -1, TypeRadio.Aim, aim);
			manual = Radio("Manual", 0, -1, TypeRadio.Aim, aim);
			story = Radio("Story", -4, -3, TypeRadio.GameMode, mode);
			survival = Radio("Survival", 0, -3, TypeRadio.GameMode, mode);
			SelectDifficultyBehaviour d = difficulty.GetComponent<SelectDifficultyBehaviour>();
			// Each controller also gets direct references to its radios, on top of each radio's
			// controller link.
			d.radioNormal = R(normal); d.radioHard = R(hard); d.radioInsane = R(insane);
			SelectCamBehaviour c = cam.GetComponent<SelectCamBehaviour>();
			c.radioTopView = R(top); c.radioSideView = R(side);
			SelectAimBehaviour a = aim.GetComponent<SelectAimBehaviour>();
			a.radioAuto = R(auto); a.radioManual = R(manual);
			SelectGameModeBehaviour m = mode.GetComponent<SelectGameModeBehaviour>();
			m.radioStory = R(story); m.radioSurvival = R(survival);
			// The controllers are activated after the radios so that every radio reference is set
			// before any of them wakes.
			foreach (GameObject go in new[] { normal, hard, insane, top, side, auto, manual, story, survival, difficulty, cam, aim, mode })
				Scene.Activate(go);

			label = Scene.Activate(Scene.Make("Selected", typeof(TextMesh), typeof(DifficultySelectedBheaviour))).GetComponent<TextMesh>();
			play = Btn("Play", 5, -1, typeof(ButtonPlay));
			// Play is set to story mode on its own, whatever mode radio is checked when it is
			// tapped.
			play.GetComponent<ButtonPlay>().setGameModeInButton = gameMode.story;
			Scene.Activate(play);
			Host.Step();
		}

		static ButtonRadioBehaviour R(GameObject go) { return go.GetComponent<ButtonRadioBehaviour>(); }

		static GameObject Radio(string value, float x, float y, TypeRadio type, GameObject controller, params Type[] more)
		{
			// ButtonRadioBehaviour goes first so that R finds it. Extra types such as
			// TipDisplayOnTouch follow.
			Type[] types = new Type[more.Length + 1];
			types[0] = typeof(ButtonRadioBehaviour);
			more.CopyTo(types, 1);
			GameObject go = Btn(value, x, y, types);
			ButtonRadioBehaviour radio = R(go);
			radio.typeRadio = type;
			// The value string is also the object's name and the text the label shows, such as
			// "Hard" or "Insane".
			radio.valueRadio = value;
			radio.controller = controller;
			// The check image and lock icon are separate top-level objects. Checked and Locked
			// read only whether their renderers are enabled.
			radio.checkImage = Scene.Activate(Scene.Make(value + "Check", typeof(MeshRenderer)));
			radio.lockIcon = Scene.Activate(Scene.Make(value + "Lock", typeof(MeshRenderer))).renderer;
			return go;
		}

		public static bool Checked(GameObject radio) { return R(radio).checkImage.renderer.enabled; }
		public static bool Locked(GameObject radio) { return R(radio).lockIcon.enabled; }
	}

	[Fact]
	public void Job7_OptionsAreChosenAndPlayOpensTheShop()
	{
		Scene.Fresh();
		Options o = new Options();
		// Defaults with no saved data: Normal, TopView, Manual and Story are checked, and Insane
		// is locked while Hard is not.
		Assert.True(Options.Checked(o.normal) && !Options.Checked(o.hard) && !Options.Checked(o.insane));
		Assert.True(Options.Locked(o.insane) && !Options.Locked(o.hard));
		Assert.Equal("Normal", o.label.text);
		Assert.True(Options.Checked(o.top) && !Options.Checked(o.side));
		Assert.True(Options.Checked(o.manual) && !Options.Checked(o.auto));
		Assert.True(Options.Checked(o.story) && !Options.Checked(o.survival));

		// The frame after the tap lets the label controller pick up the new difficulty.
		Scene.Tap(o.hard);
		Host.Step();
		Assert.True(Options.Checked(o.hard) && !Options.Checked(o.normal));
		Assert.Equal("Hard", o.label.text);

		// Insane is locked: its tip shows and Hard stays.
		Scene.Tap(o.insane);
		Assert.Equal("Reach three gold stars", o.tipText.text);
		Assert.True(o.tipBack.enabled);
		Assert.True(Options.Checked(o.hard) && !Options.Checked(o.insane));
		Assert.Equal("Hard", o.label.text);
		// A tap on the locked Insane leaves the saved difficulty at Hard as well as the radios.
		Assert.Equal(CowboyInGameControl.DifficultyModifier.Hard, PlayerStatsController.GetDifficulty());

		Scene.Tap(o.side);
		Scene.Tap(o.auto);
		Scene.Tap(o.survival);
		Host.Step();
		Assert.True(Options.Checked(o.side) && !Options.Checked(o.top));
		// The view choice is saved as the radio's value string; aim and mode are read through
		// PlayerStatsController.
		Assert.Equal("SideView", PlayerPrefsSecure.GetString("SelectedView"));
		Assert.True(Options.Checked(o.auto) && !Options.Checked(o.manual));
		Assert.True(PlayerStatsController.useAutoAim);
		Assert.True(Options.Checked(o.survival) && !Options.Checked(o.story));
		Assert.True(PlayerStatsController.survivorMode);

		// The story Play button saves its own mode and fades to the Shop.
		Scene.Tap(o.play);
		// Play saves "Story" and clears survivorMode even though Survival was checked just before.
		Assert.Equal("Story", PlayerPrefsSecure.GetString("GameMode"));
		Assert.False(PlayerStatsController.survivorMode);
		// Half a second covers the fade, after which the Shop level has been built.
		Host.Run(0.5f);
		Assert.Equal("Shop", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("ShopBuilt"));
		Assert.False(Scene.Logged("Exception"));
	}

	[Fact]
	public void Options_InsaneAtTheTopRankHasNoLockNoTipAndIsChosen_SavedChoicesComeBack()
	{
		Scene.Fresh();
		// Adding the maximum XP reaches the top rank, which unlocks Insane (see the rank test
		// below).
		PlayerStatsController.AddXP(PlayerStatsController.GetMaxXp());
		PlayerPrefsSecure.SetString("SelectedView", "SideView");
		// Both choices are set before the screen is built, so the radios must show them on their
		// first frame.
		PlayerStatsController.survivorMode = true;
		Options o = new Options();
		Assert.False(Options.Locked(o.insane));
		Assert.True(Options.Checked(o.side) && Options.Checked(o.survival));

		Scene.Tap(o.insane);
		Host.Step();
		// At the top rank no tip is shown, so the tip text stays the empty string it started with.
		Assert.Equal("", o.tipText.text);
		Assert.True(Options.Checked(o.insane) && !Options.Checked(o.normal));
		Assert.Equal("Insane", o.label.text);
		Assert.Equal("Insane", PlayerPrefsSecure.GetString("Difficulty"));

		// Back on the options later: the saved Insane is checked.
		Scene.Restart();
		// After the restart the rank and saved difficulty are set again before the options are
		// rebuilt.
		PlayerStatsController.AddXP(PlayerStatsController.GetMaxXp());
		PlayerPrefsSecure.SetString("Difficulty", "Insane");
		o = new Options();
		Assert.True(Options.Checked(o.insane) && !Options.Checked(o.normal));
		Assert.Equal("Insane", o.label.text);
		Assert.False(Scene.Logged("Exception"));
	}

	[Fact]
	public void Job8_ClearErasesAllSavedData()
	{
		Scene.Fresh();
		string file = UseFile();
		// One value of each kind is saved: money, XP, a key, an achievement, a mute flag and a
		// difficulty.
		PlayerStatsController.IncreaseMoney(500);
		PlayerStatsController.AddXP(2500);
		PlayerStatsController.AddBonusKey();
		AchievementManager.UnlockSingleAchievement(44);
		PlayerPrefsSecure.SetInt("MuteMusic", 1);
		PlayerPrefsSecure.SetString("Difficulty", "Hard");
		Scene.MainCamera();
		GameObject clear = Scene.Activate(Btn("Clear", 0, 0, typeof(Clear)));
		Host.Step();

		Scene.Tap(clear);
		// The key name is passed as the assert message, so a failure names the key that survived
		// Clear.
		foreach (string key in new[] { "Money", "PlayerXP", "CountKey", "Achievements", "MuteMusic", "Difficulty" })
			Assert.False(PlayerPrefs.HasKey(key), key);
		// One change in the same run: a new save plus that change is written.
		PlayerStatsController.IncreaseMoney(1000);
		PlayerStatsController.Save();

		Scene.Restart();
		// Only the 1000 added after Clear comes back. Rank, keys, achievement 44, difficulty and
		// music are all at their defaults.
		Assert.Equal(1000, PlayerStatsController.GetMoneyAmount());
		Assert.Equal(0, PlayerStatsController.GetPlayerRank());
		Assert.Equal(0, PlayerStatsController.countKey);
		Assert.False(AchievementManager.isAchievementUnlocked(44));
		Assert.Equal(CowboyInGameControl.DifficultyModifier.Normal, PlayerStatsController.GetDifficulty());
		Assert.Equal("Music On", Label(SoundMenu(Clip("Theme", 60))[0]));
		File.Delete(file);
	}

	[Fact]
	public void Job22_AchievementsUnlockQueueTrackProgressAndAreSaved()
	{
		Scene.Fresh();
		string file = UseFile();
		// Unlocking the same achievement twice must log its unlock line only once, as the Single
		// assertion below checks.
		AchievementManager.UnlockSingleAchievement(AchievementList.Collector);
		AchievementManager.UnlockSingleAchievement(AchievementList.Collector);
		AchievementManager.AddToList(2);
		// AddToList only queues achievement 2; it is unlocked when the list is flushed.
		AchievementManager.UnlockAchievementsFromList();
		AchievementManager.UpdateAchievementProgress(5, 0.5f);
		Assert.True(AchievementManager.isAchievementUnlocked(AchievementList.Collector));
		Assert.True(AchievementManager.isAchievementUnlocked(2));
		// Progress of 0.5 does not unlock achievement 5.
		Assert.False(AchievementManager.isAchievementUnlocked(5));
		Assert.Single(Host.Log.FindAll(l => l.Contains("LogEvents: Achievement Unlocked (Achievement #45)")));
		Assert.True(Scene.Logged("LogEvents: Achievement Unlocked (Achievement #02)"));

		// Progress is kept with the next save; an unlocked one no longer changes.
		AchievementManager.UpdateAchievementProgress(AchievementList.Collector, 0.2f);
		PlayerStatsController.SaveAchievements();
		Scene.Restart();
		Assert.True(AchievementManager.isAchievementUnlocked(AchievementList.Collector));
		Assert.True(AchievementManager.isAchievementUnlocked(2));
		// Progress is saved as a fraction per index, and 0.5 for achievement 5 comes back after
		// the restart.
		Assert.Equal(0.5f, PlayerStatsController.achievementsArray[5]);
		Assert.False(AchievementManager.isAchievementUnlocked(3));

		// The editor is not signed in: the service has none.
		Assert.Empty(AchievementManagerGameCenter.GetAchievementsArray());
		Assert.Empty(AchievementManagerGameCenter.GetAchievementsDescriptionArray());
		Assert.True(Scene.Logged("GameCenter: getting achievements"));
		File.Delete(file);
	}

	[Fact]
	public void Stats_RankFollowsXpUpToTheTopAndCountsRanksGained()
	{
		Scene.Fresh();
		// 999 XP is still rank 0, and one more point (1000 in all) gives rank 1.
		PlayerStatsController.AddXP(999);
		Assert.Equal(0, PlayerStatsController.GetPlayerRank());
		Assert.Equal(0, PlayerStatsController.rankUp);
		PlayerStatsController.AddXP(1);
		Assert.Equal(1, PlayerStatsController.GetPlayerRank());
		// 3500 XP in all is rank 3. rankUp counts the three ranks gained, not the last step's two.
		PlayerStatsController.AddXP(2500);
		Assert.Equal(3, PlayerStatsController.GetPlayerRank());
		Assert.Equal(3, PlayerStatsController.rankUp);
		// 8499 XP is rank 8, still short of the Insane unlock.
		PlayerStatsController.AddXP(4999);
		Assert.Equal(8, PlayerStatsController.GetPlayerRank());
		Assert.False(PlayerStatsController.IsUnlockInsane());
		// The XP is held at GetMaxXp, rank 9 and rankUp 9. Later XP changes neither.
		PlayerStatsController.AddXP(100000);
		Assert.Equal(9, PlayerStatsController.GetPlayerRank());
		Assert.Equal(PlayerStatsController.GetMaxXp(), PlayerStatsController.playerXP);
		Assert.Equal(9, PlayerStatsController.rankUp);
		Assert.True(PlayerStatsController.IsUnlockInsane());
		PlayerStatsController.AddXP(500);
		Assert.Equal(9, PlayerStatsController.rankUp);
	}

	[Fact]
	public void Stats_DifficultyIsTheSavedOneAndALockedInsaneIsNormal()
	{
		Scene.Fresh();
		// With nothing saved the name is "Normal".
		Assert.Equal("Normal", PlayerStatsController.GetDifficultyName());
		PlayerPrefsSecure.SetString("Difficulty", "Hard");
		Assert.Equal(CowboyInGameControl.DifficultyModifier.Hard, PlayerStatsController.GetDifficulty());
		PlayerPrefsSecure.SetString("Difficulty", "Insane");
		// A saved Insane reads as Normal until the top rank unlocks it.
		Assert.Equal(CowboyInGameControl.DifficultyModifier.Normal, PlayerStatsController.GetDifficulty());
		PlayerStatsController.AddXP(PlayerStatsController.GetMaxXp());
		Assert.Equal(CowboyInGameControl.DifficultyModifier.Insane, PlayerStatsController.GetDifficulty());
		PlayerPrefsSecure.SetString("Difficulty", "Easy");
		// An unknown saved name such as "Easy" also reads as Normal.
		Assert.Equal(CowboyInGameControl.DifficultyModifier.Normal, PlayerStatsController.GetDifficulty());
	}

	// Everything changed through PlayerStatsController is back after a restart, whatever the
	// device's language (decimal commas).
	[Fact]
	public void Stats_EveryChangeIsWrittenThroughAndSurvivesARestart()
	{
		Scene.Fresh();
		string file = UseFile();
		CultureInfo culture = Thread.CurrentThread.CurrentCulture;
		// de-DE writes 1500.5 as "1500,5", so the XP must be stored and read without
		// culture-dependent parsing.
		Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
		try {
			PlayerStatsController.IncreaseMoney(300);
			// Money changes add up: 300 - 120 = 180 after the restart.
			PlayerStatsController.IncreaseMoney(-120);
			PlayerStatsController.IncreaseGold(7);
			PlayerStatsController.AddXP(1500.5f);
			// Four keys are added, but the count stops at 3.
			for (int i = 0; i < 4; i++) PlayerStatsController.AddBonusKey();
			Assert.Equal(3, PlayerStatsController.countKey);
			PlayerStatsController.AddBonusKill();
			PlayerStatsController.SetNoAds();
			PlayerStatsController.useAutoAim = true;
			PlayerStatsController.freeMoneyDidRateGame = true;
			PlayerStatsController.survivorMode = true;
			PlayerStatsController.achievementsArray[9] = 0.25f;
			PlayerStatsController.SaveAchievements();

			Scene.Restart();
			Assert.Equal(180, PlayerStatsController.GetMoneyAmount());
			Assert.Equal(7, PlayerStatsController.GetGoldAmount());
			Assert.Equal(1500.5f, PlayerStatsController.playerXP);
			// rankUp is 0 after the restart: the 1500.5 XP is kept, but the count of ranks gained
			// is not.
			Assert.Equal(0, PlayerStatsController.rankUp);
			Assert.Equal(3, PlayerStatsController.countKey);
			Assert.Equal(1, PlayerPrefsSecure.GetInt("BonusKills"));
			Assert.True(PlayerStatsController.HaveNoAds());
			Assert.True(PlayerStatsController.useAutoAim);
			Assert.True(PlayerStatsController.freeMoneyDidRateGame);
			Assert.False(PlayerStatsController.freeMoneyDidFacebookPost);
			Assert.True(PlayerStatsController.survivorMode);
			Assert.Equal(0.25f, PlayerStatsController.achievementsArray[9]);

			// ResetKeys and Save clear only the keys; the 180 money survives the second restart.
			PlayerStatsController.ResetKeys();
			PlayerStatsController.Save();
			Scene.Restart();
			Assert.Equal(0, PlayerStatsController.countKey);
			Assert.Equal(180, PlayerStatsController.GetMoneyAmount());
		} finally {
			// The culture is put back and the file deleted even when an assertion above fails.
			Thread.CurrentThread.CurrentCulture = culture;
			File.Delete(file);
		}
	}

	[Fact]
	public void Audio_TrackedUntrackedAndMutedEffects()
	{
		Scene.Fresh();
		AudioClip cry = Clip("Cry", 1), shot = Clip("Shot", 0.5f);
		// Tracked effects are found by isPlaying through their clip. Cry is played twice before
		// the number of sources is taken.
		AudioManager.PlaySFX(cry, true);
		Assert.True(AudioManager.isPlaying(cry));
		AudioManager.PlaySFX(cry, true);
		int sources = Sources().Length;
		// An untracked shot plays, but isPlaying does not see it.
		AudioManager.PlaySFX(shot, false);
		Assert.False(AudioManager.isPlaying(shot));
		// The untracked shot plays on a source with no clip set, which is why isPlaying cannot see
		// it.
		Assert.True(Array.Exists(Sources(), s => s.clip == null && s.isPlaying));
		// 1.1 s outlasts both the 1 s cry and the 0.5 s shot, so no source is still playing.
		Host.Run(1.1f);
		Assert.False(AudioManager.isPlaying(cry));
		Assert.False(Array.Exists(Sources(), s => s.isPlaying));
		// Finished sources are used again.
		AudioManager.PlaySFX(shot);
		AudioManager.PlaySFX(cry);
		// Playing two effects again leaves the source count unchanged: finished sources are used
		// for them.
		Assert.Equal(sources, Sources().Length);
		Assert.True(AudioManager.isPlaying(shot) && AudioManager.isPlaying(cry));

		// Muting stops tracked effects already playing. Until UnmuteSFX, tracked and untracked
		// requests alike play nothing.
		AudioManager.MuteSFX();
		Assert.False(AudioManager.isPlaying(cry));
		AudioManager.PlaySFX(cry);
		AudioManager.PlaySFX(shot, false);
		Assert.False(Array.Exists(Sources(), s => s.isPlaying));
		AudioManager.UnmuteSFX();
		AudioManager.PlaySFX(cry);
		Assert.True(AudioManager.isPlaying(cry));
		// A null clip must not throw; the assertion below checks that no exception was logged.
		AudioManager.PlaySFX(null);
		Assert.False(Scene.Logged("Exception"));
	}

	[Fact]
	public void Audio_SongKeepsPlayingWaitsWhileMutedAndSavedMuteIsReadAtStart()
	{
		Scene.Fresh();
		AudioClip song = Clip("Theme", 60), other = Clip("Boss", 60);
		AudioManager.PlayBGS(song);
		Host.Run(2f);
		// Asking for the song already playing keeps its position, just over 1.9 s after the 2 s
		// run.
		AudioManager.PlayBGS(song);
		AudioSource bgs = Array.Find(Sources(), s => s.clip == song);
		Assert.True(bgs.time > 1.9f);
		AudioManager.MuteBGS();
		// While muted, a new song is taken but does not play. Unmuting starts that song on the
		// same source.
		AudioManager.PlayBGS(other);
		Assert.False(bgs.isPlaying);
		AudioManager.UnmuteBGS();
		Assert.True(bgs.isPlaying && bgs.clip == other);
		// The song goes on across a level load.
		Application.LoadLevel("Map");
		// The level "Map" is loaded and a frame is run; the same source object is still playing
		// afterwards.
		Host.Step();
		Assert.Equal("Map", Application.loadedLevelName);
		Assert.True(bgs.isPlaying && bgs.time > 0f);

		Scene.Fresh();
		// Mute flags saved before the first play are read at start, so neither the song nor the
		// effect plays.
		PlayerPrefsSecure.SetInt("MuteMusic", 1);
		PlayerPrefsSecure.SetInt("MuteSFX", 1);
		AudioManager.PlayBGS(song);
		AudioManager.PlaySFX(other);
		Assert.False(Array.Exists(Sources(), s => s.isPlaying));
	}
}
