/*
 * Pools copies of the prefab FieldObject in two lists, one for objects in play and one for parked
 * ready objects. GetNewObject takes a ready object, or instantiates one under the Main instance
 * when none is parked, and CreateNewObject pre-fills the ready list. Removal parks an object at
 * (-1000, -1000), deactivates it and moves it back to the ready list. InitSearch, IsLeftNextObject
 * and GetNextFieldObject walk the in-play list from its end toward index 0, and
 * RemoveNowSearchingObject removes the entry the walk currently points at.
 */
using UnityEngine;
using System.Collections;

public class FieldObjectManager : MonoBehaviour
{
	public ArrayList listFieldObjects;
	private ArrayList listReadyFieldObjects;
	public FieldObject targetObject;
	private FieldObject _tmpFieldObject;

	/// <summary>
	/// Mirrors listFieldObjects.Count; every method that changes that list resets it afterward, and
	/// the search bounds read it.
	/// </summary>
	public Xint _listFieldObjectsCount = 0;
	/// <summary>
	/// Cursor of the backward walk, one past the next entry to return: it equals the in-play count
	/// after InitSearch and 0 when the walk is done.
	/// </summary>
	public Xint _searchIndex = 0;
	FieldObject fo_tmp_CreateNewObject;
	FieldObject fo_tmp_RemoveUsingObject;
	int i_tmp;
	FieldObject fo_tmp_RemoveAllUsingObjectsFromMemory;


	private void Awake()
	{
		listFieldObjects = new ArrayList();
		listReadyFieldObjects = new ArrayList();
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

	/// <summary>
	/// Reuses the front of the ready list before instantiating. The object is appended to the end
	/// of the in-play list, so during a walk it lies above the cursor and is not visited until the
	/// next InitSearch.
	/// </summary>
	public FieldObject GetNewObject()
	{
		if (listReadyFieldObjects.Count == 0)
		{
			_tmpFieldObject = (FieldObject)Instantiate(targetObject);
			_tmpFieldObject.transform.parent = Main.GetInstance().transform;
		}
		else
		{
			_tmpFieldObject = (FieldObject)listReadyFieldObjects[0];

			_tmpFieldObject.gameObject.SetActive(true);

			listReadyFieldObjects.RemoveAt(0);
		}

		listFieldObjects.Add(_tmpFieldObject);

		_listFieldObjectsCount = listFieldObjects.Count;

		if (_tmpFieldObject.ani != null)
		{
			_tmpFieldObject.ani.Play();
		}

		return _tmpFieldObject;
	}

	/// <summary>
	/// Pre-fills the pool with makeNum parked, inactive copies; zero or a negative count adds none.
	/// Only these copies have RemoveColiderBodies called.
	/// </summary>
	public void CreateNewObject(int makeNum)
	{
		for (int i = 0; i < makeNum; i++)
		{
			fo_tmp_CreateNewObject = (FieldObject)Instantiate(targetObject);
			fo_tmp_CreateNewObject.transform.parent = Main.GetInstance().transform;
			fo_tmp_CreateNewObject.x = -1000.0f;
			fo_tmp_CreateNewObject.y = -1000.0f;
			fo_tmp_CreateNewObject.RenderPosition();
			fo_tmp_CreateNewObject.gameObject.SetActive(false);
			fo_tmp_CreateNewObject.RemoveColiderBodies();
			listReadyFieldObjects.Add(fo_tmp_CreateNewObject);
		}
	}

	/// <summary>
	/// An out-of-range index is caught: the cheat flag is set and nothing moves. Otherwise the
	/// object is parked and deactivated before it moves to the ready list.
	/// </summary>
	public void RemoveUsingObject(int index_p)
	{
		try
		{
			fo_tmp_RemoveUsingObject = (FieldObject)listFieldObjects[index_p];
		}
		catch
		{
			PerformanceManager.GetInstance().SetCheater();
			return;
		}
		fo_tmp_RemoveUsingObject.x = -1000.0f;
		fo_tmp_RemoveUsingObject.y = -1000.0f;
		fo_tmp_RemoveUsingObject.RenderPosition();
		fo_tmp_RemoveUsingObject.gameObject.SetActive(false);
		listReadyFieldObjects.Add(fo_tmp_RemoveUsingObject);
		listFieldObjects.RemoveAt(index_p);

		_listFieldObjectsCount = listFieldObjects.Count;
	}

	/// <summary>
	/// Runs in two passes: every in-play object is first parked through RemoveUsingObject, going
	/// from the end so indexes stay valid, then every ready object is destroyed. InitSearch then
	/// sets the cursor to the now-zero count.
	/// </summary>
	public void RemoveAllUsingObjectsFromMemory()
	{
		for (i_tmp = _listFieldObjectsCount - 1; i_tmp >= 0; i_tmp--)
		{
			RemoveUsingObject(i_tmp);
		}

		for (i_tmp = listReadyFieldObjects.Count - 1; i_tmp >= 0; i_tmp--)
		{
			fo_tmp_RemoveAllUsingObjectsFromMemory = (FieldObject)listReadyFieldObjects[i_tmp];
			Destroy(fo_tmp_RemoveAllUsingObjectsFromMemory.gameObject);
			listReadyFieldObjects.RemoveAt(i_tmp);

			_listFieldObjectsCount = listFieldObjects.Count;
		}
		InitSearch();
	}

	FieldObject RemoveUsingObject_f;
	/// <summary>
	/// Matches by reference and removes only the first match; if the object is not in play nothing
	/// happens.
	/// </summary>
	public void RemoveUsingObject(FieldObject targetObject_p)
	{
		for (int i = 0; i < _listFieldObjectsCount; i++)
		{
			try
			{
				RemoveUsingObject_f = (FieldObject)listFieldObjects[i];
			}
			catch
			{
				PerformanceManager.GetInstance().SetCheater();
				break;
			}
			if (RemoveUsingObject_f == targetObject_p)
			{
				RemoveUsingObject(i);
				break;
			}
		}
	}

	/// <summary>
	/// Because the walk goes backward, removing the current entry shifts only entries already
	/// visited. Example: with 3 objects the walk returns [2], [1], [0]; removing [1] when it is
	/// returned leaves [0] still at index 0 for the next call.
	/// </summary>
	public void RemoveNowSearchingObject()
	{
		if ((_searchIndex > -1) && (_searchIndex < _listFieldObjectsCount))
		{
			RemoveUsingObject(_searchIndex);
		}
	}

	public void InitSearch()
	{
		_searchIndex = _listFieldObjectsCount;
	}

	public bool IsLeftNextObject()
	{
		if (_searchIndex > 0)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Decrements before reading, so after InitSearch on 3 objects the first call returns index 2.
	/// Returns null once the cursor leaves 0..count-1.
	/// </summary>
	public FieldObject GetNextFieldObject()
	{
		_searchIndex--;
		if ((_listFieldObjectsCount > _searchIndex) && (_searchIndex > -1))
		{
			try
			{
				return (FieldObject)listFieldObjects[_searchIndex];
			}
			catch
			{
				PerformanceManager.GetInstance().SetCheater();
				return null;
			}
		}
		else
		{
			return null;
		}
	}
	
	public int GetNowSearchIndex()
	{
		return _searchIndex;
	}
}
