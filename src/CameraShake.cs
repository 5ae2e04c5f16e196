/*
 * Shakes the camera while shake is positive. Each frame it offsets the camera randomly, up to
 * shakeAmount, from the position captured on enable, and counts shake down by elapsed time. At
 * zero it restores that position.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

	public Transform camTransform;
	public float shake = 0f; 

	public float shakeAmount = 0.7f;
	public float decreaseFactor = 1.0f;

	private Vector3 originalPos;

 
	void Awake()
	{
		if (camTransform == null)
		{
			camTransform = (Transform)GetComponent(typeof(Transform));
		}
	}

	void OnEnable()
	{
		originalPos = camTransform.localPosition;
	}
	


	void Update()
	{
		if (shake > 0)
		{
			Vector2 camPos = Random.insideUnitCircle;   
			camTransform.localPosition = originalPos + new Vector3(camPos.x, camPos.y, 0) * shakeAmount;
			// Example: shake 0.5 with decreaseFactor 1 lasts about half a second.
			shake -= Time.deltaTime * decreaseFactor; 

		} else
		{            
			shake = 0f;
			camTransform.localPosition = originalPos;
		}
	}
}
