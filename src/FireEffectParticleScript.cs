/*
 * Controls a pooled fire particle that flies forward each frame along the given rotation. It also
 * shrinks from full size to zero over recycleTime and then returns itself to the pool.
 */
using UnityEngine;
using System.Collections;

public class FireEffectParticleScript : MonoBehaviour {
	public float recycleTime; 	
	public float movementSpeed; 
	public Material currentMaterial;
	public Texture[] fireTextures; 


	public void fire(Vector3 angle, int matId)
	{
		transform.eulerAngles = angle;
		StartCoroutine(fireCoroutine());
		// Scale is reset first because a reused instance is left at zero by the previous tween.
		transform.localScale = Vector3.one; 
		LeanTween.scale(gameObject, Vector3.zero , recycleTime).setOnComplete(OnScaleComplete);

	}
	
	private void OnScaleComplete()  
	{
		this.Recycle(); 
	}

	IEnumerator fireCoroutine() 
	{
		while(true) 
		{
			yield return new WaitForEndOfFrame();
			transform.position += transform.forward*movementSpeed*Time.deltaTime;
			yield return Methods._sync(this);
		} 
	} 
}
