using UnityEngine;

public class DayNightCycle : MonoBehaviour {

	public Color[] colors ;
	
	private int cc = 0;
	// Use this for initialization
	void Awake () {

	}
	
	public int changeTime()
	{
		RenderSettings.skybox.SetColor("_Tint",colors[cc++ % colors.Length]);
		return cc;
	}
}
