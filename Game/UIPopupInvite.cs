/*
 * Popup listing friends to invite and tracking invite rewards. Open is skipped for 2 seconds after
 * each close. Otherwise it hides grid panels, event panels and completion marks and requests the
 * invited list from the server. SetDrawList fills the grid with the sorted friend list, optionally
 * resets the scroll position, updates the counters and starts the reward image download.
 * RefreshWithoutList updates only the invited count and the marks for the 5, 10, 20 and 30 invite
 * milestones.
 */
using System.Collections.Generic;
using UnityEngine;
using lormevex;

public class UIPopupInvite : UIPopupBase 
{
	public listGrid inviteFriendListGrid;
	public UIDraggablePanel panel;
	public UILabel lblInvitedNum;
    public GameObject[] eventPanels;
	public GameObject pnlComplete0;
	public GameObject pnlComplete1;
	public GameObject pnlComplete2;
	public GameObject pnlComplete3;
	public GameObject pnlAndroid;
	public NoticeDownloader imageRewards;
    float _openDelayTime = 0;
    public void Open()
	{
		// _openDelayTime starts at 0, so the first Open passes. If the popup closed at 10.0
		// seconds, Open is ignored until Time.time exceeds 12.0.
		if (_openDelayTime < Time.time) 
		{
			base.Open ();
			gameObject.SetActive (true);
			for (int i = 0; i < inviteFriendListGrid.panels.Count; i++) 
			{
				inviteFriendListGrid.panels [i].gameObject.SetActive (false);
			}
			for (int i = 0; i < eventPanels.Length; i++)
			{
				eventPanels[i].gameObject.SetActive(false);
			}

			NetworkManager.GetInstance ().SendGetInvitedList ();
			pnlComplete0.gameObject.SetActive (false);
			pnlComplete1.gameObject.SetActive (false);
			pnlComplete2.gameObject.SetActive (false);
			pnlComplete3.gameObject.SetActive (false);
			OnCloseEvent -= OnClose;
			OnCloseEvent += OnClose;
		}
	}

	void SetDrawList()
	{
		SetDrawList(true);
	}

	public void SetDrawList(bool isResetPos_p)
	{
		List<GameUser> datas = GAME_DATA.getSortedFriendList();

        List<object> drawDatas = new List<object>();
        for (int i = 0; i < datas.Count; i++)
        {
            drawDatas.Add(datas[i]);
        }

        inviteFriendListGrid.setData(drawDatas, isResetPos_p);
		if (isResetPos_p)
		{
			panel.ResetPosition();
		}

		RefreshWithoutList();
		// If the data is null or has no INVITEREWARD_IMAGE key, no download starts and event panel
		// 0 stays hidden.
		if (GAME_DATA.inviteRecommandDatas != null && GAME_DATA.inviteRecommandDatas.ContainsKey("INVITEREWARD_IMAGE"))
		{
			imageRewards.StartDownLoad(GAME_DATA.inviteRecommandDatas["INVITEREWARD_IMAGE"]);
		}
	}

	public void refresh()
	{
		SetDrawList(false);
	}

	public void RefreshWithoutList()
	{
		lblInvitedNum.text = GAME_DATA.invitedCount.ToString ();
		if (GAME_DATA.inviteRecommandDatas != null && GAME_DATA.inviteRecommandDatas.ContainsKey("INVITEREWARD_IMAGE"))
		{
			eventPanels[0].gameObject.SetActive(true);
		}
		// Each mark is checked on its own, so 12 invites show the first two marks and hide the
		// other two.
		if (GAME_DATA.invitedCount >= 5)
		{
			pnlComplete0.gameObject.SetActive (true);
		}
		else
		{
			pnlComplete0.gameObject.SetActive (false);
		}
		if (GAME_DATA.invitedCount >= 10)
		{
			pnlComplete1.gameObject.SetActive (true);
		}
		else
		{
			pnlComplete1.gameObject.SetActive (false);
		}
		if (GAME_DATA.invitedCount >= 20)
		{
			pnlComplete2.gameObject.SetActive (true);
		}
		else
		{
			pnlComplete2.gameObject.SetActive (false);
		}
		if (GAME_DATA.invitedCount >= 30)
		{
			pnlComplete3.gameObject.SetActive (true);
		}
		else
		{
			pnlComplete3.gameObject.SetActive (false);
		}
	}


	void OnClose()
	{
        _openDelayTime = Time.time + 2f;
		RankingManager.GetInstance().SetDrawRanking(true);
		UIManager.GetInstance().RefreshAdvertises();
	}
}
