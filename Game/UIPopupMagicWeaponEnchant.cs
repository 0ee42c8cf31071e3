/*
 * Enchants one magic weapon with another. Open sets the original weapon and clears the material,
 * SetAddMagic supplies the material, and Refresh redraws both slots, the cost and the button
 * state. Pressing enchant checks money and then shows a review panel that previews the result at
 * one level higher. Confirming there sends the request to the server, first asking for
 * confirmation when the material's level is above the original's. The cost field is written by
 * Refresh and read by the click handler.
 */
using UnityEngine;

public class UIPopupMagicWeaponEnchant : MonoBehaviour {
	public RuneStoneSlot orgSlot;
	public RuneStoneSlot addSlot;
	[HideInInspector]
	public RuneStoneSlot selSlot;

	public UIButton BtnEnchant;
	public UILabel lblEnchantCost;

	[HideInInspector]
	public string orgMagic;
	[HideInInspector]
	public string addMagic;

	public GameObject popupEnchantReview;
	public RuneStoneSlot reviewOrgSlot;
	public RuneStoneSlot reviewAddSlot;
	public RuneStoneSlot reviewResultSlot;
	public UIButton BtnEnchantStart;
	public UIButton BtnReviewClose;

	public UISprite spBtnEnchante;

	/// <summary>
	/// Price of the current enchant, set in Refresh from the original weapon's grade. It keeps its
	/// previous value while no material is set.
	/// </summary>
	Xint cost;

	void Start() {
		UIEventListener.Get(BtnEnchant.gameObject).onClick -= OnClickStartEnchant;
		UIEventListener.Get(BtnEnchant.gameObject).onClick += OnClickStartEnchant;
		UIEventListener.Get(BtnEnchantStart.gameObject).onClick -= OnClickReviewEnchant;
		UIEventListener.Get(BtnEnchantStart.gameObject).onClick += OnClickReviewEnchant;
		UIEventListener.Get(BtnReviewClose.gameObject).onClick -= OnClickCloseReview;
		UIEventListener.Get(BtnReviewClose.gameObject).onClick += OnClickCloseReview;
	}

	public void Open(string _orgMagic){
		gameObject.SetActive(true);

		selSlot = null;
		orgMagic = _orgMagic;
		addMagic = string.Empty;

		Refresh();

		popupEnchantReview.gameObject.SetActive(false);
		// The button sprite starts tinted with the disabled color, and Refresh enables the button
		// only once a material is set.
		spBtnEnchante.color = BtnEnchant.disabledColor;
	}

	public void SetAddMagic(string _addMagic){
		addMagic = _addMagic;
		Refresh();
	}

	public void Refresh() {
		orgSlot.SetData(orgMagic,"TYPE_LIST_ALL_MAGIC");
		orgSlot.isClickLock = true;
		// An empty addMagic means no material has been chosen: the slot is cleared, the cost label
		// is blanked and the button is disabled.
		if (addMagic == string.Empty) {
			addSlot.SetEmpty();
			spBtnEnchante.spriteName = "btn_magic_powerup";
			lblEnchantCost.text = string.Empty;
			BtnEnchant.isEnabled = false;
		} else {
			// If the original weapon isn't in the player's magic dictionary, the material slot,
			// cost label and button keep their previous state.
			if(PlayerInfo.GetInstance().magicDataDic.dic.ContainsKey(orgMagic))
			{
				addSlot.SetData(addMagic,"TYPE_LIST_ALL_MAGIC");
				// The price table is looked up with the grade converted to a string.
				cost = (Xint)lormevex.Shop.magicweaponEnchantPrice[PlayerInfo.GetInstance().magicDataDic.dic[orgMagic].m_grade.ToString()];
				lblEnchantCost.text = UIManager.GetCommaScore((int)cost);

				// Too little money only turns the cost red. The button stays enabled, and the
				// click handler then shows the buy-money popup.
				if(PlayerInfo.GetInstance().money < cost)
				{
					lblEnchantCost.text = "[ff0000]"+lblEnchantCost.text;
				}
				spBtnEnchante.spriteName = "btn_magic_powerup";
				BtnEnchant.isEnabled = true;
			}
		}
		addSlot.isClickLock = true;
	}

	public void OnClickStartEnchant(GameObject go) {
		if (addMagic == string.Empty) return;

		if(PlayerInfo.GetInstance().money < cost){
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.OpenPopupShopMoney);
			return;
		}


		reviewOrgSlot.SetData(orgMagic,"TYPE_LIST_ALL_MAGIC");
		reviewOrgSlot.isClickLock = true;
		reviewAddSlot.SetData(addMagic,"TYPE_LIST_ALL_MAGIC");
		reviewAddSlot.isClickLock = true;



		// The preview copies code, grade and name from the original with the level raised by one,
		// so level 3 previews as 4. Nothing is sent at this point.
		MagicData m = new MagicData();

		m.lv = (Xint)((int)PlayerInfo.GetInstance().magicDataDic.dic[orgMagic].lv + 1);
		m.code = PlayerInfo.GetInstance().magicDataDic.dic[orgMagic].code;
		m.m_grade = PlayerInfo.GetInstance().magicDataDic.dic[orgMagic].m_grade;
		m.m_name = PlayerInfo.GetInstance().magicDataDic.dic[orgMagic].m_name;

		reviewResultSlot.SetMagicData(m, false);
		reviewResultSlot.isClickLock = true;
		reviewResultSlot.spAdventureEquip.gameObject.SetActive(false);
		reviewResultSlot.spAdventureSetting.gameObject.SetActive(false);

		popupEnchantReview.gameObject.SetActive(true);
	}

	public void OnClickCloseReview(GameObject go) {
		popupEnchantReview.gameObject.SetActive(false);
	}

	public void OnClickReviewEnchant(GameObject go) {
		// When the material's level is higher than the original's, a confirmation popup calls
		// SendEnchant on OK. Otherwise the request is sent at once.
		if (PlayerInfo.GetInstance().magicDataDic.dic[orgMagic].lv < PlayerInfo.GetInstance().magicDataDic.dic[addMagic].lv) {
			UISystemPopup.OpenPopup(string.Empty, TextDatas.POPUP_MAGICWEAPON_ENCHANT_REALY, "ok_cancel", SendEnchant);
		} else { 
			SendEnchant();
		}
	}

	void SendEnchant() {
		NetworkManager.GetInstance().SendMagicWeaponEnchant(orgMagic, addMagic);
	}
}
