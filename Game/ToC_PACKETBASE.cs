/*
 * Base class for every ToC_ packet class here except ToC_START and ToC_AUTH. cmd names the packet,
 * and the C_ fields can carry snapshots of player state, prices, messages, popups, runes,
 * accessories, missions, fossils, weapons, ancient gear and options. Every derived class inherits
 * all of these, so any of those packets can deliver any snapshot next to its own fields.
 */
using System.Collections.Generic;

public class ToC_PACKETBASE
{
	public string cmd;

	public Dictionary<string, string> C_PlayerDatas;
	public Dictionary<string, int> C_ItemDatas;
	/// <summary>
	/// Characters are keyed by string, with P_Character values.
	/// </summary>
	public Dictionary<string, P_Character> C_CharacterDatas;
	public Dictionary<string, P_Ride> C_RideDatas;
	public Dictionary<string, P_Pet> C_PetDatas;
	public Dictionary<string, P_PetEx> C_PetExDatas;
	public Dictionary<string, int> C_PetTickets;
	public Dictionary<string, int> C_CharTickets;
	/// <summary>
	/// Prices come in two shapes: P_PriceData string arrays and the P_PriceList catalogue.
	/// </summary>
	public P_PriceData C_PriceDatas;
	public P_PriceList C_PriceList;

	public Dictionary<string, P_Message> C_SystemAlertList;
	public P_Message[] C_NotifyMsgList;
	public P_ActionPopup C_ActionPopup;
	public int C_RewardBoxCount;

	public Dictionary<string, string> C_SecretBoxData;
	
	public string C_LuckyPotion;

	public P_PromotionPopup C_SpecialProduct;

	public Dictionary<string, int> C_CombinePetPoint;


	/// <summary>
	/// Nested map from an outer key to an inner string map.
	/// </summary>
	public Dictionary<string, Dictionary<string, string>> C_EventDatas;

	public Dictionary<string, P_RuneStoneZone> C_RuneStoneZones;
	public Dictionary<string, string> C_EquippedRunes;
	public Dictionary<string, P_RuneStoneData> C_RuneStoneDatas;
	public Dictionary<string, int> C_RuneStoneBook;

	public Dictionary<string, P_AccessoryData> C_AccessoryDatas;
	public Dictionary<string, int> C_AccessoryBook;
	public Dictionary<string, string> C_EquippedAccessory;

	public Dictionary<string, P_StageOpts> C_StageOpts;

	public Dictionary<string, P_Mission> C_MissionDatas;
	public Dictionary<string, string> C_AchievementDatas;

	public Dictionary<string, P_FossilData> C_FossilDatas;
	public Dictionary<string, string> C_FossilBook;

	/// <summary>
	/// Weapon and ancient gear each have parallel data, book and equipped maps, and both reuse
	/// P_WeaponData.
	/// </summary>
	public Dictionary<string, P_WeaponData> C_WeaponDatas;
	public Dictionary<string, string> C_WeaponBook;
	public Dictionary<string, string> C_EquippedWeapons;

	public P_LuckyEnergy C_LuckyEnergy;
	public P_ExpBoost C_ExpBoost;

	/// <summary>
	/// Character and pet inventories share the P_CharInvenData shape.
	/// </summary>
	public P_CharInvenData C_CharInvenData;
	public P_CharInvenData C_PetInvenData;

	public P_LastOption C_LastOption;

	public Dictionary<string, P_StageOpts> C_TeamBattleOpts;

	public Dictionary<string, string> C_RankSkinData;
	public string C_EquippedRankSkin;

	/// <summary>
	/// This map holds int values, while C_DoNotSee_Today is a single string.
	/// </summary>
	public Dictionary<string, int> C_DoNotSee_AnyMore;
	public string C_DoNotSee_Today;

	public Dictionary<string, int> C_GameOption;

	public Dictionary<string, P_WeaponData> C_AncientGearDatas;
	public Dictionary<string, string> C_AncientGearBook;
	public Dictionary<string, string> C_EquippedAncientGears;


	/// <summary>
	/// Free-form strings carried with every derived packet.
	/// </summary>
	public string echo;
	public string arg;
}
