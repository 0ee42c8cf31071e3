/*
 * Shows one collection achievement row: a title and optional subtitle sprite, a claim button or
 * completed cover, a reward cell, and up to goals.Length goal cells laid out in a row. setLoad
 * drives everything. It stores the data, sets the header and button state, then calls the reward
 * cell's SetReward, SetData and SetPosition in that order. Pressing the claim button checks a
 * holding limit and then sends the stored achievement key to the server.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementCollectionSlot : MonoBehaviour {

	/// <summary>
	/// Key sent with the claim request. It is set by setLoad or SetAchievementKey, whichever ran
	/// last.
	/// </summary>
	private string m_AchievementKey;

	private AchievementCollectionData m_data;

	public UISprite			spTitle;
	public UISprite			spSubTitle;
	public UIButton			btnGetReward;
	public GameObject		cover;

	public UISprite			spBlackRewardIcon;
	public UISprite			panRewardIcon;
	public UILabel			lblRewardCount;

	public AchievementCollectionGoal[] goals;

	public AchievementCollectionGoal reward;

	private string 			m_strEventColor 		= "[FFA81F]";
	private string			m_strNormalColor		= "[FFD800]";
	private string			m_strDescColor			= "[F1C387]";
	private string			m_strCountingColor		= "[FC9D37]";
	private string[]		m_strPercentageSprite	= new string[]{
				"text_DailyPercentage",
				"text_WeeklyPercentage",
				"text_MonthlyPercentage",
				string.Empty
			}; 

	private Dictionary<string, string> m_dicRewardName = new Dictionary<string, string>()
	{
		{"LIFE", "icon_Mreward_01"},
		{"MONEY", "icon_Mreward_02"},
		{"GOLD", "icon_Mreward_03"},
		{"CP", "icon_Mreward_04"},
		{"SUPER", "icon_Mreward_05"},

		{"POWER", "icon_Mreward_06"},
		{"SP", "icon_Mreward_07"},
		{"92_A_0", "icon_Mreward_08"},
		{"BEST", "icon_Mreward_09"},
		{"93_S_0", "icon_Mreward_10"},
	};

	private Dictionary<string, string> m_dicGoTo = new Dictionary<string, string>()
	{
		{"ICON01", "CHAMP_RANKING"},
		{"ICON02", "ADVENTURE"},
		{"ICON03", "RANKING"},
		{"ICON04", "RANKING"},
		{"ICON05", "SHOPCARD"},

		{"ICON06", "SHOPPET"},
		{"ICON07", "CHAMP_RANKING"},
		{"ICON08", "CHAMP_RANKING"},
		{"ICON09", "CHAMP_RANKING"},
		{"ICON010", "MISSION_DAILY"},

		{"ICON011", "PETEQUIP"},
		{"ICON012", "CHAREQUIP"},
		{"ICON013", "CHAREQUIP"},
		{"ICON014", "MISSION_WEEKLY"},
		{"ICON015", "CHAREQUIP"},
	};

	private int _idx;
	private float start_x;
	private float end_x;
	private float interval;

	void	Start()
	{
		// The claim handler is attached once, so it reads whatever m_data and key are current at
		// click time.
		UIEventListener.Get(btnGetReward.gameObject).onClick = OnBtnGetReward;
	}
		
	public void	setIndex( int idx )
	{
		_idx = idx;
	}
	
	public void setLoad( AchievementCollectionData _data )
	{
		// On null data the previous key is kept while m_data becomes null.
		if(_data != null) m_AchievementKey = _data.achievementId;
		m_data = _data;

		if(m_data == null) 
        {
            Debug.LogError("error - AchievementCollectionSlot:setLoad ");
            return;
        }
			
		spTitle.spriteName = m_data.title;

		// Only the listed ids get a numbered subtitle sprite; every other id hides it.
		switch(m_data.achievementId)
		{
		case "CA09":
		case "CA14":
		case "CA16":
		case "CA18":
			spSubTitle.spriteName = "text_achieve_num1";
			spSubTitle.gameObject.SetActive(true);
			break;
		case "CA10":
		case "CA15":
		case "CA17":
		case "CA19":
			spSubTitle.spriteName = "text_achieve_num2";
			spSubTitle.gameObject.SetActive(true);
			break;
		case "CA20":
			spSubTitle.spriteName = "text_achieve_num3";
			spSubTitle.gameObject.SetActive(true);
			break;
		case "CA21":
			spSubTitle.spriteName = "text_achieve_num4";
			spSubTitle.gameObject.SetActive(true);
			break;
		case "CA30":
			spSubTitle.spriteName = "text_achieve_num5";
			spSubTitle.gameObject.SetActive(true);
			break;
		default:
			spSubTitle.gameObject.SetActive(false);
			break;
		}

		spTitle.MakePixelPerfect();
		spSubTitle.MakePixelPerfect();

        if (m_data.isComplete)
        {
			cover.SetActive(true);
			btnGetReward.gameObject.SetActive(false);
		}
		else
		{		
			// The button stays visible, but its collider is off when the reward cannot be received
			// yet, so it shows the disabled color and ignores clicks.
			if(m_data.canRecieve())
			{
				btnGetReward.collider.enabled = true;
				btnGetReward.UpdateColor(true, true);
			}
			else
			{
				btnGetReward.collider.enabled = false;
				btnGetReward.UpdateColor(false, true);
			}
			btnGetReward.gameObject.SetActive(true);
			cover.SetActive(false);
		}

		reward.SetReward(m_data);

		// SetPosition calls SetGoal again for every shown goal, so its owned flag is the one that
		// remains.
		SetData();
		SetPosition();
	}
	
	public void OnClickReward(GameObject go)
	{
		
	}
	
	private void RewardUI(UISprite _Sprite, UILabel _Count, string _strReward)
	{
		
	}

	public void SetAchievementKey( string strKey )
	{
		m_AchievementKey = strKey;
	}

	private void SetData()
	{
		int idx = 0;
		// Goals are shown in the dictionary's enumeration order. Entries beyond goals.Length are
		// skipped, and unused cells are hidden below.
		foreach(string key in m_data.goals.Keys)
		{
			if(idx < goals.Length)
			{
				goals[idx].gameObject.SetActive(true);
				goals[idx].SetGoal(key, m_data.type, m_data.goals[key]);
			}
			
			idx++;
		}
		
		for(; idx < goals.Length; idx++)
			goals[idx].gameObject.SetActive(false);
	}

	//보상획득
	private void OnBtnGetReward(GameObject rObj)
	{
		//보유갯수 한계를 넘는지 체크.
		if ( AchievementManager.GetInstance().CheckRewardLimitHaveCount(m_data.reward, m_data.rewardAmount) )
			return;
		// Reached only when the limit check returned false. The server is told which achievement
		// to open by m_AchievementKey.
		NetworkManager.GetInstance().SendOpenRewardBox_Achievement( m_AchievementKey );
	}

	private void OnBtnGoUI(GameObject rObj)
	{		
	}

	private void SetPosition()
	{
		// Two goals span -185 to -5 with a step of 180, placing them at -185 and -5.
		if(m_data.goals.Count == 2)
		{
			start_x = -185;
			end_x = -5;
			interval = Mathf.Abs(start_x - end_x) / (float)(m_data.goals.Count - 1);
		}
		else if(m_data.goals.Count == 4)
		{
			// Four goals step 142 from -305, giving -305, -163, -21 and 121.
			start_x = -305;
			end_x = 170;
			interval = 142;
		}
		else if(m_data.goals.Count == 5)
		{
			// Five goals step 122 from -340, giving -340, -218, -96, 26 and 148.
			start_x = -340;
			end_x = 170;
			interval = 122;
		}
		else
		{
			start_x = -270;
			end_x = 80;
			// Other counts spread from -270 to 80: three goals give a step of 175; one goal
			// uses a step of 0, so the only slot is placed at start_x.
			interval = m_data.goals.Count > 1 ? Mathf.Abs(start_x - end_x)/(float)(m_data.goals.Count - 1) : 0f;
		}

		int idx = 0;
		foreach(string key in m_data.goals.Keys)
		{
			if(idx < goals.Length)
			{
				goals[idx].gameObject.SetActive(true);
				// A completed achievement passes false as the owned flag for every goal, whatever
				// the dictionary holds.
				goals[idx].SetGoal(key, m_data.type, m_data.isComplete?false:m_data.goals[key]);
				// Only x is set; each cell keeps its own y and z.
				goals[idx].transform.localPosition = new Vector3(idx * interval + start_x, goals[idx].transform.localPosition.y, goals[idx].transform.localPosition.z);
			}
			
			idx++;
		}
		
		for(; idx < goals.Length; idx++)
			goals[idx].gameObject.SetActive(false);
	}
}
