/*
 * Drives the gameplay heads-up display. It turns button presses into player actions such as
 * crouching, moving, shield, airstrike, mines, laser missile, med kits and rockets. It keeps the
 * cash, coin, level, enemy, rocket and med-kit labels in step with PreferenceManager and
 * Constants, and it shows the pause, add-rocket, level-complete and fail panels. OnEnable
 * subscribes to static events from the player, airstrike, enemies and store, and OnDisable removes
 * the same five handlers, so the HUD reacts to kills, shield loss, game over and store closing. A
 * local power pool pays for shield, airstrike, mines and laser; setPowerValues fixes their costs,
 * which stay zero until updateHUD has run.
 */
using UnityEngine;

public class HudScript : MonoBehaviour
{

	/*
	*
	* This is the Hud Scripting for ONLY :-GAMEPLAY:-
	* Do not make any combined script of Menu + Gameplay... Create in this script
	* 
	*/

	public tk2dCamera hudCamera;
	public PlayerScript player;
	public AirStrikeScript airstrike;
	public GernadeBlast gernadeAttack;
	public PowerMineScript mine;
	public PowerLaserMissile laserMissile;
	public GameObject distaceShot, headShot;
	public TextMesh txtCash, txtCoin, txtLvl, txtEnemyCount;
	public GameObject HealthBar, PowerBar;
	public LevelCompleteFailScript levelFailComplete;
	public StoreScript store;
	public GameObject hudItems,aim,TutorialPanel, pausePanel,AddRocketPanel;
	/// <summary>
	/// Set when a shield is bought and cleared only by the player's shield-disabled event, so a
	/// second shield can't be bought while one is active.
	/// </summary>
	private bool isShieldOn;
	/// <summary>
	/// Blocks a new airstrike until cleared by the airstrike-complete event, the 3-second Invoke in
	/// OnAirStrikePressed, or resetPowers.
	/// </summary>
	private bool isAirstrikeOn;
	/// <summary>
	/// Local Y positions the player tweens between: 1.5 standing, 0.5 crouched; courchTransform
	/// holds the target of the current tween.
	/// </summary>
	private float normalCourch = 1.5f;
	private float sitCourch = 0.5f;
	private float courchTransform = 1.5f;
	/// <summary>
	/// Power pool spent by the special-power buttons; updatePowerCapacity and OnPowerUpBtnPressed
	/// refill it to the saved player power.
	/// </summary>
	float currentPower;
	/// <summary>
	/// Per-use costs chosen by setPowerValues from upgrade levels; the laser missile also spends
	/// pMinesPower.
	/// </summary>
	private int pAirstrikePower,pMinesPower,pInvulPower;

	private const int  Crouch_Sprite_Id = 22;
	private const int  Normal_Sprite_Id = 23;

	/// <summary>
	/// Denominator for the armor bar, read from STATCONSTANTS.armorValue in
	/// missionStartFunctionality.
	/// </summary>
	private float totalArmor;

	public AudioSource plusBtnSound,airstrikeLaunchSound,minePlotSound;

	public GameObject newUnitDialogue;
	public BobbingScript bobScript;
	public GameTimer timerScript;

	public GameObject countPanel,timePanel;
	public LevelSwitchHandler switchHandler;

	public GameObject missionPanel,pAbPanel;
	public TextMesh pAb_unitsToKill,pAb_escapeCount;
	public TextMesh airstrikeCount,medKitCount;


	bool isPlayerCrouching;
	/// <summary>
	/// True while a crouch tween runs; onCrouch ignores presses until the tween's completion
	/// callback clears it.
	/// </summary>
	bool isCrouchTweeining;

	public tk2dSprite positionSprite;
	public UnitDirectionScript unitDirection;
	public TextMesh No_of_rocket;
	/// <summary>
	/// Reset to 10 on every OnEnable; DecrementRocket lowers it and toBuyRocket raises it.
	/// </summary>
	public int no_of_rockets;
	public GameObject guns;
	public GameObject RocketButton;
	public GameObject HealthButton,RocketFireButton,ZoomButton;

	public TextMesh Total_Cash;
	public GameObject TopBar,CashCoinPanel;
	public CustomRecycling CusRecycling;
	
	/// <summary>
	/// Raised from OnAirStrikePressed only when the tutorial flag from PreferenceManager is false.
	/// </summary>
	public static event System.Action OnAirstrikePressed;


	void  Update (){
		// Escape or Space only closes the add-rocket panel while it is open; closing also resumes
		// the game.
		if((Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space)) && AddRocketPanel.activeSelf)
		{
			OnCancelAddRocket();
		}
	
	}
	public void CheckRocket()
	{
		// Acts only at exactly zero rockets, opening the add-rocket panel, which pauses the game.
		if(no_of_rockets == 0)
		{
			OnAddRocket();
		}
	}

	public void DecrementRocket()
	{
		no_of_rockets--;
		No_of_rocket.text = no_of_rockets.ToString();
	}

	/// <summary>
	/// When the tutorial flag is false, the rocket and health buttons lose their colliders and
	/// hudItems is hidden before the counters and event handlers are set up.
	/// </summary>
	void OnEnable(){
		if(!PreferenceManager.getGameTutorialShowin())
		{
			if(RocketButton != null)
			{
				RocketButton.collider.enabled = false;
			}
			if(HealthButton!= null)
			{
				HealthButton.collider.enabled = false;

			}
			hudItems.SetActive(false);
		}
		Total_Cash.text = PreferenceManager.getPlayerCash().ToString();
		// Every enable starts the rocket count at 10, whatever was left before.
		no_of_rockets = 10;
		No_of_rocket.text = no_of_rockets.ToString();
		PlayerScript.OnShieldDisaled += onShieldDisabled;
		PlayerScript.OnGameOver+=gameOver;
		AirStrikeScript.OnAirstrikeComplete+=OnAirStrikeComplete;
		EnemyScript.OnEnemyKilled+=OnEnemyKilled;
		StoreScript.OnStoreClosed+=onStoreClosed;
		
	}

	/// <summary>
	/// Removes exactly the handlers OnEnable adds, so repeated enable and disable never stack
	/// subscriptions and a disabled HUD gets none of these events.
	/// </summary>
	void OnDisable(){
		PlayerScript.OnShieldDisaled -= onShieldDisabled;
		PlayerScript.OnGameOver-=gameOver;
		AirStrikeScript.OnAirstrikeComplete-=OnAirStrikeComplete;
		EnemyScript.OnEnemyKilled-=OnEnemyKilled;
		StoreScript.OnStoreClosed-=onStoreClosed;
	}

	void Start () {

		// Fills the med-kit and airstrike labels and the power pool; HUD buttons stay hidden if
		// the new-unit dialogue is already up.
		updatePowerCapacity();
		if(newUnitDialogue.activeSelf)
			EnableHudButton(false);
		missionStartFunctionality();

	}

	

	

	public void missionStartFunctionality()
	{
		// Selected armor is 1-based: armor 1 reads index 0.
		totalArmor = STATCONSTANTS.armorValue[PreferenceManager.getSelectedArmor()-1];

		// Shows only the counter panel for the mission: countPanel for KillTUnit and KillNUnits,
		// pAbPanel for PointAtoB, none of the three for Timed; any other type leaves the panels as
		// they are.
		switch(Constants.currentMissionType)
		{

			case Constants.MissionType.KillTUnit:

				pAbPanel.SetActive(false);
				timePanel.SetActive(false);
				countPanel.SetActive(true);

			break;

			case Constants.MissionType.Timed:
				countPanel.SetActive(false);
				pAbPanel.SetActive(false);
				timePanel.SetActive(false);

			break;

			case Constants.MissionType.PointAtoB:
				countPanel.SetActive(false);
				pAbPanel.SetActive(true);
				timePanel.SetActive(false);

			break;

			case Constants.MissionType.KillNUnits:
				countPanel.SetActive(true);
				pAbPanel.SetActive(false);
				timePanel.SetActive(false);

			break;
		}


	}


	public void updateEscapedAndKilled()
	{
		// Remaining kills = target minus kills so far, e.g. a target of 10 after 3 kills shows 7.
		pAb_unitsToKill.text =(Constants.PAB_UnitToKill-Constants.PAB_CurrentKillCount).ToString();
		pAb_escapeCount.text=Constants.PAB_CurrentEscapeCount.ToString();
	}

	public void onNewUnitSpawn()
	{

		// The dialogue pauses play, including the GameTimer on timed missions, and hides the HUD
		// buttons until something else restores them.
		newUnitDialogue.SetActive(true);
		EnableHudButton(false);
		OnPausePressed();
	}

	void setCurrentSceneValue()
	{
		Constants.Current_Scene=Constants.Android_Scene.GAMEPLAY;
	}

	public void onStoreClosed()
	{
		
		// Resumes play and clears airstrike state before moving on: intro runs call MovePlayer,
		// other runs go to the next mission; the power pool is then refilled.
		Methods.resumeGame();
		Constants.Current_Scene=Constants.Android_Scene.GAMEPLAY;
		resetPowers();

		if(Constants.isIntro)
		{
			switchHandler.MovePlayer();

		}else{
			switchHandler.onMoveToNextMission();
		}
		Invoke("SetPlayerDetails",1);

		updatePowerCapacity();

	}

	void SetPlayerDetails()
	{
	}


	/// <summary>
	/// Refreshes every label and recomputes the power costs; it also marks the current scene as
	/// gameplay.
	/// </summary>
	public void updateHUD()
	{
		setCurrentSceneValue();
		UpdateEnemyCount();
		Methods.UpdateText(txtLvl,PreferenceManager.getLevelNumber().ToString());
		UpdateCoin();		
		UpdateCash();
		setPowerValues();

	}

	void updatePowerCapacity()
	{
		setMedKitCount();
		setAirstrikeCount();
		
		currentPower = PreferenceManager.getPlayePower();

	}
	public void OnPausePressed()
	{
		if(Constants.currentMissionType == Constants.MissionType.Timed)
		{
			timerScript.pauseTimer();

		}
		Methods.pauseGame();

	}
	public void OnResumePressed()
	{
		if(Constants.currentMissionType == Constants.MissionType.Timed)
		{
			timerScript.resumeTimer();

		}
		Methods.resumeGame();

	}
	/// <summary>
	/// Each press toggles between standing and crouched, swaps positionSprite between the two
	/// sprite ids and tweens the player's local Y over 0.5 s; presses during a tween are dropped.
	/// </summary>
	public void onCrouch()
	{
		if(isCrouchTweeining)
			return;

		if(!isPlayerCrouching)
		{
			isPlayerCrouching = true;
			courchTransform = sitCourch;
			positionSprite.spriteId=Normal_Sprite_Id;

		}else
		{
			isPlayerCrouching = false;
			courchTransform = normalCourch;
			positionSprite.spriteId=Crouch_Sprite_Id;

		}


		if(!isCrouchTweeining)
		{
			isCrouchTweeining = true;
			LeanTween.moveLocalY(player.gameObject,courchTransform,0.5f).setEase(LeanTweenType.easeInOutSine).setOnComplete(()=>{
				isCrouchTweeining = false;
			});

		}

	}
	/// <summary>
	/// Setting one direction and clearing the other keeps the two move flags from both being true;
	/// onMoveButtonUp clears both and stops the bobbing.
	/// </summary>
	public void moveLeft()
	{
		Constants.isMoveLeft = true;
		Constants.isMoveRight = false;
		bobScript.bob(true);
	}
	public void moveRight()
	{
		Constants.isMoveRight = true;
		Constants.isMoveLeft = false;
		bobScript.bob(true);
	}
	public void onMoveButtonUp()
	{
		bobScript.bob(false);
		Constants.isMoveLeft = false;
		Constants.isMoveRight = false;
	}
	
	public void OnInvulPressed()
	{
		// Needs enough power and no active shield, e.g. a pool of 100 with a cost of 30 leaves 70.
		if(currentPower >= pInvulPower && !isShieldOn)
		{
			
			currentPower -=(pInvulPower);
			
			player.enableShield();
			isShieldOn = true;
			 
			Methods.playSound(plusBtnSound);
		}
		
	}
	public void OnAirStrikePressed()
	{
		// While time is stopped and the tutorial flag is set, presses are ignored.
		if(Time.timeScale==0 && PreferenceManager.getGameTutorialShowin())
		{
			return;
		}
		// Each launch uses one stored airstrike, saved at once, and refreshes the airstrike label.
		if(PreferenceManager.GetAirstrikeCount()>0 && !isAirstrikeOn)
		{
			PreferenceManager.SetAirstrikeCount(PreferenceManager.GetAirstrikeCount()-1);
			setAirstrikeCount();
			currentPower -= pAirstrikePower;
			gernadeAttack.startGernadeAttack();
			isAirstrikeOn = true;
			// The flag is cleared three seconds later even if the airstrike-complete event has not
			// yet fired.
			Invoke("OnAirStrikeComplete",3);

			if(!PreferenceManager.getGameTutorialShowin())
			{
				// The null check skips raising the event when nothing has subscribed.
				if(OnAirstrikePressed != null)
				{
					OnAirstrikePressed();
				}
			}
		}
		
	}
	public void OnMinesPressed()
	{
		// Mines are deployed only when the pool covers their cost; otherwise the press does
		// nothing.
		if(currentPower >= pMinesPower)
		{
			currentPower -=pMinesPower;
			mine.deployMines();
		}
		
	}
	public void OnLaserMissilePressed()
	{
		// Fires only with enough power and with enemies left both in LMC's counter and among
		// objects tagged "enemy".
		if(currentPower >=  pMinesPower && LMC.g_enemyUnitsRemaining >0 && getTotalEnemies()>0)
		{
			currentPower -=pMinesPower;
			int attackLvl = PreferenceManager.getAttackBoosterLevel();
			// Damage grows linearly with the attack booster level, e.g. level 2 adds two
			// SPECIAL_POWER_DAMAGE_UPGRADE steps to the base damage.
			Constants.LASER_DAMAGE = Constants.LASER_ATTACK_BASE_DAMAGE + (attackLvl*Constants.SPECIAL_POWER_DAMAGE_UPGRADE);
			laserMissile.fireMissile();
			Methods.playSound(minePlotSound);
		}
	}

	public int getTotalEnemies()
	{
		// Scans the scene on every call and counts only active objects tagged "enemy".
		return GameObject.FindGameObjectsWithTag("enemy").Length;
	}
	
	public void On3()
	{
		
		
		
	}
	public void OnHealthBtnPressed()
	{
		
		// Uses a med kit only if one is stored and the player is below the saved maximum health,
		// then restores full health and clears the heartbeat sound and blood overlay.
		if(PreferenceManager.GetMedKitCount()>0 && player.getHealth() < PreferenceManager.getPlayeHealth())
		{
			PreferenceManager.SetMedKitsCount(PreferenceManager.GetMedKitCount()-1);
			setMedKitCount();
			player.setHealth(PreferenceManager.getPlayeHealth());
			updateHealth(PreferenceManager.getPlayeHealth());
			UpdateCoin();
			Methods.stopSound(player.heartBeatSound);
			player.BloodSplat.SetActive(false);
			Methods.playSound(plusBtnSound);
		}
		
	}
	public void OnPowerUpBtnPressed()
	{
		
		// One coin refills the pool to its maximum, and only when it is below that maximum.
		if(PreferenceManager.getPlayerCoins()>=1 && currentPower < PreferenceManager.getPlayePower())
		{
			currentPower = PreferenceManager.getPlayePower();
			PreferenceManager.decrementPlayerCoins(1);
		
			UpdateCoin();
			Methods.playSound(plusBtnSound);
		}
		
	}


	void OnEnemyKilled()
	{
		
		// The enemy label is refreshed before the kill count rises, so the PointAtoB label shows
		// the count before this kill.
		UpdateEnemyCount();
		Debug.Log("MissionType:"+Constants.currentMissionType);
		int currentLevel = PreferenceManager.getSelectedLevelNumber();
		Constants.PAB_CurrentKillCount+=1;

		// For levels 1 to 11, reaching that level's exact kill target zooms the main camera in if
		// it is zoomed out, rotates the guns to a fixed local rotation (1 s on level 5, 2 s
		// elsewhere) and schedules level completion 5 s later; the equality test fires once per
		// target, and other levels never complete here.
		if(currentLevel == 1)
		{
			if(Constants.PAB_CurrentKillCount==Constants.PAB_UnitToKillLevel1)
			{
				if(GameObject.Find("Main Camera").GetComponent<MouseLook>().currentZoomState == MouseLook.ZoomState.ZoomOut)
				
				{
					GameObject.Find("Main Camera").GetComponent<MouseLook>().ZoomAim();
				}
				iTween.RotateTo(guns, iTween.Hash("rotation", new Vector3(35.92969f,0.0001983643f,-0.00004f), "time", 2.0f, "islocal", true));
				Invoke("LevelCompleteInvoker",5);
			}
		}else if(currentLevel ==2)
		{
			if(Constants.PAB_CurrentKillCount==Constants.PAB_UnitToKillLevel2)
			{
				if(GameObject.Find("Main Camera").GetComponent<MouseLook>().currentZoomState == MouseLook.ZoomState.ZoomOut)
				
				{
					GameObject.Find("Main Camera").GetComponent<MouseLook>().ZoomAim();
				}
				iTween.RotateTo(guns, iTween.Hash("rotation", new Vector3(35.92969f,0.0001983643f,-0.00004f), "time", 2.0f, "islocal", true));
				Invoke("LevelCompleteInvoker",5);
			}
		}else if(currentLevel ==3)
		{
			if(Constants.PAB_CurrentKillCount==Constants.PAB_UnitToKillLevel3)
			{
				if(GameObject.Find("Main Camera").GetComponent<MouseLook>().currentZoomState == MouseLook.ZoomState.ZoomOut)
				
				{
					GameObject.Find("Main Camera").GetComponent<MouseLook>().ZoomAim();
				}
				iTween.RotateTo(guns, iTween.Hash("rotation", new Vector3(35.92969f,0.0001983643f,-0.00004f), "time", 2.0f, "islocal", true));
				Invoke("LevelCompleteInvoker",5);
			}
		}else if(currentLevel == 4)
		{
			if(Constants.PAB_CurrentKillCount==Constants.PAB_UnitToKillLevel4)
			{
				if(GameObject.Find("Main Camera").GetComponent<MouseLook>().currentZoomState == MouseLook.ZoomState.ZoomOut)
				
				{
					GameObject.Find("Main Camera").GetComponent<MouseLook>().ZoomAim();
				}
				iTween.RotateTo(guns, iTween.Hash("rotation", new Vector3(35.92969f,0.0001983643f,-0.00004f), "time", 2.0f, "islocal", true));
				Invoke("LevelCompleteInvoker",5);
			}
		}else if(currentLevel == 5)
		{
			if(Constants.PAB_CurrentKillCount==Constants.PAB_UnitToKillLevel5)
			{
				if(GameObject.Find("Main Camera").GetComponent<MouseLook>().currentZoomState == MouseLook.ZoomState.ZoomOut)
				
				{
					GameObject.Find("Main Camera").GetComponent<MouseLook>().ZoomAim();
				}
				iTween.RotateTo(guns, iTween.Hash("rotation", new Vector3(35.92969f,0.0001983643f,-0.00004f), "time", 1.0f, "islocal", true));
				Invoke("LevelCompleteInvoker",5);
			}
		}else if(currentLevel == 6)
		{
			if(Constants.PAB_CurrentKillCount==Constants.PAB_UnitToKillLevel6)
			{
				if(GameObject.Find("Main Camera").GetComponent<MouseLook>().currentZoomState == MouseLook.ZoomState.ZoomOut)
				
				{
					GameObject.Find("Main Camera").GetComponent<MouseLook>().ZoomAim();
				}
				iTween.RotateTo(guns, iTween.Hash("rotation", new Vector3(35.92969f,0.0001983643f,-0.00004f), "time", 2.0f, "islocal", true));
				Invoke("LevelCompleteInvoker",5);
			}
		}else if(currentLevel == 7)
		{
			if(Constants.PAB_CurrentKillCount==Constants.PAB_UnitToKillLevel7)
			{
				if(GameObject.Find("Main Camera").GetComponent<MouseLook>().currentZoomState == MouseLook.ZoomState.ZoomOut)
				
				{
					GameObject.Find("Main Camera").GetComponent<MouseLook>().ZoomAim();
				}
				iTween.RotateTo(guns, iTween.Hash("rotation", new Vector3(35.92969f,0.0001983643f,-0.00004f), "time", 2.0f, "islocal", true));
				Invoke("LevelCompleteInvoker",5);
			}
		}else if(currentLevel == 8)
		{
			if(Constants.PAB_CurrentKillCount==Constants.PAB_UnitToKillLevel8)
			{
				if(GameObject.Find("Main Camera").GetComponent<MouseLook>().currentZoomState == MouseLook.ZoomState.ZoomOut)
				
				{
					GameObject.Find("Main Camera").GetComponent<MouseLook>().ZoomAim();
				}
				iTween.RotateTo(guns, iTween.Hash("rotation", new Vector3(35.92969f,0.0001983643f,-0.00004f), "time", 2.0f, "islocal", true));
				Invoke("LevelCompleteInvoker",5);
			}
		}else if(currentLevel == 9)
		{
			if(Constants.PAB_CurrentKillCount==Constants.PAB_UnitToKillLevel9)
			{
				if(GameObject.Find("Main Camera").GetComponent<MouseLook>().currentZoomState == MouseLook.ZoomState.ZoomOut)
				
				{
					GameObject.Find("Main Camera").GetComponent<MouseLook>().ZoomAim();
				}
				iTween.RotateTo(guns, iTween.Hash("rotation", new Vector3(35.92969f,0.0001983643f,-0.00004f), "time", 2.0f, "islocal", true));
				Invoke("LevelCompleteInvoker",5);
			}
		}else if(currentLevel == 10)
		{
			if(Constants.PAB_CurrentKillCount==Constants.PAB_UnitToKillLevel10)
			{
				if(GameObject.Find("Main Camera").GetComponent<MouseLook>().currentZoomState == MouseLook.ZoomState.ZoomOut)
				
				{
					GameObject.Find("Main Camera").GetComponent<MouseLook>().ZoomAim();
				}
				iTween.RotateTo(guns, iTween.Hash("rotation", new Vector3(35.92969f,0.0001983643f,-0.00004f), "time", 2.0f, "islocal", true));
				Invoke("LevelCompleteInvoker",5);
			}
		}else if(currentLevel == 11){
			if(Constants.PAB_CurrentKillCount==Constants.PAB_UnitToKillLevel11)
			{
				if(GameObject.Find("Main Camera").GetComponent<MouseLook>().currentZoomState == MouseLook.ZoomState.ZoomOut)
				
				{
					GameObject.Find("Main Camera").GetComponent<MouseLook>().ZoomAim();
				}
				iTween.RotateTo(guns, iTween.Hash("rotation", new Vector3(35.92969f,0.0001983643f,-0.00004f), "time", 2.0f, "islocal", true));
				Invoke("LevelCompleteInvoker",5);
			}
		}
		
	}

	void LevelCompleteInvoker()
	{
		// Marks gameplay as stopped before handing completion to the level switch handler.
		Constants.hasGameplayStopped = true;
		switchHandler.OnLevelComplete();
	}

	void UpdateEnemyCount()
	{

		// KillNUnits shows LMC's remaining units, KillTUnit shows total minus killed, PointAtoB
		// updates its own panel, and Timed leaves the label unchanged.
		if(Constants.currentMissionType == Constants.MissionType.KillNUnits)
		{
			Methods.UpdateText(txtEnemyCount,LMC.g_enemyUnitsRemaining.ToString());
		}else if(Constants.currentMissionType == Constants.MissionType.KillTUnit)
		{
			Methods.UpdateText(txtEnemyCount,(Constants.Total_UnitToKill-Constants.UnitToKill_Count).ToString());
		}else if(Constants.currentMissionType == Constants.MissionType.PointAtoB)
		{
			updateEscapedAndKilled();
		}
		

	}
	void UpdateCoin()
	{
		Methods.UpdateText(txtCoin,PreferenceManager.getPlayerCoins().ToString());
	}
	void UpdateCash()
	{
		Methods.UpdateText(txtCash,PreferenceManager.getPlayerCash().ToString());
	}

	void OnAirStrikeComplete()
	{
		isAirstrikeOn = false;
	}
	void onShieldDisabled()
	{
		isShieldOn = false;
	}
	
	public void updateArmor(float currentArmor)
	{
		// Scales the bar along X by the armor fraction, e.g. 50 of 200 armor gives 0.25.
		PowerBar.transform.localScale = new Vector3(currentArmor/totalArmor,1,1);
	}
	
	public void updateHealth(float currentHealth)
	{
		// Scales by current over saved maximum health, e.g. 75 of 100 gives 0.75.
		HealthBar.transform.localScale = new Vector3(currentHealth/PreferenceManager.getPlayeHealth(),1,1);
		
	}

	void setPowerValues()
	{
		// Each tier test checks advanced first, so a level past both thresholds gets the advanced
		// cost; airstrike cost follows the airstrike level, shield cost the XP booster level, and
		// mine cost the cash booster level.
		if(PreferenceManager.getAirStrikeLevel() >= STATCONSTANTS.LV_POWER_ADVANCED)
		{
			pAirstrikePower = STATCONSTANTS.ADVANCED_POWER;
			
		}else if(PreferenceManager.getAirStrikeLevel() >= STATCONSTANTS.LV_POWER_INTERMEDIATE)
		{
		pAirstrikePower = STATCONSTANTS.INTERMEDIATE_POWER;
			
		}else
		{
			pAirstrikePower = STATCONSTANTS.PRIMARY_POWER;
		}
		
		
		if(PreferenceManager.getXpBoosterLevel() >= STATCONSTANTS.LV_POWER_ADVANCED)
		{
			pInvulPower = STATCONSTANTS.ADVANCED_POWER;
			
		}else if(PreferenceManager.getXpBoosterLevel() >= STATCONSTANTS.LV_POWER_INTERMEDIATE)
		{
			pInvulPower = STATCONSTANTS.INTERMEDIATE_POWER;
			
		}else
		{
			pInvulPower = STATCONSTANTS.PRIMARY_POWER;

		}
		
		
		if(PreferenceManager.getCashBoosterLevel() >= STATCONSTANTS.LV_POWER_ADVANCED)
		{
			pMinesPower = STATCONSTANTS.ADVANCED_POWER;
			
		}else if(PreferenceManager.getCashBoosterLevel() >= STATCONSTANTS.LV_POWER_INTERMEDIATE)
		{
			pMinesPower = STATCONSTANTS.INTERMEDIATE_POWER;
			
		}else
		{
			pMinesPower = STATCONSTANTS.PRIMARY_POWER;

		}
		
	}
	
	public void resetPowers()
	{
		airstrike.resetPowerSettings();
		isAirstrikeOn = false;
	}

	void RecycleGOs()
	{
		if(CusRecycling != null)
		{
			CusRecycling.RecycleAll();
		}
	}


	public void gameOver()
	{
		// isGameOver true tells the shared level panel this is a failure; ShowComplete sets it
		// false for success.
		RecycleGOs();
		Constants.isGameOver = true;
		hudItems.SetActive(false);
		player.controlScript.jsVisible(false);
		aim.SetActive(false);
		levelFailComplete.gameObject.SetActive(true);
	}
	public void ShowComplete(){

		RecycleGOs();
		Constants.isGameOver = false;

		hudItems.SetActive(false);
		player.controlScript.jsVisible(false);
		aim.SetActive(false);
		levelFailComplete.gameObject.SetActive(true);

		// Unlocks the next level only when the played level is the highest unlocked one and below
		// 11, e.g. playing 4 of 4 unlocks 5, while replaying level 2 changes nothing.
		if(PreferenceManager.getSelectedLevelNumber()==PreferenceManager.getLevelNumber() && PreferenceManager.getLevelNumber()<11)
		{
			PreferenceManager.setLevelNumber(PreferenceManager.getLevelNumber()+1);
		}


	}
	public void lvlComplete(){

		Constants.isMovingFromTrain = false;
		ShowComplete();
	}


	public void disableLvlComplete(){

		levelFailComplete.gameObject.SetActive(false);
		aim.SetActive(true);
	}
	public void showStore(){

		// The store flags and scene are set on every call, but the store itself opens only after
		// level 3.
		Constants.StoreFromMenu = false;
		Constants.isStoreTutorial = true;
		Constants.Current_Scene=Constants.Android_Scene.STORE;
		aim.SetActive(false);
		if(PreferenceManager.getSelectedLevelNumber()>3){
			store.gameObject.SetActive (true);
		}

	}

	public void ShowDistanceShot()
	{
		distaceShot.SetActive(true);
		// Pops the label to double size over 0.5 s; the completion callback shrinks it back and
		// hides it.
		LeanTween.scale(distaceShot,new Vector3(2,2,1),0.5f).setOnComplete(onDistanceTextShowComplete);
		PreferenceManager.upgradeDistanceShots(1);

		int kills = PreferenceManager.getDistanceShots();
		
		// Achievements unlock only at exact totals of 1, 10, 25 and 50 distance shots.
		switch(kills)
		{
			case 1:
			PlayServicesManager.UnlockAchievement("ACHIEVEMENT_DISTANCE_SHOT_1_ID");
			
				break;
			case 10:
			PlayServicesManager.UnlockAchievement("ACHIEVEMENT_DISTANCE_SHOT_10_ID");
				break;
			case 25:
			PlayServicesManager.UnlockAchievement("ACHIEVEMENT_DISTANCE_SHOT_25_ID");
				
				break;
			case 50:
			PlayServicesManager.UnlockAchievement("ACHIEVEMENT_DISTANCE_SHOT_50_ID");
				
				break;
		}

	}
	public void ShowHeadShot()
	{
		
		headShot.SetActive(true);
		LeanTween.scale(headShot,new Vector3(2,2,1),0.5f).setOnComplete(onHeadTextShowComplete);
		PreferenceManager.upgradeHeadShots(1);

		int kills = PreferenceManager.getHeadShots();
		
		// Same thresholds as distance shots, counted on saved head shots.
		switch(kills)
		{
			case 1:
			PlayServicesManager.UnlockAchievement("ACHIEVEMENT_HEADSHOT_1_ID");
			
				break;
			case 10:
			PlayServicesManager.UnlockAchievement("ACHIEVEMENT_HEADSHOT_10_ID");
				break;
			case 25:
			PlayServicesManager.UnlockAchievement("ACHIEVEMENT_HEADSHOT_25_ID");
				
				break;
			case 50:
			PlayServicesManager.UnlockAchievement("ACHIEVEMENT_HEADSHOT_50_ID");
				
				break;
		}
		
	}
	void onDistanceTextShowComplete()
	{
		LeanTween.scale(distaceShot,new Vector2(1,1),0.4f);
		distaceShot.SetActive(false);
	}
	void onHeadTextShowComplete()
	{
		LeanTween.scale(headShot,new Vector2(1,1),0.4f);
		headShot.SetActive(false);
	}

	public void toBuyEnergy()
	{
		// With at least 50 cash, restores health to 100 and deducts 50; otherwise starts a cash
		// purchase and appends a record to Constants.EventStringStore.
		if(PreferenceManager.getPlayerCash() >= 50)
		{
			player.GetComponent<PlayerScript>().setHealth(100);
			updateHealth(100);
			PreferenceManager.setPlayerCash(PreferenceManager.getPlayerCash()-50);
			Total_Cash.text = PreferenceManager.getPlayerCash().ToString();
			player.BloodSplat.SetActive(false);
		}else
		{
			InAppHandler.Purchase_Cash1();
			Constants.EventStringStore = Constants.EventStringStore + "Cash" + "20000" + ":";
		}
	}
	public void toBuyRocket()
	{
		// With at least 50 cash, adds one rocket and deducts 50; otherwise starts the same cash
		// purchase.
		if(PreferenceManager.getPlayerCash() >= 50)
		{
				no_of_rockets++;
				No_of_rocket.text = no_of_rockets.ToString();

				PreferenceManager.setPlayerCash(PreferenceManager.getPlayerCash()-50);
				Total_Cash.text = PreferenceManager.getPlayerCash().ToString();

		}else
		{
			InAppHandler.Purchase_Cash1();
			Constants.EventStringStore = Constants.EventStringStore + "Cash" + "20000" + ":";
		}
	}

	public void OnAddRocket()
	{
		// Pauses play and turns off the colliders of buttons found by name; GameObject.Find
		// returns only active objects, so hidden buttons are skipped.
		AddRocketPanel.SetActive(true);
		OnPausePressed();

		if(GameObject.Find("btn_rocket") != null)
		{
			GameObject.Find("btn_rocket").collider.enabled = false;
		}

		if(GameObject.Find("btn_zoom") != null)
		{
			GameObject.Find("btn_zoom").collider.enabled = false;
		}

		if(GameObject.Find("health-title") != null)
		{
			GameObject.Find("health-title").collider.enabled = false;
		}
	}

	public void OnCancelAddRocket()
	{
		// Undoes OnAddRocket: hides the panel, resumes play and re-enables the same named
		// colliders.
		AddRocketPanel.SetActive(false);
		OnResumePressed();

		if(GameObject.Find("btn_rocket") != null)
		{
			GameObject.Find("btn_rocket").collider.enabled = true;
		}

		if(GameObject.Find("btn_zoom") != null)
		{
			GameObject.Find("btn_zoom").collider.enabled = true;
		}

		if(GameObject.Find("health-title") != null)
		{
			GameObject.Find("health-title").collider.enabled = true;
		}
	}


	public void onBackPause()
	{
		// Closing the add-rocket panel runs first, even when the rest is skipped because the
		// tutorial flag is false or the new-unit dialogue is showing.
		OnCancelAddRocket();
		if(!PreferenceManager.getGameTutorialShowin())
			return;
		
		if(newUnitDialogue.activeSelf)
			return;

		// The pause panel opens only when the player's total-units dialogue is not showing; it
		// hides the HUD, joystick and aim and stops the timer on timed missions.
		if(!player.TotalUnitsDialogue.activeSelf)
		{
			aim.SetActive(false);
			Methods.pauseGame();
			hudItems.SetActive(false);
			player.controlScript.jsVisible(false);
			
			
			if(Constants.isKillShot)
			{
				camera.enabled = false;
				camera.enabled = true;
			}
			pausePanel.SetActive(true);
			
			if(Constants.currentMissionType == Constants.MissionType.Timed)
			{
				timerScript.pauseTimer();
				
			}
		}
	}
	public void onPauseYes()
	{
		// When an ad is loaded it is shown and the return to menus waits 1 s; otherwise the return
		// happens at once, and the design event is logged either way.
		if(AdManager.isMopubAdLoaded())
		{
			AdManager.ShowMopUbAd();
			Invoke("PauseYes",1.0f);
		}else{
			PauseYes();
		}

		GAManager.Instance.LogDesignEvent("OnPause:BackToMainMenu");
	}

	void PauseYes()
	{
		// Marks the return as coming from gameplay and as an intro, resumes play, then loads the
		// Menus scene.
		Constants.isComingFromGamePlay = true;
		Methods.resumeGame();
		Constants.isIntro = true;
		Methods.LoadScene("Menus");
	}

	public void onPauseNo()
	{	
		// Reverses onBackPause: restores aim, HUD and joystick, hides the pause panel and restarts
		// the timer on timed missions.
		aim.SetActive(true);
		Methods.resumeGame();
		disableEnableHudCamera();
		hudItems.SetActive(true);
		player.controlScript.jsVisible(true);

		
		pausePanel.SetActive(false);
		
		if(Constants.currentMissionType == Constants.MissionType.Timed)
		{
			timerScript.resumeTimer();
		}

	}


	public void disableEnableHudCamera()
	{

		// Restarts the HUD camera component and ORs in the HUDLayer bit, so layers it already
		// draws stay in its culling mask.
		hudCamera.enabled =false;
		hudCamera.enabled = true;
		hudCamera.camera.cullingMask |=  1 << LayerMask.NameToLayer("HUDLayer");
	}

	void setMedKitCount()
	{
		medKitCount.text = PreferenceManager.GetMedKitCount().ToString();
	}
	

	void setAirstrikeCount()
	{
		airstrikeCount.text = PreferenceManager.GetAirstrikeCount().ToString();
	}

	public bool PlayerCrouching
	{
		get{
			return isPlayerCrouching;
		}
	}

	/// <summary>
	/// Shows or hides the four HUD buttons; each is null-checked, so missing references are
	/// skipped.
	/// </summary>
	public void EnableHudButton(bool enable)
	{
		if(RocketFireButton != null)
		{
			RocketFireButton.SetActive(enable);
		}

		if(ZoomButton != null)
		{
			ZoomButton.SetActive(enable);
		}

		if(HealthButton != null)
		{
			HealthButton.SetActive(enable);
		}
		
		if(RocketButton != null)
		{
			RocketButton.SetActive(enable);
		}
	
	}




}
