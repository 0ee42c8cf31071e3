using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;
using lormevex;


#region Pet Data

//펫 레벨업 데이터
public class PetLevelData
{
	public Xint maxLevel = 0;	//레벨 최대값

	public Xint wingCoinMultiple = 0;	//펫 날개 획득량 배수
	public Xfloat moneyBonusPercent = 0f;	//펫 돈 획득량 보너스
	public Xfloat distanceScoreMultiple = 0f;	//펫 거리 점수 배수

	public Xint adventureScoreMuntiple = 0;	// 지하탐험 점수 증가
}

//펫 정보 데이터
public class PetData : PerkData
{
	public int alignIdx = -1;
	public Xint index = 0;	//내부 생성순 인덱스
	public string code;		//코드명
	public string type;		//타입 (노말, 희귀..)
	public bool isSky;		//하늘속성 유무
	public bool isMotionAni;		// 모션기능을 쓰는 펫인지 알려주는 변수. 모션 기능 펫은 피버때도 고유행동과 비슷한 모션을 보여준다.
	
	public string name;		//명칭
	public string petID;		//서버에서 내려주는 펫 id값
	
	public BonusData bonusData;	//보너스 데이터
	
	public P_Pet serverPetData;	//서버에서 가져온 펫 데이터
	public PetAbillity serverPetDefaultAbillity;	//서버에서 가져온, 레벨업 하기 전의 펫 기본 스킬 레벨.
	
	public Xint exp;			//경험치

	private long endProductTimeTick;
	private int tmpSec;
	
	public Xfloat wingCoinPercent = 0f;		//팻의 날개 획득량 보너스
	/// <summary>
	/// Multipliers start at 1 so an unset pet leaves wing gain unchanged. Bonus and percent fields
	/// start at 0.
	/// </summary>
	public Xfloat wingCoinMultiple = 1f;		//팻의 날개 획득량 배수
	public Xfloat boosterTime = 0f;				//하늘아이템 보스터 시간
	public Xfloat bridgeTime = 0f;				//하늘아이템 브릿지 시간
	public Xfloat bombTime = 0f;				//하늘아이템 봄브 시간
	public Xfloat magnetTime = 0f;				//하늘아이템 자석 시간
	public Xfloat moneyBonusPercent = 0f;		//펫의 돈 획득 보너스
	public Xfloat feverMagnetPercent = 0f;		//펫의 피버 동안 날개 흡수 범위 보너스
	public Xint skullBonus = 0;					//해골돌 점수 획득 보너스
	
	public Xfloat feverBonus = 0f;			//펫 피버 시간 보너스
	public Xfloat distanceScoreMultiple = 0f;	//마을에서 얻는 거리 점수 배수
	
	public Xint distancePanelBonus = 0;

	public Xint rainbowStarAndLegendStarScore = 0;
	public Xint adventureScoreMutilDay = -1;
	public Xint adventureScoreMutil = 0;
	
	//패시브 스킬 관련
	public Xfloat goldMonsterPercentMultiple = 0f; //황금 몬스터 나타나는 기본 확률에 영향을 주는 인자 - 펫의 고유 능력치
	public Xint reviveNum = 0;					//펫의 고유능력, 마을에서 적용시키는 부활 지급수.
	public Xfloat superFeverPercentMultiple = 0f;	//게임 시작 10미터후에 Super pepper 아이템이 생성될 확률
	public Xint addShieldNum = 0;				//펫의 고유능력,마을에서 적용시키는 쉴드 갯수 지급.
	public Xint defanceFireBallTornadoBigstone = 0;
	public Xfloat bombItemPercentMultiple = 0f;
	public Xfloat boosterItemPercentMultiple = 0f;
	
	// 펫에게 보유단계별로 추가 쉴드 갯수 지급
	public Xint shieldNumWhenRelay = 4;
	
	// 펫에게 보유단계별로 폭탄 지속시간 너프 적용
	public Xfloat bombTimeWhenRelay = 0f;

	// 진행 중 부활 능력치 달라 지는 것 펫별로 서로 다름.
	public Xint reviveFromLeftFallNum = 0;
	public Xint reviveFromDownFallNum = 0;
	
	public Xint reviveNumWhenRelay = 0;

	public Xint magicFeverPercent = 0;
	public Xfloat startDashAddSec = 0;
	public Xfloat lastSpurtAddSec = 0;
	public Xfloat classBonuss = 0;
	
	public Xfloat starBonusMultiple = 0f;
	
	public Xint itemBigCoinTime = 0;	//랜덤아이템이나 라운지에서 종족 7 펫은 폭탄과 부스터 지속시간을 증가
	public Xint itemBigTime = 0;
	
	public PetData()
	{
		exp = 0;

		petID = string.Empty;

		isSky = false;
		
		index = 0;
		type = string.Empty;
		
		isMotionAni = false;

		skullBonus = 0;
		feverBonus = 0f;

		starBonusMultiple = 0f;

		distanceScoreMultiple = 0f;

		wingCoinPercent = 0f;
		wingCoinMultiple = 1f;
		boosterTime = 0f;
		bridgeTime = 0f;
		bombTime = 0f;
		magnetTime = 0f;
		moneyBonusPercent = 0f;
		feverMagnetPercent = 0f;
		goldMonsterPercentMultiple = 0f;
		reviveNum = 0;
		superFeverPercentMultiple = 0f;
		addShieldNum = 0;
		bombItemPercentMultiple = 0f;
		boosterItemPercentMultiple = 0f;
			
		// This overrides the field initializer of 4, so every new pet starts with 0.
		shieldNumWhenRelay = 0;
		bombTimeWhenRelay = 0;
		startDashAddSec =0;
		lastSpurtAddSec = 0;
		magicFeverPercent = 0;

		classBonuss = 0;

		// The constructor always creates a BonusData with neutral 1x scales, so bonusData is never
		// null here. The server objects stay null until they are loaded.
		bonusData = new BonusData();
		
		serverPetData = null;
		serverPetDefaultAbillity = null;
	}

	//캐릭터 레벨
	public int level
	{
		// Levels count from 0. Only the three type codes checked below skip the tables and always
		// return 0.
		get
		{
			// 습격자의 경우 level 이 없으므로 검사해 준다.
			if (type == "X" || type == "N" || type == "T")
				return 0;


			// Throws KeyNotFoundException if type has no table entry. goals[i] is the exp needed
			// for step i, so the running sum is the total exp to reach each step.
			int[] goals = GAME_DATA.petLevelDatas[type];
			int useExp = 0;

			for (int i = 0; i < goals.Length; i++)
			{
				useExp += goals[i];

				// The first step whose running total exceeds exp is the one not reached, so the
				// level is the step before it. Example: goals {0,10,20} and exp 15 give sums 0,
				// 10, 30; 30 > 15 at i=2, so the level is 1.
				if (useExp > exp)
				{
					// Exp below the first goal would give -1, so it is clamped to level 0.
					if(i-1<0)
						return 0;
					else
						return i - 1;
				}

			}
			//최고 레벨 한도에 도달(HP)
			//최고 레벨은 테이블의 값을 사용
			return (int)PlayerInfo.GetInstance().petDatasDic.petLevelsDic[type].maxLevel;
		}
	}

	/// <summary>
	/// True when the pet has reached the table maxLevel. For most types it also needs the leftover
	/// exp to cover the next goal, so a pet that has just reached maxLevel is not yet max.
	/// </summary>
	public bool isMax
	{
		get
		{
		 	// Unlike level, this has no guard for the 0-level types, so their type must still have
		 	// entries in both dictionaries.
		 	PetLevelData petLevelData=PlayerInfo.GetInstance().petDatasDic.petLevelsDic[type];
		 	int leftExp=(int)exp;
		 	// Starts at -1 because the first goal that is paid for brings the pet to level 0,
		 	// matching the level getter.
		 	int resultLevel=-1;
			int[] goals = GAME_DATA.petLevelDatas[type];
			for(int i=0;i<goals.Length;i++)
				{
					if(leftExp<goals[i])
						break;
					else if(petLevelData.maxLevel<=resultLevel)
						break;
					else
					{
					leftExp-=goals[i];
					resultLevel+=1;
					}
				}
				// Exp below the first goal counts as level 0 with nothing left over.
				if(resultLevel<0)
					{
					resultLevel=0;
					leftExp=0;
					}
			// Types M and U count as max as soon as they reach maxLevel, with no leftover-exp
			// check.
			if (type == "M" && resultLevel >= (int)petLevelData.maxLevel)
				return true;
			if (type == "U" && resultLevel >= (int)petLevelData.maxLevel)
				return true;
			// The index is maxLevel-1, so maxLevel must be at least 1 and no larger than
			// goals.Length. Otherwise this throws IndexOutOfRangeException.
			if (resultLevel >= (int)petLevelData.maxLevel &&  leftExp >= goals[(int)petLevelData.maxLevel-1])
				return true;
			else
				return false;
		}
	}
}

//펫 보너스 관련 데이터
public class BonusData
{
	/// <summary>
	/// All scales default to 1 so that multiplying by them leaves the base value unchanged.
	/// </summary>
	public Xfloat monsterScoreScale;		//몬스터 처치시 점수 배수
	public Xfloat starComboScale;			//스타 콤보시 점수 배수
	public Xfloat moneyScale;				//돈 획득 배수

	public BonusData()
	{
		monsterScoreScale = 1f;
		starComboScale = 1f;
		moneyScale = 1f;
	}
}
#endregion

#region Character Data
//캐릭터 정보 데이터
public class CharacterData
{
	public string id;		//원격번호
	public string code;		//B_Characther code
	public string type;		//B_Characther type
	public int level; //서버로 부터 받아온 아이템 레벨.
	public string bloodType = string.Empty;	//혈액형 (n,a,b,o)
	public int exp;			//경험치 - 별레벨
	public string grade;	//캐릭터 등급
	public int altasIndex;
	public Xfloat bonusScorePercent;
	public Xfloat bonusMoneyPercent;
	public Xfloat attack = 0f;
	//행운. 캐릭터
	public Xfloat classBonus = 0f;
	public Xfloat charAbility_bossScoreMulti = 0f;
	public Xint charAbility_ringScoreMulti = 0;
	public Xint charAbillity_monsterkillDoubleBonus = 0;
	public Xint charAbillity_fireballBonus = 0;
	public Xint charAbility_monsterScoreAdd = 0;
	public Xfloat charAbillity_starBonusMultiple = 0f;
	/// <summary>
	/// Starts at 1 because this is a multiplier. Most other multiple fields here start at 0 and act
	/// as added bonuses.
	/// </summary>
	public Xfloat charAbillity_wingCoinBonusMultiple = 1f;
	//거너.캐릭터
	public Xint charAbillity_wingcoinType = 0;
	public Xint charAbillity_doubleWingCoinPercent = 0;
	public Xbool charAbillity_startdash = false;
	public Xfloat charAbillity_startdashDistance = 0f;
	public Xbool charAbillity_destroyFireball = false;
	public Xint charAbillity_feverScoreBonus = 0;
	public Xint charAbillity_dashScoreBonusMultiple = 0;
	public Xint charAbillity_startdashScoreBonusMultiple = 0;
	public Xint charAbillity_relayPlus1Sec = 0;
	//광전사. 캐릭터
	public Xint charAbillity_scoreBonusMultipleDuringUseItem = 0;
	//건담. 캐릭터
	public Xfloat chatAbillity_scoreBonusMultipleDuringBomb = 0f;
	//랜덤아이템이나 라운지에서 종족 7 펫은 폭탄과 부스터 지속시간을 증가
		public Xfloat charAbillity_timeBigStarDuringUseItem = 0f;
		public Xfloat charAbillity_timeBigStarDuringUseItem2 = 0f;
	public Xint charAbillity_jumpWingCoinCode = 0;
		
	//요정 캐릭터
	public Xint charAbillity_magicFeverPercent = 0;
	public Xint charAbillity_starScoreMultiple = 0;

	// 피버 패왕.캐릭터 유저가 보유한 펫들의 점수 획득량의 값 퍼센트 증가
	public Xfloat charAbillity_distanceScoreMultiple = 0f;
	public Xint charAbillity_goldenMonsterPercentPlus = 0;
	
	//워리어 캐릭터
	public Xfloat charAbillity_DistanceBonusPanelMulti = 1f;
	public Xfloat charAbillity_DistanceHitMulti = 0f;
	public Xfloat charAbillity_DistanceHitSec = 0f;
	
	public Xfloat charAbillity_specialFeverRate = 0f;
	
	//<---------- 레전드 코인 관련 ---------->
	public Xfloat charAbillity_LegendCoinCreateRate = 0f;	// Legend 코인 생길 확률 (next_mission_): legend_boss 떨어 뜨리는 코인 Legend 코인이 생길 확률 % 증가
	
	public Xint charAbillity_wingCoinBonusAdd = 0;			// 마지막 Dash 타임 코인 3배로 상승 (1) : lengend_vip 마지막dash 코인 x2	// Int isLast;	// 마지막 Dash 상태여부 (2) : lengend_vip 지나가는  코인 다 밸 수 있음.
	public Xbool charAbillity_BigStoneTornadoDelCreateFlyCoin = false;	// 토네이도 몬스터가 Fly코인 삭제 (3) : worrier 회오리 -> fly coin 삭제
	public Xbool charAbillity_BatFlyCoin = false;		// 박쥐 몬스터의 Fly코인 (4) : lengend 박쥐 몬스터가 죽을 때 dying fly coin
	//<! 황금 몬스터 관련!>----------------------------------------------------
	public Xbool charAbillity_goldenMosterFlyCoin = false;	// 황금 몬스터 Fly 코인 (5) : leaf  Golden Monster가 bomb나 crash로 죽을 때 fly-coin -> 팬시엘프 -> 황금 몬스터에 고유 이팩트가 나오는 기능
	public Xfloat charAbillity_timeLegendCoin = 0f;					// Legend 코인 지속시간 (next_mission_): legend_boss 떨어 뜨리는 코인 지속시간 증가
	public Xfloat charAbillity_timeLastGhost = 0f;						// 유령 몬스터 지속시간(last_ghost): worrier 1->3초 생존
	public Xbool charAbillity_SummonFlyCoin = false;
	public Xbool charAbillity_RabbitFlyCoin = false;
	public Xbool charAbillity_LastBig = false; 
	public Xbool charAbillity_MaidFlyCoin = false;
	public Xbool charAbillity_CipaoFlyCoin = false;
	public Xfloat charAbillity_GhostTime = 0f;
	public Xbool charAbillity_GhostBig = false;
	public Xfloat charAbillity_GhostBig_time = 0f;
	//<----------------↑↑ 레전드 코인 관련 ------------------------------->
	
	public Xint charAbillity_reviveNum = 0;
	public Xint charAbillity_addShieldNum = 0;
	
	/// <summary>
	/// Three skill slots. -1 marks a slot with no skill. The constructor replaces these arrays with
	/// fresh copies that have the same values.
	/// </summary>
	public Xint[] skill_Grade = new Xint[3]{-1,-1,-1};
	public Xint[] skill_Type = new Xint[3]{-1,-1,-1};
	
	//습격자 캐릭터 부활 보너스
	public Xint skillAbillity_revive = 0;
	
	public Xint skillAbillity_shield = 0;
	
	public Xint skillAbillity_wingcoin = 0;
	
	public Xint skillAbillity_bigcoin = 0;
	
	public Xint skillAbillity_panel = 0;
	
	public Xint skillAbillity_booster = 0;
	
	public Xint skillAbillity_fever = 0;
	
	public Xint skillAbillity_magnet = 0;
	
	public Xint skillAbillity_dragonShild = 0;
	
	public Xint skillAbillity_candyspring = 0;
	
	public Xint skillAbillity_firecoin = 0;
	
	/// <summary>
	/// Replaced with a new empty dictionary in the constructor, so it starts empty and is never
	/// null.
	/// </summary>
	public Dictionary<string, float> runeStoneBonus = new Dictionary<string, float>();


	public CharacterData()
	{
		classBonus = 0f;
		bonusScorePercent = 0f;
		bonusMoneyPercent = 0f;

		attack = 0f;
		charAbility_bossScoreMulti = 0f;
		charAbility_ringScoreMulti = 0;
		charAbillity_wingcoinType = 0;
		charAbillity_doubleWingCoinPercent = 0;
		charAbillity_monsterkillDoubleBonus = 0;
		charAbillity_starBonusMultiple = 0f;

		charAbillity_startdash = false;
		charAbillity_startdashDistance = 0f;

		charAbillity_destroyFireball = false;
		charAbillity_feverScoreBonus = 0;
		charAbillity_dashScoreBonusMultiple = 0;
		charAbillity_relayPlus1Sec = 0;
		charAbillity_scoreBonusMultipleDuringUseItem = 0;
		chatAbillity_scoreBonusMultipleDuringBomb = 0f;
		charAbillity_jumpWingCoinCode = 0;
		charAbillity_magicFeverPercent = 0;
		charAbillity_starScoreMultiple = 0;
		charAbillity_distanceScoreMultiple = 0f;
		charAbillity_goldenMonsterPercentPlus = 0;

		charAbillity_timeBigStarDuringUseItem = 0f;
		charAbillity_timeBigStarDuringUseItem2 = 0f;

		charAbillity_reviveNum = 0;
		charAbillity_addShieldNum = 0;
		
		charAbillity_DistanceBonusPanelMulti = 1f;
		charAbillity_DistanceHitMulti = 0f;
		charAbillity_DistanceHitSec = 0f;
		
		charAbillity_specialFeverRate = 0f;
		
		//<---------- 레전드 코인 관련 ---------->
		charAbillity_goldenMosterFlyCoin = false;
		charAbillity_timeLegendCoin = 0f;
		charAbillity_timeLastGhost = 0f;
		charAbillity_LastBig = false; 
		charAbillity_GhostBig = false;
		charAbillity_GhostBig_time = 0f;
		
		altasIndex = 0;
		
		runeStoneBonus = new Dictionary<string, float>();

		skill_Grade = new Xint[3]{-1,-1,-1};
		skill_Type = new Xint[3]{-1,-1,-1};
		
		skillAbillity_revive = 0;
		skillAbillity_shield = 0;
		skillAbillity_wingcoin = 0;
		skillAbillity_bigcoin = 0;
		skillAbillity_panel = 0;
		skillAbillity_booster = 0;
		skillAbillity_fever = 0;
		skillAbillity_magnet = 0;
		skillAbillity_dragonShild = 0;
		skillAbillity_candyspring = 0;
		skillAbillity_firecoin = 0;
	}
	

	public string getSpriteName()
	{
		// Builds the sprite name as code and grade joined by an underscore. Example: code "c01"
		// and grade "S" give "c01_S". A null part is treated as an empty string when joined.
		return code + "_" + grade;
	}
}

#endregion

#region LuckyPotionData

public class LuckyPotionData
{
	public float startDashDistance;
	public float lastSpurtTime;
	public bool isRelayShield;
	public float relayDashTime;
	public float starBonusPlus;
}

#endregion

#region Rune Stone Data

// 룬스톤 어빌리티 종류.
public class RuneStoneAbillity
{
	/// <summary>
	/// Each array holds one bonus percent per step. It stays null until it is assigned.
	/// </summary>
	public float[] score_monster_small; // 일반 몬스터 처치 시 나오는 점수 획득 보너스%

	public float[] score_monster_all; //몬스터 처치 시 점수 획득 보너스%

	public float[] score_hurdle_all; // 장애물, 인간 모습 별 처치시 점수 획득 보너스%

	public float[] score_star_normal; // 기본 별 습득시 생기는 점수의 보너스%

	public float[] score_star_wing; // 날개로 만들어진 별 습득시 생기는 점수의 보너스%

	public float[] score_star_all; // 별 습득시 생기는 점수 획득 보너스%

	public float[] score_fever_normal; 

	public float[] score_fever_super; 

	public float[] score_fever_all; // 상황에 따라 변경된 파이버 줌이 지속 되는 시간 보너스%

	public float[] score_dash_last; // 마지막 추격 시 발생하는 점수의 보너스%

	public float[] score_dash_start; // 시작 대쉬 시에 발생 하는 점수 보너스%

	public float[] score_dash_all; // 시작될 때 대시 시간 보너스% , 대시 타임 벌어 들이는 스킬 보유 펫 효과 증가%

	public float[] score_item_magnet; // 강화 자석 보유 시 자석 지속 시간 보너스

	public float[] score_item_big; // 강화 폭탄 보유 시 폭탄 지속 시간 보너스, 강화 파티클 보유 시 파티클 지속 시간 보너스
	public float[] score_item_all; // 강화 파티클, 자석, 폭탄의 지속 시간 보너스

	public float[] score_distance; // 거리 점수 보너스

	public float[] score_getscore; // 모은 점수에 대한 추가 점수 획득 비율 보너스

	public float[] score_totalscore; // 게임 끝났을 때 총 수확된 점수에 대한, 추가로 획득할 수 있는 돈의 비율
}
#endregion
