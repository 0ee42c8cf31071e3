/*
 * Packet that extends ToC_PACKETBASE with end-of-game results. It carries best and week score,
 * distance and opts for both the standard and wr-prefixed records, refreshed friend and wr group
 * maps, and rank-up money, gold and life amounts. It also holds stat and rank maps, an optional
 * promotion and a finish product.
 */
using System.Collections.Generic;

public class ToC_FINISHGAME : ToC_PACKETBASE
{
	public string mode;
	public string[] playResult;
	/// <summary>
	/// Throughout this class, scores are long while distances are int.
	/// </summary>
	public long bestScore;
	public int bestDist;
	public string bestOpts;
	public long weekScore;
	public int weekDist;
	public string weekOpts;
	public int bestDistRecord;
	public int weekDistRecord;
	public Dictionary<string, P_FriendData> updatedFriendDatas;
	public string wrMyClassForecast;
	public int messageCount;
	public int todayMissionStatus;
	public Dictionary<string, string> statDatas;
	public P_PromotionPopup promotion;
	public string wrClass;
	public long wrBestScore;
	public int wrBestDist;
	public string wrBestOpts;
	public long wrWeekScore;
	public int wrWeekDist;
	public string wrWeekOpts;
	public int wrBestDistRecord;
	public int wrWeekDistRecord;
	public Dictionary<string, P_WRGroupData> updatedWRGroupDatas;
	public Dictionary<string, string> rankData;
	public int rankUpMoney;
	public int rankUpGold;
	public int rankUpLife;
	public int rankBonus;
	public string dragonRewards; 	 
	public int useExpBoost;
	public P_FinishProduct finishProduct;

}
