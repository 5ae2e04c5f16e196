using UnityEngine;

public class RotateX : MonoBehaviour {

	public float speed;

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate()
	{
        // only rotates the enemy in Y axis
	    transform.localRotation *= Quaternion.AngleAxis(speed * Time.deltaTime, Vector3.down);
	}
}
