using UnityEngine;

public class LevelSwitchHandler : MonoBehaviour
{
	public PlayerScript player;
	public HudScript hud;
	public TutorialScript tutorial;
	public EnemySpawnManager spawner;

	// Per station (moveCounter): where the train stands, where it takes the player, the train
	// model left standing there, and where the player fights after getting off.
	public GameObject[] levelTrainPoistionsPositions;
	public Transform[] trainsDestinations;
	public GameObject[] stationTrains;
	public Transform[] missionPositions;

	public int moveCounter;

	private bool isLevelComplete;

	void OnEnable()
	{
		EnemySpawnManager.OnLevelCompleted += OnLevelComplete;
	}

	void OnDisable()
	{
		EnemySpawnManager.OnLevelCompleted -= OnLevelComplete;
	}

	// Intro: the player walks in to his position, then the tutorial or the fight begins (PlayerScript.onMovementComplete).
	public void MovePlayer()
	{
		player.moveplayer(player.playerfinalposition.transform, spawner);
	}

	// After a store visit: off the train to the next station's position, or straight back in.
	public void onMoveToNextMission()
	{
		if (Constants.isMovingFromTrain && moveCounter + 1 < missionPositions.Length)
		{
			moveCounter++;
			isLevelComplete = false;
			player.moveplayer(missionPositions[moveCounter], spawner);
		}
		else
		{
			player.showGuns();
		}
	}

	// The mission is over: the player boards the station's train and rides it away; the
	// complete panel shows on arrival (PlayerScript). Without a train it shows at once.
	public void OnLevelComplete()
	{
		if (isLevelComplete || player.isPlayerDead())
			return;
		isLevelComplete = true;
		Constants.hasGameplayStopped = true;
		player.hideGuns();

		if (moveCounter < levelTrainPoistionsPositions.Length && moveCounter < trainsDestinations.Length
			&& GameObject.FindWithTag("Trains") != null)
		{
			Constants.isMovingFromTrain = true;
			player.moveplayerToTrain(levelTrainPoistionsPositions[moveCounter].transform);
		}
		else
		{
			hud.lvlComplete();
		}
	}

	public void HideStationTrain()
	{
		if (moveCounter < stationTrains.Length)
			stationTrains[moveCounter].SetActive(false);
	}
}
