/*
 * Shows the end-of-game offer held in lormevex.Shop.finishProduct and handles buying or dismissing
 * it. Open fills in the image, currency icon and price. PressBuy sends the player to the store, to
 * a balance check with confirmation, or to a top-up offer, and SendBuy picks the network request
 * by whether the product has an in-app code. Closing asks for confirmation first; Close then
 * records the dismissal for the current run type and day, and lets the result popup flow continue.
 */
using UnityEngine;

public class UIPopupEndGameShop : MonoBehaviour
{
	/// <summary>
	/// Keys under which a dismissal is recorded; Close chooses one by run type.
	/// </summary>
	public const string KEY_ADVENTURE = "FINISHSHOP_ADVENTURE";
	public const string KEY_CHAMP = "FINISHSHOP_CHAMP";

	public UIButton btnClose;
	public UIButton btnBuy;
	public UISprite sprType;
	public UILabel lblPrice;
	public NoticeDownloader loader;

	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get(btnClose.gameObject).onClick = PressClose;
		UIEventListener.Get(btnBuy.gameObject).onClick = PressBuy;
	}

	public void Open()
	{
		// The parent is activated too, because a child stays hidden while its parent is inactive.
		transform.parent.gameObject.SetActive(true);
		gameObject.SetActive(true);
		loader.StartDownLoad(lormevex.Shop.finishProduct.img);
		// An in-app product shows the won icon; other products pick the gold or money icon by
		// type, and an unknown type keeps the previous sprite. The price is parsed as a long in
		// both branches, so a non-numeric price throws.
		if(string.IsNullOrEmpty(lormevex.Shop.finishProduct.iapCode) == false)
		{
			sprType.spriteName = "icon_won";
			lblPrice.text = UIManager.GetCommaScore(long.Parse(lormevex.Shop.finishProduct.price));
		}
		else
		{
			switch(lormevex.Shop.finishProduct.type)
			{
			case "GOLD":
				sprType.spriteName = "icon_Mreward_03";
				break;
			case "MONEY":
				sprType.spriteName = "icon_Mreward_02";
				break;
			}
			lblPrice.text = UIManager.GetCommaScore(long.Parse(lormevex.Shop.finishProduct.price));
		}
		sprType.MakePixelPerfect();
	}

	public void PressClose(GameObject go)
	{
		// Close runs only when the player confirms; cancelling leaves the offer open.
		UISystemPopup.OpenPopup(string.Empty, "지금 창을 닫으면\n오늘은 더 이상 구매할 수 없습니다.\n\n정말로 창을 닫으시겠습니까?", "ok_cancel", Close);
	}
		
	public void PressBuy(GameObject go)
	{
		// An in-app product goes to the store at once. For other products the price is checked
		// against the player's balance here. When it is short, the matching top-up shop is
		// offered instead of the buy request.
		if(string.IsNullOrEmpty(lormevex.Shop.finishProduct.iapCode) == false)
		{
			SendBuy();
		}
		else if(lormevex.Shop.finishProduct.type == "GOLD")
		{
			if(int.Parse (lormevex.Shop.finishProduct.price) > PlayerInfo.GetInstance().gold)
			{
				UISystemPopup.OpenPopup (TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", UISystemPopup.OpenPopupShopGold, false, 3);
				return;
			}
			else
			{
				UISystemPopup.OpenPopup (string.Empty, string.Format("상품을 구입하시겠습니까?\n\n가격 : {0} {1}", TextDatas.GOLD, lormevex.Shop.finishProduct.price), "ok_cancel", SendBuy);
			}
		}
		else if(lormevex.Shop.finishProduct.type == "MONEY")
		{
			if(int.Parse (lormevex.Shop.finishProduct.price) > PlayerInfo.GetInstance().money)
			{
				UISystemPopup.OpenPopup (TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", UISystemPopup.OpenPopupShopMoney, false, 2);
				return;
			}
			else
			{
				UISystemPopup.OpenPopup (string.Empty, string.Format("상품을 구입하시겠습니까?\n\n가격 : {0} {1}", TextDatas.MONEY, lormevex.Shop.finishProduct.price), "ok_cancel", SendBuy);
			}
		}
		else
		{
			// Types other than GOLD and MONEY skip the confirmation and buy at once.
			SendBuy();
		}
	}
	
	private void SendBuy()
	{
		// No in-app code sends the currency purchase request; otherwise the in-app payment flow
		// starts.
		if(string.IsNullOrEmpty(lormevex.Shop.finishProduct.iapCode))
		{
			NetworkManager.GetInstance().SendFinishShopBuy();
		}
		else
		{
			NetworkManager.GetInstance().FinishProductPayment();
		}
	}

	public void Close()
	{
		// The current local day is sent as an eight-digit yyyyMMdd integer, which identifies the
		// day of the dismissal.
		if(Main.GetInstance().m_runType == Main.RUNTYPE.ADVENTURE)
		{
			NetworkManager.GetInstance().SendNotanymore(KEY_ADVENTURE, int.Parse (System.DateTime.Now.ToString("yyyyMMdd")));
		}
		else
		{
			NetworkManager.GetInstance().SendNotanymore(KEY_CHAMP, int.Parse (System.DateTime.Now.ToString("yyyyMMdd")));
		}
		gameObject.SetActive(false);
		// After hiding, CheckPopupStart lets the result popup continue its sequence.
		UIManager.GetInstance().popupResult.CheckPopupStart();
	}
}
