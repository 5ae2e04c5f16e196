/*
 * Spawns pooled bullets from a stored transform, either straight or homing on a target. setFire
 * stores that transform; for the player it starts Fire by name, and for CPU shooters it starts
 * continuousFire, which fires every rateOfFire seconds until stopCPUFire. Player cannons read
 * their bullet damage from the saved attack value of the selected gun.
 */
using UnityEngine;
using System.Collections;

public class Canon : MonoBehaviour {

	public Bullet bulletPrefab; 
	public Constants.Bullet_Pattern mBulletPattern;
	public bool isTriggerOn;
	private Transform BulletTransform;
	public float mBulletDamage;


	public bool isFiredByPlayer = true;
	public float rateOfFire = .25f;
	public float angleOfFire = 90;
	public int numberOfBullets = 2;
	public float bulletSpeed = 10;
	public float startDelay = 1f;
	public float followShotTolerance = 2;

	public bool isPlayerBullet = true;
	private bool isFiring; 
 
	void Start () 
	{
		if(isFiredByPlayer )
		{
			setBulletDmaage(); 
		}

		if(isTriggerOn)
			triggerOn(); 
 
		ObjectPool.CreatePool(bulletPrefab);
	}

	void Update () {
	
	}

	public void triggerOn() 
	{
		isTriggerOn = true; 
		if(!isFiring) 
		{ 
			isFiring = true;	
		} 
	}

	public void triggerOff()
	{
		isTriggerOn = false;
	}

	public void setFire(Transform posTransform) {
		BulletTransform = posTransform;
		if(isFiredByPlayer) 
		{
			StartCoroutine("Fire",startDelay);
		}else { 
			StartCoroutine("continuousFire",startDelay);
		}
	}

	public void stopCPUFire()
	{
		StopCoroutine("continuousFire");
	}

	void Fire() 
	{
		// Inactive cannons skip firing, so a running CPU loop spawns nothing while the object is
		// hidden.
		if(!gameObject.activeSelf)
			return;

		switch(mBulletPattern)
		{
		case Constants.Bullet_Pattern.STRAIGHT:
			straightFire();
		break;
		case Constants.Bullet_Pattern.FOLLOW:
			followFire();
		break;
		}

		// isFiring is cleared only when the trigger is off, and triggerOn sets it only while it is
		// clear.
		if(!isTriggerOn) 
		{
			isFiring = false;
		}
	}

	IEnumerator continuousFire() {
		while(true) 
		  {
			     Fire();
				    yield return new WaitForSeconds(rateOfFire); 
		}

		 
	}

	void straightFire() {
		Bullet newBullet = getBullet(); 
		newBullet.shootSpeed = bulletSpeed;
		newBullet.fire();
	}

	void followFire() 
	{   
		GameObject shootingTarget;
		if(isFiredByPlayer)
		{
			// Homes on whichever object tagged enemy is found first; with no enemy, nothing is
			// fired.
			shootingTarget = GameObject.FindGameObjectWithTag("enemy");
			if(shootingTarget == null)
				return;
		} else
		{
			shootingTarget = GameObject.FindGameObjectWithTag("Player").gameObject;
		}
		Bullet newBullet = getBullet(); 
		newBullet.shootSpeed = bulletSpeed;
		newBullet.startFollowShot(shootingTarget,bulletSpeed,followShotTolerance);

	}
 
	
	Bullet getBullet()
	{	
		Bullet newBullet = bulletPrefab.Spawn(BulletTransform.position, BulletTransform.rotation);   
		// Each spawned bullet is given its owner flag and damage here, since pooled bullets are
		// reused.
		newBullet.onSpawn (isPlayerBullet,mBulletDamage);
		return newBullet; 
	}

	void setBulletDmaage()
	{  
		mBulletDamage = PreferenceManager.getAirGunAttack(Constants.currentSelectedGunAttack);
	}

}
