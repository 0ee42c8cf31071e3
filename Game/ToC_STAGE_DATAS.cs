/*
 * Declares two types that hold string-to-string stage maps; the day variant also carries a dowKey.
 */
using System.Collections.Generic;

public class ToC_STAGE_WEEK_DATAS:ToC_PACKETBASE
{
	public Dictionary<string, string>		stageWeekDatas;
}

public class ToC_STAGE_DAY_DATAS:ToC_PACKETBASE
{
	public string															dowKey;
	public Dictionary<string, string>		stageDayDatas;
}
