/*
 * Full-screen fade: Awake publishes the last-awakened instance through Instance. startFading shows
 * an opaque black overlay and lerps it to transparent over FADE_TIME seconds, then disables its
 * renderer. enableOverlay re-shows the overlay only when PreferenceManager.getGameTutorialShowin
 * returns true.
 */
using UnityEngine;
using System.Collections;

public class tk2dFadingScript : MonoBehaviour {
	
	public static tk2dFadingScript Instance{ get; private set; }

	
	private Color startColor = new Color(0,0,0,1);
	private	Color endColor = new Color(0,0,0,0);
	public tk2dSprite overlay;
	private const float FADE_TIME = 4;
	
	void Awake () {
		Instance = this;
	}
	
	public void enableOverlay(){

		if( PreferenceManager.getGameTutorialShowin() )
			reset();
	}
	
	public void startFading () {
		reset();
		StartCoroutine("fadeRoutine");
	}
	
	private IEnumerator fadeRoutine() {
		float timer = 0;
		float percent = 0;

		
		float currentAlpha = 0;
		
		
		while (timer<=FADE_TIME) {
			timer += Time.deltaTime;
			// Example: 2 seconds into the 4-second fade gives percent 0.5, so alpha is 0.5. The
			// clamp holds the last frame at exactly transparent.
			percent = timer/FADE_TIME;
			if (percent>1) percent = 1;			
			overlay.color = Color.Lerp (startColor,endColor,percent);
			yield return null;
		}
		// Disabling the renderer after the loop hides the overlay fully; reset turns it back on.
		overlay.renderer.enabled = false;
	}
	
	private void reset () {
		overlay.color = startColor;
		overlay.renderer.enabled = true;
	}
}
