/*
 * Process-wide static store of player and game state: currencies, timers, equipment, events,
 * friends and rankings, which other code fills and reads. Each timer keeps a seconds value plus
 * the DateTime it was stored, and its getter subtracts the elapsed whole seconds to count down.
 * The sorted friend lists are cached until clearFriendList drops them, so friendDic or
 * appFriendDic changes need a clear afterwards. The ranking getters copy dictionary values into
 * fresh lists and sort them by a score field, highest first, and some of them add the local user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace lormevex
{
	public class GAME_DATA
	{
		public static bool isGuestMode;

		public static List<P_Message> notifyMsgList = new List<P_Message>();

		public static bool isAgreed;

		public static bool isBest;

		public static bool isStageMaxLevelUp;

		public static bool isFinishStageToday;

		public static int stageGotGold;

		public static int stageGotSP;

		public static int stageGotBonusSP;

		public static string eventId = string.Empty;

		public static int eventMode;

		public static string couponURL = string.Empty;

		public static P_Advertisement advertisement;

		public static string eventMsg = string.Empty;

		public static string playcheck = string.Empty;

		public static string todayTip = string.Empty;

		public static List<string> todayTips = new List<string>();

		public static int premiumHeartN;

		public static int kakaoMsgN;

		public static string resetRecordMsg = string.Empty;

		public static string wrResetRecordMsg = string.Empty;

		public static string invitePopupText = string.Empty;

		public static string inviteFriendText = string.Empty;

		public static string inviteNoticeText = string.Empty;

		public static int inviteRewardType;

		public static int life;

		/// <summary>
		/// getLifeTick counts this down from lifeTimeRefreshDate, so both should be set together. A
		/// negative value makes getLifeTick return 99999.
		/// </summary>
		public static int lifeTime;

		/// <summary>
		/// Starts at the time the class is first initialized, so a countdown read before a real
		/// refresh is measured from then.
		/// </summary>
		public static DateTime lifeTimeRefreshDate = DateTime.Now;

		public static int startExp;

		public static int exp;

		public static int endExp;

		public static int money;

		public static int gold;

		public static int magicPowder;

		public static int levelBonus;

		public static int rankUpMoney;

		public static int rankUpGold;

		public static int rankUpLife;

		public static int stagePoint;

		public static int clansFreeTicket;

		public static int clansPaidTicket;

		public static int clansMaxPaidTicket;

		public static bool isAvailableTodayMission;

		public static int rewardBoxCount;

		public static string[] noticeMsg;

		public static List<P_RewardType> adventureResult = new List<P_RewardType>();

		public static Dictionary<string, Dictionary<string, string>> eventDatas = new Dictionary<string, Dictionary<string, string>>();

		public static Dictionary<string, string> inviteRecommandDatas;

		public static int goldEventRate;

		public static string goldEventRateStr = string.Empty;

		public static DateTime goldEventBegin;

		public static DateTime goldEventEnd;

		public static int spEventRate;

		public static string spEventMSG = string.Empty;

		public static DateTime spEventBegin;

		public static DateTime spEventEnd;

		public static Dictionary<string, int> runeStoneBook = new Dictionary<string, int>();

		public static Dictionary<string, RuneStoneZoneData> runeStoneZones = new Dictionary<string, RuneStoneZoneData>();

		public static Dictionary<string, string> equippedRunes = new Dictionary<string, string>();

		public static Dictionary<string, P_AccessoryData> accessoryDatas = new Dictionary<string, P_AccessoryData>();

		public static Dictionary<string, int> accessoryBook = new Dictionary<string, int>();

		public static Dictionary<string, string> equippedAccessorys = new Dictionary<string, string>();

		public static Dictionary<string, P_WeaponData> magicDatas = new Dictionary<string, P_WeaponData>();

		public static Dictionary<string, string> magicBook = new Dictionary<string, string>();

		public static Dictionary<string, string> equippedMagics = new Dictionary<string, string>();

		public static Dictionary<string, P_WeaponData> ancientDatas = new Dictionary<string, P_WeaponData>();

		public static Dictionary<string, string> ancientBook = new Dictionary<string, string>();

		public static Dictionary<string, string> equippedAncients = new Dictionary<string, string>();

		public static Dictionary<string, P_FossilData> fossilDatas = new Dictionary<string, P_FossilData>();

		public static Dictionary<string, string> fossilBook = new Dictionary<string, string>();

		public static List<string> relicNewList = new List<string>();

		public static P_PromotionPopup promotionPopup;

		public static P_ActionPopup actionPopup;

		public static string relicBuyType;

		public static string relicGetType;

		public static string relicGetId;

		public static string hybridResultCode;

		public static string boughtSGradeRideCode;

		public static string boughtBGradeRideCode;

		public static Dictionary<string, P_RuneStoneData> runeStoneDatas;

		public static Dictionary<string, P_PetEx> petDatas;

		public static string[] petCatalogue;

		public static Dictionary<string, int> charBookDatas;

		public static P_TeamBattleData clansData;

		public static long tbScore;

		public static string tbLastOpts;

		public static string tbTwBossType;

		public static int tbLeftTime;

		public static DateTime ClansLeftTime;

		public static string openedMissionBoxLevel;

		public static Dictionary<string, Dictionary<string, string>> stageSettingDatas = new Dictionary<string, Dictionary<string, string>>();

		public static int clansBoss;

		public static Dictionary<string, string> clansSettingDatas = new Dictionary<string, string>();

		public static Dictionary<string, Dictionary<string, string>> clansAllSettingDatas = new Dictionary<string, Dictionary<string, string>>();

		public static Dictionary<string, string> clansReward = new Dictionary<string, string>();

		public static List<string> listSkin = new List<string>();

		public static string currentSkin = string.Empty;

		public static int decomposeAccessoryToPowder;

		public static List<string> rewardedItems = new List<string>();

		public static List<int> rewardedCounts = new List<int>();

		/// <summary>
		/// Added to the weekly and last-week friend rankings alongside the appFriendDic entries.
		/// </summary>
		public static GameUser localUser = new GameUser();

		/// <summary>
		/// Counterpart used by the group rankings: getGroupRanking and getFriendLastRankingWr add
		/// it to the groupDic and groupLastWeekDic entries.
		/// </summary>
		public static GameUser localUserWr = new GameUser();

		public static int friendPoint;

		public static int friendLeftTodayPoint;

		public static Sint totalPetSlot = 1;

		public static List<string> sendedGiftIdList = new List<string>();

		public static string productId = string.Empty;

		public static string outBillingURL = string.Empty;

		public static string valvotoGUID = string.Empty;

		public static string[] shopOrders_char = new string[0];

		public static string[] shopOrders_vehicle = new string[0];

		public static Dictionary<string, string> cs1stRuby = new Dictionary<string, string>();

		public static List<string> cpMarketDatas = new List<string>();

		public static Dictionary<string, ToC_DETAILFRIENDDATA> classicFriendDatas = new Dictionary<string, ToC_DETAILFRIENDDATA>();

		public static Dictionary<string, ToC_DETAILFRIENDDATA> champFriendDatas = new Dictionary<string, ToC_DETAILFRIENDDATA>();

		public static Dictionary<string, ToC_DETAILFRIENDDATA> stageFriendDatas = new Dictionary<string, ToC_DETAILFRIENDDATA>();

		public static Dictionary<string, ToC_DETAILFRIENDDATA> clansFriendDatas = new Dictionary<string, ToC_DETAILFRIENDDATA>();

		public static Dictionary<string, ToC_DETAILFRIENDDATA> stageDow8FriendDatas = new Dictionary<string, ToC_DETAILFRIENDDATA>();

		/// <summary>
		/// Fixed at ten slots, all zero until filled.
		/// </summary>
		public static int[] runeStoneExpGuids = new int[10];

		public static Dictionary<string, float> runeStoneExpDownRates = new Dictionary<string, float>();

		public static Dictionary<string, int[]> petLevelDatas = new Dictionary<string, int[]>();

		public static Dictionary<string, int[]> charLevelDatas = new Dictionary<string, int[]>();

		public static float PetExpTransferRate = 0.6f;

		public static float CharExpTransferRate = 0.6f;

		public static string titleTextRuneStone = string.Empty;

		public static string titleTextHybridization = string.Empty;

		public static bool isThanksGivingMonster;

		public static string recommendationPopupText;

		public static string recommendationPopupURL = string.Empty;

		public static string policyURL;

		public static bool isNewday;

		/// <summary>
		/// Six slots, none of them null from the start.
		/// </summary>
		public static string[] runeStoneUnlockDatas = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };

		public static int useExpBoost;

		public static DateTime timeExpboostSTD;

		public static DateTime timeExpboostADV;

		public static int changed_Life;

		public static int changed_Exp;

		public static int changed_Money;

		public static int changed_Gold;

		public static int changed_CP;

		public static int changed_SP;

		public static string itemData = string.Empty;

		public static int msgCount;

		public static string rcmClientVer = string.Empty;

		public static string rcmClientMsg = string.Empty;

		public static string usingItems = string.Empty;

		public static string GAME_NOTICE = string.Empty;

		/// <summary>
		/// This and wrResetLeftTime both count down from the single resetLeftDate. Moving that date
		/// to now without also storing the other seconds value skews the other timer.
		/// </summary>
		public static int resetLeftTime;

		public static int wrResetLeftTime;

		public static DateTime resetLeftDate = DateTime.Now;

		public static int worldPoint;

		public static string worldGroup = "D";

		/// <summary>
		/// getUser searches this before friendDic. It is also the only source for
		/// getLifeTick(string), the friend rankings and getSortedAppFriendList.
		/// </summary>
		public static Dictionary<string, GameUser> appFriendDic = new Dictionary<string, GameUser>();

		public static Dictionary<string, GameUser> friendDic = new Dictionary<string, GameUser>();

		public static Dictionary<string, GameUser> groupDic = new Dictionary<string, GameUser>();

		public static Dictionary<string, GameUser> groupLastWeekDic = new Dictionary<string, GameUser>();

		public static Dictionary<string, GameUser> top100Dic = new Dictionary<string, GameUser>();

		public static Dictionary<string, GameUser> clansTop10Dic = new Dictionary<string, GameUser>();

		public static Dictionary<string, string> gameOptions = new Dictionary<string, string>();

		public static Dictionary<string, int> EventDatas = new Dictionary<string, int>();

		public static List<MsgData> messageList = new List<MsgData>();

		public static List<string> dtrp = new List<string>();

		public static Dictionary<string, bool> noScoreEventFriendList = new Dictionary<string, bool>();

		public static Dictionary<string, P_Mission> missionDatas_ = new Dictionary<string, P_Mission>();

		public static Dictionary<string, string> achievementDatas = new Dictionary<string, string>();

		/// <summary>
		/// Starts at int.MaxValue, as do the weekly and monthly fields below, until a real value is
		/// stored.
		/// </summary>
		public static int missionLeftTimeOfDaily = int.MaxValue;

		public static int missionLeftTimeOfWeekly = int.MaxValue;

		public static int missionLeftTimeOfMonthly = int.MaxValue;

		public static bool blockMsg;

		public static string cyronexAppURL = string.Empty;

		public static string summonHelpURL = string.Empty;

		public static string wrInfoURL = string.Empty;

		public static string tryCode = string.Empty;

		public static int invitedCount;

		public static Dictionary<string, int> invitedReward = new Dictionary<string, int>();

		public static Dictionary<string, StageDayInfo> stageDayDatas = new Dictionary<string, StageDayInfo>();

		public static Dictionary<string, int> stageRewardPoint = new Dictionary<string, int>();

		public static Dictionary<string, int> stageWeekBoxPoint = new Dictionary<string, int>();

		public static List<long> stageScoreBND = new List<long>();

		public static List<StageLevelInfo> stageLevelInfo = new List<StageLevelInfo>();

		public static List<StageRewardRankInfo> stageRewardRankInfo = new List<StageRewardRankInfo>();

		public static string stageDowKey = string.Empty;

		public static int stageLevel;

		public static bool stageAlignTime;

		public static DateTime stageMainFinishTime = DateTime.Now;

		public static DateTime stageFinishTime;

		public static DateTime stageNextdataTime;

		public static int stageNextTimeInt = -1;

		public static int stageFinishTimeInt = -1;

		public static int stagePlayCharBonus;

		public static StageRewardResult stageRewardResult = new StageRewardResult();

		public static int rideExperienceMax = 3;

		public static string limitedCharList = string.Empty;

		public static int wrRewardPoint;

		public static string wrMyLastWeekClass = string.Empty;

		public static Dictionary<string, int> notAnymore = new Dictionary<string, int>();

		public static string notToday = string.Empty;

		public static Dictionary<string, int> etcOption = new Dictionary<string, int>();

		public static Dictionary<string, string> statDatas;

		public static P_Best s2Best;

		public static P_Best s3Best;

		public static Dictionary<string, long> s2statDatas;

		public static Dictionary<string, long> s3statDatas;

		public static Dictionary<string, string> lastOptions;

		public static string lastLevelUpCode;

		public static string lastEvolCode;

		public static string unsealPetId;

		public static string eventButton;

		public static Dictionary<string, string> initOptions;

		public static string cpMarket_imgURL;

		public static string cpMarket_info;

		public static string cpMarket_title;

		public static int cpMarket_myCP;

		public static int cpMarket_needCP;

		public static int cpMarket_openedIndex;

		public static string[] cpMarket_openedProductList;

		public static P_ActionPopup[] cpMarket_popups;

		public static int powerStoneExp;

		public static int superStoneExp;

		public static int runeStoneCashSec;

		public static int runeStoneCompelableSec;

		public static int hybridCashSec;

		public static int hybridCompelableSec;

		public static bool[] newIcons;

		public static string[] candidatePerkCodeList;

		public static string[] candidateBlessCodeList;

		public static COMM.BLESSTYPE blessType;

		public static P_ChangeBless changeBless;

		public static string notifyYn;

		public static string atNightYn;

		public static string adMsgYn;

		public static string skillCompleteKey;

		public static P_ExpBoost expBoost;

		public static P_CharInvenData charInvenData;

		public static P_CharInvenData petInvenData;

		public static Dictionary<string, int> petTicket;

		public static Dictionary<string, int> charTicket;

		public static string[] playOptions;

		public static string gameNotice;

		public static P_PlayGameAdv[] advList;

		public static bool isChangedData;

		public static P_PromotionPopup specialProduct;

		public static string luckyPotion;

		/// <summary>
		/// Lazy caches built by getSortedFriendList and getSortedAppFriendList and dropped by
		/// clearFriendList. Null means not built yet.
		/// </summary>
		private static List<GameUser> sortedFriendList;

		private static List<GameUser> sortedAppFriendList;

		public static Dictionary<string, P_Message> systemAlertList;

		public static Dictionary<string, int> combinePetPoints;

		public static Dictionary<string, string> textDatas;

		public static Dictionary<string, string> rankPointDatas;

		public static P_ChangePerk changePerk;

		public static int playMoneyMax;

		public static int petTrialCount;

		public static string eventMonthCharDay;

		public static string eventMonthCharCode;

		public static string rideExperienceCode;

		public static int rideExperience;

		public static bool bRefeshGeneralAchievements;

		public static string wrMyClassForecast;

		/// <summary>
		/// Returns 0 unless eventMode is nonzero and EVENTCODE.checkEventStr accepts eventId. When
		/// eventMode is 0, the check is skipped.
		/// </summary>
		public static int getEventMode()
		{
			if (eventMode == 0 || !EVENTCODE.checkEventStr(eventId))
			{
				return 0;
			}
			return eventMode;
		}

		/// <summary>
		/// Resets only the six changed_ counters. Other fields, itemData included, keep their
		/// values.
		/// </summary>
		public static void initChangedData()
		{
			changed_Exp = 0;
			changed_Life = 0;
			changed_Gold = 0;
			changed_Money = 0;
			changed_CP = 0;
			changed_SP = 0;
		}

		/// <summary>
		/// Throws KeyNotFoundException when stageDowKey has no entry in stageDayDatas.
		/// </summary>
		public static StageDayInfo currentStageInfo
		{
			get
			{
				return stageDayDatas[stageDowKey];
			}
		}

		/// <summary>
		/// appFriendDic wins when a uid is in both dictionaries. An unknown uid logs an error and
		/// returns null, so callers must check for null.
		/// </summary>
		public static GameUser getUser(string uid)
		{
			if (appFriendDic.ContainsKey(uid))
			{
				return appFriendDic[uid];
			}
			if (friendDic.ContainsKey(uid))
			{
				return friendDic[uid];
			}
			Debug.LogError(uid + " is not your friend");
			return null;
		}

		/// <summary>
		/// Seconds left on the life timer: lifeTime minus whole seconds since lifeTimeRefreshDate.
		/// For example, 300 read 120.7 seconds ago gives 300 - 120 = 180. The result is not clamped
		/// and goes below zero once the time has passed.
		/// </summary>
		public static int getLifeTick()
		{
			if (lifeTime < 0)
			{
				return 99999;
			}
			TimeSpan timeSpan = DateTime.Now - GAME_DATA.lifeTimeRefreshDate;
			return lifeTime - (int)timeSpan.TotalSeconds;
		}

		/// <summary>
		/// Counts a friend's nextMessage down from nextMessageDate in the same way, searching only
		/// appFriendDic. An unknown ID logs and returns -1, while a nextMessage of zero or less
		/// returns 0, so callers can tell the two cases apart.
		/// </summary>
		public static int getLifeTick(string userID)
		{
			if (!appFriendDic.ContainsKey(userID))
			{
				Debug.LogError("Unkown userID " + userID);
				return -1;
			}
			GameUser gameUser = appFriendDic[userID];
			if (gameUser.nextMessage <= 0)
			{
				return 0;
			}
			int result = gameUser.nextMessage;
			TimeSpan timeSpan = DateTime.Now - gameUser.nextMessageDate;
			// The cast truncates fractional seconds, so 9.9 seconds elapsed subtracts 9.
			result -= (int)timeSpan.TotalSeconds;
			return result;
		}

		/// <summary>
		/// Not clamped: resetLeftTime 3600 read 4000 seconds ago gives -400.
		/// </summary>
		public static int getResetLeftTime()
		{
			TimeSpan timeSpan = DateTime.Now - resetLeftDate;
			return resetLeftTime - (int)timeSpan.TotalSeconds;
		}

		/// <summary>
		/// Same countdown for wrResetLeftTime, measured from the shared resetLeftDate.
		/// </summary>
		public static int getWrResetLeftTime()
		{
			TimeSpan timeSpan = DateTime.Now - resetLeftDate;
			return wrResetLeftTime - (int)timeSpan.TotalSeconds;
		}

		/// <summary>
		/// Only drops the caches. The next call to either sorted getter rebuilds from the current
		/// dictionaries.
		/// </summary>
		public static void clearFriendList()
		{
			GAME_DATA.sortedFriendList = null;
			GAME_DATA.sortedAppFriendList = null;
		}

		/// <summary>
		/// Returns the cached instance itself, so a caller that changes it also changes what later
		/// calls receive.
		/// </summary>
		public static List<GameUser> getSortedAppFriendList()
		{
			if (GAME_DATA.sortedAppFriendList != null)
			{
				return GAME_DATA.sortedAppFriendList;
			}
			if (appFriendDic.Count <= 0)
			{
				// The empty list is cached too, so friends added later stay hidden until
				// clearFriendList runs.
				GAME_DATA.sortedAppFriendList = new List<GameUser>();
				return GAME_DATA.sortedAppFriendList;
			}
			List<GameUser> list = appFriendDic.Values.ToList();
			List<GameUser> list2 = new List<GameUser>();
			List<GameUser> list3 = new List<GameUser>();
			// Nicknames whose first character is below U+3030, such as Latin letters and digits,
			// go to list3. Empty nicknames and those starting at U+3030 or above, such as Hangul,
			// go to list2. A null f_Nick throws here.
			foreach (GameUser item in list)
			{
				if (item.f_Nick.Length > 0 && item.f_Nick[0] < '\u3030')
				{
					list3.Add(item);
				}
				else
				{
					list2.Add(item);
				}
			}
			// Each group is ordered with string.CompareTo, which compares using the current
			// culture.
			list2.Sort(delegate(GameUser g0, GameUser g1)
			{
				return g0.f_Nick.CompareTo(g1.f_Nick);
			});
			list3.Sort(delegate(GameUser g0, GameUser g1)
			{
				return g0.f_Nick.CompareTo(g1.f_Nick);
			});
			// list2 goes first, so a nickname starting with a Hangul syllable comes before one
			// starting with a Latin letter.
			GAME_DATA.sortedAppFriendList = new List<GameUser>();
			GAME_DATA.sortedAppFriendList.AddRange(list2);
			GAME_DATA.sortedAppFriendList.AddRange(list3);
			return GAME_DATA.sortedAppFriendList;
		}

		/// <summary>
		/// Adds the key or overwrites its value, where a plain Add would throw on a duplicate. Does
		/// nothing if gameOptions is null.
		/// </summary>
		public static void SetGameOptions(string key, string data)
		{
			if (GAME_DATA.gameOptions != null)
			{
				if (GAME_DATA.gameOptions.ContainsKey(key))
				{
					GAME_DATA.gameOptions[key] = data;
				}
				else
				{
					GAME_DATA.gameOptions.Add(key, data);
				}
			}
		}

		/// <summary>
		/// Same grouping, ordering and caching as getSortedAppFriendList, applied to friendDic with
		/// its own cache field.
		/// </summary>
		public static List<GameUser> getSortedFriendList()
		{
			if (GAME_DATA.sortedFriendList != null)
			{
				return GAME_DATA.sortedFriendList;
			}
			if (friendDic.Count <= 0)
			{
				GAME_DATA.sortedFriendList = new List<GameUser>();
				return GAME_DATA.sortedFriendList;
			}
			List<GameUser> list = friendDic.Values.ToList();
			List<GameUser> list2 = new List<GameUser>();
			List<GameUser> list3 = new List<GameUser>();
			foreach (GameUser item in list)
			{
				if (item.f_Nick.Length > 0 && item.f_Nick[0] < '\u3030')
				{
					list3.Add(item);
				}
				else
				{
					list2.Add(item);
				}
			}
			list2.Sort(delegate(GameUser g0, GameUser g1)
			{
				return g0.f_Nick.CompareTo(g1.f_Nick);
			});
			list3.Sort(delegate(GameUser g0, GameUser g1)
			{
				return g0.f_Nick.CompareTo(g1.f_Nick);
			});
			GAME_DATA.sortedFriendList = new List<GameUser>();
			GAME_DATA.sortedFriendList.AddRange(list2);
			GAME_DATA.sortedFriendList.AddRange(list3);
			return GAME_DATA.sortedFriendList;
		}

		/// <summary>
		/// Puts localUser among the app friends and orders them by weekScore, highest first. With
		/// no app friends the result holds only localUser.
		/// </summary>
		public static List<GameUser> getFriendRanking()
		{
			if (appFriendDic.Count <= 0)
			{
				List<GameUser> list = new List<GameUser>();
				list.Add(localUser);
				return list;
			}
			List<GameUser> ranking = appFriendDic.Values.ToList();
			ranking.Add(localUser);
			// Comparing g1 to g0 reverses the order, so weekScore 50 sorts before 20. List.Sort is
			// not stable, so equal scores have no fixed order.
			ranking.Sort(delegate(GameUser g0, GameUser g1)
			{
				return g1.weekScore.CompareTo(g0.weekScore);
			});
			return ranking;
		}

		/// <summary>
		/// Unlike the friend rankings, this returns null rather than an empty list when there is no
		/// data, and it does not add the local user.
		/// </summary>
		public static List<GameUser> getChampTop100()
		{
			if (top100Dic.Count <= 0)
			{
				return null;
			}
			// Sorts a copied list, so the ordering never touches top100Dic.
			List<GameUser> top = top100Dic.Values.ToList();
			top.Sort(delegate(GameUser g0, GameUser g1)
			{
				return g1.weekScore.CompareTo(g0.weekScore);
			});
			return top;
		}

		/// <summary>
		/// Same as getChampTop100 but over clansTop10Dic, including null when it is empty.
		/// </summary>
		public static List<GameUser> getClansTop10()
		{
			if (clansTop10Dic.Count <= 0)
			{
				return null;
			}
			List<GameUser> ranking = clansTop10Dic.Values.ToList();
			ranking.Sort(delegate(GameUser g0, GameUser g1)
			{
				return g1.weekScore.CompareTo(g0.weekScore);
			});
			return ranking;
		}

		/// <summary>
		/// Group counterpart of getFriendRanking: localUserWr joins the groupDic entries, and with
		/// no entries the list holds only localUserWr.
		/// </summary>
		public static List<GameUser> getGroupRanking()
		{
			if (groupDic.Count <= 0)
			{
				List<GameUser> list = new List<GameUser>();
				list.Add(localUserWr);
				return list;
			}
			List<GameUser> ranking = groupDic.Values.ToList();
			ranking.Add(localUserWr);
			ranking.Sort(delegate(GameUser g0, GameUser g1)
			{
				return g1.weekScore.CompareTo(g0.weekScore);
			});
			return ranking;
		}

		/// <summary>
		/// With no app friends this gives an empty list, not one holding localUser.
		/// </summary>
		public static List<GameUser> getFriendRankingWithoutMe()
		{
			if (appFriendDic.Count <= 0)
			{
				return new List<GameUser>();
			}
			List<GameUser> ranking = appFriendDic.Values.ToList();
			ranking.Sort(delegate(GameUser g0, GameUser g1)
			{
				return g1.weekScore.CompareTo(g0.weekScore);
			});
			return ranking;
		}

		/// <summary>
		/// Orders by weekDistance instead of score. It needs no empty check because ToList on an
		/// empty dictionary yields an empty list.
		/// </summary>
		public static List<GameUser> getFriendDistanceRankingWithoutMe()
		{
			List<GameUser> ranking = appFriendDic.Values.ToList();
			ranking.Sort(delegate(GameUser g0, GameUser g1)
			{
				return g1.weekDistance.CompareTo(g0.weekDistance);
			});
			return ranking;
		}

		/// <summary>
		/// Like getFriendRanking but ordered by myLastWeekScore, highest first.
		/// </summary>
		public static List<GameUser> getFriendLastRanking()
		{
			if (appFriendDic.Count <= 0)
			{
				List<GameUser> list = new List<GameUser>();
				list.Add(localUser);
				return list;
			}
			List<GameUser> ranking = appFriendDic.Values.ToList();
			ranking.Add(localUser);
			ranking.Sort(delegate(GameUser g0, GameUser g1)
			{
				return g1.myLastWeekScore.CompareTo(g0.myLastWeekScore);
			});
			return ranking;
		}

		/// <summary>
		/// Has no empty check. With an empty groupLastWeekDic the result holds localUserWr alone.
		/// </summary>
		public static List<GameUser> getFriendLastRankingWr()
		{
			List<GameUser> ranking = groupLastWeekDic.Values.ToList();
			ranking.Add(localUserWr);
			ranking.Sort(delegate(GameUser g0, GameUser g1)
			{
				return g1.myLastWeekScore.CompareTo(g0.myLastWeekScore);
			});
			return ranking;
		}
	}
}
