/*
 * Holds shop, reward and progression numbers and turns some of them into XP and booster results.
 * calculateAndSaveXp scores kills, scales the sum by the XP booster and stores it through
 * PreferenceManager. updateXpLevel then compares the stored XP against the square-law threshold
 * from getCurrentMaxXp and can raise the level by one. The three booster multipliers share one
 * formula keyed on levels read from PreferenceManager.
 */
using UnityEngine;

public class STATCONSTANTS {
	
	public const int POWER_REFILL_PRICE = 1;
	
	public const int HEALTH_REFILL_PRICE = 1;
	
	public const float MAX_POWER = 100;
	
	public const float MAX_HEALTH = 100;
	
	public const int PRIMARY_POWER = 33;
	
	public const int INTERMEDIATE_POWER = 66;
	
	public const int ADVANCED_POWER = 99;
	
	public const int LV_POWER_PRIMARY = 1;
	
	public const int LV_POWER_INTERMEDIATE = 6;
	
	public const int LV_POWER_ADVANCED = 12;
	
	public const int MINES_LV1_DAMAGE = 12;
	
	public const int MINES_LV2_DAMAGE = 18;
	
	public const int MINES_LV3_DAMAGE = 24;

	public const int BONUS_SOLDIER_MIN = 5;

	public const int BONUS_SOLDIER_MAX = 7;

	public const int BONUS_COMANDER_MIN = 8;

	public const int BONUS_COMANDER_MAX = 12;

	public const int BONUS_MGJEEP_MIN = 13;

	public const int BONUS_MGJEEP_MAX = 16;

	public const int BONUS_ROCKETJEEP_MIN = 17;

	public const int BONUS_ROCKETJEEP_MAX = 20;

	public const int BONUS_COPTER_MIN = 21;

	public const int BONUS_COPTER_MAX = 24;

	public const int BONUS_TANK_MIN = 25;

	public const int BONUS_TANK_MAX = 28;

	public const int BONUS_PLANE_MIN = 26;

	public const int BONUS_PLANE_MAX = 29;

	public const int BONUS_LEVEL_COMPLETION = 1;

	public const int BONUS_GOOD_HEALTH = 1;

	public const int BONUS_BOSS_LEVEL = 2;

	public const int MIN_LIMIT = 500;

	public const int MAX_LIMIT = 700;

	public const float DIVIDER = 1000f;

	public const int TOTAL_GUNS = 10;

	public const int TOTAL_ARMOR = 9;

	public const int BASE_GRENADE_GUN_RATE = 10;

	public const float ATTACK_BOOSTER_OFFSET = 0.2f;

	public const float XP_BOOSTER_OFFSET = 0.2f;

	public const float CASH_BOOSTER_OFFSET = 0.2f;
	
    /// <summary>
    /// Coin price per gun index 0 to 10; gun 0 costs nothing.
    /// </summary>
    public static readonly int[] gunCoinPrice ={0,80,120,200,300,450,600,800,900,1050,1250};
	
	// gun rate and giving level boost...(floats since chances are these stats might have a LOT of decimals e.g. 1,11,12,13 or 2,175,225,275 etc.., rather while all the x.00s initially)
	
	public static readonly float[] GunRateUpgrade = new float[] {1f, 1.75f, 2.5f, 3.25f};
	
	public static readonly float[] GunRateBasePrice = new float[] {100, 200, 300, 400, 500, 600, 700, 800, 900, 980, 1050};
	
	public static readonly float[] GunRatePriceStep = new float[] {100, 200, 300, 400, 500, 600, 700, 800, 900, 980, 1050};
	
	public static readonly float[] GunBaseRate = new float[] {70, 120, 200, 300, 330, 360, 390, 420, 450, 480, 500};
	
	public static readonly int[] GunLevelStep = new int[] {1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1};
	
	public static readonly int[] baseGunRate = new int[] {20, 35, 45, 55};
	
	public static readonly int[] gunAttack = new int[] {6, 9, 12, 14, 16, 18, 20, 22, 24, 26, 28};
	
	public static readonly int XP_PER_SIMPLEKILL = 10;

	public static readonly int XP_PER_HEADSHOT = 20;

	private static readonly int XP_MULTIPLIER = 100;  // TOTAL XP AREA = (LEVEL+1)*(LEVEL+1)*100

	public static void calculateAndSaveXp(int simpleKills, int headshots)
	{
		// Example: 3 simple kills and 2 headshots give 30 + 40 = 70 XP before the booster; at
		// booster level 1 the multiplier is 1, so 70 is saved.
		int xp = simpleKills * XP_PER_SIMPLEKILL + headshots * XP_PER_HEADSHOT;

		// CeilToInt rounds any fractional boosted XP up, so the boost never drops a partial point.
		xp = Mathf.CeilToInt ((float) xp * XpBoosterMultiplier ());

		PreferenceManager.updatePlayerXP (xp);
	}

	public static int getCurrentMaxXp()
	{
		int level = PreferenceManager.getXpLevel ();

		// Example: level 2 needs (3 × 3) × 100 = 900 XP, and level 0 needs 100.
		int maxXp = ((level + 1) * (level + 1)) * XP_MULTIPLIER;

		return maxXp;
	}

	public static int getPrevMaxXp()
	{
		// Subtracting one gives the threshold of the previous level: at level 2 this is (2 × 2) ×
		// 100 = 400.
		int level = PreferenceManager.getXpLevel () - 1;
		
		int maxXp = ((level + 1) * (level + 1)) * XP_MULTIPLIER;

		return maxXp;
	}

	public static bool updateXpLevel()
	{
		int currPlayerXP = PreferenceManager.getPlayerXP();
		
		int currMaxXp = getCurrentMaxXp();
		
		// Raises at most one level per call even if XP passes several thresholds, and each
		// level-up grants one coin.
		if(currPlayerXP >= currMaxXp)
		{
			PreferenceManager.incrementXpLevel();

			PreferenceManager.incrementPlayerCoins(1);
			
			return true;
		}

		return false;
	}

	/// <summary>
	/// armorCoinPrice and armorValue are paired by armor index 0 to 8; armor 0 is free and has a
	/// value of 5.
	/// </summary>
	public static readonly int[] armorCoinPrice = { 0, 70, 120, 200, 300, 450, 600, 800, 1000 };
	
	public static readonly int[] armorValue = { 5, 10, 15, 20, 25, 30, 35, 40, 45 };

	public static float attackBoosterMultiplier ()
	{
		int level = PreferenceManager.getAttackBoosterLevel ();
		
		if(level == 1)
		{
			return 1.0f;
		}
		else
		{

			// Any level other than 1 gives 1 + 0.2 × level: level 2 gives 1.4, level 3 gives 1.6
			// and level 0 gives 1.0.
			float multiplate = 1.0f + (level * ATTACK_BOOSTER_OFFSET);

			return multiplate;
		}
	}

	public static float XpBoosterMultiplier ()
	{
		int level = PreferenceManager.getXpBoosterLevel ();

		if(level == 1)
		{
			return 1.0f;
		}
		else
		{
			float multiplate = 1.0f + (level * XP_BOOSTER_OFFSET);
			
			return multiplate;
		}
	}

	public static float cashBoosterMultiplier ()
	{
		int level = PreferenceManager.getCashBoosterLevel ();

		if(level == 1)
		{
			return 1.0f;
		}
		else
		{
			
			float multiplate = 1.0f + (level * CASH_BOOSTER_OFFSET);
			
			return multiplate;
		}
	}
}
