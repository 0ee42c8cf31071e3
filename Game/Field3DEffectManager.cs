/*
 * Object pool for Particle3D effects, with live objects in listFieldObjects and parked ones in
 * listReadyFieldObjects. GetNewObject reuses the first parked object or instantiates targetObject
 * under Main's transform. RemoveUsingObject moves an object to (-1000, -1000), deactivates it and
 * parks it. Callers walk live objects from the end: InitSearch sets _searchIndex to the live
 * count, GetNextFieldObject steps it down, and RemoveNowSearchingObject drops the current entry
 * without disturbing lower, unvisited ones. The count and index are stored through
 * MathDatas.ParseToMulti and read back through ParseToNumber.
 */
using UnityEngine;
using System.Collections.Generic;


public class Field3DEffectManager : MonoBehaviour
{
	[HideInInspector]
	public List<Particle3D> listFieldObjects;
	private List<Particle3D> listReadyFieldObjects;
	int i;

	private int __listFieldObjectsCount;
	/// <summary>
	/// Holds a separate copy of the live count rather than deriving it, so it must be reassigned
	/// after every change to listFieldObjects.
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
	public Particle3D targetObject;
	private Particle3D _tmpFieldObject;

	void Awake()
	{
		listFieldObjects = new List<Particle3D>();
		listReadyFieldObjects = new List<Particle3D>();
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
	public Particle3D GetNewObject()
	{
		if(listReadyFieldObjects.Count == 0)
		{
			// An empty pool grows on demand by making a fresh copy.
			_tmpFieldObject = (Particle3D) Instantiate(targetObject);	
			_tmpFieldObject.transform.parent = Main.GetInstance().transform;		
		}
		else 
		{
			_tmpFieldObject = (Particle3D) listReadyFieldObjects[0];									
			_tmpFieldObject.gameObject.SetActive(true);
			listReadyFieldObjects.RemoveAt(0);
		}
		listFieldObjects.Add(_tmpFieldObject);		
		_listFieldObjectsCount = listFieldObjects.Count;
		// Starts the object's animation on every hand-out, when it has one.
		if(_tmpFieldObject.ani != null)
		{
			_tmpFieldObject.ani.Play();
		}
		return _tmpFieldObject;
	}
	Particle3D tmpeff;
	/// <summary>
	/// Prewarms the pool with makeNum inactive, parked objects that have their colliders removed.
	/// </summary>
	public void CreateNewObject(int makeNum)
	{		
		for(i = 0 ; i < makeNum ; i ++)
		{
			tmpeff = (Particle3D) Instantiate(targetObject);							
			tmpeff.transform.parent = Main.GetInstance().transform;
			tmpeff.x = -1000;
			tmpeff.y = -1000;
			tmpeff.RenderPosition();
			tmpeff.RemoveColiderBodies();
			tmpeff.gameObject.SetActive(false);
			listReadyFieldObjects.Add(tmpeff);
		}		
	}
	
	/// <summary>
	/// index_p must be a valid live index. Entries after it shift down by one.
	/// </summary>
	public void RemoveUsingObject(int index_p)
	{
		tmpeff = listFieldObjects[index_p];
		tmpeff.x = -1000;
		tmpeff.y = -1000;
		tmpeff.RenderPosition();

		tmpeff.gameObject.SetActive(false);
		listReadyFieldObjects.Add(tmpeff);
		listFieldObjects.RemoveAt(index_p);
		_listFieldObjectsCount = listFieldObjects.Count;	
	}
	public void RemoveAllUsingObjects()
	{
		// Runs backwards so each RemoveAt leaves the remaining lower indices unchanged.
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
		// Also destroys every parked object, leaving both lists empty; InitSearch then resets the
		// index to 0.
		for(i = listReadyFieldObjects.Count -1 ; i >= 0 ; i --)
		{
			Particle3D fo = listReadyFieldObjects[i];
			Destroy(fo.gameObject);
			listReadyFieldObjects.RemoveAt(i);
			_listFieldObjectsCount = listFieldObjects.Count;				
		}
		InitSearch();
	}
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
	/// <summary>
	/// Acts only while the index points at a live object, so it does nothing once a search has
	/// reached -1.
	/// </summary>
	public void RemoveNowSearchingObject()
	{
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
	/// <summary>
	/// Decrements before reading. With 3 live objects, InitSearch gives 3, and successive calls
	/// return indices 2, 1 and 0, then null at -1. An exception is counted through
	/// ActivationErrorCount and yields null.
	/// </summary>
	public Particle3D GetNextFieldObject()
	{
		_searchIndex --;
		if(_listFieldObjectsCount > _searchIndex && _searchIndex > -1)
		{
			try{
			return listFieldObjects[_searchIndex];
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
