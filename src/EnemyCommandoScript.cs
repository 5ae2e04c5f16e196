/*
 * Rocket-firing soldier built on the base enemy. It resets its model rotation on spawn and flags
 * itself to the HUD the first time this unit type appears. When the base fire loop calls
 * OnGunFired within range, it plays a short fire-then-idle animation. After 0.2 seconds it
 * launches a pooled rocket and gives the gun a squash-and-stretch recoil. On death it shuts off
 * random movement and, two seconds later, freezes its NavMeshAgent and rigidbody.
 */
using UnityEngine;
using System.Collections;

public class EnemyCommandoScript : EnemyScript
{
    public GameObject gunObject;
    public GameObject model;
    const float speed = 200;

    /// <summary>
    /// Captured in OnStartingFire, so RocketFireInvoker's recoil scales from and back to the real
    /// size; firing before OnStartingFire would scale from zero.
    /// </summary>
    Vector3 baseGunScale;
    EnemyRocketScript rocket;

    public AudioSource fireSound;
    public AudioSource Screaming;

    public void onSpawn()
    {
		LeanTween.rotateLocal(model ,new Vector3(0f , 0f , 0f) , 0.1f).setUseEstimatedTime(true);
		// The preference flag limits the HUD new-unit notice to the first spawn of this enemy
		// type.
		if (!PreferenceManager.IsEnemey1)
        {
            PreferenceManager.IsEnemey1 = true;
            Debug.Log("For 1st Time" + gameObject.name);
            HudScript hud = Methods.getHud();

            Constants.NEW_UNIT_NAME = "Rocket Enemy";
            Constants.NEW_UNIT_DIRECTION = Methods.GetNewUnitDirection(transform);

            hud.onNewUnitSpawn();
        }
    }



    public override void OnStartingFire()
	{
        base.OnStartingFire();
		LeanTween.rotateLocal(model ,new Vector3(0f , 0f , 0f) , 0.1f).setUseEstimatedTime(true);
		// Saved here because RocketFireInvoker tweens the gun back to this scale after each shot.
		baseGunScale = gunObject.transform.localScale;
		anim.setAnimState (1);
    }

    public override void OnGunFired()
    {
		PlayerDistance = getDistanceFromPlayer();
		// Fires only when the player is within fireDistance and the enemy has not died;
		// isEnemyDied is set at the top of playDeathAnimation.
		if (PlayerDistance < fireDistance && !isEnemyDied)
		{
        base.OnGunFired();
		StartCoroutine("Fire");
        Invoke("RocketFireInvoker", 0.2f);
    }
	}

    /// <summary>
    /// Takes a rocket from the pool at the muzzle and sends it with fireDamage. It then squashes
    /// the gun, for example a unit scale becomes 0.7 by 1.3 by 1, and tweens it back to
    /// baseGunScale over 0.3 seconds.
    /// </summary>
    void RocketFireInvoker()
    {
        rocket = PoolHandler.Instance.getEnemyRocket(firePosition.position);
        rocket.followFire(fireDamage);
        gunObject.transform.localScale = new Vector3(baseGunScale.x * 0.7f, baseGunScale.y * 1.3f, baseGunScale.z);
        LeanTween.scale(gunObject, baseGunScale, 0.3f);

    }

    public override void playDeathAnimation()
    {
        // Set before anything else so any pending OnGunFired check rejects firing once death
        // starts.
        isEnemyDied = true;
        GetComponent<EnemyRandomMovements>().enabled = false;
        base.playDeathAnimation();
        Constants.kill_count_commando++;
        Constants.killBonus += Methods.getRandomNumber (8 , 12);
        Constants.kill_count_rocket++;
		anim.setAnimState (2);
        Constants.total_kill++;
		if(PreferenceManager.getGameTutorialShowin())
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Level" + PreferenceManager.getSelectedLevelNumber() + ":Enemy" + Constants.total_kill);
		}
		// The two-second delay lets the death animation play before the body is frozen.
		Invoke("stopBody" , 2f);
	}

	void stopBody()
	{
			if(self != null)
			{
		self.Stop();
		self.velocity = Vector3.zero;
		self.ResetPath();
		self.speed = 0;
			}
		// Stops path following and makes the rigidbody kinematic, so the corpse stays where it
		// fell.
		self.enabled= false;
		rigidbody.isKinematic = true;
	}

    /// <summary>
    /// Runs anim state 1 after 0.2 seconds, which matches the rocket delay, then hands off to IDle
    /// for state 4 half a second later.
    /// </summary>
    IEnumerator Fire()
    {
        yield return new WaitForSeconds(0.2f);
        print("Fire");
        anim.setAnimState(1);
        StartCoroutine("IDle");
    }

    IEnumerator IDle()
    {
        yield return new WaitForSeconds(0.5f);
        print("DeFire");
        anim.setAnimState(4);
    }


    /// <summary>
    /// Turns the whole transform toward the target by at most 200 degrees per second, about 3.3
    /// degrees per frame at 60 frames per second.
    /// </summary>
    IEnumerator moveHead()
    {

        while (true)
        {

            yield return new WaitForEndOfFrame();


            Quaternion q = Quaternion.LookRotation(getTarget().transform.position - transform.position);
            transform.rotation = Quaternion.RotateTowards(transform.rotation, q, speed * Time.deltaTime);

            yield return this;

        }

    }




}
