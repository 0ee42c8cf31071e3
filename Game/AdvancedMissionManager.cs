using System;
using System.Collections.Generic;

/// <summary>
/// The daily, weekly, monthly and event missions of lormevex.GAME_DATA.missionDatas_ as the mission
/// screen and the menu mark use them. A mission key starts with its category ("DAILY;...",
/// "EVENT;..."); the category's "COMPLETE" entry is the bonus for finishing all of it. The lists
/// are made again whenever the server has sent new missions or new reset times.
/// </summary>
public class AdvancedMissionManager
{
	private static AdvancedMissionManager instance;

	private Dictionary<string, P_Mission> _source;

	private int _leftTimeDaily;
	private int _leftTimeWeekly;
	private int _leftTimeMonthly;

	/// <summary>When the reset times in use arrived; the times count down from here.</summary>
	private DateTime _receivedTime;

	private List<AdvancedMissionData> _list = new List<AdvancedMissionData>();

	private Dictionary<string, AdvancedMissionData> _dic = new Dictionary<string, AdvancedMissionData>();

	public static AdvancedMissionManager GetInstance()
	{
		if (instance == null)
		{
			instance = new AdvancedMissionManager();
		}
		return instance;
	}

	private void Refresh()
	{
		Dictionary<string, P_Mission> source = lormevex.GAME_DATA.missionDatas_;
		bool isNewTime = _leftTimeDaily != lormevex.GAME_DATA.missionLeftTimeOfDaily
			|| _leftTimeWeekly != lormevex.GAME_DATA.missionLeftTimeOfWeekly
			|| _leftTimeMonthly != lormevex.GAME_DATA.missionLeftTimeOfMonthly;
		if (object.ReferenceEquals(source, _source) && !isNewTime)
		{
			return;
		}

		_source = source;
		_leftTimeDaily = lormevex.GAME_DATA.missionLeftTimeOfDaily;
		_leftTimeWeekly = lormevex.GAME_DATA.missionLeftTimeOfWeekly;
		_leftTimeMonthly = lormevex.GAME_DATA.missionLeftTimeOfMonthly;
		_receivedTime = DateTime.Now;

		_list.Clear();
		_dic.Clear();
		if (source == null)
		{
			return;
		}
		foreach (string key in source.Keys)
		{
			if (source[key] == null)
			{
				continue;
			}
			AdvancedMissionData data = new AdvancedMissionData(key, source[key]);
			_list.Add(data);
			_dic[key] = data;
		}
	}

	private static bool IsCategory(AdvancedMissionData data, MSSN_CATEGORY type)
	{
		return data.m_strKey.Split(';')[0] == type.ToString();
	}

	private static bool IsCompleteEntry(AdvancedMissionData data)
	{
		string[] keys = data.m_strKey.Split(';');
		return keys.Length > 1 && keys[1] == "COMPLETE";
	}

	/// <summary>
	/// True when the reward can be taken: the goal is reached and the reward is not taken yet.
	/// </summary>
	public static bool IsRewardable(AdvancedMissionData data)
	{
		return data.rcvrwd == 0 && data.progress >= data.goal;
	}

	private static int Order(AdvancedMissionData data)
	{
		if (IsCompleteEntry(data))
		{
			return 0;
		}
		if (IsRewardable(data))
		{
			return 1;
		}
		return data.rcvrwd == 0 ? 2 : 3;
	}

	/// <summary>
	/// The category's missions: its all-clear bonus first, then the ones to claim, the ones in
	/// progress and the ones already claimed.
	/// </summary>
	public List<AdvancedMissionData> getMissionList(MSSN_CATEGORY type)
	{
		Refresh();
		List<AdvancedMissionData> result = new List<AdvancedMissionData>();
		for (int order = 0; order < 4; order++)
		{
			for (int i = 0; i < _list.Count; i++)
			{
				if (IsCategory(_list[i], type) && Order(_list[i]) == order)
				{
					result.Add(_list[i]);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// The mission of that key, or null.
	/// </summary>
	public AdvancedMissionData getAdvancedMissionData(string key)
	{
		Refresh();
		AdvancedMissionData data;
		if (key != null && _dic.TryGetValue(key, out data))
		{
			return data;
		}
		return null;
	}

	/// <summary>
	/// How many rewards of the category wait to be claimed.
	/// </summary>
	public int getPossibleRewardCount(MSSN_CATEGORY type)
	{
		Refresh();
		int count = 0;
		for (int i = 0; i < _list.Count; i++)
		{
			if (IsCategory(_list[i], type) && IsRewardable(_list[i]))
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// True when any daily, weekly, monthly or event reward waits (the menu's mission mark).
	/// </summary>
	public bool checkMarkMission()
	{
		return getPossibleRewardCount(MSSN_CATEGORY.DAILY) > 0
			|| getPossibleRewardCount(MSSN_CATEGORY.WEEKLY) > 0
			|| getPossibleRewardCount(MSSN_CATEGORY.MONTHLY) > 0
			|| getPossibleRewardCount(MSSN_CATEGORY.EVENT) > 0;
	}

	/// <summary>
	/// True while there are event missions (the event tab and its menu mark).
	/// </summary>
	public bool isEventMission()
	{
		Refresh();
		for (int i = 0; i < _list.Count; i++)
		{
			if (_list[i].mIsEvent)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True when the category's missions are out of date and must be asked for again: its reset
	/// time from the server has run out, or one of its missions has passed its own deadline. A
	/// time of 0 or less, or none yet, never runs out.
	/// </summary>
	public bool CheckRefreshMission(MSSN_CATEGORY type)
	{
		Refresh();
		int leftTime = 0;
		switch (type)
		{
		case MSSN_CATEGORY.DAILY:
			leftTime = _leftTimeDaily;
			break;
		case MSSN_CATEGORY.WEEKLY:
			leftTime = _leftTimeWeekly;
			break;
		case MSSN_CATEGORY.MONTHLY:
			leftTime = _leftTimeMonthly;
			break;
		}
		if (leftTime > 0 && leftTime != int.MaxValue && (DateTime.Now - _receivedTime).TotalSeconds >= leftTime)
		{
			return true;
		}

		for (int i = 0; i < _list.Count; i++)
		{
			if (IsCategory(_list[i], type) && _list[i].leftsec > 0 && DateTime.Now >= _list[i].dueDate)
			{
				return true;
			}
		}
		return false;
	}
}
