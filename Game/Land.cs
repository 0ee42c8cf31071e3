/*
 * Land tile that remembers the last tile index it was given, so callers can tell when it has been
 * reassigned.
 */
using UnityEngine;

public class Land : FieldObject
{ 
	public bool isAbsItem;
	public int sprInd;
	
	public float dropStart;
	
	private int _lastTileIndex = -1;
	
	public Transform tran;
	
	void Start ()
	{
		_lastTileIndex = -1;
		marginY = -50f;
		tran = transform;
	}
	
	private void SetLastIndex(int index_p)
	{
		_lastTileIndex = index_p;
	}
	
	/// <summary>
	/// Only on a change does it clear isAbsItem and return true. The index starts at -1, so the
	/// first index counts as new.
	/// </summary>
	public bool IsNewIndex(int index_p)
	{
		if ( _lastTileIndex != index_p ) {
			isAbsItem = false;
			
			SetLastIndex(index_p);
			
			return true;
		}
		
		return false;
	}
}
