/*
 * Runs the loadout popup for two modes: day-based adventure and clan battle. Open and OpenClans
 * both call OpenBase, set settype, and rearrange the tab buttons. Clan mode hides the vehicle, pet
 * and rune-stone tabs and moves accessory, magic and ancient into their places; adventure mode
 * puts them back at the positions saved in Awake. Both then call Refresh. Refresh reloads the
 * select* ids from game data for the current mode and picks a tab. It then opens that tab's list
 * and updates the character preview and the "needs setting" markers. Closing is refused until a
 * character is set.
 */
using UnityEngine;

public class UIPopupAdventureSetting : UIPopupBase
{
	public enum SETTYPE
	{
		ADVENTURE,	// 모험(각본) /영웅 설정
		CLANS		// 진영전 설정
	}
	/// <summary>
	/// Set only by Open or OpenClans; RefreshData, RefreshCharPreview and OnBtnClose branch on it.
	/// </summary>
	private SETTYPE settype;

	public enum ePageListType
	{
		CHAR,
		VEHICLE,
		PET,
		RUNESTONE,
		ACCESSORY,
		MAGICWEAPON,
		ANCIENT
	}
	/// <summary>
	/// Tab being shown; its enum value doubles as the index into the tab sprite arrays.
	/// </summary>
	public ePageListType currentListType;
	
	public UICharListForAdventure	charList;
	public UIVehicleListForAdventure	vehicleList;
	public UIPetListForAdventure petList;
	public UIRuneStoneListForAdventure runeStoneList;

	public UIPopupAdventureSettingDetail	detail;
	public UIButton btnClose;

	public UICheckbox btnCharacter;
	public UICheckbox btnVehicle;
	public UICheckbox btnPet;
	public UICheckbox btnRuneStone;
	public UICheckbox btnAccessory;
	public UICheckbox btnMagic;
	public UICheckbox btnAncient;

	/// <summary>
	/// Parallel arrays indexed by tab number; setSpriteCheckTab needs spUnCheckTabArr to be at
	/// least as long as spCheckTabArr.
	/// </summary>
	public UISprite[] spCheckTabArr;
	public UISprite[] spUnCheckTabArr;
	
	/// <summary>
	/// Indexed by ePageListType value; RefreshNeedSettingTab checks each index against the length,
	/// so a shorter array skips the later tabs.
	/// </summary>
	public UISprite[] spNeedSettingTabArr;
	public UISprite	spDungeonTitle;
	public UISprite spRecommendSetting;
	public UISprite spDungeonImage;
	
	public CharacterPerview charPreview;
	public UISprite spEmptyRuneStone;
	public UISprite spEmptyAccessory;
	public UISprite spEmptyMagicweapon;
	public GameObject goEmptyCharPreview;
	
	/// <summary>
	/// Zero-based day index derived in Open; it stays -1 until Open runs, so RefreshDataAdv would
	/// look up "DOW0" before then.
	/// </summary>
	[HideInInspector] public int settingDay = -1;
	/// <summary>
	/// The select* fields hold equipped item ids; empty or "0" means the slot is empty. They are
	/// wiped and rebuilt on every Refresh.
	/// </summary>
	[HideInInspector] public string selectCharacter;
	[HideInInspector] public string selectVehicle;
	[HideInInspector] public string selectPetData1;
	[HideInInspector] public string selectPetData2;
	[HideInInspector] public string selectRuneStone;
	[HideInInspector] public string selectAccessory;
	[HideInInspector] public string selectMagic;
	[HideInInspector] public string selectAncient;

	//////////////////////////////////////
	[Header("CLANS")]
	public UISprite sprTitleClansBoss;
	public UIClansRecommend ClansRecommend;
	
	//------------------------------------------
	public SETTYPE GetSetType()
	{
		return settype;
	}
	/// <summary>
	/// Original x positions of the accessory, magic and ancient tabs, captured in Awake before
	/// OpenClans can move them.
	/// </summary>
	private float backpos1;
	private float backpos2;
	private float backpos3;

	private Vector3 vec3;
	private Vector3 moveVec3;
	
	void Awake()
	{

		UIEventListener.Get(btnCharacter.gameObject).onClick	= (GameObject go )=> OnBtnCharList(go);
		UIEventListener.Get(btnVehicle.gameObject).onClick		= (GameObject go )=> OnBtnVehicleList(go);
		UIEventListener.Get(btnPet.gameObject).onClick			= (GameObject go )=> OnBtnPetList(go);
		UIEventListener.Get(btnRuneStone.gameObject).onClick	= (GameObject go )=> OnBtnRuneStoneList(go);
		UIEventListener.Get(btnAccessory.gameObject).onClick	= (GameObject go )=> OnBtnAccessoryList(go);
		UIEventListener.Get(btnMagic.gameObject).onClick		= (GameObject go )=> OnBtnMagicWeaponList(go);
		UIEventListener.Get(btnAncient.gameObject).onClick      = (GameObject go )=> OnBtnAncientWeaponList(go);
		
		UIEventListener.Get(btnClose.gameObject).onClick		= (GameObject go )=> OnBtnClose(go);
		
		vec3 = new Vector3();
		moveVec3 = new Vector3();

		backpos1 = btnAccessory.transform.localPosition.x;
		backpos2 = btnMagic.transform.localPosition.x;
		backpos3 = btnAncient.transform.localPosition.x;
	}
	
	public Transform previewBG;


	/// <summary>
	/// Scrolls the preview background left by 1.5 units per frame and wraps it back to 0 once x
	/// passes -435; the speed depends on frame rate.
	/// </summary>
	void Update()
	{
		moveVec3 = previewBG.localPosition;

		moveVec3.x -= 1.5f;
		if(moveVec3.x < -435)
		{
			moveVec3.x = 0;
		}

		previewBG.localPosition = moveVec3;
	}
	
	/// <summary>
	/// Shared opening steps: closes other popups, opens the base popup, shows this object and hides
	/// the detail panel.
	/// </summary>
	private void OpenBase()
	{
		UIManager.GetInstance().CloseAllPopups();
		
		base.Open();
		
		gameObject.SetActive(true);
		
		detail.gameObject.SetActive(false);
	}
	
	public void OpenClans()
	{
		OpenBase();
		settype = SETTYPE.CLANS;
		
		sprTitleClansBoss.gameObject.SetActive(true);
		ClansRecommend.gameObject.SetActive(true);

		spRecommendSetting.gameObject.SetActive(false);
		spDungeonTitle.gameObject.SetActive(false);

		// Each remaining tab takes the position of the tab hidden just below, so the clan-mode
		// tabs fill the gaps.
		btnAccessory.transform.localPosition = btnVehicle.transform.localPosition;
		btnMagic.transform.localPosition = btnPet.transform.localPosition;
		btnAncient.transform.localPosition = btnRuneStone.transform.localPosition;

		btnVehicle.gameObject.SetActive(false);
		btnPet.gameObject.SetActive(false);
		btnRuneStone.gameObject.SetActive(false);

		ClansRecommend.Refresh();
		
		// The clan type's integer value is appended to the sprite name.
		sprTitleClansBoss.spriteName = "title_text_campname_0" + (int)Main.GetInstance().bossManager.ui.GetClanType();
		sprTitleClansBoss.MakePixelPerfect();
		
		spDungeonImage.spriteName = "icon_camp_boss" + (int)Main.GetInstance().bossManager.ui.GetClanType();
		spDungeonImage.MakePixelPerfect();

		detail.Init(settype);
		Refresh(true, true);
	}
	
	public void Open()
	{
		OpenBase();
		settype = SETTYPE.ADVENTURE;
		
		sprTitleClansBoss.gameObject.SetActive(false);
		ClansRecommend.gameObject.SetActive(false);
		
		spRecommendSetting.gameObject.SetActive(true);
		spDungeonTitle.gameObject.SetActive(true);

		// Keeps the accessory tab's current y and z and restores only x, so all three tabs end up
		// sharing that y and z.
		vec3 = btnAccessory.transform.localPosition;
		vec3.x = backpos1;
		btnAccessory.transform.localPosition = vec3;

		vec3.x = backpos2;
		btnMagic.transform.localPosition = vec3;

		vec3.x = backpos3;
		btnAncient.transform.localPosition = vec3;

		btnVehicle.gameObject.SetActive(true);
		btnPet.gameObject.SetActive(true);
		btnRuneStone.gameObject.SetActive(true);

		// Parses the text after the first three characters of the day key, so "DOW3" gives 3 and
		// settingDay 2; a non-numeric suffix throws.
		settingDay = int.Parse( lormevex.GAME_DATA.stageDowKey.Substring(3)) - 1;
		
		// Sprite suffixes use settingDay+1, so day index 2 selects names ending in "03".
		spDungeonTitle.spriteName = "font_dungeon_set0"+(settingDay+1);
		spDungeonTitle.MakePixelPerfect();
		
		spDungeonImage.spriteName = "icon_adventuremode_0"+(settingDay+1);
		spDungeonImage.MakePixelPerfect();
		
		spRecommendSetting.spriteName = "img_setting_0"+(settingDay+1);
		
		detail.Init(settype);
		Refresh(true, true);
	}
	
	/// <summary>
	/// isFindFirstTab jumps to the first tab that still needs setting; isFirstPage is passed on to
	/// the list's Open. The rune-stone list also serves the accessory, magic and ancient tabs, told
	/// apart by the list type it receives.
	/// </summary>
	public void Refresh(bool isFindFirstTab = false, bool isFirstPage = true)
	{
		charList.gameObject.SetActive(false);
		vehicleList.gameObject.SetActive(false);
		petList.gameObject.SetActive(false);
		runeStoneList.gameObject.SetActive(false);
		
		btnCharacter.isChecked = false;
		btnVehicle.isChecked = false;
		btnPet.isChecked = false;
		btnRuneStone.isChecked = false;
		btnAccessory.isChecked = false;
		btnMagic.isChecked = false;
		btnAncient.isChecked = false;

		// Must run before GetFirstTabNeedSetting, the preview and the markers, because all of them
		// read the freshly loaded select* fields.
		RefreshData();
	
		if (isFindFirstTab)
		{
			currentListType = GetFirstTabNeedSetting();
		}

		switch (currentListType)
		{
			case ePageListType.CHAR:
				btnCharacter.isChecked = true;
				setSpriteCheckTab( 0 );
				charList.Open(isFirstPage);
				break;
			case ePageListType.VEHICLE:
				btnVehicle.isChecked = true;
				setSpriteCheckTab( 1 );
				vehicleList.Open(isFirstPage);
				break;
			case ePageListType.PET:
				btnPet.isChecked = true;
				setSpriteCheckTab( 2 );
				petList.Open(isFirstPage);
				break;
			case ePageListType.RUNESTONE:
				btnRuneStone.isChecked = true;
				setSpriteCheckTab( 3 );
				runeStoneList.Open(currentListType ,isFirstPage);
				break;
			case ePageListType.ACCESSORY:
				btnAccessory.isChecked = true;
				setSpriteCheckTab( 4 );
				runeStoneList.Open(currentListType ,isFirstPage);
				break;	
			case ePageListType.MAGICWEAPON:
				btnMagic.isChecked = true;
				setSpriteCheckTab( 5 );
				runeStoneList.Open(currentListType ,isFirstPage);
				break;
			case ePageListType.ANCIENT:
				btnAncient.isChecked = true;
				setSpriteCheckTab( 6 );
				runeStoneList.Open(currentListType ,isFirstPage);
				break;		
		}
		RefreshCharPreview();
		RefreshNeedSettingTab();
	}

	/// <summary>
	/// Builds the preview from the select* ids. If both character and vehicle are empty, both
	/// displays are hidden. Otherwise the vehicle shows, and the player shows only when the
	/// character id resolves to data; the preview still receives "CHAR1"/"S" when it does not.
	/// Rune, accessory, magic and ancient codes stay empty when their id is not found, and an empty
	/// code turns on that slot's empty sprite.
	/// </summary>
	private void RefreshCharPreview()
	{
		var playerInfo = PlayerInfo.GetInstance();
		
		// --- char
		string strCharCode = "CHAR1";
		string strCharGrade = "S";
		
		goEmptyCharPreview.gameObject.SetActive(false);

		if ((string.IsNullOrEmpty(selectCharacter) || selectCharacter == "0") &&
		    (string.IsNullOrEmpty(selectVehicle) || selectVehicle == "0"))
		{
			charPreview.displayPlayer.gameObject.SetActive(false);
			charPreview.displayVehicle.gameObject.SetActive(false);
		}
		else
		{
			charPreview.displayVehicle.gameObject.SetActive(true);

			CharacterData characterData = playerInfo.GetCharacterData(selectCharacter);
			if (characterData != null)
			{
				charPreview.displayPlayer.gameObject.SetActive(true);
				
				strCharCode = characterData.code;
				strCharGrade = characterData.grade;
			}				
			else
			{
				charPreview.displayPlayer.gameObject.SetActive(false);
			}				
		}
			
		// --- pet
		var info1 = playerInfo.GetPetData(selectPetData1);
		var info2 = playerInfo.GetPetData(selectPetData2);
		// --- rune
		string StrRuneTypeCode = string.Empty;
		if (lormevex.GAME_DATA.runeStoneDatas != null && lormevex.GAME_DATA.runeStoneDatas.ContainsKey(selectRuneStone))
		{
			StrRuneTypeCode = lormevex.GAME_DATA.runeStoneDatas[selectRuneStone].type;
		}		
		
		// --- acc
		string StrAccessoryCode = string.Empty;
		if (PlayerInfo.GetInstance().accessoryDataDic.dic != null && PlayerInfo.GetInstance().accessoryDataDic.dic.ContainsKey(selectAccessory))
		{
			StrAccessoryCode = PlayerInfo.GetInstance().accessoryDataDic.dic[selectAccessory].code.ToString();
		}		
		
		// --- magic
		string StrMagicweaponCode = string.Empty;
		if (PlayerInfo.GetInstance().magicDataDic.dic != null && PlayerInfo.GetInstance().magicDataDic.dic.ContainsKey(selectMagic))
		{
			StrMagicweaponCode = PlayerInfo.GetInstance().magicDataDic.dic[selectMagic].code.ToString();
		}

		// --- ancient
		string StrAncientweaponCode = string.Empty;
		if (PlayerInfo.GetInstance().ancientDataDic.dic != null && PlayerInfo.GetInstance().ancientDataDic.dic.ContainsKey(selectAncient))
		{
			StrAncientweaponCode = PlayerInfo.GetInstance().ancientDataDic.dic[selectAncient].code.ToString();
		}
		
		charPreview.Init(strCharCode, strCharGrade, selectVehicle, info1, info2, StrRuneTypeCode, StrAccessoryCode, StrMagicweaponCode, StrAncientweaponCode);
		charPreview.RefreshDisplay();
		
		
		// --- rune - empty spr
		if (string.IsNullOrEmpty(StrRuneTypeCode))
		{
			spEmptyRuneStone.gameObject.SetActive(true);
		}
		else
		{
			spEmptyRuneStone.gameObject.SetActive(false);
		}			
		
		// --- acc - empty spr
		if (string.IsNullOrEmpty(StrAccessoryCode))
		{
			spEmptyAccessory.gameObject.SetActive(true);
		}
		else
		{
			spEmptyAccessory.gameObject.SetActive(false);
		}

		// --- magic - empty spr
		if (string.IsNullOrEmpty(StrMagicweaponCode))
		{
			spEmptyMagicweapon.gameObject.SetActive(true);
		}
		else
		{
			spEmptyMagicweapon.gameObject.SetActive(false);
		}

		// Clan mode has no rune-stone tab, so its empty marker stays hidden even when no rune is
		// set.
		if (settype == SETTYPE.CLANS)
		{
			spEmptyRuneStone.gameObject.SetActive(false);
		}

	}
	
	/// <summary>
	/// Clears every slot first, so any slot missing from the loaded data ends up empty rather than
	/// keeping the previous value.
	/// </summary>
	private void RefreshData()
	{
		selectCharacter = string.Empty;
		selectVehicle = string.Empty;
		selectPetData1 = string.Empty;
		selectPetData2 = string.Empty;
		selectRuneStone = string.Empty;
		selectAccessory = string.Empty;
		selectMagic = string.Empty;
		selectAncient = string.Empty;

		switch(settype)
		{
			case SETTYPE.ADVENTURE:
				RefreshDataAdv();
				break;
			case SETTYPE.CLANS:
				RefreshDataClans();
				break;
		}		
	}

	private void RefreshDataAdv()
	{
		// For settingDay 2 this is "DOW3"; every other day's entry is skipped.
		string strCurDow = "DOW" + (settingDay+1);
		foreach( string key in lormevex.GAME_DATA.stageSettingDatas.Keys )
		{			
			// --- 요일별 datas
			if (key != strCurDow)
				continue;
			
			var subDic = lormevex.GAME_DATA.stageSettingDatas[key];
			foreach (string subKey in subDic.Keys)
			{
				// A "0" value is skipped, so that slot stays empty.
				if (subDic[subKey] == "0")	// --- 미장착이면 continue;
					continue;
				
				// Short keys map to slots; unknown keys are ignored.
				switch (subKey)
				{
					case "C":
						selectCharacter = subDic[subKey];
						break;
					case "R":
						selectVehicle = subDic[subKey];
						break;
					case "P":
						selectPetData1 = subDic[subKey];
						break;
					case "P2":
						selectPetData2 = subDic[subKey];
						break;
					case "RS":
						selectRuneStone = subDic[subKey];
						break;
					case "AC":
						selectAccessory = subDic[subKey];
						break;
					case "WP":
						selectMagic = subDic[subKey];
						break;
					case "AG":
						selectAncient = subDic[subKey];
						break;
					default:
						break;
				}					
			}				
		}
	}

	/// <summary>
	/// Reads only character, accessory, magic and ancient. A "0" value is copied as is, and the
	/// empty checks elsewhere treat it as unset.
	/// </summary>
	private void RefreshDataClans()
	{
		foreach (string key in lormevex.GAME_DATA.clansSettingDatas.Keys)
		{
			switch (key)
			{
				case "C":
					selectCharacter = lormevex.GAME_DATA.clansSettingDatas[key];
					break;
				case "AC":
					selectAccessory = lormevex.GAME_DATA.clansSettingDatas[key];
					break;
				case "WP":
					selectMagic = lormevex.GAME_DATA.clansSettingDatas[key];
					break;
				case "AG":
					selectAncient = lormevex.GAME_DATA.clansSettingDatas[key];
					break;
				
				default:
					break;
			}		
		}
	}

	/// <summary>
	/// Hides all markers, then shows one on each tab whose slot is empty. The pet tab is marked
	/// when either of its two pets is missing.
	/// </summary>
	private void RefreshNeedSettingTab()
	{
		for (int i=0; i<spNeedSettingTabArr.Length; ++i)
		{
			spNeedSettingTabArr[i].gameObject.SetActive(false);
		}

		if ((string.IsNullOrEmpty(selectCharacter) || selectCharacter == "0"))
		{
			if ((int)ePageListType.CHAR < spNeedSettingTabArr.Length)
				spNeedSettingTabArr[(int)ePageListType.CHAR].gameObject.SetActive(true);
		}			
		if ((string.IsNullOrEmpty(selectVehicle) || selectVehicle == "0"))
		{
			if ((int)ePageListType.VEHICLE < spNeedSettingTabArr.Length)
				spNeedSettingTabArr[(int)ePageListType.VEHICLE].gameObject.SetActive(true);
		}
		if (string.IsNullOrEmpty(selectPetData1) || selectPetData1 == "0" || string.IsNullOrEmpty(selectPetData2) || selectPetData2 == "0")
		{
			if ((int)ePageListType.PET < spNeedSettingTabArr.Length)
				spNeedSettingTabArr[(int)ePageListType.PET].gameObject.SetActive(true);
		}				
		if (string.IsNullOrEmpty(selectRuneStone) || selectRuneStone == "0")
		{
			if ((int)ePageListType.RUNESTONE < spNeedSettingTabArr.Length)
				spNeedSettingTabArr[(int)ePageListType.RUNESTONE].gameObject.SetActive(true);
		}		
		if (string.IsNullOrEmpty(selectAccessory) || selectAccessory == "0")
		{
			if ((int)ePageListType.ACCESSORY < spNeedSettingTabArr.Length)
				spNeedSettingTabArr[(int)ePageListType.ACCESSORY].gameObject.SetActive(true);
		}
		if (string.IsNullOrEmpty(selectMagic) || selectMagic == "0")
		{
			if ((int)ePageListType.MAGICWEAPON < spNeedSettingTabArr.Length)
				spNeedSettingTabArr[ (int)ePageListType.MAGICWEAPON].gameObject.SetActive(true);
		}
		if (string.IsNullOrEmpty(selectAncient) || selectAncient == "0")
		{
			if ((int)ePageListType.ANCIENT < spNeedSettingTabArr.Length)
				spNeedSettingTabArr[ (int)ePageListType.ANCIENT].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// True only if the current clan setting stores id under key type; empty or "0" values never
	/// match.
	/// </summary>
	public bool IsClansCurrentSettingSlot(string type, string id)
	{
		foreach (string key in lormevex.GAME_DATA.clansSettingDatas.Keys)
		{
			if (key != type)				
				continue;
			
			if (string.IsNullOrEmpty(lormevex.GAME_DATA.clansSettingDatas[key]) || lormevex.GAME_DATA.clansSettingDatas[key] == "0")				
				continue;
			
			if (id == lormevex.GAME_DATA.clansSettingDatas[key])
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same test as above, but searched across every entry of the full clan settings, so an id used
	/// in any entry counts.
	/// </summary>
	public bool IsClansSettingSlot(string type, string id)
	{
		foreach (string strDow in lormevex.GAME_DATA.clansAllSettingDatas.Keys)
		{			
			var subDic = lormevex.GAME_DATA.clansAllSettingDatas[strDow];
			foreach (string subKey in subDic.Keys)
			{
				if (subKey != type)
					continue;
				
				if (string.IsNullOrEmpty(subDic[subKey]) || subDic[subKey] == "0")	// --- 미장착이면 continue;
					continue;
				
				if (id == subDic[subKey])
				{
					return true;
				}
			}
		}
		return false;			
	}

	/// <summary>
	/// With dow empty every day is searched; otherwise only that day's key, e.g. "DOW3".
	/// </summary>
	public bool IsAdventureSettingSlot(string type, string id, string dow = "")
	{
		foreach( string key in lormevex.GAME_DATA.stageSettingDatas.Keys )
		{			
			// --- 요일별 datas
			if (!string.IsNullOrEmpty(dow) && dow != key)
				continue;
			
			var subDic = lormevex.GAME_DATA.stageSettingDatas[key];
			foreach (string subKey in subDic.Keys)
			{
				if (subKey != type)
					continue;
				
				if (string.IsNullOrEmpty(subDic[subKey]) || subDic[subKey] == "0")	// --- 미장착이면 continue;
					continue;
				
				if (id == subDic[subKey])
				{
					return true;
				}
			}
		}
		return false;		
	}

	/// <summary>
	/// Checks slots in tab order and skips tabs whose button is hidden, as in clan mode. Character
	/// is returned without a button check, and CHAR is also the fallback when nothing is missing.
	/// </summary>
	private ePageListType GetFirstTabNeedSetting()
	{
		if ((string.IsNullOrEmpty(selectCharacter) || selectCharacter == "0"))
		{
			return ePageListType.CHAR;
		}			
		if ((string.IsNullOrEmpty(selectVehicle) || selectVehicle == "0"))
		{
			if (btnVehicle.gameObject.activeSelf)
				return ePageListType.VEHICLE;
		}
		if (string.IsNullOrEmpty(selectPetData1) || selectPetData1 == "0" || string.IsNullOrEmpty(selectPetData2) || selectPetData2 == "0")
		{
			if (btnPet.gameObject.activeSelf)
				return ePageListType.PET;
		}				
		if (string.IsNullOrEmpty(selectRuneStone) || selectRuneStone == "0")
		{
			if (btnRuneStone.gameObject.activeSelf)
				return ePageListType.RUNESTONE;
		}		
		if (string.IsNullOrEmpty(selectAccessory) || selectAccessory == "0")
		{
			if (btnAccessory.gameObject.activeSelf)
				return ePageListType.ACCESSORY;
		}
		if (string.IsNullOrEmpty(selectMagic) || selectMagic == "0")
		{
			if (btnMagic.gameObject.activeSelf)
				return ePageListType.MAGICWEAPON;
		}
		if (string.IsNullOrEmpty(selectAncient) || selectAncient == "0")
		{
			if (btnAncient.gameObject.activeSelf)
				return ePageListType.ANCIENT;
		}
		
		return ePageListType.CHAR;
	}


	/// <summary>
	/// Each tab handler sets the tab and calls Refresh, which reloads the saved setting data and
	/// opens the list on its first page.
	/// </summary>
	private void OnBtnCharList(GameObject go)
	{
		currentListType = ePageListType.CHAR;
		Refresh(false, true);
	}
	
	private void OnBtnVehicleList(GameObject go)
	{
		currentListType = ePageListType.VEHICLE;
		Refresh(false, true);
	}
	
	private void OnBtnPetList(GameObject go)
	{
		currentListType = ePageListType.PET;	
		Refresh(false, true);
	}
	
	private void OnBtnRuneStoneList(GameObject go)
	{
		currentListType = ePageListType.RUNESTONE;
		Refresh(false, true);
	}
	
	private void OnBtnAccessoryList(GameObject go)
	{
		currentListType = ePageListType.ACCESSORY;
		Refresh(false, true);
	}
	
	private void OnBtnMagicWeaponList(GameObject go)
	{
		currentListType = ePageListType.MAGICWEAPON;
		Refresh(false, true);
	}

	private void OnBtnAncientWeaponList(GameObject go)
	{
		currentListType = ePageListType.ANCIENT;
		Refresh(false, true);
	}

	/// <summary>
	/// Turns every tab to its unchecked sprite, then checks only the one at index.
	/// </summary>
	private void setSpriteCheckTab( int index )
	{
		for( int i = 0; i < spCheckTabArr.Length; i++ )
		{
			spCheckTabArr[i].gameObject.SetActive( false );
			spUnCheckTabArr[i].gameObject.SetActive( true );
		}
		spCheckTabArr[ index ].gameObject.SetActive( true );
		spUnCheckTabArr[ index ].gameObject.SetActive( false );
	}

	/// <summary>
	/// Closing is blocked while no character is set, with a message that depends on the mode.
	/// Otherwise it closes all popups and refreshes the matching ready screen; in clan mode it
	/// updates the not-set marker from IsNeedSetting.
	/// </summary>
	public void OnBtnClose(GameObject go)
	{
		if ((string.IsNullOrEmpty(selectCharacter) || selectCharacter == "0"))
		{
			if (settype == SETTYPE.CLANS)
			{
				UISystemPopup.OpenPopup( string.Empty, "캐릭터가 장착되지 않았습니다.\n진영전에 참가할 캐릭터를 선택해 주세요.", "ok");
			}
			else
			{
				UISystemPopup.OpenPopup( string.Empty, TextDatas.POPUP_ADVENTURE_NOT_CHAR_SETTING, "ok");
			}			
			return;
		}
		
		UIManager.GetInstance().CloseAllPopups();

		if (settype == SETTYPE.ADVENTURE)
		{
			UIManager.GetInstance().AdventureReadyPanel.Refresh();
		}
		else if (settype == SETTYPE.CLANS)
		{
			UIManager.GetInstance().ClansReady.sprNotSet.gameObject.SetActive(UIManager.GetInstance().ClansReady.IsNeedSetting());
		}
	}
}
