using UnityEngine;

using System.Collections.Generic;
using System;


public class MathDatas : MonoBehaviour
{

	static float[] _sin;
	static float[] _cos;

	void Start ()
	{
		Init ();
	}

	/// <summary>
	/// Fills one-degree sin and cos tables, then picks random masks once per process, because index
	/// 0 means not yet set.
	/// </summary>
	void Init ()
	{
		_sin = new float[360];
		_cos = new float[360];
		
		for (int i = 0; i < 360; i++) {
			_sin [i] = Mathf.Sin (i * Mathf.Deg2Rad);
			_cos [i] = Mathf.Cos (i * Mathf.Deg2Rad);
		}


		//서버에서 보냈던 flag 관련 보안 작업
		if (boolIntIndex == 0) {
			// The index starts at 1, since 0 means the masks are not yet set.
			boolIntIndex = UnityEngine.Random.Range(1, boolIntList.Length);
			for(int i=0;i<boolIntList.Length;i++)
			{
				boolIntList[i] = UnityEngine.Random.Range(100000, 500000);
			}
			// The false value range lies above the true range, so the two never match.
			boolFalseInt = UnityEngine.Random.Range(600000, 900000);
		}
		//서버에서 보냈던 숫자 관련 보안 작업
		if (multiNumberIndex == 0) {
			// Length is taken from boolIntList; both lists have 10 entries, so the index stays in
			// range.
			multiNumberIndex = UnityEngine.Random.Range(1, boolIntList.Length);
			for(int i=0;i<multiIntList.Length;i++)
			{
				multiIntList[i] = UnityEngine.Random.Range(1532, 5000);
				multiFloatList[i] = UnityEngine.Random.Range(1532, 5000);
			}
		}
	}

	/// <summary>
	/// Rounds to one decimal: 2.46 becomes 25 and then 2.5.
	/// </summary>
	public static float GetRoundOneDeciamlPlace (float f_p)
	{
		return Mathf.Round (f_p * 10) * 0.1f;
	}

	/*
	 * 서버에서 보낸 int 값 변경
	 */
	static int[] boolIntList = new int[10];
	static int boolIntIndex = 0;
	static int boolFalseInt = 5000;
	/// <summary>
	/// Missing key, null dictionary or empty text give 0; non-numeric text throws.
	/// </summary>
	public static int GetIntFromDic(Dictionary<string,string> dic,string index)
	{
		if(dic!=null){
			if(dic.ContainsKey(index)){
                if (string.IsNullOrEmpty(dic[index])) return 0;
                else
				    return int.Parse (dic [index]);
			}
		}
		return 0;
	}

	/*
	 * 변수를 fix해서 sin,cos값을 얻어옴
	 */
	public static float Sin (int angle)
	{
		for(;angle<0;angle+=360);
		for(;angle>=360;angle-=360);
		return _sin [angle];
	}
	public static float Cos (int angle)
	{
		for(;angle<0;angle+=360);
		for(;angle>=360;angle-=360);
		return _cos [angle];
	}

	/**
	 * 해킹 방지용으로 true,false 값을 사용한다
	 * boolInt 함수는 bool 응답 시 숫자를 조작 금지로 함수만들어둔것
	 */
	public static bool IsBool (int num)
	{
		if (num == boolIntList [boolIntIndex])
			return true;
		return false;
	}
	public static int ConvertBoolToInt (bool flag)
	{
		if (flag)
			return boolIntList [boolIntIndex];
		return boolFalseInt;
	}

	/////////////////////////컨버터 
	/**
	 * 해킹 방지용으로 숫자 '조작'을 따로 관리하기로
	 */
	static int[] multiIntList = new int[10];
	static float[] multiFloatList = new float[10];
	static int multiNumberIndex = 0;
	/// <summary>
	/// Reverses ParseToMulti: with mask 2000, 2500 gives back 500.
	/// </summary>
	public static int ParseToNumber(int multi){
		return multi-multiIntList[multiNumberIndex];
	}
	public static int ParseToMulti(int sourceInt){
		return multiIntList[multiNumberIndex]+sourceInt;
	}
	public static float ParseToNumber(float multi){
		return multi-multiFloatList[multiNumberIndex];
	}
	public static float ParseToMulti(float sourceFloat){
		return multiFloatList[multiNumberIndex]+sourceFloat;
	}
}
