// Shop jobs (11-16) and the item rules: the "Shop" level is built here as its scene would be.
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

public class ShopTests
{
	class Shop
	{
		public ShopController shop; public PlayerBehaviour player; public SlotItemBehaviour[] slots = new SlotItemBehaviour[4];
		public TabIconBehaviour[] tabs = new TabIconBehaviour[5]; public SlotPlayerBehaviour[] pslots = new SlotPlayerBehaviour[5];
		public DescriptionShopBehaviour desc; public CowboyBehaviour cowboy; public SlotItemChoiceBehaviour[] choices = new SlotItemChoiceBehaviour[2];
		public ButtonAnimation popUp; public MoneyBehaviour money; public GameObject equip, use, upgrade;
	}
	static Shop s;

	static GameObject Go(Transform parent, string name, float x, float y, float z, params Type[] types)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		foreach (Type t in types) go.AddComponent(t);
		return go;
	}
	static GameObject Pic(Transform p, string name) { return Go(p, name, 0, 0, 0, typeof(MeshRenderer)); }
	static TextMesh Text(Transform p, string name) { return Go(p, name, 0, 0, 0, typeof(TextMesh), typeof(MeshRenderer)).GetComponent<TextMesh>(); }
	static Texture Tex(string name) { return new Texture { name = name }; }
	static string TexOf(GameObject go) { return go.renderer.material.mainTexture.name; }
	static void SlotAnim(GameObject go) { go.AddComponent<Animation>().AddClip(new AnimationClip("Slot_Item", 0.6f), "Slot_Item"); }
	static GameObject Btn(Transform p, string name, float x, params Type[] more)
	{
		GameObject go = Go(p, name, x, -3, -1, typeof(Button), typeof(BoxCollider), typeof(MeshRenderer));
		foreach (Type t in more) go.AddComponent(t);
		return go;
	}

	static PropsBehaviour Item(string name, PropType type, int price, int gold, int upMax, int minRank, bool locked, params Type[] types)
	{
		GameObject go = Scene.Make(name, types);
		go.AddComponent<MeshRenderer>();
		PropsBehaviour p = go.AddComponent<PropsBehaviour>();
		p.propName = name; p.type = type; p.price = price; p.priceGold = gold; p.priceUpgrade = 100;
		p.upgradeMaxLevel = upMax; p.minimumXPLevel = minRank; p.startLocked = locked; p.icon = Tex(name);
		p.description = name + " text";
		return p;
	}
	static PropsBehaviour Weapon(string name, PropType type, int price, int upMax, int minRank, int damage, bool special = false)
	{
		PropsBehaviour p = Item(name, type, price, 2, upMax, minRank, false, typeof(WeaponBase));
		p.specialBomb = special;
		WeaponBase w = p.GetComponent<WeaponBase>();
		w.fireDamageMaxLevel = damage; w.fireRateMaxLevel = 10; w.fireRangeMaxLevel = 10;
		return Host.Prefab(p);
	}
	static PropsBehaviour Rider(string name, int hearts, bool locked)
	{
		PropsBehaviour p = Item(name, PropType.PROP_RIDER, 400, 3, 1, 0, locked, typeof(RiderBehaviour), typeof(AudioSource), typeof(Animation));
		RiderBehaviour r = p.GetComponent<RiderBehaviour>();
		r.ironHearts = hearts; r.speedMultiplier = 1 + hearts; r.pushStrenght = 2 * hearts;
		r.idleAnimation = new AnimationClip("idle", 1); r.walkAnimation = new AnimationClip("walk", 1);
		p.GetComponent<Animation>().AddClip(r.idleAnimation, "idle");
		p.GetComponent<Animation>().AddClip(r.walkAnimation, "walk");
		return Host.Prefab(p);
	}
	static PropsBehaviour Hat(string name, int price)
	{
		return Host.Prefab(Item(name, PropType.PROP_HAT, price, 0, 1, 0, false, typeof(HatBehaviour), typeof(Rigidbody)));
	}

	// The Shop level: catalogue, shop, tabs, grid slots, loadout, description, choice pop-up, cowboy.
	static void Build()
	{
		s = new Shop();
		Scene.MainCamera();
		GameObject root = Scene.Make("ShopScene");
		Transform r = root.transform;
		PropsController props = Go(r, "Props", 0, 0, 0, typeof(PropsController)).GetComponent<PropsController>();
		props.normalWeapons = new[] { Weapon("Colt", PropType.PROP_NORMALWEAPON, 100, 3, 0, 12), Weapon("Rifle", PropType.PROP_NORMALWEAPON, 300, 3, 0, 20), Weapon("Shotgun", PropType.PROP_NORMALWEAPON, 500, 3, 5, 15) };
		props.specialWeapons = new[] { Weapon("Laser", PropType.PROP_SPECIALWEAPON, 50, 2, 0, 18) };
		props.consumableWeapons = new[] { Weapon("TNT", PropType.PROP_CONSUMWEAPON, 10, 2, 0, 8), Weapon("Nuke", PropType.PROP_CONSUMWEAPON, 90, 2, 0, 9, true) };
		props.hats = new[] { Hat("Stetson", 0), Hat("Helmet", 200) };
		props.riders = new[] { Rider("Horse", 0, false), Rider("Ostrich", 2, true) };

		GameObject cb = Go(r, "Cowboy", 20, 0, 0, typeof(CowboyBehaviour));
		s.cowboy = cb.GetComponent<CowboyBehaviour>();
		s.cowboy.maxLife = 3;
		s.cowboy.weaponBone = Go(cb.transform, "WeaponBone", 0, 1, 0).transform;
		s.cowboy.hatBone = Go(cb.transform, "HatBone", 0, 2, 0).transform;
		Go(r, "Ground", 20, -1.5f, 0, typeof(BoxCollider));
		LevelHeartBehaviour heart = Go(r, "Hearts", 20, 5, 0, typeof(LevelHeartBehaviour)).GetComponent<LevelHeartBehaviour>();
		heart.cowboy = s.cowboy; heart.redHeart = Tex("red"); heart.silverHeart = Tex("silver");
		heart.heart1 = Pic(heart.transform, "h1"); heart.heart2 = Pic(heart.transform, "h2"); heart.heart3 = Pic(heart.transform, "h3");

		ShopController shop = s.shop = Go(r, "ShopController", 0, 0, 0, typeof(ShopController)).GetComponent<ShopController>();
		shop.cowboyBehaviour = s.cowboy;
		shop.moneyText = Text(shop.transform, "Money"); shop.goldText = Text(shop.transform, "Gold");
		s.money = Go(r, "MoneyPanel", 0, 0, 0, typeof(MoneyBehaviour)).GetComponent<MoneyBehaviour>();
		s.money.moneyAmount = Text(s.money.transform, "m"); s.money.goldAmount = Text(s.money.transform, "g");

		for (int i = 0; i < 5; i++) {
			TabIconBehaviour t = s.tabs[i] = Go(r, "Tab" + i, -6 + 2 * i, 4.5f, 0, typeof(TabIconBehaviour), typeof(Button), typeof(BoxCollider)).GetComponent<TabIconBehaviour>();
			t.idTab = (TabCategory)i; t.icon = Tex("icon"); t.hideTabTexture = Tex("tabOff"); t.showTabTexture = Tex("tabOn");
			t.tab = Pic(t.transform, "tab"); t.iconTab = Pic(t.transform, "icon");
		}
		shop.tabs = s.tabs;

		shop.slotItensContainer = Go(r, "Slots", 0, 0, 0, typeof(ButtonAnimation)).GetComponent<ButtonAnimation>();
		for (int i = 0; i < 4; i++) {
			GameObject go = Go(shop.slotItensContainer.transform, "Slot" + i, -4 + 2 * i, 2, 2, typeof(SlotItemBehaviour), typeof(Button), typeof(BoxCollider));
			SlotAnim(go);
			SlotItemBehaviour sl = s.slots[i] = go.GetComponent<SlotItemBehaviour>();
			sl.shopController = shop;
			sl.slotNumber = Pic(go.transform, "number"); sl.slotItem = Pic(go.transform, "item"); sl.Icon = Pic(go.transform, "icon");
			sl.lockIcon = Pic(go.transform, "lock"); sl.checkEquiped = Pic(go.transform, "check"); sl.numberTotal = Text(go.transform, "total");
			sl.upgradeBar = new[] { Pic(go.transform, "bar0").renderer, Pic(go.transform, "bar1").renderer };
			sl.upgradeOn = Tex("upOn"); sl.upgradeOff = Tex("upOff"); sl.slotOff = Tex("slotOff"); sl.slotOn = Tex("slotOn"); sl.slotBlack = Tex("slotBlack");
		}
		shop.slotItens = s.slots;

		s.player = shop.slotPlayer = Go(r, "Player", -7, 0, 0, typeof(PlayerBehaviour)).GetComponent<PlayerBehaviour>();
		for (int i = 0; i < 5; i++) {
			GameObject go = Go(s.player.transform, "PSlot" + i, 0, 3 - i, 0, typeof(SlotPlayerBehaviour), typeof(Button), typeof(BoxCollider));
			SlotAnim(go);
			SlotPlayerBehaviour sl = s.pslots[i] = go.GetComponent<SlotPlayerBehaviour>();
			sl.TypeSlot = (TypeSlotPlayer)i; sl.shopController = shop;
			sl.slotNumber = Pic(go.transform, "number"); sl.slotItem = Pic(go.transform, "item"); sl.Icon = Pic(go.transform, "icon");
			sl.lockIcon = Pic(go.transform, "lock"); sl.numberTotal = Text(go.transform, "total");
			sl.slotOff = Tex("slotOff"); sl.slotOn = Tex("slotOn"); sl.slotBlack = Tex("slotBlack");
		}
		s.player.primaryGun = s.pslots[0]; s.player.secundaryGun = s.pslots[1]; s.player.bomb1 = s.pslots[3]; s.player.bomb2 = s.pslots[4];

		GameObject popUp = Go(r, "PopUp", 5, 1, -1, typeof(ButtonAnimation));
		s.popUp = popUp.GetComponent<ButtonAnimation>();
		for (int i = 0; i < 2; i++) {
			GameObject go = Go(popUp.transform, "Choice" + i, 2 * i - 1, 0, 0, typeof(SlotItemChoiceBehaviour), typeof(Button), typeof(BoxCollider));
			SlotAnim(go);
			SlotItemChoiceBehaviour c = s.choices[i] = go.GetComponent<SlotItemChoiceBehaviour>();
			c.shopController = shop; c.cowboy = s.cowboy; c.playerBehaviour = s.player; c.popUpChoiceSlot = s.popUp;
			c.slotNumber = Pic(go.transform, "number"); c.slotItem = Pic(go.transform, "item"); c.Icon = Pic(go.transform, "icon");
			c.numberTotal = Text(go.transform, "total"); c.upgradeBar = new Renderer[0];
		}

		GameObject dg = Go(r, "Description", 0, 0, 1, typeof(DescriptionShopBehaviour), typeof(ButtonAnimation), typeof(BoxCollider));
		dg.layer = LayerMask.NameToLayer("Button");
		dg.GetComponent<BoxCollider>().size = new Vector3(12, 8, 0.1f);
		DescriptionShopBehaviour d = s.desc = shop.descriptionContainer = dg.GetComponent<DescriptionShopBehaviour>();
		Transform dt = dg.transform;
		d.shopController = shop;
		d.nameItem = Text(dt, "name"); d.priceItemMoney = Text(dt, "pm"); d.descPriceMoneyText = Text(dt, "dpm"); d.descPriceGoldText = Text(dt, "dpg");
		d.priceItemGold = Text(dt, "pg"); d.priceAmmoMoney = Text(dt, "pam"); d.priceAmmoGold = Text(dt, "pag"); d.priceUpgradeMoney = Text(dt, "pum");
		d.description = Text(dt, "desc"); d.messageUpgrade = Text(dt, "mu"); d.textSpeed = Text(dt, "speed"); d.messageError = Text(dt, "me");
		d.youNeedText = Text(dt, "need"); d.descFeatureHat = Text(dt, "feat"); d.messageBuyAndUse = Text(dt, "mbu");
		d.buttonBuyMoney = Btn(dt, "BuyMoney", -3).GetComponent<Button>(); d.buttonBuyGold = Btn(dt, "BuyGold", -1).GetComponent<Button>();
		s.upgrade = Btn(dt, "Upgrade", 1, typeof(ButtonUpgradeBehaviour));
		s.upgrade.GetComponent<ButtonUpgradeBehaviour>().shopController = shop;
		d.buttonUpgradeMoney = s.upgrade.GetComponent<Button>();
		d.buttonBuyAmmoMoney = Btn(dt, "AmmoMoney", 3).GetComponent<Button>(); d.buttonBuyAmmoGold = Btn(dt, "AmmoGold", 5).GetComponent<Button>();
		s.equip = Btn(dt, "Equip", -5, typeof(ButtonEquipBehaviour));
		d.buttonEquip = s.equip.GetComponent<Button>();
		ButtonEquipBehaviour eq = s.equip.GetComponent<ButtonEquipBehaviour>();
		eq.shopController = shop; eq.cowboy = s.cowboy; eq.heartCowboy = heart; eq.popUpChoiceSlot = s.popUp;
		eq.slotChoice1 = s.choices[0]; eq.slotChoice2 = s.choices[1]; eq.playerBehaviour = s.player;
		s.use = Go(dt, "Use", -5, -1, -1, typeof(ButtonUseBehaviour), typeof(Button), typeof(BoxCollider), typeof(MeshRenderer));
		s.use.GetComponent<ButtonUseBehaviour>().cowboy = s.cowboy; s.use.GetComponent<ButtonUseBehaviour>().heartCowboy = heart;
		d.iconItem = Pic(dt, "iconItem"); d.lockHat = Pic(dt, "lockHat"); d.descPriceMoney = Pic(dt, "dpmo"); d.descPriceGold = Pic(dt, "dpgo");
		d.infoWeapon = Go(dt, "infoW", 0, 0, 0); Pic(d.infoWeapon.transform, "w");
		d.infoRider = Go(dt, "infoR", 0, 0, 0); Pic(d.infoRider.transform, "r");
		d.infoHat = Go(dt, "infoH", 0, 0, 0); Pic(d.infoHat.transform, "h");
		d.upgradeBar = new[] { Pic(dt, "ub0").renderer, Pic(dt, "ub1").renderer };
		d.upgradeOn = Tex("upOn"); d.upgradeOff = Tex("upOff");
		d.starsYouNeed = Go(dt, "Stars", 0, 0, 0, typeof(LevelStarsBehaviour)).GetComponent<LevelStarsBehaviour>();
		d.starsYouNeed.star1 = Pic(d.starsYouNeed.transform, "s1"); d.starsYouNeed.star2 = Pic(d.starsYouNeed.transform, "s2"); d.starsYouNeed.star3 = Pic(d.starsYouNeed.transform, "s3");
		d.starsYouNeed.offStar = Tex("off"); d.starsYouNeed.bronzeStar = Tex("bronze"); d.starsYouNeed.silverStar = Tex("silver"); d.starsYouNeed.goldStar = Tex("gold");
		LevelBarBehaviour[] bars = new LevelBarBehaviour[5];
		for (int i = 0; i < 5; i++) {
			bars[i] = Go(dt, "Bar" + i, 0, 0, 0, typeof(LevelBarBehaviour)).GetComponent<LevelBarBehaviour>();
			bars[i].barCategory = (LevelBarBehaviour.BarCategory)i;
			bars[i].barOn = Pic(bars[i].transform, "on"); bars[i].barOff = Pic(bars[i].transform, "off"); bars[i].barMax = Pic(bars[i].transform, "max");
		}
		d.barDamage = bars[0]; d.barFireRate = bars[1]; d.barRange = bars[2]; d.barSpeed = bars[3]; d.barPush = bars[4];
		d.armorDisplay = Go(dt, "Armor", 0, 0, 0, typeof(ArmorDisplayBehaviour)).GetComponent<ArmorDisplayBehaviour>();
		d.armorDisplay.heart1 = Pic(d.armorDisplay.transform, "a1"); d.armorDisplay.heart2 = Pic(d.armorDisplay.transform, "a2"); d.armorDisplay.heart3 = Pic(d.armorDisplay.transform, "a3");
		d.armorDisplay.heartOff = Tex("heartOff"); d.armorDisplay.heartIron = Tex("heartIron");

		Scene.Activate(root);
	}

	// Scene.Fresh/Restart as in Scene.cs, mended: on .NET 10 Scene's reset throws on the compiler's initonly
	// statics ("<PrivateImplementationDetails>") and TypeInitializer.Invoke does not run an initialised
	// type's initializer again, so statics stayed at zero (ShopController.lastTabOpened NORMALGUNS,
	// PlatformManager.category Debug). Here initonly fields are left alone and the initializer is called.
	static void Restart()
	{
		Host.Reset();
		foreach (Assembly a in new[] { typeof(Button).Assembly, typeof(Host).Assembly })
			foreach (Type type in a.GetTypes()) {
				if (type.IsGenericTypeDefinition || type.Name.StartsWith("<") || (type.Namespace != null && type.Namespace.StartsWith("UnityEngine"))) continue;
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				if (type.TypeInitializer == null) continue;
				DynamicMethod init = new DynamicMethod("init", null, Type.EmptyTypes, type.Module, true);
				ILGenerator il = init.GetILGenerator();
				il.Emit(OpCodes.Call, type.TypeInitializer);
				il.Emit(OpCodes.Ret);
				init.Invoke(null, null);
			}
	}
	static void Fresh() { Host.PlayerPrefsFile = null; Restart(); PlayerPrefs.DeleteAll(); }

	static void Open()
	{
		Host.RegisterLevel("Shop", Build);
		Application.LoadLevel("Shop");
		Host.Run(0.2f);
	}
	static void Tap(GameObject go) { Scene.Tap(go); Host.Run(0.1f); }
	static bool Shown(GameObject go) { return go.activeInHierarchy && go.renderer.enabled; }
	static PropsBehaviour Prop(PropType type, int i) { return PropsController.GetPropsOfType(type)[i]; }
	static void NoErrors() { Assert.DoesNotContain(Host.Log, l => l.Contains("Exception")); }
	static string Saved(string key) { return PlayerPrefsSecure.GetString(key); }

	[Fact]
	public void Job11_ShopScreen_FillsTabSlotsLoadoutMoney()
	{
		Fresh();
		PlayerStatsController.IncreaseMoney(1234);
		PlayerStatsController.IncreaseGold(7);
		Open();
		Assert.Equal("1234", s.shop.moneyText.text);
		Assert.Equal("0007", s.money.goldAmount.text);
		Assert.True(Scene.Logged("ChartBoost: caching interstitial"));
		// first visit: normal guns; three guns in four slots
		Assert.Equal("tabOn", TexOf(s.tabs[0].tab));
		Assert.Equal("tabOff", TexOf(s.tabs[1].tab));
		Assert.True(s.slots[0].checkEquiped.renderer.enabled); // Colt is the fresh loadout
		Assert.False(s.slots[1].checkEquiped.renderer.enabled);
		Assert.True(s.slots[2].lockIcon.renderer.enabled);     // Shotgun needs rank 5
		Assert.False(s.slots[1].lockIcon.renderer.enabled);
		Assert.False(s.slots[3].collider.enabled);
		Assert.Equal("Colt", s.slots[0].Icon.renderer.material.mainTexture.name);
		Assert.Equal("upOff", s.slots[0].upgradeBar[0].material.mainTexture.name);
		Assert.Equal("Colt", TexOf(s.pslots[0].Icon));
		Assert.True(s.pslots[0].disponible && s.pslots[1].disponible && !s.pslots[3].disponible);
		Assert.False(s.pslots[1].Icon.renderer.enabled); // empty second gun slot
		// the bombs tab, with an owned bomb in stock
		PropsController.UnlockItem(PropType.PROP_CONSUMWEAPON, 0);
		Prop(PropType.PROP_CONSUMWEAPON, 0).GetMore(4);
		Tap(s.tabs[2].gameObject);
		Assert.Equal(TabCategory.BOMBS, ShopController.lastTab);
		Assert.Equal("tabOn", TexOf(s.tabs[2].tab));
		Assert.Equal("tabOff", TexOf(s.tabs[0].tab));
		Assert.Equal("4", s.slots[0].numberTotal.text);
		Assert.True(s.slots[0].numberTotal.renderer.enabled);
		Assert.Equal("Nuke", s.slots[1].Icon.renderer.material.mainTexture.name);
		Assert.Equal(Color.black, s.slots[1].Icon.renderer.material.color); // not found yet
		Assert.False(s.slots[2].collider.enabled);
		Assert.True(s.pslots[3].disponible && !s.pslots[0].disponible);
		NoErrors();
	}

	[Fact]
	public void Job12_SlotOpensDescription_TouchClosesIt()
	{
		Fresh();
		Open();
		Tap(s.slots[1].gameObject); // Rifle, not owned
		DescriptionShopBehaviour d = s.desc;
		Assert.True(d.collider.enabled);
		Assert.Equal("Rifle", d.nameItem.text);
		Assert.Equal("Rifle text", d.description.text);
		Assert.Equal("300", d.priceItemMoney.text);
		Assert.Equal("2", d.priceItemGold.text);
		Assert.Equal("Get it now!", d.messageBuyAndUse.text);
		Assert.True(Shown(d.buttonBuyMoney.gameObject) && Shown(d.buttonBuyGold.gameObject));
		Assert.False(Shown(s.equip));
		// damage bar: (20 / 3) * level 1 of the catalogue's top damage 20
		Assert.Equal(6f / 20f, d.barDamage.barOn.transform.localScale.x, 3);
		Assert.Equal(1f, d.barDamage.barMax.transform.localScale.x, 3);
		Assert.Equal("off", TexOf(d.starsYouNeed.star1));
		Tap(d.gameObject);
		Assert.False(d.collider.enabled);
		Assert.False(d.nameItem.gameObject.activeInHierarchy);
		Assert.Equal(TabCategory.NORMALGUNS, ShopController.lastTab);
		// riders: iron hearts and bars
		Tap(s.tabs[4].gameObject);
		Tap(s.slots[1].gameObject);
		Assert.Equal("Ostrich", d.nameItem.text);
		Assert.Equal("heartIron", TexOf(d.armorDisplay.heart2));
		Assert.Equal("heartOff", TexOf(d.armorDisplay.heart3));
		Assert.Equal(1f, d.barSpeed.barOn.transform.localScale.x, 3);
		Assert.False(d.upgradeBar[0].enabled);
		NoErrors();
	}

	[Fact]
	public void Job13_Equip_FreeSlotThenChoice_HatOnCowboy_SavedLoadout()
	{
		Fresh();
		string file = Path.GetTempFileName();
		Host.PlayerPrefsFile = file;
		PlayerStatsController.AddXP(5000);
		Open();
		PropsController.UnlockItem(PropType.PROP_NORMALWEAPON, 1);
		PropsController.UnlockItem(PropType.PROP_NORMALWEAPON, 2);
		Tap(s.tabs[0].gameObject);
		Tap(s.slots[1].gameObject);
		Assert.True(Shown(s.equip));
		Tap(s.equip);
		Assert.Equal("Rifle", s.pslots[1].currentItem.propName);
		Assert.Equal("Rifle", s.cowboy.primaryWeapon.GetComponent<PropsBehaviour>().propName);
		Assert.Equal("Rifle", Saved("PrimaryWeapon1"));
		Assert.True(s.slots[1].checkEquiped.renderer.enabled);
		// both gun slots full: the choice pop-up, and the second choice takes the Shotgun
		Tap(s.slots[2].gameObject);
		Tap(s.equip);
		Assert.True(s.choices[1].gameObject.activeInHierarchy);
		Tap(s.choices[1].gameObject);
		Assert.Equal("Shotgun", Saved("PrimaryWeapon1"));
		Assert.Equal("Shotgun", s.pslots[1].currentItem.propName);
		Assert.Equal("Shotgun", s.cowboy.primaryWeapon.GetComponent<PropsBehaviour>().propName);
		// a hat goes on the cowboy
		PropsController.UnlockItem(PropType.PROP_HAT, 1);
		Tap(s.tabs[3].gameObject);
		Tap(s.slots[1].gameObject);
		Tap(s.equip);
		Host.Step();
		Assert.Equal("Helmet", s.cowboy.GetComponentInChildren<HatBehaviour>().GetComponent<PropsBehaviour>().propName);
		Assert.Single(s.cowboy.GetComponentsInChildren<HatBehaviour>());
		NoErrors();
		// read back after a restart
		Restart();
		Open();
		Assert.Equal("Colt", PropsController.GetPrimaryWeapon(0, false).GetComponent<PropsBehaviour>().propName);
		Assert.Equal("Shotgun", PropsController.GetPrimaryWeapon(1, false).GetComponent<PropsBehaviour>().propName);
		Assert.Equal("Helmet", PropsController.GetCurrentHat(false).GetComponent<PropsBehaviour>().propName);
		Assert.Equal("Shotgun", TexOf(s.pslots[1].Icon));
		File.Delete(file);
	}

	[Fact]
	public void Job14_Upgrade_PaysDoublingPriceWhenMoneyAllows()
	{
		Fresh();
		PlayerStatsController.IncreaseMoney(350);
		Open();
		PropsController.UnlockItem(PropType.PROP_NORMALWEAPON, 0);
		Tap(s.slots[0].gameObject);
		Assert.True(Shown(s.upgrade));
		Assert.Equal("100", s.desc.priceUpgradeMoney.text);
		Tap(s.upgrade);
		PropsBehaviour colt = Prop(PropType.PROP_NORMALWEAPON, 0);
		Assert.Equal(2, colt.GetUpgradeLevel());
		Assert.Equal(250, PlayerStatsController.GetMoneyAmount());
		Assert.Equal("Colt||0||2||False||True||True", Saved("Prop_PROP_NORMALWEAPON_Colt"));
		Assert.Equal("200", s.desc.priceUpgradeMoney.text);
		Assert.Equal("upOn", s.desc.upgradeBar[0].material.mainTexture.name);
		Tap(s.upgrade);
		Assert.Equal(3, colt.GetUpgradeLevel());
		Assert.Equal(50, PlayerStatsController.GetMoneyAmount());
		Assert.Equal("Max Upgrade", s.desc.messageUpgrade.text);
		Assert.False(Shown(s.upgrade));
		NoErrors();
	}

	[Fact]
	public void Upgrade_WithoutEnoughMoney_ChangesNothing()
	{
		Fresh();
		PlayerStatsController.IncreaseMoney(99);
		Open();
		PropsController.UnlockItem(PropType.PROP_NORMALWEAPON, 1);
		Tap(s.slots[1].gameObject);
		Tap(s.upgrade);
		Assert.Equal(1, Prop(PropType.PROP_NORMALWEAPON, 1).GetUpgradeLevel());
		Assert.Equal(99, PlayerStatsController.GetMoneyAmount());
		Assert.Equal("100", s.desc.priceUpgradeMoney.text);
	}

	[Fact]
	public void Job15_ItemRules_OwnLockFindAmmoUpgrade_SurviveRestart()
	{
		Fresh();
		string file = Path.GetTempFileName();
		Host.PlayerPrefsFile = file;
		Open();
		PropsBehaviour ostrich = Prop(PropType.PROP_RIDER, 1), laser = Prop(PropType.PROP_SPECIALWEAPON, 0), shotgun = Prop(PropType.PROP_NORMALWEAPON, 2);
		Assert.True(ostrich.isLocked());
		Assert.False(ostrich.HaveIt());
		Assert.False(shotgun.HaveIt()); // rank 0 < 5
		PlayerStatsController.AddXP(5000);
		Assert.True(shotgun.HaveIt() && shotgun.CanUseIt());
		Assert.False(shotgun.UseIt(0)); // guns are never used up
		PropsController.UnlockItem(PropType.PROP_RIDER, 1);
		Assert.True(ostrich.isMine() && !ostrich.isLocked());
		Assert.False(laser.isDiscovery());
		PropsController.FoundItem(PropType.PROP_SPECIALWEAPON, 0);
		Assert.False(laser.FoundIt()); // only once
		Assert.True(laser.HaveIt());
		laser.GetMore(3);
		Assert.True(laser.UseIt(2));
		Assert.False(laser.UseIt(2));
		laser.Upgrade(); laser.Upgrade();
		Assert.Equal(2, laser.GetUpgradeLevel()); // stops at upgradeMaxLevel
		laser.SaveToDisk();
		shotgun.SaveToDisk();
		Restart();
		Open();
		laser = Prop(PropType.PROP_SPECIALWEAPON, 0);
		Assert.Equal("Laser||1||2||False||True||True", laser.Serialize());
		Assert.True(Prop(PropType.PROP_RIDER, 1).CanUseIt());
		Assert.True(Prop(PropType.PROP_NORMALWEAPON, 2).isMine());
		Assert.False(Prop(PropType.PROP_CONSUMWEAPON, 1).isDiscovery()); // special bomb, untouched
		NoErrors();
		File.Delete(file);
	}

	[Fact]
	public void Job16_UnlockAll_OnlyInDebugBuild()
	{
		Fresh();
		Open();
		Vector2 button = new Vector2(60, Screen.height - 30);
		Host.Tap(button);
		Host.Run(0.2f);
		Assert.Equal(0, PlayerStatsController.GetMoneyAmount());
		Assert.False(Prop(PropType.PROP_HAT, 1).isMine());
		PlatformManager.category = Category.Debug;
		Host.Tap(button);
		Host.Run(0.2f);
		Assert.Equal(10000, PlayerStatsController.GetMoneyAmount());
		Assert.Equal(50, PlayerStatsController.GetGoldAmount());
		Assert.Equal(9, PlayerStatsController.GetPlayerRank());
		Assert.True(Scene.Logged("Fading to level Shop"));
		foreach (PropType type in Enum.GetValues(typeof(PropType)))
			foreach (PropsBehaviour p in PropsController.GetPropsOfType(type))
				Assert.True(p.isMine() && !p.isLocked() && p.isDiscovery(), p.propName);
		Assert.Equal("10000", s.shop.moneyText.text); // the reloaded shop
		NoErrors();
	}

	[Fact]
	public void Shop_OpensNextTabEachVisit_AndAdsFollowTheSettings()
	{
		Fresh();
		Open();
		Open();
		Assert.Equal("tabOn", TexOf(s.tabs[1].tab));
		Assert.Same(s.pslots[2], PlayerBehaviour.selectSlot);
		Assert.Single(Host.Log.FindAll(l => l.Contains("ChartBoost: caching")));
		ChartBoostStarter starter = Scene.Activate(Scene.Make("CB", typeof(ChartBoostStarter))).GetComponent<ChartBoostStarter>();
		starter.showAtOtherMenu = true;
		Open(); Open(); Open();
		Assert.Equal("tabOn", TexOf(s.tabs[4].tab));
		Assert.Equal(3, Host.Log.FindAll(l => l.Contains("ChartBoost: showing")).Count);
		Open();
		Assert.Equal("tabOn", TexOf(s.tabs[0].tab));
		PlayerStatsController.SetNoAds();
		Host.Log.Clear();
		Open();
		Assert.False(Scene.Logged("ChartBoost"));
		NoErrors();
	}

	[Fact]
	public void Description_LockedByRank_NoAmmo_Undiscovered_Equipped()
	{
		Fresh();
		Open();
		DescriptionShopBehaviour d = s.desc;
		Tap(s.slots[2].gameObject); // Shotgun: rank 5
		Assert.Equal("Level up to buy this item!", d.messageError.text);
		Assert.Equal("silver", TexOf(d.starsYouNeed.star2));
		Assert.Equal("off", TexOf(d.starsYouNeed.star3));
		Assert.False(Shown(d.buttonBuyMoney.gameObject));
		Tap(d.gameObject);
		Tap(s.slots[0].gameObject); // Colt, in the loadout
		Assert.Equal("Equiped", d.messageError.text);
		Assert.False(Shown(s.equip));
		Tap(d.gameObject);
		Tap(s.tabs[2].gameObject);
		Tap(s.slots[0].gameObject); // TNT: no ammo
		Assert.Equal("You dont have any Ammo", d.messageUpgrade.text);
		Assert.True(Shown(d.buttonBuyAmmoMoney.gameObject));
		Assert.False(Shown(s.equip));
		Tap(d.gameObject);
		Tap(s.slots[1].gameObject); // Nuke: not found
		Assert.Equal("Explore and find it!", d.messageBuyAndUse.text);
		Assert.False(Shown(d.buttonBuyAmmoMoney.gameObject));
		NoErrors();
	}

	[Fact]
	public void SpecialAndBombs_EquipAndUseFillTheSelectedSlot()
	{
		Fresh();
		Open();
		PropsController.UnlockItem(PropType.PROP_SPECIALWEAPON, 0);
		PropsController.FoundItem(PropType.PROP_SPECIALWEAPON, 0);
		Tap(s.tabs[1].gameObject);
		Assert.Same(s.pslots[2], PlayerBehaviour.selectSlot);
		Tap(s.slots[0].gameObject);
		Tap(s.equip);
		Assert.Equal("Laser", Saved("PrimaryWeapon2"));
		Assert.Equal("Laser", s.pslots[2].currentItem.propName);
		Assert.Equal("Laser", s.cowboy.primaryWeapon.GetComponent<PropsBehaviour>().propName);
		// bombs: equip fills Bomb1, then the Use button puts the other bomb in the selected Bomb2
		for (int i = 0; i < 2; i++) {
			PropsController.UnlockItem(PropType.PROP_CONSUMWEAPON, i);
			PropsController.FoundItem(PropType.PROP_CONSUMWEAPON, i);
			Prop(PropType.PROP_CONSUMWEAPON, i).GetMore(i + 2);
		}
		Tap(s.tabs[2].gameObject);
		Tap(s.slots[0].gameObject);
		Tap(s.equip);
		Assert.Equal("TNT", Saved("SecondaryWeapon0"));
		Assert.Equal("2", s.pslots[3].numberTotal.text);
		Tap(s.pslots[4].gameObject);
		Assert.Same(s.pslots[4], PlayerBehaviour.selectSlot);
		Tap(s.slots[1].gameObject);
		Tap(s.use);
		Assert.Equal("Nuke", Saved("SecondaryWeapon1"));
		Assert.Equal("Nuke", s.pslots[4].currentItem.propName);
		Assert.Equal("Nuke", s.cowboy.secondaryWeapon.GetComponent<PropsBehaviour>().propName);
		Assert.Equal(3, s.cowboy.secondaryWeapon.currentAmmo);
		// hats and riders take no loadout slot
		Tap(s.tabs[3].gameObject);
		Assert.Null(PlayerBehaviour.selectSlot);
		NoErrors();
	}

	[Fact]
	public void PropsController_LiveObjects_CopiesSaveForTheCatalogue_BadRecords()
	{
		Fresh();
		Open();
		WeaponBase live = PropsController.GetPrimaryWeapon(0, true);
		Assert.Same(live, PropsController.GetPrimaryWeapon(0, true));
		Assert.NotSame(Prop(PropType.PROP_NORMALWEAPON, 0).GetComponent<WeaponBase>(), live);
		Assert.Null(PropsController.GetPrimaryWeapon(1, true));
		Assert.Null(PropsController.GetSecondaryWeapon(0, false));
		Assert.Equal("Horse", PropsController.GetCurrentRider(false).GetComponent<PropsBehaviour>().propName);
		Assert.Equal(4f, RiderBehaviour.pushMAX);
		Assert.Equal(20f, WeaponBase.fireDamageMAX);
		// a copy carries the item's state, and saving it updates the catalogue item
		PropsBehaviour tnt = Prop(PropType.PROP_CONSUMWEAPON, 0);
		tnt.GetMore(5);
		PropsBehaviour copy = PropsController.InstantiateConsumableWeapon(0).GetComponent<PropsBehaviour>();
		Assert.Equal(5, copy.GetQuantity());
		copy.GetMore(1);
		copy.SaveToDisk();
		Assert.Equal(6, tnt.GetQuantity());
		PropsController.SetPrimaryWeapon(0, Prop(PropType.PROP_NORMALWEAPON, 1));
		Assert.Equal("Rifle", PropsController.GetPrimaryWeapon(0, true).GetComponent<PropsBehaviour>().propName);
		// records of another item or of another form do not load
		Assert.False(tnt.Unserialize("Nuke||1||1||False||True||True"));
		Assert.False(tnt.Unserialize("TNT||1||1"));
		Assert.True(tnt.Unserialize(""));
		Assert.Equal(0, tnt.GetQuantity());
		Assert.True(Scene.Logged("Error Unserialize PropBehaviour TNT"));
	}
}
