using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// The player's achievements as the server sends them in lormevex.GAME_DATA.achievementDatas: one
/// entry per achievement id, its value a "KEY:VALUE;KEY:VALUE" list. Ids starting with "CA" are
/// collection achievements, "PA" running ones, any other id a general one.
/// Keys: STEP (level reached, from 0), PROGRESS, GOAL, REWARD (reward code), AMOUNT,
/// COMPLETE (Y when the last reward is taken), ICON (icon sprite), ACTION (screen the goto button
/// opens); collection ones: TYPE (a COLLECTION_TYPE name), GOALS (goal keys split by '|'), HAVE
/// (the goal keys the player owns, split by '|'). TITLE and DESC replace the texts of
/// TextDatas.ACHIEVEMENT_TITLE_* / ACHIEVEMENT_SUB_TITLE_* that an id otherwise gets from its
/// number (for collections TITLE is the title sprite).
/// </summary>
public class AchievementData
{
	public const string PREFIX_COLLECTION = "CA";
	public const string PREFIX_RUNNING = "PA";

	private static AchievementData instance;

	public List<AchievementCollectionData> collectionList = new List<AchievementCollectionData>();
	public List<AchievementGeneralData> runningList = new List<AchievementGeneralData>();
	public List<AchievementGeneralData> generalList = new List<AchievementGeneralData>();

	public static AchievementData GetInstance()
	{
		if (instance == null)
		{
			instance = new AchievementData();
		}
		return instance;
	}

	/// <summary>
	/// Rebuilds every list from the server's entries; entries are sorted by id.
	/// </summary>
	public void SetAllAchievementData(Dictionary<string, string> datas)
	{
		collectionList.Clear();
		runningList.Clear();
		generalList.Clear();
		if (datas == null)
		{
			return;
		}

		List<string> ids = new List<string>(datas.Keys);
		ids.Sort(System.StringComparer.Ordinal);
		for (int i = 0; i < ids.Count; i++)
		{
			string id = ids[i];
			Dictionary<string, string> values = Parse(datas[id]);
			if (id.StartsWith(PREFIX_COLLECTION))
			{
				collectionList.Add(MakeCollection(id, values));
			}
			else if (id.StartsWith(PREFIX_RUNNING))
			{
				runningList.Add(MakeGeneral(id, values, "RUNNING"));
			}
			else
			{
				generalList.Add(MakeGeneral(id, values, "NORMAL"));
			}
		}
	}

	private static Dictionary<string, string> Parse(string data)
	{
		Dictionary<string, string> values = new Dictionary<string, string>();
		if (string.IsNullOrEmpty(data))
		{
			return values;
		}
		string[] pairs = data.Split(';');
		for (int i = 0; i < pairs.Length; i++)
		{
			int colon = pairs[i].IndexOf(':');
			if (colon <= 0)
			{
				continue;
			}
			values[pairs[i].Substring(0, colon)] = pairs[i].Substring(colon + 1);
		}
		return values;
	}

	private static string GetString(Dictionary<string, string> values, string key)
	{
		string value;
		return values.TryGetValue(key, out value) ? value : string.Empty;
	}

	private static int GetInt(Dictionary<string, string> values, string key)
	{
		int value;
		int.TryParse(GetString(values, key), out value);
		return value;
	}

	private static void SetBase(AchievementBase data, string id, Dictionary<string, string> values)
	{
		data.achievementId = id;
		data.reward = GetString(values, "REWARD");
		data.rewardAmount = GetInt(values, "AMOUNT");
		data.isComplete = GetString(values, "COMPLETE") == "Y";
	}

	private static AchievementCollectionData MakeCollection(string id, Dictionary<string, string> values)
	{
		AchievementCollectionData data = new AchievementCollectionData();
		SetBase(data, id, values);
		data.title = values.ContainsKey("TITLE") ? values["TITLE"] : id;

		COLLECTION_TYPE type = COLLECTION_TYPE.CHAR;
		if (values.ContainsKey("TYPE") && System.Enum.IsDefined(typeof(COLLECTION_TYPE), values["TYPE"]))
		{
			type = (COLLECTION_TYPE)System.Enum.Parse(typeof(COLLECTION_TYPE), values["TYPE"]);
		}
		data.type = type;

		List<string> have = new List<string>(GetString(values, "HAVE").Split('|'));
		data.goals = new Dictionary<string, bool>();
		string[] goals = GetString(values, "GOALS").Split('|');
		for (int i = 0; i < goals.Length; i++)
		{
			if (goals[i] != string.Empty)
			{
				data.goals[goals[i]] = have.Contains(goals[i]);
			}
		}
		return data;
	}

	private static AchievementGeneralData MakeGeneral(string id, Dictionary<string, string> values, string kind)
	{
		AchievementGeneralData data = new AchievementGeneralData();
		SetBase(data, id, values);
		data.step = GetInt(values, "STEP");
		data.progress = GetInt(values, "PROGRESS");
		data.goal = GetInt(values, "GOAL");
		data.iconName = GetString(values, "ICON");
		data.action = GetString(values, "ACTION");

		// "PA07" takes ACHIEVEMENT_TITLE_RUNNING_07 and ACHIEVEMENT_SUB_TITLE_RUNNING_07.
		string number = id.Length > 2 ? id.Substring(2) : id;
		data.title = values.ContainsKey("TITLE") ? values["TITLE"] : GetText("ACHIEVEMENT_TITLE_" + kind + "_" + number);
		data.description = values.ContainsKey("DESC") ? values["DESC"] : GetText("ACHIEVEMENT_SUB_TITLE_" + kind + "_" + number);
		data.goalDescription = data.goal.ToString();
		return data;
	}

	private static string GetText(string fieldName)
	{
		FieldInfo field = typeof(TextDatas).GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
		if (field == null)
		{
			return string.Empty;
		}
		return field.GetValue(null) as string ?? string.Empty;
	}
}
