// Coins, ads, rewards and gifts (jobs 17-21) and the rules they rest on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class CoinsTests
{
	// Scene.Restart sets the statics to their defaults, but on this runtime a type initializer that has
	// run once is not run again by TypeInitializer.Invoke, so the statics' initial values are lost
	// (AppStoreItens' ids, AdColony's zones...). These run the same initializers by a direct call.
	static void Fresh() { Scene.Fresh(); RunInitializers(); }
	static void Restart() { Scene.Restart(); RunInitializers(); }

	static void RunInitializers()
	{
		List<Type> types = new List<Type>(typeof(Button).Assembly.GetTypes());
		types.AddRange(Array.FindAll(typeof(Host).Assembly.GetTypes(), t => t.Namespace == null || !t.Namespace.StartsWith("UnityEngine")));
		foreach (Type type in types) {
			if (type.IsGenericTypeDefinition || type.Name.StartsWith("<") || type.TypeInitializer == null) continue;
			DynamicMethod call = new DynamicMethod("cctor", null, Type.EmptyTypes, typeof(CoinsTests).Module, true);
			ILGenerator il = call.GetILGenerator();
			il.Emit(OpCodes.Call, type.TypeInitializer);
			il.Emit(OpCodes.Ret);
			call.Invoke(null, null);
		}
	}

	// A tappable scene object (inactive): collider, renderer, Button and the given behaviours.
	static GameObject Btn(string name, float x, float y, Transform parent, params Type[] types)
	{
		GameObject go = Scene.Make(name, typeof(BoxCollider), typeof(MeshRenderer), typeof(Button));
		foreach (Type t in types) go.AddComponent(t);
		go.transform.position = new Vector3(x, y, 0);
		go.transform.parent = parent;
		return go;
	}

	static Renderer Rend(string name, Transform parent)
	{
		GameObject go = Scene.Make(name, typeof(MeshRenderer));
		go.transform.parent = parent;
		return Scene.Activate(go).renderer;
	}

	static TextMesh Text(string name, Transform parent)
	{
		GameObject go = Scene.Make(name, typeof(MeshRenderer), typeof(TextMesh));
		go.transform.parent = parent;
		return Scene.Activate(go).GetComponent<TextMesh>();
	}

	static int Count(string text)
	{
		return Host.Log.FindAll(l => l.Contains(text)).Count;
	}

	static string Id(StoreItens item)
	{
		return AppStoreItens.GetProductId(item);
	}

	// The coin panel: a ButtonAnimation with the packs, the controller, Get and Back in it; GetCash outside.
	class CoinShop { public ButtonAnimation panel; public GetCoinsController ctl; public ItemCoinBehaviour[] items; public GameObject get, back, cash; public Texture on = new Texture2D(), off = new Texture2D(); }

	static CoinShop BuildCoinShop(params StoreItens[] packs)
	{
		Scene.MainCamera();
		CoinShop s = new CoinShop();
		GameObject panel = Scene.Make("GetCoins", typeof(ButtonAnimation));
		s.panel = panel.GetComponent<ButtonAnimation>();
		s.items = new ItemCoinBehaviour[packs.Length];
		List<GameObject> children = new List<GameObject>();
		for (int i = 0; i < packs.Length; i++) {
			GameObject slot = Btn("Pack" + i, -5 + 2.5f * i, 2, panel.transform, typeof(ItemCoinBehaviour));
			ItemCoinBehaviour item = s.items[i] = slot.GetComponent<ItemCoinBehaviour>();
			item.idItem = packs[i];
			item.iconItem = Rend("Icon" + i, slot.transform);
			item.textureIconItem = new Texture2D();
			item.slotSelected = s.on;
			item.slotNotSelected = s.off;
			item.descriptionItem = "Pack " + packs[i];
			children.Add(slot);
		}
		GameObject desc = Scene.Make("Description", typeof(GetCoinsController));
		desc.transform.parent = panel.transform;
		GetCoinsController c = s.ctl = desc.GetComponent<GetCoinsController>();
		c.itensCash = s.items;
		c.iconItemSelected = Rend("Selected", desc.transform);
		c.descriptionItem = Text("Desc", desc.transform);
		c.goldTextSingle = Text("GoldS", desc.transform);
		c.moneyTextSingle = Text("MoneyS", desc.transform);
		c.goldTextCompost = Text("GoldC", desc.transform);
		c.moneyTextCompost = Text("MoneyC", desc.transform);
		c.iconOnlyGold = Rend("IconGold", desc.transform);
		c.iconOnlyMoney = Rend("IconMoney", desc.transform);
		c.iconCompostMoney = Rend("IconCMoney", desc.transform);
		c.iconCompostGold = Rend("IconCGold", desc.transform);
		foreach (ItemCoinBehaviour item in s.items) item.getCoinsController = c;
		children.Add(desc);
		s.get = Btn("Get", 0, -2, panel.transform, typeof(ButtonGetBehaviour));
		s.get.GetComponent<ButtonGetBehaviour>().getCoins = c;
		s.back = Btn("Back", 3, -2, panel.transform, typeof(ButtonBackGetCoinsBehaviour));
		s.back.GetComponent<ButtonBackGetCoinsBehaviour>().getCoins = s.panel;
		children.Add(s.get);
		children.Add(s.back);
		s.cash = Btn("GetCash", -3, -4, null, typeof(ButtonGetCashBehavior));
		s.cash.GetComponent<ButtonGetCashBehavior>().getCoins = s.panel;
		foreach (GameObject go in children) Scene.Activate(go);
		Scene.Activate(panel);
		Scene.Activate(s.cash);
		return s;
	}

	static GameObject Listener<T>()
	{
		return Scene.Activate(Scene.Make(typeof(T).Name, typeof(T)));
	}

	[Fact]
	public void Job17_CoinShop()
	{
		Fresh();
		CoinShop s = BuildCoinShop(StoreItens.INAPP_COINPKG1, StoreItens.INAPP_COINPKG5, StoreItens.INAPP_COINPKG6);
		Host.Step();
		// Start describes the first pack and asks the store for the products; the panel is hidden.
		Assert.Same(s.items[0], s.ctl.selectedItem);
		Assert.Equal("1500", s.ctl.moneyTextSingle.text);
		Assert.Same(s.on, s.items[0].renderer.material.mainTexture);
		Assert.Equal(1, Count("StoreKit: requesting product data for 7 products"));
		Assert.False(s.get.activeSelf);

		// The genuine-copy check stops the panel from opening.
		Scene.Tap(s.cash);
		Assert.True(Scene.Logged("Etcetera: showing alert Notification: Cannot connect to iTunes Store."));
		Assert.False(s.get.activeSelf);

		// Opened as a genuine copy would (the stand-in vouches for none): the list is asked again.
		s.panel.ShowButton();
		Host.Run(10.5f);
		Assert.Equal(2, Count("StoreKit: requesting product data"));

		Scene.Tap(s.items[1].gameObject);
		Assert.Same(s.items[1], s.ctl.selectedItem);
		Assert.Equal(Id(StoreItens.INAPP_COINPKG5), IABAndroidEventListener.itemSelected);
		Assert.Equal("Pack INAPP_COINPKG5", s.ctl.descriptionItem.text);
		Assert.Equal("5000", s.ctl.moneyTextCompost.text);
		Assert.Equal("0100", s.ctl.goldTextCompost.text);
		Assert.True(s.ctl.iconCompostGold.enabled && !s.ctl.iconOnlyMoney.enabled);
		Assert.Same(s.off, s.items[0].renderer.material.mainTexture);
		Assert.Same(s.on, s.items[1].renderer.material.mainTexture);

		// The store stand-in cannot pay: buying ends at the alert.
		Scene.Tap(s.get);
		Assert.True(Scene.Logged("Etcetera: showing alert Notification: Shop not available"));
		Assert.False(Scene.Logged("StoreKit: purchasing"));
		Assert.Equal(0, PlayerStatsController.GetMoneyAmount());

		Scene.Tap(s.back);
		Assert.False(s.get.activeSelf);
		Assert.False(s.items[0].gameObject.activeSelf);
		Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
	}

	[Fact]
	public void CoinShop_PackLayoutsAndAdsFreePack()
	{
		Fresh();
		CoinShop s = BuildCoinShop(StoreItens.INAPP_COINPKG3, StoreItens.INAPP_ADS_FREE, StoreItens.INAPP_COINPKG2);
		s.panel.ShowButton();
		Host.Step();
		// Gold only: padded to four digits, single layout.
		Assert.Equal("0050", s.ctl.goldTextSingle.text);
		Assert.True(s.ctl.iconOnlyGold.enabled && s.ctl.goldTextSingle.renderer.enabled);
		Assert.False(s.ctl.moneyTextSingle.renderer.enabled || s.ctl.iconCompostGold.enabled);
		// The ads-free pack gives no coins: every amount hidden.
		Scene.Tap(s.items[1].gameObject);
		Assert.False(s.ctl.iconOnlyGold.enabled || s.ctl.goldTextSingle.renderer.enabled || s.ctl.moneyTextCompost.renderer.enabled);
		Assert.Equal(Id(StoreItens.INAPP_ADS_FREE), IABAndroidEventListener.itemSelected);
		// Selecting again keeps exactly one slot marked.
		Scene.Tap(s.items[2].gameObject);
		Scene.Tap(s.items[2].gameObject);
		Assert.Equal(1, Array.FindAll(s.items, i => i.renderer.material.mainTexture == s.on).Length);
		Assert.Equal("4000", s.ctl.moneyTextSingle.text);

		// Once ads are removed the ads-free pack hides itself.
		Fresh();
		PlayerStatsController.SetNoAds();
		s = BuildCoinShop(StoreItens.INAPP_COINPKG1, StoreItens.INAPP_ADS_FREE);
		s.panel.ShowButton();
		Host.Step();
		Assert.False(s.items[1].gameObject.activeSelf);
		Assert.True(s.items[0].gameObject.activeSelf);
	}

	[Fact]
	public void CoinShop_BuyingNeedsPaymentsAndProducts_RetryStopsOnceListed()
	{
		Fresh();
		Listener<IABAndroidEventListener>();
		CoinShop s = BuildCoinShop(StoreItens.INAPP_COINPKG6);
		s.panel.ShowButton();
		Host.Step();
		GoogleIABManager.FireQueryInventorySucceeded(new List<GooglePurchase>(), new List<GoogleSkuInfo> { new GoogleSkuInfo { productId = Id(StoreItens.INAPP_COINPKG6) } });
		Host.Run(25f);
		Assert.Equal(1, Count("StoreKit: requesting product data"));
		// Products listed, but the editor cannot make payments: no purchase, no Collector.
		Scene.Tap(s.get);
		Assert.True(Scene.Logged("Shop not available"));
		Assert.False(Scene.Logged("StoreKit: purchasing"));
		Assert.False(AchievementManager.isAchievementUnlocked(AchievementList.Collector));
	}

	[Fact]
	public void Job18_PurchaseCredit()
	{
		Fresh();
		Listener<IABAndroidEventListener>();
		Host.Step();
		Assert.False(CowboyGameController.isProductOkLoaded());
		GoogleIABManager.FireQueryInventorySucceeded(new List<GooglePurchase>(), new List<GoogleSkuInfo> { new GoogleSkuInfo { productId = Id(StoreItens.INAPP_COINPKG5) } });
		Assert.True(CowboyGameController.isProductOkLoaded());

		GooglePurchase purchase = new GooglePurchase { productId = Id(StoreItens.INAPP_COINPKG5) };
		GoogleIABManager.FirePurchaseSucceeded(purchase);
		Host.Run(2f);
		// Bought but not consumed: nothing is paid yet.
		Assert.Equal(0, PlayerStatsController.GetMoneyAmount());
		Assert.False(PlayerStatsController.HaveNoAds());

		GoogleIABManager.FireConsumePurchaseSucceeded(purchase);
		Assert.Equal(5000, PlayerStatsController.GetMoneyAmount());
		Assert.Equal(100, PlayerStatsController.GetGoldAmount());
		Assert.True(PlayerStatsController.HaveNoAds());
		Assert.True(Scene.Logged("Etcetera: showing alert Purchase Successful: " + Id(StoreItens.INAPP_COINPKG5)));
	}

	[Fact]
	public void Purchase_EachPackCreditsItsOwnAmounts_DebugBuildCreditsPack1()
	{
		var cases = new (string id, int money, int gold)[] {
			(Id(StoreItens.INAPP_COINPKG1), 1500, 0), (Id(StoreItens.INAPP_COINPKG2), 4000, 0),
			(Id(StoreItens.INAPP_COINPKG3), 0, 50), (Id(StoreItens.INAPP_COINPKG4), 0, 150),
			(Id(StoreItens.INAPP_COINPKG5), 5000, 100), (Id(StoreItens.INAPP_COINPKG6), 9000, 300),
			(Id(StoreItens.INAPP_ADS_FREE), 0, 0), ("com.other.product", 0, 0) };
		foreach (var c in cases) {
			Fresh();
			Listener<IABAndroidEventListener>();
			Host.Step();
			GoogleIABManager.FireConsumePurchaseSucceeded(new GooglePurchase { productId = c.id });
			Assert.Equal((c.id, c.money, c.gold), (c.id, PlayerStatsController.GetMoneyAmount(), PlayerStatsController.GetGoldAmount()));
			Assert.True(PlayerStatsController.HaveNoAds());
		}
		Assert.True(Scene.Logged("No Product Avaliable: com.other.product"));

		Fresh();
		PlatformManager.category = Category.Debug;
		Listener<IABAndroidEventListener>();
		Host.Step();
		GoogleIABManager.FireConsumePurchaseSucceeded(new GooglePurchase { productId = Id(StoreItens.INAPP_COINPKG6) });
		Assert.Equal(1500, PlayerStatsController.GetMoneyAmount());
		Assert.Equal(0, PlayerStatsController.GetGoldAmount());
	}

	[Fact]
	public void Purchase_NothingPaidWithoutConsume_PaidOnceAcrossDisableAndLoad()
	{
		Fresh();
		GameObject listener = Listener<IABAndroidEventListener>();
		Host.Step();
		GooglePurchase p = new GooglePurchase { productId = Id(StoreItens.INAPP_COINPKG2) };
		GoogleIABManager.FirePurchaseFailed("cancelled", 1);
		GoogleIABManager.FireConsumePurchaseFailed("error");
		Assert.True(Scene.Logged("Etcetera: showing alert Alert: The shop is not avaible at time"));
		Assert.Equal(0, PlayerStatsController.GetMoneyAmount());
		Assert.False(PlayerStatsController.HaveNoAds());

		// A disabled listener hears nothing; enabled again and kept over a level load it pays once.
		listener.SetActive(false);
		GoogleIABManager.FireConsumePurchaseSucceeded(p);
		Assert.Equal(0, PlayerStatsController.GetMoneyAmount());
		listener.SetActive(true);
		Application.LoadLevel("Other");
		Host.Step();
		Assert.True(listener);
		GoogleIABManager.FireConsumePurchaseSucceeded(p);
		Assert.Equal(4000, PlayerStatsController.GetMoneyAmount());
	}

	// The free money menu: rate, invite, post and back in a ButtonAnimation; the Etcetera listener.
	static GameObject[] BuildFreeMoney(out ButtonAnimation menu)
	{
		Scene.MainCamera();
		Listener<EtceteraEventListenerIphone>();
		GameObject m = Scene.Make("FreeMoney", typeof(ButtonAnimation));
		menu = m.GetComponent<ButtonAnimation>();
		Type[] types = { typeof(ButtonRateOnStoreBehaviour), typeof(ButtonInviteFriendsBehaviour), typeof(ButtonFacebookPostBehaviour), typeof(ButtonFreeMoneyBack) };
		GameObject[] buttons = new GameObject[types.Length];
		for (int i = 0; i < types.Length; i++) {
			GameObject b = buttons[i] = Btn(types[i].Name, -4.5f + 3 * i, 0, m.transform, types[i]);
			Renderer ok = Rend("OK", b.transform), money = Rend("Money", b.transform);
			foreach (MonoBehaviour mb in b.GetComponents<MonoBehaviour>()) {
				var f = mb.GetType().GetField("OKSign");
				if (f != null) { f.SetValue(mb, ok); mb.GetType().GetField("MoneySign").SetValue(mb, money); }
			}
		}
		buttons[3].GetComponent<ButtonFreeMoneyBack>().FreeMoneyMenu = menu;
		foreach (GameObject b in buttons) Scene.Activate(b);
		Scene.Activate(m);
		return buttons;
	}

	[Fact]
	public void Job19_FreeMoney()
	{
		Fresh();
		ButtonAnimation menu;
		GameObject[] b = BuildFreeMoney(out menu);
		// ButtonFreeMoneyBehaviour removes itself at Start (as written), so the menu is opened here.
		menu.ShowButton();
		Host.Step();
		Assert.True(b[0].GetComponent<ButtonRateOnStoreBehaviour>().MoneySign.enabled);

		Scene.Tap(b[0]);
		Assert.True(Scene.Logged("Etcetera: asking for review Please Rate ;)"));
		Assert.Equal(0, PlayerStatsController.GetMoneyAmount());
		EtceteraManager.FireReviewPromptAnswered("Rate");
		Assert.Equal(1000, PlayerStatsController.GetMoneyAmount());
		Assert.True(Scene.Logged("Etcetera: showing alert Congratulations Cowboy!: You have earned 1000 cash."));
		Host.Step();
		Assert.True(b[0].GetComponent<ButtonRateOnStoreBehaviour>().OKSign.enabled);
		Assert.False(b[0].GetComponent<ButtonRateOnStoreBehaviour>().MoneySign.enabled);

		Scene.Tap(b[1]);
		Assert.True(Scene.Logged("Etcetera: showing alert Mail not available"));
		EtceteraManager.FireMailComposerFinished("Sent");
		Assert.Equal(2000, PlayerStatsController.GetMoneyAmount());
		Assert.True(PlayerStatsController.freeMoneyDidInviteFriends);

		// Not logged in: the post asks for a login and pays nothing.
		Scene.Tap(b[2]);
		Assert.Equal("post", SocialNetworkingZalvedorUtils.fbAction);
		Assert.True(Scene.Logged("Facebook: loging in"));
		Assert.False(Scene.Logged("Facebook: showing dialog"));
		Assert.Equal(2000, PlayerStatsController.GetMoneyAmount());

		Scene.Tap(b[3]);
		Assert.False(b[0].activeSelf);
		Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
	}

	[Fact]
	public void FreeMoney_PaidOnlyAfterAsking_OnceEvenAfterRestart()
	{
		string file = Path.GetTempFileName();
		try {
			Fresh();
			Host.PlayerPrefsFile = file;
			ButtonAnimation menu;
			GameObject[] b = BuildFreeMoney(out menu);
			menu.ShowButton();
			Host.Step();
			// An answer nobody asked for pays nothing.
			EtceteraManager.FireReviewPromptAnswered("Rate");
			EtceteraManager.FireMailComposerFinished("Sent");
			Assert.Equal(0, PlayerStatsController.GetMoneyAmount());

			Scene.Tap(b[0]);
			EtceteraManager.FireReviewPromptAnswered("Rate");
			EtceteraManager.FireReviewPromptAnswered("Rate");
			Scene.Tap(b[0]);
			EtceteraManager.FireReviewPromptAnswered("Rate");
			Assert.Equal(1000, PlayerStatsController.GetMoneyAmount());

			// The post reward (an entry the Facebook result calls) pays once and unlocks achievement 44.
			ButtonFacebookPostBehaviour.Success();
			ButtonFacebookPostBehaviour.Success();
			Assert.Equal(2000, PlayerStatsController.GetMoneyAmount());
			Assert.True(AchievementManager.isAchievementUnlocked(44));

			PlayerPrefs.Save();
			Restart();
			b = BuildFreeMoney(out menu);
			menu.ShowButton();
			Host.Step();
			Assert.True(b[0].GetComponent<ButtonRateOnStoreBehaviour>().OKSign.enabled);
			Assert.True(b[2].GetComponent<ButtonFacebookPostBehaviour>().OKSign.enabled);
			Assert.False(b[1].GetComponent<ButtonInviteFriendsBehaviour>().OKSign.enabled);
			Scene.Tap(b[0]);
			EtceteraManager.FireReviewPromptAnswered("Rate");
			ButtonFacebookPostBehaviour.Success();
			Assert.Equal(2000, PlayerStatsController.GetMoneyAmount());
		} finally {
			Host.PlayerPrefsFile = null;
			File.Delete(file);
		}
	}

	static AdColonyStarter BuildAdColony(int gold)
	{
		GameObject ads = Scene.Make("AdColony", typeof(AdColonyStarter), typeof(AdColonyListener));
		ads.GetComponent<AdColonyStarter>().zoneId = "zone1";
		ads.GetComponent<AdColonyListener>().goldAmountGift = gold;
		return Scene.Activate(ads).GetComponent<AdColonyStarter>();
	}

	static InterstitialAd BuildAdMob()
	{
		Host.RegisterLevel("Shop", () => Debug.Log("Building Shop"));
		GameObject mob = Scene.Activate(Scene.Make("AdMob", typeof(AdMobStarter), typeof(AdMobListener)));
		Host.Step();
		return mob.GetComponent<AdMobStarter>().interstitial;
	}

	[Fact]
	public void Job20_AdRewards()
	{
		Fresh();
		Scene.MainCamera();
		AdColonyStarter starter = BuildAdColony(10);
		GameObject noVideo = Scene.Activate(Btn("Gift", 0, 0, null, typeof(AdColonyGift)));
		Assert.False(noVideo.activeSelf);

		AdColony.FireAdAvailabilityChange(true, "zone1");
		GameObject gift = Scene.Activate(Btn("Gift2", 0, 0, null, typeof(AdColonyGift)));
		Host.Step();
		Scene.Tap(gift);
		Assert.False(gift.activeSelf);
		Assert.Equal(0, PlayerStatsController.GetGoldAmount());
		AdColony.FireVideoStarted();
		AdColony.FireVideoFinished(true);
		Assert.Equal(10, PlayerStatsController.GetGoldAmount());
		Assert.True(Scene.Logged("Etcetera: showing alert Howdy Partner!: You Won 10 Gold."));

		InterstitialAd ad = BuildAdMob();
		ad.FireAdLoaded();
		FadeManager.FadeToLevelWithAds("Shop");
		Host.Run(1f);
		Assert.NotEqual("Shop", Application.loadedLevelName);
		Assert.False(ad.IsLoaded());
		ad.FireAdClosed();
		Host.Run(0.5f);
		Assert.Equal("Shop", Application.loadedLevelName);
		Assert.True(Scene.Logged("Building Shop"));
		Assert.True(starter && AdMobStarter.instance);
	}

	[Fact]
	public void Ads_NoAdsOrNoAdGoesStraight_GoldOnlyOnVideoEndAndOnce()
	{
		Fresh();
		Scene.MainCamera();
		InterstitialAd ad = BuildAdMob();
		// A close with no level held loads nothing.
		ad.FireAdClosed();
		Host.Run(0.5f);
		Assert.False(Scene.Logged("Fading to level"));
		// No ad loaded: straight to the level.
		FadeManager.FadeToLevelWithAds("Shop");
		Host.Run(0.5f);
		Assert.Equal("Shop", Application.loadedLevelName);
		Assert.False(FadeManager.loadLevel);

		Fresh();
		Scene.MainCamera();
		PlayerStatsController.SetNoAds();
		ad = BuildAdMob();
		ad.FireAdLoaded();
		FadeManager.FadeToLevelWithAds("Shop");
		Host.Run(0.5f);
		Assert.Equal("Shop", Application.loadedLevelName);
		Assert.True(ad.IsLoaded());

		// The video gift stays when the video went away before the tap; gold only on the event, once.
		Fresh();
		Scene.MainCamera();
		GameObject listener = BuildAdColony(25).gameObject;
		AdColony.FireAdAvailabilityChange(true, "zone1");
		GameObject gift = Scene.Activate(Btn("Gift", 0, 0, null, typeof(AdColonyGift)));
		Host.Step();
		AdColony.FireAdAvailabilityChange(false, "zone1");
		Scene.Tap(gift);
		Assert.True(gift.activeSelf);
		AdColony.FireVideoStarted();
		AdColony.FireV4VCResult(true, "gold", 5);
		Assert.Equal(0, PlayerStatsController.GetGoldAmount());
		listener.SetActive(false);
		listener.SetActive(true);
		Application.LoadLevel("Other");
		Host.Step();
		AdColony.FireVideoFinished(true);
		Assert.Equal(25, PlayerStatsController.GetGoldAmount());
	}

	// Gift scene: a catalogue of hats, the gift button with its menu, the controller, three slots.
	class Gifts { public GameObject button, controller; public GameObject[] slots = new GameObject[3]; public GiftController ctl; public PropsBehaviour[] hats; }

	// Three locked hats in the catalogue.
	static PropsBehaviour[] Catalogue()
	{
		GameObject catalogue = Scene.Make("Props", typeof(PropsController));
		PropsBehaviour[] hats = new PropsBehaviour[3];
		for (int i = 0; i < 3; i++) {
			GameObject hat = Scene.Make("Hat" + i, typeof(PropsBehaviour));
			hats[i] = hat.GetComponent<PropsBehaviour>();
			hats[i].propName = "Hat" + i;
			hats[i].type = PropType.PROP_HAT;
			hats[i].startLocked = true;
			hats[i].icon = new Texture2D();
			Host.Prefab(hat);
		}
		catalogue.GetComponent<PropsController>().hats = hats;
		Scene.Activate(catalogue);
		return hats;
	}

	static Gifts BuildGifts(string title, params string[] names)
	{
		ZalvedorServerData data = new ZalvedorServerData();
		if (title != null) data.strings["windowtitle"] = title;
		data.gifts.AddRange(names);
		ZalvedorServer.SetData(data);
		Scene.MainCamera();
		Gifts g = new Gifts();
		g.hats = Catalogue();

		GameObject menu = Scene.Make("GiftMenu", typeof(ButtonAnimation));
		g.button = Btn("GiftButton", 4, 3, null, typeof(ButtonGiftBehaviour));
		g.button.GetComponent<ButtonGiftBehaviour>().GiftMenu = menu.GetComponent<ButtonAnimation>();
		Scene.Activate(menu);
		Scene.Activate(g.button);

		g.controller = Scene.Make("GiftController", typeof(GiftController));
		GiftController c = g.ctl = g.controller.GetComponent<GiftController>();
		c.defaultTitle = "Gifts";
		c.windowTitle = Text("Title", null);
		for (int i = 0; i < 3; i++) {
			GameObject slot = g.slots[i] = Btn("Gift" + i, -4 + 4 * i, 0, null, typeof(GiftBehaviour));
			GiftBehaviour gb = slot.GetComponent<GiftBehaviour>();
			gb.slotID = (GiftBehaviour.IDEnum)i;
			gb.OKSign = Rend("OK", slot.transform);
			gb.slot = slot;
			typeof(GiftController).GetField("buttonGift_" + (i + 1)).SetValue(c, slot);
			typeof(GiftController).GetField("labelGift_" + (i + 1)).SetValue(c, Text("Label", slot.transform));
			typeof(GiftController).GetField("iconGift_" + (i + 1)).SetValue(c, (MeshRenderer)Rend("Icon", slot.transform));
		}
		Scene.Activate(g.controller);
		foreach (GameObject slot in g.slots) Scene.Activate(slot);
		return g;
	}

	[Fact]
	public void Job21_Gifts()
	{
		string file = Path.GetTempFileName();
		Fresh();
		Host.PlayerPrefsFile = file;
		Gifts g = BuildGifts("Free stuff!", "Hat2");
		Host.Step();
		// As written: the gift button and the window remove themselves; the window filled the slots first.
		Assert.False(g.button);
		Assert.False(g.controller);
		Assert.True(ZalvedorServerManager.isConnected && ZalvedorServerManager.hasData);
		Assert.Equal("Free stuff!", g.ctl.windowTitle.text);
		Assert.False(g.slots[1]);
		Assert.False(g.slots[2]);
		Assert.Equal(new Vector3(0, 0, 0), g.slots[0].transform.position);
		Assert.Equal("Hat2", g.ctl.labelGift_1.text);
		Assert.Same(g.hats[2].icon, g.ctl.iconGift_1.material.mainTexture);
		GiftBehaviour gift = g.slots[0].GetComponent<GiftBehaviour>();
		Assert.False(gift.OKSign.enabled);

		Scene.Tap(g.slots[0]);
		Assert.False(g.hats[2].isLocked());
		Assert.True(g.hats[2].isMine());
		Assert.True(gift.OKSign.enabled);
		Assert.Null(g.slots[0].GetComponent<Button>());
		// Saved: after a restart the catalogue reads the gift back as unlocked and owned.
		Restart();
		PropsBehaviour[] hats = Catalogue();
		Assert.True(hats[2].isMine() && !hats[2].isLocked());
		Assert.False(hats[1].isMine());
		Host.PlayerPrefsFile = null;
		File.Delete(file);
	}

	[Fact]
	public void Gifts_SlotsFollowTheGiftCount_OwnedShowsClaimed_NoDataRemovesAll()
	{
		Fresh();
		Gifts g = BuildGifts(null, "Hat0", "Hat1");
		Host.Step();
		Assert.Equal("Gifts", g.ctl.windowTitle.text);
		Assert.False(g.slots[2]);
		Assert.Equal(new Vector3(-2, 0, 0), g.slots[0].transform.position);
		Assert.Equal(new Vector3(2, 0, 0), g.slots[1].transform.position);
		Scene.Tap(g.slots[1]);
		Scene.Tap(g.slots[0]);
		// Two hats owned: achievement 9; the darkened slot children are a third of their colour.
		Assert.True(AchievementManager.isAchievementUnlocked(9));
		Assert.Equal(1f / 3f, g.slots[0].transform.GetChild(0).renderer.material.color.r, 4);
		// A second claim changes nothing.
		Scene.Tap(g.slots[0]);
		Assert.Equal(1f / 3f, g.slots[0].transform.GetChild(0).renderer.material.color.r, 4);

		// Already owned before the window opens: shown as claimed.
		Fresh();
		g = BuildGifts(null, "Hat0", "Hat1", "Hat2");
		g.hats[1].HaveIt_Force();
		Host.Step();
		Assert.True(g.slots[2]);
		Assert.Equal(new Vector3(4, 0, 0), g.slots[2].transform.position);
		Assert.True(g.slots[1].GetComponent<GiftBehaviour>().OKSign.enabled);
		Assert.False(g.slots[0].GetComponent<GiftBehaviour>().OKSign.enabled);

		// The server sent nothing: no title from it, every slot removed.
		Fresh();
		g = BuildGifts(null);
		ZalvedorServer.SetData(null);
		Host.Step();
		Assert.False(ZalvedorServerManager.hasData);
		Assert.False(g.slots[0] || g.slots[1] || g.slots[2]);
	}
}
