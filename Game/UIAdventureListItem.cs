/*
 * One row of the weekly adventure list. SetData reads the day entry "DOW" + (idx + 1), highlights
 * today's row and moves the panel's effect marker onto it, then fills in the name, score, day font
 * and stored difficulty. Based on status it shows the enter button, the lock or the reward button.
 * Enter and lock clicks request that day's data, and the reward button claims the day's reward.
 * SetData must run before any click, since the handlers use m_idx.
 */
using UnityEngine;
using lormevex;

public class UIAdventureListItem : MonoBehaviour
{
    #region variables

    public UIButton BtnEnter;
    public UIButton BtnAquireReward;
    public UIButton BtnLock;

    public UISprite spListBg;
    public UISprite spDifficult;
    public UISprite spDayBg;
    public UISprite spDayFont;
    public UISprite spLock;

    public UILabel lblName;
    public UILabel lblScore;
    public UILabel lblSpEvent;

    [HideInInspector]
    private int m_idx;

    #endregion

    void Awake()
    {
        // Clears the event label and hides its parent until set elsewhere.
        lblSpEvent.text = string.Empty;
        lblSpEvent.transform.parent.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(BtnEnter.gameObject).onClick -= OnClickList;
        UIEventListener.Get(BtnEnter.gameObject).onClick += OnClickList;

        UIEventListener.Get(BtnLock.gameObject).onClick -= OnClickList;
        UIEventListener.Get(BtnLock.gameObject).onClick += OnClickList;

        UIEventListener.Get(BtnAquireReward.gameObject).onClick -= OnClickAquireReward;
        UIEventListener.Get(BtnAquireReward.gameObject).onClick += OnClickAquireReward;
    }

    public void SetData(int idx)
    {
        m_idx = idx;
        
        // idx 0 reads key "DOW1".
        if (lormevex.GAME_DATA.stageDayDatas["DOW" + (m_idx + 1)].today)
        {
            spDayBg.spriteName = "bg_dayName_D";
            spListBg.spriteName = "bg_dungeonWeek_S";
            // NGUI colour tags wrap the text; today uses a brighter colour, and the Korean
            // particle joins the character name to the place name.
            lblName.text = "[ffe46d]" + TextDatas.GetInstance().CHAR_NAMES[PlayerInfo.GetInstance().TYPE_DAY_CHAR[m_idx]] + "의 " + TextDatas.ADVENTURE_PLACE[m_idx] + "[-]";
            
            // The last row uses objEff2 and turns it on, while other rows only move objEff.
            // Refresh hides objEff2 first, so it stays visible only when today is the last row.
            if (m_idx == lormevex.GAME_DATA.stageDayDatas.Count - 1)
            {
                UIManager.GetInstance().AdventureListPanel.objEff2.gameObject.SetActive(true);
                // y = idx * -69 + 212, so idx 3 gives 5, matching the panel's 69-unit row spacing.
                UIManager.GetInstance().AdventureListPanel.objEff2.transform.localPosition = new Vector3(UIManager.GetInstance().AdventureListPanel.objEff2.transform.localPosition.x, m_idx * -69 + 212, UIManager.GetInstance().AdventureListPanel.objEff2.transform.localPosition.z);
            }
            else
            {
                UIManager.GetInstance().AdventureListPanel.objEff.transform.localPosition = new Vector3(UIManager.GetInstance().AdventureListPanel.objEff.transform.localPosition.x, m_idx * -69 + 212, UIManager.GetInstance().AdventureListPanel.objEff.transform.localPosition.z);
            }
        }
        else
        {
            spDayBg.spriteName = "bg_dayName";
            spListBg.spriteName = "bg_dungeonWeek";
            lblName.text = "[efcd8d]" + TextDatas.GetInstance().CHAR_NAMES[PlayerInfo.GetInstance().TYPE_DAY_CHAR[m_idx]] + "의 " + TextDatas.ADVENTURE_PLACE[m_idx] + "[-]";
        }

        lormevex.StageDayInfo state = lormevex.GAME_DATA.stageDayDatas["DOW" + (idx + 1)];
        // An empty rate shows as "(0%)".
        if (string.IsNullOrEmpty(state.rate))
        {
            lblScore.text = "[efcd8d]" + UIManager.GetStrScore(state.score, false, true) + " (0%)[-]";
        }
        else
        {
            lblScore.text = "[efcd8d]" + UIManager.GetStrScore(state.score, false, true) + " " + state.rate + "[-]";
        }

        spDayFont.spriteName = "font_day" + (m_idx + 1);
        // The eighth row reuses the font_day7 sprite.
        if ((m_idx + 1) == 8)
            spDayFont.spriteName = "font_day7";

        // Difficulties are stored from 0, but sprite names count from 1.
        spDifficult.spriteName = "img_difficulty_0" + (UIManager.GetInstance().AdventureListPanel.difficults[m_idx] + 1);

        // All three are hidden first, so an unknown status leaves none of them visible.
        BtnEnter.gameObject.SetActive(false);
        BtnAquireReward.gameObject.SetActive(false);
        spLock.gameObject.SetActive(false);

        switch (state.status)
        {
            case ("OPEN"):
                BtnEnter.gameObject.SetActive(true);
                break;
            case ("CLOSED"):
                spLock.gameObject.SetActive(true);
                break;
            case ("REWARD"):
                BtnAquireReward.gameObject.SetActive(true);
                break;
        }
    }

    public void OnClickList(GameObject obj)
    {
        // The lock button also routes here, so a locked row sends the same request as an open one.
        NetworkManager.GetInstance().SendStageDayDatas(m_idx);
        Debug.Log("OnClickList" + m_idx);
    }

    public void OnClickAquireReward(GameObject obj)
    {
        Debug.Log("OnClickAquireReward m_idx = " + m_idx);
        NetworkManager.GetInstance().SendStageReward("DOW" + (m_idx + 1));
    }
}
