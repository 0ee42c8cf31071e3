// Stand-in for NGUI 2's widgets (UIWidget, UILabel, UISprite, UISlicedSprite, UITexture) and the
// assets they point at (UIAtlas, UIFont). Nothing is drawn: a widget keeps what the game sets
// (text, sprite name, color, alpha, depth, pivot) so the screen can be read back.
using System;
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		Left,
		Center,
		Right
	}

	Color mColor = Color.white;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { mColor = new Color(mColor.r, mColor.g, mColor.b, value); }
	}

	public int depth { get; set; }

	public Pivot pivot { get; set; } = Pivot.Center;

	/// <summary>Would size the widget to its pixels; there are no pixels here.</summary>
	public virtual void MakePixelPerfect()
	{
	}

	/// <summary>The widget's size before its transform's scale: a unit square, a label's text.</summary>
	internal virtual Vector2 localSize
	{
		get { return Vector2.one; }
	}
}

public class UILabel : UIWidget
{
	string mText = string.Empty;

	public string text
	{
		get { return mText; }
		set { mText = value ?? string.Empty; }
	}

	public UIFont font { get; set; }

	public int lineWidth { get; set; }

	/// <summary>The printed size in units of the font's size: half a unit a character, a unit a
	/// line; nothing for an empty text.</summary>
	public Vector2 relativeSize
	{
		get
		{
			if (mText.Length == 0)
				return Vector2.zero;
			string[] lines = mText.Split('\n');
			int longest = 0;
			foreach (string line in lines)
				longest = Math.Max(longest, line.Length);
			return new Vector2(longest * 0.5f, lines.Length);
		}
	}

	internal override Vector2 localSize
	{
		get { return relativeSize; }
	}
}

public class UISprite : UIWidget
{
	string mSpriteName = string.Empty;

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value ?? string.Empty; }
	}

	public UIAtlas atlas { get; set; }

	public float fillAmount { get; set; } = 1f;

	/// <summary>The sprite's outer rectangle in its atlas; the atlases hold no sprites here, so
	/// it is empty (the caller falls back to a fixed size for that).</summary>
	public Rect GetOuter()
	{
		return new Rect(0, 0, 0, 0);
	}
}

public class UISlicedSprite : UISprite
{
}

public class UITexture : UIWidget
{
	Texture mTexture;

	public Material material { get; set; }

	public Texture mainTexture
	{
		get { return mTexture != null ? mTexture : material != null ? material.mainTexture : null; }
		set { mTexture = value; }
	}
}

public class UIAtlas : MonoBehaviour
{
}

public class UIFont : MonoBehaviour
{
}
