// AchievementData: the player's achievement states as the server sent them (achievement key ->
// state text), handed over by PlayerInfo after each update of GAME_DATA.achievementDatas.
using System.Collections.Generic;

public class AchievementData
{
	private static AchievementData _instance;

	private readonly Dictionary<string, string> datas = new Dictionary<string, string>();

	public static AchievementData GetInstance()
	{
		if (_instance == null)
			_instance = new AchievementData();
		return _instance;
	}

	/// <summary>Every achievement's state by key (a copy, replaced by each SetAllAchievementData).</summary>
	public Dictionary<string, string> achievementDatas
	{
		get { return datas; }
	}

	public void SetAllAchievementData(Dictionary<string, string> all)
	{
		datas.Clear();
		if (all == null)
			return;
		foreach (KeyValuePair<string, string> pair in all)
			datas[pair.Key] = pair.Value;
	}
}
