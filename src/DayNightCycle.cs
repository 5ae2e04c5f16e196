/*
 * Sets the skybox material's _Tint to the next entry of colors, wrapping around, on each
 * changeTime call.
 */
using UnityEngine;

public class DayNightCycle : MonoBehaviour {

	public Color[] colors ;
	
	private int changeCount = 0;
	// Use this for initialization
	void Awake () {

	}
	
	public int changeTime()
	{
		RenderSettings.skybox.SetColor("_Tint",colors[changeCount++ % colors.Length]);
		return changeCount;
	}
}
