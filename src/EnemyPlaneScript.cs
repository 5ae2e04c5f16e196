using UnityEngine;

public class EnemyPlaneScript : EnemyScript
{
	public GameObject model;
	public GameObject blastAnimObject;
	public ParticleSystem particles;
	public AudioSource explosionSound;

	// A plane leaves the NavMesh and flies passes at the player (EnemyScript.planeStraightRoutine).
	public void onPlaneSpawn(float pHealth, float pStopDistance, bool pTUnit, Transform exitTransform)
	{
		base.onSpawn(pHealth, pStopDistance, pTUnit, exitTransform);
		isEnemyDied = false;
		StopCoroutine("moveToTargetNavMesh");
		self.enabled = false;
		Methods.playParticles(particles, false);
		model.SetActive(true);
		blastAnimObject.SetActive(false);
		Methods.playSound(vehicleMoveSound, true);
		StartCoroutine("planeStraightRoutine");

		if (!PreferenceManager.IsEnemey6)
		{
			PreferenceManager.IsEnemey6 = true;
			Constants.NEW_UNIT_NAME = "Plane";
			Constants.NEW_UNIT_DIRECTION = Methods.GetNewUnitDirection(transform);
			Methods.getHud().onNewUnitSpawn();
		}
	}

	public override void playDeathAnimation()
	{
		isEnemyDied = true;
		StopCoroutine("planeStraightRoutine");
		Methods.stopSound(vehicleMoveSound);

		base.playDeathAnimation();
		Methods.playSound(explosionSound);
		Methods.playParticles(particles, true);
		model.SetActive(false);
		blastAnimObject.SetActive(true);

		Constants.kill_count_plane++;
		Constants.killBonus += Methods.getRandomNumber(20, 24);
		Constants.total_kill++;
		if (PreferenceManager.getGameTutorialShowin())
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Level" + PreferenceManager.getSelectedLevelNumber() + ":Enemy" + Constants.total_kill);
		}
	}
}
