using UnityEngine;

public class LMC {
	
	public enum UnitId{
		
		SOLDIER			= 0,/* Default */
		
		ROCKET			= 1,
		
		MG_JEEP			= 2,
		
		ROCKET_JEEP		= 3,
		
		COPTER			= 4,
		
		TANK			= 5,
		
		PLANE			= 6,
		
		BOSS			= 7,
		
		SQUAD			= -1	/* = ALL UNITS, 1 = 3 UNITS, 2 = 5 UNITS*/
	}
	
	public const float TIME_INTERVAL_CONSTANT		= 0.01f;
	
	public const float LEVEL_TOTAL_TIME				= 60.0f;// 60s
	
	public static int g_enemiesKilled = 0;
	
	public const int ENEMY_INTERVAL_MIN				= 300;
	
	public const int ENEMY_INTERVAL_MAX				= 550;
	
	public const float LEVEL_COMPLETION_DELAY		= 0.5f;
	
	public static int g_enemyUnitsRemaining			= 0;
	
	// base settings... revisit for respective values
	/******** TIER 1 enemies levels 1 / 2 / 3 / 4... *****/
	
	// Level 1 is 13 units... then increments by 1 after every five levels
	public const int BASE_ENEMY_UNITS_T1			= 13;
	
	// Level 1 health is 10... 
	public const float BASE_HEALTH_ENEMY_T1			= 10.0f;
	
	// Squad size...
	public const int SQUAD_BASE_SIZE_T1				= 5;
	
	/******** TIER 4 enemies levels 6 / 7 / 8 / 9... *****/
	
	public const int BASE_ENEMY_UNITS_T4			= 3;
	public const float BASE_HEALTH_ENEMY_T4			= 20f;
	public const int SQUAD_BASE_SIZE_T4				= 1;
	
	public const int BASE_LEVEL_ENEMY_T4			= 2; // one each after 2 levels
	
	/******** TIER 3 enemies levels ... *****/
	
	public const int BASE_ENEMY_UNITS_T3			= 1;
	public const float BASE_HEALTH_ENEMY_T3			= 60f;
	public const int SQUAD_BASE_SIZE_T3				= 1;
	
	public const int BASE_LEVEL_ENEMY_T3			= 4; // one each after 4 levels
	
	/******** TIER 2 enemies levels 8 / 9 / 10...*****/
	
	public const int BASE_ENEMY_UNITS_T2			= 1;
	public const float BASE_HEALTH_ENEMY_T2			= 100f;
	public const int SQUAD_BASE_SIZE_T2				= 1;
	
	public const int BASE_LEVEL_ENEMY_T2			= 7; // one each after 7 levels
	
	// unit rotation constant...
	public const int ENEMY_UNIT_ROTATION			= 4;
	
	
	public const int ENEMY_COMPLETE_CYCLE = 100; // constant

	public const int ENEMY_SQUAD_CYCLE = 20; // constant

	#region new types

	public const int SOLDIER = 0;
	
	public const int ROCKET = 1;
	
	public const int MG_JEEP = 2;
	
	public const int ROCKET_JEEP = 5;
	
	public const int COPTER = 4;
	
	public const int TANK = 3;
	
	public const int PLANE = 6;

	public const int TERRORIST = 7;

	// new thing is to add a boss or bosses to the end of the level and then idle out the Spawn Manager thus ending the level.
	
	public const int BOSS = 7;
	
	public const int SQUAD = -1;

	public const float RANDOM_SPACE = 1000.0f;

	public const float BASE_HEALTH_ENEMY_BOSS = 400.0f;
	
	#endregion
}
