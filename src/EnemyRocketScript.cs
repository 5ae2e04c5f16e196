/*
 * Pooled enemy rocket. It flies either straight at the player's launch position or homes in on the
 * player, and it explodes after RECYCLE_TIME seconds or, when homing, within 2 units of the
 * player. Exploding stops both flight routines, hides the mesh, plays the blast for blastTime
 * seconds, then returns the rocket with Recycle.
 */
using UnityEngine;
using System.Collections;

public class EnemyRocketScript : MonoBehaviour {
	private const float RECYCLE_TIME = 10f;

	protected GameObject player;
	public float rotationSpeed;
	public float movementSpeed;
	public float blastTime;
	
	public MeshRenderer meshRenderer;
	public ParticleSystem blast;
	public ParticleSystem thrust;
	
	private float damage;
	
	/// <summary>
	/// Undoes what explodeRoutine changed, so a rocket fired again shows its mesh and thrust and
	/// not the old blast.
	/// </summary>
	void reset()
	{
		thrust.Play();
		blast.Stop();
		meshRenderer.enabled = true;
		blast.gameObject.SetActive(false);
	} 
	
	public float getDamage()
	{
		return damage;
	}
	
	public void followFire(float pDamage)
	{
		damage = pDamage;
		reset();
		
		if( null == player )
		{
			player = Methods.getPlayer();
		}
		StartCoroutine("followFireRoutine");
	}
	
	public void straightFire(float pDamage)
	{
		damage = pDamage;
		reset();
		
		if( null == player )
		{
			player = Methods.getPlayer();
		}
		StartCoroutine("straightFireRoutine");
	}
	
	IEnumerator explodeRoutine()
	{
		StopCoroutine("followFireRoutine");
		StopCoroutine("straightFireRoutine");
		
		meshRenderer.enabled = false;
		blast.gameObject.SetActive(true);
		blast.Play();
		thrust.Stop();
		
		yield return new WaitForSeconds(blastTime);
		blast.Stop();
		
		// Cancels the timed explode still pending after an early hit, so it cannot fire once this
		// explosion has already recycled the rocket.
		CancelInvoke("explode");
		this.Recycle();
	}
	
	public void explode() 
	{
		Methods.playSound(audio);
		StartCoroutine("explodeRoutine");

	}

	IEnumerator straightFireRoutine()
	{
		transform.LookAt(player.transform.position);
		Invoke("explode", RECYCLE_TIME);
		while( true ) 
		{
			yield return new WaitForEndOfFrame();
			transform.position += transform.forward * movementSpeed * Time.deltaTime;	
			yield return null;
		}
	}
	void recycleSelf()
	{
		this.Recycle();
	}
	IEnumerator followFireRoutine()
	{
		Invoke("explode", RECYCLE_TIME);
		while( true )
		{
			yield return new WaitForEndOfFrame();
			Vector3 targetPos = player.transform.position;
			Vector3 newRotation = Quaternion.LookRotation(targetPos - transform.position).eulerAngles;
			// Slerp turns the nose only part of the way each frame: with rotationSpeed 2 at 60
			// fps, it covers about 1/30 of the remaining angle.
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(newRotation), rotationSpeed * Time.deltaTime);	
			transform.position += transform.forward * movementSpeed * Time.deltaTime;	
			if( Vector3.Distance(transform.position, targetPos) <= 2f )
			{
				explode();
			}
			yield return null;
		}
	}
}
