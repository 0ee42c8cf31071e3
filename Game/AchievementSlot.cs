/*
 * Shows one general achievement row: a title with its step number, a description built from a
 * format template, a main icon and a reward. setLoad fills all of these and shows one of three
 * buttons: a disabled complete button, a claim button, or a go-to button that opens the screen
 * named by the data's action. SetReward runs last and gives an icon to only two reward kinds.
 */
using UnityEngine;

public class AchievementSlot : MonoBehaviour {

	private string m_AchievementKey;
	private int _idx;

	private AchievementGeneralData m_data;

	public UIButton		btnGetReward;
	public UIButton		btnGoto;
	public UIButton		btnComplete;
	public UISprite		pnlMainIcon;
	public UILabel		lblName;
	public UILabel		lblDesc;
	public UISprite		spRewardIcon;
	public UILabel		lblRewardAmount;
	public GameObject	cover;

	private Vector3		vec3;

	/// <summary>
	/// NGUI color tags passed into the title and description templates as format arguments.
	/// </summary>
	private string 			m_strEventColor 		= "[FFA81F]";
	private string			m_strNormalColor		= "[FFD800]";
	private string			m_strDescColor			= "[F1C387]";
	private string			m_strCountingColor		= "[FC9D37]";
	
	void	Start()
	{
		UIEventListener.Get(btnGetReward.gameObject).onClick = OnBtnGetReward;
		UIEventListener.Get(btnGoto.gameObject).onClick = OnBtnGoUI;
	}
		
	public void setIndex( int idx )
	{
		_idx = idx;
	}

	public void SetAchievementKey( string strKey )
	{
		m_AchievementKey = strKey;
	}
	
	public void setLoad( AchievementGeneralData _data )
	{
		if(_data != null) m_AchievementKey = _data.achievementId;
		m_data = _data;

		if(m_data == null) 
        {
            Debug.LogError("error - AchievementCollectionSlot:setLoad ");
            return;
        }

		// The step is shown plus one, so step 0 appears as 1.
		lblName.text = string.Format(m_data.title, m_strNormalColor, (m_data.step + 1));

		switch(m_data.achievementId)
		{
		case "PA01":
		case "PA04":
			string strGoal = string.Empty;
			// Goals of at least 100000000 are shown divided by 100000000, and smaller ones divided
			// by 10000. For example, 300000000 shows 3 and 5000000 shows 500.
			if(m_data.goal >= 100000000)
				strGoal = string.Format("{0:#,##0}{1}억점", m_data.goal / 100000000, m_strDescColor);
			else
				strGoal = string.Format("{0:#,##0}{1}만점", m_data.goal / 10000, m_strDescColor);
			
			lblDesc.text = string.Format(m_data.description, m_strDescColor, m_strCountingColor, strGoal);
			break;
		case "PA19":
			lblDesc.text = string.Format(m_data.description, m_strDescColor, m_strCountingColor, m_data.goal, m_strDescColor);
			break;
		case "PA07":
		case "PA08":
		case "PA09":
		case "PA10":
		case "PA11":
		case "PA12":
		case "PA13":
		case "PA14":
		case "PA15":
		case "PA16":
		case "PA17":
		case "PA18":
		case "PA20":
		case "PA21":
		case "PA22":
		case "PA23":
		case "PA24":
		case "PA25":
			string ar = string.Empty;
			// Steps 0 and 1 pick the first two level texts; any higher step uses the third.
			if(m_data.step == 0)
				ar = TextDatas.ACHIEVEMENT_LEVEL_1;
			else if(m_data.step == 1)
				ar = TextDatas.ACHIEVEMENT_LEVEL_2;
			else
				ar = TextDatas.ACHIEVEMENT_LEVEL_3;

			// Progress is capped at the goal, so progress 12 against goal 10 shows 10.
			lblDesc.text = string.Format(m_data.description, 
			                             m_strDescColor,
			                             ar,
			                             m_strCountingColor, 
			                             (m_data.progress > m_data.goal)?m_data.goal:m_data.progress, 
			                             m_data.goal, 
			                             m_strDescColor);
			break;
		default:
			lblDesc.text = string.Format(m_data.description, 
			                             m_strDescColor, 
			                             m_strCountingColor, 
			                             (m_data.progress > m_data.goal)?m_data.goal:m_data.progress, 
			                             m_data.goal, 
			                             m_strDescColor);
			break;
		}

        if (m_data.isComplete)
        {
			cover.SetActive(true);
			btnGetReward.gameObject.SetActive(false);
			btnGoto.gameObject.SetActive(false);
			btnComplete.gameObject.SetActive(true);
			// The complete button is shown grayed with its collider off, so it only marks the
			// state.
			btnComplete.UpdateColor(false, true);
			btnComplete.collider.enabled = false;
		}
		else
		{
			cover.SetActive(false);
			// When the achievement is not complete, exactly one of the claim and go-to buttons is
			// shown, depending on canRecieve.
			if(m_data.canRecieve())
			{
				btnGetReward.gameObject.SetActive(true);
				btnGoto.gameObject.SetActive(false);
				btnComplete.gameObject.SetActive(false);
			}
			else
			{
				btnGetReward.gameObject.SetActive(false);
				btnGoto.gameObject.SetActive(true);
				btnComplete.gameObject.SetActive(false);
			}
		}

		pnlMainIcon.spriteName = m_data.iconName;
		pnlMainIcon.MakePixelPerfect();

		// The length checks keep Substring from throwing on short names. Icons with either prefix
		// are enlarged by 1.17 on x and y after MakePixelPerfect.
		if(pnlMainIcon.spriteName.Length > 13 && pnlMainIcon.spriteName.Substring(0, 14) == "icon_camp_boss")
		{
			vec3 = pnlMainIcon.transform.localScale;
			vec3.x = vec3.x *1.17f;
			vec3.y = vec3.y *1.17f;
			pnlMainIcon.transform.localScale = vec3;
		}

		if(pnlMainIcon.spriteName.Length > 19 && pnlMainIcon.spriteName.Substring(0, 20) == "icon_adventuremode_0")
		{
			vec3 = pnlMainIcon.transform.localScale;
			vec3.x = vec3.x *1.17f;
			vec3.y = vec3.y *1.17f;
			pnlMainIcon.transform.localScale = vec3;
		}

		UIPanel panel = gameObject.GetComponent<UIPanel>();
		if (panel != null)
		{
            // DestroyImmediate removes the component at once instead of at the end of the frame.
            NGUITools.DestroyImmediate(panel);
		}

		// 보상 설정
		SetReward(m_data);
	}

	public	void SetReward(AchievementGeneralData data)
	{
		// Only GOLD and MONEY get an icon here; other kinds hide it, and the amount is still
		// written.
		switch(data.reward)
		{
		case "GOLD":
			spRewardIcon.gameObject.SetActive(true);
			spRewardIcon.spriteName = "icon_Mreward_03";
			break;
		case "MONEY":
			spRewardIcon.gameObject.SetActive(true);
			spRewardIcon.spriteName = "icon_Mreward_02";
			break;
		default:
			spRewardIcon.gameObject.SetActive(false);
			break;
		}

		spRewardIcon.MakePixelPerfect();

		lblRewardAmount.text = string.Format("x{0}", data.rewardAmount);
	}

	//보상획득
	private void OnBtnGetReward(GameObject rObj)
	{
		//보유갯수 한계를 넘는지 체크.
		if ( AchievementManager.GetInstance().CheckRewardLimitHaveCount(m_data.reward, m_data.rewardAmount) )
			return;
		
		// Sent only after the holding limit check returned false.
		NetworkManager.GetInstance().SendOpenRewardBox_Achievement( m_AchievementKey );
	}

	private void OnBtnGoUI(GameObject rObj)
	{
		// This button is shown only while the achievement is incomplete and not receivable.
		UIManager.GetInstance().ViewGOTO( m_data.action );
		return;
	}
}
