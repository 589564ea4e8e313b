// Start and menus: jobs 1-5, 9 and 10 of JOBS.md, then the rules they rest on.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Keeps the messages its object receives, in order.</summary>
public class MessageLog : MonoBehaviour
{
	public List<string> got = new List<string>();
	void OnTouchEnter() { got.Add("OnTouchEnter"); }
	void OnTap() { got.Add("OnTap"); }
	void OnTouchExit() { got.Add("OnTouchExit"); }
	void Fire() { got.Add("Fire"); }
	void enable() { got.Add("enable"); }
	void disable() { got.Add("disable"); }
	public string Last { get { return got.Count == 0 ? null : got[got.Count - 1]; } }
}

public class MenuTests
{
	// Scene.Fresh zeroes the game's statics, but its TypeInitializer.Invoke does not run a static
	// constructor again on this runtime, so the initial values (LoadScene.standAloneScene = -1,
	// TransitionManager.TransitionTime = 1...) stay zero. This runs them again through a call.
	static void Fresh()
	{
		Scene.Fresh();
		var types = new List<Type>(typeof(Button).Assembly.GetTypes());
		types.AddRange(Array.FindAll(typeof(Host).Assembly.GetTypes(), t => t.Namespace == null || !t.Namespace.StartsWith("UnityEngine")));
		foreach (Type type in types)
		{
			if (type.IsGenericTypeDefinition || type.TypeInitializer == null) continue;
			var call = new System.Reflection.Emit.DynamicMethod("cctor", null, Type.EmptyTypes, type.Module, true);
			var il = call.GetILGenerator();
			il.Emit(System.Reflection.Emit.OpCodes.Call, type.TypeInitializer);
			il.Emit(System.Reflection.Emit.OpCodes.Ret);
			call.Invoke(null, null);
		}
	}

	// A button as the scenes have it: a box collider and a label child; active unless said.
	static GameObject Button(string name, Vector3 at, params Type[] behaviours)
	{
		var types = new List<Type> { typeof(BoxCollider), typeof(Button) };
		types.AddRange(behaviours);
		GameObject go = Scene.Make(name, types.ToArray());
		go.transform.position = at;
		go.GetComponent<BoxCollider>().size = new Vector3(2, 1, 0.2f);
		GameObject label = Scene.Activate(Scene.Make(name + "Label", typeof(TextMesh)));
		label.transform.parent = go.transform;
		label.transform.localPosition = Vector3.zero;
		return go;
	}

	static void FadePrefab()
	{
		Host.RegisterPrefab("Fade/FadeOut", new GameObject("FadeOut", typeof(GUITexture), typeof(FadeScript)));
	}

	static AudioSource[] AudioSources()
	{
		GameObject go = GameObject.Find("AudioManager");
		return go == null ? new AudioSource[0] : go.GetComponents<AudioSource>();
	}

	static void NoErrors()
	{
		Assert.DoesNotContain(Host.Log, l => l.Contains("Exception") || l.Contains("Error"));
	}

	// Moves a touch of finger 0 from a screen point by steps of dx pixels, one a frame, and lifts it.
	static void Drag(Vector2 from, float dx, int steps, float releaseDx)
	{
		Host.SetTouches(Host.MakeTouch(0, from, Vector2.zero, TouchPhase.Began));
		Host.Step();
		for (int i = 0; i < steps; i++)
		{
			from.x += dx;
			Host.SetTouches(Host.MakeTouch(0, from, new Vector2(dx, 0), TouchPhase.Moved));
			Host.Step();
		}
		Host.SetTouches(Host.MakeTouch(0, from, new Vector2(releaseDx, 0), TouchPhase.Ended));
		Host.Step();
	}

	[Fact]
	public void Job1_LoaderStartsTheManagersAndMovesOnToTheMainMenuWithMusic()
	{
		Fresh();
		AudioClip theme = AudioClip.Create("MenuTheme", 44100 * 60, 2, 44100, false);
		Host.RegisterLevel("Loader", () => {
			GameObject loader = Scene.Make("Loader", typeof(LoadScene));
			loader.GetComponent<LoadScene>().sceneToLoad = "MainMenu";
			GameObject adMob = Scene.Make("AdMob", typeof(AdMobStarter), typeof(AdMobListener));
			// Aarki's and Flurry's behaviours do not keep themselves: they ride on a kept object.
			foreach (GameObject child in new[] { Scene.Make("Aarki", typeof(AarkiEventListenerZalvedor)),
				Scene.Make("Flurry", typeof(FlurryAdsBehaviour)) })
				Scene.Activate(child).transform.parent = adMob.transform;
			foreach (GameObject go in new[] { loader, adMob,
				Scene.Make("AdColony", typeof(AdColonyStarter), typeof(AdColonyListener)),
				Scene.Make("IAB", typeof(IABAndroidEventListener)),
				Scene.Make("StoreKit", typeof(StoreKitEventListenerShop)),
				Scene.Make("Facebook", typeof(FacebookEventListenerZalvedor)) })
				Scene.Activate(go);
		});
		Host.RegisterLevel("MainMenu", () => {
			Scene.MainCamera();
			GameObject music = Scene.Make("BGMusic", typeof(BGMusicBehavior));
			music.GetComponent<BGMusicBehavior>().music = theme;
			Scene.Activate(music);
		});
		FadePrefab();

		Application.LoadLevel("Loader");
		Host.Run(3f);

		Assert.Equal("MainMenu", Application.loadedLevelName);
		foreach (Type kept in new[] { typeof(AdMobListener), typeof(AdColonyListener), typeof(IABAndroidEventListener),
			typeof(StoreKitEventListenerShop), typeof(FacebookEventListenerZalvedor), typeof(AarkiEventListenerZalvedor),
			typeof(FlurryAdsBehaviour) })
			Assert.NotNull(UnityEngine.Object.FindObjectOfType(kept));
		Assert.Null(GameObject.Find("Loader"));
		AudioSource song = AudioSources()[0];
		Assert.Same(theme, song.clip);
		Assert.True(song.isPlaying && song.loop);
		NoErrors();
	}

	[Fact]
	public void Job2_ButtonsTakeTapsThroughTheirProcessors()
	{
		Fresh();
		Camera main = Scene.MainCamera();
		GameObject button = Button("Ok", new Vector3(-3, 1, 0), typeof(MeshRenderer), typeof(MessageLog));
		Texture up = new Texture2D(), off = new Texture2D();
		button.GetComponent<MeshRenderer>().material.mainTexture = up;
		button.GetComponent<Button>().disabledTexture = off;
		button.GetComponent<Button>().soundTap = AudioClip.Create("Tap", 4410, 1, 44100, false);
		Scene.Activate(button);
		Host.Step();

		Host.SetTouches(Host.MakeTouch(0, main.WorldToScreenPoint(button.transform.position), Vector2.zero, TouchPhase.Began));
		Host.Step();
		Assert.Equal(new[] { "OnTouchEnter", "OnTap" }, button.GetComponent<MessageLog>().got);
		Assert.Equal(0.98f, button.transform.localScale.x, 4);
		Assert.True(AudioSources()[1].isPlaying);
		Host.SetTouches(Host.MakeTouch(0, main.WorldToScreenPoint(button.transform.position), Vector2.zero, TouchPhase.Ended));
		Host.Step();
		Assert.Equal("OnTouchExit", button.GetComponent<MessageLog>().Last);
		Assert.Equal(Vector3.one, button.transform.localScale);

		button.GetComponent<Button>().Disable();
		Assert.Same(off, button.renderer.material.mainTexture);
		Assert.False(button.collider.enabled);
		Scene.Tap(button);
		Assert.Equal(3, button.GetComponent<MessageLog>().got.Count);
		button.GetComponent<Button>().Enable();
		Assert.Same(up, button.renderer.material.mainTexture);
		Assert.True(button.collider.enabled);

		// ButtonSlider: the same through the camera tagged "Slider".
		GameObject sliderCamera = Scene.Make("SliderCamera", typeof(Camera));
		sliderCamera.tag = "Slider";
		sliderCamera.transform.position = new Vector3(100, 0, -10);
		Scene.Activate(sliderCamera);
		GameObject slid = Scene.Make("Slid", typeof(BoxCollider), typeof(ButtonSlider), typeof(MessageLog));
		slid.transform.position = new Vector3(100, 0, 0);
		GameObject slidLabel = Scene.Activate(Scene.Make("SlidLabel", typeof(TextMesh)));
		slidLabel.transform.parent = slid.transform;
		Scene.Activate(slid);
		Host.Step();
		Vector2 at = sliderCamera.GetComponent<Camera>().WorldToScreenPoint(slid.transform.position);
		Host.SetTouches(Host.MakeTouch(0, at, Vector2.zero, TouchPhase.Began));
		Host.Step();
		Assert.Equal(0.98f, slid.transform.localScale.x, 4);
		Host.SetTouches(Host.MakeTouch(0, at, Vector2.zero, TouchPhase.Ended));
		Host.Step();
		Assert.Equal(new[] { "OnTouchEnter", "OnTap", "OnTouchExit" }, slid.GetComponent<MessageLog>().got);
		Assert.Equal(Vector3.one, slid.transform.localScale);

		// HudMessageButton: its message on tap and on every held frame, through the camera on layer Button.
		GameObject hudCamera = Scene.Make("HudCamera", typeof(Camera));
		hudCamera.layer = LayerMask.NameToLayer("Button");
		hudCamera.transform.position = new Vector3(200, 0, -10);
		Scene.Activate(hudCamera);
		GameObject target = Scene.Activate(Scene.Make("Cowboy", typeof(MessageLog)));
		GameObject fire = Scene.Make("FireButton", typeof(BoxCollider), typeof(HudMessageButton));
		fire.transform.position = new Vector3(200, 0, 0);
		fire.GetComponent<HudMessageButton>().target = target;
		fire.GetComponent<HudMessageButton>().message = "Fire";
		Scene.Activate(fire);
		Host.Step();
		at = hudCamera.GetComponent<Camera>().WorldToScreenPoint(fire.transform.position);
		Host.SetTouches(Host.MakeTouch(0, at, Vector2.zero, TouchPhase.Began));
		Host.Step();
		for (int i = 0; i < 3; i++)
		{
			Host.SetTouches(Host.MakeTouch(0, at, Vector2.zero, TouchPhase.Stationary));
			Host.Step();
		}
		Host.SetTouches(Host.MakeTouch(0, at, Vector2.zero, TouchPhase.Ended));
		Host.Step();
		Assert.Equal(4, target.GetComponent<MessageLog>().got.FindAll(m => m == "Fire").Count);
		NoErrors();
	}

	// A carousel of three elements 10 apart under a slider collider on layer "Slider".
	static SliderBehaviour Carousel(out MessageLog[] logs)
	{
		Scene.MainCamera();
		GameObject sliderCamera = Scene.Make("SliderCamera", typeof(Camera));
		sliderCamera.tag = "Slider";
		sliderCamera.transform.position = new Vector3(0, 0, -10);
		Scene.Activate(sliderCamera);
		GameObject go = Scene.Make("Carousel", typeof(BoxCollider), typeof(SliderBehaviour));
		go.layer = LayerMask.NameToLayer("Slider");
		go.GetComponent<BoxCollider>().size = new Vector3(12, 4, 1);
		logs = new MessageLog[3];
		GameObject[] elements = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			elements[i] = Scene.Activate(Scene.Make("Element" + i, typeof(MessageLog)));
			elements[i].transform.parent = go.transform;
			logs[i] = elements[i].GetComponent<MessageLog>();
		}
		go.GetComponent<SliderBehaviour>().elements = elements;
		Scene.Activate(go);
		Host.Step();
		return go.GetComponent<SliderBehaviour>();
	}

	[Fact]
	public void Job3_CarouselDragGlidesAndSnapsToTheNextElement()
	{
		Fresh();
		MessageLog[] logs;
		SliderBehaviour slider = Carousel(out logs);
		Host.Run(1f);
		Assert.Equal("enable", logs[0].Last);

		// About 9 world units to the left, released with a small fling.
		Vector2 centre = Camera.main.WorldToScreenPoint(Vector3.zero);
		Drag(centre, -30f, 8, -10f);
		Assert.Equal(-1, slider.getSelectedIndex());
		Host.Run(2f);

		Assert.Equal(1, slider.getSelectedIndex());
		Assert.Equal(0f, slider.elements[1].transform.localPosition.x, 3);
		Assert.Equal(-10f, slider.elements[0].transform.localPosition.x, 3);
		Assert.Equal("enable", logs[1].Last);
		Assert.Equal("disable", logs[0].Last);
		Assert.Equal("disable", logs[2].Last);
		NoErrors();
	}

	static Vector2 Screen(GameObject go) { return Camera.main.WorldToScreenPoint(go.transform.position); }

	[Fact]
	public void Job4_ShopAndBackFadeBetweenLevelsAndASecondFadeIsIgnored()
	{
		Fresh();
		FadePrefab();
		Host.RegisterLevel("MainMenu", () => {
			Scene.MainCamera();
			Scene.Activate(Scene.Make("Menu", typeof(MenuController)));
			Scene.Activate(Button("Shop", new Vector3(3, -1, 0), typeof(ButtonShopBehaviour)));
			GameObject credits = Button("Credits", new Vector3(-3, -1, 0), typeof(LoadSceneButton));
			credits.GetComponent<LoadSceneButton>().nameScene = "Credits";
			Scene.Activate(credits);
		});
		Host.RegisterLevel("Shop", () => {
			Scene.MainCamera();
			Scene.Activate(Button("Back", new Vector3(-3, 2, 0), typeof(ButtonBackShopBehaviour)));
		});
		Application.LoadLevel("MainMenu");
		Host.Run(0.1f);

		// Both buttons let go in the same frame: the first fade wins.
		Vector2 shop = Screen(GameObject.Find("Shop")), credits = Screen(GameObject.Find("Credits"));
		Host.SetTouches(Host.MakeTouch(0, shop, Vector2.zero, TouchPhase.Began), Host.MakeTouch(1, credits, Vector2.zero, TouchPhase.Began));
		Host.Step();
		Host.SetTouches(Host.MakeTouch(0, shop, Vector2.zero, TouchPhase.Ended), Host.MakeTouch(1, credits, Vector2.zero, TouchPhase.Ended));
		Host.Step();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(FadeScript)));
		Host.Step();
		Assert.Equal("Shop", Application.loadedLevelName);
		Assert.Equal(new[] { "Fading to level Shop" }, Host.Log.FindAll(l => l.StartsWith("Fading")).ToArray());
		Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(FadeScript)));

		// Opened from the menu (ShopController.Start's state change), Back leads to the menu.
		CowboyGameController.ChangeState(GameStates.SHOPING);
		Host.Step();
		Scene.Tap(GameObject.Find("Back"));
		Host.Step();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		NoErrors();
	}

	// A menu camera riding a straight path 10 units long, looking along a parallel one.
	static CameraController MenuCamera()
	{
		Camera camera = Scene.MainCamera();
		GameObject go = camera.gameObject;
		go.SetActive(false);
		CameraController controller = go.AddComponent<CameraController>();
		Transform[] move = new Transform[3], look = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			move[i] = Scene.Activate(new GameObject("Move" + i)).transform;
			move[i].position = new Vector3(5 * i, 0, -10);
			look[i] = Scene.Activate(new GameObject("Look" + i)).transform;
			look[i].position = new Vector3(5 * i, 0, 0);
		}
		controller.movePath = move;
		controller.lookPath = look;
		controller.lookTarget = Scene.Activate(new GameObject("LookTarget")).transform;
		Scene.Activate(go);
		return controller;
	}

	[Fact]
	public void Job5_MenuButtonSlidesTheCameraToItsScreenAndElementsTweenInAndOut()
	{
		Fresh();
		TransitionManager.TransitionTime = 0.5f;
		CameraController camera = MenuCamera();
		Scene.Activate(Scene.Make("Menu", typeof(MenuController)));
		GameObject options = Button("Options", new Vector3(0, -2, 0), typeof(ButtonMenu));
		options.GetComponent<ButtonMenu>().screenToGo = screenState.OPTIONSCREEN;
		Scene.Activate(options);
		GameObject title = Scene.Make("Title", typeof(AnimatedElement));
		title.transform.position = new Vector3(0, 3, 0);
		AnimatedElement element = title.GetComponent<AnimatedElement>();
		element.enterAnimateMoveEnabled = element.enterAnimateMoveRelative = element.leaveRevertEnter = true;
		element.enterMoveFromPosition = new Vector3(0, 5, 0);
		element.enterMoveEndTime = 1f;
		Scene.Activate(title);
		Host.Step();
		Assert.Equal(8f, title.transform.position.y, 1);
		Host.Run(0.5f);
		Assert.Equal(new Vector3(0, 3, 0), title.transform.position);
		Assert.Equal(screenState.INITIALSCREEN, camera.getCurrentScreenLook());

		Scene.Tap(options);
		Assert.Equal(screenState.OPTIONSCREEN, MenuController.screenToGo);
		Host.Step();
		Assert.True(camera.isTransition());
		Host.Run(1.2f);
		Assert.False(camera.isTransition());
		Assert.Equal(screenState.OPTIONSCREEN, camera.getCurrentScreenLook());
		Assert.Equal(0.55f, camera.percentage);
		Assert.Equal(5.5f, camera.transform.position.x, 2);
		Assert.Equal(5.5f, camera.lookTarget.position.x, 2);

		element.LeaveAnimation();
		Host.Run(0.25f);
		Assert.InRange(title.transform.position.y, 3.5f, 7.5f);
		Host.Run(0.3f);
		Assert.Equal(new Vector3(0, 8, 0), title.transform.position);
		NoErrors();
	}

	// A panel that ButtonAnimation shows and hides: collider and renderer on layer Button, one child.
	static GameObject Panel(string name, Vector3 at, params Type[] behaviours)
	{
		var types = new List<Type> { typeof(BoxCollider), typeof(MeshRenderer), typeof(ButtonAnimation) };
		types.AddRange(behaviours);
		GameObject go = Scene.Make(name, types.ToArray());
		go.layer = LayerMask.NameToLayer("Button");
		go.transform.position = at;
		go.GetComponent<BoxCollider>().size = new Vector3(3, 2, 0.2f);
		return go;
	}

	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = Scene.Make(name, components);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return Scene.Activate(go);
	}

	[Fact]
	public void Job9_HelpTipAndPopUpShowAndHide()
	{
		Fresh();
		Scene.MainCamera();
		// Help: the button shows the overlay, a tap on the overlay hides it.
		GameObject help = Scene.Make("Help", typeof(BoxCollider), typeof(MeshRenderer), typeof(HelpBehaviour));
		help.layer = LayerMask.NameToLayer("Button");
		help.transform.position = new Vector3(-4, -3, 0);
		Renderer page = Child(help, "Page", typeof(MeshRenderer)).renderer;
		Scene.Activate(help);
		GameObject helpButton = Button("HelpButton", new Vector3(-5, 3, 0), typeof(ButtonHelpBehaviour));
		helpButton.GetComponent<ButtonHelpBehaviour>().helpInfo = help.GetComponent<HelpBehaviour>();
		Scene.Activate(helpButton);

		// Tip: a prefab made once, shown by the locked item with its text, closed by a touch.
		GameObject tip = Panel("Tip", Vector3.zero, typeof(TipBehaviour));
		tip.GetComponent<TipBehaviour>().textTip = Child(tip, "Text", typeof(TextMesh)).GetComponent<TextMesh>();
		tip.GetComponent<TipBehaviour>().backGroundTip = Child(tip, "Background", typeof(MeshRenderer));
		tip.GetComponent<TipBehaviour>().stars = Child(tip, "Stars", typeof(MeshRenderer));
		Host.Prefab(tip);
		GameObject locked = Scene.Make("Insane", typeof(BoxCollider), typeof(TipDisplayOnTouch));
		locked.transform.position = new Vector3(5, 3, 0);
		locked.GetComponent<TipDisplayOnTouch>().tipToShow = "Finish Hard first";
		locked.GetComponent<TipDisplayOnTouch>().TipPrefab = tip.GetComponent<TipBehaviour>();
		Scene.Activate(locked);

		// Pop-up: shown by its opener, its close button hides it once its panel has left.
		GameObject popUp = Panel("PopUp", new Vector3(5, -3, 0), typeof(PopUpCloseBehaviour));
		AnimatedElement board = Child(popUp, "Board", typeof(AnimatedElement)).GetComponent<AnimatedElement>();
		board.leaveAnimateMoveEnabled = board.leaveAnimateMoveRelative = true;
		board.leaveMoveToPosition = new Vector3(0, -10, 0);
		board.leaveMoveEndTime = 1f;
		Scene.Activate(popUp);
		Host.Run(0.1f);

		Assert.False(help.renderer.enabled || page.enabled || help.collider.enabled);
		Scene.Tap(helpButton);
		Assert.True(help.renderer.enabled && page.enabled && help.collider.enabled);
		Scene.Tap(help);
		Assert.False(help.renderer.enabled || page.enabled || help.collider.enabled);

		TipBehaviour shown = (TipBehaviour)UnityEngine.Object.FindObjectOfType(typeof(TipBehaviour));
		Assert.False(shown.collider.enabled || shown.textTip.gameObject.activeSelf);
		Scene.Tap(locked);
		Assert.Equal("Finish Hard first", shown.textTip.text);
		Assert.True(shown.collider.enabled && shown.textTip.gameObject.activeSelf && shown.backGroundTip.renderer.enabled);
		Assert.False(shown.stars.renderer.enabled);
		Scene.Tap(shown.gameObject);
		Assert.False(shown.collider.enabled || shown.textTip.gameObject.activeSelf || shown.backGroundTip.renderer.enabled);

		popUp.GetComponent<ButtonAnimation>().ShowButton();
		Host.Step();
		Assert.True(popUp.collider.enabled && board.gameObject.activeSelf);
		Scene.Tap(popUp);
		Assert.False(popUp.collider.enabled);
		Assert.True(board.gameObject.activeSelf);
		Host.Run(1f);
		Assert.False(board.gameObject.activeSelf || popUp.renderer.enabled);
		NoErrors();
	}

	[Fact]
	public void Job10_MovieButtonCinematicAndBannerThatOpensItsAddress()
	{
		Fresh();
		Scene.MainCamera();
		GameObject movie = Button("Movie", new Vector3(-3, 0, 0), typeof(ButtonMovieBehaviour));
		movie.GetComponent<ButtonMovieBehaviour>().nameMovie = "intro.mp4";
		Scene.Activate(movie);
		GameObject banner = Button("Banner", new Vector3(3, 0, 0), typeof(AcessGame));
		banner.GetComponent<AcessGame>().urlAndroid = "market://details?id=more.games";
		Scene.Activate(banner);
		Scene.Activate(Scene.Make("Intro", typeof(Cinematic)));
		Host.Step();
		Assert.True(Scene.Logged("PlayFullScreenMovie: cowboy_iphone.mp4"));

		Scene.Tap(movie);
		Assert.True(Scene.Logged("PlayFullScreenMovie: intro.mp4"));

		// Dragged along (as in a carousel) between touch and release: nothing opens.
		Vector2 at = Screen(banner);
		Host.SetTouches(Host.MakeTouch(0, at, Vector2.zero, TouchPhase.Began));
		Host.Step();
		banner.transform.position += new Vector3(0.2f, 0, 0);
		Host.SetTouches(Host.MakeTouch(0, at, Vector2.zero, TouchPhase.Ended));
		Host.Step();
		Assert.False(Scene.Logged("OpenURL"));
		Scene.Tap(banner);
		Assert.True(Scene.Logged("OpenURL: market://details?id=more.games"));
		NoErrors();
	}

	[Fact]
	public void Touches_MouseIsFingerZeroAndSlidingMovesThePressToTheOtherButton()
	{
		Fresh();
		Scene.MainCamera();
		GameObject a = Scene.Activate(Button("A", new Vector3(-3, 0, 0), typeof(MessageLog)));
		GameObject b = Scene.Activate(Button("B", new Vector3(3, 0, 0), typeof(MessageLog)));
		Host.Step();
		Host.SetMouse(Screen(a), true);
		Host.Step();
		Assert.Equal(0.98f, a.transform.localScale.x, 4);
		Host.SetMouse(Screen(b), true);
		Host.Step();
		Assert.Equal(Vector3.one, a.transform.localScale);
		Host.SetMouse(Screen(b), false);
		Host.Step();
		Assert.Equal(new[] { "OnTouchEnter", "OnTap", "OnTouchExit" }, a.GetComponent<MessageLog>().got);
		Assert.Equal(new[] { "OnTouchEnter", "OnTouchExit" }, b.GetComponent<MessageLog>().got);

		// A finger pressed on B and moved off every button lets B go at once.
		Host.SetTouches(Host.MakeTouch(0, Screen(b), Vector2.zero, TouchPhase.Began));
		Host.Step();
		Host.SetTouches(Host.MakeTouch(0, new Vector2(240, 300), Vector2.zero, TouchPhase.Moved));
		Host.Step();
		Assert.Equal("OnTouchExit", b.GetComponent<MessageLog>().Last);
		Assert.Equal(Vector3.one, b.transform.localScale);
	}

	[Fact]
	public void Music_TheSameSongGoesOnAcrossALoadAndAnotherSongStartsOver()
	{
		Fresh();
		FadePrefab();
		AudioClip theme = AudioClip.Create("Theme", 44100 * 60, 2, 44100, false);
		AudioClip battle = AudioClip.Create("Battle", 44100 * 60, 2, 44100, false);
		foreach (var level in new[] { "MainMenu", "Shop", "Level1" })
		{
			AudioClip song = level == "Level1" ? battle : theme;
			Host.RegisterLevel(level, () => {
				GameObject music = Scene.Make("BGMusic", typeof(BGMusicBehavior));
				music.GetComponent<BGMusicBehavior>().music = song;
				Scene.Activate(music);
			});
		}
		Application.LoadLevel("MainMenu");
		Host.Run(2f);
		FadeManager.FadeToLevel("Shop");
		Host.Run(0.5f);
		Assert.Equal("Shop", Application.loadedLevelName);
		AudioSource source = AudioSources()[0];
		Assert.True(source.isPlaying && source.time > 2f);
		FadeManager.FadeToLevel("Level1");
		Host.Run(0.5f);
		Assert.Same(battle, source.clip);
		Assert.True(source.isPlaying && source.time < 0.5f);
		Assert.Single(Array.FindAll(UnityEngine.Object.FindObjectsOfType(typeof(GameObject)), o => o.name == "AudioManager"));
	}

	[Fact]
	public void ButtonAnimation_AReshownPanelEntersFromRestAndAShowDuringTheLeaveKeepsItShown()
	{
		Fresh();
		Scene.MainCamera();
		GameObject panel = Panel("Panel", Vector3.zero);
		AnimatedElement board = Child(panel, "Board", typeof(AnimatedElement)).GetComponent<AnimatedElement>();
		board.enterAnimateMoveEnabled = board.enterAnimateMoveRelative = board.leaveRevertEnter = true;
		board.enterMoveFromPosition = new Vector3(0, 5, 0);
		board.enterMoveEndTime = 1f;
		Scene.Activate(panel);
		Host.Step();
		Host.Step();
		Assert.False(board.gameObject.activeSelf || panel.collider.enabled);

		ButtonAnimation animation = panel.GetComponent<ButtonAnimation>();
		animation.ShowButton();
		Host.Step();
		Assert.True(board.gameObject.activeSelf && panel.collider.enabled);
		Assert.InRange(board.transform.position.y, 4f, 5f);
		Host.Run(1f);
		Assert.Equal(Vector3.zero, board.transform.position);

		animation.HideButton();
		Host.Run(0.5f);
		animation.ShowButton();
		Host.Step();
		Assert.InRange(board.transform.position.y, 4f, 5f);
		Host.Run(1.5f);
		Assert.True(board.gameObject.activeSelf && panel.renderer.enabled && panel.collider.enabled);
		Assert.Equal(Vector3.zero, board.transform.position);
	}

	[Fact]
	public void Carousel_EdgesStretchAndComeBackVerticalSwipesDoNotScrollAndAFlingStopsOnTheLast()
	{
		Fresh();
		MessageLog[] logs;
		SliderBehaviour slider = Carousel(out logs);
		Vector2 centre = Camera.main.WorldToScreenPoint(Vector3.zero);
		Host.SetTouches(Host.MakeTouch(0, centre, Vector2.zero, TouchPhase.Began));
		Host.Step();
		for (int i = 0; i < 4; i++)
		{
			Host.SetTouches(Host.MakeTouch(0, centre, new Vector2(30, 0), TouchPhase.Moved));
			Host.Step();
		}
		Assert.True(slider.elements[0].transform.localPosition.x > 1f);
		Host.SetTouches(Host.MakeTouch(0, centre, Vector2.zero, TouchPhase.Ended));
		Host.Step();
		Host.Run(1.5f);
		Assert.Equal(0f, slider.elements[0].transform.localPosition.x, 3);
		Assert.Equal(0, slider.getSelectedIndex());

		Host.SetTouches(Host.MakeTouch(0, centre, Vector2.zero, TouchPhase.Began));
		Host.Step();
		Host.SetTouches(Host.MakeTouch(0, centre, new Vector2(-20, 200), TouchPhase.Moved));
		Host.Step();
		Host.SetTouches(Host.MakeTouch(0, centre, Vector2.zero, TouchPhase.Ended));
		Host.Step();
		Host.Run(1f);
		Assert.Equal(0f, slider.elements[0].transform.localPosition.x, 3);

		Drag(centre, -20f, 2, -100f);
		Host.Run(3f);
		Assert.Equal(2, slider.getSelectedIndex());
		Assert.Equal(0f, slider.elements[2].transform.localPosition.x, 3);
		Assert.Equal("enable", logs[2].Last);
		NoErrors();
	}

	[Fact]
	public void LoadScene_GoesToTheNextBuildIndexOrToTheStandAloneScene()
	{
		Fresh();
		Host.RegisterLevel("Loader", () => {
			GameObject loader = Scene.Make("Loader", typeof(LoadScene));
			loader.GetComponent<LoadScene>().loadNextScene = true;
			Scene.Activate(loader);
		});
		Host.RegisterLevel("MainMenu", () => { });
		Host.RegisterLevel("Level3", () => { });
		Application.LoadLevel("Loader");
		Host.Run(0.2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.False(RunStandAloneScene.jumpToLoader);

		LoadScene.standAloneScene = 2;
		Application.LoadLevel(0);
		Host.Run(0.2f);
		Assert.Equal("Level3", Application.loadedLevelName);
	}

	[Fact]
	public void SceneButtons_PlayAndBackFollowTheStateTheShopWasOpenedFrom()
	{
		Fresh();
		FadePrefab();
		Scene.MainCamera();
		Func<Type, string> tap = behaviour => {
			GameObject go = Scene.Activate(Button(behaviour.Name, Vector3.zero, behaviour));
			Host.Step();
			Scene.Tap(go);
			Host.Step();
			Scene.MainCamera();
			return Application.loadedLevelName;
		};
		CowboyGameController.ChangeState(GameStates.ONMENU);
		CowboyGameController.ChangeState(GameStates.SHOPING);
		Assert.Equal("SelectLevel", tap(typeof(ButtonPlayBehaviour)));
		CowboyGameController.ChangeState(GameStates.ONMAP);
		CowboyGameController.ChangeState(GameStates.SHOPING);
		Assert.Equal("TipLoading", tap(typeof(ButtonPlayBehaviour)));
		PlayerStatsController.SetNameLevelSelected("Level1");
		Assert.Equal("SelectLevel", tap(typeof(ButtonBackShopBehaviour)));
		Assert.Equal("SelectLevel", PlayerStatsController.GetNameLevelSelected());
		NoErrors();
	}
}
