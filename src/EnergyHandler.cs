/*
 * Keeps a 0–100 energy value that refills with real time, both while the game runs and while it is
 * away. Pausing or quitting stores the clock and the energy in preferences. Resuming reads the
 * stored clock, adds energy for the seconds away, and stores the clock again. Update adds energy
 * every frame from real elapsed time, and each level takes 15 through consumeEnergyForLevel.
 */
using UnityEngine;
using System;

public class EnergyHandler : MonoBehaviour
{

	public const float MAX_ENERGY = 100;
	public const float ENERGY_PER_LEVEL = 15f;
	public const float TIME_PER_ONE_ENERGY = 30f; // 50 min -> full energy
	public static float REMAINING_TIME_IN_SECONDS = 0;

	public static EnergyHandler Instance { get; private set;}

	private DateTime currentDate;
	private DateTime oldDate;
	private float prevSecElapsed = 0;
	/// <summary>
	/// A full refill takes 3000 seconds, which equals TIME_PER_ONE_ENERGY times MAX_ENERGY (30 ×
	/// 100).
	/// </summary>
	private float MAX_SEC_TO_REFILL_ENERGY = 3000f;

	private float dtEstimated;
	private float previousRealTime;
	private float currentEnergy;

	void Awake(){
		Instance = this;
		previousRealTime = Time.realtimeSinceStartup;
		// Runs the resume path once at startup, so energy earned while the game was closed is
		// applied before the first Update.
		OnApplicationPause (false);
	}

	// A scene change hands the energy and its time mark to the next scene's handler.
	void OnDestroy(){
		OnApplicationPause (true);
	}

	public static EnergyHandler GetInstance(){
		if (Instance == null) {
			Instance = new GameObject ("EnergyHandler").AddComponent<EnergyHandler> ();
		}
		return Instance;
	}

	void OnApplicationQuit(){
		saveTime ();
		saveEnergy ();
	}

	void OnApplicationPause(bool pauseStatus){
		if (pauseStatus) {
			saveTime();
			saveEnergy();
		}else{
			readStartingTime ();
			setStartingEnergy ();
			saveTime ();
		}
	}
	
	void Update(){
		// realtimeSinceStartup is not affected by Time.timeScale, so refill goes on while scaled
		// time is stopped.
		dtEstimated = Time.realtimeSinceStartup - previousRealTime;
		previousRealTime = Time.realtimeSinceStartup;
		// Example: 30 real seconds add 30 / 3000 × 100 = 1 energy.
		currentEnergy += dtEstimated / MAX_SEC_TO_REFILL_ENERGY * MAX_ENERGY;
		currentEnergy = currentEnergy >= MAX_ENERGY ? MAX_ENERGY : currentEnergy;
		// Example: at 85 energy the remaining time is 15 × 30 = 450 seconds.
		REMAINING_TIME_IN_SECONDS = (MAX_ENERGY - currentEnergy) * TIME_PER_ONE_ENERGY;

	}

	void setStartingEnergy(){
		float regainedEnergy = 0;
		// Example: 600 seconds away gives 600 / 3000 × 100 = 20 energy, and 3000 seconds or more
		// fills the bar outright.
		if (prevSecElapsed >= MAX_SEC_TO_REFILL_ENERGY) {
			regainedEnergy = MAX_ENERGY;
		} else {
			regainedEnergy = prevSecElapsed / MAX_SEC_TO_REFILL_ENERGY * MAX_ENERGY;
		}
		float energy = PreferenceManager.getEnergy ();
		energy += regainedEnergy;
		energy = energy >= MAX_ENERGY ? MAX_ENERGY : energy;
		PreferenceManager.setEnergy (energy);
		currentEnergy = energy;
	}

	public void fillFullEnergy(){
		currentEnergy = MAX_ENERGY;
		PreferenceManager.setEnergy(currentEnergy);
	}

	public void saveEnergy(){
		PreferenceManager.setEnergy (currentEnergy);
	}

	public void consumeEnergyForLevel(){
		currentEnergy -= ENERGY_PER_LEVEL;
		PreferenceManager.setEnergy (currentEnergy);
	}

	public bool isEnergyAvailable(){
		return currentEnergy >= ENERGY_PER_LEVEL;
	}

	public float getEnergyInPercent(){
		return currentEnergy / MAX_ENERGY;
	}

	private void readStartingTime(){
		currentDate = DateTime.Now;
		// With no stored time the default is now, so the first launch counts zero seconds away.
		DateTime oldDate = DateTime.FromBinary (Convert.ToInt64 (PlayerPrefs.GetString ("sysString", DateTime.Now.ToBinary ().ToString ())));
		TimeSpan difference = currentDate.Subtract (oldDate);
		prevSecElapsed = (float)difference.TotalSeconds;
	}

	private void saveTime(){
		PlayerPrefs.SetString ("sysString", DateTime.Now.ToBinary ().ToString ());
	}
}
