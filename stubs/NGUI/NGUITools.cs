// Stand-in for NGUI 2's helpers: NGUITools (FindInParents, AddChild, DestroyImmediate) and
// NGUIMath.CalculateAbsoluteWidgetBounds.
using UnityEngine;

public static class NGUITools
{
	/// <summary>The component on the object or the nearest one above it.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null)
			return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T found = t.GetComponent<T>();
			if (found != null)
				return found;
		}
		return null;
	}

	/// <summary>A copy of the prefab under the parent, keeping the prefab's local position,
	/// rotation and scale, on the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (parent != null)
		{
			go.transform.SetParent(parent.transform, false);
			go.layer = parent.layer;
		}
		return go;
	}

	public static void DestroyImmediate(Object obj)
	{
		if (obj != null)
			Object.DestroyImmediate(obj);
	}
}

public static class NGUIMath
{
	/// <summary>The world-space box around the active widgets at and under the transform; each
	/// widget is its size (see UIWidget.localSize) scaled by its transform, placed by its pivot.
	/// An empty box at the transform when there are none.</summary>
	public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
	{
		UIWidget[] widgets = trans.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0)
			return new Bounds(trans.position, Vector3.zero);
		bool first = true;
		Bounds bounds = new Bounds();
		foreach (UIWidget w in widgets)
		{
			Vector2 size = w.localSize;
			float left = w.pivot == UIWidget.Pivot.Left ? 0f : w.pivot == UIWidget.Pivot.Right ? -size.x : -size.x * 0.5f;
			float bottom = -size.y * 0.5f;
			for (int corner = 0; corner < 4; corner++)
			{
				Vector3 local = new Vector3(left + (corner % 2) * size.x, bottom + (corner / 2) * size.y, 0f);
				Vector3 p = w.transform.TransformPoint(local);
				if (first)
				{
					bounds = new Bounds(p, Vector3.zero);
					first = false;
				}
				else
					bounds.Encapsulate(p);
			}
		}
		return bounds;
	}
}
