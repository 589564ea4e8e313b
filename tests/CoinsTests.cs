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
	// Scene.Restart zeroes the statics, but on this runtime TypeInitializer.Invoke does not run an
	// initializer twice, so their launch values were lost: these run them again by a direct call.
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

	// A tappable object (inactive): collider, renderer, Button and the behaviours.
	static GameObject Btn(string name, float x, float y, Transform parent, params Type[] types)
	{
		GameObject go = Scene.Make(name, typeof(BoxCollider), typeof(MeshRenderer), typeof(Button));
		foreach (Type t in types) go.AddComponent(t);
		go.transform.position = new Vector3(x, y, 0);
		go.transform.parent = parent;
		return go;
	}

	// Every unset TextMesh or Renderer field of the components gets an object of its own under parent.
	static void Fill(Transform parent, params Component[] cs)
	{
		foreach (Component c in cs)
			foreach (FieldInfo f in c.GetType().GetFields())
				if (f.GetValue(c) == null && (f.FieldType == typeof(TextMesh) || typeof(Renderer).IsAssignableFrom(f.FieldType))) {
					GameObject go = Scene.Make(f.Name, typeof(MeshRenderer));
					if (f.FieldType == typeof(TextMesh)) go.AddComponent<TextMesh>();
					go.transform.parent = parent;
					f.SetValue(c, Scene.Activate(go).GetComponent(f.FieldType));
				}
	}

	static int Count(string text) { return Host.Log.FindAll(l => l.Contains(text)).Count; }
	static string Id(StoreItens item) { return AppStoreItens.GetProductId(item); }
	static int Money() { return PlayerStatsController.GetMoneyAmount(); }
	static int Gold() { return PlayerStatsController.GetGoldAmount(); }

	// The coin panel (a ButtonAnimation) holding the packs, the controller, Get and Back; GetCash outside.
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
			Fill(slot.transform, item);
			item.idItem = packs[i];
			item.textureIconItem = new Texture2D();
			item.slotSelected = s.on;
			item.slotNotSelected = s.off;
			item.descriptionItem = "Pack " + packs[i];
			children.Add(slot);
		}
		GameObject desc = Scene.Make("Description", typeof(GetCoinsController));
		desc.transform.parent = panel.transform;
		s.ctl = desc.GetComponent<GetCoinsController>();
		Fill(desc.transform, s.ctl);
		s.ctl.itensCash = s.items;
		foreach (ItemCoinBehaviour item in s.items) item.getCoinsController = s.ctl;
		s.get = Btn("Get", 0, -2, panel.transform, typeof(ButtonGetBehaviour));
		s.get.GetComponent<ButtonGetBehaviour>().getCoins = s.ctl;
		s.back = Btn("Back", 3, -2, panel.transform, typeof(ButtonBackGetCoinsBehaviour));
		s.back.GetComponent<ButtonBackGetCoinsBehaviour>().getCoins = s.panel;
		children.AddRange(new[] { desc, s.get, s.back, panel });
		s.cash = Btn("GetCash", -3, -4, null, typeof(ButtonGetCashBehavior));
		s.cash.GetComponent<ButtonGetCashBehavior>().getCoins = s.panel;
		children.Add(s.cash);
		foreach (GameObject go in children) Scene.Activate(go);
		return s;
	}

	static GameObject Listener<T>() { return Scene.Activate(Scene.Make(typeof(T).Name, typeof(T))); }
	static void Listed(StoreItens item) { GoogleIABManager.FireQueryInventorySucceeded(new List<GooglePurchase>(), new List<GoogleSkuInfo> { new GoogleSkuInfo { productId = Id(item) } }); }
	static void Consumed(string id) { GoogleIABManager.FireConsumePurchaseSucceeded(new GooglePurchase { productId = id }); }

	[Fact]
	public void Job17_CoinShop()
	{
		Fresh();
		CoinShop s = BuildCoinShop(StoreItens.INAPP_COINPKG1, StoreItens.INAPP_COINPKG5, StoreItens.INAPP_COINPKG6);
		Host.Step();
		// Start describes the first pack and asks for the products; the panel hides.
		Assert.Same(s.items[0], s.ctl.selectedItem);
		Assert.Equal("1500", s.ctl.moneyTextSingle.text);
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
		Assert.Equal(("5000", "0100"), (s.ctl.moneyTextCompost.text, s.ctl.goldTextCompost.text));
		Assert.True(s.ctl.iconCompostGold.enabled && !s.ctl.iconOnlyMoney.enabled);
		Assert.Same(s.off, s.items[0].renderer.material.mainTexture);
		Assert.Same(s.on, s.items[1].renderer.material.mainTexture);
		// The store stand-in cannot pay: buying ends at the alert.
		Scene.Tap(s.get);
		Assert.True(Scene.Logged("Etcetera: showing alert Notification: Shop not available"));
		Assert.False(Scene.Logged("StoreKit: purchasing"));
		Scene.Tap(s.back);
		Assert.False(s.get.activeSelf || s.items[0].gameObject.activeSelf);
		Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
	}

	[Fact]
	public void CoinShop_PackLayouts_AdsFreePackHidesOnceOwned()
	{
		Fresh();
		CoinShop s = BuildCoinShop(StoreItens.INAPP_COINPKG3, StoreItens.INAPP_ADS_FREE, StoreItens.INAPP_COINPKG2);
		s.panel.ShowButton();
		Host.Step();
		// Gold only: four digits, single layout.
		Assert.Equal("0050", s.ctl.goldTextSingle.text);
		Assert.True(s.ctl.iconOnlyGold.enabled && s.ctl.goldTextSingle.renderer.enabled);
		Assert.False(s.ctl.moneyTextSingle.renderer.enabled || s.ctl.iconCompostGold.enabled);
		// The ads-free pack gives no coins: every amount hidden.
		Scene.Tap(s.items[1].gameObject);
		Assert.False(s.ctl.iconOnlyGold.enabled || s.ctl.goldTextSingle.renderer.enabled || s.ctl.moneyTextCompost.renderer.enabled);
		// Chosen twice, one slot stays marked.
		Scene.Tap(s.items[2].gameObject);
		Scene.Tap(s.items[2].gameObject);
		Assert.Single(s.items, i => i.renderer.material.mainTexture == s.on);
		Assert.Equal("4000", s.ctl.moneyTextSingle.text);

		Fresh();
		PlayerStatsController.SetNoAds();
		s = BuildCoinShop(StoreItens.INAPP_COINPKG1, StoreItens.INAPP_ADS_FREE);
		s.panel.ShowButton();
		Host.Step();
		Assert.False(s.items[1].gameObject.activeSelf);
		Assert.True(s.items[0].gameObject.activeSelf);
	}

	[Fact]
	public void CoinShop_RetryStopsOnceListed_NoPaymentsNoPurchase()
	{
		Fresh();
		Listener<IABAndroidEventListener>();
		CoinShop s = BuildCoinShop(StoreItens.INAPP_COINPKG6);
		s.panel.ShowButton();
		Host.Step();
		Listed(StoreItens.INAPP_COINPKG6);
		Host.Run(25f);
		Assert.Equal(1, Count("StoreKit: requesting product data"));
		// Listed, but the editor cannot make payments: no purchase and no Collector.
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
		Listed(StoreItens.INAPP_COINPKG5);
		Assert.True(CowboyGameController.isProductOkLoaded());
		GoogleIABManager.FirePurchaseSucceeded(new GooglePurchase { productId = Id(StoreItens.INAPP_COINPKG5) });
		Host.Run(2f);
		// Bought, not yet consumed: nothing paid.
		Assert.Equal((0, 0, false), (Money(), Gold(), PlayerStatsController.HaveNoAds()));
		Consumed(Id(StoreItens.INAPP_COINPKG5));
		Assert.Equal((5000, 100, true), (Money(), Gold(), PlayerStatsController.HaveNoAds()));
		Assert.True(Scene.Logged("Etcetera: showing alert Purchase Successful: " + Id(StoreItens.INAPP_COINPKG5)));
	}

	[Fact]
	public void Purchase_EachPackCreditsItsOwn_DebugBuildCreditsPack1()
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
			Consumed(c.id);
			Assert.Equal((c.id, c.money, c.gold, true), (c.id, Money(), Gold(), PlayerStatsController.HaveNoAds()));
		}
		Assert.True(Scene.Logged("No Product Avaliable: com.other.product"));

		Fresh();
		PlatformManager.category = Category.Debug;
		Listener<IABAndroidEventListener>();
		Host.Step();
		Consumed(Id(StoreItens.INAPP_COINPKG6));
		Assert.Equal((1500, 0), (Money(), Gold()));
	}

	[Fact]
	public void Purchase_NothingPaidWithoutConsume_PaidOnceAcrossDisableAndLoad()
	{
		Fresh();
		GameObject listener = Listener<IABAndroidEventListener>();
		Host.Step();
		GoogleIABManager.FirePurchaseFailed("cancelled", 1);
		GoogleIABManager.FireConsumePurchaseFailed("error");
		Assert.True(Scene.Logged("Etcetera: showing alert Alert: The shop is not avaible at time"));
		Assert.Equal((0, false), (Money(), PlayerStatsController.HaveNoAds()));
		// A disabled listener hears nothing; enabled again and kept over a level load it pays once.
		listener.SetActive(false);
		Consumed(Id(StoreItens.INAPP_COINPKG2));
		Assert.Equal(0, Money());
		listener.SetActive(true);
		Application.LoadLevel("Other");
		Host.Step();
		Consumed(Id(StoreItens.INAPP_COINPKG2));
		Assert.Equal(4000, Money());
	}

	// The free money menu (a ButtonAnimation): rate, invite, post and back; the Etcetera listener.
	static GameObject[] BuildFreeMoney(out ButtonAnimation menu)
	{
		Scene.MainCamera();
		Listener<EtceteraEventListenerIphone>();
		GameObject m = Scene.Make("FreeMoney", typeof(ButtonAnimation));
		menu = m.GetComponent<ButtonAnimation>();
		Type[] types = { typeof(ButtonRateOnStoreBehaviour), typeof(ButtonInviteFriendsBehaviour), typeof(ButtonFacebookPostBehaviour), typeof(ButtonFreeMoneyBack) };
		GameObject[] b = new GameObject[types.Length];
		for (int i = 0; i < types.Length; i++) {
			b[i] = Btn(types[i].Name, -4.5f + 3 * i, 0, m.transform, types[i]);
			Fill(b[i].transform, b[i].GetComponent(types[i]));
		}
		b[3].GetComponent<ButtonFreeMoneyBack>().FreeMoneyMenu = menu;
		foreach (GameObject go in b) Scene.Activate(go);
		Scene.Activate(m);
		return b;
	}

	static T Of<T>(GameObject go) where T : Component { return go.GetComponent<T>(); }

	[Fact]
	public void Job19_FreeMoney()
	{
		Fresh();
		ButtonAnimation menu;
		GameObject[] b = BuildFreeMoney(out menu);
		// ButtonFreeMoneyBehaviour removes itself at Start (as written), so the menu is opened here.
		menu.ShowButton();
		Host.Step();
		Scene.Tap(b[0]);
		Assert.True(Scene.Logged("Etcetera: asking for review Please Rate ;)"));
		Assert.Equal(0, Money());
		EtceteraManager.FireReviewPromptAnswered("Rate");
		Assert.Equal(1000, Money());
		Assert.True(Scene.Logged("Etcetera: showing alert Congratulations Cowboy!: You have earned 1000 cash."));
		Host.Step();
		Assert.True(Of<ButtonRateOnStoreBehaviour>(b[0]).OKSign.enabled && !Of<ButtonRateOnStoreBehaviour>(b[0]).MoneySign.enabled);
		Scene.Tap(b[1]);
		Assert.True(Scene.Logged("Etcetera: showing alert Mail not available"));
		EtceteraManager.FireMailComposerFinished("Sent");
		Assert.Equal(2000, Money());
		// Not logged in: the post asks for a login and pays nothing.
		Scene.Tap(b[2]);
		Assert.Equal("post", SocialNetworkingZalvedorUtils.fbAction);
		Assert.True(Scene.Logged("Facebook: loging in"));
		Assert.False(Scene.Logged("Facebook: showing dialog"));
		Assert.Equal(2000, Money());
		Scene.Tap(b[3]);
		Assert.False(b[0].activeSelf);
		Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
	}

	[Fact]
	public void FreeMoney_PaidOnlyAfterAsking_OnceEvenAfterRestart()
	{
		string file = Path.GetTempFileName();
		Fresh();
		Host.PlayerPrefsFile = file;
		ButtonAnimation menu;
		GameObject[] b = BuildFreeMoney(out menu);
		menu.ShowButton();
		Host.Step();
		// An answer nobody asked for pays nothing.
		EtceteraManager.FireReviewPromptAnswered("Rate");
		EtceteraManager.FireMailComposerFinished("Sent");
		Assert.Equal(0, Money());
		Scene.Tap(b[0]);
		EtceteraManager.FireReviewPromptAnswered("Rate");
		EtceteraManager.FireReviewPromptAnswered("Rate");
		Scene.Tap(b[0]);
		EtceteraManager.FireReviewPromptAnswered("Rate");
		Assert.Equal(1000, Money());
		// The post reward (the entry a Facebook result calls) pays once and unlocks achievement 44.
		ButtonFacebookPostBehaviour.Success();
		ButtonFacebookPostBehaviour.Success();
		Assert.Equal(2000, Money());
		Assert.True(AchievementManager.isAchievementUnlocked(44));

		PlayerPrefs.Save();
		Restart();
		b = BuildFreeMoney(out menu);
		menu.ShowButton();
		Host.Step();
		Assert.True(Of<ButtonRateOnStoreBehaviour>(b[0]).OKSign.enabled && Of<ButtonFacebookPostBehaviour>(b[2]).OKSign.enabled);
		Assert.False(Of<ButtonInviteFriendsBehaviour>(b[1]).OKSign.enabled);
		Scene.Tap(b[0]);
		EtceteraManager.FireReviewPromptAnswered("Rate");
		ButtonFacebookPostBehaviour.Success();
		Assert.Equal(2000, Money());
		Host.PlayerPrefsFile = null;
		File.Delete(file);
	}

	static AdColonyStarter BuildAdColony(int gold)
	{
		GameObject ads = Scene.Make("AdColony", typeof(AdColonyStarter), typeof(AdColonyListener));
		Of<AdColonyStarter>(ads).zoneId = "zone1";
		Of<AdColonyListener>(ads).goldAmountGift = gold;
		return Of<AdColonyStarter>(Scene.Activate(ads));
	}

	static InterstitialAd BuildAdMob()
	{
		Scene.MainCamera();
		Host.RegisterLevel("Shop", () => Debug.Log("Building Shop"));
		GameObject mob = Scene.Activate(Scene.Make("AdMob", typeof(AdMobStarter), typeof(AdMobListener)));
		Host.Step();
		return Of<AdMobStarter>(mob).interstitial;
	}

	static GameObject VideoGift() { return Scene.Activate(Btn("Gift", 0, 0, null, typeof(AdColonyGift))); }

	[Fact]
	public void Job20_AdRewards()
	{
		Fresh();
		InterstitialAd ad = BuildAdMob();
		AdColonyStarter starter = BuildAdColony(10);
		Assert.False(VideoGift().activeSelf);
		AdColony.FireAdAvailabilityChange(true, "zone1");
		GameObject gift = VideoGift();
		Host.Step();
		Scene.Tap(gift);
		Assert.False(gift.activeSelf);
		Assert.Equal(0, Gold());
		AdColony.FireVideoStarted();
		AdColony.FireVideoFinished(true);
		Assert.Equal(10, Gold());
		Assert.True(Scene.Logged("Etcetera: showing alert Howdy Partner!: You Won 10 Gold."));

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
		InterstitialAd ad = BuildAdMob();
		// A close with no level held loads nothing; with no ad loaded the level loads at once.
		ad.FireAdClosed();
		Host.Run(0.5f);
		Assert.False(Scene.Logged("Fading to level"));
		FadeManager.FadeToLevelWithAds("Shop");
		Host.Run(0.5f);
		Assert.Equal("Shop", Application.loadedLevelName);

		// Ads removed: a loaded ad is not shown.
		Fresh();
		PlayerStatsController.SetNoAds();
		ad = BuildAdMob();
		ad.FireAdLoaded();
		FadeManager.FadeToLevelWithAds("Shop");
		Host.Run(0.5f);
		Assert.Equal("Shop", Application.loadedLevelName);
		Assert.True(ad.IsLoaded());

		// The gift stays when the video went away before the tap; gold only when a video ends, once.
		Fresh();
		Scene.MainCamera();
		GameObject listener = BuildAdColony(25).gameObject;
		AdColony.FireAdAvailabilityChange(true, "zone1");
		GameObject gift = VideoGift();
		Host.Step();
		AdColony.FireAdAvailabilityChange(false, "zone1");
		Scene.Tap(gift);
		Assert.True(gift.activeSelf);
		AdColony.FireVideoStarted();
		AdColony.FireV4VCResult(true, "gold", 5);
		Assert.Equal(0, Gold());
		listener.SetActive(false);
		listener.SetActive(true);
		Application.LoadLevel("Other");
		Host.Step();
		AdColony.FireVideoFinished(true);
		Assert.Equal(25, Gold());
	}

	// Gift scene: a catalogue of three locked hats, the gift button and menu, the controller, three slots.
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
		GameObject menu = Scene.Activate(Scene.Make("GiftMenu", typeof(ButtonAnimation)));
		g.button = Btn("GiftButton", 4, 3, null, typeof(ButtonGiftBehaviour));
		g.button.GetComponent<ButtonGiftBehaviour>().GiftMenu = menu.GetComponent<ButtonAnimation>();
		Scene.Activate(g.button);
		g.controller = Scene.Make("GiftController", typeof(GiftController));
		g.ctl = g.controller.GetComponent<GiftController>();
		g.ctl.defaultTitle = "Gifts";
		Fill(null, g.ctl);
		for (int i = 0; i < 3; i++) {
			g.slots[i] = Btn("Gift" + i, -4 + 4 * i, 0, null, typeof(GiftBehaviour));
			GiftBehaviour gb = g.slots[i].GetComponent<GiftBehaviour>();
			Fill(g.slots[i].transform, gb);
			gb.slotID = (GiftBehaviour.IDEnum)i;
			gb.slot = g.slots[i];
			typeof(GiftController).GetField("buttonGift_" + (i + 1)).SetValue(g.ctl, g.slots[i]);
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
		// As written, the gift button and the window remove themselves; the window fills the slots first.
		Assert.False(g.button || g.controller || g.slots[1] || g.slots[2]);
		Assert.True(ZalvedorServerManager.hasData);
		Assert.Equal("Free stuff!", g.ctl.windowTitle.text);
		Assert.Equal(Vector3.zero, g.slots[0].transform.position);
		Assert.Equal("Hat2", g.ctl.labelGift_1.text);
		Assert.Same(g.hats[2].icon, g.ctl.iconGift_1.material.mainTexture);
		GiftBehaviour gift = Of<GiftBehaviour>(g.slots[0]);
		Assert.False(gift.OKSign.enabled);
		Scene.Tap(g.slots[0]);
		Assert.True(g.hats[2].isMine() && !g.hats[2].isLocked() && gift.OKSign.enabled);
		// Saved: after a restart the catalogue reads the gift back.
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
		Assert.Equal((-2f, 2f), (g.slots[0].transform.position.x, g.slots[1].transform.position.x));
		Scene.Tap(g.slots[1]);
		Scene.Tap(g.slots[0]);
		// Two hats owned: achievement 9; the slot's children darken to a third, once.
		Assert.True(AchievementManager.isAchievementUnlocked(9));
		Scene.Tap(g.slots[0]);
		Assert.Equal(1f / 3f, g.slots[0].transform.GetChild(0).renderer.material.color.r, 4);

		// Owned before the window opens: shown as claimed.
		Fresh();
		g = BuildGifts(null, "Hat0", "Hat1", "Hat2");
		g.hats[1].HaveIt_Force();
		Host.Step();
		Assert.Equal(4f, g.slots[2].transform.position.x);
		Assert.True(Of<GiftBehaviour>(g.slots[1]).OKSign.enabled && !Of<GiftBehaviour>(g.slots[0]).OKSign.enabled);

		// The server sent nothing: every slot removed.
		Fresh();
		g = BuildGifts(null);
		ZalvedorServer.SetData(null);
		Host.Step();
		Assert.False(ZalvedorServerManager.hasData || g.slots[0] || g.slots[1] || g.slots[2]);
	}
}
