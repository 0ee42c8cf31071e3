/*
 * Shows a long achievement list in an NGUI clipped panel by creating only enough rows to fill the
 * view and reusing them while scrolling. setData clears old rows, stores the list and calls
 * setList, which instantiates rows and loads each one through setItemData. Each frame Update
 * derives the first visible row from the panel position; when it changes, the index setter calls
 * setPosition, which moves rows that left one end to the other and reloads them.
 */
using System.Collections.Generic;
using UnityEngine;

public class listGridNormal : MonoBehaviour
{
    public float tempHeight;
    
    public GameObject content;
	public GameObject content_collection;
	List<object>	dataList;
	private AchievementManager.ACHIEVEMENT_TYPE _type;

	private List<GameObject> itemList	= new List<GameObject>();

	public float		cellHeight		= 100f;
	
	private int			itemN;

	/// <summary>
	/// -9999 marks the clip origin as not yet read; if no parent UIPanel is found it stays -9999
	/// and is looked up again on the next read.
	/// </summary>
	private float		_pibotY			= -9999;
	
	private float pibotY{
		get{
			if(_pibotY == -9999){
				UIPanel panel	= NGUITools.FindInParents<UIPanel>(gameObject);
				if(panel != null){
					_pibotY	= panel.clipRange.y;
				}
			}
			return	_pibotY;
		}
	}

	[HideInInspector]	
	public int dumpItemN	= 1;

	private int				_index = 0;
	public	int index{
		get{ return _index; }
		set{
			// Equal or negative values are ignored, and larger ones are clamped, e.g. 50 entries
			// with 6 recycled rows caps the index at 44.
			if(this._index == value || value < 0)return;
			
			if(value > dataList.Count-itemList.Count)value = dataList.Count-itemList.Count;
			this._index	= value;
			setPosition();
		}
	}

	/// <summary>
	/// Sets the data.
	/// </summary>
	/// <param name='list'>
	/// 표시해야할 정보.
	/// </param>
	/// <param name='isResetPos'>
	/// 스크롤바의 위치를 초기화 할 것인지
	/// </param>
	public void setData(List<object> list, bool isResetPos, AchievementManager.ACHIEVEMENT_TYPE type){
		UIDraggablePanel draggablePanel	= NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		// The draggable panel's y is saved before the rows are rebuilt so it can be put back when
		// the scroll position should be kept.
		float	tempY	= draggablePanel.transform.localPosition.y;
		
		_type = type;
		removeAll();
		dataList	= list;
		setList();
		
		if(!isResetPos){
			draggablePanel.transform.localPosition	= new Vector3(draggablePanel.transform.localPosition.x , tempY , draggablePanel.transform.localPosition.z);
		}
			
		setPosition();
	}

	void setList(){
		if(content == null){
			Debug.LogError("listItem is Null");
			return;
		}
		
		UIPanel	panel	= NGUITools.FindInParents<UIPanel>(gameObject);
		if(panel == null || panel.clipping == UIDrawCall.Clipping.None)return;

		// e.g. a clip height of 400 with cellHeight 100 and dumpItemN 1 gives 4 + 2 + 2 = 8 rows,
		// or fewer if the data is shorter.
		int itemILimit	= Mathf.CeilToInt(panel.clipRange.w/cellHeight) + dumpItemN*2 + 2;	//2는 headerCell과 copybook Cell을 포함
		itemN		=	Mathf.Min(itemILimit, dataList.Count);
		GameObject	item;;
		// 아이템 갱신
		for(int i = 0 ; i < itemN ; i++){
			if (_type == AchievementManager.ACHIEVEMENT_TYPE.COLLECTION){
				item	= Instantiate(content_collection) as GameObject;
			}
			else{
				item	= Instantiate(content) as GameObject;
			}
				
			item.transform.parent	= transform;
			// The first row stays at row 0 and the last at the final data row; only the rows
			// between are added to itemList and recycled by setPosition.
			if(i == 0){
				item.transform.localPosition	= Vector3.forward * 150.0f;
			}else if(i == itemN - 1){
				item.transform.localPosition	= new Vector3(0, -(dataList.Count - 1)*cellHeight, 150.0f);
			}else{
				item.transform.localPosition	= new Vector3(0, -i*cellHeight, 150.0f);
				itemList.Add(item);
			}
			
			item.gameObject.SetActive(true);
			
			// 데이터 연동
			setItemData(item);
		}
	}

	void setItemData(GameObject item){
		try{
			Vector3 pos		= item.transform.localPosition;
			// The data index is read back from the row's y, e.g. y = -300 with cellHeight 100
			// gives entry 3; a bad index or cast is caught and logged below.
			int	number	= -(int )(pos.y / cellHeight);

			if(item.gameObject.activeSelf)
			{			
			if (_type == AchievementManager.ACHIEVEMENT_TYPE.COLLECTION){
					AchievementCollectionData data = (AchievementCollectionData)dataList[number];
					item.SendMessage("setLoad", data);
				}
				else{
					AchievementGeneralData data = (AchievementGeneralData)dataList[number];
					item.SendMessage("setLoad", data);
				}
			}
			else{
				//데이터 연동을 걸지 않는다.
			}
			
		}catch(System.Exception e){
			Debug.Log("INDEX EXCEPTION :  listGrid setItemData(), error : "+e.ToString());
		}
	}
	
	int checkFirstIndex(){
		UIPanel panel	= NGUITools.FindInParents<UIPanel>(gameObject);
		if(panel == null)return _index;
		
		return Mathf.FloorToInt(panel.transform.localPosition.y / cellHeight);
	}
	
	public	void	setPosition(){
		UIPanel panel	= NGUITools.FindInParents<UIPanel>(gameObject);
		if(panel == null)return;
		
		float	pbotCorrection	= panel.transform.localPosition.y;
		foreach(GameObject item in itemList){
			// A row above the top limit jumps down by the recycled row count, e.g. 6 rows of 100
			// move y -100 to -700, but only while it stays above the fixed last row.
			if(item.transform.localPosition.y + pbotCorrection > cellHeight + tempHeight){
				if(item.transform.localPosition.y - cellHeight * itemList.Count > -(dataList.Count-1)*cellHeight){
					item.transform.localPosition	= new Vector3(0, item.transform.localPosition.y - cellHeight * itemList.Count , 150.0f);
					setItemData(item);
				}
			}else if(item.transform.localPosition.y + pbotCorrection < -cellHeight * (itemList.Count - 2)){
				if(item.transform.localPosition.y  + cellHeight * itemList.Count <= -cellHeight){
					item.transform.localPosition	= new Vector3(0, item.transform.localPosition.y + cellHeight * itemList.Count, 150.0f);
					setItemData(item);
				}
			}
		}
	}
	
	public void removeAll(){
		itemList.Clear();
		// Every descendant except this object is destroyed, including the fixed first and last
		// rows that itemList does not hold.
		Transform[] children	= gameObject.GetComponentsInChildren<Transform>();
		foreach(Transform child in children){
			if(child.gameObject != gameObject){
				child.gameObject.active	= true;					
				GameObject.Destroy(child.gameObject);
			}
		}	
	}
	
void Update() {
	// Assigning index reaches setPosition only when the computed first row differs from the stored
	// one.
	index	= checkFirstIndex();
	UIDraggablePanel dp = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
	if (dp != null)
	{
		dp.UpdateScrollbars(true);
	}
}
}
