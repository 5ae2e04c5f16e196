/*
 * Rotates this object by dragging with the left mouse button: while it is held, each frame's
 * pointer movement in pixels is added straight to the x and y Euler angles, and z is kept at zero.
 */
using UnityEngine;

public class AimScript : MonoBehaviour {
	public float moveSpeed; 
	private bool isMouseDown = false;
	private Vector3 curPos; 
	private Vector3 prevPos; 
	private Vector3 differenceVect;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetMouseButtonDown(0)) 
		{
			isMouseDown = true;
			// Seeding curPos on the press frame makes the first delta zero, so the object does not
			// jump.
			curPos = Input.mousePosition;
		}
		if(Input.GetMouseButtonUp(0))
		{
			isMouseDown = false;
		}
		if(isMouseDown)
		{
			prevPos = curPos;
			curPos = Input.mousePosition;
			
			// Example: a pointer move of 3 pixels right gives x = -3, lowering the x angle by 3
			// degrees.
			differenceVect = prevPos - curPos;
			
			Vector3 cEuler = transform.eulerAngles;
			transform.eulerAngles = new Vector3(cEuler.x+differenceVect.x,cEuler.y+differenceVect.y,0);		

		}
	}
}
