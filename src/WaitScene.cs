using UnityEngine;

public class WaitScene : MonoBehaviour
{
	

	// Use this for initialization
	void Start ()
	{
	 	// Waits one second before loading the Menus scene.
	 	Invoke("loadPlayScene",1);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	 void loadPlayScene()
	{
		 Methods.LoadScene("Menus");
	}
	
	
}
