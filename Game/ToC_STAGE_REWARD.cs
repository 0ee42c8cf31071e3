/*
 * Declares stage reward, stage box and stage option types, each holding fields only, with string
 * maps for reward results and week data.
 */
using System.Collections.Generic;

public class ToC_STAGE_REWARD : ToC_PACKETBASE
{
	public string										dowKey;
	public Dictionary<string, string>					stageRewardResult;
	public Dictionary<string, string>					stageWeekDatas;
}

public class ToC_OPEN_STAGEBOX : ToC_PACKETBASE
{
	public string												boxType;
	public int													useStagePoint;
	public string												rewardData;
}

public class ToC_STAGE_SET_OPTS : ToC_PACKETBASE
{
	public string					dowKey;
	public string					stageOpts;
	public int						needSetting;
}

/// <summary>
/// Has the same fields as ToC_STAGE_SET_OPTS.
/// </summary>
public class ToC_STAGE_DAY_OPTS : ToC_PACKETBASE
{
	public string					dowKey;
	public string					stageOpts;
	public int						needSetting;
}

/// <summary>
/// Adds no fields.
/// </summary>
public class ToC_STAGE_WEEK_OPTS : ToC_PACKETBASE
{
}

public class ToC_UNLOCK_FAIRY_STONE : ToC_PACKETBASE
{
	public string				petId;
}
