/*
 * Shows one currency amount picked by the type string, and its shop button opens the matching
 * shop.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMoneyViewer : MonoBehaviour 
{
	public UIButton btnShopLink;
	public UILabel lblValue;
	public string type;

	static Dictionary<string, int> iu;
	
	// Use this for initialization
	void Start () 
	{
		if( btnShopLink != null ) {
			// Removing before adding keeps a single handler even if Start runs more than once on
			// the same button.
			UIEventListener.Get( btnShopLink.gameObject ).onClick -= OnBtnBuy;
			UIEventListener.Get( btnShopLink.gameObject ).onClick += OnBtnBuy;
		}
	}
	
	public void RefreshValues()
	{
		// An unmatched type leaves the label as it was; "CP" has a value here but no shop in
		// OnBtnBuy.
		switch (type)
		{
		case "GOLD":
			lblValue.text = UIManager.GetCommaScore((int)PlayerInfo.GetInstance().gold);
			break;
		case "MONEY":
			lblValue.text = UIManager.GetCommaScore((int)PlayerInfo.GetInstance().money);
			break;
		case "SHOES":
			lblValue.text = UIManager.GetCommaScore(PlayerInfo.GetInstance().totalShoes);
			break;
		case "CP":
			lblValue.text = UIManager.GetCommaScore(lormevex.GAME_DATA.worldPoint);
			break;
		}
	}
	
	void OnBtnBuy( GameObject go )
	{
		if( this.type == "GOLD" )
			UISystemPopup.OpenPopupShopGold();
		else if( this.type == "MONEY" )
			UISystemPopup.OpenPopupShopMoney();
		else if( this.type == "SHOES" )
			UISystemPopup.OpenPopupShopShoes();
	}
}
