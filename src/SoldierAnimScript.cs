/*
 * Drives an Animator whose integer parameter "Anim" selects the soldier's animation, with the A_
 * constants as its values.
 */
using UnityEngine;

public class SoldierAnimScript : MonoBehaviour {


	public Animator animator;
	protected int lastAnimState;
	
	public const int A_IDLE 				= 11;
	public const int A_DIE_IDLE				= 2;
	public const int A_DIE_SITTING 			= 3;

	public const int A_FIRE 				= 1;
	public const int A_DUMMY 				= -1;
	public const int A_RUN 					= 0;
	public const int A_FIRE_POSE 			= 4;
	public const int A_FIRE_RUNNING 		= 5;

	// Use this for initialization
	void Start () {
	
		// This replaces any Animator assigned in the Inspector.
		animator = GetComponent<Animator>();
	}

    void OnEnable()
    {
        // Each time it is enabled, the soldier snaps back to its parent's origin.
        transform.localPosition = Vector3.zero;
    }

	public void setAnimState(int state)
	{
		animator.SetInteger("Anim",state);
		// LastState returns this stored request, while getAnimstate reads the Animator's current
		// value.
		lastAnimState = state;
	}

	public int getAnimstate()
	{
		return animator.GetInteger("Anim");
	}
	
	public int LastState
	{
		get
		{
			return lastAnimState;
		}	
	}
}
