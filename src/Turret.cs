/*
 * Each frame, turns toward where the mouse ray meets a horizontal plane at the turret's height; a
 * left click spawns a pooled bullet at the gun.
 */
using UnityEngine;

public class Turret : MonoBehaviour {

	public Bullet bulletPrefab;
	public Transform gun;
	
	void Start () {
		ObjectPoolExtensions.CreatePool(bulletPrefab);
		ObjectPoolExtensions.CreatePool(bulletPrefab.explosionPrefab);
	}
	
	void Update () { 
		Plane plane = new Plane(Vector3.up, transform.position);
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		
		float distance;
		if (plane.Raycast(ray, out distance)) { 
			Vector3 target = ray.GetPoint(distance);
			Vector3 direction = Vector3.Normalize(target - transform.position);
			Quaternion rotation = Quaternion.LookRotation(direction);
			
			// A factor of 10 × deltaTime, about 0.16 at 60 fps, closes roughly a sixth of the
			// remaining turn per frame.
			transform.rotation = Quaternion.Lerp(transform.rotation, rotation, 10f * Time.deltaTime);
			
			if (Input.GetMouseButtonDown(0)) { 
				ObjectPoolExtensions.Spawn(bulletPrefab, gun.position, gun.rotation);
			}
		}

		
	}
}
