using lormevex;
using UnityEngine;

/// <summary>
/// The cash package popup that UISystemPopup opens in three forms: init shows the starter pack
/// banner (packs A and B), initStartPack the first-purchase products (Shop.startProduct1-3 with
/// Shop.startProductURL) and initStartPack2 the new cash products (Shop.cashProductNew_1-3 with
/// Shop.cashProduct2URL). Each product slot shows its name and price and buys it through the store;
/// a product already bought (BUY other than "N") shows as bought.
/// </summary>
public class UIStartPackShopPopup : MonoBehaviour
{
	public NoticeDownloader imgNotice;

	public UIButton btnClose;

	public UIButton[] btnBuys;
	public UILabel[] lblNames;
	public UILabel[] lblPrices;
	/// <summary>Shown over a product that is already bought.</summary>
	public GameObject[] pnlBought;

	public UILabel lblLeftTime;

	private StartPackInfo[] _products = new StartPackInfo[0];

	/// <summary>When the offer's time (Shop.startPackLimTime) ends.</summary>
	private float _endTime;

	void Start()
	{
		if (btnClose != null)
		{
			UIEventListener.Get(btnClose.gameObject).onClick = OnClickClose;
		}
		for (int i = 0; i < btnBuys.Length; i++)
		{
			if (btnBuys[i] != null)
			{
				UIEventListener.Get(btnBuys[i].gameObject).onClick = OnClickBuy;
			}
		}
	}

	/// <summary>
	/// The starter pack banner of URL with packs A and B.
	/// </summary>
	public void init(string URL)
	{
		Show(URL, new StartPackInfo[] { Shop.startPackA, Shop.startPackB });
	}

	/// <summary>
	/// The first-purchase products.
	/// </summary>
	public void initStartPack()
	{
		Show(Shop.startProductURL, new StartPackInfo[] { Shop.startProduct1, Shop.startProduct2, Shop.startProduct3 });
	}

	/// <summary>
	/// The new cash products.
	/// </summary>
	public void initStartPack2()
	{
		Show(Shop.cashProduct2URL, new StartPackInfo[] { Shop.cashProductNew_1, Shop.cashProductNew_2, Shop.cashProductNew_3 });
	}

	private void Show(string url, StartPackInfo[] products)
	{
		gameObject.SetActive(true);
		_products = products;
		if (imgNotice != null && !string.IsNullOrEmpty(url))
		{
			imgNotice.StartDownLoad(url);
		}
		_endTime = Time.time + Shop.startPackLimTime;

		for (int i = 0; i < btnBuys.Length; i++)
		{
			StartPackInfo product = i < _products.Length ? _products[i] : new StartPackInfo();
			bool isProduct = !string.IsNullOrEmpty(product.code);
			bool isBought = isProduct && !string.IsNullOrEmpty(product.buy) && product.buy != "N";

			if (btnBuys[i] != null)
			{
				btnBuys[i].gameObject.SetActive(isProduct);
				btnBuys[i].isEnabled = isProduct && !isBought;
			}
			if (i < lblNames.Length && lblNames[i] != null)
			{
				lblNames[i].text = isProduct ? (product.itemName ?? string.Empty) : string.Empty;
			}
			if (i < lblPrices.Length && lblPrices[i] != null)
			{
				lblPrices[i].text = isProduct ? (product.cash ?? string.Empty) : string.Empty;
			}
			if (i < pnlBought.Length && pnlBought[i] != null)
			{
				pnlBought[i].SetActive(isBought);
			}
		}
		RefreshLeftTime();
	}

	void Update()
	{
		RefreshLeftTime();
	}

	private void RefreshLeftTime()
	{
		if (lblLeftTime == null)
		{
			return;
		}
		if (Shop.startPackLimTime <= 0)
		{
			lblLeftTime.text = string.Empty;
			return;
		}
		int sec = Mathf.Max(0, (int)(_endTime - Time.time));
		lblLeftTime.text = string.Format("{0:00}:{1:00}:{2:00}", sec / 3600, sec % 3600 / 60, sec % 60);
	}

	private void OnClickBuy(GameObject go)
	{
		for (int i = 0; i < btnBuys.Length && i < _products.Length; i++)
		{
			if (btnBuys[i] == null || btnBuys[i].gameObject != go)
			{
				continue;
			}
			StartPackInfo product = _products[i];
			if (string.IsNullOrEmpty(product.code))
			{
				return;
			}
			// The store answers through PandoraManager (a refusal is told to the player), and the
			// server then applies the product.
			NetworkManager.GetInstance().SendBuyGoldNow(product.code);
			Close();
			return;
		}
	}

	private void OnClickClose(GameObject go)
	{
		Close();
	}

	private void Close()
	{
		gameObject.SetActive(false);
		UISystemPopup.GetInstance().CheckPopupClose();
	}
}
