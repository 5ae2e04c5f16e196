using UnityEngine;
using System.Collections.Generic;

public class Level1 : MonoBehaviour
{
	// The enemies placed in the level (the tutorial's); the spawner brings the others.
	public GameObject[] enemies;

	// The units set on, until each goes back to its pool: spawned again, a unit attacks anew.
	private readonly List<EnemyScript> attacking = new List<EnemyScript>();

	void Start()
	{
		for (int i = 0; i < enemies.Length; i++)
		{
			enemies[i].GetComponent<EnemyScript>().onSpawn();
		}
	}

	void Update()
	{
		for (int i = attacking.Count - 1; i >= 0; i--)
		{
			if (!attacking[i].gameObject.activeInHierarchy)
			{
				attacking[i].isFireStarted = false;
				attacking.RemoveAt(i);
			}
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
				attacking.Add(enemy);
				enemy.startFiring();
			}
		}
	}
}
