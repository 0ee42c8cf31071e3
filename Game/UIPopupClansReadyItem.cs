/*
 * Drives the item checkboxes of the clan-battle ready popup, where each slot index ties a checkbox
 * to its price in Shop.itemPriceList, its owned count in PlayerInfo.boughtItems, and the same
 * index in the price label, price icon and back-panel arrays. A click goes through OnCheckItem,
 * which records the slot, redraws prices and fades in a detail panel that fades out three seconds
 * after the fade-in ends. CheckPrice totals the checked, not-yet-owned items and, if the player
 * cannot pay, unchecks them and saves. Slot 4 is also limited by the paid-ticket counters in
 * GAME_DATA.
 */
using UnityEngine;

using lormevex;

public class UIPopupClansReadyItem : MonoBehaviour {

	/// <summary>
	/// Arrays here are index-parallel: slot i uses checkItems[i], backPanels[i], the price sprites
	/// and label at i, Shop.itemPriceList[i] and PlayerInfo.boughtItems[i].
	/// </summary>
	public UICheckbox[] checkItems;
	public UISprite[] backPanels;
	public UISprite[] spGoldPrices;
	public UISprite[] spMoneyPrices;
	public UILabel[] lblPrices;
	public UILabel lblCheckItemName;
	public UILabel lblCheckItemInfo;
	public UILabel lblTicketCount;
	public UISprite spSelectItem;
	public UISprite sprItemDetailBg;
	public UIClansRecommend Recommend;
	
	/// <summary>
	/// Slot of the last clicked checkbox, parsed from its object name; RefreshSelectedItemInfo
	/// returns false without showing anything when it is below zero.
	/// </summary>
	private int _selectedItemSlot = 0;
	
	/// <summary>
	/// Keeps the background fade tween so its onFinished callback can chain the fade-in to the hide
	/// timer and the fade-out to deactivating the panel.
	/// </summary>
	private TweenAlpha tweenNoti;
	
	// Use this for initialization
	void Awake() {

		// Every non-null checkbox starts unchecked and sends its clicks to OnCheckItem.
		for (int i = 0; i < checkItems.Length; ++i) {
			if(checkItems[i] == null) continue;

			checkItems[i].isChecked = false;
			UIEventListener.Get(checkItems[i].gameObject).onClick = OnCheckItem;
		}
		lblCheckItemName.text = string.Empty;
		lblCheckItemInfo.text = string.Empty;
	}
	
	public void Open() {
		// Local clan data is loaded first so the refreshes below read it.
		PlayerInfo.GetInstance().LoadLocalDatasClans();

		// A pending hide from an earlier open is cancelled and the detail panel is hidden at zero
		// alpha, so it stays invisible until a checkbox is clicked.
		CancelInvoke ("HideNoti");
		lblCheckItemInfo.transform.parent.gameObject.SetActive (false);
		RefreshCheckBox ();
		sprItemDetailBg.alpha = 0;
		lblCheckItemInfo.alpha = 0;
		lblCheckItemName.alpha = 0;
		spSelectItem.alpha = 0;

		Recommend.Refresh ();

		// Runs last with isPopup false, so a slot-4 check left while the paid-ticket limit is
		// reached is cleared without a popup.
		RefreshTicket ();
	}

	public void OnCheckItem(GameObject obj) {
		// Everything after character 8 of the clicked object's name is the slot number; for
		// example an 8-character prefix followed by "4" gives slot 4. A shorter or non-numeric
		// name throws.
		_selectedItemSlot = int.Parse(obj.name.Substring(8));

		RefreshCheckBox ();
		RefreshSelectedItemInfo ();

		// For slot 4, passing true lets RefreshTicket show a popup when it has to uncheck the
		// item.
		if (_selectedItemSlot == 4)
			RefreshTicket (true);
	}

	public void RefreshTicket(bool isPopup = false) {
		// With, for example, clansPaidTicket 3 and clansMaxPaidTicket 3, slot 4 is unchecked; the
		// popup opens only if it was checked and the call came from a click.
		if (lormevex.GAME_DATA.clansPaidTicket >= lormevex.GAME_DATA.clansMaxPaidTicket) {
			if(checkItems[4].isChecked && isPopup)
				UISystemPopup.OpenPopup(string.Empty, "오늘은 더이상 구매할 수 없습니다.", "ok");
			checkItems[4].isChecked = false;
			
			RefreshCheckBox();
		}
	}
	
	public bool CheckPrice() {
		int gold = 0;
		int money = 0;
		bool can = true;
		
		// Sums prices of checked slots whose owned count is 0, so owned items cost nothing. The
		// local gold sums the price money fields and is compared with the player's money; the
		// local money sums the gold fields and is compared with the player's gold.
		for(int i = 0; i < checkItems.Length; ++i) {
			if(checkItems[i] == null) continue;

			if(PlayerInfo.GetInstance().boughtItems[i] > 0)
				continue;
		
			if (checkItems[i].isChecked) {
				gold += Shop.itemPriceList [i].money;
				money += Shop.itemPriceList [i].gold;
			}
		}
		
		// Each shortfall opens its own shop prompt; if both currencies fall short, both popups are
		// requested and can ends false.
		if (0 < gold && PlayerInfo.GetInstance().money < gold) {
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.OpenPopupShopMoney, false, 2);
			can = false;
		}
		if (0 < money && PlayerInfo.GetInstance().gold < money) {
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", UISystemPopup.OpenPopupShopGold, false, 3);
			can = false;
		}
		
		// On failure every checked unowned slot is unchecked, the prices are redrawn and local
		// data saved, so the caller gets false and an empty selection.
		if (!can) {
			for(int i = 0; i < checkItems.Length; ++i) {
				if(checkItems[i] == null) continue;

				if(PlayerInfo.GetInstance().boughtItems[i] > 0)
					continue;
				checkItems[i].isChecked = false;
			}
			RefreshCheckBox();
			
			PlayerInfo.GetInstance().SaveLocalDatas();
		}
		
		return can;
	}
	
	public void RefreshCheckBox () {
		
		ItemPrice price;
		
		int selectedMoney = 0;
		int selectedGold = 0;
		
		string color = "[FF0000]";
		
		PlayerInfo info = PlayerInfo.GetInstance();
		
		// First pass: hide both currency icons, then show either the owned count with a count
		// suffix or the price. price.gold turns on the spMoneyPrices icon and price.money the
		// spGoldPrices icon; if both are set, the money value is written last. Checked unowned
		// slots add to the selected totals.
		for(int i = 0; i < lblPrices.Length; ++i) {
			if(lblPrices[i] == null) continue;

			price = Shop.itemPriceList[i];
			
			spGoldPrices[i].gameObject.SetActive(false);
			spMoneyPrices[i].gameObject.SetActive(false);
			
			if(info.boughtItems[i] > 0) {
				lblPrices[i].text = info.boughtItems[i].ToString() + "개";
			} else {
			
				if(price.gold > 0) {
					spMoneyPrices[i].gameObject.SetActive(true);
					lblPrices[i].text = (price.gold).ToString();
				}
				
				if(price.money > 0) {
					spGoldPrices[i].gameObject.SetActive(true);
					lblPrices[i].text = (price.money).ToString();
				}

				if (checkItems [i].isChecked) {
					selectedMoney += price.money;
					selectedGold += price.gold;
				}
			}
		}
		
		// Second pass, once totals are known: an unowned slot priced in a currency the whole
		// selection exceeds is redrawn red. For example, with money 100 and two checked items at
		// 60 each (total 120), every money-priced label turns red, unchecked ones included.
		for(int i = 0; i < lblPrices.Length; ++i) {
			if(lblPrices[i] == null) continue;

			if(info.boughtItems[i] > 0)
				continue;

			price = Shop.itemPriceList[i];
			
			if (selectedMoney > 0 && price.money > 0 && PlayerInfo.GetInstance().money < selectedMoney) {
				lblPrices[i].text = color + price.money;
			}
			if (selectedGold > 0 && price.gold > 0 && PlayerInfo.GetInstance().gold < selectedGold) {
				lblPrices[i].text = color + price.gold;
			}
		}

		lblTicketCount.text = string.Format ("({0}/{1}회)", lormevex.GAME_DATA.clansPaidTicket, lormevex.GAME_DATA.clansMaxPaidTicket);

		refreshBackPanels ();
		// The ready screen updates its play button background after every checkbox refresh.
		UIManager.GetInstance ().ClansReady.RefreshPlayBtnBg ();
	}
	
	void FinishViewNoti(UITweener tween) {

		// Fires when the fade-in finishes; the panel stays up 3 seconds before HideNoti fades it.
		// Open and RefreshSelectedItemInfo cancel this pending call.
		Invoke ("HideNoti", 3.0f);
	}
	
	void HideNoti() {
		tweenNoti = TweenAlpha.Begin(sprItemDetailBg.gameObject, 0.3f, 0);
		TweenAlpha.Begin(lblCheckItemInfo.gameObject, 0.3f, 0);
		TweenAlpha.Begin(lblCheckItemName.gameObject, 0.3f, 0);
		TweenAlpha.Begin(spSelectItem.gameObject, 0.3f, 0);
		// Only the background tween gets a callback; the other three fades share the same 0.3 s
		// duration.
		tweenNoti.onFinished = FinishHideNoti;
	}

	void FinishHideNoti(UITweener tween = null) {
		lblCheckItemInfo.transform.parent.gameObject.SetActive (false);
		// Removes the hide handler from the background tween once the panel is off.
		if (tweenNoti != null)
			tweenNoti.onFinished = null;
	}

	public bool RefreshSelectedItemInfo() {

		if (_selectedItemSlot < 0)
			return false;

		// Cancelling the hide timer first means repeated clicks keep the panel up for a fresh 3
		// seconds.
		CancelInvoke ("HideNoti");
		lblCheckItemInfo.transform.parent.gameObject.SetActive (true);
		tweenNoti = TweenAlpha.Begin(sprItemDetailBg.gameObject, 0.3f, 1);
		TweenAlpha.Begin(lblCheckItemInfo.gameObject, 0.3f, 1);
		TweenAlpha.Begin(lblCheckItemName.gameObject, 0.3f, 1);
		TweenAlpha.Begin(spSelectItem.gameObject, 0.3f, 1);
		tweenNoti.onFinished = FinishViewNoti;


		// Only slots 0, 3 and 4 set a name, description and sprite; any other slot leaves the
		// previous contents on screen.
		switch (_selectedItemSlot) {
		case 0:
			lblCheckItemName.text = TextDatas.ITEM_C_NAME_1;
			lblCheckItemInfo.text = TextDatas.ITEM_C_INFO_1;
			spSelectItem.spriteName = "ITM_C1";
			break;
		case 3:
			lblCheckItemName.text = TextDatas.ITEM_C_NAME_4;
			lblCheckItemInfo.text = TextDatas.ITEM_C_INFO_4;
			spSelectItem.spriteName = "ITM_C4";
			break;
		case 4:
			lblCheckItemName.text = TextDatas.ITEM_C_NAME_5;
			lblCheckItemInfo.text = TextDatas.ITEM_C_INFO_5;
			spSelectItem.spriteName = "ITM_C5";
			break;
		}
		spSelectItem.MakePixelPerfect();

		// False when either price of the slot exceeds what the player holds, unless the slot is
		// already owned. For example, price money 500 with player money 300 gives false unless
		// boughtItems for that slot is above 0.
		bool haveMoney = true;
		if (0 < Shop.itemPriceList [_selectedItemSlot].money && PlayerInfo.GetInstance ().money < Shop.itemPriceList [_selectedItemSlot].money)
			haveMoney = false;
		if (0 < Shop.itemPriceList [_selectedItemSlot].gold && PlayerInfo.GetInstance ().gold < Shop.itemPriceList [_selectedItemSlot].gold)
			haveMoney = false;

		if (PlayerInfo.GetInstance().boughtItems[_selectedItemSlot] > 0)
			haveMoney = true;

		PlayerInfo.GetInstance ().SaveLocalDatas ();

		refreshBackPanels ();
		return haveMoney;
	}

	/// <summary>
	/// Loops over the backPanels length and reads checkItems at the same index, so checkItems must
	/// be at least as long; checked slots get the highlighted background.
	/// </summary>
	public void refreshBackPanels() {
		for(int i = 0; i < backPanels.Length; ++i) {
			if(checkItems[i] == null) continue;

			if(checkItems[i].isChecked)
				backPanels[i].spriteName = "bg_itemCheck_3";
			else
				backPanels[i].spriteName = "bg_itemCheck_1";
		}
	}
}
