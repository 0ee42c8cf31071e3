/*
 * Shows the player's friends, excluding the player, in a scrolling grid for gifting. Open hides
 * every panel and draws the list 0.1 seconds later with the scroll position reset. refresh redraws
 * the list and keeps the position. Closing redraws the rankings and refreshes the advertisements.
 */
using System;
using System.Collections.Generic;
using lormevex;

public class UIPopupGiftList : UIPopupBase 
{
    public listGrid giftFriendListGrid;
    public UIDraggablePanel panel;

    public void Open()
    {
        base.Open();
        gameObject.SetActive(true);
        for (int i = 0; i < giftFriendListGrid.panels.Count; i++)
        {
            giftFriendListGrid.panels[i].gameObject.SetActive(false);
        }
		// Invoke calls by name with no arguments, so it needs the parameterless overload below.
		Invoke("SetDrawList", 0.1f);
		
		// Removing before adding keeps a reopened popup from subscribing OnClose twice.
		OnCloseEvent -= OnClose;
		OnCloseEvent += OnClose;
	}

	void SetDrawList()
	{
		SetDrawList(true);
	}

	public void SetDrawList(bool isResetPos_p)
	{
		List<GameUser> datas = GAME_DATA.getFriendRankingWithoutMe();

        List<object> drawDatas = new List<object>();
        for (int i = 0; i < datas.Count; i++)
        {
            drawDatas.Add(datas[i]);
        }
     
        for (int i = 0; i < giftFriendListGrid.panels.Count; i++)
        {
            // Panels beyond the friend count are hidden, so with 3 friends and 5 panels only the
            // first three show.
            if (i < drawDatas.Count)
            {
                giftFriendListGrid.panels[i].gameObject.SetActive(true);
            }
            else
            {
                giftFriendListGrid.panels[i].gameObject.SetActive(false);

            }
        }
		giftFriendListGrid.setData(drawDatas, isResetPos_p);
		if (isResetPos_p)
		{
			panel.ResetPosition();
		}
	}

    public void refresh()
    {
        SetDrawList(false);
    }

	void OnClose()
    {
		RankingManager.GetInstance().SetDrawRanking(true);
		UIManager.GetInstance().RefreshAdvertises();
	}
}
