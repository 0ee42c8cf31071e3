/*
 * Shows the player's pets in an eight-slot paged list for adventure setup, sky pets in the upper
 * slots and earth pets in the lower. Awake wires the four paging buttons and creates the slots
 * once, and they are reused for every page. Open or Refresh rebuilds both lists from PlayerInfo,
 * works out the last page of each and redraws. drawPetList places each filled slot, marks the pet
 * the adventure popup has selected, and sets which paging buttons show. The page buttons only move
 * a page index and redraw, without rereading pet data.
 */
using UnityEngine;

/// <summary>
/// Sky and earth pets, four per page each; slots 0-3 are sky, 4-7 earth.
/// </summary>
public class UIPetListForAdventure : MonoBehaviour {
	/// <summary>
	/// Slots are laid out as maxSlotX columns; each loop's i stays below 4, so i/maxSlotX is always
	/// 0 and _height never moves a slot, leaving each kind in one row.
	/// </summary>
	private const int maxSlotX = 4;
	private const int maxSlotY = 2;
	
	/// <summary>
	/// Slot i sits at x = -49 + i * 140, so slot 2 lands at 231.
	/// </summary>
	private const float _position_x = -49f;
	private const float _position_Sky_y = 35f;
	private const float _position_Earth_y = -140f;
	private const float _width = 140f;
	private const float _height = -163f;

	public UIPopupAdventureSetting advenSetting;

	public PetSlot		slotPrefab;

	private PetSlot[]	petSlots;

	private System.Collections.Generic.List<PetData> listSky;
	private System.Collections.Generic.List<PetData> listEarth;
	
	public UIButton		btnPrevPageSky;
	public UIButton		btnNextPageSky;
	
	public UIButton		btnPrevPageEarth;
	public UIButton		btnNextPageEarth;

	public UISprite[] spPetSlotBack;


	private int			_page_Sky;
	private int			_page_Earth;
	private int			_page_max_Sky;
	private int			_page_max_Earth;
	
	void Awake()
	{
		UIEventListener.Get(btnPrevPageSky.gameObject).onClick = OnBtnPrevSky;
		UIEventListener.Get(btnNextPageSky.gameObject).onClick = OnBtnNextSky;

		UIEventListener.Get(btnPrevPageEarth.gameObject).onClick = OnBtnPrevEarth;
		UIEventListener.Get(btnNextPageEarth.gameObject).onClick = OnBtnNextEarth;
		
		listSky = new System.Collections.Generic.List<PetData>();
		listEarth = new System.Collections.Generic.List<PetData>();
		
		petSlots = new PetSlot[8];
		
		for( int i = 0; i < 8; ++i )
		{
			// The eight clones are parented here and stay alive; pages only switch them on and off
			// and refill them.
			petSlots[i] = (PetSlot)Instantiate( slotPrefab );
			petSlots[i].transform.parent = transform;
		}
	}
	
	public void Open( bool isFirstPage = true )
	{
		gameObject.SetActive( true );
		
		// Passing false keeps both current pages, so a refresh after a change stays where the
		// player was.
		if( isFirstPage )
			_page_Sky = 0;

		if( isFirstPage )
			_page_Earth = 0;
		
		Refresh( isFirstPage );
	}
	
	public void Refresh( bool isFirstPage = true )
	{
		// Must run before drawing, because the page maxima and lists it fills drive drawPetList.
		setPetListInHave( isFirstPage );
		
		drawPetList();
	}
	
	void setPetListInHave( bool isFirstPage = true )
	{
		listSky.Clear();
		listEarth.Clear();

		if( isFirstPage )
			_page_Sky = 0;

		if( isFirstPage )
			_page_Earth = 0;
		
		// Both lists start empty each call and take pets in the order of the player's pet list.
		foreach( PetData pd in PlayerInfo.GetInstance().petDatasDic.list)
		{
			// Pets of type "T" are never listed.
			if( pd.type == "T" )
				continue;
			
			if( pd.isSky == true ) 
			{
				listSky.Add( pd );
			}
			else
			{
				listEarth.Add( pd );
			}
		}
		
		// 9 sky pets give ceil(9/4) - 1 = 2, so pages 0 to 2.
		_page_max_Sky = Mathf.CeilToInt( ( float )listSky.Count / 4f ) - 1;
		// With no earth pets this gives ceil(0) - 1 = -1, so Next can never advance and the
		// buttons stay hidden.
		_page_max_Earth = Mathf.CeilToInt( ( float )listEarth.Count / 4f ) - 1;
	}
	
	void drawPetList()
	{
		for( int i = 0 ; i < spPetSlotBack.Length ; ++i )
			spPetSlotBack[i].gameObject.SetActive (false);

		//하늘펫
		for( int i = 0; i < 4; ++i )
		{
			// On page 1, slot 2 reads entry 6 of the sky list.
			int dataIndex = i + ( _page_Sky * 4 );

			if( dataIndex < listSky.Count )
			{
				petSlots[i].gameObject.SetActive( true );

				petSlots[i].gameObject.transform.localPosition = new Vector3( _position_x + ( (i%maxSlotX) * _width ),
				                                                              _position_Sky_y + ( (i/maxSlotX) * _height ),
				                                                              0 );

				petSlots[i].SetSlotData( listSky[dataIndex] );

				// spPetSlotBack must hold at least eight entries to match the slots.
				spPetSlotBack[i].gameObject.SetActive (true);

				// The adventure-setting marker is always off for listed pets.
				petSlots[i].spAdventureSetting.gameObject.SetActive (false);
								
				// Sky slots are checked against selectPetData1 and earth slots against
				// selectPetData2, so each row marks its own chosen pet.
				if(UIManager.GetInstance().popupAdventureSetting.selectPetData1 == listSky[dataIndex].petID)
				{
					petSlots[i].spAdventureEquip.gameObject.SetActive(true);
				}
				else
				{
					petSlots[i].spAdventureEquip.gameObject.SetActive(false);
				}
			}
			else
				petSlots[i].gameObject.SetActive( false );
		}
		
		//땅펫
		for( int i = 0; i < 4; ++i )
		{
			int dataIndex = i + ( _page_Earth * 4 );
			
			if( dataIndex < listEarth.Count )
			{


				petSlots[i + 4].gameObject.SetActive( true );

				petSlots[i + 4].gameObject.transform.localPosition = new Vector3( _position_x + ( (i%maxSlotX) * _width ),
				                                                              _position_Earth_y + ( (i/maxSlotX) * _height ),
				                                                              0 );
				
				petSlots[i + 4].SetSlotData( listEarth[dataIndex] );

				spPetSlotBack[i+4].gameObject.SetActive (true);

				petSlots[i + 4].spAdventureSetting.gameObject.SetActive (false);

				if(UIManager.GetInstance().popupAdventureSetting.selectPetData2 == listEarth[dataIndex].petID)
				{
					petSlots[i + 4].spAdventureEquip.gameObject.SetActive(true);
				}
				else
				{
					petSlots[i + 4].spAdventureEquip.gameObject.SetActive(false);
				}
			}
			else{
				petSlots[i + 4].gameObject.SetActive( false );
			}
		}

		// Fewer than 4 pets means a single page, so paging buttons are hidden.
		if( _page_max_Sky == 0 || listSky.Count < 4 )
		{
			btnPrevPageSky.gameObject.SetActive( false );
			btnNextPageSky.gameObject.SetActive( false );
		}
		else
		{
			// The first page shows only Next, the last only Prev, and any middle page both.
			if( _page_Sky == 0 )
			{
				btnPrevPageSky.gameObject.SetActive( false );
				btnNextPageSky.gameObject.SetActive( true );
			}
			else if( _page_Sky == _page_max_Sky )
			{
				btnPrevPageSky.gameObject.SetActive( true );
				btnNextPageSky.gameObject.SetActive( false );
			}
			else
			{
				btnPrevPageSky.gameObject.SetActive( true );
				btnNextPageSky.gameObject.SetActive( true );
			}
		}
		
		if( _page_max_Earth == 0 || listEarth.Count < 4 )
		{
			btnPrevPageEarth.gameObject.SetActive( false );
			btnNextPageEarth.gameObject.SetActive( false );
		}
		else
		{
			if( _page_Earth == 0 )
			{
				btnPrevPageEarth.gameObject.SetActive( false );
				btnNextPageEarth.gameObject.SetActive( true );
			}
			else if( _page_Earth == _page_max_Earth )
			{
				btnPrevPageEarth.gameObject.SetActive( true );
				btnNextPageEarth.gameObject.SetActive( false );
			}
			else
			{
				btnPrevPageEarth.gameObject.SetActive( true );
				btnNextPageEarth.gameObject.SetActive( true );
			}
		}
	}
	
	void OnBtnPrevSky( GameObject go )
	{
		// The bound checks keep the page within 0 to its maximum, so a click at either end changes
		// nothing.
		if( 0 < _page_Sky )
		{
			--_page_Sky;
			drawPetList();
		}
	}
	
	void OnBtnNextSky( GameObject go )
	{
		if( _page_Sky < _page_max_Sky )
		{
			++_page_Sky;
			drawPetList();
		}
	}
	
	void OnBtnPrevEarth( GameObject go )
	{
		if( 0 < _page_Earth )
		{
			--_page_Earth;
			drawPetList();
		}
	}
	
	void OnBtnNextEarth( GameObject go )
	{
		if( _page_Earth < _page_max_Earth )
		{
			++_page_Earth;
			drawPetList();
		}
	}
	
	public void setPetDetailInfo( string petCode_p )
	{
		// A null or empty code does nothing; otherwise the pet is looked up by code and opened in
		// the popup's detail view.
		if( string.IsNullOrEmpty( petCode_p ) )
			return;
		
		PetData data = PlayerInfo.GetInstance().GetPetData( petCode_p );
		
		UIManager.GetInstance().popupAdventureSetting.detail.Open( data );
	}
}
