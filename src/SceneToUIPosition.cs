using UnityEngine;


public class SceneToUIPosition : MonoBehaviour {
	
	private Camera mainCam;
	[SerializeField]
	private bool isPointer;
	
	[SerializeField]
	private float magnitude = 5;
	
	// Use this for initialization
	void Start () 
	{
		mainCam = Camera.main;
		// Pointers bob up by magnitude units over one second, then back, looping forever.
		if(isPointer)
		{
			//teweening animation for pointing arrow
			LeanTween.moveLocalY(gameObject,transform.localPosition.y+(magnitude),1).setEase(LeanTweenType.easeInOutSine).setLoopPingPong();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Turns toward the main camera every frame; the camera is looked up once in Start.
		transform.LookAt(mainCam.transform);
	}
}
