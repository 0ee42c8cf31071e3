/*
 * Weekly adventure list screen. Awake sets the panel's position and wires the buttons. Open marks
 * the screen visible, builds eight rows once (the scene's targetItem plus seven clones) with
 * difficulties seeded from each day's level, refreshes rows and box-point labels, and clones a
 * result popup once. While the scene status is "menu" and the panel is visible, Update watches two
 * server deadlines and requests new week data. isSendData allows one request until Refresh clears
 * it. The box and help buttons open the dungeon box popup in different modes.
 */
using UnityEngine;

public class UIAdventureListPanel : MonoBehaviour
{
    public enum DIR
    {
        NONE,

        READY_TO_LIST,
        LIST
    };

    public DIR m_dir;

    public UIButton BtnLegendBox;
    public UIButton BtnGoldBox;
    public UIButton BtnSilverBox;
    public UIButton BtnBronzeBox;
    public UIButton BtnGoMain;
    public UIButton BtnPopupAdventurePoint;
    public UIButton BtnHelp;

    //보물상자 포인트
    public UILabel lblOpenLegendPoint;
    public UILabel lblOpenGoldPoint;
    public UILabel lblOpenSilverPoint;
    public UILabel lblOpenBronzePoint;

    //주간모험 포인트
    public UILabel lblAdventurePoint;

    public UIAdventureListItem targetItem;

    /// <summary>
    /// Stays null until CreateList runs, and Refresh loops over it, so Refresh needs Open or
    /// CreateList to have run first.
    /// </summary>
    private UIAdventureListItem[] items;

    public GameObject objEff;
    public GameObject objEff2;

    public UIPopupRewardAdventure popupRewardAdventure;

    [HideInInspector]
    public UIPopupFindRuneStone_Result popupResult;

    /// <summary>
    /// Indexed by day; list rows read it for their difficulty sprite, and
    /// UIAdventureDifficult.Close writes the player's choice into it.
    /// </summary>
    public int[] difficults;
    public bool isView;

    /// <summary>
    /// Makes sure the result popup is cloned only once.
    /// </summary>
    private bool isCreateReward = false;
    /// <summary>
    /// Set when a refresh request goes out and cleared only in Refresh, so at most one request is
    /// sent per refresh.
    /// </summary>
    private bool isSendData = false;

    public void SetBasePosition()
    {
        // Puts the panel at x 1231 in its parent's space.
        transform.localPosition = new Vector3(1231, 0, 0);
    }

    void Awake()
    {
        SetBasePosition();

        UIEventListener.Get(BtnGoMain.gameObject).onClick -= OnGoMain;
        UIEventListener.Get(BtnGoMain.gameObject).onClick += OnGoMain;

        UIEventListener.Get(BtnLegendBox.gameObject).onClick -= OnClickBox;
        UIEventListener.Get(BtnLegendBox.gameObject).onClick += OnClickBox;

        UIEventListener.Get(BtnGoldBox.gameObject).onClick -= OnClickBox;
        UIEventListener.Get(BtnGoldBox.gameObject).onClick += OnClickBox;

        UIEventListener.Get(BtnSilverBox.gameObject).onClick -= OnClickBox;
        UIEventListener.Get(BtnSilverBox.gameObject).onClick += OnClickBox;

        UIEventListener.Get(BtnBronzeBox.gameObject).onClick -= OnClickBox;
        UIEventListener.Get(BtnBronzeBox.gameObject).onClick += OnClickBox;

        //점수보기
        UIEventListener.Get(BtnPopupAdventurePoint.gameObject).onClick -= OnClickAdventurePoint;
        UIEventListener.Get(BtnPopupAdventurePoint.gameObject).onClick += OnClickAdventurePoint;

        UIEventListener.Get(BtnHelp.gameObject).onClick -= OnClickHelp;
        UIEventListener.Get(BtnHelp.gameObject).onClick += OnClickHelp;
    }

    void Start()
    {
    }

    void Update()
    {
        if (SceneManager.GetInstance().status != "menu")
            return;

        if (!isView)
            return;

        // Compares tick counts against local time; the Int value must be positive, so a zero
        // deadline never fires.
        if (lormevex.GAME_DATA.stageFinishTime.Ticks < System.DateTime.Now.Ticks
            && isSendData == false && lormevex.GAME_DATA.stageFinishTimeInt > 0)
        {
            isSendData = true;
            // stageAlignTime is set true for the finish deadline and false for the next-data
            // deadline before the same request is sent.
            lormevex.GAME_DATA.stageAlignTime = true;
            NetworkManager.GetInstance().SendStageWeekDatas(DIR.NONE);
        }

        // This block also checks isSendData, so if both deadlines pass in the same frame only the
        // finish request goes out.
        if (lormevex.GAME_DATA.stageNextdataTime.Ticks < System.DateTime.Now.Ticks
            && isSendData == false && lormevex.GAME_DATA.stageNextTimeInt > 0)
        {
            lormevex.GAME_DATA.stageAlignTime = false;
            isSendData = true;
            NetworkManager.GetInstance().SendStageWeekDatas(DIR.NONE);
        }
    }

    public void Open()
    {
        m_dir = DIR.NONE;
        isView = true;

        gameObject.SetActive(true);
        UIManager.GetInstance().SetRightMoneyInfo(transform);

        CreateList();
        Refresh();

        popupRewardAdventure.gameObject.SetActive(false);
        CreateReward();

        //튜토리얼
        UISystemPopup.GetInstance().popupTutorialGuide.SetStopStep(UIPopupTutorialGuide.TYPE_ADVENTURE, 0.4f);
    }

    public void CreateReward()
    {
        if (isCreateReward == false)
        {
            isCreateReward = true;

            // Clones the rune-stone result popup, parents it here at z 513, flags it as a stage
            // box and hides it.
            popupResult = (GameObject.Instantiate(UIManager.GetInstance().popupFindRuneStone.popupResult.gameObject)
                as GameObject).GetComponent<UIPopupFindRuneStone_Result>();
            popupResult.transform.parent = transform;
            popupResult.transform.localPosition = new Vector3(0, 0, 513);
            popupResult.isStageBox = true;
            popupResult.gameObject.SetActive(false);
        }
    }

    private void CreateList()
    {
        if (items != null)
            return;

        // Eight rows, one per key "DOW1" to "DOW8".
        items = new UIAdventureListItem[8];
        difficults = new int[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            difficults[i] = lormevex.GAME_DATA.stageDayDatas["DOW" + (i + 1)].level;

            if (i == 0)
            {
                items[i] = targetItem;
            }
            else
            {
                // Instantiating a component returns the clone's matching component.
                items[i] = (UIAdventureListItem)GameObject.Instantiate(targetItem);
            }

            items[i].name = "listItem" + i;
            items[i].transform.parent = targetItem.transform.parent;
            // Rows step 69 units down from targetItem with a small z offset, so row 2 sits 138
            // units below it.
            items[i].transform.localPosition = new Vector3(targetItem.transform.localPosition.x, targetItem.transform.localPosition.y + (-69 * i), -0.01f * i);
        }
    }

    public void Refresh()
    {
        isSendData = false;
        // objEff2 is hidden before the rows refresh, so only a last-row "today" turns it back on.
        UIManager.GetInstance().AdventureListPanel.objEff2.gameObject.SetActive(false);

        for (int i = 0; i < items.Length; i++)
        {
            if (items[i] != null)
                items[i].SetData(i);
        }

        // All labels are cleared, then filled only for the box keys "L", "G", "S" and "B" present
        // in stageWeekBoxPoint.
        lblOpenLegendPoint.text = string.Empty;
        lblOpenGoldPoint.text = string.Empty;
        lblOpenSilverPoint.text = string.Empty;
        lblOpenBronzePoint.text = string.Empty;

        //주간 모험 포인트
        lblAdventurePoint.text = string.Format(TextDatas.INFO_WORLDPOINT, lormevex.GAME_DATA.stagePoint);

        if (lormevex.GAME_DATA.stageWeekBoxPoint.ContainsKey("L"))
        {
            lblOpenLegendPoint.text = string.Empty + lormevex.GAME_DATA.stageWeekBoxPoint["L"];
        }

        if (lormevex.GAME_DATA.stageWeekBoxPoint.ContainsKey("G"))
        {
            lblOpenGoldPoint.text = string.Empty + lormevex.GAME_DATA.stageWeekBoxPoint["G"];
        }

        if (lormevex.GAME_DATA.stageWeekBoxPoint.ContainsKey("S"))
        {
            lblOpenSilverPoint.text = string.Empty + lormevex.GAME_DATA.stageWeekBoxPoint["S"];
        }

        if (lormevex.GAME_DATA.stageWeekBoxPoint.ContainsKey("B"))
        {
            lblOpenBronzePoint.text = string.Empty + lormevex.GAME_DATA.stageWeekBoxPoint["B"];
        }
    }

    public void OnGoMain(GameObject obj)
    {
        isView = false;
        UIManager.GetInstance().nowPageName = UIManager.PAGE.MAIN;

        // The main panel slides in from the left while this panel animates out to the right.
        UIManager.GetInstance().mainPanel.animation.Play("menu_leftToCenter");
        animation.Play("menu_centerToRight");
    }

    void OnClickBox(GameObject obj)
    {
        // The box is identified from a substring of the button's object name; a name matching none
        // of them does nothing.
        if (obj.name.Contains("Legend"))
        {
            UIManager.GetInstance().popupDungeonbox.Open(UIPopupDungeonBox.ePopupType.OPEN_LEGEND_DUNGEON_BOX);
        }
        else if (obj.name.Contains("Gold"))
        {
            UIManager.GetInstance().popupDungeonbox.Open(UIPopupDungeonBox.ePopupType.OPEN_GOLD_DUNGEON_BOX);
        }
        else if (obj.name.Contains("Silver"))
        {
            UIManager.GetInstance().popupDungeonbox.Open(UIPopupDungeonBox.ePopupType.OPEN_SILVER_DUNGEON_BOX);
        }
        else if (obj.name.Contains("Bronze"))
        {
            UIManager.GetInstance().popupDungeonbox.Open(UIPopupDungeonBox.ePopupType.OPEN_BRONZE_DUNGEON_BOX);
        }
    }

    void OnClickAdventurePoint(GameObject obj)
    {
        UIManager.GetInstance().popupDungeonbox.Open(UIPopupDungeonBox.ePopupType.EXPLAIN_ADVENTURE_POINT);
    }

    void OnClickHelp(GameObject obj)
    {
        UIManager.GetInstance().popupDungeonbox.Open(UIPopupDungeonBox.ePopupType.EXPLAIN_ADVENTURE_MODE);
    }
}
