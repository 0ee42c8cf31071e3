/*
 * Pool of Bigstone objects that keeps active stones in listFieldObjects and parked ones in a
 * Stack. Because of the stack, the most recently parked stone is the first one reused.
 * GetNewObject pops a stone, or instantiates a new one when the stack is empty, and
 * RemoveUsingObject moves a stone to (-1000, -1000), deactivates it and pushes it. Callers walk
 * active stones from the end with InitSearch and GetNextFieldObject, and can drop the current one
 * with RemoveNowSearchingObject. Count and index values are written through MathDatas.ParseToMulti
 * and read through ParseToNumber.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class FieldBigstoneManager : MonoBehaviour
{
	[HideInInspector]
	public List<Bigstone> listFieldObjects;
	private Stack<Bigstone> listReadyFieldObjects;
	int i;
	

	private int __listFieldObjectsCount;
	/// <summary>
	/// Holds a stored copy of the live count, so it must be set again after every list change.
	/// </summary>
	public int _listFieldObjectsCount
	{
		set { __listFieldObjectsCount = MathDatas.ParseToMulti(value); }
		get { return MathDatas.ParseToNumber(__listFieldObjectsCount); }
	}
	
	private int __searchIndex;
	public int _searchIndex
	{
		set { __searchIndex = MathDatas.ParseToMulti(value); }
		get { return MathDatas.ParseToNumber(__searchIndex); }
	}
	public Bigstone targetObject;
	private Bigstone _tmpFieldObject;

	void Awake()
	{
		listFieldObjects = new List<Bigstone>();
		listReadyFieldObjects = new Stack<Bigstone>();
		_listFieldObjectsCount = 0;
		InitSearch();
	}
	public int GetReadyObjectsNum()
	{
		return listReadyFieldObjects.Count;
	}
	public int GetUsingObjectsNum()
	{
		return _listFieldObjectsCount;									
	}	
	public Bigstone GetNewObject()
	{
		if(listReadyFieldObjects.Count == 0)
		{
			// When nothing is parked, a fresh copy is made under Main's transform.
			_tmpFieldObject = (Bigstone) Instantiate(targetObject);			
			_tmpFieldObject.transform.parent = Main.GetInstance().transform;							
		}
		else 
		{
			_tmpFieldObject = (Bigstone) listReadyFieldObjects.Pop();									
			_tmpFieldObject.gameObject.SetActive(true);			
		}
		listFieldObjects.Add(_tmpFieldObject);		
		_listFieldObjectsCount = listFieldObjects.Count;
		// Starts the animation, when present, on each hand-out.
		if(_tmpFieldObject.ani != null)
		{
			_tmpFieldObject.ani.Play();
		}
		return _tmpFieldObject;
	}
	/// <summary>
	/// Pushes makeNum inactive, parked stones with colliders removed so later requests don't need
	/// to instantiate.
	/// </summary>
	public void CreateNewObject(int makeNum)
	{		
		for(i = 0 ; i < makeNum ; i ++)
		{
			Bigstone newObject = (Bigstone) Instantiate(targetObject);			
			newObject.transform.parent = Main.GetInstance().transform;
			newObject.x = -1000;
			newObject.y = -1000;
			newObject.RenderPosition();
			newObject.RemoveColiderBodies();
			newObject.gameObject.SetActive(false);
			listReadyFieldObjects.Push(newObject);
		}		
	}
	
	/// <summary>
	/// index_p must be a valid live index; later stones shift down by one.
	/// </summary>
	public void RemoveUsingObject(int index_p)
	{
		Bigstone fo = listFieldObjects[index_p];
		fo.x = -1000;
		fo.y = -1000;
		fo.RenderPosition();

		fo.gameObject.SetActive(false);
		listReadyFieldObjects.Push(fo);
		listFieldObjects.RemoveAt(index_p);
		_listFieldObjectsCount = listFieldObjects.Count;	
	}
	public void RemoveAllUsingObjects()
	{
		// Removes from the end so every index still to be visited stays valid.
		for(i = _listFieldObjectsCount - 1 ; i >= 0 ; i --)
		{
			RemoveUsingObject(i);
		}
	}
	public void RemoveAllUsingObjectsFromMemory()
	{
		for(i = _listFieldObjectsCount - 1 ; i >= 0 ; i --)
		{
			RemoveUsingObject(i);
		}
		// i only counts the pops; each pass destroys the top of the stack until it is empty.
		for(i = listReadyFieldObjects.Count -1 ; i >= 0 ; i --)
		{
			Bigstone fo = listReadyFieldObjects.Pop();
			Destroy(fo.gameObject);
			_listFieldObjectsCount = listFieldObjects.Count;				
		}
		InitSearch();
	}
	/// <summary>
	/// Compares references and removes only the first match.
	/// </summary>
	public void RemoveUsingObject(FieldObject targetObject_p)
	{
		for(i = 0 ; i < _listFieldObjectsCount ; i ++)
		{
			if(listFieldObjects[i] == targetObject_p)
			{
				RemoveUsingObject(i);
				break;
			}
		}
	}
	public void RemoveNowSearchingObject()
	{
		// Ignored once the search index has left the live range, for example at -1.
		if(_searchIndex > -1 && _searchIndex < _listFieldObjectsCount)
		{
			RemoveUsingObject(_searchIndex);
		}
	}
	public void InitSearch()
	{
		_searchIndex = _listFieldObjectsCount ;
	}
	public bool IsLeftNextObject()
	{
		if(_searchIndex > 0)
		{
			return true;
		}
		return false;
	}
	public Bigstone GetNextFieldObject()
	{
		// Steps down before reading. With 4 live stones, the calls return indices 3, 2, 1 and 0,
		// then null. Any exception is counted through ActivationErrorCount and gives null.
		_searchIndex --;
		if(_listFieldObjectsCount > _searchIndex && _searchIndex > -1)
		{
			try{
			return (Bigstone)listFieldObjects[_searchIndex];
			}catch(System.Exception e){
				Main.GetInstance().ActivationErrorCount();
			}
			return null;	
		}
		return null;
	}
	public int GetNowSearchIndex()
	{
		return _searchIndex;
	}

}
