/*
 * Holds the tags, scene names and tuning numbers the game looks objects up by, together with a
 * large set of mutable static fields that carry game state between scripts and scenes. Helpers
 * derive per-level values from PreferenceManager's level number and mission counter: round time,
 * mission type and thrower chance. reset clears the per-session kill counters and money so a new
 * round starts from zero. RecycleAllUnits hands every active object tagged as an enemy back
 * through its EnemyScript.
 */
using UnityEngine;

public class Constants {

	public const string PACKAGE_NAME = "com.norrelia.rocket.launcher3d";

	/// <summary>
	/// Tag strings must match the tags set on scene objects: T_STORE, T_MENU and T_HUD drive the
	/// three lookup getters below, and T_ENEMY drives RecycleAllUnits.
	/// </summary>
	public const string T_PLAYER = "Player";

	public const string T_ENEMY = "enemy";

	public const string T_BARREL = "Barrel";

	public const string T_SPAWNMANAGER = "SpawnManager";

	public const string T_STORE = "Store";

	public const string T_MENU = "Menu";

	public const string T_HUD = "Hud";

	public const string N_A_EXPLOSION = "A_Explosion";

	public const string L_M_EXPLOSION = "P_Explosion";

	public const string N_MINE = "Mine";

	public static string N_EXITTRIGGER = "PAB_Exit";

	public enum Android_Scene {

		SPLASH, MENU, LOADING, STORE, LEVELSELECT, GAMEPLAY, LEVELFAILCOMPLETE, ONETIMEOFFER, CASHCOINPANEL

	}

	public enum EnemyType {

		SOLDIER, VEHICLE, GROUNDGUN

	}

	public enum Bullet_Pattern {

		STRAIGHT, FOLLOW

	}

	public enum MissionType { 
		
		KillNUnits,Timed,KillTUnit,PointAtoB

	}

	public static Android_Scene Current_Scene = Android_Scene.SPLASH;

	public static Android_Scene prevScene;

	public static Android_Scene beforePlusScene;

	public static bool StoreFromMenu;

	public static class SceneName
	{
		public const string Loading = "LoadingScene";
		public const string Menu 	= "Menus";
		public const string Level1 	= "Level1";
		public const string Level2 	= "Level2";
		public const string Level3 	= "Level3";
		public const string Level4 	= "Level4";
		public const string Level5 	= "Level5";
		public const string Level6 	= "Level6";
		public const string Level7 	= "Level7";
		public const string Level8 	= "Level8";
		public const string Level9 	= "Level9";
		public const string Level10 = "Level10";
		public const string Level11 = "Level11";
		public const string Level12 = "Level12";
		public const string SplashScene = "SplashScene";
		
	}

	//constants for movement left and right

	public const string ID_TOUCHPAD = "Touchpad";

	public static bool isStoreTutorial = false;

	public static bool isFromCashBought = false;

	public static string EventStringStore = string.Empty;

	public static string EventStringIAPStore = string.Empty;

	public static bool fromLevelComplete = false;

	/// <summary>
	/// Unlock levels 1, 6 and 12 match SC.P_LEVEL_1 to P_LEVEL_3 and STATCONSTANTS.LV_POWER_*, so
	/// the three tiers line up across classes.
	/// </summary>
	public static int LV_AIRSTRIKE_1 = 1;

	public static int LV_AIRSTRIKE_2 = 6;

	public static int LV_AIRSTRIKE_3 = 12;

	public static float AIRSTRIKE_DAMAGE = 0f;

	public static float MINE_DAMAGE = 0f;

	public static float LASER_MISSILE_DAMAGE = 100f;

	public const string M_H = "Horizontal";

	public const string M_V = "Vertical";

	public const int AIR_STRIKE_BASE_DAMAGE = 30;

	public const int LASER_ATTACK_BASE_DAMAGE = 100;
	
	public const int SPECIAL_POWER_DAMAGE_UPGRADE = 5;

	public const int REFILL_COST_GEM = 10;

	public static float LASER_DAMAGE = 0f;

	public static int BASE_HEADSHOT_DAMAGE = 15;

	public static int GERNADE_DAMAGE = 40;

	public static int CLIP_SIZE = 5;

	public static bool isShowingLeadbolt;

	public static bool soundBool = false;

	public static int totalFires = 0;

	public static int totalEnemies;

	/// <summary>
	/// Starts at GUN_ID, which is declared further down as 3; in C# a const can be read before its
	/// declaration, so the order does not matter.
	/// </summary>
	public static int CurrentGun = GUN_ID;

	public static bool isMoveLeft = false;

	public static bool isMoveRight = false;

	public static bool isGameOver;

	public static bool isIntro = true;

	public static bool isTrainArrvived = false;

	public static bool isMovingFromTrain = false;

	public static int totalSpawn = 0;

	public static int totalCoinsByHeadShots = 0;

	public static int currentCash;

	public static int currentCoin;

	public static int stageBonus;

	public const int GUN_ID = 3;

	public static int killBonus = 0;

	public static string GunAttack1 = "AirGunAttack1";

	public static string GunAttack2 = "AirGunAttack2";

	public static string GunAttack3 = "AirGunAttack3";

	public static string GunAttack4 = "AirGunAttack4";

	public static string currentSelectedGunAttack = "AirGunAttack1";

	public static string GunRate1 = "AirGunRate1";

	public static string GunRate2 = "AirGunRate2";

	public static string GunRate3 = "AirGunRate3";

	public static string GunRate4 = "AirGunRate4";

	public static string currentSelectedGunRate = "AirGunRate1";

	public const int TOTAL_GUNS = 8;

	/// <summary>
	/// Used as the modulus in getMissionType, so the alternation yields only KillNUnits (0) or
	/// Timed (1); that method never returns KillTUnit or PointAtoB.
	/// </summary>
	public const int TOTAL_MISSION_TYPES = 2;

	/// <summary>
	/// Base time and per-level step for getLevelTime, in seconds.
	/// </summary>
	protected const float BASE_TIME = 20.0f;

	protected const float TIME_STEP = 3.0f;

	public static string storeTutorialString = string.Empty;

	public static string eventRegistrationString = string.Empty;

	public static string promoString = string.Empty;

	/// <summary>
	/// Looks up the object tagged T_STORE and returns its StoreScript when the store field is null;
	/// getMenu and getHud follow the same pattern for MainMenu and HudScript.
	/// </summary>
	public static StoreScript getStore() {

		if (store == null) {

			GameObject storeObject = GameObject.FindGameObjectWithTag(T_STORE);

			return storeObject.GetComponent<StoreScript>();
		}

		return store;
	}

	public static MainMenu getMenu() {
		
		if (menu == null) {

			GameObject menuObject = GameObject.FindGameObjectWithTag(T_MENU);

			return menuObject.GetComponent<MainMenu>();
		}

		return menu;
	}

	public static HudScript getHud() {
		
		if (hud == null) {

			GameObject hudObject = GameObject.FindGameObjectWithTag(T_HUD);

			return hudObject.GetComponent<HudScript>();
		}

		return hud;
	}

	public static bool IsFirstTime = true;

	public static bool IsStoreFirstTime = true;

	public static bool CashSelected = false;

	public static bool isoneTimeOffer = false;

	private static StoreScript store;

	private static MainMenu menu;

	private static HudScript hud;

	/// <summary>
	/// Indexed by gun number, with 11 entries for guns 0 to 10, and the last three share 767;
	/// ArmorScrollPosition below has 9 entries, one per armor index, matching
	/// STATCONSTANTS.TOTAL_ARMOR.
	/// </summary>
	public static readonly float[] GunScrollPosition = new float[] { 0f, 0f, 0f, 232f, 336f, 445f, 562f, 660f, 767f, 767f, 767f };

	public static readonly float[] ArmorScrollPosition = new float[] {0f, 0f, 138f, 238f, 338f, 438f, 538f, 645f, 645f};

	public static bool isGotHit = false;

	public static bool isAmazonBuild = false;

	public static int TC = 0;

	public static bool isTutorialReady = false;

	public static bool hasGameplayStopped = false;

	public static bool isEnergyBarTweening = false;

	public static int PAB_CurrentEnemyPresent = 0;

	public static int UNITS_IN_SCENE = 0;

	public static bool isLevelUp = false;

	public static bool LevelSwitchFromMenu = true;

	public static bool isComingFromGamePlay = false;

	public static bool isKillShot = false;

	//land counters

	public static int total_kill = 0;
	
	public static int kill_count_terrorist = 0;
	
	public static int kill_count_jeep = 0;
	
	public static int kill_count_commando = 0;
	
	public static int kill_count_rocketjeep = 0;
	
	public static int kill_count_tank = 0;
	
	public static int kill_count_copter = 0;
	
	public static int kill_count_plane = 0;
	
	public static int kill_count_soldier = 0;
	
	// air crafts kill counter
	
	public static int total_count_male = 0;
	
	public static int total_count_female = 0;
	
	public static int total_count_fat = 0;
	
	public static int total_count_copter = 0;
	
	public static int total_count_plane = 0;

	public static int kill_count_rocket = 0;

	public static string NEW_UNIT_NAME = string.Empty;

	public static int NEW_UNIT_DIRECTION = 0;

	public static int totalThrowers = 0;

	public static int throwerBaseProb = 15;

	public static int throwerBaseProbStep = 3;

	public static int RATEUS_COUNTER = 0;

	public static int SHOW_RATEUS_VALUE = 3;

	/// <summary>
	/// Example: at level 7 or higher this returns 15 + 3 = 18; at level 6 or lower it returns 15.
	/// </summary>
	public static int getThrowerProbability ()
	{
		if (PreferenceManager.getLevelNumber () > 6)
			return throwerBaseProb + throwerBaseProbStep;
		else
			return throwerBaseProb;
	}

	// calcuate angle between two points
	
	public static float getAngle (Vector2 destVect, Vector2 startVect)
	{
		
		float distX = destVect.x - startVect.x;
		
		float distY = destVect.y - startVect.y;
		
		// Atan2 gives radians in the range -π to π, measured counter-clockwise from the +x axis to
		// the vector from startVect to destVect; start (0,0) and dest (0,1) give π/2.
		float angle = Mathf.Atan2 (distY, distX);
		
		return angle;
	}

	// reset current session's counters and bool

	public static void reset ()
	{
		hasGameplayStopped = false;
		isGameOver = false;

		totalThrowers = 0;

		totalCoinsByHeadShots = 0;

		kill_count_plane = kill_count_rocketjeep = kill_count_commando = kill_count_copter = kill_count_jeep
			= kill_count_terrorist = kill_count_rocket = kill_count_soldier = kill_count_tank = 0;

		total_count_plane = total_count_fat = total_count_female = total_count_male = 0;

		currentCash = currentCoin = 0;

		stageBonus = 0;

		UnitToKill_Count = 0;

		// Also zeroes LMC's shared kill counter, so both classes count from zero after a reset.
		LMC.g_enemiesKilled = 0;

		UNITS_IN_SCENE = 0;

		total_kill = 0;

		PAB_CurrentKillCount = 0;

		totalSpawn = 0;
	}

	public static float getLevelTime ()
	{
		
		// Example: level 5 gives 20 + 3 × 5 = 35 seconds; level 0 gives the base 20.
		return BASE_TIME + TIME_STEP * PreferenceManager.getLevelNumber();
	}

	public static MissionType currentMissionType = MissionType.KillNUnits;

	/// <summary>
	/// The mission counter modulo 2 picks KillNUnits when even or Timed when odd, then two level
	/// checks can override it; for example, counter 3 at level 13 gives Timed.
	/// </summary>
	public static MissionType getMissionType ()
	{
			// alternate the mission type and on each ten boss level return 

		MissionType type = (MissionType) (PreferenceManager.MissionTypeCounter % TOTAL_MISSION_TYPES);

        // REFILL_COST_GEM is 10 here, so every tenth level (10, 20, 30 and so on) is forced to
        // KillNUnits.
        if ((PreferenceManager.getLevelNumber()%REFILL_COST_GEM) == 0)
			type = MissionType.KillNUnits;

		// Levels below 10 always get KillNUnits, so with the check above, alternation first takes
		// effect at level 11.
		if (PreferenceManager.getLevelNumber () < REFILL_COST_GEM)
						type = MissionType.KillNUnits;

		return type;
	}

	public static void RecycleAllUnits ()
	{
		// FindGameObjectsWithTag returns only active objects, so enemies already deactivated are
		// not passed to Recycle; each object it finds must carry an EnemyScript for the call to
		// succeed.
		GameObject[] enemies = GameObject.FindGameObjectsWithTag(T_ENEMY);

		for (int i = 0; i < enemies.Length; i++)
		{
			enemies[i].GetComponent<EnemyScript>().Recycle();
		}
	}
	
	//point A to B
	
	public static int UnitToKill_Id = 0;
	
	/// <summary>
	/// The kill target defaults to 5; reset zeroes UnitToKill_Count but leaves this target as it
	/// is.
	/// </summary>
	public static int Total_UnitToKill = 5;

	public static int UnitToKill_Count = 0;

	public static int PAB_UnitToKill = 6;

	public static int PAB_UnitToEscape = 15;

	public static int PAB_CurrentEscapeCount = 0;

	public static int PAB_CurrentKillCount = 0;

	public static int PAB_MaxEnemyPresent = 15;

	public const string LASER_MISSILE = "LaserMissile";

	public static float PLAYER_ROT_Y = 0f;

	public const int MAX_SPAWNABLE = 4;

	public static int PAB_UnitToKillLevel1 = 6;

	public static int PAB_UnitToKillLevel2 = 9;

	public static int PAB_UnitToKillLevel3 = 10;

	public static int PAB_UnitToKillLevel4 = 11;

	public static int PAB_UnitToKillLevel5 = 4;

	public static int PAB_UnitToKillLevel6 = 3;

	public static int PAB_UnitToKillLevel7 = 4;

	public static int PAB_UnitToKillLevel8 = 6;

	public static int PAB_UnitToKillLevel9 = 6;

	public static int PAB_UnitToKillLevel10 = 5;

	public static int PAB_UnitToKillLevel11 = 4;

	public static bool isOneTimeShowing = false;

	/// <summary>
	/// One local offset per gun index 0 to 10, labelled inline; most guns of the same size class
	/// share a value.
	/// </summary>
	public static Vector3[] GunZoomPositions = new Vector3[]
		{
		new Vector3(0.013f, 0.044f, 0.16f) , /* Gun 0 Default */ 
		new Vector3(-0.160f, 0.03f, 0f), /* 1 Large */
		new Vector3(-0.160f, 0.03f, 0f), /* 2 Large */
		new Vector3(-0.160f, 0.03f, 0f), /* 3 Large */ 
		new Vector3(-0.080f, 0.02f, 0f), /* 4 Medium */ 
		new Vector3(-0.080f, -0.01f, 0f), /* 5 Medium */ 
		new Vector3(-0.080f, 0.02f, 0f), /* 6 Medium */
		new Vector3(-0.080f, 0.02f, 0f), /* 7 Medium */
		new Vector3(-0.100f, 0.05f, 0f), /* 8 Small */ 
		new Vector3(-0.080f, 0.02f, 0f), /* 9 Zoom Gun */
		new Vector3(-0.28f, -0.350f, 0.05f) /* 10 Grenade Launcher*/
	};

	public static class WeaponDamage
	{
		public const float DEFAULT = 5f;
	}

	public enum WeaponType {

		MachineGun, StraightBigMachineGun, FollowBigMachineGun, StraightRocket, FollowRocket

	}
}
