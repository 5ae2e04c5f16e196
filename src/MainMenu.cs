using UnityEngine;

public class MainMenu : MonoBehaviour
{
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
