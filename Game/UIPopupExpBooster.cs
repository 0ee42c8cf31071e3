/*
 * Shows a popup for buying two experience boosters, keyed "STD" and "ADV" in the shop price list.
 * Start wires the close and buy buttons, and Update keeps each item's price and boost end time
 * current. A buy click sends the purchase at once if that boost has expired, otherwise after a
 * confirmation popup.
 */
using System;
using UnityEngine;

public class UIPopupExpBooster : MonoBehaviour
{
	public UIButton BtnClose;
	public UIPopupExpBoosterItem Item1;
	public UIPopupExpBoosterItem Item2;
	
    void Start ()
    {
        UIEventListener.Get(BtnClose.gameObject).onClick = OnClose;
	    UIEventListener.Get(Item1.btn.gameObject).onClick = OnClickBuy1;
	    UIEventListener.Get(Item2.btn.gameObject).onClick = OnClickBuy2;
	}

    public void Open()
    {
		gameObject.SetActive( true );   
	}
	
	void Update ()
	{
		// This runs every frame while the popup is active, so each item tracks price and expiry
		// changes.
		Item1.SetPrice( lormevex.Shop.boostPriceList[ "STD" ], lormevex.GAME_DATA.timeExpboostSTD.Ticks );    
		Item2.SetPrice( lormevex.Shop.boostPriceList[ "ADV" ], lormevex.GAME_DATA.timeExpboostADV.Ticks );    
    }

	public void OnClickBuy1( GameObject go )
	{
		// An expired STD boost ends before now, so buying proceeds without asking.
		if( lormevex.GAME_DATA.timeExpboostSTD.Ticks < DateTime.Now.Ticks )
		{
			SendBuy1();
			return;
		}
		
		UISystemPopup.OpenPopup( string.Empty, string.Format( "[경험치 부스터 x5] 구입하시겠습니까?\n가격 : 골드 {0}개", lormevex.Shop.boostPriceList[ "STD" ].price ), "ok_cancel", SendBuy1 );
	}
	
	void SendBuy1()
	{
		// Index 0 selects the STD boost, and the flag is 1 only while the item's free marker is
		// visible.
		NetworkManager.GetInstance().SendBuyExpBoost( 0, ( Item1.objFree.activeSelf ? 1 : 0 ), lormevex.Shop.boostPriceList[ "STD" ].type,   lormevex.Shop.boostPriceList[ "STD" ].price );
	}

	public void OnClickBuy2( GameObject go )
	{
		if( lormevex.GAME_DATA.timeExpboostADV.Ticks < DateTime.Now.Ticks )
		{
			SendBuy2();
			return;
		}
		
		UISystemPopup.OpenPopup( string.Empty, string.Format( "[고급 경험치 부스터 x5] 구입하시겠습니까?\n가격 : 루비 {0}개", lormevex.Shop.boostPriceList[ "ADV" ].price ), "ok_cancel", SendBuy2 );
	}
	
	void SendBuy2()
	{
		// Index 1 selects the ADV boost.
		NetworkManager.GetInstance().SendBuyExpBoost( 1, ( Item2.objFree.activeSelf ? 1 : 0 ), lormevex.Shop.boostPriceList[ "ADV" ].type,   lormevex.Shop.boostPriceList[ "ADV" ].price );
	}
	
    public void OnClose( GameObject go )
    {
		gameObject.SetActive( false );    
    }
}
