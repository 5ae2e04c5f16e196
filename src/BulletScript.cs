/*
 * Projectile that removes itself on its first collision or three seconds after Start, spawning the
 * explosion prefab where it hit.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {
	public GameObject explosionParticle;
	public float damage = 1f;
	private float timeOut = 3f;
	
	// Use this for initialization
	void Start () {
		Invoke( "KillObject", timeOut );
	}

	void OnCollisionEnter (Collision target)
	{
		// The first contact sets both where the explosion appears and its orientation: its up axis
		// is turned to match the surface normal.
		ContactPoint contact = target.contacts[0];
		Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
		Instantiate(explosionParticle, contact.point, rotation);
		KillObject();
	}
	
	void KillObject() 
	{
		ParticleEmitter par = gameObject.GetComponentInChildren<ParticleEmitter>();
		if (null != par) 
		{
			par.emit = false;
		}
		ParticleAnimator partDestroy = gameObject.GetComponentInChildren<ParticleAnimator>();
		if (null != partDestroy)
		{
			partDestroy.autodestruct = true;
		}
		Destroy(gameObject);
	}
	
}
