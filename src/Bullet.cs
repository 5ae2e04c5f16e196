using UnityEngine;

// A pooled projectile: flies straight (or after a target) at shootSpeed, damages the enemy or the
// player it hits, leaves an explosion and returns to the pool.
public class Bullet : MonoBehaviour
{
	public Explosion explosionPrefab;
	public float shootSpeed = 10f;

	private bool isPlayerBullet = true;
	private float damage = Constants.WeaponDamage.DEFAULT;
	private GameObject target;
	private float hitTolerance;
	private bool hasExploded;

	// Every spawn starts a straight shot.
	void OnEnable()
	{
		fire();
	}

	public void onSpawn(bool pIsPlayerBullet, float pDamage)
	{
		isPlayerBullet = pIsPlayerBullet;
		damage = pDamage;
	}

	public void fire()
	{
		target = null;
		hasExploded = false;
	}

	public void startFollowShot(GameObject pTarget, float pSpeed, float pTolerance)
	{
		fire();
		target = pTarget;
		shootSpeed = pSpeed;
		hitTolerance = pTolerance;
	}

	void Update()
	{
		if (hasExploded)
			return;

		if (target != null && target.activeInHierarchy)
		{
			Vector3 toTarget = target.transform.position - transform.position;
			if (toTarget.magnitude <= hitTolerance)
			{
				hit(target);
				return;
			}
			transform.rotation = Quaternion.LookRotation(toTarget);
		}
		transform.position += transform.forward * shootSpeed * Time.deltaTime;
	}

	void OnTriggerEnter(Collider other)
	{
		if (!hasExploded)
			hit(other.gameObject);
	}

	void hit(GameObject other)
	{
		EnemyScript enemy = other.GetComponent<EnemyScript>();
		PlayerScript player = other.GetComponent<PlayerScript>();

		// A shot passes through its own side.
		if (isPlayerBullet ? player != null : enemy != null)
			return;

		if (enemy != null)
			enemy.setDamage(damage);
		else if (player != null)
			player.setDamage(damage, false);
		explode();
	}

	void explode()
	{
		hasExploded = true;
		if (explosionPrefab != null)
			explosionPrefab.Spawn(transform.position, Quaternion.identity);
		this.Recycle();
	}
}
