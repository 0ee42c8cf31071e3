/*
 * Declares team battle start and finish types, shaped like the stage types but keyed by team and
 * boss. ToC_PLAY_TEAMBATTLE adds weaponCode and accCode. ToC_FINISH_TEAMBATTLE adds tbScore, best
 * damage and options, team battle data and ancientRewards.
 */
using System.Collections.Generic;

public class ToC_PLAY_TEAMBATTLE : ToC_PACKETBASE
{
	public string				teamId;
	public string				bossId;
	public string				bossType;
	public string				playItems;
	public string				characterCode;
	public string				weaponCode;
	public string				accCode;
	public string				random;
	public string				sKey;
	public string[]				playOptions;
	public string				gameNotice;
	public P_PlayGameAdv[]		advList;
}

public class ToC_FINISH_TEAMBATTLE : ToC_PACKETBASE
{
	public string[]										playResult;
	/// <summary>
	/// tbScore and bestDamage are long, while the rank-up rewards are int.
	/// </summary>
	public long											tbScore;
	public string										tbLastOpts;
	public P_TeamBattleData								teamBattleData;
    public Dictionary<string, P_FriendData>				updatedFriendDatas;
    public Dictionary<string, P_WRGroupData>			updatedWRGroupDatas;
	public Dictionary<string, string>					statDatas;
	public Dictionary<string, string>					rankData;
	public int											rankUpMoney;
	public int											rankUpGold;
	public int											rankUpLife;
	public int											rankBonus;
	public string										ancientRewards;
	public	int											messageCount;
	public	long										bestDamage;
	public	string										bestOpts;
	public int            								useExpBoost;
	public P_FinishProduct								finishProduct;
}
