/*
 * Holds one accessory's identity (accID, code, grade), its base bonus percent, the character codes
 * it applies to, and a set of effect values that AccessoryDataDic fills in per code. The
 * constructor sets identity defaults, creates empty BlessData and then calls Init, so a new
 * instance carries no active effect.
 */
using UnityEngine;

public class AccessoryData : PerkData {

	public const int MAX_CNT = 100;
	
	public string accID;
	
	/// <summary>
	/// Selects the effect in AccessoryDataDic.setAccessoryAbillity; the constructor's -1 matches
	/// none of its cases.
	/// </summary>
	public int code; 

	public GRADE  m_grade;

	public enum GRADE
	{
		C = 0,
		B,
		A
	}

	public Xfloat	baseBonusPercent = 0;
	
	public string	m_name;
	/// <summary>
	/// Two slots compared against "CHAR" plus a character type; setAccessoryAbillity writes only
	/// slot 0.
	/// </summary>
	public string[] checkChar;

	public Xbool 	isCoinUp = false; // 추가된 동전 확률!
	public Xint		superCoinRate = 0;  // 추가된 슈퍼동전 확률!
	public Xint		tornadoScore = 0;
	public Xint		bigStoneScore = 0;
	public Xfloat	coinBonusRateMulti = 0 ;
	public Xfloat	coinBonusMulti = 0 ;
	public Xfloat	specialFeverRate = 0 ;
	public Xfloat	feverGaugeaMinus = 0 ;
	public Xfloat	boosterWingCoinRate = 0 ;
	/// <summary>
	/// The constructor's call to Init overwrites this initial 1 with 0, and does the same for
	/// bombCoinBonus.
	/// </summary>
	public Xfloat	boosterCoinBonus = 1 ;
	public Xfloat	bombWingCoinRate = 0 ;
	public Xfloat	bombCoinBonus = 1 ;
	public Xint		bigCoinScorePlus = 0;
	public Xbool	isChangeLegendCoin = false;
	public Xint		goldenMosterScorePlus = 0;
	public Xint		goldenMosterPercentPlus = 0;
	public Xfloat	distancePanelHitBigTime = 0;
	public Xint		distancePanelDegreeMinus = 0;

	public string 	bless;

	/// <summary>
	/// Number inserted into the A-grade text; Init does not reset it, so it survives a grade reset.
	/// </summary>
	public Xint		explainValue = 0;

	public BlessData	blessData ;

	public AccessoryData()
	{
		accID = string.Empty;
		code = -1;
		m_grade = GRADE.C;
		checkChar = new string[2];
		checkChar[0] = string.Empty;
		checkChar[1] = string.Empty;
		baseBonusPercent = 0;

		explainValue = 0;

		blessData = new BlessData();

		Init();
	}

	/// <summary>
	/// Zeroes every effect field and clears bless, leaving identity, grade, checkChar, explainValue
	/// and m_name as they are.
	/// </summary>
	public void Init()
	{
		isCoinUp 				= false; // 추가된 동전 확률!
		superCoinRate 			= 0;  // 추가된 슈퍼동전 확률!
		tornadoScore 			= 0;
		bigStoneScore 			= 0;
		coinBonusRateMulti 		= 0 ;
		coinBonusMulti 			= 0 ;
		specialFeverRate 		= 0 ;
		feverGaugeaMinus		= 0 ;
		boosterWingCoinRate		= 0 ;
		boosterCoinBonus 		= 0 ;
		bombWingCoinRate 		= 0 ;
		bombCoinBonus 			= 0 ;
		bigCoinScorePlus 		= 0;
		isChangeLegendCoin 		= false;
		goldenMosterScorePlus 	= 0;
		goldenMosterPercentPlus = 0;
		distancePanelHitBigTime = 0;
		distancePanelDegreeMinus = 0;

		bless					= string.Empty;
	}
}
