/*
 * Displays a smoothed frame time and frame rate in black text in the top-left corner, with the
 * font sized to 2% of the screen height.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour {

    float deltaTime = 0.0f;

    void Update()
    {
        // Each frame moves the average 10% toward the latest delta: 0.020 and 0.010 give 0.019.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
		int w = Screen.width, h = Screen.height;

		GUIStyle style = new GUIStyle();
		 
		// Integer math: h = 1400 gives a rect 28 high and font size 28.
		Rect rect = new Rect(0, 0, w, h * 2 / 100);
		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = h * 2 / 100;
		style.normal.textColor = new Color (0.0f, 0.0f, 0.0f, 1.0f);
		float msec = deltaTime * 1000.0f;
		// A smoothed delta of 0.02 shows as 20.0 ms (50 fps).
		float fps = 1.0f / deltaTime;
        string FpsText = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, FpsText, style);
    } 
}
