/*
 * Holds per-item bless choices and turns them into text and numeric bonuses. BlessData keeps three
 * bless ids of the form "type-grade", such as "B02-A", plus bonus totals that start at zero.
 * BlessDatasDic registers each bless type with a format text, one value per grade and a range
 * label. getBlessText renders one id for display. setBless walks a BlessData's three slots and
 * adds each slot's graded value onto the matching total.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BlessData
{
    public const int BLESS_MAX = 3;
    public string[] bless;
    public Xfloat bless_addBossScoreMulti;
    public Xfloat bless_addAtkScoreMulti;
    public Xfloat bless_doubleAtkScoreMulti;
    public Xint bless_addStarballAtk;
    public Xint bless_addDownAtk;
    public Xint bless_addUpAtk;
    public Xint bless_bossShield;

    public BlessData()
    {
        this.bless = new string[3];
        this.bless[0] = string.Empty;
        this.bless[1] = string.Empty;
        this.bless[2] = string.Empty;
        this.bless_addBossScoreMulti = 0f;
        this.bless_addAtkScoreMulti = 0f;
        this.bless_doubleAtkScoreMulti = 0f;
        this.bless_addStarballAtk = 0;
        this.bless_addDownAtk = 0;
        this.bless_addUpAtk = 0;
        this.bless_bossShield = 0;
    }
}

public class BlessDatasDic
{
    /// <summary>
    /// Grade letters are listed in the same C, B, A order as the value arrays built by
    /// AddBlessType, so a letter's position here is its array index.
    /// </summary>
    protected List<string> blessLevels;
    public const string KEY = "B";
    public Dictionary<string, string> blessText;
    public Dictionary<string, float[]> blessLevel;
    public Dictionary<string, string> blessRangeText;

    public BlessDatasDic()
    {
        this.initBlessText();
        List<string> list = new List<string>();
        list.Add("C");
        list.Add("B");
        list.Add("A");
        this.blessLevels = list;
    }

    private void initBlessText()
    {
        this.blessText = new Dictionary<string, string>();
        this.blessLevel = new Dictionary<string, float[]>();
        this.blessRangeText = new Dictionary<string, string>();
        // The empty id maps to empty text, so an unfilled slot can be looked up in blessText
        // directly.
        this.blessText[string.Empty] = string.Empty;
        this.AddBlessType("B01", "보스 점수 {0}% 증가", "%", 10f, 20f, 40f);
        this.AddBlessType("B02", "공격력 {0}% 증가", "%", 3f, 6f, 10f);
        this.AddBlessType("B03", "마법탄 공격 시 {0}% 확률로 2배 데미지", "%", 3f, 6f, 10f);
        this.AddBlessType("B04", "보스에게 주는 스타볼 데미지 {0} 증가", string.Empty, 5f, 10f, 15f);
        this.AddBlessType("B05", "보스에게 주는 밟기 데미지 {0} 증가", string.Empty, 15f, 30f, 45f);
        this.AddBlessType("B06", "보스에게 주는 박치기 데미지 {0} 증가", string.Empty, 15f, 30f, 45f);
        this.AddBlessType("B07", "보스전 전용 방어막 1개 생성", "개", 1f, 1f, 1f);
    }

    private void AddBlessType(string type, string txt, string degree, float valueC, float valueB, float valueA)
    {
        this.blessText[type] = txt;
        this.blessLevel[type] = new float[3] {
            valueC,
            valueB,
            valueA
        };
        // Builds the label from the C and A values plus the unit. For example, B01 gives
        // "[10-40%]" and B04 gives "[5-15]".
        this.blessRangeText[type] = "[" + valueC + "-" + valueA + degree + "]";
    }

    public virtual string getBlessText(string index, bool range = false)
    {
        // An empty id returns the prompt text before any Split, so unfilled slots never reach the
        // grade lookup.
        if (index == string.Empty)
            return "이곳을 누르면 축복이 부여됩니다.";
        string[] strArray = index.Split('-');
        // An unknown grade letter gives -1, which is treated as C (index 0). The grade is resolved
        // before the type is checked.
        int gradeIndex = this.blessLevels.IndexOf(strArray[1]);
        if (gradeIndex < 0)
            gradeIndex = 0;
        if (!this.blessText.ContainsKey(strArray[0]))
            return "지금은 없는 축복 옵션입니다";
        string str = string.Format(this.blessText[strArray[0]], this.blessLevel[strArray[0]][gradeIndex]);
        // With range set, the range label is appended after the fixed bracket tag.
        if (range)
            str += "[058349]" + this.blessRangeText[strArray[0]];
        return str;
    }

    public void setBless(BlessData p)
    {
        // Totals are added to rather than reset, so each call builds on whatever values the
        // BlessData already holds. Empty slots and unknown type ids change nothing.
        foreach (string bles in p.bless)
        {
            if (!(bles == string.Empty))
            {
                string[] strArray = bles.Split('-');
                int index = this.blessLevels.IndexOf(strArray[1]);
                if (index < 0)
                    index = 0;
                switch (strArray[0])
                {
                    case "B01":
                        p.bless_addBossScoreMulti = (float) p.bless_addBossScoreMulti + this.blessLevel[strArray[0]][index];
                        break;
                    case "B02":
                        // Only B02 is scaled to a fraction. For example, "B02-B" looks up index 1,
                        // gets 6, and adds 0.06. B01 and B03 add the raw percent number.
                        p.bless_addAtkScoreMulti = (float) p.bless_addAtkScoreMulti + this.blessLevel[strArray[0]][index] * 0.01f;
                        break;
                    case "B03":
                        p.bless_doubleAtkScoreMulti = (float) p.bless_doubleAtkScoreMulti + this.blessLevel[strArray[0]][index];
                        break;
                    case "B04":
                        // Integer bonuses are rounded, so "B04-A" adds 15 to the starball total.
                        p.bless_addStarballAtk = (int) p.bless_addStarballAtk + Mathf.RoundToInt(this.blessLevel[strArray[0]][index]);
                        break;
                    case "B05":
                        p.bless_addDownAtk = (int) p.bless_addDownAtk + Mathf.RoundToInt(this.blessLevel[strArray[0]][index]);
                        break;
                    case "B06":
                        p.bless_addUpAtk = (int) p.bless_addUpAtk + Mathf.RoundToInt(this.blessLevel[strArray[0]][index]);
                        break;
                    case "B07":
                        p.bless_bossShield = (int) p.bless_bossShield + Mathf.RoundToInt(this.blessLevel[strArray[0]][index]);
                        break;
                }
            }
        }
    }
}
