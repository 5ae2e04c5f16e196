/*
 * Persists across scene loads and publishes itself through the static Instance, so other code can
 * show or hide the assigned environment object by toggling its active flag.
 */
using UnityEngine;

public class EnvironmentLoader : MonoBehaviour {
	
	public GameObject environment; 
	
	public const float OFF_POSITION = -5000f;
	// Use this for initialization
	void Awake () {
		Instance = this;
		DontDestroyOnLoad (this);
	}
	
	public static EnvironmentLoader Instance {
		get; private set;
	}
	
	public void setEnvironmentVisible(bool visible) {
		environment.SetActive(visible);
	}
	
	public bool isEnvironmentVisible() {
		return environment.activeSelf;
	}
}
