/*
 * Enemy rocket jeep: spawns with the shared vehicle setup, fires a pooled following rocket at the
 * player on each shot, and on death stops its agent and patrol, then explodes.
 */
using UnityEngine;

public class EnemyRocketJeepScript : EnemyVehicleScript
{
	public AudioSource fireSound;

	public void onRocketJeepSpawn(float pHealth, float pStopDistance, bool pTUnit, Transform exitTransform)
	{
		onSpawn(pHealth, pStopDistance, pTUnit, exitTransform);
		showVehicle();

		if (!PreferenceManager.IsEnemey3)
		{
			PreferenceManager.IsEnemey3 = true;
			showNewUnit("Rocket Jeep");
		}
	}

	// Each shot launches a rocket at the player from the launcher.
	public override void OnGunFired()
	{
		base.OnGunFired();
		Methods.playSound(fireSound);
		// Without a fire position the rocket leaves from the jeep's own position.
		Vector3 firePos = firePosition == null ? transform.position : firePosition.position;
		PoolHandler.Instance.getEnemyRocket(firePos).followFire(fireDamage);
	}

	public override void playDeathAnimation()
	{
		if (self != null && self.enabled)
			self.Stop();
		// Patrol is turned off so it stops setting new destinations after death.
		if (GetComponent<EnemyRandomMovements>() != null)
			GetComponent<EnemyRandomMovements>().enabled = false;

		blowUp(25, 28);
		Constants.kill_count_rocketjeep++;
	}
}
