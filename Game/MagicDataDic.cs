/*
 * Turns the raw magic records in lormevex.GAME_DATA.magicDatas into MagicData entries, kept both
 * in dic by id and in list. It also answers which magic is equipped and what attack and bonus it
 * gives a character. setMagicData rebuilds both collections from scratch, sending each record's
 * code, grade and level through setMagicAbillity for derived stats and then through setBless.
 * GetData picks the equipped entry under key "M", or under "R" for relay, and falls back to an
 * empty default.
 */
using UnityEngine;
using System.Collections.Generic;

public class MagicDataDic : BlessDatasDic
{
    protected const string CHAR = "CHAR";
    public const int MAXLEVEL = 5;
    public const int ANCIENTMAXLEVEL = 5;

    /// <summary>
    /// These per-grade tables are indexed by (int)GRADE, so C, B and A read slots 0, 1 and 2;
    /// GRADE.MAX has no slot.
    /// </summary>
    public Xfloat[] baseAtk = { 40f, 56f, 80f };
    public Xfloat[] addAtk = { 4f, 6f, 8f };
    public Xfloat[] baseClassBonus = { 1f, 6f, 11f };
    public Xfloat[] addClassBonus = { 1f, 1f, 1f };
    public Xfloat[] atkChar = { 20f, 28f, 40f };

    public Dictionary<string, MagicData> dic;

    public List<MagicData> list;

    protected MagicData defaultMagic;
    protected MagicData tmpMagic;
    protected int tmp_i;
    protected MagicData tmpData;
    protected string[] arrStr;
    private string checkStr = "";
    public MagicDataDic()
    {
        defaultMagic = new MagicData();
        dic = new Dictionary<string, MagicData>();
        list = new List<MagicData>();

    }

    public virtual void setMagicAbillity(MagicData magic)
    {
        // The name key pads the code to two digits, so code 3 looks up "MAGIC_03". A missing key
        // leaves m_name unchanged.
        if (TextDatas.GetInstance().MAGIC_NAMES.ContainsKey(string.Format("MAGIC_{0:00}", magic.code)))
            magic.m_name = TextDatas.GetInstance().MAGIC_NAMES[string.Format("MAGIC_{0:00}", magic.code)];

        // Ties each code 1-8 to one character code; any other code keeps whatever checkChar
        // already holds.
        switch (magic.code)
        {
            case 1:
                magic.checkChar = "CHAR1";
                break;
            case 2:
                magic.checkChar = "CHAR4";
                break;
            case 3:
                magic.checkChar = "CHAR3";
                break;
            case 4:
                magic.checkChar = "CHAR2";
                break;
            case 5:
                magic.checkChar = "CHAR5";
                break;
            case 6:
                magic.checkChar = "CHAR7";
                break;
            case 7:
                magic.checkChar = "CHAR8";
                break;
            case 8:
                magic.checkChar = "CHAR6";
                break;
        }
        // Each level above 1 adds a fixed step per grade. Grade B at level 3 gives atk 2 × 6 + 56
        // = 68, charAtk 28 and BonusMulti 2 × 1 + 6 = 8.
        magic.atk = ((int)magic.lv - 1) * (float)addAtk[(int)magic.m_grade] + (float)baseAtk[(int)magic.m_grade];
        magic.charAtk = atkChar[(int)magic.m_grade];
        magic.BonusMulti = ((int)magic.lv - 1) * (float)addClassBonus[(int)magic.m_grade] + (float)baseClassBonus[(int)magic.m_grade];

    }

    // 데이터
    public virtual void setData()
    {
        setMagicData();
    }

    // 새로고침
    public virtual void refresh()
    {
        setMagicData();

    }
    protected void CreateTest(string _id, int _lv, int _code, MagicData.GRADE _grade)
    {
        tmpMagic = new MagicData();
        list.Add(tmpMagic);

        tmpMagic.magicID = _id;
        tmpMagic.lv = _lv;
        tmpMagic.m_grade = _grade;
        tmpMagic.code = _code;
        setMagicAbillity(tmpMagic);
        setBless(tmpMagic);
        // dic.Add throws ArgumentException if the id is already present.
        dic.Add(tmpMagic.magicID, tmpMagic);
    }

    public void setMagicData()
    {
        list.Clear();
        dic.Clear();
        // With no source data both collections stay empty, and GetData(bool) can only return
        // defaultMagic.
        if (lormevex.GAME_DATA.magicDatas == null) return;

        foreach (string wsID in lormevex.GAME_DATA.magicDatas.Keys)
        {
            P_WeaponData ws = lormevex.GAME_DATA.magicDatas[wsID];
            MagicData data = new MagicData();

            data.magicID = wsID;

            // The code comes from the part after the first '_' in type. A record whose part is not
            // an integer is skipped, and a type with no '_' throws at the index.
            if (!int.TryParse(ws.type.Split('_')[1], out data.code))
            {
                continue;
            }

            data.code = System.Convert.ToInt32(ws.type.Split('_')[1]);
            data.bless = ws.blesses;

            // Any grade string other than "A" or "B" becomes C.
            switch (ws.grade)
            {
                case "A":
                    data.m_grade = MagicData.GRADE.A;
                    break;
                case "B":
                    data.m_grade = MagicData.GRADE.B;
                    break;
                default:
                    data.m_grade = MagicData.GRADE.C;
                    break;
            }
            data.lv = ws.level;

            setMagicAbillity(data);
            setBless(data);
            dic.Add(wsID, data);
            list.Add(data);
        }
    }

    public string getBlessTextDic(string index, bool range = false)
    {
        // An unknown id returns an empty string; a known id describes only its first bless entry.
        if (!dic.ContainsKey(index)) return "";

        return getBlessText(dic[index].bless[0], range);
    }

    public virtual MagicData GetData(bool isRelay)
    {
        // Returns the default, whose atk and BonusMulti are 0, when equipment data is missing, the
        // slot key is absent, or the equipped id is not in dic.
        if (lormevex.GAME_DATA.equippedMagics == null) return defaultMagic;

        if (!isRelay)
        {
            if (!lormevex.GAME_DATA.equippedMagics.ContainsKey("M"))
                return defaultMagic;

            if (dic.ContainsKey(lormevex.GAME_DATA.equippedMagics["M"]))
                return dic[lormevex.GAME_DATA.equippedMagics["M"]];
        }
        else if (isRelay)
        {
            if (!lormevex.GAME_DATA.equippedMagics.ContainsKey("R"))
                return defaultMagic;

            if (dic.ContainsKey(lormevex.GAME_DATA.equippedMagics["R"]))
                return dic[lormevex.GAME_DATA.equippedMagics["R"]];
        }
        return defaultMagic;
    }

    public MagicData GetData()
    {
        // Always returns the shared default, never an equipped entry.
        return defaultMagic;
    }

    public float GetDataBonusMulti(bool isRelay, string charType)
    {
        tmpMagic = GetData(isRelay);
        checkStr = CHAR + charType;
        // The bonus applies only when checkChar equals "CHAR" plus charType; for example, charType
        // "4" matches magic code 2.
        if (checkStr == tmpMagic.checkChar)
        {
            return (float)tmpMagic.BonusMulti;
        }
        return 0;
    }

    public float GetDataAtk(bool isRelay, string charType)
    {
        tmpMagic = GetData(isRelay);
        checkStr = CHAR + charType;
        if (checkStr == tmpMagic.checkChar)
        {
            // A matching character adds charAtk on top: grade A at level 1 gives 80 + 40 = 120,
            // otherwise 80.
            return (float)tmpMagic.atk + (float)tmpMagic.charAtk;
        }
        return (float)tmpMagic.atk;
    }

    public virtual int getMagicCharacter(string characterCode)
    {
        tmpData = new MagicData();
        // Runs each MAGIC_NAMES key's code through setMagicAbillity on one reused object and
        // returns the first code whose checkChar equals characterCode, so "CHAR4" yields 2.
        // Returns 0 when nothing matches. int.Parse throws if a key lacks a number after '_'.
        foreach (string wsType in TextDatas.GetInstance().MAGIC_NAMES.Keys)
        {
            arrStr = wsType.Split('_');
            tmpData.code = int.Parse(arrStr[1]);
            setMagicAbillity(tmpData);
            if (tmpData.checkChar == characterCode)
            {
                return tmpData.code;
            }
        }
        return 0;
    }
}
