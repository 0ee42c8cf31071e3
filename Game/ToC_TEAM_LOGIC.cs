/// <summary>
/// Carries P_TeamBattleData, the same field type that ToC_CHOOSE_TEAM holds.
/// </summary>
public class ToC_ENTER_TEAMBATTLE : ToC_PACKETBASE
{
	public P_TeamBattleData		teamBattleData;
}

public class ToC_CHOOSE_TEAM : ToC_PACKETBASE
{
	public P_TeamBattleData		teamBattleData;
}

/// <summary>
/// Mirrors the stage option types, using bossType and myOpts.
/// </summary>
public class ToC_TEAM_SET_OPTS : ToC_PACKETBASE
{
	public string			bossType;
	public string			myOpts;
	public int				needSetting;
}
