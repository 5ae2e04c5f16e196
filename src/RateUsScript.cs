/*
 * Handles a rating prompt's buttons: yes opens a store link, grants 20 coins and refreshes the top
 * bar; maybe hides it; don't-show marks it rated and destroys it.
 */
using UnityEngine;

public class RateUsScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnYes()
	{
		Application.OpenURL ("market://details?id=com.example.rocket.launcher3d");
		PreferenceManager.HasRatedUs = true;
		PreferenceManager.incrementPlayerCoins (20);
		FindObjectOfType<TopBarScript> ().updateCashAndGems ();
		gameObject.SetActive (false);
	}

	public void OnMayBe()
	{
		gameObject.SetActive (false);
	}

	public void OnDontShow()
	{
		PreferenceManager.HasRatedUs = true;
		GameObject.Destroy(gameObject);
	}
}
