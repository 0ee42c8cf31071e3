/*
 * Shop and economy price catalogue carried as ToC_PACKETBASE.C_PriceList. Most tables map a string
 * key to a string price. Pack-style entries use P_SummonPack, P_RuneStonePack or P_CharPack
 * instead, while the sell, enchant and powder tables map to integers. saleInfo and eventInfo hold
 * a boolean flag per key, and the banner and rate fields are single strings.
 */
using System.Collections.Generic;

public class P_PriceList
{
	public Dictionary<string, string> lifePrice;
	public Dictionary<string, string> ticketPrice;
	public Dictionary<string, string> moneyPrice;
	public Dictionary<string, string> goldPrice;
	public Dictionary<string, string> itemPrice;
	public Dictionary<string, string> ridePrice;
	public Dictionary<string, string> rideEvPrice;
	public Dictionary<string, string> levelUpPrice;
	public Dictionary<string, string> exLevelUpPrice;
	public Dictionary<string, string> exGoldLevelUpPrice;
	public Dictionary<string, string> petPrice;
	public Dictionary<string, P_SummonPack> summonPetPrice;
	public Dictionary<string, string> luckyPotionPrice;
	public Dictionary<string, string> lvUpItemPrice;	
	public Dictionary<string, P_RuneStonePack> runeStonePrice;
	public Dictionary<string, int> runestoneSellPrice;
	public Dictionary<string, string> specialPrice;
	public Dictionary<string, P_CharPack> characterPackPrice;
	public Dictionary<string, int> characterSellPrice;
	public Dictionary<string, int> characterEnchantPrice;

	public Dictionary<string, bool> saleInfo;
	public Dictionary<string, bool> eventInfo;

	public string shopBanner;
	public string petBanner;
	public string exploreRideRates;

	public Dictionary<string, int> accessoryToPowder;

	public Dictionary<string, string> dungeonInfo;

	public Dictionary<string, string> exploreRewardInfo;

	public Dictionary<string, string> gameGuideImgInfo;

	/// <summary>
	/// A single string, unlike the map-based price tables around it.
	/// </summary>
	public string blessChangePrice;

	public Dictionary<string, int> enchantWeaponPrice;
	/// <summary>
	/// Two-level map from an outer key, through an inner key, to an integer price.
	/// </summary>
	public Dictionary<string, Dictionary<string, int>> sellWeaponPrice;
	/// <summary>
	/// cpShopPrice and expBoostPrice reuse the P_RuneStonePack shape rather than P_CPProduct.
	/// </summary>
	public Dictionary<string, P_RuneStonePack> cpShopPrice;
	public Dictionary<string, P_RuneStonePack> expBoostPrice;
}
