/*
 * List item that shows or hides its highlight by setting SpActive's alpha in SetFocus.
 */
using UnityEngine;

public class UIRankingListItem : UIButton
{
	#region UI
	public UISprite										SpActive;
	public UISprite										SpDisable;
	public UILabel LblTime;
	#endregion
		
	public void SetFocus(bool value)
	{
		if(value)
		{
			SpActive.alpha = 1f;
		}
		else
		{
			SpActive.alpha = 0f;
		}
	}
}
