using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scrolling list of rows of one kind (ranking, message, invite and gift rows) that keeps a fixed
/// pool of row objects, cloned from listItem, and moves them along as the list scrolls. Each row
/// gets its data through the messages setIndex(int), setData(object) and setLoad(), which
/// RankingPanel and MessagePanel answer. The sibling listGridNormal does the same for achievement
/// rows.
/// </summary>
public class listGrid : MonoBehaviour
{
	/// <summary>The row to clone.</summary>
	public GameObject listItem;

	public float cellHeight = 100f;

	/// <summary>Rows kept beyond each edge of the visible area.</summary>
	[HideInInspector]
	public int dumpItemN = 1;

	/// <summary>Pool size when the list's panel gives no clip area to measure.</summary>
	public int defaultItemN = 8;

	private List<GameObject> _panels = new List<GameObject>();

	private List<object> _dataList = new List<object>();

	/// <summary>Data index shown by the first pooled row.</summary>
	private int _index;

	/// <summary>
	/// The pooled rows, made on first use. Callers hide the ones beyond their data before the data
	/// arrives.
	/// </summary>
	public List<GameObject> panels
	{
		get
		{
			makePanels();
			return _panels;
		}
	}

	void Awake()
	{
		makePanels();
	}

	private void makePanels()
	{
		if (_panels.Count > 0 || listItem == null)
		{
			return;
		}

		// Enough rows to cover the clip height plus dumpItemN on each side, e.g. clip height 500
		// and cellHeight 100 give 5 + 2 = 7 rows.
		int itemN = defaultItemN;
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (panel != null && panel.clipping != UIDrawCall.Clipping.None && panel.clipRange.w > 0f)
		{
			itemN = Mathf.CeilToInt(panel.clipRange.w / cellHeight) + dumpItemN * 2;
		}

		for (int i = 0; i < itemN; i++)
		{
			GameObject item = Instantiate(listItem) as GameObject;
			item.transform.parent = transform;
			item.transform.localScale = listItem.transform.localScale;
			item.transform.localPosition = new Vector3(0f, -i * cellHeight, 0f);
			item.SetActive(false);
			_panels.Add(item);
		}
		// The template itself is not part of the list.
		if (listItem.transform.IsChildOf(transform))
		{
			listItem.SetActive(false);
		}
	}

	/// <summary>
	/// Shows list from its first entry, or, when isResetPos is false, keeps the scroll position so a
	/// refresh does not jump.
	/// </summary>
	public void setData(List<object> list, bool isResetPos = true)
	{
		makePanels();
		_dataList = list ?? new List<object>();

		if (isResetPos)
		{
			_index = 0;
		}
		_index = clampIndex(_index);
		setRows();
	}

	private int clampIndex(int value)
	{
		int max = _dataList.Count - _panels.Count;
		if (value > max)
		{
			value = max;
		}
		if (value < 0)
		{
			value = 0;
		}
		return value;
	}

	/// <summary>
	/// Places every pooled row at its data index and hands it its entry; rows past the end of the
	/// data are hidden.
	/// </summary>
	private void setRows()
	{
		for (int i = 0; i < _panels.Count; i++)
		{
			GameObject item = _panels[i];
			int number = _index + i;
			if (number >= _dataList.Count)
			{
				item.SetActive(false);
				continue;
			}
			item.transform.localPosition = new Vector3(0f, -number * cellHeight, 0f);
			item.SetActive(true);
			setItemData(item, number);
		}
	}

	private void setItemData(GameObject item, int number)
	{
		try
		{
			item.SendMessage("setIndex", number, SendMessageOptions.DontRequireReceiver);
			item.SendMessage("setData", _dataList[number], SendMessageOptions.DontRequireReceiver);
			item.SendMessage("setLoad", SendMessageOptions.DontRequireReceiver);
		}
		catch (System.Exception e)
		{
			// A bad entry is logged and its row keeps what it showed before.
			Debug.Log("INDEX EXCEPTION :  listGrid setItemData(), error : " + e.ToString());
		}
	}

	/// <summary>
	/// The first data row in view: the panel moves up by cellHeight for each row scrolled past.
	/// </summary>
	private int checkFirstIndex()
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (panel == null)
		{
			return _index;
		}
		return Mathf.FloorToInt(panel.transform.localPosition.y / cellHeight) - dumpItemN;
	}

	void Update()
	{
		if (_panels.Count == 0 || _dataList.Count <= _panels.Count)
		{
			return;
		}
		int index = clampIndex(checkFirstIndex());
		if (index != _index)
		{
			_index = index;
			setRows();
		}
	}
}
