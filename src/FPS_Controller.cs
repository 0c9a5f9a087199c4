/*
 * Draws a smoothed frame-time and frames-per-second readout in the top-left corner while status is
 * true.
 */
using UnityEngine;

public class FPS_Controller : MonoBehaviour {

	public static FPS_Controller Instance;

	void Awake()
	{
		Application.targetFrameRate = 600;
	}

	float deltaTime = 0.0f;
	public bool status = true;

	void Update() {
		if (status) {
			// Moves the average a tenth of the way toward each unscaled frame time, so pausing
			// time does not affect it. An average of 16.7 ms reads as 60 fps.
			deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
		}
	}

	void OnGUI()
	{
		if (status) {
			int w = Screen.width, h = Screen.height;

			GUIStyle style = new GUIStyle ();
			Rect rect = new Rect (0, 0, w, h * 2 / 100);

			style.alignment = TextAnchor.UpperLeft;
			style.fontSize = h * 6 / 100;
			style.normal.textColor = new Color (0.0f, 0.0f, 0.5f, 1.0f);

			float msec = deltaTime * 1000.0f;
			float fps = 1.0f / deltaTime;


			string text = string.Format ("{0:0.0} ms ({1:0.} fps)", msec, fps);
			GUI.Label (rect, text, style);
		}
	}

}
