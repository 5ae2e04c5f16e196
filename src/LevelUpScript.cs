/*
 * Slides this panel to preset point 0 when it is shown; OnYes resumes play, slides it to point 1
 * and then hides it.
 */
using UnityEngine;

public class LevelUpScript : MonoBehaviour
{

	private AnimateTweenUsingPositionArray tweenObject;

	void Start ()
	{
	}
	
	void Update ()
	{
	}

	void OnEnable ()
	{
		tweenObject = gameObject.GetComponent<AnimateTweenUsingPositionArray> ();
		tweenObject.MoveToPostion (0,false,0f);
	}

	void OnYes ()
	{
		Methods.resumeGame ();
		tweenObject.MoveToPostion (1, true, 0f);
	}
}
