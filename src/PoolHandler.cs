/*
 * Gives the scene access to pooled fire effects and enemy rockets. Awake makes the environment
 * visible, publishes itself as Instance, creates both pools at their configured sizes, and hides
 * the tutorial building when the tutorial flag is true. The get methods spawn from those pools at
 * a position.
 */
using UnityEngine;

public class PoolHandler : MonoBehaviour 
{


	public static PoolHandler Instance 
	{
		get;
		private set;
	}

	// prefabs & Quantity 
	public FireEffectParticleScript fireEffectPrefab; 
	public int fireEffectQuantity;

	public EnemyRocketScript enemyRocketPrefab; 
	public int enemyRocketQuantity;

	public GameObject TutorialBuilding;




	void Awake() 
	{
		EnvironmentLoader environmentLoader = EnvironmentLoader.Instance;
		if(environmentLoader != null)
			environmentLoader.setEnvironmentVisible (true);
		Instance = this;
		ObjectPool.CreatePool(fireEffectPrefab,fireEffectQuantity);
		ObjectPool.CreatePool(enemyRocketPrefab,enemyRocketQuantity);

		if(PreferenceManager.getGameTutorialShowin () && TutorialBuilding != null)
			TutorialBuilding.SetActive (false);

	}

	public FireEffectParticleScript getFireEffect(Vector3 position) 
	{ 
		return ObjectPool.Spawn(fireEffectPrefab, position);
	}

	public EnemyRocketScript getEnemyRocket(Vector3 pos) 
	{
		return ObjectPool.Spawn(enemyRocketPrefab, pos);

	} 
}
