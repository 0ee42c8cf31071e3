/*
 * Wraps one record of four kinds (rune stone, accessory, fossil or magic) in a single row type for
 * a combined list. Each constructor keeps its own record, sets the other three references to null,
 * tags the row with a relicType string, and derives sort_exp, type and grade so that rows of any
 * kind expose the same sort fields.
 */
using UnityEngine;

public class RelicForList
{
	public string relicType;
	public string id;
	public int sort_exp;
	public string type;
	public int grade;
	/// <summary>
	/// Only the fossil and magic constructors set this; rune stone and accessory rows keep 0.
	/// </summary>
	public int level;
	public P_RuneStoneData runeStoneData;
	public P_AccessoryData accessoryData;
	public P_FossilData fossilData;
	public MagicData magicData;

	public RelicForList(string id_p, P_RuneStoneData serverData_p)
	{
		runeStoneData = serverData_p;
		accessoryData = null;
		magicData = null;
		fossilData = null;

		relicType = "TYPE_LIST_ALL_RUNESTONE";
		id = id_p;
		// sort_exp is the level computed from exp, but POWER and SUPER stones replace it with -2
		// and -1.
		sort_exp = PlayerInfo.GetInstance().GetRuneStoneLevelFromExp(serverData_p.exp);
		if (runeStoneData.type == "POWER")
		{
			sort_exp = -2;
		}
		else if(runeStoneData.type == "SUPER")
		{
			sort_exp = -1;
		}
		// The type string must have at least five characters; a non-digit fifth character leaves
		// grade at 0.
		type = serverData_p.type.Substring(3, 1);
		int.TryParse(serverData_p.type.Substring(4, 1), out grade);
	}

	public RelicForList(string id_p, P_AccessoryData serverData_p)
	{
		runeStoneData = null;
		accessoryData = serverData_p;
		magicData = null;
		fossilData = null;
		
		relicType = "TYPE_LIST_ALL_ACC";
		id = id_p;
		sort_exp = 0;
		type = serverData_p.t.ToString();
		// Maps t to a fixed sort rank, e.g. 9 gives 8; t outside 1–16 keeps sort_exp 0.
		switch (serverData_p.t)
		{
		case 1: sort_exp = 16; break;
		case 2: sort_exp = 15; break;
		case 3: sort_exp = 12; break;
		case 4: sort_exp = 11; break;
		case 5: sort_exp = 10; break;
		case 6: sort_exp =  9; break;
		case 7: sort_exp =  6; break;
		case 8: sort_exp =  5; break;
		case 9: sort_exp =  8; break;
		case 10: sort_exp = 7; break;
		case 11: sort_exp = 2; break;
		case 12: sort_exp = 1; break;
		case 13: sort_exp = 4; break;
		case 14: sort_exp = 3; break;
		case 15: sort_exp = 14; break;
		case 16: sort_exp = 13; break;
		}
		// Letters other than A, B and C leave grade at 0.
		switch (serverData_p.g)
		{
		case "A": grade = 3; break;
		case "B": grade = 2; break;
		case "C": grade = 1; break;
		}
	}

	public RelicForList(string id_p, P_FossilData serverData_p)
	{
		runeStoneData = null;
		accessoryData = null;
		magicData = null;
		fossilData = serverData_p;
		
		relicType = "TYPE_LIST_ALL_FOSSIL";
		id = id_p;
		sort_exp = 0;
		type = string.Empty;
		switch (serverData_p.grade)
		{
		case "A": grade = 3; break;
		case "B": grade = 2; break;
		// Here L, not C, ranks lowest.
		case "L": grade = 1; break;
		}
		level = serverData_p.level;
	}

	public RelicForList(string id_p, MagicData serverData_p)
	{
		runeStoneData = null;
		accessoryData = null;
		magicData = serverData_p;
		fossilData = null;

		relicType = "TYPE_LIST_ALL_MAGIC";
		id = id_p;
		sort_exp = 0;
		// Counts down from the MAGIC_NAMES size; with 10 names, code 3 gives "7".
		type = (TextDatas.GetInstance().MAGIC_NAMES.Count - serverData_p.code).ToString();
		switch (serverData_p.m_grade)
		{
		case MagicData.GRADE.A: grade = 3; break;
		case MagicData.GRADE.B: grade = 2; break;
		case MagicData.GRADE.C: grade = 1; break;
		}
		// The cast to int drops any fraction, and the same value also serves as sort_exp.
		level = (int)serverData_p.lv;
		sort_exp = (int)serverData_p.lv;
	}
}
