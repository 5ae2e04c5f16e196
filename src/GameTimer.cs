/*
 * Counts a level's time down on a coroutine, shows it as mm:ss in an optional TextMesh and ends
 * the level through switchHandler when it runs out. setTimer must be called first to set the
 * duration; startTimer and stopTimer start and stop the countdown by coroutine name, while
 * pauseTimer and resumeTimer only freeze or unfreeze it.
 */
using UnityEngine;
using System.Collections;

public class GameTimer : MonoBehaviour {

	public TextMesh txtTime;
	protected float levelTime;
	public LevelSwitchHandler switchHandler;
	protected float currentTime;
	protected bool isPaused;

	private HudScript hud;

	// Use this for initialization
	void Awake () {
		hud = Constants.getHud();
	}

	public void setTimer(float pLevelTime) {
		levelTime = pLevelTime;
		currentTime = levelTime;

		if(txtTime != null) {
			txtTime.text = formattedTime();
		}
	}
	public void startTimer() {

		StartCoroutine("reverseTimerRoutine");
	}
	public void stopTimer() {
		StopCoroutine("reverseTimerRoutine");
	}
	public void pauseTimer() {
		isPaused = true;
	}
	public void resumeTimer() {
		isPaused = false;
	}

	public void timerOver() {
        Constants.hasGameplayStopped = true;
		switchHandler.OnLevelComplete();
	}


    IEnumerator simpleTimerRoutine()
    {
        while (currentTime < levelTime)
        {
            if (!isPaused)
            {
                currentTime += Time.deltaTime;
                if (txtTime != null)
                {
                    txtTime.text = formattedTime();
                }
            }

            yield return null;
        }
        timerOver();
    }

	/// <summary>
	/// Restarts from levelTime on each start and ends only once currentTime drops below zero, so a
	/// level of 0 still runs one frame; while paused, frames pass without changing the time.
	/// </summary>
	IEnumerator reverseTimerRoutine() {
		
		currentTime = levelTime;
		while(currentTime >= 0f) {
			
			if(!isPaused) {
				currentTime -= Time.deltaTime;
				
				if(txtTime != null) {
					txtTime.text = formattedTime();
				}
			}
			
			yield return null;
		}
		
		timerOver();
		
	}
	
	/// <summary>
	/// Truncates toward zero and pads both parts to two digits: 125.7 gives "02:05", and a final
	/// value such as -0.01 truncates to 0, giving "00:00".
	/// </summary>
	public string formattedTime()

    {
		int minutes = (int)currentTime / 60;
		int seconds = (int)currentTime % 60;
		
		string secondStr = (seconds < 10 ? "0" : string.Empty) + seconds;
		string minuteStr = (minutes < 10 ? "0" : string.Empty) + minutes;
		
		return minuteStr+ ":" + secondStr;
	}

}
