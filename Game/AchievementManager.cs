using System.Collections.Generic;

/// <summary>
/// The achievement screen's source: the achievements of AchievementData by tab, ready to claim
/// first, and how many rewards wait on each tab (the menu's mark and the tab counts).
/// </summary>
public class AchievementManager
{
	public enum ACHIEVEMENT_TYPE
	{
		COLLECTION,
		RUNNING,
		NORMAL
	}

	private static AchievementManager instance;

	public static AchievementManager GetInstance()
	{
		if (instance == null)
		{
			instance = new AchievementManager();
		}
		return instance;
	}

	/// <summary>
	/// AchievementData again from the server's entries when new runes, pets or rides have come
	/// (GAME_DATA.bRefeshGeneralAchievements).
	/// </summary>
	private AchievementData Data
	{
		get
		{
			if (lormevex.GAME_DATA.bRefeshGeneralAchievements)
			{
				lormevex.GAME_DATA.bRefeshGeneralAchievements = false;
				AchievementData.GetInstance().SetAllAchievementData(lormevex.GAME_DATA.achievementDatas);
			}
			return AchievementData.GetInstance();
		}
	}

	/// <summary>
	/// The tab's achievements for listGridNormal: claimable first, then the ones in progress, the
	/// finished ones last.
	/// </summary>
	public List<object> getAchievementList(ACHIEVEMENT_TYPE type)
	{
		List<AchievementBase> list = new List<AchievementBase>();
		switch (type)
		{
		case ACHIEVEMENT_TYPE.COLLECTION:
			list.AddRange(Data.collectionList.ToArray());
			break;
		case ACHIEVEMENT_TYPE.RUNNING:
			list.AddRange(Data.runningList.ToArray());
			break;
		default:
			list.AddRange(Data.generalList.ToArray());
			break;
		}

		List<object> result = new List<object>();
		for (int order = 0; order < 3; order++)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (Order(list[i]) == order)
				{
					result.Add(list[i]);
				}
			}
		}
		return result;
	}

	private static int Order(AchievementBase data)
	{
		if (data.isComplete)
		{
			return 2;
		}
		return data.canRecieve() ? 0 : 1;
	}

	private static int CountReward<T>(List<T> list) where T : AchievementBase
	{
		int count = 0;
		for (int i = 0; i < list.Count; i++)
		{
			if (!list[i].isComplete && list[i].canRecieve())
			{
				count++;
			}
		}
		return count;
	}

	public int collectionRewardCount
	{
		get { return CountReward(Data.collectionList); }
	}

	public int runRewardCount
	{
		get { return CountReward(Data.runningList); }
	}

	public int generalRewardCount
	{
		get { return CountReward(Data.generalList); }
	}

	public int totalRewardCount
	{
		get { return collectionRewardCount + runRewardCount + generalRewardCount; }
	}

	/// <summary>
	/// True, with a notice, when taking amount_p of reward_p would go over what the player may
	/// hold: character cards (codes such as "92_A_0" or "CHAR3") against the character inventory,
	/// pets against the pet inventory (pet tickets take no place there).
	/// </summary>
	public bool CheckRewardLimitHaveCount(string reward_p, int amount_p)
	{
		if (string.IsNullOrEmpty(reward_p))
		{
			return false;
		}
		int count = amount_p > 0 ? amount_p : 1;
		bool isOver = false;
		if (IsCharacterCard(reward_p))
		{
			isOver = lormevex.GAME_DATA.charInvenData != null
				&& CharacterAbillityDatasDic.Instance.list.Count + count > lormevex.GAME_DATA.charInvenData.size;
		}
		else if (reward_p.StartsWith("PET") && !reward_p.StartsWith("PETTICKET"))
		{
			isOver = lormevex.GAME_DATA.petInvenData != null
				&& PlayerInfo.GetInstance().petDatasDic.list.Count + count > lormevex.GAME_DATA.petInvenData.size;
		}

		if (isOver)
		{
			UISystemPopup.OpenPopup(string.Empty, TextDatas.MISSION_LIMIT_HAVE, "ok");
		}
		return isOver;
	}

	/// <summary>
	/// Card rewards are "CHARn" or a card type number and grade, e.g. "92_A" or "93_S_0".
	/// </summary>
	private static bool IsCharacterCard(string reward_p)
	{
		if (reward_p.StartsWith("CHAR"))
		{
			return true;
		}
		string[] parts = reward_p.Split('_');
		int type;
		return parts.Length >= 2 && int.TryParse(parts[0], out type);
	}
}
