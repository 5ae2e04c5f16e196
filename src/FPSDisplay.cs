/*
 * Shows frame time and frames per second in the top-left tenth of the screen, using a smoothed
 * delta time, and keeps its object across scene loads.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{

	float deltaTime = 0.0f;
	void Start()
	{
		DontDestroyOnLoad(gameObject);
	}
	void Update()
	{
		// Running average that moves a tenth of the way toward each new frame time.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}

	void OnGUI()
	{
		int w = Screen.width, h = Screen.height;

		GUIStyle style = new GUIStyle();

		Rect rect = new Rect(0, 0, w, h * 10 / 100);
		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = h * 10 / 100;
		style.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1.0f);
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
		GUI.Label(rect, text, style);
	}
}
