using UnityEngine;

/// <summary>
/// A tab button of the mission and achievement screens: lit while its tab is shown, with a badge
/// counting the rewards waiting on that tab. Works like UIRankingListItem's SetFocus.
/// </summary>
public class MissionTypeButton : MonoBehaviour
{
	/// <summary>The lit face, shown only while the tab is selected.</summary>
	public UISprite SpActive;

	/// <summary>The badge, shown while at least one reward waits.</summary>
	public GameObject pnlCount;

	public UILabel lblCount;

	public void SetFocus(bool value)
	{
		if (SpActive != null)
		{
			SpActive.alpha = value ? 1f : 0f;
		}
	}

	public void SetCompleteCount(int count)
	{
		if (pnlCount != null)
		{
			pnlCount.SetActive(count > 0);
		}
		if (lblCount != null)
		{
			lblCount.text = count > 0 ? count.ToString() : string.Empty;
		}
	}
}
