/*
 * Lists the player's unlocked vehicles in pages of eight slots, four across and two down, and
 * marks the one selected in the adventure settings popup. Awake creates the slots once. Refresh
 * rebuilds the list in the shop's vehicle order and redraws, while the page buttons only redraw.
 * Clicking a slot opens the detail view for that slot's vehicle code.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIVehicleListForAdventure : MonoBehaviour {
	
	public UIPopupAdventureSetting advenSetting;
	public UIButton btnPrev;
	public UIButton btnNext;
	
	public VehicleSlotForAdventure slotPrefab;



	const int maxSlotX = 4; 
	const int maxSlotY = 2;
	
	
	const float _position_x = -51;
	const float _position_y = 23;
	
	const float _width = 140;
	/// <summary>
	/// Negative, so the second row is placed below the first.
	/// </summary>
	const float _height = -173;
	
	VehicleSlotForAdventure[] vehicleSlots;
	
	List<String> listVehicle = new List<String>();
	
	
	int _page = 0;
	int _page_max = 0;
	
	void Awake()
	{
		UIEventListener.Get(btnPrev.gameObject).onClick = OnBtnPrev;
		UIEventListener.Get(btnNext.gameObject).onClick = OnBtnNext;
		
		int total = maxSlotX * maxSlotY;
		vehicleSlots = new VehicleSlotForAdventure[total];
		for (int i=0; i<total; i++)
		{
			// The slots are created once and reused; drawVehicleList only moves, fills or hides
			// them.
			vehicleSlots[i] = (VehicleSlotForAdventure)Instantiate(slotPrefab);
			vehicleSlots[i].transform.parent = this.transform;
			UIEventListener.Get(vehicleSlots[i].gameObject).onClick= OnClickSlot;
		}
	}
	/// <summary>
	/// Passing false keeps the current page instead of going back to the first.
	/// </summary>
	public void Open(bool isFirstPage = true)
	{
		this.gameObject.SetActive(true);
		if( isFirstPage)
			_page = 0;
		
		Refresh();
	}
	
	public void Refresh()
	{
		setVehicleListInHave();
		drawVehicleList();
	}

	void setVehicleListInHave()
	{
		listVehicle.Clear();
		
		ShopDatas datas = ShopDatas.GetInstance();
		PlayerInfo info = PlayerInfo.GetInstance();
		
		
		for (int i=0; i < datas.vehicleList.Length; i++)
		{
			string type = datas.vehicleList[i];
			
			if(!info.IsUnlockedVehicle(type))
			{
				continue;
			}
			
			listVehicle.Add(type);
		}
	}
	void drawVehicleList()
	{
		for (int i=0; i < maxSlotX * maxSlotY; i++)
		{
			// Slot i on page p shows entry i + 8p. Slot 5 sits at column 1, row 1, so x = -51 +
			// 140 = 89 and y = 23 - 173 = -150.
			int index = i + _page * (maxSlotX * maxSlotY) ;
			if (index < listVehicle.Count)
			{
				
				vehicleSlots[i].gameObject.SetActive(true);
				vehicleSlots[i].transform.localPosition = new Vector3	(_position_x + (i % maxSlotX)* _width, 	_position_y + (i / maxSlotX) * _height, 0);
				vehicleSlots[i].SetData(listVehicle[index]);
				// The marker reads the selected vehicle through UIManager's popupAdventureSetting,
				// not through the advenSetting field.
				if(UIManager.GetInstance().popupAdventureSetting.selectVehicle == listVehicle[index])
				{
					vehicleSlots[i].spAdventureEquip.gameObject.SetActive(true);
				}
				else
				{
					vehicleSlots[i].spAdventureEquip.gameObject.SetActive(false);
				}
			}
			else
			{
				vehicleSlots[i].gameObject.SetActive(false);
			}
		}
		
		// Index of the last page: 17 vehicles give ceil(2.125) - 1 = 2. An empty list gives -1,
		// which hides both arrows just as a single page does.
		_page_max = (int)Mathf.Ceil(listVehicle.Count / (float)(maxSlotX*maxSlotY)) - 1;
		
		if(_page_max <= 0)
		{
			btnPrev.gameObject.SetActive(false);
			btnNext.gameObject.SetActive(false);
		}
		else if(_page <= 0)
		{
			btnPrev.gameObject.SetActive(false);
			btnNext.gameObject.SetActive(true);
		}
		else if(_page == _page_max)
		{
			btnPrev.gameObject.SetActive(true);
			btnNext.gameObject.SetActive(false);
		}
		else
		{
			btnPrev.gameObject.SetActive(true);
			btnNext.gameObject.SetActive(true);
		}
	}
	
	void OnBtnPrev( GameObject go)
	{
		if(0 < _page)
		{
			_page--;
			drawVehicleList();
		}
	}
	void OnBtnNext( GameObject go)
	{
		if( _page < _page_max)
		{
			_page++;
			drawVehicleList();
		}
	}
	
	public void OnClickSlot(GameObject go)
	{
		UIManager.GetInstance().popupAdventureSetting.detail.Open(go.GetComponent<VehicleSlotForAdventure>().code);
	}	
}
