using System.Collections.Generic;

/// <summary>
/// The character card table. list holds the player's cards by card id, made by refresh from
/// lormevex.GAME_DATA.localUser.characterData; setData gives any CharacterData (an owned card, a
/// book card, a friend's card) its abilities from its character (code / type), grade, level and
/// skills. Sibling of PetDatasDic and MagicDataDic.
/// Card types: below 90 a character (code "CHAR" + type), 91-93 level-up cards, 101-103 skill
/// cards. Grades D, C, B, A, S, L; levels 0 to MAX_LEVEL.
/// </summary>
public class CharacterAbillityDatasDic
{
	public const int MAX_LEVEL = 5;

	/// <summary>Id of the card a guest runs with (see makeGuest).</summary>
	public const string GUEST_ID = "GUEST";

	/// <summary>Rune stone score bonus for a character's own rune stones: +5%.</summary>
	public const float RUNESTONE_BONUS = 0.05f;

	private static CharacterAbillityDatasDic _instance;

	public static CharacterAbillityDatasDic Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new CharacterAbillityDatasDic();
			}
			return _instance;
		}
	}

	/// <summary>The player's cards by card id.</summary>
	public Dictionary<string, CharacterData> list = new Dictionary<string, CharacterData>();

	/// <summary>
	/// Score bonus by grade and level, as a fraction (0.15 is 15%): CharacterData.bonusScorePercent.
	/// </summary>
	public Dictionary<string, float[]> scoreBonus = new Dictionary<string, float[]>()
	{
		{ "D", new float[] { 0.02f, 0.03f, 0.04f, 0.05f, 0.06f, 0.07f } },
		{ "C", new float[] { 0.04f, 0.05f, 0.06f, 0.07f, 0.08f, 0.10f } },
		{ "B", new float[] { 0.06f, 0.08f, 0.10f, 0.12f, 0.14f, 0.16f } },
		{ "A", new float[] { 0.10f, 0.12f, 0.14f, 0.16f, 0.18f, 0.20f } },
		{ "S", new float[] { 0.15f, 0.18f, 0.21f, 0.24f, 0.27f, 0.30f } },
		{ "L", new float[] { 0.30f, 0.30f, 0.30f, 0.30f, 0.30f, 0.30f } },
	};

	/// <summary>
	/// Gold bonus by grade and level, as a fraction: CharacterData.bonusMoneyPercent. Cards show
	/// score and gold bonus as one value.
	/// </summary>
	public Dictionary<string, float[]> goldBonus = new Dictionary<string, float[]>()
	{
		{ "D", new float[] { 0.02f, 0.03f, 0.04f, 0.05f, 0.06f, 0.07f } },
		{ "C", new float[] { 0.04f, 0.05f, 0.06f, 0.07f, 0.08f, 0.10f } },
		{ "B", new float[] { 0.06f, 0.08f, 0.10f, 0.12f, 0.14f, 0.16f } },
		{ "A", new float[] { 0.10f, 0.12f, 0.14f, 0.16f, 0.18f, 0.20f } },
		{ "S", new float[] { 0.15f, 0.18f, 0.21f, 0.24f, 0.27f, 0.30f } },
		{ "L", new float[] { 0.30f, 0.30f, 0.30f, 0.30f, 0.30f, 0.30f } },
	};

	/// <summary>
	/// Start dash added to a dashing character's own distance, by grade and level, in tenths of a
	/// metre (100 is 10 m).
	/// </summary>
	public Dictionary<string, float[]> startDash = new Dictionary<string, float[]>()
	{
		{ "D", new float[] { 0f, 50f, 100f, 150f, 200f, 250f } },
		{ "C", new float[] { 0f, 100f, 200f, 300f, 400f, 500f } },
		{ "B", new float[] { 0f, 150f, 300f, 450f, 600f, 750f } },
		{ "A", new float[] { 0f, 200f, 400f, 600f, 800f, 1000f } },
		{ "S", new float[] { 0f, 300f, 600f, 900f, 1200f, 1500f } },
		{ "L", new float[] { 1500f, 1500f, 1500f, 1500f, 1500f, 1500f } },
	};

	/// <summary>Attack against bosses by grade and level: CharacterData.attack.</summary>
	public Dictionary<string, float[]> attacks = new Dictionary<string, float[]>()
	{
		{ "D", new float[] { 10f, 12f, 14f, 16f, 18f, 20f } },
		{ "C", new float[] { 15f, 18f, 21f, 24f, 27f, 30f } },
		{ "B", new float[] { 20f, 24f, 28f, 32f, 36f, 40f } },
		{ "A", new float[] { 30f, 35f, 40f, 45f, 50f, 55f } },
		{ "S", new float[] { 40f, 48f, 56f, 64f, 72f, 80f } },
		{ "L", new float[] { 80f, 80f, 80f, 80f, 80f, 80f } },
	};

	/// <summary>
	/// Skill values by skill type (1-11, as in CharSlot.GetSkillText) and skill grade (0 B, 1 A,
	/// 2 S): revive and shield counts, the others chances in percent.
	/// </summary>
	private static readonly int[][] SKILL_VALUES = new int[][]
	{
		new int[] { 0, 0, 0 },
		new int[] { 1, 1, 2 },		// 1 revive
		new int[] { 1, 2, 3 },		// 2 shield
		new int[] { 5, 10, 15 },	// 3 wing star balloon
		new int[] { 5, 10, 15 },	// 4 giant legend star
		new int[] { 5, 10, 15 },	// 5 special sign
		new int[] { 10, 20, 30 },	// 6 legend sky flight
		new int[] { 10, 20, 30 },	// 7 special fever
		new int[] { 10, 20, 30 },	// 8 giant magnet
		new int[] { 10, 20, 30 },	// 9 dragon shield
		new int[] { 10, 20, 30 },	// 10 candy spring
		new int[] { 10, 20, 30 },	// 11 fire star
	};

	private Dictionary<string, string[]> _runeStoneBonusCHAR;

	/// <summary>
	/// The rune stone types each character gets RUNESTONE_BONUS for, by character code, e.g.
	/// "CHAR2" -> RSTA1, RSTA2, RSTA3. Made from TextDatas.INFO_RUNESTONE_CHARACTER, which names
	/// the characters of each rune stone kind.
	/// </summary>
	public Dictionary<string, string[]> runeStoneBonusCHAR
	{
		get
		{
			if (_runeStoneBonusCHAR == null)
			{
				_runeStoneBonusCHAR = makeRuneStoneBonus();
			}
			return _runeStoneBonusCHAR;
		}
	}

	private CharacterData _guest;

	private Dictionary<string, string[]> makeRuneStoneBonus()
	{
		Dictionary<string, List<string>> bonus = new Dictionary<string, List<string>>();
		TextDatas texts = TextDatas.GetInstance();
		if (texts == null || texts.INFO_RUNESTONE_CHARACTER == null || texts.CHAR_NAMES == null)
		{
			return new Dictionary<string, string[]>();
		}
		foreach (string kind in texts.INFO_RUNESTONE_CHARACTER.Keys)
		{
			string[] names = texts.INFO_RUNESTONE_CHARACTER[kind].Split(',');
			for (int i = 0; i < names.Length; i++)
			{
				string name = names[i].Trim();
				foreach (string code in texts.CHAR_NAMES.Keys)
				{
					if (texts.CHAR_NAMES[code] != name || !code.StartsWith("CHAR"))
					{
						continue;
					}
					if (!bonus.ContainsKey(code))
					{
						bonus[code] = new List<string>();
					}
					for (int n = 1; n <= 3; n++)
					{
						bonus[code].Add(kind + n);
					}
				}
			}
		}
		Dictionary<string, string[]> result = new Dictionary<string, string[]>();
		foreach (string code in bonus.Keys)
		{
			result[code] = bonus[code].ToArray();
		}
		return result;
	}

	/// <summary>
	/// Rebuilds list from the player's cards.
	/// </summary>
	public void refresh()
	{
		list.Clear();
		Dictionary<string, P_Character> datas = lormevex.GAME_DATA.localUser.characterData;
		if (datas == null)
		{
			return;
		}
		foreach (string id in datas.Keys)
		{
			P_Character pc = datas[id];
			if (pc == null)
			{
				continue;
			}
			CharacterData cd = new CharacterData();
			cd.id = id;
			cd.type = pc.type;
			cd.grade = pc.grade;
			cd.exp = pc.point;
			int level;
			int.TryParse(pc.level, out level);
			cd.level = level;
			cd.code = makeCode(pc.type, pc.skills);
			setSkills(cd, pc.skills);
			setData(cd);
			list[id] = cd;
		}
	}

	/// <summary>
	/// "CHAR" + type for character and level-up cards, "SKILL" + the skill type for skill cards.
	/// </summary>
	private static string makeCode(string type, string[] skills)
	{
		int typeNumber;
		int.TryParse(type, out typeNumber);
		if (typeNumber > 100 && skills != null && skills.Length > 0 && !string.IsNullOrEmpty(skills[0]))
		{
			return "SKILL" + skills[0].Split('-')[0];
		}
		return "CHAR" + type;
	}

	/// <summary>
	/// The card's skills from "type-grade" entries, e.g. "3-S" (grade S 2, A 1, B 0).
	/// </summary>
	private static void setSkills(CharacterData cd, string[] skills)
	{
		if (skills == null)
		{
			return;
		}
		for (int i = 0; i < skills.Length && i < cd.skill_Type.Length; i++)
		{
			if (string.IsNullOrEmpty(skills[i]))
			{
				continue;
			}
			string[] skill = skills[i].Split('-');
			int skillType;
			if (!int.TryParse(skill[0], out skillType))
			{
				continue;
			}
			cd.skill_Type[i] = skillType;
			cd.skill_Grade[i] = skill.Length > 1 ? skillGrade(skill[1]) : 0;
		}
	}

	private static int skillGrade(string grade)
	{
		switch (grade)
		{
		case "S":
			return 2;
		case "A":
			return 1;
		default:
			return 0;
		}
	}

	/// <summary>
	/// Gives cd the abilities of its character, grade, level and skills. The code, type, grade and
	/// level (and the skills) must be set before; every ability is assigned, so calling it again
	/// gives the same result.
	/// </summary>
	public void setData(CharacterData cd)
	{
		if (cd == null)
		{
			return;
		}
		int typeNumber;
		int.TryParse(cd.type, out typeNumber);
		if (string.IsNullOrEmpty(cd.code))
		{
			cd.code = "CHAR" + cd.type;
		}
		if (string.IsNullOrEmpty(cd.bloodType) && typeNumber < 90)
		{
			// Equipment and rune stones look a card's character up by "CHAR" + bloodType.
			cd.bloodType = cd.type;
		}
		// Costume and skill card art is in the second portrait atlas.
		cd.altasIndex = typeNumber > 20 ? 1 : 0;

		resetAbillity(cd);

		if (typeNumber > 100)
		{
			// A skill card's grade and skill grade follow from its type: 101 B, 102 A, 103 S.
			int grade = typeNumber - 101;
			if (grade < 0 || grade > 2)
			{
				grade = 0;
			}
			cd.grade = grade == 2 ? "S" : (grade == 1 ? "A" : "B");
			if (cd.skill_Grade[0] < 0)
			{
				cd.skill_Grade[0] = grade;
			}
			setSkillAbillity(cd);
			return;
		}
		if (typeNumber > 90)
		{
			// Level-up cards are material only.
			return;
		}

		string grade_ = gradeKey(cd.grade);
		int level = cd.level < 0 ? 0 : (cd.level > MAX_LEVEL ? MAX_LEVEL : cd.level);
		cd.bonusScorePercent = scoreBonus[grade_][level];
		cd.bonusMoneyPercent = goldBonus[grade_][level];
		cd.attack = attacks[grade_][level];

		setCharacterAbillity(cd, baseCode(cd.code));
		if (cd.charAbillity_startdash)
		{
			cd.charAbillity_startdashDistance = cd.charAbillity_startdashDistance + startDash[grade_][level];
		}

		string[] runeStones;
		if (runeStoneBonusCHAR.TryGetValue(cd.code, out runeStones) || runeStoneBonusCHAR.TryGetValue(baseCode(cd.code), out runeStones))
		{
			for (int i = 0; i < runeStones.Length; i++)
			{
				cd.runeStoneBonus[runeStones[i]] = RUNESTONE_BONUS;
			}
		}

		setSkillAbillity(cd);
	}

	private string gradeKey(string grade)
	{
		if (grade != null && scoreBonus.ContainsKey(grade))
		{
			return grade;
		}
		return "D";
	}

	/// <summary>
	/// The base character of a costume, whose name ends the costume's name ("CHAR21", 한복카일리,
	/// gives "CHAR4", 카일리); other codes are their own base.
	/// </summary>
	private static string baseCode(string code)
	{
		TextDatas texts = TextDatas.GetInstance();
		if (texts == null || texts.CHAR_NAMES == null || !texts.CHAR_NAMES.ContainsKey(code))
		{
			return code;
		}
		string name = texts.CHAR_NAMES[code];
		for (int i = 1; i <= 8; i++)
		{
			string baseCode_ = "CHAR" + i;
			if (baseCode_ != code && texts.CHAR_NAMES.ContainsKey(baseCode_) && name.EndsWith(texts.CHAR_NAMES[baseCode_]))
			{
				return baseCode_;
			}
		}
		return code;
	}

	private static void resetAbillity(CharacterData cd)
	{
		cd.bonusScorePercent = 0f;
		cd.bonusMoneyPercent = 0f;
		cd.attack = 0f;
		cd.charAbillity_monsterkillDoubleBonus = 0;
		cd.charAbillity_starBonusMultiple = 0f;
		cd.charAbillity_startdash = false;
		cd.charAbillity_startdashDistance = 0f;
		cd.charAbillity_feverScoreBonus = 0;
		cd.charAbillity_dashScoreBonusMultiple = 0;
		cd.charAbillity_startdashScoreBonusMultiple = 0;
		cd.charAbillity_scoreBonusMultipleDuringUseItem = 0;
		cd.chatAbillity_scoreBonusMultipleDuringBomb = 0f;
		cd.charAbillity_timeBigStarDuringUseItem = 0f;
		cd.charAbillity_goldenMonsterPercentPlus = 0;
		cd.charAbillity_jumpWingCoinCode = 0;
		cd.charAbillity_magicFeverPercent = 0;
		cd.charAbillity_wingcoinType = 0;
		cd.charAbillity_wingCoinBonusMultiple = 1f;
		cd.charAbillity_doubleWingCoinPercent = 0;
		cd.runeStoneBonus.Clear();
		cd.skillAbillity_revive = 0;
		cd.skillAbillity_shield = 0;
		cd.skillAbillity_wingcoin = 0;
		cd.skillAbillity_bigcoin = 0;
		cd.skillAbillity_panel = 0;
		cd.skillAbillity_booster = 0;
		cd.skillAbillity_fever = 0;
		cd.skillAbillity_magnet = 0;
		cd.skillAbillity_dragonShild = 0;
		cd.skillAbillity_candyspring = 0;
		cd.skillAbillity_firecoin = 0;
	}

	/// <summary>
	/// Each character's own abilities, as TextDatas.CHAR_INFOS describes them (start dash in
	/// tenths of a metre, 3000 is 300 m).
	/// </summary>
	private static void setCharacterAbillity(CharacterData cd, string code)
	{
		switch (code)
		{
		case "CHAR2":
			cd.charAbillity_monsterkillDoubleBonus = 2;
			break;
		case "CHAR3":
			cd.charAbillity_starBonusMultiple = 5f;
			break;
		case "CHAR4":
			setStartDash(cd, 3000f);
			cd.charAbillity_feverScoreBonus = 3;
			break;
		case "CHAR5":
			setStartDash(cd, 3000f);
			cd.charAbillity_dashScoreBonusMultiple = 3;
			break;
		case "CHAR6":
			setStartDash(cd, 3000f);
			cd.charAbillity_startdashScoreBonusMultiple = 4;
			cd.charAbillity_scoreBonusMultipleDuringUseItem = 2;
			break;
		case "CHAR7":
			setStartDash(cd, 3000f);
			cd.charAbillity_starBonusMultiple = 10f;
			cd.charAbillity_timeBigStarDuringUseItem = 5f;
			break;
		case "CHAR8":
			setStartDash(cd, 4000f);
			cd.charAbillity_monsterkillDoubleBonus = 16;
			cd.charAbillity_goldenMonsterPercentPlus = 10;
			break;
		case "CHAR11":
			setStartDash(cd, 3000f);
			cd.charAbillity_startdashScoreBonusMultiple = 4;
			cd.charAbillity_jumpWingCoinCode = 8;
			cd.charAbillity_magicFeverPercent = 10;
			break;
		case "CHAR12":
			setStartDash(cd, 3000f);
			cd.charAbillity_starBonusMultiple = 7f;
			break;
		case "CHAR13":
			setStartDash(cd, 3000f);
			cd.chatAbillity_scoreBonusMultipleDuringBomb = 2f;
			break;
		case "CHAR14":
			setStartDash(cd, 3000f);
			cd.charAbillity_monsterkillDoubleBonus = 5;
			break;
		case "CHAR15":
			setStartDash(cd, 4000f);
			cd.charAbillity_wingcoinType = 39;
			cd.charAbillity_wingCoinBonusMultiple = 2f;
			cd.charAbillity_doubleWingCoinPercent = 15;
			break;
		}
	}

	private static void setStartDash(CharacterData cd, float distance)
	{
		cd.charAbillity_startdash = true;
		cd.charAbillity_startdashDistance = distance;
	}

	/// <summary>
	/// Adds up the values of the card's skills; the same skill twice counts twice.
	/// </summary>
	private static void setSkillAbillity(CharacterData cd)
	{
		for (int i = 0; i < cd.skill_Type.Length; i++)
		{
			int skillType = cd.skill_Type[i];
			int grade = cd.skill_Grade[i];
			if (skillType <= 0 || skillType >= SKILL_VALUES.Length)
			{
				continue;
			}
			if (grade < 0)
			{
				grade = 0;
			}
			if (grade > 2)
			{
				grade = 2;
			}
			int value = SKILL_VALUES[skillType][grade];
			switch (skillType)
			{
			case 1: cd.skillAbillity_revive = cd.skillAbillity_revive + value; break;
			case 2: cd.skillAbillity_shield = cd.skillAbillity_shield + value; break;
			case 3: cd.skillAbillity_wingcoin = cd.skillAbillity_wingcoin + value; break;
			case 4: cd.skillAbillity_bigcoin = cd.skillAbillity_bigcoin + value; break;
			case 5: cd.skillAbillity_panel = cd.skillAbillity_panel + value; break;
			case 6: cd.skillAbillity_booster = cd.skillAbillity_booster + value; break;
			case 7: cd.skillAbillity_fever = cd.skillAbillity_fever + value; break;
			case 8: cd.skillAbillity_magnet = cd.skillAbillity_magnet + value; break;
			case 9: cd.skillAbillity_dragonShild = cd.skillAbillity_dragonShild + value; break;
			case 10: cd.skillAbillity_candyspring = cd.skillAbillity_candyspring + value; break;
			case 11: cd.skillAbillity_firecoin = cd.skillAbillity_firecoin + value; break;
			}
		}
	}

	/// <summary>
	/// The rune stone kinds (e.g. "RSTA") the card's character gets the rune stone bonus for, added
	/// to list once each.
	/// </summary>
	public void getRuneStoneCodeByCharacterCode(CharacterData cd, List<string> list_p)
	{
		if (cd == null || list_p == null)
		{
			return;
		}
		string[] runeStones;
		string code = !string.IsNullOrEmpty(cd.code) ? cd.code : "CHAR" + cd.type;
		if (!runeStoneBonusCHAR.TryGetValue(code, out runeStones) && !runeStoneBonusCHAR.TryGetValue(baseCode(code), out runeStones))
		{
			return;
		}
		for (int i = 0; i < runeStones.Length; i++)
		{
			// The type without its level digit: RSTA1 -> RSTA.
			string kind = runeStones[i].Substring(0, runeStones[i].Length - 1);
			if (!list_p.Contains(kind))
			{
				list_p.Add(kind);
			}
		}
	}

	/// <summary>
	/// True when charCode is a character card (below the level-up and skill cards) known by name
	/// and charGrade is one of the card grades.
	/// </summary>
	public bool enableCharecter(string charCode, string charGrade)
	{
		if (string.IsNullOrEmpty(charCode) || string.IsNullOrEmpty(charGrade) || !charCode.StartsWith("CHAR"))
		{
			return false;
		}
		int typeNumber;
		if (!int.TryParse(charCode.Substring(4), out typeNumber) || typeNumber <= 0 || typeNumber >= 90)
		{
			return false;
		}
		if (!scoreBonus.ContainsKey(charGrade))
		{
			return false;
		}
		TextDatas texts = TextDatas.GetInstance();
		return texts == null || texts.CHAR_NAMES == null || texts.CHAR_NAMES.ContainsKey(charCode);
	}

	/// <summary>
	/// Makes the card a guest runs with, the first character at grade D, puts it in list (a guest
	/// has no cards of the server's; refresh drops it) and returns its id.
	/// </summary>
	public string makeGuest()
	{
		_guest = new CharacterData();
		_guest.id = GUEST_ID;
		_guest.type = "1";
		_guest.code = PlayerInfo.TYPE_CHLOE;
		_guest.grade = "D";
		_guest.level = 0;
		setData(_guest);
		list[GUEST_ID] = _guest;
		return GUEST_ID;
	}

	/// <summary>
	/// The guest's card, made on first use.
	/// </summary>
	public CharacterData GetGuest()
	{
		if (_guest == null)
		{
			makeGuest();
		}
		return _guest;
	}
}
