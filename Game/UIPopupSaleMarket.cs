/*
 * Shows one promotion product described by promotionPopupData and buys it. Open closes at once if
 * the data is missing or its product type is not one of seven handled ones. Otherwise it shows the
 * popup and its parent, starts the image download and wires the two buttons. Buying dispatches on
 * the product type to a network request, for most types after comparing the PRICEVALUE option with
 * the player's gold or money. Every path that sends a request also closes the popup, clears the
 * special product and refreshes the UI. Close nulls the data, so it must be set again before each
 * Open.
 */
using UnityEngine;

public class UIPopupSaleMarket : MonoBehaviour
{
    public UIButton btnClose;       //닫기 버튼
    public UIButton btnBuy;         //구입 버튼

    public UILabel lblTitle;        //상품명
    public UILabel lblText;         //상품 설명
    public UILabel lblBefore;		//이전 가격
    public UILabel lblAfter;		//현재 가격
    public UILabel lblEndTime;      //남은 시간 표시
    public UISprite pnlIcon;
    public VehicleSlot vehicleSlot;
	public CharacterSlot characterSlot;
    public GameObject pnlSaleTextsRoot;
    public AdvertisementImageDownLoader image;

    /// <summary>
    /// Must be set before Open, because Close sets it back to null.
    /// </summary>
    public P_PromotionPopup promotionPopupData;

    public void Open()
    {
        if (promotionPopupData == null)
        {
            Close();
            return;
        }

        // Types outside this list close the popup without showing it.
        if (promotionPopupData.productType == "GOLD" ||          //GOLD 구입
            promotionPopupData.productType == "MONEY" ||         //MONEY 구입
            promotionPopupData.productType == "LIFE" ||          //LIFE 구입
            promotionPopupData.productType == "RIDE" ||          //RIDE 구입
            promotionPopupData.productType == "RIDEEV" ||        //RIDEEV 구입
            promotionPopupData.productType == "CHAR" ||      //CHAR 구입
            promotionPopupData.productType == "SETITEM")    //SETITEM 구입
        {
        }
        else
        {
            Close();
            return;
        }


        // The parent is activated along with this object, but Close deactivates only this object.
        transform.parent.gameObject.SetActive(true);

        gameObject.SetActive(true);


		image.gameObject.SetActive(true);
		// priceText is passed to both init and down, and the image is then sized to 750 by 400.
		image.init(promotionPopupData.priceText, false);
        image.down(promotionPopupData.priceText);
        image.SetSize(750f, 400f);

        // Removing before adding keeps one handler per button across repeated opens.
        UIEventListener.Get(btnClose.gameObject).onClick -= OnClickClose;
        UIEventListener.Get(btnClose.gameObject).onClick += OnClickClose;

        UIEventListener.Get(btnBuy.gameObject).onClick -= OnClickBuy;
        UIEventListener.Get(btnBuy.gameObject).onClick += OnClickBuy;
    }


    /// <summary>
    /// The buy button only forwards to OnBuyPromotionItem, which can also be called directly.
    /// </summary>
    public void OnClickBuy(GameObject go)
    {
		OnBuyPromotionItem();
    }
    public void OnBuyPromotionItem()
    {
        // Set only on paths that send a request, so a shortfall or an unmatched option leaves the
        // popup open with nothing refreshed.
        bool isRefresh = false;
        switch (promotionPopupData.productType)
        {
            // SETITEM and GOLD send the same request with productId and close with no local
            // balance check.
            case "SETITEM": //SETITEM 구입
                NetworkManager.GetInstance().SendBuyGoldNow(promotionPopupData.productId);//프로덕트 아이디가 키가 되서 gold를 구매
                isRefresh = true;
                Close();
                break;
            case "GOLD":
                NetworkManager.GetInstance().SendBuyGoldNow(promotionPopupData.productId);//프로덕트 아이디가 키가 되서 gold를 구매
                isRefresh = true;
                Close();
                break;
            case "MONEY":
                // Without a PRICETYPE option, nothing happens. PRICETYPE's value is not read here,
                // and PRICEVALUE is always compared with gold: PRICEVALUE "300" with 250 gold
                // opens the buy-gold popup. productId must parse as an int.
                if (promotionPopupData.options.ContainsKey("PRICETYPE"))
                {
                    int requirePrice = int.Parse(promotionPopupData.options["PRICEVALUE"]);
                    if (requirePrice <= PlayerInfo.GetInstance().gold)
                    {
                        NetworkManager.GetInstance().SendBuyMoneyNow(int.Parse(promotionPopupData.productId));//프로덕트 아이디가 키가 되서 하이라이트 머니를 살수 있따
                        isRefresh = true;
                        Close();
                    }
                    else
                    {
                        UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", new UISystemPopup.ExcuteAfterClose(UISystemPopup.GetInstance().OnGoGoldShop), false);
                    }
                }
                break;
            case "LIFE":
                // Same checks as MONEY, with SendBuyShoesNow as the request.
                if (promotionPopupData.options.ContainsKey("PRICETYPE"))
                {
                    int requirePrice = int.Parse(promotionPopupData.options["PRICEVALUE"]);
                    if (requirePrice <= PlayerInfo.GetInstance().gold)
                    {
                        NetworkManager.GetInstance().SendBuyShoesNow(int.Parse(promotionPopupData.productId));//프로덕트 아이디가 키가 되서 신발을 살수 있따
                        isRefresh = true;
                        Close();
                    }
                    else
                    {
                        UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", new UISystemPopup.ExcuteAfterClose(UISystemPopup.GetInstance().OnGoGoldShop), false);
                    }
                }
                break;
            case "RIDE":
                // A GOLD price type checks gold and sends the price as the third argument. Any
                // other or missing price type checks money and sends the price as the second
                // argument, with 0 in the other slot.
                if (promotionPopupData.options.ContainsKey("PRICETYPE") && promotionPopupData.options["PRICETYPE"] == "GOLD")
                {
                    int gold = (int)(PlayerInfo.GetInstance().gold);
                    int buyPrice = int.Parse(promotionPopupData.options["PRICEVALUE"]);
                    if (buyPrice <= gold)
                    {
                        NetworkManager.GetInstance().SendBuyVehicleForPromotion(promotionPopupData.productId, 0, buyPrice);//프로덕트 아이디가 라이드 코드가 되서 라이드 코드를 살수 있따
                        isRefresh = true;
                        Close();
                    }
                    else
                    {
                        UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", new UISystemPopup.ExcuteAfterClose(UISystemPopup.GetInstance().OnGoGoldShop), false);
                    }
                }
                else
                {
                    // This branch is also reached when PRICETYPE is missing, and PRICEVALUE is
                    // still read then.
                    int money = (int)(PlayerInfo.GetInstance().money);
                    int buyPrice = int.Parse(promotionPopupData.options["PRICEVALUE"]);
                    if (buyPrice <= money)
                    {
                        NetworkManager.GetInstance().SendBuyVehicleForPromotion(promotionPopupData.productId, buyPrice, 0);//프로덕트 아이디가 라이드 코드가 되서 라이드 코드를 살수 있따
                        isRefresh = true;
                        Close();
                    }
                    else
                    {
                        // With PRICETYPE "MONEY", PRICEVALUE "500" and 400 money, 500 > 400, so
                        // the buy-money popup opens. Its close callback is the same OnGoGoldShop
                        // used for gold.
                        UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", new UISystemPopup.ExcuteAfterClose(UISystemPopup.GetInstance().OnGoGoldShop), false);
                    }
                }
                break;
            case "RIDEEV":
                // Same gold/money split as RIDE, but the request carries only productId, and the
                // price only gates the send locally.
                if (promotionPopupData.options.ContainsKey("PRICETYPE") && promotionPopupData.options["PRICETYPE"] == "GOLD")
                {
                    int requirePrice = int.Parse(promotionPopupData.options["PRICEVALUE"]);
                    if (requirePrice <= PlayerInfo.GetInstance().gold)
                    {
                        NetworkManager.GetInstance().SendEvolutionForPromotion(promotionPopupData.productId);//프로덕트 아이디가 라이드 코드가 되서 라이드 코드를 살수 있따
                        isRefresh = true;
                        Close();
                    }
                    else
                    {
                        UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", new UISystemPopup.ExcuteAfterClose(UISystemPopup.GetInstance().OnGoGoldShop), false);
                    }
                }
                else
                {
                    int requirePrice = int.Parse(promotionPopupData.options["PRICEVALUE"]);
                    if (requirePrice <= PlayerInfo.GetInstance().money)
                    {
                        NetworkManager.GetInstance().SendEvolutionForPromotion(promotionPopupData.productId);//프로덕트 아이디가 라이드 코드가 되서 라이드 코드를 살수 있따
                        isRefresh = true;
                        Close();
                    }
                    else
                    {
                        UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", new UISystemPopup.ExcuteAfterClose(UISystemPopup.GetInstance().OnGoGoldShop), false);
                    }
                }
                break;
            case "CHAR":
                // Same checks and the same SendBuyVehicleForPromotion call as RIDE, with productId
                // as the code.
                if (promotionPopupData.options.ContainsKey("PRICETYPE") && promotionPopupData.options["PRICETYPE"] == "GOLD")
                {
                    int gold = (int)(PlayerInfo.GetInstance().gold);
                    int buyPrice = int.Parse(promotionPopupData.options["PRICEVALUE"]);
                    if (buyPrice <= gold)
                    {
                        NetworkManager.GetInstance().SendBuyVehicleForPromotion(promotionPopupData.productId, 0, buyPrice);//프로덕트 아이디가 라이드 코드가 되서 라이드 코드를 살수 있따
                        isRefresh = true;
                        Close();
                    }
                    else
                    {
                        UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", new UISystemPopup.ExcuteAfterClose(UISystemPopup.GetInstance().OnGoGoldShop), false);
                    }
                }
                else
                {
                    int money = (int)(PlayerInfo.GetInstance().money);
                    int buyPrice = int.Parse(promotionPopupData.options["PRICEVALUE"]);
                    if (buyPrice <= money)
                    {
                        NetworkManager.GetInstance().SendBuyVehicleForPromotion(promotionPopupData.productId, buyPrice, 0);//프로덕트 아이디가 라이드 코드가 되서 라이드 코드를 살수 있따
                        isRefresh = true;
                        Close();
                    }
                    else
                    {
                        UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel", new UISystemPopup.ExcuteAfterClose(UISystemPopup.GetInstance().OnGoGoldShop), false);
                    }
                }
                break;

            // Unknown types do nothing and leave the popup open.
            default:
                break;
        }
        // Close has already nulled promotionPopupData by this point, so nothing after the switch
        // may read it.
        if (isRefresh)
        {
            lormevex.GAME_DATA.specialProduct = null;
            UIManager.GetInstance().RefreshAllInformations(true);
        }
    }

    public void OnClickClose(GameObject go)
    {
        Close();
    }
    public void Close()
    {
        // Clearing the data makes a later Open without new data close straight away.
        promotionPopupData = null;
        gameObject.SetActive(false);

    }
}
