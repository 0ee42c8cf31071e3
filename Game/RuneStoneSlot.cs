/*
 * Shows one relic (a rune stone, accessory, fossil, magic weapon or ancient weapon) as an icon, a
 * grade badge, a grade frame and a level or name label, and sends clicks on it to whichever relic
 * page or popup is open. Callers fill the slot through SetData (by relic id, looked up in
 * lormevex.GAME_DATA or PlayerInfo dictionaries), SetDataOnlyIcon, SetDataOnlyIconByType (built
 * from a type string), or SetEmpty. These write the _relicId, typeRelic and _data* fields that
 * OnClickRuneStone reads later. The pnlCheck sprite is the slot's selected state, and the enchant
 * and sell popups are told each add or remove so their lists match the check marks.
 */
using System;
using UnityEngine;
using UIPopupRelicBook = UIPopupRelicBag;

// 룬스톤 관련 
public class RuneStoneSlot : MonoBehaviour
{
    /// <summary>
    /// Category keys for IsAdventureSettingSlot, IsClansSettingSlot and the alerts: RS is passed
    /// for rune stones, AC for accessories, WP for magic weapons and AG for ancient weapons.
    /// </summary>
    public const string RS = "RS";
    public const string AC = "AC";
    public const string WP = "WP";
    public const string AG = "AG";

    /// <summary>
    /// Horizontal placement for lblLevel, applied by TextAlign: CENTER moves the label to local x
    /// 50 and RIGHT moves it to x 61.
    /// </summary>
    enum POS
    {
        CENTER,
        RIGHT,
    }

    /// <summary>
    /// Icon sprite; its spriteName is the rune stone type, RST_M1 or RST_M2, relicItemNN,
    /// magicWeaponNN, ancientWeaponNN or a fossil id, depending on the relic.
    /// </summary>
    public UISprite		pnlRuneStone;

    /// <summary>
    /// pnlGrade is the class badge (bg_class_*) and pnlRuneStoneBack is the frame (relic_slot_*);
    /// most setters pick the pair together from the relic's grade.
    /// </summary>
    public UISprite		pnlGrade;
    public UISprite		pnlRuneStoneBack;
    /// <summary>
    /// spBlock is an overlay: SetData(id, type, bBlock) shows it when bBlock is true, and
    /// SetDataOnlyIconByType shows it when bBlock is false.
    /// </summary>
    public UISprite		spBlock;
    public UISprite		spNew;
    /// <summary>
    /// Holds either a color-tagged "Lv.N" string or a short fragment of a relic name, depending on
    /// which setter ran last.
    /// </summary>
    public UILabel		lblLevel;
    public UIButton     btnClick;
    /// <summary>
    /// Its active state is the slot's selection on the enchant and sell pages; OnClickRuneStone and
    /// RelicSell decide between select and deselect by reading it.
    /// </summary>
    public UISprite     pnlCheck;

    /// <summary>
    /// Ribbon shown when the relic is placed in an adventure or clan setting; SetData switches its
    /// sprite between bg_ad_ribbon3 and bg_ca_ribbon3.
    /// </summary>
    public UISprite     spAdventureSetting;
    public UISprite     spAdventureEquip;
    /// <summary>
    /// Frame used instead of pnlRuneStoneBack in the fossil branch of SetDataOnlyIconByType when
    /// pnlGrade or pnlRuneStoneBack is missing.
    /// </summary>
    public UISprite spAchiveFossilBack;

    /// <summary>
    /// Key into the relic dictionaries. SetData, SetDataOnlyIcon and SetEmpty set it (SetEmpty sets
    /// it to empty); SetDataOnlyIconByType leaves it as it was.
    /// </summary>
    public string		        _relicId;
    /// <summary>
    /// -1 means no level is shown: an empty slot, a POWER or SUPER stone, an accessory, or a book
    /// magic entry. Otherwise it holds the rune stone, fossil or magic level.
    /// </summary>
    public int                  level;  
    /// <summary>
    /// While this is 0 or more, OnClickRuneStone returns right after the lock check and does
    /// nothing else.
    /// </summary>
    public int                  targetSlotIndex = -1;

    /// <summary>
    /// Set only by SetDataOnlyIconByType, to the type string (not the list type); the book branch
    /// of OnClickRuneStone passes it to popupRelicInfo.Open.
    /// </summary>
    string                      typeRelic;

    /// <summary>
    /// Cached records of the shown relic. The book branch of OnClickRuneStone dereferences the one
    /// that matches the tab, so that record must have been filled by a setter for the same relic
    /// kind.
    /// </summary>
    P_RuneStoneData				_dataRuneStone;
    P_AccessoryData 			_dataAcc;
    P_FossilData		        _dataFossil;
    MagicData                   _dataMagic;

    /// <summary>
    /// When true, OnClickRuneStone ignores every click.
    /// </summary>
    public bool isClickLock;

    /// <summary>
    /// Removing the handler before adding it leaves exactly one OnClickRuneStone registration even
    /// if the listener already had it. The fixed offsets below then lay out the back, badge, icon
    /// and label around the centered frame.
    /// </summary>
    void Start()
    {
        if (btnClick != null)
        {
            UIEventListener.Get(btnClick.gameObject).onClick -= OnClickRuneStone;	
            UIEventListener.Get(btnClick.gameObject).onClick += OnClickRuneStone;
        }
        
        if(pnlRuneStoneBack != null)
        {
            // Center pivot so that the frame position (50, -54) is its middle; the other widgets
            // are placed in the same local space.
            pnlRuneStoneBack.pivot = UIWidget.Pivot.Center;
            pnlRuneStoneBack.transform.localPosition = new Vector3(50 , -54 , 0);

            if(pnlGrade != null)
                pnlGrade.transform.localPosition = new Vector3(16, -91, -2);
            if(pnlRuneStone != null)
                pnlRuneStone.transform.localPosition = new Vector3(52.5f , -43.5f, -10.0f);
            if(lblLevel != null)
            {
                lblLevel.transform.localPosition = new Vector3(lblLevel.transform.localPosition.x , -89 , -1.5f);
                lblLevel.transform.localScale = new Vector3(19 , 19 , 1);
            }

            // Only when a block overlay exists, the frame's parent is moved to z -20; its x and y
            // are kept.
            if(spBlock != null)
            {
                pnlRuneStoneBack.transform.parent.localPosition = new Vector3(pnlRuneStoneBack.transform.parent.localPosition.x , pnlRuneStoneBack.transform.parent.localPosition.y , -20);
            }

        }

     }
    

    /// <summary>
    /// Selects this rune stone as enchant material. It runs directly or is handed to
    /// ViewAdventureSetAlert as the callback when the stone is in an adventure setting.
    /// </summary>
    public void DoEnchant()
    {
        pnlCheck.gameObject.SetActive(true);
        UIManager.GetInstance().popupRelicBag.popupRuneStoneEnchant.AddEnchantMaterial(_relicId);
    }

    /// <summary>
    /// Single selection: it clears the check mark on the slot stored in selSlot, stores this slot
    /// instead and passes its id to SetAddMagic. For example, picking slot B after slot A leaves
    /// only B checked and selSlot pointing to B.
    /// </summary>
    public void DoMagicweaponEnchant()
    {
        pnlCheck.gameObject.SetActive(true);
        if (UIManager.GetInstance().popupRelicBag.popupMagicWeaponEnchant.selSlot != null && UIManager.GetInstance().popupRelicBag.popupMagicWeaponEnchant.selSlot.pnlCheck != null)
        {
            UIManager.GetInstance().popupRelicBag.popupMagicWeaponEnchant.selSlot.pnlCheck.gameObject.SetActive(false);
        }
        UIManager.GetInstance().popupRelicBag.popupMagicWeaponEnchant.selSlot = this;
        UIManager.GetInstance().popupRelicBag.popupMagicWeaponEnchant.SetAddMagic(_relicId);
    }

    /// <summary>
    /// Same single-selection steps as DoMagicweaponEnchant, but against popupAncientEnchant.
    /// </summary>
    public void DoAncientEnchant()
    {
        pnlCheck.gameObject.SetActive(true);
        if (UIManager.GetInstance().popupRelicBag.popupAncientEnchant.selSlot != null && UIManager.GetInstance().popupRelicBag.popupAncientEnchant.selSlot.pnlCheck != null)
        {
            UIManager.GetInstance().popupRelicBag.popupAncientEnchant.selSlot.pnlCheck.gameObject.SetActive(false);
        }
        UIManager.GetInstance().popupRelicBag.popupAncientEnchant.selSlot = this;
        UIManager.GetInstance().popupRelicBag.popupAncientEnchant.SetAddMagic(_relicId);
    }

    /// <summary>
    /// Checks run in a fixed order and the first match wins: lock, target index, system relic list,
    /// adventure setting, magic enchant page, ancient enchant page, rune stone enchant page, sell
    /// pages (RelicSell), then book or detail view. Moving a branch changes which page handles the
    /// click.
    /// </summary>
    void OnClickRuneStone(GameObject go)
    {
        if (isClickLock)
            return;

        if ( targetSlotIndex >= 0) 
        {
            return;
        }

        // When the system relic list is open, the detail opens in the system popup's relicInfo
        // with isBuy true and isSND false, whatever the relic bag page is.
        if (UISystemPopup.GetInstance().popupRelicList.gameObject.activeInHierarchy) 
        {
            ViewDetail(ref UISystemPopup.GetInstance().relicInfo , true, false);            
            return;
        }

        // With the adventure setting popup open, its rune stone list handles the selection, given
        // this slot's GameObject.
        if ( UIManager.GetInstance().popupAdventureSetting.gameObject.activeInHierarchy ) 
        {
            UIManager.GetInstance().popupAdventureSetting.runeStoneList.OnClickSlot(this.gameObject);
            return;
        }


        // Magic enchant page: a click toggles this slot. Deselecting clears selSlot and sends
        // string.Empty to SetAddMagic. Selecting goes through the adventure or clan alert first
        // when the weapon is placed there.
        if (UIManager.GetInstance().popupRelicBag.pageType == UIPopupRelicBag.TYPE_LIST_ENCHANT_MAGIC)
        {
            if (pnlCheck != null && pnlCheck.gameObject.activeSelf)
            {
                pnlCheck.gameObject.SetActive(false);
                UIManager.GetInstance().popupRelicBag.popupMagicWeaponEnchant.selSlot = null;
                UIManager.GetInstance().popupRelicBag.popupMagicWeaponEnchant.SetAddMagic(string.Empty);
            }
            else if (pnlCheck != null && !pnlCheck.gameObject.activeSelf)
            {
                // The last argument to ViewAdventureSetAlert is false for an adventure setting and
                // true for a clan setting. DoMagicweaponEnchant is handed over as the callback and
                // is not called here.
                if (UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot(WP, _relicId))
                {
                    UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.MAGIC, UIManager.ADV_TYPE2.ETC, DoMagicweaponEnchant, false);
                }
                else if (UIManager.GetInstance().popupAdventureSetting.IsClansSettingSlot(WP, _relicId))
                {
                    UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.MAGIC, UIManager.ADV_TYPE2.ETC, DoMagicweaponEnchant, true);
                }
                else
                {
                    DoMagicweaponEnchant();
                }
            }

            // The return keeps the click from reaching the sell and detail branches below while
            // this page is active.
            return;
        }

        // Ancient enchant page: same toggle and alert flow as the magic branch, using the AG key
        // and popupAncientEnchant.
        if (UIManager.GetInstance().popupRelicBag.pageType == UIPopupRelicBag.TYPE_LIST_ENCHANT_ANCIENT)
        {
            if (pnlCheck != null && pnlCheck.gameObject.activeSelf)
            {
                pnlCheck.gameObject.SetActive(false);
                UIManager.GetInstance().popupRelicBag.popupAncientEnchant.selSlot = null;
                UIManager.GetInstance().popupRelicBag.popupAncientEnchant.SetAddMagic(string.Empty);
            }
            else if (pnlCheck != null && !pnlCheck.gameObject.activeSelf)
            {
                if (UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot(AG, _relicId))
                {
                    UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.ANCIENT, UIManager.ADV_TYPE2.ETC, DoAncientEnchant, false);
                }
                else if (UIManager.GetInstance().popupAdventureSetting.IsClansSettingSlot(AG, _relicId))
                {
                    UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.ANCIENT, UIManager.ADV_TYPE2.ETC, DoAncientEnchant, true);
                }
                else
                {
                    DoAncientEnchant();
                }
            }

            return;
        }

        // Rune stone enchant page: several slots can be checked. Deselecting removes this id from
        // the materials. Selecting first asks IsCanAddEnchantMaterial, and only a SUCCESS result
        // adds the stone.
        if ( UIManager.GetInstance().popupRelicBag.pageType == UIPopupRelicBag.TYPE_LIST_ENCHANT ) 
        {
            if (pnlCheck != null && pnlCheck.gameObject.activeSelf)
            {
                pnlCheck.gameObject.SetActive(false);
                UIManager.GetInstance().popupRelicBag.popupRuneStoneEnchant.RemoveEnchantMaterial(_relicId);
            }
            else
            {
                UIPopupRuneStoneEnchant.eResultCheckEnchant result = UIManager.GetInstance().popupRelicBag.popupRuneStoneEnchant.IsCanAddEnchantMaterial();
                // Only the adventure setting is checked for rune stones; no clan check is made.
                // The other two results open a message popup and change no selection.
                if (pnlCheck != null && result == UIPopupRuneStoneEnchant.eResultCheckEnchant.SUCCESS)
                {
                    if (UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot(RS, _relicId))
                    {
                        UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.RUNE, UIManager.ADV_TYPE2.ETC, DoEnchant, false);
                    }
                    else
                    {
                        DoEnchant();
                    }
                }
                else if (result == UIPopupRuneStoneEnchant.eResultCheckEnchant.EXCEED_MAX_LEVEL)
                {
                    UISystemPopup.OpenPopup("", TextDatas.POPUP_RUNESTONE_ENCHANT_MAX_LEVEL, "ok");
                }
                else if (result == UIPopupRuneStoneEnchant.eResultCheckEnchant.EXCEED_MAX_COUNT)
                {
                    // The count message is formatted with UIPopupRuneStoneEnchant.MAX_NUM_MATERIAL
                    // as its argument.
                    string textMaxNum = string.Format(TextDatas.POPUP_RUNESTONE_ENCHANT_MAX_NUM, UIPopupRuneStoneEnchant.MAX_NUM_MATERIAL);
                    UISystemPopup.OpenPopup("", textMaxNum, "ok");
                }
            }

            return;
        }

        // RelicSell returns true only on a sell page where pnlCheck exists, and then it has
        // handled the click.
        if (RelicSell())
            return;


        // Book page: the slot came from SetDataOnlyIconByType, so a preview record is built from
        // the cached type data instead of a looked-up id, and opened by tab type.
        if ( UIManager.GetInstance().popupRelicBag.pageType == UIPopupRelicBag.TYPE_LIST_BOOK ) 
        {
            switch (UIManager.GetInstance().popupRelicBag.popupRelicBook.tab_type)
            {
                case UIPopupRelicBook.TYPE_LIST_ALL_ACC:
                    {
                        // Accessory preview: a fresh AccessoryData with grade A and the code from
                        // _dataAcc.t, passed to setAccessoryAbillity before the info popup opens.
                        AccessoryData newAccData = new AccessoryData();
                        newAccData.m_grade = AccessoryData.GRADE.A;

                        newAccData.code = _dataAcc.t;

                        PlayerInfo.GetInstance().accessoryDataDic.setAccessoryAbillity(newAccData);
                        UIManager.GetInstance().popupRelicBag.popupRelicInfo.Open(newAccData, typeRelic);
                    }
                    break;

                case UIPopupRelicBook.TYPE_LIST_ALL_RUNESTONE:
                    {
                        // Rune stone preview: a new record with the cached type and the exp value
                        // from GetRuneStoneMaxExp.
                        P_RuneStoneData bookRuneStone = new P_RuneStoneData();
                        bookRuneStone.type = _dataRuneStone.type;
                        bookRuneStone.exp = PlayerInfo.GetInstance().GetRuneStoneMaxExp();
                        UIManager.GetInstance().popupRelicBag.popupRelicInfo.Open(bookRuneStone, typeRelic);
                    }
                    break;

                case UIPopupRelicBook.TYPE_LIST_ALL_MAGIC:
                    UIManager.GetInstance().popupRelicBag.popupRelicInfo.Open(_dataMagic, typeRelic);
                    break;

                case UIPopupRelicBook.TYPE_LIST_ALL_FOSSIL:
                    UIManager.GetInstance().popupRelicBag.popupRelicInfo.Open(_dataFossil, typeRelic);
                    break;

                case UIPopupRelicBook.TYPE_LIST_ALL_ANCIENT:
                    // Ancient entries use MagicData as well, but open through OpenAncientBook.
                    UIManager.GetInstance().popupRelicBag.popupRelicInfo.OpenAncientBook(_dataMagic, typeRelic);
                    break;
            }
        }
        else
        {         
            // In all other pages, the relic bag's own info popup shows the detail with isBuy false
            // and isSND true.
            ViewDetail(ref UIManager.GetInstance().popupRelicBag.popupRelicInfo, false, true);
        }
    }


    /// <summary>
    /// Finds the relic kind by probing dictionaries in a fixed order: game rune stones, game
    /// accessories, game fossils, then the player's magic and ancient dictionaries. The first one
    /// containing _relicId decides the TYPE. If none does, or the id is empty, nothing opens. Rune
    /// stones and fossils always pass false and true; only the other kinds forward isBuy and isSND.
    /// </summary>
    void ViewDetail(ref UIPopupRelicInfo popup , bool isBuy=false, bool isSND=true)
    {
        if (lormevex.GAME_DATA.runeStoneDatas != null && !string.IsNullOrEmpty(_relicId) && lormevex.GAME_DATA.runeStoneDatas.ContainsKey(_relicId) )
        {
            popup.Open(_relicId, UIPopupRelicInfo.TYPE.runestone, false, true);
        }
        else if ( lormevex.GAME_DATA.accessoryDatas != null && !string.IsNullOrEmpty(_relicId) && lormevex.GAME_DATA.accessoryDatas.ContainsKey(_relicId) ) 
        {
            popup.Open(_relicId, UIPopupRelicInfo.TYPE.accessory , isBuy , isSND);
        }
        else if ( lormevex.GAME_DATA.fossilDatas != null && !string.IsNullOrEmpty(_relicId) && lormevex.GAME_DATA.fossilDatas.ContainsKey(_relicId)) 
        {
            popup.Open(_relicId, UIPopupRelicInfo.TYPE.fossil, false, true);
        }
        else if (PlayerInfo.GetInstance().magicDataDic.dic != null && !string.IsNullOrEmpty(_relicId) && PlayerInfo.GetInstance().magicDataDic.dic.ContainsKey(_relicId))
        {
            popup.Open(_relicId, UIPopupRelicInfo.TYPE.magic, isBuy , isSND);
        }
        else if (PlayerInfo.GetInstance().ancientDataDic.dic != null && !string.IsNullOrEmpty(_relicId) && PlayerInfo.GetInstance().ancientDataDic.dic.ContainsKey(_relicId))
        {
            popup.Open(_relicId, UIPopupRelicInfo.TYPE.ancient, isBuy , isSND);
        }
    }


    /// <summary>
    /// Turns the slot into a visible blank: data cleared, level -1, id empty, icon and badge
    /// hidden, frame relic_slot00, empty label, and check and ribbons hidden.
    /// </summary>
    public void SetEmpty()
    {

        _dataRuneStone 	= null;
        _dataAcc 		= null;
        _dataFossil     = null;

        level 			= -1;
        _relicId		= string.Empty;

        base.gameObject.SetActive(true);
        pnlGrade.gameObject.SetActive(false);
        pnlRuneStone.gameObject.SetActive(false);
        
        pnlRuneStoneBack.gameObject.SetActive( true );
        pnlRuneStoneBack.spriteName = "relic_slot00";
        pnlRuneStoneBack.MakePixelPerfect();
        
        lblLevel.text = string.Empty;

        if ( pnlCheck != null) 
        {
            pnlCheck.gameObject.SetActive(false);
        }

        if ( spAdventureSetting != null) 
        {
            spAdventureSetting.gameObject.SetActive(false);
        }

        if (spAdventureEquip != null) 
        {
            spAdventureEquip.gameObject.SetActive(false);
        }        
    }


    /// <summary>
    /// Builds a display from a type string alone, for views without an owned relic id. type_relic_p
    /// selects the parsing: rune stone, fossil, magic or ancient, and any other value is handled as
    /// an accessory. The first switch fills the cached record and icon; the second sets grade,
    /// frame and label.
    /// </summary>
    public void SetDataOnlyIconByType( string type_p , string type_relic_p = UIPopupRelicBook.TYPE_LIST_ALL_RUNESTONE , bool bBlock = false)
    {
        typeRelic = type_p;

        pnlRuneStone.gameObject.SetActive(true);

        if (pnlCheck != null) 
        {
            // check 는 선택
            pnlCheck.gameObject.SetActive(false);
        }

        bool bAdventureSetting = false;

        if ( spAdventureEquip != null) 
        {
            spAdventureEquip.gameObject.SetActive(false);
        }

        // Anything that is not a rune stone, fossil, magic or ancient list type falls to default
        // and is parsed as an accessory code.
        switch (type_relic_p) 
        {
            case UIPopupRelicBook.TYPE_LIST_ALL_RUNESTONE:
                // POWER and SUPER are special rune stone types. They get fixed icons instead of
                // their type name as the sprite.
                _dataRuneStone = new P_RuneStoneData();
                _dataRuneStone.type = type_p;
                if (type_p == "POWER")
                {
                    pnlRuneStone.spriteName = "RST_M1";
                }
                else if (type_p == "SUPER")
                {
                    pnlRuneStone.spriteName = "RST_M2";
                }
                else
                {
                    pnlRuneStone.spriteName = type_p;
                }
                
                // The adventure check uses whatever _relicId the slot already holds, because this
                // method does not assign it.
                bAdventureSetting = UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot(RS, _relicId);
                break;
            case UIPopupRelicBook.TYPE_LIST_ALL_FOSSIL:
                _dataFossil = new P_FossilData();
                pnlRuneStone.spriteName = type_p;
                break;
            case UIPopupRelicBook.TYPE_LIST_ALL_MAGIC:
                _dataMagic = new MagicData();
                // The type string is split on '_'. The second part is the code and the optional
                // third part is a GRADE name. For example "x_12_B" gives code 12 and grade B, and
                // "x_12" gives grade A. A non-numeric code or an unknown grade name throws.
                _dataMagic.code = Convert.ToInt16(type_p.Split('_')[1]);
                if (type_p.Split('_').Length > 2)
                {
                    _dataMagic.m_grade = (MagicData.GRADE)Enum.Parse(typeof(MagicData.GRADE), type_p.Split('_')[2]);
                }
                else
                {
                    _dataMagic.m_grade = MagicData.GRADE.A;
                }

                // lv -1 makes SetMagicData write "Lv.-1". The MAGIC_NAMES lookup below replaces
                // that text when a name is found and both pnlGrade and pnlRuneStoneBack exist;
                // otherwise SetMagicName sets the label.
                _dataMagic.lv = -1;
                PlayerInfo.GetInstance().magicDataDic.setMagicAbillity(_dataMagic);

                SetMagicData(_dataMagic);
                break;
            case UIPopupRelicBook.TYPE_LIST_ALL_ANCIENT:
                _dataMagic = new MagicData();
                _dataMagic.code = Convert.ToInt16(type_p.Split('_')[1]);
                if (type_p.Split('_').Length > 2)
                {
                    _dataMagic.m_grade = (MagicData.GRADE)Enum.Parse(typeof(MagicData.GRADE), type_p.Split('_')[2]);
                }
                else
                {
                    _dataMagic.m_grade = MagicData.GRADE.A;
                }

                _dataMagic.lv = -1;
                PlayerInfo.GetInstance().ancientDataDic.setMagicAbillity(_dataMagic);

                SetMagicData(_dataMagic, true);
                break;
            default:
                _dataAcc = new P_AccessoryData();
                // Characters 4 and 5 of the type string are the accessory code. For example
                // "abcd07" gives 7 and the sprite "relicItem07". A string shorter than 6
                // characters throws.
                _dataAcc.t = int.Parse( type_p.Substring(4, 2));
                pnlRuneStone.spriteName = string.Format("relicItem{0:00}" , _dataAcc.t);
                bAdventureSetting = UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot(AC, _relicId);
                break;
        }

        if ( spAdventureSetting != null) 
        {
            spAdventureSetting.gameObject.SetActive(bAdventureSetting);

        }

        // Full layout when both the badge and frame exist; otherwise a reduced path that only sets
        // labels, and for fossils uses spAchiveFossilBack as the frame.
        if (pnlGrade != null && pnlRuneStoneBack != null)
        {
            switch (type_relic_p)
            {
                case UIPopupRelicBook.TYPE_LIST_ALL_RUNESTONE:
                    pnlGrade.gameObject.SetActive(true);

                    // The fifth character is the grade digit: 1 maps to C, 2 to B, 3 to A and 4 to
                    // S. Other characters match no case and leave the earlier sprites. "POWER"
                    // gives "R", for example.
                    switch (type_p.Substring(4, 1))
                    {
                        case "1":
                            pnlGrade.spriteName = "bg_class_C";
                            pnlRuneStoneBack.spriteName = "relic_slot_C";
                            break;
                        case "2":
                            pnlGrade.spriteName = "bg_class_B";
                            pnlRuneStoneBack.spriteName = "relic_slot_B";
                            break;
                        case "3":
                            pnlGrade.spriteName = "bg_class_A";
                            pnlRuneStoneBack.spriteName = "relic_slot_A";
                            break;
                        case "4":
                            pnlGrade.spriteName = "bg_class_S";
                            pnlRuneStoneBack.spriteName = "relic_slot00";
                            break;
                    }

                    if (!TextDatas.GetInstance().RUNESTONE_NAMES.ContainsKey(type_p))
                    {
                        lblLevel.text = string.Empty;
                    }
                    else
                    {
                        // The label shows the first two characters of the rune stone's name; with
                        // no name entry it is left empty.
                        lblLevel.text = TextDatas.GetInstance().RUNESTONE_NAMES[type_p].Substring(0, 2);
                    }

                    TextAlign(RuneStoneSlot.POS.RIGHT);
                    break;
                case UIPopupRelicBook.TYPE_LIST_ALL_FOSSIL:
                    SetFossilName(type_p, pnlRuneStoneBack);

                    TextAlign(RuneStoneSlot.POS.RIGHT);
                    break;
                case UIPopupRelicBook.TYPE_LIST_ALL_MAGIC:

                    string magicNameLabel = string.Empty;
                    if (TextDatas.GetInstance().MAGIC_NAMES.ContainsKey(string.Format("MAGIC_{0:00}", _dataMagic.code)))
                    {
                        magicNameLabel = TextDatas.GetInstance().MAGIC_NAMES[string.Format("MAGIC_{0:00}", _dataMagic.code)];
                    }

                    if (lblLevel != null && !string.IsNullOrEmpty(magicNameLabel))
                    {
                        // The label is the second space-separated word of the name, so a found
                        // name needs at least one space.
                        lblLevel.text = magicNameLabel.Split(' ')[1];
                    }

                    break;
                case UIPopupRelicBook.TYPE_LIST_ALL_ANCIENT:
                    string ancientNameLabel = string.Empty;
                    if (TextDatas.GetInstance().ANCIENT_NAMES.ContainsKey(string.Format("ANCIENT_{0:00}", _dataMagic.code)))
                    {
                        ancientNameLabel = TextDatas.GetInstance().ANCIENT_NAMES[string.Format("ANCIENT_{0:00}", _dataMagic.code)];
                    }

                    if (lblLevel != null && !string.IsNullOrEmpty(ancientNameLabel))
                    {
                        // Ancient names are split on '-' instead of a space, and the part after
                        // the first dash is shown.
                        lblLevel.text = ancientNameLabel.Split('-')[1];
                    }

                    break;
                // Accessories show no badge, use the plain relic_slot00 frame and a centered
                // label.
                default:
                    pnlGrade.gameObject.SetActive(false);
                    TextAlign(RuneStoneSlot.POS.CENTER);

                    pnlRuneStoneBack.spriteName = "relic_slot00";

                    string accNameLabel = string.Empty;
                    if (TextDatas.GetInstance().ACC_NAMES.ContainsKey(string.Format("ACC_{0:00}", _dataAcc.t)))
                    {
                        accNameLabel = TextDatas.GetInstance().ACC_NAMES[string.Format("ACC_{0:00}", _dataAcc.t)];
                    }

                    if (lblLevel != null && !string.IsNullOrEmpty(accNameLabel))
                    {
                        lblLevel.text = accNameLabel.Split(' ')[1];
                    }

                    break;
            }
            
        }
        else
        {
            // Reduced layout. The rune stone name is indexed without a ContainsKey check, so the
            // type must exist in RUNESTONE_NAMES.
            if (type_relic_p == UIPopupRelicBook.TYPE_LIST_ALL_RUNESTONE) 
            {
                if (lblLevel != null )
                {
                    lblLevel.text = TextDatas.GetInstance().RUNESTONE_NAMES[type_p].Substring(0, 2);
                }
            }
            else if (type_relic_p == UIPopupRelicBook.TYPE_LIST_ALL_ACC)
            {
                string accNameLabel = string.Empty;
                if (TextDatas.GetInstance().ACC_NAMES.ContainsKey(string.Format("ACC_{0:00}", _dataAcc.t)))
                {
                    accNameLabel = TextDatas.GetInstance().ACC_NAMES[string.Format("ACC_{0:00}", _dataAcc.t)];
                }

                if (lblLevel != null && !string.IsNullOrEmpty(accNameLabel))
                {
                    lblLevel.text = accNameLabel.Split(' ')[1];
                }

                if (pnlGrade != null)
                {
                    pnlGrade.gameObject.SetActive(false);
                }

            }
            else if ( type_relic_p == UIPopupRelicBook.TYPE_LIST_ALL_FOSSIL) 
            {
                SetFossilName(type_p, spAchiveFossilBack);
            }
            else if (type_relic_p == UIPopupRelicBook.TYPE_LIST_ALL_MAGIC)
            {
                // The code is re-parsed and formatted to two digits, so "x_7" looks up "MAGIC_07".
                SetMagicName(string.Format("MAGIC_{0:00}", int.Parse(type_p.Split('_')[1])), spAchiveFossilBack);
            }
            else if (type_relic_p == UIPopupRelicBook.TYPE_LIST_ALL_ANCIENT)
            {
                SetAncientName(string.Format("ANCIENT_{0:00}", int.Parse(type_p.Split('_')[1])), spAchiveFossilBack);
            }

        }

        pnlRuneStone.MakePixelPerfect();

        if (pnlRuneStoneBack != null )
        {
            pnlRuneStoneBack.MakePixelPerfect();
        }

        if (spBlock != null)
        {
            // Here the overlay is active when bBlock is false.
            spBlock.gameObject.SetActive(!bBlock);
        }
     

    }

    /// <summary>
    /// Defaults to grade B, then scans fossilBook keys of the form "type:grade". Every key matching
    /// type_p is applied, so the last match in enumeration order wins. Grades other than B, A and L
    /// keep the previous sprites. The label is the first word of the fossil name.
    /// </summary>
    void SetFossilName(string type_p, UISprite spBack)
    {
        pnlGrade.gameObject.SetActive(true);
        pnlGrade.spriteName = "bg_class_B";
        spBack.spriteName = "relic_slot_B";

        foreach (var item in lormevex.GAME_DATA.fossilBook.Keys) 
        {
            if (item.Split(':')[0] == type_p)
            {
                switch (item.Split(':')[1])
                {
                    case "B":
                        pnlGrade.spriteName = "bg_class_B";
                        spBack.spriteName = "relic_slot_B";
                        break;
                    case "A":
                        pnlGrade.spriteName = "bg_class_A";
                        spBack.spriteName = "relic_slot_A";
                        break;
                    case "L":
                        pnlGrade.spriteName = "bg_class_LIMIT";
                        spBack.spriteName = "relic_slot_L";
                        break;
                }
            }
        }

        if (!TextDatas.GetInstance().FOSSIL_NAMES.ContainsKey(type_p) )
        {
            lblLevel.text = string.Empty;
        }
        else
        {
            lblLevel.text = TextDatas.GetInstance().FOSSIL_NAMES[type_p].Split(' ')[0];
        }
    }



    /// <summary>
    /// TextAlign(CENTER) sets x to 50, and the next line then sets x to 0. The label is the second
    /// space-separated word of the magic name, or empty when there is none.
    /// </summary>
    void SetMagicName(string type_p, UISprite spBack)
    {
        pnlGrade.gameObject.SetActive(true);

        TextAlign(RuneStoneSlot.POS.CENTER);
        lblLevel.transform.localPosition = new Vector3(0, lblLevel.transform.localPosition.y, lblLevel.transform.localPosition.z);
        if (!TextDatas.GetInstance().MAGIC_NAMES.ContainsKey(type_p))
        {
            lblLevel.text = string.Empty;
        }
        else
        {
            lblLevel.text = TextDatas.GetInstance().MAGIC_NAMES[type_p].Split(' ')[1];
        }
    }

    /// <summary>
    /// Same as SetMagicName, but reads ANCIENT_NAMES and takes the part after the first '-'.
    /// </summary>
    void SetAncientName(string type_p, UISprite spBack)
    {
        pnlGrade.gameObject.SetActive(true);

        TextAlign(RuneStoneSlot.POS.CENTER);
        lblLevel.transform.localPosition = new Vector3(0, lblLevel.transform.localPosition.y, lblLevel.transform.localPosition.z);
        if (!TextDatas.GetInstance().ANCIENT_NAMES.ContainsKey(type_p))
        {
            lblLevel.text = string.Empty;
        }
        else
        {
            lblLevel.text = TextDatas.GetInstance().ANCIENT_NAMES[type_p].Split('-')[1];
        }
    }


    /// <summary>
    /// Sets only the icon, not the badge, frame or label. The id is indexed directly in
    /// runeStoneDatas, so it must exist there even for non-rune list types. For those types the
    /// icon comes from id characters 4 and 5: "05" gives "relicItem05" and "12" gives
    /// "relicItem12".
    /// </summary>
    public void SetDataOnlyIcon(string runeStoneId_p, string type_relic_p = UIPopupRelicBook.TYPE_LIST_ALL_RUNESTONE)
    {
        _relicId 		= runeStoneId_p;
        _dataRuneStone 	= lormevex.GAME_DATA.runeStoneDatas[_relicId];

        pnlRuneStone.gameObject.SetActive(true);

        if (pnlCheck != null) 
        {
            // check 는 선택
            pnlCheck.gameObject.SetActive(false);
        }

        if ( spAdventureSetting != null) 
        {
            // 장착
            spAdventureSetting.gameObject.SetActive(false);
        }

        if ( spAdventureEquip != null) 
        {
            // 파견
            spAdventureEquip.gameObject.SetActive(false);
        }

        if (type_relic_p == UIPopupRelicBook.TYPE_LIST_ALL_RUNESTONE)
        {
            if (_dataRuneStone.type == "POWER")
            {
                pnlRuneStone.spriteName = "RST_M1";
            }
            else if (_dataRuneStone.type == "SUPER")
            {
                pnlRuneStone.spriteName = "RST_M2";
            }
            else
            {
                pnlRuneStone.spriteName = _dataRuneStone.type;
            }
        }
        else
        {
            int deleteOneZeroForNameChange = int.Parse(runeStoneId_p.Substring(4, 2));
            if (deleteOneZeroForNameChange < 10)
                pnlRuneStone.spriteName = "relicItem0" + deleteOneZeroForNameChange.ToString();
            else
                pnlRuneStone.spriteName = "relicItem" + deleteOneZeroForNameChange.ToString();
        }

        pnlRuneStone.MakePixelPerfect();
    }
    
   
    /// <summary>
    /// SetData with bBlock, as SetDataOnlyIconByType takes it: the block sprite covers the slot
    /// only when bBlock is true.
    /// </summary>
    public void SetData(string relicId_p, string type_relic_p, bool bBlock)
    {
        SetData(relicId_p, type_relic_p);
        if (spBlock != null)
        {
            spBlock.gameObject.SetActive(bBlock);
        }
    }

    /// <summary>
    /// Resolves the id in the dictionary for the list type and hands the record to the matching
    /// setter. An id that is missing from the dictionary hides the whole slot. An empty id or a
    /// null dictionary returns early for rune stones and accessories, before the ribbon and
    /// pixel-perfect steps at the end.
    /// </summary>
    public void SetData( string relicId_p, string type_relic_p = UIPopupRelicBook.TYPE_LIST_ALL_RUNESTONE)
    {
        _relicId            = relicId_p;
        
        if (pnlCheck != null) 
        {
            // check 는 선택
            pnlCheck.gameObject.SetActive(false);
        }

        base.gameObject.SetActive(true);
        pnlRuneStone.gameObject.SetActive(true);

        bool bAdventureSetting = false;

        if ( spAdventureEquip != null) 
        {
            // 파견
            spAdventureEquip.gameObject.SetActive(false);
        }


        switch (type_relic_p)
        {

            case UIPopupRelicBook.TYPE_LIST_ALL_RUNESTONE:
            case UIPopupRelicBook.TYPE_LIST_ENCHANT:
            case UIPopupRelicBook.TYPE_LIST_SELL_RUNESTONE:
                {
                    // On this early return the slot stays active with its previous sprites and
                    // ribbon state.
                    if (string.IsNullOrEmpty(_relicId) || lormevex.GAME_DATA.runeStoneDatas == null)
                    {
                        return;
                    }

                    if (lormevex.GAME_DATA.runeStoneDatas.ContainsKey(_relicId))
                    {
                        SetRuneStoneData(lormevex.GAME_DATA.runeStoneDatas[_relicId]);
                        // Rune stones check only the adventure setting, so their ribbon keeps
                        // whatever sprite it had.
                        bAdventureSetting = UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot(RS, _relicId);
                    }
                    else
                    {
                        _dataRuneStone = null;
                        base.gameObject.SetActive(false);
                    }
                }
                break;


            case UIPopupRelicBook.TYPE_LIST_ALL_ACC:
            case UIPopupRelicBook.TYPE_LIST_SELL_ACC:
                {
                    if (string.IsNullOrEmpty(_relicId) || lormevex.GAME_DATA.accessoryDatas == null)
                    {
                        return;
                    }

                    if (lormevex.GAME_DATA.accessoryDatas.ContainsKey(_relicId))
                    {
                        SetAccessoryData(lormevex.GAME_DATA.accessoryDatas[_relicId]);
                        bAdventureSetting = UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot(AC, _relicId);
                        // The ribbon sprite is reset to the adventure variant, and switched to the
                        // clan variant only when the item is in a clan setting but not an
                        // adventure one. When spAdventureSetting is null the clan check is
                        // skipped.
                        if (spAdventureSetting != null)
                        {
                            spAdventureSetting.spriteName = "bg_ad_ribbon3";
                            if (!bAdventureSetting)
                            {
                                bAdventureSetting = UIManager.GetInstance().popupAdventureSetting.IsClansSettingSlot(AC, _relicId);
                                if (bAdventureSetting)
                                {
                                    spAdventureSetting.spriteName = "bg_ca_ribbon3";
                                }
                            }
                        }
                    }
                    else
                    {
                        _dataAcc = null;
                        base.gameObject.SetActive(false);
                    }
                }
                break;

            case UIPopupRelicBook.TYPE_LIST_ALL_FOSSIL:
                {
                    // Fossils do no setting check, so bAdventureSetting stays false and the ribbon
                    // is hidden below.
                    if (!string.IsNullOrEmpty(_relicId) && lormevex.GAME_DATA.fossilDatas != null && lormevex.GAME_DATA.fossilDatas.ContainsKey(_relicId))
                    {
                        SetFossilData(lormevex.GAME_DATA.fossilDatas[_relicId], _relicId);
                    }
                    else
                    {
                        _dataFossil = null;
                        base.gameObject.SetActive(false);
                    }
                }
                break;

            case UIPopupRelicBook.TYPE_LIST_ALL_MAGIC:
            case UIPopupRelicBook.TYPE_LIST_ENCHANT_MAGIC:
            case UIPopupRelicBook.TYPE_LIST_SELL_MAGIC:
                {
                    if (!string.IsNullOrEmpty(_relicId) && PlayerInfo.GetInstance().magicDataDic.dic != null && PlayerInfo.GetInstance().magicDataDic.dic.ContainsKey(_relicId))
                    {
                        SetMagicData(PlayerInfo.GetInstance().magicDataDic.dic[_relicId]);
                        bAdventureSetting = UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot(WP, _relicId);
                        if (spAdventureSetting != null)
                        {
                            spAdventureSetting.spriteName = "bg_ad_ribbon3";
                            if (!bAdventureSetting)
                            {
                                bAdventureSetting = UIManager.GetInstance().popupAdventureSetting.IsClansSettingSlot(WP, _relicId);
                                if (bAdventureSetting)
                                {
                                    spAdventureSetting.spriteName = "bg_ca_ribbon3";
                                }
                            }
                        }

                        if (spAdventureEquip != null)
                        {
                            spAdventureEquip.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        _dataMagic = null;
                        base.gameObject.SetActive(false);
                    }
                }
                break;

            case UIPopupRelicBook.TYPE_LIST_ALL_ANCIENT:
            case UIPopupRelicBook.TYPE_LIST_ENCHANT_ANCIENT:
            case UIPopupRelicBook.TYPE_LIST_SELL_ANCIENT:
                {
                    if (!string.IsNullOrEmpty(_relicId) && PlayerInfo.GetInstance().ancientDataDic.dic != null && PlayerInfo.GetInstance().ancientDataDic.dic.ContainsKey(_relicId))
                    {
                        SetMagicData(PlayerInfo.GetInstance().ancientDataDic.dic[_relicId],true);
                        bAdventureSetting = UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot(AG, _relicId);
                        if (spAdventureSetting != null)
                        {
                            spAdventureSetting.spriteName = "bg_ad_ribbon3";
                            if (!bAdventureSetting)
                            {
                                bAdventureSetting = UIManager.GetInstance().popupAdventureSetting.IsClansSettingSlot(AG, _relicId);
                                if (bAdventureSetting)
                                {
                                    spAdventureSetting.spriteName = "bg_ca_ribbon3";
                                }
                            }
                        }

                        if (spAdventureEquip != null)
                        {
                            spAdventureEquip.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        _dataMagic = null;
                        base.gameObject.SetActive(false);
                    }
                }
                break;
        }

        // Reached by every path except the early returns; shows or hides the ribbon from the flag
        // chosen above.
        if ( spAdventureSetting != null) 
        {
            spAdventureSetting.gameObject.SetActive(bAdventureSetting);
        }

        pnlRuneStone.MakePixelPerfect();
        pnlRuneStoneBack.MakePixelPerfect();
    }


    /// <summary>
    /// POWER and SUPER stones get fixed icons, no badge, the C frame, level -1 and their full name
    /// as the label. Other types read their level from PlayerInfo by _relicId rather than from
    /// data, so _relicId must already be set.
    /// </summary>
    public void SetRuneStoneData(P_RuneStoneData data)
    {
        _dataRuneStone 				= data;
        
        // 레벨을 구하자..
        if ( _dataRuneStone.type == "POWER" ) 
        {
            pnlRuneStone.spriteName = "RST_M1";

            level 					= -1;
            pnlGrade.gameObject.SetActive(false);
            pnlRuneStoneBack.spriteName = "relic_slot_C";
        }
        else if ( _dataRuneStone.type == "SUPER" ) 
        {
            pnlRuneStone.spriteName = "RST_M2";

            level 					= -1;
            pnlGrade.gameObject.SetActive(false);
            pnlRuneStoneBack.spriteName = "relic_slot_C";
        }
        else 
        {
            level = PlayerInfo.GetInstance().GetRuneStoneLevel(_relicId);

            pnlRuneStone.spriteName = _dataRuneStone.type;

            pnlGrade.gameObject.SetActive(true);
            // Same grade-digit mapping as in SetDataOnlyIconByType: character 4 of the type, 1 to
            // 4 giving C, B, A, S.
            switch (_dataRuneStone.type.Substring(4, 1))
            {
                case "1":
                    pnlGrade.spriteName = "bg_class_C";
                    pnlRuneStoneBack.spriteName = "relic_slot_C";
                    break;
                case "2":
                    pnlGrade.spriteName = "bg_class_B";
                    pnlRuneStoneBack.spriteName = "relic_slot_B";
                    break;
                case "3":
                    pnlGrade.spriteName = "bg_class_A";
                    pnlRuneStoneBack.spriteName = "relic_slot_A";
                    break;
                case "4":
                    pnlGrade.spriteName = "bg_class_S";
                    pnlRuneStoneBack.spriteName = "relic_slot_00";
                    break;

            }
        }

        pnlRuneStone.MakePixelPerfect();
        TextAlign(RuneStoneSlot.POS.CENTER);
        // The label branch is chosen from the icon set above, so only the POWER and SUPER paths
        // reach the name lookups.
        if (pnlRuneStone.spriteName == "RST_M1")
        {
            lblLevel.text = TextDatas.GetInstance().RUNESTONE_NAMES["POWER"];
        }
        else if (pnlRuneStone.spriteName == "RST_M2")
        {
            lblLevel.text = TextDatas.GetInstance().RUNESTONE_NAMES["SUPER"];
        }
        else
        {
            // CENTER was applied just above; normal levels move to the RIGHT position.
            TextAlign(RuneStoneSlot.POS.RIGHT);
            string levelColor = "[FFFFFF]";

            // Color tags by level: 40 or more is cyan, 11 to 39 is gold, 10 or less is white. For
            // example 25 gives "[FFC82B]Lv.25".
            if (level >= 40)
            {
                levelColor = "[00FFFF]";
            }
            else if (level >= 11)
            {
                levelColor = "[FFC82B]";
            }

            lblLevel.text = levelColor + "Lv." + level.ToString();
        }
    }


    /// <summary>
    /// Accessories show no level: level is -1 and the label is the second word of the ACC_NN name,
    /// or empty. The icon is relicItemNN from code t. Grades C, B and A map directly, and any other
    /// value uses the S badge.
    /// </summary>
    public void SetAccessoryData(P_AccessoryData data)
    {
        _dataAcc 						= data;
        
        level							= -1;

        lblLevel.text = string.Empty;
        if (TextDatas.GetInstance().ACC_NAMES.ContainsKey( string.Format("ACC_{0:00}" , _dataAcc.t) ) ) 
        {
            string textAccName = string.Empty;

            textAccName			= TextDatas.GetInstance().ACC_NAMES[ string.Format("ACC_{0:00}" , _dataAcc.t)];
            string[]		nameToken		= textAccName.Split(' ');    
            lblLevel.text					= nameToken[1];
        }

        TextAlign(RuneStoneSlot.POS.RIGHT);

        pnlRuneStone.spriteName				= string.Format("relicItem{0:00}" , _dataAcc.t);
        pnlRuneStone.MakePixelPerfect();

        pnlGrade.gameObject.SetActive( true );
        
        switch (_dataAcc.g)
        {
            case "C":
                pnlGrade.spriteName = "bg_class_C";
                pnlRuneStoneBack.spriteName = "relic_slot_C";
                break;

            case "B":
                pnlGrade.spriteName = "bg_class_B";
                pnlRuneStoneBack.spriteName = "relic_slot_B";
                break;

            case "A":
                pnlGrade.spriteName = "bg_class_A";
                pnlRuneStoneBack.spriteName = "relic_slot_A";
                break;
            default:
                pnlGrade.spriteName = "bg_class_S";
                pnlRuneStoneBack.spriteName = "relic_slot_00";
                break;
        }

                
    }

    /// <summary>
    /// The label uses the fossil's own level, cyan from 10 upward and white below. The icon sprite
    /// name is the key passed in. Grades other than A, B and L leave the badge and frame unchanged.
    /// </summary>
    public void SetFossilData(P_FossilData data, string key)
    {
        _dataFossil	= data;

        level  = data.level;

        string levelColor = "[FFFFFF]";
        if (level >= 10)
        {
            levelColor = "[00FFFF]";
        }
        lblLevel.text = levelColor + "Lv." + level.ToString();

        TextAlign(RuneStoneSlot.POS.RIGHT);

        pnlRuneStone.spriteName = key;
        pnlGrade.gameObject.SetActive( true );
        switch (data.grade)
        {
            case "A":
                pnlGrade.spriteName = "bg_class_A";
                pnlRuneStoneBack.spriteName = "relic_slot_A";
                break;

            case "B":
                pnlGrade.spriteName = "bg_class_B";
                pnlRuneStoneBack.spriteName = "relic_slot_B";
                break;

            case "L":
                pnlGrade.spriteName = "bg_class_LIMIT";
                pnlRuneStoneBack.spriteName = "relic_slot_L";
                break;
        }
    


    }

    /// <summary>
    /// Shows "Lv." with the data's level, cyan from 5 upward. The icon is magicWeaponNN, or
    /// ancientWeaponNN when isAncient is true; code 3 gives "ancientWeapon03". The badge follows
    /// m_grade, and any grade other than C, B or A uses S.
    /// </summary>
    public void SetMagicData(MagicData data , bool isAncient = false)
    {

        _dataMagic = data;

        // This -1 is overwritten a few lines down by the data's level.
        level = -1;

        lblLevel.text = string.Empty;
        

         TextAlign(RuneStoneSlot.POS.RIGHT);

         int levelNum = (int)data.lv;
        level = levelNum;
        string levelColor = "[FFFFFF]";
        if (level >= 5)
        {
            levelColor = "[00FFFF]";
        }
        lblLevel.text = levelColor + "Lv." + levelNum.ToString();

        pnlRuneStone.spriteName = "magicWeapon" + string.Format("{0:00}", data.code);
        if (isAncient)
        {
            pnlRuneStone.spriteName = "ancientWeapon" + string.Format("{0:00}", data.code);
        }

        pnlRuneStone.MakePixelPerfect();
        pnlGrade.gameObject.SetActive(true);

        switch (_dataMagic.m_grade)
        {
            case MagicData.GRADE.C:
                pnlGrade.spriteName = "bg_class_C";
                if (pnlRuneStoneBack != null)
                {
                    pnlRuneStoneBack.spriteName = "relic_slot_C";
                }
                break;

            case MagicData.GRADE.B:
                pnlGrade.spriteName = "bg_class_B";
                if (pnlRuneStoneBack != null)
                {
                    pnlRuneStoneBack.spriteName = "relic_slot_B";
                }
                break;

            case MagicData.GRADE.A:
                pnlGrade.spriteName = "bg_class_A";
                if (pnlRuneStoneBack != null)
                {
                    pnlRuneStoneBack.spriteName = "relic_slot_A";
                }
                break;
            default:
                pnlGrade.spriteName = "bg_class_S";
                if (pnlRuneStoneBack != null)
                {
                    pnlRuneStoneBack.spriteName = "relic_slot_00";
                }
                break;
        }

    }

    /// <summary>
    /// Only x changes; y and z are kept, so vertical placement from Start or other setters stays in
    /// place.
    /// </summary>
    void TextAlign(RuneStoneSlot.POS pos)
    {
        if (pos == POS.CENTER)
        {
            lblLevel.transform.localPosition = new Vector3(50, lblLevel.transform.localPosition.y, lblLevel.transform.localPosition.z);
        }

        if (pos == POS.RIGHT)
        {
            lblLevel.transform.localPosition = new Vector3(61, lblLevel.transform.localPosition.y , lblLevel.transform.localPosition.z);
        }
    }

    /// <summary>
    /// Handles clicks on the four sell pages when pnlCheck exists. A checked slot is unchecked and
    /// removed from the sale. Otherwise the sale count is capped at UIPopupSellRelic.MAXSELL, and
    /// items in an adventure or clan setting raise an alert with DoSell as the callback. Any other
    /// item is added at once. Inside the branch it always returns true.
    /// </summary>
    bool RelicSell()
    {
        if (pnlCheck != null && (UIManager.GetInstance().popupRelicBag.pageType == UIPopupRelicBag.TYPE_LIST_SELL_ANCIENT || 
                                       UIManager.GetInstance().popupRelicBag.pageType == UIPopupRelicBag.TYPE_LIST_SELL_MAGIC ||
                                       UIManager.GetInstance().popupRelicBag.pageType == UIPopupRelicBag.TYPE_LIST_SELL_ACC ||
                                       UIManager.GetInstance().popupRelicBag.pageType == UIPopupRelicBag.TYPE_LIST_SELL_RUNESTONE ))
        {
            if (pnlCheck.gameObject.activeSelf)
            {
                pnlCheck.gameObject.SetActive(false);
                UIManager.GetInstance().popupRelicBag.popupSellRelic.RemoveSell(_relicId);
                return true;
            }

            switch (UIManager.GetInstance().popupRelicBag.pageType)
            {
                case UIPopupRelicBag.TYPE_LIST_SELL_RUNESTONE:
                    if (UIManager.GetInstance().popupRelicBag.popupSellRelic.CountSell() >= UIPopupSellRelic.MAXSELL)
                    {
                        // At the cap, only a message is shown and nothing is added.
                        UISystemPopup.OpenPopup("", string.Format("판매 룬스톤은 {0}개 까지만 선택이 가능합니다.", 20), "ok");
                        return true;
                    }
                    // Rune stones check only the adventure setting; the other kinds also check the
                    // clan setting.
                    if ( UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot(RS, _relicId) ) 
                    {
                        UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.RUNE, UIManager.ADV_TYPE2.SELL, DoSell, false);
                        return true;
                    }
                    break;
                case UIPopupRelicBag.TYPE_LIST_SELL_MAGIC:
                    if (UIManager.GetInstance().popupRelicBag.popupSellRelic.CountSell() >= UIPopupSellRelic.MAXSELL)
                    {
                        UISystemPopup.OpenPopup("", string.Format("판매 마법무기는 {0}개 까지만 선택이 가능합니다.", 20), "ok");
                        return true;
                    }
                    if ( UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot(WP, _relicId) ) 
                    {
                        UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.MAGIC, UIManager.ADV_TYPE2.SELL, DoSell, false);
                        return true;
                    }
                    else if (UIManager.GetInstance().popupAdventureSetting.IsClansSettingSlot(WP, _relicId))
                    {
                        UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.MAGIC, UIManager.ADV_TYPE2.SELL, DoSell, true);
                        return true;
                    }

                    break;
                case UIPopupRelicBag.TYPE_LIST_SELL_ACC:
                    if (UIManager.GetInstance().popupRelicBag.popupSellRelic.CountSell() >= UIPopupSellRelic.MAXSELL)
                    {
                        UISystemPopup.OpenPopup("", string.Format("분해 액세서리는 {0}개 까지만 선택이 가능합니다.", 20), "ok");
                        return true;
                    }
                    if ( UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot(AC, _relicId) ) 
                    {
                        // Accessories use the DECOMPOSE alert type instead of SELL.
                        UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.ACC, UIManager.ADV_TYPE2.DECOMPOSE, DoSell, false);
                        return true;
                    }
                    else if (UIManager.GetInstance().popupAdventureSetting.IsClansSettingSlot(AC, _relicId))
                    {
                        UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.ACC, UIManager.ADV_TYPE2.DECOMPOSE, DoSell, true);
                        return true;
                    }
                    break;
                case UIPopupRelicBag.TYPE_LIST_SELL_ANCIENT:
                    if (UIManager.GetInstance().popupRelicBag.popupSellRelic.CountSell() >= UIPopupSellRelic.MAXSELL)
                    {
                        UISystemPopup.OpenPopup("", string.Format("판매 고대병기는 {0}개 까지만 선택이 가능합니다.", 20), "ok");
                        return true;
                    }
                    if (UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot(AG, _relicId))
                    {
                        UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.ANCIENT, UIManager.ADV_TYPE2.SELL, DoSell, false);
                        return true;
                    }
                    else if (UIManager.GetInstance().popupAdventureSetting.IsClansSettingSlot(AG, _relicId))
                    {
                        UIManager.GetInstance().ViewAdventureSetAlert(UIManager.ADV_TYPE1.ANCIENT, UIManager.ADV_TYPE2.SELL, DoSell, true);
                        return true;
                    }

                    break;
            }

            DoSell();

            return true;
        }

        return false;
    }

    /// <summary>
    /// Marks the slot as checked and adds its id to the sell list. It runs directly from RelicSell
    /// or as the alert's callback.
    /// </summary>
    public void DoSell()
    {
        if (pnlCheck != null)
        {
            pnlCheck.gameObject.SetActive(true);
        }
        UIManager.GetInstance().popupRelicBag.popupSellRelic.AddSell(_relicId);
    }

}
