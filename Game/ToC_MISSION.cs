/// <summary>
/// Holds three integer countdowns: leftTimeOfDay, leftDayOfWeek and leftDayOfMonth.
/// </summary>
public class ToC_MISSION_DATAS : ToC_PACKETBASE
{
	public int		leftTimeOfDay;
	public int		leftDayOfWeek;
	public int		leftDayOfMonth;
}

public class ToC_MISSION_REWARD : ToC_PACKETBASE
{
	public string		missionId;
}

/// <summary>
/// Both the id and the reward are strings.
/// </summary>
public class ToC_ACHIEVEMENT_REWARD : ToC_PACKETBASE
{
	public string				achievementId;
	public string				achievementReward;
}
