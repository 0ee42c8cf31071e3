/*
 * Shows a ranking list in one of two modes: the champion top 100 or a clan top 10. Open fetches
 * the list from GAME_DATA and sizes the scroll panel's clip area for the mode. It stops with a
 * notice if the list is null; otherwise it shows the panel. Before filling the grid, it gives each
 * user a rank from its list position and builds the option lists. The two align buttons reverse
 * the same list in place, and a flag records which end is currently first.
 */
using UnityEngine;

using lormevex;
using System.Collections.Generic;

public class UIPopupTop100 : MonoBehaviour
{
	public enum TYPE
	{
		CHAMP100,
		CLAN10,
	}

	TYPE m_type = TYPE.CHAMP100;

	public UIButton btnOK;
	public UIButton btnAlign1;
	public UIButton btnAlign2;
	public listGrid grid;
	public UIDraggablePanel dragPanel;
	public NoticeDownloader clansReward;
	public UISprite sprTitleTxt;
	public UISprite sprTitleIcon;
	public GameObject dragzone;
	[HideInInspector]
	public int campIdx = 0;

	UIPreviewPanel preview;
	List<GameUser> fList;
	List<object> fList_obj;
	int num = 0;
	Vector4 vec4;
	Vector3 vec3;
	/// <summary>
	/// True while fList_obj runs from rank 1 upward; the align handlers reverse the list only when
	/// this flag changes.
	/// </summary>
	bool bAlignTo1 = true;
	string skinURL = "";

	void Start ()
	{
		UIEventListener.Get (btnOK.gameObject).onClick = onClickOK;
		UIEventListener.Get (btnAlign1.gameObject).onClick = onClickAlign1;
		UIEventListener.Get (btnAlign2.gameObject).onClick = onClickAlign2;

	}

	public void Open (TYPE valueType = TYPE.CHAMP100)
	{
		m_type = valueType;
		bAlignTo1 = true;

		switch (m_type) 
		{
		case TYPE.CHAMP100:
		{
			fList = GAME_DATA.getChampTop100 ();
			// The champion mode clips at y -236 with height 470. The clan mode uses -282 and 370,
			// leaving room for the reward banner. The panel is moved back to y 0 either way.
			vec4 = dragPanel.gameObject.GetComponent<UIPanel> ().clipRange;
			vec4.y = - 236;
			vec4.w = 470;
			dragPanel.gameObject.GetComponent<UIPanel> ().clipRange = vec4;
			vec3 = dragPanel.transform.localPosition;
			vec3.y = 0;
			dragPanel.transform.localPosition = vec3;

			sprTitleTxt.spriteName = "title_text_top100";
			sprTitleTxt.MakePixelPerfect();

			clansReward.gameObject.SetActive (false);
			sprTitleIcon.gameObject.SetActive (false);
		}
			break;
		case TYPE.CLAN10:
		{
			fList = GAME_DATA.getClansTop10 ();
			vec4 = dragPanel.gameObject.GetComponent<UIPanel> ().clipRange;
			vec4.y = - 282;
			vec4.w = 370;
			dragPanel.gameObject.GetComponent<UIPanel> ().clipRange = vec4;
			vec3 = dragPanel.transform.localPosition;
			vec3.y = 0;
			dragPanel.transform.localPosition = vec3;

			sprTitleTxt.spriteName = "title_text_top10";
			sprTitleTxt.MakePixelPerfect();

			sprTitleIcon.gameObject.SetActive (true);
			sprTitleIcon.spriteName = "icon_camp_"+campIdx;
			sprTitleIcon.MakePixelPerfect ();

			// Boss types "1" to "4" pick the reward skin image key. Any other value keeps the
			// previous skinURL.
			switch (GAME_DATA.tbTwBossType) 
			{
			case "1":
				skinURL = lormevex.Shop.gameGuideImgInfo ["SKIN_BOSS1"];
				break;
			case "2":
				skinURL = lormevex.Shop.gameGuideImgInfo ["SKIN_BOSS2"];
				break;
			case "3":
				skinURL = lormevex.Shop.gameGuideImgInfo ["SKIN_BOSS3"];
				break;
			case "4":
				skinURL = lormevex.Shop.gameGuideImgInfo ["SKIN_BOSS4"];
				break;
			}
		}
			break;
		}

		// A null list means the ranking is not ready yet. The notice is shown and the popup stays
		// inactive.
		if (fList == null) 
		{
			if (m_type == TYPE.CLAN10) {
				UISystemPopup.OpenPopup (string.Empty, "랭킹 산정중 입니다.", "ok");
			} else {
				UISystemPopup.OpenPopup (string.Empty, "챔피언십 랭킹 산정 중 입니다.", "ok");
			}
			return;
		}

		gameObject.SetActive (true);

		switch (m_type) 
		{
		case TYPE.CHAMP100:
		{
			// Dragging is enabled only when the list has more rows than fit: more than 5 for
			// champions, more than 4 for clans.
			dragzone.SetActive (fList.Count > 5);

			btnAlign2.gameObject.GetComponentInChildren<UISprite> ().spriteName = "btn_top100_100";
		}
		break;
		case TYPE.CLAN10:
		{
			clansReward.gameObject.SetActive (true);
			clansReward.StartDownLoad (skinURL);

			dragzone.SetActive (fList.Count > 4);

			btnAlign2.gameObject.GetComponentInChildren<UISprite> ().spriteName = "btn_top10_10";
		}
		break;
		}

		if(UIManager.GetInstance().previewPanel.gameObject.activeSelf)
		{
			UIManager.GetInstance().previewPanel.OnClickClose();
		}
		
		fList_obj = new List<object> ();
		num = 0;
		while (num < fList.Count) 
		{
			// Only the weekly option list is reset before filling. The best and stage lists are
			// filled without a reset.
			RankingManager.GetInstance ().InitDataList (ref fList [num].weekOptionsList);
			RankingManager.GetInstance ().SetDataList (ref fList [num].weekOptionsList, fList [num].weekOptions);

			RankingManager.GetInstance ().SetDataList (ref fList [num].bestOptionsList, fList [num].bestOptions);

			RankingManager.GetInstance ().SetDataList (ref fList [num].stageOptionsList, fList [num].stageModeOptions);
			RankingManager.GetInstance ().SetDataList (ref fList [num].stageDow8OptionsList, fList [num].stageDow8ModeOptions);

			// Rank is the 1-based position in the fetched list, so the first entry becomes rank 1
			// and the 100th becomes rank 100.
			fList [num].rank = num + 1;
			fList_obj.Add (fList [num]);
			num++;
		}

		grid.setData (fList_obj);
		// The panel position is reset 0.1 seconds later, after the grid has built its rows.
		Invoke ("SortList", 0.1f);
	}

	void SortList ()
	{
		dragPanel.ResetPosition ();
	}

	public void onClickOK (GameObject obj)
	{
		Close ();
	}

	public void Close()
	{
		this.gameObject.SetActive(false);
		
		if(UIManager.GetInstance().previewPanel.gameObject.activeSelf)
		{
			UIManager.GetInstance().previewPanel.OnClickClose();
		}
	}

	void onClickAlign1 (GameObject obj)
	{
		// Reverses only when the list is currently descending. For example, pressing Align1 twice
		// keeps rank 1 first.
		if (bAlignTo1 == false) {
			fList_obj.Reverse ();
		}
		bAlignTo1 = true;
		grid.setData (fList_obj);
	}

	void onClickAlign2 (GameObject obj)
	{
		// Reverses only when the list is currently ascending, so rank 100 (or 10) comes first
		// after the first press.
		if (bAlignTo1 == true) {
			fList_obj.Reverse ();
		}
		bAlignTo1 = false;
		grid.setData (fList_obj);
	}
}
