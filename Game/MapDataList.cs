/*
 * Parses map strings from the CurvedMapDataStr singleton into nested lookups keyed by speed, then
 * group string, then type, each ending in a list of CurvedMapDataBlock. setMapDatas fills the
 * normal lookup and four fever lookups, and setAdventrueMapData fills the adventure one. Getters
 * pick one random group per speed and one random block per type, then append that block's ground,
 * foothold, coin and hurdle arrays to a new MapDataArray, adding one speed value per ground row so
 * mapSpeedDatas stays index-aligned with curvedMapDatas. Every getter except the tutorial one
 * reads these lookups, so the matching loader must run first. Many scratch fields are shared
 * between methods, and parsingMap reads curvedMapSpeedDic, which its caller must set immediately
 * before.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

/// <summary>
/// 맵 데이터를 랜덤으로 리스트로 뽑아주는 객체 입니다.
/// 각각 다른 유니크한 맵 데이터객체가 되도록 설정하였습니다.
/// 
/// 하나를 완전히 뽑아낸 것과
/// 각 그룹과 타입을 나누고 100, 200, 300속도대역으로 나누고, 
/// 그 순서 대로 한번씩 리턴하는 부분이 있습니다.
/// </summary>
public class MapDataList : MonoBehaviour {
	public const string TYPE_NORMAL = "";
	public const string TYPE_WORLDRANKING = "WORLD";
	
	private const string MAP_TYPE_LOCK = "LOCK";
	
	
	
	
	/// <summary>
	/// 맵 히스토리
	/// </summary>
	public Dictionary<string, Dictionary<string, string>> mapHistory;
	public List<int>stageIndexes;
	private bool _isItemProbability = false;
	
	
	
	public string type;
	private bool _isChangeTypeForItemSetting;
	
	/// <summary>
	/// Scratch block reused by the loaders and by the finish, boss and tutorial builders; after any
	/// of them it holds the last block parsed or picked.
	/// </summary>
	private CurvedMapDataBlock mdb;
	/// <summary>
	/// Group-level dictionary for the current block's speed while a loader inserts that block.
	/// </summary>
	private Dictionary<string, Dictionary<string, List<CurvedMapDataBlock>>> tmpCurvedMapSpeedDic;
	private Dictionary<string, List<CurvedMapDataBlock>> mapGroupDic;
	private List<CurvedMapDataBlock> mapList;
	/// <summary>
	/// Result slot read by getAllData. It is set to null when loading starts and is filled only
	/// when the coroutine finishes or getCurvedTutorialData runs.
	/// </summary>
	private MapDataArray loadingDataCurvedMap;
	/// <summary>
	/// Number of blocks the loading coroutine has appended so far; getNowLoadingCount exposes it as
	/// progress.
	/// </summary>
	private int loading_NowMapCount;
	public List<int> mapDataRanIdx;
	private int getDataAtSpeed_length;
	private Dictionary<float, Dictionary<string, Dictionary<string, List<MapDataBlock>>>> targetDic;
	private MapDataArray retData;
	private string grKey;
	private Dictionary<string, List<MapDataBlock>> mapSpeedDic;
	private int getDataAtSpeed_k;
	private List<float> speedDatas;
	/// <summary>
	/// Count of type entries visited in the current getCurvedDataAtSpeed call.
	/// </summary>
	private int getDataAtSpeed_mapIndex;
	/// <summary>
	/// Type position at which the next paged call for the same speed resumes; 0 means start from
	/// the first type.
	/// </summary>
	private int getDataAtSpeed_mapIndexLast;
	/// <summary>
	/// Speed of the last call that returned a partial page. It is 0 after a page runs to
	/// completion.
	/// </summary>
	private float getDataAtSpeed_lastSpeed;
	private List<MapDataBlock> mdbList;
	private MapDataBlock db;
	private Dictionary<string, List<CurvedMapDataBlock>> curvedMapSpeedDic;
	private List<CurvedMapDataBlock> tmpMdbList;
	private CurvedMapDataBlock tmpDb;
	/// <summary>
	/// Points at either the adventure lookup or the normal lookup, chosen again on each call that
	/// uses it.
	/// </summary>
	private Dictionary<float, Dictionary<string, Dictionary<string, List<CurvedMapDataBlock>>>> tmpCurvedMapDataDic;
	private List<CurvedMapDataBlock> curvedMdbList;
	private CurvedMapDataBlock curvedDB;
	/// <summary>
	/// Layout is speed, then group string, then type, then the list of blocks sharing all three.
	/// </summary>
	private Dictionary<float, Dictionary<string, Dictionary<string, List<CurvedMapDataBlock>>>> curvedMapDataDic = new Dictionary<float, Dictionary<string, Dictionary<string, List<CurvedMapDataBlock>>>>();
	private Dictionary<float, Dictionary<string, Dictionary<string, List<CurvedMapDataBlock>>>> feverCurvedMapDataDic = new Dictionary<float, Dictionary<string, Dictionary<string, List<CurvedMapDataBlock>>>>();
	private Dictionary<float, Dictionary<string, Dictionary<string, List<CurvedMapDataBlock>>>> superFeverCurvedMapDataDic = new Dictionary<float, Dictionary<string, Dictionary<string, List<CurvedMapDataBlock>>>>();
	private Dictionary<float, Dictionary<string, Dictionary<string, List<CurvedMapDataBlock>>>> daisyFeverCurvedMapDataDic = new Dictionary<float, Dictionary<string, Dictionary<string, List<CurvedMapDataBlock>>>>();
	private Dictionary<float, Dictionary<string, Dictionary<string, List<CurvedMapDataBlock>>>> specialFeverCurvedMapDataDic = new Dictionary<float, Dictionary<string, Dictionary<string, List<CurvedMapDataBlock>>>>();
	private Dictionary<float, Dictionary<string, Dictionary<string, List<CurvedMapDataBlock>>>> adventureCurvedMapDataDic = new Dictionary<float, Dictionary<string, Dictionary<string, List<CurvedMapDataBlock>>>>();
	
	void Start ()
	{
	}
	
	/// <summary>
	/// Clears and rebuilds the normal lookup and the four fever lookups from their string lists.
	/// Blocks with the same speed, group and type share one list. For example, two strings that
	/// both parse to the same speed, group and type give a list of two, and each is then drawn half
	/// the time for that type.
	/// </summary>
	public void setMapDatas()
	{
		
		
		
		
		{
			curvedMapDataDic.Clear();
			
			foreach (string strData_p in CurvedMapDataStr.GetInstance().curevedMapDataList)
			{
				// Blank or whitespace-only lines are skipped before parsing. The fever loops below
				// have no such check, so they pass every string to the constructor.
				if (strData_p.Trim().Length == 0)
					continue;
				
				mdb = new CurvedMapDataBlock(strData_p);
				
				// Get-or-create at each of the three levels, so the first block with a new speed,
				// group or type creates the missing dictionary or list.
				if (curvedMapDataDic.ContainsKey(mdb.speed)) 
				{
					tmpCurvedMapSpeedDic = curvedMapDataDic[mdb.speed];
				}else									{
					tmpCurvedMapSpeedDic = new Dictionary<string, Dictionary<string, List<CurvedMapDataBlock>>>();
					curvedMapDataDic.Add(mdb.speed, tmpCurvedMapSpeedDic);
				}
				if (tmpCurvedMapSpeedDic.ContainsKey(mdb.groupStr)) 
				{
					mapGroupDic = tmpCurvedMapSpeedDic[mdb.groupStr];
				}else                                   {
					mapGroupDic = new  Dictionary<string, List<CurvedMapDataBlock>>();
					tmpCurvedMapSpeedDic.Add(mdb.groupStr, mapGroupDic);
				}
				if (mapGroupDic.ContainsKey(mdb.type))
				{
					mapList = mapGroupDic[mdb.type];
				}else                                  {
					mapList = new List<CurvedMapDataBlock>();
					mapGroupDic.Add(mdb.type, mapList);
				}
				mapList.Add(mdb);
			}
			////////
			feverCurvedMapDataDic.Clear();
			// Same insertion as above, but into the fever lookup.
			foreach (string strData_p in CurvedMapDataStr.GetInstance().feverDataList)
			{
				mdb = new CurvedMapDataBlock(strData_p);
				
				if (feverCurvedMapDataDic.ContainsKey(mdb.speed)) 
				{
					tmpCurvedMapSpeedDic = feverCurvedMapDataDic[mdb.speed];
				}else									{
					tmpCurvedMapSpeedDic = new Dictionary<string, Dictionary<string, List<CurvedMapDataBlock>>>();
					feverCurvedMapDataDic.Add(mdb.speed, tmpCurvedMapSpeedDic);
				}
				if (tmpCurvedMapSpeedDic.ContainsKey(mdb.groupStr)) 
				{
					mapGroupDic = tmpCurvedMapSpeedDic[mdb.groupStr];
				}else                                   {
					mapGroupDic = new  Dictionary<string, List<CurvedMapDataBlock>>();
					tmpCurvedMapSpeedDic.Add(mdb.groupStr, mapGroupDic);
				}
				if (mapGroupDic.ContainsKey(mdb.type))
				{
					mapList = mapGroupDic[mdb.type];
				}else                                  {
					mapList = new List<CurvedMapDataBlock>();
					mapGroupDic.Add(mdb.type, mapList);
				}
				mapList.Add(mdb);
			}
			
			//////////
			superFeverCurvedMapDataDic.Clear();
			foreach (string strData_p in CurvedMapDataStr.GetInstance().superfeverList)
			{
				mdb = new CurvedMapDataBlock(strData_p);
				
				if (superFeverCurvedMapDataDic.ContainsKey(mdb.speed)) 
				{
					tmpCurvedMapSpeedDic = superFeverCurvedMapDataDic[mdb.speed];
				}else									{
					tmpCurvedMapSpeedDic = new Dictionary<string, Dictionary<string, List<CurvedMapDataBlock>>>();
					superFeverCurvedMapDataDic.Add(mdb.speed, tmpCurvedMapSpeedDic);
				}
				if (tmpCurvedMapSpeedDic.ContainsKey(mdb.groupStr)) 
				{
					mapGroupDic = tmpCurvedMapSpeedDic[mdb.groupStr];
				}else                                   {
					mapGroupDic = new  Dictionary<string, List<CurvedMapDataBlock>>();
					tmpCurvedMapSpeedDic.Add(mdb.groupStr, mapGroupDic);
				}
				if (mapGroupDic.ContainsKey(mdb.type))
				{
					mapList = mapGroupDic[mdb.type];
				}else                                  {
					mapList = new List<CurvedMapDataBlock>();
					mapGroupDic.Add(mdb.type, mapList);
				}
				mapList.Add(mdb);
			}
			
			///////
			daisyFeverCurvedMapDataDic.Clear();
			foreach (string strData_p in CurvedMapDataStr.GetInstance().daisyfeverList)
			{
				mdb = new CurvedMapDataBlock(strData_p);
				
				if (daisyFeverCurvedMapDataDic.ContainsKey(mdb.speed)) 
				{
					tmpCurvedMapSpeedDic = daisyFeverCurvedMapDataDic[mdb.speed];
				}else									{
					tmpCurvedMapSpeedDic = new Dictionary<string, Dictionary<string, List<CurvedMapDataBlock>>>();
					daisyFeverCurvedMapDataDic.Add(mdb.speed, tmpCurvedMapSpeedDic);
				}
				if (tmpCurvedMapSpeedDic.ContainsKey(mdb.groupStr)) 
				{
					mapGroupDic = tmpCurvedMapSpeedDic[mdb.groupStr];
				}else                                   {
					mapGroupDic = new  Dictionary<string, List<CurvedMapDataBlock>>();
					tmpCurvedMapSpeedDic.Add(mdb.groupStr, mapGroupDic);
				}
				if (mapGroupDic.ContainsKey(mdb.type))
				{
					mapList = mapGroupDic[mdb.type];
				}else                                  {
					mapList = new List<CurvedMapDataBlock>();
					mapGroupDic.Add(mdb.type, mapList);
				}
				mapList.Add(mdb);
			}
			
			///////
			specialFeverCurvedMapDataDic.Clear();
			foreach (string strData_p in CurvedMapDataStr.GetInstance().specialfeverList)
			{
				mdb = new CurvedMapDataBlock(strData_p);
				
				if (specialFeverCurvedMapDataDic.ContainsKey(mdb.speed)) 
				{
					tmpCurvedMapSpeedDic = specialFeverCurvedMapDataDic[mdb.speed];
				}else									{
					tmpCurvedMapSpeedDic = new Dictionary<string, Dictionary<string, List<CurvedMapDataBlock>>>();
					specialFeverCurvedMapDataDic.Add(mdb.speed, tmpCurvedMapSpeedDic);
				}
				if (tmpCurvedMapSpeedDic.ContainsKey(mdb.groupStr)) 
				{
					mapGroupDic = tmpCurvedMapSpeedDic[mdb.groupStr];
				}else                                   {
					mapGroupDic = new  Dictionary<string, List<CurvedMapDataBlock>>();
					tmpCurvedMapSpeedDic.Add(mdb.groupStr, mapGroupDic);
				}
				if (mapGroupDic.ContainsKey(mdb.type))
				{
					mapList = mapGroupDic[mdb.type];
				}else                                  {
					mapList = new List<CurvedMapDataBlock>();
					mapGroupDic.Add(mdb.type, mapList);
				}
				mapList.Add(mdb);
			}
		}
		
		
		
	}
	
	
	
	/// <summary>
	/// Rebuilds only the adventure lookup from the string list stored at [day, difficult]. Indices
	/// outside that two-dimensional array throw before anything is cleared except the lookup
	/// itself.
	/// </summary>
	public void setAdventrueMapData(int day,int difficult)
	{
		adventureCurvedMapDataDic.Clear();
		foreach(string strData_p in CurvedMapDataStr.GetInstance().adventureMapDataList[day, difficult])
		{
			// Blank lines are skipped, the same as in the normal list.
			if (strData_p.Trim().Length == 0)
				continue;
			
			mdb = new CurvedMapDataBlock(strData_p);
			
			if(adventureCurvedMapDataDic.ContainsKey(mdb.speed))
			{
				tmpCurvedMapSpeedDic = adventureCurvedMapDataDic[mdb.speed];
			}
			else
			{
				tmpCurvedMapSpeedDic = new Dictionary<string, Dictionary<string, List<CurvedMapDataBlock>>>();
				adventureCurvedMapDataDic.Add(mdb.speed, tmpCurvedMapSpeedDic);
			}
			if(tmpCurvedMapSpeedDic.ContainsKey(mdb.groupStr))
			{
				mapGroupDic = tmpCurvedMapSpeedDic[mdb.groupStr];
			}
			else
			{
				mapGroupDic = new Dictionary<string, List<CurvedMapDataBlock>>();
				tmpCurvedMapSpeedDic.Add(mdb.groupStr, mapGroupDic);
			}
			if(mapGroupDic.ContainsKey(mdb.type))
			{
				mapList = mapGroupDic[mdb.type];
			}
			else
			{
				mapList = new List<CurvedMapDataBlock>();
				mapGroupDic.Add(mdb.type, mapList);
			}
			mapList.Add(mdb);
		}
	}
	
	/// <summary>
	/// Corwn 맵이 나올때 바로 세우기 위해
	/// </summary>
	/// <returns>The finish map.</returns>
	public MapDataArray getFinishMap(){
		// Builds from the first entry ElementAt(0) returns at each level: speed, group, type and
		// block. An empty lookup makes ElementAt throw.
		retData = new MapDataArray();
		
		// Uses the adventure lookup in adventure runs, and the normal lookup otherwise.
		if (Main.GetInstance().m_runType == Main.RUNTYPE.ADVENTURE)
		{
			tmpCurvedMapDataDic = adventureCurvedMapDataDic;
		}else{
			
			tmpCurvedMapDataDic = curvedMapDataDic;
		}
		
		curvedMapSpeedDic = tmpCurvedMapDataDic.ElementAt(0).Value.ElementAt(0).Value;
		
		// Appends the same block twice. A block with 10 ground rows gives 20 ground rows and 20
		// speed entries.
		for (int i = 0; i < 2 ; i++) {
			mdb = curvedMapSpeedDic.ElementAt(0).Value.ElementAt(0);
			List<int[]> arrGroundTemp = mdb.getGroundArray();
			
			for (int k = 0; k < arrGroundTemp.Count; k++) 
			{
				
				// Adds one speed entry per ground row, which keeps mapSpeedDatas the same length
				// as curvedMapDatas.
				speedDatas = new List<float>();
				speedDatas.Add(mdb.speed);
				retData.mapSpeedDatas.AddRange(speedDatas);
			}
			
			retData.curvedMapDatas.AddRange(arrGroundTemp);
			retData.curvedFootHoldDatas.AddRange(mdb.getGroundArray2());
			retData.mapItemDatas.AddRange(mdb.getCoinArray());
			retData.mapMultiHurdleDatas.AddRange(mdb.gethurdleArray());
		}
		return retData;
	}
	
	/// <summary>
	/// 보스 맵 세팅
	/// </summary>
	/// <returns>The boss map.</returns>
	public MapDataArray getBossMap(){
		// Same first-entry pick as getFinishMap, but always from the normal lookup regardless of
		// run type, and the block is appended once.
		retData = new MapDataArray();
		
		tmpCurvedMapDataDic = curvedMapDataDic;
		
		curvedMapSpeedDic = tmpCurvedMapDataDic.ElementAt(0).Value.ElementAt(0).Value;
		
		
		mdb = curvedMapSpeedDic.ElementAt(0).Value.ElementAt(0);
		List<int[]> arrGroundTemp = mdb.getGroundArray();
		
		for (int k = 0; k < arrGroundTemp.Count; k++) 
		{
			
			speedDatas = new List<float>();
			speedDatas.Add(mdb.speed);
			retData.mapSpeedDatas.AddRange(speedDatas);
		}
		
		retData.curvedMapDatas.AddRange(arrGroundTemp);
		retData.curvedFootHoldDatas.AddRange(mdb.getGroundArray2());
		retData.mapItemDatas.AddRange(mdb.getCoinArray());
		retData.mapMultiHurdleDatas.AddRange(mdb.gethurdleArray());
		
		return retData;
	}
	
	/// <summary>
	/// Coroutine form of getAllCurvedMapData. It builds into locals and publishes to
	/// loadingDataCurvedMap only at the end, so getAllData returns null until every speed has been
	/// processed.
	/// </summary>
	private IEnumerator DoLoadingMakeMapData(Main.RUNTYPE runType)
	{
		Dictionary<float, Dictionary<string, Dictionary<string, List<CurvedMapDataBlock>>>> localMapDataDic;
		// 커브 맵 읽기
		if (runType == Main.RUNTYPE.ADVENTURE)
		{
			localMapDataDic = adventureCurvedMapDataDic;	
		}else									{
			localMapDataDic = curvedMapDataDic;
		}
		MapDataArray localRetData = new MapDataArray();
		// The float speed key is converted to int here and back to float when indexing, so this
		// holds only while speed keys are whole numbers.
		foreach (int speedInt in localMapDataDic.Keys)	// 100 , 200 , 300
		{
			// Random.Range with int bounds excludes the maximum, so the index runs from 0 to
			// Count-1.
			string localGrKey = localMapDataDic[speedInt].Keys.ToArray<string>()[UnityEngine.Random.Range(0, localMapDataDic[speedInt].Keys.Count)];
			// 랜덤으로 하나를 골라낸다
			Dictionary<string, List<CurvedMapDataBlock>> localSpeedDic = localMapDataDic[speedInt][localGrKey];
			
			// One random block per type in the chosen group, so the count of blocks added equals
			// the number of types.
			foreach (string typeInt in localSpeedDic.Keys)	// LOAD, HARD ...
			{
				tmpMdbList = localSpeedDic[typeInt];
				tmpDb = tmpMdbList[UnityEngine.Random.Range(0, tmpMdbList.Count)];
				
				
				List<int[]> arrGroundTemp = tmpDb.getGroundArray();
				
				for (int k = 0; k < arrGroundTemp.Count; k++) 
				{
					
					List<float> localSpeedDatas = new List<float>();
					localSpeedDatas.Add(tmpDb.speed);
					localRetData.mapSpeedDatas.AddRange(localSpeedDatas);
				}
				
				localRetData.curvedMapDatas.AddRange(arrGroundTemp);
				localRetData.curvedFootHoldDatas.AddRange(tmpDb.getGroundArray2());
				localRetData.mapItemDatas.AddRange(tmpDb.getCoinArray());
				localRetData.mapMultiHurdleDatas.AddRange(tmpDb.gethurdleArray());	
				loading_NowMapCount++; // curvedMapDataBlock count
				
				// Yields after the 5th, 10th, 15th block and so on. With 12 blocks it pauses
				// twice, and blocks 11 and 12 finish in the last frame.
				if (loading_NowMapCount % 5 == 0)
					yield return null;
			}
		}
		
		// Published only here, after the loops, so pollers never see a partly built array.
		loadingDataCurvedMap = localRetData;
	}
	
	
	
	/// <summary>
	/// Resets progress and the result before starting, so a poller sees 0 and null until the
	/// coroutine finishes.
	/// </summary>
	public void startLoadingMakeMapData(Main.RUNTYPE type_p){
		loading_NowMapCount = 0;
		loadingDataCurvedMap = null;
		StartCoroutine(DoLoadingMakeMapData(type_p));
		
	}
	
	/// <summary>
	/// Returns null before any load, and while a started load is still running.
	/// </summary>
	public MapDataArray getAllData()
	{
		return loadingDataCurvedMap;
	}
	
	public int getNowLoadingCount(){
		return loading_NowMapCount;
	}
	/// <summary>
	/// Adds up, for each speed, the number of types in a randomly drawn group. This matches the
	/// number of blocks the coroutine appends only when every group at a speed has the same number
	/// of types, because the coroutine draws its own group.
	/// </summary>
	public int LoadingMaxCount(Main.RUNTYPE runType)
	{
		// 커브 맵 읽기
		if (runType == Main.RUNTYPE.ADVENTURE)
		{
			tmpCurvedMapDataDic = adventureCurvedMapDataDic;	
		}else									{
			tmpCurvedMapDataDic = curvedMapDataDic;
		}
		retData = new MapDataArray();
		int totalCount = 0;
		foreach (int speedInt in tmpCurvedMapDataDic.Keys)	// 100 , 200 , 300
		{
			grKey = tmpCurvedMapDataDic[speedInt].Keys.ToArray<string>()[UnityEngine.Random.Range(0, tmpCurvedMapDataDic[speedInt].Keys.Count)];
			totalCount += tmpCurvedMapDataDic[speedInt][grKey].Count;
		}
		return totalCount;
	}
	
	
	/// <summary>
	/// Synchronous build: for each speed in key order, one random group, then one random block per
	/// type, all appended to one array.
	/// </summary>
	private MapDataArray getAllCurvedMapData(Main.RUNTYPE m_runType)
	{
		if (m_runType == Main.RUNTYPE.ADVENTURE)
		{
			tmpCurvedMapDataDic = adventureCurvedMapDataDic;	
		}else									{
			tmpCurvedMapDataDic = curvedMapDataDic;
		}
		
		MapDataArray retDataTemp = new MapDataArray();
		
		foreach (int speedInt in tmpCurvedMapDataDic.Keys)	// 100 , 200 , 300
		{
			grKey = tmpCurvedMapDataDic[speedInt].Keys.ToArray<string>()[UnityEngine.Random.Range(0, tmpCurvedMapDataDic[speedInt].Keys.Count)];
			// 랜덤으로 하나를 골라낸다
			curvedMapSpeedDic = tmpCurvedMapDataDic[speedInt][grKey];
			foreach (string typeInt in curvedMapSpeedDic.Keys)	// LOAD, HARD ...
			{
				tmpMdbList = curvedMapSpeedDic[typeInt];
				tmpDb = tmpMdbList[UnityEngine.Random.Range(0, tmpMdbList.Count)];
				
				List<int[]> arrGroundTemp = tmpDb.getGroundArray();
				
				for (int k = 0; k < arrGroundTemp.Count; k++) 
				{
					
					speedDatas = new List<float>();
					speedDatas.Add(tmpDb.speed);
					retDataTemp.mapSpeedDatas.AddRange(speedDatas);
				}
				
				retDataTemp.curvedMapDatas.AddRange(arrGroundTemp);
				retDataTemp.curvedFootHoldDatas.AddRange(tmpDb.getGroundArray2());
				retDataTemp.mapItemDatas.AddRange(tmpDb.getCoinArray());
				retDataTemp.mapMultiHurdleDatas.AddRange(tmpDb.gethurdleArray());
			}
		}
		
		return retDataTemp;
	}
	
	/// <summary>
	/// 속도에 맞는 맵 데이터를 나누어 넘긴다.
	/// </summary>
	/// <returns>The data at speed.</returns>
	/// <param name="speed_p">Speed_p.</param>
	public MapDataArray getDataAtSpeed(float speed_p, Main.RUNTYPE type, bool loadSpeedUp = true)
	{		
		
		// A change of speed since the last partial page restarts paging at the first type.
		if (getDataAtSpeed_lastSpeed != speed_p)
		{
			getDataAtSpeed_mapIndexLast = 0;
		}
		
		// The run type comes from Main inside getCurvedDataAtSpeed, not from this method's
		// parameter.
		return getCurvedDataAtSpeed(speed_p, loadSpeedUp);
	}
	
	
	// 커브 데이터 가지고 오기.
	public MapDataArray getCurvedDataAtSpeed(float speed_p, bool loadSpeedUp = true)
	{
		// Returns at most 21 blocks per call and keeps the resume position in the getDataAtSpeed
		// fields. With 50 types: the first call adds types 0 to 20, the second adds 21 to 41, and
		// the third adds 42 to 49 and then resets the position.
		retData = new MapDataArray();
		
		if (Main.GetInstance().m_runType == Main.RUNTYPE.ADVENTURE)
		{
			tmpCurvedMapDataDic = adventureCurvedMapDataDic;	
		}else									{
			
			tmpCurvedMapDataDic = curvedMapDataDic;
		}
		
		if (tmpCurvedMapDataDic.ContainsKey(speed_p))
		{
			// A fresh random group is drawn on every call, so a resumed page skips by type
			// position within whichever group is drawn this time.
			grKey = tmpCurvedMapDataDic[speed_p].Keys.ToArray<string>()[UnityEngine.Random.Range(0, tmpCurvedMapDataDic[speed_p].Keys.Count)];
			
			curvedMapSpeedDic = tmpCurvedMapDataDic[speed_p][grKey];
			
			getDataAtSpeed_mapIndex = 0;
			foreach (string typeInt in curvedMapSpeedDic.Keys)	// LOAD, HARD ...
			{
				// Types before the saved position are counted but not appended.
				if ( getDataAtSpeed_mapIndexLast <= getDataAtSpeed_mapIndex )
				{
					tmpMdbList = curvedMapSpeedDic[typeInt];
					tmpDb = tmpMdbList[UnityEngine.Random.Range(0, tmpMdbList.Count)];
					
					// Both branches append the same data; the true branch reuses the fetched
					// ground list instead of calling getGroundArray a second time.
					if (loadSpeedUp)
					{
						List<int[]> arrGroundTemp = tmpDb.getGroundArray();
						getDataAtSpeed_length = arrGroundTemp.Count;
						for (int k = 0; k < getDataAtSpeed_length; k++) 
						{
							speedDatas = new List<float>();
							speedDatas.Add(tmpDb.speed);
							retData.mapSpeedDatas.AddRange(speedDatas);
						}
						
						retData.curvedMapDatas.AddRange(arrGroundTemp);
					}
					else                             {
						getDataAtSpeed_length = tmpDb.getGroundArray().Count;
						for (int k = 0; k < getDataAtSpeed_length; k++)
						{
							speedDatas = new List<float>();
							speedDatas.Add(tmpDb.speed);
							retData.mapSpeedDatas.AddRange(speedDatas);
						}
						
						retData.curvedMapDatas.AddRange(tmpDb.getGroundArray());
					}
					
					retData.curvedFootHoldDatas.AddRange(tmpDb.getGroundArray2());
					retData.mapItemDatas.AddRange(tmpDb.getCoinArray());
					retData.mapMultiHurdleDatas.AddRange(tmpDb.gethurdleArray() );
				}
				
				getDataAtSpeed_mapIndex++;
				// Returns once more than 20 types past the saved position have been counted, and
				// saves the position and speed for the next call.
				if (getDataAtSpeed_mapIndex - getDataAtSpeed_mapIndexLast > 20)
				{
					getDataAtSpeed_lastSpeed = speed_p;
					getDataAtSpeed_mapIndexLast = getDataAtSpeed_mapIndex;
					return retData;
				}
			}
		}
		// Reached when the group's types run out or the speed is missing (which yields an empty
		// array), so the next call starts from the first type.
		getDataAtSpeed_lastSpeed = 0;
		getDataAtSpeed_mapIndexLast = 0;
		
		return retData;
	}
	
	
	/// <summary>
	/// 커브드 피버 맵
	/// </summary>
	/// <returns>The curved map fever data.</returns>
	public MapDataArray getCurvedMapFeverData()
	{
		
		// Same random pick over the fever lookup: per speed, one group, then one block per type.
		// An empty lookup gives an empty array.
		retData = new MapDataArray();
		
		foreach (int speedInt in feverCurvedMapDataDic.Keys)	// 100 , 200 , 300
		{
			grKey = feverCurvedMapDataDic[speedInt].Keys.ToArray<string>()[UnityEngine.Random.Range(0, feverCurvedMapDataDic[speedInt].Keys.Count)];
			// 랜덤으로 하나를 골라낸다
			curvedMapSpeedDic = feverCurvedMapDataDic[speedInt][grKey];
			
			
			foreach (string typeInt in curvedMapSpeedDic.Keys)	// LOAD, HARD ...
			{
				
				List<CurvedMapDataBlock> arrCurvedMapDataBlock = curvedMapSpeedDic[typeInt];
				CurvedMapDataBlock d_cmdb = arrCurvedMapDataBlock[UnityEngine.Random.Range(0, arrCurvedMapDataBlock.Count)];
				
				
				
				List<int[]> arrGroundTemp = d_cmdb.getGroundArray();
				for (int k = 0; k < arrGroundTemp.Count; k++) 
				{
					
					speedDatas = new List<float>();
					speedDatas.Add(d_cmdb.speed);
					retData.mapSpeedDatas.AddRange(speedDatas);
				}
				
				retData.curvedMapDatas.AddRange(arrGroundTemp);
				retData.curvedFootHoldDatas.AddRange(d_cmdb.getGroundArray2());
				retData.mapItemDatas.AddRange(d_cmdb.getCoinArray());
				retData.mapMultiHurdleDatas.AddRange(d_cmdb.gethurdleArray());
			}
			
		}
		return retData;
		
		
	}
	
	public MapDataArray getCurvedMapSuperFeverData()
	{
		// Same as the fever getter over the super fever lookup, but built entirely in locals,
		// leaving the shared scratch fields untouched.
		MapDataArray localMDA = new MapDataArray();
		
		foreach (int speedInt in superFeverCurvedMapDataDic.Keys)	// 100 , 200 , 300
		{
			string localGrKey = superFeverCurvedMapDataDic[speedInt].Keys.ToArray<string>()[UnityEngine.Random.Range(0, superFeverCurvedMapDataDic[speedInt].Keys.Count)];
			// 랜덤으로 하나를 골라낸다
			Dictionary<string, List<CurvedMapDataBlock>> localCMSDic = superFeverCurvedMapDataDic[speedInt][localGrKey];
			
			
			foreach (string typeInt in localCMSDic.Keys)	// LOAD, HARD ...
			{
				
				List<CurvedMapDataBlock> arrCurvedMapDataBlock = localCMSDic[typeInt];
				CurvedMapDataBlock d_cmdb = arrCurvedMapDataBlock[UnityEngine.Random.Range(0, arrCurvedMapDataBlock.Count)];
				
				
				
				List<int[]> arrGroundTemp = d_cmdb.getGroundArray();
				for (int k = 0; k < arrGroundTemp.Count; k++) 
				{
					
					List<float> localSpeedDatas = new List<float>();
					localSpeedDatas.Add(d_cmdb.speed);
					localMDA.mapSpeedDatas.AddRange(localSpeedDatas);
				}
				
				localMDA.curvedMapDatas.AddRange(arrGroundTemp);
				localMDA.curvedFootHoldDatas.AddRange(d_cmdb.getGroundArray2());
				localMDA.mapItemDatas.AddRange(d_cmdb.getCoinArray());
				localMDA.mapMultiHurdleDatas.AddRange(d_cmdb.gethurdleArray());
			}
			
		}
		return localMDA;
		
		
	}
	
	
	public MapDataArray getCurvedMapDaisyFeverData()
	{
		// Each speed's random group is stored in curvedMapSpeedDic, and parsingMap then appends
		// one block per type from it.
		retData = new MapDataArray();
		
		foreach (int speedInt in daisyFeverCurvedMapDataDic.Keys)	// 100 , 200 , 300
		{
			grKey = daisyFeverCurvedMapDataDic[speedInt].Keys.ToArray<string>()[UnityEngine.Random.Range(0, daisyFeverCurvedMapDataDic[speedInt].Keys.Count)];
			curvedMapSpeedDic = daisyFeverCurvedMapDataDic[speedInt][grKey];
			parsingMap(ref retData);
			
		}
		return retData;
	}
	
	public MapDataArray getCurvedMapSpecialFeverData()
	{
		// Same pattern as the daisy fever getter, over the special fever lookup.
		retData = new MapDataArray();
		
		foreach (int speedInt in specialFeverCurvedMapDataDic.Keys)	// 100 , 200 , 300
		{
			grKey = specialFeverCurvedMapDataDic[speedInt].Keys.ToArray<string>()[UnityEngine.Random.Range(0, specialFeverCurvedMapDataDic[speedInt].Keys.Count)];
			curvedMapSpeedDic = specialFeverCurvedMapDataDic[speedInt][grKey];
			parsingMap(ref retData);
			
		}
		return retData;
	}
	
	/// <summary>
	/// Reads the group from the curvedMapSpeedDic field, not from a parameter. The parameter
	/// shadows the retData field, and the caller's array receives the appended data.
	/// </summary>
	private void parsingMap(ref MapDataArray retData)
	{
		foreach (string typeInt in curvedMapSpeedDic.Keys)	// LOAD, HARD ...
		{
			curvedMdbList = curvedMapSpeedDic[typeInt];
			// One random block per type, as in the other getters.
			curvedDB = curvedMdbList[UnityEngine.Random.Range(0, curvedMdbList.Count)];
			
			List<int[]> arrGroundTemp = curvedDB.getGroundArray();
			for (int k = 0; k < arrGroundTemp.Count; k++) 
			{
				speedDatas = new List<float>();
				speedDatas.Add(curvedDB.speed);
				retData.mapSpeedDatas.AddRange(speedDatas);
			}
			
			retData.curvedMapDatas.AddRange(arrGroundTemp);
			retData.curvedFootHoldDatas.AddRange(curvedDB.getGroundArray2());
			retData.mapItemDatas.AddRange(curvedDB.getCoinArray());
			retData.mapMultiHurdleDatas.AddRange(curvedDB.gethurdleArray() );
		}
	}
	
	/// <summary>
	/// Parses tutorialDataList on every call, in list order, with no random pick and no blank-line
	/// check.
	/// </summary>
	public MapDataArray getCurvedTutorialData(){
		retData = new MapDataArray();
		
		foreach (string strData_p in CurvedMapDataStr.GetInstance().tutorialDataList)
		{
			mdb = new CurvedMapDataBlock(strData_p);
			
			List<int[]> arrGroundTemp = mdb.getGroundArray();
			for (int k = 0; k < arrGroundTemp.Count; k++) 
			{
				
				speedDatas = new List<float>();
				speedDatas.Add(mdb.speed);
				retData.mapSpeedDatas.AddRange(speedDatas);
			}
			
			retData.curvedMapDatas.AddRange(arrGroundTemp);
			retData.curvedFootHoldDatas.AddRange(mdb.getGroundArray2());
			retData.mapItemDatas.AddRange(mdb.getCoinArray());
			retData.mapMultiHurdleDatas.AddRange(mdb.gethurdleArray() );
		}
		// Also stored as the loading result, so getAllData returns the tutorial map afterwards.
		loadingDataCurvedMap = retData;
		return retData;
	}
	
	
}
