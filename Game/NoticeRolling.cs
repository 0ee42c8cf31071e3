using UnityEngine;

/// <summary>
/// The notice line that runs across the top of the screen during a run (Main.rollingMessage): it
/// enters at the right edge, scrolls left, and hides itself once its last letter has left the
/// screen.
/// </summary>
public class NoticeRolling : MonoBehaviour
{
	public UILabel lblNotice;

	/// <summary>Scroll speed in UI units per second.</summary>
	public float speed = 200f;

	/// <summary>Where the text starts, the right edge of the screen in UI units.</summary>
	public float startX = 640f;

	/// <summary>Where the text is gone, the left edge of the screen in UI units.</summary>
	public float endX = -640f;

	private bool _isRolling;

	private float _textWidth;

	/// <summary>
	/// Stops and hides any notice left from the last run.
	/// </summary>
	public void init()
	{
		_isRolling = false;
		if (lblNotice != null)
		{
			lblNotice.text = string.Empty;
			lblNotice.gameObject.SetActive(false);
		}
	}

	public void StartNotice(string message)
	{
		if (lblNotice == null || string.IsNullOrEmpty(message))
		{
			init();
			return;
		}
		gameObject.SetActive(true);
		lblNotice.gameObject.SetActive(true);
		lblNotice.text = message;

		// A letter is about as wide as the label's scale (its font size).
		_textWidth = message.Length * Mathf.Abs(lblNotice.transform.localScale.x);

		Vector3 pos = lblNotice.transform.localPosition;
		pos.x = startX;
		lblNotice.transform.localPosition = pos;
		_isRolling = true;
	}

	void Update()
	{
		if (!_isRolling)
		{
			return;
		}
		Vector3 pos = lblNotice.transform.localPosition;
		pos.x -= speed * Time.deltaTime;
		lblNotice.transform.localPosition = pos;

		if (pos.x + _textWidth < endX)
		{
			init();
		}
	}
}
