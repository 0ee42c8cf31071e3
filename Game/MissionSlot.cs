using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One row of the mission screen. UIPopupMission sends it SetMissionKey and then setLoad; the row
/// shows the mission of AdvancedMissionManager with its progress and reward, a button to claim the
/// reward once the goal is reached, and otherwise a button to the screen where the mission is done.
/// A mission's reward is "code:amount", e.g. "GOLD:10".
/// </summary>
public class MissionSlot : MonoBehaviour
{
	/// <summary>
	/// Reward icon sprite by reward code; the same icons as the achievement rewards.
	/// </summary>
	private static Dictionary<string, string> m_dicRewardName = new Dictionary<string, string>()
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

	public UILabel lblName;
	public UILabel lblDesc;
	public UILabel lblProgress;
	public UILabel lblReward;
	public UILabel lblLeftTime;
	public UISprite spIcon;
	public UISprite spReward;
	public UISlider sliderProgress;
	public UIButton btnGetReward;
	public UIButton btnGoto;
	/// <summary>Covers a row whose reward has been taken.</summary>
	public GameObject cover;

	private string m_strKey = string.Empty;

	private AdvancedMissionData m_data;

	/// <summary>
	/// The icon sprite of a reward code; unknown codes get an empty name.
	/// </summary>
	public static string GetRewardSpriteName(string rewardCode)
	{
		string name;
		if (rewardCode != null && m_dicRewardName.TryGetValue(rewardCode, out name))
		{
			return name;
		}
		return string.Empty;
	}

	void Start()
	{
		if (btnGetReward != null)
		{
			UIEventListener.Get(btnGetReward.gameObject).onClick = OnBtnGetReward;
		}
		if (btnGoto != null)
		{
			UIEventListener.Get(btnGoto.gameObject).onClick = OnBtnGoto;
		}
	}

	public void SetMissionKey(string strKey)
	{
		m_strKey = strKey;
	}

	public void setLoad()
	{
		m_data = AdvancedMissionManager.GetInstance().getAdvancedMissionData(m_strKey);
		if (m_data == null)
		{
			Debug.LogError("error - MissionSlot:setLoad " + m_strKey);
			return;
		}

		// The category's all-clear entry is named "COMPLETE" and shows the common bonus text.
		if (lblName != null)
		{
			lblName.text = m_data.name == "COMPLETE" ? TextDatas.MISSION_PERCENTAGE : m_data.name;
		}
		if (lblDesc != null)
		{
			lblDesc.text = m_data.desc;
		}
		int progress = m_data.progress > m_data.goal ? m_data.goal : m_data.progress;
		if (lblProgress != null)
		{
			lblProgress.text = string.Format("{0}/{1}", progress, m_data.goal);
		}
		if (sliderProgress != null)
		{
			sliderProgress.sliderValue = m_data.goal > 0 ? (float)progress / m_data.goal : 1f;
		}
		if (spIcon != null && !string.IsNullOrEmpty(m_data.icon))
		{
			spIcon.spriteName = m_data.icon;
			spIcon.MakePixelPerfect();
		}

		string[] reward = (m_data.reward ?? string.Empty).Split(':');
		if (spReward != null)
		{
			spReward.spriteName = GetRewardSpriteName(reward[0]);
			spReward.gameObject.SetActive(spReward.spriteName != string.Empty);
			spReward.MakePixelPerfect();
		}
		if (lblReward != null)
		{
			lblReward.text = reward.Length > 1 ? "x" + reward[1] : string.Empty;
		}

		bool isReceived = m_data.rcvrwd != 0;
		bool isRewardable = AdvancedMissionManager.IsRewardable(m_data);
		if (cover != null)
		{
			cover.SetActive(isReceived);
		}
		if (btnGetReward != null)
		{
			btnGetReward.gameObject.SetActive(isRewardable);
		}
		if (btnGoto != null)
		{
			btnGoto.gameObject.SetActive(!isReceived && !isRewardable && !string.IsNullOrEmpty(m_data.move));
		}
		RefreshLeftTime();
	}

	void Update()
	{
		RefreshLeftTime();
	}

	/// <summary>
	/// The time left until the mission's deadline, e.g. "3:05:09"; empty when it has none.
	/// </summary>
	private void RefreshLeftTime()
	{
		if (lblLeftTime == null || m_data == null)
		{
			return;
		}
		if (m_data.leftsec <= 0)
		{
			lblLeftTime.text = string.Empty;
			return;
		}
		System.TimeSpan left = m_data.dueDate - System.DateTime.Now;
		if (left.TotalSeconds < 0)
		{
			left = System.TimeSpan.Zero;
		}
		lblLeftTime.text = string.Format("{0}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
	}

	private void OnBtnGetReward(GameObject go)
	{
		if (m_data == null || !AdvancedMissionManager.IsRewardable(m_data))
		{
			return;
		}
		string[] reward = (m_data.reward ?? string.Empty).Split(':');
		int amount = 1;
		if (reward.Length > 1)
		{
			int.TryParse(reward[1], out amount);
		}
		// A reward that would go over what the player may hold is refused with a notice.
		if (AchievementManager.GetInstance().CheckRewardLimitHaveCount(reward[0], amount))
		{
			return;
		}
		NetworkManager.GetInstance().SendOpenRewardBox_Mission(m_strKey);
	}

	private void OnBtnGoto(GameObject go)
	{
		if (m_data != null)
		{
			UIManager.GetInstance().ViewGOTO(m_data.move);
		}
	}
}
