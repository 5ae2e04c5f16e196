/*
 * Controls an explosive barrel. reset shows the mesh and turns off the particles and their
 * collider. playExplosion swaps the mesh for emitting particles and deactivates the object 1.4
 * seconds later.
 */
using UnityEngine;
using System.Collections;

public class BarrelScript : MonoBehaviour { 
	public ParticleEmitter particles;
	private float playerY;
	private float diff;
	private const float RECYCLE_TIME = 1.4f;
	private float speed = 30f;

 
	void Awake () { 
 
	}

	public void reset()
	{
		renderer.enabled = true; 
		particles.collider.enabled = false;
		particles.emit = false; 

	}
	
	public void playExplosion() 
	{
		 // The barrel explodes only when the tutorial flag is true.
		 if(PreferenceManager.getGameTutorialShowin() == false)
			return;
		 
		Methods.playSound(audio);
		renderer.enabled = false;
		particles.collider.enabled = true; 
		particles.emit = true; 
		StartCoroutine("recycleBomb"); 
	} 
	
	IEnumerator recycleBomb()  
	{ 
		yield return new WaitForSeconds(RECYCLE_TIME);  
		gameObject.SetActive(false); 
	}
 
}
