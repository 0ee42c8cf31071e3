/*
 * Declares types for a rank skin id, a team top-ten map and a monthly character list string.
 */
using System.Collections.Generic;

public class ToC_EQUIP_RANKSKIN : ToC_PACKETBASE
{
	public string			rankSkinId;
}

public class ToC_TEAM_TOP10 : ToC_PACKETBASE
{
	public string											teamId;
	public Dictionary<string, P_TBGroupData>				teamTop10Datas;
}

public class ToC_MONTHLY_CHARLIST : ToC_PACKETBASE
{
	public string				limitedCharList;
}
