/*
 * Works out, for one level number, how many of each enemy type appear, in what random order they
 * spawn, and how much health each type and the boss get. Both constructors run calculateStrategy,
 * then shuffleEnemyList, then calculateHealth. That order matters: the shuffle sizes its array
 * from the totals the strategy step fills, and the boss health step reads the boss flag set there.
 * A spawner then pulls type ids one at a time through generateEnemyId and asks for health per id,
 * while end-of-stage code uses the star and cash helpers. Results are also written to static
 * Constants and LMC fields that other code reads.
 */
using UnityEngine;
using P31RestKit;
public class AsLevelManager {
		const int MINIMUM_ENEMIES = 15;
		const int MAXIMUM_ENEMIES = 150;
		const int BOSS_SHOW_LEVEL = 10;
		/// <summary>
		/// Set only in calculateStrategy, for levels that are a multiple of BOSS_SHOW_LEVEL such as
		/// 10 or 20; calculateHealth reads it to decide whether to compute boss health.
		/// </summary>
		bool isBossLvl;
		const float BOSS_BASE_HEALTH = 300;
		const float BOSS_HEALTH_STEP = 50;
        private float currentBossHealth;
        private int currentLevel;
		private int totalEnemies = 0;
		private int[] enemySpawnId;
		private int spawnIdCounter = 0;
		/// <summary>
		/// Static, so one value is shared by every instance; it sizes individualEnemyCount when an
		/// instance is built and bounds the strategy, shuffle and health loops, which reach type
		/// ids 0, 1 and 2 while it is 3.
		/// </summary>
		static int TOTAL_ENEMIES = 3;
        int[] unitIds = { 0, 1, 2, 5, 4, 3,6 };

		/// <summary>
		/// Per-type tables indexed by enemy type id. In the increment table, -1 fixes a type at one
		/// unit; otherwise a type gets its starting count plus one unit for each full increment of
		/// levels, capped at its max table value.
		/// </summary>
		float[] baseHealthArray = { 32, 40, 48, 70, 80, 90,115,130,150};
        float[] healthOffsetArray = {3,3,3, .3f,.4f,.5f,.6f,.6f,.2f};
		float[] currentHealthArray;
		int[] unitUnlockLevelArray = { 1, 3, 5, 7, 9, 11,13,15 ,-1};
        int[] unitStartingCountArray = { 3, 2, 2, 1, 1, 1,1,1};
		int[] unitIncrementCountArray = { 2, 2, 2, 3, 3, 3,-1,7,-1 };
		int[] unitMaxCountArray = { 7, 7, 7, 5, 5, 5 ,-1,5,1};
		/// <summary>
		/// Unit count per type for this level, filled by calculateStrategy and read by the shuffle,
		/// the Constants copy and getEnemyCount.
		/// </summary>
		int[] individualEnemyCount = new int[TOTAL_ENEMIES];
		
        private bool lvlHasParatrooper;
        /// <summary>
        /// Builds a plan for an explicit level; unlike the parameterless constructor it doesn't
        /// publish totalEnemies to Constants.
        /// </summary>
        public AsLevelManager(int pLevel){
            currentLevel = pLevel;
            calculateStrategy();
            shuffleEnemyList();
            calculateHealth();
		}

        public AsLevelManager()
        {
            // The level comes from the player's selection, and the total is published to
            // Constants.totalEnemies after the three steps have run.
            currentLevel = PreferenceManager.getSelectedLevelNumber();
            calculateStrategy();
            shuffleEnemyList();
            calculateHealth();
            Constants.totalEnemies = totalEnemies;

            // Reassigns the shared static type count; instances built afterwards size their arrays
            // and loops with it.
            if (PreferenceManager.getSelectedLevelNumber() < BOSS_SHOW_LEVEL)
                TOTAL_ENEMIES = 3;
            else
                TOTAL_ENEMIES = 3;
        }
      
		/// <summary>
		/// Lays out one entry per planned enemy, each type id repeated as many times as its count,
		/// then randomises the order. Example: counts {2, 1, 0} give [0, 0, 1] before shuffling.
		/// The array length is totalEnemies, so the counts must sum to that total for every slot to
		/// be written.
		/// </summary>
		public void shuffleEnemyList(){
			enemySpawnId = new int[totalEnemies];
			int counter = 0;
			for(int i = 0; i < TOTAL_ENEMIES; i++){
				for(int j = 0; j < individualEnemyCount[i]; j++){
					enemySpawnId[counter] = i;
					counter ++;
				}
			}
			Methods.Shuffle(enemySpawnId);
		}

		/// <summary>
		/// Maps a spawned object to a type id by a substring of its name; the first matching check
		/// wins and any other name gives -1.
		/// </summary>
		public int getEnemyId(GameObject enemy){
			if(enemy.name.Contains("TerroristSoldier")){
				return 0;
			}
			else if(enemy.name.Contains("RocketSoldier")){
				return 1;
			}
			else if(enemy.name.Contains("enemyJeepSMG")){
				return 2;
			}
			else if(enemy.name.Contains("Tank")){
				return 3;
			}
			return -1;
		}

		/// <summary>
		/// Hands out the next id from the shuffled array. In KillNUnits missions the list is used
		/// once and -1 comes back after the last entry; in every other mission type the counter
		/// wraps to 0, so the same order repeats.
		/// </summary>
		public int generateEnemyId(){
            if (Constants.currentMissionType != Constants.MissionType.KillNUnits)
            {
                if (spawnIdCounter == enemySpawnId.Length)
                {
                    spawnIdCounter = 0;
                    Debug.Log("reset spawn counter " + Constants.currentMissionType);
                }
            }
            else if (spawnIdCounter == enemySpawnId.Length)
            {
                return -1;
            }
            return enemySpawnId[spawnIdCounter++];
		}

		/// <summary>
		/// True once every planned id has been handed out; in wrapping missions this lasts only
		/// until the next generateEnemyId call resets the counter.
		/// </summary>
		public bool isLastEnemy(){
			if(spawnIdCounter==enemySpawnId.Length)
				return true;
			else
				return false;
		}
		public int getTotalEnemies(){
			return totalEnemies;
		}

		/// <summary>
		/// When PreferenceManager.getGameTutorialShowin() returns false, every type gets a flat 30
		/// health whatever the id; otherwise the value computed in calculateHealth is returned.
		/// </summary>
		public float getEnemyHealth(int id){
            if (!PreferenceManager.getGameTutorialShowin())
                return 30.0f;
            return currentHealthArray[id];
		}

		/// <summary>
		/// A type with no units this level reports -1 rather than 0.
		/// </summary>
		public int getEnemyCount(int id){
			return individualEnemyCount[id] == 0? -1 : individualEnemyCount[id] ;
		}

		/// <summary>
		/// Counts units per type from the tables, then replaces the counts for levels 1 to 11 with
		/// fixed values. Example for level 12: type 0 gets 3 + 12/2 = 9, capped to 7; types 1 and 2
		/// get 2 + 6 = 8, capped to 7; total 21. Integer division means a count only grows at each
		/// full increment of levels.
		/// </summary>
		private void calculateStrategy(){
			for(int i = 0 ;i < TOTAL_ENEMIES; i++){
				if(isEnemyUnlocked(i)){
					if(unitIncrementCountArray[i] == -1){
						individualEnemyCount[i] = 1;
					}
					else{
						// Level 5, type 1: 2 + 5/2 = 2 + 2 = 4, under the cap of 7.
						individualEnemyCount[i] = unitStartingCountArray[i] + currentLevel/unitIncrementCountArray[i];
						if(individualEnemyCount[i] >= unitMaxCountArray[i]){
							individualEnemyCount[i] = unitMaxCountArray[i];
						}
					}
					// Accumulates from 0; the level overrides below replace this sum for levels 1
					// to 11.
					totalEnemies += individualEnemyCount[i];
				}
			}
            // For levels 1 to 4 the LMC remaining-unit counter is set here too; levels 5 to 11
            // only reset the counts and the total.
            if (currentLevel == 1)
            {
                individualEnemyCount[0] = 6;
                totalEnemies = individualEnemyCount[0];
                LMC.g_enemyUnitsRemaining = totalEnemies;
            }
            else if (currentLevel == 2)
            {
                individualEnemyCount[0] = 9;
                totalEnemies = individualEnemyCount[0];
                LMC.g_enemyUnitsRemaining = totalEnemies;
            }
            else if (currentLevel == 3)
            {
                individualEnemyCount[0] = 9;
                individualEnemyCount[1] = 1;
                totalEnemies = individualEnemyCount[0] + individualEnemyCount[1];
                LMC.g_enemyUnitsRemaining = totalEnemies;
            }
            else if (currentLevel == 4)
            {
                individualEnemyCount[0] = 9;
                individualEnemyCount[1] = 2;
                totalEnemies = individualEnemyCount[0] + individualEnemyCount[1];
                LMC.g_enemyUnitsRemaining = totalEnemies;
            }
            else if (currentLevel == 5)
            {
                // Level 5 drops type 0 entirely: 0 + 2 + 2 gives 4 units.
                individualEnemyCount[0] = 0;
                individualEnemyCount[1] = 2;
                individualEnemyCount[2] = 2;
                totalEnemies = individualEnemyCount[0] + individualEnemyCount[1] + individualEnemyCount[2];

            }
            else if (currentLevel == 6)
            {
                individualEnemyCount[0] = 0;
                individualEnemyCount[1] = 3;
                individualEnemyCount[2] = 0;
                totalEnemies = individualEnemyCount[0] + individualEnemyCount[1] + individualEnemyCount[2];

            }
            else if (currentLevel == 7)
            {
                individualEnemyCount[0] = 0;
                individualEnemyCount[1] = 0;
                individualEnemyCount[2] = 4;
                totalEnemies = individualEnemyCount[0] + individualEnemyCount[1] + individualEnemyCount[2];

            }
            else if (currentLevel == 8)
            {
                individualEnemyCount[0] = 0;
                individualEnemyCount[1] = 2;
                individualEnemyCount[2] = 4;
                totalEnemies = individualEnemyCount[0] + individualEnemyCount[1] + individualEnemyCount[2];

            }
            else if (currentLevel == 9)
            {
                individualEnemyCount[0] = 3;
                individualEnemyCount[1] = 1;
                individualEnemyCount[2] = 2;
                totalEnemies = individualEnemyCount[0] + individualEnemyCount[1] + individualEnemyCount[2];
            }
            else if (currentLevel == BOSS_SHOW_LEVEL)
            {
                individualEnemyCount[0] = 1;
                individualEnemyCount[1] = 2;
                individualEnemyCount[2] = 2;
                totalEnemies = individualEnemyCount[0] + individualEnemyCount[1] + individualEnemyCount[2];
                
            }
            else if (currentLevel == 11)
            {
                individualEnemyCount[0] = 2;
                individualEnemyCount[1] = 2;
                individualEnemyCount[2] = 0;
                totalEnemies = individualEnemyCount[0] + individualEnemyCount[1] + individualEnemyCount[2];
                
            }

            // Publishes the final counts of types 0 to 2, after the overrides, to Constants.
            setLevelEnemiesDetails();
            
            // Levels 10, 20, 30 and so on are boss levels; calculateHealth relies on this flag
            // being set first.
            if (currentLevel % BOSS_SHOW_LEVEL == 0)
                isBossLvl = true;
		}

        void setLevelEnemiesDetails()
        {
            Constants.total_count_male = individualEnemyCount[0];
            Constants.total_count_female = individualEnemyCount[1];
            Constants.total_count_fat = individualEnemyCount[2];
        }

		/// <summary>
		/// Each type's health is its base plus (level − unlock level) / base plus an offset. The
		/// division is done in floats because the divisor is a float, so the middle term stays
		/// small: type 0 at level 5 gives 32 + 4/32 + 3 = 35.125.
		/// </summary>
		private void calculateHealth(){
			currentHealthArray = new float[TOTAL_ENEMIES];
            // From selected level 10 on, one extra slot (type 3) is computed: at level 10 that is
            // 70 + 3/70 + 0.3, about 70.34.
            if (PreferenceManager.getSelectedLevelNumber() > 9)
                currentHealthArray = new float[TOTAL_ENEMIES + 1];

			for(int i = 0;i < currentHealthArray.Length; i++){
				currentHealthArray[i] = baseHealthArray[i] + (currentLevel - unitUnlockLevelArray[i])/baseHealthArray[i] + healthOffsetArray[i];
			}
			if(isBossLvl){
                // Boss health rises 50 per level past 10, so level 20 gives 300 + 10 × 50 = 800;
                // on other levels it stays at the default 0.
                currentBossHealth = BOSS_BASE_HEALTH + (currentLevel - BOSS_SHOW_LEVEL) * BOSS_HEALTH_STEP;
			}
		}

		/// <summary>
		/// PointAtoB missions always exclude type 6; otherwise a type is unlocked once the level
		/// reaches its unlock level.
		/// </summary>
		private bool isEnemyUnlocked(int enemyId){
            if (Constants.currentMissionType==Constants.MissionType.PointAtoB && enemyId == 6)
                return false;

			return (currentLevel >= unitUnlockLevelArray[enemyId]);
		}

		/// <summary>
		/// Returns a constant false regardless of isBossLvl, so the boss additions in the star and
		/// cash calculations and the spawnBoss branch of the spawn routines are not taken.
		/// </summary>
		public bool IsBossLevel(){
			
			return false;
		}

		/// <summary>
		/// One star for finishing, one more at 70 percent health or above (70 gives 2, 69.9 gives
		/// 1), and two more on a boss level.
		/// </summary>
		public int calculateStagebonus(float healthPercent){
            int stars = 1;
			if(healthPercent>=70) stars++;
			if(IsBossLevel()) stars+=2;
			return stars;

			
		}
        
        /// <summary>
        /// Cash comes from kill counts at 10 per terrorist, 60 per jeep and 3 per commando, scaled
        /// by a random factor of about 0.5 to 0.7, truncated, then multiplied by the booster and
        /// rounded up. Example: 5, 1 and 2 kills give 116; a factor of 0.6 gives 69.6, truncated to
        /// 69.
        /// </summary>
        public int calculateStageCompletionCash(){
            float ramdomMultiplier= Methods.getRandomNumber(500, 700)/1000.0f;
            
            float terroristCash = Constants.kill_count_terrorist * 10;
            float jeepCash = Constants.kill_count_jeep * 60;
            float commandoCash = Constants.kill_count_commando * 3;
            float totalCash=terroristCash+jeepCash+commandoCash;

            int stageCompletionCash = (int)(ramdomMultiplier * totalCash);
			if(IsBossLevel()) stageCompletionCash+=(int)(getBossHealth());

            return Mathf.CeilToInt(stageCompletionCash*STATCONSTANTS.cashBoosterMultiplier());

		}
	
		/// <summary>
		/// Zero unless this is a boss level, since only calculateHealth sets it.
		/// </summary>
		public float getBossHealth(){
			return currentBossHealth;
		}
		

        public bool hasParatrooper()
        {
            Debug.Log("Paratroopers : " + lvlHasParatrooper);
            return lvlHasParatrooper;
        }

	}
