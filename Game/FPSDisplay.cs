/*
 * Debug overlay that shows smoothed frame time and frames per second, with keypad keys to change
 * Time.timeScale. Minus and plus step the scale by 0.1, divide pauses, multiply restores 1, and
 * Enter runs one frame and then pauses.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
	private float deltaTime = 0.0f;
	private float	fOneTick = 0.0f;
	void Update()
	{
		DebugManager.GetInstance().bSpeedControl = true;
		if( DebugManager.GetInstance().bSpeedControl == false )
			return;
		
		if( Time.timeScale >= 1.0f )
			deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
		if( fOneTick > 0.0f )
		{
			fOneTick -= Time.deltaTime;
			if( fOneTick <= 0.0f )
			{
				Time.timeScale = 0.0f;
				// Setting -1 makes the single step pause once without repeating.
				fOneTick = -1.0f;
			}
		}
		if( Input.GetKeyUp(KeyCode.KeypadMinus) == true &&  Time.timeScale > 0.1f )
			Time.timeScale -= 0.1f;
		if( Input.GetKeyUp(KeyCode.KeypadPlus) == true )
			Time.timeScale += 0.1f;
		if( Input.GetKeyUp(KeyCode.KeypadDivide) == true )
			Time.timeScale = 0.0f;
		if( Input.GetKeyUp(KeyCode.KeypadMultiply) == true )
			Time.timeScale = 1.0f;
		if( Input.GetKeyUp(KeyCode.KeypadEnter) == true )
		{
			Time.timeScale = 1.0f;
			fOneTick = +0.00001f;
		}
	}
	void OnGUI()
	{
		if( DebugManager.GetInstance() == null || DebugManager.GetInstance().bSpeedControl == false )
			return;
		
		int w = Screen.width, h = Screen.height;
		
		GUIStyle style = new GUIStyle();
		
		Rect rect = new Rect(300, 0, w, h * 2 / 100);
		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = h * 3 / 100;
		style.normal.textColor = new Color (1.0f, 0.0f, 0.5f, 1.0f);
		float msec = deltaTime * 1000.0f;
		// A deltaTime of 0.02 shows 20.0 ms and 50 fps.
		float fps = 1.0f / deltaTime;
		
		string text = string.Format("{0:0.0} ms ({1:0.} fps) / TimeScale {2}", msec, fps, Time.timeScale);
		GUI.Label(rect, text, style);
	}
}
