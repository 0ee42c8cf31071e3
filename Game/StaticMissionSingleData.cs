/*
 * Holds plain data for achievements and timed missions. Both achievement kinds share id, title and
 * reward fields, and each decides through canRecieve whether its reward can be claimed.
 * AdvancedMissionData copies a P_Mission, turns its remaining seconds into a local due time, and
 * marks itself as an event mission from the first segment of its key.
 */
using System;
using System.Collections.Generic;

public abstract class AchievementBase
{
    public string achievementId;
    public string title;
    public string reward;
    public int rewardAmount;
    public bool isComplete;

    public abstract bool canRecieve();
}

public class AchievementCollectionData : AchievementBase
{
    public Dictionary<string, bool> goals;
    public COLLECTION_TYPE type;

    /// <summary>
    /// Compares the number of true flags with the total number of goals, so every goal must be
    /// true. A null or empty goals dictionary gives 0 &gt;= 0, which returns true.
    /// </summary>
    public override bool canRecieve()
    {
        return progress >= totalCount;
    }

    /// <summary>
    /// Counts goals whose flag is true; a null goals dictionary counts as 0, matching totalCount.
    /// </summary>
    private int progress
    {
        get
        {
            int num = 0;
            if ( this.goals == null )
                return num;
            foreach ( bool flag in this.goals.Values )
            {
                if ( flag )
                    ++num;
            }
            return num;
        }
    }

    private int totalCount
    {
        get
        {
            if ( this.goals == null )
                return 0;
            return this.goals.Count;
        }
    }
}

public class AchievementGeneralData : AchievementBase
{
    public string description;
    public string iconName;
    public string action;
    public int goal;
    public string goalDescription;
    public int progress;
    public int step;

    public override bool canRecieve()
    {
        // The reward becomes claimable once progress reaches or passes goal, for example when
        // progress is 5 and goal is 5.
        return this.progress >= this.goal;
    }
}

public class AdvancedMissionGroup
{
    public int completeCount;
}

public class AdvancedMissionData
{
    public string m_strKey;
    public DateTime dueDate;
    private bool m_bEvent;

    public bool mIsEvent
    {
        get
        {
            return this.m_bEvent;
        }
    }

    public string name;
    public string icon;
    public string desc;
    public string move;
    public string reward;
    public int goal;
    public int progress;
    public int rcvrwd;
    public int leftsec;

    public AdvancedMissionData(string _strKey, P_Mission pMission)
    {
        this.m_strKey = _strKey;
        // The due time is fixed when the object is built: with a leftsec of 3600, dueDate falls
        // one hour after construction in local time.
        this.dueDate = DateTime.Now.AddSeconds((double) pMission.leftsec);
        this.name = pMission.name;
        this.icon = pMission.icon;
        this.desc = pMission.desc;
        this.move = pMission.move;
        this.reward = pMission.reward;
        this.goal = pMission.goal;
        this.progress = pMission.progress;
        this.rcvrwd = pMission.rcvrwd;
        this.leftsec = pMission.leftsec;
        string[] strArray = this.m_strKey.Split(';');
        // Only the text before the first ';' is compared with the enum name. A key with no ';' is
        // compared whole, so "EVENT" alone is also flagged as an event.
        if ( !(strArray[0] == MSSN_CATEGORY.EVENT.ToString()))
            return;
        this.m_bEvent = true;
    }

    public bool IsEventTimeOut()
    {
        return false;
    }
}
