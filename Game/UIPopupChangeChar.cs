/*
 * A character-card screen that switches between list, level-up, compose, skill-assign and
 * card-book modes, kept in the `mode` string, and shows cards from `listChar` a page at a time in
 * a pool of ten slot objects created in Awake. Each mode entry method hides the mode panels
 * through CloseAllPopup, sets `mode` and calls setCharList, which filters the owned or book cards
 * for that mode, sorts them, goes back to the first page and calls drawCardList. Slot clicks are
 * routed by `mode`: they open card info, toggle level-up material ids in `selectChar` and
 * recompute the projected level, or pick the material card for compose or assign. Some picks first
 * show an adventure or clan-setting alert, which later calls a Do* method that reads `selCS`.
 * Requests go out through NetworkManager, and the *Complete methods refresh money, card data and
 * the list afterwards. A ticket panel shows the count for each ticket type and opens a summon slot
 * that sends one purchase request per tap.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPopupChangeChar : UIPopupBase
{
    /// <summary>
    /// Shown only in book mode by OpenCharacterBook; CloseAllPopup hides it when any other mode is
    /// entered.
    /// </summary>
    public UIPopupCharacterBook characterBook;

    /// <summary>
    /// Maps a book card code to whether the player owns it. Skill codes carry a "_grade" suffix
    /// here. setCharListInBook fills it and drawCardList reads it to toggle each slot's block
    /// overlay.
    /// </summary>
    public Dictionary<string, bool> HaveCardByCharCodeInGrade;


    //// title money
    public GameObject objTitleMoney;
    /// <summary>
    /// Both viewers are refreshed in Open and in RefreshMyMoneyAndGold, which runs after every
    /// server-confirmed change handled in this class.
    /// </summary>
    public UIMoneyViewer viewerMoney;
    public UIMoneyViewer viewerGold;
    public UIButton btnGoGoldShop;
    public UIButton btnGoMoneyShop;

    //// title main
    public UISprite sprTitle;
    public UIButton btnClose;

    //// top list
    public UIPanel pnlCharList;
    /// <summary>
    /// Shows the main or the relay character, depending on which checkbox is ticked; setMainSlot
    /// uses its card data to enable or disable the level-up, compose and skill buttons.
    /// </summary>
    public CharSlot mainSlot;
    /// <summary>
    /// Cloned ten times in Awake to build the charslots pool.
    /// </summary>
    public CharSlot slotPrefab;
    public UILabel cardInfo;
    /// <summary>
    /// chkMain and chkSub act as a radio pair: OnSelectMain and OnSelectSub set both flags by hand,
    /// and setMainSlot reads only chkMain.
    /// </summary>
    public WrunnerUICheckbox chkMain;
    public WrunnerUICheckbox chkSub;
    public GameObject objDisableSub;

    public UILabel lblCardCount;
    public UIButton btnCardListSkill;
    public UIButton btnCardListOpenEnchant;
    public GameObject objCardListOpenEnchant;
    public GameObject objCardListDisableCompose;
    public GameObject objCardListDisableSkill;
    public UIButton btnCardListOpenCompose;
    public UIButton btnCardListOpenBook;

    public UIButton btnSortAll;
    public UIButton btnSortGrade;
    public UIButton btnSortLevel;
    public UIButton btnSortSkill;

    public UIButton btnSlotup;
    public UISprite sprSlotupSale;

    /// <summary>
    /// cardList, lvUP and compose are the panels for list mode, level-up mode, and compose or
    /// assign mode; CloseAllPopup hides all three.
    /// </summary>
    public UIPanel cardList;
    public UIPanel lvUP;
    public UIPanel compose;


    //// popup
    [Header("팝업")]
    public UIPopupCharInfo charInfo;
    /// <summary>
    /// popupCompose and popupAssign are the confirmation popups filled by OnOpenComposePopup and
    /// OnOpenAssignPopup.
    /// </summary>
    public UIPanel popupCompose;
    public UIPanel popupAssign;
    public UIPanel popupTicket;
    public UIPanel popupTicketSummon;
    public UIPopupTicketCRTSelect popupTicketCRT;

    //// page
    [Header("리스트")]
    public GameObject objPrev;
    public GameObject objNext;
    public UIButton btnOpenTicket;
    public UIButton btnBuyChar;
    public GameObject objOpenTicket;
    public GameObject objBuySale;
    public UISprite sprBuySale;
    public UIButton btnPrev;
    public UIButton btnNext;
    /// <summary>
    /// Pool of ten slots parented to pnlCharList; drawCardList lays out at most maxSlotX * maxSlotY
    /// of them (8 or 6).
    /// </summary>
    private CharSlot[] charslots;
    /// <summary>
    /// Cards for the current mode after filtering and sorting. In book mode it holds CharacterData
    /// objects built from book keys, not owned cards.
    /// </summary>
    private List<CharacterData> listChar;
    /// <summary>
    /// Set only by the Open* methods to one of the MODE_* constants; it drives filtering, sorting,
    /// grid layout and what a slot click does.
    /// </summary>
    private string mode;

    [Header("레벨업 창")]
    public CharSlot enchantSlot;
    public UIButton btnEnchant;
    public UISprite sprEnchant;
    public UILabel lblPrice;
    /// <summary>
    /// Ids of the cards chosen as level-up material. OnClickSlot and OnClickEnchantAuto both stop
    /// adding at 100 entries, and the price is the count times a per-grade price.
    /// </summary>
    public List<string> selectChar;
    public UISlider expBefore;
    public UISlider expAfter;
    public UILabel enchantLevel;
    public UILabel enchantCardInfo;
    public UIButton btnAuto;
    public UIButton btnAutoHelp;
    public GameObject goBtnAutoDis;
    public GameObject goBtnAutoHelpDis;

    [Header("합성 선택 리스트")]
    public CharSlot composeTargetSlot;
    /// <summary>
    /// The card picked from the list as compose material or as the character that receives the
    /// skill. SetBaseCompose sets its cd to null, which the list filters and checks read as nothing
    /// picked yet.
    /// </summary>
    public CharSlot composeUsingSlot;
    /// <summary>
    /// Placeholder shown instead of composeUsingSlot while no card has been picked.
    /// </summary>
    public GameObject nonSelectUsingSlot;
    public UIButton btnOpenComposePopup;
    public UISprite sprOpenComposePopup;
    public UIButton btnOpenAssignPopup;
    public UISprite sprOpenAssignPopup;
    public UIButton btnOpenSkillComposePopup;
    public UISprite sprOpenSkillComposePopup;
    public UILabel lblComposeInfo;
    public UILabel lblComposeInfo2;

    [Header("합성 최종 선택 창")]
    public CharSlot popupComposeSlot0;
    public CharSlot popupComposeSlot1;
    public CharSlot popupComposeSlot2;
    public UIButton btnCompose;
    public UIButton btnComposeCancel;
    public UILabel lblComposeComment;
    public UISprite composeTitle;

    [Header("스킬 부여 최종 선택 창")]
    public CharSlot popupAssignSlot0;
    public CharSlot popupAssignSlot1;
    public CharSlot popupAssignSlot2;
    public UIButton btnAssignCancel;
    public UIButton btnAssignSubmit;
    public UISprite sprAssignSkill1;
    public UISprite sprAssignSkill2;
    public UISprite sprAssignbg1;
    public UISprite sprAssignbg2;
    public UILabel lblAssignSkill1;
    public UILabel lblAssignSkill2;

    [Header("티켓 창")]
    public UIButton btnCloseTicket;
    /// <summary>
    /// btnTicket, lbTicketCount and sprTicket are parallel arrays. Awake and RefreshMyMoneyAndGold
    /// use indices 0 to 10, so each needs at least 11 entries, and index i must match the ticket
    /// type that OnClickTicket{i} handles.
    /// </summary>
    public UIButton[] btnTicket;
    public UILabel[] lbTicketCount;
    public UISprite[] sprTicket;

    [Header("티켓 소환창")]
    public CharSlotSpin ticketSummonSlot;
    public UIButton btnCloseTicketSummon;
    public UILabel lblTitle;

    /// <summary>
    /// The slot last clicked in enchant, compose or assign mode. It is stored before any alert, so
    /// the deferred DoSelLevelUp, DoSetCompose and DoSetAssign callbacks know which card to act on.
    /// </summary>
    private CharSlot selCS;
    /// <summary>
    /// One-based skill slot of the receiving card that the assigned skill will occupy; 0 means not
    /// chosen yet. Open, OnAssign and OnAssignCancel reset it to 0, and the OnClickSkillSlot1-3
    /// handlers set it explicitly.
    /// </summary>
    private int setSlot;
    /// <summary>
    /// Sum of all ticket counts, rebuilt from zero by RefreshMyMoneyAndGold; when it is 0 the
    /// open-ticket button is swapped for its disabled object.
    /// </summary>
    public int ticketAllCount;
    /// <summary>
    /// Set by setEnchantExp when the projected level reaches 5. While true, OnClickSlot and
    /// OnClickEnchantAuto refuse to add more material.
    /// </summary>
    public bool isMax;
    /// <summary>
    /// Grid size chosen by setCharList: 4 by 2 in list, enchant and book modes, 3 by 2 otherwise.
    /// </summary>
    private int maxSlotX;
    private int maxSlotY;
    /// <summary>
    /// _page is the zero-based page shown; _page_max is the last valid page index computed in
    /// drawCardList (it is -1 when the list is empty).
    /// </summary>
    private int _page;
    private int _page_max;
    [HideInInspector]
    public int cardCount;
    /// <summary>
    /// Armed by each ticket handler and SetMonthLimit, cleared on the first tap in OnSummonTicket,
    /// so one armed summon sends at most one purchase request.
    /// </summary>
    private bool isSummon;

    public const string MODE_LIST = "modelist";
    public const string MODE_ENCHANT = "modeenchant";
    public const string MODE_COMPOSE = "modecompose";
    public const string MODE_BOOK = "modebook";
    public const string MODE_ASSIGN = "modeassign";
    public const string MODE_SKILLCOMPOSE = "modeaskillcompose";

    /// <summary>
    /// sortType picks the list-mode filter and sort category; sortType2 decides whether setCharList
    /// reverses the sorted list.
    /// </summary>
    string sortType = SORT_TYPE_ALL;
    private const string SORT_GRADE = "sortgrade";
    private const string SORT_LEVEL = "sortlevel";
    private const string SORT_SKILL = "sortskill";
    private const string SORT_TYPE_ALL = "sort_type_all";
    private const string SORT_TYPE_CRT = "sort_type_crt";
    private const string SORT_TYPE_LVUP = "sort_type_lvup";
    private const string SORT_TYPE_SKILL = "sort_type_skill";

    private const string SORT_NORMAL = "sortnormal";
    private const string SORT_REVERSE = "sortreverse";
    string sortType2 = SORT_NORMAL;

    /// <summary>
    /// Must run before Open, since it creates the slot pool and the lists that every other method
    /// uses.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        //chk
        UIEventListener.Get(chkMain.gameObject).onClick = OnSelectMain;
        UIEventListener.Get(chkSub.gameObject).onClick = OnSelectSub;

        // close
        UIEventListener.Get(btnClose.gameObject).onClick = OnClose;

        // 카드 리스트
        UIEventListener.Get(btnCardListSkill.gameObject).onClick = OnCardListSkill;
        UIEventListener.Get(btnCardListOpenEnchant.gameObject).onClick = OnCardListOpenEnchant;
        UIEventListener.Get(btnCardListOpenCompose.gameObject).onClick = OnCardListOpenCompose;
        UIEventListener.Get(btnCardListOpenBook.gameObject).onClick = OnCardListOpenBook;

        UIEventListener.Get(btnPrev.gameObject).onClick = OnPrevPage;
        UIEventListener.Get(btnNext.gameObject).onClick = OnNextPage;

        // 정렬
        UIEventListener.Get(btnSortAll.gameObject).onClick = OnSortAll;
        UIEventListener.Get(btnSortGrade.gameObject).onClick = OnSortGrade;
        UIEventListener.Get(btnSortLevel.gameObject).onClick = OnSortLevel;
        UIEventListener.Get(btnSortSkill.gameObject).onClick = OnSortSkill;

        // slotup
        UIEventListener.Get(btnSlotup.gameObject).onClick = OnSlotUp;


        // 레벨업
        UIEventListener.Get(btnEnchant.gameObject).onClick = OnEnchant;
        UIEventListener.Get(btnAuto.gameObject).onClick = OnClickEnchantAuto;
        UIEventListener.Get(btnAutoHelp.gameObject).onClick = OnClickEnchantAutoHelp;

        // 합체
        UIEventListener.Get(btnOpenComposePopup.gameObject).onClick = OnOpenComposePopup;
        // Both compose buttons open the same confirmation popup; OnOpenComposePopup decides
        // between skill and character compose from the target's type.
        UIEventListener.Get(btnOpenSkillComposePopup.gameObject).onClick = OnOpenComposePopup;
        UIEventListener.Get(btnOpenAssignPopup.gameObject).onClick = OnOpenAssignPopup;
        UIEventListener.Get(btnComposeCancel.gameObject).onClick = OnComposeCancel;
        UIEventListener.Get(btnCompose.gameObject).onClick = OnCompose;

        // 티켓
        UIEventListener.Get(btnOpenTicket.gameObject).onClick = OnOpenTicket;
        UIEventListener.Get(btnBuyChar.gameObject).onClick = OnBuyChar;
        UIEventListener.Get(btnCloseTicket.gameObject).onClick = OnCloseTicket;

        UIEventListener.Get(btnAssignCancel.gameObject).onClick = OnAssignCancel;
        UIEventListener.Get(btnAssignSubmit.gameObject).onClick = OnAssign;

        // Each ticket button gets its own handler because each summons a different ticket type
        // string.
        UIEventListener.Get(btnTicket[0].gameObject).onClick = OnClickTicket0;
        UIEventListener.Get(btnTicket[1].gameObject).onClick = OnClickTicket1;
        UIEventListener.Get(btnTicket[2].gameObject).onClick = OnClickTicket2;
        UIEventListener.Get(btnTicket[3].gameObject).onClick = OnClickTicket3;
        UIEventListener.Get(btnTicket[4].gameObject).onClick = OnClickTicket4;
        UIEventListener.Get(btnTicket[5].gameObject).onClick = OnClickTicket5;
        UIEventListener.Get(btnTicket[6].gameObject).onClick = OnClickTicket6;
        UIEventListener.Get(btnTicket[7].gameObject).onClick = OnClickTicket7;
        UIEventListener.Get(btnTicket[8].gameObject).onClick = OnClickTicket8;
        UIEventListener.Get(btnTicket[9].gameObject).onClick = OnClickTicket9;
        UIEventListener.Get(btnTicket[10].gameObject).onClick = OnClickTicket10;

        UIEventListener.Get(ticketSummonSlot.gameObject).onClick = OnSummonTicket;
        UIEventListener.Get(btnCloseTicketSummon.gameObject).onClick = OnCloseTicketSummon;

        UIEventListener.Get(btnGoGoldShop.gameObject).onClick = OnGoGoldShop;
        UIEventListener.Get(btnGoMoneyShop.gameObject).onClick = OnGoMoneyShop;

        // 캐릭터 슬롯 프리팹 생성
        charslots = new CharSlot[10];
        for (int i = 0; i < 10; i++)
        {
            charslots[i] = (CharSlot)Instantiate(slotPrefab);
            // Parenting under pnlCharList makes the localPosition values set in drawCardList
            // relative to the list panel, so moving that panel in book mode moves the whole grid.
            charslots[i].transform.parent = pnlCharList.transform;
            UIEventListener.Get(charslots[i].gameObject).onClick = OnClickSlot;
        }

        listChar = new List<CharacterData>();
        selectChar = new List<string>();
        HaveCardByCharCodeInGrade = new Dictionary<string, bool>();

        charInfo.Init();
    }

    /// <summary>
    /// Lets other UI code ask which of the MODE_* constants is active.
    /// </summary>
    public string GetMode()
    {
        return mode;
    }

    /// <summary>
    /// idx must be 0 to 9, the size of the pool created in Awake.
    /// </summary>
    public GameObject GetCharSlot(int idx)
    {
        return charslots[idx].gameObject;
    }

    #region SlotClick & 슬롯 이벤트

    /// <summary>
    /// Runs either directly or as the confirm callback of the adventure/clan alert, and acts on the
    /// card in selCS. It recomputes the projection so isMax and the price reflect the new material.
    /// </summary>
    public void DoSelLevelUp()
    {
        selectChar.Add(selCS.cd.id);
        selCS.select.gameObject.SetActive(true);
        setEnchantExp();
    }

    /// <summary>
    /// Moves the picked card into the material slot, hides the placeholder and shows the enabled
    /// compose button in place of its disabled sprite.
    /// </summary>
    public void DoSetCompose()
    {
        composeUsingSlot.setData(selCS.cd, true);
        nonSelectUsingSlot.SetActive(false);
        composeUsingSlot.gameObject.SetActive(true);

        sprOpenComposePopup.gameObject.SetActive(false);
        btnOpenComposePopup.gameObject.SetActive(true);

        // Target types above 100 are skill cards, which use the skill-compose button instead.
        if (int.Parse(composeTargetSlot.cd.type) > 100)
        {
            btnOpenComposePopup.gameObject.SetActive(false);
            btnOpenSkillComposePopup.gameObject.SetActive(true);
            sprOpenSkillComposePopup.gameObject.SetActive(false);
        }

        // Rebuilding the list drops the picked card, because the compose filter skips
        // composeUsingSlot.cd.id. The default isFirstPage also returns to page 0.
        setCharList();
    }

    /// <summary>
    /// Assign counterpart of DoSetCompose: fills the receiving-card slot and enables the assign
    /// button. The list rebuild then removes that card from the choices.
    /// </summary>
    public void DoSetAssign()
    {
        composeUsingSlot.setData(selCS.cd, true);
        nonSelectUsingSlot.SetActive(false);
        composeUsingSlot.gameObject.SetActive(true);

        sprOpenAssignPopup.gameObject.SetActive(false);
        btnOpenAssignPopup.gameObject.SetActive(true);

        setCharList();
    }

    /// <summary>
    /// Dispatches a click on a pooled slot according to the current mode; the slot's cd is the card
    /// that drawCardList placed in it.
    /// </summary>
    public void OnClickSlot(GameObject go)
    {
        CharSlot character = go.GetComponent<CharSlot>();
        // List mode resets the info popup to its plain title with the effect particles stopped,
        // then shows the clicked card.
        if (mode == MODE_LIST)
        {
            charInfo.objTitle1.SetActive(true);
            charInfo.objTitle2.SetActive(false);
            charInfo.psCompose.Stop();
            charInfo.psEnchant.Stop();
            charInfo.btns.gameObject.SetActive(true);

            charInfo.setCharInfo(character.cd);
        }
        else if (mode == MODE_ENCHANT)
        {
            // A card that is already chosen is always deselected, even when the limits below would
            // block a new pick.
            if (selectChar.Contains(character.cd.id))
            {
                selectChar.Remove(character.cd.id);
                character.select.gameObject.SetActive(false);
            }
            else
            {
                //20151020 성장 레벨업 캐릭터 선택 방식 추가
                if (enchantSlot.cd.level >= 5)
                {
                    UISystemPopup.OpenPopup("", "최고레벨인 5레벨이라서\n레벨업을 할 필요가 없습니다.", "ok");
                }
                else if (isMax)
                {
                    UISystemPopup.OpenPopup("", "레벨업 최대치에 충분한\n재료 카드가 선택되었습니다.", "ok");
                }
                else if (selectChar.Count >= 100)
                {
                    UISystemPopup.OpenPopup("", "재료 카드는\n100개 이상 선택이 불가능합니다.", "ok");
                }
                else
                {
                    selCS = character;
                    // Cards placed in an adventure or clan setting get a warning first;
                    // DoSelLevelUp runs only if the player confirms.
                    if (UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot("C", character.cd.id))
                    {
                        UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.CHAR, UIManager.ADV_TYPE2.ETC, DoSelLevelUp);
                    }
                    else if (UIManager.GetInstance().popupAdventureSetting.IsClansSettingSlot("C", character.cd.id))
                    {
                        UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.CHAR, UIManager.ADV_TYPE2.ETC, DoSelLevelUp, true);
                    }
                    else
                    {
                        DoSelLevelUp();
                    }
                }
            }

            // This runs even when the alert defers DoSelLevelUp; in that case it reflects the
            // selection without the new card, and DoSelLevelUp recomputes after confirmation.
            setEnchantExp();
        }
        else if (mode == MODE_COMPOSE)
        {
            selCS = character;
            if (UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot("C", character.cd.id))
            {
                UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.CHAR, UIManager.ADV_TYPE2.COMBINE, DoSetCompose);
            }
            else if (UIManager.GetInstance().popupAdventureSetting.IsClansSettingSlot("C", character.cd.id))
            {
                UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.CHAR, UIManager.ADV_TYPE2.COMBINE, DoSetCompose, true);
            }
            else
            {
                DoSetCompose();
            }
        }
        else if (mode == MODE_ASSIGN)
        {
            // Assign mode picks the card at once, without the adventure/clan check used for
            // compose and level-up.
            selCS = character;
            DoSetAssign();
        }
        else if (mode == MODE_BOOK)
        {
            // Book entries without a name entry do nothing when clicked.
            if (!TextDatas.GetInstance().CHAR_NAMES.ContainsKey(character.cd.code))
            {
                return;
            }

            charInfo.objTitle1.SetActive(true);
            charInfo.objTitle2.SetActive(false);
            charInfo.psCompose.Stop();
            charInfo.psEnchant.Stop();
            charInfo.btns.gameObject.SetActive(true);

            charInfo.setCharInfo(character.cd);
        }
    }

    #endregion SlotClick & 슬롯 이벤트


    /// <summary>
    /// Entry point for the screen. It closes other popups, opens the base popup, centres itself,
    /// sets the sale and event badges, refreshes money, and then enters list mode.
    /// </summary>
    public void Open()
    {
        charInfo.gameObject.SetActive(false);

        UIManager.GetInstance().CloseAllPopups();

        base.Open();

        transform.localPosition = new Vector3(0, 0, transform.localPosition.z);
        gameObject.SetActive(true);

        objTitleMoney.gameObject.SetActive(true);
        // The sale icon wins over the event icon when both flags are set; the badge is visible
        // when either is set.
        sprBuySale.spriteName = lormevex.Shop.saleChar ? "icon_sale" : "icon_event";
        objBuySale.SetActive(lormevex.Shop.saleChar || lormevex.Shop.eventChar);
        sprSlotupSale.gameObject.SetActive(lormevex.Shop.saleCharInven);

        // Clears any skill-slot choice left over from an earlier assign session.
        setSlot = 0;

        viewerMoney.RefreshValues();
        viewerGold.RefreshValues();

        OpenCardList();
        UISystemPopup.GetInstance().popupTutorialGuide.SetStopStep(UIPopupTutorialGuide.TYPE_RETURN_CHARACTER, 0.1f);
    }

    /// <summary>
    /// Recomputes ticket counts and the enchant price from current data. If charTicket is null, no
    /// entry is updated, ticketAllCount stays 0 and the open-ticket button is hidden.
    /// </summary>
    public void RefreshMyMoneyAndGold()
    {
        viewerMoney.RefreshValues();
        viewerGold.RefreshValues();

        ticketAllCount = 0;
        if (lormevex.GAME_DATA.charTicket != null)
        {
            // Index to ticket type pairs must match the OnClickTicket handlers, for example index
            // 1 is "S" in both places.
            ticketRefesh(sprTicket[0], btnTicket[0], lbTicketCount[0], "MONTHLY");
            ticketRefesh(sprTicket[1], btnTicket[1], lbTicketCount[1], "S");
            ticketRefesh(sprTicket[2], btnTicket[2], lbTicketCount[2], "A");
            ticketRefesh(sprTicket[3], btnTicket[3], lbTicketCount[3], "B");
            ticketRefesh(sprTicket[4], btnTicket[4], lbTicketCount[4], "C");
            ticketRefesh(sprTicket[5], btnTicket[5], lbTicketCount[5], "D");
            ticketRefesh(sprTicket[6], btnTicket[6], lbTicketCount[6], "PRM");
            ticketRefesh(sprTicket[7], btnTicket[7], lbTicketCount[7], "BEST");
            ticketRefesh(sprTicket[8], btnTicket[8], lbTicketCount[8], "SK_S");
            ticketRefesh(sprTicket[9], btnTicket[9], lbTicketCount[9], "SK_BEST");
            ticketRefesh(sprTicket[10], btnTicket[10], lbTicketCount[10], "MONTHLY_R");
        }

        // The open-ticket button appears only if at least one ticket of any type is held.
        if (ticketAllCount <= 0)
        {
            btnOpenTicket.gameObject.SetActive(false);
            objOpenTicket.SetActive(true);
        }
        else
        {
            btnOpenTicket.gameObject.SetActive(true);
            objOpenTicket.SetActive(false);
        }

        if (mode == MODE_ENCHANT)
        {
            // Price is material count times the per-grade price of the target card; for example 3
            // cards at 500 each give 1500, shown in red if that exceeds the player's money.
            int myGold = selectChar.Count * lormevex.Shop.characterEnchantPrice[enchantSlot.cd.grade];

            if (myGold > PlayerInfo.GetInstance().money)
            {
                lblPrice.text = "[FF0000]" + UIManager.GetCommaScore(myGold);
            }
            else
            {
                lblPrice.text = UIManager.GetCommaScore(myGold);
            }
        }
    }

    /// <summary>
    /// Writes the "xN" label, enables the button only when N is above 0 and adds N to
    /// ticketAllCount. For a type missing from charTicket it shows "x0" and disables the button,
    /// and leaves the sprite as it was.
    /// </summary>
    void ticketRefesh(UISprite sprite, UIButton button, UILabel label, string type)
    {
        if (lormevex.GAME_DATA.charTicket.ContainsKey(type))
        {
            label.text = "x" + lormevex.GAME_DATA.charTicket[type].ToString();
            button.isEnabled = (lormevex.GAME_DATA.charTicket[type] > 0);
            ticketAllCount += lormevex.GAME_DATA.charTicket[type];
            setPetCount(sprite, lormevex.GAME_DATA.charTicket[type], "btn_free_00");
        }
        else
        {
            label.text = "x0";
            button.isEnabled = false;
        }
    }

    /// <summary>
    /// Picks the normal sprite for a positive count and the same name with "_zero" appended for 0
    /// or less.
    /// </summary>
    void setPetCount(UISprite spr, int count, string sprName)
    {
        if (count > 0)
            spr.spriteName = sprName;
        else
            spr.spriteName = sprName + "_zero";
    }

    #region change mode

    /// <summary>
    /// Return point for every other mode and for OnClose. It resets the title, hides the ticket
    /// popups and rebuilds the main slot and the list.
    /// </summary>
    public void OpenCardList()
    {
        sprTitle.spriteName = "text_charactercard";
        sprTitle.MakePixelPerfect();

        mode = MODE_LIST;
        // CloseAllPopup also hides cardList, so it must run before cardList is shown again.
        CloseAllPopup();
        cardList.gameObject.SetActive(true);
        popupTicket.gameObject.SetActive(false);
        popupTicketSummon.gameObject.SetActive(false);

        setMainSlot();

        setCharList();
    }

    /// <summary>
    /// Hides every mode panel and confirmation popup; the ticket popups are handled separately by
    /// their callers.
    /// </summary>
    void CloseAllPopup()
    {
        cardList.gameObject.SetActive(false);
        lvUP.gameObject.SetActive(false);
        compose.gameObject.SetActive(false);
        charInfo.gameObject.SetActive(false);
        popupCompose.gameObject.SetActive(false);
        characterBook.gameObject.SetActive(false);
        popupAssign.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shared setup for compose and assign. The target is shown, the material slot is cleared to
    /// null, and every action button and disabled sprite is hidden. The caller then shows the
    /// disabled sprite that fits its mode.
    /// </summary>
    void SetBaseCompose(ref CharacterData cd)
    {
        composeTargetSlot.setData(cd, true);
        composeUsingSlot.cd = null;

        CloseAllPopup();
        compose.gameObject.SetActive(true);
        nonSelectUsingSlot.SetActive(true);

        composeUsingSlot.gameObject.SetActive(false);

        btnOpenComposePopup.gameObject.SetActive(false);
        sprOpenComposePopup.gameObject.SetActive(false);

        btnOpenSkillComposePopup.gameObject.SetActive(false);
        sprOpenSkillComposePopup.gameObject.SetActive(false);

        btnOpenAssignPopup.gameObject.SetActive(false);
        sprOpenAssignPopup.gameObject.SetActive(false);
    }

    /// <summary>
    /// The mode and the cleared material slot must be set before setCharList, whose compose filter
    /// reads composeTargetSlot and composeUsingSlot.
    /// </summary>
    public void OpenCompose(CharacterData cd)
    {
        mode = MODE_COMPOSE;
        SetBaseCompose(ref cd);

        // 리스트 
        setCharList();

        // Target types above 100 are skill cards: skill compose needs two skill cards of the same
        // type, and the info text changes to match.
        if (int.Parse(cd.type) > 100)
        {
            sprTitle.spriteName = "text_title_skillcompose";
            sprOpenSkillComposePopup.gameObject.SetActive(true);

            // The first slot is active after drawCardList only if the filtered list has at least
            // one card, so this tells whether any material exists.
            if (charslots[0].gameObject.activeInHierarchy)
            {
                lblComposeInfo.text = "합성할 재료를 선택 해 주세요.";
            }
            else
            {
                lblComposeInfo.text = "합성할 재료가 없습니다.";
            }
            lblComposeInfo2.text = "[FFC82B]같은 등급의 스킬 카드[-] 2장을 합성하면\n[FFC82B]동일 등급[-]의 무작위 스킬 카드 1장을 획득합니다.";
        }
        else
        {
            sprTitle.spriteName = "title_compose";
            sprOpenComposePopup.gameObject.SetActive(true);

            if (charslots[0].gameObject.activeInHierarchy)
            {
                lblComposeInfo.text = TextDatas.POPUP_HAVE_COMPOSE_MATERIAL_CHARACTER;
            }
            else
            {
                lblComposeInfo.text = TextDatas.POPUP_HAVE_NOT_COMPOSE_MATERIAL_CHARACTER;
            }

            lblComposeInfo2.text = "같은 캐릭터로 합성 시 [FFC82B]동일한 상위 등급 캐릭터[-]획득\n다른 캐릭터로 합성 시 [FFC82B]랜덤한 상위 등급 캐릭터[-]획득";
        }
        sprTitle.MakePixelPerfect();
    }

    /// <summary>
    /// Enters assign mode with cd as the skill card to grant; the list is then built from character
    /// cards that can receive it.
    /// </summary>
    public void OpenAssign(CharacterData cd)
    {
        sprTitle.spriteName = "text_title_skillassign";
        sprTitle.MakePixelPerfect();

        mode = MODE_ASSIGN;
        SetBaseCompose(ref cd);

        sprOpenAssignPopup.gameObject.SetActive(true);

        // 리스트 
        setCharList();

        // As in OpenCompose, an active first slot means at least one card can receive the skill.
        if (charslots[0].gameObject.activeInHierarchy)
        {
            lblComposeInfo.text = "스킬을 부여할 캐릭터 카드 1장을 선택해주세요.";
        }
        else
        {
            lblComposeInfo.text = "스킬을 부여할 캐릭터 카드가 없습니다.";
        }

        lblComposeInfo2.text = "[FFC82B]같은 종류의 스킬[-]은 중복으로 부여 할 수 없습니다.\n단, [FFC82B]상위 등급[-]으로 교체는 가능합니다.";
    }

    /// <summary>
    /// The enchant slot must be filled before setCharList, because the enchant filter reads
    /// enchantSlot.cd.id and its grade. The exp projection is then computed with no material
    /// chosen.
    /// </summary>
    public void OpenEnchant(CharacterData cd)
    {
        selectChar.Clear();

        sprTitle.spriteName = "text_characterpowerlevel";
        sprTitle.MakePixelPerfect();

        mode = MODE_ENCHANT;

        CloseAllPopup();
        lvUP.gameObject.SetActive(true);

        setMainSlot();
        setEnchantSlot(cd);
        setCharList();

        selectChar.Clear();

        setEnchantExp();

        // A card already at level 5 cannot be levelled, so the screen falls straight back to list
        // mode after the setup.
        if (cd.level >= 5)
        {
            OpenCardList();
        }
    }

    /// <summary>
    /// Book mode moves the list panel to (-160, 73) and hides the money bar; OnClose moves it back
    /// to (-100, 40) and shows the bar again.
    /// </summary>
    public void OpenCharacterBook()
    {
        selectChar.Clear();

        mode = MODE_BOOK;

        //20150925 스킬도감에서 3카드 보이게 수정
        Vector3 posPnlCharlist = new Vector3(-160.0f, 73.0f, 0);
        pnlCharList.gameObject.transform.localPosition = posPnlCharlist;

        objTitleMoney.gameObject.SetActive(false);

        CloseAllPopup();
        characterBook.Open();
    }


    /// <summary>
    /// Projects the target's level after the chosen material. It walks the per-grade threshold
    /// array to find the current level and the leftover exp, adds the material exp, and keeps
    /// walking from the next level. Example with thresholds {0,100,200,300,...} and exp 150: after
    /// 0 and 100 are used, Level is 1 with 50 left, so the before-bar shows 50/200 = 0.25. Adding
    /// 300 gives 350: 200 is used for level 2, 150 is left, 150 &lt; 300 stops the walk, and the
    /// label reads "Lv.2 (50%)".
    /// </summary>
    void setEnchantExp()
    {
        isMax = false;
        int totalExp = enchantSlot.cd.exp;
        // Level starts at -1 so that passing the first threshold, array[0], means level 0.
        int Level = -1;
        int[] array = lormevex.GAME_DATA.charLevelDatas[enchantSlot.cd.grade];
        for (int i = 0; i < array.Length; i++)
        {
            if (totalExp < array[i]) break;
            // Stops at level 5. Below 5, array must have an entry at Level + 1 for the bar
            // division.
            if (5 <= Level) break;
            totalExp -= array[i];
            Level++;
        }

        // Exp below array[0] is treated as level 0 with nothing carried over.
        if (Level < 0)
        {
            expBefore.sliderValue = 0.0f;
            Level = 0;
            totalExp = 0;
        }
        else if (Level >= 5)
        {
            expBefore.sliderValue = 1.0f;
        }
        else
        {
            expBefore.sliderValue = ((float)totalExp / array[Level + 1]);
        }

        // Special cards add the fixed amount array[1] each. Other cards pass their own exp scaled
        // by CharExpTransferRate, cut to an int; for example 400 exp at rate 0.5 adds 200.
        foreach (string id in selectChar)
        {
            if (System.Convert.ToInt32(PlayerInfo.GetInstance().GetCharacterData(id).type) > 90)    // 스페셜은(90~100 숫자 범위)
            {
                totalExp += array[1];
            }
            else
            {
                totalExp += (int)(PlayerInfo.GetInstance().GetCharacterData(id).exp * lormevex.GAME_DATA.CharExpTransferRate);
            }
        }

        // Continues from the level just found, so only thresholds beyond the current level are
        // used for the added exp.
        for (int i = Level + 1; i < array.Length; i++)
        {
            if (totalExp < array[i]) break;
            if (5 <= Level) break;
            totalExp -= array[i];
            Level++;
            // Crossing at least one level empties the before-bar, so only the after-bar shows
            // progress inside the new level.
            if (expBefore != null) expBefore.sliderValue = 0.0f;
        }

        // Reaching 5 sets isMax, which blocks further picks until a card is deselected and this
        // runs again.
        if (Level >= 5)
        {
            if (expBefore != null) expBefore.sliderValue = 1.0f;
            if (expAfter != null) expAfter.sliderValue = 1.0f;
            enchantLevel.text = "MAX";
            isMax = true;
        }
        else
        {
            enchantLevel.text = "Lv." + Level;
            expAfter.sliderValue = ((float)totalExp / array[Level + 1]);
            enchantLevel.text += " (" + (Mathf.Round(expAfter.sliderValue * 100.0f)) + "%)";
        }

        int myGold = selectChar.Count * lormevex.Shop.characterEnchantPrice[enchantSlot.cd.grade];

        if (myGold > PlayerInfo.GetInstance().money)
        {
            lblPrice.text = "[FF0000]" + UIManager.GetCommaScore(myGold);
        }
        else
        {
            lblPrice.text = UIManager.GetCommaScore(myGold);
        }

        // The level-up button appears only when at least one material is chosen; otherwise its
        // disabled sprite is shown.
        if (selectChar.Count > 0)
        {
            btnEnchant.gameObject.SetActive(true);
            sprEnchant.gameObject.SetActive(false);
        }
        else
        {
            btnEnchant.gameObject.SetActive(false);
            sprEnchant.gameObject.SetActive(true);
        }
        // The card text is built for the projected level, not the current one.
        enchantCardInfo.text = enchantSlot.getCardText(Level);
    }

    private void setEnchantSlot(CharacterData cd)
    {
        enchantSlot.setData(cd, true);
    }

    #endregion change mode

    /// <summary>
    /// Paging does not check bounds; drawCardList hides the buttons at the first and last page,
    /// which keeps _page within 0 to _page_max.
    /// </summary>
    void OnPrevPage(GameObject go)
    {
        _page--;
        drawCardList();
    }

    void OnNextPage(GameObject go)
    {
        _page++;
        drawCardList();
    }

    /// <summary>
    /// In list mode the whole UI closes. The edit modes return to the list, and book mode first
    /// undoes the panel move and the hidden money bar from OpenCharacterBook.
    /// </summary>
    public void OnClose(GameObject go)
    {
        if (mode == MODE_LIST)
        {
            UIManager.GetInstance().CloseAllPopups();
        }
        else if (mode == MODE_ENCHANT || mode == MODE_COMPOSE || mode == MODE_ASSIGN || mode == MODE_SKILLCOMPOSE)
        {
            OpenCardList();
        }
        else if (mode == MODE_BOOK)
        {
            Vector3 posPnlCharlist = new Vector3(-100.0f, 40.0f, 0);
            pnlCharList.gameObject.transform.localPosition = posPnlCharlist;

            objTitleMoney.gameObject.SetActive(true);

            OpenCardList();
        }
    }


    #region main button click
    /// <summary>
    /// Passes the shown main or relay card to the info popup's skill handler.
    /// </summary>
    void OnCardListSkill(GameObject go)
    {
        charInfo.OnCardListSkill(mainSlot.cd);
    }

    /// <summary>
    /// Same rule setMainSlot uses to disable the button: no levelling at level 5 or for grade "L".
    /// </summary>
    void OnCardListOpenEnchant(GameObject go)
    {
        if (mainSlot.cd.level >= 5 || mainSlot.cd.grade == "L")
        {
            return;
        }
        OpenEnchant(mainSlot.cd);
    }

    /// <summary>
    /// The default argument lets the method be called without a clicked object.
    /// </summary>
    void OnSelectMain(GameObject go = null)
    {
        chkMain.isChecked = true;
        chkSub.isChecked = false;
        setMainSlot();
    }

    void OnSelectSub(GameObject go)
    {
        chkMain.isChecked = false;
        chkSub.isChecked = true;
        setMainSlot();
    }

    /// <summary>
    /// Each sort button works the same way. Pressing the active category while it is in normal
    /// order reverses it; any other press selects that category in normal order. Example: All
    /// (normal), then All gives reverse, then All again gives normal.
    /// </summary>
    void OnSortAll(GameObject go)
    {
        if (sortType == SORT_TYPE_ALL && sortType2 == SORT_NORMAL) sortType2 = SORT_REVERSE;
        else sortType2 = SORT_NORMAL;
        sortType = SORT_TYPE_ALL;
        setCharList();
    }

    void OnSortGrade(GameObject go)
    {
        if (sortType == SORT_TYPE_CRT && sortType2 == SORT_NORMAL) sortType2 = SORT_REVERSE;
        else sortType2 = SORT_NORMAL;
        sortType = SORT_TYPE_CRT;
        setCharList();
    }

    void OnSortLevel(GameObject go)
    {
        if (sortType == SORT_TYPE_LVUP && sortType2 == SORT_NORMAL) sortType2 = SORT_REVERSE;
        else sortType2 = SORT_NORMAL;

        sortType = SORT_TYPE_LVUP;
        setCharList();
    }

    void OnSortSkill(GameObject go)
    {
        if (sortType == SORT_TYPE_SKILL && sortType2 == SORT_NORMAL) sortType2 = SORT_REVERSE;
        else sortType2 = SORT_NORMAL;
        sortType = SORT_TYPE_SKILL;
        setCharList();
    }

    /// <summary>
    /// Opens the shared system popup in its slot-expansion form for character cards.
    /// </summary>
    void OnSlotUp(GameObject go)
    {
        UISystemPopup.OpenPopup("", "TYPE_CHAR", "slotup");
    }
    #endregion main button click

    #region list

    /// <summary>
    /// Sets the grid size, builds the list from book data or owned cards, sorts it by mode,
    /// optionally returns to page 0 and redraws. bookGrade matters only in book mode; pass
    /// isFirstPage false to keep the current page after a refresh.
    /// </summary>
    public void setCharList(string bookGrade = "", bool isFirstPage = true)
    {
        // 정렬, 슬롯 개수 설정
        if (mode == MODE_LIST || mode == MODE_ENCHANT || mode == MODE_BOOK)
        {
            maxSlotX = 4;
            maxSlotY = 2;
        }
        else
        {
            maxSlotX = 3;
            maxSlotY = 2;
        }

        if (mode == MODE_BOOK)
        {
            setCharListInBook(bookGrade);
        }
        else
        {
            setCharListInHaveCard();
        }

        if (mode == MODE_BOOK)
        {
            //20150924 스킬도감에서 스킬 정렬 맨 뒤로 가게 바꾸기
            if (bookGrade == "SK")
            {
                listChar.Sort(new myReverserSkillClass());
            }
            else
            {
                listChar.Sort(new myCharTypeClass());
            }
        }
        else if (mode == MODE_ENCHANT)
        {
            // Enchant mode always uses the grade comparer reversed, whatever the sort buttons say.
            listChar.Sort(new myReverserGradeClass());
            listChar.Reverse();
        }
        else if (sortType == SORT_GRADE
           || mode == MODE_ASSIGN
           || sortType == SORT_TYPE_ALL
           || sortType == SORT_TYPE_CRT
           || sortType == SORT_TYPE_LVUP
           || sortType == SORT_TYPE_SKILL)
        {
            listChar.Sort(new myReverserGradeClass());
            // Assign mode keeps the plain grade order and ignores the reverse toggle.
            if (sortType2 == SORT_REVERSE && mode != MODE_ASSIGN)
                listChar.Reverse();
        }
        else if (sortType == SORT_SKILL)
        {
            listChar.Sort(new myReverserSkillClass());
            if (sortType2 == SORT_REVERSE) listChar.Reverse();
        }
        else
        {
            listChar.Sort(new myReverserLevelClass());
            if (sortType2 == SORT_REVERSE) listChar.Reverse();
        }

        // The page must be reset before drawCardList, because a shorter list could leave _page
        // past the last page.
        if (isFirstPage) _page = 0;

        drawCardList();
    }

    /// <summary>
    /// Builds listChar from every owned card for the current mode. cardCount counts every card seen
    /// before any filtering, so the count label shows total inventory use whatever the filter.
    /// </summary>
    void setCharListInHaveCard()
    {
        listChar.Clear();

        cardCount = 0;

        foreach (var each in CharacterAbillityDatasDic.Instance.list.Keys)
        {
            cardCount++;

            if (mode == MODE_LIST)
            {
                // List mode never shows the current main or relay character, since they are shown
                // in mainSlot.
                if (each == PlayerInfo.GetInstance().type || each == PlayerInfo.GetInstance().relayReadyCharacter)
                {
                    continue;
                }
                // CRT keeps types below 90, LVUP keeps types 90 to 99, and SKILL keeps types 100
                // and above; ALL applies none of these filters.
                if (sortType == SORT_TYPE_CRT && int.Parse(CharacterAbillityDatasDic.Instance.list[each].type) >= 90)
                {
                    continue;
                }

                if (sortType == SORT_TYPE_LVUP && 
                    (int.Parse(CharacterAbillityDatasDic.Instance.list[each].type) < 90 ||
                    int.Parse(CharacterAbillityDatasDic.Instance.list[each].type) >= 100))
                {
                    continue;
                }

                if (sortType == SORT_TYPE_SKILL && int.Parse(CharacterAbillityDatasDic.Instance.list[each].type) < 100)
                {
                    continue;
                }

                listChar.Add(CharacterAbillityDatasDic.Instance.list[each]);
            }
            else if (mode == MODE_ASSIGN)
            {
                // Assign candidates exclude the skill card itself, grades L, C and D, types 90 and
                // above, and the card already picked.
                if (each == composeTargetSlot.cd.id
                    || CharacterAbillityDatasDic.Instance.list[each].grade == "L"
                    || CharacterAbillityDatasDic.Instance.list[each].grade == "C"
                    || CharacterAbillityDatasDic.Instance.list[each].grade == "D")
                {
                    continue;
                }
                if (int.Parse(CharacterAbillityDatasDic.Instance.list[each].type) >= 90)
                    continue;

                if (composeUsingSlot.cd != null && each == composeUsingSlot.cd.id)
                    continue;

                listChar.Add(CharacterAbillityDatasDic.Instance.list[each]);

                // A card is removed again if any of its three skill slots already holds the target
                // skill at the same or a higher grade. Example: target skill type 4 at grade 1; a
                // card with type 4 at grade 2 in slot 1 is removed, while one at grade 0 stays
                // because upgrading is allowed.
                if ((
                    CharacterAbillityDatasDic.Instance.list[each].skill_Type[0] != -1
                    && CharacterAbillityDatasDic.Instance.list[each].skill_Type[0] == composeTargetSlot.cd.skill_Type[0]
                    && CharacterAbillityDatasDic.Instance.list[each].skill_Grade[0] >= composeTargetSlot.cd.skill_Grade[0])
                    ||
                    (
                    CharacterAbillityDatasDic.Instance.list[each].skill_Type[1] != -1
                    && CharacterAbillityDatasDic.Instance.list[each].skill_Type[1] == composeTargetSlot.cd.skill_Type[0]
                    && CharacterAbillityDatasDic.Instance.list[each].skill_Grade[1] >= composeTargetSlot.cd.skill_Grade[0])
                    ||
                    (
                    CharacterAbillityDatasDic.Instance.list[each].skill_Type[2] != -1
                    && CharacterAbillityDatasDic.Instance.list[each].skill_Type[2] == composeTargetSlot.cd.skill_Type[0]
                    && CharacterAbillityDatasDic.Instance.list[each].skill_Grade[2] >= composeTargetSlot.cd.skill_Grade[0])
                    )
                {
                    listChar.Remove(CharacterAbillityDatasDic.Instance.list[each]);
                }
            }
            else if (mode == MODE_ENCHANT)
            {
                // Enchant material excludes the main and relay characters, the target, grade "L"
                // and locked cards.
                if (each != PlayerInfo.GetInstance().type
                    && each != PlayerInfo.GetInstance().relayReadyCharacter
                    && each != enchantSlot.cd.id
                    && CharacterAbillityDatasDic.Instance.list[each].grade != "L"
                    && lormevex.GAME_DATA.localUser.characterData[each].islock != "1")
                {
                    listChar.Add(CharacterAbillityDatasDic.Instance.list[each]);
                }

                // Special types 91, 92 and 93 stay only when the target's grade is B, A or S
                // respectively. Skill card types 101 to 103 are always removed.
                if ((CharacterAbillityDatasDic.Instance.list[each].type == "91" && CharacterAbillityDatasDic.Instance.list[enchantSlot.cd.id].grade != "B")
                    || (CharacterAbillityDatasDic.Instance.list[each].type == "92" && CharacterAbillityDatasDic.Instance.list[enchantSlot.cd.id].grade != "A")
                    || (CharacterAbillityDatasDic.Instance.list[each].type == "93" && CharacterAbillityDatasDic.Instance.list[enchantSlot.cd.id].grade != "S")
                    || (CharacterAbillityDatasDic.Instance.list[each].type == "101" || CharacterAbillityDatasDic.Instance.list[each].type == "102" || CharacterAbillityDatasDic.Instance.list[each].type == "103"))
                {
                    listChar.Remove(CharacterAbillityDatasDic.Instance.list[each]);
                }
            }
            else if (mode == MODE_COMPOSE)
            {
                // 2015-07-09, 캐릭터 합성, 스킬 합성 정리
                if (int.Parse(composeTargetSlot.cd.type) > 100)
                {
                    // Skill compose material must have exactly the same type as the target skill
                    // card and must not be the main, relay, target or already-picked card.
                    if (each != PlayerInfo.GetInstance().type
                        && each != PlayerInfo.GetInstance().relayReadyCharacter
                        && each != composeTargetSlot.cd.id
                        && composeTargetSlot.cd.type == CharacterAbillityDatasDic.Instance.list[each].type)
                    {
                        if (composeUsingSlot.cd == null || each != composeUsingSlot.cd.id)
                        {
                            listChar.Add(CharacterAbillityDatasDic.Instance.list[each]);
                        }
                    }
                }
                else
                {
                    // Character compose material must share the target's grade, be level 5, be
                    // unlocked and not be the main, relay, target or already-picked card.
                    if (each != PlayerInfo.GetInstance().type
                        && each != PlayerInfo.GetInstance().relayReadyCharacter
                        && each != composeTargetSlot.cd.id
                        && composeTargetSlot.cd.grade == CharacterAbillityDatasDic.Instance.list[each].grade
                        && CharacterAbillityDatasDic.Instance.list[each].level == 5)
                    {
                        if (composeUsingSlot.cd == null || each != composeUsingSlot.cd.id)
                        {
                            if (lormevex.GAME_DATA.localUser.characterData[each].islock != "1")
                            {
                                listChar.Add(CharacterAbillityDatasDic.Instance.list[each]);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds book cards from charBookDatas keys of the form "grade_code". A non-zero value means
    /// owned, and cardCount counts owned keys across every grade. Only keys matching the requested
    /// grade become list entries. Each generated code can appear once per call, since
    /// Dictionary.Add throws on a duplicate key.
    /// </summary>
    void setCharListInBook(string grade)
    {
        listChar.Clear();
        HaveCardByCharCodeInGrade.Clear();

        cardCount = 0;

        foreach (string each in lormevex.GAME_DATA.charBookDatas.Keys)
        {
            bool isHaveCard = false;
            isHaveCard = (lormevex.GAME_DATA.charBookDatas[each] == 0) ? false : true;
            if (isHaveCard)
            {
                cardCount++;
            }

            string[] keyss = each.Split('_');
            if (keyss.Length < 2)
            {
                continue;
            }
            else if (grade == "SK")
            {
                if (keyss[0] != "SK")
                {
                    continue;
                }

                // Skill keys carry "number-gradeLetter" after the underscore. For "SK_7-A" the
                // code "SKILL7" is checked for a name, the ownership key becomes "SKILL7_A",
                // skill_Type[0] is 7, skill_Grade[0] is 1 and type becomes "102".
                CharacterData cd = new CharacterData();
                cd.code = "SKILL" + keyss[1].Split('-')[0];

                if (!TextDatas.GetInstance().CHAR_NAMES.ContainsKey(cd.code))
                {
                    continue;
                }

                cd.grade = keyss[1].Split('-')[1];
                cd.code = cd.code + "_" + cd.grade;
                HaveCardByCharCodeInGrade.Add(cd.code, isHaveCard);

                cd.type = keyss[1].Split('-')[0];
                cd.skill_Type[0].Set(int.Parse(cd.type));
                // Only S, A and B are mapped; any other grade letter leaves type as the bare skill
                // number.
                switch (keyss[1].Split('-')[1])
                {
                    case "S":
                        cd.skill_Grade[0].Set(2);
                        cd.type = "103";
                        break;

                    case "A":
                        cd.skill_Grade[0].Set(1);
                        cd.type = "102";
                        break;

                    case "B":
                        cd.skill_Grade[0].Set(0);
                        cd.type = "101";
                        break;
                }

                // The grade suffix is dropped again so the card keeps the plain code; drawCardList
                // adds the suffix back only for the ownership lookup.
                cd.code = "SKILL" + keyss[1].Split('-')[0];
                CharacterAbillityDatasDic.Instance.setData(cd);
                listChar.Add(cd);
            }
            else if (grade == keyss[0])
            {
                // Character keys such as "S_12" give code "CHAR12", grade "S" and type "12"; book
                // cards are always shown at level 5.
                CharacterData cd = new CharacterData();
                cd.code = "CHAR" + keyss[1];

                if (!TextDatas.GetInstance().CHAR_NAMES.ContainsKey(cd.code))
                {
                    continue;
                }

                cd.level = 5;
                cd.grade = keyss[0];
                cd.type = keyss[1];
                cd.bloodType = keyss[1];
                CharacterAbillityDatasDic.Instance.setData(cd);
                HaveCardByCharCodeInGrade.Add(cd.code, isHaveCard);
                listChar.Add(cd);
            }
        }
    }

    //20150919 튜토리얼 레벨업 관련 수정
    public void DrawTutorialLevelupCardList()
    {
        listChar.Sort(new myReverserLevelClass());
        _page = 0;
        drawCardList();
    }

    /// <summary>
    /// Places the current page of listChar into the slot pool. Slot j goes to column j % maxSlotX
    /// and row j / maxSlotX; in list mode j = 5 lands at (54 + 133, 25 - 170) = (187, -145). The
    /// list index is n = j + _page * perPage, so page 2 with 6 per page starts at n = 12.
    /// </summary>
    void drawCardList()
    {
        int startX = 54;
        int startY = 25;

        // Compose and assign grids start further right and move the page arrows to fit the
        // narrower 3-column layout; book mode then overrides the x origin and the arrow positions
        // again.
        if (mode == MODE_COMPOSE || mode == MODE_ASSIGN || mode == MODE_SKILLCOMPOSE)
        {
            startX = 207;
            startY = 5;

            objNext.transform.localPosition = new Vector3(22f, 0f, objNext.transform.localPosition.z);
            objPrev.transform.localPosition = new Vector3(80f, -76f, objPrev.transform.localPosition.z);
        }
        else
        {
            objPrev.transform.localPosition = new Vector3(-66f, -76f, objPrev.transform.localPosition.z);
            objNext.transform.localPosition = new Vector3(0f, 0f, 0f);
        }

        if (mode == MODE_BOOK)
        {
            startX = 7;

            objNext.transform.localPosition = new Vector3(60f, -25f, 0f); 
            objPrev.transform.localPosition = new Vector3(-115f, -100f, objPrev.transform.localPosition.z);
        }

        int j = 0;
        // Every slot up to eight is hidden and rescaled first, so slots past the end of the list
        // stay hidden; book cards use full scale and the others 0.8.
        for (int i = 0; i < 8; ++i)
        {
            charslots[i].gameObject.SetActive(false);
            if (mode == MODE_BOOK)
            {
                charslots[i].transform.localScale = Vector3.one;
            }
            else
            {
                charslots[i].transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
            }
        }

        bool isHaveCard = false;
        for (j = 0; j < maxSlotX * maxSlotY; j++)
        {
            int n = j + _page * (maxSlotX * maxSlotY);
            if (n < listChar.Count)
            {
                if (mode == MODE_BOOK)
                {
                    charslots[j].transform.localPosition = new Vector3(startX + (j % maxSlotX) * 170, (j / maxSlotX) * -210, 0.0f);
                }
                else
                {
                    charslots[j].transform.localPosition = new Vector3(startX + (j % maxSlotX) * 133, startY + (j / maxSlotX) * -170, 0.0f);
                }
                charslots[j].gameObject.SetActive(true);
                charslots[j].setData(listChar[n], true);
                charslots[j].select.gameObject.SetActive(false);

                // In enchant mode the select mark is restored from selectChar, so chosen cards
                // stay marked across pages and list rebuilds.
                if (mode == MODE_ENCHANT)
                {
                    if (selectChar.Contains(listChar[n].id))
                    {
                        charslots[j].select.gameObject.SetActive(true);
                    }
                    else
                    {
                        charslots[j].select.gameObject.SetActive(false);
                    }
                }
                else if (mode == MODE_BOOK)
                {
                    //20150924 스킬도감에서 스킬 정렬 맨 뒤로 가게 바꾸기
                    string key = listChar[n].code;
                    // The code is changed to the "_grade" form only for the ownership lookup and
                    // restored afterwards, because listChar entries are shared objects.
                    if (int.Parse(listChar[n].type) > 100)
                    {
                        listChar[n].code = key + "_" + listChar[n].grade;
                    }
                    if (HaveCardByCharCodeInGrade.ContainsKey(listChar[n].code))
                    {
                        isHaveCard = HaveCardByCharCodeInGrade[listChar[n].code];
                        if (isHaveCard)
                        {
                            charslots[j].spBlock.gameObject.SetActive(false);
                        }
                        else
                        {
                            charslots[j].spBlock.gameObject.SetActive(true);
                        }
                    }
                    listChar[n].code = key;
                }

            }
            else
            {
                charslots[j].select.gameObject.SetActive(false);
                charslots[j].gameObject.SetActive(false);
            }
        }
        // Last page index is ceil(count / perPage) - 1. For example 13 cards at 8 per page gives
        // 1, and an empty list gives -1, which hides both arrows.
        _page_max = (int)Mathf.Ceil((float)listChar.Count / (maxSlotX * maxSlotY)) - 1;

        if (_page_max <= 0)
        {
            btnPrev.gameObject.SetActive(false);
            btnNext.gameObject.SetActive(false);
        }
        else if (_page <= 0)
        {
            btnPrev.gameObject.SetActive(false);
            btnNext.gameObject.SetActive(true);
        }
        else if (_page == _page_max)
        {
            btnPrev.gameObject.SetActive(true);
            btnNext.gameObject.SetActive(false);
        }
        else
        {
            btnPrev.gameObject.SetActive(true);
            btnNext.gameObject.SetActive(true);
        }

        PrintSlot();
    }

    /// <summary>
    /// Shows owned count against inventory size, with the count in red when it exceeds the size. A
    /// negative nextPrice means no further expansion, so the expand button is disabled and shows
    /// its max sprite.
    /// </summary>
    public void PrintSlot()
    {
        lblCardCount.text = "보유 개수 [FFDE44]" + cardCount + "/" + lormevex.GAME_DATA.charInvenData.size;
        if (cardCount > lormevex.GAME_DATA.charInvenData.size)
        {
            lblCardCount.text = "보유 개수 [FF0000]" + cardCount + "[FFDE44]/" + lormevex.GAME_DATA.charInvenData.size;
        }

        if (lormevex.GAME_DATA.charInvenData.nextPrice < 0)
        {
            btnSlotup.isEnabled = false;

            //20150904 슬롯 구매 맥스 이미지 추가
            if (btnSlotup.gameObject.GetComponentInChildren<UISprite>() != null)
            {
                btnSlotup.gameObject.GetComponentInChildren<UISprite>().spriteName = "btn_expand_slot_max";
            }
        }
    }
    #endregion list

    /// <summary>
    /// Callback form of OpenCompose for the alert, using whichever card mainSlot shows.
    /// </summary>
    public void DoOpneComposeList()
    {
        OpenCompose(mainSlot.cd);
    }


    /// <summary>
    /// Compose opens only for level-5 cards that are not grade "L" or "S"; otherwise a popup
    /// explains the level rule.
    /// </summary>
    void OnCardListOpenCompose(GameObject go)
    {
        if (mainSlot.cd.level >= 5  && mainSlot.cd.grade != "L" && mainSlot.cd.grade != "S")
        {
            if (UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot("C", mainSlot.cd.id))
            {
                UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.CHAR, UIManager.ADV_TYPE2.COMBINE, DoOpneComposeList);
            }
            else if (UIManager.GetInstance().popupAdventureSetting.IsClansSettingSlot("C", mainSlot.cd.id))
            {
                UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.CHAR, UIManager.ADV_TYPE2.COMBINE, DoOpneComposeList, true);
            }
            else
            {
                DoOpneComposeList();
            }
        }
        else
        {
            UISystemPopup.OpenPopup("", TextDatas.POPUP_CANT_COMPOSE_CHARACTER_BY_LEVEL, "ok");
        }
    }

    /// <summary>
    /// Only sends the book request; this method changes neither the mode nor any panel.
    /// </summary>
    void OnCardListOpenBook(GameObject go)
    {
        NetworkManager.GetInstance().SendCharCardBook();
    }



    /// <summary>
    /// Uses the two cards placed in the confirm popup by OnOpenComposePopup; a first card of type
    /// above 100 sends the skill-combine request, otherwise the character-compose request.
    /// </summary>
    public void OnCompose(GameObject go)
    {
        if (int.Parse(popupComposeSlot0.cd.type) > 100)
        {
            NetworkManager.GetInstance().SendCombineSkill(popupComposeSlot0.cd.id, popupComposeSlot1.cd.id);
        }
        else
        {
            NetworkManager.GetInstance().SendComposeCharacter(popupComposeSlot0.cd.id, popupComposeSlot1.cd.id);
        }

    }

    public void OnOpenTicket(GameObject go)
    {
        popupTicket.gameObject.SetActive(true);
    }

    public void OnCloseTicket(GameObject go)
    {
        popupTicket.gameObject.SetActive(false);
    }

    public void OnBuyChar(GameObject go)
    {
        UISystemPopup.OpenPopupShopChar();
    }

    /// <summary>
    /// Shared path for the explicit skill-slot choices: setSlot is already non-zero, so
    /// OnOpenAssignPopup skips its automatic slot choice.
    /// </summary>
    void OnClickSkillSlot()
    {
        charInfo.gameObject.SetActive(false);

        OnOpenAssignPopup(null);
    }

    public void OnClickSkillSlot1(GameObject go = null)
    {
        setSlot = 1;
        OnClickSkillSlot();
    }

    public void OnClickSkillSlot2(GameObject go = null)
    {
        setSlot = 2;
        OnClickSkillSlot();
    }

    public void OnClickSkillSlot3(GameObject go = null)
    {
        setSlot = 3;
        OnClickSkillSlot();
    }

    /// <summary>
    /// Closes only the confirm popup; the picked material stays in place.
    /// </summary>
    public void OnComposeCancel(GameObject go)
    {
        popupCompose.gameObject.SetActive(false);
    }

    /// <summary>
    /// Fills the assign confirm popup with the receiving card, the skill card and a preview of the
    /// result. If setSlot is 0, it picks the first empty slot or a slot with the same skill at a
    /// lower grade. Grade-A cards consider only the first two slots and grade-B cards always use
    /// slot 1. If no slot fits, the choice is handed to the info popup. Example: skills {5, -1, -1}
    /// give setSlot 2.
    /// </summary>
    void OnOpenAssignPopup(GameObject go)
    {
        if (setSlot == 0)
        {
            for (int i = 0; i < composeUsingSlot.cd.skill_Type.Length; i++)
            {
                if (composeUsingSlot.cd.grade == "A" && i > 1) continue;
                // Once a slot is chosen, later indices are skipped, so the first match wins.
                if (setSlot != 0) continue;

                if (composeUsingSlot.cd.skill_Type[i] == -1
                    || (composeUsingSlot.cd.skill_Type[i] == composeTargetSlot.cd.skill_Type[0] && composeUsingSlot.cd.skill_Grade[i] < composeTargetSlot.cd.skill_Grade[0]))
                {
                    setSlot = i + 1;
                }
            }


            // 캐릭터가 스킬을 타겟으로 잡았을 때, 현재 B 스킬을 가지고 있다면 무조건 B스킬 슬롯으로 되도록
            if (composeUsingSlot.cd.grade == "B")
                setSlot = 1;

            // With no slot chosen, the info popup lets the player pick one; its handlers come back
            // through OnClickSkillSlot1-3.
            if (setSlot == 0)
            {
                charInfo.OnOpenAssignPopup(composeUsingSlot.cd);
                return;
            }
        }





        popupAssign.gameObject.SetActive(true);

        popupAssignSlot0.setData(composeTargetSlot.cd, true);
        popupAssignSlot1.setData(composeUsingSlot.cd, true);

        //나온 후 적용시킨 결과를 보여주기 위함.
        CharacterData cdResult = new CharacterData();
        cdResult.type = composeUsingSlot.cd.type;
        // Copying the arrays means replacing the previewed element leaves the receiving card's own
        // arrays unchanged.
        cdResult.skill_Grade = (Xint[])composeUsingSlot.cd.skill_Grade.Clone();
        cdResult.skill_Type = (Xint[])composeUsingSlot.cd.skill_Type.Clone();
        cdResult.skill_Grade[setSlot - 1] = composeTargetSlot.cd.skill_Grade[0];
        cdResult.skill_Type[setSlot - 1] = composeTargetSlot.cd.skill_Type[0];
        cdResult.grade = composeUsingSlot.cd.grade;
        cdResult.level = composeUsingSlot.cd.level;
        cdResult.altasIndex = composeUsingSlot.cd.altasIndex;
        



        popupAssignSlot2.setData(cdResult, true);

#region 스킬 세팅
        // The left panel shows what the chosen slot holds now: an empty placeholder for -1,
        // otherwise the skill icon, where {0:00} pads to two digits (7 becomes
        // "img_AvatarSkill_07").
        int skillIdx = (int)composeUsingSlot.cd.skill_Type[setSlot - 1];

        if (skillIdx == -1)
        {
            sprAssignSkill1.spriteName = "img_AvatarSkill_00";
            lblAssignSkill1.text = "부여된 스킬이 없습니다.";
            sprAssignbg1.spriteName = "img_skillinfo1_disable";
        }
        else
        {
            sprAssignSkill1.spriteName = string.Format("img_AvatarSkill_{0:00}", skillIdx);
            lblAssignSkill1.text = mainSlot.GetSkillText(ref composeUsingSlot.cd, setSlot - 1);
            sprAssignbg1.spriteName = "img_skillinfo1";
        }

        skillIdx = (int)composeTargetSlot.cd.skill_Type[0];
        sprAssignSkill2.spriteName = string.Format("img_AvatarSkill_{0:00}", skillIdx);

        lblAssignSkill2.text = mainSlot.GetSkillText(ref composeTargetSlot.cd, 0);
#endregion
    }

    /// <summary> 스킬 부여 </summary>
    public void OnAssign(GameObject go)
    {
        // Sends the skill card id, the receiving card id and the one-based slot, then clears
        // setSlot for the next assignment.
        NetworkManager.GetInstance().SendAssignSkill(popupAssignSlot0.cd.id, popupAssignSlot1.cd.id, setSlot);
        setSlot = 0;
    }

    /// <summary>
    /// Clearing setSlot makes the next open choose the slot automatically again.
    /// </summary>
    public void OnAssignCancel(GameObject go)
    {
        setSlot = 0;
        popupAssign.gameObject.SetActive(false);
    }

    /// <summary>
    /// Fills the compose confirm popup. A skill compose shows a hidden result card with the same
    /// back as the target. A character compose shows the next grade, and it keeps the type only
    /// when both cards share the same code, since only then is the result character known.
    /// </summary>
    void OnOpenComposePopup(GameObject go)
    {
        popupCompose.gameObject.SetActive(true);
        popupComposeSlot0.setData(composeTargetSlot.cd, true);
        popupComposeSlot1.setData(composeUsingSlot.cd, true);

        CharacterData cd = new CharacterData();
        if (int.Parse(popupComposeSlot0.cd.type) > 100)
        {
            composeTitle.spriteName = "text_title_skillcompose";
            composeTitle.MakePixelPerfect();

            cd.grade = popupComposeSlot0.cd.grade;
            popupComposeSlot2.setData(cd, true);
            popupComposeSlot2.name.gameObject.SetActive(false);

            popupComposeSlot2.character.atlas = UIManager.GetInstance().getCharAtlas(0);
            popupComposeSlot2.character.spriteName = "card_q";
            popupComposeSlot2.character.MakePixelPerfect();

            popupComposeSlot2.back.spriteName = popupComposeSlot0.back.spriteName;
            popupComposeSlot2.level.text = "";

            lblComposeComment.text = "[FFFFFF]2장의 스킬 카드를 합성하시겠습니까?[-]\n2장의 스킬 카드는 사라지고 동일 등급의 무작위 스킬카드 1장을 획득합니다.";
        }
        else
        {
            composeTitle.spriteName = "text_popup_compose";
            composeTitle.MakePixelPerfect();

            if (popupComposeSlot0.cd.code == popupComposeSlot1.cd.code)
            {
                cd.type = popupComposeSlot0.cd.type;
            }

            cd.grade = composeTargetSlot.nextGrade(popupComposeSlot0.cd.grade);

            popupComposeSlot2.setData(cd, true);
            lblComposeComment.text = "[FFFFFF]2개의 캐릭터를 합성하시겠습니까?[-]\n2개의 캐릭터 카드는 사라지고 윗 등급의 캐릭터카드 1장을 획득합니다.";
        }
    }

    /// <summary>
    /// Checks run in order: no material chosen, then not enough money (which offers the money
    /// shop), and only then the request is sent.
    /// </summary>
    void OnEnchant(GameObject go)
    {
        int totalGold = selectChar.Count * lormevex.Shop.characterEnchantPrice[enchantSlot.cd.grade];

        if (selectChar.Count <= 0)
        {
            UISystemPopup.OpenPopup("", "재료 카드를 선택해 주세요.", "ok");
            return;
        }

        if (totalGold > PlayerInfo.GetInstance().money)
        {
            UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.OpenPopupShopMoney, false, 2);
            return;
        }

        NetworkManager.GetInstance().SendEnchantCharacter(enchantSlot.cd.id, selectChar);
    }

    /// <summary>
    /// Shows the main or relay character in mainSlot and sets the button states from its data. The
    /// sub checkbox is hidden when no relay character exists. Level-up is disabled at level 5 or
    /// grade "L", compose for grade "S", and skills are available for S, A and B.
    /// </summary>
    void setMainSlot()
    {
        PlayerInfo myInfo = PlayerInfo.GetInstance();

        mainSlot.select.gameObject.SetActive(false);
        mainSlot.trial.gameObject.SetActive(false);

        CharacterData main = myInfo.GetCharacterData(myInfo.type);
        CharacterData sub = myInfo.GetCharacterData(myInfo.relayReadyCharacter);

        if (chkMain.isChecked)
        {
            mainSlot.setData(main, true);
        }
        else
        {
            mainSlot.setData(sub, true);
        }

        cardInfo.text = mainSlot.getCardText(-1);

        if (sub == null)
        {
            objDisableSub.SetActive(true);
            chkSub.gameObject.SetActive(false);
        }
        else
        {
            objDisableSub.SetActive(false);
            chkSub.gameObject.SetActive(true);
        }

        if (mainSlot.cd.level >= 5 || mainSlot.cd.grade == "L")
        {
            btnCardListOpenEnchant.gameObject.SetActive(false);
            objCardListOpenEnchant.gameObject.SetActive(true);
        }
        else
        {
            btnCardListOpenEnchant.gameObject.SetActive(true);
            objCardListOpenEnchant.gameObject.SetActive(false);
        }

        if (mainSlot.cd.grade == "S")
        {
            btnCardListOpenCompose.gameObject.SetActive(false);
            objCardListDisableCompose.gameObject.SetActive(true);
        }
        else
        {
            btnCardListOpenCompose.gameObject.SetActive(true);
            objCardListDisableCompose.gameObject.SetActive(false);
        }

        if (mainSlot.cd.grade == "S" || mainSlot.cd.grade == "A" || mainSlot.cd.grade == "B")
        {
            btnCardListSkill.gameObject.SetActive(true);
            objCardListDisableSkill.gameObject.SetActive(false);
        }
        else
        {
            btnCardListSkill.gameObject.SetActive(false);
            objCardListDisableSkill.gameObject.SetActive(true);
        }

        UIManager.GetInstance().uiShopPanel.RefreshMyLevel();
    }

    /// <summary> 캐릭터 판매 성공 </summary>
    public void sellComplete()
    {
        // 하단 골드 갱신
        RefreshMyMoneyAndGold();

        CharacterAbillityDatasDic.Instance.refresh();
        charInfo.gameObject.SetActive(false);
        setCharList();
    }

    /// <summary> 캐릭터 탈착 성공 </summary>
    public void extractComplete()
    {
        sellComplete();
        charInfo.extractComplete();
    }

    /// <summary> 스킬 합성 성공 </summary>
    public void combineSkillComplete()
    {
        sellComplete();
        charInfo.combineSkillComplete();
        popupCompose.gameObject.SetActive(false);
    }

    /// <summary> 캐릭터 강화 성공 </summary>
    public void enchantComplete()
    {
        UISystemPopup.GetInstance().popupTutorialGuide.CheckStep(12, 0);

        RefreshMyMoneyAndGold();

        // 기존 카드의 야매 수정사항 제거
        CharacterAbillityDatasDic.Instance.refresh();

        OpenEnchant(PlayerInfo.GetInstance().GetCharacterData(enchantSlot.cd.id));
        charInfo.enchantComplete(enchantSlot.cd.id);
    }

    /// <summary> 캐릭터 합성 성공 </summary>
    public void composeComplete(string id, Dictionary<string, string> lastOptions)
    {
        UISystemPopup.GetInstance().popupTutorialGuide.CheckStep(17, 0);

        PlayerInfo.GetInstance().type = lastOptions["CHARACTER"];

        if (lastOptions.ContainsKey("RELAY"))
        {
            PlayerInfo.GetInstance().relayReadyCharacter = lastOptions["RELAY"];
        }
        else
        {
            PlayerInfo.GetInstance().relayReadyCharacter = string.Empty;
        }

        setMainSlot();
        RefreshMyMoneyAndGold();

        // 기존 카드의 야매 수정사항 제거
        CharacterAbillityDatasDic.Instance.refresh();
        popupCompose.gameObject.SetActive(false);

        charInfo.composeComplete(id);
    }

    /// <summary> 스킬 부여 성공 </summary>
    public void assignComplete()
    {
        sellComplete();
        popupAssign.gameObject.SetActive(false);
        charInfo.assignComplete();
    }

    /// <summary>
    /// All ticket handlers go through this check before opening any summon UI.
    /// </summary>
    private bool CheckCount()
    {
        return UISystemPopup.GetInstance().chkCharacterTicket();
    }

    /// <summary>
    /// The monthly ticket opens a selection popup first instead of summoning directly;
    /// SetMonthLimit then prepares that summon the same way the other handlers do.
    /// </summary>
    void OnClickTicket0(GameObject go)
    {
        if (CheckCount())
            popupTicketCRT.Open();
    }

    public void SetMonthLimit()
    {
        ticketSummonSlot.reset();
        popupTicket.gameObject.SetActive(false);
        popupTicketSummon.gameObject.SetActive(true);

        ticketSummonSlot.setOpenCard("MONTHLY");
        lblTitle.text = "월간한정";
        btnCloseTicketSummon.gameObject.SetActive(false);
        isSummon = true;
    }

    /// <summary>
    /// Each ticket handler resets the summon slot, swaps the ticket list for the summon popup, sets
    /// the ticket type and title, hides the close button until a result arrives and arms isSummon.
    /// </summary>
    void OnClickTicket1(GameObject go)
    {
        if (CheckCount())
        {
            ticketSummonSlot.reset();
            popupTicket.gameObject.SetActive(false);
            popupTicketSummon.gameObject.SetActive(true);

            ticketSummonSlot.setOpenCard("S");
            lblTitle.text = "고급 무료 캐릭터 카드";
            btnCloseTicketSummon.gameObject.SetActive(false);
            isSummon = true;
        }
    }

    void OnClickTicket2(GameObject go)
    {
        if (CheckCount())
        {
            ticketSummonSlot.reset();
            popupTicket.gameObject.SetActive(false);
            popupTicketSummon.gameObject.SetActive(true);

            ticketSummonSlot.setOpenCard("A");
            lblTitle.text = "고급 무료 캐릭터 카드";
            btnCloseTicketSummon.gameObject.SetActive(false);
            isSummon = true;
        }
    }

    void OnClickTicket3(GameObject go)
    {
        if (CheckCount())
        {
            ticketSummonSlot.reset();
            popupTicket.gameObject.SetActive(false);
            popupTicketSummon.gameObject.SetActive(true);

            ticketSummonSlot.setOpenCard("B");
            lblTitle.text = "일반 무료 캐릭터 카드";
            btnCloseTicketSummon.gameObject.SetActive(false);
            isSummon = true;
        }
    }

    void OnClickTicket4(GameObject go)
    {
        if (CheckCount())
        {
            ticketSummonSlot.reset();
            popupTicket.gameObject.SetActive(false);
            popupTicketSummon.gameObject.SetActive(true);

            ticketSummonSlot.setOpenCard("C");
            lblTitle.text = "일반 무료 캐릭터 카드";
            btnCloseTicketSummon.gameObject.SetActive(false);
            isSummon = true;
        }
    }

    void OnClickTicket5(GameObject go)
    {
        if (CheckCount())
        {
            ticketSummonSlot.reset();
            popupTicket.gameObject.SetActive(false);
            popupTicketSummon.gameObject.SetActive(true);

            ticketSummonSlot.setOpenCard("D");
            lblTitle.text = "일반 무료 캐릭터 카드";
            btnCloseTicketSummon.gameObject.SetActive(false);
            isSummon = true;
        }
    }

    void OnClickTicket6(GameObject go)
    {
        if (CheckCount())
        {
            ticketSummonSlot.reset();
            popupTicket.gameObject.SetActive(false);
            popupTicketSummon.gameObject.SetActive(true);

            ticketSummonSlot.setOpenCard("PRM");
            lblTitle.text = "일반 무료 캐릭터 카드";
            btnCloseTicketSummon.gameObject.SetActive(false);
            isSummon = true;
        }
    }

    void OnClickTicket7(GameObject go)
    {
        if (CheckCount())
        {
            ticketSummonSlot.reset();
            popupTicket.gameObject.SetActive(false);
            popupTicketSummon.gameObject.SetActive(true);

            ticketSummonSlot.setOpenCard("BEST");
            lblTitle.text = "고급 무료 캐릭터 카드";
            btnCloseTicketSummon.gameObject.SetActive(false);
            isSummon = true;
        }
    }

    void OnClickTicket8(GameObject go)
    {
        if (CheckCount())
        {
            ticketSummonSlot.reset();
            popupTicket.gameObject.SetActive(false);
            popupTicketSummon.gameObject.SetActive(true);

            ticketSummonSlot.setOpenCard("SK_S");
            lblTitle.text = "스킬 카드";
            btnCloseTicketSummon.gameObject.SetActive(false);
            isSummon = true;
        }
    }

    void OnClickTicket9(GameObject go)
    {
        if (CheckCount())
        {
            ticketSummonSlot.reset();
            popupTicket.gameObject.SetActive(false);
            popupTicketSummon.gameObject.SetActive(true);

            ticketSummonSlot.setOpenCard("SK_BEST");
            lblTitle.text = "스킬 카드";
            btnCloseTicketSummon.gameObject.SetActive(false);
            isSummon = true;
        }
    }

    void OnClickTicket10(GameObject go)
    {
        if (CheckCount())
        {
            ticketSummonSlot.reset();
            popupTicket.gameObject.SetActive(false);
            popupTicketSummon.gameObject.SetActive(true);

            ticketSummonSlot.setOpenCard("MONTHLY_R");
            lblTitle.text = "한정 캐릭터 랜덤 카드";
            btnCloseTicketSummon.gameObject.SetActive(false);
            isSummon = true;
        }
    }

    /// <summary>
    /// Closing the summon popup leaves isSummon unchanged.
    /// </summary>
    void OnCloseTicketSummon(GameObject go)
    {
        popupTicketSummon.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sends at most one request per armed summon. For "MONTHLY" it sends the entry of the
    /// comma-separated limitedCharList at popupTicketCRT.selIdx (a list "a,b,c" with selIdx 1 sends
    /// "b") and resets the selection to 0; other types send an empty choice.
    /// </summary>
    public void OnSummonTicket(GameObject go)
    {
        if (isSummon)
        {
            isSummon = false;
            if (ticketSummonSlot.type == "MONTHLY")
            {
                NetworkManager.GetInstance().SendBuyCharTicket(ticketSummonSlot.type, lormevex.GAME_DATA.limitedCharList.Split(',')[(int)popupTicketCRT.selIdx]);
                popupTicketCRT.selIdx = (Xint)0;
            }
            else
                NetworkManager.GetInstance().SendBuyCharTicket(ticketSummonSlot.type, string.Empty);
            ticketSummonSlot.lblTap.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Called after a summon succeeds: counts and list are refreshed, then the new card is shown
    /// with its effect and the close button returns.
    /// </summary>
    public void TicketSummonComplete(string id)
    {
        RefreshMyMoneyAndGold();
        setCharList();
        ticketSummonSlot.setData(PlayerInfo.GetInstance().GetCharacterData(id), true);
        ticketSummonSlot.startEffect();
        btnCloseTicketSummon.gameObject.SetActive(true);
    }

    void OnGoGoldShop(GameObject go)
    {
        UISystemPopup.GetInstance().OnGoGoldShop();
    }

    void OnGoMoneyShop(GameObject go)
    {
        UISystemPopup.GetInstance().OnGoMoneyShop();
    }

    /// <summary> B~A등급 카드 자동 선택 </summary>
    private void OnClickEnchantAuto(GameObject go)
    {
        if (enchantSlot.cd.grade == "S")
        {
            UISystemPopup.OpenPopup(string.Empty, "[FFFFFF]SS등급 캐릭터 카드[-] 레벨업에는\n재료 자동 선택 기능을\n사용 할 수 없습니다.", "ok");
            return;
        }

        if (isMax)
        {
            UISystemPopup.OpenPopup(string.Empty, "레벨업 최대치에 충분한\n재료 카드가 선택되었습니다.", "ok");
            return;
        }

        selectChar.Clear();

        for (int i = 0; i < listChar.Count; i++)
        {
            if (selectChar.Count >= 100)
            {
                break;
            }

            if (isMax)
            {
                break;
            }

            if (enchantSlot.cd.id == listChar[i].id)
            {
                continue;
            }

            if (listChar[i].grade != "C" && listChar[i].grade != "D")
            {
                continue;
            }

            if (UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot("C", listChar[i].id))
            {
                continue;
            }
            else if (UIManager.GetInstance().popupAdventureSetting.IsClansSettingSlot("C", listChar[i].id))
            {
                continue;
            }

            selectChar.Add(listChar[i].id);
            // Recomputing after each pick keeps isMax current, so the loop stops at the first card
            // that reaches level 5.
            setEnchantExp();
        }

        if (selectChar.Count == 0)
        {
            UISystemPopup.OpenPopup(string.Empty, "재료로 자동 선택 가능한\nB~A등급 캐릭터 카드가 없습니다.", "ok");
            return;
        }

        // Redrawing restores the select marks for the new picks on the visible page.
        drawCardList();
    }

    /// <summary>
    /// Shows a fixed help popup for the auto-select button.
    /// </summary>
    private void OnClickEnchantAutoHelp(GameObject go)
    {
        UISystemPopup.OpenPopup(string.Empty, "[[FFFFFF]재료 자동 선택[-]]\n\nB~A등급 캐릭터 카드가\n재료 카드로 자동 선택 됩니다.\n(최대 100개 선택)", "ok");
    }
}
