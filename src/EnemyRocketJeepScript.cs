using UnityEngine;

public class EnemyRocketJeepScript : EnemyScript
{
	public GameObject model;
	public GameObject blastAnimObject;
	public ParticleSystem particles;
	public AudioSource fireSound;
	public AudioSource explosionSound;

	public void onRocketJeepSpawn(float pHealth, float pStopDistance, bool pTUnit, Transform exitTransform)
	{
		base.onSpawn(pHealth, pStopDistance, pTUnit, exitTransform);
		isEnemyDied = false;
		Methods.playParticles(particles, false);
		model.SetActive(true);
		blastAnimObject.SetActive(false);
		Methods.playSound(vehicleMoveSound, true);

		if (!PreferenceManager.IsEnemey3)
		{
			PreferenceManager.IsEnemey3 = true;
			Constants.NEW_UNIT_NAME = "Rocket Jeep";
			Constants.NEW_UNIT_DIRECTION = Methods.GetNewUnitDirection(transform);
			Methods.getHud().onNewUnitSpawn();
		}
	}

	// Each shot launches a rocket at the player from the launcher.
	public override void OnGunFired()
	{
		base.OnGunFired();
		Methods.playSound(fireSound);
		Vector3 firePos = firePosition == null ? transform.position : firePosition.position;
		PoolHandler.Instance.getEnemyRocket(firePos).followFire(fireDamage);
	}

	public override void playDeathAnimation()
	{
		isEnemyDied = true;
		Methods.stopSound(vehicleMoveSound);
		if (self != null && self.enabled)
			self.Stop();
		if (GetComponent<EnemyRandomMovements>() != null)
			GetComponent<EnemyRandomMovements>().enabled = false;

		base.playDeathAnimation();
		Methods.playSound(explosionSound);
		Methods.playParticles(particles, true);
		model.SetActive(false);
		blastAnimObject.SetActive(true);

		Constants.kill_count_rocketjeep++;
		Constants.killBonus += Methods.getRandomNumber(25, 28);
		Constants.total_kill++;
		if (PreferenceManager.getGameTutorialShowin())
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Level" + PreferenceManager.getSelectedLevelNumber() + ":Enemy" + Constants.total_kill);
		}
	}
}
