using UnityEngine;

/// <summary>
/// The game's checkbox for tab and option buttons (shop tabs, main/relay character choice): unlike
/// NGUI's UICheckbox a tap does not flip it, the screen that owns it sets isChecked, and the check
/// sprite shows the state.
/// </summary>
public class WrunnerUICheckbox : MonoBehaviour
{
	/// <summary>Shown while checked.</summary>
	public UISprite checkSprite;

	/// <summary>The state before anything sets isChecked.</summary>
	public bool startsChecked = true;

	private bool _hasState;

	private bool _isChecked;

	public bool isChecked
	{
		get { return _hasState ? _isChecked : startsChecked; }
		set
		{
			_hasState = true;
			_isChecked = value;
			Refresh();
		}
	}

	void Start()
	{
		Refresh();
	}

	private void Refresh()
	{
		if (checkSprite != null)
		{
			checkSprite.alpha = isChecked ? 1f : 0f;
		}
	}
}
