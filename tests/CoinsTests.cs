// Coins, ads, rewards and gifts (jobs 17-21) and the rules they rest on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;
using S = StoreItens;

public class CoinsTests
{
	// A tappable object (inactive) with behaviour T.
	static T Btn<T>(string name, float x, float y, Transform parent) where T : Component
	{
		// Besides T, the object gets a collider, a mesh renderer and a Button. Callers set T's
		// fields before they activate the object, so Awake and OnEnable run on an already wired
		// object.
		GameObject go = Scene.Make(name, typeof(BoxCollider), typeof(MeshRenderer), typeof(Button), typeof(T));
		go.transform.position = new Vector3(x, y, 0);
		go.transform.parent = parent;
		return go.GetComponent<T>();
	}

	/// <summary>
	/// Only direct children are activated, in child index order. The builders call this before they
	/// activate the parent, so the children are already active in themselves when the parent goes
	/// live.
	/// </summary>
	static void ActivateChildren(Transform t) { for (int i = 0; i < t.GetChildCount(); i++) Scene.Activate(t.GetChild(i).gameObject); }

	// Each unset TextMesh or Renderer field gets an object of its own under parent.
	static void Fill(Transform parent, params Component[] cs)
	{
		// Reflection over the component's public fields finds each one that is null and typed
		// TextMesh or Renderer (or a Renderer subclass). Fields already set are left as they are.
		// With a null parent, as for the gift controller, the new objects sit at the scene root.
		foreach (Component c in cs)
			foreach (FieldInfo f in c.GetType().GetFields())
				if (f.GetValue(c) == null && (f.FieldType == typeof(TextMesh) || typeof(Renderer).IsAssignableFrom(f.FieldType))) {
					GameObject go = Scene.Make(f.Name, typeof(MeshRenderer));
					// A Renderer field takes the MeshRenderer itself. A TextMesh field also needs
					// its TextMesh added, since GetComponent below asks for the field's own type.
					if (f.FieldType == typeof(TextMesh)) go.AddComponent<TextMesh>();
					go.transform.parent = parent;
					f.SetValue(c, Scene.Activate(go).GetComponent(f.FieldType));
				}
	}

	/// <summary>
	/// The match is by substring, so a shorter text also counts longer messages. For example,
	/// "StoreKit: requesting product data" matches the full "... for 7 products" line as well as
	/// any later request.
	/// </summary>
	static int Count(string text) { return Host.Log.FindAll(l => l.Contains(text)).Count; }
	static string Id(StoreItens item) { return AppStoreItens.GetProductId(item); }
	static int Money() { return PlayerStatsController.GetMoneyAmount(); }
	static int Gold() { return PlayerStatsController.GetGoldAmount(); }
	static bool NoAds() { return PlayerStatsController.HaveNoAds(); }
	/// <summary>
	/// The text doubles as the assert message, so a failure names the log line that never appeared.
	/// </summary>
	static void Saw(string text) { Assert.True(Scene.Logged(text), text); }
	static void Alert(string text) { Saw("Etcetera: showing alert " + text); }
	static bool Ach(short id) { return AchievementManager.isAchievementUnlocked(id); }

	// The coin panel (ButtonAnimation): packs, controller, Get, Back; GetCash outside.
	class CoinShop { public ButtonAnimation panel; public GetCoinsController ctl; public ItemCoinBehaviour[] items; public GameObject get, back, cash; public Texture on = new Texture2D(), off = new Texture2D(); }

	/// <summary>
	/// Three packs land at x = -5, -2.5 and 0 on y = 2, with Get and Back below them. GetCash stays
	/// outside the panel at the root. Every pack shares the two textures s.on and s.off, and the
	/// tests compare them by reference to tell which pack is selected.
	/// </summary>
	static CoinShop BuildCoinShop(params StoreItens[] packs)
	{
		Scene.MainCamera();
		CoinShop s = new CoinShop();
		s.panel = Scene.Make("GetCoins", typeof(ButtonAnimation)).GetComponent<ButtonAnimation>();
		Transform panel = s.panel.transform;
		s.items = new ItemCoinBehaviour[packs.Length];
		for (int i = 0; i < packs.Length; i++) {
			ItemCoinBehaviour item = s.items[i] = Btn<ItemCoinBehaviour>("Pack" + i, -5 + 2.5f * i, 2, panel);
			Fill(item.transform, item);
			item.idItem = packs[i];
			item.textureIconItem = new Texture2D();
			item.slotSelected = s.on;
			item.slotNotSelected = s.off;
			item.descriptionItem = "Pack " + packs[i];
		}
		s.ctl = Scene.Make("Description", typeof(GetCoinsController)).GetComponent<GetCoinsController>();
		s.ctl.transform.parent = panel;
		Fill(s.ctl.transform, s.ctl);
		// The controller and the packs point at each other: itensCash lists every pack, and each
		// pack's getCoinsController is the controller.
		s.ctl.itensCash = s.items;
		foreach (ItemCoinBehaviour item in s.items) item.getCoinsController = s.ctl;
		ButtonGetBehaviour get = Btn<ButtonGetBehaviour>("Get", 0, -2, panel);
		get.getCoins = s.ctl;
		s.get = get.gameObject;
		ButtonBackGetCoinsBehaviour back = Btn<ButtonBackGetCoinsBehaviour>("Back", 3, -2, panel);
		// Back and GetCash drive the panel's ButtonAnimation, not the controller, while Get drives
		// the controller.
		back.getCoins = s.panel;
		s.back = back.gameObject;
		ButtonGetCashBehavior cash = Btn<ButtonGetCashBehavior>("GetCash", -3, -4, null);
		cash.getCoins = s.panel;
		// GetCash has no parent, so the panel's activation does not reach it and it is activated
		// on its own.
		s.cash = Scene.Activate(cash.gameObject);
		ActivateChildren(panel);
		Scene.Activate(panel.gameObject);
		return s;
	}

	static GameObject Listener<T>() { return Scene.Activate(Scene.Make(typeof(T).Name, typeof(T))); }
	/// <summary>
	/// One Host.Step follows the activation, so the listener has a frame behind it before any store
	/// event is fired.
	/// </summary>
	static GameObject Iab() { GameObject go = Listener<IABAndroidEventListener>(); Host.Step(); return go; }
	/// <summary>
	/// The inventory holds no purchases and one SKU whose productId is the item's id.
	/// </summary>
	static void Listed(StoreItens item) { GoogleIABManager.FireQueryInventorySucceeded(new List<GooglePurchase>(), new List<GoogleSkuInfo> { new GoogleSkuInfo { productId = Id(item) } }); }
	static void Consumed(string id) { GoogleIABManager.FireConsumePurchaseSucceeded(new GooglePurchase { productId = id }); }

	[Fact]
	public void Job17_CoinShop()
	{
		Scene.Fresh();
		CoinShop s = BuildCoinShop(S.INAPP_COINPKG1, S.INAPP_COINPKG5, S.INAPP_COINPKG6);
		// The first frame runs the scripts' Start, which the checks below depend on.
		Host.Step();
		// Start shows the first pack and asks for the products; the panel hides.
		Assert.Equal("1500", s.ctl.moneyTextSingle.text);
		Assert.Equal(1, Count("StoreKit: requesting product data for 7 products"));
		Assert.False(s.get.activeSelf);
		// The genuine-copy check stops the panel from opening.
		Scene.Tap(s.cash);
		Alert("Notification: Cannot connect to iTunes Store.");
		Assert.False(s.get.activeSelf);
		// Opened as for a genuine copy: the list is asked again.
		s.panel.ShowButton();
		Host.Run(10.5f);
		Assert.Equal(2, Count("StoreKit: requesting product data"));

		Scene.Tap(s.items[1].gameObject);
		// Tapping a pack sets this static to the tapped pack's product id, even though this test
		// creates no listener object.
		Assert.Equal(Id(S.INAPP_COINPKG5), IABAndroidEventListener.itemSelected);
		Assert.Equal("Pack INAPP_COINPKG5", s.ctl.descriptionItem.text);
		// A pack with both currencies shows each amount as four digits; gold 100 appears as
		// "0100". Both texts are checked in one tuple.
		Assert.Equal(("5000", "0100"), (s.ctl.moneyTextCompost.text, s.ctl.goldTextCompost.text));
		Assert.Same(s.on, s.items[1].renderer.material.mainTexture);
		// The store stand-in cannot pay: buying ends at the alert.
		Scene.Tap(s.get);
		Alert("Notification: Shop not available");
		Assert.False(Scene.Logged("StoreKit: purchasing"));
		Scene.Tap(s.back);
		Assert.False(s.get.activeSelf || s.items[0].gameObject.activeSelf);
		// World.Invoke logs each exception thrown by a script with its type's full name, so this
		// check fails on any script error during the test.
		Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
	}

	[Fact]
	public void CoinShop_PackLayouts_RetryStopsOnceListed_AdsFreePackHidesOnceOwned()
	{
		Scene.Fresh();
		Listener<IABAndroidEventListener>();
		CoinShop s = BuildCoinShop(S.INAPP_COINPKG3, S.INAPP_ADS_FREE, S.INAPP_COINPKG6);
		s.panel.ShowButton();
		Host.Step();
		// The pack with gold only uses the single layout, so gold shows as "0050" with the
		// gold-only icon. The money text and the compound icon stay hidden.
		Assert.Equal("0050", s.ctl.goldTextSingle.text);
		Assert.True(s.ctl.iconOnlyGold.enabled && s.ctl.goldTextSingle.renderer.enabled);
		Assert.False(s.ctl.moneyTextSingle.renderer.enabled || s.ctl.iconCompostGold.enabled);
		// The ads-free pack gives no coins: every amount hidden.
		Scene.Tap(s.items[1].gameObject);
		Assert.False(s.ctl.iconOnlyGold.enabled || s.ctl.goldTextSingle.renderer.enabled || s.ctl.moneyTextCompost.renderer.enabled);
		Scene.Tap(s.items[2].gameObject);
		// Tapping the same pack twice must still leave exactly one pack with the selected texture.
		Scene.Tap(s.items[2].gameObject);
		Assert.Single(s.items, i => i.renderer.material.mainTexture == s.on);
		Assert.Equal(("9000", "0300"), (s.ctl.moneyTextCompost.text, s.ctl.goldTextCompost.text));
		// Listed: no more asking; the editor cannot pay: no purchase, no Collector.
		Listed(S.INAPP_COINPKG6);
		Host.Run(25f);
		Assert.Equal(1, Count("StoreKit: requesting product data"));
		Scene.Tap(s.get);
		Saw("Shop not available");
		// No purchase happens, so the Collector achievement stays locked.
		Assert.False(Scene.Logged("StoreKit: purchasing") || Ach(AchievementList.Collector));

		Scene.Fresh();
		// Ads are marked removed before the shop is built, so the ads-free pack is already owned
		// when its scripts start.
		PlayerStatsController.SetNoAds();
		s = BuildCoinShop(S.INAPP_COINPKG1, S.INAPP_ADS_FREE);
		Host.Step();
		// Shown after its first hide: the pack that hid itself stays hidden.
		s.panel.ShowButton();
		Host.Step();
		Assert.False(s.items[1].gameObject.activeSelf);
		Assert.True(s.items[0].gameObject.activeSelf);
	}

	[Fact]
	public void Job18_PurchaseCredit()
	{
		Scene.Fresh();
		Iab();
		Assert.False(CowboyGameController.isProductOkLoaded());
		Listed(S.INAPP_COINPKG5);
		Assert.True(CowboyGameController.isProductOkLoaded());
		GoogleIABManager.FirePurchaseSucceeded(new GooglePurchase { productId = Id(S.INAPP_COINPKG5) });
		// Two seconds pass and nothing is paid, so the credit waits for the consume and not for
		// time.
		Host.Run(2f);
		// Bought, not yet consumed: nothing paid.
		Assert.Equal((0, 0, false), (Money(), Gold(), NoAds()));
		Consumed(Id(S.INAPP_COINPKG5));
		// The coin pack's purchase also removes ads; the loop test below expects NoAds true for
		// every id, an unknown one included.
		Assert.Equal((5000, 100, true), (Money(), Gold(), NoAds()));
		Alert("Purchase Successful: " + Id(S.INAPP_COINPKG5));
	}

	[Fact]
	public void Purchase_EachPackCreditsItsOwn_DebugBuildCreditsPack1()
	{
		// Entry i expects the amounts for the StoreItens value numbered i (for example, i = 5
		// expects 9000 money and 300 gold). Entry 7 is the unknown product, which pays nothing.
		int[] money = { 1500, 4000, 0, 0, 5000, 9000, 0, 0 }, gold = { 0, 0, 50, 150, 100, 300, 0, 0 };
		for (int i = 0; i < money.Length; i++) {
			string id = i < 7 ? Id((S)i) : "com.other.product";
			Scene.Fresh();
			Iab();
			Consumed(id);
			// The id is part of the compared tuple, so a failing assert shows which product paid
			// wrongly.
			Assert.Equal((id, money[i], gold[i], true), (id, Money(), Gold(), NoAds()));
		}
		Saw("No Product Avaliable: com.other.product");

		Scene.Fresh();
		// In the Debug category, consuming pack 6 pays the amounts asserted for entry 0 of the
		// loop above: 1500 money and no gold.
		PlatformManager.category = Category.Debug;
		Iab();
		Consumed(Id(S.INAPP_COINPKG6));
		Assert.Equal((1500, 0), (Money(), Gold()));
	}

	[Fact]
	public void Purchase_NothingPaidWithoutConsume_PaidOnceAcrossDisableAndLoad()
	{
		Scene.Fresh();
		GameObject listener = Iab();
		GoogleIABManager.FirePurchaseFailed("cancelled", 1);
		// A failed purchase and a failed consume pay nothing; the failed consume brings the
		// shop-unavailable alert.
		GoogleIABManager.FireConsumePurchaseFailed("error");
		Alert("Alert: The shop is not avaible at time");
		Assert.Equal((0, false), (Money(), NoAds()));
		// Disabled, it hears nothing; enabled again and kept over a load, it pays once.
		listener.SetActive(false);
		Consumed(Id(S.INAPP_COINPKG2));
		Assert.Equal(0, Money());
		listener.SetActive(true);
		Application.LoadLevel("Other");
		Host.Step();
		Consumed(Id(S.INAPP_COINPKG2));
		// The result is 4000 and not 8000, so the consume fired while the listener was disabled is
		// not credited later.
		Assert.Equal(4000, Money());
	}

	// The free money menu, opened here since ButtonFreeMoneyBehaviour removes itself (as written).
	static GameObject[] BuildFreeMoney()
	{
		Scene.MainCamera();
		Listener<EtceteraEventListenerIphone>();
		ButtonAnimation menu = Scene.Make("FreeMoney", typeof(ButtonAnimation)).GetComponent<ButtonAnimation>();
		// Four buttons sit 3 apart from x = -4.5 to 4.5. Their order Rate, Invite, Post, Back is
		// what the tests index as b[0] to b[3].
		Component[] b = { Btn<ButtonRateOnStoreBehaviour>("Rate", -4.5f, 0, menu.transform), Btn<ButtonInviteFriendsBehaviour>("Invite", -1.5f, 0, menu.transform),
			Btn<ButtonFacebookPostBehaviour>("Post", 1.5f, 0, menu.transform), Btn<ButtonFreeMoneyBack>("Back", 4.5f, 0, menu.transform) };
		foreach (Component c in b) Fill(c.transform, c);
		((ButtonFreeMoneyBack)b[3]).FreeMoneyMenu = menu;
		ActivateChildren(menu.transform);
		Scene.Activate(menu.gameObject);
		// The menu is shown and a frame run, so each test starts with the buttons open.
		menu.ShowButton();
		Host.Step();
		return Array.ConvertAll(b, c => c.gameObject);
	}

	static T Of<T>(GameObject go) where T : Component { return go.GetComponent<T>(); }

	[Fact]
	public void Job19_FreeMoney()
	{
		Scene.Fresh();
		GameObject[] b = BuildFreeMoney();
		Scene.Tap(b[0]);
		Saw("Etcetera: asking for review Please Rate ;)");
		Assert.Equal(0, Money());
		// Money changes only when the answer arrives: 0 before it, 1000 after.
		EtceteraManager.FireReviewPromptAnswered("Rate");
		Assert.Equal(1000, Money());
		Alert("Congratulations Cowboy!: You have earned 1000 cash.");
		Host.Step();
		// One frame after the reward, the rate button shows its OK sign in place of the money
		// sign.
		Assert.True(Of<ButtonRateOnStoreBehaviour>(b[0]).OKSign.enabled && !Of<ButtonRateOnStoreBehaviour>(b[0]).MoneySign.enabled);
		// A cancelled invite mail pays nothing; a sent one pays once.
		Scene.Tap(b[1]);
		Alert("Mail not available");
		EtceteraManager.FireMailComposerFinished("Cancelled");
		// This Sent follows the cancelled mail with no new tap, and money stays at 1000. The loop
		// below taps before each Sent, and the two sends together add only 1000.
		EtceteraManager.FireMailComposerFinished("Sent");
		Assert.Equal(1000, Money());
		for (int i = 0; i < 2; i++) {
			Scene.Tap(b[1]);
			EtceteraManager.FireMailComposerFinished("Sent");
		}
		Assert.Equal(2000, Money());
		// Not logged in: the post asks for a login and pays nothing.
		Scene.Tap(b[2]);
		// The requested Facebook action is left in this static as "post" while the login is asked
		// for.
		Assert.Equal("post", SocialNetworkingZalvedorUtils.fbAction);
		Saw("Facebook: loging in");
		Assert.False(Scene.Logged("Facebook: showing dialog"));
		Assert.Equal(2000, Money());
		Scene.Tap(b[3]);
		// Back closes the menu, which hides the buttons.
		Assert.False(b[0].activeSelf);
		Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
	}

	[Fact]
	public void FreeMoney_PaidOnlyAfterAsking_OnceEvenAfterRestart()
	{
		string file = Path.GetTempFileName();
		Scene.Fresh();
		Host.PlayerPrefsFile = file;
		GameObject[] b = BuildFreeMoney();
		// An answer nobody asked for pays nothing.
		EtceteraManager.FireReviewPromptAnswered("Rate");
		EtceteraManager.FireMailComposerFinished("Sent");
		Assert.Equal(0, Money());
		Scene.Tap(b[0]);
		EtceteraManager.FireReviewPromptAnswered("Rate");
		// A second answer to one tap pays nothing more, and a second tap with its answer adds
		// nothing either: the rating pays 1000 once.
		EtceteraManager.FireReviewPromptAnswered("Rate");
		Scene.Tap(b[0]);
		EtceteraManager.FireReviewPromptAnswered("Rate");
		Assert.Equal(1000, Money());
		// The post reward (an entry) pays once and unlocks achievement 44.
		ButtonFacebookPostBehaviour.Success();
		ButtonFacebookPostBehaviour.Success();
		Assert.Equal(2000, Money());
		Assert.True(Ach(44));

		// The prefs are saved to the temp file before the restart. After the rebuild, both OK
		// signs show and a new rating or post leaves money at 2000.
		PlayerPrefs.Save();
		Scene.Restart();
		b = BuildFreeMoney();
		Assert.True(Of<ButtonRateOnStoreBehaviour>(b[0]).OKSign.enabled && Of<ButtonFacebookPostBehaviour>(b[2]).OKSign.enabled);
		Scene.Tap(b[0]);
		EtceteraManager.FireReviewPromptAnswered("Rate");
		ButtonFacebookPostBehaviour.Success();
		Assert.Equal(2000, Money());
		Host.PlayerPrefsFile = null;
		File.Delete(file);
	}

	static AdColonyStarter BuildAdColony(int gold)
	{
		// Both scripts share one object, so the gold amount set on the listener belongs to the
		// same object as the zone id.
		GameObject ads = Scene.Make("AdColony", typeof(AdColonyStarter), typeof(AdColonyListener));
		Of<AdColonyStarter>(ads).zoneId = "zone1";
		Of<AdColonyListener>(ads).goldAmountGift = gold;
		return Of<AdColonyStarter>(Scene.Activate(ads));
	}

	static InterstitialAd BuildAdMob()
	{
		Scene.MainCamera();
		// Loading the "Shop" level logs "Building Shop", which the tests look for to confirm the
		// load happened.
		Host.RegisterLevel("Shop", () => Debug.Log("Building Shop"));
		GameObject mob = Scene.Activate(Scene.Make("AdMob", typeof(AdMobStarter), typeof(AdMobListener)));
		// The interstitial is read only after one frame has run on the new object.
		Host.Step();
		return Of<AdMobStarter>(mob).interstitial;
	}

	/// <summary>
	/// Each call makes and activates a new gift button. The object returned may already be
	/// inactive, because a gift made while no video is available hides itself.
	/// </summary>
	static GameObject VideoGift() { return Scene.Activate(Btn<AdColonyGift>("Gift", 0, 0, null).gameObject); }

	[Fact]
	public void Job20_AdRewards()
	{
		Scene.Fresh();
		InterstitialAd ad = BuildAdMob();
		BuildAdColony(10);
		Assert.False(VideoGift().activeSelf);
		AdColony.FireAdAvailabilityChange(true, "zone1");
		GameObject gift = VideoGift();
		Host.Step();
		Scene.Tap(gift);
		// A tapped gift hides itself while its video plays.
		Assert.False(gift.activeSelf);
		AdColony.FireVideoStarted();
		AdColony.FireVideoFinished(true);
		// The 10 gold is the goldAmountGift passed to BuildAdColony.
		Assert.Equal(10, Gold());
		Alert("Howdy Partner!: You Won 10 Gold.");

		ad.FireAdLoaded();
		FadeManager.FadeToLevelWithAds("Shop");
		Host.Run(1f);
		// One second after the fade, the level is still held while the ad shows, and IsLoaded
		// turns false.
		Assert.NotEqual("Shop", Application.loadedLevelName);
		Assert.False(ad.IsLoaded());
		ad.FireAdClosed();
		Host.Run(0.5f);
		Assert.Equal("Shop", Application.loadedLevelName);
		Saw("Building Shop");
	}

	[Fact]
	public void Ads_CloseWithoutHeldLevelOrNoAds_GoldOnlyOnVideoEndAndOnce()
	{
		Scene.Fresh();
		InterstitialAd ad = BuildAdMob();
		// A close with no level held loads nothing.
		ad.FireAdClosed();
		Host.Run(0.5f);
		Assert.False(Scene.Logged("Fading to level"));

		// Ads removed: a loaded ad is not shown.
		Scene.Fresh();
		PlayerStatsController.SetNoAds();
		ad = BuildAdMob();
		ad.FireAdLoaded();
		FadeManager.FadeToLevelWithAds("Shop");
		Host.Run(0.5f);
		// With ads removed, the level loads within half a second and the loaded ad stays unshown.
		Assert.Equal("Shop", Application.loadedLevelName);
		Assert.True(ad.IsLoaded());

		// Video gone before the tap: the gift stays; gold only when a video is shown to its end, once.
		Scene.Fresh();
		Scene.MainCamera();
		GameObject listener = BuildAdColony(25).gameObject;
		AdColony.FireAdAvailabilityChange(true, "zone1");
		GameObject gift = VideoGift();
		Host.Step();
		// Availability is withdrawn after the gift appeared, so the tap below leaves it in place.
		AdColony.FireAdAvailabilityChange(false, "zone1");
		Scene.Tap(gift);
		Assert.True(gift.activeSelf);
		AdColony.FireVideoStarted();
		// The V4VC result of 5 gold and an unfinished video both pay nothing.
		AdColony.FireV4VCResult(true, "gold", 5);
		AdColony.FireVideoFinished(false);
		Assert.Equal(0, Gold());
		listener.SetActive(false);
		listener.SetActive(true);
		Application.LoadLevel("Other");
		Host.Step();
		AdColony.FireVideoFinished(true);
		// The result is 25, the configured gift, and not 5 from the V4VC result. It is also not
		// 50, so disabling, enabling and loading a level do not make one event pay twice.
		Assert.Equal(25, Gold());
	}

	// Three locked hats, the gift button and menu, the window, three slots.
	class Gifts { public GameObject button, controller; public GameObject[] slots = new GameObject[3]; public GiftController ctl; public PropsBehaviour[] hats; }

	static PropsBehaviour[] Catalogue()
	{
		GameObject catalogue = Scene.Make("Props", typeof(PropsController));
		PropsBehaviour[] hats = new PropsBehaviour[3];
		for (int i = 0; i < 3; i++) {
			hats[i] = Scene.Make("Hat" + i, typeof(PropsBehaviour)).GetComponent<PropsBehaviour>();
			hats[i].propName = "Hat" + i;
			hats[i].type = PropType.PROP_HAT;
			hats[i].startLocked = true;
			hats[i].icon = new Texture2D();
			Host.Prefab(hats[i].gameObject);
		}
		// The hats are assigned before the catalogue is activated, so its scripts start with them
		// in place.
		catalogue.GetComponent<PropsController>().hats = hats;
		Scene.Activate(catalogue);
		return hats;
	}

	static Gifts BuildGifts(string title, params string[] names)
	{
		ZalvedorServerData data = new ZalvedorServerData();
		// With a null title, no "windowtitle" entry exists, and the controller falls back to
		// defaultTitle ("Gifts", as the second gift test asserts).
		if (title != null) data.strings["windowtitle"] = title;
		data.gifts.AddRange(names);
		// The data goes into the server's static field before the scene is built, and it stays
		// there for any later request.
		ZalvedorServer.SetData(data);
		Scene.MainCamera();
		Gifts g = new Gifts();
		g.hats = Catalogue();
		ButtonGiftBehaviour button = Btn<ButtonGiftBehaviour>("GiftButton", 4, 3, null);
		button.GiftMenu = Scene.Activate(Scene.Make("GiftMenu", typeof(ButtonAnimation))).GetComponent<ButtonAnimation>();
		g.button = Scene.Activate(button.gameObject);
		g.controller = Scene.Make("GiftController", typeof(GiftController));
		g.ctl = g.controller.GetComponent<GiftController>();
		g.ctl.defaultTitle = "Gifts";
		Fill(null, g.ctl);
		for (int i = 0; i < 3; i++) {
			// Slots start at x = -4, 0 and 4. The controller moves them to fit the gift count (one
			// gift goes to 0; two go to -2 and 2).
			GiftBehaviour gb = Btn<GiftBehaviour>("Gift" + i, -4 + 4 * i, 0, null);
			Fill(gb.transform, gb);
			gb.slotID = (GiftBehaviour.IDEnum)i;
			gb.slot = g.slots[i] = gb.gameObject;
			// The public fields buttonGift_1 to buttonGift_3 are set by name; i = 0 fills
			// buttonGift_1.
			typeof(GiftController).GetField("buttonGift_" + (i + 1)).SetValue(g.ctl, gb.gameObject);
		}
		// The controller is activated before the slots.
		Scene.Activate(g.controller);
		foreach (GameObject slot in g.slots) Scene.Activate(slot);
		return g;
	}

	[Fact]
	public void Job21_Gifts()
	{
		string file = Path.GetTempFileName();
		Scene.Fresh();
		Host.PlayerPrefsFile = file;
		Gifts g = BuildGifts("Free stuff!", "Hat2");
		Host.Step();
		// Not yet connected, the gift button goes; the window stays and fills the slots.
		Assert.False(g.button || !g.controller || g.slots[1] || g.slots[2]);
		Assert.True(ZalvedorServerManager.hasData);
		Assert.Equal("Free stuff!", g.ctl.windowTitle.text);
		Assert.Equal(Vector3.zero, g.slots[0].transform.position);
		Assert.Equal("Hat2", g.ctl.labelGift_1.text);
		Assert.Same(g.hats[2].icon, g.ctl.iconGift_1.material.mainTexture);
		GiftBehaviour gift = Of<GiftBehaviour>(g.slots[0]);
		Assert.False(gift.OKSign.enabled);
		GameObject again = Scene.Activate(Btn<ButtonGiftBehaviour>("Again", 4, 3, null).gameObject);
		Host.Step();
		// A gift button made after the data has arrived survives its frame.
		Assert.True(again);
		Scene.Tap(g.slots[0]);
		Assert.True(g.hats[2].isMine() && !g.hats[2].isLocked() && gift.OKSign.enabled);
		// Saved: after a restart the catalogue reads the gift back.
		Scene.Restart();
		PropsBehaviour[] hats = Catalogue();
		// After the restart, only the gifted hat is owned and unlocked, which the catalogue reads
		// from the saved prefs.
		Assert.True(hats[2].isMine() && !hats[2].isLocked());
		Assert.False(hats[1].isMine());
		Host.PlayerPrefsFile = null;
		File.Delete(file);
	}

	[Fact]
	public void Gifts_SlotsFollowTheGiftCount_OwnedShowsClaimed_NoDataRemovesAll()
	{
		Scene.Fresh();
		Gifts g = BuildGifts(null, "Hat0", "Hat1");
		Host.Step();
		Assert.Equal("Gifts", g.ctl.windowTitle.text);
		Assert.False(g.slots[2]);
		Assert.Equal((-2f, 2f), (g.slots[0].transform.position.x, g.slots[1].transform.position.x));
		Scene.Tap(g.slots[1]);
		Scene.Tap(g.slots[0]);
		// Two hats owned: achievement 9; the slot's children darken to a third, once.
		Assert.True(Ach(9));
		Scene.Tap(g.slots[0]);
		// The colour is compared to four decimal places. A second darkening on the repeated tap
		// would give 1/9 instead of 1/3.
		Assert.Equal(1f / 3f, g.slots[0].transform.GetChild(0).renderer.material.color.r, 4);

		// Owned before the window opens: shown as claimed; a name with no prop leaves its slot idle.
		Scene.Fresh();
		g = BuildGifts(null, "Hat0", "Hat1", "Nothing");
		// The hat is owned before the first frame opens the window.
		g.hats[1].HaveIt_Force();
		Host.Step();
		// The slot for "Nothing" names no prop, and tapping it must not throw.
		Scene.Tap(g.slots[2]);
		Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
		Assert.True(Of<GiftBehaviour>(g.slots[1]).OKSign.enabled && !Of<GiftBehaviour>(g.slots[0]).OKSign.enabled);

		// The server sent nothing: every slot removed.
		Scene.Fresh();
		g = BuildGifts(null);
		// The data is cleared after the scene is built but before its first frame, so the request
		// made in that frame gets null.
		ZalvedorServer.SetData(null);
		Host.Step();
		Assert.False(ZalvedorServerManager.hasData || g.slots[0] || g.slots[1] || g.slots[2]);
	}
}
