/*
 * Loading screen. Start shows a random info text, or the welcome text if the game tutorial hasn't
 * been shown, then loads the selected level's scene in the background. Update copies the load
 * progress into the bar's x scale and a percentage label on every frame.
 */
using UnityEngine;
using System.Collections;

public class SwitchScreenScript : MonoBehaviour {
	
	public GameObject emptyProgressBar;
	public TextMesh LoadingText;
	public TextMesh WellComeText;
	AsyncOperation async;

	public GameObject[] infoText;
	
	// Use this for initialization
	IEnumerator Start(){
		int infoIndex = Random.Range(0,infoText.Length);
		infoText[infoIndex].SetActive(true);
		Constants.Current_Scene = Constants.Android_Scene.LOADING;
		// On a first run without the game tutorial, the welcome text replaces the random tip.
		if(!PreferenceManager.getGameTutorialShowin()){
			WellComeText.gameObject.SetActive(true);
      		infoText[infoIndex].SetActive(false);
      	}
      	else  {
      		WellComeText.gameObject.SetActive(false);
      	}
		int level = PreferenceManager.getSelectedLevelNumber();
		
		// Levels 1 to 12 map to scenes "Level1" to "Level12"; any other number falls back to
		// Level1.
		switch(level) {
		case 1:
		    async = Application.LoadLevelAsync("Level1");
			break;
		case 2:
			async = Application.LoadLevelAsync("Level2");
			break;
		case 3:
			async = Application.LoadLevelAsync("Level3");
			break;
		case 4:
			async = Application.LoadLevelAsync("Level4");
			break;
		case 5:
			async = Application.LoadLevelAsync("Level5");
			break;
		case 6:
			async = Application.LoadLevelAsync("Level6");
			break;
		case 7:
			async = Application.LoadLevelAsync("Level7");
			break;
		case 8:
			async = Application.LoadLevelAsync("Level8");
			break;
		case 9:
			async = Application.LoadLevelAsync("Level9");
			break;
		case 10:
			async = Application.LoadLevelAsync("Level10");
			break;
		case 11:
			async = Application.LoadLevelAsync("Level11");
			break;
		case 12:
			async = Application.LoadLevelAsync("Level12");
			break;
		default:
			async = Application.LoadLevelAsync("Level1"); 
			break;
		} 

		yield return async;
	}
	
	// Update is called once per frame
	void  Update () {
		if( async != null ) {
			emptyProgressBar.transform.localScale = new Vector3(async.progress, 1, 1);
			// progress runs from 0 to 1: 0.45 shows "LOADING 45 %", and the int cast truncates, so
			// 0.999 shows 99.
			LoadingText.text =  string.Format("LOADING {0} %", (int)(async.progress*100));	
		}
	}
}
