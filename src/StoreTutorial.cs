/*
 * Store tutorial that runs once. OnEnable starts it only when it hasn't been shown and
 * Constants.isStoreTutorial is set: it turns off the scroll areas, shows the welcome dialog and
 * subscribes to StoreScript events. Steps then go in order: welcome, gun dialog, tap gun 1,
 * upgrade it, power panel, next, select airstrike, upgrade airstrike, complete. Each handler hides
 * the current panel or pointer, shows the next one, and appends a step tag to
 * Constants.storeTutorialString, which is logged as a design event.
 */
using UnityEngine;

public class StoreTutorial : MonoBehaviour {
	public GameObject bg;
	public GameObject welcomeDialog;
	public GameObject upgradeGunDialog;
	public GameObject upgradeGunClickerPanel;
	public GameObject powerUpgradePanel;
	public GameObject powerUpgradePanel_Two;
	public GameObject tutorialCompletePanel;
	public GameObject gun1Arrow;
	public GameObject gun1UpgradeArrow;
	public GameObject nextArrow;
	public GameObject selectPowerArrow;
	public GameObject upgradePowerArrow;
	
	// UPGRADE GUN CONTENT
	public GameObject g1;
	public GameObject g2;
	public GameObject g3;
	public GameObject g4;
	public GameObject health_inc;
	public GameObject power_inc;
	public GameObject power_airstrike;
	public GameObject power_invul;
	public GameObject power_mine;
	public GameObject power_laser;
	public GameObject play_1;
	public GameObject play_2;
	public GameObject next;
	public GameObject previous;
	public GameObject back;
	public GameObject btnUpdate;
	
	public GameObject gunNext;
	private bool upgradedOnce;
	public GameObject upgradeGunBg1;
	public GameObject upgradeGunBg2;
	
	public GameObject upgradepowerBg1;
	public GameObject upgradepowerBg2;
	public GameObject upgradepowerBg3;

	public tk2dUIScrollableArea[] scrollColliders;
	
	public GameObject PlayArrow;
	
	private Vector3 HAND_SCALE = new Vector3(1.2f,1.2f,1.2f);
	
	void OnEnable() 
	{
		Debug.Log("enable");
		if( !PreferenceManager.getStoreTutorialShown() && Constants.isStoreTutorial ) 
		{
			// Clearing the flag at once means a second enable skips the tutorial even before it
			// has been marked shown.
			Constants.isStoreTutorial = false;		
			
			disableColliders();

			bg.SetActive(true);
			welcomeDialog.SetActive(true);

			// Handlers are added only when the tutorial starts; OnDisable removes them every time,
			// and removing a handler that was never added has no effect.
			StoreScript.OnGun1Pressed += gun1pressed;
			StoreScript.OnGun1UpgradePressed += gun1Upgraded;
			StoreScript.OnSpecialsPressed += onNextPressed;
			StoreScript.OnAirstrikePressed += onairstrikePressed;
			StoreScript.OnAirstrikeUpgraded += airstrikeUpgraded;
		}
	}
	
	void OnDisable() {
		StoreScript.OnGun1Pressed -= gun1pressed;
		StoreScript.OnGun1UpgradePressed -= gun1Upgraded;
		StoreScript.OnSpecialsPressed -= onNextPressed;
		StoreScript.OnAirstrikePressed -= onairstrikePressed;
		StoreScript.OnAirstrikeUpgraded -= airstrikeUpgraded;
	}

	//First Panel Actions
	void OnWelcomeContinuePressed() {
		welcomeDialog.SetActive(false);
		upgradeGunDialog.SetActive(true);
	}

	//Second Panel Actions
	void OnUpgradeGuNContinuePressed(){
	  bg.SetActive(false);
		upgradeGunDialog.SetActive(false);
		upgradeGunClickerPanel.SetActive(true);
		enableCollider(g1,true);
		
		//Enable Hand
		gun1Arrow.SetActive(true);
		// setLoopPingPong scales the pointer to HAND_SCALE (1.2) and back, 0.3 s each way, so it
		// pulses until hidden.
		LeanTween.scale(gun1Arrow, HAND_SCALE, 0.3f).setLoopPingPong();
	}
	
	void disableColliders() {
		for( int i = 0; i < scrollColliders.Length; i++ ) {
			scrollColliders[i].enabled = false;
		}
	}
	
	public void enableColliders() {
		for( int i = 0; i < scrollColliders.Length; i++ ) {
			scrollColliders[i].enabled = true;
		}
	}

	void enableCollider(GameObject btn, bool flag) {
	}

	void gun1pressed() {
		enableCollider(g1,false);
		enableCollider(btnUpdate,true);
		
		gun1Arrow.SetActive(false);
		
		// The string keeps growing, so each logged event carries every step tag added before it.
		Constants.storeTutorialString += ":UpgradeGuns";
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.storeTutorialString);

	}
	
	void gun1Upgraded() {
		Constants.storeTutorialString += ":Upgrade";
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.storeTutorialString);

		upgradedOnce = true;
		
		enableCollider(btnUpdate,false);
		
		upgradeGunClickerPanel.SetActive(false);
		
		Debug.Log("gun1 upgrade");
		bg.SetActive(true);
		powerUpgradePanel.SetActive(true);
	}
	
	/// <summary>
	/// Ends the guided steps: hides the upgrade pointer and both power panels, and shows the
	/// complete panel.
	/// </summary>
	void airstrikeUpgraded() {
		Constants.storeTutorialString += ":GernadeUpgrade";
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.storeTutorialString);

		Debug.Log("Call Airstrike upgrade");
		bg.SetActive(true);
		upgradePowerArrow.SetActive(false);
		tutorialCompletePanel.SetActive(true);
		powerUpgradePanel.SetActive(false);
		powerUpgradePanel_Two.SetActive(false);
		// The tutorial is marked shown here, as soon as the airstrike upgrade happens, before the
		// complete panel's continue is pressed.
		PreferenceManager.setStoreTutorialShowin();
	}
	
	void onPowerUpgradeContinuePressed() {
		Constants.storeTutorialString += ":UpgradeSuperPower";
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.storeTutorialString);
	
		powerUpgradePanel.SetActive(false);
		powerUpgradePanel_Two.SetActive(true);
		bg.SetActive(false);

		
		
		enableCollider(next, true);
		
		//Enable Arrow
		nextArrow.SetActive(true);
		LeanTween.scale(nextArrow, HAND_SCALE, 0.3f).setLoopPingPong();

	}
	
	private int nextCounter;
	void onNextPressed() {
		nextArrow.SetActive(false);

		Constants.storeTutorialString += ":Special";
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.storeTutorialString);
		
		upgradepowerBg1.SetActive(false);
		upgradepowerBg2.SetActive(true);
		
		// nextCounter counts the first two presses and then stays at 2.
		if( nextCounter == 0 ) {
			nextCounter++;
		}
		else if (nextCounter == 1){
			nextCounter++;
		}

		// Colider Sitching
		enableCollider(power_airstrike,true);
		
		selectPowerArrow.SetActive(true);
		LeanTween.scale(selectPowerArrow, HAND_SCALE, 0.3f).setLoopPingPong();
	}

	void onairstrikePressed() {
		upgradepowerBg2.SetActive(false);
		upgradepowerBg3.SetActive(true);
		
		selectPowerArrow.SetActive(false);

		enableCollider(btnUpdate,true);

		//Enable Hand
		upgradePowerArrow.SetActive(true);
		LeanTween.scale(upgradePowerArrow, HAND_SCALE, 0.3f).setLoopPingPong();
	}
	
	void onCompleteContinue() {
		Constants.storeTutorialString += ":TutorailComplete";
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.storeTutorialString);
		
		powerUpgradePanel.SetActive(false);
		
		// The scroll areas turned off in OnEnable stay off until this final step.
		enableColliders();
		
		tutorialCompletePanel.SetActive(false);
		
		bg.SetActive(false);

		PlayArrow.SetActive(true);
		PreferenceManager.setStoreTutorialShowin();
		LeanTween.scale(PlayArrow, HAND_SCALE, 0.3f).setLoopPingPong();
	}
	
	void enableDisableCollider(bool flag, BoxCollider col) {
		col.enabled = flag;
	}
}
