/*
 * Keeps a sprite's position, scale and color as plain float fields that callers edit freely.
 * Nothing reaches the Transform or tk2dSprite until the matching Render method copies the fields
 * into cached structs and assigns them. The Reset methods set scale or color back to 1 and render
 * at once.
 */
using UnityEngine;

public class FieldSprite : MonoBehaviour
{
	public tk2dSprite ani;
	private Vector3 _position;
	private Vector3 _scale;
	private Color _color;
	private Transform _transform;

	public float x;
	public float y;
	public float z;
	public float scaleX;
	public float scaleY;
	public float scaleZ;
	public float colorR;
	public float colorG;
	public float colorB;
	public float colorA;

	/// <summary>
	/// Position fields start from the current local position, but scale and color start at 1
	/// without reading the Transform or sprite.
	/// </summary>
	void Awake()
	{
		_transform = transform;
		x = _transform.localPosition.x;
		y = _transform.localPosition.y;
		z = _transform.localPosition.z;
		_position = new Vector3(x, y, z);

		scaleX = 1;
		scaleY = 1;
		scaleZ = 1;
		_scale = new Vector3(1, 1, 1);

		colorR = 1;
		colorG = 1;
		colorB = 1;
		colorA = 1;
		_color = new Color(1, 1, 1, 1);
	}

	public void RenderPosition()
	{
		// Skips the write while no Transform is cached, which is the case before Awake runs.
		if (_transform != null)
		{
			_position.x = x;
			_position.y = y;
			_position.z = z;
			_transform.localPosition = _position;
		}
	}

	public void RenderScale()
	{
		_scale.x = scaleX;
		_scale.y = scaleY;
		_scale.z = scaleZ;
		_transform.localScale = _scale;
	}

	public void RenderColor()
	{
		_color.r = colorR;
		_color.g = colorG;
		_color.b = colorB;
		_color.a = colorA;

		ani.color = _color;
	}

	public void ResetScale()
	{
		scaleX = 1;
		scaleY = 1;
		scaleZ = 1;
		RenderScale();
	}

	public void ResetColor()
	{
		colorR = 1;
		colorG = 1;
		colorB = 1;
		colorA = 1;
		RenderColor();
	}
}
