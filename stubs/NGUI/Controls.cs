// Stand-in for NGUI 2's controls and touch input: UIButton, UIButtonScale, UICheckbox, UISlider,
// UIInput, UIEventListener and UICamera, whose Tap delivers a touch to an object the way a finger
// on the screen would (OnPress(true), OnPress(false), OnClick).
using UnityEngine;

/// <summary>A button: enabled while its collider is, so a disabled button cannot be tapped.</summary>
[RequireComponent(typeof(BoxCollider))]
public class UIButton : MonoBehaviour
{
	/// <summary>The game's own addition: the sprite with the button's caption.</summary>
	public UISprite spText;

	public Color disabledColor = Color.grey;

	bool hasDefaultColor;
	Color defaultColor;

	public bool isEnabled
	{
		get
		{
			Collider col = collider;
			return col == null || col.enabled;
		}
		set
		{
			Collider col = collider;
			if (col == null)
				col = gameObject.AddComponent<BoxCollider>();
			col.enabled = value;
			UpdateColor(value, false);
		}
	}

	/// <summary>Colors the widget on the button's object: its first color, or disabledColor.</summary>
	public void UpdateColor(bool shouldBeEnabled, bool immediate)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget == null)
			return;
		if (!hasDefaultColor)
		{
			hasDefaultColor = true;
			defaultColor = widget.color;
		}
		widget.color = shouldBeEnabled ? defaultColor : disabledColor;
	}
}

/// <summary>Would scale the button while pressed; the game only switches it on and off.</summary>
public class UIButtonScale : MonoBehaviour
{
}

public class UICheckbox : MonoBehaviour
{
	/// <summary>The state before anything sets isChecked (the scenes that set it are not here).</summary>
	public bool startsChecked;

	bool hasState;
	bool mChecked;

	public bool isChecked
	{
		get { return hasState ? mChecked : startsChecked; }
		set
		{
			hasState = true;
			mChecked = value;
		}
	}

	/// <summary>A tap flips it while the checkbox is enabled.</summary>
	protected virtual void OnClick()
	{
		if (enabled)
			isChecked = !isChecked;
	}
}

public class UISlider : MonoBehaviour
{
	public Transform foreground;

	float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

public class UIInput : MonoBehaviour
{
	public UILabel label;

	string mText = string.Empty;

	/// <summary>What was typed; the label shows it.</summary>
	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? string.Empty;
			if (label != null)
				label.text = mText;
		}
	}
}

/// <summary>Handlers for an object's touches, called with the object.</summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	/// <summary>The object's listener, added the first time.</summary>
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null)
			listener = go.AddComponent<UIEventListener>();
		return listener;
	}

	void OnClick()
	{
		if (onClick != null)
			onClick(gameObject);
	}

	void OnPress(bool isPressed)
	{
		if (onPress != null)
			onPress(gameObject, isPressed);
	}
}

public class UICamera : MonoBehaviour
{
	/// <summary>The camera that saw the last touch.</summary>
	public static Camera currentCamera;

	/// <summary>Where the last touch was, in screen pixels.</summary>
	public static Vector2 lastTouchPosition;

	/// <summary>Taps an object: nothing happens (false) when it is not active or its collider is
	/// switched off; otherwise it gets OnPress(true), OnPress(false) and OnClick, every component
	/// that has them, and the answer is true.</summary>
	public static bool Tap(GameObject go)
	{
		if (go == null || !go.activeInHierarchy)
			return false;
		Collider col = go.GetComponent<Collider>();
		if (col != null && !col.enabled)
			return false;
		currentCamera = cameraFor(go);
		Vector3 world = go.transform.position;
		lastTouchPosition = currentCamera != null
			? new Vector2(currentCamera.WorldToScreenPoint(world).x, currentCamera.WorldToScreenPoint(world).y)
			: new Vector2(Screen.width / 2f, Screen.height / 2f);
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		if (go == null)
			return true;
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		if (go == null)
			return true;
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return true;
	}

	/// <summary>The camera above the object (NGUI's UI camera is a parent of its widgets), else the
	/// scene's UI camera, else the main camera.</summary>
	static Camera cameraFor(GameObject go)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			Camera cam = t.GetComponent<Camera>();
			if (cam != null)
				return cam;
		}
		UICamera ui = (UICamera)Object.FindObjectOfType(typeof(UICamera));
		if (ui != null && ui.GetComponent<Camera>() != null)
			return ui.GetComponent<Camera>();
		return Camera.main;
	}
}
