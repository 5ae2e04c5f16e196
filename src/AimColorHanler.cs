/*
 * Tints the aim sprite each frame by casting a ray forward: red when it strikes an object tagged
 * enemy, white when it strikes anything else.
 */
using UnityEngine;

public class AimColorHanler : MonoBehaviour {
	public Color red;
	public Color white;
	private tk2dSprite aim;
	public float rayCastLength = 5.0f;

	// Use this for initialization
	void Start () {
		aim = GetComponent<tk2dSprite>();	
	}
	
	// Update is called once per frame
	void Update () {

		RaycastHit hit;

		// A miss within rayCastLength leaves the last color in place.
		if(Physics.Raycast(transform.position,transform.forward,out hit, rayCastLength)) {
			if(hit.collider.gameObject.tag == "enemy") {
				if(aim != null) {
					aim.color = red;
				}
			} else {
				if(aim != null) {
					aim.color = white;
				}
			}
		}

	}
}
