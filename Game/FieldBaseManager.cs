/*
 * Generic pool for any FieldObject type T, using the same protocol as the particle and big-stone
 * managers. Active objects live in listFieldObjects and parked ones in listReadyFieldObjects.
 * Parked objects sit at (-1000, -1000), inactive, and the oldest parked one is reused first. A
 * reverse walk runs from InitSearch through GetNextFieldObject, and the current entry can be
 * dropped with RemoveNowSearchingObject. The live count and search index pass through
 * MathDatas.ParseToMulti and ParseToNumber on every write and read.
 */
using UnityEngine;
using System.Collections.Generic;


public class FieldBaseManager<T> : MonoBehaviour where T : FieldObject
{	
	public List<T> listFieldObjects;
	private List<T> listReadyFieldObjects;

	private int __listFieldObjectsCount;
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
	public T targetObject;
	private T _tmpFieldObject;
	
	void Awake()
	{
		listFieldObjects = new List<T>();
        listReadyFieldObjects = new List<T>();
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
	public T GetNewObject()
	{
		if(listReadyFieldObjects.Count == 0)
		{
			// When nothing is parked, a new copy is made under Main's transform.
			_tmpFieldObject = (T) Instantiate(targetObject);			
			_tmpFieldObject.transform.parent = Main.GetInstance().transform;							
		}
		else 
		{
			_tmpFieldObject = (T) listReadyFieldObjects[0];			
			_tmpFieldObject.gameObject.SetActive(true);
			listReadyFieldObjects.RemoveAt(0);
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

    T tmp;
	/// <summary>
	/// Fills the pool ahead of time with makeNum inactive, parked objects that have their colliders
	/// removed.
	/// </summary>
	public void CreateNewObject(int makeNum)
	{		
		for(int i = 0 ; i < makeNum ; i ++)
		{
        tmp = (T) Instantiate(targetObject);
			tmp.transform.parent = Main.GetInstance().transform;
			tmp.x = -1000;
			tmp.y = -1000;
			tmp.RenderPosition();
            tmp.RemoveColiderBodies();
            tmp.gameObject.SetActive(false);
			listReadyFieldObjects.Add(tmp);
		}
	}

	public void RemoveUsingObject(int index_p)
	{
        // index_p must be a live index; later entries shift down by one after the RemoveAt.
        T fo = listFieldObjects[index_p];

        fo.x = -1000;
        fo.y = -1000;
        fo.RenderPosition();
        fo.gameObject.SetActive(false);
		listReadyFieldObjects.Add(fo);
		listFieldObjects.RemoveAt(index_p);
		_listFieldObjectsCount = listFieldObjects.Count;	
	}

	public void RemoveAllUsingObjectsFromMemory()
	{		
		// Snapshots the count and removes from the end, so each RemoveAt only shifts entries
		// already handled. The parked objects are then destroyed and the search index reset to 0.
		int loopCount = _listFieldObjectsCount;		
		for(int i = loopCount - 1 ; i >= 0 ; i --)
		{
			RemoveUsingObject(i);
		}
		for(int i = listReadyFieldObjects.Count - 1 ; i >= 0 ; i --)
		{
            T fo = listReadyFieldObjects[i];
			Destroy(fo.gameObject);
			listReadyFieldObjects.RemoveAt(i);
			_listFieldObjectsCount = listFieldObjects.Count;				
		}
		InitSearch();
	}
	public void RemoveUsingObject(T targetObject_p)
	{		
		// Searches forward and stops at the first reference match, so a duplicated entry loses
		// only its earliest occurrence.
		int loopCount = _listFieldObjectsCount;
		for(int i  = 0 ; i < loopCount ; i ++)
		{
            T fo = listFieldObjects[i];
			if(fo == targetObject_p)
			{	
				RemoveUsingObject(i);
				break;				
			}
		}
	}
	public void RemoveNowSearchingObject()
	{
		// Reads each property once so the bounds check and the removal use the same values.
		int nowIndex = _searchIndex;
		int currentCount = _listFieldObjectsCount;
		if(nowIndex > -1 && nowIndex < currentCount)
		{
			RemoveUsingObject(nowIndex);
		}
	}
	public void InitSearch()
	{
		 _searchIndex = _listFieldObjectsCount;
	}
	public bool IsLeftNextObject()
	{
		int nowIndex = _searchIndex;
		if(nowIndex > 0)
		{
			return true;
		}
		return false;
	}
	public T GetNextFieldObject()
	{
		// Steps down before reading. With 2 live objects, the search starts at 2, and calls return
		// index 1, then 0, then null. An exception is counted through ActivationErrorCount and
		// returns null.
		_searchIndex --;
		int nowIndex = _searchIndex;
		int currentCount = _listFieldObjectsCount;

		if(currentCount > nowIndex && nowIndex > -1)
		{
			try
			{
				return listFieldObjects[nowIndex];
			}
			catch(System.Exception e)
			{
				Main.GetInstance().ActivationErrorCount();
				return null;
			}
		}
		return null;
	}
	public int GetNowSearchIndex()
	{
		return _searchIndex;
	}
	
}
