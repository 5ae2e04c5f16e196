using UnityEngine;

// Shows the HUD arrow on the side where living enemies are out of view.
public class UnitDirectionScript : MonoBehaviour
{
	public GameObject leftArrow, rightArrow;

	void Update()
	{
		bool left = false, right = false;
		GameObject[] enemies = GameObject.FindGameObjectsWithTag(Constants.T_ENEMY);

		for (int i = 0; i < enemies.Length; i++)
		{
			EnemyScript enemy = enemies[i].GetComponent<EnemyScript>();
			if (enemy == null || enemy.health <= 0)
				continue;

			Vector3 screenPos = Camera.main.WorldToScreenPoint(enemies[i].transform.position);
			if (screenPos.z > 0 && screenPos.x >= 0 && screenPos.x <= Screen.width)
				continue;

			int direction = Methods.GetNewUnitDirection(enemies[i].transform);
			left |= direction == 1;
			right |= direction == 2;
		}

		leftArrow.SetActive(left);
		rightArrow.SetActive(right);
	}
}
