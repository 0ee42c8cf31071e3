/*
 * Holds one magic item's id, code, grade, name, matching character code and level, along with its
 * derived attack and bonus values. A new instance starts as a placeholder with code -1, grade C
 * and level 1, and Init resets the derived values and the level.
 */
using UnityEngine;

public class MagicData : BlessData
{

    public string magicID;
    public int code;
    public enum GRADE
    {
        C, B, A, MAX
    }

    public GRADE m_grade;
    public string m_name;
    public string checkChar;

    public Xfloat atk;

    public Xfloat charAtk;

    public Xfloat BonusMulti = 0;
    public Xint lv = 1;


    public MagicData()
    {
        magicID = "";
        code = -1;
        m_grade = GRADE.C;
        checkChar = "";
        Init();
    }

    public void Init()
    {
        BonusMulti = 0;
        atk = 0;
        lv = 1;
        charAtk = 0;
    }
}
