/*
 * Marks a scene point with a delay value; getPos reads the live position, not the one cached in
 * Start.
 */
using UnityEngine;

public class PointData : MonoBehaviour {
	
	public float delay;
	
	private Vector3 curPos;
	
	
	// Use this for initialization
	void Start () {
		curPos = transform.position;
	}
	
	public Vector3 getPos(){
		return transform.position;
	}
}
