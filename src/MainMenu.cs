using UnityEngine;

public class MainMenu : MonoBehaviour
{
	// The menu is the screen the back key acts on once it shows.
	void OnEnable()
	{
		Constants.Current_Scene = Constants.Android_Scene.MENU;
	}

	// Plays the furthest unlocked level through the loading scene.
	public void OnPlayButtonPressed()
	{
		PreferenceManager.setSelectedLevelNumber(PreferenceManager.getLevelNumber());
		Constants.eventRegistrationString += ":PlayButton:Level" + PreferenceManager.getSelectedLevelNumber();
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.eventRegistrationString);
		Constants.Current_Scene = Constants.Android_Scene.LOADING;
		Methods.LoadScene(Constants.SceneName.Loading);
	}
}
