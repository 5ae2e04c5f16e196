/*
 * Destroys its GameObject one second after Awake; if detachChildren is set, the children are
 * detached first so they stay.
 */
using UnityEngine;

public class explosionScript : MonoBehaviour {
	
	private float timeOut = 1f;
	private bool detachChildren=false;
	
	void  Awake (){
		Invoke("DestroyNow" , timeOut);
	}
	
	void DestroyNow (){
	
		if(detachChildren == true){
			transform.DetachChildren();
		}
		DestroyObject(gameObject);
	}
}
