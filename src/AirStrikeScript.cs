/*
 * Runs an air strike. launchStrike returns the jet to its starting position, turned toward the
 * player, and moveJets flies it forward each frame. When the jet reaches or passes the player
 * along z, it spawns a level-dependent number of pooled bombs, each set to explode at the player's
 * height. Five seconds after the drop, recycleSelf stops the flight, raises OnAirstrikeComplete
 * and hides the jet. setPowerDetails chooses the bomb count and writes the shared air strike
 * damage value.
 */
using UnityEngine;
using System.Collections;

public class AirStrikeScript : MonoBehaviour {

	public GameObject player;
	public GameObject jet;

	public AirStrikeBomb bombPrefab;

	public float SPEED = 100f;
	private const float MAX_THROW_ANGLE = 15f; 
	private const float DROP_BOMB_DISTANCE = 0.2f; 
	private float distance;
	private const float ROTATION_SPEED = 100f; 

	private int mAirStrikeLevel;
	private int mTotalBombs;

	private bool bombsDropped;
	private Vector3 startingPos;

	public static event System.Action OnAirstrikeComplete;

	public AudioSource jetSound;
	public AudioSource launchSound;

	void Start () { 
		setPowerDetails ();
		ObjectPool.CreatePool(bombPrefab,mTotalBombs);
	}

	public void launchStrike()
	{
		resetPowerSettings ();
		StartCoroutine("moveJets");
		Methods.playSound (jetSound);
		jet.SetActive (true);
	}
	
	public void resetPowerSettings()
	{ 
		bombsDropped = false;
		jet.transform.position = startingPos;
		jet.transform.LookAt (player.transform.position);
		// Keeps only the yaw from LookAt, so the jet flies level instead of pitching toward the
		// player.
		jet.transform.eulerAngles = new Vector3 (0, jet.transform.eulerAngles.y, jet.transform.eulerAngles.z);

		setPowerDetails ();
	}

	IEnumerator moveJets()
	{ 

		while(true)
		{
			yield return new WaitForEndOfFrame();
			distance = jet.transform.position.z - player.transform.position.z;
			// Only the z gap counts, and a jet that has stepped past the player has crossed it;
			// bombsDropped makes the drop happen once per strike.
			if((Mathf.Abs(distance) < DROP_BOMB_DISTANCE || distance * (startingPos.z - player.transform.position.z) < 0) && !bombsDropped)
			{
				Methods.playSound(launchSound);
				bombsDropped = true;
				for(int i=0;i<mTotalBombs;i++)
				{
					// With the tutorial flag true, each bomb tilts randomly by up to 15 degrees
					// either way on x and z; otherwise x tilts only negatively and z is fixed at
					// -5 degrees.
					if(PreferenceManager.getGameTutorialShowin() == true)
					{
						float zSign = Random.Range(0,100) > 50 ? -1 : 1;
						float xSign = Random.Range(0,100) > 50 ? -1 : 1;
						AirStrikeBomb bomb = bombPrefab.Spawn(jet.transform.position,Quaternion.Euler(xSign*Random.Range(0,MAX_THROW_ANGLE),0,zSign*Random.Range(0,MAX_THROW_ANGLE)));
						bomb.dropBomb(player.transform.position.y);
					} else
					{
						float zSign = -1;
						float xSign = -1;
						AirStrikeBomb bomb = bombPrefab.Spawn(jet.transform.position,Quaternion.Euler(xSign*Random.Range(0,MAX_THROW_ANGLE),0,zSign*5f));
						bomb.dropBomb(player.transform.position.y);
					}
				}
				StartCoroutine("recycleSelf" ); 
			} 

			jet.transform.position += jet.transform.forward * SPEED * Time.deltaTime;
			yield return Methods._sync(this);
		}
	}
	

	IEnumerator recycleSelf()
	{
		yield return new WaitForSeconds(5f);
		StopCoroutine("moveJets");
		if(OnAirstrikeComplete != null)
			OnAirstrikeComplete();
		jet.SetActive (false);


	}

	public void setPowerDetails()
	{

		// resetPowerSettings moves the jet back to startingPos just before this call, so reading
		// the position again keeps startingPos unchanged.
		startingPos = jet.transform.position;

		mAirStrikeLevel = PreferenceManager.getAirStrikeLevel ();
		if(mAirStrikeLevel >= Constants.LV_AIRSTRIKE_3)
		{
			mTotalBombs = 18;

		} else if(mAirStrikeLevel >= Constants.LV_AIRSTRIKE_2)
		{
			mTotalBombs = 14;
		} else
		{
			mTotalBombs = 10;    
		}
		// Example: damage is the base damage plus level times the upgrade step, so level 2 adds
		// two steps.
		Constants.AIRSTRIKE_DAMAGE =  Constants.AIR_STRIKE_BASE_DAMAGE + (mAirStrikeLevel*Constants.SPECIAL_POWER_DAMAGE_UPGRADE); 
    }
}
