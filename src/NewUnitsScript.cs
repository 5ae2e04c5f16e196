/*
 * Announces a newly unlocked unit. Showing the panel pauses the game, points an arrow, names the
 * unit from the selected level and slides the camera into view. onYes resumes play, slides the
 * camera away, re-enables the HUD button and hides the panel when the slide ends.
 */
using UnityEngine;

public class NewUnitsScript : MonoBehaviour
{

	public TextMesh newUnitName;
	public GameObject cam,leftArrow,rightArrow;
	public bool isHummer;
	public HudScript hud;


	private void Start ()
	{
		// OnEnable runs before Start, so this undoes the pause OnEnable set when the hummer panel
		// is not needed past level 3.
		if (isHummer && PreferenceManager.getLevelNumber() > 3) {
			gameObject.SetActive(false);
			Methods.resumeGame();
		}
	}


	private void Update ()
	{
	
	}




	private void OnEnable ()
	{
		if (Constants.NEW_UNIT_DIRECTION == 2) {
			leftArrow.SetActive (true);
			rightArrow.SetActive (false);
			// Estimated time keeps these tweens moving while the game is paused.
			LeanTween.moveLocalX (leftArrow, -230f, 0.3f).setLoopPingPong ().setUseEstimatedTime (true);
		} else if (Constants.NEW_UNIT_DIRECTION == 1) {
			leftArrow.SetActive (false);
			rightArrow.SetActive (true);
			LeanTween.moveLocalX (rightArrow, -570f, 0.3f).setLoopPingPong ().setUseEstimatedTime (true);
		}
		
		// Every level other than 5 and 10 keeps "Hummer".
		newUnitName.text = "Hummer";

		if (PreferenceManager.getSelectedLevelNumber () == 5) {
			newUnitName.text = "Rocket Soldier";
		} else if (PreferenceManager.getSelectedLevelNumber () == 10) {
			newUnitName.text = "TANK";
		} 

		LeanTween.moveLocalY (cam, 273f, 1.5f).setUseEstimatedTime (true);
		Methods.pauseGame ();
	}

	private void onYes ()
	{
		Methods.resumeGame ();
		LeanTween.moveLocalY (cam, -500f, 1.5f).setUseEstimatedTime (true).setOnComplete (ontweenDone);

		if (hud == null) {
			hud = GameObject.Find ("HUDCamera").GetComponent<HudScript>();
		}
		hud.EnableHudButton (true);
	}
	
	private void ontweenDone ()
	{
		gameObject.SetActive (false);
	}
}
