/*
 * Turns the player's fossil entries in GAME_DATA.fossilDatas into numeric bonuses and description
 * text. Each bonus is a coefficient from abillity, picked by the number after the underscore in
 * the fossil key, times that fossil's level. Some bonuses add that product once per distinct type
 * or code found in other GAME_DATA collections, filtered by grade or tier. GetClassBonus,
 * GetCloudScore, GetRingScore and GetAddBossATK cache their results in fclass, fcloud, fring and
 * fatk. They keep returning the cached value until InitFossilScore sets it back to -1, so that
 * method must run after the underlying data changes.
 */
using System;
using System.Collections.Generic;
using lormevex;
using UnityEngine;

public class FossilDataDic
{

    /// <summary>
    /// Scratch set of codes or types already counted. It is cleared before each distinct-count loop
    /// so that duplicates add nothing.
    /// </summary>
    private Dictionary<string, bool> dicCheck = new Dictionary<string, bool>();
    /// <summary>
    /// Coefficients indexed by the key's numeric suffix, so FOSSIL_001 through FOSSIL_011 use
    /// entries 1 to 11 and entry 0 is not reached by those keys. For example, FOSSIL_003 maps to
    /// index 3 and coefficient 3.
    /// </summary>
    private Xfloat[] abillity = new Xfloat[]
    {
        (Xfloat)0f,
        (Xfloat)0.3f,
        (Xfloat)0.2f,
        (Xfloat)3f,
        (Xfloat)1f,
        (Xfloat)1f,
        (Xfloat)2f,
        (Xfloat)0.4f,
        (Xfloat)0.2f,
        (Xfloat)0.3f,
        (Xfloat)0.2f,
        (Xfloat)3f
    };
    /// <summary>
    /// Index last parsed by the comment methods, shared between GetComment and GetCommentBook.
    /// </summary>
    private int value;
    /// <summary>
    /// Accumulator shared by every bonus getter; each getter zeroes it before summing.
    /// </summary>
    private float fvalue = 0f;
    /// <summary>
    /// A negative value in this and the next three caches means the bonus has not been computed
    /// yet.
    /// </summary>
    private float fclass = -1f;
    private float fring = -1f;
    private float fcloud = -1f;
    private float fatk = -1f;

    public FossilDataDic()
    {
        this.InitFossilScore();
    }

    /// <summary>
    /// Only the four cached bonuses are reset here; GetMoneyBonus, GetLockyBonus and
    /// GetAddBossScore recompute on every call anyway.
    /// </summary>
    public void InitFossilScore()
    {
        this.fclass = -1f;
        this.fring = -1f;
        this.fcloud = -1f;
        this.fatk = -1f;
    }

    /// <summary>
    /// Splits on '_' and parses the second piece, so "FOSSIL_007" gives "007" and then 7. A key
    /// without an underscore makes the [1] index throw, and a non-numeric suffix makes
    /// Convert.ToInt16 throw.
    /// </summary>
    private int GetIndex(string code)
    {
        return Convert.ToInt16(code.Split(new char[]
        {
            '_'
        })[1]);
    }

    public string GetComment(P_FossilData data, string key)
    {
        this.value = this.GetIndex(key);
        // The first placeholder gets "+" and the value rounded to one decimal. For coefficient 0.3
        // at level 7, 0.3 × 7 × 10 = 21 rounds to 21, and 21 / 10 gives "+2.1". The second
        // placeholder is empty.
        return string.Format(TextDatas.GetInstance().FOSSIL_COMMENT[key], "+" + Mathf.RoundToInt((float)this.abillity[this.value] * data.level * 10f) / 10f, string.Empty);
    }

    public string GetCommentBook(P_FossilData data, string key)
    {
        this.value = this.GetIndex(key);
        // FOSSIL_011 is shown as its level-1 value, by assigning level 1 to the passed data before
        // formatting like GetComment.
        if (key == "FOSSIL_011")
        {
            data.level = 1;
            return this.GetComment(data, key);
        }
        // Other keys show a range from the coefficient to ten times it. For FOSSIL_003 the first
        // argument becomes "(3~30" and the closing ")" fills the second placeholder.
        return string.Format(TextDatas.GetInstance().FOSSIL_COMMENT[key], "(" + this.abillity[this.value] + "~" + (float)this.abillity[this.value] * 10f, ")");
    }

    public float GetClassBonus()
    {
        if (this.fclass >= 0f)
        {
            return this.fclass;
        }
        this.fvalue = 0f;
        // Manual enumerator over the owned fossil keys; each key in the switch adds its own
        // contribution, and unlisted keys add nothing.
        using (Dictionary<string, P_FossilData>.KeyCollection.Enumerator enumerator = GAME_DATA.fossilDatas.Keys.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                string current = enumerator.Current;
                switch (current)
                {
                    case "FOSSIL_001":
                        if (GAME_DATA.localUser.rideData != null)
                        {
                            foreach (string rideCode in GAME_DATA.localUser.rideData.Keys)
                            {
                                // Adds coefficient × level once per ride whose grade is none of B,
                                // C, D, A or S. For example, two such rides at level 2 give 0.3 ×
                                // 2 × 2 = 1.2.
                                if (PlayerInfo.GetInstance().gradeDic[rideCode] != "B" && PlayerInfo.GetInstance().gradeDic[rideCode] != "C" && PlayerInfo.GetInstance().gradeDic[rideCode] != "D" && PlayerInfo.GetInstance().gradeDic[rideCode] != "A" && PlayerInfo.GetInstance().gradeDic[rideCode] != "S")
                                {
                                    this.fvalue += (float)this.abillity[this.GetIndex(current)] * GAME_DATA.fossilDatas[current].level;
                                }
                            }
                        }
                        break;
                    case "FOSSIL_002":
                        // Counts tier "U" pets once per distinct code, so two pets sharing a code
                        // add 0.2 × level only once.
                        this.dicCheck.Clear();
                        if (GAME_DATA.petDatas != null)
                        {
                            foreach (string petId in GAME_DATA.petDatas.Keys)
                            {
                                if (GAME_DATA.petDatas[petId].tier == "U" && !this.dicCheck.ContainsKey(GAME_DATA.petDatas[petId].code))
                                {
                                    this.fvalue += (float)this.abillity[this.GetIndex(current)] * GAME_DATA.fossilDatas[current].level;
                                    this.dicCheck.Add(GAME_DATA.petDatas[petId].code, true);
                                }
                            }
                        }
                        break;
                    case "FOSSIL_004":
                    case "FOSSIL_011":
                        // These two fossils add a flat coefficient × level with no other
                        // condition; FOSSIL_004 at level 3 adds 1 × 3 = 3.
                        this.fvalue += (float)this.abillity[this.GetIndex(current)] * GAME_DATA.fossilDatas[current].level;
                        break;
                    case "FOSSIL_009":
                        // Counts distinct types among grade "A" ancient entries, using the same
                        // rule as GetRingScore with the same 0.3 coefficient.
                        this.dicCheck.Clear();
                        if (GAME_DATA.ancientDatas != null)
                        {
                            foreach (string ancientId in GAME_DATA.ancientDatas.Keys)
                            {
                                if (GAME_DATA.ancientDatas[ancientId].grade == "A" && !this.dicCheck.ContainsKey(GAME_DATA.ancientDatas[ancientId].type))
                                {
                                    this.fvalue += (float)this.abillity[this.GetIndex(current)] * GAME_DATA.fossilDatas[current].level;
                                    this.dicCheck.Add(GAME_DATA.ancientDatas[ancientId].type, true);
                                }
                            }
                        }
                        break;
                }
            }
        }
        // Caches the sum so later calls skip the loops until InitFossilScore runs.
        this.fclass = this.fvalue;
        return this.fvalue;
    }

    /// <summary>
    /// Adds FOSSIL_008's 0.2 × level for each distinct type among grade "A" ancient entries. For
    /// example, types X, X and Y at level 5 give 2 × 0.2 × 5 = 2.0. The result is 0 if the fossil
    /// is not owned.
    /// </summary>
    public float GetCloudScore()
    {
        if (this.fcloud >= 0f)
        {
            return this.fcloud;
        }
        this.fvalue = 0f;
        foreach (string current in GAME_DATA.fossilDatas.Keys)
        {
            if (current == "FOSSIL_008")
            {
                this.dicCheck.Clear();
                if (GAME_DATA.ancientDatas != null)
                {
                    foreach (string ancientId in GAME_DATA.ancientDatas.Keys)
                    {
                        if (GAME_DATA.ancientDatas[ancientId].grade == "A" && !this.dicCheck.ContainsKey(GAME_DATA.ancientDatas[ancientId].type))
                        {
                            this.fvalue += (float)this.abillity[this.GetIndex(current)] * GAME_DATA.fossilDatas[current].level;
                            this.dicCheck.Add(GAME_DATA.ancientDatas[ancientId].type, true);
                        }
                    }
                }
            }
        }
        this.fcloud = this.fvalue;
        return this.fvalue;
    }

    /// <summary>
    /// Same distinct-type rule over grade "A" ancient entries, for FOSSIL_010 with coefficient 0.3,
    /// cached in fring.
    /// </summary>
    public float GetRingScore()
    {
        if (this.fring >= 0f)
        {
            return this.fring;
        }
        this.fvalue = 0f;
        foreach (string current in GAME_DATA.fossilDatas.Keys)
        {
            if (current == "FOSSIL_010")
            {
                this.dicCheck.Clear();
                if (GAME_DATA.ancientDatas != null)
                {
                    foreach (string ancientId in GAME_DATA.ancientDatas.Keys)
                    {
                        if (GAME_DATA.ancientDatas[ancientId].grade == "A" && !this.dicCheck.ContainsKey(GAME_DATA.ancientDatas[ancientId].type))
                        {
                            this.fvalue += (float)this.abillity[this.GetIndex(current)] * GAME_DATA.fossilDatas[current].level;
                            this.dicCheck.Add(GAME_DATA.ancientDatas[ancientId].type, true);
                        }
                    }
                }
            }
        }
        this.fring = this.fvalue;
        return this.fvalue;
    }

    /// <summary>
    /// FOSSIL_003 contributes 3 × level, not cached. The loop finds at most one matching key and
    /// returns 0 when it is absent.
    /// </summary>
    public float GetMoneyBonus()
    {
        this.fvalue = 0f;
        foreach (string current in GAME_DATA.fossilDatas.Keys)
        {
            if (current == "FOSSIL_003")
            {
                this.fvalue += (float)this.abillity[this.GetIndex(current)] * GAME_DATA.fossilDatas[current].level;
            }
        }
        return this.fvalue;
    }

    /// <summary>
    /// FOSSIL_005 contributes 1 × level, computed fresh on each call.
    /// </summary>
    public float GetLockyBonus()
    {
        this.fvalue = 0f;
        foreach (string current in GAME_DATA.fossilDatas.Keys)
        {
            if (current == "FOSSIL_005")
            {
                this.fvalue += (float)this.abillity[this.GetIndex(current)] * GAME_DATA.fossilDatas[current].level;
            }
        }
        return this.fvalue;
    }

    /// <summary>
    /// Adds FOSSIL_006's 2 × level for each distinct type among grade "A" magic entries. It is not
    /// cached, unlike GetAddBossATK, which uses the same rule.
    /// </summary>
    public float GetAddBossScore()
    {
        this.fvalue = 0f;
        foreach (string current in GAME_DATA.fossilDatas.Keys)
        {
            if (current == "FOSSIL_006")
            {
                this.dicCheck.Clear();
                if (GAME_DATA.magicDatas != null)
                {
                    foreach (string magicId in GAME_DATA.magicDatas.Keys)
                    {
                        if (GAME_DATA.magicDatas[magicId].grade == "A" && !this.dicCheck.ContainsKey(GAME_DATA.magicDatas[magicId].type))
                        {
                            this.fvalue += (float)this.abillity[this.GetIndex(current)] * GAME_DATA.fossilDatas[current].level;
                            this.dicCheck.Add(GAME_DATA.magicDatas[magicId].type, true);
                        }
                    }
                }
            }
        }
        return this.fvalue;
    }

    /// <summary>
    /// Adds FOSSIL_007's 0.4 × level for each distinct type among grade "A" magic entries, cached
    /// in fatk.
    /// </summary>
    public float GetAddBossATK()
    {
        if (this.fatk >= 0f)
        {
            return this.fatk;
        }
        this.fvalue = 0f;
        foreach (string current in GAME_DATA.fossilDatas.Keys)
        {
            if (current == "FOSSIL_007")
            {
                this.dicCheck.Clear();
                if (GAME_DATA.magicDatas != null)
                {
                    foreach (string magicId in GAME_DATA.magicDatas.Keys)
                    {
                        if (GAME_DATA.magicDatas[magicId].grade == "A" && !this.dicCheck.ContainsKey(GAME_DATA.magicDatas[magicId].type))
                        {
                            this.fvalue += (float)this.abillity[this.GetIndex(current)] * GAME_DATA.fossilDatas[current].level;
                            this.dicCheck.Add(GAME_DATA.magicDatas[magicId].type, true);
                        }
                    }
                }
            }
        }
        this.fatk = this.fvalue;
        return this.fvalue;
    }

    /// <summary>
    /// Maps each known key to a rank from 1 to 11 that differs from its numeric suffix; FOSSIL_006
    /// ranks 3 and FOSSIL_003 ranks 7. Null or unknown keys return 0.
    /// </summary>
    public int AlignIdx(string id)
    {
        string text = id;
        if (text != null)
        {
            if (text == "FOSSIL_001")
            {
                return 1;
            }
            if (text == "FOSSIL_002")
            {
                return 2;
            }
            if (text == "FOSSIL_006")
            {
                return 3;
            }
            if (text == "FOSSIL_007")
            {
                return 4;
            }
            if (text == "FOSSIL_009")
            {
                return 5;
            }
            if (text == "FOSSIL_010")
            {
                return 6;
            }
            if (text == "FOSSIL_003")
            {
                return 7;
            }
            if (text == "FOSSIL_005")
            {
                return 8;
            }
            if (text == "FOSSIL_004")
            {
                return 9;
            }
            if (text == "FOSSIL_008")
            {
                return 10;
            }
            if (text == "FOSSIL_011")
            {
                return 11;
            }
        }
        return 0;
    }
}
