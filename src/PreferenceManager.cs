/*
 * Static wrapper over Unity PlayerPrefs holding the game's persistent progress: cash and coins,
 * gun and armor unlocks, upgrade and booster levels, consumable counts, XP, tutorial and rating
 * flags, and the helicopter spawn index. Each value has a string key constant and, for most, a
 * BASE_ or Default_ constant that the getter returns while the key has never been written. Setters
 * write straight through; upgrade, increment and decrement helpers read the current value, add a
 * delta and write it back, so they build on the default when nothing is stored. No method here
 * calls PlayerPrefs.Save, and PerSessionPlayCount is kept in memory only.
 */
using UnityEngine;

public class PreferenceManager
{

	/// <summary>
	/// These strings are the literal PlayerPrefs names; changing one leaves values saved under the
	/// old name unread.
	/// </summary>
	private const string K_SelectedLevel = "SelectedLevel";


	private const string K_Level = "Level";


	/// <summary>
	/// One key per air gun rate slot, paired by number with BASE_AIR_GUN_RATE_1 to
	/// BASE_AIR_GUN_RATE_11 as defaults.
	/// </summary>
	private const string K_AirGunRate1 = "AirGunRate1";
	private const string K_AirGunRate2 = "AirGunRate2";
	private const string K_AirGunRate3 = "AirGunRate3";
	private const string K_AirGunRate4 = "AirGunRate4";
	private const string K_AirGunRate5 = "AirGunRate5";
	private const string K_AirGunRate6 = "AirGunRate6";
	private const string K_AirGunRate7 = "AirGunRate7";
	private const string K_AirGunRate8 = "AirGunRate8";
	private const string K_AirGunRate9 = "AirGunRate9";
	private const string K_AirGunRate10 = "AirGunRate10";
	private const string K_AirGunRate11 = "AirGunRate11";

	private const string K_GrenadeGunRate = "GrenadeGunRate";


	private const string K_GrenadeGunAttack = "GrenadeGunAttack";


	private const string K_HeadShot = "HeadShot";


	private const string K_DistanceShot = "DistanceShot";


	private const string K_UnTouchable = "Untouchable";



	private const string K_MinesLevel = "MinesLevel";


	private const string K_Atillary = "AtillaryLevel";


	private const string K_AirStrike = "AirStrikeLevel";


	private const string K_Invisiability = "InvisiabilityLevel";


	private const string K_PlayerCash = "PlayerCash";


	private const string K_PlayerCoins = "PlayerCoins";


	private const string K_PlayerHealth = "PlayerHealth";


	private const string K_PlayerPower = "PlayerPower";


	private const string K_SelectedGun = "SelectedGun";


	private const string K_GunLockStatus = "GunLocked";


	private const string K_GameTutorial = "GameTutorial";


	private const string K_StoreTutorial = "StoreTutorial";


	public const string Has_LogIn = "Has_LogIn";
	public const string ADS_REMOVED = "Ads_Removed";
	public const int RATE_US_COINS = 20;
	/// <summary>
	/// Of the attack defaults, only BASE_AIR_GUN_ATTACK_1 is read in this class, as the fallback of
	/// getAirGunAttack for any gun key.
	/// </summary>
	public const int BASE_AIR_GUN_ATTACK_1 = 10;
	public const int BASE_AIR_GUN_ATTACK_2 = 16;
	public const int BASE_AIR_GUN_ATTACK_3 = 20;
	public const int BASE_AIR_GUN_ATTACK_4 = 24;

	/// <summary>
	/// Each is returned by the matching getAirGunRateN until that slot is first written;
	/// BASE_AIR_GUN_RATE_1 also backs the string-keyed getAirGunRate.
	/// </summary>
	public const int BASE_AIR_GUN_RATE_1 = 70;
	public const int BASE_AIR_GUN_RATE_2 = 120;
	public const int BASE_AIR_GUN_RATE_3 = 200;
	public const int BASE_AIR_GUN_RATE_4 = 300;
	public const int BASE_AIR_GUN_RATE_5 = 330;
	public const int BASE_AIR_GUN_RATE_6 = 360;
	public const int BASE_AIR_GUN_RATE_7 = 390;
	public const int BASE_AIR_GUN_RATE_8 = 420;
	public const int BASE_AIR_GUN_RATE_9 = 450;
	public const int BASE_AIR_GUN_RATE_10 = 480;
	public const int BASE_AIR_GUN_RATE_11 = 500;

	public const int BASE_GRENADE_GUN_ATTACK = 40;
	public const int BASE_GRENADE_GUN_RATE = 10;

	/// <summary>
	/// A fresh install reads 1200 cash and 15 coins until a balance is stored.
	/// </summary>
	public const int BASE_CASH = 1200;
	public const int BASE_COINS = 15;

	public const int BASE_HEALTH = 100;
	public const int BASE_POWER = 100;


	/// <summary>
	/// Booster levels start at 1 while the shot and untouchable counters start at 0.
	/// </summary>
	public const int BASE_InvisiabilityLevel = 1;
	public const int BASE_AirStrikeLevel = 1;
	public const int BASE_AtillaryLevel = 1;
	public const int BASE_MinesLevel = 1;

	public const int BASE_HeadShot = 0;
	public const int BASE_DistanceShot = 0;

	public const int BASE_Untouchable = 0;

	public static string Has_Rated_Us = "Has_Rated_Us";

	/// <summary>
	/// Enemy and thrower keys hold 0 or 1 and back the IsEnemeyN and IsThrower flags.
	/// </summary>
	public static string ENEMY_1 = "Enemy_1";
	public static string ENEMY_2 = "Enemy_2";
	public static string ENEMY_3 = "Enemy_3";
	public static string ENEMY_4 = "Enemy_4";
	public static string ENEMY_5 = "Enemy_5";
	public static string ENEMY_6 = "Enemy_6";
	public static string ENEMY_7 = "Enemy_7";
	public static string ISTRHOWER = "isThrower";

	public const string K_ENERGY = "K_Energy";
	public const string K_SPAWNHELI = "K_HeliSpawn";
	public const int BASE_ENERGY = 100;

	public const  string K_PLAYERXP = "K_PlayerXP";
	public const  string K_PLAYERXPLEVEL = "K_PlayerXPLevel";

	public const string KEY_MISSIONCOUNTER = "K_MissionCounter";

	/// <summary>
	/// Stored as a float, unlike the int values elsewhere; an unwritten key yields 100.
	/// </summary>
	public static float getEnergy()
	{
		return PlayerPrefs.GetFloat (K_ENERGY, BASE_ENERGY);
	}

	public static void setEnergy(float val)
	{
		PlayerPrefs.SetFloat (K_ENERGY, val);
	}

	/// <summary>
	/// Previous XP uses an inline key rather than a constant, so both accessors must keep the
	/// literal identical.
	/// </summary>
	public static void setPlayerPreviousXP(int XP)
	{
		PlayerPrefs.SetInt ("K_PlayerXPPrevious", XP);
	}
	
	public static int getPlayerPreviousXP()
	{
		return PlayerPrefs.GetInt ("K_PlayerXPPrevious", 0);
        
	}

	/// <summary>
	/// Private, so outside code changes XP only through updatePlayerXP, which adds the award to the
	/// stored total; 40 stored plus 25 awarded writes 65.
	/// </summary>
	static void setPlayerXP (int XP)
	{
		PlayerPrefs.SetInt (K_PLAYERXP, XP);
	}
	
	public static int getPlayerXP ()
	{
		return PlayerPrefs.GetInt (K_PLAYERXP, 0);
	}

	public static void updatePlayerXP (int awardedXp)
	{
		setPlayerXP (getPlayerXP () + awardedXp);
	}
	
	/// <summary>
	/// Adds one to the stored level, so a fresh install goes from 0 to 1 on the first call.
	/// </summary>
	public static void incrementXpLevel ()
	{
		PlayerPrefs.SetInt (K_PLAYERXPLEVEL, getXpLevel () + 1);
	}
	
	public static int getXpLevel ()
	{
		return PlayerPrefs.GetInt (K_PLAYERXPLEVEL, 0);
	}

	/// <summary>
	/// Held in memory only: it starts at 0 whenever the app starts and is never written to
	/// PlayerPrefs.
	/// </summary>
	public static int PerSessionPlayCount;
	/// <summary>
	/// Stored 1-based with a default of 1, so a caller indexing an array must subtract one.
	/// </summary>
	public static int getSpawn()
	{
		return PlayerPrefs.GetInt (K_SPAWNHELI, 1);
	}
	public static void setSpawn(int val)
	{
		PlayerPrefs.SetInt (K_SPAWNHELI, val);
	}
	


	public static void setLevelNumber (int pLevelNumber)
	{
		PlayerPrefs.SetInt (K_Level, pLevelNumber);
	}

	/// <summary>
	/// Level number and selected level are separate keys, both defaulting to 1.
	/// </summary>
	public static int getLevelNumber ()
	{
		return PlayerPrefs.GetInt (K_Level, 1);
	}

	public static void setSelectedLevelNumber (int pLevelNumber)
	{
		PlayerPrefs.SetInt (K_SelectedLevel, pLevelNumber);
	}

	public static int getSelectedLevelNumber ()
	{
		return PlayerPrefs.GetInt (K_SelectedLevel, 1);
	}

	private const string K_LaserLevel = "LaserLevel";
	public const int BASE_LaserLevel = 1;
	public const int OTO_SHOW_LVL3=3;
	public const int OTO_SHOW_LVL5=5;

	public static void setLaserLevel (int pLaserLevel)
	{
		PlayerPrefs.SetInt (K_LaserLevel, pLaserLevel);
	}

	/// <summary>
	/// The attack booster has no key of its own: it reads and writes K_LaserLevel, starting at
	/// BASE_LaserLevel 1, so upgrading by 2 on a fresh install stores 3.
	/// </summary>
	public static void upgradeAttackBoosterLevel (int pLevel)
	{
		setLaserLevel (getAttackBoosterLevel () + pLevel);
	}

	public static int getAttackBoosterLevel ()
	{
		return PlayerPrefs.GetInt (K_LaserLevel, BASE_LaserLevel);
	}

	/// <summary>
	/// The setter ignores the assigned value and always stores 1, so assigning false still marks
	/// the enemy; nothing in this class clears the flag.
	/// </summary>
	public static bool IsEnemey1 {
		get {
			return PlayerPrefs.GetInt (ENEMY_1, 0) == 1;
		}
		set {
			PlayerPrefs.SetInt (ENEMY_1, 1);
		}
	}
	public static bool IsEnemey2 {
		get {
			return PlayerPrefs.GetInt (ENEMY_2, 0) == 1;
		}
		set {
			PlayerPrefs.SetInt (ENEMY_2, 1);
		}
	}
	public static bool IsEnemey3 {
		get {
			return PlayerPrefs.GetInt (ENEMY_3, 0) == 1;
		}
		set {
			PlayerPrefs.SetInt (ENEMY_3, 1);
		}
	}
	public static bool IsEnemey4 {
		get {
			return PlayerPrefs.GetInt (ENEMY_4, 0) == 1;
		}
		set {
			PlayerPrefs.SetInt (ENEMY_4, 1);
		}
	}
	public static bool IsEnemey5 {
		get {
			return PlayerPrefs.GetInt (ENEMY_5, 0) == 1;
		}
		set {
			PlayerPrefs.SetInt (ENEMY_5, 1);
		}
	}
	public static bool IsEnemey6 {
		get {
			return PlayerPrefs.GetInt (ENEMY_6, 0) == 1;
		}
		set {
			PlayerPrefs.SetInt (ENEMY_6, 1);
		}
	}
	public static bool IsEnemey7 {
		get {
			return PlayerPrefs.GetInt (ENEMY_7, 0) == 1;
		}
		set {
			PlayerPrefs.SetInt (ENEMY_7, 1);
		}
	}

	/// <summary>
	/// One-way like the enemy flags: any assignment stores 1.
	/// </summary>
	public static bool IsThrower {
		get {
			return PlayerPrefs.GetInt (ISTRHOWER, 0) == 1;
		}
		set {
			PlayerPrefs.SetInt (ISTRHOWER, 1);
		}
	}
	/// <summary>
	/// Accepts any key name the caller passes.
	/// </summary>
	public static void setAirGunRate (string gunRateName, int pLevel)
	{
		PlayerPrefs.SetInt (gunRateName, pLevel);
	}

	/// <summary>
	/// An unwritten key falls back to BASE_AIR_GUN_RATE_1, 70, whatever slot it names, unlike the
	/// numbered getters.
	/// </summary>
	public static int getAirGunRate (string gunRateName)
	{
		return PlayerPrefs.GetInt (gunRateName, BASE_AIR_GUN_RATE_1);
	}

	/// <summary>
	/// An instance method, so it needs a PreferenceManager object, unlike the static numbered
	/// upgrades.
	/// </summary>
	public void upgradeAirGunRate (string gunRateName, int pRate)
	{
		setAirGunRate (gunRateName, getAirGunRate (gunRateName) + pRate);
	}
	public static void setAirGunRate1 (int pLevel)
	{
		PlayerPrefs.SetInt (K_AirGunRate1, pLevel);
	}

	public static int getAirGunRate1 ()
	{
		return PlayerPrefs.GetInt (K_AirGunRate1, BASE_AIR_GUN_RATE_1);
	}

	/// <summary>
	/// Writes through the string setter with the same key, so from a fresh install an upgrade of 30
	/// stores 100.
	/// </summary>
	public static void upgradeAirGunRate1 (int pRate)
	{
		setAirGunRate (K_AirGunRate1, getAirGunRate1 () + pRate);
	}

	public static void setAirGunRate2 (int pLevel)
	{
		PlayerPrefs.SetInt (K_AirGunRate2, pLevel);
	}

	public static int getAirGunRate2 ()
	{
		return PlayerPrefs.GetInt (K_AirGunRate2, BASE_AIR_GUN_RATE_2);
	}

	public static void upgradeAirGunRate2 (int pRate)
	{
		setAirGunRate (K_AirGunRate2, getAirGunRate2 () + pRate);
	}

	public static void setAirGunRate3 (int pLevel)
	{
		PlayerPrefs.SetInt (K_AirGunRate3, pLevel);
	}

	public static int getAirGunRate3 ()
	{
		return PlayerPrefs.GetInt (K_AirGunRate3, BASE_AIR_GUN_RATE_3);
	}

	public static void upgradeAirGunRate3 (int pRate)
	{
		setAirGunRate (K_AirGunRate3, getAirGunRate3 () + pRate);
	}
	


	public static void setAirGunRate4 (int pLevel)
	{
		PlayerPrefs.SetInt (K_AirGunRate4, pLevel);
	}
	
	public static int getAirGunRate4 ()
	{
		return PlayerPrefs.GetInt (K_AirGunRate4, BASE_AIR_GUN_RATE_4);
	}
	
	/// <summary>
	/// Slot 4 starts at 300, so an upgrade of 30 on a fresh install stores 330.
	/// </summary>
	public static void upgradeAirGunRate4 (int pRate)
	{
		setAirGunRate (K_AirGunRate4, getAirGunRate4 () + pRate);
	}

	public static void setAirGunRate5 (int pLevel)
	{
		PlayerPrefs.SetInt (K_AirGunRate5, pLevel);
	}
	
	public static int getAirGunRate5 ()
	{
		return PlayerPrefs.GetInt (K_AirGunRate5, BASE_AIR_GUN_RATE_5);
	}
	
	public static void upgradeAirGunRate5 (int pRate)
	{
		setAirGunRate (K_AirGunRate5, getAirGunRate5 () + pRate);
	}

	public static void setAirGunRate6 (int pLevel)
	{
		PlayerPrefs.SetInt (K_AirGunRate6, pLevel);
	}
	
	public static int getAirGunRate6 ()
	{
		return PlayerPrefs.GetInt (K_AirGunRate6, BASE_AIR_GUN_RATE_6);
	}
	
	public static void upgradeAirGunRate6 (int pRate)
	{
		setAirGunRate (K_AirGunRate6, getAirGunRate6 () + pRate);
	}

	public static void setAirGunRate7 (int pLevel)
	{
		PlayerPrefs.SetInt (K_AirGunRate7, pLevel);
	}

	public static int getAirGunRate7 ()
	{
		return PlayerPrefs.GetInt (K_AirGunRate7, BASE_AIR_GUN_RATE_7);
	}

	public static void upgradeAirGunRate7 (int pRate)
	{
		setAirGunRate (K_AirGunRate7, getAirGunRate7 () + pRate);
	}

	public static void setAirGunRate8 (int pLevel)
	{
		PlayerPrefs.SetInt (K_AirGunRate8, pLevel);
	}

	public static int getAirGunRate8 ()
	{
		return PlayerPrefs.GetInt (K_AirGunRate8, BASE_AIR_GUN_RATE_8);
	}

	public static void upgradeAirGunRate8 (int pRate)
	{
		setAirGunRate (K_AirGunRate8, getAirGunRate8 () + pRate);
	}

	public static void setAirGunRate9 (int pLevel)
	{
		PlayerPrefs.SetInt (K_AirGunRate9, pLevel);
	}

	public static int getAirGunRate9 ()
	{
		return PlayerPrefs.GetInt (K_AirGunRate9, BASE_AIR_GUN_RATE_9);
	}

	public static void upgradeAirGunRate9 (int pRate)
	{
		setAirGunRate (K_AirGunRate9, getAirGunRate9 () + pRate);
	}

	public static void setAirGunRate10 (int pLevel)
	{
		PlayerPrefs.SetInt (K_AirGunRate10, pLevel);
	}

	public static int getAirGunRate10 ()
	{
		return PlayerPrefs.GetInt (K_AirGunRate10, BASE_AIR_GUN_RATE_10);
	}

	public static void upgradeAirGunRate10 (int pRate)
	{
		setAirGunRate (K_AirGunRate10, getAirGunRate10 () + pRate);
	}

	public static void setAirGunRate11 (int pLevel)
	{
		PlayerPrefs.SetInt (K_AirGunRate11, pLevel);
	}
	
	public static int getAirGunRate11 ()
	{
		return PlayerPrefs.GetInt (K_AirGunRate11, BASE_AIR_GUN_RATE_11);
	}
	
	/// <summary>
	/// Slot 11 starts at 500.
	/// </summary>
	public static void upgradeAirGunRate11 (int pRate)
	{
		setAirGunRate (K_AirGunRate11, getAirGunRate11 () + pRate);
	}
	
	
	
	public static void setGrenadeGunRate (int pLevel)
	{
		PlayerPrefs.SetInt (K_GrenadeGunRate, pLevel);
	}

	public static int getGrenadeGunRate ()
	{
		return PlayerPrefs.GetInt (K_GrenadeGunRate, BASE_GRENADE_GUN_RATE);
	}

	/// <summary>
	/// An instance method like upgradeAirGunRate; from the default of 10, an upgrade of 5 stores
	/// 15.
	/// </summary>
	public void upgradeGrenadeGunRate (int pRate)
	{
		setGrenadeGunRate (getGrenadeGunRate () + pRate);
	}
	//air gun attacks

	public static void setAirGunAttack (string GunName, int pAirGunAttack)
	{
		PlayerPrefs.SetInt (GunName, pAirGunAttack);
	}

	/// <summary>
	/// Any gun key that has not been written starts at 10, so an upgrade of 6 stores 16.
	/// </summary>
	public static void upgradeAirGunAttack (string GunName, int pAttack)
	{
		setAirGunAttack (GunName, getAirGunAttack (GunName) + pAttack);
	}

	public static int getAirGunAttack (string GunName)
	{
		return PlayerPrefs.GetInt (GunName, BASE_AIR_GUN_ATTACK_1);
	}

	/// <summary>
	/// A fresh install starts with 2 med kits and 2 airstrikes.
	/// </summary>
	public const int Default_MedKits = 2;

	public const int Default_Airstrike = 2;

	public const string K_MedKitCount = "MedKit_Count";

	public const string K_AirstrikeCount = "Astrike_Count";

	//first Gun is not locked

	public static void setSelectedGun (int gunId)
	{
		PlayerPrefs.SetInt (K_SelectedGun, gunId);
	}
	public static int getSelectedGun ()
	{
		return PlayerPrefs.GetInt (K_SelectedGun, 1);
	}

	/// <summary>
	/// Gun 1 is reported unlocked without reading storage; other ids read "GunLocked" plus the id,
	/// so gun 3 reads "GunLocked3", where 1 means unlocked.
	/// </summary>
	public static bool getIsGunUnLocked (int gunId)
	{
		if (gunId == 1) {
			return true;
		}
		return PlayerPrefs.GetInt (K_GunLockStatus + gunId, 0) == 1;
	}

	/// <summary>
	/// Passing false writes 0 and locks the gun again; gun 1 still reads as unlocked whatever is
	/// stored.
	/// </summary>
	public static void setIsGunUnLocked (int gunId, bool flag)
	{
		PlayerPrefs.SetInt (K_GunLockStatus + gunId, flag ? 1 : 0);
	}

	public static void setMinesLevel (int pMinesLevel)
	{
		PlayerPrefs.SetInt (K_MinesLevel, pMinesLevel);
	}

	/// <summary>
	/// The cash booster reads and writes the mines level key with its default of 1, so
	/// setMinesLevel and this upgrade act on one value.
	/// </summary>
	public static void upgradeCashBoosterLevel (int pLevel)
	{
		setMinesLevel (getCashBoosterLevel () + pLevel);
	}

	public static int getCashBoosterLevel ()
	{
		return PlayerPrefs.GetInt (K_MinesLevel, BASE_MinesLevel);
	}

	public static void setAtillaryLevel (int pAtillaryLevel)
	{
		PlayerPrefs.SetInt (K_Atillary, pAtillaryLevel);
	}

	public static void upgradeAtillaryLevel (int pLevel)
	{
		// Adds to the stored level, which starts at 1.
		setAtillaryLevel (getAtillaryLevel () + pLevel);
	}

	public static int getAtillaryLevel ()
	{
		return PlayerPrefs.GetInt (K_Atillary, BASE_AtillaryLevel);
	}

	public static void setInvisiabilityLevel (int pInvisiabilityLevel)
	{
		PlayerPrefs.SetInt (K_Invisiability, pInvisiabilityLevel);
	}

	/// <summary>
	/// The XP booster shares K_Invisiability with setInvisiabilityLevel, starting at 1.
	/// </summary>
	public static void upgradeXpBoosterLevel (int pLevel)
	{
		setInvisiabilityLevel (getXpBoosterLevel () + pLevel);
	}

	public static int getXpBoosterLevel ()
	{
		return PlayerPrefs.GetInt (K_Invisiability, BASE_InvisiabilityLevel);
	}

	public static void setAirStrikeLevel (int pAirStrikeLevel)
	{
		PlayerPrefs.SetInt (K_AirStrike, pAirStrikeLevel);
	}

	public static void upgradeAirStrikeLevel (int pLevel)
	{
		// Adds to the stored level, which starts at 1.
		setAirStrikeLevel (getAirStrikeLevel () + pLevel);
	}

	public static int getAirStrikeLevel ()
	{
		return PlayerPrefs.GetInt (K_AirStrike, BASE_AirStrikeLevel);
	}

	public static void setPlayerCash (int pCash)
	{
		PlayerPrefs.SetInt (K_PlayerCash, pCash);
	}

	public static int getPlayerCash ()
	{
		return PlayerPrefs.GetInt (K_PlayerCash, BASE_CASH);
	}

	/// <summary>
	/// There is no floor here: a decrement larger than the balance stores a negative value, so a
	/// purchase should check getPlayerCash first.
	/// </summary>
	public static void decrementPlayerCash (int decrementBy)
	{
		setPlayerCash (getPlayerCash () - decrementBy);
	}

	public static void incrementPlayerCash (int incrementBy)
	{
		setPlayerCash (getPlayerCash () + incrementBy);
	}

	public static void setPlayerCoins (int pCoins)
	{
		PlayerPrefs.SetInt (K_PlayerCoins, pCoins);
	}

	public static int getPlayerCoins ()
	{
		return PlayerPrefs.GetInt (K_PlayerCoins, BASE_COINS);
	}

	/// <summary>
	/// Like cash, coins have no floor; 15 minus 20 stores -5.
	/// </summary>
	public static void decrementPlayerCoins (int decrementBy)
	{
		setPlayerCoins (getPlayerCoins () - decrementBy);
	}

	public static void incrementPlayerCoins (int incrementBy)
	{
		setPlayerCoins (getPlayerCoins () + incrementBy);
	}

	public static void setPlayerHealth (int pHealth)
	{
		PlayerPrefs.SetInt (K_PlayerHealth, pHealth);
	}

	public static int getPlayeHealth ()
	{
		return PlayerPrefs.GetInt (K_PlayerHealth, BASE_HEALTH);
	}

	/// <summary>
	/// Adds a signed delta with no clamp to the stored health, which defaults to 100; 100 plus -30
	/// stores 70.
	/// </summary>
	public static void UpdatePlayerHealth (int pHealth)
	{
		setPlayerHealth (getPlayeHealth () + pHealth);
	}

	public static void setPlayerPower (int pPower)
	{
		PlayerPrefs.SetInt (K_PlayerPower, pPower);
	}

	public static int getPlayePower ()
	{
		return PlayerPrefs.GetInt (K_PlayerPower, BASE_POWER);
	}

	/// <summary>
	/// Adds a signed delta with no clamp to the stored power, which defaults to 100.
	/// </summary>
	public static void UpdatePlayerPower (int pPower)
	{
		setPlayerPower (getPlayePower () + pPower);
	
	}

	/// <summary>
	/// True once setGameTutorialShown has stored 1; no method here resets it.
	/// </summary>
	public static bool getGameTutorialShowin ()
	{
		return PlayerPrefs.GetInt (K_GameTutorial, 0) == 1;
	}

	public static void setGameTutorialShown ()
	{
		PlayerPrefs.SetInt (K_GameTutorial, 1);
	}

	/// <summary>
	/// Paired with setStoreTutorialShowin, which stores 1; no method here resets it.
	/// </summary>
	public static bool getStoreTutorialShown ()
	{
		return PlayerPrefs.GetInt (K_StoreTutorial, 0) == 1;
	}

	public static void setStoreTutorialShowin ()
	{
		PlayerPrefs.SetInt (K_StoreTutorial, 1);
	}

	/// <summary>
	/// One-way flag: any assignment stores 1.
	/// </summary>
	public static bool HasRatedUs
	{
		get
		{
			return PlayerPrefs.GetInt(Has_Rated_Us, 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt(Has_Rated_Us, 1);
		}
	}
	public static bool HasLogIn
	{
		get
		{
			return PlayerPrefs.GetInt(Has_LogIn, 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt(Has_LogIn, 1);
		}
	}
	
	/// <summary>
	/// One-way like HasRatedUs, so assigning false still stores 1.
	/// </summary>
	public static bool AdsRemoved
	{
		get
		{
			return PlayerPrefs.GetInt(ADS_REMOVED, 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt(ADS_REMOVED, 1);
		}
	}
	

	public static void setHeadShot(int pHeadShot)
	{
		PlayerPrefs.SetInt (K_HeadShot, pHeadShot);
	}
	
	/// <summary>
	/// Headshots start at 0, so the first upgrade of 1 stores 1.
	/// </summary>
	public static void upgradeHeadShots (int pHeadshot)
	{
		setHeadShot (getHeadShots () + pHeadshot);
	}
	
	public static int getHeadShots ()
	{
		return PlayerPrefs.GetInt (K_HeadShot, BASE_HeadShot);
	}
	
	public static void setDistanceShot(int pDistanceShot)
	{
		PlayerPrefs.SetInt (K_DistanceShot, pDistanceShot);
	}
	
	public static void upgradeDistanceShots (int pDistanceshot)
	{
		setDistanceShot (getDistanceShots () + pDistanceshot);
	}
	
	public static int getDistanceShots ()
	{
		return PlayerPrefs.GetInt (K_DistanceShot, BASE_DistanceShot);
	}
	public static void setUntouchable(int pUntouchable)
	{
		PlayerPrefs.SetInt (K_UnTouchable, pUntouchable);
	}
	
	public static void upgradeUntouchable (int pUntouchable)
	{
		setUntouchable (getUntouchable () + pUntouchable);
	}
	
	public static int getUntouchable ()
	{
		return PlayerPrefs.GetInt (K_UnTouchable, BASE_Untouchable);
	}

	//OTO
	private static string KEY_OTO = "Key_OTO";
	/// <summary>
	/// Private key behind OTOCounter; it is paired with KEY_OTO, which setOTOAvailed sets once.
	/// </summary>
	private static string KEY_COUNTER_TOT = "Key_COUNTER_OTO";

	public static void setOTOAvailed()
	{
		PlayerPrefs.SetInt (KEY_OTO,1);
	}
	
	public static bool getOTOAvailed()
	{
		return PlayerPrefs.GetInt (KEY_OTO,0) == 1;
	}
	
	/// <summary>
	/// Defaults to 1 rather than 0 before the first write, and its setter stores the value it is
	/// given, unlike the one-way flags.
	/// </summary>
	public static int OTOCounter
	{
		get
		{
			return PlayerPrefs.GetInt(KEY_COUNTER_TOT, 1);
		}
		set
		{
			PlayerPrefs.SetInt(KEY_COUNTER_TOT, value);
		}
	}
	//end

	public static int GetMissionLevelNumber (Constants.MissionType type)
	{
		// The key is the enum member's name, so each mission type keeps its own level starting at
		// 1, and renaming a member leaves its saved level unread.
		return PlayerPrefs.GetInt (type.ToString (), 1);
	}

	public static void SetMissionLevelNumber (Constants.MissionType type, int pLevelNumber)
	{
		PlayerPrefs.SetInt (type.ToString (), pLevelNumber);
	}

	public static int GetMedKitCount ()
	{
		return PlayerPrefs.GetInt (K_MedKitCount, Default_MedKits);
	}

	public static void SetMedKitsCount (int pCount)
	{
		PlayerPrefs.SetInt (K_MedKitCount, pCount);
	}

	/// <summary>
	/// Reads, then writes the count plus one; on a fresh install 2 becomes 3.
	/// </summary>
	public static void increaseMedKits ()
	{
		int count = GetMedKitCount ();
		SetMedKitsCount (count + 1);
	}

	public static int GetAirstrikeCount ()
	{
		return PlayerPrefs.GetInt (K_AirstrikeCount, Default_Airstrike);
	}

	/// <summary>
	/// Reads, then writes the count plus one; on a fresh install 2 becomes 3.
	/// </summary>
	public static void increaseAirstrike ()
	{
		int count = GetAirstrikeCount ();
		SetAirstrikeCount (count + 1);
	}
	
	public static void SetAirstrikeCount (int pCount)
	{
		PlayerPrefs.SetInt (K_AirstrikeCount, pCount);
	}

	//Armors are same as Guns

	public const string K_SelectedArmor = "Selected_Armor";
	
	/// <summary>
	/// Armor locks follow the gun scheme with this prefix, so armor 2 is stored under
	/// "Lock_Armor2".
	/// </summary>
	public const string K_ArmorLockStatus = "Lock_Armor";

	//first Armor is not locked
	public static void setSelectedArmor (int armorId)
	{
		PlayerPrefs.SetInt (K_SelectedArmor, armorId);
	}
	public static int getSelectedArmor ()
	{
		return PlayerPrefs.GetInt (K_SelectedArmor, 1);
	}
	
	/// <summary>
	/// Armor 1 is reported unlocked without reading storage.
	/// </summary>
	public static bool getIsArmorUnLocked (int gunId)
	{
		if (gunId == 1) {
			return true;
		}
		return PlayerPrefs.GetInt (K_ArmorLockStatus + gunId, 0) == 1;
	}
	
	public static void setIsArmorUnLocked (int gunId, bool flag)
	{
		PlayerPrefs.SetInt (K_ArmorLockStatus + gunId, flag ? 1 : 0);
	}

	
	//session counter
	
	public static void incrementSessionPlayCount ()
	{
		// Changes only the in-memory counter; nothing writes it to PlayerPrefs.
		PerSessionPlayCount++;
	}


	
	public static int getSessionPlayCount ()
	{
		return PerSessionPlayCount;
	}

	/// <summary>
	/// Defaults to 0, and the setter stores the value it is given.
	/// </summary>
	public static int MissionTypeCounter
	{
		get
		{
			return PlayerPrefs.GetInt(KEY_MISSIONCOUNTER, 0);
		}
		set
		{
			PlayerPrefs.SetInt(KEY_MISSIONCOUNTER, value);
		}
	}

}
