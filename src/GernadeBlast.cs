/*
 * Applies a grenade blast: startGernadeAttack first resets and shows the fading object, then finds
 * every active object tagged "enemy". It passes Constants.GERNADE_DAMAGE to each one's
 * EnemyScript, so every tagged object must carry that component.
 */
using UnityEngine;

public class GernadeBlast : MonoBehaviour {
	private GameObject[] enemies;
	public Renderer fading;
	private Color orignalColor;
	
	void Start () 
	{
		orignalColor = fading.material.color;
	}
	
	void onEnable()
	{
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void startGernadeAttack()
	{
		reset();
		fading.gameObject.SetActive(true);
		getEnemies();
		
		if(enemies.Length == 0)
			return;
		else
		{
			for(int i = 0; i < enemies.Length; i++)
				enemies[i].GetComponent<EnemyScript>().setDamage(Constants.GERNADE_DAMAGE);
		}
	}
	
	void getEnemies()
	{
		enemies = GameObject.FindGameObjectsWithTag("enemy");
		
		for(int i = 0,j = enemies.Length; i < j; i++)
			Debug.Log("Name:::"+ enemies[i].name);			
	}
	
	void reset()
	{
		// Keeps the material's RGB and forces alpha back to 1, so each blast's fade starts fully
		// opaque.
		fading.material.color = new Color(fading.material.color.r,fading.material.color.g,fading.material.color.b,1);
		fading.gameObject.GetComponent<Fading>().Fade(true);
	}
}
