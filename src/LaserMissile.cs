/*
 * Fires a pooled missile that flies forward each frame, steers toward a target while gun 3 or 4 is
 * selected, and blows up near it or on contact. OnEnable calls fire, which resets the missile,
 * picks a target and restarts fireRoutine. Contact or closeness calls explode, whose routine shows
 * the blast for blastTime seconds and then recycles the missile. The enabled blast collider marks
 * an exploded missile until the next fire.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class LaserMissile : MonoBehaviour
{
	private int missileType = 1;

	private Vector3 targetPos;

	protected GameObject target;

	public float rotationSpeed;

	public float movementSpeed;

	public float blastTime;

	public MeshRenderer meshRenderer;

	public new BoxCollider collider;

	public ParticleSystem blast;

	public ParticleSystem Thrust;

	private int mLaserLevel;

	private EnemyScript enemy;

	private bool hasExplode;

	public Collider blastCollider;

	private float damage;

	private void Start()
	{
	}

	private void OnEnable()
	{
		fire();
	}

	public void fire()
	{
		blast.Stop();
		setValueDetails();
		target = getTarget();
		// Stopping first keeps a re-fire from running two movement loops at once.
		StopCoroutine("fireRoutine");
		StartCoroutine("fireRoutine");
	}

	private GameObject getTarget()
	{
		// Sorted by name, the last one wins, so of "Enemy1" and "Enemy2" it picks "Enemy2"; with
		// no tagged objects it returns null.
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy").OrderBy(go => go.name).ToArray();
		if (enemies.Length == 0)
		{
			return null;
		}
		return enemies[enemies.Length - 1];
	}

	private void OnTriggerEnter(Collider collider)
	{
		if (!hasExplode)
		{
			hasExplode = true;
			// Turning off its own collider stops further triggers from scheduling more explosions.
			GetComponent<Collider>().enabled = false;
			Invoke("explode", 0.08f);
		}
	}

	private void OnCollisionEnter(Collision collision)
	{
		Debug.Log("collided" + collision.transform.name);
		Thrust.Stop();
		// Repeated collisions may queue several calls, but explode acts only once.
		Invoke("explode", 0.3f);
	}

	public float getDamage()
	{
		return damage;
	}

	private void setValueDetails()
	{
		// A missile back from the pool has exploded: it flies, shows and triggers again.
		hasExplode = false;
		collider.enabled = true;
		meshRenderer.enabled = true;
		Thrust.gameObject.SetActive(true);
		blastCollider.enabled = false;
	}

	private IEnumerator explodeRoutine()
	{
		Methods.playSound(audio);
		// Ending the loop keeps the missile still where the blast plays.
		StopCoroutine("fireRoutine");
		meshRenderer.enabled = false;
		Thrust.Stop();
		Thrust.gameObject.SetActive(false);
		blastCollider.enabled = true;
		Thrust.gameObject.SetActive(false);
		blast.Play();
		yield return new WaitForSeconds(blastTime);
		this.Recycle();
	}

	public void explode()
	{
		// The blast is on from the first explode until the next fire, so a missile explodes once.
		if (!blastCollider.enabled)
		{
			StartCoroutine("explodeRoutine");
		}
	}

	private IEnumerator fireRoutine()
	{
		for(;;)
		{
			yield return new WaitForEndOfFrame();
			// Only a target that has been deactivated is replaced, and running out of enemies ends
			// the flight.
			if (target != null && !target.activeSelf)
			{
				target = getTarget();
				if (target == null)
				{
					explode();
				}
			}
			// Without a steering target, targetPos stays at the missile's own position, so with
			// gun 3 or 4 the distance below is 0 and the missile explodes.
			targetPos = transform.position;
			if ((PreferenceManager.getSelectedGun() == 3 || PreferenceManager.getSelectedGun() == 4) && target != null)
			{
				targetPos = target.transform.position;
				Vector3 newRotation = Quaternion.LookRotation(targetPos - transform.position).eulerAngles;
				// With rotationSpeed 5 and deltaTime 0.02, each frame turns 10% of the remaining
				// angle.
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(newRotation), rotationSpeed * Time.deltaTime);
			}
			if (!hasExplode)
			{
				// With movementSpeed 20 and deltaTime 0.02, this moves 0.4 units a frame.
				transform.position += transform.forward * movementSpeed * Time.deltaTime;
			}
			if (PreferenceManager.getSelectedGun() == 3 || PreferenceManager.getSelectedGun() == 4)
			{
				if (Vector3.Distance(transform.position, targetPos) <= 2f)
				{
					explode();
				}
			}
			yield return Methods._sync(this);
		}
	}

	private void RotateToTargetRotation()
	{
		targetPos = target.transform.position;
		Vector3 newRotation = Quaternion.LookRotation(targetPos - transform.position).eulerAngles;
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(newRotation), rotationSpeed * Time.deltaTime);
		if (Vector3.Distance(transform.position, targetPos) <= 2f)
		{
			explode();
		}
	}
}
