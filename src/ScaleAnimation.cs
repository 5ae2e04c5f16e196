/*
 * Pulses the X and Y scale between 1 − limit and 1 + limit at intensity units per second,
 * reversing at each bound. It starts by shrinking from the initial X scale. With limit 0.2 the
 * scale bounces between 0.8 and 1.2. Disabling restores unit scale.
 */
using UnityEngine;

public class ScaleAnimation : MonoBehaviour {
	private float sc;
	private float offset = -1;
	public float intensity = 1.0f;
	public float limit = 1.0f;

	// Use this for initialization
	void Start () {
		sc = transform.localScale.x;
	}
	
	// Update is called once per frame
	void Update () {
		sc = sc + offset*intensity * Time.deltaTime;

		if(sc > 1.0f + limit)
		{
			sc = 1.0f + limit;
			offset = -1;
		}
		else if(sc <1.0f - limit)
		{
			sc = 1.0f - limit;
			offset = 1;

		}
		transform.localScale = new Vector3(sc , sc, 1.0f);
	}

	void OnDisable()
	{
		transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f);
	}
}
