/*
 * Spins the assigned camera about its Y axis at cameraRotSpeed degrees per second.
 */
using UnityEngine;

public class RotateCamera : MonoBehaviour
{
	public Transform environmentCamera;

	public float cameraRotSpeed;

	// Use this for initialization
	void Start ()
	{
	}

	private void Update()
	{
	    environmentCamera.Rotate(0, cameraRotSpeed * Time.deltaTime, 0.0f);
	}
}
