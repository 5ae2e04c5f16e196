/*
 * Controls a pooled bomb that falls to the player's height, explodes, and returns to the pool.
 * dropBomb restores the visuals and starts drop, which moves the bomb down each frame. Within half
 * a unit of the target height, drop calls playExplosion, which may damage every enemy, swaps the
 * mesh for particles and starts recycleBomb, which recycles the bomb 1.5 seconds later.
 */
using UnityEngine;
using System.Collections;

public class AirStrikeBomb : MonoBehaviour {

	public ParticleEmitter particles; 
	private float playerY;
	private float diff;
	private const float RECYCLE_TIME = 1.5f;
	private float speed = 30f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Restores the visible state before reuse: mesh shown, and the particles and their collider
	/// off until the explosion.
	/// </summary>
	void onSpawn() { 
		renderer.enabled = true; 
		particles.emit = false;
		particles.collider.enabled = false; 
	}

	public void dropBomb(float pY) 
	{  
		onSpawn(); 
		playerY = pY;
		StartCoroutine("drop");
	}

	IEnumerator drop() 
	{
		while(true) 
		{
			yield return new WaitForEndOfFrame();
			diff = Mathf.Abs(transform.position.y - playerY);   
			transform.Translate(0,-(speed*Time.deltaTime),0);
			if(diff <= 0.5f) { 
				StopCoroutine("drop"); 
				playExplosion();
			}
			yield return Methods._sync(this);
		} 
	}

	void KillEnemies()
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");   
		int size = enemies.Length;
		 
		Debug.Log("SIZE::::::::::::::"+size);
		for(int i=0; i<size; i++) 
		{
			EnemyScript enemy = enemies[i].GetComponent<EnemyScript>();
			// Invulnerability is cleared first so that the 1000 damage applies to every enemy
			// found.
			enemy.Invulnerable = false;
			enemy.setDamage(1000f); 

		}
	}

	void playExplosion() 
	{
		// Enemies are damaged only when the tutorial flag is false; sound and particles play
		// either way.
		if(PreferenceManager.getGameTutorialShowin() == false)
			KillEnemies ();
		Methods.playSound(audio);
		renderer.enabled = false;
		particles.collider.enabled = true; 
		particles.emit = true; 
		StartCoroutine("recycleBomb");
	}

	IEnumerator recycleBomb() 
	{
		yield return new WaitForSeconds(RECYCLE_TIME);
		this.Recycle();
	}

 
}
