/*
 * Drives enemy spawning for a stage: it pools enemy prefabs, reads spawn point transforms from
 * scene parents, and runs a coroutine chosen by mission type that repeatedly asks an
 * AsLevelManager for the next enemy type id and spawns it. spawnEnemy maps that id to a pooled
 * prefab, places it at a fixed or handler-supplied point, initialises it with the level manager's
 * health and records it in enemyList for later recycling. Awake must run before startSpawning,
 * because spawning reads the spawn point lists and player it sets up. The kill loops end when the
 * shared LMC.g_enemyUnitsRemaining counter reaches zero, after which a boss spawns or the static
 * OnLevelCompleted event is raised.
 */
using UnityEngine;
using System.Collections;
using com.ootii.Messages;
using System.Collections.Generic;

public class EnemySpawnManager : MonoBehaviour {
    /// <summary>
    /// Used as the half-size of the square edge that getSpawnPosition and getCopterSpawnPosition
    /// place units on, and passed to planes as their second spawn argument.
    /// </summary>
    const float COMMON_SPAWN_POINT = 50;
    const int TUTORIAL_ENEMIES =3 ;

    /// <summary>
    /// Fixed positions for tutorial spawns, indexed by the pPos argument of tutorialSpawn.
    /// </summary>
    public Transform[] tutorialPoints;

	/// <summary>
	/// Each parent's direct children become one list of spawn points in saveSpawnPoints.
	/// </summary>
	public  GameObject SpawnPointParent;
	public  GameObject TankSpawnPointParent;
	public  GameObject JeepSmgSpawnPointParent;
	public  GameObject RocketSoldierSpawnPointParent;
	public  GameObject TerroristSpawnPointParent;

    /// <summary>
    /// Static, so handlers stay attached across instances until removed; raised with a null check
    /// when a kill loop ends on a non-boss level or through callLevelComplete.
    /// </summary>
    public static event System.Action OnLevelCompleted;

    /// <summary>
    /// Wait, in seconds, between the end of a kill loop and the boss spawn or the completion event.
    /// </summary>
    public float levelCompleteOrBossShowDelay;
    #region Variables
    /*
 * Serialized Fields
 */
    
	public EnemyTankScript tankPrefab;
	public EnemyCopterScript helicopterPrefab;
    public EnemyRocketJeepScript enemyRocktJeepPrefab;
    public EnemyPlaneScript enemyPlanePrefab;
    public EnemyBossScript enemyBossPrefab;
    public EnemyTerroristScript enemyTerroristPrefab;
    public EnemyCommandoScript rocketSoldierPrefab;
    public EnemyJeepScript jeepSmgPrefab;
    public GameObject LevelCompleteFailPrefab;
    public SpawnPositionHandler spawnPositionHandler;
    /*
     * Normal Fields
     */
    private float mBulletsTimerFistStart;
	/// <summary>
	/// Initial wait before any spawn routine starts its loop.
	/// </summary>
	private float mStartSpawnDelay = 3f;
	private float mGrenadeNextActiveTime = 0.05f;
	private int mTanksDestroyed = 0;
	private int mCoptersDestroyed = 0;
	private int mSoldiersDestroyed = 0;
	private int mTotalKillBonus = 0;
	private PlayerScript player;
	private int mEnemyCountTutorial = 0;
	private float mPlayerHealth;
    private AsLevelManager levelManagerScript;
    private List<GameObject> spawnPointList;
    private List<GameObject> tankSpawnPointList;
    private List<GameObject> jeepSmgSpawnPointList;
    private List<GameObject> copterSpawnPointList;
    private List<GameObject> terroristSpawnPointList;
    private List<GameObject> rocketSoldierSpawnPointList;
    /// <summary>
    /// Every enemy spawned by this component, added on spawn and only cleared by refreshList;
    /// recycling leaves entries in place.
    /// </summary>
    private List<EnemyScript> enemyList;
    private int tutorialEnemyCounter = 0;
    /*
     * Private Fields
     */
    private HudScript hud;
    #endregion
    #region MonoBehaviour
    void Awake()
    {
        // Physics.gravity is global, so this sets the scene-wide gravity for every rigidbody.
        Physics.gravity = new Vector3(0, -9.8f, 0);
        player = Methods.getPlayer().GetComponent<PlayerScript>();
        enemyList = new List<EnemyScript>();
        // Pools of ten are set up for the three prefabs used by type ids 0 to 2, before any spawn
        // call.
        ObjectPool.CreatePool(enemyTerroristPrefab, 10);
        ObjectPool.CreatePool(rocketSoldierPrefab, 10);
        ObjectPool.CreatePool(jeepSmgPrefab, 10);
        // This plan is replaced in startSpawning, which builds a fresh AsLevelManager so counts,
        // spawn order and the spawn counter start over.
        levelManagerScript = new AsLevelManager();
        hud = Constants.getHud();
        saveSpawnPoints();
    }

	public void startSpawning () {
        levelManagerScript = new AsLevelManager();
        missionStartFunctionality();
	}
    void testSpawn()
    {
        spawnEnemy(0);
    }
    public void StopSpawn()
    {
        // Stopping by string only affects coroutines started with the same string, so spawnRoutine
        // stops here while PABspawnRoutine and tutorialSpawnRoutine keep running.
        StopCoroutine("spawnRoutine");
    }

    void missionStartFunctionality()
    {
        // KillTUnit and Timed set the remaining counter to 999 so the loop keeps going until other
        // code lowers it; KillNUnits uses the level's planned total; PointAtoB runs a loop that
        // ignores the counter. Any other mission type starts nothing.
        switch (Constants.currentMissionType)
        { 
            case Constants.MissionType.KillTUnit:
                LMC.g_enemyUnitsRemaining = 999;
                StartCoroutine("spawnRoutine");
                break;
            case Constants.MissionType.Timed:
                LMC.g_enemyUnitsRemaining = 999;
                StartCoroutine("spawnRoutine");
                break;
            case Constants.MissionType.PointAtoB:
                StartCoroutine("PABspawnRoutine");
                break;
            case Constants.MissionType.KillNUnits:
                
                LMC.g_enemyUnitsRemaining = levelManagerScript.getTotalEnemies();
                StartCoroutine("spawnRoutine");
                break;

        }
    }
    public void onTutorialSpawning()
    {
        StartCoroutine("tutorialSpawnRoutine");
    }
    /// <summary>
    /// Spawns a type 0 enemy on each unpaused tick until three have come out; the counter keeps
    /// rising afterwards, so later ticks only wait until the remaining count reaches zero.
    /// </summary>
    IEnumerator tutorialSpawnRoutine()
    {
        yield return new WaitForSeconds(mStartSpawnDelay);

        while (LMC.g_enemyUnitsRemaining > 0)
        {
            if (!Methods.isPaused())
            {
                if (tutorialEnemyCounter< TUTORIAL_ENEMIES)
                {
                    spawnEnemy(0);
                    // The random roll is in hundredths of a second, so a roll of 250 means a 2.5
                    // second wait.
                    spawnTimer = Methods.getRandomNumber(LMC.ENEMY_INTERVAL_MIN, LMC.ENEMY_INTERVAL_MAX) / 100f;

                }
                tutorialEnemyCounter++;
            }
            // spawnTimer is a field shared by all routines and starts at 1, so waits before the
            // first roll, or while spawning is blocked, reuse the last interval.
            yield return new WaitForSeconds(spawnTimer);
        }
        yield return new WaitForSeconds(levelCompleteOrBossShowDelay);
        Debug.Log("IsBOSS==" + levelManagerScript.IsBossLevel());
        if (levelManagerScript.IsBossLevel())
        { spawnBoss(); }
        else
        { if(OnLevelCompleted!=null)OnLevelCompleted(); }
    }
   
    public void spawnBoss()
    {
        // The boss counts as a remaining unit before it appears and the HUD is refreshed; it
        // spawns at the next tank point with the boss health from the plan.
        LMC.g_enemyUnitsRemaining++;
        Methods.getHud().updateHUD();
        EnemyBossScript bossScript = ObjectPool.Spawn(enemyBossPrefab, getFixedTankSpawnPoint()).GetComponent<EnemyBossScript>();
        bossScript.onBossSpawn(levelManagerScript.getBossHealth(), 15, null);
        enemyList.Add(bossScript);
    }

    public void tutorialSpawn(float pDelay,int pUnitId,int pPos,bool pShowArrow,bool isInvul)
    {
        StartCoroutine(tutorialDelaySpawn(pDelay, pUnitId,pPos,pShowArrow,isInvul));
    }
    /// <summary>
    /// Waits pDelay seconds, then spawns through the positioned overload at tutorialPoints[pPos].
    /// </summary>
    IEnumerator tutorialDelaySpawn(float pDelay, int pUnitId,int pPos,bool pShowArrow,bool isInvul)
    {
        yield return new WaitForSeconds(pDelay);
        Debug.Log("DelayRoutine");
        spawnEnemy(pUnitId, tutorialPoints[pPos].position,pShowArrow,isInvul);
    }
    public void callLevelComplete()
    {
        if(OnLevelCompleted!=null)OnLevelCompleted();
    }
	private float spawnTimer = 1;	
    /// <summary>
    /// Spawns only while unpaused, the player is alive, gameplay hasn't stopped and
    /// Constants.UNITS_IN_SCENE is below MAX_SPAWNABLE; a blocked tick just waits and checks again.
    /// The loop exits once LMC.g_enemyUnitsRemaining is 0 or below.
    /// </summary>
    IEnumerator spawnRoutine()
    {
        yield return new WaitForSeconds(mStartSpawnDelay);

        while (LMC.g_enemyUnitsRemaining > 0)
        {
            
            if (!Methods.isPaused() && !player.isPlayerDead()&& !Constants.hasGameplayStopped && Constants.UNITS_IN_SCENE<Constants.MAX_SPAWNABLE)
            {
                // In KillNUnits missions generateEnemyId returns -1 after the plan runs out, which
                // falls to the default case of spawnEnemy and spawns nothing.
                spawnEnemy(levelManagerScript.generateEnemyId());
                spawnTimer = Methods.getRandomNumber(LMC.ENEMY_INTERVAL_MIN, LMC.ENEMY_INTERVAL_MAX) / 100f;
                Debug.Log("Spawning"); 
            }
            yield return new WaitForSeconds(spawnTimer);
        }
        yield return new WaitForSeconds(levelCompleteOrBossShowDelay);
        Debug.Log("IsBossLevel"+levelManagerScript.IsBossLevel());
        if (levelManagerScript.IsBossLevel())
        { spawnBoss(); }
        else
        { if (OnLevelCompleted != null)OnLevelCompleted(); }
    }
    /// <summary>
    /// Runs until Constants.hasGameplayStopped, spawning only while the number of enemies present
    /// is under PAB_MaxEnemyPresent; it never raises OnLevelCompleted or spawns a boss.
    /// </summary>
    IEnumerator PABspawnRoutine()
    {
        yield return new WaitForSeconds(mStartSpawnDelay);
        while (!Constants.hasGameplayStopped)
        {
                    
                if (!Methods.isPaused()  && !player.isPlayerDead() && Constants.PAB_CurrentEnemyPresent<Constants.PAB_MaxEnemyPresent)
                 {
                        spawnEnemy(levelManagerScript.generateEnemyId());
                        spawnTimer = Methods.getRandomNumber(LMC.ENEMY_INTERVAL_MIN, LMC.ENEMY_INTERVAL_MAX) / 100f;
                    
                 }
            yield return new WaitForSeconds(spawnTimer);
        }
    }


    void spawnEnemy(int pEnemyType)
    {
        // Refreshes the shared total, then refuses to spawn once Constants.totalSpawn is greater
        // than the plan total; this method doesn't change totalSpawn itself.
        Constants.totalEnemies = levelManagerScript.getTotalEnemies();

        if(Constants.totalSpawn>levelManagerScript.getTotalEnemies())
        {
            Debug.Log("TotalSpawnAre:::" + Constants.totalSpawn + "  TotalEnemiesinLevel" + Constants.totalEnemies);
            return;
        }

        bool isMissionUnit = false;
        // A unit is flagged as a mission target only in KillTUnit missions and only when its type
        // equals Constants.UnitToKill_Id.
        if (Constants.currentMissionType == Constants.MissionType.KillTUnit && pEnemyType == Constants.UnitToKill_Id)
        { isMissionUnit = true; }

        // In PointAtoB missions start and end points come from the pAB methods below instead of
        // the fixed spawn lists.
        bool isPAB = (Constants.currentMissionType == Constants.MissionType.PointAtoB);
        switch (pEnemyType)
        {
            case 0:
				// Terrorists are initialised in two calls: the first passes health, 2, the mission
				// flag and an end point, the second passes false.
				EnemyTerroristScript terroScript= ObjectPool.Spawn(enemyTerroristPrefab,isPAB? pABSoldierStartPoint().position: getFixedTerroristSpawnPoint()).GetComponent<EnemyTerroristScript>();
                terroScript.onSpawn(levelManagerScript.getEnemyHealth(0), 2 , isMissionUnit, pABSoldierEndPoint());
 				terroScript.onSpawn(false);
                enemyList.Add(terroScript);
                break;

			case 1:
                EnemyCommandoScript rocketSoldierScript = ObjectPool.Spawn(rocketSoldierPrefab,isPAB? pABSoldierStartPoint().position: getFixedRocketSoldierSpawnPoint() ).GetComponent<EnemyCommandoScript>();
                rocketSoldierScript.onSpawn(levelManagerScript.getEnemyHealth(0), 2, isMissionUnit, pABSoldierEndPoint());
				rocketSoldierScript.onSpawn();
                enemyList.Add(rocketSoldierScript);
                break;

			case 2:
				
                // The jeep takes its start and target from spawnPositionHandler and faces 180
                // degrees when the target has a smaller z than the start, else 0. Example: start z
                // 40, target z -10 gives sign -1 and a yaw of 180.
                SPData data = spawnPositionHandler.getVehicleSpawnPosition();
                float rotY = Methods.Sign(data.targetPos.position.z - data.startPos.position.z) == -1 ? 180 : 0;
                EnemyJeepScript jeepScript= ObjectPool.Spawn(jeepSmgPrefab, data.startPos.position, Quaternion.Euler(0, rotY, 0)).GetComponent<EnemyJeepScript>();
                jeepScript.onJeepSpawn(levelManagerScript.getEnemyHealth(2),data);
                enemyList.Add(jeepScript);
                break;

			case 5:
                // The sign flips before use, so rocket jeeps get 13, 17, 13 and so on as their
                // second spawn argument.
                rocketJeepSign *=-1;
				EnemyRocketJeepScript jeepRocketScript=ObjectPool.Spawn(enemyRocktJeepPrefab, isPAB? pABVehicleStartPoint().position: getFixedTankSpawnPoint()).GetComponent<EnemyRocketJeepScript>();
				jeepRocketScript.onRocketJeepSpawn(levelManagerScript.getEnemyHealth(5), 15 + rocketJeepSign * 2, isMissionUnit, pABVehicleEndPoint());
                enemyList.Add(jeepRocketScript);
                break;

			case 3:
				// Tanks alternate 13 and 17 the same way, and their point counter is shared with
				// jeep points.
				tankSign *= -1;
				EnemyTankScript newTank=ObjectPool.Spawn(tankPrefab, isPAB? pABVehicleStartPoint().position: getFixedTankSpawnPoint()).GetComponent<EnemyTankScript>();
				newTank.onTankSpawn(levelManagerScript.getEnemyHealth(3), 15 + tankSign*2, isMissionUnit,  pABVehicleEndPoint());
                enemyList.Add(newTank);
                break;
			case 4:
				// Copters alternate 65 and 75, starting with 65, and take a random point from the
				// general spawn list.
				copterSign*=-1;
				EnemyCopterScript newCopter=ObjectPool.Spawn(helicopterPrefab, isPAB? pABCopterStartPoint().position:getFixedCopterSpawnPoint()).GetComponent<EnemyCopterScript>();
				newCopter.onCopterSpawn(levelManagerScript.getEnemyHealth(4), 70 + copterSign * 5, isMissionUnit, pABCopterEndPoint());
                enemyList.Add(newCopter);
                
                break;
            case 7:
                // Planes use terrorist points, the health slot for id 6 and COMMON_SPAWN_POINT
                // (50) as the second argument.
                EnemyPlaneScript newPlane = ObjectPool.Spawn(enemyPlanePrefab, isPAB ? pABSoldierStartPoint().position : getFixedTerroristSpawnPoint()).GetComponent<EnemyPlaneScript>();
                newPlane.onPlaneSpawn(levelManagerScript.getEnemyHealth(6), COMMON_SPAWN_POINT, isMissionUnit, pABSoldierEndPoint());
                enemyList.Add(newPlane);
                break;
            default: 
                break;
        }
    }
    /// <summary>
    /// Tutorial overload: spawns at an explicit position, skips the totalSpawn guard, never flags a
    /// mission unit and can make the unit invulnerable. Id 4 gives a terrorist here, and id 2
    /// spawns nothing.
    /// </summary>
    void spawnEnemy(int pEnemyType,Vector3 pPos,bool pShowArrow,bool isInvul)
    {
        Debug.Log("TYPE"+pEnemyType);
        switch (pEnemyType)
        {
            case 0:
                Debug.Log("Soldier");
                EnemyTerroristScript terroScript = ObjectPool.Spawn(enemyTerroristPrefab, pPos).GetComponent<EnemyTerroristScript>();
                
                terroScript.Invulnerable = isInvul;
                terroScript.onSpawn(levelManagerScript.getEnemyHealth(0), 2, false, pABSoldierEndPoint());
                terroScript.onSpawn(pShowArrow);
                enemyList.Add(terroScript);
                break;

            case 1:
                EnemyCommandoScript rocketSoldierScript = ObjectPool.Spawn(rocketSoldierPrefab, pPos).GetComponent<EnemyCommandoScript>();
                
                rocketSoldierScript.Invulnerable = isInvul;
                rocketSoldierScript.onSpawn(levelManagerScript.getEnemyHealth(0), 2, false, pABSoldierEndPoint());
                rocketSoldierScript.onSpawn();
                enemyList.Add(rocketSoldierScript);
                break;

            case 2:
                break;

            case 4:
                EnemyTerroristScript terroScript2 = ObjectPool.Spawn(enemyTerroristPrefab, pPos).GetComponent<EnemyTerroristScript>();
                
                terroScript2.Invulnerable = isInvul;
                terroScript2.onSpawn(levelManagerScript.getEnemyHealth(0), 2, false, pABSoldierEndPoint());
                terroScript2.onSpawn(pShowArrow);
                enemyList.Add(terroScript2);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Adds five to the remaining count and spawns five type 0 enemies at once; each still passes
    /// through the totalSpawn guard in spawnEnemy.
    /// </summary>
    public void tutorialSpawn()
    {
        LMC.g_enemyUnitsRemaining += 5;
        for (int i = 0; i < 5; i++)
        {
            spawnEnemy(0);
        }
    }

    #endregion
    #region Utility Methods
    /*
     * Private Methods
     */
    private Vector3 getFixedSpawnPoint()
    {


        // Levels 2 and 3 pick index 1 or 2 (a roll of 51 to 99 gives 1, 0 to 50 gives 2); once the
        // train flag is set, points are used in turn; otherwise the integer Random.Range(1, 3)
        // gives 1 or 2. The list needs at least three points.
        if (PreferenceManager.getLevelNumber() == 2)
            return spawnPointList[Random.Range(0, 100) > 50 ? 1 : 2].transform.position;
        else if (PreferenceManager.getLevelNumber() == 3)
            return spawnPointList[Random.Range(0, 100) > 50 ? 1 : 2].transform.position;
        else if (Constants.isTrainArrvived)
            return spawnPointList[spawnPointCounter++ % spawnPointList.Count].transform.position;
        else
            return spawnPointList[Random.Range(1, 3)].transform.position;
    }

    /// <summary>
    /// Grows on every round-robin pick; the modulo keeps the index inside the list.
    /// </summary>
    private int spawnPointCounter = 0;

        private Vector3 getFixedTankSpawnPoint()
        {
            // Round-robin pick: with three tank points the counter values 0, 1, 2, 3 give indexes
            // 0, 1, 2, 0. The counter is shared with getFixedJeepSpawnPoint, so calls to either
            // advance the other's sequence.
            return tankSpawnPointList[vehicleSpawnPointCounter++ % tankSpawnPointList.Count].transform.position;
        }
    private Vector3 getFixedJeepSpawnPoint()
    {
        return jeepSmgSpawnPointList[vehicleSpawnPointCounter++ % jeepSmgSpawnPointList.Count].transform.position;
    }
    private Vector3 getFixedCopterSpawnPoint()
    {
        // The integer Random.Range excludes its upper bound, so any index of the list can come
        // out.
        return copterSpawnPointList[Random.Range(0, copterSpawnPointList.Count)].transform.position;
    }

    private Vector3 getFixedTerroristSpawnPoint()
    {
        return terroristSpawnPointList[Random.Range(0, terroristSpawnPointList.Count)].transform.position;
    }
    private Vector3 getFixedRocketSoldierSpawnPoint()
    {
        return rocketSoldierSpawnPointList[Random.Range(0, rocketSoldierSpawnPointList.Count)].transform.position;
    }
    private int vehicleSpawnPointCounter = 0;
   /// <summary>
   /// Each sign starts at 1 and is negated just before use, so the first spawn of a kind gets the
   /// minus offset.
   /// </summary>
   int tankSign = 1;
   int soldierSign = 1;
   int rocketSign = 1;
    int jeepSign = 1;

   int rocketJeepSign = 1;
    int copterSign = 1;
    /// <summary>
    /// Places a ground point on the edge of a 100 by 100 square centred on the origin: a roll of 0
    /// to 4 fixes z at ±50 and picks x, otherwise x is fixed at ±50 and z is picked. A second roll
    /// of 5 to 9 chooses -50 and 0 to 4 chooses +50. The float Random.Range overload applies
    /// because COMMON_SPAWN_POINT is a float.
    /// </summary>
    private Vector3 getSpawnPosition()
    {
        float xSign = Random.Range(0, 10);
        float sign = -404;
        Vector3 newPos = Vector3.zero;
        if (xSign < 5)
        {
            sign = Random.Range(0, 10) > 4 ? -1 : 1;
            newPos = new Vector3(Random.Range(-50, COMMON_SPAWN_POINT), -1.2f, COMMON_SPAWN_POINT * sign);
        }
        else
        {
            sign = Random.Range(0, 10) > 4 ? -1 : 1;
            newPos = new Vector3(COMMON_SPAWN_POINT * sign, -1.2f, Random.Range(-50, COMMON_SPAWN_POINT));
        }
        return newPos;
    }
    /// <summary>
    /// Same edge placement as getSpawnPosition, at height 10 instead of -1.2.
    /// </summary>
    private Vector3 getCopterSpawnPosition()
    {
        float xSign = Random.Range(0, 10);
        float sign = -404;
        Vector3 newPos = Vector3.zero;
        if (xSign < 5)
        {
            sign = Random.Range(0, 10) > 4 ? -1 : 1;
            newPos = new Vector3(Random.Range(-50, COMMON_SPAWN_POINT), 10, COMMON_SPAWN_POINT * sign);
        }
        else
        {
            sign = Random.Range(0, 10) > 4 ? -1 : 1;
            newPos = new Vector3(COMMON_SPAWN_POINT * sign, 10, Random.Range(-50, COMMON_SPAWN_POINT));
        }
        return newPos;
    }
   
    /// <summary>
    /// Adds the three destroy counters to player health times 1.5, truncated, so 80 health
    /// contributes 120; boss health is added only on boss levels.
    /// </summary>
    private int calculateStageCompletionCash()
    {
        int stageCompletionCash = mCoptersDestroyed + mTanksDestroyed + mSoldiersDestroyed + (int)(mPlayerHealth * 1.5f);
        if (levelManagerScript.IsBossLevel())
            stageCompletionCash += (int)levelManagerScript.getBossHealth();

        return stageCompletionCash;
    }
    #endregion
 
    #region PreLevelSpawning
    /// <summary>
    /// Only direct children are read, in hierarchy order. copterSpawnPointList refers to the same
    /// list object as spawnPointList rather than a separate copy.
    /// </summary>
    void saveSpawnPoints()
    {
        spawnPointList = new List<GameObject>();
        foreach (Transform son in SpawnPointParent.transform)
        {
            spawnPointList.Add(son.gameObject);
            
        }
        copterSpawnPointList = spawnPointList;
        tankSpawnPointList= new List<GameObject>();
        foreach (Transform son in TankSpawnPointParent.transform)
        {
            tankSpawnPointList.Add(son.gameObject);

        }
        jeepSmgSpawnPointList = new List<GameObject>();
        foreach (Transform son in JeepSmgSpawnPointParent.transform)
        {
            jeepSmgSpawnPointList.Add(son.gameObject);

        }

        terroristSpawnPointList = new List<GameObject>();
        foreach (Transform son in TerroristSpawnPointParent.transform)
        {
            terroristSpawnPointList.Add(son.gameObject);

        }

        rocketSoldierSpawnPointList = new List<GameObject>();
        foreach (Transform son in RocketSoldierSpawnPointParent.transform)
        {
            rocketSoldierSpawnPointList.Add(son.gameObject);

        }
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Clears tracking only; spawned objects stay active.
    /// </summary>
    public void refreshList()
    {
        enemyList.Clear();
    }

    public List<EnemyScript> getEnemyList()
    {
        return enemyList;
    }

    /// <summary>
    /// Only active entries are recycled and the list keeps every entry, so refreshList is needed to
    /// forget them.
    /// </summary>
    public void recycleAllEnemies()
    {
        for (int i = 0; i < enemyList.Count;i++ )
        {
            if(enemyList[i].gameObject.activeSelf)
            ObjectPool.Recycle(enemyList[i]);
        }
    }
    public void killSpawning()
    {
        
    }

    public AsLevelManager getLevelManager()
    {
        return levelManagerScript;
    }

    #endregion

    #region PAB

    /// <summary>
    /// All six PointAtoB point accessors return null.
    /// </summary>
    public Transform pABSoldierStartPoint()
    {
       return null;
    }
    public Transform pABVehicleStartPoint()
    {
        return null;
    }
    public Transform pABCopterStartPoint()
    {
        return null;
    }
    public Transform pABSoldierEndPoint()
    {
        return null;
    }
    public Transform pABVehicleEndPoint()
    {
        return null;
    }
    public Transform pABCopterEndPoint()
    {
        return null;
    }
    #endregion
}
