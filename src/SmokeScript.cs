/*
 * After timeOut seconds, half a second by default, stops the child particle emitter and sets its
 * animator to autodestruct.
 */
using UnityEngine;

public class SmokeScript : MonoBehaviour {
	public float timeOut = 0.5f;
			
	// Use this for initialization
	void Start () {
		Invoke( "KillObject", timeOut );
	}
	
	public void KillObject() 
	{
		ParticleEmitter par = gameObject.GetComponentInChildren<ParticleEmitter>();
		if (null != par) 
		{
			par.emit = false;
		}
		ParticleAnimator partDestroy = gameObject.GetComponentInChildren<ParticleAnimator>();
		if (null != partDestroy)
		{
			partDestroy.autodestruct = true;
		}
	}
}
