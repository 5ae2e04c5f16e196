using UnityEngine;

public class Level1 : MonoBehaviour
{
	// The enemies placed in the level; they wait until the player's first shot.
	public GameObject[] enemies;

	void Start()
	{
		LMC.g_enemyUnitsRemaining = enemies.Length;
		for (int i = 0; i < enemies.Length; i++)
		{
			enemies[i].GetComponent<EnemyScript>().onSpawn();
		}
	}

	// Called after every shot; each living enemy starts its attack once.
	public void startEnemyAttack()
	{
		for (int i = 0; i < enemies.Length; i++)
		{
			EnemyScript enemy = enemies[i].GetComponent<EnemyScript>();
			if (enemies[i].activeInHierarchy && enemy.health > 0 && !enemy.isFireStarted)
			{
				enemy.isFireStarted = true;
				enemy.startFiring();
			}
		}
	}
}
