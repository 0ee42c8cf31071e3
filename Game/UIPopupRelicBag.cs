/*
 * Drives a relic bag popup that lists rune stones, accessories, fossils, magic weapons and
 * ancients in paged grids, shows the main and relay equipped item of each kind, and hosts enchant,
 * sell and book sub-views. Button handlers and the public Open, OpenEnchant and OpenSell entry
 * points pick a page type string and call Refresh. Refresh passes that string through SetTab, sets
 * the grid layout, shows or hides the sub-popups and starts RefreshCoroutine, which builds,
 * filters, sorts and places the visible slice of items. startIndex, max_count and max_width are
 * the paging state shared by these methods: entry points usually reset startIndex to 0 first, and
 * the prev and next buttons move it by max_count. A pending GAME_DATA.changeBless redirects the
 * tab and schedules ViewSelectBless to run just after the refresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using lormevex;
using System;

public class UIPopupRelicBag : UIPopupBase
{
	/// <summary>
	/// The five browse tabs. Each method compares pageType against these strings to decide layout,
	/// data source, sorting and which sub-popup is shown.
	/// </summary>
	public const string TYPE_LIST_ALL_RUNESTONE = "TYPE_LIST_ALL_RUNESTONE";
	public const string TYPE_LIST_ALL_ACC = "TYPE_LIST_ALL_ACC";
	public const string TYPE_LIST_ALL_FOSSIL = "TYPE_LIST_ALL_FOSSIL";
	public const string TYPE_LIST_ALL_MAGIC = "TYPE_LIST_ALL_MAGIC";
	public const string TYPE_LIST_ALL_ANCIENT = "TYPE_LIST_ALL_ANCIENT";

	/// <summary>
	/// Enchant, book and sell page types; for these Refresh shows panelSubBackground, and
	/// OnBtnClose maps each one back to a browse tab.
	/// </summary>
	public const string TYPE_LIST_ENCHANT = "TYPE_LIST_ENCHANT";
	public const string TYPE_LIST_ENCHANT_MAGIC = "TYPE_LIST_ENCHANT_MAGIC";
	public const string TYPE_LIST_ENCHANT_ANCIENT = "TYPE_LIST_ENCHANT_ANCIENT";
	public const string TYPE_LIST_BOOK = "TYPE_LIST_BOOK";
	public const string TYPE_LIST_SELL_RUNESTONE = "TYPE_LIST_SELL_RUNESTONE";
	public const string TYPE_LIST_SELL_ACC = "TYPE_LIST_SELL_ACC";
	public const string TYPE_LIST_SELL_MAGIC = "TYPE_LIST_SELL_MAGIC";
	public const string TYPE_LIST_SELL_ANCIENT = "TYPE_LIST_SELL_ANCIENT";

	/// <summary>
	/// Current page. Refresh writes it only after SetTab may have redirected it, Refresh() with no
	/// argument re-renders it, and OnBtnClose switches on it.
	/// </summary>
	public string pageType;
	public GameObject panelSubBackground;
	/// <summary>
	/// Moved by RefreshMyMoneyAndGold to vec3_subgold or vec3_maingold depending on whether
	/// panelSubBackground is active.
	/// </summary>
	public Transform tranGold;
	/// <summary>
	/// Parent of the grid; Refresh moves it to (-72, 34) on browse tabs and to the origin on every
	/// other page.
	/// </summary>
	public Transform tranList;
    public UIPopupRuneStoneEnchant popupRuneStoneEnchant;
	public UIPopupMagicWeaponEnchant popupMagicWeaponEnchant;
	public UIPopupAncientEnchant popupAncientEnchant;
	public UIPopupRelicInfo popupRelicInfo;
	public UIPopupRelic_Book popupRelicBook;
	public UIPopupSellRelic popupSellRelic;

    public GameObject pnlRelicListAll;
    public GameObject pnlEquipRelicSlot;
	public GameObject pnlSale;
	public UISprite sprSale;

    public UIMoneyViewer moneyViewer;
    public UIMoneyViewer goldViewer;
    public UILabel lblpowder;
    
    public UIButton btnGoGoldShop;
    public UIButton btnGoMoneyShop;
    public UIButton btnClose;
    
    public UIButton btnNext;
    public UIButton btnPrev;
    public UIButton btnRelicBook;
    public UIButton btnRelicBuy;

    /// <summary>
    /// Equipped slots filled by RefreshCoroutine: the "M" key of each GAME_DATA equipped dictionary
    /// feeds the Main slot of that kind and the "R" key feeds the Relay slot.
    /// </summary>
    public RuneStoneSlot equippedMainRuneStone;
    public RuneStoneSlot equippedMainAcc;
    public RuneStoneSlot equippedMainMagic;
    public RuneStoneSlot equippedMainAncient;
    public RuneStoneSlot equippedRelayAcc;
    public RuneStoneSlot equippedRelayMagic;
    public RuneStoneSlot equippedRelayRuneStone;
    public RuneStoneSlot equippedRelayAncient;
    
    public UICheckbox btnRuneStoneBagInfo;
    public UICheckbox btnAccBagInfo;
    public UICheckbox btnFossil;
    public UICheckbox btnMagic;
    public UICheckbox btnAncient;

    /// <summary>
    /// Pool of grid slots reused on every refresh. slots[0] is the template cloned when a page
    /// needs more slots, so the list must hold at least one slot before the first refresh. Refresh
    /// only deactivates slots and never removes them.
    /// </summary>
    public List<RuneStoneSlot> slots = new List<RuneStoneSlot>();

    public UILabel lblTotalNumRuneStoneAcc;
    /// <summary>
    /// Placeholder sprites, one per equipped slot; each is shown only while its matching slot is
    /// empty.
    /// </summary>
    public UISprite emptyMainRuneStone;
    public UISprite emptyMainAcc;
    public UISprite emptyMainMagic;
    public UISprite emptyMainAncient;
    public UISprite emptyRelayRuneStone;
    public UISprite emptyRelayAcc;
    public UISprite emptyRelayMagic;
    public UISprite emptyRelayAncient;

	public UISprite sprTitleFont;
	public GameObject pnlFossilComment;

    /// <summary>
    /// Index into the sorted list of the first item on the current page. For example, with 15 items
    /// per page the second page starts at 15.
    /// </summary>
    int startIndex;
    /// <summary>
    /// Items per page, set by Refresh: 15, 10 or 12 depending on the page type.
    /// </summary>
    int max_count;
    /// <summary>
    /// Columns per grid row; a slot's row and column are its position on the page divided by, and
    /// taken modulo, this value.
    /// </summary>
    int max_width;
	/// <summary>
	/// Gold panel positions: the first is used while the sub-background is shown, the second on the
	/// main browse view.
	/// </summary>
	private Vector3 vec3_subgold = new Vector3 (0, 0, -200f);
	private Vector3 vec3_maingold = new Vector3 (35f, 32f, -200f);

    /// <summary>
    /// Each handler is removed before it is added, so every button ends up with exactly one
    /// subscription even if that handler was already registered on its listener.
    /// </summary>
    void Start()
    {
        UIEventListener.Get(btnPrev.gameObject).onClick -= OnPrevPage;
        UIEventListener.Get(btnPrev.gameObject).onClick += OnPrevPage;
        UIEventListener.Get(btnNext.gameObject).onClick -= OnNextPage;
        UIEventListener.Get(btnNext.gameObject).onClick += OnNextPage;
        UIEventListener.Get(btnRelicBook.gameObject).onClick -= OnClickRelicBook;
        UIEventListener.Get(btnRelicBook.gameObject).onClick += OnClickRelicBook;
        UIEventListener.Get(btnRelicBuy.gameObject).onClick -= OnClickRelicBuy;
        UIEventListener.Get(btnRelicBuy.gameObject).onClick += OnClickRelicBuy;
        
        UIEventListener.Get(btnGoGoldShop.gameObject).onClick -= OnGoGoldShop;
        UIEventListener.Get(btnGoGoldShop.gameObject).onClick += OnGoGoldShop;
        UIEventListener.Get(btnGoMoneyShop.gameObject).onClick -= OnGoMoneyShop;
        UIEventListener.Get(btnGoMoneyShop.gameObject).onClick += OnGoMoneyShop;
        
        UIEventListener.Get(btnRuneStoneBagInfo.gameObject).onClick -= OnBtnRuneStoneBagInfo;
        UIEventListener.Get(btnRuneStoneBagInfo.gameObject).onClick += OnBtnRuneStoneBagInfo;
        
        UIEventListener.Get(btnAccBagInfo.gameObject).onClick -= OnBtnAccBagInfo;
        UIEventListener.Get(btnAccBagInfo.gameObject).onClick += OnBtnAccBagInfo;

        UIEventListener.Get(btnFossil.gameObject).onClick -= OnBtnFossil;
        UIEventListener.Get(btnFossil.gameObject).onClick += OnBtnFossil;

        UIEventListener.Get(btnMagic.gameObject).onClick -= OnBtnMagic;
        UIEventListener.Get(btnMagic.gameObject).onClick += OnBtnMagic;

        UIEventListener.Get(btnAncient.gameObject).onClick -= OnBtnAncient;
        UIEventListener.Get(btnAncient.gameObject).onClick += OnBtnAncient;

        UIEventListener.Get(btnClose.gameObject).onClick -= OnBtnClose;
        UIEventListener.Get(btnClose.gameObject).onClick += OnBtnClose;
    }

	/// <summary>
	/// Both shop buttons only forward to UISystemPopup, which performs the navigation.
	/// </summary>
	private void OnGoGoldShop(GameObject go)
	{
		UISystemPopup.GetInstance().OnGoGoldShop();
	}
	private void OnGoMoneyShop(GameObject go)
	{
		UISystemPopup.GetInstance().OnGoMoneyShop();
	}

    /// <summary>
    /// The five tab handlers all go through OnBtnCheck, so switching tabs always returns to the
    /// first page.
    /// </summary>
    private void OnBtnRuneStoneBagInfo(GameObject go)
    {
        OnBtnCheck(TYPE_LIST_ALL_RUNESTONE);
    }

    private void OnBtnAccBagInfo(GameObject go)
    {
        OnBtnCheck(TYPE_LIST_ALL_ACC);
    }

    private void OnBtnFossil(GameObject go)
    {
        OnBtnCheck(TYPE_LIST_ALL_FOSSIL);
    }

    private void OnBtnMagic(GameObject go)
    {
        OnBtnCheck(TYPE_LIST_ALL_MAGIC);
    }

    private void OnBtnAncient(GameObject go)
    {
        OnBtnCheck(TYPE_LIST_ALL_ANCIENT);
    }

    /// <summary>
    /// Runs by name through Invoke from SetTab. It copies the candidate list and type from
    /// GAME_DATA.changeBless and opens the info popup for that item when the player owns it. It
    /// then reads the item's current blessing, fills the blessing selection panel with its text,
    /// icon, item id and index, and opens that panel. Accessories hold one bless string, while
    /// magic weapons and ancients hold an array indexed by ORDINAL minus one.
    /// </summary>
    private void ViewSelectBless()
	{
		GAME_DATA.candidateBlessCodeList = GAME_DATA.changeBless.PC;
		// Enum.Parse throws an ArgumentException when the type string names no COMM.BLESSTYPE
		// member.
		GAME_DATA.blessType = (COMM.BLESSTYPE)System.Enum.Parse(typeof(COMM.BLESSTYPE), GAME_DATA.changeBless.type);

		// Stays empty when the item is not found in its dictionary or the type falls to the
		// default case; the steps after the switch still run with this empty value.
		string orgBless = string.Empty;
		switch (GAME_DATA.blessType) {
		case COMM.BLESSTYPE.ACC : 
			if (PlayerInfo.GetInstance().accessoryDataDic != null && PlayerInfo.GetInstance().accessoryDataDic.dic != null && PlayerInfo.GetInstance().accessoryDataDic.dic.ContainsKey (GAME_DATA.changeBless.ID)) {
				popupRelicInfo.Open (GAME_DATA.changeBless.ID, UIPopupRelicInfo.TYPE.accessory, false, true);
				orgBless = PlayerInfo.GetInstance ().accessoryDataDic.dic [GAME_DATA.changeBless.ID].bless;
			}
			break;
		case COMM.BLESSTYPE.MAGIC : 
			if (PlayerInfo.GetInstance().magicDataDic != null && PlayerInfo.GetInstance().magicDataDic.dic != null && PlayerInfo.GetInstance().magicDataDic.dic.ContainsKey (GAME_DATA.changeBless.ID)) {
				popupRelicInfo.Open (GAME_DATA.changeBless.ID, UIPopupRelicInfo.TYPE.magic, false, true);
				// ORDINAL is 1-based here: an ORDINAL of "2" reads bless[1].
				orgBless = PlayerInfo.GetInstance ().magicDataDic.dic [GAME_DATA.changeBless.ID].bless [Convert.ToInt32 (GAME_DATA.changeBless.ORDINAL)-1];
			}
			break;
		case COMM.BLESSTYPE.ANCIENT : 
			if (PlayerInfo.GetInstance().ancientDataDic != null && PlayerInfo.GetInstance().ancientDataDic.dic != null && PlayerInfo.GetInstance().ancientDataDic.dic.ContainsKey (GAME_DATA.changeBless.ID)) {
				popupRelicInfo.Open (GAME_DATA.changeBless.ID, UIPopupRelicInfo.TYPE.ancient, false, true);
				orgBless = PlayerInfo.GetInstance ().ancientDataDic.dic [GAME_DATA.changeBless.ID].bless [Convert.ToInt32 (GAME_DATA.changeBless.ORDINAL)-1];
			}
			break;
		default:
			break;
		}

		popupRelicInfo.blessSelect.lblOrgText.text = PlayerInfo.GetInstance ().magicDataDic.getBlessText (orgBless);
		popupRelicInfo.SetBlessIcon (ref popupRelicInfo.blessSelect.spOrg, orgBless);
		// blessIndex receives the raw 1-based ordinal, not the array index that was used above to
		// read orgBless.
		popupRelicInfo.blessChange.m_id = GAME_DATA.changeBless.ID;
		popupRelicInfo.blessChange.blessIndex = Convert.ToInt32 (GAME_DATA.changeBless.ORDINAL);
		popupRelicInfo.blessSelect.Open ();
		// Cleared so that later SetTab calls neither redirect the tab again nor schedule this
		// method a second time.
		GAME_DATA.changeBless = null;
	}

	/// <summary>
	/// Only updates the category checkboxes (and, for a pending blessing swap, the page type the
	/// caller lists). Non-list page types are ignored, so enchant, sell and book views leave the
	/// tabs as they are.
	/// </summary>
	public void SetTab(ref string type)
    {
		if(type != TYPE_LIST_ALL_RUNESTONE && 
           type != TYPE_LIST_ALL_ACC && 
           type != TYPE_LIST_ALL_FOSSIL &&
           type != TYPE_LIST_ALL_MAGIC &&
           type != TYPE_LIST_ALL_ANCIENT)
    	{
    		return;
		}

		// If there is a blessChange , Display that relic with blessChange
		if (GAME_DATA.changeBless != null) {
			// Maps the blessing type to its browse tab and writes it back through ref, so Refresh
			// lays out and lists that tab rather than the one that was requested.
			COMM.BLESSTYPE blessType = (COMM.BLESSTYPE)System.Enum.Parse (typeof(COMM.BLESSTYPE), GAME_DATA.changeBless.type);

			switch (blessType) {
			case COMM.BLESSTYPE.ACC : 
				type = TYPE_LIST_ALL_ACC;
				break;
			case COMM.BLESSTYPE.MAGIC : 
				type = TYPE_LIST_ALL_MAGIC;
				break;
			case COMM.BLESSTYPE.ANCIENT : 
				type = TYPE_LIST_ALL_ANCIENT;
				break;
			default:
					break;
			}

			// The 0.01 second delay lets ViewSelectBless run after the current Refresh call has
			// finished. Refresh calls popupRelicInfo.Close() after SetTab returns, and an
			// immediate call would have its info popup closed again.
			Invoke ("ViewSelectBless", 0.01f);
		}

		// All five checkboxes are cleared first, so after the switch exactly one tab checkbox is
		// checked.
		btnAncient.isChecked = 
			btnMagic.isChecked = 
			btnFossil.isChecked = 
    		btnAccBagInfo.isChecked = 
			btnRuneStoneBagInfo.isChecked = false;
    	
        switch(type)
    	{
		case TYPE_LIST_ALL_RUNESTONE: btnRuneStoneBagInfo.isChecked = true; break;
		case TYPE_LIST_ALL_ACC: btnAccBagInfo.isChecked = true; break;
		case TYPE_LIST_ALL_FOSSIL: btnFossil.isChecked = true; break;
		case TYPE_LIST_ALL_MAGIC: btnMagic.isChecked = true; break;
		case TYPE_LIST_ALL_ANCIENT: btnAncient.isChecked = true; break;
        }
	}
    

    /// <summary>
    /// Resets paging so the newly chosen page starts at its first item.
    /// </summary>
    void OnBtnCheck(string type)
    {
		startIndex = 0;
		Refresh (type);
    }

    /// <summary>
    /// Opens on the rune stone tab. The badge uses "icon_sale" when Shop.saleRune is set and
    /// "icon_event" otherwise, and the badge panel is visible when either the sale flag or the
    /// event flag is set.
    /// </summary>
    public override void Open()
    {
        Open(TYPE_LIST_ALL_RUNESTONE);
		sprSale.spriteName = Shop.saleRune ? "icon_sale" : "icon_event";
		pnlSale.gameObject.SetActive (Shop.saleRune || Shop.eventRelic);
    }

	/// <summary>
	/// Stores the page type, closes every other popup through UIManager, opens and activates this
	/// one, hides the book and info views, and renders the first page. It then calls the tutorial
	/// guide's SetStopStep with the relic tutorial type and 0.1f.
	/// </summary>
	public void Open(string pageType_p)
    {
		pageType = pageType_p;

        UIManager.GetInstance().CloseAllPopups();

        base.Open();

        this.gameObject.SetActive(true);

        popupRelicBook.gameObject.SetActive(false);
        popupRelicInfo.Close();
        
		OnBtnCheck(pageType);

		UISystemPopup.GetInstance().popupTutorialGuide.SetStopStep(UIPopupTutorialGuide.TYPE_RELIC, 0.1f);
    }

	/// <summary>
	/// Returns true when the stone's exp has reached or passed the player's maximum rune stone exp,
	/// and false when no rune stone data is loaded.
	/// </summary>
	public bool IsMaxLevelRuneStone(string targetRunestone_p)
	{
		if (GAME_DATA.runeStoneDatas == null)
			return false;
		
		if (PlayerInfo.GetInstance().GetRuneStoneMaxExp() <= GAME_DATA.runeStoneDatas[targetRunestone_p].exp)
			return true;

		return false;
	}

	/// <summary>
	/// A max-level stone is ignored. Otherwise the enchant popup is opened before Refresh, because
	/// RefreshCoroutine reads its runeStoneTarget to leave the target stone out of the material
	/// list.
	/// </summary>
	public void OpenEnchantRuneStone(string targetRunestone_p)
	{
		if (IsMaxLevelRuneStone (targetRunestone_p)) {
			return;
		}

		startIndex = 0;
        popupRuneStoneEnchant.Open(targetRunestone_p);
        Refresh(TYPE_LIST_ENCHANT);
    }

	/// <summary>
	/// The popup is opened before Refresh because RefreshCoroutine reads its orgMagic to exclude
	/// that item and to keep only materials of the same grade.
	/// </summary>
	public void OpenEnchantMagic(string targetMagic)
	{
		startIndex = 0;
		popupMagicWeaponEnchant.Open (targetMagic);
		Refresh(TYPE_LIST_ENCHANT_MAGIC);
	}

	/// <summary>
	/// Same order as OpenEnchantMagic; the list build reads orgAncient for exclusion and the grade
	/// match.
	/// </summary>
	public void OpenEnchantAncient(string targetAncient)
	{
		startIndex = 0;
		popupAncientEnchant.Open (targetAncient);
		Refresh (TYPE_LIST_ENCHANT_ANCIENT);
	}

	/// <summary>
	/// Re-renders the current page at the current startIndex without returning to the first page.
	/// </summary>
	public void Refresh()
	{
		Refresh (pageType);
	}

	/// <summary>
	/// Re-renders a page in a fixed order: tab sync, layout, sub-popup visibility and title, then
	/// the item grid and the money display. The caller sets startIndex beforehand.
	/// </summary>
	public void Refresh(string pageType_p)
    {
		this.gameObject.SetActive (true);

		SetTab(ref pageType_p);
		// Browse tabs show 15 items in 5 columns, that is 3 rows; the fossil tab narrows this to
		// 10 items, 2 rows, with the paging buttons placed higher. Rune stone enchant also shows
		// 15 in 5 columns. Sell, magic or ancient enchant and any other page show 12 items in 4
		// columns.
		if (pageType_p == TYPE_LIST_ALL_RUNESTONE || pageType_p == TYPE_LIST_ALL_ACC || 
            pageType_p == TYPE_LIST_ALL_FOSSIL || pageType_p == TYPE_LIST_ALL_MAGIC || pageType_p == TYPE_LIST_ALL_ANCIENT) {
			max_count = 15;
			max_width = 5;
			btnNext.transform.localPosition = new Vector3 (600f, 95f, btnNext.transform.localPosition.z);
			btnPrev.transform.localPosition = new Vector3(-30f, 95f, btnPrev.transform.localPosition.z);
			tranList.localPosition = new Vector3 (-72f, 34f, 0f);
			if (pageType_p == TYPE_LIST_ALL_FOSSIL) {
				max_count = 10;
				max_width = 5;
				btnNext.transform.localPosition = new Vector3 (600f, 150f, btnNext.transform.localPosition.z);
				btnPrev.transform.localPosition = new Vector3 (-30f, 150f, btnPrev.transform.localPosition.z);
				tranList.localPosition = new Vector3 (-72f, 34f, 0f);
            }
		} else if(pageType_p == TYPE_LIST_ENCHANT){
			max_count = 15;
			max_width = 5;
			btnNext.transform.localPosition = new Vector3(555f, 60f, btnNext.transform.localPosition.z);
			btnPrev.transform.localPosition = new Vector3(-20f, 60f, btnPrev.transform.localPosition.z);
			tranList.localPosition = new Vector3 (0f, 0f, 0f);
		} else {
			max_count = 12;
			max_width = 4;
			btnNext.transform.localPosition = new Vector3(555f, 65f, btnNext.transform.localPosition.z);
			btnPrev.transform.localPosition = new Vector3(60f, 65f, btnPrev.transform.localPosition.z);
			tranList.localPosition = new Vector3 (0f, 0f, 0f);
		}

		if (pageType_p == TYPE_LIST_ALL_FOSSIL) {
			pnlFossilComment.SetActive (true);
		} else {
			pnlFossilComment.SetActive (false);
		}
        // Assigned after SetTab, so a redirect caused by a pending blessing swap becomes the
        // current page.
        pageType = pageType_p;

        pnlRelicListAll.gameObject.SetActive(true);

        // Every pooled slot is hidden first; RefreshCoroutine re-enables only the slots used on
        // this page.
        for (int i = 0; i < slots.Count; i++)
        {
            slots[i].gameObject.SetActive(false);
        }
        btnPrev.gameObject.SetActive(false);
        btnNext.gameObject.SetActive(false);
        
        popupRelicInfo.Close();

		// The sell popup stays open only on the four sell pages.
		if (pageType != TYPE_LIST_SELL_ANCIENT && pageType != TYPE_LIST_SELL_MAGIC &&
			pageType != TYPE_LIST_SELL_ACC && pageType != TYPE_LIST_SELL_RUNESTONE &&
            pageType != TYPE_LIST_SELL_ANCIENT)
		{
			popupSellRelic.gameObject.SetActive(false);
		}

        if (pageType != TYPE_LIST_ENCHANT_MAGIC)
        {
            popupMagicWeaponEnchant.gameObject.SetActive(false);
        }
        if (pageType != TYPE_LIST_ENCHANT_ANCIENT)
        {
            popupAncientEnchant.gameObject.SetActive(false);
        }
        if (pageType != TYPE_LIST_ENCHANT)
        {
            popupRuneStoneEnchant.gameObject.SetActive(false);
        }
        // The sub-background is visible on every page except the browse tabs.
        // RefreshMyMoneyAndGold reads its activeSelf to place the gold panel, so this step must
        // come before that call.
        if (pageType == TYPE_LIST_ALL_RUNESTONE || 
            pageType == TYPE_LIST_ALL_ACC || 
            pageType == TYPE_LIST_ALL_FOSSIL || 
            pageType == TYPE_LIST_ALL_MAGIC || 
            pageType == TYPE_LIST_ALL_ANCIENT)
        {
            panelSubBackground.SetActive(false);
        }
        else
        {
            panelSubBackground.SetActive(true);
        }

        switch (pageType)
        {
            case TYPE_LIST_ENCHANT:
				popupRuneStoneEnchant.gameObject.SetActive(true);
				sprTitleFont.spriteName = "title_font_runestone06";
				break;
            case TYPE_LIST_SELL_MAGIC :
            case TYPE_LIST_SELL_ACC :
            case TYPE_LIST_SELL_RUNESTONE :
            case TYPE_LIST_SELL_ANCIENT:
                popupSellRelic.gameObject.SetActive(true);
                break;
			case TYPE_LIST_ENCHANT_MAGIC :
				popupMagicWeaponEnchant.gameObject.SetActive(true);
				sprTitleFont.spriteName = "text_magic_powerup";
				break;
			case TYPE_LIST_ENCHANT_ANCIENT :
				popupAncientEnchant.gameObject.SetActive(true);
				sprTitleFont.spriteName = "text_ancient_powerup";
				break;
            case TYPE_LIST_ALL_RUNESTONE:
            case TYPE_LIST_ALL_ACC:
            case TYPE_LIST_ALL_FOSSIL:
            case TYPE_LIST_ALL_MAGIC:
            case TYPE_LIST_ALL_ANCIENT:
                pnlEquipRelicSlot.gameObject.SetActive(true);
				sprTitleFont.spriteName = "title_font_relic";
				break;
        }
		// After the sprite name changes, MakePixelPerfect resizes the NGUI sprite to the new
		// sprite's native size.
		sprTitleFont.MakePixelPerfect ();
        // The coroutine runs synchronously until its first yield, which happens only when the slot
        // pool has to grow. In that case the money refresh below runs before all slots are placed.
        StartCoroutine(RefreshCoroutine());
        
        RefreshMyMoneyAndGold();
    }
    
    /// <summary>
    /// Updates the eight equipped slots, builds the item list for the current pageType from its
    /// data source, sorts it, then places the current page's slice into pooled slots and sets the
    /// paging buttons.
    /// </summary>
    IEnumerator RefreshCoroutine()
    {
		List<RelicForList> list = new List<RelicForList>();

        list.Clear();

        // For each kind, a slot counts as empty when its key is missing or its value is null or
        // empty; an empty slot calls SetEmpty and shows its placeholder sprite.
        if (GAME_DATA.equippedRunes.ContainsKey("M") && !string.IsNullOrEmpty(GAME_DATA.equippedRunes["M"]))
        {
            emptyMainRuneStone.gameObject.SetActive(false);
            equippedMainRuneStone.SetData(GAME_DATA.equippedRunes["M"], TYPE_LIST_ALL_RUNESTONE);
		}
        else
        {
            emptyMainRuneStone.gameObject.SetActive(true);
            equippedMainRuneStone.SetEmpty();
        }

        if (GAME_DATA.equippedRunes.ContainsKey("R") && !string.IsNullOrEmpty(GAME_DATA.equippedRunes["R"]))
        {
            emptyRelayRuneStone.gameObject.SetActive(false);
            equippedRelayRuneStone.SetData(GAME_DATA.equippedRunes["R"], TYPE_LIST_ALL_RUNESTONE);
		}
        else
        {
            emptyRelayRuneStone.gameObject.SetActive(true);
            equippedRelayRuneStone.SetEmpty();
        }

        if (GAME_DATA.equippedAccessorys.ContainsKey("M") && !string.IsNullOrEmpty(GAME_DATA.equippedAccessorys["M"]))
        {
			equippedMainAcc.SetData(GAME_DATA.equippedAccessorys["M"], TYPE_LIST_ALL_ACC);
            emptyMainAcc.gameObject.SetActive(false);
        }
        else
        {
            equippedMainAcc.SetEmpty();
            emptyMainAcc.gameObject.SetActive(true);
        }

        if (GAME_DATA.equippedAccessorys.ContainsKey("R") && !string.IsNullOrEmpty(GAME_DATA.equippedAccessorys["R"]))
        {
			equippedRelayAcc.SetData(GAME_DATA.equippedAccessorys["R"], TYPE_LIST_ALL_ACC);
            emptyRelayAcc.gameObject.SetActive(false);
        }
        else
        {
            equippedRelayAcc.SetEmpty();
            emptyRelayAcc.gameObject.SetActive(true);
        }
		
		if (GAME_DATA.equippedMagics.ContainsKey("M") && !string.IsNullOrEmpty(GAME_DATA.equippedMagics["M"]))
		{
			equippedMainMagic.SetData(GAME_DATA.equippedMagics["M"], TYPE_LIST_ALL_MAGIC);
			emptyMainMagic.gameObject.SetActive(false);
		}
		else
		{
			equippedMainMagic.SetEmpty();
			emptyMainMagic.gameObject.SetActive(true);
		}
		
		if (GAME_DATA.equippedMagics.ContainsKey("R") && !string.IsNullOrEmpty(GAME_DATA.equippedMagics["R"]))
		{
			equippedRelayMagic.SetData(GAME_DATA.equippedMagics["R"], TYPE_LIST_ALL_MAGIC);
			emptyRelayMagic.gameObject.SetActive(false);
		}
		else
		{
			equippedRelayMagic.SetEmpty();
			emptyRelayMagic.gameObject.SetActive(true);
		}
		
		if (GAME_DATA.equippedAncients.ContainsKey("M") && !string.IsNullOrEmpty(GAME_DATA.equippedAncients["M"]))
		{
			equippedMainAncient.SetData(GAME_DATA.equippedAncients["M"], TYPE_LIST_ALL_ANCIENT);
			emptyMainAncient.gameObject.SetActive(false);
		}
		else
		{
			equippedMainAncient.SetEmpty();
			emptyMainAncient.gameObject.SetActive(true);
        }

		if (GAME_DATA.equippedAncients.ContainsKey("R") && !string.IsNullOrEmpty(GAME_DATA.equippedAncients["R"]))
		{
			equippedRelayAncient.SetData(GAME_DATA.equippedAncients["R"], TYPE_LIST_ALL_ANCIENT);
			emptyRelayAncient.gameObject.SetActive(false);
		}
		else
		{
			equippedRelayAncient.SetEmpty();
			emptyRelayAncient.gameObject.SetActive(true);
		}

        // Rune stones feed the browse, rune enchant and sell pages. Equipped stones are skipped
        // everywhere, and the enchant page also skips the enchant target.
        if (pageType == TYPE_LIST_ALL_RUNESTONE || pageType == TYPE_LIST_ENCHANT || pageType == TYPE_LIST_SELL_RUNESTONE)
        {
            int runeStoneCount = 0;
            if (GAME_DATA.runeStoneDatas != null)
            {
                foreach (string key in GAME_DATA.runeStoneDatas.Keys)
                {
                    string id = key;
                    
                    // skip equipped ones
                    if ((GAME_DATA.equippedRunes.ContainsKey("R") && GAME_DATA.equippedRunes["R"] == id) || (GAME_DATA.equippedRunes.ContainsKey("M") && GAME_DATA.equippedRunes["M"] == id))
                    {
                        continue;
                    }

                    if (pageType == TYPE_LIST_ENCHANT)
                    {
                        bool isUsed = false;
                        // 대상 룬스톤
                        if (popupRuneStoneEnchant.runeStoneTarget == id)
                        {
                            isUsed = true;
                        }

                        if (isUsed == false)
                        {
                            RelicForList rsdata = new RelicForList(id, GAME_DATA.runeStoneDatas[id]);
                            list.Add(rsdata);
                        }
                    }
                    else if (pageType == TYPE_LIST_ALL_RUNESTONE || pageType == TYPE_LIST_SELL_RUNESTONE)
                    {
                        RelicForList rsdata = new RelicForList(id, GAME_DATA.runeStoneDatas[id]);
                        list.Add(rsdata);
                    }
                    
                }
                
                // The label counts every stone, equipped ones included. For example, 10 stones
                // with 2 equipped list 8 items but show 10.
                runeStoneCount = GAME_DATA.runeStoneDatas.Count;
            }
            
            lblTotalNumRuneStoneAcc.text = string.Format(TextDatas.RUNESTONE_TOTALNUM, runeStoneCount);
        }

        // Accessories follow the rune stone rules without an enchant case; the count again
        // includes equipped items.
        if (pageType == TYPE_LIST_ALL_ACC || pageType == TYPE_LIST_SELL_ACC)
        {
            int accessoryCount = 0;
            if (GAME_DATA.accessoryDatas != null)
            {
                foreach (string key in GAME_DATA.accessoryDatas.Keys)
                {
                    string id = key;
                    
                    // skip equipped ones
                    if ((GAME_DATA.equippedAccessorys.ContainsKey("R") && GAME_DATA.equippedAccessorys["R"] == id) || (GAME_DATA.equippedAccessorys.ContainsKey("M") && GAME_DATA.equippedAccessorys["M"] == id))
                    {
                        continue;
                    }
                    
                    RelicForList rsdata = new RelicForList(id, GAME_DATA.accessoryDatas[id]);
                    list.Add(rsdata);
                }
                
                accessoryCount = GAME_DATA.accessoryDatas.Count;
            }
            
            lblTotalNumRuneStoneAcc.text = string.Format(TextDatas.ACCESSORY_TOTALNUM, accessoryCount);
        }
		
        // Fossils have no equipped check. The label receives the owned count and the total number
        // of fossil names.
        if (pageType == TYPE_LIST_ALL_FOSSIL)
        {
            int fossilCount = 0;
            if (GAME_DATA.fossilDatas != null)
            {
                foreach (string key in GAME_DATA.fossilDatas.Keys)
                {
                    string id = key;

                    RelicForList rsdata = new RelicForList(id, GAME_DATA.fossilDatas[id]);
                    list.Add(rsdata);
                }

                fossilCount = GAME_DATA.fossilDatas.Count;
            }
            
			lblTotalNumRuneStoneAcc.text = string.Format(TextDatas.FOSSIL_TOTALNUM, fossilCount, TextDatas.GetInstance().FOSSIL_NAMES.Count);
        }

		// Magic weapons come from PlayerInfo.magicDataDic rather than GAME_DATA. On the enchant
		// page the original item and every item whose m_grade differs from it are skipped, so only
		// same-grade materials appear.
		if (pageType == TYPE_LIST_ALL_MAGIC || pageType == TYPE_LIST_ENCHANT_MAGIC || pageType == TYPE_LIST_SELL_MAGIC)
		{
			int magicCount = 0;
			if (PlayerInfo.GetInstance().magicDataDic != null && PlayerInfo.GetInstance().magicDataDic.dic != null)
			{
				foreach (string key in PlayerInfo.GetInstance().magicDataDic.dic.Keys)
				{
					string id = key;

					// skip equipped ones
					if ((GAME_DATA.equippedMagics.ContainsKey("R") && GAME_DATA.equippedMagics["R"] == id) || (GAME_DATA.equippedMagics.ContainsKey("M") && GAME_DATA.equippedMagics["M"] == id))
					{
						continue;
					}
					
					if (pageType == TYPE_LIST_ENCHANT_MAGIC)
					{
						if (popupMagicWeaponEnchant.orgMagic == id) continue;
						// This lookup expects orgMagic to be a key of the dictionary.
						if (PlayerInfo.GetInstance().magicDataDic.dic[id].m_grade != PlayerInfo.GetInstance().magicDataDic.dic[popupMagicWeaponEnchant.orgMagic].m_grade) continue;
					}
					
					RelicForList rsdata = new RelicForList(id, PlayerInfo.GetInstance().magicDataDic.dic[id]);
					list.Add(rsdata);
				}
				magicCount = PlayerInfo.GetInstance().magicDataDic.dic.Count;
			}
			lblTotalNumRuneStoneAcc.text = string.Format(TextDatas.MAGIC_TOTALNUM, magicCount);
		}

		// Ancients follow the magic weapon rules, using PlayerInfo.ancientDataDic and the
		// orgAncient of the ancient enchant popup.
		if (pageType == TYPE_LIST_ALL_ANCIENT || pageType == TYPE_LIST_ENCHANT_ANCIENT || pageType == TYPE_LIST_SELL_ANCIENT)
        {
			int ancientCount = 0;
			if (PlayerInfo.GetInstance().ancientDataDic != null && PlayerInfo.GetInstance().ancientDataDic.dic != null)
			{
				foreach (string key in PlayerInfo.GetInstance().ancientDataDic.dic.Keys)
				{
					string id = key;

					// skip equipped ones
					if ((GAME_DATA.equippedAncients.ContainsKey("R") && GAME_DATA.equippedAncients["R"] == id) || (GAME_DATA.equippedAncients.ContainsKey("M") && GAME_DATA.equippedAncients["M"] == id))
					{
						continue;
					}

					if (pageType == TYPE_LIST_ENCHANT_ANCIENT)
					{
						if (popupAncientEnchant.orgAncient == id) continue;
						if (PlayerInfo.GetInstance().ancientDataDic.dic[id].m_grade != PlayerInfo.GetInstance().ancientDataDic.dic[popupAncientEnchant.orgAncient].m_grade) continue;
					}

					RelicForList rsdata = new RelicForList(id, PlayerInfo.GetInstance().ancientDataDic.dic[id]);
					list.Add(rsdata);
				}
				ancientCount = PlayerInfo.GetInstance().ancientDataDic.dic.Count;
			}
			
			lblTotalNumRuneStoneAcc.text = string.Format(TextDatas.ANCIENT_TOTALNUM, ancientCount);
		}

		// Comparing g1 to g0 gives descending order: higher grade first, then higher type, then
		// higher sort_exp. For example, grades 3 and 5 sort as 5 then 3.
		if (pageType == TYPE_LIST_ALL_MAGIC || pageType == TYPE_LIST_SELL_MAGIC || pageType == TYPE_LIST_ALL_ANCIENT || pageType == TYPE_LIST_SELL_ANCIENT) {
			list.Sort (delegate(RelicForList g0, RelicForList g1) {
				// 첫번째 정렬 기준 : 등급
				if (g1.grade == g0.grade)
				{
					// 두번째 정렬 기준 : type
					if (g1.type == g0.type)
					{
						return g1.sort_exp.CompareTo(g0.sort_exp);
					}
					
					return g1.type.CompareTo(g0.type);
				}
				return g1.grade.CompareTo(g0.grade);
			});
		}
		else if(pageType == TYPE_LIST_ENCHANT || pageType == TYPE_LIST_ENCHANT_MAGIC || pageType == TYPE_LIST_ENCHANT_ANCIENT)
        {
			
			// The negated comparisons give ascending order: lowest grade first, then lowest
			// sort_exp, with ties broken by descending type. A grade 1 material therefore comes
			// before a grade 2 one.
			list.Sort (delegate(RelicForList g0, RelicForList g1) {
				// 첫번째 정렬 기준 : 등급
				if (g1.grade == g0.grade)
				{
					// 두번째 정렬 기준 : sort exp
					if (g1.sort_exp == g0.sort_exp)
					{
						return g1.type.CompareTo(g0.type);
					}
					
					return -g1.sort_exp.CompareTo(g0.sort_exp);
				}
				return -g1.grade.CompareTo(g0.grade);
			});
		}
		else if(pageType == TYPE_LIST_ALL_FOSSIL)
		{
			// Fossils are ordered by ascending AlignIdx from the player's fossil data, not by
			// grade.
			list.Sort (delegate(RelicForList g0, RelicForList g1) {				
				return PlayerInfo.GetInstance().fossilDataDic.AlignIdx(g0.id).CompareTo(PlayerInfo.GetInstance ().fossilDataDic.AlignIdx(g1.id));
			});
		}
		else
        {
			// Covers the rune stone and accessory browse and sell pages and any other type not
			// matched above. After the equipped check, the order is descending grade, then
			// descending sort_exp, then descending type.
			list.Sort (delegate(RelicForList g0, RelicForList g1) {
				// 첫번째 정렬 기준 : 장착하고 있는 항목
                if (GAME_DATA.equippedRunes != null)
                {
                    if (GAME_DATA.equippedRunes["M"] == g1.id)
                    {
                        return 0;
                    }
                    else if (GAME_DATA.equippedRunes["M"] == g0.id)
                    {
                        return -1;
                    }
                    else if (GAME_DATA.equippedRunes["R"] == g1.id)
                    {
                        return 0;
                    }
                    else if (GAME_DATA.equippedRunes["R"] == g0.id)
                    {
                        return -1;
                    }
                }

                // 두번째 정렬 기준 : 등급
				if (g1.grade == g0.grade)
				{
					// 세번째 정렬 기준 : sort exp
					if (g1.sort_exp == g0.sort_exp)
					{
						return g1.type.CompareTo(g0.type);
					}
					
					return g1.sort_exp.CompareTo(g0.sort_exp);
				}
				return g1.grade.CompareTo(g0.grade);
			});
		}

        // Items before startIndex are skipped, and nowIndex counts positions on the page. For
        // example, with 32 items, startIndex 15 and max_count 15, items 15 to 29 fill positions 0
        // to 14, and item 30 reaches position 15, which sets isExistNextPage. With startIndex 30
        // only items 30 and 31 are placed and no next page is flagged.
        bool isExistNextPage = false;
        int nowIndex = -1;
        for (int i = 0; i < list.Count; i++)
        {
            if (startIndex > i)
            {
                continue;
            }
            nowIndex++;
            
            if (nowIndex >= max_count)
            {
                isExistNextPage = true;
                break;
            }
            
            int row, col;
            
            // The pool grows one clone of slots[0] at a time, placed under the same parent, with a
            // 0.01 second wait before each clone.
            if (slots.Count <= nowIndex)
            {
                yield return new WaitForSeconds(0.01f);
                
                
                RuneStoneSlot tmpSlot = (RuneStoneSlot)Instantiate(slots[0]);
                tmpSlot.gameObject.transform.parent = slots[0].gameObject.transform.parent;
                
                slots.Add(tmpSlot.GetComponent<RuneStoneSlot>());
            }
            
            // Example: position 7 with 4 columns gives row 1, column 3, and the slot is placed at
            // x = 103 + 3 * 102 = 409, y = 232 - 109 = 123.
            row = nowIndex / max_width;
            col = nowIndex % max_width;
            
            slots[nowIndex].gameObject.SetActive(true);
			// The rune enchant grid always uses 5 columns and a different origin (13, 222) instead
			// of (103, 232).
			if(pageType == TYPE_LIST_ENCHANT){
				row = nowIndex / 5;
				col = nowIndex % 5;
				slots[nowIndex].gameObject.transform.localPosition = new Vector3(13f + col * 102f, 222f - row * 109f, -10f);
			}
			else
				slots[nowIndex].gameObject.transform.localPosition = new Vector3(103f + col * 102f, 232f - row * 109f, -10f);
            slots[nowIndex].SetData(list[i].id, pageType);
            
            // The new marker shows when the id is in GAME_DATA.relicNewList; OnBtnClose clears
            // that list when the popup is closed from a browse tab.
            if (slots[nowIndex].spNew != null)
            {
                if (GAME_DATA.relicNewList.IndexOf(list[i].id) != -1)
                {
                    slots[nowIndex].spNew.gameObject.SetActive(true);
                }
                else
                {
                    slots[nowIndex].spNew.gameObject.SetActive(false);
                }
            }
            
            // A check panel marks rune stones already chosen as enchant material, or items
            // selected in the sell popup. Only this code turns the panel on.
            if ((pageType == TYPE_LIST_ENCHANT && popupRuneStoneEnchant.IsCheckEnchantMaterial(list[i].id)) ||
				((pageType == TYPE_LIST_SELL_RUNESTONE || 
                  pageType == TYPE_LIST_SELL_ACC ||
                  pageType == TYPE_LIST_SELL_MAGIC ||
                  pageType == TYPE_LIST_SELL_ANCIENT) && popupSellRelic.CheckSell(list[i].id)))
            {
                slots[nowIndex].pnlCheck.gameObject.SetActive(true);
            }
        }

        // Prev appears on any page after the first; Next appears only when the loop stopped with
        // items still left.
        if (startIndex > 0)
        {
            btnPrev.gameObject.SetActive(true);
        }
        else
        {
            btnPrev.gameObject.SetActive(false);
        }
        
        if (isExistNextPage)
        {
            btnNext.gameObject.SetActive(true);
        }
        else
        {
            btnNext.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Refreshes both money viewers, the magic powder label with comma grouping and both enchant
    /// popups. It then places the gold panel according to panelSubBackground, so callers must set
    /// that background first.
    /// </summary>
    public void RefreshMyMoneyAndGold()
    {
        moneyViewer.RefreshValues();

        goldViewer.RefreshValues();
		lblpowder.text = UIManager.GetCommaScore (GAME_DATA.magicPowder);

		popupMagicWeaponEnchant.Refresh ();
		popupAncientEnchant.Refresh ();

		if (panelSubBackground.activeSelf) {
			tranGold.localPosition = vec3_subgold;
		} else {
			tranGold.localPosition = vec3_maingold;
		}
    }

    
    /// <summary>
    /// The start is clamped at zero. For example, startIndex 10 with 12 per page would give -2 and
    /// becomes 0.
    /// </summary>
    private void OnPrevPage(GameObject go)
    {
        startIndex -= max_count;
        if (startIndex < 0)
        {
            startIndex = 0;
        }
        Refresh(pageType);
    }

    /// <summary>
    /// There is no upper bound here; the Next button is only visible while more items remain.
    /// </summary>
    private void OnNextPage(GameObject go)
    {
        startIndex += max_count;
        Refresh(pageType);
    }

    /// <summary>
    /// Opens the rune stone search popup through UIManager.
    /// </summary>
    private void OnGoExplore(GameObject go)
    {
		UIManager.GetInstance().popupFindRuneStone.Open();
    }

    /// <summary>
    /// Acts as a back button. Rune enchant and book return to the rune stone tab, magic and ancient
    /// enchant and every sell page return to their browse tab, and a browse tab clears the new
    /// markers and closes the popup. Paging always restarts at the first item.
    /// </summary>
    public void OnBtnClose(GameObject go)
    {
        popupSellRelic.gameObject.SetActive(false);
        popupRelicInfo.Close();
        startIndex = 0;
        switch (pageType)
        {
            case TYPE_LIST_ENCHANT:
            case TYPE_LIST_BOOK:

                popupRelicBook.gameObject.SetActive(false);
                Refresh(TYPE_LIST_ALL_RUNESTONE);
                break;
			case TYPE_LIST_ENCHANT_MAGIC :
				popupMagicWeaponEnchant.gameObject.SetActive(false);
				Refresh(TYPE_LIST_ALL_MAGIC);
				break;
			case TYPE_LIST_ENCHANT_ANCIENT :
				popupAncientEnchant.gameObject.SetActive(false);
				Refresh(TYPE_LIST_ALL_ANCIENT);
				break;
            case TYPE_LIST_SELL_RUNESTONE:
                Refresh(TYPE_LIST_ALL_RUNESTONE);
                break;
            case TYPE_LIST_SELL_ACC:
                Refresh(TYPE_LIST_ALL_ACC);
                break;
            case TYPE_LIST_SELL_MAGIC:
                Refresh(TYPE_LIST_ALL_MAGIC);
                break;
            case TYPE_LIST_SELL_ANCIENT:
                Refresh(TYPE_LIST_ALL_ANCIENT);
                break;
            default:
                GAME_DATA.relicNewList.Clear();
                Close();
                break;
        }
    }
    
    /// <summary>
    /// Switches to the book view without Refresh. It hides the list, checks the rune stone tab box
    /// and shows the sub-background before the gold refresh. Setting pageType to the book type
    /// makes the close button return to the rune stone tab.
    /// </summary>
    void OnClickRelicBook(GameObject go)
    {
        pageType = TYPE_LIST_BOOK;
        popupRuneStoneEnchant.Close();
        popupRelicInfo.Close();

        pnlRelicListAll.gameObject.SetActive(false);
        btnRuneStoneBagInfo.isChecked = true;
		sprTitleFont.spriteName = "title_font_relicbook";
		sprTitleFont.MakePixelPerfect ();
		popupRelicBook.Open();
		panelSubBackground.SetActive(true);
        
        RefreshMyMoneyAndGold();
    }

	/// <summary>
	/// Shop navigation is handled by UISystemPopup.
	/// </summary>
	void OnClickRelicBuy(GameObject go)
	{
		UISystemPopup.GetInstance ().OnGoRelicShop ();
	}
    
    /// <summary>
    /// Only forwards to the rune stone enchant popup.
    /// </summary>
    public void StartRefreshFromEnchant()
    {
        popupRuneStoneEnchant.RefreshAfterEnchant();
    }
    
    /// <summary>
    /// Opens the sell popup before Refresh, whose list marks selected items through CheckSell.
    /// startIndex is not reset here, so the list starts at the index already held.
    /// </summary>
    public void OpenSell(string sellType)
    {
        pageType = sellType;
        popupSellRelic.Open();
        Refresh(sellType);
    }
}
