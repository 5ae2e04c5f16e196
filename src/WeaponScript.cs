/*
 * Enemy weapon controller. startFiring sets the fire pose, may turn rotateObject toward the
 * player, and waits until the player is within startFireDistance; then fireWeapon starts the
 * routine for Weapon. Each routine runs while the player lives: it fires every fireRate seconds
 * and pauses for coolDownTime after every shotsPerRound shots. Machine guns damage the player
 * directly, and rockets come from the pool. stopFiring ends the wait and the routine named in
 * currentFiringRoutine.
 */
using UnityEngine;
using System.Collections;

public class WeaponScript : MonoBehaviour {

	public SoldierAnimScript animScript;
	public Constants.WeaponType Weapon;
	public float startFireDistance;
	
	public float damage;
	public int shotsPerRound;
	public float fireRate;
	public float coolDownTime;
	public Transform fireTransform;
	public Transform fireTransform2;
	
	public GameObject rotateObject;
	public bool rotateY;
	
	public RWSP_RocketTurret RocketScript;
	
	protected PlayerScript player;
	protected string currentFiringRoutine;
	private int counter;
	private float distance;
	
	public AudioSource tankFireSound;
	public AudioSource soldierRocketFireSound;
	public AudioSource soldierSmgFireSound;
	public bool isTank;
	
	Transform lastTransform;
	void Awake () {
		player = Methods.getPlayer().GetComponent<PlayerScript>();
	}

	void reset()
	{
		counter = 0;
	}

	public void startFiring()
	{
		if( null != animScript )
		{
			animScript.setAnimState(SoldierAnimScript.A_FIRE_POSE);
		}	
		
		if( null != rotateObject )
		{
			// The turn speed comes from the fire rate: fireRate 0.2 gives speed 1.
			lookAtPlayer(fireRate * 5);
		}
		
		StartCoroutine("fireDistance");
	}
	
	IEnumerator fireDistance()
	{
		distance = Vector3.Distance(transform.position, player.transform.position);
		// The distance is checked once per frame, so firing starts on the first frame the player
		// is close enough.
		while( distance > startFireDistance )
		{
			yield return new WaitForEndOfFrame();
			distance = Vector3.Distance(transform.position, player.transform.position);
		}
		
		fireWeapon();
	}

	void lookAtPlayer(float speed) {
		Debug.Log("Look At Started");	
		Methods.lookAtTarget(this, rotateObject,player.gameObject, speed, rotateY);
	}
	
	public void fireWeapon()
	{
		reset();
		// Routines start by name so stopFiring can stop them by that name. A Weapon value with no
		// case starts nothing and leaves currentFiringRoutine unchanged.
		switch( Weapon )
		{
			case Constants.WeaponType.MachineGun:
				StartCoroutine("mgRoutine");
				currentFiringRoutine = "mgRoutine";
			break;
			case Constants.WeaponType.StraightBigMachineGun:
				StartCoroutine("bigMgStraightRoutine");
				currentFiringRoutine = "bigMgStraightRoutine";
			break;
			case Constants.WeaponType.FollowBigMachineGun:
				StartCoroutine("bigMgFollowRoutine");
				currentFiringRoutine = "bigMgFollowRoutine";
			break;
			case Constants.WeaponType.StraightRocket:
				StartCoroutine("straightRocketRoutine");
				currentFiringRoutine = "straightRocketRoutine";
			break;
			case Constants.WeaponType.FollowRocket:
				StartCoroutine("followRocketRoutine");
				currentFiringRoutine = "followRocketRoutine";
			break;
		}
	}
	
	public void stopFiring()
	{
		StopCoroutine("fireDistance");
		if( null != currentFiringRoutine )
			StopCoroutine(currentFiringRoutine);
	}
	
	
	
	IEnumerator mgRoutine()
	{
		while(!player.isPlayerDead())
		{
			yield return new WaitForSeconds(fireRate);
			fireAnim();
			player.setDamage(damage, false);
			
			counter ++;
			// With shotsPerRound 3, fireRate 0.5 and coolDownTime 2, shots land at 0.5, 1.0 and
			// 1.5 s, then a 2 s pause comes before the next 0.5 s wait.
			if( counter >= shotsPerRound )
			{
				counter = 0;
				idleAnim();
				yield return new WaitForSeconds(coolDownTime);
			}
		}
	}
	
	IEnumerator straightRocketRoutine()
	{
		while(!player.isPlayerDead())
		{
			yield return new WaitForSeconds(fireRate);
			fireAnim();
			EnemyRocketScript rocket = PoolHandler.Instance.getEnemyRocket(getFireTransform().position);
			rocket.straightFire(damage);
			counter ++;
			if( counter >= shotsPerRound )
			{
				counter = 0;
				idleAnim();
				yield return new WaitForSeconds(coolDownTime);
			}
		}
	}
	
	IEnumerator followRocketRoutine()
	{
		while(!player.isPlayerDead())
		{
			yield return new WaitForSeconds(fireRate);
			fireAnim();
			
			// With a RocketScript turret assigned, the turret fires its own rocket at the player
			// with this damage; otherwise a pooled EnemyRocketScript homes in.
			if( null != RocketScript )
			{
				Debug.Log( "Firing" );
				RocketScript.Target = Methods.getPlayer().transform;
				RocketScript.AimingAtTarget = true;
				RocketScript.damage = damage;
				RocketScript.FireRocketTurret();
			} else {
				EnemyRocketScript rocket = PoolHandler.Instance.getEnemyRocket(getFireTransform().position);
				rocket.followFire(damage);
			}
			
			counter ++;
			if( counter >= shotsPerRound )
			{
				counter = 0;
				idleAnim();
				yield return new WaitForSeconds(coolDownTime);
			}
		}
	}
	
	/// <summary>
	/// With both fire points set, calls alternate fireTransform, fireTransform2, fireTransform and
	/// so on; without fireTransform2, fireTransform is always returned.
	/// </summary>
	public Transform getFireTransform()
	{
		Transform refTran = null;
		
		if( null == fireTransform2 ) 
		{
			refTran = fireTransform;
		}
		else if( null == lastTransform) {
			refTran = fireTransform;
		}
		else if( lastTransform == fireTransform )
		{
			refTran = fireTransform2;
		}
		else
		{
			refTran = fireTransform;
		}
		
		lastTransform = refTran;
		return refTran;
	}

	void fireAnim()
	{
		if( isTank ) {
			Methods.playSound(tankFireSound);
		} else {
			// Non-tank weapons play the rocket sound for either rocket type and the SMG sound for
			// every other weapon type.
			Methods.playSound(Weapon == Constants.WeaponType.StraightRocket || Weapon == Constants.WeaponType.FollowRocket ? soldierRocketFireSound : soldierSmgFireSound);
		}
		
		if( null != animScript )
		{
			animScript.setAnimState(SoldierAnimScript.A_FIRE);
		}
	}

	void idleAnim()
	{
	}
}
