/*
 * Jeep enemy built on EnemyScript. onJeepSpawn restores health and the intact model, and
 * OnGunFired shakes the jeep and swings its barrel toward the target. playDeathAnimation stops
 * movement, updates the kill counters and bonus, shows the blast and fire, and schedules two timed
 * steps: stopBody after 0.2 s, then JeepColorChange after 2 s, which darkens the body and wheels.
 */
using UnityEngine;

public class EnemyJeepScript : EnemyScript {
	private const float animZ = 1f;
	private const float speed = 200f;
	public GameObject tankBarrel;
	public GameObject BlastJeep;
	public GameObject JeepModel;
	public GameObject JeepFireEffect;
	public GameObject JeepBody;
	public ParticleSystem particlesE;
	private Vector3 barrelBaseScale;
	private Vector3 basePosition;
	public AudioSource fireSound;
	public AudioSource explosionSound ;
	public Animation JeepDistroyAnimator;
	private Color jeepDark;
	public GameObject[] wheels;
	
	public void onJeepSpawn(float pHealth, SPData data)
	{
		health = pHealth;
		onSpawn();
		
		Methods.playParticles(particlesE ,false);
		// Shows the intact model and hides the blast and fire objects that playDeathAnimation
		// turns on.
		JeepModel.SetActive(true);
		BlastJeep.SetActive (false);
		JeepFireEffect.SetActive (false);
		Methods.playSound(vehicleMoveSound);
		
	}
		
	public override void OnGunFired()
	{
		if( null != MuzzleFlash )
		{
			animateMuzzle();
		}
		iTween.ShakeRotation(gameObject, new Vector3(1.5f, 1.5f, 1.5f), animZ);
		Methods.playSound(fireSound);
		customLookAt();
	}
	
	public override void OnStartingFire()
	{
		base.OnStartingFire();
	}	
	
	
	public override void playDeathAnimation()
	{
		Methods.stopSound(vehicleMoveSound);
		isEnemyDied = true;
		
		if( null != self && self.enabled )
		{
			self.Stop();
		}
		GetComponent<EnemyRandomMovements>().enabled = false;	
		
		Constants.kill_count_jeep ++;
		base.playDeathAnimation();
		Methods.playSound(explosionSound);
		
		// Adds a random bonus from Methods.getRandomNumber(25, 28); whether 28 itself can come
		// back depends on that helper.
		Constants.killBonus += Methods.getRandomNumber(25, 28);
		
		Methods.playParticles(particlesE, true);
		if( null != JeepDistroyAnimator )
		{
			JeepDistroyAnimator.Play();
		}
		
		JeepFireEffect.SetActive (true);
		BlastJeep.SetActive (true);
		Invoke("stopBody",0.2f);
		Invoke("JeepColorChange",2f);
	}
	
	public override void customLookAt()
	{
		// The current angles are saved, LookAt finds the aim, and 92 degrees are added to its yaw.
		// The barrel is then put back so iTween turns it from the old rotation to the new one over
		// animZ seconds instead of snapping.
		Vector3 rotation = new Vector3(tankBarrel.transform.eulerAngles.x, tankBarrel.transform.eulerAngles.y, tankBarrel.transform.eulerAngles.z );
		tankBarrel.transform.LookAt( target.transform.position );
		
		Vector3 newRotation = new Vector3(tankBarrel.transform.eulerAngles.x, tankBarrel.transform.eulerAngles.y + 92f, tankBarrel.transform.eulerAngles.z );
		
		tankBarrel.transform.eulerAngles = rotation;
		
		iTween.RotateTo(tankBarrel, newRotation, animZ);
	}

	void stopBody() {
		if( null != self && self.enabled )
		{
			self.Stop();
			self.velocity = Vector3.zero;
			self.ResetPath();
			self.speed = 0f;
		}
		// Making the body kinematic keeps physics from pushing the wreck once the agent has
		// stopped.
		rigidbody.isKinematic = true;
		// Only on level 5 and on levels above 9 is the wreck lifted 0.5 units over half a second.
		if( PreferenceManager.getSelectedLevelNumber() == 5 || PreferenceManager.getSelectedLevelNumber() > 9){
			iTween.MoveTo(gameObject, new Vector3(transform.position.x, 
									                  transform.position.y + 0.5f, 
									                  transform.position.z),0.5f);
		}
	}
	
	void JeepColorChange()
	{
		if( null != JeepBody )
		{
			jeepDark = new Color(0.243f,0.243f,0.243f,0.427f);
			
			JeepBody.gameObject.renderer.material.color = jeepDark;
			if( wheels != null && wheels.Length > 0 )
			{
				for(int i=0; i<wheels.Length; i++)
				{
					wheels[i].gameObject.renderer.material.color = jeepDark;
				}
			}
		}
		
	}	
}
