/*
 * Pools BossParticleEffect instances. Inactive copies wait in a ready list, and GetNewObject moves
 * one into the in-use list, instantiating from targetObject only when the ready list is empty.
 * Searching runs backward: InitSearch sets the index to the in-use count, and GetNextFieldObject
 * decrements it before reading. Because of this, removing the current entry during a loop does not
 * skip any other entry. The count and the index are stored through MathDatas.ParseToMulti and read
 * back through ParseToNumber on every access.
 */
using UnityEngine;
using System.Timers;
using System.Collections.Generic;

public class FieldBossEffectManager : MonoBehaviour {
	
	private int i;
	
	[HideInInspector] public List<BossParticleEffect> listFieldObjects;
	private List<BossParticleEffect> listReadyFieldObjects;
	private int __listFieldObjectsCount;
	/// <summary>
	/// Mirrors listFieldObjects.Count; each add or remove reassigns it, and the loops below are
	/// bounded by it.
	/// </summary>
	public int _listFieldObjectsCount
	{
		get
		{
			return MathDatas.ParseToNumber(__listFieldObjectsCount);
		}
		set
		{
			__listFieldObjectsCount = MathDatas.ParseToMulti(value);
		}
	}

	private int __searchIndex;
	public int _searchIndex
	{
		get
		{
			return MathDatas.ParseToNumber(__searchIndex);
		}
		set
		{
			__searchIndex = MathDatas.ParseToMulti(value);
		}
	}
	public BossParticleEffect targetObject;

	private BossParticleEffect _tmpFieldObject;
	private BossParticleEffect tmpeff;

	void Awake () {
		listFieldObjects = new List<BossParticleEffect>();
		listReadyFieldObjects = new List<BossParticleEffect>();
		_listFieldObjectsCount = 0;
		InitSearch();
	}
	
	public int GetReadyObjectsNum() {
		return listReadyFieldObjects.Count;
	}
	
	public int GetUsingObjectsNum() {
		return _listFieldObjectsCount;
	}
	
	public BossParticleEffect GetNewObject()
	{
		if(listReadyFieldObjects.Count == 0) {
			_tmpFieldObject = (BossParticleEffect)(Instantiate(targetObject));
            _tmpFieldObject.transform.parent = Main.GetInstance().transform;
		}
		else 
		{
			// Reuses the first ready object and reactivates it, because pooled objects are kept
			// inactive.
			_tmpFieldObject = listReadyFieldObjects[0];
			_tmpFieldObject.gameObject.SetActive(true);
			listReadyFieldObjects.RemoveAt(0);
		}
		
		listFieldObjects.Add(_tmpFieldObject);
        _listFieldObjectsCount = listFieldObjects.Count;
		
		if(_tmpFieldObject.ani != null)
        {
			_tmpFieldObject.ani.Play();
		}
		
		return _tmpFieldObject;
	}
	
	public void CreateNewObject(int makeNum)
	{
		// Pre-fills the pool with inactive copies parked at (-1000, -1000), with collider bodies
		// removed.
		for (i=0; i<makeNum; i++)
		{
			tmpeff = (BossParticleEffect)(Instantiate(targetObject));
            tmpeff.transform.parent = Main.GetInstance().transform;
            tmpeff.x = -1000;
			tmpeff.y = -1000;
			tmpeff.RenderPosition();
			
			tmpeff.RemoveColiderBodies();
			
			tmpeff.gameObject.SetActive(false);
			listReadyFieldObjects.Add(tmpeff);
		}
	}
	
	public void RemoveUsingObject(int index_p)
	{
		// Parks the object, deactivates it and returns it to the ready list; later in-use entries
		// shift down by one.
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
		// Walks backward so that each RemoveAt leaves the entries not yet visited at their
		// indexes.
		for (i=_listFieldObjectsCount-1; i>=0; i--)
		{
			RemoveUsingObject(i);
		}
	}
	
	public void RemoveAllUsingObjectsFromMemory()
	{
		for (i=_listFieldObjectsCount-1; i>=0; i--)
		{
			RemoveUsingObject(i);
		}
		
		BossParticleEffect fo;
		// Destroys every ready object, so the pool afterwards holds nothing and InitSearch resets
		// the index to 0.
		for (i=listReadyFieldObjects.Count-1; i>=0; i--)
		{
			fo = listReadyFieldObjects[i];
			Destroy(fo.gameObject);
			listReadyFieldObjects.RemoveAt(i);
			_listFieldObjectsCount = listFieldObjects.Count;
		}
		
		InitSearch();
	}
	
	public void RemoveUsingObject(FieldObject targetObject_p)
	{
		for (i=0; i<_listFieldObjectsCount; i++)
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
		// An out-of-range index does nothing; for example, right after InitSearch the index equals
		// the count.
		if(_searchIndex > -1 && _searchIndex < _listFieldObjectsCount)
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
		// True while at least one entry remains below the current index.
		if(_searchIndex > 0)
			return true;
		return false;
	}
	
	public BossParticleEffect GetNextFieldObject() {
		_searchIndex--;
		if(_listFieldObjectsCount > _searchIndex && _searchIndex > -1)
        {
			try {
				return listFieldObjects[_searchIndex];
			}
			catch {
				// An indexing failure is counted through Main.ActivationErrorCount, and the call
				// returns null like the out-of-range case.
				Main.GetInstance().ActivationErrorCount();
			}
		}
		return null;
	}
	
	public int GetNowSearchIndex()
	{
		return _searchIndex;
	}
}
