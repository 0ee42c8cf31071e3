/*
 * Declares integer codes for scored pickups, items and obstacles, and for mission categories. Each
 * group is numbered in sequence, and each enum ends in a MAX count.
 */
using UnityEngine;

public enum E_SCORE_TYPE
{
    None = 0,

    TYPE_COIN_1,
    TYPE_COIN_2,
    TYPE_COIN_3,
    TYPE_COIN_4,
    TYPE_COIN_5,
    TYPE_COIN_6,
    TYPE_COIN_7,
    TYPE_COIN_8,
    TYPE_COIN_9,
    
    TYPE_COIN_BIG_1,
    TYPE_COIN_BIG_2,
    TYPE_COIN_BIG_2_COIN,
    TYPE_COIN_BOMB,
    TYPE_COIN_BIG_2_KING,

    /// <summary>
    /// The explicit 15 equals the implicit next value; inserting a member above would duplicate it.
    /// </summary>
    TYPE_COIN_FLY_AUTO = 15,

    TYPE_COIN_FLY_1,
    TYPE_COIN_FLY_2,
    TYPE_COIN_FLY_3,
    TYPE_COIN_FLY_4,
    TYPE_COIN_FLY_5,
    TYPE_COIN_FLY_6,
    TYPE_COIN_FLY_7,
    TYPE_COIN_FLY_8,
    TYPE_COIN_FLY_9,
    TYPE_COIN_FLY_EVT,
    TYPE_COIN_FLY_SONGPYEON_EVT,
    TYPE_COIN_FLY_BOMB,
    TYPE_COIN_FLY_10,

    TYPE_ITEM_RANDOM,
    TYPE_BOOSTER,
    TYPE_MAGNET,
    TYPE_BIG,
    TYPE_BRIDGE,
    TYPE_BIGSTAR,
    TYPE_BOMB,
    TYPE_FEVER,
    TYPE_FEVER_ADD,
    TYPE_BOOSTER_LEGEND,

    /// <summary>
    /// 39 also follows TYPE_BOOSTER_LEGEND (38).
    /// </summary>
    BIG_STONE = 39,
    CLOUD,

    DISTANCE_BONUS_PANEL,
    FIRE_BALL,
    SPRING,
    TORNADO,
    PRESSABLE,
    RING,
    /// <summary>
    /// MAX is 47, one past RING.
    /// </summary>
    MAX
}

public enum MSSN_CATEGORY
{
    DAILY,
    WEEKLY,
    MONTHLY,
    EVENT,
    /// <summary>
    /// MAX is 4, the category count.
    /// </summary>
    MAX
}
