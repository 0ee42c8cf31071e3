/*
 * Shows a popup for buying more character or pet inventory slots. Open records which inventory is
 * being expanded and fills the labels from that inventory's current and next size and price.
 * OnPressOK first closes the popup, then checks the player's balance in the price currency. If the
 * balance is too low it shows a shortage notice; otherwise it shows a confirmation whose OK
 * callback, SendSlotUp, sends the extend request for the stored type. Both the shortage and
 * confirmation popups use OnPressPopupClose as their second callback.
 */
using UnityEngine;

public class UIPopupSlotUP : MonoBehaviour
{
    public const string TYPE_CHAR = "TYPE_CHAR";
    public const string TYPE_PET = "TYPE_PET";

    public UIButton btnOK;
    public UIButton btnCancel;
    public UILabel lblCount;
    public UILabel lblBefore;
    public UILabel lblAfter;
    public UILabel lblPrice;
    public UISprite sprPrice;
    public UISprite sprTitle;

    /// <summary>
    /// Kept between calls, so Open with no argument reuses the last type, starting from TYPE_CHAR.
    /// </summary>
    private string type = TYPE_CHAR;
    /// <summary>
    /// Set only by Open, for the two known types; OnPressOK reads it, so Open must run before OK is
    /// pressed.
    /// </summary>
    private P_CharInvenData invenData;

    void Start()
    {
        UIEventListener.Get(btnCancel.gameObject).onClick = OnPressClose;
        UIEventListener.Get(btnOK.gameObject).onClick = OnPressOK;
    }

    public void Open(string value = "")
    {
        gameObject.SetActive(true);

        // An empty argument keeps the previous type instead of resetting it.
        if (value != string.Empty)
            type = value;

        switch (type)
		{
            case TYPE_CHAR:
                invenData = lormevex.GAME_DATA.charInvenData;
				// The character count comes from the change-character popup's cardCount, not from
				// the inventory data.
				lblCount.text = "보유 개수 " + UIManager.GetInstance().popupChangeChar.cardCount + "/"  + lormevex.GAME_DATA.charInvenData.size;

				sprTitle.spriteName = "title_expand_character";
                break;

            case TYPE_PET:
                invenData = lormevex.GAME_DATA.petInvenData;
				lblCount.text = "보유 마리수 " + PlayerInfo.GetInstance().petDatasDic.list.Count + "/"  + lormevex.GAME_DATA.petInvenData.size;
				sprTitle.spriteName = "title_expand_summon";
				
                break;
        }

        sprTitle.MakePixelPerfect();

        // Before and after show the slot totals, e.g. size 20 and nextSize 25 display as 20 and
        // 25.
        lblBefore.text = invenData.size.ToString();
        lblAfter.text = invenData.nextSize.ToString();
        lblPrice.text = "x " + invenData.nextPrice.ToString();

        // Chooses the price icon from the currency code. "G" uses the ruby icon and "M" uses the
        // gold icon; an unknown code leaves the previous icon.
        switch (invenData.nextType)
		{
		    case "G":
				sprPrice.spriteName = "icon_result_ruby";
                break;

            case "M":
				sprPrice.spriteName = "icon_result_gold";
                break;

            case "CP":
				sprPrice.spriteName = "icon_result_cp";
                break;

            case "POWDER":
				sprPrice.spriteName = "icon_result_magic";
                break;
        }

		sprPrice.MakePixelPerfect();
    }

    public void OnPressOK(GameObject go = null)
    {
        // The popup hides itself before any follow-up system popup opens, whichever branch runs
        // next.
        OnPressClose();
    
		switch (invenData.nextType)
		{
		    case "G":
                // Each currency is compared with its own balance: "G" with gold, "M" with money,
                // "CP" with worldPoint and "POWDER" with magicPowder. A price equal to the balance
                // passes.
                if(invenData.nextPrice > PlayerInfo.GetInstance().gold)
				{
					UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT , "ok_cancel",
         			 		new UISystemPopup.ExcuteAfterClose(UISystemPopup.OpenPopupShopGold), false,3,0,0,null,
							new UISystemPopup.ExcuteAfterClose(OnPressPopupClose));
					return;
				}
                break;

            case "M":
				if(invenData.nextPrice > PlayerInfo.GetInstance().money)
				{
					UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE,TextDatas.POPUP_BUY_MONEY_CONTENT, "ok_cancel",
		       				new UISystemPopup.ExcuteAfterClose(UISystemPopup.OpenPopupShopMoney), false,2,0,0,null,
							new UISystemPopup.ExcuteAfterClose(OnPressPopupClose));
					return;
				}
                break;

            case "CP":
                if(invenData.nextPrice > lormevex.GAME_DATA.worldPoint)
				{
					UISystemPopup.OpenPopup(string.Empty, TextDatas.NOTENOUGH_CP,"ok",	new UISystemPopup.ExcuteAfterClose(OnPressPopupClose));
					return;
				}
                break;

            case "POWDER":
				if(invenData.nextPrice > PlayerInfo.GetInstance().magicPowder)
				{
					UISystemPopup.OpenPopup(string.Empty, TextDatas.POPUP_LACK_MAGICPOWDER, "ok",
		       				new UISystemPopup.ExcuteAfterClose(OnPressPopupClose));
					return;
				}
                break;
        }
	
        // The slot count in the message is the increase, e.g. nextSize 25 minus size 20 gives 5
        // slots.
        switch (type)
		{
            case TYPE_CHAR:		
                UISystemPopup.OpenPopup(string.Empty,
                    string.Format("[캐릭터 슬롯 {0}개]\n\n확장하시겠습니까?",(invenData.nextSize - invenData.size)),
                    "ok_cancel", new UISystemPopup.ExcuteAfterClose(SendSlotUp), new UISystemPopup.ExcuteAfterClose(OnPressPopupClose));
                break;

            case TYPE_PET:
                UISystemPopup.OpenPopup(string.Empty,
                    string.Format("[소환수 슬롯 {0}개]\n\n확장하시겠습니까?",(invenData.nextSize - invenData.size)),
                    "ok_cancel", new UISystemPopup.ExcuteAfterClose(SendSlotUp), new UISystemPopup.ExcuteAfterClose(OnPressPopupClose));
                break;
        }
    }

    /// <summary>
    /// Runs only as the confirmation's OK callback, and sends the request matching the stored type.
    /// </summary>
    public void SendSlotUp()
    {
        switch (type)
        {
            case TYPE_CHAR:
                NetworkManager.GetInstance().SendExtendCha();
                break;

            case TYPE_PET:
                NetworkManager.GetInstance().SendExtendPet();
                break;
        }
    }

    public void OnPressPopupClose()
    {
        // Passes the stored type as the content together with the "slotup" style.
        UISystemPopup.OpenPopup(string.Empty, type, "slotup");
    }

    public void OnPressClose(GameObject go = null)
    {
        gameObject.SetActive(false);
        UISystemPopup.GetInstance().Close();
    }
}
