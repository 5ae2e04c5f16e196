using UnityEngine;

public class EnemyTankScript : EnemyScript
{
	public GameObject model;
	public GameObject blastAnimObject;
	public ParticleSystem particles;
	public AudioSource fireSound;
	public AudioSource explosionSound;

	public void onTankSpawn(float pHealth, float pStopDistance, bool pTUnit, Transform exitTransform)
	{
		base.onSpawn(pHealth, pStopDistance, pTUnit, exitTransform);
		isEnemyDied = false;
		Methods.playParticles(particles, false);
		model.SetActive(true);
		blastAnimObject.SetActive(false);
		Methods.playSound(vehicleMoveSound, true);

		if (!PreferenceManager.IsEnemey5)
		{
			PreferenceManager.IsEnemey5 = true;
			Constants.NEW_UNIT_NAME = "Tank";
			Constants.NEW_UNIT_DIRECTION = Methods.GetNewUnitDirection(transform);
			Methods.getHud().onNewUnitSpawn();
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
		isEnemyDied = true;
		weapon.stopFiring();
		Methods.stopSound(vehicleMoveSound);
		if (self != null && self.enabled)
			self.Stop();

		base.playDeathAnimation();
		Methods.playSound(explosionSound);
		Methods.playParticles(particles, true);
		model.SetActive(false);
		blastAnimObject.SetActive(true);

		Constants.kill_count_tank++;
		Constants.killBonus += Methods.getRandomNumber(25, 28);
		Constants.total_kill++;
		if (PreferenceManager.getGameTutorialShowin())
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Level" + PreferenceManager.getSelectedLevelNumber() + ":Enemy" + Constants.total_kill);
		}
	}
}
