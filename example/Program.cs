// The start: plays the engine's part and no more. It says how the "Loader" and "MainMenu" levels are
// built (scenes are not written), loads the first one, steps frames, turns the button names given on
// the command line into taps at those buttons, the log printed as it goes.
// Usage: dotnet run --project example -- [Music] [SFX] [Play] [Shop]
// PlayerPrefs are kept in the file named by UNITY_PLAYERPREFS_FILE, else in example.playerprefs.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Host.PlayerPrefsFile = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS_FILE") ?? "example.playerprefs";
		Host.Reset();
		Host.RegisterLevel("Loader", BuildLoader);
		Host.RegisterLevel("MainMenu", BuildMainMenu);
		GameObject fade = new GameObject("FadeOut", typeof(GUITexture), typeof(FadeScript));
		Host.RegisterPrefab("Fade/FadeOut", fade);

		Application.LoadLevel("Loader");
		Host.Run(3f);
		ShowLabel("Music");
		ShowLabel("SFX");
		foreach (string name in args)
		{
			GameObject button = GameObject.Find(name);
			if (button == null)
			{
				Debug.LogError("No button named " + name + " in " + Application.loadedLevelName);
				continue;
			}
			Debug.Log("Tap " + name);
			Host.Tap(Camera.main.WorldToScreenPoint(button.transform.position));
			ShowLabel(name);
			Host.Run(2f);
		}
		// Unity writes PlayerPrefs when the application quits.
		PlayerPrefs.Save();
		Debug.Log("Level " + Application.loadedLevelName + "; GameMode saved: " + PlayerPrefs.GetString("GameMode", "(none)"));
		return 0;
	}

	static void ShowLabel(string name)
	{
		GameObject button = GameObject.Find(name);
		TextMesh label = button == null ? null : button.GetComponentInChildren<TextMesh>();
		if (label != null && !string.IsNullOrEmpty(label.text))
		{
			Debug.Log(name + " shows \"" + label.text + "\"");
		}
	}

	static GameObject Make(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		foreach (Type type in components)
		{
			go.AddComponent(type);
		}
		return go;
	}

	static void BuildLoader()
	{
		Debug.Log("Building Loader");
		GameObject loader = Make("Loader", typeof(LoadScene));
		loader.GetComponent<LoadScene>().sceneToLoad = "MainMenu";
		GameObject adMob = Make("AdMob", typeof(AdMobStarter), typeof(AdMobListener));
		GameObject adColony = Make("AdColony", typeof(AdColonyStarter), typeof(AdColonyListener));
		adColony.GetComponent<AdColonyListener>().goldAmountGift = 10;
		GameObject[] all = {
			loader, adMob, adColony,
			Make("IABAndroidEventListener", typeof(IABAndroidEventListener)),
			Make("StoreKitEventListenerShop", typeof(StoreKitEventListenerShop)),
			// Aarki's and Flurry's scripts do not keep their objects: they sit on a kept one.
			Make("FacebookEventListenerZalvedor", typeof(FacebookEventListenerZalvedor), typeof(AarkiEventListenerZalvedor), typeof(FlurryAdsBehaviour)),
			Make("EtceteraEventListenerIphone", typeof(EtceteraEventListenerIphone)),
			Make("ChartBoost", typeof(ChartBoostStarter)),
		};
		foreach (GameObject go in all)
		{
			go.SetActive(true);
		}
	}

	static void BuildMainMenu()
	{
		Debug.Log("Building MainMenu");
		GameObject camera = Make("Main Camera", typeof(Camera));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		camera.SetActive(true);

		GameObject music = Make("BGMusic", typeof(BGMusicBehavior));
		music.GetComponent<BGMusicBehavior>().music = AudioClip.Create("MenuTheme", 44100 * 60, 2, 44100, false);
		music.SetActive(true);

		MakeButton("Music", new Vector3(-3, 1, 0), typeof(ButtonMusicBehaviour));
		MakeButton("SFX", new Vector3(3, 1, 0), typeof(ButtonSFXBehaviour));
		MakeButton("Play", new Vector3(-3, -1, 0), typeof(ButtonPlay));
		MakeButton("Shop", new Vector3(3, -1, 0), typeof(ButtonShopBehaviour));
	}

	static void MakeButton(string name, Vector3 position, Type behaviour)
	{
		GameObject button = Make(name, typeof(BoxCollider), typeof(Button), behaviour);
		button.transform.position = position;
		button.GetComponent<BoxCollider>().size = new Vector3(2, 1, 0.2f);
		GameObject label = Make(name + "Label", typeof(TextMesh));
		label.transform.parent = button.transform;
		label.transform.localPosition = Vector3.zero;
		label.SetActive(true);
		button.SetActive(true);
	}
}
