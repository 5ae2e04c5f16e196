/*
 * Civilian that, when the tutorial's train-arrived event fires, switches to its run animation,
 * walks its nav agent to targetInitial and is destroyed five seconds later.
 */
using UnityEngine;
using System.Collections;

public class Civilians : MonoBehaviour {
	private Animator anim;
	public Transform targetInitial;
	private NavMeshAgent self;
	public AudioSource Scream;

	// Use this for initialization
	void Start () {
		self = GetComponent<NavMeshAgent>();
		anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void RunAway() 
	{
		anim.SetInteger("State", 1);
		StartCoroutine(moveToNewPosition(targetInitial));
		Invoke("DestroyObject", 5f);
	}
	
	/// <summary>
	/// Pairing this subscription with the removal in OnDisable stops the static event from calling
	/// RunAway on a disabled or destroyed civilian.
	/// </summary>
	void OnEnable()
	{
		TutorialScript.OnTrainArrived += RunAway;
	}
	
	void OnDisable()
	{
		TutorialScript.OnTrainArrived -= RunAway;
	}
	
	IEnumerator moveToNewPosition(Transform targetTransform) 
	{
		self.enabled = true;
		// The destination is refreshed on every pass so a moving target is followed; walking ends
		// within 2 units.
		while( Vector3.Distance(targetTransform.position, transform.position) > 2 ) 
		{
			yield return new WaitForEndOfFrame();
			self.destination = targetTransform.position;
			yield return null;
		} 
		self.enabled = false;
		anim.SetInteger("State",0);
	}
	
	void DestroyObject() 
	{
		Destroy (gameObject);
	}
}
