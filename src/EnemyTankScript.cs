/*
 * Enemy tank: spawns with the shared vehicle setup, starts its turret when firing mode begins,
 * flashes and sounds on each shot, and on death stops turret and agent, then explodes.
 */
using UnityEngine;

public class EnemyTankScript : EnemyVehicleScript
{
	public AudioSource fireSound;

	public void onTankSpawn(float pHealth, float pStopDistance, bool pTUnit, Transform exitTransform)
	{
		onSpawn(pHealth, pStopDistance, pTUnit, exitTransform);
		showVehicle();

		if (!PreferenceManager.IsEnemey5)
		{
			PreferenceManager.IsEnemey5 = true;
			showNewUnit("Tank");
		}
	}

	// Its turret (WeaponScript) shells the player alongside the hits.
	public override void StartFiringMode()
	{
		base.StartFiringMode();
		weapon.startFiring();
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
		// The turret stops before blowUp, ending its shots at the player.
		weapon.stopFiring();
		if (self != null && self.enabled)
			self.Stop();

		blowUp(25, 28);
		Constants.kill_count_tank++;
	}
}
