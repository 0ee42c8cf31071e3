/*
 * Lists the player's rune stones, accessories, magic weapons or ancient items for the adventure
 * setup popup, eight at a time on a 4 by 2 grid with previous and next buttons. Open sets the page
 * type and page, Refresh rebuilds and sorts the item list and clamps the page, and
 * drawRuneStoneList fills the pooled slots for the current page and marks items that are already
 * set. The paging buttons only redraw and do not rebuild the list. Whether an item counts as set
 * is asked of advenSetting, either for the clans setup or for the adventure day shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRuneStoneListForAdventure : MonoBehaviour
{
	public UIPopupAdventureSetting advenSetting;
	public RuneStoneSlot slotPrefab;
	private RuneStoneSlot[] runeStoneSlots; 
	public UIButton btnPrev;
	public UIButton btnNext;

	private int _page;		// 현재 Offset 페이지 에 보여줄 슬롯 Index
	/// <summary>
	/// Index of the last page, or -1 when the list is empty; set by Refresh.
	/// </summary>
	private int _page_max;

	private const int maxSlotX = 4;
	private const int maxSlotY = 2;

	private const float _position_x = -100f;
	private const float _position_y = 14f;
	private const float _width = 140f;
	private const float _height = -176f;

	public UISprite[] spRuneStoneSlotBack;

	private UIPopupAdventureSetting.ePageListType m_pageType = UIPopupAdventureSetting.ePageListType.RUNESTONE;

	private List<RelicForList> listRuneStone = new List<RelicForList>();

	void Awake () {
		UIEventListener.Get(btnPrev.gameObject).onClick = OnBtnPrev;
		UIEventListener.Get(btnNext.gameObject).onClick = OnBtnNext;

		// Eight slots are made once, matching the 4 by 2 grid, and are reused for every page and
		// list type.
		runeStoneSlots = new RuneStoneSlot [8];

		for (int i = 0; i < 8; i++) {
			runeStoneSlots[i] = (RuneStoneSlot) Instantiate(slotPrefab);
			runeStoneSlots[i].transform.parent = transform;
		}
	}

	// 룬스톤 목록 호출, _isFirstPage는 페이지 초기화 여부(Default 값 true, false일 경우 기존 페이지 유지 및 데이터 갱신)
	public void Open(UIPopupAdventureSetting.ePageListType _pageType, bool isFirstPage = true){

		// Any other page type is logged and ignored, leaving the list and its visibility
		// unchanged.
		if( _pageType != UIPopupAdventureSetting.ePageListType.RUNESTONE &&
			_pageType != UIPopupAdventureSetting.ePageListType.ACCESSORY &&
			_pageType != UIPopupAdventureSetting.ePageListType.MAGICWEAPON &&
			_pageType != UIPopupAdventureSetting.ePageListType.ANCIENT )
		{
			Debug.Log( "Error!!! UIRuneStoneListForAdventure.Open(). _pageType = " + _pageType.ToString() );
			return;
		}

		this.gameObject.SetActive( true );

		m_pageType = _pageType;

		// With isFirstPage false the current page is kept, pulled back to the last page if the
		// list shrank.
		if( isFirstPage )
			_page = 0;

		Refresh();
	}

	public void Refresh() {
		setRuneStoneListInHave();
		// Pages hold eight items: 17 items give ceil(2.125) - 1 = 2, so pages 0 to 2, and 0 items
		// give -1, which the clamp below turns into page 0.
		_page_max = (int)(Mathf.Ceil ((float)listRuneStone.Count / 8) - 1f);
		if (_page > _page_max)
			_page = Mathf.Max (_page_max, 0);
		drawRuneStoneList();
	}

	// 가지고 있는 룬스톤을 갱신
	private void setRuneStoneListInHave(){
		// The list is rebuilt from scratch on each call, so items gone from the source
		// dictionaries disappear.
		listRuneStone.Clear();

		switch(m_pageType)
		{
			case UIPopupAdventureSetting.ePageListType.RUNESTONE:
				// Rune stones and accessories come from the game data tables, while magic weapons
				// and ancient items come from the player's own dictionaries; a null source leaves
				// the list empty.
				if (lormevex.GAME_DATA.runeStoneDatas != null) {
					foreach (string key in lormevex.GAME_DATA.runeStoneDatas.Keys) {
						RelicForList data = new RelicForList(key, lormevex.GAME_DATA.runeStoneDatas[key]);
						// Rune stones of type POWER or SUPER are left out of this list.
						if( data.runeStoneData.type == "POWER" || data.runeStoneData.type == "SUPER" )
							continue;
						listRuneStone.Add(data);
					}
				}
				break;

			case UIPopupAdventureSetting.ePageListType.ACCESSORY:
				if (lormevex.GAME_DATA.accessoryDatas != null) {
					foreach (string key in lormevex.GAME_DATA.accessoryDatas.Keys) {
						RelicForList data = new RelicForList(key, lormevex.GAME_DATA.accessoryDatas[key]);
						listRuneStone.Add(data);
					}
				}
				break;

			case UIPopupAdventureSetting.ePageListType.MAGICWEAPON:
				if (PlayerInfo.GetInstance().magicDataDic.dic != null) {
					foreach (string key in PlayerInfo.GetInstance().magicDataDic.dic.Keys) {
						RelicForList data = new RelicForList(key, PlayerInfo.GetInstance().magicDataDic.dic[key]);
						listRuneStone.Add(data);
					}
				}
				break;

			case UIPopupAdventureSetting.ePageListType.ANCIENT:
				if (PlayerInfo.GetInstance().ancientDataDic.dic != null) {
					foreach (string key in PlayerInfo.GetInstance().ancientDataDic.dic.Keys) {
						RelicForList data = new RelicForList(key, PlayerInfo.GetInstance().ancientDataDic.dic[key]);
						listRuneStone.Add(data);
					}
				}
				break;
		}

		// Sorts highest grade first; magic weapons and ancient items then sort by type,
		// descending, and all lists finally by sort_exp, highest first. Comparing g1 to g0 is what
		// makes each key descending.
		listRuneStone.Sort(delegate(RelicForList g0, RelicForList g1) {
			if( m_pageType == UIPopupAdventureSetting.ePageListType.MAGICWEAPON ||
				m_pageType == UIPopupAdventureSetting.ePageListType.ANCIENT ) {
				if (g1.grade == g0.grade) {
					if (g1.type == g0.type) {
						return g1.sort_exp.CompareTo(g0.sort_exp);
					}
					return g1.type.CompareTo(g0.type);
				}
				return g1.grade.CompareTo(g0.grade);
			}
			else
			{
				if (g1.grade == g0.grade) {
					return g1.sort_exp.CompareTo(g0.sort_exp);
				}
				return g1.grade.CompareTo(g0.grade);
			}
		} );
	}

	private void drawRuneStoneList(){
		string typeSoundareaTank = string.Empty;
		switch(m_pageType)
		{
			case UIPopupAdventureSetting.ePageListType.RUNESTONE:	typeSoundareaTank = "TYPE_LIST_ALL_RUNESTONE";	break;
			case UIPopupAdventureSetting.ePageListType.ACCESSORY:	typeSoundareaTank = "TYPE_LIST_ALL_ACC";		break;
			case UIPopupAdventureSetting.ePageListType.MAGICWEAPON:	typeSoundareaTank = "TYPE_LIST_ALL_MAGIC";		break;
			case UIPopupAdventureSetting.ePageListType.ANCIENT:		typeSoundareaTank = "TYPE_LIST_ALL_ANCIENT";	break;
			default:
				return;
		}

		// All backgrounds are hidden first and shown again only behind filled slots;
		// spRuneStoneSlotBack needs at least eight entries, since it is indexed by slot number
		// below.
		for(int i=0; i<spRuneStoneSlotBack.Length; i++)
			spRuneStoneSlotBack[i].gameObject.SetActive (false);

		// The day key is 1-based: settingDay 0 gives "DOW1".
		string typeSoundareaTankDay = "DOW" + (advenSetting.settingDay+1);

		bool isSetting = false;

		for (int i = 0; i < 8; i++) {
			// j is the list index for slot i on this page: page 2, slot 3 shows item 19.
			int j = i + _page*8;

			if(j<listRuneStone.Count){//데이타가 있는경우
				runeStoneSlots[i].gameObject.SetActive (true);
				// i%maxSlotX gives the column and i/maxSlotX the row.
				runeStoneSlots[i].transform.localPosition = new Vector3(_position_x + (i%maxSlotX) * _width, _position_y + (i/maxSlotX) * _height, 0f);
				runeStoneSlots[i].SetData (listRuneStone[j].id, typeSoundareaTank);

				// Block and adventure-setting sprites are always hidden here; the equip mark below
				// carries the set state.
				runeStoneSlots[i].spBlock.gameObject.SetActive (false);
				runeStoneSlots[i].spAdventureSetting.gameObject.SetActive (false);

				UIPopupAdventureSetting.SETTYPE type = advenSetting.GetSetType();
                // For the clans setup the check is against the current clans slots with codes AC,
                // WP or AG; otherwise it is against the chosen day, with RS for rune stones as
                // well.
                if (type == UIPopupAdventureSetting.SETTYPE.CLANS)
                {
                    switch (m_pageType)
                    {
                        case UIPopupAdventureSetting.ePageListType.ACCESSORY:
                            isSetting = advenSetting.IsClansCurrentSettingSlot("AC", listRuneStone[j].id);
                            break;
                        case UIPopupAdventureSetting.ePageListType.MAGICWEAPON:
                            isSetting = advenSetting.IsClansCurrentSettingSlot("WP", listRuneStone[j].id);
                            break;
                        case UIPopupAdventureSetting.ePageListType.ANCIENT:
                            isSetting = advenSetting.IsClansCurrentSettingSlot("AG", listRuneStone[j].id);
                            break;
					}
                }
                else
                {
                    switch (m_pageType)
                    {
                        case UIPopupAdventureSetting.ePageListType.RUNESTONE:
                            isSetting = advenSetting.IsAdventureSettingSlot(
                            "RS",
                            listRuneStone[j].id,
                            typeSoundareaTankDay);
                            break;
                        case UIPopupAdventureSetting.ePageListType.ACCESSORY:
                            isSetting = advenSetting.IsAdventureSettingSlot(
                            "AC",
                            listRuneStone[j].id,
                            typeSoundareaTankDay);
                            break;
                        case UIPopupAdventureSetting.ePageListType.MAGICWEAPON:
                            isSetting = advenSetting.IsAdventureSettingSlot(
                            "WP",
                            listRuneStone[j].id,
                            typeSoundareaTankDay);
                            break;
                        case UIPopupAdventureSetting.ePageListType.ANCIENT:
                            isSetting = advenSetting.IsAdventureSettingSlot(
                            "AG",
                            listRuneStone[j].id,
                            typeSoundareaTankDay);
                            break;
					}
				}
				runeStoneSlots[i].spAdventureEquip.gameObject.SetActive(isSetting);

				spRuneStoneSlotBack[i].gameObject.SetActive (true);
			}
			else{
				runeStoneSlots[i].gameObject.SetActive (false);
			}
		}

		// With one page or none both buttons hide; otherwise Prev hides on the first page and Next
		// on the last.
		if (_page_max <= 0) {
			btnPrev.gameObject.SetActive (false);
			btnNext.gameObject.SetActive (false);
		}else if(_page<=0){
			btnPrev.gameObject.SetActive (false);
			btnNext.gameObject.SetActive (true);
		}else if(_page == _page_max){
			btnPrev.gameObject.SetActive (true);
			btnNext.gameObject.SetActive (false);
		}else{
			btnPrev.gameObject.SetActive (true);
			btnNext.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Paging stays within 0 to _page_max and redraws from the list already built, without calling
	/// Refresh.
	/// </summary>
	private void OnBtnPrev(GameObject go) {
		if (0 < _page) {
			_page--;

			drawRuneStoneList();
		}
	}

	private void OnBtnNext(GameObject go) {
		if (_page < _page_max) {
			_page++;

			drawRuneStoneList();
		}
	}

	// Slot이 가지고있는 Data에 따라 UIPopupRelicInfo을 Open
	public void OnClickSlot(GameObject go){
		// Opens the detail popup for the clicked slot's relic id, mapping the current page type to
		// the matching UIPopupRelicInfo type.
		RuneStoneSlot rsSlot = go.GetComponent<RuneStoneSlot>();

		switch(m_pageType)
		{
			case UIPopupAdventureSetting.ePageListType.RUNESTONE:
				UIManager.GetInstance().popupAdventureSetting.detail.Open(rsSlot._relicId, UIPopupRelicInfo.TYPE.runestone);
				break;

			case UIPopupAdventureSetting.ePageListType.ACCESSORY:
				UIManager.GetInstance().popupAdventureSetting.detail.Open(rsSlot._relicId, UIPopupRelicInfo.TYPE.accessory);
				break;
			case UIPopupAdventureSetting.ePageListType.MAGICWEAPON:
				UIManager.GetInstance().popupAdventureSetting.detail.Open(rsSlot._relicId, UIPopupRelicInfo.TYPE.magic);
				break;
			case UIPopupAdventureSetting.ePageListType.ANCIENT:
				UIManager.GetInstance().popupAdventureSetting.detail.Open(rsSlot._relicId, UIPopupRelicInfo.TYPE.ancient);
				break;
		}
	}
}
