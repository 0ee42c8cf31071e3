// A score or damage number shown on the field: it scrolls with the run, rises and fades out.
using UnityEngine;

/// <summary>
/// Pooled by FieldLabelManager. label shows the number, subLabel the multiplier ("*2") when there
/// is one. Init puts back the label's scale and font, which the boss's damage numbers change.
/// </summary>
public class FieldLabel : FieldObject
{
	/// <summary>
	/// Units a second the label rises.
	/// </summary>
	private const float RISE_SPEED = 60f;
	/// <summary>
	/// Seconds the label takes to fade out.
	/// </summary>
	private const float FADE_TIME = 1f;

	public UILabel label;
	public UILabel subLabel;

	private float _startX;
	private float _startDistance;
	private Vector3 _labelScale = Vector3.one;
	private UIFont _labelFont;

	protected override void FuncAwake()
	{
		base.FuncAwake();
		if (label != null)
		{
			_labelScale = label.transform.localScale;
			_labelFont = label.font;
		}
	}

	public void Init(string text_p, float x_p, float y_p, float startDistance_p, float depth_p, string subText_p)
	{
		_startX = x_p;
		_startDistance = startDistance_p;
		x = x_p;
		y = y_p;
		z = depth_p;
		dx = 0f;
		dy = 0f;

		if (label != null)
		{
			label.text = text_p;
			label.transform.localScale = _labelScale;
			label.font = _labelFont;
		}
		if (subLabel != null)
		{
			subLabel.text = subText_p ?? string.Empty;
			subLabel.gameObject.SetActive(!string.IsNullOrEmpty(subText_p));
		}

		colorR = colorG = colorB = colorA = 1f;
		RenderColor();
		RenderPosition();
	}

	/// <summary>
	/// Must be called during the manager's backward search, because removal uses the current search
	/// index. A label that has faded out or left the screen on the left is removed.
	/// </summary>
	public void MoveAndUpdate(float nowDistance_p)
	{
		x = _startX - (nowDistance_p - _startDistance);
		y += RISE_SPEED * Time.smoothDeltaTime;
		colorA -= Time.smoothDeltaTime / FADE_TIME;
		if (colorA <= 0f || x < -400f)
		{
			main.labelFieldManager.RemoveNowSearchingObject();
			return;
		}
		RenderColor();
	}

	/// <summary>
	/// The labels take the colour; a label has no sprite.
	/// </summary>
	public override void RenderColor(bool withChildren_p)
	{
		Color color = new Color(colorR, colorG, colorB, colorA);
		if (label != null)
		{
			label.color = color;
		}
		if (subLabel != null)
		{
			subLabel.color = color;
		}
	}
}
