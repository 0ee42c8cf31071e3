/*
 * Shows a grid of up to ten randomly drawn friends that the player checks off and sends either
 * invites or wake-up requests to in one call, with the mode fixed by Open. Init builds the
 * candidate pool for the mode and closes at once if it holds fewer friends than the required
 * number of checks. SetInit then sizes and lays out the slots, Refresh fills unchecked slots from
 * the pool, and UpdateCount enables sending once enough slots are checked. A slot counts as
 * checked when its sprCheck alpha is non-zero, and every method reads that alpha as the selection
 * state. fList is the pool of friends not currently on screen, and viewList holds the friend shown
 * in each slot by index.
 */
#region

using System.Collections.Generic;
using lormevex;
using UnityEngine;

#endregion

public class UIPopupMultiInvite : MonoBehaviour
{
    public enum TYPE
    {
        INVITE,
        AWAKE
    }

    /// <summary>
    /// Set by Open and read by Init, UpdateCount and OnPressTake to choose filters, sprites and the
    /// network call.
    /// </summary>
    private TYPE c_type;

    public UIPopupMultiInviteItem Item;
    public UIButton btnTake;
    public UIButton btnRefresh;
    public UIButton btnClose;

    public UIButton btnPOPOk;
    public UIButton btnPOPCancel;
    public GameObject goPop;
    public UILabel lblCount;
    public UILabel lblPopComment;
    public UILabel lblCountMax;
    public UISprite sprBtn;
    public UISprite sprTitle;
    public UISprite sprText1;
    public UISprite sprText2;

    private UIPopupMultiInviteItem[] Items;
    private string[] ids;

    private List<GameUser> fList;
    private List<GameUser> viewList;
    private List<GameUser> backList;

    /// <summary>
    /// Minimum number of checked slots before sending is allowed; Init also closes if the pool is
    /// smaller than this.
    /// </summary>
    private int giftLimit;
    private UIPopupMultiInviteItem PressItem;

    private bool isClose;
    /// <summary>
    /// Only used as the number shown in the close confirmation text.
    /// </summary>
    private int getRuby;

    private void Start()
    {
        UIEventListener.Get(btnClose.gameObject).onClick = OnPressClose;
        UIEventListener.Get(btnTake.gameObject).onClick = OnPressTake;
        UIEventListener.Get(btnRefresh.gameObject).onClick = OnPressRefresh;
        UIEventListener.Get(btnPOPOk.gameObject).onClick = OnPressPopOk;
        UIEventListener.Get(btnPOPCancel.gameObject).onClick = OnPressPopCancel;
    }

    /// <summary>
    /// For INVITE only the invited-list request is sent and Init is not called here; AWAKE goes
    /// straight to Init.
    /// </summary>
    public void Open(TYPE _type = TYPE.INVITE)
    {
        c_type = _type;

        if (c_type == TYPE.INVITE)
        {
            NetworkManager.GetInstance().sendInitInvitedList();
        }
        else
        {
            Init();
        }
    }

    public void Init()
    {
        // The shared system popup is switched on here and switched off again by Close.
        UISystemPopup.GetInstance().gameObject.SetActive(true);
        UISystemPopup.GetInstance().gameObject.camera.enabled = true;
        gameObject.SetActive(true);

        goPop.gameObject.SetActive(false);

        fList = new List<GameUser>();

        List<GameUser> _list;

        if (c_type == TYPE.INVITE)
        {
            _list = GAME_DATA.getSortedFriendList();

            for (int i = 0; i < _list.Count; i++)
            {
                // Friends already marked as invited stay out of the pool.
                if (_list[i].isInvited)
                {
                    continue;
                }

                fList.Add(_list[i]);
            }

            giftLimit = 5;
            getRuby = 5;
            sprText1.spriteName = "invite_text_title_1";
            sprText2.spriteName = "invite_text_main_1";
            sprTitle.spriteName = "text_title_invite_1";
        }
        else
        {
            _list = GAME_DATA.getFriendLastRanking();

            for (int i = 0; i < _list.Count; i++)
            {
                // A friend qualifies only if absent from noScoreEventFriendList, not blocked
                // either way, and carrying an SLP entry in extData whose value is not "N".
                if (!GAME_DATA.noScoreEventFriendList.ContainsKey(_list[i].userID) && !_list[i].isBlockMessage &&
                    !_list[i].isKakaoBlock &&
                    _list[i].extData != null && _list[i].extData.ContainsKey("SLP") &&
                    _list[i].extData["SLP"] != "N")
                {
                    fList.Add(_list[i]);
                }
            }

            giftLimit = 3;
            getRuby = 5;
            sprText1.spriteName = "invite_text_title_2";
            sprText2.spriteName = "invite_text_main_2";
            sprTitle.spriteName = "text_title_invite_2";
        }

        // The popup was already activated above, so this hides it again; it also guarantees at
        // least three friends, which SetInit needs because it writes Items[0].
        if (fList.Count < giftLimit)
        {
            Close();
            return;
        }

        sprText1.MakePixelPerfect();
        sprText2.MakePixelPerfect();
        sprTitle.MakePixelPerfect();

        isClose = false;

        viewList = new List<GameUser>();

        SetInit();
        Refresh();
        UpdateCount();
    }

    private void SetInit()
    {
        int i = 0;

        // Slots are reused across opens and resized to the pool size of the current open (at
        // most 10).
        int iMax = 10;
        if (iMax > fList.Count)
        {
            iMax = fList.Count;
        }
        if (Items == null || Items.Length != iMax)
        {
            UIPopupMultiInviteItem[] oldItems = Items;
            Items = new UIPopupMultiInviteItem[iMax];
            Items[0] = Item;
            Item.idx = 0;
            UIEventListener.Get(Item.btn.gameObject).onClick = OnPressItem;

            for (i = 1; i < iMax; i++)
            {
                if (oldItems != null && i < oldItems.Length && oldItems[i])
                {
                    Items[i] = oldItems[i];
                    continue;
                }
                Items[i] = (Instantiate(Item.gameObject) as GameObject).GetComponent<UIPopupMultiInviteItem>();
                Items[i].idx = i;
                Items[i].transform.parent = Item.transform.parent;
                // Five slots per row, 172 apart across and 184 apart down, each slightly nearer in
                // z; for i = 7 this gives column 2 (+344), row 1 (-184) and z -100.7. The row uses
                // integer division before the cast.
                Items[i].transform.localPosition = new Vector3((i % 5) * 172 + Item.transform.localPosition.x,
                    Mathf.FloorToInt((float) (i / 5)) * -184 + Item.transform.localPosition.y, i * -.1f - 100f);
                UIEventListener.Get(Items[i].btn.gameObject).onClick = OnPressItem;
            }

            if (oldItems != null)
            {
                // Slots beyond the new count are destroyed rather than hidden.
                for (i = iMax; i < oldItems.Length; i++)
                {
                    if (oldItems[i])
                    {
                        Destroy(oldItems[i].gameObject);
                    }
                }
            }
        }

        i = 0;
        for (; i < Items.Length; i++)
        {
            if (!Items[i])
            {
                continue;
            }

            // Clears every check so each open starts with no selection.
            Items[i].sprCheck.alpha = 0f;
        }
    }

    /// <summary>
    /// Each unchecked slot gets a random friend taken out of fList, while checked slots keep
    /// theirs. Displaced friends go to backList and rejoin the pool only after the loop, so a
    /// refresh never redraws a friend it just removed.
    /// </summary>
    private void Refresh()
    {
        backList = new List<GameUser>();

        int i = 0;
        for (; i < Items.Length; i++)
        {
            if (!Items[i])
            {
                continue;
            }

            if (Items[i].sprCheck.alpha != 0f)
            {
                continue;
            }

            // Once the pool is empty the remaining unchecked slots keep whatever they already
            // show.
            if (fList.Count <= 0)
            {
                continue;
            }

            int randomIDX = Random.Range(0, fList.Count);

            // viewList grows by Add while slots are first filled in order, so its index stays
            // aligned with the slot index.
            if (viewList.Count > i && viewList[i] != null)
            {
                backList.Add(viewList[i]);
                viewList[i] = fList[randomIDX];
            }
            else
            {
                viewList.Add(fList[randomIDX]);
            }

            fList.Remove(fList[randomIDX]);

            Items[i].userID = viewList[i].userID;
            Items[i].lblName.text = viewList[i].f_Nick;

            if (Items[i].lblName.text.Length > 7)
            {
                // Long nicknames are cut to seven characters plus two dots, so "ABCDEFGHIJ" shows
                // as "ABCDEFG..".
                Items[i].lblName.text = Items[i].lblName.text.Substring(0, 7) + "..";
            }

            Items[i].loader.init(viewList[i].image_url, false);
            Items[i].loader.down(viewList[i].image_url);
        }

        i = 0;
        for (; i < backList.Count; i++)
        {
            fList.Add(backList[i]);
        }
    }

    private void UpdateCount()
    {
        int iCount = 0;

        for (int i = 0; i < Items.Length; i++)
        {
            if (!Items[i])
            {
                continue;
            }

            if (Items[i].sprCheck.alpha != 0f)
            {
                iCount++;
            }
        }

        lblCount.text = iCount.ToString();
        // The maximum shown is the slot count, not giftLimit.
        lblCountMax.text = Items.Length.ToString();

        // Sending needs at least giftLimit checks, 5 for INVITE and 3 for AWAKE; more checks are
        // allowed.
        btnTake.isEnabled = iCount >= giftLimit;

        if (iCount >= giftLimit)
        {
            if (c_type == TYPE.INVITE)
            {
                sprBtn.spriteName = "btn_invite_5ruby";
            }
            else
            {
                sprBtn.spriteName = "btn_invite_7ruby";
            }
        }
        else
        {
            if (c_type == TYPE.INVITE)
            {
                sprBtn.spriteName = "btn_invite_5ruby_dis";
            }
            else
            {
                sprBtn.spriteName = "btn_invite_7ruby_dis";
            }
        }
    }

    public void OnPressRefresh(GameObject go)
    {
        Refresh();
    }

    public void OnPressTake(GameObject go)
    {
        // Builds a comma-separated list of the checked slots' user IDs in slot order, such as
        // "a,b,c". This method does not close the popup; Complete does that.
        string ids = string.Empty;

        for (int i = 0; i < Items.Length; i++)
        {
            if (!Items[i])
            {
                continue;
            }

            if (Items[i].sprCheck.alpha != 0f)
            {
                if (ids != string.Empty)
                {
                    ids += ",";
                }
                ids += Items[i].userID;
            }
        }

        if (c_type == TYPE.AWAKE)
        {
            NetworkManager.GetInstance().isRefreshRankPanel = true;
            NetworkManager.GetInstance().SendMultiWakeup(ids);
        }
        else if (c_type == TYPE.INVITE)
        {
            NetworkManager.GetInstance().SendMultiInvite(ids);
        }
    }

    public void OnPressItem(GameObject go)
    {
        PressItem = go.GetComponent<UIPopupMultiInviteItem>();
        // Toggles the check between alpha 0 and 1, then recounts so the send button follows.
        PressItem.sprCheck.alpha = PressItem.sprCheck.alpha == 0 ? 1 : 0;
        UpdateCount();
    }

    public void OnPressClose(GameObject go)
    {
        // Puts getRuby into the confirmation text and asks before closing; Close runs only from
        // the confirmation's OK.
        lblPopComment.text = string.Format("지금 팝업창을 닫으면\n{0}루비를 받을 수 없습니다.\n\n정말 닫으시겠습니까?", getRuby);
        goPop.gameObject.SetActive(true);
    }

    public void OnPressPopOk(GameObject go)
    {
        // isClose blocks repeated OK presses during the 0.1 second delay, and Close clears it
        // again.
        if (isClose)
        {
            return;
        }

        isClose = true;
        Invoke("Close", 0.1f);
    }

    public void OnPressPopCancel(GameObject go)
    {
        goPop.gameObject.SetActive(false);
    }

    private void Close()
    {
        isClose = false;
        gameObject.SetActive(false);

        UISystemPopup.GetInstance().Close();
    }

    public void Complete()
    {
        Close();
    }
}
