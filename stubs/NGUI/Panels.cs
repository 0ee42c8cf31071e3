// Stand-in for NGUI 2's panels and layout: UIPanel (clipping), UIDrawCall.Clipping,
// UIDraggablePanel (a scroll view), UIDragPanelContents and UITable. They keep what the game sets;
// nothing is scrolled or laid out.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping
	{
		None,
		SoftClip
	}
}

public class UIPanel : MonoBehaviour
{
	bool hasClipping;
	UIDrawCall.Clipping mClipping;

	/// <summary>A scroll view's panel clips what it scrolls, as the scenes set it; another panel
	/// does not, until told.</summary>
	public UIDrawCall.Clipping clipping
	{
		get
		{
			if (hasClipping)
				return mClipping;
			return GetComponent<UIDraggablePanel>() != null ? UIDrawCall.Clipping.SoftClip : UIDrawCall.Clipping.None;
		}
		set
		{
			hasClipping = true;
			mClipping = value;
		}
	}

	/// <summary>The clipped area: center x, center y, width, height.</summary>
	public Vector4 clipRange { get; set; }

	public Vector2 clipSoftness { get; set; }
}

/// <summary>A scroll view; its contents stay where they are put.</summary>
[RequireComponent(typeof(UIPanel))]
public class UIDraggablePanel : MonoBehaviour
{
	public void ResetPosition()
	{
	}

	public void UpdateScrollbars(bool recalculateBounds)
	{
	}

	public void DisableSpring()
	{
	}
}

public class UIDragPanelContents : MonoBehaviour
{
}

public class UITable : MonoBehaviour
{
	/// <summary>Asks for a Reposition at the end of the frame.</summary>
	public bool repositionNow;

	/// <summary>Would lay the children out; they keep the places the game gives them.</summary>
	public void Reposition()
	{
		repositionNow = false;
	}

	void LateUpdate()
	{
		if (repositionNow)
			Reposition();
	}
}
