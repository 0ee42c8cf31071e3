// Stand-in for 2D Toolkit's static sprites (tk2dSprite, tk2dSlicedSprite) and its sprite collection
// type: the art is not here, so a sprite only keeps the values the game sets on it.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	Color tint = Color.white;

	public Color color
	{
		get { return tint; }
		set { tint = value; }
	}

	/// <summary>The area a blank frame covers, in the sprite's own space.</summary>
	public Bounds GetBounds()
	{
		return new Bounds(Vector3.zero, new Vector3(64f, 64f, 0f));
	}
}

/// <summary>A sprite stretched to a size (the game only sets the size).</summary>
public class tk2dSlicedSprite : tk2dSprite
{
	Vector2 size = new Vector2(64f, 64f);

	public Vector2 dimensions
	{
		get { return size; }
		set { size = value; }
	}
}

/// <summary>The sprite sheet a sprite draws from; the game only names the type.</summary>
public class tk2dSpriteCollectionData : MonoBehaviour
{
}
