/*
 * Plain data holders for the game. Shop keeps static price tables, sale and event flags and
 * product info, shared process-wide. GameUser holds one player's profile, scores, option lists and
 * owned characters, rides and pets. PlayResult keeps static values for the latest play, which
 * clearData resets. StageDayInfo picks the effective level from a user override or the stored
 * level. The stage and reward classes and SpecialProductInfo are field-only records, and GUIDebug
 * forwards log calls to Unity's Debug.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

namespace lormevex
{
	/// <summary>
	/// Every member is static, so one set of prices and flags exists per process. Collections start
	/// empty, not null, but petList, finishProduct and the StartPackInfo fields stay null until
	/// assigned, so readers must check them first.
	/// </summary>
	public class Shop
	{
		public static List<ItemPrice> lifePriceList = new List<ItemPrice>();		
		public static List<ItemPrice> itemPriceList = new List<ItemPrice>();		
		public static List<ItemPrice> itemStagePriceList = new List<ItemPrice>();
		public static List<ItemPrice> itemPremiumPriceList = new List<ItemPrice>();
		public static string[] petList;
		public static List<ItemPrice> pItemPriceList = new List<ItemPrice>();		
		/// <summary>
		/// The dictionaries are read by string key. The plain indexer throws KeyNotFoundException
		/// for an absent key, and TryGetValue avoids that.
		/// </summary>
		public static Dictionary<string, ItemPrice> luckyPriceList = new Dictionary<string, ItemPrice>();

		public static Dictionary<string, P_RuneStonePack> cpshopPriceList = new Dictionary<string, P_RuneStonePack>();
		public static Dictionary<string, P_RuneStonePack> boostPriceList = new Dictionary<string, P_RuneStonePack>();

		public static List<ItemPrice> moneyPriceList = new List<ItemPrice>();		
		public static List<ItemPrice> goldPriceList = new List<ItemPrice>();		

		public static Dictionary<string, P_CharPack> characterPackPrice = new Dictionary<string, P_CharPack>();
		public static Dictionary<string, int> characterSellPrice = new Dictionary<string, int>();
        public static Dictionary<string, int> characterEnchantPrice = new Dictionary<string, int>();

		/// <summary>
		/// The four combine prices, one per letter grade, start at 0, which is the int default,
		/// until set.
		/// </summary>
		public static int combinePriceD;
		public static int combinePriceC;
		public static int combinePriceB;
		public static int combinePriceA;
		public static Dictionary<string, P_SummonPack> petPriceList = new Dictionary<string, P_SummonPack>();

		public static Dictionary<string, ItemPrice> ridePriceList = new Dictionary<string, ItemPrice>();
		public static Dictionary<string, ItemPrice> rideEvPriceList1 = new Dictionary<string, ItemPrice>();
        public static int sGradeRidePrice_money;
        public static int sGradeRidePrice_gold;
        public static int bGradeRidePrice_money;
        public static int bGradeRidePrice_gold;
        public static string sGradeRidePrice_description;
        public static string bGradeRidePrice_description;

		public static Dictionary<string, PetAbillity> petAbillities = new Dictionary<string, PetAbillity>();

		/// <summary>
		/// All sale flags start false, so no sale state is active until something sets one.
		/// </summary>
		public static bool saleAll = false;
		public static bool saleChar = false;
		public static bool salePet = false;
		public static bool saleRune = false;
		public static bool saleGold = false;
		public static bool salePetMagicChange = false;
		public static bool saleRide = false;
		public static bool saleShoes = false;
		public static bool saleMoney = false;
		public static bool saleBlessChagne = false;
		public static bool saleCharInven = false;
		public static bool salePetInven = false;

		/// <summary>
		/// The event flags likewise default to false.
		/// </summary>
		public static bool eventAll = false;
		public static bool eventChar = false;
		public static bool eventRelic = false;		
		public static bool eventPerk = false;

		public static int changePerkPriceRuby1 = 0;
		public static int changePerkPriceRuby2 = 0;
		public static int changePerkPriceMagicPowder1 = 0;
		public static int changePerkPriceMagicPowder2 = 0;
		
		public static int petPrmPrice = 0;
		public static int petPrm10Price = 0;
		public static int petBestPrice = 0;
		public static int petSpecialPrice = 0;
		public static int petPriceBest = 0;
		public static int petSlotPrice = 0;
		public static string shopBannerURL;
		public static string petBannerURL;
		public static P_FinishProduct finishProduct;
		/// <summary>
		/// Each key maps to a list of ItemPrice entries, not a single price, so a lookup yields a
		/// set of tiers to choose from.
		/// </summary>
		public static Dictionary<string, List<ItemPrice>> levelupPriceList = new Dictionary<string, List<ItemPrice>>();
		public static Dictionary<string, List<ItemPrice>> exLevelUpPriceList = new Dictionary<string, List<ItemPrice>>();
		public static Dictionary<string, List<ItemPrice>> exGoldLevelUpPriceList = new Dictionary<string, List<ItemPrice>>();
		public static Dictionary<string, string> levelUpItemPrice = new Dictionary<string, string>();
		public static Dictionary<string, P_RuneStonePack> runeStonePriceList = new Dictionary<string, P_RuneStonePack>();
		public static Dictionary<string, int> runestoneSellPrice = new Dictionary<string, int>();
		public static Dictionary<string, int> accessoryToPowderList = new Dictionary<string, int>();
		public static Dictionary<string, string> runeStoneRideGrade = new Dictionary<string, string>();
		public static int runestonePriceNormal = 0;
		public static int runestonePricePremium = 0;
		public static string startProductURL = string.Empty;
		public static string cashProduct2URL = string.Empty;
		public static string cashProduct2SlotURL = string.Empty;
		public static Dictionary<string, string> AdventureLoadingInfoURL = new Dictionary<string, string>();
		public static Dictionary<string, string> RuneStoneFineRewardInfoUrl = new Dictionary<string, string>();
		public static Dictionary<string, string> gameGuideImgInfo = new Dictionary<string, string>();

		public static StartPackInfo startPackA;
		public static StartPackInfo startPackB;

		public static StartPackInfo cashProduct1;
		public static StartPackInfo cashProduct2;
		public static StartPackInfo cashProduct3;
		public static StartPackInfo cashProduct4;
		
		public static StartPackInfo startProduct1;
		public static StartPackInfo startProduct2;
		public static StartPackInfo startProduct3;

		public static StartPackInfo cashProductNew_1;
		public static StartPackInfo cashProductNew_2;
		public static StartPackInfo cashProductNew_3;

		public static List<SpecialProductInfo> cashSpecialProduct = new List<SpecialProductInfo>();

		public static int startPackLimTime = 0;

		/// <summary>
		/// This is a two-level lookup with an outer string key and an inner string key, giving an
		/// int. Both lookups must succeed to reach a price.
		/// </summary>
		public static Dictionary<string, Dictionary<string, int>> magicweaponSellPrice = new Dictionary<string, Dictionary<string, int>>();
		public static Dictionary<string, int> magicweaponEnchantPrice = new Dictionary<string, int>();

		public static int changeBlessPriceRuby1 = 0;
		public static int changeBlessPriceRuby2 = 0;
		public static int changeBlessPriceMagicPowder1 = 0;
		public static int changeBlessPriceMagicPowder2 = 0;

		public static int luckyEnergy = 0;
		public static int luckyEnergyMax = 0;

		public static bool isFinishProduct = false;
	}


    public class PetAbillity
    {
        public string code;
        public int totalSec;
        public string product;
        public string productValue;
    }

	/// <summary>
	/// The numeric prices default to 0. The string fields, including cash and dc, default to the
	/// empty string rather than null, so string comparisons on an unset entry do not hit null.
	/// </summary>
	public class ItemPrice
	{
		public string name = string.Empty;		
		public int amount;
		public int gold;
		public int money;
        public int cp;
        public int op;
		public string cash = string.Empty;
		public string dc = string.Empty;
        public string icon = string.Empty;
        public string gift = string.Empty;
        public string realcode = string.Empty;
	}

	/// <summary>
	/// Only items is created up front. characterData, rideData, petData, extData and all the option
	/// lists start null and need null checks before use.
	/// </summary>
	public class GameUser
	{
		
		public string userID;
		public string image_url;
		public string nickname;
		public string f_Nick;

		public string stageModeOptions = string.Empty;
		public string stageDow8ModeOptions = string.Empty;
		public string clansModeOptions = string.Empty;

		public string wrClass;
		
		public int rankPointLevel;
		public long stageModeScore;
		public long stageDow8ModeScore;
		public long clansModeScore;
		
		public long bestScore;
		public int bestDistance;
		public string bestOptions;
		public List<string> bestOptionsList;
		
		public long weekScore;
		public string weekOptions;
		public List<string> weekOptionsList;
		
		public long myLastWeekScore;
		public string myLastWeekOpts;
		public List<string> myLastWeekOptsList;
		
		public int weekDistance;
		public int myLastWeekDistance;
		
		public bool isBlockMessage;
		public bool isKakaoBlock;
		public bool isInvited;
		public int nextMessage;
		public int nextMultiMessage;

		/// <summary>
		/// Both dates are set to the local DateTime.Now when the object is built, so a fresh user's
		/// next-message time is already in the past when compared with the current time.
		/// </summary>
		public DateTime nextMessageDate = DateTime.Now;
		public DateTime nextMultiMessageDate = DateTime.Now;
		
		public Dictionary<string, P_Character> characterData;
		public Dictionary<string, P_Ride> rideData;
		public Dictionary<string, P_PetEx> petData;

		public Dictionary<string, int> items = new Dictionary<string, int>();

		public Dictionary<string, string> extData;
		public List<string> stageDow8OptionsList;

		public List<string> stageOptionsList;

		public List<string> clansOptionsList;

		public int rank;
		
		public string skin;
	}

	/// <summary>
	/// The fields are static, so results from one play stay visible to every reader until clearData
	/// runs.
	/// </summary>
	public class PlayResult
	{
		public static int LEVELBONUS;
		public static int NEXTLVBONUS = 0;
		public static int BONUSSCORE;
		public static int FINALSCORE;

		public static bool LEVELUP;
		public static int LVUPGOLD;
		public static int LVUPMONEY;

		public static int NEWHIGHSCORE;
		public static int NEWRECENTSCORE;

		public static bool REFRESHWEEKRECORD;

		/// <summary>
		/// Resets all ten static fields declared above to 0 or false. If a field is added to the
		/// class, it must be reset here too, or it will carry over into the next play.
		/// </summary>
		public static void clearData()
		{
			NEXTLVBONUS = 0;
			LEVELBONUS = 0;
			BONUSSCORE = 0;
			FINALSCORE = 0;
			
			LEVELUP = false;
			LVUPGOLD = 0;
			LVUPMONEY = 0;
			
			NEWHIGHSCORE = 0;
			NEWRECENTSCORE = 0;
			
			REFRESHWEEKRECORD = false;
		}
	}

	public class StageDayInfo
	{
		public long score;
		public string opts;
		public int rank;
		public string rate;
		public string status; // normal noGift rest finish
		public bool cast;
		
		public int lvMax;
		public int level;
		public int totalCount;
        /// <summary>
        /// -1 means no user override. The currentLevel property treats any value above -1,
        /// including 0, as a chosen level.
        /// </summary>
        public int userSetLevel = -1;
		
		public List<int> scoreBounds; //스테이지별로 다름
		public List<int> levelShoesCounts; // 트로피 스테이지 별로 다름
		
		public bool today;
		
		/// <summary>
		/// When unset, these DateTime fields hold DateTime.MinValue, not null.
		/// </summary>
		public DateTime   finish_sec; //status rest 일 때만 있다.
		public DateTime   nextday_sec;

        /// <summary>
        /// Returns userSetLevel when it is at least 0, otherwise level. For example, userSetLevel 3
        /// with level 7 yields 3, and userSetLevel -1 with level 7 yields 7.
        /// </summary>
        public int currentLevel
        {
            get
            {
                if (userSetLevel > -1)
                {
                    return userSetLevel;
                }
                else
                {
                    return level;
                }
            }
        }
	}

	public class StageLevelInfo
	{
		
		public int shoes; // 필수 트로피(소울) 
		public int scoreBonus; // 보너스 스코어
		public int distance; // 거리
		
		public int stagePoint;// 1회 처리당 스테이지 포인트
		
		public int goldGoal;
		public int goldFail;
	}
	
	public class StageRewardRankInfo
	{
		public int rate;
		public string boxType;
		public int boxCnt;
	}
	
	public class StageRewardResult
	{
		public long score;
		public int rank;
		public int tier;
		public string boxType;
		public int boxCount;
	}

	/// <summary>
	/// Each method passes its argument straight to the matching UnityEngine.Debug call. Being
	/// internal, the class is reachable only within its own assembly.
	/// </summary>
	internal class GUIDebug : MonoBehaviour
	{
		
		public static string msg = "===log===\n";
		
		public static void Log (object obj)
		{
			Debug.Log(obj);
		}
		
		public static void LogError(object obj)
		{
			Debug.LogError(obj);
		}

		public static void LogWarning(object obj)
		{
			Debug.LogWarning(obj);
		}
	}
	/// <summary>
	/// priceCount is a float, unlike the int prices in ItemPrice, so it can hold fractional
	/// amounts. leftCount and maxCount are independent ints with no check tying one to the other.
	/// </summary>
	public class SpecialProductInfo
	{
		public string productId;
		public string priceType;
		public float priceCount;
		public string title;
		public string url;
		public int leftCount;
		public int maxCount;
		/// <summary>
		/// An unset dueDate holds DateTime.MinValue.
		/// </summary>
		public DateTime dueDate;
	}
}
