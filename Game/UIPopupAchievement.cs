/*
 * Shows the achievement popup with three tabs: collection, running and normal. Open resets the tab
 * to collection, closes other popups, hides the shared cover and draws the list through Refresh.
 * Each tab click goes to SetDrawAchievementList, which stores the tab in m_Type. It then fetches
 * that tab's list from AchievementManager, sizes the grid rows, hands the list to listGridNormal,
 * and updates the reward counts, the tab focus and the description text.
 */
using UnityEngine;

public class UIPopupAchievement : UIPopupBase
{
	public struct MissionData
	{
		public string Title;
	}

    public listTable m_listTable;
	public UITable uiTable;
	public UIDraggablePanel draggablePanel;
	public UIPanel clippingPanel;
	
	/// <summary>
	/// Tab currently drawn; Refresh redraws whatever tab this holds.
	/// </summary>
	private AchievementManager.ACHIEVEMENT_TYPE	m_Type;

	public MissionTypeButton btnCollection;
	public MissionTypeButton btnRun;
	public MissionTypeButton btnNormal;

	public UILabel			lblDesc;

	public TableSlot		m_AchievementCollectionSlot;
	public TableSlot 		m_AchievementSlot;

	private bool bRefresh = false;
	
	public listGridNormal listGridNormal;
	
	void Start()
	{
		UIEventListener.Get(btnCollection.gameObject).onClick   = (GameObject go)=> OnSelectCollection(go);
		UIEventListener.Get(btnRun.gameObject).onClick   		= (GameObject go)=> OnSelectRun(go);
		UIEventListener.Get(btnNormal.gameObject).onClick    	= (GameObject go)=> OnSelectNormal(go);
	}
	
	public override void Open()
	{
		// Every Open starts on the collection tab, whatever tab was showing before.
		m_Type = AchievementManager.ACHIEVEMENT_TYPE.COLLECTION;

		UIManager.GetInstance().CloseAllPopups();
		
		base.Open();
		UIManager.GetInstance().popupCover.SetActive(false);

		gameObject.SetActive(true);
		Refresh(true);
	}
	
	public void Refresh( bool bRepos )
	{
		// Refresh does nothing while the popup is hidden, so a redraw requested while it is closed
		// is dropped.
		if( gameObject.activeSelf == false )
			return;
		
		SetDrawAchievementList( m_Type, bRepos );
	}
	
	/// <summary>
	/// Destroys every child under the table, activating each one before it is destroyed.
	/// </summary>
	void itemClear()
	{
		foreach( Transform child in uiTable.transform )
		{
			if( child.gameObject != uiTable.gameObject)
			{
				child.gameObject.SetActive(true);
				Destroy( child.gameObject );
			}
		}
		
	}

	private void    SetDrawAchievementList( AchievementManager.ACHIEVEMENT_TYPE _type, bool bRepos = true )
	{
		m_Type = _type;

		var lst = AchievementManager.GetInstance().getAchievementList( _type );
		// Collection rows get a cell height of 210 and the other two tabs get 115; SetGrid must
		// run before setData so rows use the new height.
		if( _type == AchievementManager.ACHIEVEMENT_TYPE.COLLECTION)
			SetGrid(210);
		else
			SetGrid(115);

		listGridNormal.setData(lst,true,_type);

		// Both slot objects are hidden after every redraw.
		m_AchievementCollectionSlot.gameObject.SetActive(false);
		m_AchievementSlot.gameObject.SetActive(false);

		btnCollection.SetCompleteCount( AchievementManager.GetInstance().collectionRewardCount);
		btnRun.SetCompleteCount( AchievementManager.GetInstance().runRewardCount);
		btnNormal.SetCompleteCount( AchievementManager.GetInstance().generalRewardCount);

		SelectBtn( m_Type );

		if( _type == AchievementManager.ACHIEVEMENT_TYPE.COLLECTION)
			lblDesc.text = TextDatas.ACHIEVEMENT_COMMENT_1;
		else
			lblDesc.text = TextDatas.ACHIEVEMENT_COMMENT_2;
	}

	public void OnSelectCollection(GameObject Object)
	{
		SetDrawAchievementList(AchievementManager.ACHIEVEMENT_TYPE.COLLECTION);
	}
	
	public void OnSelectRun(GameObject Object)
	{
		SetDrawAchievementList(AchievementManager.ACHIEVEMENT_TYPE.RUNNING);
	}

	public void OnSelectNormal(GameObject Object)
	{
		SetDrawAchievementList(AchievementManager.ACHIEVEMENT_TYPE.NORMAL);
	}

	/// <summary>
	/// Clears focus on all three buttons first, so exactly one is focused for a known type; an
	/// unknown type logs an error and leaves none focused.
	/// </summary>
	void SelectBtn(AchievementManager.ACHIEVEMENT_TYPE type)
	{
		btnCollection.SetFocus( false );
		btnRun.SetFocus( false);
		btnNormal.SetFocus( false);

		if( type == AchievementManager.ACHIEVEMENT_TYPE.COLLECTION)
		{
			btnCollection.SetFocus( true );
		}
		else if( type == AchievementManager.ACHIEVEMENT_TYPE.RUNNING)
		{
			btnRun.SetFocus( true );
		}
		else if( type == AchievementManager.ACHIEVEMENT_TYPE.NORMAL)
		{
			btnNormal.SetFocus( true );
		}
		else
		{
			Debug.LogError("error UIPopupMission:SelectBtn : " + type);	
		}
	}

	/// <summary>
	/// Finds the drag and clip panels on the table's parent when they are not assigned, then resets
	/// the clip position and clip range on every tab switch.
	/// </summary>
	void SetGrid( float cellHeight )
	{
		if(draggablePanel == null)
		{
			draggablePanel = uiTable.transform.parent.GetComponent<UIDraggablePanel>();
		}
		if(clippingPanel == null)
		{
			clippingPanel = uiTable.transform.parent.GetComponent<UIPanel>();
		}

		draggablePanel.GetComponent<UIDraggablePanel>().DisableSpring();

		clippingPanel.transform.localPosition	= new Vector3(0, 0, 0);
		clippingPanel.clipRange					= new Vector4(0, -28, 897, 400);
		clippingPanel.clipSoftness				= Vector2.zero;

		listGridNormal.cellHeight				= cellHeight;
	}
}
