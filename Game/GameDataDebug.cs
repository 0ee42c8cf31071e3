/*
 * Keeps a debug tally of how often each kind of score event happens, in static arrays shared by
 * the whole program. Callers pass either an E_SCORE_TYPE value or one of the int codes declared
 * here. The int overload turns the code into the enum, and the enum overload increments the
 * counter at that enum's integer value. m_lstName holds one label per counter slot, and GetData
 * pairs label and count by index for display. init zeroes every counter, which a fresh tally
 * needs.
 */
using UnityEngine;
using JsonFx.Json;

public class GameDataDebug
{
    /// <summary>
    /// These int codes are never used as array indexes directly; AddScore(int) first maps each one
    /// to an E_SCORE_TYPE member.
    /// </summary>
    public const int TYPE_COIN_1	  = 1;			// 구슬(동)
    public const int TYPE_COIN_2	  = 2;			// 구슬(은)
    public const int TYPE_COIN_3	  = 3;			// 구슬(구멍은)
    public const int TYPE_COIN_4	  = 4;			// 구슬(금)
    public const int TYPE_COIN_5	  = 5;			// 구슬(구멍금)
    public const int TYPE_COIN_6	  = 6;			// 구슬(무지개)
    public const int TYPE_COIN_7	  = 7;			// 구슬(구멍 무지개)
    public const int TYPE_COIN_8	  = 8;			// 호박
    public const int TYPE_COIN_9	  = 9;			// 해골(10/27 삭제)

	public const int TYPE_COIN_BIG_1		= 21;	// 큰 구슬(호박)
	public const int TYPE_COIN_BIG_2		= 22;	// 큰 구슬(해골)
	public const int TYPE_COIN_BIG_2_COIN	= 23;	// 큰 구슬(해골)
    public const int TYPE_COIN_BOMB	        = 24;	// 폭탄 (20150413 added)
	public const int TYPE_COIN_BIG_2_KING	= 25;	// 큰 구슬(해골) > 전설의 왕별

	public const int TYPE_COIN_FLY_AUTO		= 30;	// 날개 구슬(자동수집)
	public const int TYPE_COIN_FLY_1		= 31;	// 날개 구슬(동)
	public const int TYPE_COIN_FLY_2		= 32;	// 날개 구슬(은)
	public const int TYPE_COIN_FLY_3		= 33;	// 날개 구슬(구멍은)
	public const int TYPE_COIN_FLY_4		= 34;	// 날개 구슬(금)
	public const int TYPE_COIN_FLY_5		= 35;	// 날개 구슬(구멍금)
	public const int TYPE_COIN_FLY_6		= 36;	// 날개 구슬(무지개)
	public const int TYPE_COIN_FLY_7		= 37;	// 날개 구슬(구멍 무지개)
	public const int TYPE_COIN_FLY_8		= 38;	// 날개 호박
	public const int TYPE_COIN_FLY_9		= 39;	// 날개 해골(10/27 삭제)
	public const int TYPE_COIN_FLY_10		= 42;	// 날개 윈드벨(10/27 추가)
	public const int TYPE_COIN_FLY_EVT		= 40;	// 날개 해골 (이벤트에서만 사용되며 일반구슬이랑 동일 코드 가져감) 
    public const int TYPE_COIN_FLY_BOMB	    = 41;	 // 폭탄 (20150413 added)
	public const int TYPE_COIN_FLY_SONGPYEON_EVT	= 43;   // 송편(2020추석이벤트-별송편)

    /// <summary>
    /// These private codes are reachable only through AddScore(int); TYPE_ITEM_RANDOM has no case
    /// there, so passing 11 changes nothing.
    /// </summary>
    private const int TYPE_ITEM_RANDOM = 11;
    private const int TYPE_BOOSTER = 12;
    private const int TYPE_MAGNET = 13;
    private const int TYPE_BIG = 14;
    private const int TYPE_BRIDGE = 15;
	private const int TYPE_BIGSTAR = 16;				// 빅 스타
    private const int TYPE_BOMB = 102;					// 대폭발
    private const int TYPE_FEVER = 103;					// 피버
    private const int TYPE_FEVER_ADD = 104;				// 피버 중 추가 획득
    private const int TYPE_BOOSTER_LEGEND = 105;		// 레전드 대시

	/// <summary>
	/// One counter per score kind, indexed by the integer value of E_SCORE_TYPE. The length of 47
	/// matches the 47 labels in m_lstName, so GetData can read slot i from both.
	/// </summary>
	public static long[] m_dicBeforeScore = new long[47];
	public static string[] m_lstName =	{ "null", "동별", "은별", "구명은별", "금별", "구멍금별", "무지개", "구멍무지개", "작은호박", "작은해골",	// 0-9
		                                  "마법", "큰호박", "전설", "별풍선", "전설의왕별", "null", "날동별", "날은별", "날구멍은별", "날금별",			//10 - 19
		                                  "날구멍금별", "무지개날별", "구멍무지개날별", "호박날별", "해골날별", "윈드벨", "송편", "날개별풍선", "전설의날개별", "null",		//20 - 29
		                                  "대쉬", "자석", "거대화", "다리", "빅스타", "폭탄", "피버", "피버Add", "대쉬레전드", "구르는돌",			//30 - 39
		                                  "구름", "간판", "파이어볼", "스프링", "토네이도", "몬스터", "링"};		//40 - 46


    // Score Kind
	public static string GetData(int i)
	{
		// i must be 0-46, or the array access throws IndexOutOfRangeException. Example: if counter
		// 1 holds 12, the result is the slot-1 label followed by " : 12".
		return string.Format("{0} : {1}", m_lstName [i], m_dicBeforeScore [i]);
	}

	public static void AddScore(E_SCORE_TYPE _type)
	{
		// The enum's integer value is the array index, so any member passed here must fall in 0-46
		// or the increment throws.
		m_dicBeforeScore[(int)_type]++;
	}

	public static void AddScore(int _type)
	{
		// Codes with no case, such as TYPE_COIN_9, TYPE_ITEM_RANDOM or any unknown number, are
		// ignored silently. The slot a code counts in is decided by the enum, not by the int
		// value: TYPE_COIN_FLY_10 is 42 but counts wherever E_SCORE_TYPE.TYPE_COIN_FLY_10 points.
		switch (_type) 
		{
		case TYPE_COIN_1:
			AddScore (E_SCORE_TYPE.TYPE_COIN_1);
			break;
		
		case TYPE_COIN_2:
			AddScore (E_SCORE_TYPE.TYPE_COIN_2);
			break;
		
		case TYPE_COIN_3:
			AddScore (E_SCORE_TYPE.TYPE_COIN_3);
			break;
		
		case TYPE_COIN_4:
			AddScore (E_SCORE_TYPE.TYPE_COIN_4);
			break;
		
		case TYPE_COIN_5:
			AddScore (E_SCORE_TYPE.TYPE_COIN_5);
			break;
		
		case TYPE_COIN_6:
			AddScore (E_SCORE_TYPE.TYPE_COIN_6);
			break;
		
		case TYPE_COIN_7:
			AddScore (E_SCORE_TYPE.TYPE_COIN_7);
			break;
		
		case TYPE_COIN_8:
			AddScore (E_SCORE_TYPE.TYPE_COIN_8);
			break;
		
		case TYPE_COIN_BIG_1:
			AddScore (E_SCORE_TYPE.TYPE_COIN_BIG_1);
			break;
		case TYPE_COIN_BIG_2:
			AddScore (E_SCORE_TYPE.TYPE_COIN_BIG_2);
			break;
		
		case TYPE_COIN_BIG_2_COIN:
			AddScore (E_SCORE_TYPE.TYPE_COIN_BIG_2_COIN);
			break;
			
		case TYPE_COIN_FLY_BOMB:
			AddScore (E_SCORE_TYPE.TYPE_COIN_FLY_BOMB);
			break;
			
        case TYPE_COIN_BOMB:
			AddScore(E_SCORE_TYPE.TYPE_COIN_BOMB);
            break;

        case TYPE_COIN_BIG_2_KING:
			AddScore (E_SCORE_TYPE.TYPE_COIN_BIG_2_KING);
			break;
		
		case TYPE_COIN_FLY_AUTO:
			AddScore (E_SCORE_TYPE.TYPE_COIN_FLY_AUTO);
			break;
		
		case TYPE_COIN_FLY_1:
			AddScore (E_SCORE_TYPE.TYPE_COIN_FLY_1);
			break;
		
		case TYPE_COIN_FLY_2:
			AddScore (E_SCORE_TYPE.TYPE_COIN_FLY_2);
			break;
		
		case TYPE_COIN_FLY_3:
			AddScore (E_SCORE_TYPE.TYPE_COIN_FLY_3);
			break;
		
		case TYPE_COIN_FLY_4:
			AddScore (E_SCORE_TYPE.TYPE_COIN_FLY_4);
			break;
		
		case TYPE_COIN_FLY_5:
			AddScore (E_SCORE_TYPE.TYPE_COIN_FLY_5);
			break;
		
		case TYPE_COIN_FLY_6:
			AddScore (E_SCORE_TYPE.TYPE_COIN_FLY_6);
			break;
		
		case TYPE_COIN_FLY_7:
			AddScore (E_SCORE_TYPE.TYPE_COIN_FLY_7);
			break;
		
		case TYPE_COIN_FLY_8:
			AddScore (E_SCORE_TYPE.TYPE_COIN_FLY_8);
			break;
		
		case TYPE_COIN_FLY_9:
			AddScore (E_SCORE_TYPE.TYPE_COIN_FLY_9);
			break;
		
		case TYPE_COIN_FLY_10:
			AddScore (E_SCORE_TYPE.TYPE_COIN_FLY_10);
			break;
		
		case TYPE_COIN_FLY_EVT:
			AddScore (E_SCORE_TYPE.TYPE_COIN_FLY_EVT);
			break;
		
		case TYPE_COIN_FLY_SONGPYEON_EVT:
			AddScore (E_SCORE_TYPE.TYPE_COIN_FLY_SONGPYEON_EVT);
			break;
		
		case TYPE_BOOSTER:
			AddScore (E_SCORE_TYPE.TYPE_BOOSTER);
			break;
		
		case TYPE_MAGNET:
			AddScore (E_SCORE_TYPE.TYPE_MAGNET);
			break;
		
		case TYPE_BRIDGE:
			AddScore (E_SCORE_TYPE.TYPE_BRIDGE);
			break;
		
		case TYPE_BIG:
			AddScore (E_SCORE_TYPE.TYPE_BIG);
			break;
		
		case TYPE_BIGSTAR:
			AddScore (E_SCORE_TYPE.TYPE_BIGSTAR);
			break;
		
		case TYPE_BOMB:
			AddScore (E_SCORE_TYPE.TYPE_BOMB);
			break;
		
		case TYPE_FEVER:
			AddScore (E_SCORE_TYPE.TYPE_FEVER);
			break;
		
		case TYPE_FEVER_ADD:
			AddScore (E_SCORE_TYPE.TYPE_FEVER_ADD);
			break;
		
		case TYPE_BOOSTER_LEGEND:
			AddScore (E_SCORE_TYPE.TYPE_BOOSTER_LEGEND);
			break;
		}
	}
	
	public static void init()
	{
		// Resets in place rather than allocating a new array, so any reference to m_dicBeforeScore
		// held elsewhere sees the zeroed counts.
		for(int n = 0; n < m_dicBeforeScore.Length; n++)
		{
			m_dicBeforeScore[n] = 0;
		}
	}
}
