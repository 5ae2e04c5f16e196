using UnityEngine;

public class EnemyCopterScript : EnemyScript
{
	public GameObject model;
	public GameObject blastAnimObject;
	public ParticleSystem particles;
	public AudioSource fireSound;
	public AudioSource explosionSound;

	public void onCopterSpawn(float pHealth, float pStopDistance, bool pTUnit, Transform exitTransform)
	{
		base.onSpawn(pHealth, pStopDistance, pTUnit, exitTransform);
		isEnemyDied = false;
		// A copter flies above the NavMesh (EnemyScript.moveToTargetSimple) and opens fire on arrival.
		StopCoroutine("moveToTargetNavMesh");
		self.enabled = false;
		StartCoroutine("moveToTargetSimple");
		Methods.playParticles(particles, false);
		model.SetActive(true);
		blastAnimObject.SetActive(false);
		Methods.playSound(vehicleMoveSound, true);

		if (!PreferenceManager.IsEnemey4)
		{
			PreferenceManager.IsEnemey4 = true;
			Constants.NEW_UNIT_NAME = "Helicopter";
			Constants.NEW_UNIT_DIRECTION = Methods.GetNewUnitDirection(transform);
			Methods.getHud().onNewUnitSpawn();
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
		isEnemyDied = true;
		StopCoroutine("moveToTargetSimple");
		gun.stopCPUFire();
		Methods.stopSound(vehicleMoveSound);
		if (self != null && self.enabled)
			self.Stop();

		base.playDeathAnimation();
		Methods.playSound(explosionSound);
		Methods.playParticles(particles, true);
		model.SetActive(false);
		blastAnimObject.SetActive(true);

		Constants.kill_count_copter++;
		Constants.killBonus += Methods.getRandomNumber(20, 24);
		Constants.total_kill++;
		if (PreferenceManager.getGameTutorialShowin())
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Level" + PreferenceManager.getSelectedLevelNumber() + ":Enemy" + Constants.total_kill);
		}
	}
}
