/*
 * Runs the first-play tutorial as a chain of dialogs. A show method opens each dialog, pauses the
 * HUD and usually locks buttons; a Continue handler then resumes play and unlocks the control
 * being taught. Steps advance through Invoke calls by method name with fixed delays, tween
 * callbacks, the enemy kill count, and the airstrike, crouch and zoom button events. If the
 * tutorial was already shown, enabling marks it ready and deactivates this object. Otherwise the
 * script subscribes to those events, locks buttons and shows the train zombie. The final dialog
 * records the tutorial as shown, and the level then ends.
 */
using UnityEngine;
using System.Collections;
using TouchControlsKit.SpriteRender;

public class  TutorialScript : MonoBehaviour {


	public PlayerScript player;
	public HudScript hud;
	public GameObject bg, welcomeDialog, moveDialog, fireDialogue, airstrikeDialog, crouchDialogue, crouchUpDialogue;
	public GameObject tutorialCompleteDialog;
	public GameObject instructionDialogue;
	public GameObject airstrikeArrow, crouchArrow, instructionArrow, FireArrow, ZoomArrow,zoomDialog, TouchControl;
	public GameObject btnAirstrike, btnInVul, btnMines, btnLaser;
	public GameObject btnFire;
	public GameObject btnZoom,btnHealthUp;
	public GameObject courchBtn;
	public GameObject MainCamera;
	public EnemySpawnManager  spawnManager;
	public GameObject moveLeftDialog;
	public GameObject MainCamera1;
	public GameObject moveArrows;
	public JoystickSpriteRenderer moveJs;
	public GameObject IntroText;
	public GameObject[] civilians;
	public Transform[] civiliansTargets;
	public AudioSource SubwaySound;
	public GameObject trainZombie,rocketFireButton;
	public GameObject[] Arrows;

	/// <summary>
	/// Raised by onPlayerMoved once the player has been turned into place; it is null when nothing
	/// has subscribed.
	/// </summary>
	public static event System.Action OnTrainArrived;
	/// <summary>
	/// Counts enemy kills; OnEnemyKilled acts only on kills 1, 3 and 6.
	/// </summary>
	int killCounter;
	/// <summary>
	/// Lets Update trigger ShowZoom only once.
	/// </summary>
	public bool Flags = true;

	void Start(){
		if (!PreferenceManager.getGameTutorialShowin()){
			// The tutorial level takes energy like any other level, but only while the tutorial
			// has not been shown.
			EnergyHandler.Instance.consumeEnergyForLevel ();
		}
	}
	
	void OnEnable () {

		if (! PreferenceManager.getGameTutorialShowin ()) {
			if (TouchControl != null) {
				TouchControl.SetActive(false);
			}
			moveJs.inverseAxisX = true;
			bg.SetActive (false);
			hud.onStoreClosed ();
			player.guns.SetActive(false);
			// register
			HudScript.OnAirstrikePressed += OnAirStrikePressed;
			MouseLook.OnCrouchBtnPressed += OnCourchlPressed;
			EnemyScript.OnEnemyKilled += OnEnemyKilled;
			disableAllBtns ();
			trainZombie.SetActive (true);
		} else {
			Constants.isTutorialReady = true;
			if (trainZombie != null ){
				trainZombie.SetActive(false);
			}
			// Deactivating this object runs OnDisable immediately.
			gameObject.SetActive(false);
		}
	}

	void showText()
	{
	}
	
	void setTextFalse()
	{
		IntroText.SetActive (false);
	}
	
	void OnDisable () {
		HudScript.OnAirstrikePressed -= OnAirStrikePressed;
		MouseLook.OnCrouchBtnPressed -= OnCourchlPressed;
		EnemyScript.OnEnemyKilled -= OnEnemyKilled;
		

	}

	void Update () {
		// localRotation.y is a quaternion component, not an angle: for a pure yaw it equals
		// sin(yaw/2), so 0.2 is about 23 degrees.
		if(MainCamera1.transform.localRotation.y>0.2 && Flags){
			ShowZoom();
			Flags = false;
		}
	}

	void OnEnemyKilled () {
		killCounter++;
		Debug.Log("KillCounter::::::"+killCounter);
		switch (killCounter) {
		case 1:
			// ShowWelcome resets this string to "Welcome" and each later step appends a tag, so
			// the logged event names trace how far the player got.
			AdManager.GA_GameplayTutorial_String = AdManager.GA_GameplayTutorial_String + ":FireZombie1";
			SingeltonBase<GAManager>.Instance.LogDesignEvent(AdManager.GA_GameplayTutorial_String);
			FireArrow.SetActive(false);
			trainZombie.SetActive(false);
			break;
		// After the third kill the rocket button is locked, and the look-right step follows three
		// seconds later.
		case 3:
			AdManager.GA_GameplayTutorial_String = AdManager.GA_GameplayTutorial_String + ":FireZombie2";
			SingeltonBase<GAManager>.Instance.LogDesignEvent(AdManager.GA_GameplayTutorial_String);
			enableCollider(rocketFireButton,false);
			Invoke("showMoveLeftDialog",3f);
			break;
		// The sixth kill ends the combat part; kills 2, 4, 5 and any after 6 change nothing.
		case 6:
			FireArrow.SetActive(false);
			ZoomArrow.SetActive(false);
			Invoke ("showTutorialCompleteDialog",3f);
			TouchControl.SetActive(true);
			break;
		}
	}


	/// <summary>
	/// Skips the zoom-and-rotate intro and goes straight to the train arrival.
	/// </summary>
	public void spawnIntoUnits()
	{
		onPlayerMoved ();
	}

	/// <summary>
	/// Intro chain: both rotations take 2 seconds, and the second starts 0.2 seconds late and calls
	/// onFocus. onFocus aims and calls RotatePlayer after 2 more seconds, and RotatePlayer's tween
	/// then calls onPlayerMoved.
	/// </summary>
	public  void ZoomPlayer()
	{
		LeanTween.rotateLocal(player.gameObject,new Vector3(3.05f,357.24f,0f),2);
		LeanTween.rotateLocal(player.controlScript.gameObject,new Vector3(0,5f,0),2f).setDelay(0.2f).setOnComplete (onFocus);
	}

	void onFocus()
	{
		player.controlScript.ZoomAim ();
		Invoke ("RotatePlayer",2f);
	}

	public void RotatePlayer()
	{
		IntroText.SetActive(false);
		LeanTween.rotateLocal(player.gameObject,new Vector3(3.05f,357.24f,0f), 2).setOnComplete (onPlayerMoved);
	}			

	void onPlayerMoved()
	{
		if (OnTrainArrived != null) {
			OnTrainArrived ();
		}
			// The welcome dialog appears 10 seconds after the train event.
			Invoke ("ShowWelcome", 10f);
	}

	public void ShowWelcome()
	{
		AdManager.GA_GameplayTutorial_String = "Welcome";
		SingeltonBase<GAManager>.Instance.LogDesignEvent (AdManager.GA_GameplayTutorial_String);
		player.controlScript.isMovementDisabled=false;
		welcomeDialog.SetActive (true);
		// Each show step pairs OnPausePressed with a Continue handler that later calls
		// OnResumePressed.
		hud.OnPausePressed ();
		disableAllBtns();
		Methods.stopSound (SubwaySound);
	}

	public void OnWelcomeContinuePressed() {
		welcomeDialog.SetActive (false);
		bg.SetActive (false);
		hud.OnResumePressed ();
		player.guns.SetActive(true);
		player.showGuns ();
		// Arrows 3–5 guide the first shot, and showfireDialog follows 3 seconds later.
		iTween.RotateTo (MainCamera, iTween.Hash ("rotation", new Vector3 (10.17004f, 334.67f, -2.168505e-07f), "time", 1.0f, "islocal", true));
		TouchControl.SetActive(false);
		Arrows [3].SetActive (true);
		Arrows [4].SetActive (true);
		Arrows [5].SetActive (true);
		Invoke ("showfireDialog" , 3f);

	}

	void KillEnemies()
	{
		GameObject[] enemiesInScene = GameObject.FindGameObjectsWithTag ("enemy");
		int size = enemiesInScene.Length;
		Debug.Log ("SIZE::::::::::::::"+size);
		for (int i = 0; i < size; i++) {
			// Only enemies that exist at call time get 1000 damage, and only while the tutorial
			// has not been shown.
			if( !PreferenceManager.getGameTutorialShowin ()){
				EnemyScript enemyData = enemiesInScene [i].GetComponent<EnemyScript> ();
				enemyData.setDamage (1000f);
			}
		}
	}

	void SetInvlFalse()
	{
		GameObject[] enemiesInScene = GameObject.FindGameObjectsWithTag ("enemy");
		int size = enemiesInScene.Length;
		Debug.Log ("SIZE::::::::::::::"+size);
		for (int i = 0; i < size; i++) {
				EnemyScript enemyData = enemiesInScene [i].GetComponent<EnemyScript> ();
				// Clears invulnerability on every enemy that exists now; OnCourchUpPressed calls
				// this at the end of the crouch steps.
				enemyData.Invulnerable=false;
		}
	}

	public void showZoomDialog() {
		zoomDialog.SetActive (true);
		hud.OnPausePressed ();
		disableAllBtns();
		// Ping-pong on estimated time keeps the arrow moving while the HUD is paused.
		LeanTween.moveX(ZoomArrow,-316.76f,0.2f).setLoopPingPong().setUseEstimatedTime(true);
	}
	
	public void showMovementDialog() {
		AdManager.GA_GameplayTutorial_String = AdManager.GA_GameplayTutorial_String + ":Aiming";
		SingeltonBase<GAManager>.Instance.LogDesignEvent (AdManager.GA_GameplayTutorial_String);
		moveDialog.SetActive (true);
		hud.OnPausePressed ();
		disableAllBtns();
	}

	public void OnTouchContinuePressed() {
		bg.SetActive (false);
		moveDialog.SetActive (false);
		player.controlScript.isMovementDisabled=false;
		hud.OnResumePressed ();
		iTween.RotateTo (MainCamera, iTween.Hash ("rotation", new Vector3 (10.17004f, 334.67f, -2.168505e-07f), "time", 3.0f, "islocal", true));
		TouchControl.SetActive (false);
		
		Invoke("showfireDialog",2.5f);

	}

	public void showfireDialog() {
		AdManager.GA_GameplayTutorial_String = AdManager.GA_GameplayTutorial_String + ":Shoot";
		SingeltonBase<GAManager>.Instance.LogDesignEvent (AdManager.GA_GameplayTutorial_String);
		Constants.isTutorialReady = true;
		fireDialogue.SetActive (true);
		hud.OnPausePressed ();
	}

	public void OnFireContinuePressed() {
		bg.SetActive (false);
		fireDialogue.SetActive (false);
		FireArrow.SetActive (true);
		LeanTween.moveX(FireArrow,200f,0.2f).setLoopPingPong().setUseEstimatedTime(true);
		player.controlScript.isMovementDisabled=false;
		hud.OnResumePressed ();
		// The fire and rocket buttons are the only controls unlocked for the first kills.
		enableCollider(btnFire,true);
		enableCollider(rocketFireButton,true);
	}




	public void showMoveLeftDialog() {
		AdManager.GA_GameplayTutorial_String = AdManager.GA_GameplayTutorial_String + ":LookRight";
		SingeltonBase<GAManager>.Instance.LogDesignEvent (AdManager.GA_GameplayTutorial_String);
		moveLeftDialog.SetActive (true);
		moveArrows.SetActive(false);
		bg.SetActive(true);
		hud.OnPausePressed ();
		disableAllBtns ();
	}

	void moveLeftShootDialogContinue() {
		moveArrows.SetActive (true);
		moveLeftDialog.SetActive (false);
		bg.SetActive(false);
		hud.OnResumePressed ();
		// setRepeat(-1) repeats the slide forever.
		LeanTween.moveX(moveArrows,-65f,2f).setRepeat(-1).setUseEstimatedTime(true);
		TouchControl.SetActive(true);
	}

	public void ShowZoom()
	{
		TouchControl.SetActive (false);
		// MouseLook stays off while both cameras are rotated back over 2 seconds.
		MainCamera1.GetComponent<MouseLook>().enabled = false;
		moveArrows.SetActive (false);
		iTween.RotateTo (MainCamera, iTween.Hash ("rotation", new Vector3 (7.300001f, 21.42006f, 4.303753e-06f), "time", 2.0f, "islocal", true));
		iTween.RotateTo (MainCamera1, iTween.Hash ("rotation", new Vector3 (0f, 0f, -0f), "time", 2.0f, "islocal", true));
		Invoke ("showZoomDialog", 0.5f);
	}
	
	public void showAirstrikeDialog() {
		// The airstrike dialog opens 5 seconds after this call.
		Invoke ("useAirStrike", 5f);
	}
	
	public void useAirStrike() {
		bg.SetActive (true);
		hud.OnPausePressed ();
		airstrikeDialog.SetActive (true);
	}
	
	public void OnZoomContinuePressed() {
		ZoomArrow.SetActive (true);
		Arrows [0].SetActive (true);
		Arrows [1].SetActive (true);
		Arrows [2].SetActive (true);
		bg.SetActive (false);
		zoomDialog.SetActive (false);
		hud.OnResumePressed ();
		enableCollider(btnZoom,true);
		// ZoomButtonClicked removes this handler, so only the first zoom press advances the
		// tutorial.
		btnZoom.GetComponent<tk2dButton> ().ButtonDownEvent += ZoomButtonClicked;
	}

	public void ZoomButtonClicked(tk2dButton button)
	{
		button.ButtonDownEvent -= ZoomButtonClicked;
		ZoomArrow.SetActive (false);
		FireArrow.SetActive (true);
		// Unlocks every button after the zoom; the joystick's X axis stays as it was.
		enableAllBtns ();
	}
	
	public void OnAirstrikeContinuePressed() {
		enableCollider(btnAirstrike,true);
		bg.SetActive (false);
		airstrikeDialog.SetActive (false);
		airstrikeArrow.SetActive (true);
		LeanTween.moveY(airstrikeArrow,100f,0.25f).setLoopPingPong().setUseEstimatedTime(true);
	}
	
	public void OnAirStrikePressed() {
		AdManager.GA_GameplayTutorial_String = AdManager.GA_GameplayTutorial_String + ":Gernade";
		SingeltonBase<GAManager>.Instance.LogDesignEvent (AdManager.GA_GameplayTutorial_String);
		hud.OnResumePressed ();
		airstrikeArrow.SetActive (false);
		// Reached through HudScript.OnAirstrikePressed, and locks the button again after one use.
		enableCollider(btnAirstrike,false);
	}
	
	public void showCrouchDialog() {
		AdManager.GA_GameplayTutorial_String = AdManager.GA_GameplayTutorial_String + ":Move";
		SingeltonBase<GAManager>.Instance.LogDesignEvent (AdManager.GA_GameplayTutorial_String);
		bg.SetActive (true);
		hud.OnPausePressed ();
		crouchDialogue.SetActive (true);
		enableCollider(courchBtn,true);
	}

	public void OnCrouchContinuePressed() {
		enableCollider(courchBtn,true);
		bg.SetActive (false);
		crouchDialogue.SetActive (false);
		crouchArrow.SetActive (true);
		// Turns horizontal joystick movement back on; this is the only place that does so after
		// disableAllBtns.
		moveJs.enableAxisX = true;
		AdManager.GA_GameplayTutorial_String = AdManager.GA_GameplayTutorial_String + ":Headshot";
		SingeltonBase<GAManager>.Instance.LogDesignEvent (AdManager.GA_GameplayTutorial_String);
		LeanTween.moveX(crouchArrow,-200f,0.25f).setLoopPingPong().setUseEstimatedTime(true);
	}
	
	public void OnCourchlPressed() {
		hud.OnResumePressed ();
		crouchArrow.SetActive (false);
		enableCollider(courchBtn,false);
		// The crouch-up prompt follows 5 seconds after crouching.
		Invoke("showCourchUpDialogue", 5f);
	}
	public void showCourchUpDialogue() {
		bg.SetActive (true);
		hud.OnPausePressed ();
		crouchUpDialogue.SetActive (true);
		enableCollider(courchBtn,true);
	}
	public void OnCrouchUpContinuePressed() {
		enableCollider(courchBtn,true);
		bg.SetActive (false);
		crouchUpDialogue.SetActive (false);
		// Continue runs the crouch-up step directly, which ends by making enemies vulnerable
		// again.
		OnCourchUpPressed ();
	}

	public void OnCourchUpPressed() {
		hud.OnResumePressed ();
		crouchArrow.SetActive (false);
		enableCollider(courchBtn,false);
		SetInvlFalse ();
	}
	
	public void OnRojerThat() {
		
	}

	public void showTutorialCompleteDialog() {
		bg.SetActive (true);
		// Completion is recorded as soon as this dialog appears, before the player confirms.
		PreferenceManager.setGameTutorialShown ();
		hud.OnPausePressed ();
		tutorialCompleteDialog.SetActive (true);
	}


	void levelComplete()
	{
		spawnManager.callLevelComplete ();
	}
	
	public void onTutorialContinuePressed() {

		AdManager.GA_GameplayTutorial_String = AdManager.GA_GameplayTutorial_String + ":GreatJob";
		SingeltonBase<GAManager>.Instance.LogDesignEvent (AdManager.GA_GameplayTutorial_String);
		bg.SetActive (false);
		hud.OnResumePressed ();
		tutorialCompleteDialog.SetActive (false);
		enableAllBtns ();
		// The level completes 2 seconds after the player confirms.
		Invoke ("levelComplete", 2.0f);
	}




	void disableAllBtns() {
		enableCollider (btnFire, false);
		enableCollider(rocketFireButton,false);
		enableCollider (btnInVul, false);
		enableCollider (btnMines, false);
		enableCollider (btnHealthUp, false);
		enableCollider (courchBtn, false);
		enableCollider (btnAirstrike, false);
		enableCollider (btnLaser, false);
		enableCollider (btnZoom,false);
		// Also locks horizontal joystick movement, which enableAllBtns does not restore.
		moveJs.enableAxisX = false;
	}
	
	public void enableAllBtns() {
		enableCollider(btnInVul,true);
		enableCollider(btnMines,true);
		enableCollider(btnHealthUp,true);
		enableCollider(courchBtn,true);
		enableCollider(btnAirstrike,true);
		enableCollider(btnLaser,true);
		enableCollider (btnFire, true);
		enableCollider(rocketFireButton,true);
		enableCollider (btnZoom,true);
	}
	
	void enableCollider(GameObject btn, bool flag) {
		// Switching the collider is how each button here is locked and unlocked, so every object
		// passed in needs a collider.
		btn.collider.enabled = flag;
	}

	public void UpdateTextIncremental(TextMesh txt,string txtStr)
	{
		Fulltext = txtStr;
		txtOrignal = txt;
		stringSize  = Fulltext.Length;

		StartCoroutine ("updatingText");
	}

	private string Fulltext;
	private int count =0;
	private int stringSize;
	string UpdatedText = string.Empty;
	private TextMesh txtOrignal;

	/// <summary>
	/// Types one character every 0.07 seconds, so a 10-character string takes about 0.7 seconds;
	/// count and UpdatedText are fields, and UpdateTextIncremental does not reset them.
	/// </summary>
	IEnumerator updatingText() {

		while (count < stringSize) 
		{
			yield return new WaitForSeconds (0.07f);
			if (count < stringSize) {
					UpdatedText = UpdatedText.Insert (UpdatedText.Length, Fulltext [count].ToString ());
					txtOrignal.text = UpdatedText;
			}
			count ++;
		}
	
	}
}
