/*
 * Moves this object's local position to one of a list of preset points with iTween, and can
 * deactivate the object when the move ends. A zero delay in the three-argument overload starts the
 * tween at once and lets iTween's completion message call disable. Any other delay, and every call
 * with a callback, runs a coroutine that waits, tweens, waits the tween time, calls back and then
 * deactivates.
 */
using UnityEngine;
using System.Collections;

public class AnimateTweenUsingPositionArray : MonoBehaviour
{

	public Vector3[] positionTarget;
	public float time=0.7f;
	public iTween.EaseType easetype=iTween.EaseType.linear;

	public void MoveToPostion(int i, bool shouldDisableAfterFinish, float delay)
	{
		// An index at or past the end of the array is ignored, so nothing moves.
		if(i<positionTarget.Length)
		{
			if(delay == 0)
			{
				startWithoutDelay(i, shouldDisableAfterFinish);
			}else
			{
				StartCoroutine(startAfterDelay(i, shouldDisableAfterFinish, delay, () => { }));
			}
		}
	}
	public void MoveToPostion(int i, bool shouldDisableAfterFinish, float delay, System.Action onComplete)
	{
		if(i<positionTarget.Length)
		{
			StartCoroutine(startAfterDelay(i, shouldDisableAfterFinish, delay , onComplete));
		}
	}
	
	IEnumerator startAfterDelay(int i, bool shouldDisable, float delay, System.Action onComplete)
	{
		yield return new WaitForSeconds(delay);
		// Stops any tween already running on this object so the new move does not compete with it.
		iTween.Stop(gameObject);
		iTween.MoveTo(gameObject,iTween.Hash("position",positionTarget[i],"time",time,"islocal",true,"easetype",easetype));
		// Waiting the tween's own duration puts onComplete after the move should have finished.
		yield return new WaitForSeconds(time);
		onComplete();
		if(shouldDisable)
		{
			gameObject.SetActive(false);
		}
	}
	
	void startWithoutDelay(int i, bool shouldDisable)
	{
		iTween.Stop(gameObject);
		if(shouldDisable)
		{
			// When the move ends, iTween sends "disable" to this object as a message, which
			// reaches the private method below.
			iTween.MoveTo(gameObject,iTween.Hash("position",positionTarget[i],"time",time,"islocal",true,"easetype",easetype,"oncomplete","disable"));
		}
		else
		{
			iTween.MoveTo(gameObject,iTween.Hash("position",positionTarget[i],"time",time,"islocal",true,"easetype",easetype));
		}
	}
	
	void disable()
	{
		gameObject.SetActive(false);
	}

}
