/*
 * Deactivates a level's enemy objects and then any extra listed objects in one RecycleAll call. A
 * null or empty list is skipped, so either field may be left unset.
 */
using UnityEngine;

public class CustomRecycling : MonoBehaviour {
	
	public GameObject[] NeedToRecycle;
	
	public Level1 levelsEnemies;
	
	public void RecycleAll()
	{
		disableLevelEnemies();
		disableOthers();
	}
	
	private void disableLevelEnemies()
	{
		if (levelsEnemies != null && levelsEnemies.enemies.Length > 0) 
		{
			for(int i = 0; i < levelsEnemies.enemies.Length; i++)
			{
				levelsEnemies.enemies[i].SetActive(false);
			}
		}
	}
	
	private void disableOthers()
	{
		if (NeedToRecycle != null && NeedToRecycle.Length > 0) 
		{
			for(int i = 0; i < NeedToRecycle.Length; i++)
			{
				NeedToRecycle[i].SetActive(false);
			}
		}
	}
	
	// Update is called once per frame
	public void Update () 
	{
	}
}
