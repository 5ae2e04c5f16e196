/*
 * Each frame, prints whether otherTransform is left, right or directly ahead by the sign of its
 * local x, then moves this object along its own up axis at speed units per second.
 */
using UnityEngine;

public class BobTest : MonoBehaviour {


    public Transform otherTransform;

    public float speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        Vector3 relativePos = transform.InverseTransformPoint(otherTransform.position);

        
        if (relativePos.x < 0.0)
        print("Object is to the left");
        else if (relativePos.x > 0.0)
            print("Object is to the right");
        else
            print("Object is directly ahead");

        transform.position += transform.up * speed * Time.deltaTime;
        
	}
}
