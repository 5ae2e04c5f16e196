using UnityEngine;

public class AI : MonoBehaviour {

	public Transform target;
	public NavMeshAgent self;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Re-targets every frame so the agent keeps following a moving target.
		self.destination = target.transform.position;
	
	}
}
