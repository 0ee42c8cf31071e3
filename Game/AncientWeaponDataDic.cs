/*
 * Builds MagicData entries for ancient weapons from lormevex.GAME_DATA.ancientDatas and reports
 * which one is equipped. setData fills five three-entry stat tables and then builds the entries,
 * while refresh only rebuilds them. Each entry is stored both in dic, keyed by weapon id, and in
 * list. GetData resolves the equipped slot against dic.
 */
using System;
using System.Collections.Generic;

public class AncientWeaponDataDic : MagicDataDic
{
    public AncientWeaponDataDic()
    {
        this.defaultMagic = new MagicData();
        this.dic = new Dictionary<string, MagicData>();
        this.list = new List<MagicData>();
    }

    public override void setData()
    {
        this.baseAtk = new Xfloat[3] { 60f, 84f, 120f };
        this.addAtk = new Xfloat[3] { 6f, 9f, 12f };
        this.baseClassBonus = new Xfloat[3] { 1f, 6f, 11f };
        this.addClassBonus = new Xfloat[3] { 1f, 1f, 1f };
        this.atkChar = new Xfloat[3] { 30f, 42f, 60f };
        this.setAWeaponData();
    }

    public override void refresh()
    {
        this.setAWeaponData();
    }

    private void setAWeaponData()
    {
        // Clearing both collections first means a rebuild replaces old entries, so the Add calls
        // below cannot collide with them. A null source leaves both collections empty.
        this.list.Clear();
        this.dic.Clear();
        if (lormevex.GAME_DATA.ancientDatas == null)
            return;
        foreach (string key in lormevex.GAME_DATA.ancientDatas.Keys)
        {
            P_WeaponData ancientData = lormevex.GAME_DATA.ancientDatas[key];
            MagicData data = new MagicData();
            data.magicID = key;
            int result;
            // Entries whose second underscore-separated part is not an integer are skipped. For
            // example, "X_12" yields code 12, while "X_ab" is dropped.
            if (!int.TryParse(ancientData.type.Split('_')[1], out result))
                continue;
            data.code = Convert.ToInt32(ancientData.type.Split('_')[1]);
            data.bless = ancientData.blesses;
            // Any grade other than "A" or "B", null included, falls to C.
            switch (ancientData.grade)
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
            data.lv = ancientData.level;
            this.setMagicAbillity(data);
            this.setBless(data);
            this.dic.Add(key, data);
            this.list.Add(data);
        }
    }

    public override void setMagicAbillity(MagicData magic)
    {
        base.setMagicAbillity(magic);
        // Name keys use a two-digit code: 7 gives "ANCIENT_07" and 123 gives "ANCIENT_123".
        // Without a matching text entry, the name from the base call stays.
        string key = string.Format("ANCIENT_{0:00}", magic.code);
        if (!TextDatas.GetInstance().ANCIENT_NAMES.ContainsKey(key))
            return;
        magic.m_name = TextDatas.GetInstance().ANCIENT_NAMES[key];
    }

    /// <summary>
    /// A non-relay call reads slot "M" and a relay call reads slot "R". A null slot map, a missing
    /// slot or an id absent from dic all return defaultMagic.
    /// </summary>
    public override MagicData GetData(bool isRelay)
    {
        if (lormevex.GAME_DATA.equippedAncients == null)
            return this.defaultMagic;
        if (!isRelay)
        {
            if (!lormevex.GAME_DATA.equippedAncients.ContainsKey("M"))
                return this.defaultMagic;
            if (this.dic.ContainsKey(lormevex.GAME_DATA.equippedAncients["M"]))
                return this.dic[lormevex.GAME_DATA.equippedAncients["M"]];
        }
        else if (isRelay && lormevex.GAME_DATA.equippedAncients.ContainsKey("R") && this.dic.ContainsKey(lormevex.GAME_DATA.equippedAncients["R"]))
            return this.dic[lormevex.GAME_DATA.equippedAncients["R"]];
        return this.defaultMagic;
    }

    public override int getMagicCharacter(string characterCode)
    {
        // Parses each MAGIC_NAMES key's number after the underscore, fills a scratch entry, and
        // returns the first code whose checkChar matches. It returns 0 when none does.
        this.tmpData = new MagicData();
        foreach (string index in TextDatas.GetInstance().MAGIC_NAMES.Keys)
        {
            this.arrStr = index.Split('_');
            this.tmpData.code = int.Parse(this.arrStr[1]);
            this.setMagicAbillity(this.tmpData);
            if (this.tmpData.checkChar == characterCode)
                return this.tmpData.code;
        }
        return 0;
    }
}
