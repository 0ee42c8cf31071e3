/*
 * Singleton component that holds the shop catalogue: fixed item slots, price menus, and price
 * dictionaries for characters and vehicles. Init allocates the fixed slots and fills them with
 * local texts and default prices. It then calls UpdateFromServerData, which overwrites those
 * prices and rebuilds every menu from the static Shop lists, and finally asks the UI shop panel to
 * refresh. UpdateFromServerData writes into the fixed slots by index without allocating them, so
 * it depends on Init having run first. The lookup methods read the dictionaries that the sync
 * fills, and GetLevelUpPrice picks a Shop level-up table by grade and level band.
 */
using UnityEngine;
using System.Collections.Generic;
using lormevex;
public class ShopDatas : MonoBehaviour {
	/// <summary>
	/// Holds the first ShopDatas whose Awake runs; GetInstance returns null until then.
	/// </summary>
	static ShopDatas _instance;
	// 다음 1/2/3 은 상점 구입품목
	public ShopItemData[] shopItems;// 기존 골드나 돈(루비)을 이용해서 구매하는 품목
	public ShopItemData[] shopStageItems; // 게임 필드 안쪽에서 팔리는 물건들 입니다.
	public ShopItemData[] shopPremiumItems; // 프리미엄 상품 이라든지, 포인트 상품들이 들어갈 예정입니다.
	/// <summary>
	/// Set only by Init; nothing in this class reads these three values.
	/// </summary>
	public Xint characterPrice0;
	public Xint characterPrice1;
	public Xint characterPrice2;
	/// <summary>
	/// These menus are replaced wholesale by UpdateFromServerData with arrays sized to the server
	/// lists, so the defaults Init puts in the first three never survive Init itself.
	/// </summary>
	public ShopItemData[] shoesPriceMenu;
	public ShopItemData[] moneyPriceMenu;
	public ShopItemData[] goldPriceMenu;
	public ShopItemData[] charPriceMenu;
	public ShopItemData[] petPriceMenu;
	public ShopItemData[] runePriceMenu;
	public ShopItemData[] cpPriceMenu;
	public ShopItemData[] boostPriceMenu;

	public Xint changePerkPriceRuby1;
	public Xint changePerkPriceRuby2;
	public Xint changePerkPriceMagicPowder1;
	public Xint changePerkPriceMagicPowder2;
	public Xint changeBlessPriceRuby1;
	public Xint changeBlessPriceRuby2;
	public Xint changeBlessPricePowder1;
	public Xint changeBlessPricePowder2;

	public Xint petPrice;
	public Xint petPriceAmount10;
	public Xint petPricePremium;
	public Xint petPricePremiumAmount10;
	public Xint petPriceBest;
	public Xint petSlotPrice;

	public Xint petCombineAPrice;
	public Xint petCombineBPrice;
	public Xint petCombineCPrice;
	public Xint petCombineDPrice;

	public string[] charList;
	public string[] vehicleList;

	/// <summary>
	/// Only the "CHAR1" key is written here, and each sync resets it.
	/// </summary>
	public Dictionary<string, ItemPrice> characterPrices = new Dictionary<string, ItemPrice>();
	public Dictionary<string, int> characterPricesDC = new Dictionary<string, int>();



	public Dictionary<string, ItemPrice> vehiclePrices = new Dictionary<string, ItemPrice>();
	public Dictionary<string, int> vehiclePricesDC = new Dictionary<string, int>();
	/// <summary>
	/// Holds only the gold amount from each event ride entry, not the whole ItemPrice.
	/// </summary>
	public Dictionary<string, int> vehicleEv1Prices = new Dictionary<string, int>();
	public Dictionary<string, int> vehicleEv1PricesDC = new Dictionary<string, int>();


	public List<string> petList;

	public static ShopDatas GetInstance(){
		return _instance;
	}
	void Awake() {
		if (_instance == null) {
            _instance = this;
        } else {
            // Destroys only this duplicate component; its GameObject and other components stay.
            Destroy (this);
        }
	}
	public void Init()
	{
		// Guests skip everything below, including the server sync and the UI refresh, so all
		// fields keep their current contents.
		if (NetworkManager.isGuest) {
			return;
		}
		
		int i = 0;
		// The slot counts 9, 4 and 10 are hard limits for UpdateFromServerData. It copies server
		// entries by position, so more than 9 entries in Shop.itemPriceList or more than 4 in
		// Shop.itemStagePriceList would index past these arrays.
		shopItems = new ShopItemData[9]; 
		for (i = 0; i < shopItems.Length; ++i)
		{
			shopItems[i] = new ShopItemData();
		}
		shopStageItems = new ShopItemData[4]; 
		for (i = 0; i < shopStageItems.Length; ++i)
		{
			shopStageItems[i] = new ShopItemData();
		}
		shopPremiumItems = new ShopItemData[10]; 
		for (i = 0; i < shopPremiumItems.Length; ++i)
		{
			shopPremiumItems[i] = new ShopItemData();
		}
		// Local defaults. The sync later overwrites petPrice, both amount-10 prices,
		// petPricePremium and petSlotPrice from Shop, but leaves petPriceBest as set here.
		petPrice = 5000;
		petPriceAmount10 = 50000;
		petPricePremium = 50;
		petPricePremiumAmount10 = 10000;
		petPriceBest = 99;
		petList = new List<string>();
		petSlotPrice = 30;

		shopItems[0].name		= TextDatas.ITEM_C_NAME_1;
		shopItems[0].info		= TextDatas.ITEM_C_INFO_1;
		shopItems[0].cost_money		= 500;
		
		shopItems[1].name		= TextDatas.ITEM_C_NAME_2;
		shopItems[1].info		= TextDatas.ITEM_C_INFO_2;
		shopItems[1].cost_money		= 2500;

		// Slot 2 takes the _4 texts and slot 3 the _3 texts, so the slot index does not follow the
		// text suffix.
		shopItems[2].name		= TextDatas.ITEM_C_NAME_4;
		shopItems[2].info		= TextDatas.ITEM_C_INFO_4;
		shopItems[2].cost_money		= 1000;

		shopItems[3].name		= TextDatas.ITEM_C_NAME_3;
		shopItems[3].info		= TextDatas.ITEM_C_INFO_3;
		shopItems[3].cost_money		= 2000;
		
		shopItems[4].name		= TextDatas.ITEM_NAME_4;
		shopItems[4].info		= TextDatas.ITEM_INFO_4;
		shopItems[4].cost_money		= 4000;

		shopItems[5].name		= TextDatas.ITEM_NAME_5;
		shopItems[5].info		= TextDatas.ITEM_INFO_5;
		shopItems[5].cost_money		= 0;

		shopItems[6].name		= TextDatas.ITEM_NAME_6;
		shopItems[6].info		= TextDatas.ITEM_INFO_6;
		shopItems[6].cost_money	= 0;

		shopItems[7].name		= TextDatas.ITEM_NAME_7;
		shopItems[7].info		= TextDatas.ITEM_INFO_7;
		shopItems[7].cost_money	= 0;
		
		shopItems[8].name		= TextDatas.ITEM_NAME_8;
		shopItems[8].info		= TextDatas.ITEM_INFO_8;
		// The sync overwrites this with Shop.petPriceBest in gold and sets the money cost to 0.
		shopItems[8].cost_gold	= 0;


		shopStageItems[0].name	= TextDatas.ITEM_ADVEN_NAME_0;
		shopStageItems[0].info	= TextDatas.ITEM_ADVEN_INFO_0;
		shopStageItems[0].cost_gold	= 0;
		
		shopStageItems[1].name	= TextDatas.ITEM_ADVEN_NAME_1;
		shopStageItems[1].info	= TextDatas.ITEM_ADVEN_INFO_1;
		shopStageItems[1].cost_gold	= 0;
		
		// Slot 2 gets no name or info here, so those stay null unless set elsewhere.
		shopStageItems[3].name	= TextDatas.ITEM_ADVEN_NAME_3;
		shopStageItems[3].info	= TextDatas.ITEM_ADVEN_INFO_3;
		shopStageItems[3].cost_gold	= 0;

		// Only texts are set here; ids, costs and quantities for these slots come from
		// UpdateFromServerData.
		shopPremiumItems[0].name	= TextDatas.ITEM_PREMIUM_NAME_0;
		shopPremiumItems[0].info	= TextDatas.ITEM_PREMIUM_INFO_0;
		shopPremiumItems[1].name	= TextDatas.ITEM_PREMIUM_NAME_1;
		shopPremiumItems[1].info	= TextDatas.ITEM_PREMIUM_INFO_1;
		shopPremiumItems[2].name	= TextDatas.ITEM_PREMIUM_NAME_2;
		shopPremiumItems[2].info	= TextDatas.ITEM_PREMIUM_INFO_2;
		shopPremiumItems[3].name	= TextDatas.ITEM_PREMIUM_NAME_3;
		shopPremiumItems[3].info	= TextDatas.ITEM_PREMIUM_INFO_3;
		shopPremiumItems[4].name	= TextDatas.ITEM_PREMIUM_NAME_4;
		shopPremiumItems[4].info	= TextDatas.ITEM_PREMIUM_INFO_4;
		shopPremiumItems[5].name	= TextDatas.ITEM_PREMIUM_NAME_5;
		shopPremiumItems[5].info	= TextDatas.ITEM_PREMIUM_INFO_5;
		shopPremiumItems[6].name	= TextDatas.ITEM_PREMIUM_NAME_6;
		shopPremiumItems[6].info	= TextDatas.ITEM_PREMIUM_INFO_6;
		shopPremiumItems[7].name	= TextDatas.ITEM_PREMIUM_NAME_7;
		shopPremiumItems[7].info	= TextDatas.ITEM_PREMIUM_INFO_7;
		shopPremiumItems[8].name	= TextDatas.ITEM_PREMIUM_NAME_8;
		shopPremiumItems[8].info	= TextDatas.ITEM_PREMIUM_INFO_8;
		shopPremiumItems[9].name	= TextDatas.ITEM_PREMIUM_NAME_9;
		shopPremiumItems[9].info	= TextDatas.ITEM_PREMIUM_INFO_9;

		shoesPriceMenu = new ShopItemData[6];
		shoesPriceMenu[0] = new ShopItemData();
		// The bundles grow in bonus: 5 gold buys 5, but 100 gold buys 150.
		shoesPriceMenu[0].cost_gold = 5;
		shoesPriceMenu[0].quentity = 5;

		shoesPriceMenu[1] = new ShopItemData();
		shoesPriceMenu[1].cost_gold = 10;
		shoesPriceMenu[1].quentity = 12;
		
		shoesPriceMenu[2] = new ShopItemData();
		shoesPriceMenu[2].cost_gold = 20;
		shoesPriceMenu[2].quentity = 25;

		shoesPriceMenu[3] = new ShopItemData();
		shoesPriceMenu[3].cost_gold = 30;
		shoesPriceMenu[3].quentity = 40;
		
		shoesPriceMenu[4] = new ShopItemData();
		shoesPriceMenu[4].cost_gold = 50;
		shoesPriceMenu[4].quentity = 70;

		shoesPriceMenu[5] = new ShopItemData();
		shoesPriceMenu[5].cost_gold = 100;
		shoesPriceMenu[5].quentity = 150;


		moneyPriceMenu = new ShopItemData[6];
		moneyPriceMenu[0] = new ShopItemData();
		moneyPriceMenu[0].cost_gold = 5;
		moneyPriceMenu[0].quentity = 2000;

		moneyPriceMenu[1] = new ShopItemData();
		moneyPriceMenu[1].cost_gold = 10;
		moneyPriceMenu[1].quentity = 5000;
		
		moneyPriceMenu[2] = new ShopItemData();
		moneyPriceMenu[2].cost_gold = 50;
		moneyPriceMenu[2].quentity = 24000;
		
		moneyPriceMenu[3] = new ShopItemData();
		moneyPriceMenu[3].cost_gold = 100;
		moneyPriceMenu[3].quentity = 52000;

		moneyPriceMenu[4] = new ShopItemData();
		moneyPriceMenu[4].cost_gold = 300;
		moneyPriceMenu[4].quentity = 160000;
		
		moneyPriceMenu[5] = new ShopItemData();
		moneyPriceMenu[5].cost_gold = 500;
		moneyPriceMenu[5].quentity = 300000;





		goldPriceMenu = new ShopItemData[6];
		goldPriceMenu[0] = new ShopItemData();
		// In this menu, cost_gold is the first value and quentity is the amount received, e.g.
		// 1100 for 10. Entries 4 and 5 are identical.
		goldPriceMenu[0].cost_gold = 1100;
		goldPriceMenu[0].quentity = 10;

		goldPriceMenu[1] = new ShopItemData();
		goldPriceMenu[1].cost_gold = 5500;
		goldPriceMenu[1].quentity = 55;
		
		goldPriceMenu[2] = new ShopItemData();
		goldPriceMenu[2].cost_gold = 11000;
		goldPriceMenu[2].quentity = 120;
		
		goldPriceMenu[3] = new ShopItemData();
		goldPriceMenu[3].cost_gold = 29700;
		goldPriceMenu[3].quentity = 360;
		
		goldPriceMenu[4] = new ShopItemData();
		goldPriceMenu[4].cost_gold = 49500;
		goldPriceMenu[4].quentity = 675;
		
		goldPriceMenu[5] = new ShopItemData();
		goldPriceMenu[5].cost_gold = 49500;
		goldPriceMenu[5].quentity = 675;

		characterPrice0 = 15000;
		characterPrice1 = 30000;
		characterPrice2 = 35000;

		

		// Must come after the slot arrays are allocated above and before the panel refresh, so the
		// panel reads synced prices.
		UpdateFromServerData ();

		UIManager.GetInstance().uiShopPanel.refreshBoostItems();
		UIManager.GetInstance().uiShopPanel.refreshbackPanels();
	}
	/// <summary>
	/// 서버 정보 동기화.
	/// </summary>
	public void UpdateFromServerData()
	{
		// Server entry i overwrites the id and both costs of shopItems[i] but leaves the local
		// name and info in place.
		List<ItemPrice> itemPriceList = Shop.itemPriceList;
		 
		int i = 0;
		for(i = 0; i < itemPriceList.Count; ++i)
		{
			shopItems[i].id	= itemPriceList[i].name;
			shopItems[i].cost_gold = itemPriceList[i].gold;
			shopItems[i].cost_money = itemPriceList[i].money;
		}
		for(i = 0; i < Shop.itemStagePriceList.Count; ++i)
		{
			shopStageItems[i].id	= Shop.itemStagePriceList[i].name;
			shopStageItems[i].cost_gold = Shop.itemStagePriceList[i].gold;
			shopStageItems[i].cost_money = Shop.itemStagePriceList[i].money;
		}
		// Runs after the loop, so slot 8 always ends up priced by Shop.petPriceBest in gold,
		// whatever the server list put there.
		shopItems[8].cost_gold = Shop.petPriceBest;
		shopItems[8].cost_money = 0;

		shopPremiumItems[0].id = "PRM10";
		shopPremiumItems[0].cost_gold = 0;
		// Slot 0 ("PRM10") costs Shop.petPrmPrice in money for quantity 1; slot 1 ("PRM") costs
		// Shop.petPrm10Price for quantity 10.
		shopPremiumItems[0].cost_money = Shop.petPrmPrice;
		shopPremiumItems[0].quentity = 1;

		shopPremiumItems[1].id = "PRM";
		shopPremiumItems[1].cost_gold = 0;
		shopPremiumItems[1].cost_money = Shop.petPrm10Price;
		shopPremiumItems[1].quentity = 10;

		shopPremiumItems[2].id = "BEST";
		shopPremiumItems[2].cost_gold = Shop.petBestPrice;
		shopPremiumItems[2].cost_money = 0;
		shopPremiumItems[2].quentity = 1;

		shopPremiumItems[3].id = "SPECIAL";
		shopPremiumItems[3].cost_gold = Shop.petSpecialPrice;
		shopPremiumItems[3].cost_money = 0;
		shopPremiumItems[3].quentity = 10;

		// Slots 4 and 5 get costs but keep their ids from earlier. Slot 6 is not touched by the
		// sync.
		shopPremiumItems[4].cost_gold = 0;
		shopPremiumItems[4].cost_money = Shop.runestonePriceNormal;

		shopPremiumItems[5].cost_gold = Shop.runestonePricePremium;
		shopPremiumItems[5].cost_money = 0;

		shopPremiumItems[7].id = "BGRADE_RIDE";
		shopPremiumItems[7].cost_gold = Shop.bGradeRidePrice_gold;
		shopPremiumItems[7].cost_money = Shop.bGradeRidePrice_money;

		shopPremiumItems[8].id = "SGRADE_RIDE";
		shopPremiumItems[8].cost_gold = Shop.sGradeRidePrice_gold;
		shopPremiumItems[8].cost_money = Shop.sGradeRidePrice_money;

		shopPremiumItems[9].id = "BST";
		shopPremiumItems[9].cost_gold = Shop.petPriceBest;
		shopPremiumItems[9].cost_money = 0;

		ShopItemData data;
		int c = 0;
		// Each list is copied in order into a fresh array of exactly its size, with c as the write
		// position. The dc text is stored both as info and dc.
		shoesPriceMenu = new ShopItemData[Shop.lifePriceList.Count];
		foreach(ItemPrice d in Shop.lifePriceList)
		{
			data = new ShopItemData();
    		data.id = d.name;
			data.info = d.dc;
    		data.cost_money = d.money;
    		data.cost_gold = d.gold;
    		data.quentity = d.amount;
    		data.dc = d.dc;
    		data.gift = d.gift;
    		data.icon = d.icon;
    		// The title wraps the quantity, formatted by UIManager.GetCommaScore, in "신발 … 개".
    		data.title = "신발 " + UIManager.GetCommaScore(data.quentity) + "개";
    		shoesPriceMenu[c] = data;
			++c;
		}
		c = 0;
		moneyPriceMenu = new ShopItemData[Shop.moneyPriceList.Count];
		foreach(ItemPrice d in Shop.moneyPriceList)
		{
			data = new ShopItemData();
    		data.id = d.name;
			data.info = d.dc;
    		data.cost_money = d.money;
    		data.cost_gold = d.gold;
    		data.quentity = d.amount;
    		data.dc = d.dc;
    		data.gift = d.gift;
    		data.icon = d.icon;
    		data.title = UIManager.GetCommaScore(data.quentity) + "골드";
    		moneyPriceMenu[c] = data;
			++c;
		}
		c = 0;
		goldPriceMenu = new ShopItemData[Shop.goldPriceList.Count];
		foreach(ItemPrice d in Shop.goldPriceList)
		{
			// The discount text is the second comma-separated part of dc. For example, "x,10%"
			// splits to two parts and yields "10%". A dc with no comma, an empty dc or a null dc
			// yields an empty string.
			string[] dcs = null;
			if(d.dc != string.Empty && d.dc != null)
				dcs = d.dc.Split(','); 
			string dcText = (dcs != null && dcs.Length > 1) ? dcs[1] : string.Empty;
			data = new ShopItemData();
    		data.id = d.name;
			data.info = dcText;
    		// Both costs are zeroed. The price is carried only in cash, and quentity takes d.gold,
    		// the amount received.
    		data.cost_money = 0;
    		data.cost_gold = 0;
    		data.cash = d.cash;
    		data.quentity = d.gold;
    		data.dc = dcText;
    		data.gift = d.gift;
    		data.icon = d.icon;
    		data.title = UIManager.GetCommaScore(data.quentity) + "루비";
    		goldPriceMenu[c] = data;
			++c;
		}
		// Menu order follows the enumeration order of the Keys collection, not a sort.
		charPriceMenu = new ShopItemData[Shop.characterPackPrice.Count];
		c = 0;
		foreach(string key in Shop.characterPackPrice.Keys)
		{
			P_CharPack d = Shop.characterPackPrice[key];
			data = new ShopItemData();
    		data.id = key;
    		data.title = d.title;
    		data.text = d.info;
    		data.cost_gold = d.gold;
    		data.cost_money = d.money;
    		data.icon = d.icon;
    		data.dc = d.dc;
    		data.info = d.dc;
    		charPriceMenu[c] = data;
			++c;
		}
		petPriceMenu = new ShopItemData[Shop.petPriceList.Count];
		c = 0;
		foreach(string key in Shop.petPriceList.Keys)
		{
			P_SummonPack d = Shop.petPriceList[key];
			data = new ShopItemData();
    		data.id = key;
    		data.title = d.title;
    		data.text = d.info;
    		data.info = d.dc;
    		data.dc = d.dc;
    		// "G", "M" and "CP" set the gold, money or cp cost. Any other type leaves all three
    		// costs at 0, so the entry looks free.
    		switch(d.type)
    		{
    			case "G":
    				data.cost_gold = d.price;
    				break;
    			case "M":
    				data.cost_money = d.price;
    				break;
    			case "CP":
    				data.cost_cp = d.price;
    				break;
    		}
    		data.icon = d.icon;
    		petPriceMenu[c] = data;
			++c;
		}
		// The rune, cp and boost menus below repeat the same copy and type-switch pattern, and all
		// read P_RuneStonePack entries.
		runePriceMenu = new ShopItemData[Shop.runeStonePriceList.Count];
		c = 0;
		foreach(string key in Shop.runeStonePriceList.Keys)
		{
			P_RuneStonePack d = Shop.runeStonePriceList[key];
			data = new ShopItemData();
    		data.id = key;
    		data.title = d.title;
    		data.text = d.info;
    		data.icon = d.icon;
    		data.info = d.dc;
    		data.dc = d.dc;
    		switch(d.type)
    		{
    			case "G":
    				data.cost_gold = d.price;
    				break;
    			case "M":
    				data.cost_money = d.price;
    				break;
    			case "CP":
    				data.cost_cp = d.price;
    				break;
    		}
    		runePriceMenu[c] = data;
			++c;
		}
		cpPriceMenu = new ShopItemData[Shop.cpshopPriceList.Count];
		c = 0;
		foreach(string key in Shop.cpshopPriceList.Keys)
		{
			P_RuneStonePack d = Shop.cpshopPriceList[key];
			data = new ShopItemData();
    		data.id = key;
    		data.title = d.title;
    		data.text = d.info;
    		data.icon = d.icon;
    		data.info = d.dc;
    		data.dc = d.dc;
    		switch(d.type)
    		{
    			case "G":
    				data.cost_gold = d.price;
    				break;
    			case "M":
    				data.cost_money = d.price;
    				break;
    			case "CP":
    				data.cost_cp = d.price;
    				break;
    		}
    		cpPriceMenu[c] = data;
			++c;
		}
		boostPriceMenu = new ShopItemData[Shop.boostPriceList.Count];
		c = 0;
		foreach(string key in Shop.boostPriceList.Keys)
		{
			P_RuneStonePack d = Shop.boostPriceList[key];
			data = new ShopItemData();
    		data.id = key;
    		data.title = d.title;
    		data.text = d.info;
    		data.icon = d.icon;
    		data.info = d.dc;
    		data.dc = d.dc;
    		switch(d.type)
    		{
    			case "G":
    				data.cost_gold = d.price;
    				break;
    			case "M":
    				data.cost_money = d.price;
    				break;
    			case "CP":
    				data.cost_cp = d.price;
    				break;
    		}
    		boostPriceMenu[c] = data;
			++c;
		}
		charList = GAME_DATA.shopOrders_char;
		vehicleList = GAME_DATA.shopOrders_vehicle;
		// The first sync creates the "CHAR1" entry with realcode set. Later syncs replace it with
		// a new ItemPrice whose realcode is left at its default, and its op value is reset to 0.
		if(!characterPrices.ContainsKey("CHAR1"))
		{
			characterPrices.Add("CHAR1", new ItemPrice());
			characterPrices["CHAR1"].realcode = "CHAR1";
			characterPricesDC.Add("CHAR1", 0);
		}
		else
		{
			characterPrices["CHAR1"] = new ItemPrice();
			characterPricesDC["CHAR1"] = 0;
		}
		// The pet prices map across names: petPrice takes the best price, and petPriceAmount10
		// takes the special price.
		petPrice = Shop.petBestPrice;
		petPriceAmount10 = Shop.petSpecialPrice;
		petPricePremium = Shop.petPrmPrice;
		petPricePremiumAmount10 = Shop.petPrm10Price;

		changePerkPriceRuby1 = Shop.changePerkPriceRuby1;
		changePerkPriceRuby2 = Shop.changePerkPriceRuby2;
		changePerkPriceMagicPowder1 = Shop.changePerkPriceMagicPowder1;
		changePerkPriceMagicPowder2 = Shop.changePerkPriceMagicPowder2;

		// Overrides the money cost that the positional loop gave slot 4, using petPrice from just
		// above.
		shopItems[4].cost_money = (int)petPrice;

		// Cleared first so repeated syncs do not append duplicates.
		petList.Clear();
		for(i = 0; i < Shop.petList.Length; ++i)
		{
			petList.Add(Shop.petList[i]);
		}
		
		petCombineAPrice = Shop.combinePriceA;
		petCombineBPrice = Shop.combinePriceB;
		petCombineCPrice = Shop.combinePriceC;
		petCombineDPrice = Shop.combinePriceD;
		
		petSlotPrice = Shop.petSlotPrice;
		
		// Add-or-replace per key. Keys that drop out of the server list keep their old values,
		// because nothing is removed.
		foreach(string key in Shop.ridePriceList.Keys)
		{
			if(!vehiclePrices.ContainsKey(key))
			{
				vehiclePrices.Add(key, Shop.ridePriceList[key]);
				vehiclePricesDC.Add(key, Shop.ridePriceList[key].op);
			}
			else
			{
				vehiclePrices[key] = Shop.ridePriceList[key];
				vehiclePricesDC[key] = Shop.ridePriceList[key].op;
			}
		}
		
		foreach(string key in Shop.rideEvPriceList1.Keys)
		{
			if(!vehicleEv1Prices.ContainsKey(key))
			{
				vehicleEv1Prices.Add(key, Shop.rideEvPriceList1[key].gold);
				vehicleEv1PricesDC.Add(key, Shop.rideEvPriceList1[key].op);
			}
			else
			{
				vehicleEv1Prices[key] = Shop.rideEvPriceList1[key].gold;
				vehicleEv1PricesDC[key] = Shop.rideEvPriceList1[key].op;
			}
		}

		changeBlessPriceRuby1 = Shop.changeBlessPriceRuby1;
		changeBlessPriceRuby2 = Shop.changeBlessPriceRuby2;
		changeBlessPricePowder1 = Shop.changeBlessPriceMagicPowder1;
		changeBlessPricePowder2 = Shop.changeBlessPriceMagicPowder2;



	}
	/// <summary>
	/// A missing code yields a new empty ItemPrice rather than null. The OP variant yields 0.
	/// </summary>
	public ItemPrice GetCharacterPrice(string code_p)
	{
		if(characterPrices.ContainsKey(code_p))
		{
			return characterPrices[code_p];
		}
		return new ItemPrice();
	}
	
	public int GetCharacterPriceOP(string code_p)
	{
		if(characterPricesDC.ContainsKey(code_p))
		{
			return characterPricesDC[code_p];
		}
		return 0;
	}
	
	public ItemPrice GetVehiclePrice(string code_p)
	{
		if(vehiclePrices.ContainsKey(code_p))
		{
			return vehiclePrices[code_p];
		}
		return new ItemPrice();
	}
	
	public int GetVehiclePriceOP(string code_p)
	{
		if(vehiclePricesDC.ContainsKey(code_p))
		{
			return vehiclePricesDC[code_p];
		}
		return 0;
	}
	
	/// <summary>
	/// Unlike the other lookups, this indexes directly and throws KeyNotFoundException for a code
	/// absent from the last sync. The same holds for GetVehicleEv1PriceOP.
	/// </summary>
	public int GetVehicleEv1Price(string code_p)
	{
		return vehicleEv1Prices[code_p];
	}
	
	public int GetVehicleEv1PriceOP(string code_p)
	{
		return vehicleEv1PricesDC[code_p];
	}
	
	/// <summary>
	/// Prices the equipped vehicle when one is set; otherwise it prices the character type at its
	/// own level.
	/// </summary>
	public int GetLevelUpPriceInNowCharType()
	{
		int price = 0;
		
		PlayerInfo pi = PlayerInfo.GetInstance();
		if(pi.vehicle != string.Empty)
		{
			price = GetLevelUpPrice(pi.vehicle, pi.GetVehicleLevel(), true);
		}
		else
		{
			price = GetLevelUpPrice(pi.type, pi.GetCharacterLevel(), false);
		}
		
		return price;
	}
	
	/// <summary>
	/// Returns the money cost for the next level from a Shop table; an empty code returns 0. For
	/// rides, the grade comes from gradeDic, which throws for an unknown code. RIDE20 and RIDE21
	/// below level 50 use the "RUDOLPH" table. Other rides below 25 use the grade's base table.
	/// From 25 the index is shifted down by 25, so level 30 reads entry 5. The extended gold table
	/// applies when isMoney is set and it exists; otherwise the extended table applies; otherwise
	/// the result is 0.
	/// </summary>
	public int GetLevelUpPrice(string code, int nowLevel, bool isRide, bool isMoney = false)
	{
		if(code == string.Empty) return 0;
		
		if(isRide)
		{	
			string gradename = PlayerInfo.GetInstance().gradeDic[code];
			if(code == "RIDE21" ||  code == "RIDE20")
			{
				if(nowLevel < 50)
					return Shop.levelupPriceList["RUDOLPH"][nowLevel].money;
			}
			if(nowLevel < 25)
			{
				return Shop.levelupPriceList[gradename][nowLevel].money;
			}
			else
			{
				nowLevel -= 25;
				// After the shift, levels 50 and above fail the nowLevel < 25 check and fall
				// through to 0.
				if(isMoney && Shop.exGoldLevelUpPriceList.ContainsKey(gradename) && nowLevel < 25)
					return Shop.exGoldLevelUpPriceList[gradename][nowLevel].money;
				if(Shop.exLevelUpPriceList.ContainsKey(gradename) && nowLevel < 25)
					return Shop.exLevelUpPriceList[gradename][nowLevel].money;
				else
				{
					return 0;
				}
			}
		}
		else
		{
			// The grade lookup only guards entry here; the table is indexed by the code itself,
			// not by its grade name.
			if(PlayerInfo.GetInstance().gradeDic.ContainsKey(code))
			{
				return Shop.levelupPriceList[code][nowLevel].money;
			}
		}
		return 0;
	}
}public class ShopItemData
{
	public string id;
	public string name;
	public string info;
	public int cost_money;
	public int	cost_gold;
	public int cost_cp;
	/// <summary>
	/// Amount granted by the purchase, such as shoes, gold or rubies. It is separate from the cost
	/// fields.
	/// </summary>
	public int quentity;
	public int originalPrice;
	/// <summary>
	/// Set only for the ruby menu entries, where it carries the price instead of cost_money and
	/// cost_gold.
	/// </summary>
	public string cash;
	public string dc;
	public string gift;
	public string title;
	public string text;
	public string icon;
}
