/*
 * Team battle state holding status, own team and points, boss identity, a keyed team ranking,
 * group rank strings and remaining time.
 */
using System.Collections.Generic;

public class P_TeamBossInfo
{
	public string teamId;
	public string teamName;
	public string bossId;
	public long bossMaxHp;
	public long bossDamagedHp;
	public int teamRank;
}

public class P_TeamBattleData
{
	public int status;
	public string myTeamId;
	public long myPoint;
	public P_StageOpts myOpts;
	public string bossType;
	public string bossName;
	/// <summary>
	/// Each value is a P_TeamBossInfo, with boss HP held as longs.
	/// </summary>
	public Dictionary<string, P_TeamBossInfo> teamRanking;
	public Dictionary<string, string> groupRankData;
	public int leftTimeSec;
}
