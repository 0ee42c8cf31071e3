/*
 * Runs the ancient relic enchant popup. orgAncient is the relic being raised and addAncient the
 * relic combined into it; Open sets the first and SetAddMagic sets the second. Refresh redraws
 * both slots, the cost and the button state. The enchant button fills a review panel that previews
 * the result one level higher. The review's start button sends the request through NetworkManager,
 * and asks for confirmation first when the added relic's level is higher.
 */
using UnityEngine;

public class UIPopupAncientEnchant : MonoBehaviour 
{
	public RuneStoneSlot orgSlot;
	public RuneStoneSlot addSlot;

	[HideInInspector]
	public RuneStoneSlot selSlot;

	public UIButton BtnEnchant;
	public UILabel lblEnchantCost;

	[HideInInspector]
	public string orgAncient;

	[HideInInspector]
	public string addAncient;

	public GameObject popupEnchantReview;

	public RuneStoneSlot reviewOrgSlot;
	public RuneStoneSlot reviewAddSlot;
	public RuneStoneSlot reviewResultSlot;
	
	public UIButton BtnEnchantStart;
	public UIButton BtnReviewClose;

	public UISprite spBtnEnchante;

	/// <summary>
	/// Enchant price set by Refresh; it is compared with the player's money both there and in
	/// OnClickStartEnchant.
	/// </summary>
	private Xint cost;

	void Start()
	{
		// Removing each handler before adding it keeps it subscribed at most once.
		UIEventListener.Get(BtnEnchant.gameObject).onClick -= OnClickStartEnchant;
		UIEventListener.Get(BtnEnchant.gameObject).onClick += OnClickStartEnchant;

		UIEventListener.Get(BtnEnchantStart.gameObject).onClick -= OnClickReviewEnchant;
		UIEventListener.Get(BtnEnchantStart.gameObject).onClick += OnClickReviewEnchant;

		UIEventListener.Get(BtnReviewClose.gameObject).onClick -= OnClickCloseReview;
		UIEventListener.Get(BtnReviewClose.gameObject).onClick += OnClickCloseReview;
	}

	/// <summary>
	/// Resets to the chosen relic with nothing added, so Refresh disables the button, and the
	/// review panel starts hidden.
	/// </summary>
	public void Open(string _orgMagic)
	{
		gameObject.SetActive(true);
		selSlot = null;
		orgAncient = _orgMagic;
		addAncient = string.Empty;

		Refresh();

		popupEnchantReview.gameObject.SetActive(false);
		spBtnEnchante.color = BtnEnchant.disabledColor;
	}

	public void SetAddMagic(string _addMagic)
	{
		addAncient = _addMagic;

		Refresh ();
	}

	public void Refresh()
	{
		orgSlot.SetData(orgAncient, "TYPE_LIST_ALL_ANCIENT");
		orgSlot.isClickLock = true;

		if (addAncient == string.Empty)
		{
			addSlot.SetEmpty();
			spBtnEnchante.spriteName = "btn_magic_powerup";
			lblEnchantCost.text = string.Empty;
			BtnEnchant.isEnabled = false;
		}
		else
		{
			// If the original relic is not in the player's ancient dictionary, the add slot, the
			// cost and the button keep their previous state.
			if (PlayerInfo.GetInstance().ancientDataDic.dic.ContainsKey(orgAncient))
			{
				addSlot.SetData(addAncient, "TYPE_LIST_ALL_ANCIENT");
				// The price is keyed by the original relic's grade as a string, e.g. grade 3 reads
				// the entry "3".
				cost = lormevex.Shop.magicweaponEnchantPrice[PlayerInfo.GetInstance().ancientDataDic.dic[orgAncient].m_grade.ToString()];
				lblEnchantCost.text = UIManager.GetCommaScore(cost);
				// The cost is shown in red when the player's money is below it.
				if (PlayerInfo.GetInstance().money < cost)
					lblEnchantCost.text = "[ff0000]" + lblEnchantCost.text;
				spBtnEnchante.spriteName = "btn_magic_powerup";
				BtnEnchant.isEnabled = true;
			}
		}


		// Both slots are click-locked after every refresh.
		addSlot.isClickLock = true;

	}

	/// <summary>
	/// Returns when nothing is added, and offers the money shop when money is below cost; otherwise
	/// it fills the review panel.
	/// </summary>
	public void OnClickStartEnchant(GameObject go)
	{
		if (addAncient == string.Empty)
			return;
		if (PlayerInfo.GetInstance().money < cost)
		{
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, 
			                        "ok_cancel", UISystemPopup.OpenPopupShopMoney,false,UISystemPopup.POPUP_TYPE.SHOP_MONEY);
			return;
		}

		reviewOrgSlot.SetData(orgAncient, "TYPE_LIST_ALL_ANCIENT");
		reviewOrgSlot.isClickLock = true;
		reviewAddSlot.SetData(addAncient, "TYPE_LIST_ALL_ANCIENT");
		reviewAddSlot.isClickLock = true;

		// Preview only: a new MagicData that copies the code, grade and name with the level raised
		// by one, e.g. lv 4 previews as lv 5; the player's own data is left unchanged.
		MagicData ancientData = new MagicData();
		ancientData.lv = PlayerInfo.GetInstance().ancientDataDic.dic[orgAncient].lv+1;
		ancientData.code = PlayerInfo.GetInstance().ancientDataDic.dic[orgAncient].code;
		ancientData.m_grade = PlayerInfo.GetInstance().ancientDataDic.dic[orgAncient].m_grade;
		ancientData.m_name = PlayerInfo.GetInstance().ancientDataDic.dic[orgAncient].m_name;
		reviewResultSlot.SetMagicData(ancientData, true);
		reviewResultSlot.isClickLock = true;
		reviewResultSlot.spAdventureEquip.gameObject.SetActive(false);
		reviewResultSlot.spAdventureSetting.gameObject.SetActive(false);

		popupEnchantReview.gameObject.SetActive(true);
	}

	public void OnClickCloseReview(GameObject go)
	{
		popupEnchantReview.gameObject.SetActive(false);
	}

	public void OnClickReviewEnchant(GameObject go)
	{
		// Confirmation is asked only when the added relic's level is higher than the original's;
		// with an equal or lower level the request is sent right away.
		if (PlayerInfo.GetInstance().ancientDataDic.dic[orgAncient].lv < PlayerInfo.GetInstance().ancientDataDic.dic[addAncient].lv)
		{
			UISystemPopup.OpenPopup(string.Empty, TextDatas.POPUP_ANCIENT_ENCHANT_REALY, 
			                        "ok_cancel", SendEnchant);
		}
		else
		{
			SendEnchant();
		}
	}

	private void SendEnchant()
	{
		NetworkManager.GetInstance().SendAncientEnchant(orgAncient, addAncient);
	}
}
