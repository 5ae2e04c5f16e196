using UnityEngine;

public class EnemyCopterScript : EnemyVehicleScript
{
	public AudioSource fireSound;

	public void onCopterSpawn(float pHealth, float pStopDistance, bool pTUnit, Transform exitTransform)
	{
		onSpawn(pHealth, pStopDistance, pTUnit, exitTransform);
		// A copter flies above the NavMesh (EnemyScript.moveToTargetSimple) and opens fire on arrival.
		StopCoroutine("moveToTargetNavMesh");
		self.enabled = false;
		StartCoroutine("moveToTargetSimple");
		showVehicle();

		if (!PreferenceManager.IsEnemey4)
		{
			PreferenceManager.IsEnemey4 = true;
			showNewUnit("Helicopter");
		}
	}

	// Its cannon follows the player with bullets while the copter fights.
	public override void OnStartingFire()
	{
		base.OnStartingFire();
		gun.setFire(firePosition);
	}

	public override void OnGunFired()
	{
		base.OnGunFired();
		if (MuzzleFlash != null)
			animateMuzzle();
		Methods.playSound(fireSound);
	}

	public override void playDeathAnimation()
	{
		StopCoroutine("moveToTargetSimple");
		gun.stopCPUFire();
		if (self != null && self.enabled)
			self.Stop();

		blowUp(20, 24);
		Constants.kill_count_copter++;
	}
}
