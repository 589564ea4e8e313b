// Shop jobs (11-16) and the item rules: the "Shop" level is built here as its scene would be.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;
using PC = PropsController;
using Stats = PlayerStatsController;

public class ShopTests
{
	/// <summary>
	/// Static references to the parts that Build makes, so the tests can reach the loaded shop.
	/// Build assigns them again on every load of the level.
	/// </summary>
	static ShopController shop; static PlayerBehaviour player; static SlotItemBehaviour[] slots = new SlotItemBehaviour[4];
	static TabIconBehaviour[] tabs = new TabIconBehaviour[5]; static SlotPlayerBehaviour[] pslots = new SlotPlayerBehaviour[5];
	static DescriptionShopBehaviour desc; static CowboyBehaviour cowboy; static SlotItemChoiceBehaviour[] choices = new SlotItemChoiceBehaviour[2];
	static ButtonAnimation popUp; static MoneyBehaviour money; static LevelHeartBehaviour heart; static Component equip, use, upgrade;

	/// <summary>
	/// The extra components a part needs so that a test can tap it.
	/// </summary>
	static readonly Type[] Touch = { typeof(Button), typeof(BoxCollider) };
	/// <summary>
	/// Creates an active object. Under an inactive parent it stays inactive in the hierarchy until
	/// its root is activated.
	/// </summary>
	static GameObject Go(Transform parent, string name, float x, float y, float z, params Type[] types)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent; go.transform.localPosition = new Vector3(x, y, z);
		foreach (Type t in types) go.AddComponent(t);
		return go;
	}
	static GameObject Pic(Transform p, string name) { return Go(p, name, 0, 0, 0, typeof(MeshRenderer)); }
	static Texture Tex(string name) { return new Texture { name = name }; }
	/// <summary>
	/// Tests compare textures by name, because Tex names each texture after its field or its item.
	/// </summary>
	static string TexOf(GameObject go) { return go.renderer.material.mainTexture.name; }
	// An object with T (and more); unset pictures, texts, textures and bars are made as children named
	// after their fields, the shop, cowboy, loadout and hearts linked. Slots get their clip.
	static T Part<T>(Transform parent, float x, float y, float z, params Type[] more) where T : Component
	{
		GameObject go = Go(parent, typeof(T).Name, x, y, z, typeof(T));
		foreach (Type t in more) go.AddComponent(t);
		foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour>())
		foreach (FieldInfo f in c.GetType().GetFields()) {
			// Fields that already hold a value are left as they are.
			if (f.GetValue(c) != null) continue;
			if (f.FieldType == typeof(GameObject)) f.SetValue(c, Pic(go.transform, f.Name));
			if (f.FieldType == typeof(TextMesh)) f.SetValue(c, Go(go.transform, f.Name, 0, 0, 0, typeof(TextMesh), typeof(MeshRenderer)).GetComponent<TextMesh>());
			if (f.FieldType == typeof(Texture)) f.SetValue(c, Tex(f.Name));
			// A field is linked only when its type matches exactly and that part already exists.
			// This is why Build makes the cowboy and the heart before the shop, and the shop
			// before the parts that refer to it.
			foreach (Component k in new Component[] { shop, cowboy, player, heart })
				if (k != null && f.FieldType == k.GetType()) f.SetValue(c, k);
			// Renderer arrays such as upgradeBar get two child pictures, bar0 and bar1.
			if (f.FieldType == typeof(Renderer[])) f.SetValue(c, new[] { Pic(go.transform, "bar0").renderer, Pic(go.transform, "bar1").renderer });
		}
		// Every type whose name starts with "Slot" gets a 0.6 s Slot_Item clip on an added
		// Animation.
		if (typeof(T).Name.StartsWith("Slot")) go.AddComponent<Animation>().AddClip(new AnimationClip("Slot_Item", 0.6f), "Slot_Item");
		return go.GetComponent<T>();
	}
	/// <summary>
	/// A button sits at z -1 and always gets a collider and a renderer after any extra types.
	/// </summary>
	static Button Btn(Transform p, float x, float y, params Type[] more) { return Part<Button>(p, x, y, -1, more.Concat(new[] { typeof(BoxCollider), typeof(MeshRenderer) }).ToArray()); }

	/// <summary>
	/// Catalogue items start inactive, cost 2 gold and 100 to upgrade, and their icon texture
	/// carries the item's name. The result is handed to Host.Prefab.
	/// </summary>
	static PropsBehaviour Item(string name, PropType type, int price, int upMax, int minRank, bool locked, params Type[] types)
	{
		PropsBehaviour p = Scene.Make(name, types.Concat(new[] { typeof(MeshRenderer), typeof(PropsBehaviour) }).ToArray()).GetComponent<PropsBehaviour>();
		p.propName = name; p.type = type; p.price = price; p.priceGold = 2; p.priceUpgrade = 100;
		p.upgradeMaxLevel = upMax; p.minimumXPLevel = minRank; p.startLocked = locked; p.icon = Tex(name);
		return Host.Prefab(p);
	}
	/// <summary>
	/// Fire rate and range both top out at 10. Only the damage varies, so the highest damage (20,
	/// the Rifle) sets the damage scale.
	/// </summary>
	static PropsBehaviour Weapon(string name, PropType type, int price, int upMax, int minRank, int damage, bool special = false)
	{
		PropsBehaviour p = Item(name, type, price, upMax, minRank, false, typeof(WeaponBase));
		p.specialBomb = special;
		WeaponBase w = p.GetComponent<WeaponBase>();
		w.fireDamageMaxLevel = damage; w.fireRateMaxLevel = 10; w.fireRangeMaxLevel = 10;
		return p;
	}
	/// <summary>
	/// The hearts set speed to 1 + hearts and push to 2 × hearts. The Horse gets 1 and 0; the
	/// Ostrich gets 3 and 4, which the catalogue test expects as pushMAX.
	/// </summary>
	static PropsBehaviour Rider(string name, int hearts, bool locked)
	{
		PropsBehaviour p = Item(name, RD, 400, 1, 0, locked, typeof(RiderBehaviour), typeof(AudioSource), typeof(Animation));
		RiderBehaviour r = p.GetComponent<RiderBehaviour>();
		r.ironHearts = hearts; r.speedMultiplier = 1 + hearts; r.pushStrenght = 2 * hearts;
		p.animation.AddClip(r.idleAnimation = new AnimationClip("idle", 1), "idle");
		p.animation.AddClip(r.walkAnimation = new AnimationClip("walk", 1), "walk");
		return p;
	}

	// The Shop level: catalogue, shop, tabs, grid slots, loadout, description, choice pop-up, cowboy.
	static void Build()
	{
		// Build runs on every load of "Shop". Without this reset, Part would link the objects from
		// the previous load.
		shop = null; cowboy = null; player = null; heart = null;
		Scene.MainCamera();
		// The root stays inactive until the end, so all fields are set before any part wakes.
		Transform r = Scene.Make("ShopScene").transform;
		PropsController props = Part<PropsController>(r, 0, 0, 0);
		// The Shotgun needs rank 5. Every normal weapon can be upgraded to level 3.
		props.normalWeapons = new[] { Weapon("Colt", NW, 100, 3, 0, 12), Weapon("Rifle", NW, 300, 3, 0, 20), Weapon("Shotgun", NW, 500, 3, 5, 15) };
		props.specialWeapons = new[] { Weapon("Laser", SW, 50, 2, 0, 18) };
		props.consumableWeapons = new[] { Weapon("TNT", CW, 10, 2, 0, 8), Weapon("Nuke", CW, 90, 2, 0, 9, true) };
		Type[] hat = { typeof(HatBehaviour), typeof(Rigidbody) };
		props.hats = new[] { Item("Stetson", HT, 0, 1, 0, false, hat), Item("Helmet", HT, 200, 1, 0, false, hat) };
		props.riders = new[] { Rider("Horse", 0, false), Rider("Ostrich", 2, true) };

		// The cowboy and the heart come before the shop, so Part links them into the shop's
		// fields.
		cowboy = Part<CowboyBehaviour>(r, 20, 0, 0);
		cowboy.maxLife = 3;
		cowboy.weaponBone = Go(cowboy.transform, "WeaponBone", 0, 1, 0).transform;
		cowboy.hatBone = Go(cowboy.transform, "HatBone", 0, 2, 0).transform;
		heart = Part<LevelHeartBehaviour>(r, 20, 5, 0);

		shop = Part<ShopController>(r, 0, 0, 0);
		money = Part<MoneyBehaviour>(r, 0, 0, 0);
		for (int i = 0; i < 5; i++) {
			tabs[i] = Part<TabIconBehaviour>(r, -6 + 2 * i, 4.5f, 0, Touch);
			tabs[i].idTab = (TabCategory)i;
		}
		shop.tabs = tabs;
		shop.slotItensContainer = Part<ButtonAnimation>(r, 0, 0, 0);
		for (int i = 0; i < 4; i++) {
			// The grid slots are children of the container, at x -4, -2, 0 and 2.
			slots[i] = Part<SlotItemBehaviour>(shop.slotItensContainer.transform, -4 + 2 * i, 2, 2, Touch);
		}
		shop.slotItens = slots;
		// The player is built before its slots, so Part links each slot back to it.
		player = shop.slotPlayer = Part<PlayerBehaviour>(r, -7, 0, 0);
		for (int i = 0; i < 5; i++) {
			pslots[i] = Part<SlotPlayerBehaviour>(player.transform, 0, 3 - i, 0, Touch);
			pslots[i].TypeSlot = (TypeSlotPlayer)i;
		}
		// pslots[2] gets no player field; it is the slot the special tab selects.
		player.primaryGun = pslots[0]; player.secundaryGun = pslots[1]; player.bomb1 = pslots[3]; player.bomb2 = pslots[4];
		popUp = Part<ButtonAnimation>(r, 5, 1, -1);
		for (int i = 0; i < 2; i++) {
			choices[i] = Part<SlotItemChoiceBehaviour>(popUp.transform, 2 * i - 1, 0, 0, Touch);
			choices[i].popUpChoiceSlot = popUp;
		}

		// The description has a 12×8 collider on the "Button" layer, so tapping anywhere on it
		// reaches the description.
		DescriptionShopBehaviour d = desc = shop.descriptionContainer = Part<DescriptionShopBehaviour>(r, 0, 0, 1, typeof(ButtonAnimation), typeof(BoxCollider));
		d.gameObject.layer = LayerMask.NameToLayer("Button");
		d.GetComponent<BoxCollider>().size = new Vector3(12, 8, 0.1f);
		Transform dt = d.transform;
		d.buttonBuyMoney = Btn(dt, -3, -3); d.buttonBuyGold = Btn(dt, -1, -3);
		d.buttonUpgradeMoney = Btn(dt, 1, -3, typeof(ButtonUpgradeBehaviour));
		d.buttonBuyAmmoMoney = Btn(dt, 3, -3); d.buttonBuyAmmoGold = Btn(dt, 5, -3);
		d.buttonEquip = Btn(dt, -5, -3, typeof(ButtonEquipBehaviour));
		upgrade = d.buttonUpgradeMoney; equip = d.buttonEquip;
		ButtonEquipBehaviour eq = equip.GetComponent<ButtonEquipBehaviour>();
		eq.popUpChoiceSlot = popUp; eq.slotChoice1 = choices[0]; eq.slotChoice2 = choices[1];
		// Use is a child of the description but is kept only in the static field.
		use = Btn(dt, -5, -1, typeof(ButtonUseBehaviour));
		d.starsYouNeed = Part<LevelStarsBehaviour>(dt, 0, 0, 0);
		LevelBarBehaviour[] bars = new LevelBarBehaviour[5];
		for (int i = 0; i < 5; i++) {
			bars[i] = Part<LevelBarBehaviour>(dt, 0, 0, 0);
			bars[i].barCategory = (LevelBarBehaviour.BarCategory)i;
		}
		d.barDamage = bars[0]; d.barFireRate = bars[1]; d.barRange = bars[2]; d.barSpeed = bars[3]; d.barPush = bars[4];
		d.armorDisplay = Part<ArmorDisplayBehaviour>(dt, 0, 0, 0);
		// Activating the root last wakes every part, as a loaded scene would.
		Scene.Activate(r.gameObject);
	}

	/// <summary>
	/// Restart keeps the saved prefs and Fresh wipes them. Both register the builder again so that
	/// loading "Shop" runs Build.
	/// </summary>
	static void Restart() { Scene.Restart(); Host.RegisterLevel("Shop", Build); }
	static void Fresh() { Scene.Fresh(); Host.RegisterLevel("Shop", Build); }

	/// <summary>
	/// Loads the level and gives it 0.2 s to start.
	/// </summary>
	static void Open() { Application.LoadLevel("Shop"); Host.Run(0.2f); }
	static void Tap(Component c) { Scene.Tap(c.gameObject); Host.Run(0.1f); }
	/// <summary>
	/// Counts as shown only when the object is active in the hierarchy and its renderer is on.
	/// </summary>
	static bool Shown(Component c) { return c.gameObject.activeInHierarchy && c.renderer.enabled; }
	static PropsBehaviour Prop(PropType type, int i) { return PropsController.GetPropsOfType(type)[i]; }
	static string Name(Component c) { return c.GetComponent<PropsBehaviour>().propName; }
	static void NoErrors() { Assert.DoesNotContain(Host.Log, l => l.Contains("Exception")); }
	static string Saved(string key) { return PlayerPrefsSecure.GetString(key); }
	/// <summary>
	/// Counts the scene objects whose item carries this name.
	/// </summary>
	static int Copies(string name) { return UnityEngine.Object.FindObjectsOfType<PropsBehaviour>().Count(p => p.propName == name); }
	const PropType NW = PropType.PROP_NORMALWEAPON, SW = PropType.PROP_SPECIALWEAPON, CW = PropType.PROP_CONSUMWEAPON, RD = PropType.PROP_RIDER, HT = PropType.PROP_HAT;

	[Fact]
	public void Job11_ShopScreen_FillsTabSlotsLoadoutMoney()
	{
		Fresh();
		Stats.IncreaseMoney(1234);
		Stats.IncreaseGold(7);
		Open();
		// Money is written as is; gold is padded to four digits.
		Assert.Equal("1234 0007", shop.moneyText.text + " " + money.goldAmount.text);
		Assert.True(Scene.Logged("ChartBoost: caching interstitial"));
		Assert.Equal("showTabTexture", TexOf(tabs[0].tab));
		Assert.Equal("hideTabTexture", TexOf(tabs[1].tab));
		Assert.True(slots[0].checkEquiped.renderer.enabled); // Colt, the fresh loadout
		Assert.False(slots[1].checkEquiped.renderer.enabled || slots[1].lockIcon.renderer.enabled);
		Assert.True(slots[2].lockIcon.renderer.enabled); // Shotgun needs rank 5
		// There are only three normal weapons, so the fourth slot takes no taps.
		Assert.False(slots[3].collider.enabled);
		Assert.Equal("Colt", TexOf(pslots[0].Icon));
		Assert.True(pslots[0].disponible && pslots[1].disponible && !pslots[3].disponible);
		Assert.False(pslots[1].Icon.renderer.enabled); // empty second gun slot
		// TNT is unlocked and given 4 ammo before its tab opens, so the slot shows 4.
		PC.UnlockItem(CW, 0);
		Prop(CW, 0).GetMore(4);
		Tap(tabs[2]);
		Assert.Equal("slotOff", TexOf(slots[0].slotItem)); // owned
		Assert.Equal("slotBlack", TexOf(slots[1].slotItem));
		Assert.Equal("showTabTexture", TexOf(tabs[2].tab));
		Assert.Equal("4", slots[0].numberTotal.text);
		Assert.Equal(Color.black, slots[1].Icon.renderer.material.color); // Nuke, not found yet
		Assert.True(pslots[3].disponible && !pslots[0].disponible);
		NoErrors();
	}

	[Fact]
	public void Job12_SlotOpensDescription_TouchClosesIt()
	{
		Fresh(); Open();
		DescriptionShopBehaviour d = desc;
		Tap(slots[1]); // Rifle, not owned
		Assert.Equal("Rifle", d.nameItem.text);
		Assert.Equal("300", d.priceItemMoney.text);
		Assert.Equal("Get it now!", d.messageBuyAndUse.text);
		Assert.True(Shown(d.buttonBuyMoney) && Shown(d.buttonBuyGold) && !Shown(d.buttonEquip));
		// (20 / 3) * level 1 of the top damage 20
		Assert.Equal(6f / 20f, d.barDamage.barOn.transform.localScale.x, 3);
		// The Rifle's 20 is the top damage, so its maximum bar is full.
		Assert.Equal(1f, d.barDamage.barMax.transform.localScale.x, 3);
		Tap(d);
		Assert.False(d.collider.enabled || d.nameItem.gameObject.activeInHierarchy);
		// riders: iron hearts and bars
		Tap(tabs[4]); Tap(slots[1]);
		Assert.Equal("Ostrich", d.nameItem.text);
		// The Ostrich has 2 iron hearts, so the second heart uses the iron picture.
		Assert.Equal("heartIron", TexOf(d.armorDisplay.heart2));
		Assert.Equal(1f, d.barSpeed.barOn.transform.localScale.x, 3);
		Assert.False(d.upgradeBar[0].enabled);
		// a price of zero offers no buy button in that currency
		Prop(NW, 1).priceGold = Prop(SW, 0).priceGold = Prop(CW, 0).priceGold = 0;
		PC.FoundItem(SW, 0);
		Tap(d); Tap(tabs[0]); Tap(slots[1]);
		Assert.False(Shown(d.buttonBuyGold));
		// t is 1 and then 2, the special and consumable tabs; each first slot has a gold price of
		// 0.
		for (int t = 1; t < 3; t++) { Tap(d); Tap(tabs[t]); Tap(slots[0]); Assert.False(Shown(d.buttonBuyAmmoGold)); }
		// A standalone bar with no parent, given 0.1 s to start.
		EfficiencyBarBehaviour bar = Part<EfficiencyBarBehaviour>(null, 0, 0, 0);
		Host.Run(0.1f);
		WeaponBase w = Prop(NW, 0).GetComponent<WeaponBase>();
		WeaponBase.efectivityMAX = 10; w.alienEfectivity = 8;
		bar.SetEffetivity(w);
		Assert.Equal(1f, bar.indicator.transform.localPosition.x); // the alien end
		NoErrors();
	}

	[Fact]
	public void Job13_Equip_FreeSlotThenChoice_HatOnCowboy_SavedLoadout()
	{
		Fresh();
		// A prefs file lets the loadout survive the Restart further down.
		string file = Host.PlayerPrefsFile = Path.GetTempFileName();
		// 5000 XP reaches the rank 5 the Shotgun needs.
		Stats.AddXP(5000);
		Open();
		PC.UnlockItem(NW, 1); PC.UnlockItem(NW, 2);
		Tap(tabs[0]); Tap(slots[1]); Tap(equip);
		Assert.Equal("Rifle", Name(cowboy.primaryWeapon));
		Assert.Equal("Rifle", Saved("PrimaryWeapon1"));
		Assert.True(slots[1].checkEquiped.renderer.enabled);
		Assert.Equal(1, Copies("Rifle")); // only the cowboy's
		// both gun slots full: the choice pop-up
		Tap(slots[2]); Tap(equip);
		Assert.True(choices[1].gameObject.activeInHierarchy);
		// The second choice replaces the second gun slot, which is saved as PrimaryWeapon1.
		Tap(choices[1]);
		Assert.Equal("Shotgun", Saved("PrimaryWeapon1"));
		Assert.Equal("Shotgun", Name(cowboy.primaryWeapon));
		Assert.Equal(1, Copies("Shotgun"));
		// The first choice puts the Rifle into slot 0.
		Tap(slots[1]); Tap(equip); Tap(choices[0]);
		Assert.Equal("Rifle", Saved("PrimaryWeapon0"));
		Assert.Equal(1, Copies("Rifle"));
		// a special weapon choice changes no slot
		Tap(slots[0]); choices[1].TypeSlot = TypeSlotPlayer.SpecialWeapon; popUp.ShowButton(); Tap(choices[1]);
		Assert.Equal("Rifle", Saved("PrimaryWeapon0"));
		PC.UnlockItem(HT, 1);
		Tap(tabs[3]); Tap(slots[1]); Tap(equip);
		Assert.Equal("Helmet", Name(cowboy.GetComponentInChildren<HatBehaviour>()));
		// Equipping a hat replaces the old one instead of adding another.
		Assert.Single(cowboy.GetComponentsInChildren<HatBehaviour>());
		PC.UnlockItem(RD, 1);
		Tap(tabs[4]); Tap(slots[1]); Tap(equip);
		Assert.Equal("Ostrich", Name(cowboy.GetComponentsInChildren<RiderBehaviour>().Single()));
		// The Ostrich's speed multiplier of 3 is expected to give 9.
		Assert.Equal(9f, cowboy.movement.maxForwardSpeed);
		Assert.Equal("silverHeart", TexOf(heart.heart2));
		NoErrors();
		Restart();
		Open();
		// After the restart the saved hat and loadout come back from the file.
		Assert.Equal("Helmet", Name(PC.GetCurrentHat(false)));
		Assert.Equal("Shotgun", TexOf(pslots[1].Icon));
		File.Delete(file);
	}

	[Fact]
	public void Job14_Upgrade_PaysDoublingPriceWhenMoneyAllows()
	{
		Fresh();
		Stats.IncreaseMoney(250);
		Open();
		PC.UnlockItem(NW, 0);
		Tap(slots[0]);
		Assert.Equal("100", desc.priceUpgradeMoney.text);
		// The first upgrade costs 100 of the 250, leaving 150. The price then doubles to 200.
		Tap(upgrade);
		Assert.Equal(2, Prop(NW, 0).GetUpgradeLevel());
		Assert.Equal(150, Stats.GetMoneyAmount());
		Assert.Equal("Colt||0||2||False||True||True", Saved("Prop_PROP_NORMALWEAPON_Colt"));
		Assert.Equal("200", desc.priceUpgradeMoney.text);
		Tap(upgrade); // 150 < 200
		Assert.Equal(2, Prop(NW, 0).GetUpgradeLevel());
		Stats.IncreaseMoney(50);
		// Adding 50 brings the money to exactly 200, which pays for level 3, the Colt's maximum.
		Tap(upgrade);
		Assert.Equal(3, Prop(NW, 0).GetUpgradeLevel());
		Assert.Equal(0, Stats.GetMoneyAmount());
		Assert.Equal("Max Upgrade", desc.messageUpgrade.text);
		Assert.False(Shown(upgrade));
		Tap(desc);
		Assert.Equal("upgradeOn", slots[0].upgradeBar[1].material.mainTexture.name);
		NoErrors();
	}

	[Fact]
	public void Job15_ItemRules_OwnLockFindAmmoUpgrade_SurviveRestart()
	{
		Fresh();
		string file = Host.PlayerPrefsFile = Path.GetTempFileName();
		Open();
		PropsBehaviour ostrich = Prop(RD, 1), laser = Prop(SW, 0), shotgun = Prop(NW, 2);
		Assert.False(ostrich.HaveIt()); // locked
		// The player starts at rank 0, below the Shotgun's 5.
		Assert.False(shotgun.HaveIt()); // rank 0 < 5
		Stats.AddXP(5000);
		Assert.True(shotgun.HaveIt() && shotgun.CanUseIt());
		Assert.False(shotgun.UseIt(0)); // guns are never used up
		// a gift: unlock and own
		ostrich.Unlock(); ostrich.HaveIt_Force(); ostrich.SaveToDisk();
		// a pickup of the hidden weapon, on a copy of the item
		Assert.False(laser.isDiscovery());
		// The pickup works on a new copy of the Laser. Saving that copy updates the catalogue
		// item, since both have the same name.
		PropsBehaviour found = PC.InstantiateSpecialWeapon(0).GetComponent<PropsBehaviour>();
		found.Unlock(); found.HaveIt(); found.FoundIt();
		found.GetMore(Stats.hiddenWeaponAmmo);
		found.SaveToDisk();
		Assert.True(laser.isDiscovery() && laser.isMine());
		Assert.False(laser.FoundIt()); // only once
		Assert.True(laser.UseIt(4));
		Assert.False(laser.UseIt(2));
		laser.Upgrade(); laser.Upgrade();
		// Starting from level 1, the first call reaches the maximum of 2 and the second one leaves
		// it there.
		Assert.Equal(2, laser.GetUpgradeLevel()); // stops at upgradeMaxLevel
		Assert.False(laser.Upgrade());
		laser.SaveToDisk();
		Restart();
		Open();
		Assert.Equal("Laser||1||2||False||True||True", Prop(SW, 0).Serialize());
		Assert.True(Prop(RD, 1).CanUseIt());
		// Nuke, the other special bomb, stays undiscovered after the Laser pickup.
		Assert.False(Prop(CW, 1).isDiscovery()); // special bomb, untouched
		NoErrors();
		File.Delete(file);
	}

	[Fact]
	public void Job16_UnlockAll_OnlyInDebugBuild()
	{
		Fresh(); Open();
		// The unlock-all button's screen point.
		Vector2 button = new Vector2(60, Screen.height - 30);
		// The button does nothing until the platform category is Debug.
		Host.Tap(button); Host.Run(0.2f);
		Assert.Equal(0, Stats.GetMoneyAmount());
		PlatformManager.category = Category.Debug;
		Host.Tap(button); Host.Run(0.2f);
		Assert.Equal(10000, Stats.GetMoneyAmount());
		Assert.Equal(50, Stats.GetGoldAmount());
		Assert.Equal(9, Stats.GetPlayerRank());
		foreach (PropType type in Enum.GetValues(typeof(PropType)))
			foreach (PropsBehaviour p in PC.GetPropsOfType(type))
				Assert.True(p.isMine() && !p.isLocked() && p.isDiscovery(), p.propName);
		// The unlock reloads the shop, which then shows the new money.
		Assert.Equal("10000", shop.moneyText.text); // the reloaded shop
		NoErrors();
	}

	[Fact]
	public void Shop_OpensNextTabEachVisit_AndAdsFollowTheSettings()
	{
		Fresh(); Open();
		// A second visit opens the next tab.
		Open();
		Assert.Equal("showTabTexture", TexOf(tabs[1].tab));
		// Across both visits the ad is cached only once.
		Assert.Single(Host.Log.FindAll(l => l.Contains("ChartBoost: caching")));
		// With the starter's showAtOtherMenu set, each of the next three visits shows an ad. These
		// visits open tabs 2, 3 and 4, and the next one wraps back to 0.
		Scene.Activate(Scene.Make("CB", typeof(ChartBoostStarter))).GetComponent<ChartBoostStarter>().showAtOtherMenu = true;
		Open(); Open(); Open();
		Assert.Equal("showTabTexture", TexOf(tabs[4].tab));
		Assert.Equal(3, Host.Log.FindAll(l => l.Contains("ChartBoost: showing")).Count);
		Open();
		Assert.Equal("showTabTexture", TexOf(tabs[0].tab));
		// After SetNoAds the log is cleared, so any ChartBoost line would have to come from the
		// next visit.
		Stats.SetNoAds();
		Host.Log.Clear();
		Open();
		Assert.False(Scene.Logged("ChartBoost"));
		NoErrors();
	}

	[Fact]
	public void Description_LockedByRank_NoAmmo_Undiscovered_Equipped()
	{
		Fresh(); Open();
		DescriptionShopBehaviour d = desc;
		Tap(slots[2]); // Shotgun: rank 5
		Assert.Equal("Level up to buy this item!", d.messageError.text);
		// Rank 5 is shown as stars, and the second star is silver.
		Assert.Equal("silverStar", TexOf(d.starsYouNeed.star2));
		Assert.False(Shown(d.buttonBuyMoney));
		Tap(d);
		Tap(slots[0]); // Colt, in the loadout
		Assert.Equal("Equiped", d.messageError.text);
		Assert.False(Shown(d.buttonEquip));
		Tap(d); Tap(tabs[2]);
		Tap(slots[0]); // TNT: no ammo
		Assert.Equal("You dont have any Ammo", d.messageUpgrade.text);
		Assert.True(Shown(d.buttonBuyAmmoMoney) && !Shown(d.buttonEquip));
		Tap(d);
		Tap(slots[1]); // Nuke: not found
		Assert.Equal("Explore and find it!", d.messageBuyAndUse.text);
		Assert.False(Shown(d.buttonBuyAmmoMoney));
		NoErrors();
	}

	[Fact]
	public void SpecialAndBombs_EquipAndUseFillTheSelectedSlot()
	{
		Fresh(); Open();
		PC.UnlockItem(SW, 0); PC.FoundItem(SW, 0);
		Tap(tabs[1]);
		// Opening the special tab selects the loadout slot with no player field.
		Assert.Same(pslots[2], PlayerBehaviour.selectSlot);
		Tap(slots[0]); Tap(equip);
		// The saved key's number is the loadout slot's index, here 2.
		Assert.Equal("Laser", Saved("PrimaryWeapon2"));
		Assert.Equal("Laser", Name(cowboy.primaryWeapon));
		Assert.Equal(1, Copies("Laser"));
		// equip fills Bomb1, Use the selected Bomb2
		for (int i = 0; i < 2; i++) {
			PC.UnlockItem(CW, i); PC.FoundItem(CW, i);
			// TNT gets 2 ammo and the Nuke gets 3.
			Prop(CW, i).GetMore(i + 2);
		}
		Tap(tabs[2]); Tap(slots[0]); Tap(equip);
		Assert.Equal("TNT", Saved("SecondaryWeapon0"));
		Assert.Equal("2", pslots[3].numberTotal.text);
		// Tapping Bomb2 selects it, so Use fills that slot instead of Bomb1.
		Tap(pslots[4]);
		Tap(slots[1]); Tap(use);
		Assert.Equal("Nuke", Saved("SecondaryWeapon1"));
		Assert.Equal("Nuke", Name(cowboy.secondaryWeapon));
		Assert.Equal(3, cowboy.secondaryWeapon.currentAmmo);
		Tap(tabs[3]); // hats take no loadout slot
		// The hat tab clears the selected slot.
		Assert.Null(PlayerBehaviour.selectSlot);
		NoErrors();
	}

	[Fact]
	public void PropsController_LiveObjects_CopiesSaveForTheCatalogue_BadRecords()
	{
		Fresh(); Open();
		WeaponBase live = PC.GetPrimaryWeapon(0, true);
		// The live weapon is made once and the same object is returned after that; it is not the
		// catalogue prefab.
		Assert.Same(live, PC.GetPrimaryWeapon(0, true));
		Assert.NotSame(Prop(NW, 0).GetComponent<WeaponBase>(), live);
		// The second gun slot starts empty.
		Assert.Null(PC.GetPrimaryWeapon(1, true));
		Assert.Equal("Horse", Name(PC.GetCurrentRider(false)));
		Assert.Equal(4f, RiderBehaviour.pushMAX);
		// fireDamageMAX is the highest damage in the catalogue, the Rifle's 20.
		Assert.Equal(20f, WeaponBase.fireDamageMAX);
		PC.SetPrimaryWeapon(0, Prop(NW, 1));
		Assert.Equal("Rifle", Name(PC.GetPrimaryWeapon(0, true)));
		PropsBehaviour tnt = Prop(CW, 0);
		// A record for another item is rejected.
		Assert.False(tnt.Unserialize("Nuke||1||1||False||True||True"));
		// A record with only three fields is rejected, and an error naming TNT is logged.
		Assert.False(tnt.Unserialize("TNT||1||1"));
		Assert.True(Scene.Logged("Error Unserialize PropBehaviour TNT"));
		tnt.GetMore(3);
		// An empty record is accepted and resets the ammo from 3 to 0.
		Assert.True(tnt.Unserialize(""));
		Assert.Equal(0, tnt.GetQuantity());
	}
}
