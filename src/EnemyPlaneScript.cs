/*
 * Enemy plane: on spawn it runs the shared vehicle setup, leaves NavMesh steering for the
 * straight-pass coroutine, and on death stops that coroutine and explodes.
 */
using UnityEngine;

public class EnemyPlaneScript : EnemyVehicleScript
{
	// A plane leaves the NavMesh and flies passes at the player (EnemyScript.planeStraightRoutine).
	public void onPlaneSpawn(float pHealth, float pStopDistance, bool pTUnit, Transform exitTransform)
	{
		onSpawn(pHealth, pStopDistance, pTUnit, exitTransform);
		StopCoroutine("moveToTargetNavMesh");
		self.enabled = false;
		showVehicle();
		StartCoroutine("planeStraightRoutine");

		// The flag is set before showNewUnit, so the Plane introduction shows only while IsEnemey6
		// is unset.
		if (!PreferenceManager.IsEnemey6)
		{
			PreferenceManager.IsEnemey6 = true;
			showNewUnit("Plane");
		}
	}

	public override void playDeathAnimation()
	{
		StopCoroutine("planeStraightRoutine");

		blowUp(20, 24);
		Constants.kill_count_plane++;
	}
}
