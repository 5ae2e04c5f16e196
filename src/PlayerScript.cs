/*
 * Drives the first-person player: NavMeshAgent walks into position, sideways strafing held within
 * a limit, damage through shield, barricade, armour and health, hit overlays, the death tilt that
 * leads to OnGameOver, the train ride between stages, and gun show and hide tweens. Static
 * Constants flags and PreferenceManager.getGameTutorialShowin() decide which branch each step
 * takes. Start loads stats and, below level 4, sets Flag so Update watches the agent. moveplayer
 * then walks or teleports the player and ends in onMovementComplete, which starts the spawner it
 * stored.
 */
using UnityEngine;
using System.Collections;
public class PlayerScript : MonoBehaviour {

    /// <summary>
    /// Static, shared by every instance; raised at the end of disableShield when it has
    /// subscribers.
    /// </summary>
    public static event System.Action OnShieldDisaled;
    /// <summary>
    /// Raised by gameOver, two seconds after the death tilt finishes.
    /// </summary>
    public static event System.Action OnGameOver;
    /// <summary>
    /// Static; while true, setDamage halves armour and health damage.
    /// </summary>
    public static bool isDucking = false;
    private const float SHIELD_OFFSET_TIME = 1.0f;
    /// <summary>
    /// Length of the shield scale tweens and of the gun rotation back to zero when the intro walk
    /// ends.
    /// </summary>
    private const float SHIELD_TWEEN_TIME = 2.0f;
    private const float MAX_HEALTH = 100.0f;
    /// <summary>
    /// Barricade health starts here and returns here in updateStartingHealth; setDamage divides by
    /// it to get the fraction left.
    /// </summary>
    private const float MAX_BARRICADE_HEALTH = 20.0f;
    public HudScript hudScript;  


    /// <summary>
    /// When set, reaching zero health still plays the death sound but skips missionFailAnimation,
    /// so OnGameOver is never raised.
    /// </summary>
    public bool immortal;

    public GameObject guns;
    public MouseLook controlScript;
    public GameObject shield;
    public GameObject HUDItems;
    public float dirNum;
    public bool isHit;

    public AudioSource completeSound;
    Bullet hitBullet;

    float health;
    float armor;

    bool isDead;
    /// <summary>
    /// True from enableShield until disableShield runs; while true, setDamage changes no stats.
    /// </summary>
    bool isShieldEnabled;


    public Transform movTransform;
    Vector3 startLocalPos;

    NavMeshAgent self;

    public GameObject BloodSplat,TotalUnitsDialogue;
    public tk2dSprite hitSprite;
    bool isHitSpriteAnimating;

    public AudioSource deathSound;
    public AudioSource heartBeatSound;
    public GameObject[] hitEffects;
    float shieldTime = 5.0f;


    /// <summary>
    /// Strafing keeps distanceCounter strictly between minus and plus this value.
    /// </summary>
    [Range(1, 5)]
    public float movementLimit;

    /// <summary>
    /// Flips sign every frame, so Update moves the player a tiny amount left and right alternately
    /// and the moves cancel over two frames.
    /// </summary>
    float offsetForShake = -1.0f;



    /// <summary>
    /// Net sideways distance strafed so far, positive to the right.
    /// </summary>
    float distanceCounter;

    float currentMoveSpeed;
    public float moveSpeed = 4.0f;
	float barricadeHealth = MAX_BARRICADE_HEALTH;


	/// <summary>
	/// Must be set through Barricade before a crouching hit lands while barricadeHealth is nonzero,
	/// since AnimateBarricade reads it.
	/// </summary>
	BarricadeScript currentBarricade;



    /// <summary>
    /// How long onHitStart keeps hitSprite visible.
    /// </summary>
    float hitTweenTime = 0.12f;
    int hitCounts;



	public tk2dFadingScript fadeScript;



	public AudioSource footSteps;
	/// <summary>
	/// Parent saved in Start, restored by onTrainSetOff after the player rode under the train
	/// clone.
	/// </summary>
	Transform orignalParent;

	public GameObject playerfinalposition;



    void Start () {



        
        // Stays false unless MovePlayertoFinalPosition runs below.
        Flag = false;



		updatePlayerDetails();

		// Stays true until onMovementComplete clears it; moveToNewPosition and Update take their
		// intro branches while it is set.
		Constants.isIntro = true;

        // Only levels 1 to 3 start the walk to playerfinalposition here.
        if(PreferenceManager.getSelectedLevelNumber() < 4)
        {
            MovePlayertoFinalPosition();
        }






		orignalParent = transform.parent;


		// Guns start tilted about 36 degrees on X; when the intro walk ends, Update rotates them
		// to zero over SHIELD_TWEEN_TIME.
		guns.transform.localEulerAngles = new Vector3(35.92969f,0.0001983643f,-0.00004f);






    }


	public BarricadeScript Barricade {
		get {
			return currentBarricade;
		}
		set {
			currentBarricade = value;
		}
	}

	/// <summary>
	/// The value passed is the fraction of barricade health left, not the damage taken.
	/// </summary>
	void AnimateBarricade (float damagePercent)
	{
		currentBarricade.breakPiece (damagePercent);
	}



    void OnEnable()
    {
        fadeScript.startFading();
    }

    void OnDisable()
    {
    
    }

    /// <summary>
    /// Called through updatePlayerDetails at Start and after each move, so every stage begins with
    /// stored health and a full barricade.
    /// </summary>
    void updateStartingHealth()
    {
        health = PreferenceManager.getPlayeHealth();
		barricadeHealth = MAX_BARRICADE_HEALTH;
    }

    /// <summary>
    /// If the tutorial flag is false, it hands control to the tutorial and returns before spawning.
    /// Otherwise it shows the guns when arriving from a train, then starts tempSpawner, which
    /// moveToNewPosition stores just before calling this.
    /// </summary>
    public void onMovementComplete()
    {
        Constants.isIntro = false;
        if (!PreferenceManager.getGameTutorialShowin())
        {
            hudScript.switchHandler.tutorial.spawnIntoUnits();
            return;
        }
        if (Constants.isMovingFromTrain)
        {
            Constants.isMovingFromTrain = false;
            showGuns();
        }
        tempSpawner.startSpawning();
        hudScript.updateHUD();
    }
	public void MovePlayertoFinalPosition()
	{
		
		Flag = true;

		// The agent is cached here; moveToTrainPosition later uses self without fetching it.
		self = GetComponent<NavMeshAgent>();
		self.destination = playerfinalposition.transform.position;
        StartCoroutine(playRadioTalk());

		
	}
    IEnumerator playRadioTalk()
    {
        yield return new WaitForSeconds(0.0f);

        // Footsteps start with the walk and are stopped by Update once the agent arrives.
        Methods.playSound(FootStep,true);

        // Random.Range with int bounds excludes the upper bound, so this yields 0 or 1 and each
        // talk plays about half the time.
        if (Random.Range(0, 2) == 1)
        {
            Methods.playSound(RadioTalk1);
        }
        else
        {
            Methods.playSound(RadioTalk2);
        }

        yield return new WaitForSeconds(5.0f);
        Methods.playSound(RadioTalk3);
    }
    public AudioSource RadioTalk1, RadioTalk2,RadioTalk3,FootStep;
    EnemySpawnManager tempSpawner;
	GameObject oldTrain;
	GameObject train ;
	/// <summary>
	/// Copy of switchHandler.moveCounter that picks the train's start X and its destination.
	/// </summary>
	int movecounter;
    public bool Flag;
	// Update is called once per frame
	void Update () {

        offsetForShake *= -1.0f;

        // Shifts the player by 5e-06 units, so the jitter changes direction every frame.
        transform.Translate(5e-06f * offsetForShake, 0, 0);


        if (Constants.isMoveLeft)
        {



            // Frame step scales with frame time: moveSpeed 4 at 0.02 seconds gives 0.08 units.
            currentMoveSpeed = moveSpeed * Time.deltaTime;




                // A step that would reach the limit is skipped, not clamped: with limit 1 and
                // counter -0.95, a 0.08 step would give -1.03, so the player stays at -0.95.
                if (!(distanceCounter - currentMoveSpeed <= -movementLimit))
                {
                    distanceCounter -= currentMoveSpeed;
                    transform.Translate(-currentMoveSpeed, 0, 0);
                }
        }

        // Both directions are checked each frame, so with both flags set the two steps cancel.
        if (Constants.isMoveRight)
        {

            currentMoveSpeed = moveSpeed * Time.deltaTime; 

            if (!(distanceCounter + currentMoveSpeed >= movementLimit))
            {
                distanceCounter += currentMoveSpeed;
                transform.Translate(currentMoveSpeed, 0, 0);
            }


        }
        if(Flag)
        {
            // Counts as arrived once within one unit beyond the agent's stopping distance.
            if (self.remainingDistance < self.stoppingDistance + 1)
            {

				Methods.stopSound (FootStep);

					iTween.RotateTo (guns, iTween.Hash ("rotation", new Vector3 (0, 0, 0), "easetype", iTween.EaseType.easeOutSine, "time", SHIELD_TWEEN_TIME,"islocal",true));

				// Cleared so this arrival code runs only once per walk.
				Flag = false;
                if (PreferenceManager.getGameTutorialShowin())
                {
                    // With the tutorial flag true and the intro still running, switchHandler takes
                    // over the next move; otherwise the agent is switched off here.
                    if (Constants.isIntro)
                        hudScript.switchHandler.MovePlayer();
                }
                else
                {

                    self.enabled = false;

                }
            }
        }
	}
    public void CalculateEnemyDirection(Transform target)
    {
        BloodSplat.SetActive(true);



        Constants.isGotHit = true;
    }
    /// <summary>
    /// Returns the sign of (fwd × targetDir) · up. With fwd forward and up Vector3.up, a target to
    /// the right gives 1, one to the left gives -1, and a parallel one gives 0.
    /// </summary>
    float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
    {
        Vector3 perp = Vector3.Cross(fwd, targetDir);
        float dir = Vector3.Dot(perp, up);

        if (dir > 0f)
        {
            return 1.0f;
        }
        else if (dir < 0f)
        {
            return -1.0f;
        }
        else
        {
            return 0.0f;
        }
    }



	/// <summary>
	/// Hides the guns and tilts the player over 1.5 seconds; the tween's completion leads on to
	/// gameOver.
	/// </summary>
	void missionFailAnimation()
	{
		hideGuns();
		LeanTween.rotate (gameObject, new Vector3 (75f, 0, 80f), 1.5f).setOnComplete (gameoverFunctionality).setUseEstimatedTime(true).setEase(LeanTweenType.linear);

	}

	void gameoverFunctionality()
	{
		Invoke ("gameOver", 2f);
        
	}

	void gameOver()
	{
        // isDead is set only here, so isPlayerDead stays false through the death tilt and the
        // two-second wait.
        isDead = true; 
		if (OnGameOver != null) {
			OnGameOver ();
		}
	}
	void loadLoadingScene()
	{
		Methods.LoadScene ("LoadingScene");
	}




	void OnTriggerEnter(Collider collider)
	{

		



        Debug.Log("Trigger enter" + collider.name);


        // Only colliders carrying a LaserMissile do damage; its hit counts as not thrown, so the
        // hit effects start at once.
        hitRocket = collider.GetComponent<LaserMissile>();

        if (hitRocket != null)
        {




            Debug.Log("Rocket damage : " + hitRocket.getDamage());
            setDamage(hitRocket.getDamage(), false);
			hitRocket.explode ();

        }

    }
    LaserMissile hitRocket;

    /// <summary>
    /// While the shield is on, nothing is reduced. Otherwise a crouching player's barricade takes
    /// the whole hit and no hit sprite plays. Next comes armour, and last health. isDucking halves
    /// only armour and health damage, so 10 becomes 5. Damage beyond what the hit layer holds is
    /// not passed on to the next layer.
    /// </summary>
    public void setDamage(float pDamage, bool isTrower)
    {
		
		// Once health is at or below zero, further hits return here, so the death steps below
		// begin only on the hit that ends the player.
		if (health <= 0)
			return;
		bool isEffect = true;
        // When the tutorial flag is false, the branch at the end plays only hitEffect and no stat
        // changes.
        if (!isShieldEnabled && PreferenceManager.getGameTutorialShowin())
        {
            // Thrown hits skip the hit flash here and delay the red fade by 0.6 seconds below.
            if (!isTrower)
                hitEffect();
			// Once barricadeHealth is zero, a crouching player's hits fall through to armour or
			// health.
			if (hudScript.PlayerCrouching && barricadeHealth != 0) {

				


					barricadeHealth -= pDamage;


					if (barricadeHealth < 0)
						barricadeHealth = 0;

					// For example, 15 of 20 left passes 0.75 to breakPiece.
					AnimateBarricade (barricadeHealth / MAX_BARRICADE_HEALTH);

				// Barricade hits skip the red fade.
				isEffect = false;



			
			} else  if (armor != 0)
			{
                if (isDucking)
                {
                    armor -= pDamage / 2.0f;
                }
                else
                {
                    armor -= pDamage;
                }
                if (armor < 0)
                    armor = 0;
                hudScript.updateArmor(armor);
            }
            else
            {
                if (isDucking)
                {
                    // Health is not clamped: 10 health and a 30 hit give -20, which the death
                    // check below catches.
                    health -= (pDamage / 2.0f);
                }
                else
                {
                    health -= pDamage;
                }
                hudScript.updateHealth(health);
            }

            if (isEffect)
            {
                if (!isTrower)
                    animateHitEffect();
                else
                    Invoke("animateHitEffect", 0.6f);
            }
        }
        else if (!PreferenceManager.getGameTutorialShowin())
            hitEffect();


        
		// These checks run on every call while alive, including shielded ones, against the current health.
		if (health <= 0)
		{ 
            BloodSplat.gameObject.SetActive(false);
            Methods.playSound(deathSound);

			// Death sound plays for immortal players too; only the failure tilt is skipped.
			if (!immortal)
			{
				missionFailAnimation();
			}

		}
		// Any health below 30, such as 25, keeps the blood splat shown.
		if (health < 30)
		{
			BloodSplat.SetActive(true);
		}
	}

    void hitEffect()
    {
        // hitCounts rises per hit and falls as each effect hides in HitFadeRoutine. The index
        // wraps modulo Length, so with 4 effects the counts 0, 1, 2, 3 pick 0, 1, 2, 3.
        if (hitCounts < 0)
            hitCounts = 1;
        // The chosen effect is hidden again 0.5 seconds later by HitFadeRoutine.
        hitEffects[hitCounts % hitEffects.Length].SetActive(true);
        StartCoroutine(HitFadeRoutine(hitEffects[hitCounts % hitEffects.Length].gameObject, 0.5f));
        hitCounts++;
        if (hitCounts >= hitEffects.Length)
            hitCounts = 0; 
    }

    /// <summary>
    /// Lowers hitCounts as each effect hides; that is why hitEffect checks for a negative count
    /// before indexing.
    /// </summary>
    IEnumerator HitFadeRoutine(GameObject sprite, float time)
    {
        yield return new WaitForSeconds(time);
        sprite.SetActive(false);
        hitCounts--;
    }

    /// <summary>
    /// While a fade runs, zeroing the shared alphaTimer restarts it from full alpha instead of
    /// starting a second coroutine.
    /// </summary>
    void animateHitEffect()
    {
        if (!isFading)
            StartCoroutine(FadeRoutine(hitSprite, 0.5f));
        else
            alphaTimer = 0;
    }

    void onHitStart()
    {
        isHitSpriteAnimating = true;
        hitSprite.gameObject.SetActive(true);
        // Started by name, so it can be stopped with StopCoroutine by the same name.
        StartCoroutine("hitEffectRoutine");
    }
    IEnumerator hitEffectRoutine()
    {
        yield return new WaitForSeconds(hitTweenTime);
        hitSprite.gameObject.SetActive(false);

        isHitSpriteAnimating = false;
    }

    public bool isPlayerDead()
    {
        return isDead;
    }

    public void moveplayer(Transform moveTransForm,EnemySpawnManager spawn)
    {
        self = GetComponent<NavMeshAgent>();
        StartCoroutine(moveToNewPosition(moveTransForm, spawn));
    }

    /// <summary>
    /// Three paths. During the intro it walks the agent to the target. Outside the intro it
    /// teleports straight to the target, unless arriving by train, in which case it teleports to
    /// the train point and walks from there. Each path then stores the spawner, reloads stats and
    /// calls onMovementComplete.
    /// </summary>
    IEnumerator moveToNewPosition(Transform targetTransform,EnemySpawnManager spawner)
    { 
        self.enabled = true;
        if (Constants.isIntro)
        {


			Methods.playSound(footSteps);
            if(PreferenceManager.getGameTutorialShowin())
            {
                
   				// Guns appear 0.1 seconds into the walk, and only when the tutorial flag is true.
   				Invoke ("showGunsIntro", 0.1f);        
            }
            
            
            
            
               
            
            while (Vector3.Distance(targetTransform.position, transform.position) > 2f)
            {


                yield return new WaitForEndOfFrame();
                // The destination is sent again each pass, so a moving target is followed until
                // within 2 units.
                self.destination = targetTransform.position;
                yield return Methods._sync(this);

            }
 
            Methods.stopSound(footSteps);

        }
        else
        {
        
            if (!Constants.isMovingFromTrain)
            {
                

                    transform.position = targetTransform.position;


            }
            else
            {

				fadeScript.startFading();
				// The agent is off during the jump to the train point for
				// switchHandler.moveCounter and back on to walk from there.
				self.enabled = false;


                transform.position = hudScript.switchHandler.levelTrainPoistionsPositions[hudScript.switchHandler.moveCounter].transform.position;

				self.enabled = true;

				// Ends within 1.5 units of the target.
				while (Vector3.Distance(targetTransform.position, transform.position) > 1.5f)
				{

					yield return new WaitForEndOfFrame();
					self.destination = targetTransform.position;
					yield return Methods._sync(this);



				}



				hudScript.switchHandler.HideStationTrain();
            }
        }

        // Every path ends with the agent off.
        self.enabled = false;

        if (PreferenceManager.getGameTutorialShowin())
        {

            // A single step of at most 30 × deltaTime degrees, about 0.5 degrees at 60 frames per
            // second, not a full turn to the target.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(targetTransform.eulerAngles), 30 * Time.deltaTime);
        }
        Methods.stopSound(completeSound);
        if (!PreferenceManager.getGameTutorialShowin())
        {
            Debug.Log("Show tutorial");
            controlScript.isMovementDisabled = true;
        }


        // Must be stored before onMovementComplete, which starts spawning from it.
        tempSpawner = spawner;
       
        updatePlayerDetails();
        onMovementComplete();

    }
	public void moveplayerToTrain(Transform moveTransForm)
	{
        controlScript.isMovementDisabled = true;
		StartCoroutine (moveToTrainPosition(moveTransForm));

	}
	IEnumerator moveToTrainPosition(Transform targetTransform)
	{
		self.enabled = true;

		// Walks until within 1.4 units, resending the destination each pass.
		while (Vector3.Distance(targetTransform.position, transform.position) > 1.4f) {
			
			yield return new WaitForEndOfFrame ();
			self.destination = targetTransform.position;
			yield return Methods._sync(this);
		}

		fadeScript.startFading();

		// Timed missions recycle all units once the player boards.
		if(Constants.currentMissionType == Constants.MissionType.Timed)
		{
		   Constants.RecycleAllUnits();
		   
		}
        Methods.stopSound(footSteps);

		controlScript.isMovementDisabled = false;

		self.enabled = false;

        // Clones the object tagged Trains, parents the player under the clone and hides the
        // original, so the player rides the clone.
        oldTrain = GameObject.FindWithTag("Trains").gameObject;
		train = Instantiate(oldTrain) as GameObject;

		transform.parent = train.transform;

		oldTrain.SetActive(false);

		movecounter = hudScript.switchHandler.moveCounter;
        Debug.Log("hudScript.switchHandler.moveCounter " + hudScript.switchHandler.moveCounter );
		// Stages 0 and 1 start the train at X 4.79, later stages at 8.171465, before the
		// six-second ride to trainsDestinations at the same index.
		if(movecounter < 2)
		{
			LeanTween.moveX (train, 4.79f, 0.1f);
		}
		else
		{
			
			LeanTween.moveX (train, 8.171465f, 0.1f) ;
		}

		LeanTween.move (train, hudScript.switchHandler.trainsDestinations [movecounter].position, 6.0f).setOnComplete (onTrainSetOff).setEase (LeanTweenType.easeOutSine);

		Methods.stopSound (completeSound);




	}

	/// <summary>
	/// Runs when the ride ends; restores the saved parent, shows completion and destroys the clone
	/// two seconds later.
	/// </summary>
	void onTrainSetOff()
	{

		transform.parent = orignalParent;
		hudScript.ShowComplete ();

		Invoke ("DestroyTrain", 2.0f);
	}

	void DestroyTrain()
	{
		Methods.DestroyObj (train);
	}

    void setAngleForTutorial()
    {
        hudScript.TutorialPanel.SetActive(true);
    }
	/// <summary>
	/// Reloads health and barricade, then refreshes gun and fire rate through controlScript.
	/// </summary>
	public void updatePlayerDetails()
	{
        updateStartingHealth();
		controlScript.updateGunAndRate ();
	}

	/// <summary>
	/// Hides the HUD at once, disables firing after one second and tilts the guns to 45 degrees
	/// over two.
	/// </summary>
	public void hideGuns()
	{
		HUDItems.SetActive (false);
        Invoke("dFire", 1f);

		LeanTween.rotateX (guns, 45f, 2f);
        
	}
    void dFire()
    {
        controlScript.disableFireControl();
    }


	/// <summary>
	/// After a two-second tilt back to zero, onInroGunDone zeroes the camera and gun parent angles
	/// and starts the first reload.
	/// </summary>
	public void showGunsIntro()
	{
		LeanTween.rotateX (guns, 0f, 2f).setOnComplete (onInroGunDone) ;
        controlScript.updateGun();
    }
    void onInroGunDone()
    {
        controlScript.transform.localEulerAngles = Vector3.zero;
        controlScript.GunParent.transform.localEulerAngles = Vector3.zero; 
        controlScript.InitialReload();
    }

	/// <summary>
	/// Faster one-second version; onShowGunComplete restores the HUD and firing.
	/// </summary>
	public void showGuns()
	{
        LeanTween.rotateX(guns, 0f, 1f).setOnComplete(onShowGunComplete);
        hudScript.aim.SetActive(true);
        if (PreferenceManager.getGameTutorialShowin() && !Constants.isMovingFromTrain)
        {
        }
        controlScript.updateGun();
    }
    public void onShowGunComplete()
    {
        hudScript.updateHUD();
        hudScript.disableEnableHudCamera();
        
        HUDItems.SetActive(true);
        controlScript.enableFireControl();
        controlScript.GunParent.transform.localEulerAngles = Vector3.zero;
        if (PreferenceManager.getGameTutorialShowin() && !Constants.isMovingFromTrain)
        {
        }
        // TotalUnitsDialogue appears 0.2 seconds later, and only when the tutorial flag is true.
        Invoke("showMissionMessage", 0.2f);
    }
    void showMissionMessage()
    {
        if (PreferenceManager.getGameTutorialShowin())
       TotalUnitsDialogue.SetActive(true);
    }

	public void enableShield()
	{
		// Calls while the shield is already up are ignored, so the timer is never doubled.
		if(!isShieldEnabled)
		{
			isShieldEnabled = true;
			LeanTween.scale(shield,Vector3.one,SHIELD_TWEEN_TIME);
			// Both coroutines are started by name so disableShield can stop spinShield by name.
			StartCoroutine("disableShield");
			StartCoroutine("spinShield");
		}
	}

	IEnumerator spinShield()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();
			// Spins about 10 degrees per second around Y until disableShield stops it.
			shield.transform.Rotate(0,10.0f*Time.deltaTime,0);
			yield return Methods._sync(this);
		}
	}
    
	IEnumerator disableShield()
	{
        // Shield lasts booster level plus one seconds: level 2 gives 3 seconds.
        yield return new WaitForSeconds(PreferenceManager.getXpBoosterLevel()+1);
        isShieldEnabled = false;

		LeanTween.scale(shield,Vector3.zero,SHIELD_TWEEN_TIME);
        StopCoroutine("spinShield");
        if(OnShieldDisaled != null)
			OnShieldDisaled();
	}



	/// <summary>
	/// Sets health directly, without the death and blood-splat checks in setDamage.
	/// </summary>
	public void setHealth(float pValue)
	{
		health = pValue;
	}

	public float getHealth()
	{
		return health;
	}


    /// <summary>
    /// Shared with animateHitEffect, which zeroes it to restart a running fade.
    /// </summary>
    float alphaTimer;
    bool isFading = false;
    IEnumerator FadeRoutine(tk2dSprite sprite, float pTime)
    {
        sprite.gameObject.SetActive(true);
        isFading = true;
        Color startColor = sprite.color;
        float alpha = 0;
        
        float timePercent = 0;
        while (timePercent < 1)
        {
            alphaTimer += Time.deltaTime;
            timePercent = alphaTimer / pTime;
            // Alpha falls from 1 to 0 over pTime: at 0.25 seconds of 0.5 it is 0.5.
            alpha = Mathf.Lerp(1, 0, timePercent);
            sprite.color = new Color(startColor.r, startColor.g, startColor.b, alpha);
            
            yield return null;
        }
        alphaTimer = 0;
        sprite.gameObject.SetActive(false);
        // Resets the sprite to opaque white before the next fade reads its start colour.
        sprite.color = new Color(1,1,1,1);
        isFading = false;
    }
}
