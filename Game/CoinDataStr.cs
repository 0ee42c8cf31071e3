/*
 * Maps an integer index to a coin animation name, using one table for ground coins and one for
 * flying coins, reached through a shared instance set in Awake.
 */
using UnityEngine;

public class CoinDataStr : MonoBehaviour 
{
    /// <summary>
    /// Holds the most recently awakened component; it is null until some instance's Awake has run.
    /// </summary>
    private static CoinDataStr _instance;
    //地面金币动画
    private string[] m_arrCoinAniName = new string[]{"coin0","coin1","coin2","coin3","coin4","coin5",
                                "coin6_map","coin7_map",
                                "coin8","coin9","coin10","coin11","coin12","coin13","coin14","coin15",
                                "coin16","coin17","coin18","coin19","coin20","coin21","coin22","coin23","coin24","coin25",
                                "coin26",
                                "coin27","coin28","coin29","coin30"
    };

    //飞机金币动画
    private string[] m_arrFlyCoinAniName = new string[]{"coin0","coin1","coin2","coin3","coin4","coin5","coin6","coin7",
                                "coin8","coin9","coin10","coin11","coin12","coin13","coin14","coin15",
                                "coin16","coin17","coin18","coin19","coin20","coin21","coin22","coin23","coin24","coin25",
                                "coin26","coin27",
                                "coin28","coin29","coin30",
                                "coin31","coin32","coin33","coin34","coin35","coin36","coin37","coin38","coin39","coin40"
    };



    public static CoinDataStr GetInstance()
    {
        return _instance;
    }

	// Use this for initialization
	void Awake () 
    {
        _instance = this;
    }

    public string GetCoinAniName(int num)
    {
        // Valid indices are 0 to 30; indices 6 and 7 give the "_map" names, and any index outside
        // that range throws IndexOutOfRangeException.
        return m_arrCoinAniName[num];
    }

    public string GetFlyCoinAniName(int num)
    {
        // Valid indices are 0 to 40, so index 6 here gives "coin6" rather than the ground table's
        // "coin6_map".
        return m_arrFlyCoinAniName[num];
    }
}
