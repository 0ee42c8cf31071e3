/*
 * Shows a detail popup for one character, pet, vehicle or relic (accessory, rune stone, magic,
 * ancient) chosen in the adventure setting screen, and sends an equip request for it. Each Open
 * overload first sets isEpuip by comparing the item with the current selection on UIManager's
 * popupAdventureSetting. It then calls the parameterless Open to reset the view, and fills the
 * title, the comment and one slot. m_type and the sel* fields record what was shown, so the equip
 * button can route to EquipAdv or EquipClans by settype, which Init must set beforehand. The popup
 * closes itself after every equip click.
 */
using UnityEngine;

public class UIPopupAdventureSettingDetail : MonoBehaviour
{

    public UISprite spBgSlot1;
	public UISprite spBgSlot2;
	public UIButton btnEquip;
	public UIButton btnClose;
	public UILabel lblTitle;
	public UILabel lblComment;
	
    /// <summary>
    /// Set only through Init; Equip uses it to choose between the adventure request and the clan
    /// request.
    /// </summary>
    private UIPopupAdventureSetting.SETTYPE settype;
    /// <summary>
    /// Set by the Open overload that ran last; it is NONE after the bare Open, and then neither
    /// equip method sends a request.
    /// </summary>
    private TYPE m_type;

	/// <summary>
	/// Sprite on the equip button, fetched in Awake; Open switches its sprite name between the on
	/// and off looks.
	/// </summary>
	private UISprite spEquip;

	private PetData selPetData=null;
	private CharacterData selCharData=null;
	/// <summary>
	/// Each slot is created once by CreateSlot and then reused; runeSlot displays all four relic
	/// kinds.
	/// </summary>
	private RuneStoneSlot runeSlot=null;
	private CharSlot charSlot=null;
	private PetSlot petSlot=null;
	private VehicleSlotForAdventure vehicleSlot=null;


	/// <summary>
	/// True when the shown item is not the current selection and false when it is; the value is
	/// passed unchanged as the first argument of both setting-equip requests.
	/// </summary>
	private bool isEpuip = true;

    /// <summary>
    /// Kind of item the popup is showing; EquipAdv and EquipClans map it to a short category code.
    /// </summary>
    private enum TYPE
    {
        NONE,
        CHAR,
        VEHICLE,
        PET,
        RUNE,
        ACC,
        MAGIC,
        ANCIENT,
    }

	/// <summary>
	/// Codes of the vehicle and relics shown last; each is overwritten only by its own Open path,
	/// so older values remain after another kind is shown.
	/// </summary>
	private string selVehicleCode=string.Empty;
    private string selAccCode = string.Empty;
	private string selRuneCode	= string.Empty;
    private string selMagicCode = string.Empty;
	private string selAncientCode	= string.Empty;

	void Awake()
	{
		// Removing each handler before adding it keeps it subscribed at most once.
		UIEventListener.Get(btnClose.gameObject).onClick -= Close;
		UIEventListener.Get(btnClose.gameObject).onClick += Close;
        UIEventListener.Get(btnEquip.gameObject).onClick -= Equip;
        UIEventListener.Get(btnEquip.gameObject).onClick += Equip;

		spEquip = btnEquip.GetComponentInChildren<UISprite>();

		transform.localPosition = new Vector3(-215, 330, -50);
	}

	public void Init(UIPopupAdventureSetting.SETTYPE value)
	{
		settype = value;
	}

	/// <summary>
	/// Creates each slot on the first call from the prefab of the matching list on
	/// popupAdventureSetting, parents it here and places it; later calls skip any slot that already
	/// exists.
	/// </summary>
	private void CreateSlot()
	{
		if (runeSlot == null)
		{
			runeSlot = (RuneStoneSlot)GameObject.Instantiate(UIManager.GetInstance().popupAdventureSetting.runeStoneList.slotPrefab);
			runeSlot.transform.parent = transform;
			runeSlot.transform.localPosition = new Vector3(-38, -250, -20);
		}
		
		if (charSlot == null)
		{
			charSlot = (CharSlot)GameObject.Instantiate(UIManager.GetInstance().popupAdventureSetting.charList.slotPrefab);
			charSlot.transform.parent = transform;
			charSlot.transform.localPosition = new Vector3(12, -305, -22);
			charSlot.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
			charSlot.spAdventureEquip.transform.localScale = new Vector3(61, 44, 1f);
		}
		
		if (petSlot == null)
		{
			petSlot = (PetSlot)GameObject.Instantiate(UIManager.GetInstance().popupAdventureSetting.petList.slotPrefab);
			petSlot.transform.parent = transform;
			petSlot.transform.localPosition = new Vector3(14, -292, -23);
		}
		
		
		if (vehicleSlot == null)
		{
			vehicleSlot = (VehicleSlotForAdventure)GameObject.Instantiate(UIManager.GetInstance().popupAdventureSetting.vehicleList.slotPrefab);
			vehicleSlot.transform.parent = transform;
			// Uses the same position as petSlot; Open hides every slot, so at most one of the two
			// is visible.
			vehicleSlot.transform.localPosition = new Vector3(14, -292, -23);

			// Changes only z and keeps the prefab's x and y, which sets the depth of the equip
			// marker, the level label and the name panel.
			vehicleSlot.spAdventureEquip.transform.localPosition = new Vector3(vehicleSlot.spAdventureEquip.transform.localPosition.x, vehicleSlot.spAdventureEquip.transform.localPosition.y,
			                                                                   -35);

			vehicleSlot.lblLevel.transform.localPosition = new Vector3(vehicleSlot.lblLevel.transform.localPosition.x, vehicleSlot.lblLevel.transform.localPosition.y, 
			                                                           -50);
			vehicleSlot.pnlName.transform.localPosition = new Vector3(vehicleSlot.pnlName.transform.localPosition.x, vehicleSlot.pnlName.transform.localPosition.y, 
			                                                          -12);
		}
	}

    /// <summary>
    /// Resets to an empty state: it makes sure the slots exist, clears the type and texts, hides
    /// all slots and both frames, and shows the equip button. It reads isEpuip for the button
    /// sprite, so every overload sets isEpuip before calling it.
    /// </summary>
    public void Open()
    {
        CreateSlot();

        m_type = TYPE.NONE;
        lblTitle.text = string.Empty;
        lblComment.text = string.Empty;
        this.gameObject.SetActive(true);
        
        spBgSlot1.gameObject.SetActive(false);
        spBgSlot2.gameObject.SetActive(false);
        
        runeSlot.gameObject.SetActive(false);
        charSlot.gameObject.SetActive(false);
        petSlot.gameObject.SetActive(false);
        vehicleSlot.gameObject.SetActive(false);
        
        btnEquip.gameObject.SetActive(true);
        if (isEpuip)
            spEquip.spriteName = "btn_equip";
        else
            spEquip.spriteName = "btn_equip_off";
    }
    
    public void Open(CharacterData cd)
    {
        selCharData = cd;

        // Compared by id; if selectCharacter equals cd.id, isEpuip becomes false.
        isEpuip = !(UIManager.GetInstance().popupAdventureSetting.selectCharacter == cd.id);
        
        Open();
        
        m_type = TYPE.CHAR;
        lblTitle.text = TextDatas.GetInstance().CHAR_NAMES[cd.code];
        charSlot.gameObject.SetActive(true);
        charSlot.setData(cd,true);
        lblComment.text = charSlot.getCardText(-1, cd);

        // The equipped marker shows only for the character that is already selected; the setting
        // marker is always hidden here.
        charSlot.spAdventureEquip.gameObject.SetActive(!isEpuip);
        charSlot.spAdventureSetting.gameObject.SetActive(false);
        
        // An already selected character gets no button at all, while pets and relics keep theirs
        // with the off sprite.
        if (isEpuip == false)
            btnEquip.gameObject.SetActive(false);
    }
    
    public void Open(PetData pd)
    {
        selPetData = pd;

        // A pet counts as selected when its petID matches either of the two selected pet slots.
        isEpuip = !(UIManager.GetInstance().popupAdventureSetting.selectPetData1 == pd.petID || UIManager.GetInstance().popupAdventureSetting.selectPetData2 == pd.petID);
        
        Open();
        
        m_type = TYPE.PET;

        spBgSlot2.gameObject.SetActive(true);
        
        lblTitle.text = pd.name;
		// Ability text comes from popupChangePet with two colour tags; the purple tag appended
		// next colours the perk lines that follow.
		lblComment.text = UIManager.GetInstance().popupChangePet.getAbillityInfo(pd, TextDatas.INFO_PET_WINGCOIN_MULTIPLE2, 
                                                                                     TextDatas.INFO_PET_MONEYBONUS2, TextDatas.INFO_PET_DISTANCEBONUS2,
                                                                                     "[ffc600]", "[82df09]");
        lblComment.text+="[b96dff]";
        
        // The first three perks are indexed without a length check, so perks needs at least three
        // entries; empty strings mean no perk and are skipped.
        if (pd.perks[0] != string.Empty)
            lblComment.text += "\n*" + PlayerInfo.GetInstance().petDatasDic.getPerkText(pd.perks[0],false);
        if (pd.perks[1] != string.Empty)
            lblComment.text += "\n*" + PlayerInfo.GetInstance().petDatasDic.getPerkText(pd.perks[1],false);
        if (pd.perks[2] != string.Empty)
            lblComment.text += "\n*" + PlayerInfo.GetInstance().petDatasDic.getPerkText(pd.perks[2],false);
        // A fourth perk is read only when the array is longer than three.
        if (pd.perks.Length>3 && pd.perks[3] != string.Empty)
        lblComment.text += "\n*" + PlayerInfo.GetInstance().petDatasDic.getPerkText(pd.perks[3],false);

        petSlot.gameObject.SetActive(true);
        petSlot.SetSlotData(pd);
        
        petSlot.spAdventureEquip.gameObject.SetActive(!isEpuip);
        petSlot.spAdventureSetting.gameObject.SetActive(false);
    }
        
    /// <summary>
    /// Opens a relic by code and type. The code is looked up in the player's dictionary for that
    /// kind, or in the game data table for rune stones. If no branch matches, the popup is hidden
    /// right after the reset.
    /// </summary>
    public void Open(string code, UIPopupRelicInfo.TYPE type)
    {
        // A type not listed here leaves isEpuip at its previous value.
        switch (type)
        {
            case UIPopupRelicInfo.TYPE.accessory :
                isEpuip = !(UIManager.GetInstance().popupAdventureSetting.selectAccessory == code);
                break;
            case UIPopupRelicInfo.TYPE.runestone :
                isEpuip = !(UIManager.GetInstance().popupAdventureSetting.selectRuneStone == code);
                break;
            case UIPopupRelicInfo.TYPE.magic :
                isEpuip = !(UIManager.GetInstance().popupAdventureSetting.selectMagic == code);
                break;
            case UIPopupRelicInfo.TYPE.ancient :
                isEpuip = !(UIManager.GetInstance().popupAdventureSetting.selectAncient == code);
                break;
        }
        
        Open();

        // All four relic kinds share runeSlot and the first background frame.
        runeSlot.gameObject.SetActive(true);
        spBgSlot1.gameObject.SetActive(true);
        
        if (type == UIPopupRelicInfo.TYPE.accessory && PlayerInfo.GetInstance().accessoryDataDic.dic.ContainsKey(code))
        {   
            m_type = TYPE.ACC;
            selAccCode = code;

            AccessoryData ad = PlayerInfo.GetInstance().accessoryDataDic.dic[code];
            lblTitle.text = ad.m_name;
            lblComment.text = UIManager.GetInstance().popupRelicBag.popupRelicInfo.GetCommentAccessory(ad, code);
            
            // An accessory has a single bless; an empty string means it has none.
            if (ad.bless != string.Empty)
                lblComment.text += "\n\n[b96dff]*" + PlayerInfo.GetInstance().magicDataDic.getBlessText(ad.bless,false);

            runeSlot.SetData(code, "TYPE_LIST_ALL_ACC");
        }
        else if (type == UIPopupRelicInfo.TYPE.runestone && lormevex.GAME_DATA.runeStoneDatas.ContainsKey(code))
        {
            m_type = TYPE.RUNE;
			selRuneCode = code;
            // The title is keyed by the rune stone's type from the game data, not by its code.
            lblTitle.text = TextDatas.GetInstance().RUNESTONE_NAMES[lormevex.GAME_DATA.runeStoneDatas[code].type];
            lblComment.text = UIManager.GetInstance().popupRelicBag.popupRelicInfo.GetCommentRuneStone(code);
            runeSlot.SetData(code, "TYPE_LIST_ALL_RUNESTONE");
        }
        else if (type == UIPopupRelicInfo.TYPE.magic && PlayerInfo.GetInstance().magicDataDic.dic.ContainsKey(code))
        {
            m_type = TYPE.MAGIC;
            selMagicCode = code;

            MagicData md = PlayerInfo.GetInstance().magicDataDic.dic[code];
            lblTitle.text = md.m_name;
            lblComment.text = UIManager.GetInstance().popupRelicBag.popupRelicInfo.GetCommentMagic(md, code);
            lblComment.text += "\n[b96dff]";
            
            // Three bless entries are read by index, so bless needs at least three; empty entries
            // are skipped.
            if (md.bless[0] != string.Empty)
                lblComment.text +="\n*"+PlayerInfo.GetInstance().magicDataDic.getBlessText(md.bless[0],false);
            if (md.bless[1] != string.Empty)
                lblComment.text += "\n*" + PlayerInfo.GetInstance().magicDataDic.getBlessText(md.bless[1],false);
            if (md.bless[2] != string.Empty)
                lblComment.text += "\n*" + PlayerInfo.GetInstance().magicDataDic.getBlessText(md.bless[2],false);    

            runeSlot.SetData(code, "TYPE_LIST_ALL_MAGIC");
        }
        else if (type == UIPopupRelicInfo.TYPE.ancient && PlayerInfo.GetInstance().ancientDataDic.dic.ContainsKey(code))
        {
            m_type = TYPE.ANCIENT;
            selAncientCode = code;
            
            MagicData md = PlayerInfo.GetInstance().ancientDataDic.dic[code];
            lblTitle.text = md.m_name;
            lblComment.text = UIManager.GetInstance().popupRelicBag.popupRelicInfo.GetCommentAncient(md, code);
            lblComment.text += "\n[b96dff]";
            
            // Bless text for ancients is also looked up through magicDataDic.
            if (md.bless[0] != string.Empty)
                lblComment.text +="\n*"+PlayerInfo.GetInstance().magicDataDic.getBlessText(md.bless[0],false);
            if (md.bless[1] != string.Empty)
                lblComment.text += "\n*" + PlayerInfo.GetInstance().magicDataDic.getBlessText(md.bless[1],false);
            if (md.bless[2] != string.Empty)
                lblComment.text += "\n*" + PlayerInfo.GetInstance().magicDataDic.getBlessText(md.bless[2],false);
            
            runeSlot.SetData(code, "TYPE_LIST_ALL_ANCIENT");
        }
        else
        {
            Close(null);
        }
        
        // These marker lines run for every type, including the case where the popup was just
        // closed.
        runeSlot.spAdventureEquip.gameObject.SetActive(!isEpuip);
        runeSlot.spAdventureSetting.gameObject.SetActive(false);
    }

	/// <summary>
	/// Opens a vehicle by code; the same code keys CHAR_NAMES and CHAR_INFOS for the title and the
	/// description.
	/// </summary>
	public void Open(string code_p)
	{
		selVehicleCode = code_p;

		isEpuip = !(UIManager.GetInstance().popupAdventureSetting.selectVehicle == code_p);
		
		Open();
		
		m_type = TYPE.VEHICLE;
		lblTitle.text = TextDatas.GetInstance().CHAR_NAMES[code_p];
		lblComment.text = TextDatas.GetInstance().CHAR_INFOS[code_p];		
		vehicleSlot.gameObject.SetActive(true);
		vehicleSlot.SetData(code_p);

		vehicleSlot.spAdventureEquip.gameObject.SetActive(!isEpuip);
	}

	private void Close(GameObject obj)
	{
		this.gameObject.SetActive(false);
    }  

    /// <summary>
    /// Sends the request that matches settype and then closes; any other settype sends nothing but
    /// still closes.
    /// </summary>
    private void Equip(GameObject obj)
    {
        switch (settype)
        {
            case UIPopupAdventureSetting.SETTYPE.ADVENTURE:
                EquipAdv();
                break;
            case UIPopupAdventureSetting.SETTYPE.CLANS:
                EquipClans();
                break;
        }
        Close(null);
    }

    private void EquipAdv()
    {
        // Day key from the zero-based settingDay, e.g. settingDay 2 gives "DOW3".
        string day = "DOW" + (UIManager.GetInstance().popupAdventureSetting.settingDay + 1).ToString();
        switch (m_type)
		{
            case TYPE.CHAR:
				// Each case pairs a category code with the stored id or code of the item shown.
				NetworkManager.GetInstance().SendStageSettingEquip(isEpuip, day, "C", selCharData.id);
                break;
            case TYPE.VEHICLE:
                NetworkManager.GetInstance().SendStageSettingEquip(isEpuip, day, "R", selVehicleCode);
                break;
            case TYPE.PET:
                // Sky pets use category "P" and other pets use "P2".
                if (selPetData.isSky)
                    NetworkManager.GetInstance().SendStageSettingEquip(isEpuip, day, "P", selPetData.petID);
                else
                    NetworkManager.GetInstance().SendStageSettingEquip(isEpuip, day, "P2", selPetData.petID);
                break;
            case TYPE.RUNE:
                NetworkManager.GetInstance().SendStageSettingEquip(isEpuip,day, "RS", selRuneCode);
                break;
            case TYPE.ACC:
                NetworkManager.GetInstance().SendStageSettingEquip(isEpuip,day, "AC", selAccCode);
                break;
            case TYPE.MAGIC:
                NetworkManager.GetInstance().SendStageSettingEquip(isEpuip, day, "WP", selMagicCode);
                break;
            case TYPE.ANCIENT:
                NetworkManager.GetInstance().SendStageSettingEquip(isEpuip, day, "AG", selAncientCode);
                break;
        }
    }

    /// <summary>
    /// Clan settings cover only characters and three relic kinds; for a vehicle, pet or rune stone
    /// nothing is sent. The setting screen is refreshed afterwards whether or not a request went
    /// out.
    /// </summary>
    private void EquipClans()
    {
        switch (m_type)
        {
            case TYPE.CHAR:
                NetworkManager.GetInstance().SendClansSettingEquip(isEpuip, "C", selCharData.id);
                break;
            case TYPE.ACC:
                NetworkManager.GetInstance().SendClansSettingEquip(isEpuip, "AC", selAccCode);
                break;
            case TYPE.MAGIC:
                NetworkManager.GetInstance().SendClansSettingEquip(isEpuip, "WP", selMagicCode);
                break;
            case TYPE.ANCIENT:
                NetworkManager.GetInstance().SendClansSettingEquip(isEpuip, "AG", selAncientCode);
                break;
        }
        UIManager.GetInstance().popupAdventureSetting.Refresh(false);
    }
}
