using UnityEngine;
using System.Collections;

public class LevelSwitchHandler : MonoBehaviour
{
	private const float ARRIVAL_DISTANCE = 2f;

	public PlayerScript player;
	public HudScript hud;
	public TutorialScript tutorial;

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

	// Intro: the player walks in to his position, then the tutorial or the fight begins.
	public void MovePlayer()
	{
		StartCoroutine(walkPlayer(player.playerfinalposition.transform, false));
	}

	// After a store visit: off the train to the next station's position, or straight back in.
	public void onMoveToNextMission()
	{
		if (Constants.isMovingFromTrain && moveCounter + 1 < missionPositions.Length)
		{
			moveCounter++;
			isLevelComplete = false;
			StartCoroutine(walkPlayer(missionPositions[moveCounter], true));
		}
		else
		{
			player.showGuns();
		}
	}

	IEnumerator walkPlayer(Transform target, bool fromTrain)
	{
		NavMeshAgent agent = player.GetComponent<NavMeshAgent>();
		if (fromTrain)
		{
			agent.enabled = false;
			player.transform.position = levelTrainPoistionsPositions[moveCounter].transform.position;
		}
		agent.enabled = true;
		agent.destination = target.position;

		Vector3 offset = target.position - player.transform.position;
		offset.y = 0;
		while (offset.magnitude > ARRIVAL_DISTANCE)
		{
			yield return null;
			offset = target.position - player.transform.position;
			offset.y = 0;
		}

		if (fromTrain)
		{
			agent.enabled = false;
			Constants.isMovingFromTrain = false;
			HideStationTrain();
		}
		Constants.isIntro = false;

		if (!PreferenceManager.getGameTutorialShowin() && tutorial != null)
			tutorial.spawnIntoUnits();
		else
			player.showGuns();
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
