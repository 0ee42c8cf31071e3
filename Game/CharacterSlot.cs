/*
 * Fills one card in a character list. SetData splits a shop code, wires the button handlers, and
 * fills in the name, grade background, icon, level, level-up price, lock chain, dc label and rune
 * button from player info and shop data. RefreshSelect and RefreshRelay toggle the selected and
 * relay markers by comparing the slot's code with the player's current and relay-ready characters.
 * RefreshIcon and RefreshIconSmall map a character code to atlas sprite names. Update calls
 * RefreshPrice every frame, so the price icons and labels follow shop data while the slot is
 * active.
 */
using UnityEngine;

public class CharacterSlot : MonoBehaviour {
	public string code;
	public string code_shop;
	public string code_type;

	public string codeSmallIcon;
	public string grade;
	
	public UIButton btnSelect;
	public UIButton btnRuneStone;
	
	public UISprite pnlSprite;
	public UISprite pnlSprite_pet;
	public UISprite pnlName;
	public UISprite pnlBack;
	public UISprite pnlPriceIconMoney;
	public UISprite pnlPriceIconGold;
	public UISprite pnlRelay;
	
	public UILabel lblPrice;
	public UILabel lblPrice_money_op;
	public UILabel lblInfo;
	
	public GameObject chain;
	
	public UISprite pnlIconSmall;
	
	public UISprite pnlOPLine;
	
	/// <summary>
	/// RefreshPrice fills both fields from the shop price. Gold takes precedence whenever needGold
	/// is above zero.
	/// </summary>
	public int needGold;
	public int needMoney;
	/// <summary>
	/// This is the dc text of the shop price. It is read only for locked slots, and a non-empty
	/// value shows the name panel with that text.
	/// </summary>
	public string dc;
	
	public UIButton btnLevelUp;
	public UILabel lblLevelUpPrice;
	public UILabel lblLevel;
	
	public UISprite pnlSelect;
	public UISprite pnlSelected;
	public UISprite pnlGrade;
	
	public GameObject pnlPrice;
	public GameObject pnlNamePanel;
	public UILabel lblDC;
	
	public RuneStoneSlot runeStoneSlot;
	public UISprite pnlRuneStoneBtnBack;
	public bool isUnlock;
	
	/// <summary>
	/// The grade is lowercased here, unlike in RefreshIcon. For example, "CHAR1" with "S" gives
	/// codeSmallIcon "CHAR1s" and sprite "ranking_btn_cCHAR1_s".
	/// </summary>
	public void RefreshIconSmall(string code_p, string grade) {
		grade = grade.ToLower();
		codeSmallIcon = code_p + grade;
		
		string spriteName = "ranking_btn_c{0}_{1}";
	
		pnlIconSmall.gameObject.SetActive(true);
		pnlIconSmall.atlas = ResourceManager.GetInstance().iconAtlases[0];
		pnlIconSmall.spriteName = string.Format(spriteName, code_p, grade);
		pnlIconSmall.MakePixelPerfect();
	}
	
	/// <summary>
	/// Each code maps to an atlas index and a sprite number that does not match its own suffix. For
	/// example, "CHAR12" with grade "A" gives "character_06_A" in atlas 2, and "CHAR15" gives
	/// number 20. An unlisted code leaves the atlas and sprite unchanged and only resizes them.
	/// </summary>
	public void RefreshIcon(string code_p, string grade) {
		PlayerInfo p = PlayerInfo.GetInstance();
		
		// The D2 format pads the number to two digits, so 1 becomes "01".
		string spriteName = "character_{0:D2}_{1}";
		
		// The pet overlay is hidden first and is turned back on only for CHAR11, CHAR12, CHAR13
		// and CHAR14.
		if(pnlSprite_pet != null) {
			pnlSprite_pet.gameObject.SetActive(false);
		}
    	
		switch(code_p) {
		case "CHAR1": 
			pnlSprite.atlas = ResourceManager.GetInstance().characterAtlases[0];
			pnlSprite.spriteName = string.Format(spriteName, 1, grade);
			break;
		case "CHAR2": 
			pnlSprite.atlas = ResourceManager.GetInstance().characterAtlases[0];
			pnlSprite.spriteName = string.Format(spriteName, 2, grade);
			break;
		case "CHAR3":
			pnlSprite.atlas = ResourceManager.GetInstance().characterAtlases[1];
			pnlSprite.spriteName = string.Format(spriteName, 3, grade);
			break;
		case "CHAR4": 
			pnlSprite.atlas = ResourceManager.GetInstance().characterAtlases[1];
			pnlSprite.spriteName = string.Format(spriteName, 4, grade);
			break;
		case "CHAR5": 
			pnlSprite.atlas = ResourceManager.GetInstance().characterAtlases[2];
			pnlSprite.spriteName = string.Format(spriteName, 5, grade);
			break;
		case "CHAR12": 
			pnlSprite.atlas = ResourceManager.GetInstance().characterAtlases[2];
			pnlSprite.spriteName = string.Format(spriteName, 6, grade);
			if(pnlSprite_pet != null) {
				pnlSprite_pet.gameObject.SetActive(true);
				pnlSprite_pet.spriteName = "character_06_pet";
				pnlSprite_pet.MakePixelPerfect();
			}
			break;
		case "CHAR13": 
			pnlSprite.atlas = ResourceManager.GetInstance().characterAtlases[2];
			pnlSprite.spriteName = string.Format(spriteName, 7, grade);
			if(pnlSprite_pet != null) {
				pnlSprite_pet.gameObject.SetActive(true);
				pnlSprite_pet.spriteName = "character_07_pet";
				pnlSprite_pet.MakePixelPerfect();
			}
			break;
		case "CHAR14": 
			pnlSprite.atlas = ResourceManager.GetInstance().characterAtlases[2];
			pnlSprite.spriteName = string.Format(spriteName, 8, grade);
			if(pnlSprite_pet != null) {
				pnlSprite_pet.gameObject.SetActive(true);
				pnlSprite_pet.spriteName = "character_08_pet";
				pnlSprite_pet.MakePixelPerfect();
			}
			break;
		case "CHAR6": 
			pnlSprite.atlas = ResourceManager.GetInstance().characterAtlases[3];
			pnlSprite.spriteName = string.Format(spriteName, 9, grade);
			break;
		case "CHAR7": 
			pnlSprite.atlas = ResourceManager.GetInstance().characterAtlases[3];
			pnlSprite.spriteName = string.Format(spriteName, 10, grade);
			break;
		case "CHAR11": 
			pnlSprite.atlas = ResourceManager.GetInstance().characterAtlases[4];
			pnlSprite.spriteName = string.Format(spriteName, 11, grade);
			if(pnlSprite_pet != null) {
				pnlSprite_pet.gameObject.SetActive(true);
				pnlSprite_pet.spriteName = "character_11_pet";
				pnlSprite_pet.MakePixelPerfect();
			}
			break;
		case "CHAR8": 
			pnlSprite.atlas = ResourceManager.GetInstance().characterAtlases[4];
			pnlSprite.spriteName = string.Format(spriteName, 13, grade);
			break;
		case "CHAR15": 
			pnlSprite.atlas = ResourceManager.GetInstance().characterAtlases[4];
			pnlSprite.spriteName = string.Format(spriteName, 20, grade);
			break;
		}
		
		pnlSprite.MakePixelPerfect();
	}
	
	public void SetData(string shopCode_p, bool isUnlock_p = false) {
		// "CHAR3:x" gives code "CHAR3" and code_type "x". A shop code with no colon leaves
		// code_type empty.
		string[] splits = shopCode_p.Split(':');
		
		code_shop = shopCode_p;
		code = splits[0];
		code_type = string.Empty;
		
		if(splits.Length > 1) {
			code_type = splits[1];
		}
		
		// Each handler is removed before it is added, so calling SetData again on a reused slot
		// does not stack duplicate click handlers.
		UIEventListener.Get(btnSelect.gameObject).onClick -= OnClickSelect;
		UIEventListener.Get(btnSelect.gameObject).onClick += OnClickSelect;
		
		UIEventListener.Get(btnLevelUp.gameObject).onClick -= OnClickLevelUp;
		UIEventListener.Get(btnLevelUp.gameObject).onClick += OnClickLevelUp;
		
		UIEventListener.Get(btnRuneStone.gameObject).onClick -= OnClickRuneStone;
		UIEventListener.Get(btnRuneStone.gameObject).onClick += OnClickRuneStone;
		
		
		// An empty code hides the slot and skips the rest. RefreshPrice also does nothing while
		// the slot is inactive.
		if(string.IsNullOrEmpty(code)) {
			gameObject.SetActive(false);
		} else {
			PlayerInfo p = PlayerInfo.GetInstance();
			gameObject.SetActive(true);
			
			// Both refreshes run after the slot is activated because they check activeSelf. The
			// lock branch below sets pnlPrice again afterwards, so its choice wins.
			RefreshSelect();
			RefreshRelay();

			// There are three states: playing the unlock animation, already unlocked, or locked
			// with the price and lock chain shown.
			if(isUnlock_p) {
				chain.gameObject.SetActive(true);
				pnlPrice.gameObject.SetActive(false);
				chain.animation.Play("characterSlotUnlock");
				pnlNamePanel.gameObject.SetActive(false);
			} else if(p.IsUnlockedCharacter(code)) {
				chain.gameObject.SetActive(false);
				pnlPrice.gameObject.SetActive(false);
				pnlNamePanel.gameObject.SetActive(false);
			} else {
				chain.gameObject.SetActive(true);
				chain.animation.Play("characterSlotLock");
				
				pnlPrice.gameObject.SetActive(true);
				pnlOPLine.gameObject.SetActive(false);

				dc = ShopDatas.GetInstance().GetCharacterPrice(code_shop).dc;
				if(string.IsNullOrEmpty(dc)) {
					pnlNamePanel.gameObject.SetActive(false);
				} else {
					pnlNamePanel.gameObject.SetActive(true);
					lblDC.text = dc;
				}
			}
			
			lblInfo.text = TextDatas.GetInstance().CHAR_INFOS[code];
			
			switch(code) {
			case "CHAR1":  pnlName.spriteName = "font_characterName_01"; break;
			case "CHAR2": pnlName.spriteName = "font_characterName_02"; break;
			case "CHAR3": pnlName.spriteName = "font_characterName_03"; break;
			case "CHAR4": pnlName.spriteName = "font_characterName_04"; break;
			case "CHAR5": pnlName.spriteName = "font_characterName_05"; break;
			case "CHAR12": pnlName.spriteName = "font_characterName_06"; break;
			case "CHAR13": pnlName.spriteName = "font_characterName_07"; break;
			case "CHAR14": pnlName.spriteName = "font_characterName_08"; break;
			case "CHAR6": pnlName.spriteName = "font_characterName_09"; break;
			case "CHAR7": pnlName.spriteName = "font_characterName_10"; break;
			case "CHAR11": pnlName.spriteName = "font_characterName_11"; break;
			case "CHAR8": pnlName.spriteName = "font_characterName_13"; break;
			case "CHAR15": pnlName.spriteName = "font_characterName_20"; break;
			}
			
			pnlName.MakePixelPerfect();
			

			pnlBack.gameObject.SetActive(true);
			// Grades D, C and B use "bg_card", A and S use "bg_card02", and any other grade hides
			// the background. The grade badge becomes, for example, "bg_class_S".
			switch(p.gradeDic[code]) {
				case "D":
				case "C":
				case "B":
					pnlBack.spriteName = "bg_card";
					break;
				case "A":
				case "S":
					pnlBack.spriteName = "bg_card02";
					break;
				default:
					pnlBack.gameObject.SetActive(false);
					break;
			}
			
			pnlGrade.spriteName = "bg_class_" + p.gradeDic[code];
			pnlGrade.MakePixelPerfect();
			
			pnlBack.MakePixelPerfect();			
			
			// This passes the public grade field, which SetData does not set, rather than the
			// grade read from gradeDic.
			RefreshIcon(code, grade);
			
			int level = p.GetCharacterLevel(code);
			lblLevel.text = string.Format(TextDatas.SHOP_MYINFO_LEVEL, level);
			// Locked characters show no level text.
			if(!p.IsUnlockedCharacter(code)) {
				lblLevel.text = string.Empty;
			}
			
			// The level-up button appears only when leveling is allowed and the character is
			// unlocked. Its price is formatted with comma separators.
			if(LevelDatas.GetInstance().CanLevelUpCharacter(code) &&
				p.IsUnlockedCharacter(code)) {
				btnLevelUp.gameObject.SetActive(true);
				lblLevelUpPrice.text = UIManager.GetCommaScore(ShopDatas.GetInstance().GetLevelUpPrice(code, level, false, false));
			} else {
				btnLevelUp.gameObject.SetActive(false);
			}
			
			runeStoneSlot.gameObject.SetActive(false);
			pnlRuneStoneBtnBack.spriteName = "btn_rst_insert";
			// The rune button is hidden only for a locked slot. An unlocked slot has its chain
			// hidden, and a slot that is being unlocked passes through isUnlock_p.
			if(!chain.activeSelf || isUnlock_p) {
				btnRuneStone.gameObject.SetActive(true);
			} else {
				btnRuneStone.gameObject.SetActive(false);
			}
			
			RefreshPrice();
		}
	}
	
	/// <summary>
	/// The gold icon and amount are shown when gold is above zero; otherwise money is shown. A
	/// positive OP price turns on the OP line, moves the price label to x = 20 and fills the OP
	/// label. Otherwise the OP label is cleared and the price sits at x = -20.
	/// </summary>
	void RefreshPrice() {
		// Without a shop code, or while the slot is inactive, nothing changes.
		if(!string.IsNullOrEmpty(code_shop) && gameObject.activeSelf) {
			needGold = ShopDatas.GetInstance().GetCharacterPrice(code_shop).gold;
			needMoney = ShopDatas.GetInstance().GetCharacterPrice(code_shop).money;
			
			if(needGold > 0) {
				pnlPriceIconMoney.gameObject.SetActive(false);
				pnlPriceIconGold.gameObject.SetActive(true);
			} else {
				pnlPriceIconMoney.gameObject.SetActive(true);
				pnlPriceIconGold.gameObject.SetActive(false);
			}
			
			if(needGold > 0) { 
				lblPrice.text = UIManager.GetCommaScore(ShopDatas.GetInstance().GetCharacterPrice(code_shop).gold);
			} else {
				lblPrice.text = UIManager.GetCommaScore(ShopDatas.GetInstance().GetCharacterPrice(code_shop).money);
			}
			
			if(ShopDatas.GetInstance().GetCharacterPriceOP(code_shop) > 0) {
				pnlOPLine.gameObject.SetActive(true);
				lblPrice.transform.localPosition = new Vector3(
					20f, lblPrice.transform.localPosition.y, lblPrice.transform.localPosition.z);
				lblPrice_money_op.text = UIManager.GetCommaScore(ShopDatas.GetInstance().GetCharacterPriceOP(code_shop));
			} else {
				pnlOPLine.gameObject.SetActive(false);
				lblPrice_money_op.text = string.Empty;
				lblPrice.transform.localPosition = new Vector3(
					-20f, lblPrice.transform.localPosition.y, lblPrice.transform.localPosition.z);
			}
		}
	}
	
	/// <summary>
	/// The relay marker shows only when this slot's code is the relay-ready character, the slot is
	/// active, the character is unlocked, and it is not the currently selected character.
	/// </summary>
	public void RefreshRelay() {
		string code_temp = PlayerInfo.GetInstance().relayReadyCharacter;
		
		if(code_temp == code && 
			gameObject.activeSelf && 
			PlayerInfo.GetInstance().IsUnlockedCharacter(code) &&
			PlayerInfo.GetInstance().type != code_temp) {
			pnlRelay.gameObject.SetActive(true);
		} else {
			pnlRelay.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// The selected character shows the selected marker and hides the price. Otherwise an unlocked
	/// character shows the select marker and a locked one shows the price. An inactive slot is left
	/// unchanged.
	/// </summary>
	public void RefreshSelect() {
		if(gameObject.activeSelf) {
			if(PlayerInfo.GetInstance().type == code) {
				pnlSelected.gameObject.SetActive(true);
				pnlSelect.gameObject.SetActive(false);
				
				pnlPrice.gameObject.SetActive(false);
			} else {
				pnlSelected.gameObject.SetActive(false);
				
				if(PlayerInfo.GetInstance().IsUnlockedCharacter(code)) {
					pnlSelect.gameObject.SetActive(true);
					pnlPrice.gameObject.SetActive(false);
				} else {
					pnlSelect.gameObject.SetActive(false);
					pnlPrice.gameObject.SetActive(true);
				}
			}
		}
	}
	
	public void OnClickSelect(GameObject go) {
	}
	
	/// <summary>
	/// This only sends the level-up request for this slot's code. Nothing in this method updates
	/// the level or price labels.
	/// </summary>
	void OnClickLevelUp(GameObject go) {
		NetworkManager.GetInstance().SendLevelUp(code);
	}
	
	void OnBuyCharacter() {
	}
	
	/// <summary>
	/// This opens the relic bag popup without passing anything about this slot.
	/// </summary>
	void OnClickRuneStone(GameObject go) {
		UIManager.GetInstance().popupRelicBag.Open();
	}
	
	/// <summary>
	/// The price display is recomputed from shop data every frame.
	/// </summary>
	void Update() {
		RefreshPrice();
	}
}
