/*
 * Declares the stage start and finish types. ToC_PLAY_STAGE carries the chosen character, ride,
 * two pet slots, relay character, items, options, a random value and sKey. ToC_FINISH_STAGE
 * carries scores, records, updated friend and group maps, rank-up rewards and stage points.
 */
using System.Collections.Generic;

public class ToC_PLAY_STAGE : ToC_PACKETBASE
{
	public string				stageLevel;
	public string				playItems;
	public string				characterCode;
	public string				rideCode;
	public string				petId;
	public string				petId2;
	public string				relayChar;
	public string				random;
	public string				sKey;
	/// <summary>
	/// playOptions is an array, while playItems is a single string.
	/// </summary>
	public string[]				playOptions;
	public string				gameNotice;
	public P_PlayGameAdv[]		advList;
}

public class ToC_FINISH_STAGE : ToC_PACKETBASE
{
	public string[]										playResult;
	/// <summary>
	/// Scores are long, while the distance record and the rewards are int.
	/// </summary>
	public long											bestScore;
	public int											bestDistRecord;
	public long											stageWeekScore;
	public string										stageLastOpts;
	public Dictionary<string, string>					stageDayDatas;
	public Dictionary<string, P_FriendData>				updatedFriendDatas;
	public Dictionary<string, P_WRGroupData>			updatedWRGroupDatas;
	public Dictionary<string, string>					statDatas;
	public Dictionary<string, string>					rankData;
	public int											rankUpMoney;
	public int											rankUpGold;
	public int											rankUpLife;
	public int											rankBonus;
	public int											messageCount;
	public int											getStagePoint;
	public int											bonusStagePoint;
	public int                                          useExpBoost;
	public P_FinishProduct								finishProduct;
}
