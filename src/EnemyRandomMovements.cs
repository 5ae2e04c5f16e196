using UnityEngine;

// Walks the unit's NavMeshAgent to random points around where it stands until the battle starts,
// then sends it running to its EnemyScript.enemyTarget.
public class EnemyRandomMovements : MonoBehaviour
{
	public float patrolRadius = 4f;
	public float patrolSpeed = 1.5f;
	public float runSpeed = 4f;

	private NavMeshAgent agent;
	private Vector3 origin;
	private bool isPatrolling;

	void OnEnable()
	{
		agent = GetComponent<NavMeshAgent>();
		origin = transform.position;
		isPatrolling = true;
	}

	void Update()
	{
		if (!isPatrolling || agent == null || !agent.enabled)
			return;

		if (agent.remainingDistance <= agent.stoppingDistance + 0.5f)
		{
			agent.speed = patrolSpeed;
			agent.destination = origin + new Vector3(Random.Range(-patrolRadius, patrolRadius), 0, Random.Range(-patrolRadius, patrolRadius));
		}
	}

	public void StopPetrolingAndRunToTargetPosition()
	{
		isPatrolling = false;
		EnemyScript enemy = GetComponent<EnemyScript>();
		if (agent == null || enemy == null || enemy.enemyTarget == null)
			return;

		agent.enabled = true;
		agent.speed = runSpeed;
		agent.destination = enemy.enemyTarget.position;
	}
}
