/*
 * An enemy foot soldier that spawns running, with its marker arrow shown or hidden. When its
 * attack starts it switches to a firing pose. On death it hides the arrow, stops its random
 * movement, runs the base death handling and then plays its death pose. It also adds to the kill
 * counters and a random 5 to 8 bonus, and logs an analytics event while the tutorial preference is
 * set.
 */
using UnityEngine;

public class EnemyTerroristScript : EnemyScript
{
	public GameObject arrow;

	// Follows the base onSpawn; showArrow marks the unit (tutorial spawns).
	public void onSpawn(bool showArrow)
	{
		isEnemyDied = false;
		if (arrow != null)
			arrow.SetActive(showArrow);
		if (anim != null)
			anim.setAnimState(SoldierAnimScript.A_RUN);
	}

	public override void OnStartingFire()
	{
		base.OnStartingFire();
		if (anim != null)
			anim.setAnimState(SoldierAnimScript.A_FIRE_POSE);
	}

	public override void playDeathAnimation()
	{
		isEnemyDied = true;
		if (arrow != null)
			arrow.SetActive(false);
		if (GetComponent<EnemyRandomMovements>() != null)
			GetComponent<EnemyRandomMovements>().enabled = false;
		if (self != null && self.enabled)
			self.Stop();

		base.playDeathAnimation();
		if (anim != null)
			anim.setAnimState(SoldierAnimScript.A_DIE_IDLE);

		// Each terrorist kill counts twice: once as a terrorist and once as a soldier.
		Constants.kill_count_terrorist++;
		Constants.kill_count_soldier++;
		Constants.killBonus += Methods.getRandomNumber(5, 8);
		Constants.total_kill++;
		if (PreferenceManager.getGameTutorialShowin())
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Level" + PreferenceManager.getSelectedLevelNumber() + ":Enemy" + Constants.total_kill);
		}
	}
}
