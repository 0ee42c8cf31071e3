/*
 * Runs a vehicle-selection popup that pages through the game's vehicle codes three slots at a
 * time, plus a detail sub-panel for one vehicle's stats and level-up purchase. Open closes other
 * popups and hands Show to the ride-experience network check as its callback. Show picks the page
 * that holds the current or trial vehicle, and RefreshMyVehicle rebuilds the code list and fills
 * the slots from it. OpenPopup fills the detail panel and sets the isClick and isMessage flags
 * that OnLevelUP later reads, while saveCode lets OpenPopup("") reopen the last vehicle shown.
 * Three PetData comparers for list sorting are defined alongside.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sorts by type in ascending string order, and within one type by level, highest first. For
/// example, type "A" level 3 comes before type "A" level 1, and both come before type "B".
/// </summary>
internal class myPetAutoTypeClass : IComparer<PetData>
{
    public int Compare(PetData a, PetData b) {
        if(a.type == b.type) {
            return b.level.CompareTo(a.level);
        } else {
            return a.type.CompareTo(b.type);
        }
    }
}

/// <summary>
/// Orders exactly as myPetAutoTypeClass: type ascending, then level descending.
/// </summary>
internal class myPetTypeClass : IComparer<PetData>
{
    public int Compare(PetData a, PetData b) {
        if(a.type == b.type) {
            return b.level.CompareTo(a.level);
        } else {
            return a.type.CompareTo(b.type);
        }

    }
}
internal class myPetTypeNormalClass : IComparer<PetData>
{
    /// <summary>
    /// Fills alignIdx lazily on the PetData objects themselves, using -1 as the "not yet computed"
    /// marker. SetAlignIndex never returns -1, so each item is looked up at most once. Type "T"
    /// always sorts after every other type. Other different types are ordered by alignIdx
    /// descending: "U"(9) vs "S"(5) gives 5.CompareTo(9) = -1, so "U" comes first. Types with no
    /// case get 0 and fall after "X" but still before "T".
    /// </summary>
    public int Compare(PetData a, PetData b) {
        if(a.alignIdx == -1) {
            a.alignIdx = SetAlignIndex(a.type);
        }
        if(b.alignIdx == -1) {
            b.alignIdx = SetAlignIndex(b.type);
        }
        
        if(a.type == b.type) {
            return b.level.CompareTo(a.level);
        } else {
            if(a.type == "T" && b.type != "T") {
                return 1;
            }
            if(a.type != "T" && b.type == "T") {
                return -1;
            }
            return b.alignIdx.CompareTo(a.alignIdx);
        }
        
    }

    /// <summary>
    /// Rank used by myPetTypeNormalClass: a higher value sorts earlier, and unknown types map to 0.
    /// </summary>
    private int SetAlignIndex(string type) {
        switch(type) {
            case "U":
                return 9;
            case "M":
                return 8;
            case "P":
                return 7;
            case "L":
                return 6;
            case "S":
                return 5;
            case "R":
                return 4;
            case "N":
                return 3;
            case "X":
                return 2;
            case "T":
                return 1;
            default:
                return 0;
        }
    }
}
public class UIPopupChangeVehicle : UIPopupBase
{
    public UIMoneyViewer viewerMoney;
    public UIMoneyViewer viewerGold;
    public UIButton btnGoGoldShop;
    public UIButton btnGoMoneyShop;
    public UIButton btnGetOff;

    public UIButton btnGoHybrid;
    public UISprite pnlSelect;
    public UILabel lblIntroduce;

    public VehicleSlot[] vehicleSlots;
    public UIButton btnPrev;
    public UIButton btnNext;
    /// <summary>
    /// Codes currently shown, one per slot; an empty string marks a slot past the end of the list.
    /// </summary>
    string[] vehicleCodes = new string[3] {string.Empty,string.Empty,string.Empty};
    private string _selectVehicleType;

    /// <summary>
    /// Codes of vehicles that have a shop price or are unlocked by the player, in shop order;
    /// rebuilt on every refresh.
    /// </summary>
    List<string> _list;
    int _slotNum = 3;
    /// <summary>
    /// Index in _list of the first code on the current page, kept as a multiple of _slotNum.
    /// </summary>
    int _startIndex = 0;

    public Vehicle displayVehicle;
    public UIPanel popupChangeVehicle;
    public UISprite pnlName;
    public UISprite sprBtnMaterial;
    public UISprite sprBtnCoin;
    public UILabel lblName;
    public UILabel lblText;
    public UILabel lblItemNum;
    public UILabel lblPrice;
    public UILabel lblPriceMoney;
    public UILabel lblPricePowder;
    public UIButton btnClose;
    public UIButton btnLevelUP;
    public UIButton btnLevelUPMoney;
    public UIButton btnLevelUPPowder;
    public UISprite sprLevelUPComplete;
    public UISprite sprTemp1;
    public UISprite sprTemp2;

    public UILabel lblMagnet;
    public UILabel lblBridge;
    public UILabel lblWingCoin;
    public UILabel lblBig;
    public UILabel lblBooster;
    public UILabel lblLevel;
    public UILabel lblStatus;
    public UILabel lblLevelAfter;
    public UILabel lblStatusAfter;
    public UISlider sldMagnet;
    public UISlider sldBridge;
    public UISlider sldWingCoin;
    public UISlider sldBig;
    public UISlider sldBooster;

    /// <summary>
    /// Last code shown in the detail panel, used as the fallback when OpenPopup gets an empty code.
    /// </summary>
    string saveCode = string.Empty;

    /// <summary>
    /// The raw argument of the latest OpenPopup call, which may be empty; RefreshMyPetPrice replays
    /// it.
    /// </summary>
    public string oldCode = string.Empty;

    /// <summary>
    /// Code just bought, so the next parameterless RefreshMyVehicle plays its unlock animation
    /// once.
    /// </summary>
    public string unlockingCode;

    /// <summary>
    /// Set by OpenPopup when the player can afford the shown level-up; isMessage marks the case
    /// where magic powder is short.
    /// </summary>
    bool isClick = false;
    bool isMessage = false;
    void Start()
    {
        // Removing before adding keeps the page handlers from being attached twice to the same
        // listener. The assignments below replace any existing handler instead.
        UIEventListener.Get (btnPrev.gameObject).onClick -= OnBtnPrevPage;
        UIEventListener.Get (btnPrev.gameObject).onClick += OnBtnPrevPage;
        UIEventListener.Get (btnNext.gameObject).onClick -= OnBtnNextPage;
        UIEventListener.Get (btnNext.gameObject).onClick += OnBtnNextPage;


        UIEventListener.Get (btnClose.gameObject).onClick = OnClose;
        UIEventListener.Get (btnLevelUP.gameObject).onClick = OnLevelUP;
        UIEventListener.Get (btnGoGoldShop.gameObject).onClick = OnGoGoldShop;
        UIEventListener.Get (btnGoMoneyShop.gameObject).onClick = OnGoMoneyShop;
        UIEventListener.Get (btnLevelUPMoney.gameObject).onClick = OnLevelUPMoney;
        // The powder button shares OnLevelUP with btnLevelUP; OpenPopup's flags decide what that
        // handler does.
        UIEventListener.Get (btnLevelUPPowder.gameObject).onClick =  OnLevelUP;

    }
    public void SetStartIndex(int value) {
        _startIndex = value;
    }

    public void Open() {


        UIManager.GetInstance().CloseAllPopups();
        popupChangeVehicle.gameObject.SetActive(false);
        base.Open();
        // Show is passed as the callback, so the slot list is built by that call and not here.
        NetworkManager.GetInstance().SendCheckRideExperience(Show);

    }
    Vector3 vec3;
    public void Show() {
        gameObject.SetActive(true);
        // Slots and any pending unlock animation are cleared before the page is recomputed.
        vehicleCodes[0] = null;
        vehicleCodes[1] = null;
        vehicleCodes[2] = null;
        unlockingCode = null;
        _startIndex = 0;
        if(PlayerInfo.GetInstance().vehicle != string.Empty) {
            ShopDatas shopData = ShopDatas.GetInstance();
            // count tracks the position of each listed code in the same filtered order
            // RefreshMyVehicle uses, so the page found here matches the list built there. Example:
            // a position of 4 with three slots gives (4 / 3) * 3 = 3, the second page.
            int count = -1;
            for (int i = 0; i < shopData.vehicleList.Length; i++)
            {
                string code = shopData.vehicleList[i];
                bool isResourceData = shopData.vehiclePrices.ContainsKey(code);
                bool isPlayerData = PlayerInfo.GetInstance().unlockVehicleDic.ContainsKey(code);
                if (isResourceData || isPlayerData)
                {
                    count++;
                    // When a trial ride is active, the page of the trial vehicle is used instead
                    // of the page of the player's own vehicle.
                    if(PlayerInfo.GetInstance().IsPlayVehicleExperience()) {
                        if(PlayerInfo.GetInstance().playVehicleExperienceCode == shopData.vehicleList[i]) {
                            _startIndex = (count / _slotNum) * _slotNum;
                        }
                    } else {
                        if(PlayerInfo.GetInstance().vehicle == shopData.vehicleList[i]) {
                            _startIndex = (count / _slotNum) * _slotNum;
                        }
                    }

                }

            }
        }
        if(PlayerInfo.GetInstance().IsPlayVehicleExperience() && lormevex.GAME_DATA.rideExperience == lormevex.GAME_DATA.rideExperienceMax) {
            // The day's last trial is over: the trial ride is offered for sale (nothing else opens
            // UIPopupRideExperience).
            UIManager.GetInstance().popupRideExperience.Open(PlayerInfo.GetInstance().playVehicleExperienceCode);
        }
        // The trial code is cleared only after popupRideExperience has received it above.
        PlayerInfo.GetInstance().playVehicleExperienceCode = string.Empty;
        RefreshMyMoneyAndGold();
        RefreshMyVehicle();
        _selectVehicleType = PlayerInfo.GetInstance().vehicle;
        UISystemPopup.GetInstance ().popupTutorialGuide.CheckStep (32, 0);
    }
    private void OnGoGoldShop(GameObject go) {
        UISystemPopup.GetInstance().OnGoGoldShop();
    }
    private void OnGoMoneyShop(GameObject go) {
        UISystemPopup.GetInstance().OnGoMoneyShop();
    }

    public override void CloseEvent() {
        ResourceManager.RemoveUnusedResouces();
    }
    
    public void RefreshMyVehicle(){
        // Consumes unlockingCode, so the unlock animation plays on one refresh only.
        RefreshMyVehicle(unlockingCode);
        unlockingCode = null;
    }
    public void RefreshMyVehicle(string unlockAnimationCode_p) {
        // Does nothing while the popup is hidden; Show calls it again once the popup is active.
        if(!gameObject.activeSelf) {
            return;
        }
        ShopDatas shopData = ShopDatas.GetInstance();
        _list = new List<string>();
        for (int i = 0; i < shopData.vehicleList.Length; i++)
        {
            string code = shopData.vehicleList[i];
            bool isResourceData = shopData.vehiclePrices.ContainsKey(code);
            bool isPlayerData = PlayerInfo.GetInstance().unlockVehicleDic.ContainsKey(code);
            if (isResourceData || isPlayerData)
            {
                _list.Add(code);
            }
        }
        // Prev is hidden on the first page. Next is hidden once the page reaches the end: with 7
        // codes and start 6, 6 + 3 >= 7 hides it.
        if(_startIndex == 0) {
            btnPrev.isEnabled = false;
            btnPrev.gameObject.SetActive(false);
        } else {
            btnPrev.isEnabled = true;
            btnPrev.gameObject.SetActive(true);
        }
        if(_startIndex + _slotNum >= _list.Count) {
            btnNext.isEnabled = false;
            btnNext.gameObject.SetActive(false);
        } else {
            btnNext.isEnabled = true;
            btnNext.gameObject.SetActive(true);
        }
        int j = 0;
        // Codes past the end of _list become empty strings so the trailing slots show as blank.
        for (int i = _startIndex; i < (_startIndex + _slotNum); i++) {
            if(i >= _list.Count) {
                vehicleCodes[j] = string.Empty;
            } else {
                vehicleCodes[j] = _list[i];
            }
            j++;
            
        }


        for (int i = 0; i < vehicleSlots.Length; i++)
        {
            // Only the slot whose code matches the freshly bought vehicle gets the unlock
            // animation flag.
            if(!string.IsNullOrEmpty(unlockAnimationCode_p) && unlockAnimationCode_p == vehicleCodes[i]) {
                vehicleSlots[i].SetData(vehicleCodes[i],true);
            } else {
                vehicleSlots[i].SetData(vehicleCodes[i], false);

            }

        }
    }

    public void RefreshMyMoneyAndGold ()
    {
        viewerMoney.RefreshValues ();
        viewerGold.RefreshValues ();
    }

    public void RefreshMyPetPrice() {
        Debug.Log(gameObject.activeSelf);
        Debug.Log(popupChangeVehicle.gameObject.activeSelf);
        Debug.Log(oldCode);
        // Redraws the detail panel with fresh prices, but only while both the popup and the panel
        // are open and a specific code was last requested.
        if(gameObject.activeSelf && popupChangeVehicle.gameObject.activeSelf && oldCode != string.Empty) {
            OpenPopup(oldCode);
        }
    }
    private void OnBtnBuyGold (GameObject go)
    {
        UISystemPopup.OpenPopupShopGold ();
    }

    public void OnBuyVehicle(string code_p) {
        // Remembered here so the refresh after the purchase can animate this vehicle's slot.
        unlockingCode = code_p;
        NetworkManager.GetInstance().SendBuyVehicle(code_p);
    }
    public void RefreshSelect() {
        for (int i = 0; i < vehicleSlots.Length; i++)
        {
            vehicleSlots[i].RefreshSelect();
        }
    }

    private void OnBtnPrevPage (GameObject go)
    {
        // Refuses to go below index 0.
        if(_startIndex - _slotNum >= 0) { 
            _startIndex -= _slotNum;
            RefreshMyVehicle();
        }
    }

    private void OnBtnNextPage (GameObject go)
    {
        // Has no upper bound check of its own; it relies on btnNext being hidden on the last page.
        _startIndex += _slotNum;
        RefreshMyVehicle();
    }

    public void OnBtnGetOff() {
        // Clears the selection, persists it locally, then refreshes the slot highlights, main menu
        // and shop level display.
        _selectVehicleType = string.Empty;
        PlayerInfo.GetInstance().SelectVehicleNone();
        RefreshSelect();
        PlayerInfo.GetInstance().SaveLocalDatas();
        UIManager.GetInstance().RefreshMainMenu(true);
        UIManager.GetInstance().uiShopPanel.RefreshMyLevel();

    }

    public void OpenPopup (string code_p = "") {
        // oldCode keeps the argument exactly as passed, before the saveCode fallback is applied.
        oldCode = code_p;
        isClick = false;
        isMessage = false;
        if(code_p == string.Empty) {
            code_p = saveCode;
        }
        // After this line saveCode equals code_p, so the saveCode-based money price below refers
        // to the same vehicle.
        saveCode = code_p;

        PlayerInfo playerInfo = PlayerInfo.GetInstance ();
        popupChangeVehicle.gameObject.SetActive (true);
        RefreshIcon(code_p);

        
        pnlName.spriteName = "font_petName_" + playerInfo.GetRideNumDoubleDigitString(code_p);
        pnlName.MakePixelPerfect();
        lblName.text = TextDatas.GetInstance().CHAR_NAMES[code_p];
        lblText.text = TextDatas.GetInstance().CHAR_TEXTS[code_p];

        int ride = playerInfo.GetVehicleLevel(code_p);

        int mPowder = (int)PlayerInfo.GetInstance().magicPowder;
        // The same price lookup runs with its last flag false here and true for levelUpPriceMoney.
        // The branches below compare the first result with money or magic powder, and the second
        // with gold.
        int levelUpPrice = ShopDatas.GetInstance ().GetLevelUpPrice (code_p, playerInfo.GetVehicleLevel(code_p), true,false);
        string hybridCode = playerInfo.GetHybridLevelUpItem(code_p);
        int levelUpPriceMoney = ShopDatas.GetInstance().GetLevelUpPrice(saveCode, playerInfo.GetVehicleLevel(saveCode), true, true); 
        lblItemNum.text = "x " + mPowder + "개";
        lblPrice.text = lblPricePowder.text = UIManager.GetCommaScore (levelUpPrice);
        lblPriceMoney.text = UIManager.GetCommaScore (levelUpPriceMoney);


        LevelInfo levelInfo = LevelDatas.GetInstance().GetLevelInfoVehicle(ride);
        // Rounds the booster time to one decimal: 2.46 gives RoundToInt(24.6) = 25, then 25 * 0.1
        // = 2.5.
        float roundingValue = (float)Mathf.RoundToInt(levelInfo.timeBooster * 10f) * 0.1f;
        lblMagnet.text = levelInfo.timeMagnet.ToString();
        lblBridge.text = levelInfo.timeBigStar.ToString();
        lblWingCoin.text = ((int)levelInfo.rateWingCoin).ToString();
        lblBig.text = levelInfo.timeBig.ToString();
        lblBooster.text = roundingValue.ToString();

        // Each stat step is shown as a fraction of 6 on its slider.
        sldMagnet.sliderValue = (float)levelInfo.stepMagnet / 6f;
        sldBridge.sliderValue = (float)levelInfo.stepBridge / 6f;
        sldWingCoin.sliderValue = (float)levelInfo.stepWingCoin / 6f;
        sldBig.sliderValue = (float)levelInfo.stepBig / 6f;
        sldBooster.sliderValue = (float)levelInfo.stepBooster / 6f;

        lblLevel.text = "레벨 Lv " + ride;
        
        lblStatus.text = "획득 점수 " + UnityEngine.Mathf.Round((float)levelInfo.bonusMoneyPercent) + "%";
        // Coin level-up applies below level 25, or below 50 for RIDE20 and RIDE21. Otherwise, a
        // vehicle whose hybrid item is not "RE04" uses powder or gold up to level 50. Anything
        // else is treated as fully levelled.
        if (ride < 25 || ((code_p == "RIDE21" || code_p == "RIDE20") && ride < 50))
        {
            // levelInfo now describes the next level, for the "after" labels only.
            levelInfo = LevelDatas.GetInstance().GetLevelInfoVehicle(ride + 1);
            if (levelUpPrice <= PlayerInfo.GetInstance().money)
            {
                isClick = true;
            }
            else
            {
                // A price the player cannot afford is tinted red with an NGUI colour tag, and
                // isClick stays false.
                lblPrice.text = "[FF0000]" + lblPrice.text;
            }
            lblLevelAfter.gameObject.SetActive(true);
            lblStatusAfter.gameObject.SetActive(true);
            lblLevelAfter.text = "다음레벨 Lv " + (ride + 1);
            lblStatusAfter.text = "획득 점수 " + UnityEngine.Mathf.Round((float)levelInfo.bonusMoneyPercent) + "%";
            sprBtnMaterial.gameObject.SetActive(false);
            sprBtnCoin.gameObject.SetActive(true);
            sprLevelUPComplete.gameObject.SetActive(false);
            sprTemp1.gameObject.SetActive(true);
            sprTemp2.gameObject.SetActive(true);
            btnLevelUP.gameObject.SetActive(true);
            btnLevelUPMoney.gameObject.SetActive(false);
            btnLevelUPPowder.gameObject.SetActive(false);

        } else if(hybridCode != "RE04" && ride < 50) {
            levelInfo = LevelDatas.GetInstance().GetLevelInfoVehicle(ride + 1);
            if (levelUpPrice <= mPowder) {
                isClick = true;
            }
            else
            {
                lblPricePowder.text = "[FF0000]" + lblPricePowder.text;
                // Makes OnLevelUP report missing magic powder instead of offering the money shop.
                isMessage = true;
            }
            if(levelUpPriceMoney > playerInfo.gold) {
                lblPriceMoney.text = "[FF0000]" + lblPriceMoney.text;
            }
            lblLevelAfter.gameObject.SetActive(true);
            lblStatusAfter.gameObject.SetActive(true);
            lblLevelAfter.text = "다음레벨 Lv " + (ride + 1);
            lblStatusAfter.text = "획득 점수 " + UnityEngine.Mathf.Round((float)levelInfo.bonusMoneyPercent) + "%";
            sprBtnMaterial.gameObject.SetActive(true);
            sprBtnCoin.gameObject.SetActive(false);
            sprLevelUPComplete.gameObject.SetActive(false);
            sprTemp1.gameObject.SetActive(true);
            sprTemp2.gameObject.SetActive(true);
            btnLevelUP.gameObject.SetActive(true);
            btnLevelUPMoney.gameObject.SetActive(true);
            btnLevelUPPowder.gameObject.SetActive(true);
            // This path offers the gold and powder buttons; btnLevelUP is switched on and then off
            // again, so it ends hidden.
            btnLevelUP.gameObject.SetActive(false);

        } else {
            // At the level cap the "after" labels and every level-up button are hidden, and the
            // completion sprite is shown.
            lblLevelAfter.gameObject.SetActive(false);
            lblStatusAfter.gameObject.SetActive(false);
            sprBtnMaterial.gameObject.SetActive(false);
            sprBtnCoin.gameObject.SetActive(true);
            sprLevelUPComplete.gameObject.SetActive(true);
            sprTemp1.gameObject.SetActive(false);
            sprTemp2.gameObject.SetActive(false);
            btnLevelUP.gameObject.SetActive(false);
            btnLevelUPMoney.gameObject.SetActive(false);
            btnLevelUPPowder.gameObject.SetActive(false);
        }
    }

    public void OnClose(GameObject go){
        popupChangeVehicle.gameObject.SetActive(false);
    }

    public void OnLevelUPMoney (GameObject go)
    {
        PlayerInfo playerInfo = PlayerInfo.GetInstance();
        // Recomputes the gold price from the current level instead of reading the labels, so it
        // reflects any change since the panel was drawn.
        int levelUpPrice = ShopDatas.GetInstance().GetLevelUpPrice(saveCode, playerInfo.GetVehicleLevel(saveCode), true, true);
        if (levelUpPrice > playerInfo.gold)
        {
            UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", UISystemPopup.OpenPopupShopGold, false, 3, 0f, 0);
        }
        else
        {
            int ride = playerInfo.GetVehicleLevel(saveCode);
            if (ride < 50)
            {
                // Confirming with ok runs SendLevelupMoney, which recomputes the price at that
                // moment.
                UISystemPopup.OpenPopup(string.Empty, string.Format("[FFFFFF]루비 {0}개[-]를 사용해\n[FFFFFF]{1}레벨[-]로 레벨업 합니다.", (object)levelUpPrice, (object)(ride + 1)), "ok_cancel", SendLevelupMoney);
            }
        }
    }
    private void SendLevelupMoney()
    {
        int levelUpPrice = ShopDatas.GetInstance().GetLevelUpPrice(saveCode, PlayerInfo.GetInstance().GetVehicleLevel(saveCode), true, true);
        NetworkManager.GetInstance().SendRideLevelUPMoney (saveCode, levelUpPrice);

    }
    public void OnLevelUP (GameObject go)
    {
        // Both level-up buttons arrive here and act on the flags from the latest OpenPopup. If the
        // player can't afford it, the handler shows either the powder-shortage message or an offer
        // to open the money shop.
        if (!isClick) {
            if(isMessage) {
                UISystemPopup.OpenPopup(string.Empty, TextDatas.POPUP_LACK_MAGICPOWDER, "ok");
            } else {
                UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.OpenPopupShopMoney, false, 2, 0f, 0);
            }
        }
        else {
            PlayerInfo playerInfo = PlayerInfo.GetInstance ();
            int ride = playerInfo.GetVehicleLevel (saveCode);
            // The request goes out only below level 50.
            if (ride < 50) {

                NetworkManager.GetInstance ().SendLevelUp (saveCode);
            }
        }
    }

    public void RefreshIcon(string code_p) {

        // Plays a placeholder animation while the vehicle's own animation is prepared.
        displayVehicle.ani.anim = ResourceManager.GetInstance().temporarySpriteAnimatioForBeforeLoad_ride;
        displayVehicle.ani.Play("run", 0f);
        PlayerInfo playerInfo = PlayerInfo.GetInstance();
        displayVehicle.SetPreLoad();
        displayVehicle.Init(code_p);
        // If code_p yields no animation, the display falls back to "RIDE1".
        if(displayVehicle.ani.anim == null) {
            displayVehicle.Init("RIDE1");
        }
        // The wing object is shown and plays its boarding clip only for winged vehicles; otherwise
        // it is hidden.
        if (displayVehicle.isWing) {
            displayVehicle.wing.gameObject.SetActive(true);
            displayVehicle.wing.ani.Play("boarding", 0f);
            if(displayVehicle.wing.ani.CurrentClip != null)
            {
            }
            
        } else {
            displayVehicle.wing.gameObject.SetActive(false);
        }
        
        displayVehicle.ani.Play("boarding", 0f);
    }
}
