/*
 * Shared base for enemy units. One of the onSpawn overloads initialises health and flags, finds
 * the player and HUD by tag, and starts a movement coroutine. Once in range, startFiring runs the
 * OnStartingFire hook and then StartFiringMode, whose startFire loop hits the player every
 * fireRate seconds while the player is alive and within fireDistance. Trigger hits route into
 * setDamage. The first lethal hit updates shared counters in Constants and LMC, plays the death
 * effects, schedules recycling and raises OnEnemyKilled. In point A to B missions, an enemy that
 * reaches its exit counts as an escape toward game over.
 */
using UnityEngine;
using System;
using System.Collections;

public class EnemyScript : MonoBehaviour {

    /// <summary>
    /// Raised once per death from setDamage, behind the isAlive guard.
    /// </summary>
    public static event Action OnEnemyKilled;
    public static event Action<Constants.EnemyType> OnEnemyKilledSpawnManager;
    /// <summary>
    /// Seconds after the parameterless onSpawn before the health bar first shows.
    /// </summary>
    private const float HEALTHBAR_SHOW_DELAY = 2f;
    /// <summary>
    /// In the point A to B coroutines, an enemy within this many units of targetTransform counts as
    /// escaped.
    /// </summary>
    private const float EXIT_DISTANCE_OFFSET = 5f;

    private Animator childAnimator;

    public Transform enemyTarget;
    public LMC.UnitId unitId;

    public WeaponScript weapon;
    /// <summary>
    /// Health at spawn time; setHealthBar uses it as the denominator for the bar fraction.
    /// </summary>
    private float MAX_HEALTH;
    public Canon gun;
    public float rotationSpeed;
    public float moveSpeed;
    protected GameObject target;
    public float health;
    public float stopDistance;

    private Bullet hitBullet;
    public PlayerScript playerScript;

    /// <summary>
    /// Stops moveToTargetSimple and planeStraightRoutine from calling startFiring again while a
    /// fire loop is running. Only stopFiring clears it.
    /// </summary>
    bool isFiring;
    /// <summary>
    /// Set on spawn and cleared on the first lethal hit, so the death handling in setDamage runs
    /// only once per spawn; it also stops setHealthBar after death.
    /// </summary>
    private bool isAlive;
    private Transform targetTransform;

    public NavMeshAgent self;
    public float distance;
    public float fireRate;
    public float fireDistance = 10f;
    public float fireDamage;
    public float startDelay;
    private RaycastHit hit;
    public Transform firePosition;
    public GameObject MuzzleFlash;
    public GameObject fireComponent;
    public GameObject Head;
    public float recycleDelay;
    Vector3 MuzzleScale;

    public AudioSource deathSound;
    public AudioSource secondaryDeathSound;
    public HudScript hud;
    public bool isRocket;
    public bool Invulnerable
    {
        get { return isInVul; }
        set { isInVul = value; }
    }

    /// <summary>
    /// While true, setDamage skips the subtraction but still updates the bar and checks for death.
    /// </summary>
    private bool isInVul;

    public HealthScript healthScript;
    public bool isPlane;
    public bool isTank;
    public bool isCopter;


    public float planeFireDistance;
    public float planeReturnDistance;
    public float planeLookBackTime;

    public float movementSpeed;
    public AudioSource stepsSound;
    public AudioSource Collision_Sound;
    SPData posData;

    public AudioSource FireSound;
    public bool groundGuns;
    public bool isBoss;
    MouseLook MouseScript;
    public BoxCollider headCollider;
    public AudioSource vehicleMoveSound;
    bool isTUnit;
    public GameObject tUnitHalo;
    public  SoldierAnimScript anim;

	void Start () {		
	}

    /// <summary>
    /// The movement coroutines flip its sign each frame and translate by it times 0.000001 on local
    /// x, so over each pair of frames the enemy ends where it started.
    /// </summary>
    private float offsetForShake = -1;

    /// <summary>
    /// Parameterless spawn path. It resets the flags, re-enables the colliders, tags the object
    /// "enemy" and schedules the health bar. Bosses stop there. Other enemies start the NavMesh
    /// coroutine if they have an agent, the simple steering coroutine otherwise, or only the
    /// sub-pixel nudge for ground guns.
    /// </summary>
    public void onSpawn() {

		// Takes the maximum from the current health value, so that value must already be set when
		// this runs.
		MAX_HEALTH = health;
		isAlive = true;
		isFiring = false;
		isFireStarted = false;
		if( gameObject.collider != null ) {
			gameObject.collider.enabled = true;

            if (headCollider != null)
            {
                headCollider.enabled = true;
            }

		}
		hud = GameObject.FindGameObjectWithTag ("Hud").GetComponent<HudScript> ();
        MouseScript = GameObject.FindWithTag("MainCamera").GetComponent<MouseLook>();

        gameObject.tag = "enemy";

        Constants.totalSpawn++;
        
		// Player and agent are looked up only while target is null, so a reused enemy keeps the
		// references it already found.
		if(target == null) {
			target = GameObject.FindGameObjectWithTag("Player");
            playerScript = target.GetComponent<PlayerScript>();
			self = GetComponent<NavMeshAgent>();
		}

		Invoke ("setHealthBar", HEALTHBAR_SHOW_DELAY);

        //For Boss

        if (isBoss)
        {
            return;
        }

        if (self != null)
        {
            StartCoroutine("moveToTargetNavMesh");
        }
        else
        {
            if (!groundGuns)
            {
                StartCoroutine("moveToTargetSimple");
            }
            else
            {
                StartCoroutine("translateABit");
            }
        }
	}



    public bool IsStartWithMove = false;
    [NonSerialized]
    public bool isBattleStarts;
    [NonSerialized]
    public bool isEnemyDied = false;
    public bool isFireStarted;
    public float PlayerDistance;
    public SpawnPositionHandler spawnPositionHandler;

    /// <summary>
    /// Parameterised spawn path. It bumps the shared scene and spawn counters, sets both health and
    /// maximum to pHealth, and refreshes the player references except in point A to B missions. It
    /// shows the halo for target units and restarts the NavMesh coroutine with stoppingDistance
    /// from stopDistance.
    /// </summary>
    public void onSpawn(float pHealth, float pStopDistamce , bool pTUnit , Transform exitTransform) {

        Constants.UNITS_IN_SCENE++;
        Constants.totalSpawn++;

        LMC.g_enemiesKilled++;

        healthScript = gameObject.GetComponent<HealthScript>();
        MAX_HEALTH = health = pHealth;

		isAlive = true;
		isFiring = false;
		isFireStarted = false;
        orignalStopDistance = pStopDistamce;

        if (self == null)
        {
            self = gameObject.GetComponent<NavMeshAgent>();
        }

        // The agent stays disabled while the rest of the state is set up and is re-enabled further
        // down with its stopping distance.
        if (self != null)
            self.enabled = false;

        if (Constants.currentMissionType != Constants.MissionType.PointAtoB)
        {
            target = GameObject.FindGameObjectWithTag("Player");
            targetTransform = target.transform;
            playerScript = target.GetComponent<PlayerScript>();
        }


		gameObject.collider.enabled = true;

        isTUnit = pTUnit;
        if (isTUnit && tUnitHalo != null) {
            tUnitHalo.SetActive (true);
        }

        if (Head != null)
            Head.SetActive (true);
		hud = GameObject.FindGameObjectWithTag ("Hud").GetComponent<HudScript> ();
        if (MuzzleFlash != null)
        {
            // Saves the muzzle flash's authored scale at spawn.
            MuzzleScale = MuzzleFlash.transform.localScale;
        }

        if (self != null)
        {
            self.enabled = true;
            self.stoppingDistance = stopDistance;

            StartCoroutine("moveToTargetNavMesh");

        }
				
        // The bar stays hidden until setHealthBar enables it, which on this path first happens
        // inside setDamage.
        healthScript.enabled = false;

    }

    void moveToTargetPosition()
    {

        // Moves to enemyTarget over four seconds, then starts firing when the tween completes.
        LeanTween.move(transform.gameObject, enemyTarget.position, 4).onComplete += startFiring;
	}


   IEnumerator translateABit()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
            offsetForShake *= -1;
            transform.Translate(0.000001f * offsetForShake, 0, 0);
            yield return this;
        }
        
    }

    [NonSerialized]
    private float orignalStopDistance;

    /// <summary>
    /// Each frame, while a target exists and the player is alive with gameplay running, compares
    /// the distance from enemyTarget to this enemy against stopDistance and sets IsStartWithMove
    /// from it. Otherwise it stops the fire loop.
    /// </summary>
    IEnumerator moveToTargetNavMesh()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
            offsetForShake *= -1;
            transform.Translate(0.000001f * offsetForShake, 0, 0);
            if (target != null)
            {
                if (!playerScript.isPlayerDead() && !Constants.hasGameplayStopped)
                {
                    distance = Vector3.Distance(enemyTarget.position, transform.position);

                    if (distance > stopDistance)
                    {
                        IsStartWithMove = true;
                    }
                    else
                    {
                        IsStartWithMove = false;
                    }

                    if (IsStartWithMove)
                    {
                        distance = Vector3.Distance(enemyTarget.position, transform.position);
                        if (distance <= stopDistance)
                        {
                            IsStartWithMove = false;
                        }


                    }
                    else
                    {
                        // On arrival the agent is switched off, unless the tutorial preference is
                        // set.
                        if (!PreferenceManager.getGameTutorialShowin())
                        {
                            self.enabled = false;
                        }

                        // Finds the player transform once, and only when not firing and none is
                        // stored yet.
                        if ((!isFiring) && (targetTransform == null))
                        {
                            target = GameObject.FindGameObjectWithTag("Player");
                            targetTransform = target.transform;
                        }

                    }

                    }
                else
                {
                    stopFiring();
                }
            }
            yield return this;
        }
    }

    /// <summary>
    /// Steering for enemies without an agent. Until within stopDistance of enemyTarget, it turns
    /// toward the player by a Slerp factor of rotationSpeed times delta time and moves forward by
    /// moveSpeed times delta time, for example 0.2 units per frame at speed 10 and 0.02 seconds.
    /// After that it starts firing once.
    /// </summary>
    IEnumerator moveToTargetSimple()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
            offsetForShake *= -1;
            transform.Translate(0.000001f * offsetForShake, 0, 0);            
            if (target != null)
            {
                if (!playerScript.isPlayerDead() && !Constants.hasGameplayStopped)
                {
                    distance = Vector3.Distance(enemyTarget.position, transform.position);

                    if (distance > stopDistance)
                    {
                        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position), rotationSpeed * Time.deltaTime);
                        transform.position += transform.forward * moveSpeed * Time.deltaTime;
                        // Height is pinned to 55 world units whatever the terrain.
                        transform.position = new Vector3(transform.position.x, 55 , transform.position.z);
                    }
                    else
                    {
                        if (!isFiring)
                        {
                            startFiring();
							stopMovement();
                        }
                    }

                }
                else
                {
                    // Unlike the NavMesh loop, this calls stopFiring only when a fire loop is
                    // running.
                    if (isFiring) stopFiring();
                }
            }
            yield return this;
        }
    }


    /// <summary>
    /// Flies straight at the target, leveled to yaw only. It starts firing the first time it gets
    /// closer than planeFireDistance. Once past planeReturnDistance it turns 180 degrees over
    /// planeLookBackTime and rearms. Because isFiring stays set, later passes do not start a second
    /// fire loop.
    /// </summary>
    IEnumerator planeStraightRoutine()
    {
        customLookAt();
        
        Vector3 startPos = transform.position;
        float distance = Vector3.Distance(transform.position, target.transform.position);
        bool hasFired = false;
        while (true)
        {
            yield return null;
            transform.position += transform.forward * movementSpeed * Time.deltaTime;
            distance = Vector3.Distance(transform.position, target.transform.position);

            if (!hasFired)
            {
                if (distance < planeFireDistance)
                {
                    hasFired = true;
                    if (!isFiring)
                    {
                        startFiring();
                    }
                }
            }


            else if (distance > planeReturnDistance)
            {
                // hasFired resets in the same frame, so the half-turn tween starts only once per
                // pass.
                LeanTween.rotateY(gameObject, transform.eulerAngles.y + 180f, planeLookBackTime).setOnComplete(OnRotationComplete);
                hasFired = false;
            }
			
            yield return this;
			
        }

    }

    public void OnRotationComplete()
    {
        Debug.Log("OnRotationComplete");
        customLookAt();
    }



    /// <summary>
    /// Looks at the target, then keeps only the yaw, so the model stays level even when the target
    /// is higher or lower.
    /// </summary>
    public virtual void customLookAt()
    {
        transform.LookAt(target.transform.position);
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
    }

    void stopFiring()
    {
        isFiring = false;
        // Stopping by name only works because StartFiringMode started the coroutine by the same
        // string.
        StopCoroutine("startFire");

    }




    /// <summary>
    /// Runs one frame after a blast trigger. For names without "Jeep" or "Tank" it turns on root
    /// motion on the second Animator found in the hierarchy, if there is one. It then pushes the
    /// body backwards and applies laser missile damage.
    /// </summary>
    public void Damage(){

        if (!gameObject.name.Contains("Jeep") && !(gameObject.name.Contains("Tank"))) {
            Animator[] animators = transform.gameObject.GetComponentsInChildren<Animator>();
            childAnimator = animators.Length > 1 ? animators[1] : null;
            if (childAnimator != null) {
                childAnimator.applyRootMotion = true;
            }
            // The integer overload excludes the maximum, so the push strength is 150 to 249.
            int speed = UnityEngine.Random.Range(150, 250);
            GetComponent<Rigidbody>().AddForce(-(transform.forward * speed));
        }

        setDamage(Constants.LASER_MISSILE_DAMAGE); 


    }

    IEnumerator lookAT()
    {
        yield return new WaitForSeconds(0.2f);
    }

    void JeepJurk()
    {

        // Shakes rotation by up to 8 degrees per axis and position by 0.2 on x and z, both for one
        // second.
        iTween.ShakeRotation(gameObject, new Vector3(8, 8, 8), 1);
        iTween.ShakePosition(gameObject, new Vector3(0.2f, 0, 0.2f), 1);

    }

    /// <summary>
    /// Picks the damage source by the colliding object's name. Names containing "blast" schedule
    /// Damage through Invoke. The exact names A_Explosion, Mine, P_Explosion and LaserMissile apply
    /// their damage values directly. In point A to B missions, the exit trigger counts an escape.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        Debug.Log ("colliderEnemy" + collider.name);

        if (collider.name.Contains("blast"))
        {

            if (Collision_Sound != null)
            {

                Methods.playSound(Collision_Sound);
               
            }

            // Disables the blast collider so a single blast cannot hit this enemy again.
            collider.enabled = false;

            if (!gameObject.name.Contains("Jeep"))
            {
                gameObject.transform.LookAt(collider.gameObject.transform);
            }


            Invoke("lookAT", 0);
            Invoke("Damage", 0);



        }

        if (collider.name.Equals("A_Explosion"))
        {
            if (!PreferenceManager.getGameTutorialShowin())
            {
                // Airstrikes remove invulnerability before dealing damage, except when the
                // tutorial preference is set.
                Invulnerable = false;
            }
			setDamage(Constants.AIRSTRIKE_DAMAGE);


        }

        else if (collider.name.Equals("Mine"))
        {
            MineItemScript mine = collider.GetComponent<MineItemScript>();
            setDamage(mine.Damage);

            if (mine != null)
            {
                mine.onRecycle();
            }
        }
        else if (collider.name.Equals("P_Explosion"))
        {
            setDamage(Constants.LASER_DAMAGE);
        }
        else if (collider.name.Equals("LaserMissile"))
        {
            setDamage(Constants.LASER_MISSILE_DAMAGE);
        }

        
        if (Constants.currentMissionType == Constants.MissionType.PointAtoB)
        {
            if (collider.name.Equals(Constants.N_EXITTRIGGER))
            {
                PABRecycle();
            }
        }
    }

    
    /// <summary>
    /// Sends the remaining fraction to the bar, for example 30 of 120 gives 0.25. Does nothing once
    /// the enemy is dead.
    /// </summary>
    void setHealthBar() {
        if (!isAlive)
            return;
        healthScript.enabled = true;
        healthScript.setHealth(health / (MAX_HEALTH));
    }
    /// <summary>
    /// Applies damage and refreshes the bar. On the first hit that takes health to zero or below,
    /// it updates the remaining-unit counters, disables the collider, stops firing, plays the death
    /// effects, schedules recycling, updates the target-unit count and raises OnEnemyKilled. A
    /// non-lethal hit on a Jeep makes it shake.
    /// </summary>
    public void setDamage(float damage)
    {
        if (!Invulnerable)
        {
            health -= damage;
        }

        setHealthBar();

        if (health <= 0)
        {

            // Later hits on a corpse can drive health further negative, but this guard keeps the
            // counters from being decremented twice.
            if (isAlive)
            {

                LMC.g_enemyUnitsRemaining--;
                Constants.UNITS_IN_SCENE--;

                // Exactly one unit is left after this decrement, so the kill-shot check starts.
                if (LMC.g_enemyUnitsRemaining == 1)
                {
                    StartCoroutine("setkillShot");
                }

                healthScript.enabled = false;

                if (Head != null)
                    Head.SetActive(false);
                isAlive = false;

                transform.collider.enabled = false;
                stopFiring();
                stopMovement();
                float distanceToPlayer = Vector3.Distance(playerScript.gameObject.transform.position, gameObject.transform.position);
                // More than 35 units away counts as a distance shot; for example, a kill at 40
                // units shows it.
                if (distanceToPlayer > 35)
                {
                    hud.ShowDistanceShot();
                }


                playDeathAnimation();
                StartCoroutine("recycleSelf");


                if (Constants.currentMissionType == Constants.MissionType.KillTUnit)
                {
                    OnTUnitDeath();
                }

                if (OnEnemyKilled != null)
                {
                    OnEnemyKilled();
                }



            }
        }
        else
        {
            if (gameObject.name.Contains("Jeep"))
            {
                JeepJurk();
            }


        }
    }

    void stopMovement()
    {
    }

    IEnumerator recycleSelf()
    {

        // Waits recycleDelay seconds so the death animation and sound can finish before Recycle is
        // called.
        yield return new WaitForSeconds(recycleDelay);

        this.Recycle();
    }


    /// <summary>
    /// Names containing "Soldier" alternate between the two death sounds using the static
    /// Constants.soundBool, which is shared by all enemies. If it is true, deathSound plays and the
    /// next soldier death plays secondaryDeathSound. Other enemies play deathSound.
    /// </summary>
    public virtual void playDeathAnimation()
    {
        if (gameObject.name.Contains("Soldier"))
        {
            if (Constants.soundBool)
            {
                Methods.playSound(deathSound);

                Constants.soundBool = false;
            }
            else
            {
                Methods.playSound(secondaryDeathSound);

                Constants.soundBool = true;
            }

        }
        else
        {

            Methods.playSound(deathSound);
			                    
        }
    }

    /// <summary>
    /// Checks again after 1.2 seconds, so the kill-shot flag is set only if one unit is still left
    /// then.
    /// </summary>
    IEnumerator setkillShot()
    {
        yield return new WaitForSeconds (1.2f);
        if (LMC.g_enemyUnitsRemaining == 1) {
            Constants.isKillShot = true;
        }
    }

    void SetDamageInvoker()
    {
        playerScript.setDamage(fireDamage, false);

    }

    /// <summary>
    /// The order matters: subclasses set up animation and gun state in OnStartingFire before
    /// StartFiringMode begins the fire loop.
    /// </summary>
    public void startFiring()
    {
        isFiring = true;
        OnStartingFire();
        StartFiringMode();
    }

    /// <summary>
    /// Waits startDelay, then loops until the player dies. Each pass, if the player is within
    /// fireDistance, it plays the fire animation, calls OnGunFired and damages the player, then
    /// waits fireRate seconds. With fireDistance 10, a player 12 units away takes no damage but the
    /// loop keeps polling.
    /// </summary>
    IEnumerator startFire()
    {
        yield return new WaitForSeconds(startDelay);

        while (!playerScript.isPlayerDead())
        {
            Vector3 firePos = firePosition == null ? transform.position : firePosition.position;

            PlayerDistance = getDistanceFromPlayer();

            if (PlayerDistance < fireDistance)
            {
                if (anim != null)
                {
                    anim.setAnimState(SoldierAnimScript.A_FIRE);
                }

                OnGunFired();

                // Enemies whose names contain "RocketSoldier" deal their damage 1.1 seconds after
                // the shot; all others deal it at once.
                if (gameObject.name.Contains("RocketSoldier"))
                {
                    Invoke("SetDamageInvoker", 1.1f);
                }
                else
                {
                    playerScript.setDamage(fireDamage, false);
                }
            }
            else
            {
                Debug.Log("Distance" + PlayerDistance);
            }
            yield return new WaitForSeconds(fireRate);
        }
    }

    public float getDistanceFromPlayer()
    {
        return Vector3.Distance(transform.position, playerScript.gameObject.transform.position);
    }

    /// <summary>
    /// Stops navigation and turns towards the player when the gun fires
    /// </summary>
    public virtual void OnGunFired()
    {
        // Calls Stop only when an agent exists and is enabled.
        if((self) != null && self.enabled) self.Stop();

		Vector3 playerPos = new Vector3(playerScript.transform.position.x , playerScript.transform.position.y , playerScript.transform.position.z);

        // Planes and tanks do not turn their whole body toward the player.
        if (!isPlane && !isTank)
        {
			transform.LookAt(playerPos);
        }
    }

    /// <summary>
    /// For Play Animation At start Of Battle , 
    /// </summary>

    public virtual void OnStartingFire()
    {
        isBattleStarts = true;
        if (GetComponent<EnemyRandomMovements>() != null)
        {
            GetComponent<EnemyRandomMovements>().StopPetrolingAndRunToTargetPosition();
        }
    }

    /// <summary>
    /// For Only firing 
    /// </summary>

    public virtual void StartFiringMode()
    {
        StartCoroutine("startFire");
    }
    public void animateMuzzle()
    {
        MuzzleFlash.SetActive(true);
        MuzzleFlash.transform.localScale = Vector3.one;
        LeanTween.scale(MuzzleFlash, Vector3.zero, 0.1f).setOnComplete(onMuzzleComplete);
    }

    private void onMuzzleComplete()
    {
        MuzzleFlash.SetActive(false);
    }

    public GameObject getTarget()
    {
        return target;
    }

    /// <summary>
    /// Does nothing once gameplay has stopped. It counts only deaths whose unitId matches
    /// UnitToKill_Id. For example, with a total of 3, the third matching death completes the level.
    /// </summary>
    public void OnTUnitDeath()
    {
        if (Constants.hasGameplayStopped)
            return;


        if ((int)unitId == Constants.UnitToKill_Id)
        {
            Constants.UnitToKill_Count++;
            if (tUnitHalo != null) tUnitHalo.SetActive(false);

            // The equality test means completion triggers only once, when the count reaches the
            // total exactly.
            if (Constants.UnitToKill_Count == Constants.Total_UnitToKill)
            {
                Constants.hasGameplayStopped = true;

                hud.switchHandler.OnLevelComplete();
            }
        }

    }

    /// <summary>
    /// Only watches the distance to targetTransform and recycles within EXIT_DISTANCE_OFFSET. The
    /// loop ends when the player dies, this enemy dies or gameplay stops. It needs targetTransform
    /// to be set before it starts.
    /// </summary>
    IEnumerator PABmoveToTargetNavMesh()
    {
        float distance = Vector3.Distance(transform.position, targetTransform.position);

        while (!playerScript.isPlayerDead() && isAlive && !Constants.hasGameplayStopped)
        {
            yield return new WaitForEndOfFrame();
            if (distance <= EXIT_DISTANCE_OFFSET)
            {
                PABRecycle();
            }

            distance = Vector3.Distance(transform.position, targetTransform.position);
            yield return this;
        }
    }

    /// <summary>
    /// Steers the same way as moveToTargetSimple, but toward targetTransform and without the height
    /// clamp. The distance is measured before the move, so the exit check uses the previous frame's
    /// position.
    /// </summary>
    IEnumerator PABmoveToTargetSimple()
    {
        float distance = Vector3.Distance(transform.position, targetTransform.position);
        while (!playerScript.isPlayerDead() && isAlive && !Constants.hasGameplayStopped)
        {
            yield return new WaitForEndOfFrame();
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(targetTransform.position - transform.position), rotationSpeed * Time.deltaTime);
            transform.position += transform.forward * moveSpeed * Time.deltaTime;

            if (distance <= EXIT_DISTANCE_OFFSET)
            {
                PABRecycle();
            }
            distance = Vector3.Distance(transform.position, targetTransform.position);

            yield return this;


        }
    }

    /// <summary>
    /// Counts an escape, and when the count reaches PAB_UnitToEscape, stops gameplay and shows game
    /// over; for example, with a limit of 3 the third escape ends the game. The enemy is recycled
    /// in either case.
    /// </summary>
    private void PABRecycle()
    {
        Constants.PAB_CurrentEscapeCount++;
        if (Constants.PAB_CurrentEscapeCount >= Constants.PAB_UnitToEscape)
        {
            Constants.hasGameplayStopped = true;
            hud.gameOver();
        }

        this.Recycle();
    }
}
