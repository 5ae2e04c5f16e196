using UnityEngine;

// What the tank, rocket jeep, copter and plane share: a model that blows up into a wreck.
public class EnemyVehicleScript : EnemyScript
{
	public GameObject model;
	public GameObject blastAnimObject;
	public ParticleSystem particles;
	public AudioSource explosionSound;

	// The whole vehicle, its engine running.
	protected void showVehicle()
	{
		isEnemyDied = false;
		Methods.playParticles(particles, false);
		model.SetActive(true);
		blastAnimObject.SetActive(false);
		Methods.playSound(vehicleMoveSound, true);
	}

	// The first of its kind opens the new-unit dialog.
	protected void showNewUnit(string unitName)
	{
		Constants.NEW_UNIT_NAME = unitName;
		Constants.NEW_UNIT_DIRECTION = Methods.GetNewUnitDirection(transform);
		Methods.getHud().onNewUnitSpawn();
	}

	// The wreck: engine off, explosion, and the kill counted with its bonus.
	protected void blowUp(int minBonus, int maxBonus)
	{
		isEnemyDied = true;
		Methods.stopSound(vehicleMoveSound);
		base.playDeathAnimation();
		Methods.playSound(explosionSound);
		Methods.playParticles(particles, true);
		model.SetActive(false);
		blastAnimObject.SetActive(true);

		Constants.killBonus += Methods.getRandomNumber(minBonus, maxBonus);
		Constants.total_kill++;
		if (PreferenceManager.getGameTutorialShowin())
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Level" + PreferenceManager.getSelectedLevelNumber() + ":Enemy" + Constants.total_kill);
		}
	}
}
