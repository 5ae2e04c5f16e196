using UnityEngine;

public class PowerLaserMissile : MonoBehaviour {

	public Transform missileTransform;
	public LaserMissile misslesPrefab;
	
	void Awake()
	{
		ObjectPool.CreatePool<LaserMissile>(misslesPrefab, 10);
	} 
	
	public void fireMissile() 
	{
		LaserMissile missile = ObjectPool.Spawn<LaserMissile>(misslesPrefab, missileTransform.position);
		missile.fire();
	}
}
