/*
 * Builds and drives a popup for choosing up to three unlocked rides to send exploring a rune-stone
 * zone, and shows the bonus they would add. Open resets all state, fills the grade bonus table,
 * sorts owned rides into four grade rows, marks rides already busy in any zone, then calls
 * StartCreateIcons to lay out pooled slots. Slot clicks update a small queue of selected slot
 * indices, and RefreshAcept recomputes the totals and the accept button state after each change.
 * OnAccept turns the queued indices into ride codes, sends them with the zone code, and hides the
 * popup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using lormevex;

public class UIPopupFindRuneStone_SelectRide : MonoBehaviour {
    /// <summary>
    /// Upper bound on selected rides; sizes selectRideCode and is the shift target in AddSelectSlot
    /// and MinusSelectSlot.
    /// </summary>
    private const int MAX_SEND = 3;

    public UIButton btnClose;
    public UIButton btnAccept;
    bool isAccept = false;
    public UILabel lblInfo;
    public UILabel lblLimit;
    public UILabel lblResult;
    public UILabel[] lblGradeInfo;
    public UILabel[] lblNotHave;
    /// <summary>
    /// Unlocked ride codes in vehicleList order; a ride's position here equals its slot index and
    /// its slot name, so stored indices stay valid across page changes.
    /// </summary>
    List<string> list = new List<string>();
    public List<RideSlot> rideSlots = new List<RideSlot>();
    /// <summary>
    /// Used as a set of ride codes that appear in any zone's rides string; those slots are shown as
    /// busy and ignore clicks.
    /// </summary>
    Dictionary<string, bool> rideIngs = new Dictionary<string, bool>();
    /// <summary>
    /// Selected slot indices packed at the front with -1 filling the tail, oldest first;
    /// RefreshAcept and OnAccept rely on this packing.
    /// </summary>
    int[] selectRideCode = new int[MAX_SEND];
    public UISprite pnlAcceptBg;

    /// <summary>
    /// Grade letter to {rare bonus, addition bonus} parsed from the shop table, e.g. "10|3" gives
    /// {10, 3}.
    /// </summary>
    Dictionary<string, int[]> gradeValue = new Dictionary<string, int[]>();
    /// <summary>
    /// [0] is the rare total and [1] is the addition total, rebuilt from the zone values in every
    /// RefreshAcept call.
    /// </summary>
    float[] totalValue = new float[2];

    /// <summary>
    /// Four rows of ride codes: L, S, A, then B/C/D together; only the counts of rows 0 and 1 drive
    /// paging.
    /// </summary>
    List<List<string>> listGrade = new List<List<string>>();
    public GameObject objFossilIcon;

    public UIButton ButtonPrev;
    public UIButton ButtonNext;
    public UIButton ButtonPrev2;
    public UIButton ButtonNext2;
    /// <summary>
    /// Page numbers for the L row (spage) and the S row (apage); each page holds 9 slots.
    /// </summary>
    int spage = 0;
    int apage = 0;

    void Start() {
        // Removing before adding keeps repeated Start calls from stacking duplicate handlers; the
        // page buttons below assign instead, which replaces any earlier handler.
        UIEventListener.Get(this.btnClose.gameObject).onClick -= this.OnClose;
        UIEventListener.Get(this.btnClose.gameObject).onClick += this.OnClose;

        UIEventListener.Get(this.btnAccept.gameObject).onClick -= this.OnAccept;
        UIEventListener.Get(this.btnAccept.gameObject).onClick += this.OnAccept;

        UIEventListener.Get(ButtonNext.gameObject).onClick = OnClickNext;
        UIEventListener.Get(ButtonPrev.gameObject).onClick = OnClickPrev;

        UIEventListener.Get(ButtonNext2.gameObject).onClick = OnClickNext2;
        UIEventListener.Get(ButtonPrev2.gameObject).onClick = OnClickPrev2;
    }

    public void Open() {
        gameObject.SetActive(true);
        spage = 0;
        apage = 0;

        if (PlayerInfo.GetInstance().fossilDataDic.GetLockyBonus() > 0f)
            objFossilIcon.SetActive(true);
        else
            objFossilIcon.SetActive(false);
        isAccept = false;

        list.Clear();

        listGrade.Clear();

        rideIngs.Clear();

        // A code not listed here leaves lblInfo with its earlier text.
        switch (RuneStoneFieldSlot.lastClickedCode) {
            case "RSZ01":
                lblInfo.text = "고요한 숲 : 모험가들이 넘어지면서 여러 아이템들을 흘렸다고 합니다.";
                break;

            case "RSZ02":
                lblInfo.text = "죽음의 사막 : 사경을 헤매던 모험가들이 귀한 아이템들을 잃어버렸다고 합니다.";
                break;

            case "RSZ03":
                lblInfo.text = "타오르는 대지 : 뜨거운 화산재 속에 버려진 아이템들이 묻혀 있다고 합니다.";
                break;

            case "RSZ04":
                lblInfo.text = "새하얀 얼음성 : 매서운 추위 때문에 미처 찾지 못한 귀한 아이템들이 있다고 합니다.";
                break;

            case "RSZ05":
                lblInfo.text = "비밀의 하늘성 : 하늘성을 발견하는 것 조차 쉽지 않다고 합니다.";
                break;

            case "RSZ06":
                lblInfo.text = "눈부신 해안가 : 파도에 밀려온 다양한 물품 중에 간혹 쓸만한 것들이 있다고 합니다.";
                break;
        }

        lblLimit.text = string.Empty;
        int tmpCnt = 0;
        gradeValue.Clear();
        // tmpCnt is not reset per key, so an unlisted grade letter writes into the label of the
        // previous key's row.
        foreach (string key in Shop.runeStoneRideGrade.Keys) {
            switch (key) {
                case "L":
                    tmpCnt = 0;
                    break;

                case "S":
                    tmpCnt = 1;
                    break;

                case "A":
                    tmpCnt = 2;
                    break;

                case "B":
                case "C":
                case "D":
                    tmpCnt = 3;
                    break;
            }
            if (Shop.runeStoneRideGrade[key].Split('|').Length < 1)
                continue;

            //품질 보정
            gradeValue[key] = new int[] { Convert.ToInt32(Shop.runeStoneRideGrade[key].Split('|')[0]), Convert.ToInt32(Shop.runeStoneRideGrade[key].Split('|')[1]) };
            lblGradeInfo[tmpCnt].text = string.Format(TextDatas.INFO_RUNESTONE_GRADE, gradeValue[key][0], gradeValue[key][1]);
        }

        // Clears any selection from an earlier opening.
        for (int i = 0; i < selectRideCode.Length; i++) {
            selectRideCode[i] = -1;
        }

        //보유 탈것 정리한 리스트
        int tidx = 0;
        listGrade.Add(new List<string>());
        listGrade.Add(new List<string>());
        listGrade.Add(new List<string>());
        listGrade.Add(new List<string>());
        for (int i = 0; i < ShopDatas.GetInstance().vehicleList.Length; i++) {
            if (PlayerInfo.GetInstance().IsUnlockedVehicle(ShopDatas.GetInstance().vehicleList[i])) {
                list.Add(ShopDatas.GetInstance().vehicleList[i]);
                // Picks the row from the player's grade for the ride; as above, an unlisted grade
                // reuses the previous tidx.
                switch (PlayerInfo.GetInstance().gradeDic[ShopDatas.GetInstance().vehicleList[i]]) {
                    case "L":
                        tidx = 0;
                        break;

                    case "S":
                        tidx = 1;
                        break;

                    case "A":
                        tidx = 2;
                        break;

                    case "B":
                    case "C":
                    case "D":
                        tidx = 3;
                        break;
                }
                listGrade[tidx].Add(ShopDatas.GetInstance().vehicleList[i]);
            }
        }
        
        foreach (KeyValuePair<string, RuneStoneZoneData> elem in GAME_DATA.runeStoneZones) {
            if (elem.Value.rides == null || elem.Value.rides == string.Empty)
                continue;

            string[] tmpuse = elem.Value.rides.Split(',');
            for (int i = 0; i < tmpuse.Length; i++) {
                if (!rideIngs.ContainsKey(tmpuse[i]))
                    rideIngs.Add(tmpuse[i], true);
            }
        }

        for (int i = 0; i < 3; i++) {
            lblNotHave[i].gameObject.SetActive(false);
        }

        // RefreshAcept runs first so the button and result text reflect the empty selection before
        // slots are drawn.
        RefreshAcept();
        StartCreateIcons();
    }

    void StartCreateIcons() {
        //상하단 UI
        ButtonPrev.gameObject.SetActive(!(spage == 0));
        ButtonPrev2.gameObject.SetActive(!(apage == 0));
        // Shows Next while pages remain: with 20 L rides, (20 - 1) / 9 is 2 in integer division,
        // so Next shows on pages 0 and 1 only.
        ButtonNext.gameObject.SetActive(spage < Mathf.CeilToInt(((listGrade[0].Count - 1) / 9)) && listGrade[0].Count > 9);
        ButtonNext2.gameObject.SetActive(apage < Mathf.CeilToInt(((listGrade[1].Count - 1) / 9)) && listGrade[1].Count > 9);

        // Every pooled slot is hidden first; only slots reused below are shown again, so leftovers
        // from a longer list stay hidden.
        for (int i = 0; i < rideSlots.Count; i++) {
            rideSlots[i].gameObject.SetActive(false);
        }

        RideSlot tmpSlot = null;//슬롯 
        int[] cCnt = new int[4];//카운트
        int ccCnt = 0;
        int tidx = 0;
        int column = 0;
        for (int i = 0; i < list.Count; i++) {
            switch (PlayerInfo.GetInstance().gradeDic[list[i]]) {
                case "L":
                    tidx = 0;
                    break;

                case "S":
                    tidx = 1;
                    break;

                case "A":
                    tidx = 2;
                    break;

                case "B":
                case "C":
                case "D":
                    tidx = 3;
                    break;
            }
            // Grows the pool by cloning the first slot under the same parent, so rideSlots must
            // hold at least one slot in the scene.
            if (rideSlots.Count <= ccCnt) {
                tmpSlot = (RideSlot)GameObject.Instantiate(rideSlots[0]);
                tmpSlot.transform.parent = rideSlots[0].transform.parent;
                rideSlots.Add(tmpSlot);
            }
            tmpSlot = rideSlots[ccCnt];
            // The name carries the slot index that OnClickSlot parses back with Convert.ToInt32.
            tmpSlot.gameObject.name = ccCnt.ToString();
            tmpSlot.gameObject.SetActive(true);
            tmpSlot.SetData(list[i]);
            tmpSlot.SetSelect(selectRideCode[0] == ccCnt || selectRideCode[1] == ccCnt || selectRideCode[2] == ccCnt);
            tmpSlot.SetIng(false);

            if (tidx == 0) {
                // Column is the position within the current page, e.g. the 11th L ride on spage 1
                // gets column 10 - 9 = 1.
                column = cCnt[tidx] - spage * 9;
            }
            else if (tidx == 1) {
                column = cCnt[tidx] - apage * 9;
            }
            else {
                column = cCnt[tidx];
            }

            // Grid of 77 by 99 units starting at (-210, 136), one row per grade; the small z step
            // per ride keeps later slots slightly apart in depth. Example: column 1 in row 3 lands
            // at (-133, -161).
            tmpSlot.transform.localPosition = new Vector3(-210 + 77 * column, 136 - 99 * tidx, -30f + 0.01f * i);
            if (rideIngs.ContainsKey(list[i])) {
                tmpSlot.SetIng(true);
            }

            cCnt[tidx]++;
            ccCnt++;
            UIEventListener.Get(tmpSlot.btn.gameObject).onClick -= this.OnClickSlot;
            UIEventListener.Get(tmpSlot.btn.gameObject).onClick += this.OnClickSlot;
            if (tidx == 0) {
                // cCnt is now the 1-based count, so a slot stays visible only when spage*9 < count
                // <= (spage+1)*9; on spage 1 that is counts 10 to 18. Rows 2 and 3 have no paging
                // and show every slot.
                if ((spage + 1) * 9 < cCnt[tidx] || spage * 9 >= cCnt[tidx]) {
                    tmpSlot.gameObject.SetActive(false);
                }
            }

            if (tidx == 1) {
                if ((apage + 1) * 9 < cCnt[tidx] || apage * 9 >= cCnt[tidx]) {
                    tmpSlot.gameObject.SetActive(false);
                }
            }
        }

        // Only the first three rows have a "not owned" label; an empty B/C/D row shows nothing.
        for (int i = 0; i < 3; i++) {
            if (cCnt[i] == 0) {
                lblNotHave[i].gameObject.SetActive(true);
            }
        }
    }

    void OnClickNext(GameObject go) {
        spage++;
        StartCreateIcons();
    }
    void OnClickPrev(GameObject go) {
        spage--;
        StartCreateIcons();
    }

    void OnClickNext2(GameObject go) {
        apage++;
        StartCreateIcons();
    }
    void OnClickPrev2(GameObject go) {
        apage--;
        StartCreateIcons();
    }



    /// <summary>
    /// Fills the first free entry; when all three are taken the oldest is dropped and unmarked,
    /// e.g. [4,7,9] plus 2 becomes [7,9,2] with slot 4 deselected.
    /// </summary>
    void AddSelectSlot(int idx) {
        for (int i = 0; i < selectRideCode.Length; i++) {
            if (selectRideCode[i] == -1) {
                selectRideCode[i] = idx;
                return;
            }
        }
        rideSlots[selectRideCode[0]].SetSelect(false);
        selectRideCode[0] = -1;

        for (int i = 1; i < selectRideCode.Length; i++) {
            selectRideCode[i - 1] = selectRideCode[i];
        }

        selectRideCode[MAX_SEND - 1] = idx;
    }

    /// <summary>
    /// Removes the index and shifts later entries left so -1 stays only at the tail, e.g. [4,7,9]
    /// minus 4 becomes [7,9,-1].
    /// </summary>
    void MinusSelectSlot(int idx) {
        for (int i = 0; i < selectRideCode.Length; i++) {
            if (selectRideCode[i] == idx) {
                selectRideCode[i] = -1;
                for (int j = i + 1; j < selectRideCode.Length; j++) {
                    selectRideCode[j - 1] = selectRideCode[j];
                }
                selectRideCode[MAX_SEND - 1] = -1;
                return;
            }
        }
    }

    void OnClickSlot(GameObject go) {
        RideSlot tmpSlot = go.GetComponent<RideSlot>();
        // Busy rides cannot be selected; the clicked object must carry the RideSlot and the
        // numeric name.
        if (tmpSlot == null || tmpSlot.IsIng)
            return;

        tmpSlot.SetSelect(!tmpSlot.IsSelect);
        if (tmpSlot.IsSelect) {
            AddSelectSlot(Convert.ToInt32(go.name));
        }
        else {
            MinusSelectSlot(Convert.ToInt32(go.name));
        }
        RefreshAcept();
    }

    void RefreshAcept() {
        // Thanks to the packing, an empty first entry means nothing is selected, and accept is
        // disabled.
        if (selectRideCode[0] == -1) {
            isAccept = false;
            pnlAcceptBg.spriteName = "btn_exploreStart_disable";

            if (btnAccept.gameObject.GetComponent<UIButtonScale>() != null)
                btnAccept.gameObject.GetComponent<UIButtonScale>().enabled = false;
        }
        else {
            isAccept = true;
            pnlAcceptBg.spriteName = "btn_exploreStart";

            if (btnAccept.gameObject.GetComponent<UIButtonScale>() != null)
                btnAccept.gameObject.GetComponent<UIButtonScale>().enabled = true;
        }
        // Totals start from the zone's base values plus the lucky bonus and add each selected
        // ride's grade values; e.g. base rare 5, no bonus, one ride worth {10, 3} gives rare 15
        // and addition base + 3.
        totalValue[0] = GAME_DATA.runeStoneZones[RuneStoneFieldSlot.lastClickedCode].rare + PlayerInfo.GetInstance().fossilDataDic.GetLockyBonus();
        totalValue[1] = GAME_DATA.runeStoneZones[RuneStoneFieldSlot.lastClickedCode].addition;
        for (int i = 0; i < selectRideCode.Length; i++) {
            if (selectRideCode[i] == -1)
                continue;

            totalValue[0] += gradeValue[PlayerInfo.GetInstance().gradeDic[rideSlots[selectRideCode[i]].index]][0];
            totalValue[1] += gradeValue[PlayerInfo.GetInstance().gradeDic[rideSlots[selectRideCode[i]].index]][1];
        }

        lblResult.text = string.Empty;
        // Each line appears only when its total is non-zero, with a newline between them when both
        // show.
        if (totalValue[0] != 0) {
            lblResult.text = string.Format(TextDatas.INFO_RUNESTONE_RESULT_RARE, totalValue[0]);
        }
        if (totalValue[1] != 0) {
            if (lblResult.text != string.Empty)
                lblResult.text += "\n";
            lblResult.text += string.Format(TextDatas.INFO_RUNESTONE_RESULT_ADD, totalValue[1]);
        }
    }

    void OnAccept(GameObject go) {
        if (!isAccept) {
            return;
        }

        // Stops at the first -1 or at the last entry to learn how many are selected: [4,7,-1]
        // stops at i = 2 with two codes, while [4,7,9] reaches i = 2 with a filled entry and sends
        // three.
        for (int i = 0; i < selectRideCode.Length; i++) {
            if (selectRideCode[i] == -1 || i == selectRideCode.Length - 1) {
                string[] tmpName = new string[i];
                if (i == selectRideCode.Length - 1 && selectRideCode[i] != -1) {
                    tmpName = new string[selectRideCode.Length];
                }
                for (int j = 0; j < tmpName.Length; j++) {
                    // Slot indices become ride codes through the slot's index value, which is what
                    // the server request takes.
                    tmpName[j] = rideSlots[selectRideCode[j]].index;
                }
                NetworkManager.GetInstance().SendStartExploreRuneStoneZone(RuneStoneFieldSlot.lastClickedCode, tmpName);

                Close();
                return;
            }
        }

        Close();
    }

    void OnClose(GameObject go) {
        Close();
    }

    public void Close() {
        gameObject.SetActive(false);
    }
}
