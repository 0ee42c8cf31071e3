/*
 * A panel for changing a unit's bless by paying either powder or rubies. Open stores the bless
 * type, index and unit id, shows both prices and toggles the sale markers. Each cost button
 * compares its price with the player's balance. When the player can afford it, the button sends a
 * candidate request with those stored values; otherwise it shows a popup.
 */
using UnityEngine;
using static lormevex.COMM;

public class UIPopupChangeBless : MonoBehaviour
{
	public BLESSTYPE m_type;
	public UILabel lblCostP;
	public UILabel lblCostR;

	public UIButton btnSendCostP;
	public UIButton btnSendCostR;
	public UIButton btnClose;
	public UIButton btnInfo;
	public GameObject goDCP;
	public GameObject goDCR;

	public string m_id;	//	인게임 유닛의 ID
	public int blessIndex;

	#region UI Event
	public void Awake()
	{
		// Assigning with = replaces any existing handler, so duplicates cannot pile up.
		UIEventListener.Get(btnSendCostP.gameObject).onClick = OnClickCostP;
		UIEventListener.Get(btnSendCostR.gameObject).onClick = OnClickCostR;
		UIEventListener.Get(btnClose.gameObject).onClick = OnClickClose;
		UIEventListener.Get(btnInfo.gameObject).onClick = OnClickInfo;
	}

	public void Open(BLESSTYPE type, int index, string id)
	{
		gameObject.SetActive(true);
        m_type = type;
		blessIndex	=	index;
		m_id		=	id;
		lblCostP.text = ShopDatas.GetInstance().changeBlessPricePowder1.ToString() ;
		lblCostR.text = ShopDatas.GetInstance().changeBlessPriceRuby1.ToString() ;

		// Both discount markers follow the same sale flag.
		goDCP.gameObject.SetActive(lormevex.Shop.saleBlessChagne);
		goDCR.gameObject.SetActive(lormevex.Shop.saleBlessChagne);
	}

	public void OnClickCostP(GameObject go)
	{
		if (ShopDatas.GetInstance().changeBlessPricePowder1 <= PlayerInfo.GetInstance().magicPowder)
		{
            // The price is cast to int. The false flag marks a powder payment; the ruby path
            // passes true.
            NetworkManager.GetInstance().SendGetBlessCandidate( m_id, blessIndex, 0, (int)ShopDatas.GetInstance().changeBlessPricePowder1, false, m_type );

		}
		else
		{
			UISystemPopup.OpenPopup(string.Empty, TextDatas.POPUP_LACK_MAGICPOWDER, "ok");
			
			return;
		}
		
	}
	public void OnClickCostR(GameObject go)
	{
		// The ruby price is checked against the gold field.
		if (ShopDatas.GetInstance().changeBlessPriceRuby1 <= PlayerInfo.GetInstance().gold)
			{

            NetworkManager.GetInstance().SendGetBlessCandidate( m_id, blessIndex, 0, (int)ShopDatas.GetInstance().changeBlessPriceRuby1, true, m_type ); 
				
		}
		else
		{
			// If the player is short, the popup offers a choice that can open the gold shop.
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", UISystemPopup.OpenPopupShopGold, false, 3, 0f, 0);
			
			return;
		}
		
	}

	public void OnClickInfo(GameObject go)
	{
		UIManager.GetInstance().popupDungeonbox.Open(UIPopupDungeonBox.noticePopupType.EXPLAIN_BLESS);
	}

	public void OnClickClose(GameObject go)
	{
		// Closing only hides the panel; the stored type, index and id remain until the next Open
		// overwrites them.
		gameObject.SetActive(false);
	}
	#endregion

}
