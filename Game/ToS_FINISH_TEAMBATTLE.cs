/*
 * Packet reporting one team battle run: team, boss, a long damage value, distance, money, sCode,
 * optScore, an ext map and play data.
 */
using System.Collections.Generic;

public class ToS_FINISH_TEAMBATTLE : ToS_PACKETBASE
{
	public string teamId;
	public string bossId;
	public string bossType;
	public long playDamage;
	public int playDistance;
	public int playMoney;
	public string sCode;
	public long optScore;
	public Dictionary<string, string> ext;
	public string playData;
}
