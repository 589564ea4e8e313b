// Start and menus: jobs 1-5, 9 and 10 of JOBS.md, then the rules they rest on.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests
{
	// The messages its object gets, in order.
	public class Heard : MonoBehaviour
	{
		/// <summary>
		/// Each handler appends its own name, so a test can compare the exact order in which the
		/// button sent its messages.
		/// </summary>
		public List<string> got = new List<string>();
		void OnTouchEnter() => got.Add("OnTouchEnter");
		void OnTap() => got.Add("OnTap");
		void OnTouchExit() => got.Add("OnTouchExit");
		/// <summary>
		/// Null when nothing has been heard yet, so a test can check Last before any touch without
		/// an index error.
		/// </summary>
		public string Last => got.Count == 0 ? null : got[got.Count - 1];
	}

	// An inactive object at a place, its first component set up.
	static GameObject Make<T>(string name, Vector3 at, Action<T> set, params Type[] more) where T : Component
	{
		// T goes first in the component list and the caller's extras come after it, so
		// GetComponent<T> below gets the component that the setter is meant for.
		GameObject go = Scene.Make(name, [typeof(T), .. more]);
		go.transform.position = at;
		set(go.GetComponent<T>());
		return go;
	}

	// An active button as the scenes have it: a box collider, a label child, T set up.
	static GameObject Button<T>(string name, float x, float y, Action<T> set = null, params Type[] more) where T : Component
	{
		// The collider is the Make<T> component, sized 2 by 1 by 0.2, so each of these buttons
		// spans two world units wide and one high around (x, y) at z 0.
		GameObject go = Make<BoxCollider>(name, new Vector3(x, y, 0), c => c.size = new Vector3(2, 1, 0.2f), [typeof(Button), typeof(T), .. more]);
		Child(go, name + "Label", typeof(TextMesh));
		set?.Invoke(go.GetComponent<T>());
		// Activation comes last, after the label child exists and T is set up, so the button's
		// components wake with their fields already filled.
		return Scene.Activate(go);
	}

	// A panel that ButtonAnimation shows and hides: collider and renderer on layer Button.
	static GameObject Panel(string name, Vector3 at, params Type[] more) => Make<BoxCollider>(name, at,
		c => { c.size = new Vector3(3, 2, 0.2f); c.gameObject.layer = LayerMask.NameToLayer("Button"); },
		[typeof(MeshRenderer), typeof(ButtonAnimation), .. more]);

	/// <summary>
	/// The child is placed at its parent's origin and activated on its own, which makes it active
	/// as soon as its parent is active.
	/// </summary>
	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = Scene.Make(name, components);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return Scene.Activate(go);
	}

	/// <summary>
	/// The camera sits 10 units back along z at its own x, so a button built at that x is centred
	/// in its view. Job2 builds its slider and message buttons at x 100 and 200 to match.
	/// </summary>
	static Camera Cam(float x, string tag = "Untagged", string layer = "Default") => Scene.Activate(Make<Camera>("Camera" + x,
		new Vector3(x, 0, -10), c => { c.gameObject.layer = LayerMask.NameToLayer(layer); c.tag = tag; })).GetComponent<Camera>();

	// Enter: moves in from "by" (and leaves back there); else leaves to "by". 1 s by TransitionTime.
	static void Element(GameObject go, bool enter, Vector3 by)
	{
		AnimatedElement e = go.GetComponent<AnimatedElement>();
		// leaveRevertEnter is set only for entering elements, which then leave back toward their
		// start offset. Elements that do not enter get the leave move instead.
		e.enterAnimateMoveEnabled = e.leaveRevertEnter = enter;
		e.leaveAnimateMoveEnabled = !enter;
		e.enterAnimateMoveRelative = e.leaveAnimateMoveRelative = true;
		// The offset is relative: an element at (0, 3, 0) entering by (0, 5, 0) starts at y 8, as
		// Job5 asserts after one frame.
		e.enterMoveFromPosition = e.leaveMoveToPosition = by;
		e.enterMoveEndTime = e.leaveMoveEndTime = 1f;
	}

	/// <summary>
	/// Tests that fade to a level register this first, so the fade has a FadeOut object with a
	/// GUITexture and a FadeScript to build.
	/// </summary>
	static void FadePrefab() => Host.RegisterPrefab("Fade/FadeOut", new GameObject("FadeOut", typeof(GUITexture), typeof(FadeScript)));

	/// <summary>
	/// The tests read index 0 as the music source and index 1 as the first effect source, so they
	/// depend on the order of the manager's sources.
	/// </summary>
	static AudioSource[] Audio() => GameObject.Find("AudioManager").GetComponents<AudioSource>();

	/// <summary>
	/// WorldToScreenPoint returns a Vector3, and its depth is dropped on conversion to Vector2. The
	/// main camera is used unless another one is given.
	/// </summary>
	static Vector2 At(GameObject go, Camera camera = null) => (camera ?? Camera.main).WorldToScreenPoint(go.transform.position);

	// One frame with finger 0 (moved by dx, dy) and a still finger 1 at those points in that phase.
	static void Touch(Vector2 at, TouchPhase phase, float dx = 0, float dy = 0, params Vector2[] more)
	{
		Host.SetTouches(Host.MakeTouch(0, at, new Vector2(dx, dy), phase));
		// When a second point is given, this call replaces the one above, so finger 0 then carries
		// no delta. The only caller that passes one (Job4) uses dx = dy = 0.
		if (more.Length > 0) Host.SetTouches(Host.MakeTouch(0, at, Vector2.zero, phase), Host.MakeTouch(1, more[0], Vector2.zero, phase));
		Host.Step();
	}

	// Finger 0 moved by dx pixels a frame (and 40 times that upwards when up), then lifted.
	static void Drag(Vector2 from, float dx, int steps, float releaseDx, bool up = false)
	{
		Touch(from, TouchPhase.Began);
		// The finger never leaves the from point; only the delta changes. With dx -30 and 8 steps,
		// 240 pixels of movement are reported before the release.
		for (int i = 0; i < steps; i++) Touch(from, TouchPhase.Moved, dx, up ? 40 * dx : 0);
		Touch(from, TouchPhase.Ended, releaseDx);
	}

	/// <summary>
	/// Any log line containing "Exception" or "Error" fails the test, including lines logged by
	/// earlier steps of the same test.
	/// </summary>
	static void NoErrors() => Assert.DoesNotContain(Host.Log, l => l.Contains("Exception") || l.Contains("Error"));

	/// <summary>
	/// The Loader level makes the seven listener and starter objects and a LoadScene that goes on
	/// to MainMenu. MainMenu and Shop each build the same BGMusic, so the music test can check that
	/// the song continues.
	/// </summary>
	[Fact]
	public void Job1_LoaderWakesTheManagersAndOpensTheMenuWithMusic()
	{
		Scene.Fresh();
		// 44100 × 60 samples at 44100 Hz makes a 60-second stereo clip, long enough that it cannot
		// end or loop during the test.
		AudioClip theme = AudioClip.Create("MenuTheme", 44100 * 60, 2, 44100, false);
		Host.RegisterLevel("Loader", () => {
			GameObject adMob = Scene.Make("AdMob", typeof(AdMobStarter), typeof(AdMobListener));
			// Aarki's and Flurry's behaviours do not keep themselves: they ride on a kept object.
			Child(adMob, "Aarki", typeof(AarkiEventListenerZalvedor));
			Child(adMob, "Flurry", typeof(FlurryAdsBehaviour));
			// The ad-service parent and the other objects are activated only after all are made,
			// so the kept children are already under their parent when it wakes.
			foreach (GameObject go in new[] { adMob, Make<LoadScene>("Loader", Vector3.zero, l => l.sceneToLoad = "MainMenu"),
				Scene.Make("AdColony", typeof(AdColonyStarter), typeof(AdColonyListener)),
				Scene.Make("IAB", typeof(IABAndroidEventListener)), Scene.Make("StoreKit", typeof(StoreKitEventListenerShop)),
				Scene.Make("Facebook", typeof(FacebookEventListenerZalvedor)) })
				Scene.Activate(go);
		});
		foreach (string level in new[] { "MainMenu", "Shop" })
			Host.RegisterLevel(level, () => {
				Scene.MainCamera();
				Scene.Activate(Make<BGMusicBehavior>("BGMusic", Vector3.zero, m => m.music = theme));
			});
		FadePrefab();

		Application.LoadLevel("Loader");
		// Three seconds covers the Loader's switch to MainMenu. Every behaviour type listed below
		// must still exist after that load.
		Host.Run(3f);

		Assert.Equal("MainMenu", Application.loadedLevelName);
		foreach (Type kept in new[] { typeof(AdMobListener), typeof(AdColonyListener), typeof(IABAndroidEventListener),
			typeof(StoreKitEventListenerShop), typeof(FacebookEventListenerZalvedor), typeof(AarkiEventListenerZalvedor),
			typeof(FlurryAdsBehaviour) })
			Assert.NotNull(Object.FindObjectOfType(kept));
		AudioSource song = Audio()[0];
		Assert.Same(theme, song.clip);
		Assert.True(song.isPlaying && song.loop);
		// The same song in the next level goes on where it was.
		FadeManager.FadeToLevel("Shop");
		Host.Run(0.5f);
		Assert.Equal("Shop", Application.loadedLevelName);
		// After 3 s in the menu and 0.5 s of fade, a time above 2 s shows that the Shop's BGMusic
		// did not restart the same clip from zero.
		Assert.True(song.isPlaying && song.time > 2f);
		NoErrors();
	}

	[Fact]
	public void Job2_ButtonsTakeTaps()
	{
		Scene.Fresh();
		Scene.MainCamera();
		// Two textures are kept by reference so that Assert.Same can tell which one is on the
		// material after Disable and Enable.
		Texture up = new Texture2D(), off = new Texture2D();
		GameObject ok = Button<Heard>("Ok", -3, 1, h => {
			h.renderer.material.mainTexture = up;
			h.GetComponent<Button>().disabledTexture = off;
			h.GetComponent<Button>().soundTap = AudioClip.Create("Tap", 4410, 1, 44100, false);
		}, typeof(MeshRenderer));
		// One frame lets the new button start before the first touch is sent.
		Host.Step();
		Touch(At(ok), TouchPhase.Began);
		// A single Began frame gives both the enter and the tap, in that order. The exit comes
		// only with the release below.
		Assert.Equal(new[] { "OnTouchEnter", "OnTap" }, ok.GetComponent<Heard>().got);
		// A pressed button shrinks to 0.98 of its width (checked to 4 decimals) and comes back to
		// exactly one on release.
		Assert.Equal(0.98f, ok.transform.localScale.x, 4);
		Assert.True(Audio()[1].isPlaying);
		Touch(At(ok), TouchPhase.Ended);
		Assert.Equal("OnTouchExit", ok.GetComponent<Heard>().Last);
		Assert.Equal(Vector3.one, ok.transform.localScale);

		// Disable swaps in disabledTexture and turns the collider off. Enable puts back the
		// texture that was there before.
		ok.GetComponent<Button>().Disable();
		Assert.Same(off, ok.renderer.material.mainTexture);
		Assert.False(ok.collider.enabled);
		ok.GetComponent<Button>().Enable();
		Assert.Same(up, ok.renderer.material.mainTexture);
		Assert.True(ok.collider.enabled);

		// ButtonSlider: the same through the camera tagged "Slider".
		Camera sliderCamera = Cam(100, "Slider");
		// Make leaves the slider inactive so its label child can be added before the object wakes.
		GameObject slid = Make<ButtonSlider>("Slid", new Vector3(100, 0, 0), b => { }, typeof(BoxCollider));
		Child(slid, "SlidLabel", typeof(TextMesh));
		Scene.Activate(slid);
		Host.Step();
		Touch(At(slid, sliderCamera), TouchPhase.Began);
		Assert.Equal(0.98f, slid.transform.localScale.x, 4);
		Touch(At(slid, sliderCamera), TouchPhase.Ended);
		Assert.Equal(Vector3.one, slid.transform.localScale);
		Touch(At(slid, sliderCamera), TouchPhase.Began);
		// Moving finger 0 to (240, 300) takes it off the slider, and the scale returns to one
		// without any Ended phase.
		Touch(new Vector2(240, 300), TouchPhase.Moved);
		Assert.Equal(Vector3.one, slid.transform.localScale);

		// HudMessageButton: its message on tap and while held, through the camera on layer Button.
		Camera hudCamera = Cam(200, layer: "Button");
		Heard cowboy = Scene.Activate(Scene.Make("Cowboy", typeof(Heard))).GetComponent<Heard>();
		GameObject fire = Make<HudMessageButton>("Fire", new Vector3(200, 0, 0), h => { h.target = cowboy.gameObject; h.message = "OnTap"; }, typeof(BoxCollider));
		Scene.Activate(fire);
		Host.Step();
		Touch(At(fire, hudCamera), TouchPhase.Began);
		// Began plus three Stationary frames are four frames in contact. The assertion expects
		// four OnTap messages, so the release adds none.
		for (int i = 0; i < 3; i++) Touch(At(fire, hudCamera), TouchPhase.Stationary);
		Touch(At(fire, hudCamera), TouchPhase.Ended);
		Assert.Equal(4, cowboy.got.FindAll(m => m == "OnTap").Count);
		NoErrors();
	}

	// A carousel of three ButtonSliders 10 apart under a slider collider on layer "Slider".
	static Camera sliderCamera;
	/// <summary>
	/// The helper sets the shared sliderCamera field on every call. Job2's local variable of the
	/// same name hides it inside that test.
	/// </summary>
	static SliderBehaviour Carousel(out Heard[] heard)
	{
		Scene.MainCamera();
		sliderCamera = Cam(0, "Slider");
		GameObject go = Make<BoxCollider>("Carousel", Vector3.zero, c => c.size = new Vector3(12, 4, 1), typeof(SliderBehaviour));
		go.layer = LayerMask.NameToLayer("Slider");
		heard = new Heard[3];
		// All three elements start at the carousel's origin as children. The assertions on their
		// localPosition come after SliderBehaviour has had a frame.
		for (int i = 0; i < 3; i++) heard[i] = Child(go, "Element" + i, typeof(Heard), typeof(BoxCollider), typeof(ButtonSlider)).GetComponent<Heard>();
		go.GetComponent<SliderBehaviour>().elements = Array.ConvertAll(heard, h => h.gameObject);
		Scene.Activate(go);
		Host.Step();
		return go.GetComponent<SliderBehaviour>();
	}

	[Fact]
	public void Job3_CarouselDragSnapsToTheNext()
	{
		Scene.Fresh();
		Heard[] heard;
		SliderBehaviour slider = Carousel(out heard);
		// Right after the build, only element 0, the selected one, has its collider on.
		Assert.Equal(new[] { true, false, false }, Array.ConvertAll(heard, h => h.collider.enabled));
		// About 9 world units to the left, released with a small fling.
		Drag(Camera.main.WorldToScreenPoint(Vector3.zero), -30f, 8, -10f);
		// -1 right after release: no element is selected while the carousel is still settling.
		Assert.Equal(-1, slider.getSelectedIndex());
		Host.Run(2f);
		Assert.Equal(1, slider.getSelectedIndex());
		// With element 1 centred, element 0 sits one 10-unit step to the left, so -10 to 3
		// decimals.
		Assert.Equal(-10f, slider.elements[0].transform.localPosition.x, 3);
		// The centred element is enabled and takes a tap; the others are disabled and do not.
		Assert.Equal(new[] { false, true, false }, Array.ConvertAll(heard, h => h.collider.enabled));
		// Both taps go through the slider camera, since the elements lie on the carousel seen by
		// it. A disabled collider gets no message.
		Scene.Tap(heard[2].gameObject, sliderCamera);
		Assert.Empty(heard[2].got);
		Scene.Tap(heard[1].gameObject, sliderCamera);
		Assert.Contains("OnTap", heard[1].got);
		NoErrors();
	}

	[Fact]
	public void Job4_ShopAndBackFadeAndASecondFadeIsIgnored()
	{
		Scene.Fresh();
		FadePrefab();
		Host.RegisterLevel("MainMenu", () => {
			Scene.MainCamera();
			Scene.Activate(Scene.Make("Menu", typeof(MenuController)));
			Button<ButtonShopBehaviour>("Shop", 3, -1);
			Button<LoadSceneButton>("Credits", -3, -1, l => l.nameScene = "Credits");
		});
		Host.RegisterLevel("Shop", () => {
			Scene.MainCamera();
			Button<ButtonBackShopBehaviour>("Back", -3, 2);
		});
		Application.LoadLevel("MainMenu");
		Host.Run(0.1f);

		// Both buttons let go in the same frame: the first fade wins.
		Vector2 shop = At(GameObject.Find("Shop")), credits = At(GameObject.Find("Credits"));
		// Finger 0 is on Shop and finger 1 is on Credits. Both begin and end in the same two
		// frames, so both buttons are released at once.
		Touch(shop, TouchPhase.Began, 0, 0, credits);
		Touch(shop, TouchPhase.Ended, 0, 0, credits);
		// The fade object exists right after the release. After one more frame the level has
		// loaded and it is gone.
		Assert.NotNull(Object.FindObjectOfType(typeof(FadeScript)));
		Host.Step();
		Assert.Equal("Shop", Application.loadedLevelName);
		// Exactly one "Fading" line: the Credits fade that follows in the same frame logs nothing.
		Assert.Equal(new[] { "Fading to level Shop" }, Host.Log.FindAll(l => l.StartsWith("Fading")));
		Assert.Null(Object.FindObjectOfType(typeof(FadeScript)));

		// Opened from the menu (ShopController.Start's state change), Back leads to the menu.
		CowboyGameController.ChangeState(GameStates.SHOPING);
		// The state change needs a frame before Back reads it. Back then leads to MainMenu rather
		// than to a map.
		Host.Step();
		Scene.Tap(GameObject.Find("Back"));
		Host.Step();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void Job5_MenuCameraSlidesToTheScreenAndElementsTween()
	{
		Scene.Fresh();
		// A 0.5 s TransitionTime gives the title's 1 s move a real length short enough that 0.5 s
		// of run brings it to rest.
		TransitionManager.TransitionTime = 0.5f;
		// The menu camera rides a straight path 10 units long, looking along a parallel one.
		GameObject go = Scene.MainCamera().gameObject;
		go.SetActive(false);
		CameraController camera = go.AddComponent<CameraController>();
		// Point i is placed at x = 5i, so points 0 to 2 span x 0 to 10. The move path is at z -10
		// and the look path at z 0.
		Func<float, int, Transform> point = (z, i) => { Transform t = new GameObject("P").transform; t.position = new Vector3(5 * i, 0, z); return t; };
		camera.movePath = new[] { point(-10, 0), point(-10, 1), point(-10, 2) };
		camera.lookPath = new[] { point(0, 0), point(0, 1), point(0, 2) };
		camera.lookTarget = point(0, 0);
		// The camera starts toward the spot at 0.2 of the path. The later check expects x between
		// 0.5 and 2, where 2 = 0.2 × 10.
		camera.lookInitialScreen = 0.2f;
		Scene.Activate(go);
		Scene.Activate(Scene.Make("Menu", typeof(MenuController)));
		GameObject options = Button<ButtonMenu>("Options", 0, -2, m => m.screenToGo = screenState.OPTIONSCREEN);
		GameObject title = Scene.Activate(Make<AnimatedElement>("Title", new Vector3(0, 3, 0), e => Element(e.gameObject, true, new Vector3(0, 5, 0))));
		Host.Step();
		// After one frame the title is at its start offset, 3 + 5 = 8 (one decimal). After 0.5 s
		// it is back at (0, 3, 0).
		Assert.Equal(8f, title.transform.position.y, 1);
		Host.Run(0.5f);
		Assert.Equal(new Vector3(0, 3, 0), title.transform.position);
		Assert.InRange(camera.transform.position.x, 0.5f, 2f);

		Scene.Tap(options);
		Host.Step();
		// One frame after the tap the transition has begun. 1.2 s later it has ended on the
		// options screen.
		Assert.True(camera.isTransition());
		Host.Run(1.2f);
		Assert.False(camera.isTransition());
		Assert.Equal(screenState.OPTIONSCREEN, camera.getCurrentScreenLook());
		// The options screen lies at 0.55 of the path, and 0.55 × 10 units puts the camera at x
		// 5.5.
		Assert.Equal(0.55f, camera.percentage);
		Assert.Equal(5.5f, camera.transform.position.x, 2);

		title.GetComponent<AnimatedElement>().LeaveAnimation();
		Host.Run(0.55f);
		// leaveRevertEnter sends the title back by its enter offset, from y 3 to 8, within 0.55 s.
		Assert.Equal(new Vector3(0, 8, 0), title.transform.position);
		// An eased end a rounding step off the target still ends the transition.
		camera.setNextLook(screenState.MAPSCREEN);
		camera.SendMessage("SlidePercentage", 0.55f + 1e-7f);
		Assert.False(camera.isTransition());
		NoErrors();
	}

	[Fact]
	public void Job9_HelpTipAndPopUpShowAndHide()
	{
		Scene.Fresh();
		Scene.MainCamera();
		// Help: the button shows the overlay, a tap on the overlay hides it.
		GameObject help = Make<BoxCollider>("Help", new Vector3(-4, -3, 0), c => c.gameObject.layer = LayerMask.NameToLayer("Button"),
			typeof(MeshRenderer), typeof(HelpBehaviour));
		// The page is a child of the help overlay, and the overlay counts as hidden only when the
		// page renderer is off too.
		Renderer page = Child(help, "Page", typeof(MeshRenderer)).renderer;
		Scene.Activate(help);
		GameObject helpButton = Button<ButtonHelpBehaviour>("HelpButton", -5, 3, h => h.helpInfo = help.GetComponent<HelpBehaviour>());

		// Tip: a prefab made once, shown by the locked item with its text, closed by a touch.
		GameObject tip = Panel("Tip", Vector3.zero, typeof(TipBehaviour));
		TipBehaviour tb = tip.GetComponent<TipBehaviour>();
		tb.textTip = Child(tip, "Text", typeof(TextMesh)).GetComponent<TextMesh>();
		tb.backGroundTip = Child(tip, "Background", typeof(MeshRenderer));
		tb.stars = Child(tip, "Stars", typeof(MeshRenderer));
		// The tip is registered as a prefab and never activated here. The TipBehaviour found below
		// is the one made for the locked item.
		Host.Prefab(tip);
		GameObject locked = Scene.Activate(Make<TipDisplayOnTouch>("Insane", new Vector3(5, 3, 0),
			t => { t.tipToShow = "Finish Hard first"; t.TipPrefab = tb; }, typeof(BoxCollider)));

		// Pop-up: shown by its opener, its close button hides it once its board has left.
		GameObject popUp = Panel("PopUp", new Vector3(5, -3, 0), typeof(PopUpCloseBehaviour));
		GameObject board = Child(popUp, "Board", typeof(AnimatedElement));
		Element(board, false, new Vector3(0, -10, 0));
		Scene.Activate(popUp);
		Host.Run(0.1f);

		// Hidden means the overlay renderer, the page and the collider are all off. A
		// still-enabled collider would go on catching taps.
		Func<bool> helpHidden = () => !help.renderer.enabled && !page.enabled && !help.collider.enabled;
		Assert.True(helpHidden());
		Scene.Tap(helpButton);
		Assert.True(help.renderer.enabled && page.enabled && help.collider.enabled);
		Scene.Tap(help);
		Assert.True(helpHidden());

		TipBehaviour shown = (TipBehaviour)Object.FindObjectOfType(typeof(TipBehaviour));
		Func<bool> tipShown = () => shown.collider.enabled && shown.textTip.gameObject.activeSelf && shown.backGroundTip.renderer.enabled;
		Assert.False(tipShown());
		Scene.Tap(locked);
		Assert.Equal("Finish Hard first", shown.textTip.text);
		// A locked item's tip shows its text and background but keeps the stars renderer off.
		Assert.True(tipShown() && !shown.stars.renderer.enabled);
		Scene.Tap(shown.gameObject);
		Assert.False(shown.collider.enabled || shown.backGroundTip.renderer.enabled);

		popUp.GetComponent<ButtonAnimation>().ShowButton();
		Host.Step();
		Assert.True(popUp.collider.enabled && board.activeSelf);
		Scene.Tap(popUp);
		// The close tap turns the collider off at once, but the board stays active while it
		// leaves.
		Assert.True(!popUp.collider.enabled && board.activeSelf);
		Host.Run(1f);
		// After 1 s the board's 1 s leave toward y -10 has ended. Only then are the board
		// deactivated and the panel's renderer turned off.
		Assert.False(board.activeSelf || popUp.renderer.enabled);
		NoErrors();
	}

	[Fact]
	public void Job10_MoviesAndBannerAddress()
	{
		Scene.Fresh();
		Scene.MainCamera();
		GameObject movie = Button<ButtonMovieBehaviour>("Movie", -3, 0, m => m.nameMovie = "intro.mp4");
		GameObject banner = Button<AcessGame>("Banner", 3, 0, a => a.urlAndroid = "market://more.games");
		Scene.Activate(Scene.Make("Intro", typeof(Cinematic)));
		Host.Step();
		// Cinematic plays its movie on its first frame without any tap; the movie button plays its
		// own nameMovie.
		Assert.True(Scene.Logged("PlayFullScreenMovie: cowboy_iphone.mp4"));
		Scene.Tap(movie);
		Assert.True(Scene.Logged("PlayFullScreenMovie: intro.mp4"));

		// Dragged along (as in a carousel) between touch and release: nothing opens.
		Vector2 at = At(banner);
		Touch(at, TouchPhase.Began);
		// The banner is moved 0.2 units while the finger stays down, so the release finds it
		// moved, and no OpenURL line is logged.
		banner.transform.position += new Vector3(0.2f, 0, 0);
		Touch(at, TouchPhase.Ended);
		Assert.False(Scene.Logged("OpenURL"));
		Scene.Tap(banner);
		Assert.True(Scene.Logged("OpenURL: market://more.games"));
		NoErrors();
	}

	[Fact]
	public void Touches_MouseIsFinger0AndSlidingMovesThePress()
	{
		Scene.Fresh();
		Scene.MainCamera();
		GameObject a = Button<Heard>("A", -3, 0), b = Button<Heard>("B", 3, 0);
		Host.Step();
		// Each call sets the mouse over the object's screen point, pressed or not, and runs one
		// frame.
		Action<GameObject, bool> mouse = (go, down) => { Host.SetMouse(At(go), down); Host.Step(); };
		mouse(a, true);
		Assert.Equal(0.98f, a.transform.localScale.x, 4);
		// Moving the held mouse from A onto B lets A go at once: A's scale returns to one before
		// the button is released.
		mouse(b, true);
		Assert.Equal(Vector3.one, a.transform.localScale);
		mouse(b, false);
		// A got a tap from the press that began on it. B got an enter and an exit but no tap,
		// since the press began elsewhere.
		Assert.Equal(new[] { "OnTouchEnter", "OnTap", "OnTouchExit" }, a.GetComponent<Heard>().got);
		Assert.Equal(new[] { "OnTouchEnter", "OnTouchExit" }, b.GetComponent<Heard>().got);

		// A finger pressed on B and moved off every button lets B go at once.
		Touch(At(b), TouchPhase.Began);
		// (240, 300) is off both buttons, so B gets its exit and normal scale on the Moved frame.
		Touch(new Vector2(240, 300), TouchPhase.Moved);
		Assert.Equal("OnTouchExit", b.GetComponent<Heard>().Last);
		Assert.Equal(Vector3.one, b.transform.localScale);
	}

	[Fact]
	public void ButtonAnimation_ReshowEntersFromRestAndWinsOverALeave()
	{
		Scene.Fresh();
		Scene.MainCamera();
		GameObject panel = Panel("Panel", Vector3.zero);
		GameObject board = Child(panel, "Board", typeof(AnimatedElement));
		Element(board, true, new Vector3(0, 5, 0));
		Scene.Activate(panel);
		Host.Run(0.1f);
		// After 0.1 s the panel is hidden: the board is inactive and the collider is off before
		// any ShowButton.
		Assert.False(board.activeSelf || panel.collider.enabled);

		ButtonAnimation animation = panel.GetComponent<ButtonAnimation>();
		animation.ShowButton();
		Host.Step();
		Assert.True(board.activeSelf && panel.collider.enabled);
		// One frame after ShowButton the board has only just started from its +5 offset, so y is
		// between 4 and 5.
		Assert.InRange(board.transform.position.y, 4f, 5f);
		Host.Run(1f);
		Assert.Equal(Vector3.zero, board.transform.position);

		animation.HideButton();
		Host.Run(0.5f);
		// ShowButton comes 0.5 s into a 1 s leave. The board jumps back near its +5 start rather
		// than entering from mid-leave.
		animation.ShowButton();
		Host.Step();
		Assert.InRange(board.transform.position.y, 4f, 5f);
		Host.Run(1.5f);
		// After 1.5 s the show has outlasted the cut-short leave: board, renderer and collider are
		// all on, and the board is at rest.
		Assert.True(board.activeSelf && panel.renderer.enabled && panel.collider.enabled);
		Assert.Equal(Vector3.zero, board.transform.position);
	}

	[Fact]
	public void Carousel_EdgeStretchesBackSwipeUpDoesNotScrollFlingStopsOnLast()
	{
		Scene.Fresh();
		Heard[] heard;
		SliderBehaviour slider = Carousel(out heard);
		Vector2 centre = Camera.main.WorldToScreenPoint(Vector3.zero);
		// 4 steps of +30 pull the first element 120 pixels to the right, past the left end, with
		// no fling.
		Drag(centre, 30f, 4, 0f);
		Host.Step();
		// One frame after release, element 0 is still more than 0.5 units right of centre. The run
		// after the next drag lets it return.
		Assert.True(slider.elements[0].transform.localPosition.x > 0.5f);
		// With up set, dy = 40 × -150 = -6000 pixels against -150 sideways. This mostly vertical
		// swipe must leave element 0 at 0.
		Drag(centre, -150f, 1, 0f, true);
		Host.Run(1.5f);
		Assert.Equal(0f, slider.elements[0].transform.localPosition.x, 2);

		// A short drag of 2 × -20 pixels with a -100 release fling is enough to pass element 1. It
		// stops on element 2, the last.
		Drag(centre, -20f, 2, -100f);
		Host.Run(3f);
		Assert.Equal(2, slider.getSelectedIndex());
		Assert.Equal(0f, slider.elements[2].transform.localPosition.x, 3);
		Assert.True(heard[2].collider.enabled && !heard[1].collider.enabled);
		NoErrors();
	}

	[Fact]
	public void SceneButtons_PlayAndBackFollowTheLastState()
	{
		Scene.Fresh();
		FadePrefab();
		Scene.MainCamera();
		Func<Type, string> tap = behaviour => {
			// Heard is the Button's T and the behaviour under test comes as the extra type, so
			// each call builds a fresh button named after that behaviour.
			GameObject go = Button<Heard>(behaviour.Name, 0, 0, null, behaviour);
			Host.Step();
			Scene.Tap(go);
			Host.Step();
			// The main camera is made again after the load, before the next Button is built and
			// tapped.
			Scene.MainCamera();
			return Application.loadedLevelName;
		};
		// The state before SHOPING decides where Play goes: from the menu to SelectLevel, from the
		// map to TipLoading.
		CowboyGameController.ChangeState(GameStates.ONMENU);
		CowboyGameController.ChangeState(GameStates.SHOPING);
		Assert.Equal("SelectLevel", tap(typeof(ButtonPlayBehaviour)));
		CowboyGameController.ChangeState(GameStates.ONMAP);
		CowboyGameController.ChangeState(GameStates.SHOPING);
		Assert.Equal("TipLoading", tap(typeof(ButtonPlayBehaviour)));
		PlayerStatsController.SetNameLevelSelected("Level1");
		// Back from the shop leads to SelectLevel and also makes "SelectLevel" the selected level
		// name.
		Assert.Equal("SelectLevel", tap(typeof(ButtonBackShopBehaviour)));
		Assert.Equal("SelectLevel", PlayerStatsController.GetNameLevelSelected());
		// Menu, Retry (to the shop, as its comment says) and Map, each to its level; Map also names it selected.
		PlayerStatsController.SetNameLevelSelected("Level1");
		foreach (var (button, level) in new[] { (typeof(ButtonMenuBehaviour), "MainMenu"), (typeof(ButtonRetryBehaviour), "Shop"), (typeof(ButtonMapBehaviour), "SelectLevel") })
			Assert.Equal(level, tap(button));
		Assert.Equal("SelectLevel", PlayerStatsController.GetNameLevelSelected());
		// Six fades: two Play taps, one Back and the three buttons in the loop, one "Fading" line
		// each.
		Assert.Equal(6, Host.Log.FindAll(l => l.StartsWith("Fading")).Count);
		NoErrors();
	}
}
