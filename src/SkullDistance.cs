/*
 * Shows an edge-of-screen marker toward an enemy that no camera is currently rendering.
 * launchSkull stores the player, the enemy and its renderer. If the HUD is active, it also starts
 * a per-frame loop. The loop hides the marker while the enemy is visible; otherwise it pins the
 * marker to the left or right edge, on the enemy's side in the player's local space.
 */
using UnityEngine;
using System.Collections;

public class SkullDistance : MonoBehaviour {


	private const float LEFT_X = -290f;
	private const float RIGHT_X = 290f;

	public tk2dSprite skull;
	public GameObject HudItems;


	private Transform enemy;
	private Transform player;

	private Renderer enemyRenderer;

	private bool canProcess = false;
	
	
	public void launchSkull(Transform pt, Transform et, Renderer er) 
	{
		player = pt;
		enemy = et;
		enemyRenderer = er;
	
		// Zero scale hides the marker until the loop places it.
		transform.localScale = Vector3.zero;

		if ( HudItems.activeSelf )
			StartCoroutine ("skillRoutine");
	}

	IEnumerator skillRoutine()
	{
		while (true) {

			if(!enemyRenderer.isVisible)
			{
				float dir = getDirection();

				if(dir == -1f)
				{
					setLeft();
				}
				else
				{
					setRight();
				}
			}
			else
			{
				transform.localScale = Vector3.zero;
			}

			yield return null;
		}
	}

	float getDirection() 
	{
		// A negative x in the player's local space means the enemy is to the player's left.
		if (player.InverseTransformPoint (enemy.position).x < 0)
		{
			return -1f;
		} 
		
		return 1f;
	}

	void setLeft() 
	{
		Vector3 newPos = transform.localPosition;
		
		transform.localPosition = new Vector3 (LEFT_X, newPos.y, newPos.z);
		// A negative x scale mirrors the sprite so that it faces left.
		transform.localScale = new Vector3 (-1f, 1f, 1f);
	}

	void setRight() 
	{
		Vector3 newPos = transform.localPosition;
		
		transform.localPosition = new Vector3 (RIGHT_X, newPos.y, newPos.z);
		transform.localScale = new Vector3 (1f, 1f, 1f);
	}
}
