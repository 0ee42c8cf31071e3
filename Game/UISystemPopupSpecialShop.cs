/*
 * Shows the special shop products two at a time through two button slots. It pages in steps of two
 * and shows the prev and next arrows only where another page exists.
 */
using UnityEngine;

public class UISystemPopupSpecialShop : MonoBehaviour {

	private int m_CurrIndex;
	
	public UISystemPopupSpecialShopBtn[] btnSpecials;
	
	public UIButton btnPrev;
	public UIButton btnNext;
	
	public void Refresh()
	{
		// Goes back to the first page if the product list has shrunk to or below the current
		// index.
		if (lormevex.Shop.cashSpecialProduct.Count <= m_CurrIndex)
		{
			m_CurrIndex = 0;
		}

		btnSpecials[0].SetIndex(m_CurrIndex);
		// The second slot hides itself when this index is past the end, for example on the last
		// page of an odd count.
		btnSpecials[1].SetIndex(m_CurrIndex + 1);
		
		btnSpecials[0].Refresh();
		btnSpecials[1].Refresh();
		
		
		if (2 >= lormevex.Shop.cashSpecialProduct.Count)
		{
			btnNext.gameObject.SetActive(false);
			btnPrev.gameObject.SetActive(false);
		}
		else if (0 == m_CurrIndex && 2 < lormevex.Shop.cashSpecialProduct.Count)
		{
			btnNext.gameObject.SetActive(true);
			btnPrev.gameObject.SetActive(false);	
		}
		else if (0 < m_CurrIndex && 2 >= lormevex.Shop.cashSpecialProduct.Count - m_CurrIndex)
		{
			// With 5 products and index 4, one product remains, so only the previous arrow shows.
			btnNext.gameObject.SetActive(false);
			btnPrev.gameObject.SetActive(true);			
		}
		else if ((0 <= m_CurrIndex - 2 ) || (0 < lormevex.Shop.cashSpecialProduct.Count - (m_CurrIndex + 2)))
		{
			btnNext.gameObject.SetActive(true);
			btnPrev.gameObject.SetActive(true);
		}
		else
		{
			btnNext.gameObject.SetActive(false);
			btnPrev.gameObject.SetActive(false);
		}
				
		
	}
	
	public void NextPage()
	{
		if (lormevex.Shop.cashSpecialProduct.Count > m_CurrIndex + 2)
		{
			m_CurrIndex += 2;
			
			Refresh();
		}
	}
	
	public void PrevPage()
	{
		if (0 <= m_CurrIndex - 2)
		{
			m_CurrIndex -= 2;
			
			Refresh();
		}
	}
	
}
