/*
 * Defines the shapes of command messages as plain classes with public fields and no behavior or
 * constructors. ToS_START and ToS_AUTH stand alone. Every other class extends ToS_PACKETBASE, so
 * it carries cmd, userId and accessToken beside its own fields. No class assigns any field itself,
 * so whoever builds a message must fill cmd and the base fields. Unassigned strings stay null and
 * numeric fields stay 0.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Carries only cmd and clientVersion, with no user or token fields, so it can be filled before any
/// login data exists.
/// </summary>
public class ToS_START
{
    public string cmd;
    public string clientVersion;
}
/// <summary>
/// Does not extend ToS_PACKETBASE: it has userId but no accessToken, and it adds kakaoToken, the
/// friends string array and the device fields as plain strings.
/// </summary>
public class ToS_AUTH
{
    public string cmd;

    public string userId;
    public string kakaoToken;
    public string clientVersion;

    public string[] friends;

    public string deviceName;
    public string osInfo;
    public string macAddress;
    public string appId;
    public string osId;
}
/// <summary>
/// Shared base: subclasses declare only their command-specific fields. Empty subclasses such as
/// ToS_LIFETICK, ToS_REFRESHGOLD or ToS_MISSION_DATAS carry nothing beyond cmd, userId and
/// accessToken.
/// </summary>
public class ToS_PACKETBASE
{
    public string cmd;
    public string userId;
    public string accessToken;
}
public class ToS_INIT : ToS_PACKETBASE
{
    public string deviceToken;

    public string wrNickname;
    public string wrPicture;

    /// <summary>
    /// eventParams is a single string, not a map like ext in ToS_FINISHGAME, so any structure
    /// inside it is set by the sender.
    /// </summary>
    public string eventParams;
}
public class ToS_LIFETICK : ToS_PACKETBASE
{
}
/// <summary>
/// The main loadout (characterCode, rideCode, petId, petId2) and the relay loadout (relayChar,
/// relayRide, relayPetId, relayPetId2) are parallel sets of string codes, and useItems is one
/// string rather than an array.
/// </summary>
public class ToS_PLAYGAME : ToS_PACKETBASE
{
	public string mode;
	public string characterCode;
    public string rideCode;
    public string petId;
    public string petId2;
    public string relayChar;
    public string relayRide;
    public string relayPetId;
    public string relayPetId2;
    public string useItems;
}
/// <summary>
/// playScore and optScore are long while distance, money and beatCount are int. ext is an open
/// string-to-string map for extra values, and sCode and playData are passed through as opaque
/// strings.
/// </summary>
public class ToS_FINISHGAME : ToS_PACKETBASE
{
	public string mode;
	public long playScore;
	public int playDistance;
	public int playMoney;
	public int beatCount;
	public string sCode;
	public string playData;

	public string relayChar;
	public long optScore;
	public Dictionary<string, string> ext;
}
public class ToS_INVITEDLIST : ToS_PACKETBASE
{
}
public class ToS_INVITEFRIEND : ToS_PACKETBASE
{
	public string friendId;
}
public class ToS_SENDMESSAGE : ToS_PACKETBASE
{
	public string friendId;
	public string type;
}
public class ToS_MESSAGELIST : ToS_PACKETBASE
{
}
public class ToS_ACCEPTMESSAGE : ToS_PACKETBASE
{
	public string msgCode;
}
public class ToS_SYSTEMALERT : ToS_PACKETBASE
{
	public string systemAlertCode;
}
/// <summary>
/// price and lifeCount travel exactly as assigned; nothing in these classes bounds or validates any
/// price or count.
/// </summary>
public class ToS_BUYLIFE : ToS_PACKETBASE
{
	public int price;
	public int lifeCount;
}
public class ToS_BUYMONEY : ToS_PACKETBASE
{
	public int price;
	public int moneyCount;
}
public class ToS_BUYITEM : ToS_PACKETBASE
{
	public string itemCode;
}
public class ToS_BUYLUCKYPOTION : ToS_PACKETBASE
{
}
public class ToS_RIDEUNLOCK : ToS_PACKETBASE
{
	public string rideCode;
	public string type;
	public int price;
}
public class ToS_RIDELEVELUP : ToS_PACKETBASE
{
	public string rideCode;
	public int useGold;
}
public class ToS_RIDEEVOLUTION : ToS_PACKETBASE
{
	public string rideCode;
}
public class ToS_BUYPET : ToS_PACKETBASE
{
	public string type;
}
public class ToS_ADDPETSLOT : ToS_PACKETBASE
{
}
public class ToS_COMBINEPET : ToS_PACKETBASE
{
	public string mainPetId;
	public string materialPetId;
	public string useItem;
}
public class ToS_COLLECTPETPRODUCT : ToS_PACKETBASE
{
	public string petId;
}
/// <summary>
/// signedData and signature use the same names as the arguments of SecurityData.verifyPurchase.
/// transactionData, orderToken and itemCode are further strings alongside them.
/// </summary>
public class ToS_PAYMENT : ToS_PACKETBASE
{
	public string signedData;
	public string signature;
    public string transactionData;
    public string orderToken;
    public string itemCode;
}
public class ToS_EVENT : ToS_PACKETBASE
{
	public string eventCode;
    public int eventValue;
}
public class ToS_REMOVEDATA : ToS_PACKETBASE
{
}
public class ToS_AGREE : ToS_PACKETBASE
{
}
public class ToS_COACC : ToS_PACKETBASE
{
    public string coacc;
}
public class ToS_OPENREWARDBOX : ToS_PACKETBASE
{
}
public class ToS_MSGBLOCKTOGGLE : ToS_PACKETBASE
{
    public string msgBlock;
}
public class ToS_REFRESHSYSTEMALERT : ToS_PACKETBASE
{
}
public class ToS_REFRESHGOLD : ToS_PACKETBASE
{
}
public class ToS_WRPOINTBOXINFO : ToS_PACKETBASE
{
}
public class ToS_OPENWRPOINTBOX : ToS_PACKETBASE
{
    public int openBox;
    public string openMethod;
}
public class ToS_DETAILFRIENDDATA : ToS_PACKETBASE
{
    public string friendType;
    public string friendId;
}
public class ToS_UNLOCKSTONEZONE : ToS_PACKETBASE
{
	public string zoneCode;
}
/// <summary>
/// rides is a string array, whereas several other multi-id fields here (materialRunestoneIds,
/// accessoryIds, targetWeaponIds, friendIds) are a single string, so each command fixes its own
/// list format.
/// </summary>
public class ToS_STARTEXPLOREZONE : ToS_PACKETBASE
{
	public string zoneCode;
	public string[] rides;
}
public class ToS_INSTANTCOMPLETEZONE : ToS_PACKETBASE
{
	public string zoneCode;
	public int useGold;
}
public class ToS_FINISHEXPLOREZONE : ToS_PACKETBASE
{
	public string zoneCode;
}
/// <summary>
/// materialRunestoneIds holds several ids in one string; how they are separated is decided by
/// whoever fills it.
/// </summary>
public class ToS_RUNESTONELEVELUP : ToS_PACKETBASE
{
	public string targetRunestoneId;
	public string materialRunestoneIds;
}
public class ToS_EQUIPRUNESTONE : ToS_PACKETBASE
{
	public string characterType;
	public string runeStoneId;
}
/// <summary>
/// Option names and values travel together as one string-to-string map.
/// </summary>
public class ToS_CHANGEOPTION : ToS_PACKETBASE
{
	public Dictionary<string,string> gameOptions;
}
public class ToS_BUYRELIC : ToS_PACKETBASE
{
	public string type;
	public int price;
}
public class ToS_BUY_SGRADE_RIDE : ToS_PACKETBASE
{
}
public class ToS_BUY_BGRADE_RIDE : ToS_PACKETBASE
{
}
public class ToS_TICKETTICK : ToS_PACKETBASE
{
}
public class ToS_SUMMONPET : ToS_PACKETBASE
{
	public string scrollCode;
	public string type;
	public int price;
}
public class ToS_SUMMONPETWITHTICKET : ToS_PACKETBASE
{
	public string ticketCode;
}
public class ToS_PICKCHARWITHTICKET : ToS_PACKETBASE
{
	public string ticketCode;
	public string characterCode;
}
public class ToS_ADDPETPERK : ToS_PACKETBASE
{
	public string petId;
	public int ordinal;
}
public class ToS_CHANGEPETPERK : ToS_PACKETBASE
{
	public string petId;
	public int ordinal;
}
/// <summary>
/// Shares petId and ordinal with the add, change and select perk messages. type and price describe
/// the payment, and redo is an int, not a bool.
/// </summary>
public class ToS_GETPETPERKCANDIDATE : ToS_PACKETBASE
{
	public string petId;
	public int ordinal;
	public string type;
	public int price;
	public int redo;
}
public class ToS_SELECTPETPERKCANDIDATE : ToS_PACKETBASE
{
	public string petId;
	public int ordinal;
	public int selectedIndex;
}
public class ToS_EVOLVEPET : ToS_PACKETBASE
{
	public string petId;
}
public class ToS_ENHANCEPET : ToS_PACKETBASE
{
	public string targetPetId;
	public string[] materialPetIds;
}
public class ToS_REMOVENEWPETTAGS : ToS_PACKETBASE
{
	public string[] newPetIds;
}
public class ToS_PETCATALOGUE : ToS_PACKETBASE
{
}
public class ToS_CHARCATALOGUE : ToS_PACKETBASE
{
}
public class ToS_BUYCHARACTERPACK : ToS_PACKETBASE
{
	public string pack_code;
	public string type;
	public int price;
}
public class ToS_SELL_CHARACTER : ToS_PACKETBASE
{
	public string characterIdx;
}
public class ToS_ENCHANTCHARACTER : ToS_PACKETBASE
{
	public string mainCharacterIdx;
	public string[] materialCharacterIdx;
}
public class ToS_COMBINECHARACTER : ToS_PACKETBASE
{
	public string characterIdx1;
	public string characterIdx2;
}
/// <summary>
/// Uses different field names from ToS_PLAYGAME for the same kind of loadout (character, relay,
/// relayPetId1), so code that fills both cannot reuse one set of names.
/// </summary>
public class ToS_EQUIPCHARACTER : ToS_PACKETBASE
{
	public string character;
	public string ride;
	public string pet;
	public string pet2;

	public string relay;
	public string relayRide;
	public string relayPetId1;
	public string relayPetId2;
}
public class ToS_CHECKRUBYPRICE : ToS_PACKETBASE
{
    public string productId;
    public int numberOfRuby;
}
public class ToS_EQUIPACCESSORY : ToS_PACKETBASE
{
	public string characterType;
	public string acceessoryId;
}
public class ToS_ACCESSORYTOPOWDER : ToS_PACKETBASE
{
	public string accessoryIds;
}
public class ToS_BUYCPPRODUCT : ToS_PACKETBASE
{
	public string type;
	public int price;
}
public class ToS_REFRESHDATA : ToS_PACKETBASE
{
}

// Stage packets
public class ToS_STAGE_WEEK_DATAS : ToS_PACKETBASE
{
}
public class ToS_STAGE_DAY_DATAS : ToS_PACKETBASE
{
	public string dowKey;
}

/// <summary>
/// dowKey and stageLevel are strings; useShoeCount is the only numeric field.
/// </summary>
public class ToS_PLAY_STAGE : ToS_PACKETBASE
{
	public string dowKey;
	public string stageLevel;
	public string characterCode;
	public string rideCode;
	public string petId;
	public string petId2;
	public string useItemList;
	public string relayChar;
    public int useShoeCount;
}

/// <summary>
/// Mirrors ToS_FINISHGAME without mode and playMoney, adding dowKey and stageLevel to identify the
/// stage.
/// </summary>
public class ToS_FINISH_STAGE : ToS_PACKETBASE
{
	public string dowKey;
	public string stageLevel;
	public long playScore;
	public int playDistance;
	public int beatCount;
	public string sCode;
	public string relayChar;
	public long optScore;
	public Dictionary<string, string> ext;
	public string playData;
}

public class ToS_STAGE_REWARD : ToS_PACKETBASE
{
	public string dowKey;
}

public class ToS_OPEN_STAGEBOX : ToS_PACKETBASE
{
	public string boxType;
	public int useStagePoint;
}

/// <summary>
/// reqEquip is an int, and partsInfo packs its data into a single string.
/// </summary>
public class ToS_STAGE_SET_OPTS : ToS_PACKETBASE
{
	public int reqEquip;
	public string dowKey;
	public string partsInfo;
}

public class ToS_STAGE_DAY_OPTS : ToS_PACKETBASE
{
	public string dowKey;

}

public class ToS_STAGE_WEEK_OPTS : ToS_PACKETBASE
{
}

public class ToS_MISSION_DATAS : ToS_PACKETBASE
{
}

public class ToS_MISSION_REWARD : ToS_PACKETBASE
{
	public string missionId;
}

public class ToS_ACHIEVEMENT_REWARD : ToS_PACKETBASE
{
	public string achievementId;
	public string achievementData;
}

public class ToS_UNLOCK_FAIRY_STONE : ToS_PACKETBASE
{
	public string targetPetId;
	public string[] materialPetIds;
}

public class ToS_BUY_SPECIALTAB_PRODUCT : ToS_PACKETBASE
{
	public string productId;
}

public class ToS_SELL_RUNESTONE : ToS_PACKETBASE
{
	public string targetRunestoneIds;
}

public class ToS_START_RIDE_EXPERIENCE : ToS_PACKETBASE
{
	public string rideCode;
}
public class ToS_FINISH_RIDE_EXPERIENCE : ToS_PACKETBASE
{
	public string rideCode;
}
public class ToS_CHECK_RIDE_EXPERIENCE : ToS_PACKETBASE
{
}
public class ToS_RIDEUNLOCK_AFTER_EXPR : ToS_PACKETBASE
{
	public string rideCode;
	public string type;
	public int price;
}
public class ToS_EQUIPWEAPON : ToS_PACKETBASE
{
	public string characterType;
	public string weaponId;
}
public class ToS_ADDWEAPONBLESS : ToS_PACKETBASE
{
	public string itemType;
	public string targetId;
	public int ordinal;
}
public class ToS_CHANGEWEAPONBLESS : ToS_PACKETBASE
{
	public string itemType;
	public string targetId;
	public int ordinal;
}
public class ToS_GETWEAPONBLESSCANDIDATE : ToS_PACKETBASE
{
	public string itemType;
	public string targetId;
	public int ordinal;
	public string priceType;
	public int price;
	public int redo;
}
public class ToS_SELECTWEAPONBLESSCANDIDATE : ToS_PACKETBASE
{
	public string itemType;
	public string targetId;
	public int ordinal;
	public int selectedIndex;
}
public class ToS_ENCHANTWEAPON : ToS_PACKETBASE
{
	public string targetWeaponId;
	public string materialWeaponId;
}
public class ToS_SELL_WEAPON : ToS_PACKETBASE
{
	public string targetWeaponIds;
}
public class ToS_BUY_CPSTORE : ToS_PACKETBASE
{
	public string type;
	public int price;
}
/// <summary>
/// notifyYn, atNightYn and adMsgYn are strings rather than bools, so their values are whatever text
/// the sender assigns.
/// </summary>
public class ToS_SET_NOTIMSG : ToS_PACKETBASE
{
    public string notifyYn;
    public string atNightYn;
    public string adMsgYn;
}
public class ToS_EXTRACT_SKILL_CARD : ToS_PACKETBASE
{
	public string targetId;
}
public class ToS_ASSIGN_CHAR_SKILL : ToS_PACKETBASE
{
	public string targetCharId;
	public string materialCardId;
	public int slotNum;
}
public class ToS_COMBINE_SKILL_CARD : ToS_PACKETBASE
{
	public string targetCardId1;
	public string targetCardId2;
}
/// <summary>
/// type and isFree are ints. reqType and reqPrice follow the same req-prefixed payment pair used by
/// the inventory and finish-store messages below.
/// </summary>
public class ToS_BUY_EXP_BOOST : ToS_PACKETBASE
{
	public int type;
	public int isFree;
	public string reqType;
	public int reqPrice;
}

// 추가 캐릭터 보관함
public class ToS_EXTEND_CHAR_INVEN : ToS_PACKETBASE
{
	/// <summary>
	/// reqSize is an int count; reqType and reqPrice describe how the extension is paid for.
	/// </summary>
	public int reqSize;
    public string reqType;
    public int reqPrice;
}

// 추가 펫 보관함
public class ToS_EXTEND_PET_INVEN : ToS_PACKETBASE
{
    public int reqSize;
    public string reqType;
    public int reqPrice;
}

// 피니쉬 전용 아이템 구매
public class ToS_BUY_FINISH_STORE : ToS_PACKETBASE
{
	public string productId;
	public string reqType;
	public int reqPrice;
}

// 펫 슬롯에 펫 장착
public class ToS_EQUIP_PET : ToS_PACKETBASE
{
	public string slot;
	public string petId;
}

// 연동 멀티선물
public class ToS_MULTI_WAKEUP : ToS_PACKETBASE
{
	public string friendIds;
}
public class ToS_MULTI_INVITE : ToS_PACKETBASE
{
	public string friendIds;
}

// 캐릭터 잠금
public class ToS_LOCK_CHARACTER : ToS_PACKETBASE
{
	public string targetCharId;
	public string setLock;
}


public class ToS_CHAMP_TOP100 : ToS_PACKETBASE
{
}

/// <summary>
/// The loadout here is characterCode, weaponCode and accCode, with no ride or pet fields, and
/// useItemList is one string.
/// </summary>
public class ToS_PLAY_TEAMBATTLE : ToS_PACKETBASE
{
	public string teamId;
	public string bossId;
	public string bossType;
	public string characterCode;
	public string weaponCode;
	public string accCode;
	public string useItemList;

}
