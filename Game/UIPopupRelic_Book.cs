/*
 * Shows the player's collection book as pages of icon slots, one tab per relic category: rune
 * stones, accessories, magic weapons, ancient gear and fossils. A tab click calls Refresh, which
 * rebuilds listRelicType for that category, writes the owned/total label, computes pageMax and
 * resets to page 1. It then calls RefreshList to fill the slots for the current page and dim
 * entries the player does not own. Prev/next only move the page and call RefreshList, so they rely
 * on a prior Refresh. Open wires paging, shows the popup and starts on the rune stone tab.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIPopupRelic_Book : MonoBehaviour
{
    /// <summary>
    /// 닫기버튼
    /// </summary>
    public UIButton btnClose;
    /// <summary>
    /// These paging hooks are attached in Open rather than in Start.
    /// </summary>
    public UIButton btnPrevPage;
    public UIButton btnNextPage;

    /// <summary>
    /// These checkboxes act as tabs; each click handler checks its own box and then calls Refresh
    /// with its category key.
    /// </summary>
    public UICheckbox btnRuneStoneBookInfo;
    public UICheckbox btnAccBookInfo;
    public UICheckbox btnFossil; 
    public UICheckbox btnMagicweapon;
    public UICheckbox btnAncientweapon;     
    
    /// <summary>
    /// 슬롯 목록
    /// </summary>
    public RuneStoneSlot[] slots;
    
    /// <summary>
    /// 현재 페이지
    /// </summary>
    int page;
    /// <summary>
    /// page is 1-based; pageMax is the category total divided by slots.Length, rounded up.
    /// </summary>
    int pageMax;

    /// <summary>
    /// RefreshList switches on this key to pick which player book decides whether an entry is
    /// dimmed.
    /// </summary>
    public string tab_type = "TYPE_LIST_ALL_RUNESTONE";

    /// <summary>
    /// Entries of the current category in display order, cleared and rebuilt on every Refresh.
    /// </summary>
    List<string> listRelicType = new List<string>();

    public UILabel lblTotalNumRuneStoneAcc;



	// Use this for initialization
	void Start ()
    {
        // Each handler is removed before it is added, so running this again never registers it
        // twice.
        UIEventListener.Get(btnRuneStoneBookInfo.gameObject).onClick -= OnRuneStoneBookInfo;
        UIEventListener.Get(btnRuneStoneBookInfo.gameObject).onClick += OnRuneStoneBookInfo;

        UIEventListener.Get(btnAccBookInfo.gameObject).onClick -= OnAccBookInfo;
        UIEventListener.Get(btnAccBookInfo.gameObject).onClick += OnAccBookInfo;

        UIEventListener.Get(btnFossil.gameObject).onClick -= OnFossil;
        UIEventListener.Get(btnFossil.gameObject).onClick += OnFossil;

        UIEventListener.Get(btnMagicweapon.gameObject).onClick -= OnMagicweapon;
        UIEventListener.Get(btnMagicweapon.gameObject).onClick += OnMagicweapon;

        UIEventListener.Get(btnAncientweapon.gameObject).onClick -= OnAncient;
        UIEventListener.Get(btnAncientweapon.gameObject).onClick += OnAncient;

        UIEventListener.Get(btnClose.gameObject).onClick -= OnClose;
        UIEventListener.Get(btnClose.gameObject).onClick += OnClose;
	}

    public void Open()
    {
        // Same remove-then-add pattern, so repeated Open calls keep a single page step per click.
        UIEventListener.Get(btnPrevPage.gameObject).onClick -= OnPrev;
        UIEventListener.Get(btnPrevPage.gameObject).onClick += OnPrev;

        UIEventListener.Get(btnNextPage.gameObject).onClick -= OnNext;
        UIEventListener.Get(btnNextPage.gameObject).onClick += OnNext;


        gameObject.SetActive(true);

        // All slots are hidden first; RefreshList reactivates only those that receive an entry.
        for(int i = 0; i < slots.Length; ++i)
        {
            slots[i].gameObject.SetActive(false);
        }

        btnRuneStoneBookInfo.isChecked = true;
        Refresh("TYPE_LIST_ALL_RUNESTONE");
    }

    void Refresh(string pageType_p)
    {
        tab_type = pageType_p;
        // Every tab switch returns to the first page.
        page = 1;
        listRelicType.Clear();

        switch (pageType_p)
        {
            case "TYPE_LIST_ALL_RUNESTONE":
                int runestonePlayerCount = 0;
                // With no runeStoneBook the list stays empty and no slots show, but the label
                // still prints 0 against the full total.
                if (lormevex.GAME_DATA.runeStoneBook != null)
                {
                    foreach (string name in lormevex.GAME_DATA.runeStoneBook.Keys)
                    {
                        // POWER and SUPER are skipped in both the owned count and the list. The "-
                        // 2" in the total and in pageMax matches that, e.g. 42 names give 40
                        // entries, and with 8 slots pageMax = ceil(40/8) = 5.
                        if (name == "POWER" || name == "SUPER")
                        {
                            continue;
                        }
                        ++runestonePlayerCount;
                    }

                    foreach (string name in TextDatas.GetInstance().RUNESTONE_NAMES.Keys)
                    {
                        if (name == "POWER" || name == "SUPER")
                        {
                            continue;
                        }
                        listRelicType.Add(name);
                    }
                }

                lblTotalNumRuneStoneAcc.text = string.Format(TextDatas.RUNESTONE_COLLECTTOTALNUM, runestonePlayerCount, TextDatas.GetInstance().RUNESTONE_NAMES.Count - 2);
                pageMax = Mathf.CeilToInt((TextDatas.GetInstance().RUNESTONE_NAMES.Count - 2) / (float)slots.Length);
                break;
            case "TYPE_LIST_ALL_ACC":
                int accPlayerCount = 0;
                if (lormevex.GAME_DATA.accessoryBook != null)
                {
                    foreach (string name in TextDatas.GetInstance().ACC_NAMES.Keys)
                    {
                        listRelicType.Add(name);
                    }
                    // The owned count is simply the size of accessoryBook, not matched against
                    // ACC_NAMES.
                    accPlayerCount = lormevex.GAME_DATA.accessoryBook.Count;
                }

                lblTotalNumRuneStoneAcc.text = string.Format(TextDatas.ACCESSORY_COLLECTTOTALNUM, accPlayerCount, TextDatas.GetInstance().ACC_NAMES.Count);
                pageMax = Mathf.CeilToInt(TextDatas.GetInstance().ACC_NAMES.Count / (float)slots.Length);
                break;
            case "TYPE_LIST_ALL_MAGIC":

                int magicPlayerCount = 0;
                if(lormevex.GAME_DATA.magicBook != null)
                {
                    // Each name is added three times, once per grade, with the grade value running
                    // 2, 1, 0. The part after the first underscore must parse as Int16, so "X_7"
                    // becomes "WEAPON_007_" plus the grade's enum name. With 10 names and 8 slots
                    // this gives 30 entries and pageMax = ceil(30/8) = 4.
                    for (int grade = 0; grade < 3; ++grade)
                    {
                        foreach (string name in TextDatas.GetInstance().MAGIC_NAMES.Keys)
                        {
                            string magicType = string.Format("WEAPON_{0:000}", Convert.ToInt16(name.Split('_')[1])) + "_" + ((MagicData.GRADE)(3 - grade - 1));
                            listRelicType.Add(magicType);
                            if (lormevex.GAME_DATA.magicBook.ContainsKey(magicType))
                            {
                                magicPlayerCount += 1;
                            }
                        }
                    }
                }


                lblTotalNumRuneStoneAcc.text = string.Format(TextDatas.MAGIC_COLLECTOTALNUM, magicPlayerCount, TextDatas.GetInstance().MAGIC_NAMES.Count * 3);
                pageMax = Mathf.CeilToInt((TextDatas.GetInstance().MAGIC_NAMES.Count * 3) / (float)slots.Length);
                break;
            case "TYPE_LIST_ALL_ANCIENT":

                int ancientPlayerCount = 0;

                if(lormevex.GAME_DATA.ancientBook != null)
                {
                    for (int grade = 0; grade < 3; ++grade)
                    {
                        foreach (string name in TextDatas.GetInstance().ANCIENT_NAMES.Keys)
                        {
                            // Same three-grade key scheme as the magic tab, using the GEAR_ prefix
                            // and ancientBook.
                            string ancientType = string.Format("GEAR_{0:000}", Convert.ToInt16(name.Split('_')[1])) + "_" + ((MagicData.GRADE)(3 - grade - 1));
                            listRelicType.Add(ancientType);

                            if (lormevex.GAME_DATA.ancientBook.ContainsKey(ancientType))
                            {
                                ancientPlayerCount += 1;
                            }
                        }
                    }
                }

                lblTotalNumRuneStoneAcc.text = string.Format(TextDatas.ANCIENT_COLLECTOTALNUM, ancientPlayerCount, TextDatas.GetInstance().ANCIENT_NAMES.Count * 3);
                pageMax = Mathf.CeilToInt((TextDatas.GetInstance().ANCIENT_NAMES.Count * 3) / (float)slots.Length);
                break;
            case "TYPE_LIST_ALL_FOSSIL":
                int fossilPlayerCount = 0;

                if(lormevex.GAME_DATA.fossilBook != null)
                {
                    // The fossil list comes from the player's fossilBook keys, not from
                    // FOSSIL_NAMES. The text before ':' is the type, and a value of "1" counts as
                    // owned. pageMax still uses the FOSSIL_NAMES count.
                    foreach (string name in lormevex.GAME_DATA.fossilBook.Keys)
                    {
                        listRelicType.Add(name.Split(':')[0]);

                        if (lormevex.GAME_DATA.fossilBook[name] == "1")
                        {
                            ++fossilPlayerCount;
                        }
                    }
                }
                lblTotalNumRuneStoneAcc.text = string.Format(TextDatas.FOSSIL_COLLECTOTALNUM, fossilPlayerCount, TextDatas.GetInstance().FOSSIL_NAMES.Count);
                pageMax = Mathf.CeilToInt(TextDatas.GetInstance().FOSSIL_NAMES.Count / (float)slots.Length);

                break;            
        }

        if (pageType_p == "TYPE_LIST_ALL_RUNESTONE")
        {
            int g0Grade = 0;
            int g1Grade = 0;

			// Rune stones are ordered by the digit at index 4, highest first, then by name
			// ascending. Every name needs a digit at that position or int.Parse throws. For
			// example, a name with 5 there sorts ahead of one with 3.
			listRelicType.Sort(
                delegate(string g0, string g1)
                {
                    g0Grade = int.Parse(g0.Substring(4, 1));
                    g1Grade = int.Parse(g1.Substring(4, 1));

					if(g0Grade == g1Grade)
					{
						return g0.CompareTo (g1);
					}
					return -g0Grade.CompareTo(g1Grade);
                });
        }
		else if(pageType_p == "TYPE_LIST_ALL_FOSSIL")
		{
			// Fossils are ordered by the AlignIdx that the player's fossilDataDic returns for each
			// type.
			listRelicType.Sort(
				delegate(string g0, string g1)
				{
					return PlayerInfo.GetInstance().fossilDataDic.AlignIdx(g0).CompareTo(PlayerInfo.GetInstance().fossilDataDic.AlignIdx(g1));
				});
		}


        RefreshList();
    }



    void RefreshList()
    {
        for (int i = 0; i < slots.Length; ++i)
        {
			// The list index is i + (page-1) * slots.Length; with 8 slots, slot 2 on page 3 shows
			// entry 18. Slots past the end of the list are hidden.
			if(i + (page-1) * slots.Length >= listRelicType.Count)
			{
				slots[i].gameObject.SetActive(false);
				continue;
			}

			string typeName = listRelicType[i + (page-1) * slots.Length];
            slots[i].gameObject.SetActive(true);

			slots[i].SetDataOnlyIconByType(typeName, tab_type, false);

            // The dim overlay applies only to slots that have spBlock. Its alpha and the click
            // lock are reset first because slots are reused across pages and tabs.
            if (slots[i].spBlock != null)
            {
                slots[i].spBlock.alpha = 0;
                slots[i].isClickLock = false;

                switch (tab_type)
                {
                    case "TYPE_LIST_ALL_ACC":
                        if (lormevex.GAME_DATA.accessoryBook != null)
                        {
                            // Accessory ownership is keyed by the number after the first
                            // underscore with leading zeros dropped, so "007" is looked up as "7".
                            if (!lormevex.GAME_DATA.accessoryBook.ContainsKey(Convert.ToInt32(typeName.Split('_')[1]).ToString()))
                            {
                                slots[i].spBlock.alpha = 0.5f;
                            }
                        }
                        break;
                    case "TYPE_LIST_ALL_RUNESTONE":
                        if (lormevex.GAME_DATA.runeStoneBook != null)
                        {
                            if (!lormevex.GAME_DATA.runeStoneBook.ContainsKey(typeName))
                            {
                                slots[i].spBlock.alpha = 0.5f;
                            }
                        }
                        break;
                    case "TYPE_LIST_ALL_MAGIC":
                        if (lormevex.GAME_DATA.magicBook != null)
                        {
                            if (!lormevex.GAME_DATA.magicBook.ContainsKey(typeName))
                            {
                                slots[i].spBlock.alpha = 0.5f;
                            }
                        }
                        break;
                    case "TYPE_LIST_ALL_ANCIENT":
                        if (lormevex.GAME_DATA.ancientBook != null)
                        {
                            if (!lormevex.GAME_DATA.ancientBook.ContainsKey(typeName))
                            {
                                slots[i].spBlock.alpha = 0.5f;
                            }
                        }
                        break;
                    case "TYPE_LIST_ALL_FOSSIL":
                        // Every fossilBook key is scanned for this type, and the slot is dimmed if
                        // a matching entry has the value "0".
                        foreach (string name in lormevex.GAME_DATA.fossilBook.Keys)
                        {
                            if (name.Split(':')[0] == typeName && lormevex.GAME_DATA.fossilBook[name] == "0")
                            {
                                slots[i].spBlock.alpha = 0.5f;
                            }
                        }
                        break;
                }
            }
        }

        // The buttons are hidden at either end of the range; when a category is empty pageMax is
        // 0, so next stays hidden.
        btnPrevPage.gameObject.SetActive(page > 1);
        btnNextPage.gameObject.SetActive(page < pageMax);
    }

    //룬스톤도감 버튼 눌림
    void OnRuneStoneBookInfo(GameObject go)
    {
        btnRuneStoneBookInfo.isChecked = true;
        Refresh("TYPE_LIST_ALL_RUNESTONE");
    }

    //장신구목록 버튼 눌림
    void OnAccBookInfo(GameObject go)
    {
        btnAccBookInfo.isChecked = true;
        Refresh("TYPE_LIST_ALL_ACC");
    }

    void OnFossil(GameObject go)
    {
		btnFossil.isChecked = true;
		Refresh("TYPE_LIST_ALL_FOSSIL");
    }

    void OnMagicweapon(GameObject go)
    {
        btnMagicweapon.isChecked = true;
        Refresh("TYPE_LIST_ALL_MAGIC");
    }

    void OnAncient(GameObject go)
    {
        btnAncientweapon.isChecked = true;
        Refresh("TYPE_LIST_ALL_ANCIENT");
    }

    //닫기버튼 눌림
    void OnClose(GameObject go)
    {
        // Closing only deactivates the popup; the next Open resets it to the rune stone tab.
        gameObject.SetActive(false);
    }

    //이전 버튼
    void OnPrev(GameObject go)
    {
        // Guard that keeps page from going below 1.
        if (page == 1)
            return;

        --page;
        RefreshList();
    }

    //다음버튼
    void OnNext(GameObject go)
    {
        // Guard that stops paging at pageMax.
        if (page == pageMax)
            return;

        ++page;
        RefreshList();
    }
}
