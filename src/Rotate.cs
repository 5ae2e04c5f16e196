using UnityEngine;

public class Rotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate()
	{
        // only rotates the enemy in Y axis
        transform.localRotation *= Quaternion.AngleAxis(100 * Time.deltaTime, Vector3.up);
	}
}
