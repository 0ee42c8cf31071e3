using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scrolling table of slots that its owner makes as children (mission rows, achievement rows):
/// setData stacks the given slots from the top, one cellHeight apart, numbers them, and removes the
/// slots of the last fill.
/// </summary>
public class listTable : MonoBehaviour
{
	public float cellHeight = 110f;

	private List<TableSlot> _slots = new List<TableSlot>();

	public List<TableSlot> slots
	{
		get { return _slots; }
	}

	/// <summary>
	/// isResetPos scrolls back to the first slot; otherwise the scroll position stays.
	/// </summary>
	public void setData(List<TableSlot> list, bool isResetPos)
	{
		List<TableSlot> olds = _slots;
		_slots = list ?? new List<TableSlot>();

		// The slots of the last fill that are not in the new list go; other children (such as the
		// owner's hidden templates) are left alone.
		for (int i = 0; i < olds.Count; i++)
		{
			if (olds[i] != null && !_slots.Contains(olds[i]))
			{
				olds[i].gameObject.SetActive(false);
				Destroy(olds[i].gameObject);
			}
		}

		for (int i = 0; i < _slots.Count; i++)
		{
			if (_slots[i] == null)
			{
				continue;
			}
			_slots[i].mIndex = i;
			_slots[i].transform.localPosition = new Vector3(0f, -i * cellHeight, _slots[i].transform.localPosition.z);
		}

		UIDraggablePanel draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		if (draggablePanel != null)
		{
			if (isResetPos)
			{
				draggablePanel.ResetPosition();
			}
			draggablePanel.UpdateScrollbars(true);
		}
	}
}
