/*
 * Builds one random daily mission on first request, caches it in a static field, and compares game
 * counters against it. GetTodayMission picks a type, the matching text and target table, and a
 * difficulty index that the player's highest level limits. CheckComplete reads the GameData value
 * for that type and marks the cached mission complete once the target is reached. It therefore
 * returns true at most once for a mission.
 */
using UnityEngine;

using System;


public class MissionData
{
	public const int MISSION_TYPE_SCORE = 0;		//스코어획득
	public const int MISSION_TYPE_DISTANCE = 1;		//이동거리
	public const int MISSION_TYPE_MONSTER = 2;		//몬스터 잡기
	public const int MISSION_TYPE_BONUS = 3;		//별먹어보너스(최대콤보)
	public const int MISSION_TYPE_WINGCOIN = 4;		//윙코인(별)
	
	public int missionType;
	public int missionLevel;

	
	public string title;
	public string content;
	public int targetValue;
	public bool isComplete;
	
	/// <summary>
	/// Only assigned while it is null, so every later call reuses the first mission built.
	/// </summary>
	static MissionData _todayMission;

	public MissionData (){
		isComplete = false;
	}

	public static MissionData GetTodayMission ()
	{
		if (_todayMission == null) {
			_todayMission = new MissionData ();


			PlayerInfo p_i = PlayerInfo.GetInstance ();

			// If the player has no mission available today, the mission starts out complete and
			// CheckComplete does nothing.
			if (!p_i.isAvailableTodayMission) {
				_todayMission.isComplete = true;
			} else {
				_todayMission.isComplete = false;
			}

			// Integer Range(0, 5) returns 0 to 4, which covers the five type constants, so the
			// default case is never reached.
			_todayMission.missionType = UnityEngine.Random.Range (0, 5);


			int[] targetArr;
			switch (_todayMission.missionType) {
			case MISSION_TYPE_SCORE:
				targetArr = new int[5]{4000,7000,13000,19000,25000};

				_todayMission.title = TextDatas.MISSION_TITLE_TYPE0;
				_todayMission.content = TextDatas.MISSION_CONTENT_TYPE0;
				break;
			case MISSION_TYPE_DISTANCE:
				targetArr = new int[5]{300,500,1000,1500,2000};

				_todayMission.title = TextDatas.MISSION_TITLE_TYPE1;
				_todayMission.content = TextDatas.MISSION_CONTENT_TYPE1;
				break;
			case MISSION_TYPE_MONSTER:
				targetArr = new int[5]{10,20,30,40,50};

				_todayMission.title = TextDatas.MISSION_TITLE_TYPE2;
				_todayMission.content = TextDatas.MISSION_CONTENT_TYPE2;
				break;
			case MISSION_TYPE_BONUS:
				targetArr = new int[5]{15,30,45,60,80};

				_todayMission.title = TextDatas.MISSION_TITLE_TYPE3;
				_todayMission.content = TextDatas.MISSION_CONTENT_TYPE3;
				break;
			case MISSION_TYPE_WINGCOIN:
				targetArr = new int[5]{5,10,15,20,25};

				_todayMission.title = TextDatas.MISSION_TITLE_TYPE4;
				_todayMission.content = TextDatas.MISSION_CONTENT_TYPE4;
				break;
			default:
				targetArr = new int[5];

				_todayMission.title = string.Empty;
				_todayMission.content = string.Empty;
				break;
			}

			// A level under 5 allows indices 0–1, under 10 allows 0–2, and under 15 allows 0–3;
			// otherwise 0–4 is allowed. With a level of 12, Range(0, 4) can pick 2, and for
			// distance that gives 1000.
			int maxLevel =  p_i.GetAllCharactersAndVehiclesMaxLevel();
			if(maxLevel<5){
				_todayMission.missionLevel = UnityEngine.Random.Range(0,2);
			}else if(maxLevel<10){
				_todayMission.missionLevel = UnityEngine.Random.Range(0,3);
			}else if(maxLevel<15){
				_todayMission.missionLevel = UnityEngine.Random.Range(0,4);
			}else{
				_todayMission.missionLevel = UnityEngine.Random.Range(0,5);
			}
			// Each tier's upper limit is at most 5, so the index always falls inside the
			// five-entry table.
			_todayMission.targetValue = targetArr [_todayMission.missionLevel];
		}
	
		return _todayMission;
	}

	public static bool CheckComplete ()
	{
		bool _returnFlag = false;

		// This local has the same name as the static field but holds the same cached object, so
		// setting isComplete changes the stored mission.
		MissionData _todayMission = MissionData.GetTodayMission();
		if (!_todayMission.isComplete) {
			switch (_todayMission.missionType) {
			case MISSION_TYPE_SCORE:
				long score = GameData.GetTotalScoreWithClassBonus ();
				if (_todayMission.targetValue <= score) {
					_todayMission.isComplete = true;
					_returnFlag = true;
				}
				break;
			case MISSION_TYPE_DISTANCE:
				// The distance is divided by 10 using integer division before the comparison; 5230
				// becomes 523, which meets a target of 500.
				long distance = GameData.GetDistance () / 10;
				if (_todayMission.targetValue <= distance) {
					_todayMission.isComplete = true;
					_returnFlag = true;
				}
				break;
			case MISSION_TYPE_MONSTER:
				int monsterKillNum = GameData.number_KilledMonster;
				if (_todayMission.targetValue <= monsterKillNum) {
					_todayMission.isComplete = true;
					_returnFlag = true;
				}
				break;
			case MISSION_TYPE_BONUS:
				int ComboNum = GameData.number_StarComboBonus;
				if (_todayMission.targetValue <= ComboNum) {
					_todayMission.isComplete = true;
					_returnFlag = true;
				}
				break;
			case MISSION_TYPE_WINGCOIN:
				int wingCoinNum = GameData.number_WingStarBonus;
				if (_todayMission.targetValue <= wingCoinNum) {
					_todayMission.isComplete = true;
					_returnFlag = true;
				}
				break;
			}
		}
		return _returnFlag;
	}
}
