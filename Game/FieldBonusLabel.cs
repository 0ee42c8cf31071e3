// A bonus notice of the run (the coin-group bonus, the gold dragon's gold): shown, it rises and
// fades, then hides itself.
using UnityEngine;

/// <summary>
/// label shows the bonus, label2 its multiplier. Init shows it again from the start; MoveAndUpdate
/// runs each frame while it is active.
/// </summary>
public class FieldBonusLabel : MonoBehaviour
{
	/// <summary>
	/// Seconds the notice stays before it hides.
	/// </summary>
	private const float SHOW_TIME = 1f;
	/// <summary>
	/// Units a second the notice rises.
	/// </summary>
	private const float RISE_SPEED = 40f;

	public UILabel label;
	public UILabel label2;

	private Vector3 _basePosition;
	private bool _hasBasePosition;
	private Vector3 _position;
	private float _startTime;

	/// <summary>
	/// Where the notice sits as placed; Init with text shows it there.
	/// </summary>
	private Vector3 basePosition
	{
		get
		{
			if (_hasBasePosition == false)
			{
				_basePosition = transform.localPosition;
				_hasBasePosition = true;
			}
			return _basePosition;
		}
	}

	void Awake()
	{
		_position = basePosition;
	}

	public void Init(string text_p)
	{
		Init(text_p, string.Empty);
	}

	public void Init(string text_p, string subText_p)
	{
		if (label != null)
		{
			label.text = text_p;
		}
		if (label2 != null)
		{
			label2.text = subText_p;
		}
		Show(basePosition);
	}

	/// <summary>
	/// Shows the notice with its text as it is, at (x_p, y_p).
	/// </summary>
	public void Init(float x_p, float y_p)
	{
		Show(new Vector3(x_p, y_p, basePosition.z));
	}

	private void Show(Vector3 position_p)
	{
		_position = position_p;
		transform.localPosition = _position;
		_startTime = Time.time;
		SetAlpha(1f);
		gameObject.SetActive(true);
	}

	public void MoveAndUpdate()
	{
		float shown = (Time.time - _startTime) / SHOW_TIME;
		if (shown >= 1f)
		{
			gameObject.SetActive(false);
			return;
		}
		_position.y += RISE_SPEED * Time.smoothDeltaTime;
		transform.localPosition = _position;
		SetAlpha(1f - shown);
	}

	private void SetAlpha(float alpha_p)
	{
		if (label != null)
		{
			label.alpha = alpha_p;
		}
		if (label2 != null)
		{
			label2.alpha = alpha_p;
		}
	}
}
