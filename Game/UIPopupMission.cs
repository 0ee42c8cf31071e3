/*
 * Mission popup with daily, weekly, monthly and event tabs. Open resets to the daily tab and sets
 * a flag so the next Update builds the list. Each tab click either asks the server to refresh
 * missions or rebuilds the table from AdvancedMissionManager entries whose key prefix matches the
 * tab. A rebuild clones one slot per mission from a completed or pending template, updates each
 * tab's reward count and description, and highlights the selected tab. Update also keeps checking
 * whether the current tab needs a refresh, and prompts when no other popup or loading panel is up.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPopupMission : UIPopupBase
{
	#region UI
	public listTable m_listTable;
	public UITable uiTable;
	public UIDraggablePanel panel;
	
	public struct MissionData
	{
		public string Title;
	};
	
	
	/// <summary>
	/// The current tab. Refresh and Update both act on it.
	/// </summary>
	MSSN_CATEGORY m_Type;

	public MissionTypeButton btnDaily, btnWeekly, btnMonthly, btnEvent;
	public UILabel lblDesc;
	public TableSlot m_MissionSlot;
	public TableSlot m_CompleteMissionSlot;

	public GameObject enditem;

	/// <summary>
	/// Set in Open and cleared by the first Update, which delays the first draw until the popup's
	/// next frame.
	/// </summary>
	private bool bRefresh;
	#endregion
	
	
	void Start()
	{
		// These handlers are assigned with =, so they replace any other onClick handler on these
		// buttons.
		UIEventListener.Get (btnDaily.gameObject).onClick = OnSelectDaily;
		UIEventListener.Get (btnWeekly.gameObject).onClick = OnSelectWeekly;
		UIEventListener.Get (btnMonthly.gameObject).onClick = OnSelectMonthly;
		UIEventListener.Get (btnEvent.gameObject).onClick = OnSelectEvent;
	}
	

	public override void Open()
	{
		m_Type = MSSN_CATEGORY.DAILY;
		UIManager.GetInstance().CloseAllPopups();
		base.Open();
		gameObject.SetActive(true);

		bRefresh = true;
	}

	public void Refresh(bool bRepos)
	{
		// A redraw is skipped while the popup is inactive.
		if(!gameObject.activeSelf)return;
		SetDrawMissionList(m_Type, bRepos);
	}


	private void itemClear()
	{
		// Destroys every child object under uiTable, activating each one first.
		foreach (Transform child in uiTable.transform )
		{
			if (child.gameObject != uiTable.gameObject ) {

				child.gameObject.SetActive(true);
				Destroy(child.gameObject);
			}
		}
	}
	
	private void SetDrawMissionList(MSSN_CATEGORY Missiontype, bool bRepos = true)
	{
		m_Type = Missiontype;

		List<AdvancedMissionData> m_List = AdvancedMissionManager.GetInstance().getMissionList(m_Type);
		
		List<TableSlot> slotList = new List<TableSlot>();
		
		for( int i = 0 ; i < m_List.Count; ++i )
		{

			// Mission keys are separated by semicolons, and the first part must equal the category
			// name. For example, on the weekly tab a key starting "WEEKLY;COMPLETE" uses the
			// completed template, and any other second part uses the pending template.
			string[] str = m_List[i].m_strKey.Split(';');
			if(str[0] != Missiontype.ToString()) continue;

			TableSlot item = null;
			
			if( str[1] == "COMPLETE" )
			{
				item = NGUITools.AddChild(m_listTable.gameObject, m_CompleteMissionSlot.gameObject).GetComponent<TableSlot>();
			}				
			else
			{
				item = NGUITools.AddChild(m_listTable.gameObject, m_MissionSlot.gameObject).GetComponent<TableSlot>();
			}				
	
			item.gameObject.SetActive(true);
			// SendMessage calls the methods by name on the slot's components, so the key is set
			// before setLoad runs.
			item.gameObject.SendMessage("SetMissionKey", m_List[i].m_strKey);
			item.gameObject.SendMessage("setLoad");
			slotList.Add( item );
		}

		m_listTable.setData(slotList, bRepos);

		// The templates are hidden after cloning. The clones were activated explicitly above, so
		// they stay visible.
		m_CompleteMissionSlot.gameObject.SetActive(false);
		m_MissionSlot.gameObject.SetActive(false);

		// The event tab is shown only when the manager reports an event mission.
		btnEvent.gameObject.SetActive(AdvancedMissionManager.GetInstance().isEventMission());

	
		btnDaily.SetCompleteCount( AdvancedMissionManager.GetInstance().getPossibleRewardCount(MSSN_CATEGORY.DAILY));
		btnWeekly.SetCompleteCount( AdvancedMissionManager.GetInstance().getPossibleRewardCount(MSSN_CATEGORY.WEEKLY));
		btnMonthly.SetCompleteCount( AdvancedMissionManager.GetInstance().getPossibleRewardCount(MSSN_CATEGORY.MONTHLY));
		btnEvent.SetCompleteCount( AdvancedMissionManager.GetInstance().getPossibleRewardCount(MSSN_CATEGORY.EVENT));
		
		if(m_Type == MSSN_CATEGORY.DAILY)
		{
			lblDesc.text = TextDatas.ADVANCEDMISSION_COMPLETE_DAILY;
		}
		else if(m_Type == MSSN_CATEGORY.WEEKLY)
		{
			lblDesc.text = TextDatas.ADVANCEDMISSION_COMPLETE_WEEKLY;
		}
		else if(m_Type == MSSN_CATEGORY.MONTHLY)
		{
			lblDesc.text = TextDatas.ADVANCEDMISSION_COMPLETE_MONTHLY;
		}
		else if(m_Type == MSSN_CATEGORY.EVENT)
		{
			lblDesc.text = TextDatas.ADVANCEDMISSION_NEXT_DAY_EVENT;
		}
		else
		{
			lblDesc.text = string.Empty;
		}

		SelectBtn(m_Type);
	}

	
	public void OnSelectDaily(GameObject Object)
	{
		// If this tab's missions need refreshing, the server request replaces the redraw and no
		// list is drawn here.
		if(AdvancedMissionManager.GetInstance().CheckRefreshMission(MSSN_CATEGORY.DAILY))
		{
			OnSendMissionRefresh();
			return;
		}
		SetDrawMissionList(MSSN_CATEGORY.DAILY, true);
	}
	
	public void OnSelectWeekly(GameObject Object)
	{
		if(AdvancedMissionManager.GetInstance().CheckRefreshMission(MSSN_CATEGORY.WEEKLY))
		{
			OnSendMissionRefresh();
			return;
		}
		SetDrawMissionList(MSSN_CATEGORY.WEEKLY, true);
	}
	
	public void OnSelectMonthly(GameObject Object)
	{
		if(AdvancedMissionManager.GetInstance().CheckRefreshMission(MSSN_CATEGORY.MONTHLY))
		{
			OnSendMissionRefresh();
			return;
		}
		SetDrawMissionList(MSSN_CATEGORY.MONTHLY, true);
	}

	public void OnSelectEvent(GameObject Object)
	{
		if(AdvancedMissionManager.GetInstance().CheckRefreshMission(MSSN_CATEGORY.EVENT))
		{
			OnSendMissionRefresh();
			return;
		}
		SetDrawMissionList(MSSN_CATEGORY.EVENT, true);
	}
	
	private void SelectBtn(MSSN_CATEGORY type)
	{
		btnDaily.SetFocus(false);
		btnWeekly.SetFocus(false);
		btnMonthly.SetFocus(false);
		btnEvent.SetFocus(false);
		
		if(type == MSSN_CATEGORY.DAILY)
		{
			btnDaily.SetFocus(true);
		}
		else if(type == MSSN_CATEGORY.WEEKLY)
		{
			btnWeekly.SetFocus(true);
		}
		else if(type == MSSN_CATEGORY.MONTHLY)
		{
			btnMonthly.SetFocus(true);
		}
		else if(type == MSSN_CATEGORY.EVENT)
		{
			btnEvent.SetFocus(true);
		}
		else
		{
			Debug.LogError("error UIPopupMission:SelectBtn : " + type);
		}
	}


	void Update()
	{
		if(bRefresh) 
		{
			Refresh(true);
			bRefresh = false;
		}
		
		// This runs every frame while the popup is active. The prompt appears only when no default
		// system popup and no loading panel are showing, and its OK sends the refresh request.
		if(UISystemPopup.IsPopupDefault() == false && UISystemPopup.GetInstance().loadingProgressPanel.activeSelf == false && AdvancedMissionManager.GetInstance().CheckRefreshMission(m_Type))
		{
			UISystemPopup.OpenPopup(string.Empty, TextDatas.ADVANCEDMISSION_NEXT_DAY_MISSION, "ok", OnSendMissionRefresh);
		}
	}

	
	private void OnSendMissionRefresh()
	{
		NetworkManager.GetInstance().SendOpenMissionBox();   
	}
}
