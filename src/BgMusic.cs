/*
 * Plays or stops background music according to the sound setting, and keeps it alive across scene
 * loads.
 */
using UnityEngine;

public class BgMusic : MonoBehaviour {
	
	// Use this for initialization
	void Start () { 
		if(Methods.isSoundEnabled)
			audio.Play ();
		else 
			audio.Stop ();

		DontDestroyOnLoad (gameObject);
	}
	 
}
