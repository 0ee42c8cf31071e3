/*
 * Groups the lists that describe a map, with element types matching the MapDataBlock parse
 * results; the constructor only creates each list empty.
 */
using UnityEngine;

using System.Collections.Generic;

public class MapDataArray
{
	public List<int> mapDatas;
	public List<float> mapFootHoldDatas;
	public List<float> mapSpeedDatas;
	public List<int[]> mapItemDatas;
	public List<float[]> mapHurdleDatas;
	public List<List<int[]>> mapMultiHurdleDatas;

	public List<int[]> curvedMapDatas;
	public List<int[]> curvedFootHoldDatas;

	/// <summary>
	/// Every list starts empty rather than null, so callers can Add to it at once.
	/// </summary>
	public MapDataArray ()
	{
		curvedMapDatas = new List<int[]>();

		mapDatas = new List<int> ();
		curvedFootHoldDatas = new List<int[]> ();
		mapFootHoldDatas = new List<float> ();
		mapSpeedDatas = new List<float> ();
		mapItemDatas = new List<int[]> ();
		mapHurdleDatas = new List<float[]> ();
		mapMultiHurdleDatas = new List<List<int[]>>();
	}
}
