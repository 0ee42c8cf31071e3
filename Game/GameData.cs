/*
 * Holds one run's distance, score, bonuses and event counters as static state, and turns them into
 * a final total and a coin payout. Each score-like value lives in an array of random length, and
 * only the entry at a randomly chosen index is live. ResetDataSet allocates the arrays and picks
 * that index, Reset_prework moves to a fresh low-valued slot, and Reset zeroes the slot and the
 * counters, in that order. During play, SetDistance, SetScore, AddScore and AddBonus write a
 * running total plus a before-relay or after-relay share, chosen by isRelay. AddScore and AddBonus
 * also pass amounts to rune stone accrual, and GetTotalScoreWithClassBonus combines all of it.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameData : MonoBehaviour
{
	public const long LIMIT = long.MaxValue;
	public const string @get = "get";
	public const string get_fever = "get_fever";
	public const string DOW = "DOW";
	/// <summary>
	/// Each of these arrays gets index_max entries in ResetDataSet. Every getter, setter and adder
	/// touches only entry [index]; other entries are written only when a slot is zeroed.
	/// </summary>
	static Xlong[] distance;
	static Xlong[] distance_beforeRelay;
	static Xlong[] distance_afterRelay;
	static Xlong[] distanceBonusScore_beforeRelay;
	static Xlong[] distanceBonusScore_afterRelay;
	static Xlong[] score;
	static Xlong[] score_beforeRelay;
	static Xlong[] score_afterRelay;
	static Xlong[] score_bonus;
	static Xlong[] score_bonus_beforeRelay;
	static Xlong[] score_bonus_afterRelay;
	/// <summary>
	/// Level bonus accumulates as float, so fractional percentages of small scores are kept until
	/// GetScoreExceptedDistance_beforeRelay or _afterRelay truncates them to long.
	/// </summary>
	static float[] score_levelbonus;
	static float[] score_levelbonus_beforeRelay;
	static float[] score_levelbonus_afterRelay;
	static Xlong[] score_boss;
	static Xlong[] score_ring;
	static int[] money_bonus;
	
	/// <summary>
	/// Coins gathered through AddClanMoeny and read back by GetClanMoney.
	/// </summary>
	static Xint[] clan_money;
	/// <summary>
	/// Multipliers for the main and relay halves in GetTotalScoreWithClassBonus for NORMAL runs.
	/// Reset leaves them untouched, so they keep their last value.
	/// </summary>
	public static Xfloat classBonusMain;
	public static Xfloat classBonusRelay;
	public static Xfloat display_score_lastspurt_before;
	public static Xfloat display_score_lastspurt_after;
	public static Xbool isMoneyBonus;
	/// <summary>
	/// Selects which share, before or after relay, the setters and adders write. Reset sets it
	/// false.
	/// </summary>
	public static Xbool2 isRelay;
	// The clan battle's channel; each channel up quickens the clan bosses' fire attack.
	public static int CHANNEL = 0;

	#region COMBO
	/// <summary>
	/// Per-run tallies, mostly zeroed or reassigned in Reset. number_LegendCoinTime and
	/// number_get_coin are not touched there, and number_Coin is also incremented by AddClanMoeny.
	/// </summary>
	public static int number_StarComboBonus;
	public static int number_WingStarBonus;
	public static int number_KilledMonster;
	public static int number_TryPlayerDie;
	public static int number_ExcutePlayerDie;
	public static int number_Pause;
	public static Xint number_fever = 0;
	
	public static float number_BigstarTime;
	public static float number_MagnetTime;
	public static float number_BombTime;
	public static float number_BoosterTime;
	public static float number_BigPetTime;
	public static int number_BombNum;
	public static int number_ShieldNum;
	public static int number_ReviveNum;
	public static int number_FireBallNum;
	public static int number_TornadoNum;
	public static int number_IceVoltNum;
	public static int number_CloudNum;
	public static int number_MonsterNum;
	public static int number_BigstoneNum;
	public static int number_BossshieldNum;
	public static int number_HurdleNum;
	public static int number_LegendCoinTime = 0;
	public static int number_ring;
	/// <summary>
	/// Reset recreates these boss arrays with five entries each, so the valid indices are 0 to 4.
	/// </summary>
	public static Xlong[] number_boss_score;
	public static Xint[] number_boss_defeat;
	public static Xint number_boss_box;
	public static Xint[] number_boss_damage;
	public static Xint[] number_boss_hit;
	public static Xint number_clans_monster;
	/// <summary>
	/// index is the live slot in every per-run array and index_max is their length. index_except is
	/// the slot recorded in ResetDataSet that Reset_prework must move away from. The initial -1
	/// values hold until ResetDataSet first runs.
	/// </summary>
	static Xint index = -1, index_max = -1, index_except = 0;
	/// <summary>
	/// Reset sets this to five fixed amounts, from 5 up to 25 in steps of 5.
	/// </summary>
	public static Xint[] friendPassingBonusMoney;
	public static Xint[] number_get_coin;

	public static Xint number_Startball;
	public static Xint number_Coin;
	public static Xint number_Magicball;
	public static Xint number_bossUppress;
	public static Xint number_bossDownpress;
	public static Xint number_minibossUppress;
	public static Xint number_minibossDownpress;
	public static Xint number_ancientbox;
	public static Xint number_golddragondefeat;
	public static Xint number_ancientGearHit;
	public static Xint number_event_0_ring;
	public static Xint number_event_1_coinwing;
	public static Xint number_event_2_fire;
	public static Xint number_event_3_fever;
	public static Xint number_event_4_panel;
	public static Xint number_event_5_monster;
	public static Xint number_event_6_legendcoin;
	public static Xint number_event_7_spring;
	public static Xint number_santa_shoes;
	#endregion

	#region RUNE STONE
	/// <summary>
	/// Rune stone type keys. They select the ability table in AddScoreRuneStoneBonus and key
	/// runeStoneScore. CheckRuneStoneAddScore accrues the C, D and E types, and the F types skip
	/// the level bonus.
	/// </summary>
	public const string RSTA1 = "RSTA1";
	public const string RSTA2 = "RSTA2";
	public const string RSTA3 = "RSTA3";
	public const string RSTB1 = "RSTB1";
	public const string RSTB2 = "RSTB2";
	public const string RSTB3 = "RSTB3";
	public const string RSTC1 = "RSTC1";
	public const string RSTC2 = "RSTC2";
	public const string RSTC3 = "RSTC3";
	public const string RSTD1 = "RSTD1";
	public const string RSTD2 = "RSTD2";
	public const string RSTD3 = "RSTD3";
	public const string RSTE1 = "RSTE1";
	public const string RSTE2 = "RSTE2";
	public const string RSTE3 = "RSTE3";
	public const string RSTF1 = "RSTF1";
	public const string RSTF2 = "RSTF2";
	public const string RSTF3 = "RSTF3";
	/// <summary>
	/// Accumulated rune stone score per type key, covering both relay shares plus the relay bonus.
	/// GetTotalRuneStoneScoreLong reads it and ResetDataSet clears it.
	/// </summary>
	static Dictionary<string, Xfloat> runeStoneScore = new Dictionary<string, Xfloat>();
	/// <summary>
	/// Rune stone score split by relay share, including the nowPlayingRuneStoneBonus extra. These
	/// grow only when the accruing type matches nowPlayingRuneStoneType0 or Type1, and they feed
	/// NORMAL-run totals.
	/// </summary>
	static float runeStoneBonus_beforeRelay = 0;
	static float runeStoneBonus_afterRelay = 0;
	#endregion

	/// <summary>
	/// Allocates the arrays only on the first call, when distance is null. The length is random
	/// from 100 to 149, since Unity's int Random.Range excludes the upper bound, and the live index
	/// is random below that length; every entry is zeroed. On every call it records the index in
	/// index_except, zeroes that slot and empties both rune stone dictionaries, so Reset can refill
	/// runeStoneLevelsDic without duplicate keys.
	/// </summary>
	public static void ResetDataSet()
	{
		if (distance == null) {
			index_max = Random.Range(100, 150);
			index = Random.Range(0, index_max);
			distance = new Xlong[index_max];
			distance_beforeRelay = new Xlong[index_max];
			distance_afterRelay = new Xlong[index_max];
			distanceBonusScore_beforeRelay = new Xlong[index_max];
			distanceBonusScore_afterRelay = new Xlong[index_max];
			score = new Xlong[index_max];
			score_beforeRelay = new Xlong[index_max];
			score_afterRelay = new Xlong[index_max];
			score_bonus = new Xlong[index_max];
			score_bonus_beforeRelay = new Xlong[index_max];
			score_bonus_afterRelay = new Xlong[index_max];
			score_boss = new Xlong[index_max];
			score_ring = new Xlong[index_max];
			score_levelbonus = new float[index_max];
			score_levelbonus_beforeRelay = new float[index_max];
			score_levelbonus_afterRelay = new float[index_max];
			money_bonus = new int[index_max];
			clan_money = new Xint[index_max];
			for(int i = 0 ; i < distance.Length ; i++ )
			{
				InitAllSecurityDataAtIndex(i);
			}
		}
		// Recording this slot forces Reset_prework to leave it, so play never continues on the
		// slot that was live at this call.
		index_except = index;
		InitAllSecurityDataAtIndex(index);
		runeStoneScore.Clear();
		runeStoneLevelsDic.Clear();
	}
	
	/// <summary>
	/// Zeroes one slot of every per-run array. The display_score_lastspurt values are plain fields,
	/// so each call clears them whatever index_p is.
	/// </summary>
	static void InitAllSecurityDataAtIndex(int index_p)
	{
		distance[index_p] = 0;
		distance_beforeRelay[index_p] = 0;
		distance_afterRelay[index_p] = 0;
		distanceBonusScore_beforeRelay[index_p] = 0;
		distanceBonusScore_afterRelay[index_p] = 0;
		score[index_p] = 0;
		score_beforeRelay[index_p] = 0;
		score_afterRelay[index_p] = 0;
		score_bonus[index_p] = 0;
		score_bonus_beforeRelay[index_p] = 0;
		score_bonus_afterRelay[index_p] = 0;
		score_levelbonus[index_p] = 0;
		score_levelbonus_beforeRelay[index_p] = 0;
		score_levelbonus_afterRelay[index_p] = 0;
		money_bonus[index_p] = 0;
		clan_money[index_p] = 0;
		score_boss[index_p] = 0;
		score_ring[index_p] = 0;
		display_score_lastspurt_before = 0;
		display_score_lastspurt_after = 0;
	}
	/// <summary>
	/// Needs ResetDataSet first, because it reads the arrays and index_except. It keeps drawing
	/// random slots until the live one differs from index_except and holds a distance and score of
	/// at most 10, zeroing each slot it leaves. Because ResetDataSet set index_except to index, the
	/// loop always moves at least once. Drawing the current index again is skipped without zeroing.
	/// </summary>
	public static void Reset_prework()
	{
		int index_tmp = 0;
		while(index == index_except || (distance[index] > 10 || score[index] > 10))
		{
			index_tmp = Random.Range(0,index_max);
			if(index_tmp != index)
			{
				InitAllSecurityDataAtIndex(index);
				index = index_tmp;
			}
		}
	}
	/// <summary>
	/// Zeroes the live slot and the run counters, so it belongs after Reset_prework has settled
	/// index. It fills runeStoneLevelsDic with Dictionary.Add, which throws on an existing key, so
	/// ResetDataSet must have cleared that dictionary since the last Reset.
	/// </summary>
	public static void Reset()
	{
		distance[index] = 0;
		distance_beforeRelay[index] = 0;
		distance_afterRelay[index] = 0;
		distanceBonusScore_beforeRelay[index] = 0;
		distanceBonusScore_afterRelay[index] = 0;
		score[index] = 0;
		score_beforeRelay[index] = 0;
		score_afterRelay[index] = 0;
		score_bonus[index] = 0;
		score_bonus_beforeRelay[index] = 0;
		score_bonus_afterRelay[index] = 0;
		score_levelbonus[index] = 0;
		score_levelbonus_beforeRelay[index] = 0;
		score_levelbonus_afterRelay[index] = 0;
		money_bonus[index] = 0;
		clan_money[index] = 0;
		score_boss[index] = 0;
		score_ring[index] = 0;
		isMoneyBonus = false;
		
		// Starting outside relay means every setter and adder writes the before-relay share until
		// isRelay is switched.
		isRelay = new Xbool2(false);
		
		number_StarComboBonus = 0;
		number_WingStarBonus = 0;
		number_KilledMonster = 0;
		number_TryPlayerDie = 0;
		number_ExcutePlayerDie = 0;
		number_Pause = 0;
		number_fever = 0;
		
		number_BigstarTime = 0;
		number_MagnetTime = 0;
		number_BombTime = 0;
		number_BoosterTime = 0;
		number_BigPetTime = 0;
		number_BombNum = 0;
		number_ShieldNum = 0;
		number_ReviveNum = 0;
		number_FireBallNum = 0;
		number_TornadoNum = 0;
		number_IceVoltNum = 0;
		number_CloudNum = 0;
		number_MonsterNum = 0;
		number_BigstoneNum = 0;
		number_BossshieldNum = 0;
		number_HurdleNum = 0;
		number_boss_defeat = new Xint[] { 0, 0, 0, 0, 0 };
		number_boss_score = new Xlong[] { 0, 0, 0, 0, 0 };
		number_ring = 0;
		number_boss_box = 0;
		number_boss_damage = new Xint[] { 0, 0, 0, 0, 0 };
		number_clans_monster = 0;
		number_boss_hit = new Xint[] { 0, 0, 0, 0, 0 };

		number_Startball = 0;
		number_Coin = 0;
		number_Magicball = 0;
		number_bossUppress = 0;
		number_bossDownpress = 0;
		number_minibossUppress = 0;
		number_minibossDownpress = 0;
		number_golddragondefeat = 0;
		number_ancientbox = 0;
		number_ancientGearHit = 0;
		number_event_0_ring = 0;
		number_event_1_coinwing = 0;
		number_event_2_fire = 0;
		number_event_3_fever = 0;
		number_event_4_panel = 0;
		number_event_5_monster = 0;
		number_event_6_legendcoin = 0;
		number_event_7_spring = 0;
		number_santa_shoes = 0;
		friendPassingBonusMoney = new Xint[] { 5, 10, 15, 20, 25 };
		display_score_lastspurt_before = 0;
		display_score_lastspurt_after = 0;

		// Snapshots each known rune stone's player level at run start. AddScoreRuneStoneBonus
		// returns 0 for stones with no entry here.
		if (lormevex.GAME_DATA.runeStoneDatas != null) {
			foreach (string id in lormevex.GAME_DATA.runeStoneDatas.Keys) {
				runeStoneLevelsDic.Add (id, PlayerInfo.GetInstance ().GetRuneStoneLevel (id));
			}
		}
		runeStoneBonus_beforeRelay = 0;
		runeStoneBonus_afterRelay = 0;
	}

	/// <summary>
	/// Each getter reads only the live slot and converts the stored value to long.
	/// </summary>
	public static long GetDistance() { return (long)distance[index]; }
	public static long GetDistance_beforeRelay() { return (long)distance_beforeRelay[index]; }
	public static long GetDistance_afterRelay() { return (long)distance_afterRelay[index]; }
	
	public static long GetRingScore() { return (long)score_ring[index]; }
	public static long GetBossScore() { return (long)score_boss[index];}
	public static long GetDistanceBonus_beforeRelay() { return (long)distanceBonusScore_beforeRelay[index]; }
	public static long GetDistanceBonus_afterRelay() { return (long)distanceBonusScore_afterRelay[index]; }
	public static long GetScore() { return (long)score[index]; }
	public static long GetScore_beforeRelay() { return (long)score_beforeRelay[index]; }
	public static long GetScore_afterRelay() { return (long)score_afterRelay[index]; }
	public static long GetScoreBonus() { return (long)score_bonus[index]; }
	public static long GetScoreBonus_beforeRelay() { return (long)score_bonus_beforeRelay[index]; }
	public static long GetScoreBonus_afterRelay() { return (long)score_bonus_afterRelay[index]; }
	public static int GetClanMoney() { return (int)clan_money[index]; }
	
	/// <summary>
	/// Takes the absolute run distance. Before relay the whole value is the main share; after relay
	/// the relay share is whatever lies beyond the main share. Example: SetDistance(500) before
	/// relay sets the main share to 500 and, with a multiple of 1.2, a bonus of 500 × 0.2 = 100.
	/// SetDistance(800) after relay then gives a relay share of 300. Each bonus is share ×
	/// (multiple − 1) truncated to int, and the multiple used is kept in
	/// distance_score_before_multiple or _after_multiple.
	/// </summary>
	public static void SetDistance(int d)
	{
		distance[index] = d;
		if(isRelay)
		{
			distance_afterRelay[index] = (int)(d - distance_beforeRelay[index]);
			distance_score_after_multiple = PlayerInfo.GetInstance().GetdistanceScoreMultiple();
			distanceBonusScore_afterRelay[index] = (int)(distance_afterRelay[index] * (PlayerInfo.GetInstance().GetdistanceScoreMultiple() - 1));
		}
		else
		{
			distance_beforeRelay[index] = (int)(d);
			distance_score_before_multiple = PlayerInfo.GetInstance().GetdistanceScoreMultiple();
			distanceBonusScore_beforeRelay[index] = (int)(distance_beforeRelay[index] * (PlayerInfo.GetInstance().GetdistanceScoreMultiple() - 1));
		}
	}
	/// <summary>
	/// Uses the same split as SetDistance. Before relay it overwrites the main share; after relay
	/// the relay share is s minus that main share. For example, 3000 and then 4500 leaves 1500
	/// after relay.
	/// </summary>
	public static void SetScore(int s)
	{
		score[index] = s;
		if(isRelay)
		{
			score_afterRelay[index] = (int)(s - score_beforeRelay[index]);
		}
		else
		{
			score_beforeRelay[index] = s;
		}
	}
	/// <summary>
	/// The multiples last used by SetDistance for each share. Reset does not clear them.
	/// </summary>
	public static float distance_score_after_multiple = 0;
	public static float distance_score_before_multiple = 0;

	/// <summary>
	/// Shared scratch values. AddScore and getPetLastSpurt both use _tmpFloat, so each overwrites
	/// the other's value.
	/// </summary>
	static int _tmpInt = 0;
	static int _tmpIntS = 0;
	static float _tmpOrgS = 0f;
	static float _tmpFloat = 0f;
	/// <summary>
	/// Takes an absolute end time that IsDistancePanelHitMulti compares with Time.time, not a
	/// duration. A value of 0 means off.
	/// </summary>
	public static void SetEndDistancePanelMulti(float sec)
	{
		_endDistancePanelMulti = sec;
	}
	static float _endDistancePanelMulti = 0f;
	/// <summary>
	/// Acts only while Main's playStatus is STATUS_PLAY. The first matching case among fever, start
	/// dash, dash, item use and distance panel hit multiplies s, and the later additive bonuses
	/// scale the unmultiplied amount. Example: s = 100 with a fever bonus of 2 gives 200, and an
	/// active roarScoreMulti of 0.5 adds 50, for 250. The int-truncated result goes to the score
	/// shares and rune stones, while the level bonus uses the untruncated float.
	/// </summary>
	public static void AddScore(float s, bool bDistanceBonus = false)
	{
		// Keeps the unmultiplied amount so each additive bonus below scales from the base value,
		// not from an already multiplied one.
		_tmpOrgS = s;
		if(Main.GetInstance().playStatus == Main.STATUS_PLAY)
		{
			if (IsMultipleScore_Fever())
			{
				_tmpFloat = 0f;
				if (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_feverScoreBonus > 0)
				{
					// The ability value is cast to int before multiplying, so a fever bonus of 2.5
					// multiplies by 2.
					s *= ((int)PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_feverScoreBonus + _tmpFloat);
					UICharAbilityDisplayer.instance.show(UICharAbilityDisplayer.BONUS_KIND.FEVERTIME_BONUS, (int)PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_feverScoreBonus);
				}
				else
				{
					s = s * (1f + _tmpFloat);
				}
			}
			else if (IsMultipleScore_StartDash())
			{
				_tmpFloat = 0f;
				if (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_startdashScoreBonusMultiple == 0)
				{
					s = s * (_tmpFloat + 1f);
				}
				else
				{
					s *= ((int)PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_startdashScoreBonusMultiple + _tmpFloat);
					UICharAbilityDisplayer.instance.show(UICharAbilityDisplayer.BONUS_KIND.START_DASH_BONUS, (int)((int)PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_startdashScoreBonusMultiple + _tmpFloat));
				}
			}
			else if (IsMultipleScore_Dash())
			{
				_tmpFloat = 0f;
				if (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_dashScoreBonusMultiple == 0)
				{
					s = s * (_tmpFloat + 1f);
				}
				else
				{
					s *= ((int)PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_dashScoreBonusMultiple);
					UICharAbilityDisplayer.instance.show(UICharAbilityDisplayer.BONUS_KIND.SKY_DASH_BONUS, (int)((int)PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_dashScoreBonusMultiple + _tmpFloat));
				}
			}
			else if (IsMultipleScore_UsingItem())
			{
				_tmpFloat = 0f;
				if (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_scoreBonusMultipleDuringUseItem == 0)
				{
					s = s * (_tmpFloat + 1f);
				}
				else
				{
					s *= ((int)PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_scoreBonusMultipleDuringUseItem + _tmpFloat);
				}
				UICharAbilityDisplayer.instance.show(UICharAbilityDisplayer.BONUS_KIND.ITEM_BONUS, (int)PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_scoreBonusMultipleDuringUseItem + _tmpFloat);
			}
			else if (IsDistancePanelHitMulti())
			{
				// This multiplier is cast to float rather than int, so fractional values are kept.
				s *= (float)PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_DistanceHitMulti;
				UICharAbilityDisplayer.instance.show(UICharAbilityDisplayer.BONUS_KIND.DISTANCEPANELHIT_BONUS, (float)PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_DistanceHitMulti);
			}
			
			if(PlayerInfo.GetInstance().roarScoreMulti > 0 && PlayerInfo.GetInstance().roarFinishTime > Time.time){
				s += _tmpOrgS * (float)PlayerInfo.GetInstance().roarScoreMulti;
			}
			// Distance bonus scores skip the shadow dash and gold shield additions but still get
			// the roar and cloud ones.
			if(!bDistanceBonus && PlayerInfo.GetInstance().shadowDashScoreMulti > 0 && PlayerInfo.GetInstance().roarFinishTime > Time.time){
				s += _tmpOrgS * (float)PlayerInfo.GetInstance().shadowDashScoreMulti;
			}

			if (!bDistanceBonus && Main.GetInstance().player.isGoldshield && Main.GetInstance().player.goldNextTime < Time.time && PlayerInfo.GetInstance().goldsheldMulti > 0)
			{
				s += _tmpOrgS * (float)PlayerInfo.GetInstance().goldsheldMulti;
			}

			if(Main.GetInstance().speedManager.cloudLV > 0){
				// The cloud score is a percentage: a GetCloudScore of 20 adds 20% of the base
				// amount.
				s += _tmpOrgS * (PlayerInfo.GetInstance().fossilDataDic.GetCloudScore() * 0.01f);
			}

			// AddOrgScore takes a ref, so the truncated value passes through this shared static.
			_tmpIntS = (int)s;
			AddOrgScore(ref _tmpIntS);

			AddScoreLevelBonus(s * PlayerInfo.GetInstance().GetPlayingLevelBonusScorePercent() * 0.01f);
			CheckRuneStoneAddScore(_tmpIntS);
		}
	}

	/// <summary>
	/// Adds to the running total and to the share picked by isRelay. Together with SetScore, this
	/// keeps score equal to the sum of both shares.
	/// </summary>
	public static void AddOrgScore(ref int s)
	{
		score[index] += s;
		if(isRelay)
		{
			score_afterRelay[index] += s;
		}
		else
		{
			score_beforeRelay[index] += s;
		}
	}
	
	/// <summary>
	/// Adds to this run's clan money and counts one pickup in number_Coin per call, whatever the
	/// value.
	/// </summary>
	public static void AddClanMoeny(int value)
	{
		clan_money[index] += value;
		number_Coin++;
	}

	public static void AddBossScore(long s)
	{
		score_boss[index] += s;
	}
	
	/// <summary>
	/// number_event_0_ring counts only while the playing character's bloodType, turned into text,
	/// is 1. The ring score is added in every case.
	/// </summary>
	public static void AddRingScore(long s)
	{
		if("CHAR" + PlayerInfo.GetInstance().GetCharacterAbillity_playing().bloodType == "CHAR1")
		{
			number_event_0_ring++;
		}
		score_ring[index] += s;
	}
	/// <summary>
	/// Offers the score to each rune stone type whose condition is active. AddScoreRuneStoneBonus
	/// accrues only for the equipped stone's type, so the other calls return 0 without effect.
	/// During a super fever, for example, C2 and C3 are offered; during a normal fever, C1 and C3.
	/// </summary>
	static void CheckRuneStoneAddScore(int s)
	{
		if (Main.GetInstance ().itemStatusManager.isFever) {
			if (Main.GetInstance ().itemStatusManager.isSuperFever || 
			    Main.GetInstance ().itemStatusManager.isMagicFever ||
			    Main.GetInstance ().itemStatusManager.isSpecialFever) {
				AddScoreRuneStoneBonus (s, GameData.RSTC2, true); // Super Fever Time
			} else {
				AddScoreRuneStoneBonus (s, GameData.RSTC1, true); // Normal Fever Time
			}
			AddScoreRuneStoneBonus (s, GameData.RSTC3, true); // All Fever Time
		}

		if (Main.GetInstance ().itemStatusManager.isBoosterOn) {
			if (Main.GetInstance ().itemStatusManager.isStartBooster) {
				// The start booster takes priority; the last-dash type applies only to a booster
				// that is not the start booster.
				AddScoreRuneStoneBonus (s, GameData.RSTD2, true); // Start Dash Booster
			} else if (Main.GetInstance ().player.isLastBoosting) {
				AddScoreRuneStoneBonus (s, GameData.RSTD1, true); // Last Dash Booster
			}
			AddScoreRuneStoneBonus (s, GameData.RSTD3, true); // All Dash Booster
		}

		if (Main.GetInstance ().itemStatusManager.isMagnetOn) {
			AddScoreRuneStoneBonus (s, GameData.RSTE1, true); // Magnet
		}

		if (Main.GetInstance ().itemStatusManager.isBombOn) {
			AddScoreRuneStoneBonus (s, GameData.RSTE2, true); // Bomb
		}

		if (Main.GetInstance ().itemStatusManager.IsUsingItem ()) {
			AddScoreRuneStoneBonus (s, GameData.RSTE3, true); // All Items
		}
	}

	/// <summary>
	/// True only during fever with a positive fever bonus ability; this selects the first
	/// multiplier branch in AddScore.
	/// </summary>
	public static bool IsMultipleScore_Fever()
	{
		return (Main.GetInstance().itemStatusManager.isFever == true
		        && PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_feverScoreBonus > 0);
	}
	/// <summary>
	/// Needs the booster on, a positive start dash multiple and the active booster being the start
	/// booster.
	/// </summary>
	public static bool IsMultipleScore_StartDash()
	{
		return (Main.GetInstance().itemStatusManager.isBoosterOn == true
		        && PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_startdashScoreBonusMultiple > 0
		        && Main.GetInstance().itemStatusManager.isStartBooster == true);
	}
	
	/// <summary>
	/// Sums the start dash distance perk of the current character's accessory and of each equipped
	/// pet, times 10. A pet counts only when its id is non-empty and its data is loaded. Example:
	/// an accessory perk of 3 and one pet perk of 2 give 50.
	/// </summary>
	public static int getPetStartDash() 
	{
		_tmpInt = 0;
		_tmpInt += PlayerInfo.GetInstance().GetSettingAccessoryNowChar(false).perk_startDashDistance * 10;

		if(PlayerInfo.GetInstance().pet != string.Empty && PlayerInfo.GetInstance().petData != null) {
			_tmpInt += PlayerInfo.GetInstance().petData.perk_startDashDistance * 10;
		}
		if(PlayerInfo.GetInstance().pet2 != string.Empty && PlayerInfo.GetInstance().petData2 != null) {
			_tmpInt += PlayerInfo.GetInstance().petData2.perk_startDashDistance * 10;
		}
		return _tmpInt;
	}
	
	/// <summary>
	/// Sums the last spurt perk the same way, without the factor of 10.
	/// </summary>
	public static float getPetLastSpurt()
	{
		_tmpFloat = 0;
		_tmpFloat += PlayerInfo.GetInstance().GetSettingAccessoryNowChar(false).perk_lastSpurt;

		if(PlayerInfo.GetInstance().pet != string.Empty && PlayerInfo.GetInstance().petData != null) {
			_tmpFloat += PlayerInfo.GetInstance().petData.perk_lastSpurt;
		}
		if(PlayerInfo.GetInstance().pet2 != string.Empty && PlayerInfo.GetInstance().petData2 != null) {
			_tmpFloat += PlayerInfo.GetInstance().petData2.perk_lastSpurt;
		}
		return _tmpFloat;
	}

	/// <summary>
	/// Needs the booster on, a positive dash multiple and the player not in breath. AddScore tests
	/// it only after the start dash case fails.
	/// </summary>
	public static bool IsMultipleScore_Dash()
	{
		return (Main.GetInstance().itemStatusManager.isBoosterOn == true
		        && PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_dashScoreBonusMultiple > 0
		        && Main.GetInstance().player.isBreath == false);
	}

	/// <summary>
	/// Needs a positive item-use multiple, an item in use and the player not in breath.
	/// </summary>
	public static bool IsMultipleScore_UsingItem()
	{
		return (PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_scoreBonusMultipleDuringUseItem > 0
		        && Main.GetInstance().itemStatusManager.IsUsingItem() == true
		        && Main.GetInstance().player.isBreath == false);
	}
	
	public static bool IsMultipleScore_DuringBomb()
	{
		return (PlayerInfo.GetInstance().GetCharacterAbillity_playing().chatAbillity_scoreBonusMultipleDuringBomb > 0
		        && Main.GetInstance().itemStatusManager.isBombOn == true
		        && Main.GetInstance().player.isBreath == false);
	}
	
	/// <summary>
	/// First resets an expired end time to 0, so the check stays off once Time.time has passed it.
	/// It then needs a set end time, nonzero hit seconds and a nonzero multiplier on the
	/// character's ability, and the current time before the end.
	/// </summary>
	public static bool IsDistancePanelHitMulti()
	{
		if(Time.time > _endDistancePanelMulti && _endDistancePanelMulti != 0f)
		{
			_endDistancePanelMulti = 0f;
		}
		if(_endDistancePanelMulti != 0f &&
		   PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_DistanceHitSec != 0 &&
		   PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_DistanceHitMulti != 0 &&
		   Time.time < _endDistancePanelMulti) return true;
		return false;
	}

	/// <summary>
	/// Uses the same before/after split as SetScore, applied to score_bonus.
	/// </summary>
	public static void SetBonus(int b)
	{
		score_bonus[index] = b;
		if(isRelay)
		{
			score_bonus_afterRelay[index] = (int)(b - score_bonus_beforeRelay[index]);
		}
		else
		{
			score_bonus_beforeRelay[index] = b;
		}
	}
	
	/// <summary>
	/// Unlike AddScore, the bonus is neither multiplied nor gated on play status, but it still
	/// earns the level bonus and the rune stone bonus.
	/// </summary>
	public static void AddBonus(int b) 
	{
		score_bonus[index] += b;
		if(isRelay)
		{
			score_bonus_afterRelay[index] += b;
		}
		else
		{
			score_bonus_beforeRelay[index] += b;
		}
		AddScoreLevelBonus(b * PlayerInfo.GetInstance().GetPlayingLevelBonusScorePercent() * 0.01f);
		CheckRuneStoneAddScore(b);
	}

	/// <summary>
	/// Accumulates in float. Callers pass amount × playing level bonus percent × 0.01, so 1000 at
	/// 15% adds 150.
	/// </summary>
	static void AddScoreLevelBonus(float levelBonus_p)
	{
		score_levelbonus[index] += levelBonus_p;
		if(isRelay)
		{
			score_levelbonus_afterRelay[index] += levelBonus_p;
		}
		else
		{
			score_levelbonus_beforeRelay[index] += levelBonus_p;
		}
	}

	/// <summary>
	/// Scratch value for the rank point bonus in GetTotalScoreWithClassBonus.
	/// </summary>
	static float classBonus = 0;

	/// <summary>
	/// Returns 0 and adds nothing for guests and trial runs. It does the same when no stone is
	/// equipped, the stone is missing from runeStoneDatas or lacks a level snapshot, or the type
	/// differs from the equipped stone's. Otherwise the amount is score × the type's table value at
	/// level − 1, plus the level bonus percent except for F types. Example: 1000 × 0.05 = 50, plus
	/// 10% is 55; with nowPlayingRuneStoneBonus0 of 0.2 before relay, 66 lands in runeStoneScore
	/// and runeStoneBonus_beforeRelay. With isSet true it returns 0.
	/// </summary>
	public static float AddScoreRuneStoneBonus(float originalScore_p, string runeStoneType_p, bool isSet = true)
	{
		runeStoneScore_temp = 0;
		
		if (NetworkManager.isGuest || PlayerInfo.GetInstance().isTry) {
			return 0;
		}
		
		runeStoneId_temp = PlayerInfo.GetInstance ().GetSettingRuneStoneTypeNowPlayingChar ();
		if (string.IsNullOrEmpty (runeStoneId_temp)) {
			return 0;
		}
		if (!lormevex.GAME_DATA.runeStoneDatas.ContainsKey (runeStoneId_temp)) {
			return 0;
		}
		if (!runeStoneLevelsDic.ContainsKey (runeStoneId_temp)) {
			return 0;
		}
		// Levels start at 1, so level 1 reads entry 0 of each table.
		runeStoneLevelIndex_temp = runeStoneLevelsDic [runeStoneId_temp] - 1;
		runeStoneData_temp = lormevex.GAME_DATA.runeStoneDatas [runeStoneId_temp];
		runeStone_temp = runeStoneData_temp.type;
		if (!string.IsNullOrEmpty (runeStone_temp)) {
			abillity_temp = PlayerInfo.GetInstance ().runeStoneAbillities [runeStone_temp];
		}
		// Only the equipped stone's own type accrues; any other type falls through to return 0.
		if (abillity_temp != null && runeStoneType_p == runeStone_temp) {
			if (!runeStoneScore.ContainsKey (runeStoneType_p)) {
				runeStoneScore.Add (runeStoneType_p, 0f);
			}
			switch (runeStoneType_p) {
			case RSTA1:
				runeStoneScore_temp = originalScore_p * abillity_temp.score_monster_small [runeStoneLevelIndex_temp];
				break;
			case RSTA2:
				runeStoneScore_temp = originalScore_p * abillity_temp.score_monster_all [runeStoneLevelIndex_temp];
				break;
			case RSTA3:
				runeStoneScore_temp = originalScore_p * abillity_temp.score_hurdle_all [runeStoneLevelIndex_temp];
				break;
			case RSTB1:
				runeStoneScore_temp = originalScore_p * abillity_temp.score_star_normal [runeStoneLevelIndex_temp];
				break;
			case RSTB2:
				runeStoneScore_temp = originalScore_p * abillity_temp.score_star_wing [runeStoneLevelIndex_temp];
				break;
			case RSTB3:
				runeStoneScore_temp = originalScore_p * abillity_temp.score_star_all [runeStoneLevelIndex_temp];
				break;
			case RSTC1:
				runeStoneScore_temp = originalScore_p * abillity_temp.score_fever_normal [runeStoneLevelIndex_temp];
				break;
			case RSTC2:
				runeStoneScore_temp = originalScore_p * abillity_temp.score_fever_super [runeStoneLevelIndex_temp];
				break;
			case RSTC3:
				runeStoneScore_temp = originalScore_p * abillity_temp.score_fever_all [runeStoneLevelIndex_temp];
				break;
			case RSTD1:
				runeStoneScore_temp = originalScore_p * abillity_temp.score_dash_last [runeStoneLevelIndex_temp];
				break;
			case RSTD2:
				runeStoneScore_temp = originalScore_p * abillity_temp.score_dash_start [runeStoneLevelIndex_temp];
				break;
			case RSTD3:
				runeStoneScore_temp = originalScore_p * abillity_temp.score_dash_all [runeStoneLevelIndex_temp];
				break;
			case RSTE1:
				runeStoneScore_temp = originalScore_p * abillity_temp.score_item_magnet [runeStoneLevelIndex_temp];
				break;
			case RSTE2:
				runeStoneScore_temp = originalScore_p * abillity_temp.score_item_big [runeStoneLevelIndex_temp];
				break;
			case RSTE3:
				runeStoneScore_temp = originalScore_p * abillity_temp.score_item_all [runeStoneLevelIndex_temp];
				break;
			case RSTF1:
				runeStoneScore_temp = originalScore_p * abillity_temp.score_distance [runeStoneLevelIndex_temp];
				break;
			case RSTF2:
				runeStoneScore_temp = originalScore_p * abillity_temp.score_getscore [runeStoneLevelIndex_temp];
				break;
			case RSTF3:
				runeStoneScore_temp = originalScore_p * abillity_temp.score_totalscore [runeStoneLevelIndex_temp];
				break;
			}
			// Level Bonus
			if (runeStoneType_p != RSTF1 && runeStoneType_p != RSTF2 && runeStoneType_p != RSTF3) {
				// Example: 50 with a percent of 10 becomes 55.
				runeStoneScore_temp += runeStoneScore_temp * (PlayerInfo.GetInstance ().GetPlayingLevelBonusScorePercentUseRound () * 0.01f);
			}

			if (isSet) {
				runeStoneScore [runeStoneType_p] += runeStoneScore_temp;
			}

			// abillity_temp is shared static state; clearing it keeps this lookup from carrying
			// into a later call.
			abillity_temp = null;

			// The relay share uses Type1 and Bonus1, and the main share uses Type0 and Bonus0. The
			// extra fraction is added on top of the base already put into runeStoneScore, so both
			// totals end at base × (1 + bonus). With isSet false nothing is recorded, and that
			// product is returned only when the type matches.
			if(isRelay)
			{
				if (runeStoneType_p == PlayerInfo.GetInstance().nowPlayingRuneStoneType1) {
					if(!isSet)
					{
						return runeStoneScore_temp + runeStoneScore_temp * PlayerInfo.GetInstance().nowPlayingRuneStoneBonus1;
					}
					runeStoneScore [runeStoneType_p] += runeStoneScore_temp * PlayerInfo.GetInstance().nowPlayingRuneStoneBonus1;
					runeStoneBonus_afterRelay += runeStoneScore_temp + runeStoneScore_temp * PlayerInfo.GetInstance().nowPlayingRuneStoneBonus1;
				}
			}
			else
			{
				if (runeStoneType_p == PlayerInfo.GetInstance().nowPlayingRuneStoneType0) {
					if(!isSet)
					{
						return runeStoneScore_temp + runeStoneScore_temp * PlayerInfo.GetInstance().nowPlayingRuneStoneBonus0;
					}
					runeStoneScore [runeStoneType_p] += runeStoneScore_temp * PlayerInfo.GetInstance().nowPlayingRuneStoneBonus0;
					runeStoneBonus_beforeRelay += runeStoneScore_temp + runeStoneScore_temp * PlayerInfo.GetInstance().nowPlayingRuneStoneBonus0;
				}
			}
		}
		return 0;

	}

	/// <summary>
	/// In NORMAL runs, each share is (distance + distance bonus) × 10 plus its non-distance score
	/// and its rune stone bonus, scaled by classBonusMain or classBonusRelay; boss and ring scores
	/// are added unscaled. Other run types scale one combined sum by 1 +
	/// nowPlayingRankPointBonusPercent / 100 (a percent of 20 gives 1.2) and take rune stones from
	/// runeStoneScore.
	/// </summary>
	public static long GetTotalScoreWithClassBonus()
	{
		if(Main.GetInstance().m_runType == Main.RUNTYPE.NORMAL)
		{
			return (long)(((GetDistance_beforeRelay() + GetDistanceBonus_beforeRelay()) * 10
							+ GetScoreExceptedDistance_beforeRelay() + GetTotalRuneStoneScore_beforeRelay()) * classBonusMain
					      + ((GetDistance_afterRelay() + GetDistanceBonus_afterRelay()) * 10
							+ GetScoreExceptedDistance_afterRelay() + GetTotalRuneStoneScore_afterRelay()) * classBonusRelay
					      + GetBossScore() + GetRingScore());
		}
		else
		{
			classBonus = PlayerInfo.GetInstance().nowPlayingRankPointBonusPercent;
			classBonus *= 0.01f;
			return (long)(((GetDistance() + GetDistanceBonus_beforeRelay() + GetDistanceBonus_afterRelay()) * 10 + GetScoreExceptedDistanceLong() + GetTotalRuneStoneScoreLong()) * (classBonus + 1f) + GetBossScore() + GetRingScore());
		}
	}

	static long totalScore;
	/// <summary>
	/// Each type's float is truncated to long separately before summing, so any fraction is dropped
	/// per type.
	/// </summary>
	public static long GetTotalRuneStoneScoreLong()
	{
		totalScore = 0;
		foreach(string runeStoneType_tmp in runeStoneScore.Keys)
		{
			totalScore += (long)runeStoneScore[runeStoneType_tmp];
		}
		return totalScore;
	}
	public static long GetTotalRuneStoneScore_beforeRelay()
	{
		return (long)runeStoneBonus_beforeRelay;
	}

	public static long GetTotalRuneStoneScore_afterRelay()
	{
		return (long)runeStoneBonus_afterRelay;
	}

	/// <summary>
	/// These score getters multiply distance and distance bonus by 10, unlike GetDistance and
	/// GetDistanceBonus_*, which return raw units.
	/// </summary>
	public static long GetScoreDistanceTotal() { return GetScoreDistance() + (GetScoreDistanceBonus_beforeRelay() + GetScoreDistanceBonus_afterRelay()); }
	public static long GetScoreDistance() { return (long)distance[index]*10; }
	public static long GetScoreDistance_beforeRelay() { return (long)distance_beforeRelay[index]*10; }
	public static long GetScoreDistance_afterRelay() { return (long)distance_afterRelay[index]*10; }
	
	public static long GetScoreDistanceBonus_beforeRelay() { 
		return (long)distanceBonusScore_beforeRelay[index]*10;
	}
	
	public static long GetScoreDistanceBonus_afterRelay() { 
		return (long)distanceBonusScore_afterRelay[index]*10;
	}
	
	public static long GetScoreExceptedDistanceLong() { return GetScoreExceptedDistance_beforeRelay() + GetScoreExceptedDistance_afterRelay(); }
	/// <summary>
	/// Score, bonus and truncated level bonus of one share, with distance kept out.
	/// </summary>
	public static long GetScoreExceptedDistance_beforeRelay() { return (long)score_beforeRelay[index] + (long)score_bonus_beforeRelay[index] + (long)score_levelbonus_beforeRelay[index]; }
	public static long GetScoreExceptedDistance_afterRelay() { return (long)score_afterRelay[index] + (long)score_bonus_afterRelay[index] + (long)score_levelbonus_afterRelay[index]; }

	public static void AddMoneyBonus(int value) { money_bonus[index] += value; }
	
	/// <summary>
	/// The coin cap for distance pay doubles from 10000 to 20000 when the money bonus is on.
	/// </summary>
	public static int GetMaxMoney()
	{
		if(GameData.isBlueWolfBonus()) 	{ return 20000; }
		else{ return 10000;	}
	}
	/// <summary>
	/// Result cached by GetGotMoney and returned unchanged once the player has died.
	/// </summary>
	static int gold = 0;
	/// <summary>
	/// Trial runs pay 0. After the player dies it returns the value from the last call without
	/// recomputing. Otherwise gold is Main's distance × 0.05, or × 0.1 with the money bonus,
	/// rounded and capped by GetMaxMoney; money_bonus is then added on top of the cap. Example: a
	/// distance of 12345 gives 617.25, which rounds to 617.
	/// </summary>
	public static int GetGotMoney()
	{
		if(PlayerInfo.GetInstance().isTry)
			return 0;
		if(Main.GetInstance().player.isDied)
			return gold;
		gold = 0;
		if(GameData.isBlueWolfBonus())
		{
			gold = Mathf.RoundToInt(Main.GetInstance().distance * 0.01f * 10);
		}
		else
		{
			gold = Mathf.RoundToInt(Main.GetInstance().distance * 0.01f * 5);
		}
		
		if(gold > GetMaxMoney())
		{
			gold = GetMaxMoney();
		}
		gold += money_bonus[index];
		return gold;
	}

	public static bool isBlueWolfBonus()
	{
		if(GameData.isMoneyBonus == true) return true;
		return false;
	}
	
	#region RUNE STONE
	/// <summary>
	/// Scratch state for AddScoreRuneStoneBonus, shared across calls.
	/// </summary>
	static string runeStoneId_temp = null;
	static string runeStone_temp = null;
	static P_RuneStoneData runeStoneData_temp = null;
	static RuneStoneAbillity abillity_temp = null;
	static int runeStoneLevelIndex_temp = 0;
	static float runeStoneScore_temp = 0;
	/// <summary>
	/// Maps stone id to the player's level; Reset fills it and ResetDataSet clears it.
	/// </summary>
	static Dictionary<string, int> runeStoneLevelsDic = new Dictionary<string, int> ();
	#endregion
}
