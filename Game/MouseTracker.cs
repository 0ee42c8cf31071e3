// Follows the pointer (the mouse in the editor, the first touch on a phone) during the run.
using UnityEngine;

/// <summary>
/// Each frame it keeps where the pointer is and whether it is pressed.
/// </summary>
public class MouseTracker : MonoBehaviour
{
	public Vector3 position { get; private set; }
	public bool isPressed { get; private set; }

	void Update()
	{
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			position = new Vector3(touch.position.x, touch.position.y, 0f);
			isPressed = true;
		}
		else
		{
			position = Input.mousePosition;
			isPressed = Input.GetMouseButton(0);
		}
	}
}
