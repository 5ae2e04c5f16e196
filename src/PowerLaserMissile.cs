/*
 * Fills a pool with ten LaserMissile copies in Awake, then fires one from missileTransform's
 * position on each fireMissile call.
 */
using UnityEngine;

public class PowerLaserMissile : MonoBehaviour {

	public Transform missileTransform;
	public LaserMissile misslesPrefab;
	
	void Awake()
	{
		ObjectPool.CreatePool(misslesPrefab, 10);
	} 
	
	public void fireMissile() 
	{
		LaserMissile missile = ObjectPool.Spawn(misslesPrefab, missileTransform.position);
		missile.fire();
	}
}
