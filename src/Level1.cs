using UnityEngine;

public class Level1 : MonoBehaviour
{
	// The enemies placed in the level (the tutorial's); the spawner brings the others.
	public GameObject[] enemies;

	void Start()
	{
		for (int i = 0; i < enemies.Length; i++)
		{
			enemies[i].GetComponent<EnemyScript>().onSpawn();
		}
	}

	// Called after every shot; each living enemy in the level, placed or spawned, starts its attack once.
	public void startEnemyAttack()
	{
		foreach (GameObject unit in GameObject.FindGameObjectsWithTag(Constants.T_ENEMY))
		{
			EnemyScript enemy = unit.GetComponent<EnemyScript>();
			if (enemy.health > 0 && !enemy.isFireStarted)
			{
				enemy.isFireStarted = true;
				enemy.startFiring();
			}
		}
	}
}
