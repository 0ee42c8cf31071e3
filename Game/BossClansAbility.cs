/*
 * Builds a shared table of clan-boss attack tuning values. Each key is "CLAN" plus a
 * BossChamp.STATE member name plus a parameter suffix, and each value is a five-slot float array.
 * InitAbility must run first: it creates every key with a fresh all-zero array, replacing any
 * array already stored under that key. SetAbility then writes fixed numbers into slots 1 to 4 of
 * those arrays, reading GameData.CHANNEL for a few fire-attack timings, and it never writes slot
 * 0. Calling SetAbility on a dictionary that InitAbility has not filled throws
 * KeyNotFoundException at the first missing key.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The class has no instance members and keeps no state of its own. Both methods act only on the
/// dictionary passed in, so separate dictionaries can be filled independently.
/// </summary>
public class BossClansAbility
{
    /// <summary>
    /// Public constants that neither method in this class reads. Because they are C# consts, their
    /// values are compiled into every place that uses them.
    /// </summary>
    public const float VIEWTIMECLAN = 90;
    public const int CLAN_COIN = 300;
    public const int BROKEN_FREEZE = 4;
    public const int PRAU_LOOP = 4;
    public const int KRAKEN_UP_LOOP = 3;
    public const int KRAKEN_DOWN_LOOP = 2;
    public const int LEVIATHAN_MAX_LOOP = 5;
    public const int LEVIATHAN_MIN_LOOP = 2;
    public const int BAHAMUT_RIGHT_LOOP = 3;
    public const int BAHAMUT_LEFT_LOOP = 2;
    public const int BAHAMUT_MAX_LOOP = 5;

    /// <summary>
    /// Assigns hard-coded numbers to slots 1 to 4 of arrays that InitAbility created. Each key and
    /// slot pair is assigned at most once here, so the blocks can be reordered without changing the
    /// result. Any slot left unassigned keeps its previous value, which is zero right after
    /// InitAbility. Entries are changed in place, and the dictionary variable itself is never
    /// replaced.
    /// </summary>
    public static void SetAbility(ref Dictionary<string, float[]> abilitys)
    {
        // This block fills slot 2. Keys are built with the enum's ToString, so ATK_DASH with
        // "startani" becomes "CLANATK_DASHstartani". Renaming an enum member changes every key
        // built from it, and InitAbility builds the same strings, so the two methods stay matched.
        abilitys["CLAN" + BossChamp.STATE.ATK_DASH.ToString() + "startani"][2] = 1.4f;
        abilitys["CLAN" + BossChamp.STATE.ATK_DASH.ToString() + "timemin"][2] = 1f;
        // Wherever this method sets both times of a group, timemax is larger than timemin by 1 or
        // 2; here they are 1 and 3.
        abilitys["CLAN" + BossChamp.STATE.ATK_DASH.ToString() + "timemax"][2] = 3f;
        abilitys["CLAN" + BossChamp.STATE.ATK_DASH.ToString() + "inter"][2] = 0.7f;
        abilitys["CLAN" + BossChamp.STATE.ATK_DASH.ToString() + "endwait"][2] = 0.1f;

        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "startani"][2] = 1.5f;
        // objcnt is written with an integer literal, which converts implicitly to float, so 7 is
        // stored as 7.0f.
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "objcnt"][2] = 7;
        // These three values depend on GameData.CHANNEL at the moment SetAbility runs and are
        // stored as plain numbers, so a later CHANNEL change only takes effect after another
        // SetAbility call. With CHANNEL 0 they are timemin 2, timemax 3 and endwait 0.4. With
        // CHANNEL 1 they are 1.5, 2.5 and 0.3. With CHANNEL 2 they are 1, 2 and 0.2. Nothing here
        // clamps the results, and the gap between timemax and timemin stays 1 for any CHANNEL.
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "timemin"][2] = 2f - (GameData.CHANNEL * 0.5f);
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "timemax"][2] = 3f - (GameData.CHANNEL * 0.5f);
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "inter"][2] = 0.8f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "endwait"][2] = 0.4f - (GameData.CHANNEL * 0.1f);

        // "2"-prefixed suffixes form separate keys from the unprefixed ones:
        // "CLANATK_FIRE2startani" is a different entry from "CLANATK_FIREstartani". They make a
        // second parameter group for the same state. ATK_FIRE's second group has no endwait key in
        // either method.
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "2startani"][2] = 1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "2timemin"][2] = 4f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "2timemax"][2] = 5f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "2inter"][2] = 0.6f;


        // In slot 2, ATK_LAND sets neither startani nor 2startani, so both stay zero from
        // InitAbility.
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "objcnt"][2] = 2;
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "timemin"][2] = 1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "timemax"][2] = 2f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "inter"][2] = 0.9f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "endwait"][2] = 0.6f;

        // 2objcnt holds 0.5 here. Values are floats, so a fractional count is stored exactly as
        // written, without rounding.
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "2objcnt"][2] = 0.5f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "2timemin"][2] = 4f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "2timemax"][2] = 5f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "2inter"][2] = 0.6f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "2endwait"][2] = 0.1f;

        // The third ATK_LAND group ("3" prefix) has no startani or objcnt key. InitAbility creates
        // only its four timing keys.
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "3timemin"][2] = 3f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "3timemax"][2] = 4f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "3inter"][2] = 0.9f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "3endwait"][2] = 0.4f;




        // ATK_MINI fills only its unprefixed keys. This method writes none of the "2"-prefixed
        // ATK_MINI keys that InitAbility creates, in any slot, so those keys hold zero after both
        // methods run.
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "startani"][2] = 1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "timemin"][2] = 4f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "timemax"][2] = 5f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "inter"][2] = 0.6f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "endwait"][2] = 0.1f;

        // ATK_MINI_CURVE uses the same numbers as ATK_MINI in slot 2 (1, 4, 5, 0.6, 0.1). They are
        // separate arrays, so changing one leaves the other as it is.
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI_CURVE.ToString() + "startani"][2] = 1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI_CURVE.ToString() + "timemin"][2] = 4f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI_CURVE.ToString() + "timemax"][2] = 5f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI_CURVE.ToString() + "inter"][2] = 0.6f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI_CURVE.ToString() + "endwait"][2] = 0.1f;

        // Slot 2 does not set ATK_WIND inter2. Only slot 3 gives that key a nonzero value.
        abilitys["CLAN" + BossChamp.STATE.ATK_WIND.ToString() + "startani"][2] = 1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_WIND.ToString() + "timemin"][2] = 3f;
        abilitys["CLAN" + BossChamp.STATE.ATK_WIND.ToString() + "timemax"][2] = 4f;
        abilitys["CLAN" + BossChamp.STATE.ATK_WIND.ToString() + "inter"][2] = 0.7f;
        abilitys["CLAN" + BossChamp.STATE.ATK_WIND.ToString() + "endwait"][2] = 0.1f;
        
        
        // This block fills slot 1. Unlike slot 2, it writes no ATK_LAND key and adds
        // ATK_FIRE_CURVE, ATK_LEGVOLT and ATK_MARLIN, so every ATK_LAND array keeps zero in slot
        // 1.
        abilitys["CLAN" + BossChamp.STATE.ATK_DASH.ToString() + "startani"][1] = 1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_DASH.ToString() + "timemin"][1] = 1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_DASH.ToString() + "timemax"][1] = 3f;
        // ATK_DASH inter is 0.1 in this slot, against 0.7 in slots 2 and 4 and 0.9 in slot 3. The
        // other DASH values match slot 2 except startani, which is 1 here and 1.4 there.
        abilitys["CLAN" + BossChamp.STATE.ATK_DASH.ToString() + "inter"][1] = 0.1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_DASH.ToString() + "endwait"][1] = 0.1f;
        // The ATK_FIRE lines repeat the slot 2 values and the same CHANNEL formulas. The ATK_FIRE
        // block is identical in slots 1 to 4, so a change meant for all slots has to be made in
        // four places.
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "startani"][1] = 1.5f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "objcnt"][1] = 7;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "timemin"][1] = 2f - (GameData.CHANNEL * 0.5f);
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "timemax"][1] = 3f - (GameData.CHANNEL * 0.5f);
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "inter"][1] = 0.8f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "endwait"][1] = 0.4f - (GameData.CHANNEL * 0.1f);
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "2startani"][1] = 1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "2timemin"][1] = 4f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "2timemax"][1] = 5f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "2inter"][1] = 0.6f;
        // In this slot, ATK_FIRE_CURVE sets only its unprefixed group. Its "2" group is written
        // only in slot 3.
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE_CURVE.ToString() + "startani"][1] = 1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE_CURVE.ToString() + "timemin"][1] = 3f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE_CURVE.ToString() + "timemax"][1] = 4f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE_CURVE.ToString() + "inter"][1] = 0.4f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE_CURVE.ToString() + "endwait"][1] = 0.1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI_CURVE.ToString() + "startani"][1] = 1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI_CURVE.ToString() + "timemin"][1] = 4f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI_CURVE.ToString() + "timemax"][1] = 5f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI_CURVE.ToString() + "inter"][1] = 0.6f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI_CURVE.ToString() + "endwait"][1] = 0.1f;

        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "startani"][1] = 1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "timemin"][1] = 4f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "timemax"][1] = 5f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "inter"][1] = 0.6f;
        // In slot 1, endwait is 1.7 for ATK_MINI, ATK_WIND and ATK_LEGVOLT and 1.9 for ATK_MARLIN.
        // ATK_MINI_CURVE keeps 0.1.
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "endwait"][1] = 1.7f;

        abilitys["CLAN" + BossChamp.STATE.ATK_WIND.ToString() + "startani"][1] = 1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_WIND.ToString() + "timemin"][1] = 3f;
        abilitys["CLAN" + BossChamp.STATE.ATK_WIND.ToString() + "timemax"][1] = 4f;
        abilitys["CLAN" + BossChamp.STATE.ATK_WIND.ToString() + "inter"][1] = 0.7f;
        abilitys["CLAN" + BossChamp.STATE.ATK_WIND.ToString() + "endwait"][1] = 1.7f;

        // ATK_LEGVOLT has objcnt 1 and inter 2, the largest inter in this slot. Its "2"-prefixed
        // keys are created by InitAbility but never written by this method, so they stay zero in
        // every slot.
        abilitys["CLAN" + BossChamp.STATE.ATK_LEGVOLT.ToString() + "startani"][1] = 0.8f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LEGVOLT.ToString() + "objcnt"][1] = 1;
        abilitys["CLAN" + BossChamp.STATE.ATK_LEGVOLT.ToString() + "timemin"][1] = 3f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LEGVOLT.ToString() + "timemax"][1] = 4f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LEGVOLT.ToString() + "inter"][1] = 2f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LEGVOLT.ToString() + "endwait"][1] = 1.7f;

        // ATK_MARLIN is written only in slot 1. Its objcnt key is never assigned here in any slot,
        // so it stays zero.
        abilitys["CLAN" + BossChamp.STATE.ATK_MARLIN.ToString() + "startani"][1] = 1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MARLIN.ToString() + "timemin"][1] = 4f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MARLIN.ToString() + "timemax"][1] = 5f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MARLIN.ToString() + "inter"][1] = 0.6f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MARLIN.ToString() + "endwait"][1] = 1.9f;

        // This block fills slot 4 with the same states as slot 2 and mostly the same numbers. The
        // differences are DASH startani (1 instead of 1.4), the first two ATK_LAND groups, and
        // ATK_MINI inter and endwait (1.1 and 0.6 instead of 0.6 and 0.1).
        abilitys["CLAN" + BossChamp.STATE.ATK_DASH.ToString() + "startani"][4] = 1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_DASH.ToString() + "timemin"][4] = 1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_DASH.ToString() + "timemax"][4] = 3f;
        abilitys["CLAN" + BossChamp.STATE.ATK_DASH.ToString() + "inter"][4] = 0.7f;
        abilitys["CLAN" + BossChamp.STATE.ATK_DASH.ToString() + "endwait"][4] = 0.1f;

        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "startani"][4] = 1.5f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "objcnt"][4] = 7;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "timemin"][4] = 2f - (GameData.CHANNEL * 0.5f);
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "timemax"][4] = 3f - (GameData.CHANNEL * 0.5f);
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "inter"][4] = 0.8f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "endwait"][4] = 0.4f - (GameData.CHANNEL * 0.1f);
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "2startani"][4] = 1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "2timemin"][4] = 4f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "2timemax"][4] = 5f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "2inter"][4] = 0.6f;
        // Here ATK_LAND objcnt is 7 instead of slot 2's 2, and inter is 1.6 instead of 0.9. The
        // integer literals 2 and 3 for the times are stored as 2.0f and 3.0f.
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "objcnt"][4] = 7; 
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "timemin"][4] = 2;
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "timemax"][4] = 3;
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "inter"][4] = 1.6f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "endwait"][4] = 0.6f;

        // Slot 4 leaves ATK_LAND 2objcnt unassigned, so it stays zero here while slot 2 holds 0.5.
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "2timemin"][4] = 4;
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "2timemax"][4] = 5f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "2inter"][4] = 0.9f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "2endwait"][4] = 0.6f;

        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "3timemin"][4] = 3f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "3timemax"][4] = 4f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "3inter"][4] = 0.9f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "3endwait"][4] = 0.4f;


        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "startani"][4] = 1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "timemin"][4] = 4f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "timemax"][4] = 5f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "inter"][4] = 1.1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "endwait"][4] = 0.6f;

        abilitys["CLAN" + BossChamp.STATE.ATK_MINI_CURVE.ToString() + "startani"][4] = 1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI_CURVE.ToString() + "timemin"][4] = 4f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI_CURVE.ToString() + "timemax"][4] = 5f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI_CURVE.ToString() + "inter"][4] = 0.6f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI_CURVE.ToString() + "endwait"][4] = 0.1f;

        abilitys["CLAN" + BossChamp.STATE.ATK_WIND.ToString() + "startani"][4] = 1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_WIND.ToString() + "timemin"][4] = 3f;
        abilitys["CLAN" + BossChamp.STATE.ATK_WIND.ToString() + "timemax"][4] = 4f;
        abilitys["CLAN" + BossChamp.STATE.ATK_WIND.ToString() + "inter"][4] = 0.7f;
        abilitys["CLAN" + BossChamp.STATE.ATK_WIND.ToString() + "endwait"][4] = 0.1f;

        // This block fills slot 3 and is written in a different order from the others. Since no
        // slot is assigned twice, the order does not affect the result. This is the only slot that
        // fills the "2" group of ATK_FIRE_CURVE, with objcnt 6 and a time range of 1 to 3.
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE_CURVE.ToString() + "2timemin"][3] = 1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE_CURVE.ToString() + "2timemax"][3] = 3f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE_CURVE.ToString() + "2objcnt"][3] = 6; 
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE_CURVE.ToString() + "2inter"][3] =  1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE_CURVE.ToString() + "2endwait"][3] = 1.5f;

        // Slot 3 is the only slot that sets ATK_LAND startani and 2startani. Its first ATK_LAND
        // group gets no objcnt, its 2objcnt is not set, and its third group is not written, so all
        // of those stay zero.
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "startani"][3] = 1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "timemin"][3] = 4f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "timemax"][3] = 5f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "inter"][3] = 0.9f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "endwait"][3] = 1.5f;

        // The extra spaces only align the values. ATK_LEGVOLT here uses a time range of 2 to 3,
        // one less than in slot 1, and sets no objcnt, which therefore stays zero.
        abilitys["CLAN" + BossChamp.STATE.ATK_LEGVOLT.ToString() + "startani"][3] =      1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LEGVOLT.ToString() + "timemin"][3] =       2f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LEGVOLT.ToString() + "timemax"][3] =       3f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LEGVOLT.ToString() + "inter"][3] =         1.1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LEGVOLT.ToString() + "endwait"][3] =       1.5f;

        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "startani"][3] = 1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "timemin"][3] = 4f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "timemax"][3] = 5f;
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "inter"][3] =  1f;
        // ATK_MINI endwait is 0 in this slot, compared with 0.1 in slot 2, 1.7 in slot 1 and 0.6
        // in slot 4.
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "endwait"][3] = 0f;


        // ATK_DASH in slot 3 gets no timemin or timemax, so both stay zero from InitAbility. Slots
        // 1, 2 and 4 use 1 and 3.
        abilitys["CLAN" + BossChamp.STATE.ATK_DASH.ToString() + "startani"][3] = 1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_DASH.ToString() + "inter"][3] = 0.9f;
        abilitys["CLAN" + BossChamp.STATE.ATK_DASH.ToString() + "endwait"][3] = 0.1f;


        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "startani"][3] = 1.5f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "objcnt"][3] = 7;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "timemin"][3] = 2f - (GameData.CHANNEL * 0.5f);
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "timemax"][3] = 3f - (GameData.CHANNEL * 0.5f);
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "inter"][3] = 0.8f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "endwait"][3] = 0.4f - (GameData.CHANNEL * 0.1f);
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "2startani"][3] = 1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "2timemin"][3] = 4f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "2timemax"][3] = 5f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "2inter"][3] = 0.6f;


        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "2startani"][3] = 1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "2timemin"][3] = 3f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "2timemax"][3] = 4f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "2inter"][3] = 1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "2endwait"][3] = 0.1f;


        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE_CURVE.ToString() + "startani"][3] = 1f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE_CURVE.ToString() + "timemin"][3] = 3f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE_CURVE.ToString() + "timemax"][3] = 4f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE_CURVE.ToString() + "inter"][3] = 0.4f;
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE_CURVE.ToString() + "endwait"][3] = 0.1f;


        // ATK_WIND in slot 3 differs most from the other slots. It has a longer 8-to-10 time range
        // and a shorter inter of 0.3, and it holds the only nonzero inter2 in the table.
        abilitys["CLAN" + BossChamp.STATE.ATK_WIND.ToString() + "startani"][3] = 0.6f;
        abilitys["CLAN" + BossChamp.STATE.ATK_WIND.ToString() + "timemin"][3] = 8f;
        abilitys["CLAN" + BossChamp.STATE.ATK_WIND.ToString() + "timemax"][3] = 10f;
        abilitys["CLAN" + BossChamp.STATE.ATK_WIND.ToString() + "inter"][3] = 0.3f;
        abilitys["CLAN" + BossChamp.STATE.ATK_WIND.ToString() + "inter2"][3] = 0.3f;
        abilitys["CLAN" + BossChamp.STATE.ATK_WIND.ToString() + "endwait"][3] = 0.5f;

    }

    /// <summary>
    /// Creates or resets every CLAN key with a new five-element zero array. Assigning through the
    /// indexer adds missing keys and replaces existing ones. Running it again therefore discards
    /// everything SetAbility wrote, and any code still holding an old array keeps the old values.
    /// Keys not named here are left alone. It must run before SetAbility, whose indexer reads throw
    /// on a missing key.
    /// </summary>
    public static void InitAbility(ref Dictionary<string, float[]> abilitys)
    {

        #region KRAKEN

        // Every array has length five, which covers index 4, the highest slot SetAbility writes. A
        // shorter array would make those writes throw IndexOutOfRangeException.
        abilitys["CLAN" + BossChamp.STATE.ATK_DASH.ToString() + "startani"] = new float[] { 0, 0, 0, 0, 0 };  // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_DASH.ToString() + "timemin"] = new float[] { 0, 0, 0, 0, 0 };    // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_DASH.ToString() + "timemax"] = new float[] { 0, 0, 0, 0, 0 };    // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_DASH.ToString() + "inter"] = new float[] { 0, 0, 0, 0, 0 };      // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_DASH.ToString() + "endwait"] = new float[] { 0, 0, 0, 0, 0 };      // kraken

        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "startani"] = new float[] { 0, 0, 0, 0, 0 };  // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "objcnt"] = new float[] { 0, 0, 0, 0, 0 };    // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "timemin"] = new float[] { 0, 0, 0, 0, 0 };    // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "timemax"] = new float[] { 0, 0, 0, 0, 0 };    // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "inter"] = new float[] { 0, 0, 0, 0, 0 };      // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "endwait"] = new float[] { 0, 0, 0, 0, 0 };      // kraken
        // ATK_FIRE's second group has no 2objcnt or 2endwait key. SetAbility writes neither, and
        // an indexer lookup of either would throw.
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "2startani"] = new float[] { 0, 0, 0, 0, 0 };  // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "2timemin"] = new float[] { 0, 0, 0, 0, 0 };    // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "2timemax"] = new float[] { 0, 0, 0, 0, 0 };    // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE.ToString() + "2inter"] = new float[] { 0, 0, 0, 0, 0 };      // kraken



        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "startani"] = new float[] { 0, 0, 0, 0, 0 };  // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "objcnt"] = new float[] { 0, 0, 0, 0, 0 };    // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "timemin"] = new float[] { 0, 0, 0, 0, 0 };    // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "timemax"] = new float[] { 0, 0, 0, 0, 0 };    // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "inter"] = new float[] { 0, 0, 0, 0, 0 };      // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "endwait"] = new float[] { 0, 0, 0, 0, 0 };      // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "2startani"] = new float[] { 0, 0, 0, 0, 0 };  // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "2objcnt"] = new float[] { 0, 0, 0, 0, 0 };    // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "2timemin"] = new float[] { 0, 0, 0, 0, 0 };    // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "2timemax"] = new float[] { 0, 0, 0, 0, 0 };    // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "2inter"] = new float[] { 0, 0, 0, 0, 0 }; ;     // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "2endwait"] = new float[] { 0, 0, 0, 0, 0 }; ;     // kraken

        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "3timemin"] = new float[] { 0, 0, 0, 0, 0 };    // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "3timemax"] = new float[] { 0, 0, 0, 0, 0 };    // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "3inter"] = new float[] { 0, 0, 0, 0, 0 };      // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_LAND.ToString() + "3endwait"] = new float[] { 0, 0, 0, 0, 0 };      // kraken






        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "startani"] = new float[] { 0, 0, 0, 0, 0 };  // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "timemin"] = new float[] { 0, 0, 0, 0, 0 };    // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "timemax"] = new float[] { 0, 0, 0, 0, 0 };    // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "inter"] = new float[] { 0, 0, 0, 0, 0 };      // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "endwait"] = new float[] { 0, 0, 0, 0, 0 };      // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "2startani"] = new float[] { 0, 0, 0, 0, 0 };  // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "2timemin"] = new float[] { 0, 0, 0, 0, 0 };    // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "2timemax"] = new float[] { 0, 0, 0, 0, 0 };    // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "2inter"] = new float[] { 0, 0, 0, 0, 0 };      // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI.ToString() + "2endwait"] = new float[] { 0, 0, 0, 0, 0 };      // kraken


        abilitys["CLAN" + BossChamp.STATE.ATK_MINI_CURVE.ToString() + "startani"] = new float[] { 0, 0, 0, 0, 0 };  // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI_CURVE.ToString() + "timemin"] = new float[] { 0, 0, 0, 0, 0 };    // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI_CURVE.ToString() + "timemax"] = new float[] { 0, 0, 0, 0, 0 };    // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI_CURVE.ToString() + "inter"] = new float[] { 0, 0, 0, 0, 0 };      // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_MINI_CURVE.ToString() + "endwait"] = new float[] { 0, 0, 0, 0, 0 };      // kraken



        abilitys["CLAN" + BossChamp.STATE.ATK_WIND.ToString() + "startani"] = new float[] { 0, 0, 0, 0, 0 };  // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_WIND.ToString() + "timemin"] = new float[] { 0, 0, 0, 0, 0 };    // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_WIND.ToString() + "timemax"] = new float[] { 0, 0, 0, 0, 0 };    // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_WIND.ToString() + "inter"] = new float[] { 0, 0, 0, 0, 0 };      // kraken
        // inter2 exists only for ATK_WIND.
        abilitys["CLAN" + BossChamp.STATE.ATK_WIND.ToString() + "inter2"] = new float[] { 0, 0, 0, 0, 0 };      // kraken
        abilitys["CLAN" + BossChamp.STATE.ATK_WIND.ToString() + "endwait"] = new float[] { 0, 0, 0, 0, 0 };      // kraken

        #endregion


        #region LEVIATHAN

        // This region adds the ATK_FIRE_CURVE, ATK_LEGVOLT and ATK_MARLIN keys. SetAbility writes
        // them only in slots 1 and 3, and ATK_MARLIN only in slot 1, so their slots 2 and 4 stay
        // zero.
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE_CURVE.ToString() + "startani"] = new float[] { 0, 0, 0, 0, 0 };  // Leviathan
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE_CURVE.ToString() + "timemin"] = new float[] { 0, 0, 0, 0, 0 };    // Leviathan
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE_CURVE.ToString() + "timemax"] = new float[] { 0, 0, 0, 0, 0 };    // Leviathan
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE_CURVE.ToString() + "inter"] = new float[] { 0, 0, 0, 0, 0 };      // Leviathan
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE_CURVE.ToString() + "endwait"] = new float[] { 0, 0, 0, 0, 0 };      // Leviathan
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE_CURVE.ToString() + "2timemin"] = new float[] { 0, 0, 0, 0, 0 };    // Leviathan
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE_CURVE.ToString() + "2timemax"] = new float[] { 0, 0, 0, 0, 0 };    // Leviathan
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE_CURVE.ToString() + "2inter"] = new float[] { 0, 0, 0, 0, 0 };      // Leviathan
        // ATK_FIRE_CURVE's second group has an objcnt key but no startani key, while its first
        // group is the other way round.
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE_CURVE.ToString() + "2objcnt"] = new float[] { 0, 0, 0, 0, 0 };        // Leviathan
        abilitys["CLAN" + BossChamp.STATE.ATK_FIRE_CURVE.ToString() + "2endwait"] = new float[] { 0, 0, 0, 0, 0 };      // Leviathan

        abilitys["CLAN" + BossChamp.STATE.ATK_LEGVOLT.ToString() + "startani"] = new float[] { 0, 0, 0, 0, 0 };       // Leviathan
        abilitys["CLAN" + BossChamp.STATE.ATK_LEGVOLT.ToString() + "objcnt"] = new float[] { 0, 0, 0, 0, 0 };         // Leviathan
        abilitys["CLAN" + BossChamp.STATE.ATK_LEGVOLT.ToString() + "timemin"] = new float[] { 0, 0, 0, 0, 0 };        // Leviathan
        abilitys["CLAN" + BossChamp.STATE.ATK_LEGVOLT.ToString() + "timemax"] = new float[] { 0, 0, 0, 0, 0 };        // Leviathan
        abilitys["CLAN" + BossChamp.STATE.ATK_LEGVOLT.ToString() + "inter"] = new float[] { 0, 0, 0, 0, 0 };          // Leviathan
        abilitys["CLAN" + BossChamp.STATE.ATK_LEGVOLT.ToString() + "endwait"] = new float[] { 0, 0, 0, 0, 0 };      // Leviathan
        abilitys["CLAN" + BossChamp.STATE.ATK_LEGVOLT.ToString() + "2startani"] = new float[] { 0, 0, 0, 0, 0 };       // Leviathan
        abilitys["CLAN" + BossChamp.STATE.ATK_LEGVOLT.ToString() + "2objcnt"] = new float[] { 0, 0, 0, 0, 0 };         // Leviathan
        abilitys["CLAN" + BossChamp.STATE.ATK_LEGVOLT.ToString() + "2timemin"] = new float[] { 0, 0, 0, 0, 0 };        // Leviathan
        abilitys["CLAN" + BossChamp.STATE.ATK_LEGVOLT.ToString() + "2timemax"] = new float[] { 0, 0, 0, 0, 0 };        // Leviathan
        abilitys["CLAN" + BossChamp.STATE.ATK_LEGVOLT.ToString() + "2inter"] = new float[] { 0, 0, 0, 0, 0 };          // Leviathan
        abilitys["CLAN" + BossChamp.STATE.ATK_LEGVOLT.ToString() + "2endwait"] = new float[] { 0, 0, 0, 0, 0 };      // Leviathan

        // Each of these keys must exist before SetAbility runs. It assigns ATK_MARLIN startani,
        // timemin, timemax, inter and endwait in slot 1, so removing any of those keys from this
        // list would make the matching assignment throw.
        abilitys["CLAN" + BossChamp.STATE.ATK_MARLIN.ToString() + "startani"] = new float[] { 0, 0, 0, 0, 0 };      // Leviathan
        abilitys["CLAN" + BossChamp.STATE.ATK_MARLIN.ToString() + "objcnt"] = new float[] { 0, 0, 0, 0, 0 };        // Leviathan
        abilitys["CLAN" + BossChamp.STATE.ATK_MARLIN.ToString() + "timemin"] = new float[] { 0, 0, 0, 0, 0 };        // Leviathan
        abilitys["CLAN" + BossChamp.STATE.ATK_MARLIN.ToString() + "timemax"] = new float[] { 0, 0, 0, 0, 0 };        // Leviathan
        abilitys["CLAN" + BossChamp.STATE.ATK_MARLIN.ToString() + "inter"] = new float[] { 0, 0, 0, 0, 0 };          // Leviathan
        abilitys["CLAN" + BossChamp.STATE.ATK_MARLIN.ToString() + "endwait"] = new float[] { 0, 0, 0, 0, 0 };      // Leviathan


        #endregion
    }
}
