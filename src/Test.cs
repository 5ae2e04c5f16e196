using UnityEngine;

public class Test : MonoBehaviour {

	// Use this for initialization
	void Start () {
		LevelManager lvl = null;
		// Builds a LevelManager for each level from 2 through 15; only the last one stays
		// referenced.
		for(int i = 2;i<=15;i++) {
			lvl = new LevelManager( i );
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
