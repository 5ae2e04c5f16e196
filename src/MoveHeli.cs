/*
 * Plays a one-time helicopter intro: the object flies from a spawn point to ReachPoint, sinks, and
 * the camera drops, after which the environment camera, main menu and top bar are shown and the
 * helicopter is destroyed. The steps chain through LeanTween completion callbacks: the move ends
 * in HeliReached, its delayed descent ends in onDown, which starts Jump, whose camera tween ends
 * in onComplete. When Constants.isComingFromGamePlay is set, Awake clears it and calls onComplete
 * straight away, skipping the flight.
 */
using UnityEngine;
using System.Collections;

public class MoveHeli : MonoBehaviour {

	private float angle = 315f;
	private float angleStep = .2f;
	
	public GameObject player;
	public GameObject level;
	public GameObject cam;
	float rad,rotationAngle;
	float mpX, mpZ;
	
	public GameObject origin;
	bool onceDone;
	public Transform[] Points;

	public Transform tutorialSpawnPoint;
	public GameObject ReachPoint;

	public GameObject EnvCamera;
	public GameObject MainMenu;
	public GameObject topBar;

	public GameObject SkipButton;

	public AudioSource landSound;

	public float startAnimTime=0.2f;
	void Start()
	{	
		onceDone = false;
	
		if(!PreferenceManager.getGameTutorialShowin()){
			SkipButton.SetActive (false);
		}
	}
	
	void Awake () {
		
		if(Constants.isComingFromGamePlay)
		{
			Constants.isComingFromGamePlay=false;
			onComplete();
			return;
		}

		// The stored index is 1-based; with 3 points and 3 stored, the heli starts at Points[2],
		// spawn wraps to 0 and 1 is saved, so runs cycle 1, 2, 3.
		int spawn = PreferenceManager.getSpawn ();
		if(PreferenceManager.getGameTutorialShowin()){
			gameObject.transform.position = Points[spawn-1].transform.position;
		}
		else {
			gameObject.transform.position = tutorialSpawnPoint.position;
		}
		if (spawn == Points.Length) {
						spawn = 0;
				} 
				
				transform.LookAt (ReachPoint.transform.position);
				spawn = spawn + 1;
				PreferenceManager.setSpawn (spawn);
				LeanTween.move (gameObject, new Vector3 (ReachPoint.gameObject.transform.position.x, 
		                                         ReachPoint.gameObject.transform.position.y,
		                                         ReachPoint.gameObject.transform.position.z), 
		                startAnimTime).setOnComplete (HeliReached);

	}

	void HeliReached ()
		{

		LeanTween.moveLocalY (gameObject, -5f, 2f).setOnComplete(onDown).setEase (LeanTweenType.linear).setDelay(1.0f);

		}

	void onDown ()
	{
		StartCoroutine ("Jump");
	}
	

IEnumerator Jump(){
						yield return new WaitForSeconds(1.5f);
						LeanTween.moveLocalY (cam, -7f, 3.5f).setOnComplete(onComplete).setEase (LeanTweenType.easeOutBack);
						// The land sound is scheduled 2 seconds into the 3.5-second camera tween,
						// separately from the tween's completion callback.
						Invoke ("playLandSound", 2.0f);


		}

	void playLandSound ()
	{
		Methods.playSound (landSound);
	}

	void onComplete ()
	{
		EnvCamera.SetActive (true);
		MainMenu.SetActive (true);
		topBar.SetActive(true);
		SkipButton.SetActive (false);
		
		Destroy (gameObject);
	}
	

void LateUpdate(){
		
    
	}

}
