/*
 * Moves the object along its local X axis while an arrow key is held, at SPEED units per second.
 */
using UnityEngine;

public class SMTest : MonoBehaviour {
	protected const float SPEED = 10f;
	protected const float smoothTime = 0.25f;
	protected float currentX;
	protected float currentSpeed;
	protected float currentVelocity;
	
	protected float direction;
	protected float finalMovementDistance;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Scaling by frame time keeps the speed frame-rate independent: at 60 fps each frame moves
		// 10 / 60 ≈ 0.167 units.
		currentSpeed =  SPEED * Time.deltaTime;
		
		

		
		if (Input.GetKey(KeyCode.RightArrow)) {
			direction = 1f;
		} else if(Input.GetKey(KeyCode.LeftArrow))
		{
			direction = -1f;
		}
		
		
		
		
		finalMovementDistance = currentSpeed * direction;
		
		
		
		transform.Translate(finalMovementDistance ,0,0);
		
		// Clearing direction stops movement on frames with no arrow held; if both are held, right
		// wins.
		direction = 0f;
	}
}
