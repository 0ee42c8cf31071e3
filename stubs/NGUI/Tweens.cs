// Stand-in for NGUI 2's tweens: UITweener and TweenPosition, TweenScale, TweenRotation, TweenAlpha.
// A tween plays while it is enabled, moving its value from `from` to `to` over `duration` seconds
// of unscaled time (they go on while the game is paused); a Once tween then switches itself off and calls onFinished, a
// Loop starts over and a PingPong turns back.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		BounceIn
	}

	public enum Style
	{
		Once,
		Loop,
		PingPong
	}

	public delegate void OnFinished(UITweener tween);

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1f;
	public OnFinished onFinished;

	float factor;
	float direction = 1f;

	protected Transform cachedTransform
	{
		get { return transform; }
	}

	/// <summary>Plays forward or back from where the tween is.</summary>
	public void Play(bool forward)
	{
		direction = forward ? 1f : -1f;
		enabled = true;
	}

	void Update()
	{
		factor += direction * (duration > 0f ? Time.unscaledDeltaTime / duration : 1f);
		bool finished = false;
		if (style == Style.Loop)
		{
			if (factor > 1f || factor < 0f)
				factor -= Mathf.Floor(factor);
		}
		else if (style == Style.PingPong)
		{
			if (factor > 1f)
			{
				factor = Mathf.Clamp01(2f - factor);
				direction = -1f;
			}
			else if (factor < 0f)
			{
				factor = Mathf.Clamp01(-factor);
				direction = 1f;
			}
		}
		else if (direction > 0f ? factor >= 1f : factor <= 0f)
		{
			factor = Mathf.Clamp01(factor);
			finished = true;
		}
		OnUpdate(ease(factor), finished);
		if (finished)
		{
			// Switched off before the callback, so a callback that plays the tween again keeps it on.
			enabled = false;
			if (onFinished != null)
				onFinished(this);
		}
	}

	float ease(float f)
	{
		switch (method)
		{
			case Method.EaseIn:
				return 1f - Mathf.Cos(f * Mathf.PI * 0.5f);
			case Method.EaseOut:
				return Mathf.Sin(f * Mathf.PI * 0.5f);
			case Method.BounceIn:
				return 1f - bounceOut(1f - f);
			default:
				return f;
		}
	}

	/// <summary>A fall that lands at 1 and hops three times, each hop lower.</summary>
	static float bounceOut(float t)
	{
		const float k = 7.5625f;
		if (t < 1f / 2.75f)
			return k * t * t;
		if (t < 2f / 2.75f)
		{
			t -= 1.5f / 2.75f;
			return k * t * t + 0.75f;
		}
		if (t < 2.5f / 2.75f)
		{
			t -= 2.25f / 2.75f;
			return k * t * t + 0.9375f;
		}
		t -= 2.625f / 2.75f;
		return k * t * t + 0.984375f;
	}

	/// <summary>Sets the value for an eased factor from 0 (from) to 1 (to).</summary>
	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>The object's tween of that kind (added if missing), restarted from the beginning.</summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null)
			tween = go.AddComponent<T>();
		tween.duration = duration;
		tween.factor = 0f;
		tween.direction = 1f;
		tween.enabled = true;
		return tween;
	}

	/// <summary>A tween of no length lands at once.</summary>
	protected void FinishIfInstant()
	{
		if (duration > 0f)
			return;
		factor = 1f;
		OnUpdate(1f, true);
		enabled = false;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		cachedTransform.localPosition = from + (to - from) * factor;
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.from = go.transform.localPosition;
		tween.to = pos;
		tween.FinishIfInstant();
		return tween;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		cachedTransform.localScale = from + (to - from) * factor;
	}
}

public class TweenRotation : UITweener
{
	/// <summary>Euler angles.</summary>
	public Vector3 from;
	public Vector3 to;

	/// <summary>Turns the short way between the two orientations.</summary>
	protected override void OnUpdate(float factor, bool isFinished)
	{
		Quaternion a = Quaternion.Euler(from);
		Quaternion b = Quaternion.Euler(to);
		float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0f ? -1f : 1f;
		float x = a.x + (sign * b.x - a.x) * factor;
		float y = a.y + (sign * b.y - a.y) * factor;
		float z = a.z + (sign * b.z - a.z) * factor;
		float w = a.w + (sign * b.w - a.w) * factor;
		float length = Mathf.Sqrt(x * x + y * y + z * z + w * w);
		cachedTransform.localRotation = length > 0f ? new Quaternion(x / length, y / length, z / length, w / length) : b;
	}
}

/// <summary>Fades the widget on its object.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
			widget.alpha = from + (to - from) * factor;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		UIWidget widget = go.GetComponent<UIWidget>();
		tween.from = widget != null ? widget.alpha : 1f;
		tween.to = alpha;
		tween.FinishIfInstant();
		return tween;
	}
}
