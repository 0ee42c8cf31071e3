/*
 * A scene component that holds two fixed tables of animation names, each with nineteen rows of
 * three names. Awake registers the component as the static instance that GetInstance returns.
 * GetInstance returns null before any Awake runs, and the last component to wake replaces earlier
 * ones. Both lookups return an empty string for a row or column past the end of the table.
 */
using UnityEngine;




public class MapDataStr : MonoBehaviour
{

	/// <summary>
	/// Set only in Awake. Each new instance overwrites it, and it is never cleared here.
	/// </summary>
	private static MapDataStr _instance;

	/// <summary>
	/// Unity creates MonoBehaviours itself, so this empty constructor does no setup. All setup
	/// happens in Awake.
	/// </summary>
	public MapDataStr ()
	{
	}

	public static MapDataStr GetInstance ()
	{
		return _instance;
	}

	/// <summary>
	/// Code that calls GetInstance must run after this Awake, or it gets null.
	/// </summary>
	void Awake ()
	{
		_instance = this;
	}

	/// <summary>
	/// The row is the first index and the column the second. Rows 8 and 9 repeat one name in all
	/// three columns, so for those rows the column makes no difference.
	/// </summary>
	private string[][] m_arrMapAniName = new string[][] {
		new string[] { //0
			                 "middle0_0",
			                 "middle0_1",
			                 "middle0_2"
		                 },
		new string[] { //1
			                 "middle1_0",
			                 "middle1_1",
			                 "middle1_2"
		                 },
		new string[] { //2
			                 "middle2_0",
			                 "middle2_1",
			                 "middle2_2"
		                 },
		new string[] { //3
			                 "middle3_0",
			                 "middle3_1",
			                 "middle3_2"
		                 },
		new string[] { //4
			                 "middle4_0",
			                 "middle4_1",
			                 "middle4_2"
		                 },
		new string[] { //5
			                 "middle5_0",
			                 "middle5_1",
			                 "middle5_2"
		                 },
		new string[] { //6
			                 "middle6_0",
			                 "middle6_1",
			                 "middle6_2"
		                 },
		new string[] { //7
			                 "middle7_0",
			                 "middle7_1",
			                 "middle7_2"
		                 },
		new string[] { //8
			                 "item8_0",
			                 "item8_0",
			                 "item8_0"
		                 },
		new string[] { //9
			                 "item9_0",
			                 "item9_0",
			                 "item9_0"
		                 },
		new string[] { //10
			                 "middle10_0",
			                 "middle10_1",
			                 "middle10_2"
		                 },
		new string[] { //11
			                 "middle11_0",
			                 "middle11_1",
			                 "middle11_2"
		                 },
		new string[] { //12
			                 "middle12_0",
			                 "middle12_1",
			                 "middle12_2"
		                 },
		new string[] { //13
			                 "middle13_0",
			                 "middle13_1",
			                 "middle13_2"
		                 },
		new string[] { //14
			                 "middle14_0",
			                 "middle14_1",
			                 "middle14_2"
		                 },
		new string[] { //15
			                 "middle15_0",
			                 "middle15_1",
			                 "middle15_2"
		                 },
		new string[] { //16
			                 "middle16_0",
			                 "middle16_1",
			                 "middle16_2"
		                 },
		new string[] { //17
			                 "middle17_0",
			                 "middle17_1",
			                 "middle17_2"
		                 },
		new string[] { //18
			                 "middle18_0",
			                 "middle18_1",
			                 "middle18_2"
		                 }
	};

	/// <summary>
	/// Same shape as m_arrMapAniName. Rows 7 to 9 all use the same single name, whatever the
	/// column.
	/// </summary>
	private string[][] m_arrMapItemAniName = new string[][] {
		new string[] { //0
			                 "item0_0",
			                 "item0_1",
			                 "item0_2"
		                 },
		new string[] { //1
			                 "item1_0",
			                 "item1_1",
			                 "item1_2"
		                 },
		new string[] { //2
			                 "item2_0",
			                 "item2_1",
			                 "item2_2"
		                 },
		new string[] { //3
			                 "item3_0",
			                 "item3_1",
			                 "item3_2"
		                 },
		new string[] { //4
			                 "item4_0",
			                 "item4_1",
			                 "item4_2"
		                 },
		new string[] { //5
			                 "item5_0",
			                 "item5_1",
			                 "item5_2"
		                 },
		new string[] { //6
			                 "item6_0",
			                 "item6_1",
			                 "item6_2"
		                 },
		new string[] { //7
			                 "normal0_damage",
			                 "normal0_damage",
			                 "normal0_damage"
		                 },
		new string[] { //8
			                 "normal0_damage",
			                 "normal0_damage",
			                 "normal0_damage"
		                 },
		new string[] { //9
			                 "normal0_damage",
			                 "normal0_damage",
			                 "normal0_damage"
		                 },
		new string[] { //10
			                 "item10_0",
			                 "item10_1",
			                 "item10_2"
		                 },
		new string[] { //11
			                 "item11_0",
			                 "item11_1",
			                 "item11_2"
		                 },
		new string[] { //12
			                 "item12_0",
			                 "item12_1",
			                 "item12_2"
		                 },
		new string[] { //13
			                 "item13_0",
			                 "item13_1",
			                 "item13_2"
		                 },
		new string[] { //14
			                 "item14_0",
			                 "item14_1",
			                 "item14_2"
		                 },
		new string[] { //15
			                 "item15_0",
			                 "item15_1",
			                 "item15_2"
		                 },
		new string[] { //16
			                 "item16_0",
			                 "item16_1",
			                 "item16_2"
		                 },
		new string[] { //17
			                 "item17_0",
			                 "item17_1",
			                 "item17_2"
		                 },
		new string[] { //18
			                 "item18_0",
			                 "item18_1",
			                 "item18_2"
		                 }
	};

	/// <summary>
	/// Checks only the upper bounds. getMapAniName(3, 1) gives "middle3_1", while (19, 0) and (3,
	/// 3) give an empty string. A negative index throws IndexOutOfRangeException.
	/// </summary>
	public string getMapAniName (int num1, int num2)
	{
		if (m_arrMapAniName.Length <= num1) {
			return string.Empty;
		} else {
			// The row is checked first, so this column check never indexes a row that does not
			// exist.
			if (m_arrMapAniName [num1].Length <= num2) {
				return string.Empty;
			}

			return m_arrMapAniName [num1] [num2];
		}
	}

	/// <summary>
	/// Works the same way on the item table; getItemMapAniName(7, 2) gives "normal0_damage", and a
	/// negative index throws.
	/// </summary>
	public string getItemMapAniName (int num1, int num2)
	{
		if (m_arrMapItemAniName.Length <= num1) {
			return string.Empty;
		} else {
			if (m_arrMapItemAniName [num1].Length <= num2) {
				return string.Empty;
			}

			return m_arrMapItemAniName [num1] [num2];
		}
	}
}
