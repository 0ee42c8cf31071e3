/*
 * A Unity popup that shows a paged grid of eight character slots built from a comma-separated list
 * in game data, lets the user pick one, and asks for confirmation before calling into the
 * character-change popup. Open only sends a network request. View shows the popup, resets the page
 * and selection, parses the list, builds the slots once and draws the current page. The chosen
 * list index stays in selIdx after the popup closes.
 */
using UnityEngine;

public class UIPopupTicketCRTSelect : MonoBehaviour {
    public UIButton btnClose;

    public UIButton btnNext;
    public UIButton btnPrev;
    public Transform tranList;

    private CharSlot[] slots;
    private int page = 0;
    private string[] listIdx;

    private CharacterData cd;

    [HideInInspector]
    public Xint selIdx;

    public void Start() {
        UIEventListener.Get(btnClose.gameObject).onClick = OnClickClose;

        UIEventListener.Get(btnNext.gameObject).onClick = OnClickNext;
        UIEventListener.Get(btnPrev.gameObject).onClick = OnClickPrev;
    }

    public void Open() {
		NetworkManager.GetInstance().SendTicketCharacter();
	}

    public void View()
    {
        this.gameObject.SetActive(true);

        selIdx = 0;
        page = 0;
        listIdx = lormevex.GAME_DATA.limitedCharList.Split(',');
        
        InitList();
        DrawList();
    }

    private void InitList()
    {
        if (slots == null || slots.Length == 0)
        {
            // Eight slots are created once and reused for every page, because InitList returns
            // early when slots already exist.
            slots = new CharSlot[8];

            Vector3 pos = Vector3.zero;
            for (int i = 0; i < slots.Length; i++)
            {
                slots[i] = (CharSlot)Instantiate(UIManager.GetInstance().popupChangeChar.slotPrefab);
                slots[i].transform.parent = tranList;
                // Four columns 136 apart and rows 167 apart going down, so slot 5 lands at (136,
                // -167).
                pos.x = (i % 4) * 136;
                pos.y = Mathf.FloorToInt(i / 4) * -167;
                pos.z = 0;

                slots[i].transform.localPosition = pos;
                // pos is reused here as the scale vector, 0.8 in x and y.
                pos.x = 0.8f; pos.y = 0.8f; pos.z = 1f;
                slots[i].transform.localScale = pos;

                // The four-character "list" prefix is stripped in OnClickCard to recover the slot
                // number.
                slots[i].gameObject.name = "list" + i;
                UIEventListener.Get(slots[i].gameObject).onClick = OnClickCard;
            }
        }
    }

    private void DrawList() {
        btnPrev.gameObject.SetActive(page != 0);
        // The last page is ceil(count / 8) - 1. With 10 entries that is page 1, so Next hides
        // there.
        btnNext.gameObject.SetActive(page < Mathf.CeilToInt(listIdx.Length / 8f) - 1);

        for ( int i = 0; i < slots.Length; i++ ) {
            // On the last page, slots past the end of the list are hidden.
            if (i + page * 8 >= listIdx.Length)
            {
                slots[i].gameObject.SetActive(false);
            }
            else {
                slots[i].gameObject.SetActive(true);

                cd = new CharacterData();
                cd.level = 0;
                cd.exp = 0;
                cd.grade = "S";
                cd.type = listIdx[i + page * 8];
                cd.code = "CHAR" + cd.type; 
                CharacterAbillityDatasDic.Instance.setData(cd);


                slots[i].setData(cd, true);
            }
        }
    }

    public void OnClickCard(GameObject go) {
        // Slot number plus the page offset, so "list3" on page 1 gives 11.
        selIdx = int.Parse(go.name.Substring(4)) + page * 8;
        UISystemPopup.OpenPopup(string.Empty, string.Format("[[ffffff]{0}[-]]\n\n정말로 선택 하시겠습니까?", TextDatas.GetInstance().CHAR_NAMES["CHAR" + listIdx[(int)selIdx]]), "ok_cancel", OnSelectOK);
    }

    public void OnSelectOK() {
        UIManager.GetInstance().popupChangeChar.SetMonthLimit();
        UIManager.GetInstance().popupChangeChar.OnSummonTicket(null);
        Close();
    }

    public void OnClickNext(GameObject go) {
        page++;
        DrawList();
    }

    public void OnClickPrev(GameObject go) {
        // page is not clamped here. Hiding the buttons at each end keeps it in range.
        page--;
        DrawList();
    }

    public void OnClickClose(GameObject go) {
        Close();
    }

    public void Close() {
        this.gameObject.SetActive(false);
    }
}
