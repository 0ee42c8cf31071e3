/*
 * Manages the row of optional pre-run items on the adventure ready screen: checkboxes, price
 * labels with currency icons, the selected item's description and a special-event banner. Clicking
 * a checkbox records its slot, redraws prices and background panels and shows that slot's text.
 * Prices come from Shop.itemStagePriceList and ownership from PlayerInfo's boughtSItems, both
 * indexed by the same slot number as checkItems, lblPrices and backPanels. CheckPrice gates a run:
 * when the checked, unowned items cost more than the player holds, it opens a purchase popup and
 * unchecks them.
 */
using UnityEngine;
using lormevex;

public class UIAdventureReadyItem : MonoBehaviour {
	public UICheckbox[] checkItems;
	public UISprite[] backPanels;
	public UISprite[] spGoldPrices;
	public UISprite[] spMoneyPrices;
	public UILabel[] lblPrices;
	public UILabel lblCheckItemName;
	public UILabel lblCheckItemInfo;
	public UILabel lblSpEvent;

	public UISprite spPoint;
	
	private int _selectedItemSlot;
	
	/// <summary>
	/// Starts with the event banner blank and hidden, because Open only fills the banner while its
	/// text is empty.
	/// </summary>
	void Awake() {
		lblSpEvent.text = string.Empty;
		lblSpEvent.transform.parent.gameObject.SetActive(false);
		for(int i=0;i<checkItems.Length;i++) {
			// Null checkbox slots are skipped and get no click handler.
			if(checkItems[i] == null)
				continue;
			checkItems[i].isChecked = false;
			UIEventListener.Get(checkItems[i].gameObject).onClick = OnCheckItem;
		}
		
		// NGUI 버그로 인하여 인스펙터에서 설정한 txt가 사라지는 버그가 있어 Awake에서 다시 적용.
		lblCheckItemName.text = TextDatas.ITEM_ADVEN_NAME_0;
		lblCheckItemInfo.text = TextDatas.ITEM_ADVEN_INFO_0;
	}
	
	public void Open() {
		// The banner shows only while the rate is positive and the local time lies strictly
		// between the begin and end times; outside that window it is cleared and hidden.
		if(GAME_DATA.spEventRate > 0 && System.DateTime.Now > GAME_DATA.spEventBegin && System.DateTime.Now < GAME_DATA.spEventEnd)
		{
			// Formatting only when the text is empty keeps repeated Open calls from rebuilding the
			// text while the event runs.
			if(lblSpEvent.text == string.Empty)
			{
				lblSpEvent.text = string.Format(TextDatas.SPEVENT, GAME_DATA.spEventRate);
				lblSpEvent.transform.parent.gameObject.SetActive(true);
			}
		}
		else
		{
			lblSpEvent.text = string.Empty;
			lblSpEvent.transform.parent.gameObject.SetActive(false);
		}
	}
	
	public void OnCheckItem(GameObject obj) {
		
		// The slot number is everything from the ninth character of the clicked object's name
		// onward; int.Parse throws if that part is not a whole number, and the result indexes the
		// price and ownership lists directly.
		_selectedItemSlot = System.Int32.Parse(obj.name.Substring(8));
		
		RefreshCheckBox();
		RefreshSelectedItemInfo();
	}
	
	/// <summary>
	/// Returns false when the checked, not-yet-owned items cost more money or more gold than the
	/// player has; owned slots are never charged. Both currencies are checked, so two popups can
	/// open in one call.
	/// </summary>
	public bool CheckPrice() {
		
		int totalMoney	= 0;
		int totalGold	= 0;
		bool ret = true;
		
		for(int i=0;i<checkItems.Length;i++) {
			if(checkItems[i] == null)
				continue;

			if(PlayerInfo.GetInstance().boughtSItems[i] > 0)
				continue;

			if(checkItems[i].isChecked) {
				totalMoney += Shop.itemStagePriceList[i].money;
				totalGold += Shop.itemStagePriceList[i].gold;
			}
		}
		if( totalMoney > 0 && PlayerInfo.GetInstance().money < totalMoney ) {
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, 
			                        TextDatas.POPUP_BUY_MONEY_CONTENT, 
			                        "ok_cancel", UISystemPopup.OpenPopupShopMoney, false, 2);
			ret = false;
		}
		
		if( totalGold > 0 && PlayerInfo.GetInstance().gold < totalGold ) {
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, 
			                        TextDatas.POPUP_BUY_GOLD_CONTENT, 
			                        "ok_cancel", UISystemPopup.OpenPopupShopGold, false, 3);
			ret = false;
		}
		
		// On failure every unowned checkbox is cleared, the prices redrawn and the player's local
		// data saved; owned slots keep their state.
		if( ret == false ) {
			for(int i=0;i<checkItems.Length;i++) {
				if(checkItems[i] == null)
					continue;
				
				if(PlayerInfo.GetInstance().boughtSItems[i] > 0)
					continue;

				checkItems[i].isChecked = false;
			}
			RefreshCheckBox();

			PlayerInfo.GetInstance().SaveLocalDatas();
		}
		
		return ret;
	}
	
	public void RefreshCheckBox() {
		
		ItemPrice priceInfo;
		int totalMoney = 0;
		int totalGold = 0;

		for(int i=0;i<lblPrices.Length;i++) {
			if(lblPrices[i] == null)
				continue;
			
			// Each price label's index also selects the price entry, both currency icons and the
			// ownership count.
			priceInfo = Shop.itemStagePriceList[i];
			// 이미 구입한 SP아이템일 경우
			spGoldPrices[i].gameObject.SetActive(false);
			spMoneyPrices[i].gameObject.SetActive(false);
			// Owned slots show the owned count instead of a price and add nothing to the totals.
			if(PlayerInfo.GetInstance().boughtSItems[i] > 0) {

				lblPrices[i].text = PlayerInfo.GetInstance().boughtSItems[i].ToString() + "개";
				
			} else {

				if(priceInfo.gold > 0) {
					spMoneyPrices[i].gameObject.SetActive(true);
					lblPrices[i].text = priceInfo.gold.ToString();
				}
				// If an item has both prices, the money price written here replaces the gold text,
				// while both icons stay visible.
				if(priceInfo.money > 0) {
					spGoldPrices[i].gameObject.SetActive(true);
					lblPrices[i].text = priceInfo.money.ToString();
				}
				// Totals cover only checked, unowned items; the second pass compares them with the
				// player's balances.
				if(checkItems[i].isChecked) {
					totalMoney += priceInfo.money;
					totalGold += priceInfo.gold;
				}
			}
		}

		// Second pass, once both totals are known: an unowned price in the currency whose checked
		// total can't be afforded is drawn in red. If money and gold are both short, the gold
		// price wins because it is written last.
		for(int i=0; i<lblPrices.Length; i++) {
			if(lblPrices[i] == null)
				continue;
			
			if(PlayerInfo.GetInstance().boughtSItems[i] > 0)
				continue;

			priceInfo = Shop.itemStagePriceList[i];
			
			string errorColor = "[FF0000]";
			if(priceInfo.money > 0 && totalMoney > 0 &&  PlayerInfo.GetInstance().money < totalMoney)
				lblPrices[i].text = errorColor + UIManager.GetCommaScore(priceInfo.money);
			
			if(priceInfo.gold > 0 && totalGold > 0 &&  PlayerInfo.GetInstance().gold < totalGold)
				lblPrices[i].text = errorColor + UIManager.GetCommaScore(priceInfo.gold);
				
		}
		
		refreshBackPanels();
	}
	
	/// <summary>
	/// Returns false only when the slot is unowned and the player cannot afford its money or gold
	/// price on its own, without counting other checked items.
	/// </summary>
	public bool RefreshSelectedItemInfo() {
		
		// _selectedItemSlot starts at 0, so before any click the first slot is the one described.
		if(_selectedItemSlot < 0)
			return false;
		
		// A slot with no case here, such as 2, keeps whatever name and info text was shown before.
		switch(_selectedItemSlot) {
		case 0:
			lblCheckItemName.text = TextDatas.ITEM_ADVEN_NAME_0;
			lblCheckItemInfo.text = TextDatas.ITEM_ADVEN_INFO_0;
			break;
		case 1:
			lblCheckItemName.text = TextDatas.ITEM_ADVEN_NAME_1;
			lblCheckItemInfo.text = TextDatas.ITEM_ADVEN_INFO_1;
			break;
		case 3:
			lblCheckItemName.text = TextDatas.ITEM_ADVEN_NAME_3;
			lblCheckItemInfo.text = TextDatas.ITEM_ADVEN_INFO_3;
			break;
		}
		
		// The pointer sprite moves horizontally to line up with the selected checkbox, keeping its
		// own y and z.
		spPoint.transform.localPosition = new Vector3(checkItems[_selectedItemSlot].transform.localPosition.x, spPoint.transform.localPosition.y, spPoint.transform.localPosition.z );
		
		bool ret = true;
		
		if( 0 < Shop.itemStagePriceList[_selectedItemSlot].money && PlayerInfo.GetInstance().money < Shop.itemStagePriceList[_selectedItemSlot].money ) {
			ret = false;
		} 
		
		if( 0 < Shop.itemStagePriceList[_selectedItemSlot].gold && PlayerInfo.GetInstance().gold < Shop.itemStagePriceList[_selectedItemSlot].gold ) {
			ret = false;
		}
		if(PlayerInfo.GetInstance().boughtSItems[_selectedItemSlot] > 0) {
			ret = true;
		}
	
		
		PlayerInfo.GetInstance().SaveLocalDatas();
		refreshBackPanels();
		return ret;
	}
	
	/// <summary>
	/// Mirrors each checkbox's state onto the background panel at the same index; called at the end
	/// of both refresh methods.
	/// </summary>
	public void refreshBackPanels() {
		for(int i=0;i<backPanels.Length;i++) {
			if(checkItems[i] == null)
				continue;

			if(checkItems[i].isChecked) {
				backPanels[i].spriteName = "bg_itemCheck_2";
			} else {
				backPanels[i].spriteName = "bg_itemCheck_1";
			}
		}
		
	}
}
