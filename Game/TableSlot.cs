using UnityEngine;

public class TableSlot : MonoBehaviour {

	private int m_Index;

	/// <summary>
	/// Index of this slot in a table; nothing here reads it.
	/// </summary>
	public int mIndex
	{
		get { return m_Index; }
		set { m_Index = value; }
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
