using UnityEngine;
using System;
using System.Globalization;

/// <summary>
/// The player's data across levels: money, gold, XP and rank, keys, ads, rewards and achievements.
/// Loaded from PlayerPrefsSecure on first use; each change is written through it at once, and
/// Save and SaveAchievements also write it to disk.
/// </summary>
public class PlayerStatsController
{
	/// <summary>
	/// XP for each rank: rank 1 at 1000 XP, rank 9 (three gold stars), the top, at 9000.
	/// </summary>
	const float XPPerRank = 1000f;
	const int MaxRank = 9;
	public const int MaxKeys = 3;
	
	private static int money;
	private static int gold;
	private static int bonusKills;
	private static bool noAds;
	private static bool didFacebookPost;
	private static bool didInviteFriends;
	private static bool didRateGame;
	private static bool autoAim;
	private static string nameLevelSelected = string.Empty;
	private static PropsBehaviour weaponToFind;
	
	public static float playerXP;
	
	/// <summary>
	/// Ranks gained and not yet shown at the end of a level.
	/// </summary>
	public static int rankUp;
	
	public static int countKey;
	
	public static int survivalRound;
	
	/// <summary>
	/// The ammo that comes with a hidden weapon when it is found.
	/// </summary>
	public static int hiddenWeaponAmmo = 5;
	
	/// <summary>
	/// Facebook profile data, empty until a profile is known.
	/// </summary>
	public static string fbUserBirthday = string.Empty;
	public static string fbUserGender = string.Empty;
	
	/// <summary>
	/// Progress of each achievement by id (1 to 45): 1 is unlocked. Index 0 is not used.
	/// </summary>
	public static float[] achievementsArray = new float[46];
	
	static PlayerStatsController()
	{
		Load();
	}
	
	/// <summary>
	/// Reads every value from PlayerPrefsSecure, as a new start of the game does.
	/// </summary>
	public static void Load()
	{
		money = PlayerPrefsSecure.GetInt("Money");
		gold = PlayerPrefsSecure.GetInt("Gold");
		playerXP = PlayerPrefsSecure.GetString("PlayerXP") == string.Empty ? 0f : float.Parse(PlayerPrefsSecure.GetString("PlayerXP"), CultureInfo.InvariantCulture);
		rankUp = 0;
		countKey = PlayerPrefsSecure.GetInt("CountKey");
		bonusKills = PlayerPrefsSecure.GetInt("BonusKills");
		noAds = PlayerPrefsSecure.GetInt("NoAds") == 1;
		didFacebookPost = PlayerPrefsSecure.GetInt("FreeMoneyDidFacebookPost") == 1;
		didInviteFriends = PlayerPrefsSecure.GetInt("FreeMoneyDidInviteFriends") == 1;
		didRateGame = PlayerPrefsSecure.GetInt("FreeMoneyDidRateGame") == 1;
		autoAim = PlayerPrefsSecure.GetInt("UseAutoAim") == 1;
		
		achievementsArray = new float[46];
		string[] achievements = PlayerPrefsSecure.GetString("Achievements").Split(';');
		for (int i = 0; i < achievements.Length && i < achievementsArray.Length; i++) {
			if (achievements[i] != string.Empty)
				achievementsArray[i] = float.Parse(achievements[i], CultureInfo.InvariantCulture);
		}
	}
	
	/// <summary>
	/// Writes every value through PlayerPrefsSecure and then to disk.
	/// </summary>
	public static void Save()
	{
		PlayerPrefsSecure.SetInt("Money", money);
		PlayerPrefsSecure.SetInt("Gold", gold);
		PlayerPrefsSecure.SetString("PlayerXP", playerXP.ToString(CultureInfo.InvariantCulture));
		PlayerPrefsSecure.SetInt("CountKey", countKey);
		PlayerPrefsSecure.SetInt("BonusKills", bonusKills);
		PlayerPrefsSecure.SetInt("NoAds", noAds ? 1 : 0);
		PlayerPrefsSecure.SetInt("FreeMoneyDidFacebookPost", didFacebookPost ? 1 : 0);
		PlayerPrefsSecure.SetInt("FreeMoneyDidInviteFriends", didInviteFriends ? 1 : 0);
		PlayerPrefsSecure.SetInt("FreeMoneyDidRateGame", didRateGame ? 1 : 0);
		PlayerPrefsSecure.SetInt("UseAutoAim", autoAim ? 1 : 0);
		SaveAchievements();
	}
	
	/// <summary>
	/// Writes the achievements' progress, "0;1;0.5;...", through PlayerPrefsSecure and to disk.
	/// </summary>
	public static void SaveAchievements()
	{
		string[] achievements = new string[achievementsArray.Length];
		for (int i = 0; i < achievementsArray.Length; i++) {
			achievements[i] = achievementsArray[i].ToString(CultureInfo.InvariantCulture);
		}
		PlayerPrefsSecure.SetString("Achievements", string.Join(";", achievements));
		PlayerPrefsSecure.SaveToDisk();
	}
	
	// Money and gold. A negative amount pays.
	
	public static void IncreaseMoney(int amount)
	{
		money += amount;
		PlayerPrefsSecure.SetInt("Money", money);
	}
	
	public static void IncreaseGold(int amount)
	{
		gold += amount;
		PlayerPrefsSecure.SetInt("Gold", gold);
	}
	
	public static int GetMoneyAmount()
	{
		return money;
	}
	
	public static int GetGoldAmount()
	{
		return gold;
	}
	
	// XP and rank.
	
	/// <summary>
	/// XP goes up to GetMaxXp; the ranks it gains are added to rankUp.
	/// </summary>
	public static void AddXP(float xp)
	{
		int rank = GetPlayerRank();
		playerXP = Mathf.Min(playerXP + xp, GetMaxXp());
		rankUp += GetPlayerRank() - rank;
		PlayerPrefsSecure.SetString("PlayerXP", playerXP.ToString(CultureInfo.InvariantCulture));
	}
	
	/// <summary>
	/// The XP of the top rank.
	/// </summary>
	public static float GetMaxXp()
	{
		return MaxRank * XPPerRank;
	}
	
	/// <summary>
	/// 0 to 9: ranks 1 to 3 show bronze stars, 4 to 6 silver and 7 to 9 gold.
	/// </summary>
	public static int GetPlayerRank()
	{
		return Mathf.Min(MaxRank, Mathf.FloorToInt(playerXP / XPPerRank));
	}
	
	// Difficulty, as SelectDifficultyBehaviour saves it.
	
	/// <summary>
	/// "Hard" is Hard; "Insane" is Insane once unlocked; anything else, a locked Insane included,
	/// is Normal.
	/// </summary>
	public static CowboyInGameControl.DifficultyModifier GetDifficulty()
	{
		string difficulty = PlayerPrefsSecure.GetString("Difficulty");
		if (difficulty == "Hard")
			return CowboyInGameControl.DifficultyModifier.Hard;
		if (difficulty == "Insane" && IsUnlockInsane())
			return CowboyInGameControl.DifficultyModifier.Insane;
		return CowboyInGameControl.DifficultyModifier.Normal;
	}
	
	public static string GetDifficultyName()
	{
		return GetDifficulty().ToString();
	}
	
	/// <summary>
	/// Insane opens at the top rank (three gold stars).
	/// </summary>
	public static bool IsUnlockInsane()
	{
		return GetPlayerRank() >= MaxRank;
	}
	
	// Modes.
	
	/// <summary>
	/// The "GameMode" saved, which ButtonPlay also writes: "Survival" or "Story".
	/// </summary>
	public static bool survivorMode
	{
		get { return PlayerPrefsSecure.GetString("GameMode") == "Survival"; }
		set { PlayerPrefsSecure.SetString("GameMode", value ? "Survival" : "Story"); }
	}
	
	public static bool useAutoAim
	{
		get { return autoAim; }
		set { autoAim = value; PlayerPrefsSecure.SetInt("UseAutoAim", value ? 1 : 0); }
	}
	
	// Levels.
	
	/// <summary>
	/// The level to load next; "SelectLevel" while on the map.
	/// </summary>
	public static void SetNameLevelSelected(string level)
	{
		nameLevelSelected = level;
	}
	
	public static string GetNameLevelSelected()
	{
		return nameLevelSelected;
	}
	
	/// <summary>
	/// A level's gift can be taken from the time saved as "GiftTime_" + level (DateTime ticks); with
	/// no time saved the level has no gift.
	/// </summary>
	public static bool CanGetGift(string level)
	{
		string time = PlayerPrefsSecure.GetString("GiftTime_" + level);
		if (time == string.Empty) return false;
		return DateTime.Now.Ticks >= long.Parse(time, CultureInfo.InvariantCulture);
	}
	
	/// <summary>
	/// Whose domain a level is, saved as "Domain_" + level with the DomainLevel name; EMPTY when
	/// none is saved.
	/// </summary>
	public static DomainLevel GetDomain(string level)
	{
		string domain = PlayerPrefsSecure.GetString("Domain_" + level);
		if (domain == string.Empty) return DomainLevel.EMPTY;
		return (DomainLevel)Enum.Parse(typeof(DomainLevel), domain);
	}
	
	// Keys and kills.
	
	/// <summary>
	/// Up to three keys; they open the bonus level.
	/// </summary>
	public static void AddBonusKey()
	{
		if (countKey < MaxKeys) countKey++;
		PlayerPrefsSecure.SetInt("CountKey", countKey);
	}
	
	public static void ResetKeys()
	{
		countKey = 0;
		PlayerPrefsSecure.SetInt("CountKey", countKey);
	}
	
	public static void AddBonusKill()
	{
		bonusKills++;
		PlayerPrefsSecure.SetInt("BonusKills", bonusKills);
	}
	
	// The hidden weapon.
	
	/// <summary>
	/// The weapon a level hides: the first special weapon, then special bomb, of the catalogue not
	/// yet discovered; null once all are found.
	/// </summary>
	public static PropsBehaviour hiddenWeapon
	{
		get {
			if (weaponToFind != null && !weaponToFind.isDiscovery()) return weaponToFind;
			weaponToFind = null;
			foreach (PropsBehaviour prop in PropsController.GetPropsOfType(PropType.PROP_SPECIALWEAPON)) {
				if (weaponToFind == null && !prop.isDiscovery()) weaponToFind = prop;
			}
			foreach (PropsBehaviour prop in PropsController.GetPropsOfType(PropType.PROP_CONSUMWEAPON)) {
				if (weaponToFind == null && !prop.isDiscovery()) weaponToFind = prop;
			}
			return weaponToFind;
		}
	}
	
	/// <summary>
	/// The pickup has saved the weapon it gave as found; the catalogue's item is marked found too,
	/// so the next hidden weapon is another. A second pickup of the same weapon changes nothing.
	/// </summary>
	public static void confirmFindWeapon()
	{
		if (weaponToFind != null && !weaponToFind.isDiscovery()) weaponToFind.FoundIt();
	}
	
	// Ads.
	
	public static void SetNoAds()
	{
		noAds = true;
		PlayerPrefsSecure.SetInt("NoAds", 1);
	}
	
	public static bool HaveNoAds()
	{
		return noAds;
	}
	
	// Free money rewards, each paid once.
	
	public static bool freeMoneyDidFacebookPost
	{
		get { return didFacebookPost; }
		set { didFacebookPost = value; PlayerPrefsSecure.SetInt("FreeMoneyDidFacebookPost", value ? 1 : 0); }
	}
	
	public static bool freeMoneyDidInviteFriends
	{
		get { return didInviteFriends; }
		set { didInviteFriends = value; PlayerPrefsSecure.SetInt("FreeMoneyDidInviteFriends", value ? 1 : 0); }
	}
	
	public static bool freeMoneyDidRateGame
	{
		get { return didRateGame; }
		set { didRateGame = value; PlayerPrefsSecure.SetInt("FreeMoneyDidRateGame", value ? 1 : 0); }
	}
}
