using UnityEngine;

public class LevelCompleteFailScript : MonoBehaviour
{
	public GameObject completePanel;
	public GameObject failPanel;
	public TextMesh txtTitle;
	public LevelUpScript levelUp;
	public EnemySpawnManager spawner;

	// HudScript sets Constants.isGameOver before it shows this panel: true for a failed level. The level's
	// top bar shows over the panel.
	void OnEnable()
	{
		Constants.Current_Scene = Constants.Android_Scene.LEVELFAILCOMPLETE;
		bool failed = Constants.isGameOver;
		completePanel.SetActive(!failed);
		failPanel.SetActive(failed);

		int level = PreferenceManager.getSelectedLevelNumber();
		txtTitle.text = "LEVEL " + level + (failed ? " FAILED" : " COMPLETE");
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Level" + level + (failed ? ":Fail" : ":Complete"));

		// A completed level's cash reward and XP; reaching the XP level's maximum raises it and shows the level-up dialog.
		if (!failed)
		{
			PreferenceManager.incrementPlayerCash(spawner.getLevelManager().calculateStageCompletionCash());
			STATCONSTANTS.calculateAndSaveXp(Constants.total_kill, 0);
			if (STATCONSTANTS.updateXpLevel())
				levelUp.gameObject.SetActive(true);
			PlayServicesManager.SubmitScore(level, PlayServicesManager.LEADERBOARD_ID_MISSIONS);
		}
		Constants.getHud().TopBar.SetActive(true);
	}
}
