/*
 * Lists the player's characters as a paged grid of eight reusable slots for the adventure settings
 * popup. Refresh builds a filtered, sorted list, and drawCharCardList fills the slots for the
 * current page. It also marks characters that advenSetting reports as assigned and toggles the
 * page buttons. Clicking a slot opens the detail view for that character.
 */
using UnityEngine;
using System.Collections;

public class UICharListForAdventure : MonoBehaviour {
	private const int maxSlotX = 4;
	private const int maxSlotY = 2;
	
	private const float _position_x = -52f;
	private const float _position_y = 23f;
	private const float _width = 140f;
	private const float _height = -173f;

	public UIPopupAdventureSetting advenSetting;
	
	public CharSlot		slotPrefab;
	private CharSlot[]	charslots;
	
	public UIButton		btnPrev;
	public UIButton		btnNext;
	
	private int			_page;
	private int			_page_max;
	
	void Awake()
	{
		
		UIEventListener.Get(btnPrev.gameObject).onClick = OnBtnPrev;
		UIEventListener.Get(btnNext.gameObject).onClick = OnBtnNext;
		
		// Eight slots are created once and reused for every page; only their data and visibility
		// change.
		charslots = new CharSlot[8];
		
		for( int i = 0; i < 8; ++i ){
			charslots[i] = (CharSlot)Instantiate( slotPrefab );
			charslots[i].transform.parent = transform;
			
			UIEventListener.Get(charslots[i].gameObject).onClick = OnClickSlot;
		}
	}
	
	System.Collections.Generic.List<CharacterData> listChar = new System.Collections.Generic.List<CharacterData>();
	
	/// <summary>
	/// Passing false keeps the current page, for example when reopening after an edit.
	/// </summary>
	public void Open( bool isFirstPage = true )
	{
		gameObject.SetActive( true );
		
		if( isFirstPage )
			_page = 0;
		
		Refresh();
	}
	
	public void Refresh()
	{
		setCharListInHaveCard();
		
		drawCharCardList();
	}
	
	void setCharListInHaveCard()
	{
		listChar.Clear();
		
		foreach(string key in CharacterAbillityDatasDic.Instance.list.Keys)
		{
			// Type values are parsed as integers, and any type above 90 is left out of the list.
			int type = System.Int32.Parse(CharacterAbillityDatasDic.Instance.list[key].type);
			
			bool isAttrCardMax = (90 < type) ? true : false;
			
			if(isAttrCardMax)
				continue;
			
			listChar.Add(CharacterAbillityDatasDic.Instance.list[key]);
		}
		
		System.Collections.Generic.IComparer<CharacterData> comparer = new myReverserGradeClass();
		
		// Sorted with myReverserGradeClass, so page contents follow that comparer's order.
		listChar.Sort(comparer);
	}
	
	
	void drawCharCardList()
	{
		// Day keys are one-based: settingDay 0 gives "DOW1".
		string selDate = "DOW" + (advenSetting.settingDay+1);
		bool isAdvenChar = false;
		
		for( int i = 0; i < 8; ++i )
		{
			// Page 1 slot 3 shows list entry 11.
			int dataIndex = i + ( _page * 8 );
			
			if( dataIndex < listChar.Count )
			{
				charslots[i].gameObject.SetActive( true );

				// Four columns and two rows: slot 5 is column 1, row 1, so (-52+140, 23-173) =
				// (88, -150).
				charslots[i].transform.localPosition = new Vector3( _position_x + ( (i%4) * _width ),
				                                                   _position_y + ( (i/4) * _height ),
				                                                   0 );

				charslots[i].transform.localScale = new Vector3(0.8f,0.8f,1f);

				charslots[i].setData(listChar[dataIndex], true);
				charslots[i].select.gameObject.SetActive(false);
				charslots[i].spBlock.gameObject.SetActive(false);
				charslots[i].spAdventureSetting.gameObject.SetActive(false);


				// Clan setups are checked against the current clan slot; other setups are checked
				// against the selected day.
				UIPopupAdventureSetting.SETTYPE advSetType = advenSetting.GetSetType();
				
				if(advSetType == UIPopupAdventureSetting.SETTYPE.CLANS)
				{

					isAdvenChar = advenSetting.IsClansCurrentSettingSlot("C", listChar[dataIndex].id);
					
				}
				else
				{
					isAdvenChar = advenSetting.IsAdventureSettingSlot("C", listChar[dataIndex].id, selDate);
				}




				charslots[i].spAdventureEquip.transform.localScale = new Vector3(61f,44f,1f);
								
				//체크표시
				if (charslots[i].spAdventureEquip != null) {
					charslots[i].spAdventureEquip.gameObject.SetActive(isAdvenChar);
				}
			}
			else
				charslots[i].gameObject.SetActive( false );
		}
		
		// Last valid page index: 17 characters give ceil(2.125) - 1 = 2; an empty list gives -1,
		// which hides both buttons.
		_page_max = Mathf.CeilToInt( ( float )listChar.Count / 8f ) - 1;
		
		if( _page_max <= 0 ){
			btnPrev.gameObject.SetActive( false );
			btnNext.gameObject.SetActive( false );
		}else{
			if( _page <= 0 ){
				btnPrev.gameObject.SetActive( false );
				btnNext.gameObject.SetActive( true );
			}else if( _page == _page_max ){
				btnPrev.gameObject.SetActive( true );
				btnNext.gameObject.SetActive( false );
			}else{
				btnPrev.gameObject.SetActive( true );
				btnNext.gameObject.SetActive( true );
			}
		}
	}
	
	void OnBtnPrev( GameObject go )
	{
		// Page bounds are enforced here and in OnBtnNext, besides the button visibility.
		if( 0 < _page )
		{
			--_page;
			drawCharCardList();
		}
	}
	
	void OnBtnNext( GameObject go )
	{
		if( _page < _page_max )
		{
			++_page;
			drawCharCardList();
		}
	}
	
	void OnEquipAdventure( GameObject go )
	{
		CharSlot data = go.GetComponent<CharSlot>();
		

	}
	
	public void OnClickSlot( GameObject go )
	{
		CharSlot data = go.GetComponent<CharSlot>();


		setCharDetailInfo( data.cd );
	}
	
	void setCharDetailInfo( CharacterData cd )
	{
		UIManager.GetInstance().popupAdventureSetting.detail.Open( cd );
	}
}
