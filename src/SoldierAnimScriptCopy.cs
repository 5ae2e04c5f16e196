/*
 * Drives a Unity Animator through its integer parameter "Anim": setAnimState writes it and keeps a
 * copy, getAnimstate reads the animator's live value, and LastState returns the kept copy.
 */
using UnityEngine;

public class SoldierAnimScriptCopy : MonoBehaviour
{
    public const int A_IDLE = 11;
    public const int A_DIE_IDLE = 2;
    public const int A_DIE_SITTING = 3;
    public const int A_FIRE = 1;
    public const int A_DUMMY = -1;
	public const int A_RUN = 0;
    public const int A_FIRE_POSE = 4;

	protected Animator	animator;
	protected int lastAnimState;

	// Use this for initialization
	void Start () {
		// The animator is assigned only here, so the get and set methods need Start to have run
		// first.
		animator = GetComponent<Animator> ();
	}
    void OnEnable()
    {
    }
    public void setAnimState(int state)
    {
        animator.SetInteger("Anim", state);
        // This copy can differ from getAnimstate if anything else changes "Anim" on the animator.
        lastAnimState = state;
    }

    public int getAnimstate()
    {
        return animator.GetInteger("Anim");
    }
    public int LastState { get { return lastAnimState; } }
}
