// The base of the run's field objects (player, pets, coins, hurdles, lands, bosses, weapons, effects):
// position, speed, rotation, scale and colour kept in plain fields and written to the transform and
// sprite by the Render methods, and the collision bodies that HitTest compares.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Field values change nothing on screen until the matching Render method copies them to the
/// transform or the sprite. y and up are upwards; the object is drawn at (x + marginX, y + marginY,
/// z + marginZ).
/// Bodies are the BoxColliders of the object and its children, read in Awake in hierarchy order;
/// SetBodyIndex picks the one that body_left/right/top/bottom/center_x/center_y describe, placed at
/// the object's current position and scale (or at those of the body delegate while one is set).
/// </summary>
public class FieldObject : MonoBehaviour
{
	public tk2dAnimatedSprite ani;
	public ParticleSystem particle;
	public ParticleSystem particle2;
	public ParticleSystem animatorParticle;

	public float x;
	/// <summary>
	/// The field behind y, for callers that need y by reference.
	/// </summary>
	public float _y;
	public float z;
	public float dx;
	public float dy;
	public float rotation;
	public float scaleX = 1f;
	public float scaleY = 1f;
	public float colorR = 1f;
	public float colorG = 1f;
	public float colorB = 1f;
	public float colorA = 1f;
	public float lastX;
	public float lastY;
	public float marginX;
	public float marginY;
	public float marginZ;

	public string type;

	[System.NonSerialized]
	public Xbool2 isAir = new Xbool2(false);

	private Main _main;
	private Transform _transform;
	private Vector3 _position;
	private Vector3 _scale = Vector3.one;

	private List<Rect> _bodies = new List<Rect>();
	private int _bodyIndex;
	private FieldObject _bodyDelegate;

	public float y
	{
		get { return _y; }
		set { _y = value; }
	}

	/// <summary>
	/// The run's Main. It is looked up, not set in the scene, so field objects outside the game
	/// scene (the ride previews of the menus) never bring a Main with them.
	/// </summary>
	public Main main
	{
		get
		{
			if (_main == null)
			{
				_main = Main.GetInstance();
			}
			return _main;
		}
	}

	void Awake()
	{
		FuncAwake();
	}

	/// <summary>
	/// Starts the fields from the transform as placed, so a placed object does not jump on its first
	/// Render, and reads the collision bodies.
	/// </summary>
	protected virtual void FuncAwake()
	{
		_transform = transform;
		x = _transform.localPosition.x;
		_y = _transform.localPosition.y;
		z = _transform.localPosition.z;
		scaleX = _transform.localScale.x;
		scaleY = _transform.localScale.y;
		rotation = _transform.localEulerAngles.z;
		if (rotation > 180f)
		{
			rotation -= 360f;
		}
		colorR = colorG = colorB = colorA = 1f;

		if (ani == null)
		{
			ani = GetComponentInChildren<tk2dAnimatedSprite>(true);
		}

		ReadColiderBodies();
	}

	private Transform cachedTransform
	{
		get
		{
			if (_transform == null)
			{
				_transform = transform;
			}
			return _transform;
		}
	}

	#region render
	public void RenderPosition()
	{
		_position.x = x + marginX;
		_position.y = _y + marginY;
		_position.z = z + marginZ;
		cachedTransform.localPosition = _position;
	}

	public void SetPos(float x_p, float y_p)
	{
		x = x_p;
		_y = y_p;
		RenderPosition();
	}

	/// <summary>
	/// rotation is in degrees about the screen's z axis.
	/// </summary>
	public void RenderRotation()
	{
		cachedTransform.localRotation = Quaternion.Euler(0f, 0f, rotation);
	}

	public void RenderResetRotation()
	{
		rotation = 0f;
		cachedTransform.localRotation = Quaternion.identity;
	}

	public void RenderScale()
	{
		_scale.x = scaleX;
		_scale.y = scaleY;
		_scale.z = cachedTransform.localScale.z;
		cachedTransform.localScale = _scale;
	}

	public void ResetScale()
	{
		scaleX = 1f;
		scaleY = 1f;
		RenderScale();
	}

	public void RenderColor()
	{
		RenderColor(false);
	}

	/// <summary>
	/// Colours the object's own sprite; with withChildren_p also every other sprite below it.
	/// </summary>
	public virtual void RenderColor(bool withChildren_p)
	{
		Color color = new Color(colorR, colorG, colorB, colorA);
		if (ani != null)
		{
			ani.color = color;
		}
		if (withChildren_p)
		{
			foreach (tk2dSprite sprite in GetComponentsInChildren<tk2dSprite>(true))
			{
				sprite.color = color;
			}
		}
	}

	/// <summary>
	/// Shows or hides the sprite; the object itself stays active and keeps moving.
	/// </summary>
	public void SetVisible(bool isVisible_p)
	{
		if (ani == null)
		{
			return;
		}
		if (ani.gameObject != gameObject)
		{
			ani.gameObject.SetActive(isVisible_p);
		}
		else if (ani.renderer != null)
		{
			ani.renderer.enabled = isVisible_p;
		}
	}

	/// <summary>
	/// Parks the object off screen at (-1000, -1000), where the pools keep their idle objects.
	/// </summary>
	public void RemoveFromScreen()
	{
		x = -1000f;
		_y = -1000f;
		RenderPosition();
	}
	#endregion

	#region motion
	/// <summary>
	/// gravity_p is the change of dy per frame at 60 frames a second (negative pulls down); both the
	/// fall speed and the move are scaled by the frame's time. Only an object in the air falls: one
	/// standing on the ground (Land) keeps its height.
	/// </summary>
	public void MoveGravityDropWithDeltaTime(float gravity_p)
	{
		if (isAir == false)
		{
			return;
		}
		float frames = Time.smoothDeltaTime * 60f;
		dy += gravity_p * frames;
		_y += dy * frames;
	}
	#endregion

	#region bodies
	private void ReadColiderBodies()
	{
		_bodies.Clear();
		foreach (BoxCollider col in GetComponentsInChildren<BoxCollider>(true))
		{
			Vector3 center = cachedTransform.InverseTransformPoint(col.transform.TransformPoint(col.center));
			Vector3 colScale = col.transform.lossyScale;
			Vector3 ownScale = cachedTransform.lossyScale;
			float w = Mathf.Abs(col.size.x * colScale.x / (ownScale.x == 0f ? 1f : ownScale.x));
			float h = Mathf.Abs(col.size.y * colScale.y / (ownScale.y == 0f ? 1f : ownScale.y));
			_bodies.Add(new Rect(center.x - w * 0.5f, center.y - h * 0.5f, w, h));
		}
	}

	/// <summary>
	/// The colliders are only needed until Awake has read them.
	/// </summary>
	public void RemoveColiderBodies()
	{
		foreach (BoxCollider col in GetComponentsInChildren<BoxCollider>(true))
		{
			Destroy(col);
		}
	}

	public void SetBodyIndex(int index_p = 0)
	{
		_bodyIndex = index_p;
	}

	/// <summary>
	/// While a delegate is set (the player's ride), the bodies are the delegate's.
	/// </summary>
	public void SetBodyDelegateObject(FieldObject delegate_p)
	{
		_bodyDelegate = delegate_p;
	}

	public void RemoveBodyDelegateObject()
	{
		_bodyDelegate = null;
	}

	private FieldObject bodySource
	{
		get { return _bodyDelegate != null ? _bodyDelegate : this; }
	}

	/// <summary>
	/// The current body in field units with the object moved to posX_p (a delegate moves with it);
	/// an index without a body gives an empty body at the object's position.
	/// </summary>
	private Rect GetBody(float posX_p)
	{
		FieldObject src = bodySource;
		float px = posX_p - x + src.x + src.marginX;
		float py = src._y + src.marginY;
		if (_bodyIndex < 0 || _bodyIndex >= src._bodies.Count)
		{
			return new Rect(px, py, 0f, 0f);
		}
		Rect b = src._bodies[_bodyIndex];
		float cx = px + (b.xMin + b.width * 0.5f) * src.scaleX;
		float cy = py + (b.yMin + b.height * 0.5f) * src.scaleY;
		float w = b.width * Mathf.Abs(src.scaleX);
		float h = b.height * Mathf.Abs(src.scaleY);
		return new Rect(cx - w * 0.5f, cy - h * 0.5f, w, h);
	}

	public float body_left { get { return GetBody(x).xMin; } }
	public float body_right { get { return GetBody(x).xMax; } }
	public float body_bottom { get { return GetBody(x).yMin; } }
	public float body_top { get { return GetBody(x).yMax; } }
	public float body_center_x { get { Rect b = GetBody(x); return b.xMin + b.width * 0.5f; } }
	public float body_center_y { get { Rect b = GetBody(x); return b.yMin + b.height * 0.5f; } }

	/// <summary>
	/// Whether the current bodies of the two objects overlap (touching edges do not count).
	/// </summary>
	public bool HitTest(FieldObject target_p)
	{
		if (target_p == null)
		{
			return false;
		}
		Rect a = GetBody(x);
		Rect b = target_p.GetBody(target_p.x);
		return a.xMin < b.xMax && b.xMin < a.xMax && a.yMin < b.yMax && b.yMin < a.yMax;
	}

	/// <summary>
	/// As HitTest, with the target's body swept across the way it moved since lastX, so a target
	/// that moved past this object within one frame still hits it.
	/// </summary>
	public bool HitTestUseLastPosX(FieldObject target_p)
	{
		if (target_p == null)
		{
			return false;
		}
		Rect a = GetBody(x);
		Rect now = target_p.GetBody(target_p.x);
		Rect last = target_p.GetBody(target_p.lastX);
		float left = Mathf.Min(now.xMin, last.xMin);
		float right = Mathf.Max(now.xMax, last.xMax);
		return a.xMin < right && left < a.xMax && a.yMin < now.yMax && now.yMin < a.yMax;
	}
	#endregion
}
