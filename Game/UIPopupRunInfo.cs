/*
 * Shows a guide popup with three tabs: in-game items, objects and a boss guide image. Open closes
 * other popups, builds both slot lists once, then shows the last selected tab, so a reopen keeps
 * that tab. The tab buttons call RefreshList, which uses the enum value as an index into the
 * highlight arrays that CreateList fills, so CreateList must run before any refresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPopupRunInfo : UIPopupBase
{
    public UIButton btnObj;
    public UIButton btnItem;
    public UIButton btnBoss;

    public UIRunInfoSlot slotItem;
    public UIRunInfoSlot slotObj;

    public UITable tableObj;
    public UITable tableItem;

    public GameObject golistObj;
    public GameObject golistItem;
    public GameObject goBoss;

    public UIDraggablePanel dragObj;
    public UIDraggablePanel dragItem;

	public NoticeDownloader downloaderBoss;

    private bool isCreate = false;

    /// <summary>
    /// The values double as indexes into focusText, focusBg and normalText: ITEM 0 is btnItem, OBJ
    /// 1 is btnObj, and BOSS 2 is btnBoss.
    /// </summary>
    private enum TYPE
    {
        ITEM = 0,
        OBJ,
        BOSS
    }

    private UIPopupRunInfo.TYPE m_type = TYPE.ITEM;
    private UIRunInfoSlot _tmpSlot = null;

    private GameObject[] focusText;
    private GameObject[] focusBg;
    private GameObject[] normalText;

    void Start()
    {
        UIEventListener.Get(btnItem.gameObject).onClick = OnClickItem;
        UIEventListener.Get(btnObj.gameObject).onClick = OnClickObject;
        UIEventListener.Get(btnBoss.gameObject).onClick = OnClickBoss;

        // These two slots are templates for cloning. CreateList activates each clone on its own.
        slotItem.gameObject.SetActive(false);
        slotObj.gameObject.SetActive(false);

    }
    private void OnClickItem(GameObject go) { RefreshList(UIPopupRunInfo.TYPE.ITEM); }
    private void OnClickObject(GameObject go) { RefreshList(UIPopupRunInfo.TYPE.OBJ); }
    private void OnClickBoss(GameObject go) { RefreshList(UIPopupRunInfo.TYPE.BOSS); }

    void RefreshList(UIPopupRunInfo.TYPE typeValue)
    {
        m_type = typeValue;

        int forCount = 0;

        // Every tab is reset to its normal look before the chosen one is highlighted.
        for (forCount = 0; forCount < this.focusBg.Length; ++forCount)
        {
            this.focusBg[forCount].gameObject.SetActive(false);
            this.focusText[forCount].gameObject.SetActive(false);
            this.normalText[forCount].gameObject.SetActive(true);
        }

        this.focusBg[(int)m_type].gameObject.SetActive(true);
        this.focusText[(int)m_type].gameObject.SetActive(true);
        this.normalText[(int)m_type].gameObject.SetActive(false);

        UIDraggablePanel drPanel = new UIDraggablePanel();
        // All three bodies are hidden, then only the chosen one is shown. A list body is also
        // scrolled back and laid out again.
        golistItem.SetActive(false);
        golistObj.SetActive(false);
        goBoss.SetActive(false);
        switch (m_type)
        {
            case UIPopupRunInfo.TYPE.ITEM:
                golistItem.gameObject.SetActive(true);
                dragItem.ResetPosition();
                tableItem.Reposition();
                break;
            case UIPopupRunInfo.TYPE.OBJ:
                golistObj.gameObject.SetActive(true);
                dragObj.ResetPosition();
                tableObj.Reposition();
                break;
            case UIPopupRunInfo.TYPE.BOSS:
                goBoss.SetActive(true);
				// The guide image is downloaded only if its key exists, and it is downloaded again
				// on every selection of this tab.
				if(lormevex.Shop.gameGuideImgInfo.ContainsKey(  "Boss_Guide_1"  ))
				{
				    downloaderBoss.StartDownLoad( lormevex.Shop.gameGuideImgInfo[ "Boss_Guide_1" ]);
				}
                break;
        }
    }

    public override void Open()
    {
        UIManager.GetInstance().CloseAllPopups();
        base.Open();
        base.gameObject.SetActive(true);
        CreateList();
        RefreshList(m_type);
    }

    void CreateList()
    {
        // Slots and tab arrays are built once, and later opens reuse them.
        if (isCreate == true)
        {
            return;
        }

        // There is one slot per key. The key is both the sprite name and the lookup for the
        // comment text, and slots follow the dictionary's enumeration order.
        Dictionary<string, string>.KeyCollection.Enumerator itemKey = TextDatas.GetInstance().INGAME_ITEM_INFO.Keys.GetEnumerator();
        
        while (itemKey.MoveNext())
        {
            _tmpSlot = NGUITools.AddChild(tableItem.gameObject, this.slotItem.gameObject).GetComponent<UIRunInfoSlot>();
            _tmpSlot.spIcon.spriteName = itemKey.Current;
            _tmpSlot.spIcon.MakePixelPerfect();
            _tmpSlot.lblComment.text = TextDatas.GetInstance().INGAME_ITEM_INFO[itemKey.Current];
            _tmpSlot.gameObject.SetActive(true);
            // The starball icon's parent is scaled to 0.8 in x and y.
            if (itemKey.Current == "icon_starball")
            {
                _tmpSlot.spIcon.transform.parent.localScale = new Vector3(0.8f, 0.8f, 1f);
            }
            // The "ring" entry shows spRing instead of spIcon.
            _tmpSlot.spIcon.gameObject.SetActive((itemKey.Current == "ring" == false));
            _tmpSlot.spRing.gameObject.SetActive((itemKey.Current == "ring"));
        }

        for (int i = 0; i < TextDatas.GetInstance().INGAME_OBJECT_INFO.Count; i++)
        {
            _tmpSlot = NGUITools.AddChild(tableObj.gameObject, this.slotObj.gameObject).GetComponent<UIRunInfoSlot>();
            // Object sprites are numbered from 1 with two digits: i 0 gives "img_guide_block01",
            // and i 11 gives "img_guide_block12".
            _tmpSlot.spIcon.spriteName = string.Format("img_guide_block{0:00}", (i + 1));
            _tmpSlot.spIcon.MakePixelPerfect();
            _tmpSlot.lblComment.text = TextDatas.GetInstance().INGAME_OBJECT_INFO[i];
            _tmpSlot.gameObject.SetActive(true);
        }


        this.focusText = new GameObject[3];
        this.focusBg = new GameObject[3];
        this.normalText = new GameObject[3];

        // Each tab button must have children named SelectName, BGSelect and NormalName.
        this.focusText[0] = btnItem.transform.FindChild("SelectName").gameObject;
        this.focusBg[0] = btnItem.transform.FindChild("BGSelect").gameObject;
        this.normalText[0] = btnItem.transform.FindChild("NormalName").gameObject;

        this.focusText[1] = btnObj.transform.FindChild("SelectName").gameObject;
        this.focusBg[1] = btnObj.transform.FindChild("BGSelect").gameObject;
        this.normalText[1] = btnObj.transform.FindChild("NormalName").gameObject;

        this.focusText[2] = btnBoss.transform.FindChild("SelectName").gameObject;
        this.focusBg[2] = btnBoss.transform.FindChild("BGSelect").gameObject;
        this.normalText[2] = btnBoss.transform.FindChild("NormalName").gameObject;

        // Set only after every slot and array is built.
        isCreate = true;
    }
}
