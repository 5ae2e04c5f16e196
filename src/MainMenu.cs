using UnityEngine;

public class MainMenu : MonoBehaviour
{
	public GameObject rateUs;

	// The menu is the screen the back key acts on once it shows; every few showings it asks to be rated.
	void OnEnable()
	{
		Constants.Current_Scene = Constants.Android_Scene.MENU;
		if (!PreferenceManager.HasRatedUs && ++Constants.RATEUS_COUNTER % Constants.SHOW_RATEUS_VALUE == 0)
			rateUs.SetActive(true);
	}

	// Plays the furthest unlocked level through the loading scene, its counters reset.
	public void OnPlayButtonPressed()
	{
		Constants.reset();
		PreferenceManager.setSelectedLevelNumber(PreferenceManager.getLevelNumber());
		Constants.eventRegistrationString += ":PlayButton:Level" + PreferenceManager.getSelectedLevelNumber();
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.eventRegistrationString);
		Constants.Current_Scene = Constants.Android_Scene.LOADING;
		Methods.LoadScene(Constants.SceneName.Loading);
	}
}
