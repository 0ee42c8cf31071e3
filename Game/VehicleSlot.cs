/*
 * Drives one vehicle card in the vehicle list, keyed by the code string. SetData binds the click
 * handlers and, for an empty code, hides the card. Otherwise it reads ownership, grade, level and
 * selection from the PlayerInfo singleton and prices from ShopDatas, then sets the lock chain,
 * price, name, icon, background, level, level-up button and trial button. RefreshSelect and
 * RefreshPrice both read code, so SetData must assign it first. The click handlers change
 * PlayerInfo's vehicle (main) or relayVehicle (sub), save local data, and refresh the
 * change-vehicle popup, main menu and shop panel. The code "RIDE4" gets special rules in both
 * selection paths.
 */
using UnityEngine;
using MyUserData = lormevex;

public class VehicleSlot : MonoBehaviour
{
	public string code;

	public UIButton	btnSelect;

	public UISprite pnlSprite;
	public UISprite pnlName;
	public UISprite	pnlHybridItem;
	public UISprite pnlBack;
	public UISprite pnlPriceIconMoney;
	public UISprite pnlPriceIconGold;
	public UISprite pnlLevelUpMoneyIcon;

	public UILabel	lblPrice;
	public UILabel	lblPriceOp;
	public UILabel	lblInfo;

	public GameObject chain;

	public UISprite pnlIconSmall;			//	어드벤쳐 아이템
	public UISprite pnlOPLine;

	public UIButton btnLevelUp;
	public UIButton btnRideExperience;		//	퀘스트 탈것 체험
	public UIButton	btnSelectSub;

	public UILabel	lblLevelUpPrice;
	public UILabel	lblLevel;
	public UISprite pnlSelect;
	public UISprite pnlSelected;
	public UISprite pnlGrade;
	public UISprite pnlSelectSub;			//	보조 탈것,	서브탈것 선택
	public UISprite pnlSelectedSub;

	public GameObject	pnlPrice;
	public GameObject	pnlNamePanel;
	public UILabel	lblDC;

	public bool		isUnlock;

	/// <summary>
	/// Cached by RefreshPrice only on its purchase-price branch. The level-25 hybrid-item branch
	/// leaves them holding their last values.
	/// </summary>
	private int		needMoney;
	private int		needGold;
	/// <summary>
	/// Passes the sprite field by ref, so the callee can replace the reference stored in pnlSprite,
	/// not just change the sprite it points to.
	/// </summary>
	public void RefreshIcon(string code_p)
	{
		PlayerInfo.GetInstance().SetVehicleSprite(ref pnlSprite, code_p);
	}

	/// <summary>
	/// isUnlock_p marks a vehicle to show with the unlock animation. It takes precedence over the
	/// owned and locked checks below.
	/// </summary>
	public void SetData(string code_p, bool isUnlock_p)
	{
		code = code_p;

		// Removing before adding keeps exactly one handler per button when the same card is reused
		// by repeated SetData calls; removing a delegate that isn't attached does nothing.
		UIEventListener.Get(btnSelect.gameObject).onClick	-= this.OnClickSelect;
		UIEventListener.Get(btnSelect.gameObject).onClick	+= this.OnClickSelect;

		UIEventListener.Get(btnLevelUp.gameObject).onClick	-= this.OnClickLevelUp;
		UIEventListener.Get(btnLevelUp.gameObject).onClick	+= this.OnClickLevelUp;
		
		//	서브탈것, 보조탈것 선택
		UIEventListener.Get(btnSelectSub.gameObject).onClick	-= this.OnClickSelectSub;
		UIEventListener.Get(btnSelectSub.gameObject).onClick	+= this.OnClickSelectSub;

		//	퀘스트 탈것체험
		if (btnRideExperience != null) {
			UIEventListener.Get(btnRideExperience.gameObject).onClick	-= this.OnClickRideExperience;
			UIEventListener.Get(btnRideExperience.gameObject).onClick	+= this.OnClickRideExperience;
		}
		
		// With a null or empty code the card is hidden and nothing else is set up, though the
		// handlers above are already bound.
		if(string.IsNullOrEmpty(code)){
			gameObject.SetActive(false);
		}
		else{
			PlayerInfo player = PlayerInfo.GetInstance();

			gameObject.SetActive(true);
			// Runs after SetActive(true) because RefreshSelect only updates the markers while the
			// object is active. The branches below then override the pnlPrice visibility it sets.
			RefreshSelect();

			if(isUnlock_p){
				if (chain != null) {
					chain.gameObject.SetActive(true);
				}
				pnlPrice.gameObject.SetActive(false);
				if (chain != null) {
					chain.animation.Play("characterSlotUnlock");
				}
				if (pnlNamePanel != null) {
					pnlNamePanel.gameObject.SetActive(false);
				}
			}
			else if(player.IsUnlockedVehicle(code)){
				if (chain != null) {
					chain.gameObject.SetActive(false);
				}
				pnlPrice.gameObject.SetActive(false);
				if (pnlNamePanel != null) {
					pnlNamePanel.gameObject.SetActive(false);
				}
			}
			else{
				if (chain != null) {
					chain.gameObject.SetActive(true);
				}
				if (chain != null) {
					chain.animation.Play("characterSlotLock");
				}
				pnlPrice.gameObject.SetActive(true);
				
				pnlOPLine.gameObject.SetActive(false);

				//	타임세일
				//	할인
				string dcStr = ShopDatas.GetInstance().GetVehiclePrice(code).dc;		//	한글, 이벤트명
				// The name panel doubles as the sale banner. It shows only when the shop entry
				// carries discount text.
				if (string.IsNullOrEmpty(dcStr)) {
					if (pnlNamePanel != null) {
						pnlNamePanel.gameObject.SetActive(false);
					}
				} else {
					if (pnlNamePanel != null) {
						pnlNamePanel.gameObject.SetActive(true);
					}
					if (lblDC != null) {
						lblDC.text = dcStr;
					}
				}
			}
			
			lblInfo.text = string.Empty;
			lblInfo.text += TextDatas.GetInstance().CHAR_INFOS[code];
		   
			// The sprite name is the prefix plus the two-digit ride number, so a returned "07"
			// selects font_petName_07.
			pnlName.spriteName = "font_petName_" + player.GetRideNumDoubleDigitString(code);
            pnlName.MakePixelPerfect();

			RefreshIcon(code);
			
			// Re-enables the background before the switch, because the default case may have
			// hidden it on an earlier use of this card.
			if (pnlBack != null) {
			    pnlBack.gameObject.SetActive(true);
			}
			
			// Grades D, C and B use bg_card, A and S use bg_card02, and L uses bg_card03. Any
			// other grade hides the background.
			switch (player.gradeDic[code]) {
				case "D":
				case "C":
				case "B":
					if (pnlBack != null) {
						pnlBack.spriteName = "bg_card";	
					}
					break;
				case "A":
				case "S":
					if (pnlBack != null){
						pnlBack.spriteName = "bg_card02";
					}
					break;
				case "L":
					if (pnlBack != null) {
						pnlBack.spriteName = "bg_card03";	
					}
					break;
				default:
					if (pnlBack != null) {
						pnlBack.gameObject.SetActive(false);
					}
					break;
			}

			// Unlike the background, the badge is always built from the raw grade, so grade "S"
			// gives bg_class_S.
			pnlGrade.spriteName = "bg_class_" + player.gradeDic[code];	
			pnlGrade.MakePixelPerfect();
			
			if (pnlBack != null) {
				pnlBack.MakePixelPerfect();
			}
			
			// The level text is always formatted first, then blanked for vehicles the player
			// doesn't own.
			int vehicleLev	= player.GetVehicleLevel(code);
			lblLevel.text	= string.Format(TextDatas.SHOP_MYINFO_LEVEL, vehicleLev);
			if (player.IsUnlockedVehicle(code) == false) {
				lblLevel.text = string.Empty;
			}
			
			//	잠겨있으면 강화 표시 안하도록
			if (player.IsUnlockedVehicle(code)) {
				btnLevelUp.gameObject.SetActive(true);
			} else {
				btnLevelUp.gameObject.SetActive(false);
			}
			
			//	탑승 체험 체크
			SetRideExperience();
			RefreshPrice();
		}
		
	}
	
	/// <summary>
	/// Shows the trial button only for locked vehicles of grade A, S or L, and only while the day's
	/// trial count differs from the maximum. Every other case hides it. A null button is tolerated
	/// in every path.
	/// </summary>
	private void SetRideExperience() {
		PlayerInfo player = PlayerInfo.GetInstance();
		
		// Ends early only when the count equals the maximum exactly.
		if (MyUserData.GAME_DATA.rideExperience == MyUserData.GAME_DATA.rideExperienceMax) {
			//	오늘 최대 체험횟수에 도달
			if (btnRideExperience != null) {
				btnRideExperience.gameObject.SetActive(false);
			} 
			return;
		}
		
		//	이미 보유한 것이면 출력하지 않도록
		if (player.IsUnlockedVehicle(code)) {
			if (btnRideExperience != null) {
				btnRideExperience.gameObject.SetActive(false);
			}
			return;
		}
		
		switch (player.gradeDic[code]) {
		case "A":
		case "S":
		case "L":
			if (btnRideExperience != null) {
				btnRideExperience.gameObject.SetActive(true);
			}
			break;
		default:
			if (btnRideExperience != null) {
				btnRideExperience.gameObject.SetActive(false);
			}
			break;
		}
	}

	/// <summary>
	/// Does nothing for an empty code or an inactive card. At vehicle level 25 or above with a
	/// hybrid level-up item, the price is the item count needed for the next level. Otherwise it is
	/// the purchase price, and gold is shown instead of money whenever the gold price is above
	/// zero.
	/// </summary>
	private void RefreshPrice()
	{
        if(!string.IsNullOrEmpty(code) && gameObject.activeSelf){
			PlayerInfo player = PlayerInfo.GetInstance();
			if (player.GetVehicleLevel(code) >= 25 && player.GetHybridLevelUpItem(code) != null) {
				string	hybridItemName	= player.GetHybridLevelUpItem(code);
				// Defaults to zero when the user holds none of the item, so any positive cost is
				// shown as unaffordable.
				int		itemCount		= 0;
				if (MyUserData.GAME_DATA.localUser.items.ContainsKey(hybridItemName)) {
					itemCount = MyUserData.GAME_DATA.localUser.items[hybridItemName];
				}
				// The cost is looked up with this slot's code, and the level also comes from this
				// slot's code.
				int		neededMoney		= ShopDatas.GetInstance().GetLevelUpPrice(code, player.GetVehicleLevel(code), true, false);
				// NGUI colour markup: needing 30 items while holding 12 shows "[FF0000]30" in red,
				// while holding 30 or more shows plain "30".
				if (neededMoney <= itemCount) {
					lblPrice.text		= UIManager.GetCommaScore( neededMoney );
				} else {
					lblPrice.text		= "[FF0000]" + UIManager.GetCommaScore( neededMoney );
				}
			} else {
				needGold	= ShopDatas.GetInstance().GetVehiclePrice(code).gold;
				needMoney	= ShopDatas.GetInstance().GetVehiclePrice(code).money;

				if (needGold > 0) {
					pnlPriceIconMoney.gameObject.SetActive(false);
					pnlPriceIconGold.gameObject.SetActive(true);
				} else {
					pnlPriceIconMoney.gameObject.SetActive(true);
					pnlPriceIconGold.gameObject.SetActive(false);
				}

				if (needGold > 0) {
					lblPrice.text = UIManager.GetCommaScore( ShopDatas.GetInstance().GetVehiclePrice(code).gold);
				} else {
					lblPrice.text = UIManager.GetCommaScore( ShopDatas.GetInstance().GetVehiclePrice(code).money);
				}
		
				//	할인되기 이전 가격을 출력
				if (ShopDatas.GetInstance().GetVehiclePriceOP(code) > 0) {
					pnlOPLine.gameObject.SetActive(true);
					lblPrice.transform.localPosition 	= new Vector3(20, lblPrice.transform.localPosition.y, lblPrice.transform.localPosition.z);
					lblPriceOp.text 	= UIManager.GetCommaScore( ShopDatas.GetInstance().GetVehiclePriceOP(code));
				}else{
					pnlOPLine.gameObject.SetActive(false);
					lblPriceOp.text = string.Empty;
					lblPrice.transform.localPosition 	= new Vector3(-20, lblPrice.transform.localPosition.y, lblPrice.transform.localPosition.z);
				}
			}
        }
    }

	/// <summary>
	/// Sets the sub-vehicle marker from relayVehicle and the main marker from vehicle. For an
	/// unselected vehicle, each marker's "select" variant appears only if the vehicle is owned. The
	/// price panel shows only for unowned vehicles that aren't the current main.
	/// </summary>
	public void RefreshSelect()
	{
		if(gameObject.activeSelf){
			if (PlayerInfo.GetInstance().relayVehicle == code) {
				pnlSelectedSub.gameObject.SetActive(true);
				pnlSelectSub.gameObject.SetActive(false);
			} else {
				pnlSelectedSub.gameObject.SetActive(false);
				if (PlayerInfo.GetInstance().IsUnlockedVehicle(code)) {
					pnlSelectSub.gameObject.SetActive(true);
				} else {
					pnlSelectSub.gameObject.SetActive(false);
				}
			}
			
			if (PlayerInfo.GetInstance().vehicle == code) {
				pnlSelected.gameObject.SetActive(true);
				pnlSelect.gameObject.SetActive(false);
				pnlPrice.gameObject.SetActive(false);
			}else{
				pnlSelected.gameObject.SetActive(false);
				if (PlayerInfo.GetInstance().IsUnlockedVehicle(code)) {
					pnlSelect.gameObject.SetActive(true);
					pnlPrice.gameObject.SetActive(false);
				}else{
					pnlSelect.gameObject.SetActive(false);
					pnlPrice.gameObject.SetActive(true);
				}
			}
		}
		
		//	서브탈것 선택
		btnSelectSub.gameObject.SetActive(!pnlPrice.gameObject.activeSelf);
		//	main
		pnlSelect.spriteName 	= "btn_mount_main";
		pnlSelected.spriteName 	= "btn_mount_main_select";
		
		// RIDE4 uses the "all" sprites at x = -104 and can never be picked as a sub vehicle, so
		// its sub button and both sub markers are hidden.
		if (code == "RIDE4") {
			//	전체
			pnlSelect.spriteName 	= "btn_mount_all";
			pnlSelected.spriteName 	= "btn_mount_all_select";
			btnSelectSub.gameObject.SetActive(false);
			
			pnlSelectedSub.gameObject.SetActive(false);
			pnlSelectSub.gameObject.SetActive(false);

			pnlSelect.transform.localPosition 		= new Vector3(-104, -1, 0);
			pnlSelected.transform.localPosition 	= new Vector3(-104, -1, 0);
		} else {
			pnlSelect.transform.localPosition 		= new Vector3(-106, -1, 0);
			pnlSelected.transform.localPosition 	= new Vector3(-106, -1, 0);
		}

		pnlSelect.MakePixelPerfect();
		pnlSelected.MakePixelPerfect();
	}

	private void OnClickLevelUp(GameObject go)
	{
		UIManager.GetInstance().popupChangeVehicle.OpenPopup(code);
	}

	/// <summary>
	/// Format arguments are the maximum, the current count, then the maximum again. GoInGame is
	/// passed as the popup's callback.
	/// </summary>
	private void OnClickRideExperience(GameObject go)
	{
		UISystemPopup.OpenPopup("", 
			string.Format(TextDatas.POPUP_RIDE_EXPERIENCE, 
			              MyUserData.GAME_DATA.rideExperienceMax, 
			              MyUserData.GAME_DATA.rideExperience, 
			              MyUserData.GAME_DATA.rideExperienceMax), 
			              "ok_cancel", GoInGame);
	}
	
	/// <summary>
	/// Opens the same trial confirmation as the trial button, for callers outside this card.
	/// </summary>
	public void ShowPopupRideExperience() {
		UISystemPopup.OpenPopup("", 
			string.Format(TextDatas.POPUP_RIDE_EXPERIENCE	, 
			              MyUserData.GAME_DATA.rideExperienceMax, 
			              MyUserData.GAME_DATA.rideExperience, 
			              MyUserData.GAME_DATA.rideExperienceMax), 
			              "ok_cancel", GoInGame);
	}
	
	/// <summary>
	/// Requests the trial run of this card's vehicle from the network layer.
	/// </summary>
	public void GoInGame()
	{
		NetworkManager.GetInstance().SendStartRideExperience(code);
	}
	
	/// <summary>
	/// Handles three cases. For an unowned vehicle, it prompts a purchase, but only while the price
	/// panel is visible in the hierarchy. For the current main vehicle, it gets off, and if that is
	/// RIDE4 it first clears the sub vehicle. For any other owned vehicle, it selects it as main,
	/// then saves and refreshes the popup, main menu and shop level.
	/// </summary>
	public void OnClickSelect(GameObject go)
	{
		PlayerInfo player = PlayerInfo.GetInstance();
		
		if (player.IsUnlockedVehicle(code) == false) {
			if (pnlPrice.gameObject.activeInHierarchy) {
				UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_VEHICLE_TITLE, string.Format(TextDatas.POPUP_BUY_VEHICLE_CONTENT, TextDatas.GetInstance().CHAR_NAMES[code]), "ok_cancel", OnBuyVehicle);
			}
		} else if (player.vehicle == code) {
			if (player.vehicle == "RIDE4") {
				player.relayVehicle = string.Empty;
			}
			UIManager.GetInstance().popupChangeVehicle.OnBtnGetOff();
		} else {
			player.SelectVehicle(code);
			// If the main is RIDE4 after selection, the sub vehicle becomes this code. So picking
			// RIDE4 itself also makes RIDE4 the sub.
			if (player.vehicle == "RIDE4") {
				player.relayVehicle = code;
			}
			
			//	전체 체인지가 해제됨으로써 그동안 지정해두었던 보조이동기관 탈것이 초기화
			if (player.vehicle != "RIDE4" && player.relayVehicle == "RIDE4") {
				player.relayVehicle = string.Empty;
			}
			
			UIManager.GetInstance().popupChangeVehicle.RefreshSelect();
			PlayerInfo.GetInstance().SaveLocalDatas();
			UIManager.GetInstance().RefreshMainMenu(true);
			UIManager.GetInstance().uiShopPanel.RefreshMyLevel();
		}
	}

	// 보조이동기관 변경
	public void OnClickSelectSub(GameObject go) {
		PlayerInfo player = PlayerInfo.GetInstance();

		// 보조이동기관을 그 탈것으로 지정했다면(그탈것에 있는 보조이동기관 버튼 누른경우) 보조이동기관 없애기
		if (player.relayVehicle == code) {
			player.relayVehicle = string.Empty;
			RefreshSelect();
			PlayerInfo.GetInstance().SaveLocalDatas();
			UIManager.GetInstance().RefreshMainMenu(true);
			UIManager.GetInstance().uiShopPanel.RefreshMyLevel();
		} else {
			
			//	전체 체인지가 해제됨
			if (player.vehicle == "RIDE4") {
				UIManager.GetInstance().popupChangeVehicle.OnBtnGetOff();
			}
			
			player.relayVehicle = code;
			UIManager.GetInstance().popupChangeVehicle.RefreshSelect();
			PlayerInfo.GetInstance().SaveLocalDatas();
			UIManager.GetInstance().RefreshMainMenu(true);
			UIManager.GetInstance().uiShopPanel.RefreshMyLevel();
		}
	}
	
	/// <summary>
	/// The purchase itself is handled by the change-vehicle popup for this card's code.
	/// </summary>
	public void OnBuyVehicle()
	{
		UIManager.GetInstance().popupChangeVehicle.OnBuyVehicle(code);
	}
}
