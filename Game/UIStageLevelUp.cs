using UnityEngine;

/// <summary>
/// The result screen's popup for reaching a higher adventure difficulty
/// (GAME_DATA.isStageMaxLevelUp): it shows the highest level now open for today's stage and goes
/// on to the next result popup when closed, like UIPopupBestScore.
/// </summary>
public class UIStageLevelUp : MonoBehaviour
{
	public UILabel lblLevel;
	public UILabel lblInfo;
	public UIButton btnOk;

	void OnEnable()
	{
		if (btnOk != null)
		{
			UIEventListener.Get(btnOk.gameObject).onClick -= OnClickOk;
			UIEventListener.Get(btnOk.gameObject).onClick += OnClickOk;
		}
		Refresh();
	}

	private void Refresh()
	{
		int maxLevel = 0;
		if (!string.IsNullOrEmpty(lormevex.GAME_DATA.stageDowKey) && lormevex.GAME_DATA.stageDayDatas.ContainsKey(lormevex.GAME_DATA.stageDowKey))
		{
			maxLevel = lormevex.GAME_DATA.currentStageInfo.lvMax;
		}
		// Levels count from 0, the screens from 1.
		if (lblLevel != null)
		{
			lblLevel.text = "Lv." + (maxLevel + 1);
		}
		if (lblInfo != null)
		{
			lblInfo.text = string.Empty;
			if (maxLevel >= 0 && maxLevel < lormevex.GAME_DATA.stageLevelInfo.Count && lormevex.GAME_DATA.stageLevelInfo[maxLevel] != null)
			{
				lormevex.StageLevelInfo info = lormevex.GAME_DATA.stageLevelInfo[maxLevel];
				lblInfo.text = UIManager.GetCommaScore(info.distance) + "m / +" + info.scoreBonus + "%";
			}
		}
	}

	public void OnClickOk(GameObject go)
	{
		gameObject.SetActive(false);
		UIManager.GetInstance().popupResult.CloseAllPopup();
		UIManager.GetInstance().popupResult.CheckPopupStart();
	}
}
