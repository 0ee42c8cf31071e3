// The run's 2D camera: it zooms the field by scale; CameraManager moves it.
using UnityEngine;

/// <summary>
/// scale is the zoom of the field: 0.75 in a run, lower to show more of the field (the boss
/// entrance zooms out to 0.5). The camera shows the screen's half height over scale as its own
/// half height.
/// </summary>
public class c_tk2dGameCamera : MonoBehaviour
{
	public float scale = 0.75f;

	void LateUpdate()
	{
		Camera cam = GetComponent<Camera>();
		if (cam != null && scale > 0f)
		{
			cam.orthographicSize = Screen.height * 0.5f / scale;
		}
	}
}
