/*
 * Runs a multi-select popup for sending shoes to friends at once. Open builds the eligible list
 * from the friend ranking and feeds it to the grid. Grid rows are expected to call CheckId,
 * CheckAdd and CheckRemove, which keep sendFriend and the counter in sync. Sending goes through
 * SendShoes, either directly or after a confirmation popup, and closing turns ranking drawing back
 * on.
 */
using lormevex;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPopupShoesSnedMulti : MonoBehaviour
{
	/// <summary>
	/// Cap on recipients per send, enforced in CheckAdd.
	/// </summary>
	private const int max_send = 100;

	public listGrid grid;

	public UIDraggablePanel panel;

	public UILabel lblCount;

	public UIButton ButtonClose;

	public UIButton ButtonSend;

	public GameObject pnlDragArea;

	private List<GameUser> listData;

	private List<object> fList_obj;

	/// <summary>
	/// Ids selected for the next send; Open clears it each time.
	/// </summary>
	private List<string> sendFriend = new List<string>();

	public void Start()
	{
		UIEventListener.Get(this.ButtonClose.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickClose);
		UIEventListener.Get(this.ButtonSend.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickSend);
	}

	public void Open(string firstID = "")
	{
		base.gameObject.SetActive(true);
		// The visibility of the button's text sprite is the flag CheckAdd reads to decide whether
		// the daily event limit applies.
		this.ButtonSend.spText.gameObject.SetActive(UIManager.GetInstance().popupEventsViewer.CheckSantaSend());
		this.sendFriend.Clear();
		if (firstID != string.Empty)
		{
			// The preselected id goes through CheckAdd, so it can be refused, and it is added
			// before the list of eligible friends is built.
			this.CheckAdd(firstID);
		}
		this.listData = GAME_DATA.getFriendRankingWithoutMe();
		this.fList_obj = new List<object>();
		for (int i = 0; i < this.listData.Count; i++)
		{
			// A friend whose extData has an SLP entry other than "N" is skipped, unless the friend
			// appears in noScoreEventFriendList.
			if (!GAME_DATA.noScoreEventFriendList.ContainsKey(this.listData[i].userID) && this.listData[i].extData != null && this.listData[i].extData.ContainsKey("SLP") && this.listData[i].extData["SLP"] != "N")
			{
				continue;
			}
			if (this.listData[i].isBlockMessage || this.listData[i].isKakaoBlock)
			{
				continue;
			}
			// Friends with a remaining tick above zero are left out.
			if (NetworkManager.GetInstance().GetLeftTick(this.listData[i].userID) > 0)
			{
				continue;
			}
			this.fList_obj.Add(this.listData[i]);
		}
		// The drag area is only enabled when there are more than five rows.
		this.pnlDragArea.SetActive(this.fList_obj.Count > 5);
		this.grid.setData(this.fList_obj, true);
		this.panel.ResetPosition();
		this.RefreshCount();
		// With no eligible friend, the popup closes at once through Close, which also turns
		// ranking drawing back on.
		if (this.fList_obj.Count <= 0)
		{
			this.Close();
		}
	}

	private void RefreshCount()
	{
		this.lblCount.text = this.sendFriend.Count.ToString();
		this.ButtonSend.isEnabled = (this.sendFriend.Count > 0);
	}

	public bool CheckId(string value)
	{
		return this.sendFriend.Contains(value);
	}

	/// <summary>
	/// Returns whether the id was added, so the caller can tell a refused selection from an
	/// accepted one.
	/// </summary>
	public bool CheckAdd(string id)
	{
		// While the event text is shown, today's sent count from event data plus the current
		// selection must stay under EVT_SEND_SANTA_MAX. For example, if the max were 10, with 7
		// sent today and 3 selected, a fourth selection is refused. int.Parse throws if that value
		// is not numeric.
		if (this.ButtonSend.spText.gameObject.activeSelf && this.sendFriend.Count + int.Parse(GAME_DATA.eventDatas["EVT_SANTA_GIFTS"]["SANTAGIFT_TODAYCNT"]) >= UIPopupEventsViewer.EVT_SEND_SANTA_MAX)
		{
			UISystemPopup.OpenPopup(string.Empty, string.Format("산타신발은 하루에 최대 {0}개만\n보낼 수 있습니다.\n(매일 00시에 초기화 됩니다.)", UIPopupEventsViewer.EVT_SEND_SANTA_MAX), "ok");
			return false;
		}
		if (this.sendFriend.Count >= max_send)
		{
			UISystemPopup.OpenPopup(string.Empty, string.Format("한 번에 {0}명까지만 동시에 신발을 보낼 수 있습니다.", max_send), "ok");
			return false;
		}
		this.sendFriend.Add(id);
		this.RefreshCount();
		return true;
	}

	public void CheckRemove(string id)
	{
		this.sendFriend.Remove(id);
		this.RefreshCount();
	}

	/// <summary>
	/// Selections of fewer than six show a confirmation first; six or more go straight to
	/// SendShoes.
	/// </summary>
	public void OnClickSend(GameObject go)
	{
		if (this.sendFriend.Count < 6)
		{
			string value = TextDatas.GetInstance().GetTextFromServer("SENDMSGPOPUP_LIFE", null, string.Empty);
			// {n} becomes five times the selection count, so 3 friends show 15.
			value = value.Replace("{n}", (5 * this.sendFriend.Count).ToString());
			value = value.Replace("{leftfspoint}", PlayerInfo.GetInstance().friendLeftTodayPoint.ToString());
			UISystemPopup.OpenPopup(string.Empty, value, "ok_cancel", new UISystemPopup.ExcuteAfterClose(this.SendShoes));
		}
		else
		{
			this.SendShoes();
		}
	}

	public void SendShoes()
	{
		NetworkManager.GetInstance().SendMultiShoesSend(this.sendFriend.ToArray());
	}

	public void OnClickClose(GameObject go)
	{
		this.Close();
	}

	public void Close()
	{
		base.gameObject.SetActive(false);
		RankingManager.GetInstance().SetDrawRanking(true);
	}
}
