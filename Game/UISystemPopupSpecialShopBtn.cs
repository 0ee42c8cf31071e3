/*
 * Displays one special shop product, chosen by index from lormevex.Shop.cashSpecialProduct. It
 * shows the price and currency icon, a downloaded image, a bought-of-max counter, a sold-out mark
 * and a live countdown to the due date. The page controller sets the index with SetIndex and then
 * calls Refresh, and Update keeps the countdown and image size current every frame. Buying an IAP
 * product goes straight to payment. Any other product first has the player's balance checked and
 * asks for confirmation before the purchase request is sent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UISystemPopupSpecialShopBtn : MonoBehaviour 
{
	public PhotoDownLoader m_ImgPanel;
	public UILabel m_LblGold;
	
	public UILabel m_LblTime;
	public UILabel m_LbiBuyCount;
	
	public UIButton m_btnBuy;
	
	public UISprite m_spPriceType;
	public UISprite m_spBuyed;
	
	public GameObject m_objBuy;
	
	private int m_nCurrIndex = 0;
	TimeSpan leftDateTime = new TimeSpan();
	private int leftSec;
    
    private Vector3 m_vScale;
    /// <summary>
    /// Maps a price type to its currency sprite. Refresh indexes it directly, so a priceType
    /// outside MONEY, GOLD, CP, SP and IAP throws KeyNotFoundException.
    /// </summary>
    private Dictionary<string,string>m_dicRewardName;
	public UISystemPopupSpecialShopBtn()
	{
		m_vScale = new Vector3(1,1,1);
        Dictionary<string,string> dicRewardName = new Dictionary<string,string>();
        dicRewardName.Add("MONEY","icon_Mreward_02");
        dicRewardName.Add("GOLD","icon_Mreward_03");
        dicRewardName.Add("CP","icon_Mreward_04");
        dicRewardName.Add("SP","icon_Mreward_07");
        dicRewardName.Add("IAP","icon_won");
        m_dicRewardName = dicRewardName;
	}
	
	// Use this for initialization
	void Start () {
		// Assigning replaces any earlier click handler on the buy button instead of adding another
		// one.
		UIEventListener.Get(m_btnBuy.gameObject).onClick = OnBtnBuy;
	}
	
	// Update is called once per frame
	void Update () 
	{
		RefreshLeftTIme();
		
		// Once the downloader reports a nonzero size, the image panel is scaled to that size every
		// frame; until then it keeps its current scale.
		if(m_ImgPanel.GetWidth() > 0 && m_ImgPanel.GetHeight() > 0)
		{
			m_vScale.x = m_ImgPanel.GetWidth();
			m_vScale.y = m_ImgPanel.GetHeight();
			
			m_ImgPanel.transform.localScale = m_vScale;
		}
	}
	
	public void SetIndex(int _Index)
	{
		m_nCurrIndex = _Index;
	}
	
	public void Refresh()
	{		
		// A slot whose index is past the end deactivates itself, which is how the second slot
		// disappears on a page with one product.
		if (0 == lormevex.Shop.cashSpecialProduct.Count || lormevex.Shop.cashSpecialProduct.Count <= m_nCurrIndex)
		{
			this.gameObject.SetActive(false);
			return;
		}
		else
		{
			this.gameObject.SetActive(true);
		}
		
		m_LblGold.text = UIManager.GetCommaScore(Convert.ToInt64(lormevex.Shop.cashSpecialProduct[m_nCurrIndex].priceCount.ToString()));
		
		// MONEY prices are reformatted with GetStrScore, replacing the comma format set just
		// above.
		if(lormevex.Shop.cashSpecialProduct[m_nCurrIndex].priceType == "MONEY")
		{
			m_LblGold.text = UIManager.GetStrScore(Convert.ToInt64(lormevex.Shop.cashSpecialProduct[m_nCurrIndex].priceCount), false, false);
		}

		m_spPriceType.spriteName = m_dicRewardName[lormevex.Shop.cashSpecialProduct[m_nCurrIndex].priceType];
        m_spPriceType.MakePixelPerfect();
		
		m_ImgPanel.init(lormevex.Shop.cashSpecialProduct[m_nCurrIndex].url, false);
		m_ImgPanel.down(lormevex.Shop.cashSpecialProduct[m_nCurrIndex].url);
		// Shows bought over maximum: maxCount 5 with leftCount 2 gives (3/5).
		m_LbiBuyCount.text = string.Format("({0}/{1})", lormevex.Shop.cashSpecialProduct[m_nCurrIndex].maxCount - lormevex.Shop.cashSpecialProduct[m_nCurrIndex].leftCount, lormevex.Shop.cashSpecialProduct[m_nCurrIndex].maxCount);
		
		// Only exactly zero remaining swaps the buy controls for the sold-out mark.
		if(lormevex.Shop.cashSpecialProduct[m_nCurrIndex].leftCount == 0)
		{
			m_spBuyed.gameObject.SetActive(true);
			m_objBuy.gameObject.SetActive(false);
		}
		else
		{
			m_spBuyed.gameObject.SetActive(false);
			m_objBuy.gameObject.SetActive(true);
		}

		RefreshLeftTIme();
	}
	
	private void RefreshLeftTIme()
	{
		// Also guards calls from Update, which runs before any valid index is set and after the
		// list shrinks.
		if (lormevex.Shop.cashSpecialProduct.Count <= m_nCurrIndex)
		{
			return;
		}

		leftDateTime = lormevex.Shop.cashSpecialProduct[m_nCurrIndex].dueDate - DateTime.Now;
		
		// Truncated to whole seconds, and exactly zero clears the label. A past due date gives a
		// negative count, which fails every positive check below and also leaves the label empty.
		leftSec = (int)leftDateTime.TotalSeconds; 
		
		if (0 == leftSec)
		{
			m_LblTime.text = string.Empty;
			return;
		}
		
		int secTotal = leftSec;
		
		// Example: 90061 seconds gives day 1, hour 25 mod 24 = 1, min 1501 mod 60 = 1 and sec 1,
		// and the day branch shows days, hours and minutes without seconds.
		int day = leftSec/24/60/60;
		int hour = leftSec/60/60;
		int min = leftSec/60;
		int sec = leftSec%60;
		
		hour = hour % 24;
		min = min % 60;
		
		string strTime = string.Empty;
		
		if(day > 0)
		{
			strTime = string.Format("{0}:{1:00}{2}{3:00}{4}{5:00}{6}", TextDatas.LEAVE_TIME, day, TextDatas.TIME_SHOTTEXT_DAY, hour,TextDatas.TIME_SHOTTEXT_HOUR,  min, TextDatas.TIME_SHOTTEXT_MIN);
		}
		else if( hour > 0)
		{
			strTime = string.Format("{0}:{1:00}{2}{3:00}{4}{5:00}{6}", TextDatas.LEAVE_TIME, hour, TextDatas.TIME_SHOTTEXT_HOUR, min, TextDatas.TIME_SHOTTEXT_MIN, sec, TextDatas.TIME_SHOTTEXT_SEC);
		}
		else if( min > 0)
		{
			strTime = string.Format("{0}:{1:00}{2}{3:00}{4}", TextDatas.LEAVE_TIME, min, TextDatas.TIME_SHOTTEXT_MIN, sec, TextDatas.TIME_SHOTTEXT_SEC);
		}
		else if( sec > 0)
		{
			strTime = string.Format("{0}:{1:00}{2}", TextDatas.LEAVE_TIME, sec, TextDatas.TIME_SHOTTEXT_SEC);
		}		
		
		m_LblTime.text = strTime;
	}
	
	private void OnBtnBuy(GameObject obj)
	{		
		// IAP products skip both the balance check and the confirmation and go straight to
		// SpecialTabPayment with the product id.
		if (lormevex.Shop.cashSpecialProduct[m_nCurrIndex].priceType == "IAP")
		{
			NetworkManager.GetInstance().SpecialTabPayment(lormevex.Shop.cashSpecialProduct[m_nCurrIndex].productId);
			return;
		}
		
		PlayerInfo info = PlayerInfo.GetInstance();
		
		// Balances are compared as int after casting, and CP prices are checked against the world
		// point count.
		int haveMoney = (int)info.money;
		int haveGold = (int)info.gold;
		int haveWP = lormevex.GAME_DATA.worldPoint;
		if(lormevex.Shop.cashSpecialProduct[m_nCurrIndex].priceType == "GOLD"&& lormevex.Shop.cashSpecialProduct[m_nCurrIndex].priceCount > haveGold )
		{
			// Too little gold or money opens an ok/cancel popup whose callback opens the matching
			// shop; too little CP shows a plain notice.
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, 
		                               "ok_cancel", UISystemPopup.OpenPopupShopGold, false, 3, 0f, 0);
		                        return;
		}
		else if(lormevex.Shop.cashSpecialProduct[m_nCurrIndex].priceType == "MONEY" && lormevex.Shop.cashSpecialProduct[m_nCurrIndex].priceCount > haveMoney)
		{
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, 
		                               "ok_cancel", UISystemPopup.OpenPopupShopMoney, false, 2, 0f, 0);
		                        return;
	   }
	   else if(lormevex.Shop.cashSpecialProduct[m_nCurrIndex].priceType == "CP" &&  lormevex.Shop.cashSpecialProduct[m_nCurrIndex].priceCount > haveWP)
	   {
		   UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_NOTENOUGH_CP_TITLE, TextDatas.POPUP_BUY_NOTENOUGH_CP, "ok");
		   return;
		} 
		
		string strPriceType = TextDatas.GetString(lormevex.Shop.cashSpecialProduct[m_nCurrIndex].priceType);
        
        // The confirmation text takes the product title, the localized price type name and the
        // price, and confirming calls SendBuySpecialProduct.
        UISystemPopup.OpenPopup("" ,string.Format(TextDatas.POPUP_BUY_SPECIAL_TITLE, lormevex.Shop.cashSpecialProduct[m_nCurrIndex].title, strPriceType,lormevex.Shop.cashSpecialProduct[m_nCurrIndex].priceCount),
		                               "ok_cancel", SendBuySpecialProduct);
	}
	
	private void SendBuySpecialProduct()
	{
		NetworkManager.GetInstance().SendBuySpecialProduct(lormevex.Shop.cashSpecialProduct[m_nCurrIndex].productId);
	}

}
