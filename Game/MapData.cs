/*
 * Parses one pipe-separated map block record and turns its ground, coin and hurdle substrings into
 * number arrays when asked. The MapDataBlock constructor keeps speed, group, type, an optional
 * list of item weights and the three raw substrings. The get methods split those strings again on
 * every call. CurvedMapDataBlock uses the same constructor but reads the strings in a different
 * layout: '*'-separated pairs for ground and '@'-separated groups for hurdles. getCoinArray also
 * draws a weighted random item slot and keeps its progress in static fields that all blocks share.
 */
using UnityEngine;

using System.Collections.Generic;
using System;
using System.Linq;

/// <summary>
/// Its methods have the same names as the base methods but are not overrides, so a call through a
/// MapDataBlock reference runs the base version.
/// </summary>
public class CurvedMapDataBlock : MapDataBlock
{
	public CurvedMapDataBlock ( string dataStr ) : base (dataStr)
	{
	}

	/// <summary>
	/// The part of each comma entry before '*' gives [first, second] from its '_' halves; "3_2*1_5"
	/// yields [3, 2]. A missing or unparseable number stays 0, because TryParse writes 0 when it
	/// fails.
	/// </summary>
	public List<int[]> getGroundArray()
	{
		List<int[]> returnArr = new List<int[]>();

		string[] tmp = groundStr.Split(',');

		for(int i =0; i < tmp.Length ; i++ ){
			string[] tmpSplit = tmp[i].Split('*');
			string[] tmpSplitPos = tmpSplit[0].Split('_');
			int[] addValue = new int[2];
			int.TryParse(tmpSplitPos[0], out addValue[0]);
			if(tmpSplitPos.Length>1){
				int.TryParse(tmpSplitPos[1], out addValue[1]);
			}
			returnArr.Add(addValue);
		}

		return returnArr;
	}

	/// <summary>
	/// The part of each comma entry after '*' gives the pair; "3_2*1_5" yields [1, 5].
	/// </summary>
	public List<int[]> getGroundArray2()
	{
		List<int[]> returnArr = new List<int[]>();


		string[] tmp = groundStr.Split(',');
		
		for(int i =0; i < tmp.Length ; i++ ){
			string[] tmpSplit = tmp[i].Split('*');
			int[] addArr = new int[2];
			//tmpSplit[1] = x,y

			if(tmpSplit.Length>1){
				string[] tmpSplitPos = tmpSplit[1].Split('_');
				if(tmpSplitPos.Length>1){
					int.TryParse(tmpSplitPos[0], out addArr[0]);
					int.TryParse(tmpSplitPos[1], out addArr[1]);
				}else{
					// An entry with no '_' after '*', or no '*' at all, gets [0, -1000]. This is
					// the same -1000 the base getGroundArray2 uses before it scales.
					addArr[0] = 0;
					addArr[1] = -1000;
				}
			}else{
				addArr[0] = 0;
				addArr[1] = -1000;
			}
				
			returnArr.Add(addArr);
		}
		
		return returnArr;
	}

	/// <summary>
	/// '@' separates groups, ',' separates points and '_' separates the two numbers; "1_2,3_4@5"
	/// yields [[[1,2],[3,4]],[[5,0]]]. An empty hurdleStr still yields one group holding [0,0],
	/// because splitting "" returns one empty string.
	/// </summary>
	public List<List<int[]>> gethurdleArray()
	{
		List<List<int[]>> returnArr = new List<List<int[]>>();
		
		string[] tmp = hurdleStr.Split('@');
		
		for(int i =0; i < tmp.Length ; i++ ){
			string[] tmpSplit = tmp[i].Split(',');

			List<int[]> returnValueArr = new List<int[]>();


			for(int j =0; j < tmpSplit.Length ; j++ ){
				string[] tmpSplitValue = tmpSplit[j].Split('_');
				int[] returnValue = new int[2];

				int.TryParse(tmpSplitValue[0], out returnValue[0]);

				if(tmpSplitValue.Length > 1){
					int.TryParse(tmpSplitValue[1], out returnValue[1]);
				}
				

				returnValueArr.Add(returnValue);
			}
			returnArr.Add(returnValueArr);
		}
		return returnArr;
	}
}
public class MapDataBlock
{
	public int speed;
	
	public string groupStr = "A";
	public string type = "A";
	public string groundStr = string.Empty;
	public string coinStr = string.Empty;
	public string hurdleStr = string.Empty;

	private int[] itemRateArr;

	private string _tmpStr;
	
	/// <summary>
	/// dataStr needs at least nine '|' fields, or indexing throws IndexOutOfRangeException. Field 0
	/// must be an integer for int.Parse. Fields 3 and 4 are never read.
	/// </summary>
	public MapDataBlock ( string dataStr )
	{
		string[] tmp = dataStr.Split('|');
		speed = int.Parse(tmp[0]);
		groupStr = tmp[1];
		type = tmp[2];


		// An empty field 5 leaves itemRateArr null, and getCoinArray then skips the weighted draw.
		if(tmp[5] == string.Empty){

		}else{
			// Each '_' part must parse as an int, so "30_70" gives weights [30, 70] and "30_"
			// throws FormatException.
			itemRateArr = tmp[5].Split('_').Select (s => int.Parse (s)).ToArray ();
		}

		groundStr = tmp[6];
		coinStr = tmp[7];
		hurdleStr = tmp[8];
	}

	/// <summary>
	/// These are static, so every block shares them. getCoinArray sets them and counts them down;
	/// -1 means no slot has been chosen.
	/// </summary>
	public static int selectedIdx = -1;

	public static int selectedLeng;

	/// <summary>
	/// Returns only the number before the first '_' in each comma entry; "4_1,2" yields [4, 2].
	/// </summary>
	public int[] getGroundArray()
	{
		string[] tmp = groundStr.Split(',');

		int[] returnArr = new int[tmp.Length];

		for(int i =0; i < tmp.Length ; i++ ){
			 string[] tmpSplit = tmp[i].Split('_');
			int.TryParse(tmpSplit[0], out returnArr[i]);
		}

		return returnArr;
	}

	/// <summary>
	/// Takes the second number of each entry, or -1000 when it is absent, and maps it to 90 +
	/// v*120. "4_1" gives 210, "4_x" parses to 0 and gives 90, and "2" gives -119910.
	/// </summary>
	public float[] getGroundArray2()
	{
		string[] tmp = groundStr.Split(',');
		
		float[] returnArr = new float[tmp.Length];
		
		for(int i =0; i < tmp.Length ; i++ ){
			string[] tmpSplit = tmp[i].Split('_');
			if(tmpSplit.Length>1){
				float.TryParse(tmpSplit[1], out returnArr[i]);
			}else{
				returnArr[i] = -1000f;
			}
			returnArr[i] = (120f * 0.75f)
				+ (returnArr[i] * 120f);
		}
		
		return returnArr;
	}

	/// <summary>
	/// '@' separates rows and ',' separates ints. A row with any non-integer value is logged and
	/// left out entirely rather than added in part.
	/// </summary>
	public List<int[]> getCoinArray()
	{
		List<int[]> returnArr = new List<int[]>();
		
		string[] tmp = coinStr.Split('@');

		foreach (string item in tmp) {
            try
            {
                returnArr.Add(item.Split(',').Select(s => int.Parse(s)).ToArray());
            }
            catch
            {
                Debug.Log("aA");
            }
		}
		// Range(0, 100) returns 0–99, and the weights are subtracted until the value goes
		// negative. With [30, 70] and 45, the steps are 15 then -55, which picks index 1. If the
		// weights add up to less than the draw, selectedIdx stays -1.
		if (itemRateArr != null && itemRateArr.Length > 0) {
			selectedIdx = -1;
			selectedLeng = itemRateArr.Length;
			var rNum = UnityEngine.Random.Range (0, 100);
			for (int i = 0; i < itemRateArr.Length; i++) {
				rNum -= itemRateArr [i];
				if (rNum < 0) {
					selectedIdx = i;
					break;
				}
			}
		}

		// This test runs once, before the scan. When this block has no weights, the static values
		// left by the previous call decide it.
		if (selectedLeng >= 1) {
			foreach (int[] arr in returnArr) {
				for (int i = 0, l = arr.Length; i < l; i++) {
					// Each value that Coin.CheckIsCoin rejects counts as one item slot, in reading
					// order. Only the slot reached when selectedIdx is 0 keeps its value. With
					// selectedIdx 1 and three such values, the first is zeroed, the second is kept
					// and the third is zeroed; with -1, all are zeroed.
					if (!Coin.CheckIsCoin (arr [i])) {
						if (selectedIdx != 0) {
							arr [i] = 0;
						}
						selectedIdx--;
						selectedLeng--;
					}
				}
			}
		}
		return returnArr;
	}


	private List<float[]> _tmpReturnGethurdleArray; 
	/// <summary>
	/// Every '_' part must parse as a float, so an empty hurdleStr throws. The list is stored in
	/// _tmpReturnGethurdleArray and replaced on each call.
	/// </summary>
	public List<float[]> gethurdleArray()
	{
		_tmpReturnGethurdleArray = new List<float[]>() ;
		
		string[] tmp = hurdleStr.Split(',');
		foreach (string item in tmp) {
			_tmpReturnGethurdleArray.Add(item.Split('_').Select(s=>float.Parse(s)).ToArray());
		}

		return _tmpReturnGethurdleArray;
	}
}
