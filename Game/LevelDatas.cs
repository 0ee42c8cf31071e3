/*
 * Builds fixed per-level bonus tables for characters and vehicles once at startup and answers
 * level-up and lookup questions against them. Start stores the component as the static instance
 * and fills the tables, so GetInstance returns null until that has run. Init walks one LevelInfo
 * upward, changing a few fields per level and cloning it into each slot, so every entry carries
 * all the upgrades of the levels below it. Level checks compare PlayerInfo's current levels
 * against table lengths. Lookups hand out copies, except the _NotClone variant.
 */
using UnityEngine;

public class LevelDatas : MonoBehaviour {
	
	//-----------------------------------------------
	private static LevelDatas instance;

	private LevelInfo tempa;
	//-----------------------------------------------
	private LevelInfo[] _levelInfos1 = new LevelInfo[26];
	/// <summary>
	/// This is the vehicle table, indexes 0-50, read by vehicle level.
	/// </summary>
	private LevelInfo[] _levelInfos2 = new LevelInfo[51];
	//-----------------------------------------------
	private LevelInfo[] _levelInfos3 = new LevelInfo[26];
	//-----------------------------------------------


	public static LevelDatas GetInstance()
	{
		// Null until Start has run. If several LevelDatas components start, the last one to assign
		// wins.
		return instance;
	}

	// Use this for initialization
	void Start () {
		// The tables are filled in Start, which Unity runs after every Awake, so a component
		// asking for them in its own Awake gets a null instance.
		instance = this;
		Init();
	}

	public bool CanLevelUp()
	{
		// True only below level 25 (length 26 minus one), so level 25 and anything above return
		// false.
		if(PlayerInfo.GetInstance().GetLevel() < _levelInfos1.Length - 1)
		{
			return true;
		}
		return false;
	}

	public bool CanLevelUpCharacter()
	{
		// Uses the same cap of 25 as the player level, taken from the character table length.
		if(PlayerInfo.GetInstance().GetCharacterLevel() < _levelInfos1.Length - 1)
		{
			return true;
		}
		return false;
	}

	public bool CanLevelUpCharacter(string code_p)
	{
		if(PlayerInfo.GetInstance().GetCharacterLevel(code_p) < _levelInfos1.Length-1)
		{
			return true;
		}
		return false;
	}

	public LevelInfo GetLevelInfoChar()
	{
        // Always returns entry 0, whatever the player's level. It returns a copy, so assigning the
        // copy's fields leaves the table unchanged.
        return _levelInfos1[0].Clone();
	}
	
	public bool CanLevelUpVehicle()
	{
		return CanLevelUpVehicle(PlayerInfo.GetInstance().vehicle);
	}

	//level 비교로 올리기
	public bool CanLevelUpVehicle(string code_p)
	{
		// The checks run in order: below 25 returns true, then any level below 50 returns true.
		// Overall the result is true for levels under 50 and false at 50 or more.
		if (PlayerInfo.GetInstance().GetVehicleLevel(code_p) < _levelInfos1.Length-1)
			return true;

        if (PlayerInfo.GetInstance().GetVehicleLevel(code_p) < 50)
            return true;

        if (code_p != "RIDE26" && code_p != "RIDE27" && code_p != "RIDE4" && PlayerInfo.GetInstance().GetVehicleLevel(code_p) < 50)
        {
            if (PlayerInfo.GetInstance().GetVehicleLevel(code_p) < _levelInfos2.Length - 1)
                return true;
        }

		return false;
	}

	public LevelInfo GetLevelInfoNowVehicle()
	{
		PlayerInfo playerInfo = PlayerInfo.GetInstance();

		// With no vehicle selected, falls back to a copy of character entry 0, which holds the
		// base values with a 0% bonus.
		if(playerInfo.vehicle == string.Empty) {
			return _levelInfos1[0].Clone();
		}

		// The selected vehicle's level must be 0-50, or the array index throws.
		return GetLevelInfoVehicle(playerInfo.GetVehicleLevel());
	}

	public LevelInfo GetLevelInfoVehicle(int level_p)
	{
        // A level_p outside 0-50 throws IndexOutOfRangeException.
        return _levelInfos2[level_p].Clone();
	}

	public LevelInfo GetLevelInfoVehicle_NotClone(int level_p)
	{
		// Returns the shared table entry itself. Assigning a field on it changes what every later
		// lookup for that level returns, including the cloned ones.
		return _levelInfos2[level_p];
	}

	private void Init()
	{
		// One working object is mutated across both loops and cloned into each slot. A value set
		// at one level therefore persists into all later levels until a later case overwrites it.
		LevelInfo level = new LevelInfo();
		level.InitToBase();

		for(int i = 0; i <= 25; i++)
		{
	        // The bonus percent equals the level number here: level 12 gives 12% score and 12%
	        // money.
	        level.bonusScorePercent = (float)i;
			level.bonusMoneyPercent = (float)i;
		    // The five perks upgrade in turn, one per level in a cycle of five, and each perk's
		    // step rises by one at every upgrade. Trace of level 7: magnet 7s and step 3 from case
		    // 6, big star 7s from case 7, wing-coin rate 65 from case 3, big 6s from case 4,
		    // booster 1.3 from case 5. Level 0 has no case and keeps the InitToBase values.
		    switch(i) 
			{
			case 1:
				level.timeMagnet		= 6f;
				level.stepMagnet        = 2;
				break;
			case 2:
				level.timeBigStar		= 6f;
				level.stepBridge        = 2;
				break;
			case 3:
				level.rateWingCoin      = 65f;
				level.stepWingCoin      = 2;
				break;
			case 4:
				level.timeBig			= 6f;
				level.stepBig           = 2;
				break;
			case 5:
				level.timeBooster		= 1.3f;
				level.stepBooster       = 2;
				break;
			case 6:
				level.timeMagnet		= 7f;
				level.stepMagnet        = 3;
				break;
			case 7:
				level.timeBigStar		= 7f;
				level.stepBridge        = 3;
				break;
			case 8:
				level.rateWingCoin      = 70f;
				level.stepWingCoin      = 3;
				break;
			case 9:
				level.timeBig			= 7f;
				level.stepBig           = 3;
				break;
			case 10:
				level.timeBooster		= 1.6f;
				level.stepBooster       = 3;
				break;
			case 11:
				level.timeMagnet		= 8f;
				level.stepMagnet        = 4;
				break;
			case 12:
				level.timeBigStar		= 8f;
				level.stepBridge        = 4;
				break;
			case 13:
				level.rateWingCoin      = 75f;
				level.stepWingCoin      = 4;
				break;
			case 14:
				level.timeBig			= 8f;
				level.stepBig           = 4;
				break;
			case 15:
				level.timeBooster		= 1.9f;
				level.stepBooster       = 4;
				break;
			case 16:
				level.timeMagnet		= 9f;
				level.stepMagnet        = 5;
				break;
			case 17:
				level.timeBigStar		= 9f;
				level.stepBridge        = 5;
				break;
			case 18:
				level.rateWingCoin      = 80f;
				level.stepWingCoin      = 5;
				break;
			case 19:
				level.timeBig			= 9f;
				level.stepBig           = 5;
				break;
			case 20:
				level.timeBooster		= 2.2f;
				level.stepBooster       = 5;
				break;
			case 21:
				level.timeMagnet		= 10f;
				level.stepMagnet        = 6;
				break;
			case 22:
				level.timeBigStar		= 10f;
				level.stepBridge        = 6;
				break;
			case 23:
				level.rateWingCoin      = 90f;
				level.stepWingCoin      = 6;
				break;
			case 24:
				level.timeBig			= 10f;
				level.stepBig           = 6;
				break;
			case 25:
				level.timeBooster		= 2.5f;
				level.stepBooster       = 6;
				break;
			}

	        _levelInfos1[i] = level.Clone();
			// The third table receives identical copies of the character entries.
			_levelInfos3[i] = level.Clone();
		}

		// The loop starts from the object as left after level 25, so every vehicle entry keeps the
		// top perks (magnet 10s, big star 10s, wing-coin 90, big 10s, booster 2.5) and only the
		// bonus varies. Level 0 has no case and keeps the 25% from level 25. Each case sets 25 + 2
		// × level, so level 1 gives 27% and level 50 gives 125%.
		for(int i = 0; i <= 50; i++) {
			switch(i) {
			case 1:
				level.bonusScorePercent = 27f;
				level.bonusMoneyPercent = 27f;
				break;
			case 2:
				level.bonusScorePercent = 29f;
				level.bonusMoneyPercent = 29f;
				break;
			case 3:
				level.bonusScorePercent = 31f;
				level.bonusMoneyPercent = 31f;
				break;
			case 4:
				level.bonusScorePercent = 33f;
				level.bonusMoneyPercent = 33f;
				break;
			case 5:
				level.bonusScorePercent = 35f;
				level.bonusMoneyPercent = 35f;
				break;
			case 6:
				level.bonusScorePercent = 37f;
				level.bonusMoneyPercent = 37f;
				break;
			case 7:
				level.bonusScorePercent = 39f;
				level.bonusMoneyPercent = 39f;
				break;
			case 8:
				level.bonusScorePercent = 41f;
				level.bonusMoneyPercent = 41f;
				break;
			case 9:
				level.bonusScorePercent = 43f;
				level.bonusMoneyPercent = 43f;
				break;
	        case 10:
				level.bonusScorePercent = 45f;
				level.bonusMoneyPercent = 45f;
				break;
			case 11:
				level.bonusScorePercent = 47f;
				level.bonusMoneyPercent = 47f;
				break;
			case 12:
				level.bonusScorePercent = 49f;
				level.bonusMoneyPercent = 49f;
				break;
			case 13:
				level.bonusScorePercent = 51f;
				level.bonusMoneyPercent = 51f;
				break;
			case 14:
				level.bonusScorePercent = 53f;
				level.bonusMoneyPercent = 53f;
				break;
			case 15:
				level.bonusScorePercent = 55f;
				level.bonusMoneyPercent = 55f;
				break;
			case 16:
				level.bonusScorePercent = 57f;
				level.bonusMoneyPercent = 57f;
				break;
			case 17:
				level.bonusScorePercent = 59f;
				level.bonusMoneyPercent = 59f;
				break;
			case 18:
				level.bonusScorePercent = 61f;
				level.bonusMoneyPercent = 61f;
				break;
			case 19:
				level.bonusScorePercent = 63f;
				level.bonusMoneyPercent = 63f;
				break;
	        case 20:
				level.bonusScorePercent = 65f;
				level.bonusMoneyPercent = 65f;
				break;
			case 21:
				level.bonusScorePercent = 67f;
				level.bonusMoneyPercent = 67f;
				break;
			case 22:
				level.bonusScorePercent = 69f;
				level.bonusMoneyPercent = 69f;
				break;
			case 23:
				level.bonusScorePercent = 71f;
				level.bonusMoneyPercent = 71f;
				break;
			case 24:
				level.bonusScorePercent = 73f;
				level.bonusMoneyPercent = 73f;
				break;
			case 25:
				level.bonusScorePercent = 75f;
				level.bonusMoneyPercent = 75f;
				break;
			case 26:
				level.bonusScorePercent = 77f;
				level.bonusMoneyPercent = 77f;
				break;
			case 27:
				level.bonusScorePercent = 79f;
				level.bonusMoneyPercent = 79f;
				break;
			case 28:
				level.bonusScorePercent = 81f;
				level.bonusMoneyPercent = 81f;
				break;
	        case 29:
				level.bonusScorePercent = 83f;
				level.bonusMoneyPercent = 83f;
				break;
			case 30:
				level.bonusScorePercent = 85f;
				level.bonusMoneyPercent = 85f;
				break;
			case 31:
				level.bonusScorePercent = 87f;
				level.bonusMoneyPercent = 87f;
				break;
			case 32:
				level.bonusScorePercent = 89f;
				level.bonusMoneyPercent = 89f;
				break;
			case 33:
				level.bonusScorePercent = 91f;
				level.bonusMoneyPercent = 91f;
				break;
			case 34:
				level.bonusScorePercent = 93f;
				level.bonusMoneyPercent = 93f;
				break;
			case 35:
				level.bonusScorePercent = 95f;
				level.bonusMoneyPercent = 95f;
				break;
			case 36:
				level.bonusScorePercent = 97f;
				level.bonusMoneyPercent = 97f;
				break;
			case 37:
				level.bonusScorePercent = 99f;
				level.bonusMoneyPercent = 99f;
				break;
			case 38:
				level.bonusScorePercent = 101f;
				level.bonusMoneyPercent = 101f;
				break;
			case 39:
				level.bonusScorePercent = 103f;
				level.bonusMoneyPercent = 103f;
				break;
			case 40:
				level.bonusScorePercent = 105f;
				level.bonusMoneyPercent = 105f;
				break;
			case 41:
				level.bonusScorePercent = 107f;
				level.bonusMoneyPercent = 107f;
				break;
			case 42:
				level.bonusScorePercent = 109f;
				level.bonusMoneyPercent = 109f;
				break;
			case 43:
				level.bonusScorePercent = 111f;
				level.bonusMoneyPercent = 111f;
				break;
			case 44:
				level.bonusScorePercent = 113f;
				level.bonusMoneyPercent = 113f;
				break;
			case 45:
				level.bonusScorePercent = 115f;
				level.bonusMoneyPercent = 115f;
				break;
			case 46:
				level.bonusScorePercent = 117f;
				level.bonusMoneyPercent = 117f;
				break;
			case 47:
				level.bonusScorePercent = 119f;
				level.bonusMoneyPercent = 119f;
				break;
			case 48:
				level.bonusScorePercent = 121f;
				level.bonusMoneyPercent = 121f;
				break;
			case 49:
				level.bonusScorePercent = 123f;
				level.bonusMoneyPercent = 123f;
				break;
			case 50:
				level.bonusScorePercent = 125f;
				level.bonusMoneyPercent = 125f;
				break;
			}
	        
			// Storing level itself instead of a clone would make all 51 slots one object ending at
			// 125%.
			_levelInfos2[i] = level.Clone();
		}
	}
}
