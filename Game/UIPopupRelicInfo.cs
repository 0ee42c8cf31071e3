/*
 * Shows one relic (runestone, accessory, fossil, magic weapon or ancient weapon) in an NGUI popup
 * and runs its equip, take-off, enchant, sell, decompose and bless actions. A caller either passes
 * an item code to Open, which loads the owned item, or passes the data object to a typed Open
 * overload, which sets NONE as the code and shows a preview. Open resets the shared button layout,
 * runs the type-specific Open method to choose which buttons show, then calls Refresh to fill the
 * name, description and bless rows. The button handlers read the same target fields and send
 * requests through NetworkManager or hand off to the relic bag popup, usually closing this one
 * afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using lormevex;

public class UIPopupRelicInfo : MonoBehaviour {
	
	/// <summary>
	/// Code value that marks a preview with no owned item behind it; the typed Open overloads pass
	/// it, and every view method checks for it.
	/// </summary>
	public const string NONE = "none";

	/// <summary>
	/// When true, OnBtnBless returns before sending any bless request, so bless rows can be shown
	/// but not acted on.
	/// </summary>
	public bool isShop = false;
	public enum TYPE { runestone, accessory, fossil, magic, ancient };
	/// <summary>
	/// Set by Open and read by Refresh, the enchant, equip, take-off and sell handlers to pick the
	/// branch for this relic kind.
	/// </summary>
	TYPE m_type;

	public UIButton			btnClose;
	
	public UIButton			btnTakeOff;
	public UIButton			btnEquipMain;
	public UIButton			btnEquipRelay;
	
	public UIButton			btnEnchantRunestone;
	public UIButton			btnDecomposeAcc;
	public UIButton			btnSell;
	
	public UISprite			spEnchant;
	public UISprite			spEnchantNoti;
	
	public RuneStoneSlot	runeStone;
	
	public UISlider			barRuneStoneExp;
	public UISlider			barFossilLevel;
	
	public UILabel			lblRuneStoneInfo;
	public UILabel 			lblRuneStoneName;
	public UILabel			lblRuneStoneExp;

	/// <summary>
	/// Cleared to null on each Open.
	/// </summary>
	public string			DecomposeAccName;	// 각성용

	/// <summary>
	/// Character code picked for a runestone equip; Open clears it, and Close sends an equip
	/// request only when it holds a non-empty value.
	/// </summary>
	string		_readySelectChar = null;
	int			startIndex = 0;

	public List<CharacterSlot> charSlots = new List<CharacterSlot>();
	public List<UIButton> charBtns = new List<UIButton>();
	public List<GameObject> equips = new List<GameObject>();
	
	/// <summary>
	/// Owned item code, NONE for a preview, or null once OnTakeOff has run.
	/// </summary>
	string			_targetCode = null;
	P_RuneStoneData		_targetRuneStoneData = null;
	AccessoryData		_targetAccessoryData;
	P_FossilData		_targetFossilData;
	MagicData			_targetMagicData;

	/// <summary>
	/// Type string passed to a typed Open overload; preview views build their icon, fossil name and
	/// accessory code from it.
	/// </summary>
	string		typeRelic;   // 팝업인펙소에서 각성소 받기용
	
	/// <summary>
	/// Awake-time positions of the enchant button (first) and the sell button (second), reused by
	/// Open to place those two buttons.
	/// </summary>
	private Vector3 vButton1Pos;    // 위치 변경할때 원래 자리 저장해 놓기
	private Vector3 vButton2Pos;
	
	/// <summary>
	/// Bless row parts, indexed 0 to 2; Refresh and setBlessButton touch indexes 0 to 2 of
	/// btnMagic, objMagic, sprIconMagic, sprMagic and lblMagic, so each of those needs at least
	/// three entries.
	/// </summary>
	public GameObject[]		objMagic;
	public UIButton[]		btnMagic;
	public UISprite[]		sprMagicAbility;
	public UISprite[]		sprIconMagic;
	public UISprite[]		sprMagic;
	public UILabel[]		lblMagic;
	public UILabel[]		lblMagicNone;
	
	/// <summary>
	/// Sub-popups used by the bless rows; OnBtnBless opens blessChange and writes the current bless
	/// into blessSelect.
	/// </summary>
	public UIPopupBlessEffect		blessEffect;
	public UIPopupSelectBless		blessSelect;
	public UIPopupChangeBless		blessChange;	

	int perkIndex = 0;

	public ParticleSystem particle;

	void Awake()
	{
		// Captured before any Open call moves the buttons, so these stay the layout's starting
		// positions.
		vButton1Pos = btnEnchantRunestone.transform.position;
		vButton2Pos = btnSell.transform.position;
		
		// Both bless sub-popups start closed and the bless effect hidden, so none shows over the
		// first Open.
		blessSelect.Close(null);
		blessChange.OnClickClose(null);

		blessEffect.gameObject.SetActive(false);
	}

	// Use this for initialization
	void Start () {
	
		lblRuneStoneInfo.lineWidth = 400;

		// Removing each handler before adding it keeps one subscription per handler, so a click
		// never runs the same handler twice.
		UIEventListener.Get(btnClose.gameObject).onClick -= OnClose;
		UIEventListener.Get(btnClose.gameObject).onClick += OnClose;

		UIEventListener.Get(btnTakeOff.gameObject).onClick -= OnTakeOff;
		UIEventListener.Get(btnTakeOff.gameObject).onClick += OnTakeOff;

		UIEventListener.Get(btnEquipMain.gameObject).onClick -= OnEquipMain;
		UIEventListener.Get(btnEquipMain.gameObject).onClick += OnEquipMain;

		UIEventListener.Get(btnEquipRelay.gameObject).onClick -= OnEquipRelay;
		UIEventListener.Get(btnEquipRelay.gameObject).onClick += OnEquipRelay;

		UIEventListener.Get(btnEnchantRunestone.gameObject).onClick -= OnEnchantRuneStone;
		UIEventListener.Get(btnEnchantRunestone.gameObject).onClick += OnEnchantRuneStone;

		UIEventListener.Get(btnDecomposeAcc.gameObject).onClick -= OnClickDecomposeAcc;
		UIEventListener.Get(btnDecomposeAcc.gameObject).onClick += OnClickDecomposeAcc;

		UIEventListener.Get(btnSell.gameObject).onClick -= OnClickSellRuneStone;
		UIEventListener.Get(btnSell.gameObject).onClick += OnClickSellRuneStone;

		// All bless buttons share OnBtnBless, which tells the rows apart by the button's
		// GameObject name.
		for(int i = 0; i < btnMagic.Length; ++i)
		{
			UIEventListener.Get(btnMagic[i].gameObject).onClick -= OnBtnBless;
			UIEventListener.Get(btnMagic[i].gameObject).onClick += OnBtnBless;
		}

	}
	
	// 악세서리
	public void Open( AccessoryData data, string type)
	{
		// The data is stored before the shared Open runs because the NONE code path has no
		// dictionary to load from; OpenAccessory and Refresh read this object directly.
		_targetAccessoryData = data;
		typeRelic = type;
		Open(NONE, TYPE.accessory);
	}
	
	// 룬스톤
	public void Open( P_RuneStoneData data, string type)
	{
		_targetRuneStoneData = data;
		typeRelic = type;
		Open(NONE, TYPE.runestone);
	}
	
	// 화석
	public void Open ( P_FossilData data, string type)
	{
		_targetFossilData = data;
		typeRelic = type;
		Open(NONE, TYPE.fossil);
	}
	
	// 마법무기
	public void Open ( MagicData data, string type)
	{
		_targetMagicData = data;
		typeRelic = type;
		Open(NONE, TYPE.magic);
	}
	
	// 고대병기
	public void OpenAncientBook ( MagicData data, string type)
	{
		_targetMagicData = data;
		typeRelic = type;
		Open(NONE, TYPE.ancient);
	}
	
	/// <summary>
	/// isBuy hides every action button and disables the first bless button, and isSND controls
	/// whether the buy sound plays with it.
	/// </summary>
	public void Open(string code, TYPE type = TYPE.runestone, bool isBuy = false, bool isSND = true)
	{
		m_type = type;
		_targetCode = code;
		
		_readySelectChar = null;
		
		DecomposeAccName = null;

		// Activating the GameObject before the view methods run lets them switch child objects
		// freely; a type method that fails its lookup calls Close and hides it again.
		this.gameObject.SetActive(true);
		

		startIndex = 0;

		particle.Stop();

		///////////////////////////////////////////////////////
		
		btnSell.transform.position = vButton1Pos;
		// Open places the sell button at the enchant button's Awake position and the enchant
		// button at the sell button's Awake position.
		btnEnchantRunestone.transform.position = vButton2Pos;
		
		barFossilLevel.gameObject.SetActive(false);

		spEnchantNoti.gameObject.SetActive(false);
		spEnchant.spriteName = "btn_runestone_powerup2";
		
		btnMagic[0].isEnabled = true;
		
		// m_type holds one value, so exactly one of these type methods runs.
		if (m_type == TYPE.runestone) 		OpenRuneStone();
		if (m_type == TYPE.accessory) 		OpenAccessory();
		if (m_type == TYPE.fossil) 			OpneFossil();
		if (m_type == TYPE.magic) 			OpenMagic();
		if (m_type == TYPE.ancient) 		OpenAncient();

		// Runs after the type method so the hidden buttons override whatever that method turned
		// on.
		if (isBuy)
		{
			if (isSND)
			{
				SoundManager.GetInstance().missionSuccess.PlaySound();
			}
			
			btnDecomposeAcc.gameObject.SetActive(false);
			btnTakeOff.gameObject.SetActive(false);
			btnEquipMain.gameObject.SetActive(false);
			btnEquipRelay.gameObject.SetActive(false);	
			btnEnchantRunestone.gameObject.SetActive(false);
			btnDecomposeAcc.gameObject.SetActive(false);
			btnSell.gameObject.SetActive(false);

			btnMagic[0].isEnabled = false;
		}

		// Refresh fills text and bless rows but never touches the action buttons, so the NONE
		// block below still has the last word on them.
		Refresh();
		
		// A preview keeps only the close button usable, whatever the type method showed.
		if (_targetCode == NONE)
		{
			btnTakeOff.gameObject.SetActive(false);
			btnEquipMain.gameObject.SetActive(false);
			btnEquipRelay.gameObject.SetActive(false);
			btnDecomposeAcc.gameObject.SetActive(false);
			btnEnchantRunestone.gameObject.SetActive(false);
			btnSell.gameObject.SetActive(false);
			
			spEnchantNoti.gameObject.SetActive(false);
		}
	}

	private void OpenRuneStone()
	{
		// Only an owned code is looked up; for NONE the runestone object handed to the typed Open
		// overload stays in place.
		if (_targetCode != NONE && _targetCode != string.Empty)
		{
			_targetRuneStoneData = GAME_DATA.runeStoneDatas[_targetCode];
			runeStone.SetData(_targetCode, "TYPE_LIST_ALL_RUNESTONE");
		}

		// Preview ends here, so no equip, exp or enchant state is set up for it.
		if (_targetCode == NONE)
		{
			runeStone.SetDataOnlyIconByType (typeRelic, "TYPE_LIST_ALL_RUNESTONE");
			
			if (runeStone.spAdventureSetting != null) runeStone.spAdventureSetting.gameObject.SetActive(false);
			return;
		}

		
		//액세사리 미착용에서는 판매 보여주기 수정
		btnDecomposeAcc.gameObject.SetActive( false );
		// Sell starts visible for every owned runestone and is hidden below only when the stone
		// sits in an equip slot.
		btnSell.gameObject.SetActive( true );
		
		// SUPER and POWER stones get no exp bar and cannot be equipped or enchanted here, leaving
		// sell as the only action.
		if ( _targetRuneStoneData.type == "SUPER" || _targetRuneStoneData.type == "POWER" )
		{
			barRuneStoneExp.gameObject.SetActive( false );
			lblRuneStoneExp.gameObject.SetActive( false );
			
			btnTakeOff.gameObject.SetActive( false );
			btnEquipMain.gameObject.SetActive( false );
			btnEquipRelay.gameObject.SetActive( false );
			
			btnEnchantRunestone.gameObject.SetActive( false );
			
			btnDecomposeAcc.gameObject.SetActive( false );
			btnSell.transform.position = vButton1Pos;
		}
		else
		{

			barRuneStoneExp.gameObject.SetActive( true );
			lblRuneStoneExp.gameObject.SetActive( true );

			
			btnTakeOff.gameObject.SetActive( true );

			// At max level the enchant button hides, so OnEnchantRuneStone is not reachable for
			// that stone from this view.
			if (UIManager.GetInstance().popupRelicBag.IsMaxLevelRuneStone(_targetCode)) 		// 만렙이면 강화 버튼 숨기기
			{
				btnEnchantRunestone.gameObject.SetActive( false );
			}
			else
			{
				btnEnchantRunestone.gameObject.SetActive( true );
			}
			
			
			btnDecomposeAcc.gameObject.SetActive( false );
			// When equippedRunes is null the take-off button stays shown from above and the equip
			// buttons keep their earlier state.
			if ( GAME_DATA.equippedRunes != null )
			{
				// "M" is the slot OnEquipMain sends and "R" the one OnEquipRelay sends; a stone in
				// either slot offers only take-off.
				if ( ((GAME_DATA.equippedRunes.ContainsKey("M") && GAME_DATA.equippedRunes["M"] == _targetCode) 
			    || (GAME_DATA.equippedRunes.ContainsKey("R") && GAME_DATA.equippedRunes["R"] == _targetCode)) )
				{
					btnTakeOff.gameObject.SetActive( true );
					btnEquipMain.gameObject.SetActive( false );
					btnEquipRelay.gameObject.SetActive( false );
					
					btnSell.gameObject.SetActive( false );
				}
				else
				{
					btnTakeOff.gameObject.SetActive( false );
					btnEquipMain.gameObject.SetActive( true );
					btnEquipRelay.gameObject.SetActive( true );
				}
			}

			
		}
		
		
	}

	// 악세서리
	public void OpenAccessory()
	{
		// An owned code missing from the player's accessory dictionary closes the popup and stops
		// this method.
		if ( _targetCode != NONE )
		{
			if ( !PlayerInfo.GetInstance().accessoryDataDic.dic.ContainsKey( _targetCode ) )
			{
				Debug.Log( "****************** not accessory!!!!" );
				Close();
				return;
			}
		}
		
		// Accessories never show the enchant or sell buttons; decompose takes the place of
		// selling.
		btnEnchantRunestone.gameObject.SetActive( false );
		btnSell.gameObject.SetActive( false );

		if ( _targetCode != NONE )
		{
			_targetAccessoryData = PlayerInfo.GetInstance().accessoryDataDic.dic[_targetCode];
			runeStone.SetData( _targetCode, "TYPE_LIST_ALL_ACC" );
		}
		else
		{
			_targetAccessoryData.code = int.Parse(typeRelic.Substring(4,2) );
			_targetAccessoryData.m_grade = AccessoryData.GRADE.A;
			_targetAccessoryData.baseBonusPercent = 0;
			PlayerInfo.GetInstance().accessoryDataDic.setAccessoryAbillity(_targetAccessoryData);
			runeStone.SetDataOnlyIconByType (typeRelic, "TYPE_LIST_ALL_ACC", false);

			if (runeStone.spAdventureSetting != null) runeStone.spAdventureSetting.gameObject.SetActive(false);
		}
		
		barRuneStoneExp.gameObject.SetActive( false );
		lblRuneStoneExp.gameObject.SetActive( false );

		// An accessory in the "M" or "R" slot offers only take-off; an unequipped one offers both
		// equip buttons and decompose.
		if ( GAME_DATA.equippedAccessorys != null )
		{
			if ( ((GAME_DATA.equippedAccessorys.ContainsKey("M") && GAME_DATA.equippedAccessorys["M"] == _targetCode) 
		    || (GAME_DATA.equippedAccessorys.ContainsKey("R") && GAME_DATA.equippedAccessorys["R"] == _targetCode)) )
			{
				btnTakeOff.gameObject.SetActive( true );
				btnEquipMain.gameObject.SetActive( false );
				btnEquipRelay.gameObject.SetActive( false );
				
				btnDecomposeAcc.gameObject.SetActive( false );
			}
			else
			{
				btnTakeOff.gameObject.SetActive( false );
				btnEquipMain.gameObject.SetActive( true );
				btnEquipRelay.gameObject.SetActive( true );
				
				btnDecomposeAcc.gameObject.SetActive( true );
			}
		}
		

		
		
	}
	
	// 화석
	public void OpneFossil()
	{
		// Fossils expose no actions: sell here and every other action button below are hidden.
		btnSell.gameObject.SetActive( false );

		if ( _targetCode != NONE )
		{
			if ( !GAME_DATA.fossilDatas.ContainsKey( _targetCode ) )
			{
				Debug.Log( "****************** not fossil !!!!" );
				Close();
				return;
			}
		}
		
		if ( _targetCode != NONE )
		{
			_targetFossilData = GAME_DATA.fossilDatas[ _targetCode ];
			runeStone.SetData( _targetCode, "TYPE_LIST_ALL_FOSSIL" );

			// Grade "L" fossils keep the level bar hidden, as Open turned it off.
			if ( _targetFossilData.grade != "L" )
			{
				barFossilLevel.gameObject.SetActive( true );
				// Level scales by 0.1 into the 0 to 1 slider range, so level 5 gives 0.5 and level
				// 10 fills the bar.
				barFossilLevel.sliderValue = 0.1f * (float)( GAME_DATA.fossilDatas[ _targetCode ].level );
			}
		}
		else
		{
			runeStone.SetDataOnlyIconByType (typeRelic, "TYPE_LIST_ALL_FOSSIL");
		}
		
		barRuneStoneExp.gameObject.SetActive( false );
		lblRuneStoneExp.gameObject.SetActive( false );
		
		btnEnchantRunestone.gameObject.SetActive( false );
		
		btnTakeOff.gameObject.SetActive( false );
		btnEquipMain.gameObject.SetActive( false );
		btnEquipRelay.gameObject.SetActive( false );

		btnDecomposeAcc.gameObject.SetActive( false );
	}

	// 마법무기
	public void OpenMagic()
	{
		if ( _targetCode != NONE )
		{
			if ( !PlayerInfo.GetInstance().magicDataDic.dic.ContainsKey( _targetCode ) )
			{
				Debug.Log( "****************** not MAGIC WEAPON!!!!" );
				Close();
				return;
			}
		}
		
		if ( _targetCode != NONE )
		{
			_targetMagicData = PlayerInfo.GetInstance().magicDataDic.dic[_targetCode];
			runeStone.SetData( _targetCode, "TYPE_LIST_ALL_MAGIC" );
			
		}
		else
		{
			runeStone.SetDataOnlyIconByType (typeRelic, "TYPE_LIST_ALL_MAGIC");
			
			if (runeStone.spAdventureSetting != null) runeStone.spAdventureSetting.gameObject.SetActive(false);
		}
		
		// Compared for previews as well, using the data object passed to the typed Open overload.
		if ( _targetMagicData.lv < MagicDataDic.MAXLEVEL ) 		// 만렙이 아니면 강화 버튼 보이기
		{
			btnEnchantRunestone.gameObject.SetActive( true );
		}
		else
		{
			btnEnchantRunestone.gameObject.SetActive( false );
		}
		
		
		btnDecomposeAcc.gameObject.SetActive( false );
		
		barRuneStoneExp.gameObject.SetActive( false );
		lblRuneStoneExp.gameObject.SetActive( false );
		
		if ( GAME_DATA.equippedMagics != null )
		{
			if ( ((GAME_DATA.equippedMagics.ContainsKey("M") && GAME_DATA.equippedMagics["M"] == _targetCode) 
				|| (GAME_DATA.equippedMagics.ContainsKey("R") && GAME_DATA.equippedMagics["R"] == _targetCode)) )
			{
				btnTakeOff.gameObject.SetActive( true );
				btnEquipMain.gameObject.SetActive( false );
				btnEquipRelay.gameObject.SetActive( false );
				
				btnSell.gameObject.SetActive( false );
			}
			else
			{
				btnTakeOff.gameObject.SetActive( false );
				btnEquipMain.gameObject.SetActive( true );
				btnEquipRelay.gameObject.SetActive( true );

				btnSell.gameObject.SetActive( true );
			}
		}
		
		//.................... 강화
		spEnchantNoti.gameObject.SetActive( true );
		spEnchant.spriteName = "btn_magic_powerup3";
		
		// The enchant notice starts shown with the magic sprite; finding any other owned weapon of
		// the same grade that is in neither the "M" nor the "R" slot hides it and restores the
		// default sprite, so the notice stays only when no spare same-grade weapon exists.
		foreach (string key in PlayerInfo.GetInstance().magicDataDic.dic.Keys)
		{
			if (key != _targetMagicData.magicID && PlayerInfo.GetInstance().magicDataDic.dic[key].m_grade == _targetMagicData.m_grade)
			{
				if (!GAME_DATA.equippedMagics.ContainsKey("M") || key != GAME_DATA.equippedMagics["M"])
				{
					if (!GAME_DATA.equippedMagics.ContainsKey("R") || key != GAME_DATA.equippedMagics["R"])
					{
						spEnchantNoti.gameObject.SetActive( false );
						spEnchant.spriteName = "btn_runestone_powerup2";
						
						break;
					}
				}
			}
		}
		
	}
	
	public void OpenAncient()
	{
		if ( _targetCode != NONE )
		{
			if ( !PlayerInfo.GetInstance().ancientDataDic.dic.ContainsKey( _targetCode ) )
			{
				Debug.Log( "****************** not ANCIENT WEAPON!!!!" );
				Close();
				return;
			}
		}
		
		if ( _targetCode != NONE )
		{
			_targetMagicData = PlayerInfo.GetInstance().ancientDataDic.dic[_targetCode];
			runeStone.SetData( _targetCode, "TYPE_LIST_ALL_ANCIENT" );
			
		}
		else
		{
			runeStone.SetDataOnlyIconByType (typeRelic, "TYPE_LIST_ALL_ANCIENT");
			
			if (runeStone.spAdventureSetting != null) runeStone.spAdventureSetting.gameObject.SetActive(false);
		}
		
		// Ancient weapons use their own level cap rather than MAXLEVEL.
		if ( _targetMagicData.lv < MagicDataDic.ANCIENTMAXLEVEL ) 		// 만렙이 아니면 강화 버튼 보이기
		{
			btnEnchantRunestone.gameObject.SetActive( true );
		}
		else
		{
			btnEnchantRunestone.gameObject.SetActive( false );
		}
		
		
		btnDecomposeAcc.gameObject.SetActive( false );
		
		barRuneStoneExp.gameObject.SetActive( false );
		lblRuneStoneExp.gameObject.SetActive( false );
		
		// Same equip-slot logic as magic weapons, checked against the ancient equip dictionary.
		if ( GAME_DATA.equippedAncients != null )
		{
			if ( ((GAME_DATA.equippedAncients.ContainsKey("M") && GAME_DATA.equippedAncients["M"] == _targetCode) 
			      || (GAME_DATA.equippedAncients.ContainsKey("R") && GAME_DATA.equippedAncients["R"] == _targetCode)) )
			{
				btnTakeOff.gameObject.SetActive( true );
				btnEquipMain.gameObject.SetActive( false );
				btnEquipRelay.gameObject.SetActive( false );
				
				btnSell.gameObject.SetActive( false );
			}
			else
			{
				btnTakeOff.gameObject.SetActive( false );
				btnEquipMain.gameObject.SetActive( true );
				btnEquipRelay.gameObject.SetActive( true );

				btnSell.gameObject.SetActive( true );
			}
		}
		
		//.................... 강화
		spEnchantNoti.gameObject.SetActive( true );
		spEnchant.spriteName = "btn_magic_powerup3";
		
		// Same spare-material search as OpenMagic, run over the ancient dictionary and its equip
		// slots.
		foreach (string key in PlayerInfo.GetInstance().ancientDataDic.dic.Keys)
		{
			if (key != _targetMagicData.magicID && PlayerInfo.GetInstance().ancientDataDic.dic[key].m_grade == _targetMagicData.m_grade)
			{
				if (!GAME_DATA.equippedAncients.ContainsKey("M") || key != GAME_DATA.equippedAncients["M"])
				{
					if (!GAME_DATA.equippedAncients.ContainsKey("R") || key != GAME_DATA.equippedAncients["R"])
					{
						spEnchantNoti.gameObject.SetActive( false );
						spEnchant.spriteName = "btn_runestone_powerup2";
						
						break;
					}
				}
			}
		}
	}

	public void Close()
	{
		
		// Hiding comes first; a pending character pick is then sent as a runestone equip for the
		// current code.
		this.gameObject.SetActive(false);
		
		if (!string.IsNullOrEmpty(_readySelectChar))
		{
			NetworkManager.GetInstance().SendEquipRuneStone( _readySelectChar, _targetCode);
		}
		
	}

	///////////////////////////////////////////////////////////////////////////////////////
	///////////////////////////////////////////////////////////////////////////////////////
	///////////////////////////////////////////////////////////////////////////////////////
	///////////////////////////////////////////////////////////////////////////////////////

	public void Refresh()
	{
		
		
		// Reads the target fields set by Open and its type method, so it must run after them.
		PlayerInfo playerInfo = PlayerInfo.GetInstance();

		switch(m_type)
		{
		case TYPE.runestone:
		{
			lblRuneStoneName.text = TextDatas.GetInstance().RUNESTONE_NAMES[ _targetRuneStoneData.type ];

			if (_targetCode != NONE)
			{
				int percent = 0;
				// Exp at or above the max shows as 100% without asking for a percent.
				if ( playerInfo.GetRuneStoneMaxExp() <= GAME_DATA.runeStoneDatas[_targetCode].exp )
				{
					percent = 100;
				}
				else
				{
					percent = playerInfo.GetRuneStoneExpPercent(_targetCode);
				}
				
				// Percent maps to the 0 to 1 slider, so 45 gives 0.45 and the label "45%".
				barRuneStoneExp.sliderValue = (float)percent * 0.01f;
				lblRuneStoneExp.text = string.Format("{0}%", percent);
			}
			else
			{
				lblRuneStoneExp.text = string.Empty;
				barRuneStoneExp.gameObject.SetActive(false);
			}
			
			
			
			lblRuneStoneInfo.text = GetCommentRuneStone( _targetCode );
		}
			break;
		case TYPE.accessory :
			lblRuneStoneName.text = _targetAccessoryData.m_name;
			lblRuneStoneInfo.text = GetCommentAccessory( _targetAccessoryData, _targetCode );
			break;
		case TYPE.fossil :
			// Owned fossils get names and comments keyed by code; previews key both by typeRelic.
			if (_targetCode != NONE)
			{
				lblRuneStoneName.text = TextDatas.GetInstance().FOSSIL_NAMES[_targetCode];
				
				lblRuneStoneInfo.text = playerInfo.fossilDataDic.GetComment(_targetFossilData, _targetCode);
			}
			else
			{
				lblRuneStoneName.text = TextDatas.GetInstance().FOSSIL_NAMES[typeRelic];
				
				lblRuneStoneInfo.text = playerInfo.fossilDataDic.GetCommentBook(_targetFossilData, typeRelic);
			}
			break;
		case TYPE.magic :
			lblRuneStoneName.text = _targetMagicData.m_name;
			lblRuneStoneInfo.text = GetCommentMagic( _targetMagicData, _targetCode );
			break;
		case TYPE.ancient :
			lblRuneStoneName.text = _targetMagicData.m_name;
			lblRuneStoneInfo.text = GetCommentAncient( _targetMagicData, _targetCode );
			break;
		}

		// All three bless rows and their level sprites start hidden; only the branches below turn
		// rows back on, so non-A grades and fossils or runestones show none.
		for(int i = 0; i < 3; ++i)
		{
			btnMagic[i].gameObject.SetActive(false);
			objMagic[i].gameObject.SetActive(false);
			
			if (sprMagicAbility.Length > i)
			{
				sprMagicAbility[i].gameObject.SetActive(false);
			}
		}

		if (m_type == TYPE.accessory)
		{
			if (_targetAccessoryData.m_grade == AccessoryData.GRADE.A)
			{
				// The accessory row and its placeholder share one local position at y -314;
				// accessories have a single bless slot.
				objMagic[0].transform.localPosition = btnMagic[0].transform.localPosition = new Vector3(btnMagic[0].transform.localPosition.x, -314, btnMagic[0].transform.localPosition.z);
				btnMagic[0].gameObject.SetActive(true);
				setBlessButton(0, true, _targetAccessoryData.bless);
				lblMagicNone[0].text = "A급 액세서리에 부여 가능합니다.";
			}
		}
		else if (m_type == TYPE.magic || m_type == TYPE.ancient)	
		{
			// Magic and ancient rows use y -274; rows 0, 1 and 2 open at levels 1, 3 and 5, and
			// each bless string comes from the same index.
			if ( _targetMagicData.m_grade == MagicData.GRADE.A )
			{
				objMagic[0].transform.localPosition = btnMagic[0].transform.localPosition = new Vector3(btnMagic[0].transform.localPosition.x, -274, btnMagic[0].transform.localPosition.z);
				// Bless rows unlock at levels 1, 3 and 5, matching the MAXLEVEL check used
				// for the enchant button.
				setBlessButton(0, _targetMagicData.lv >= 1, _targetMagicData.bless[0]);
				setBlessButton(1, _targetMagicData.lv >= 3, _targetMagicData.bless[1]);
				setBlessButton(2, _targetMagicData.lv >= 5, _targetMagicData.bless[2]);
				
				if (m_type == TYPE.magic)
				{
					lblMagicNone[0].text = "마법무기 Lv. 1 달성 시 부여 가능합니다.";
					lblMagicNone[1].text = "마법무기 Lv. 3 달성 시 부여 가능합니다.";
					lblMagicNone[2].text = "마법무기 Lv. 5 달성 시 부여 가능합니다.";
				} else if (m_type == TYPE.ancient) {
					lblMagicNone[0].text = "고대병기 Lv. 1 달성 시 부여 가능합니다.";
					lblMagicNone[1].text = "고대병기 Lv. 3 달성 시 부여 가능합니다.";
					lblMagicNone[2].text = "고대병기 Lv. 5 달성 시 부여 가능합니다.";
				}
			}
		}
		
		// 마법무기 레벨 출력
		if ( m_type == TYPE.magic && _targetCode != NONE )
		{
			// Level sprites show only for owned weapons; the first sprite's name depends on grade,
			// and grades outside A, B and C keep the previous name.
			sprMagicAbility[0].gameObject.SetActive( true );
			sprMagicAbility[1].gameObject.SetActive( true );
			
			switch( _targetMagicData.m_grade )
			{
			case MagicData.GRADE.A:
				sprMagicAbility[0].spriteName = "text_Lv_04";
				break;
				
			case MagicData.GRADE.B:
				sprMagicAbility[0].spriteName = "text_Lv_03";
				break;
				
			case MagicData.GRADE.C:
				sprMagicAbility[0].spriteName = "text_Lv_02";
				break;
			}
		}
		
		// 고대병기 레벨 출력
		if ( m_type == TYPE.ancient && _targetCode != NONE )
		{
			sprMagicAbility[0].gameObject.SetActive( true );
			sprMagicAbility[1].gameObject.SetActive( true );
			
			// Ancient weapons map the same grades to different level sprites than magic weapons.
			switch( _targetMagicData.m_grade )
			{
			case MagicData.GRADE.A:
				sprMagicAbility[0].spriteName = "text_Lv_06";
				break;
				
			case MagicData.GRADE.B:
				sprMagicAbility[0].spriteName = "text_Lv_05";
				break;
				
			case MagicData.GRADE.C:
				sprMagicAbility[0].spriteName = "text_Lv_03";
				break;
			}
		}
	}
	
	/// <summary>
	/// isLV tells whether the row's level is reached; a locked row or a preview shows the
	/// placeholder object, whose lblMagicNone text Refresh set.
	/// </summary>
	private void setBlessButton(int idx, bool isLV, string bless)
	{
		// The bless text always comes from magicDataDic, including for ancient weapons.
		if (isLV && _targetCode != NONE)
		{
			btnMagic[idx].gameObject.SetActive(true);
			objMagic[idx].gameObject.SetActive(false);
			sprIconMagic[idx].gameObject.SetActive(true);
			lblMagic[idx].text = PlayerInfo.GetInstance().magicDataDic.getBlessText(bless);
			// An empty bless draws the add sprites; a filled one draws the change sprite and an
			// icon picked by SetBlessIcon.
			if (bless == string.Empty)
			{
				sprMagic[idx].spriteName =  "btn_blessPlus";
				sprIconMagic[idx].spriteName = "bg_magicPlus_1";
			}
			else
			{
				sprMagic[idx].spriteName =  "btn_blessChange";
				SetBlessIcon(ref sprIconMagic[idx], bless);				
			}
		}else{
			sprIconMagic[idx].gameObject.SetActive(false);
			btnMagic[idx].gameObject.SetActive(false);
			objMagic[idx].gameObject.SetActive(true);
		}
	}

	
	public void SetBlessIcon(ref UISprite sp, string str)
	{
		// A first part of "B07" picks icon 4; otherwise the part after the first '-' picks icon 1
		// for "A", 2 for "B" and 3 for anything else, so "X-A" gives bg_magicPlus_1. A string
		// without '-' whose first part is not "B07" makes splits[1] throw.
		string[] splits = str.Split('-');
		if (splits[0] == "B07") {
			sp.spriteName = "bg_magicPlus_4";	
		}else{
			switch(splits[1])
			{
				case "A":
					sp.spriteName = "bg_magicPlus_1";	
					break;
				case "B":
					sp.spriteName = "bg_magicPlus_2";	
					break;
				default:
					sp.spriteName = "bg_magicPlus_3";
					break;
			}
		}
	}
	
	void OnBtnBless(GameObject go)
	{
		// The text from the tenth character of the button name on must parse as a number;
		// Convert.ToInt16 throws on anything else. The value is 1-based, as bless[idx-1] shows, so
		// a suffix of 1 addresses the first row.
		int idx = System.Convert.ToInt16(go.name.Substring(9));
		if (isShop) return;
		
		switch(m_type)
		{
		case TYPE.magic :
			// An empty slot sends an add request straight away; a filled slot opens the change
			// popup and shows the current bless in blessSelect.
			if (_targetMagicData.bless[idx-1] == string.Empty)
			{
				NetworkManager.GetInstance().SendAddmagicBless(_targetMagicData.magicID, idx, lormevex.COMM.BLESSTYPE.MAGIC);
			}else{
				blessChange.Open(lormevex.COMM.BLESSTYPE.MAGIC, idx, _targetMagicData.magicID);
				blessSelect.lblOrgText.text = PlayerInfo.GetInstance().magicDataDic.getBlessText(_targetMagicData.bless[idx-1],true);
				SetBlessIcon(ref blessSelect.spOrg, _targetMagicData.bless[idx-1]);
			}
			break;
		case TYPE.accessory :
			// Accessories hold one bless string, so idx goes to the request but does not index
			// into it.
			if (_targetAccessoryData.bless == string.Empty)
			{
				NetworkManager.GetInstance().SendAddmagicBless(_targetAccessoryData.accID, idx, lormevex.COMM.BLESSTYPE.ACCESSORY);
			}else{
				blessChange.Open(lormevex.COMM.BLESSTYPE.ACCESSORY, idx, _targetAccessoryData.accID);
				blessSelect.lblOrgText.text = PlayerInfo.GetInstance().magicDataDic.getBlessText(_targetAccessoryData.bless, true);
				SetBlessIcon(ref blessSelect.spOrg, _targetAccessoryData.bless);
			}
			break;
		case TYPE.ancient :
			if (_targetMagicData.bless[idx-1] == string.Empty)
			{
				NetworkManager.GetInstance().SendAddmagicBless(_targetMagicData.magicID, idx, lormevex.COMM.BLESSTYPE.ANCIENT);
			}else{
				blessChange.Open(lormevex.COMM.BLESSTYPE.ANCIENT, idx, _targetMagicData.magicID);
				blessSelect.lblOrgText.text = PlayerInfo.GetInstance().ancientDataDic.getBlessText(_targetMagicData.bless[idx-1], true);
				SetBlessIcon(ref blessSelect.spOrg, _targetMagicData.bless[idx-1]);
			}
			break;
		}
	}
	
	///////////////////////////////////////////////////////////////////////////////////
	// 룬스톤능력 정리하기
	public string GetCommentRuneStone( string code )
	{
		bool isFirst = false;
		string abiltiyStr = string.Empty;
		int charCount = 0;
		
		// Owned stones use their current level (stored 1-based, used 0-based); SUPER and POWER
		// stones return this text without the character list.
		if (code != NONE)
		{
			abiltiyStr = PlayerInfo.GetInstance().GetRuneStoneAbillityText(code, PlayerInfo.GetInstance().GetRuneStoneLevel(code) - 1);
			if ( GAME_DATA.runeStoneDatas[code].type == "SUPER" || GAME_DATA.runeStoneDatas[code].type == "POWER" )
				return abiltiyStr;
		}
		else
		{
			// Preview shows max-level text for the runestone type passed to the typed Open
			// overload, and writes it to the label at once.
			string str = PlayerInfo.GetInstance().GetRuneStoneAbillityTextByRuneStoneCode( _targetRuneStoneData.type, PlayerInfo.GetInstance().GetRuneStoneMaxLv()-1 );
			lblRuneStoneInfo.text = str;
			abiltiyStr = str;
		}
		
		// Keeps only the first two lines of the ability text, so that text needs at least two
		// lines; NGUI colour tags wrap the ability in green and start the yellow character
		// section.
		abiltiyStr = "[82df09]" + abiltiyStr.Split(new char[] { '\n' })[0] + " " +  abiltiyStr.Split(new char[] { '\n' })[1] + "[-][ffc600]\n룬스톤 점수 +5% 캐릭터\n";
		
		isFirst = true;
		// Lists every character whose bonus array holds this stone's type; the first name gets "-
		// " and the rest ", ", so matches A and B give "- A, B".
		foreach ( string key  in CharacterAbillityDatasDic.Instance.runeStoneBonusCHAR.Keys)
		{
			for ( charCount = 0; charCount < CharacterAbillityDatasDic.Instance.runeStoneBonusCHAR[key].Length; ++charCount )
			{
				if ( (code == NONE && CharacterAbillityDatasDic.Instance.runeStoneBonusCHAR[key][charCount] == _targetRuneStoneData.type)
				    || (code != NONE && CharacterAbillityDatasDic.Instance.runeStoneBonusCHAR[key][charCount] == GAME_DATA.runeStoneDatas[code].type ) )
				{
					// Characters without a display name are skipped without touching the separator
					// state.
					if ( !TextDatas.GetInstance().CHAR_NAMES.ContainsKey( key ) )
						continue;
					
					if ( !isFirst )
					{
						abiltiyStr = abiltiyStr + ", ";
					}
					else
					{
						abiltiyStr = abiltiyStr + "- ";
					}
					
					abiltiyStr = abiltiyStr + TextDatas.GetInstance().CHAR_NAMES[key];
					
					isFirst = false;
				}
			}
		}

		return abiltiyStr;
	}
	
	// 악세서리 능력 정리하기
	public string GetCommentAccessory( AccessoryData ad, string code, bool isAdd = true )
	{
		string abiltiyStr = string.Empty;
		
		// The first entry of checkChar supplies the character shown, so it must be a key of
		// CHAR_NAMES.
		string charName = TextDatas.GetInstance().CHAR_NAMES[ad.checkChar[0]];
		
		//...... 캐릭터 전용 능력
		
		abiltiyStr = "[82df09]" + charName + " 전용 능력[-]\n[ffc600]";

		// A preview prints ranges and returns early, showing the A-grade line only when
		// accAGradeText holds a format for this code.
		if ( code == NONE )
		{
			abiltiyStr = abiltiyStr + charName + " 점수 보너스 (1~10%)\n" + (PlayerInfo.GetInstance().accessoryDataDic.accAGradeText.ContainsKey(ad.code) ? string.Format(PlayerInfo.GetInstance().accessoryDataDic.accAGradeText[ad.code], ad.explainValue) : string.Empty) + "\n" + charName + " 추가 공격력 (" + PlayerInfo.GetInstance().accessoryDataDic.atkChar[0] + "~" + PlayerInfo.GetInstance().accessoryDataDic.atkChar[2] + ")\n\n[-]추가 능력\n랜덤 1종";
			
			return abiltiyStr;
		}
		
		// A zero base bonus adds no bonus line.
		if ( ad.baseBonusPercent != 0 )
		{
			abiltiyStr = abiltiyStr + TextDatas.GetInstance().CHAR_NAMES[ad.checkChar[0]];
			abiltiyStr = abiltiyStr + " 점수 보너스 +" + ad.baseBonusPercent + "%";
		}
		
		//............. A급이면 A급 능력 추가
		if ( ad.m_grade == AccessoryData.GRADE.A )
		{
			// abiltiyStr already holds the header here, so the newline is always added.
			if ( abiltiyStr != string.Empty )
				abiltiyStr = abiltiyStr + "\n";
			abiltiyStr = abiltiyStr + PlayerInfo.GetInstance().accessoryDataDic.getAGradeText(code);
		}

		/////////////////
		abiltiyStr = abiltiyStr + "\n" + charName + " 추가 공격력 ";
		// Added attack comes from atkChar by grade: index 2 for A, 1 for B, 0 for all others.
		switch( ad.m_grade )
		{
		case AccessoryData.GRADE.A:
			abiltiyStr = abiltiyStr + PlayerInfo.GetInstance().accessoryDataDic.atkChar[2];
			break;
		case AccessoryData.GRADE.B:
			abiltiyStr = abiltiyStr + PlayerInfo.GetInstance().accessoryDataDic.atkChar[1];
			break;
		default:
			abiltiyStr = abiltiyStr + PlayerInfo.GetInstance().accessoryDataDic.atkChar[0];
			break;
		}
		abiltiyStr = abiltiyStr + "[-]";
		
		// With isAdd and a first perk present, a blank line separates the base block from the perk
		// block that AccAddAbility appends.
		if (isAdd)
		{
			if ( ad.perks[0] != string.Empty )
			{
				if ( abiltiyStr != string.Empty )
					abiltiyStr = abiltiyStr + "\n";
				abiltiyStr = abiltiyStr + "\n";
			}

			abiltiyStr = AccAddAbility(ref ad, code, abiltiyStr);
		}

		
		return abiltiyStr;
	}
	
	/// <summary>
	/// Adds the perk header and text only when the first perk is non-empty; ad is only read.
	/// </summary>
	public string AccAddAbility(ref AccessoryData ad, string code, string str)
	{
		if ( ad.perks[0] != string.Empty )
		{
			str = str + "[-]추가 능력\n";
			
			str = str + PlayerInfo.GetInstance().accessoryDataDic.getPerkText(code);
		}
		
		return str;
	}
	
	// 마법무기 능력 정리하기
	public string GetCommentMagic( MagicData md, string code)
	{
		string abiltiyStr = string.Empty;
		
		string charName = TextDatas.GetInstance().CHAR_NAMES[ md.checkChar ];
		
		//................ 기본 공격력 + 추가 공격력
		
		if ( code == NONE )		// 상점용이면 레벨 계산해서 보여주기
		{
			// Values keep one decimal and are then truncated: baseAtk 12.37 gives 12. The cast
			// binds before * 4, so addAtk 2.5 gives 2 * 4 = 8 and the range reads 12~20.
			int atk = (int) (Mathf.Floor(PlayerInfo.GetInstance().magicDataDic.baseAtk[ (int)md.m_grade ] * 10) * 0.1f);
			int atk2 = atk + (int) ( Mathf.Floor(PlayerInfo.GetInstance().magicDataDic.addAtk[ (int)md.m_grade ] * 10) * 0.1f) * 4;
			
			abiltiyStr = "[FFFFFF]공격력 (" + atk + "~" + atk2 + ")[-]\n\n";
			
			//...... 캐릭터 전용 능력
			
			abiltiyStr = abiltiyStr + "[82df09]" + charName + " 전용 능력[-]\n[ffc600]";
			
			// Character attack keeps one decimal without truncation, so 3.47 shows as 3.4.
			abiltiyStr = abiltiyStr + "추가 공격력 " + Mathf.Floor(md.charAtk * 10) * 0.1f + "\n";
			
			atk = (int) (Mathf.Floor(PlayerInfo.GetInstance().magicDataDic.baseClassBonus[ (int)md.m_grade ] * 10) * 0.1f);
			atk2 = atk + (int) ( Mathf.Floor(PlayerInfo.GetInstance().magicDataDic.addClassBonus[ (int)md.m_grade ] * 10) * 0.1f) * 4;
			
			abiltiyStr = abiltiyStr + charName + " 점수 보너스 (" + atk +"~" + atk2 + "%)";
		}
		else	// 획득한것이면 획득한 레벨에 해당하는 수치 보여주기
		{
			// Owned weapons show stored values for their current level, each cut to one decimal.
			abiltiyStr = "[FFFFFF]공격력 " + Mathf.Floor(md.atk * 10) * 0.1f + "[-]\n\n";

			//...... 캐릭터 전용 능력
			
			abiltiyStr = abiltiyStr + "[82df09]" + charName + " 전용 능력[-]\n[ffc600]";
			
			abiltiyStr = abiltiyStr + "추가 공격력 " + Mathf.Floor(md.charAtk * 10) * 0.1f + "\n";
			abiltiyStr = abiltiyStr + charName + " 점수 보너스 +" + Mathf.Floor(md.BonusMulti * 10) * 0.1f + "%";
		}
		
		return abiltiyStr;
	}
	

	// 고대병기 능력 정리하기
	public string GetCommentAncient( MagicData md, string code)
	{
		string abiltiyStr = string.Empty;
		// Same layout and rounding as GetCommentMagic, using ancientDataDic tables and
		// bullet-attack wording.
		string charName = TextDatas.GetInstance().CHAR_NAMES[ md.checkChar ];
		
		if ( code == NONE )		// 상점용이면 레벨 계산해서 보여주기
		{
			int atk = (int) (Mathf.Floor(PlayerInfo.GetInstance().ancientDataDic.baseAtk[ (int)md.m_grade ] * 10) * 0.1f);
			int atk2 = atk + (int) ( Mathf.Floor(PlayerInfo.GetInstance().ancientDataDic.addAtk[ (int)md.m_grade ] * 10) * 0.1f) * 4;

			// The 10 and 7 in the firing line are fixed in this text and not read from data.
			abiltiyStr = "[FFFFFF]탄환 공격력 (" + atk + "~" + atk2 + ")" + "\n보스에게 " + 10 + "초마다 탄환 " +  7 + "발 발사[-]\n";
			
			//...... 캐릭터 전용 능력
			
			abiltiyStr = abiltiyStr + "[82df09]" + charName + " 전용 능력[-]\n[ffc600]";
			
			abiltiyStr = abiltiyStr + "추가 탄환 공격력 " + Mathf.Floor(md.charAtk * 10) * 0.1f + "\n";
			
			atk = (int) (Mathf.Floor(PlayerInfo.GetInstance().ancientDataDic.baseClassBonus[ (int)md.m_grade ] * 10) * 0.1f);
			atk2 = atk + (int) ( Mathf.Floor(PlayerInfo.GetInstance().ancientDataDic.addClassBonus[ (int)md.m_grade ] * 10) * 0.1f) * 4;
			
			abiltiyStr = abiltiyStr + charName + " 점수 보너스 (" + atk +"~" + atk2 + "%)";
			
		}
		else	// 획득한것이면 획득한 레벨에 해당하는 수치 보여주기
		{
			abiltiyStr = "[FFFFFF]탄환 공격력 " + Mathf.Floor(md.atk * 10) * 0.1f + "\n보스에게 " + 10 + "초마다 탄환 " +  7 + "발 발사[-]\n";
			
			//...... 캐릭터 전용 능력
			
			abiltiyStr = abiltiyStr + "[82df09]" + charName + " 전용 능력[-]\n[ffc600]";
			
			abiltiyStr = abiltiyStr + "추가 탄환 공격력 " + Mathf.Floor(md.charAtk * 10) * 0.1f + "\n";
			abiltiyStr = abiltiyStr + charName + " 점수 보너스 +" + Mathf.Floor(md.BonusMulti * 10) * 0.1f + "%";
		}
		
		return abiltiyStr;
	}

	
	void OnClickChar( GameObject go )
	{

		if ( _targetRuneStoneData.type == "POWER" )
		{
			UISystemPopup.OpenPopup( string.Empty, TextDatas.DONT_EQUIP_POWERSTONE, "ok" );
			return;
		}
		
		if ( _targetRuneStoneData.type == "SUPER" )
		{
			UISystemPopup.OpenPopup( string.Empty, TextDatas.DONT_EQUIP_SUPERSTONE, "ok" );
			return;
		}
		
		int idx = int.Parse(go.name);
		
		if ( _readySelectChar == charSlots[idx].codeSmallIcon )
		{
			_readySelectChar = null;
		}
		else
		{
			_readySelectChar = charSlots[idx].codeSmallIcon;
		}
	}

	void OnEnchantRuneStone( GameObject go)
	{
		// A shown enchant notice means OpenMagic found no spare same-grade weapon, so a popup
		// replaces the enchant screen.
		if (m_type == TYPE.magic)
		{
			if (spEnchantNoti.gameObject.activeInHierarchy)
			{
				UISystemPopup.OpenPopup( string.Empty, TextDatas.POPUP_MAGICWEAPON_ENCHANT, "ok" );
				return;
			}
			
			// 만렙이면 2번 안되게 처리
			if ( _targetMagicData.lv >= MagicDataDic.MAXLEVEL )
				return;

			UIManager.GetInstance().popupRelicBag.OpenEnchantMagic( _targetCode );
		} else if (m_type ==  TYPE.ancient) {
			if (spEnchantNoti.gameObject.activeInHierarchy)
			{
				UISystemPopup.OpenPopup( string.Empty, TextDatas.POPUP_ANCIENT_ENCHANT, "ok" );
				return;
			}
			
			// 만렙이면 2번 안되게 처리
			if ( _targetMagicData.lv >= MagicDataDic.ANCIENTMAXLEVEL )
				return;
			
			UIManager.GetInstance().popupRelicBag.OpenEnchantAncient( _targetCode );
		}else{
			
			// 만렙이면 2번 안되게 처리
			if ( PlayerInfo.GetInstance().GetRuneStoneMaxExp() <= _targetRuneStoneData.exp && 100 <= PlayerInfo.GetInstance().GetRuneStoneExpPercent(_targetRuneStoneData.exp) )
				return;
			
			// Accessory and fossil views hide the enchant button, so this branch serves
			// runestones; it stops when both the exp and the percent have reached their max.
			UIManager.GetInstance().popupRelicBag.OpenEnchantRuneStone( _targetCode );
		}
		
	}

	void OnEquipMain( GameObject go)
	{
		SendEquip("M");
	}

	void OnEquipRelay( GameObject go)
	{
		SendEquip("R");
	}

	/// <summary>
	/// Runestones and accessories send the slot's relic id, while magic and ancient weapons send
	/// magicID; fossils have no case because their equip buttons are hidden.
	/// </summary>
	void SendEquip(string chrType)
	{
		switch(m_type)
		{
		case TYPE.runestone :
			NetworkManager.GetInstance().SendEquipRuneStone(chrType, runeStone._relicId);
			break;
		case TYPE.accessory :
			NetworkManager.GetInstance().SendEquipAccessory(chrType, runeStone._relicId);
			break;
		case TYPE.magic :
			NetworkManager.GetInstance().SendMagicWeaponEquip(chrType, _targetMagicData.magicID);
			break;
			
		case TYPE.ancient :
			NetworkManager.GetInstance().SendAncientEquip(chrType, _targetMagicData.magicID);
			break;
		}
		// Close runs after the request and also sends any pending character pick.
		Close();
	}


	void OnTakeOff( GameObject go)
	{
		// The code is cleared before the requests, which match on the relic id or magicID instead.
		_targetCode = null;

		switch(m_type)
		{
		case TYPE.runestone :
			if (GAME_DATA.equippedRunes != null)
			{
				// Each slot holding this item gets its own empty-string request, so an item in
				// both "M" and "R" sends two.
				if( GAME_DATA.equippedRunes.ContainsKey("M") && GAME_DATA.equippedRunes["M"] == runeStone._relicId)
				{
					NetworkManager.GetInstance().SendEquipRuneStone("M", string.Empty);
				}

				if( GAME_DATA.equippedRunes.ContainsKey("R") && GAME_DATA.equippedRunes["R"] == runeStone._relicId)
				{
					NetworkManager.GetInstance().SendEquipRuneStone("R", string.Empty);
				}
			}
			break;
		case TYPE.accessory :
			if (GAME_DATA.equippedAccessorys != null)
			{
				if( GAME_DATA.equippedAccessorys.ContainsKey("M") && GAME_DATA.equippedAccessorys["M"] == runeStone._relicId)
				{
					NetworkManager.GetInstance().SendEquipAccessory("M", string.Empty);
				}

				if( GAME_DATA.equippedAccessorys.ContainsKey("R") && GAME_DATA.equippedAccessorys["R"] == runeStone._relicId)
				{
					NetworkManager.GetInstance().SendEquipAccessory("R", string.Empty);
				}
			}
			break;
		case TYPE.magic :
			if (GAME_DATA.equippedMagics != null)
			{
				if( GAME_DATA.equippedMagics.ContainsKey("M") && GAME_DATA.equippedMagics["M"] == _targetMagicData.magicID)
				{
					NetworkManager.GetInstance().SendMagicWeaponEquip("M", string.Empty);
				}
				
				if( GAME_DATA.equippedMagics.ContainsKey("R") && GAME_DATA.equippedMagics["R"] == _targetMagicData.magicID)
				{
					NetworkManager.GetInstance().SendMagicWeaponEquip("R", string.Empty);
				}
			}
			break;
		case TYPE.ancient :
			if (GAME_DATA.equippedAncients != null)
			{
				if( GAME_DATA.equippedAncients.ContainsKey("M") && GAME_DATA.equippedAncients["M"] == _targetMagicData.magicID)
				{
					NetworkManager.GetInstance().SendAncientEquip("M", string.Empty);
				}
				
				if( GAME_DATA.equippedAncients.ContainsKey("R") && GAME_DATA.equippedAncients["R"] == _targetMagicData.magicID)
				{
					NetworkManager.GetInstance().SendAncientEquip("R", string.Empty);
				}
			}
			break;
		}

		Close();
	}

	void OnClickDecomposeAcc( GameObject go)
	{
		//adventureSetting check
		if (UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot("AC", _targetAccessoryData.accID, string.Empty))
		{
			// An accessory in an adventure setting or a clan setting goes through a confirmation
			// alert, with DoDecomposeAcc as its callback; the last argument tells the two alerts
			// apart.
			UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.ACC, UIManager.ADV_TYPE2.DECOMPOSE, DoDecomposeAcc, false);
		}
		else if (UIManager.GetInstance().popupAdventureSetting.IsClansSettingSlot("AC", _targetAccessoryData.accID))
		{
			UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.ACC, UIManager.ADV_TYPE2.DECOMPOSE, DoDecomposeAcc, true);
		}
		else
		{
			DoDecomposeAcc();
		}
	}
	public void DoDecomposeAcc()
	{
		// Any missing accessory id, name or powder list stops the flow before the sell list opens.
		if ( string.IsNullOrEmpty( _targetAccessoryData.accID ) || string.IsNullOrEmpty( _targetAccessoryData.m_name ) || Shop.accessoryToPowderList == null )
			return;

		// Decomposing goes through the relic bag's accessory sell list, not a direct request.
		UIManager.GetInstance().popupRelicBag.OpenSell( "TYPE_LIST_SELL_ACC" );
		Close();
	}
	
	void OnDecomposeAcc()
	{
		NetworkManager.GetInstance().SendDecomposeAccessory( _targetAccessoryData.accID );
	}
	
	void OnClose( GameObject go )
	{
		Close();
	}

	void OnClickSellRuneStone( GameObject go)
	{

		// Each kind checks its setting slots under its own prefix ("RS", "WP", "AG"); runestones
		// skip the clan check, and kinds without a case do nothing.
		switch(m_type)
		{
		case TYPE.runestone :
			if (UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot("RS", _targetCode, string.Empty))
			{
				UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.RUNE, UIManager.ADV_TYPE2.SELL, OnSellRuneStone, false);				
			}
			else
			{
				OnSellRuneStone();
			}
			break;
		case TYPE.magic :
			
			if (UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot("WP", _targetCode, string.Empty))
			{
				UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.MAGIC, UIManager.ADV_TYPE2.SELL, OnSellMagicWeapon, false);
			}
			else if (UIManager.GetInstance().popupAdventureSetting.IsClansSettingSlot("WP", _targetCode))
			{
				UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.MAGIC, UIManager.ADV_TYPE2.SELL, OnSellMagicWeapon, true);
			}
			else
			{
				OnSellMagicWeapon();
			}
			
			break;
			
		case TYPE.ancient :
			if (UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot("AG", _targetCode, string.Empty))
			{
				UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.ANCIENT, UIManager.ADV_TYPE2.SELL, OnSellAncient, false);
			}
			else if (UIManager.GetInstance().popupAdventureSetting.IsClansSettingSlot("AG", _targetCode))
			{
				UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.ANCIENT, UIManager.ADV_TYPE2.SELL, OnSellAncient, true);
			}
			else
			{
				OnSellAncient();
			}
			break;
		}
		
	}

	void OnSellRuneStone()
	{
		// Selling goes through the relic bag's list for that kind, and this popup closes after.
		UIManager.GetInstance().popupRelicBag.OpenSell( "TYPE_LIST_SELL_RUNESTONE" );
		Close();
	}
	
	void SendSellRuneStone()
	{
		NetworkManager.GetInstance().SendSellRuneStone( _targetCode );
	}
	
	void OnSellMagicWeapon()
	{
		UIManager.GetInstance().popupRelicBag.OpenSell( "TYPE_LIST_SELL_MAGIC" );
		Close();
	}
	
	void OnSellAncient()
	{
		UIManager.GetInstance().popupRelicBag.OpenSell( "TYPE_LIST_SELL_ANCIENT" );
		Close();
	}
	
	void SendSellMagicWeapon()
	{
		NetworkManager.GetInstance().SendMagicWeaponSell( _targetMagicData.magicID );
	}

	/// <summary>
	/// Returns NONE for previews and null after a take-off.
	/// </summary>
	public string GetTartgetCode()
	{
		return _targetCode;
	}
	
	// 마법검 판매 필요
	public string GetMagicTartgetCode()
	{
		// Reads the magic data, which for previews is the object handed to the typed Open
		// overload.
		return _targetMagicData.magicID;
	}
	
	// 판매 방어 구문 추가
	public string GetAccTargetCod()
	{
		return _targetAccessoryData.accID;
	}
}
