/*
 * Derives a level's enemy mix, squads, health values and cash rewards from the level number, then
 * hands out spawn ids one at a time while counting the pools down. Both constructors run
 * calculateEnemyAttackStrategy, which fills the unit counts and the squad array and then calls
 * calculateEnemyHealth; only after that are the total enemy count and boss flag set.
 * generateEnemySpawnId then spends the remaining counts, and the reward methods combine health
 * values with kill counts kept in Constants. The level number is read from and saved through
 * PreferenceManager.
 */
using UnityEngine;

public class LevelManager  {

	private const int ENEMY_T1 = 1;
	private const int ENEMY_T2 = 2;
	private const int ENEMY_T3 = 3;
	private const int ENEMY_T4 = 4;



	private const int ENEMY_BOSS = 5;


	/// <summary>
	/// Float so that the share divisions in generateEnemySpawnId give fractions rather than integer
	/// results; each spawn call recomputes it as the four unit pools plus mTotalSquads.
	/// </summary>
	private float mTotalEnemyUnits;
	private float mEnemyUnitsT1;
	private float mEnemyUnitsT2;
	private float mEnemyUnitsT3;
	private float mEnemyUnitsT4;

	/// <summary>
	/// Cumulative upper bounds on a 0 to 1000 scale, rebuilt on each spawn call; each type owns the
	/// slice between the previous bound and its own.
	/// </summary>
	private float mEnemyRangeT1;
	private float mEnemyRangeT2;
	private float mEnemyRangeT3;
	private float mEnemyRangeT4;
	private float mEnemySquadRange;


	private float mHealthT1;
	private float mHealthT2;
	private float mHealthT3;
	private float mHealthT4;
	private float mHealthBoss;

	private int mTotalSquads;
	private int mSquadSize;
	private int mSquadsT1;
	private int mSquadsT2;
	private int mSquadsT3;
	private int mSquadsT4;
	/// <summary>
	/// Holds type ids in blocks by type, with length mSquadSize; no code here assigns mSquadsT2 or
	/// mSquadsT3, so those blocks are empty and the array holds only 1s and 4s.
	/// </summary>
	private int[] mSquadArray;




	private int mCurrentLevelTotalEnemies = 0;
	private bool mBossStatus = false;

	/// <summary>
	/// Public, and setCurrentLevel and loadNextLevel change it without recomputing any of the
	/// derived fields.
	/// </summary>
	public int mCurrentLevel = 1;

	public LevelManager(){
		mCurrentLevel = PreferenceManager.getLevelNumber ();
		calculateEnemyAttackStrategy();
		// The cast covers the bracket, and then integer division by 2 follows. At level 1 there
		// are 14 total units, 1 squad and a squad size of 5, so (14 - 1 + 5) / 2 = 9.
		mCurrentLevelTotalEnemies =(int) ( mTotalEnemyUnits - mTotalSquads + (mTotalSquads * mSquadSize))/2;
		// Every tenth level is a boss level.
		if(mCurrentLevel%10 == 0){
			mBossStatus = true;
		}else{
			mBossStatus = false;
		}
	}

	public LevelManager(int pLevel){
		mCurrentLevel = pLevel;
		calculateEnemyAttackStrategy();
		mCurrentLevelTotalEnemies =(int) ( mTotalEnemyUnits - mTotalSquads + (mTotalSquads * mSquadSize))/2;
		if(mCurrentLevel%10 == 0){
			mBossStatus = true;
		}else{
			mBossStatus = false;
		}

		// Logs a sample reward; calculateCash draws a random multiplier, so the logged value
		// differs between calls.
		Debug.Log ("CASH WON: " + calculateCash ());
	}


	public float getEnemySoldierCount(){
		return mEnemyUnitsT1;
	}
	public float getEnemyCommandoCount(){
		return mEnemyUnitsT4;
	}
	public float getEnemyTankCount(){
		return mEnemyUnitsT2;
	}
	public float getEnemyCopterCount(){
		return mEnemyUnitsT3;
	}




	private void calculateEnemyAttackStrategy(){
		// Squad formulas use the level modulo 100, so they repeat every hundred levels; the
		// per-type unit counts cycle every 4 levels through (level - 1) % 4.
		int tempLevel = mCurrentLevel % 100;

		// Level 1 gives 13, level 4 gives 16, and level 5 wraps back to 13.
		mEnemyUnitsT1 = (mCurrentLevel-1) % 4 + 13;

		// tempLevel/20 is integer division, so Floor changes nothing: 5 squads below level 20, 6
		// from 20 to 39, and up to 9 from 80 to 99.
		mSquadsT1 = (int)(5 + Mathf.Floor(tempLevel/20));

		//checking the viablity of second type of enemy
		if (tempLevel  > 7) {
			Debug.Log (tempLevel);
			// Level 10 gives 9 % 4 + 1 = 2.
			mEnemyUnitsT2 = (mCurrentLevel -1) % 4 + 1;
		} else if (tempLevel > 10) {
			mEnemyUnitsT2 = 2;
		} 

		//checking the viablity of third type of enemy
		if (mCurrentLevel > 4) {
			mEnemyUnitsT3 = (mCurrentLevel-1) % 4 + 1;
		} 

		//checking the viablity of fourth type of enemy
		if(mCurrentLevel > 2) {
			// Level 10 gives 9 % 4 + 3 = 4.
			mEnemyUnitsT4 = (mCurrentLevel-1) % 4 + 3;

			mSquadsT4 = (int)(1 + Mathf.Floor(tempLevel/20));
		}

		// The number of squad entries; the constructors also multiply mTotalSquads by it when
		// computing the level's total enemies.
		mSquadSize = mSquadsT1 + mSquadsT2 + mSquadsT3 + mSquadsT4;
		mSquadArray = new int[mSquadSize];


		//creating squads of enemies to instantiate at once. 
		for (int i = 0; i < mSquadsT1; i++) {
			mSquadArray [i] = 1;
		}
		for(int i = mSquadsT1; i < (mSquadsT1 + mSquadsT2); i++) {
			mSquadArray [i] = 2;
		}
		for(int i = (mSquadsT1 + mSquadsT2); i < (mSquadsT1 + mSquadsT2+ mSquadsT3); i++) {
			mSquadArray [i] = 3;
		}
		for(int i = (mSquadsT1 + mSquadsT2 + mSquadsT3); i < (mSquadsT1 + mSquadsT2 + mSquadsT3 + mSquadsT4); i++) {
			mSquadArray [i] = 4;
		}


		if (mCurrentLevel > 1) {
			// From level 2 there is one extra squad, and each further 4 levels within a 20-level
			// block adds another. Level 10 gives 2 + 10/4 = 4.
			mTotalSquads =2 + (tempLevel % 20)/4;
		}else{
			mTotalSquads =1 + (tempLevel % 20)/4;
		}

		//total Enemy units helps us to sort out the probability of spawning an enemy
		mTotalEnemyUnits = mEnemyUnitsT1 + mEnemyUnitsT2 + mEnemyUnitsT3 + mEnemyUnitsT4 + mTotalSquads;
		calculateEnemyHealth();
	}


	private void calculateEnemyHealth(){

		mHealthT1 =  10;
		// Compounds 1% per level, so level 10 gives about 11.05.
		for(int i = 0; i < mCurrentLevel; i++){
			mHealthT1 *= 1.01f;
		}

		mHealthT2 = 100;
		// The loop count is the level minus the level at which this type first appears, so below
		// that level the loop runs zero times and the base value stands.
		for(int i = 0; i < mCurrentLevel-7; i++){
			mHealthT2 *= 1.01f;
		}

		mHealthT3 = 60;
		for(int i = 0; i < mCurrentLevel-4; i++){
			mHealthT3 *= 1.01f;
		}

		mHealthT4 = 20;
		for(int i = 0; i < mCurrentLevel-2; i++){
			mHealthT4 *= 1.01f;
		}

		// Integer division adds 100 per full ten levels, so level 10 gives 500 and level 25 gives
		// 600.
		mHealthBoss = 400 + ((mCurrentLevel/10)*100);

	}


	public int generateEnemySpawnId(){


		Debug.Log ("ENEMY 1 UNITS: " + mEnemyUnitsT1);
		Debug.Log ("ENEMY 2 UNITS: " + mEnemyUnitsT2);
		Debug.Log ("ENEMY 3 UNITS: " + mEnemyUnitsT3);
		Debug.Log ("ENEMY 4 UNITS: " + mEnemyUnitsT4);
		Debug.Log ("ENEMY 4 SQUAD: " + mTotalSquads);



		int enemySpawnId = 0;
		// Rebuilt from the current pools, so each draw uses the counts left over from earlier
		// spawns.
		mTotalEnemyUnits = (mEnemyUnitsT1 + mEnemyUnitsT2 + mEnemyUnitsT3 + mEnemyUnitsT4 + mTotalSquads);

		if (mTotalEnemyUnits > 0) {
			if (mCurrentLevel > 1) {
				int number = Methods.getRandomNumber (1000);
				// On the first call at level 10 the total is 26, so the bounds are about 538, 615,
				// 692, 846 and 1000. A type with a zero count gets an empty slice and is never
				// picked.
				mEnemyRangeT1 = mEnemyUnitsT1 / mTotalEnemyUnits * 1000;
				mEnemyRangeT2 = mEnemyRangeT1 + (mEnemyUnitsT2 / mTotalEnemyUnits * 1000);
				mEnemyRangeT3 = mEnemyRangeT2 + (mEnemyUnitsT3 / mTotalEnemyUnits * 1000);
				mEnemyRangeT4 = mEnemyRangeT3 + (mEnemyUnitsT4 / mTotalEnemyUnits * 1000);
				mEnemySquadRange = mEnemyRangeT4 + (mTotalSquads / mTotalEnemyUnits * 1000);

				Debug.Log (number);
				Debug.Log ("T1 " + mEnemyRangeT1 + " T2 " + mEnemyRangeT2 + " T3 " + mEnemyRangeT3 + " T4 " + mEnemyRangeT4);

				if (number < mEnemyRangeT1) {
					enemySpawnId = 1;
					mEnemyUnitsT1--;
				} else if (number >= mEnemyRangeT1 && number < mEnemyRangeT2) {
					enemySpawnId = 2;
					mEnemyUnitsT2--;
				} else if (number >= mEnemyRangeT2 && number < mEnemyRangeT3) {
					enemySpawnId = 3;
					mEnemyUnitsT3--;
				} else if (number >= mEnemyRangeT3 && number < mEnemyRangeT4) {
					enemySpawnId = 4;
					mEnemyUnitsT4--;
				} else if (number >= mEnemyRangeT4 && number < mEnemySquadRange) {
					// -1 marks a squad rather than a single type id.
					enemySpawnId = -1;
					mTotalSquads--;
				}
			} else { //first level
				// Level 1 runs a fixed order: T1 until 5 remain, then the squad, then the other
				// types, then the remaining T1 until the total reaches 0. With 13 T1 and 1 squad
				// this gives 8 T1, the squad, then 5 T1.
				if (mEnemyUnitsT1 > 5) {
					enemySpawnId = 1;
					mEnemyUnitsT1--;
				} else if (mTotalSquads > 0) {
					enemySpawnId = -1;
					mTotalSquads--;
				} else if (mEnemyUnitsT2 > 0) {
					enemySpawnId = 2;
					mEnemyUnitsT2--;
				} else if (mEnemyUnitsT3 > 0) {
					enemySpawnId = 3;
					mEnemyUnitsT3--;
				} else if (mEnemyUnitsT4 > 0) {
					enemySpawnId = 4;
					mEnemyUnitsT4--;
				} else {
					enemySpawnId = 1;
					mEnemyUnitsT1--;
				}
			}
		} else {
			enemySpawnId = 0;
		}
		// A draw at or past mEnemySquadRange matches no branch, so 0 is returned and no count
		// changes; 0 is also returned once every pool is spent.
		return enemySpawnId;
	}

	public float getEnemyHealth(int pEnemyType){
		switch (pEnemyType) {

		case ENEMY_T1: 
			// T1 health is doubled whenever the tutorial preference reads false.
			if(PreferenceManager.getGameTutorialShowin())
				return mHealthT1;
			else{
				Debug.Log("Tutorial Health Is Double");
				return mHealthT1 *2;
			}
		case ENEMY_T2: 
			return mHealthT2;
		case ENEMY_T3: 
			return mHealthT3;
		case ENEMY_T4: 
			return mHealthT4;
		case ENEMY_BOSS:
			return mHealthBoss;
		// Unknown type ids get 0 health.
		default:
			return 0;

		}
	}

	/// <summary>
	/// Starts at 1, adds 1 at 70 health percent or more, and adds 2 on boss levels; a boss level at
	/// 80 percent gives 4.
	/// </summary>
	public int calculateStagebonus(float healthPercent){
		int bonus = 1;
		if (healthPercent >= 70)
			bonus++;
		if (getBossStatus ())
			bonus+=2;
		return bonus;
	}

	public int calculateStageCompletionCash(){

		// The random value is divided by 1000, so a draw of 600 scales the total worth to 0.6.
		float multiplier = Methods.getRandomNumber(500, 700) / 1000f;

		// Each kill count from Constants is weighted by a type's health; the jeep and terrorist
		// counts both use T1 health.
		float totalWorth = (Constants.kill_count_copter * getEnemyHealth(ENEMY_T4)) +
						   (Constants.kill_count_commando * getEnemyHealth(ENEMY_T2))+
						   (Constants.kill_count_terrorist * getEnemyHealth(ENEMY_T1))+
						   (Constants.kill_count_jeep * getEnemyHealth(ENEMY_T1));

		int cashReward = (int) (multiplier * totalWorth);
		// Boss levels add the boss health after the cast, which is 500 at level 10.
		if (getBossStatus ())
			cashReward += (int)getEnemyHealth (ENEMY_BOSS);

		return cashReward;
	}
	/// <summary>
	/// Performs the same computation as calculateStageCompletionCash, with its own random
	/// multiplier.
	/// </summary>
	public int calculateCash(){
		//calculate percenatage;
		float multiplier = Methods.getRandomNumber(500, 700) / 1000f;

		float totalWorth = (Constants.kill_count_copter * getEnemyHealth(ENEMY_T4)) +
						   (Constants.kill_count_commando * getEnemyHealth(ENEMY_T2))+
						   (Constants.kill_count_terrorist * getEnemyHealth(ENEMY_T1))+
						   (Constants.kill_count_jeep * getEnemyHealth(ENEMY_T1));

		int cashReward = (int) (multiplier * totalWorth);
		if (getBossStatus ())
			cashReward += (int)getEnemyHealth (ENEMY_BOSS);

		return cashReward;
	}

	public int[] getEnemySquad(){
		return mSquadArray;
	}

	/// <summary>
	/// Only the number changes and is saved; counts, squads and health keep the values computed at
	/// construction.
	/// </summary>
	public void loadNextLevel(){
		mCurrentLevel++;
		PreferenceManager.setLevelNumber (mCurrentLevel);
	}






	public int getCurrentLevel() {
		return mCurrentLevel;
	}

	public void setCurrentLevel(int mCurrentLevel) {
		this.mCurrentLevel = mCurrentLevel;
	}

	public int getCurrentLevelTotalEnemies() {
		return mCurrentLevelTotalEnemies;
	}

	public void setCurrentLevelTotalEnemies(int mCurrentLevelTotalEnemies) {
		this.mCurrentLevelTotalEnemies = mCurrentLevelTotalEnemies;
	}

	public bool getBossStatus(){
		return mBossStatus;
	}

	public void setBossStatus(bool mBossStatus) {
		this.mBossStatus = mBossStatus;
	}
	public float getTotalEnemyUnits() {
		return mTotalEnemyUnits;
	}

	public void setTotalEnemyUnits(float mTotalEnemyUnits) {
		this.mTotalEnemyUnits = mTotalEnemyUnits;
	}

}
