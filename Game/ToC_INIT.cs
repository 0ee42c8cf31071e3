/*
 * Packet that extends ToC_PACKETBASE with the full starting state. It covers the agreement flag,
 * best and weekly records, friend and wr group maps, last and game options, and message counts. It
 * also includes event, stat and text maps, record reset times, the recommended client version, wr
 * records and medals, stage scores, s2 and s3 bests, the monthly character window, notification
 * flags, and tb fields.
 */
using System.Collections.Generic;

public class ToC_INIT : ToC_PACKETBASE
{
	/// <summary>
	/// An integer flag, not a bool.
	/// </summary>
	public int agreed;

	public long bestScore;
	public int bestDist;
	public string bestOpts;
	public long weekScore;
	public int weekDist;
	public string weekOpts;

	public int bestDistRecord;
	public int weekDistRecord;
	public Dictionary<string, P_FriendData> friendDatas;

	public Dictionary<string, string> lastOptions;
	public Dictionary<string, string> gameOptions;
	
	public int totalPetSlot;
	public int messageCount;
	public int leftMsgCount;

	public int todayMissionStatus;
	public Dictionary<string, int> eventDatas;
	public Dictionary<string, string> statDatas;
	public Dictionary<string, string> textDatas;
	public string couponUrl;
	public string msgBlock;

	public int resetRecordTime;
	public string resetRecordMsg;
	public long myLastWeekScore;
	public int myLastWeekDist;
	public string myLastWeekOpts;
	/// <summary>
	/// The only float field in this class.
	/// </summary>
	public float rcmClientVer;
	public string rcmClientMsg;

	public string eventButton;
	public string[] noticeMsg;
	public P_Advertisement advertisement;
	public Dictionary<string, string> initOptions;

	public Dictionary<string, string> shopWRPoint;
	public int wrResetRecordTime;
	public string wrResetRecordMsg;
	public long wrMyLastWeekScore;
	public int wrMyLastWeekDist;
	public string wrMyLastWeekOpts;
	/// <summary>
	/// Last week's wr group map, parallel in shape to wrGroupDatas.
	/// </summary>
	public Dictionary<string, P_WRGroupData> wrLastWeekGroupDatas;
	public string wrMyClassForecast;
	public string wrMyLastWeekClass;

	public int wrRewardPoint;
	public string wrClass;
	public long wrBestScore;
	public int wrBestDist;
	public string wrBestOpts;
	public long wrWeekScore;
	public int wrWeekDist;
	public string wrWeekOpts;

	public int wrBestDistRecord;
	public int wrWeekDistRecord;
	public Dictionary<string, P_WRGroupData> wrGroupDatas;

	public int wrLastWeekRanking;

	public int wrPoint;
	public Dictionary<string, int> wrMedal;

	public long stageWeekScore;
	public string stageLastOpts;

	/// <summary>
	/// Separate dow8 copies of the stage week score and last opts.
	/// </summary>
	public long stageWeekScore_dow8;
	public string stageLastOpts_dow8;

	public Dictionary<string, string> rankData;

	public string[] paidInfoList;
	public string[] noScoreEventFriendList;

	public P_ChangePerk changePerk;

	/// <summary>
	/// s2 and s3 bests share P_Best, each holding SCORE, DIST and OPTS.
	/// </summary>
	public P_Best s2Best;
	public P_Best s2BestDist;
	/// <summary>
	/// Values here are long, unlike the string-valued statDatas map.
	/// </summary>
	public Dictionary<string, long> s2StatDatas;

	public int monthlyCharNum;
	public string monthlyCharStart;
	public string monthlyCharEnd;

	public int rideExperience;

	public P_ChangeBless changeBless;

	public P_Best s3Best;
	public P_Best s3BestDist;
	public Dictionary<string, long> s3StatDatas;

	/// <summary>
	/// These three settings are held as strings rather than bools.
	/// </summary>
	public string notifyYn;
	public string atNightYn;
	public string adMsgYn;

	public string champForecast;

	public long tbScore;
	public string tbLastOpts;
	public string tbTwBossType;
	public int tbLeftTime;
	public Dictionary<string, string> tbRewardDatas;
}
