/*
 * Difficulty picker for the current day's adventure stage. Awake builds three rows by cloning the
 * first row and wires their check clicks. Open reads the day from stageDowKey, fills each row from
 * stageLevelInfo, locks rows above currentStageInfo.lvMax, and preselects the difficulty stored in
 * AdventureListPanel.difficults. OnClickCheck records the chosen row and shows only its check
 * mark. Close writes that choice back and refreshes the ready panel.
 */
using UnityEngine;

public class UIAdventureDifficult : MonoBehaviour
{
    public UIButton btnClose;

    public UISprite spIcon;
    public UISprite spName;

    public UIAdventureDifficultItem[] items;
    
    public UILabel lblCharName;
    public UILabel lblCharBonus;

    /// <summary>
    /// Reapplied after MakePixelPerfect, which resizes the name sprite.
    /// </summary>
    private Vector3 vecName = new Vector3(-28, 176, -3.5f);
    private int m_difficult;

    private int m_day = 0;

    void Awake()
    {
        // A filled items[1] means the rows are already built, so the direct call from Open cannot
        // clone them twice.
        if (items[1] != null)
            return;

        UIEventListener.Get(btnClose.gameObject).onClick -= Close;
        UIEventListener.Get(btnClose.gameObject).onClick += Close;

        // Requires items to have at least three slots, with items[0] set to the template row.
        for (int i = 0; i < 3; i++)
        {
            if (i != 0)
            {
                items[i] = (GameObject.Instantiate(items[0].gameObject) as GameObject).GetComponent<UIAdventureDifficultItem>();
                items[i].transform.parent = items[0].transform.parent;
                items[i].transform.localScale = Vector3.one;
                // Rows step 73 units down with a small z offset, so row 2 sits at y -146, z -0.02.
                items[i].transform.localPosition = new Vector3(items[0].transform.localPosition.x, -73 * i, -0.01f * i);
            }

            items[i].idx = i;
            items[i].spLock.alpha = 0;
            // Gives sprite names "img_difficulty_01" to "img_difficulty_03".
            items[i].spDifficult.spriteName = "img_difficulty_0" + (i + 1);

            UIEventListener.Get(items[i].spCheckBg.gameObject).onClick -= OnClickCheck;
            UIEventListener.Get(items[i].spCheckBg.gameObject).onClick += OnClickCheck;
        }
    }

    public void Open()
    {
        // Drops a three-character prefix, so "DOW3" gives 3 and m_day 2, the same "DOW" numbering
        // the list rows use.
        m_day = (int.Parse(lormevex.GAME_DATA.stageDowKey.Substring(3)) - 1);

        gameObject.SetActive(true);
        // Awake does not run while the object has never been active, so the rows are built here
        // right after activation.
        if (items[1] == null)
            Awake();

        spIcon.spriteName = "icon_adventuremode_0" + (m_day + 1);
        spName.spriteName = "text_dungeonname_0" + (m_day + 1);
        spName.MakePixelPerfect();
        spName.transform.localPosition = vecName;

        lblCharBonus.text = lormevex.GAME_DATA.stagePlayCharBonus + "%";

        //선택한 캐릭터의 점수 보너스들
        for (int i = 0; i < items.Length; i++)
        {
            items[i].lblDistance.text = UIManager.GetCommaScore(lormevex.GAME_DATA.stageLevelInfo[i].distance) + "m";
            items[i].lblBonus.text = lormevex.GAME_DATA.stageLevelInfo[i].scoreBonus + "%";
            items[i].lblShoes.text = "x" + lormevex.GAME_DATA.stageLevelInfo[i].shoes;

            items[i].lblCoin1.text = UIManager.GetCommaScore(lormevex.GAME_DATA.stageLevelInfo[i].goldGoal);
            items[i].lblCoin2.text = UIManager.GetCommaScore(lormevex.GAME_DATA.stageLevelInfo[i].goldFail);

            items[i].lblSP.text = lormevex.GAME_DATA.stageLevelInfo[i].stagePoint.ToString();
            
            // Rows above lvMax are locked with their check hidden, so they cannot be clicked; with
            // lvMax 1 only row 2 is locked.
            if (i > lormevex.GAME_DATA.currentStageInfo.lvMax)
            {
                items[i].spCheck.gameObject.SetActive(false);
                items[i].spCheckBg.gameObject.SetActive(false);
                items[i].spLock.alpha = 1;
            }
            else
            {
                items[i].spCheck.gameObject.SetActive(true);
                items[i].spCheckBg.gameObject.SetActive(true);
                items[i].spLock.alpha = 0;
            }
            // With the debug flag set on the test server, every row is unlocked regardless of
            // lvMax.
            if (DebugManager.GetInstance().bAdventureTest && ((LormevexOrgServer)LormevexServer.instance)._targetServer == LormevexOrgServer.SERVER.TEST)
            {
                items[i].spCheck.gameObject.SetActive(true);
                items[i].spCheckBg.gameObject.SetActive(true);
                items[i].spLock.alpha = 0;
            }
        }

        lblCharName.text = TextDatas.GetInstance().CHAR_NAMES[PlayerInfo.GetInstance().TYPE_DAY_CHAR[m_day]];
        m_difficult = UIManager.GetInstance().AdventureListPanel.difficults[m_day];
        // Only indices 0 to 2 preselect a row; any other stored value shows no check and is kept
        // in m_difficult, which Close writes back.
        if (m_difficult == 0 || m_difficult == 1 || m_difficult == 2)
        {
            OnClickCheck(items[m_difficult].spCheckBg.gameObject);
        }
    }

    public void Close(GameObject obj = null)
    {
        gameObject.SetActive(false);

        // Close saves the choice even when it has not changed.
        UIManager.GetInstance().AdventureListPanel.difficults[m_day] = m_difficult;
        UIManager.GetInstance().AdventureReadyPanel.Refresh();
    }

    public void OnClickCheck(GameObject obj)
    {
        // The click lands on spCheckBg, so this relies on it being a direct child of the row that
        // holds the item component.
        UIAdventureDifficultItem script = obj.transform.parent.gameObject.GetComponent<UIAdventureDifficultItem>();
        m_difficult = script.idx;
        for (int i = 0; i < items.Length; i++)
        {
            if (i == m_difficult)
            {
                items[i].spCheck.alpha = 1;
            }
            else
            {
                items[i].spCheck.alpha = 0;
            }
        }
    }
}
