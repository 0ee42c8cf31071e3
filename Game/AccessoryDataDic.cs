/*
 * Builds the accessory table from lormevex.GAME_DATA.accessoryDatas, keyed by accessory ID, and
 * answers lookups for the equipped main ("M") or relay ("R") accessory. setAccessoryData clears
 * dic and list, parses each record's perk string and grade, applies the per-code effect through
 * setAccessoryAbillity, which keeps effects only on grade A, and then attaches bless data. The Get
 * methods fall back to one shared default instance when data or keys are missing. The bonus and
 * attack queries count only when "CHAR" plus the character type matches an accessory's checkChar
 * entry. tmpAcc, tmp_i and checkStr are scratch fields reused across calls.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


public class AccessoryDataDic : PerkDatasDic {

	public Dictionary<string, AccessoryData> 		dic;
	public List<AccessoryData>						list;

	
	/// <summary>
	/// Indexed by grade in GetDataAtk: C reads index 0 (20), B index 1 (28), A index 2 (40).
	/// </summary>
	public Xfloat[]				atkChar = { 20f, 	28f, 	40f	};	// 정예 특공대 2,3,4
	/// <summary>
	/// Built once in the constructor, so its effects are zero, code is -1 and both checkChar slots
	/// are empty.
	/// </summary>
	private AccessoryData defaultAcc;
	public const string CHAR = "CHAR";
	
	private AccessoryData tmpAcc;
	private int tmp_i;
	private string checkStr = string.Empty;

	/// <summary>
	/// Templates keyed by accessory code; {0} takes explainValue in getAGradeText. Codes 17 and 18
	/// have no entry.
	/// </summary>
	public Dictionary<int,string> accAGradeText ;

	public AccessoryDataDic()
	{
		defaultAcc = new AccessoryData();
		dic = new Dictionary<string, AccessoryData>();
		list = new List<AccessoryData>();
		accAGradeText = new Dictionary<int, string>();
		
		accAGradeText[1] = "별 1단계 상승";
		accAGradeText[2] = "최고급별 발생 ({0}% 확률)";
		accAGradeText[3] = "소용돌이 점수 +{0}점";
		accAGradeText[4] = "굴러오는 돌 점수 +{0}점";
		accAGradeText[5] = "별보너스 추가 획득 ({0}% 확률)";
		accAGradeText[6] = "별보너스 점수 +25%";
		accAGradeText[7] = "스페셜피버타임 확률 ({0}% 확률)";
		accAGradeText[8] = "피버게이지 획득량 {0}% 증가";
		accAGradeText[9] = "하늘비행 아이템 동안 추가 날개별 생성 {0}%";
		accAGradeText[10] = "하늘비행 아이템 동안 별보너스 {0}배 추가";
		accAGradeText[11] = "무적거인 아이템 동안 추가 날개별 생성 {0}%";
		accAGradeText[12] = "무적거인 아이템 동안 별보너스 {0}배 추가";
		accAGradeText[13] = "마법의 별(50점), 전설의 별(70점) 점수 +{0}점";
		accAGradeText[14] = "마법의 별(50점)을 전설의 별(70점)로 변경";
		accAGradeText[15] = "황금 몬스터 점수 +{0}점";
		accAGradeText[16] = "황금 몬스터 발생확률 {0}% 추가";
	}

	/// <summary>
	/// Looks up the name under "ACC_" plus the code padded to two digits (code 5 gives "ACC_05"),
	/// then sets explainValue, one effect field and checkChar[0] by code; codes outside 1 to 18
	/// change only the name.
	/// </summary>
	public void setAccessoryAbillity(AccessoryData acc)
	{
		if(TextDatas.GetInstance().ACC_NAMES.ContainsKey("ACC_"+string.Format("{0:00}",acc.code)))
		{
			acc.m_name = TextDatas.GetInstance().ACC_NAMES["ACC_"+string.Format("{0:00}",acc.code)];
		}
		switch (acc.code)
		{
		case 1:
			acc.isCoinUp = true;
			acc.checkChar[0] = "CHAR1";
			break;
		case 2:
			acc.explainValue = 20;
			acc.superCoinRate = acc.explainValue;
			acc.checkChar[0] = "CHAR1";
			break;
		case 3:
			acc.explainValue = 1800;
			acc.tornadoScore = acc.explainValue;
			acc.checkChar[0] = "CHAR2";
			break;
		case 4:
			acc.explainValue = 1800;
			acc.bigStoneScore = acc.explainValue;
			acc.checkChar[0] = "CHAR2";
			break;
		case 5:
			acc.explainValue = 20;
			acc.coinBonusRateMulti = (int)acc.explainValue;
			acc.checkChar[0] = "CHAR3";
			break;
		case 6:
			acc.explainValue = 10;
			acc.coinBonusMulti = (int)acc.explainValue;
			acc.checkChar[0] = "CHAR3";
			break;
		case 7:
			acc.explainValue = 20;
			acc.specialFeverRate = (int)acc.explainValue;
			acc.checkChar[0] = "CHAR4";
			break;
		case 8:
			acc.explainValue = 20;
			acc.feverGaugeaMinus = (int)acc.explainValue;
			acc.checkChar[0] = "CHAR4";
			break;
		case 9:
			acc.explainValue = 20;
			acc.boosterWingCoinRate = (int)acc.explainValue;
			acc.checkChar[0] = "CHAR5";
			break;
		case 10:
			acc.explainValue = 10;
			acc.boosterCoinBonus = (int)acc.explainValue;
			acc.checkChar[0] = "CHAR5";
			break;
		case 11:
			acc.explainValue = 20;
			acc.bombWingCoinRate = (int)acc.explainValue;
			acc.checkChar[0] = "CHAR6";
			break;
		case 12:
			acc.explainValue = 10;
			acc.bombCoinBonus = (int)acc.explainValue;
			acc.checkChar[0] = "CHAR6";
			break;
		case 13:
			acc.explainValue = 20;
			acc.bigCoinScorePlus = acc.explainValue;
			acc.checkChar[0] = "CHAR7";
			break;
		case 14:
			acc.isChangeLegendCoin = true;	//50점, 70점이 전설코인으로 변함!!
			acc.checkChar[0] = "CHAR7";
			break;
		case 15:
			acc.explainValue = 50;
			acc.goldenMosterScorePlus = acc.explainValue;
			acc.checkChar[0] = "CHAR8";
			break;
		case 16:
			acc.explainValue = 20;
			acc.goldenMosterPercentPlus = acc.explainValue;
			acc.checkChar[0] = "CHAR8";
			break;
		case 17:
			acc.explainValue = 10;
			acc.distancePanelHitBigTime = (int)acc.explainValue;
			acc.checkChar[0] = "CHAR9";
			break;
		case 18:
			acc.explainValue = 50;
			// Example: 50 * 100 stores 5000.
			acc.distancePanelDegreeMinus = (int)acc.explainValue * 100 ;
			acc.checkChar[0] = "CHAR9";
			break;
		}
		
		// Non-A grades lose every effect value here, while explainValue and checkChar[0] stay set.
		if(acc.m_grade != AccessoryData.GRADE.A)
		{
			acc.Init();
		}
	}

	public void refresh()
	{
		setAccessoryData();
	}

	public void setData()
	{
		setAccessoryData();
	}

	public void setAccessoryData()
	{
		// Both collections are cleared first, so a null source leaves them empty.
		list.Clear ();
		dic.Clear ();
		
		if(lormevex.GAME_DATA.accessoryDatas == null)
		{
			return;
		}

		P_AccessoryData			acc;
		AccessoryData			a;

		foreach(string key in lormevex.GAME_DATA.accessoryDatas.Keys)
		{
			acc = lormevex.GAME_DATA.accessoryDatas[key];
			a = new AccessoryData();

			a.accID = key;
			a.code = acc.t;


			a.perks = new string[1];

			// acc.r is read as two comma-separated parts of the form x:y. Example: "a:3,b:2" turns
			// the second part into "A" and the perk into "E03-A".
			string[]	strs = acc.r.Split(',');

			// Grade number 1 maps to B, 2 to A, anything else to C.
			switch(strs[1].Split(':')[1])
			{
			case "1":	strs[1] = "B";	break;
			case "2":	strs[1] = "A";	break;
			default:	strs[1] = "C";	break;
			}

			// A first value of "0" means the accessory has no perk.
			if(strs[0].Split(':')[1] == "0")
			{
				a.perks[0] = string.Empty;
				
			}
			else
			{
				a.perks[0] = "E" + string.Format("{0:00}",System.Convert.ToInt32(strs[0].Split(':')[1])) + "-" + strs[1];
				
			}

			a.baseBonusPercent = (float)acc.d;

			// acc.g sets the accessory's own grade, separate from the letter in the perk string.
			switch(acc.g)
			{
			case "A":	a.m_grade = AccessoryData.GRADE.A;	break;
			case "B":	a.m_grade = AccessoryData.GRADE.B;	break;
			default:	a.m_grade = AccessoryData.GRADE.C;	break;	
			}

			// The grade must already be set, since this call resets effects for non-A grades.
			setAccessoryAbillity(a);
			
			setPetPerk(a);

			a.bless = string.Empty;
			// Only the first bless is kept.
			if(acc.blesses != null && acc.blesses.Length>0)
				a.bless = acc.blesses[0];

			a.blessData = new BlessData();
			a.blessData.bless[0] = a.bless;

			PlayerInfo.GetInstance().magicDataDic.setBless(a.blessData);

			// Keys come from the source dictionary and dic was just cleared, so Add never sees a
			// duplicate.
			dic.Add(key, a);
			list.Add(a);
			
		}
		
		
		
	}

	/// <summary>
	/// Maps an accessory ID to its perk code and passes it to the base formatter; an unknown ID
	/// gives an empty string.
	/// </summary>
	public override string getPerkText(string index, bool range = false)
	{
		if(!dic.ContainsKey(index))
		{
			return string.Empty;
		}
		
		return base.getPerkText(dic[index].perks[0], range);
	}

	/// <summary>
	/// A code without an entry in accAGradeText, such as 17 or 18, gives an empty string.
	/// </summary>
	public string getAGradeText(string index)
	{
		if(!dic.ContainsKey(index))
		{
			return string.Empty;
		}

		string gradeText;
		if(!accAGradeText.TryGetValue(dic[index].code, out gradeText))
		{
			return string.Empty;
		}

		// Codes that leave explainValue at 0, such as 1 and 14, return the template unformatted.
		if(dic[index].explainValue != 0)
		{
				return  string.Format(gradeText , (dic[index].explainValue) );
		}

		return gradeText;
	}

	

	/// <summary>
	/// Returns the equipped main or relay accessory only when it is grade A and a checkChar entry
	/// equals "CHAR" plus the playing character's bloodType. Every other path returns defaultAcc.
	/// </summary>
	public AccessoryData GetDataGradeA( bool isRelay ){
		if(lormevex.GAME_DATA.equippedAccessorys == null)
		{
			return defaultAcc;
		}

		if( ! isRelay )
		{
			if(! lormevex.GAME_DATA.equippedAccessorys.ContainsKey("M"))
			{
				return defaultAcc;
			}

			if(dic.ContainsKey(lormevex.GAME_DATA.equippedAccessorys["M"]))
			{
				tmpAcc = dic[lormevex.GAME_DATA.equippedAccessorys["M"]];
				// A null playing character skips the match and falls through to defaultAcc.
				if(PlayerInfo.GetInstance().GetCharacterAbillity_playing() != null && tmpAcc.m_grade == AccessoryData.GRADE.A)
				{

					for(tmp_i = 0 ; tmp_i < tmpAcc.checkChar.Length ; tmp_i++)
					{
						if( CHAR + PlayerInfo.GetInstance().GetCharacterAbillity_playing().bloodType == tmpAcc.checkChar[tmp_i])
						{
							return tmpAcc;
						}
					}
				}

			}
		}
		else if( isRelay){
			
			if(! lormevex.GAME_DATA.equippedAccessorys.ContainsKey("R"))
			{
				return defaultAcc;
			}
			if(dic.ContainsKey(lormevex.GAME_DATA.equippedAccessorys["R"]))
			{
				tmpAcc = dic[lormevex.GAME_DATA.equippedAccessorys["R"]];
				if(PlayerInfo.GetInstance().GetCharacterAbillity_playing() != null && tmpAcc.m_grade == AccessoryData.GRADE.A)
				{
					
					for(tmp_i = 0 ; tmp_i < tmpAcc.checkChar.Length ; tmp_i++)
					{
						if( CHAR + PlayerInfo.GetInstance().GetCharacterAbillity_playing().bloodType == tmpAcc.checkChar[tmp_i])
						{
							return tmpAcc;
						}
					}
				}
				
			}

		}

		return defaultAcc;
	}

	/// <summary>
	/// Resolves the equipped ID under "M" or "R" without checking grade or character; an ID absent
	/// from dic falls through to defaultAcc.
	/// </summary>
	public AccessoryData GetData( bool isRelay )
	{
		if(lormevex.GAME_DATA.equippedAccessorys == null)
		{
			return defaultAcc;
		}

		if( ! isRelay )
		{
			if(! lormevex.GAME_DATA.equippedAccessorys.ContainsKey("M"))
			{
				return defaultAcc;
			}
			if(dic.ContainsKey(lormevex.GAME_DATA.equippedAccessorys["M"]))
			{
				return dic[lormevex.GAME_DATA.equippedAccessorys["M"]];
			}
		}
		else if( isRelay){

			if(! lormevex.GAME_DATA.equippedAccessorys.ContainsKey("R"))
			{
				return defaultAcc;
			}
			if(dic.ContainsKey(lormevex.GAME_DATA.equippedAccessorys["R"]))
			{
				return dic[lormevex.GAME_DATA.equippedAccessorys["R"]];
			}
		}
		return defaultAcc;
	}
	
	
	/// <summary>
	/// This overload always returns defaultAcc.
	/// </summary>
	public AccessoryData GetData()
	{
		return defaultAcc;
	}

	/// <summary>
	/// Example: charType "3" builds "CHAR3", which matches an equipped code 5 accessory, so its
	/// baseBonusPercent is returned. defaultAcc's empty checkChar slots never equal "CHAR" plus
	/// anything, so the result is 0.
	/// </summary>
	public float GetDataBonus(bool isRelay, string charType)
	{
		tmpAcc = GetData(isRelay);
		checkStr = CHAR + charType; 

		for(tmp_i = 0 ; tmp_i < tmpAcc.checkChar.Length ; tmp_i++)
		{
			if( checkStr == tmpAcc.checkChar[tmp_i])
			{
				return tmpAcc.baseBonusPercent;
			}
		}
		return 0f;
	}
	/// <summary>
	/// Walks the ACC_NAMES keys, parses the number after the underscore as a code and returns the
	/// first matching code, or the second one when _isFirstAcc is false; returns 0 if nothing
	/// matches. One scratch instance with grade C is reused, so its effects are reset on every
	/// pass. A key without a number after '_' makes int.Parse throw.
	/// </summary>
	public int getAccessoryCharacter(string characterCode ,bool _isFirstAcc = true )
	{
		int i = 0;
		Dictionary<string, string>.KeyCollection dkeys = TextDatas.GetInstance().ACC_NAMES.Keys;
		string[] strs;
		AccessoryData tmpData = new AccessoryData();
		bool isOneSkip = false;
		foreach(string s in dkeys)
		{
			strs = s.Split('_');
			tmpData.code = int.Parse(strs[1]);
			setAccessoryAbillity(tmpData);
			for(i = 0 ; i <tmpData.checkChar.Length;i++)
			{
				
				if(tmpData.checkChar[i] == characterCode )
				{
					if(_isFirstAcc)
						return tmpData.code ;
					else
					{
						if(!isOneSkip)
						{
							isOneSkip = true;
							// The first match is passed over, so the next matching code is the one
							// returned.
							continue;
						}
						else
							return tmpData.code ;
					}

					
				}
				
			}
		}
		return 0;
	}
	
	
	
	/// <summary>
	/// Uses the same character check as GetDataBonus, then picks atkChar by grade; a grade B match,
	/// for example, returns 28.
	/// </summary>
	public float GetDataAtk(bool isRelay, string charType)
	{
		tmpAcc = GetData(isRelay);
		checkStr = CHAR + charType; 
		for(tmp_i = 0 ; tmp_i < tmpAcc.checkChar.Length ; tmp_i++)
		{
			if( checkStr == tmpAcc.checkChar[tmp_i])
			{
				switch(tmpAcc.m_grade)
				{
				case AccessoryData.GRADE.A:
					return atkChar[2];		// 정예 특공대 2,3,4
				case AccessoryData.GRADE.B:
					return atkChar[1];
				default:
					return atkChar[0];
				}
			}
		}
		return 0f;
	}
	
}
