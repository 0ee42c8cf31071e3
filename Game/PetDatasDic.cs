/*
 * Builds the player's owned pet list from the server's pet data and works out each pet's stats.
 * setPetData turns each entry of lormevex.GAME_DATA.petDatas into a PetData. It sets the pet's
 * fixed stats from its code through setPetAbillity, then applies its perks. Last it adds bonuses
 * from the pet's tier row in petLevelsDic, scaled by pet level. The same pass rebuilds
 * PlayerInfo's allClassBonus and keeps the list sorted with myReverserClass. setData and refresh
 * both rerun this pass, and the lookup helpers below read only the list it leaves behind.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

/// <summary>
/// Extends PerkDatasDic; setPetPerk is called here but is not declared in this class, so it is
/// expected to come from the base.
/// </summary>
public class PetDatasDic : PerkDatasDic
{
    /// <summary>
    /// Owned pets as built by the last setPetData call; it is cleared and refilled on every
    /// rebuild, so outside references to its items go stale after a refresh.
    /// </summary>
    public List<PetData> list;
    /// <summary>
    /// Per-tier level scaling, keyed by the tier letter stored in each pet's P_PetEx.tier;
    /// setPetData indexes it directly, so every tier the server sends must have a key here.
    /// </summary>
    public Dictionary<string, PetLevelData> petLevelsDic;

    /// <summary>
    /// The level table is filled here once and never rebuilt, so it is ready before any setPetData
    /// call; the list starts empty until setData or refresh runs.
    /// </summary>
    public PetDatasDic() : base()
    {
        list = new List<PetData>();
        initPetLevel();
    }

    /// <summary>
    /// Each row gives what one pet level adds to a stat of that tier. setPetData multiplies each
    /// row value by the pet's level and adds the result on top of the stats set from the pet's
    /// code.
    /// </summary>
    void initPetLevel()
    {
        petLevelsDic = new Dictionary<string, PetLevelData>();
        // N and X rows set nothing, so pets of those tiers get only what PetLevelData's defaults
        // add per level.
        petLevelsDic["N"] = new PetLevelData() { };
        petLevelsDic["R"] = new PetLevelData() { maxLevel = 1, wingCoinMultiple = 1, moneyBonusPercent = 1 };
        petLevelsDic["S"] = new PetLevelData() { maxLevel = 2, wingCoinMultiple = 1, moneyBonusPercent = 1 };
        petLevelsDic["X"] = new PetLevelData() { }; 
        // From tier L up, level also raises distanceScoreMultiple. For example, L at level 3 adds
        // 0.05 * 3 = 0.15.
        petLevelsDic["L"] = new PetLevelData() { maxLevel = 3, wingCoinMultiple = 1, moneyBonusPercent = 1, distanceScoreMultiple=0.05f };
        petLevelsDic["P"] = new PetLevelData() { maxLevel = 4, wingCoinMultiple = 1, moneyBonusPercent = 1, distanceScoreMultiple = 0.1f };
        petLevelsDic["M"] = new PetLevelData() { maxLevel = 5, wingCoinMultiple = 1, moneyBonusPercent = 1, distanceScoreMultiple = 0.2f };
        // U is the only row that sets adventureScoreMuntiple. A U pet at level 3 whose code gives
        // adventureScoreMutil 2 ends at 2 + 2 * 3 = 8.
        petLevelsDic["U"] = new PetLevelData() { maxLevel = 7, wingCoinMultiple = 1, moneyBonusPercent = 1, distanceScoreMultiple = 0.3f, adventureScoreMuntiple = 2 };
        // T shares stat blocks with U in setPetAbillity but scales differently:
        // distanceScoreMultiple grows by 1 per level, and the adventure score gets only
        // PetLevelData's default.
        petLevelsDic["T"] = new PetLevelData() { maxLevel = 1, wingCoinMultiple = 1, moneyBonusPercent = 1, distanceScoreMultiple = 1 };
    }

    /// <summary>
    /// Public entry point that only rebuilds the pet list; it does the same as refresh.
    /// </summary>
    public  void setData()
    {
       
		setPetData();
       
    }

    // 펫세팅
    public void setPetData()
    {
        // The list is emptied before the null check, so with no server pet data the list ends up
        // empty, not stale.
        list.Clear();
        if (lormevex.GAME_DATA.petDatas == null)
        {
            // On this early return allClassBonus is not reset and keeps its previous total.
            return;
        }
        // The total is rebuilt from zero on each pass, so repeated refreshes do not keep adding to
        // it.
        PlayerInfo.GetInstance().allClassBonus = 0;
        // Holds the pet codes already counted toward allClassBonus. A List is used as a set here,
        // so Contains is a linear scan.
        var classsCodeSet = new List<string>();
        foreach (var id in lormevex.GAME_DATA.petDatas.Keys) {
            // Keys come from the same dictionary being enumerated, so the lookup always succeeds.
            // The dictionary must not change during the loop.
            P_PetEx p_petEx = lormevex.GAME_DATA.petDatas[id];
            PetData pd = new PetData();
            pd.petID = id;
            pd.code = p_petEx.code;
            // The server's tier letter is stored as the pet's type and later picks its row in
            // petLevelsDic.
            pd.type = p_petEx.tier;
            pd.exp = (int)p_petEx.exp;
            pd.perks = p_petEx.perks;

            // If no name text exists for the code, name stays at PetData's default rather than
            // failing.
            if (TextDatas.GetInstance().PET_NAMES.ContainsKey(p_petEx.code))
            {
                pd.name = TextDatas.GetInstance().PET_NAMES[p_petEx.code];
            }
            // setPetAbillity assigns stats with =, not +=, so it must run before the level bonuses
            // below; running it later would wipe them out.
            setPetAbillity(pd);

			// Perks are applied after the fixed stats and before tier scaling, so the level
			// bonuses are added on top of whatever the perks leave.
			setPetPerk(pd);

            // The indexer throws KeyNotFoundException for a tier letter with no row, which aborts
            // the whole rebuild partway through with the list only half filled.
            PetLevelData plv = petLevelsDic[p_petEx.tier];
            // Each stat gains its tier row value times level. For example, PET_L_001 at level 2
            // has wingCoinMultiple 10 + 1 * 2 = 12, moneyBonusPercent 6 + 1 * 2 = 8, and
            // distanceScoreMultiple 0.1 + 0.05 * 2 = 0.2.
            pd.wingCoinMultiple += plv.wingCoinMultiple * pd.level;
            pd.moneyBonusPercent += plv.moneyBonusPercent * pd.level;
            pd.distanceScoreMultiple += plv.distanceScoreMultiple * pd.level;
            // The table field adventureScoreMuntiple feeds the pet field adventureScoreMutil; the
            // two names differ, so keep both in mind when editing.
            pd.adventureScoreMutil += plv.adventureScoreMuntiple * pd.level;

            list.Add(pd);

            // Class bonus is counted once per pet code. If two pets share a code, only the first
            // one seen adds its classBonuss, even if the two values differ.
            if (!classsCodeSet.Contains(pd.code))
            {
                PlayerInfo.GetInstance().allClassBonus += pd.classBonuss;
                classsCodeSet.Add(pd.code);
            }

            
            // The list is re-sorted after every add, so after the loop it is in the order
            // myReverserClass gives. Any code that reads list by index depends on that order.
            IComparer<PetData> rev = new myReverserClass();
            list.Sort(rev);
        }
        
    }

    /// <summary>
    /// Sets a pet's fixed stats from its code. Each case assigns fields outright and leaves every
    /// field it does not mention untouched. A code with no case changes nothing, so that pet keeps
    /// PetData's defaults plus any later perk and level bonuses.
    /// </summary>
    public void setPetAbillity(PetData p)
    {
        // The match is an exact, case-sensitive string match on the full code.
        switch (p.code) { 
            // 일반
            case "PET_N_001":
            p.isSky = true;
            p.wingCoinMultiple = 3;
            break;

            case "PET_N_002":
            p.isSky = true;
            p.wingCoinMultiple = 2;
            p.magnetTime = 0.5f;
            break;
            
            case "PET_N_003":
            p.isSky = true;
            p.wingCoinMultiple = 2;
            p.moneyBonusPercent = 1;
            break;
            
            case "PET_N_004":
            p.isSky = true;
            p.wingCoinMultiple = 3;
            p.boosterTime = 0.3f;
            break;
            
            case "PET_N_005":
            p.isSky = true;
            p.wingCoinMultiple = 3;
            p.moneyBonusPercent = 1;
            break;
            
            case "PET_N_006":
            p.isSky = true;
            p.wingCoinMultiple = 2;
            p.bombTime = 0.5f;
            break;
            
            case "PET_N_007":
            p.isSky = true;
            p.bombTime = 0.5f;
            p.magnetTime = 0.5f;
            break;
            
            case "PET_N_008":
            p.isSky = true;
            p.boosterTime = 0.2f;
            p.moneyBonusPercent = 2;
            break;
            
            case "PET_N_009":
            p.isSky = true;
            p.wingCoinMultiple = 2;
            p.magnetTime = 1;
            break;
            
            case "PET_N_010":
            p.isSky = true;
            p.wingCoinMultiple = 2;
            p.moneyBonusPercent = 1;
            break;
            
            case "PET_N_011":
            p.isSky = true;
            p.wingCoinMultiple = 3;
            p.bombTime = 0.4f;
            break;
            
            case "PET_N_012":
            p.isSky = true;
            p.moneyBonusPercent = 1;
            p.boosterTime = 0.4f;
            break;
            
            case "PET_N_013":
            p.isSky =true;
            p.wingCoinMultiple = 2;
            p.magnetTime = 0.4f;
            break;
            
            case "PET_N_014":
            // From PET_N_014 on, the common pets do not set isSky, so it stays at its prior value.
            p.wingCoinMultiple = 2;
            p.bombTime = 0.3f;
            break;
            
            case "PET_N_015":
            p.wingCoinMultiple = 4;
            p.magnetTime = 0.5f;
            break;
            
            case "PET_N_016":
            p.moneyBonusPercent = 1;
            p.bombTime = 1;
            break;
            
            case "PET_N_017":
            p.wingCoinMultiple =3;
            p.moneyBonusPercent = 1;
            break;
            
            case "PET_N_018":
            p.moneyBonusPercent = 1;
            p.magnetTime = 1;
            break;
            
            case "PET_N_019":
            p.wingCoinMultiple = 3;
            // wingCoinPercent is a separate field from wingCoinMultiple; the few pets that set
            // both get the two values independently.
            p.wingCoinPercent = 5;
            break;
            
            case "PET_N_020":
            p.moneyBonusPercent = 1;
            p.bombTime = 0.5f;
            break;
            
            case "PET_N_021":
            p.wingCoinMultiple = 3;
            p.bombTime = 0.7f;
            break;
            
            case "PET_N_022":
            p.bombTime = 0.5f;
            p.magnetTime = 0.7f;
            break;
            
            case "PET_N_023":
            p.wingCoinMultiple = 3;
            p.moneyBonusPercent = 1;
            break;
            
            case "PET_N_024":
            p.wingCoinMultiple = 4;
            p.moneyBonusPercent = 1;
            break;
            
            case "PET_N_025":
            p.moneyBonusPercent = 1;
            p.bombTime = 1;
            break;
            
            case "PET_N_026":
            p.isSky = true;
            p.wingCoinMultiple = 2;
            p.moneyBonusPercent = 2;
            break;
            
            // 레어
            case "PET_R_001":
            p.isSky = true;
            p.wingCoinMultiple = 3;
            p.bombTime = 0.5f;
            p.magnetTime = 1;
            break;
            
            case "PET_R_002":
            p.isSky = true;
            p.wingCoinMultiple = 3;
            p.bombTime = 0.5f;
            p.boosterTime = 0.5f;
            break;
            
            case "PET_R_003":
            p.isSky = true;
            p.wingCoinMultiple = 3;
            p.magnetTime = 0.5f;
            p.moneyBonusPercent = 3;
            break;
            
            case "PET_R_004":
            p.isSky = true;
            p.wingCoinMultiple = 4;
            p.moneyBonusPercent = 2;
            break;
            
            case "PET_R_005":
            p.isSky = true;
            p.wingCoinMultiple = 3;
            p.magnetTime = 1;
            p.bombTime = 0.5f;
            break;
            
            case "PET_R_006":
            p.wingCoinMultiple = 5;
            p.bombTime = 0.5f;
            break;
            
            case "PET_R_007":
            p.wingCoinMultiple = 5;
            p.magnetTime = 0.5f;
            p.moneyBonusPercent = 1;
            break;
            
            case "PET_R_008":
            p.wingCoinMultiple =4;
            p.moneyBonusPercent = 1;
            break;
            
            case "PET_R_009":
            p.wingCoinMultiple = 3;
            p.magnetTime = 1;
            p.moneyBonusPercent = 2;
            break;
            
            case "PET_R_010":
            p.wingCoinMultiple = 4;
            p.bombTime = 0.5f;
            p.moneyBonusPercent = 1;
            break;
            
            case "PET_R_011":
            p.wingCoinMultiple =3;
            p.magnetTime = 0.5f;
            p.moneyBonusPercent = 3;
            break;
            
            case "PET_R_012":
            p.wingCoinMultiple = 4;
            p.bombTime = 0.5f;
            p.moneyBonusPercent = 1;
            break;
            
            case "PET_R_013":
            p.isSky = true;
            p.wingCoinMultiple = 3;
            p.bombTime = 0.5f;
            p.moneyBonusPercent = 1;
            break;
            
            case "PET_R_014":
            p.wingCoinMultiple = 5;
            p.magnetTime = 0.5f;
            p.moneyBonusPercent = 1;
            break;
            
            case "PET_R_015":
            p.wingCoinMultiple = 5;
            p.bombTime = 0.5f;
            break;

            // 슈퍼레어
            case "PET_S_001":
            p.isSky = true;
            p.wingCoinMultiple = 6;
            p.moneyBonusPercent = 3;
            p.boosterTime = 0.5f;
            break;
            
            case "PET_S_002":
            p.isSky = true;
            p.wingCoinMultiple = 5;
            p.moneyBonusPercent = 7;
            p.wingCoinPercent = 10;
            break;
            
            case "PET_S_003":
            p.wingCoinMultiple = 8;
            p.moneyBonusPercent = 4;
            break;
            
            case "PET_S_004":
            p.wingCoinMultiple = 7;
            p.moneyBonusPercent = 4;
            p.bombTime = 1;
            break;
            
            case "PET_S_005":
            p.wingCoinMultiple = 6;
            p.moneyBonusPercent = 5;
            p.magnetTime = 1;
            break;
            
            case "PET_S_006":
            p.isSky = true;
            p.wingCoinMultiple = 6;
            p.moneyBonusPercent = 5;
            p.bombTime = 1;
            break;
            
            case "PET_S_007":
            p.wingCoinMultiple = 7;
		    p.moneyBonusPercent = 6;
            p.bridgeTime = 1;
            break;
            
            case "PET_S_008":
            p.isSky = true;
            p.wingCoinMultiple = 6;
            p.moneyBonusPercent = 5;
            p.bombTime = 1;
            break;
            
            case "PET_S_009":
            p.wingCoinMultiple = 7;
            p.moneyBonusPercent = 5;
            p.magnetTime = 1;
            break;
            
            case "PET_S_010":
            p.isSky = true;
            p.wingCoinMultiple = 6;
            p.moneyBonusPercent = 3;
            p.boosterTime = 1;
            break;
            
            // 레전드레어
            case "PET_L_001":
            p.isSky = true;
            p.wingCoinMultiple = 10;
		    p.moneyBonusPercent = 6;
            p.distanceScoreMultiple = 0.1f;
            // reviveFromLeftFallNum and, further down, reviveFromDownFallNum are set by one pet
            // each here; they are distinct from the general reviveNum.
            p.reviveFromLeftFallNum = 1;
            break;
            
            case "PET_L_002":
            p.isSky = true;
            p.wingCoinMultiple = 10;
		    p.moneyBonusPercent = 8;
            p.distanceScoreMultiple = 0.1f;
            p.bombTime =1.2f;
            break;
            
            case "PET_L_003":
            p.isSky =true;
            p.wingCoinMultiple = 10;
		    p.moneyBonusPercent = 7;
            p.distanceScoreMultiple = 0.1f;
            p.feverMagnetPercent = 50;
            break;
            
            case "PET_L_004":
            p.wingCoinMultiple = 11;
		    p.moneyBonusPercent = 6;
            p.distanceScoreMultiple = 0.1f;
            p.bombTime =10f;
            break;
            
            case "PET_L_005":
            p.wingCoinMultiple = 11;
		    p.moneyBonusPercent = 8;
            p.distanceScoreMultiple = 0.1f;
            p.magnetTime =1.2f;
            break;
            
            case "PET_L_006":
            p.wingCoinMultiple = 12;
		    p.moneyBonusPercent = 7;
            p.distanceScoreMultiple = 0.1f;
            p.bridgeTime =1.5f;
            break;
            
            case "PET_L_007":
            p.isSky = true;
            p.wingCoinMultiple = 9;
		    p.moneyBonusPercent = 9;
            p.distanceScoreMultiple = 0.1f;
            p.magnetTime =1.5f;
            break;
            
            case "PET_L_009":
            p.isSky = true;
            p.wingCoinMultiple = 9;
		    p.moneyBonusPercent = 8;
            p.distanceScoreMultiple = 0.1f;
            p.reviveFromDownFallNum = 1;
            break;
            
            case "PET_L_011":
            p.wingCoinMultiple = 10;
	        p.moneyBonusPercent = 5;
            p.distanceScoreMultiple = 0.1f;
            p.boosterTime =2;
            break;
            
            case "PET_L_012":
            p.isSky = true;
            p.wingCoinMultiple = 10;
		    p.moneyBonusPercent = 6;
            p.distanceScoreMultiple = 0.1f;
            p.bombTime =5;
            // isMotionAni is set only for this code, so every other pet keeps the field's default.
            p.isMotionAni =true;
            break;
            
            case "PET_L_013":
            p.wingCoinMultiple = 9;
		    p.moneyBonusPercent = 5;
            p.distanceScoreMultiple = 0.1f;
            p.wingCoinPercent = 10;
            p.goldMonsterPercentMultiple =2;
            break;
            
            case "PET_L_014":
            p.isSky = true;
            p.wingCoinMultiple = 10;
		    p.moneyBonusPercent = 6;
            p.distanceScoreMultiple = 0.1f;
            p.addShieldNum = 1;
            break;
            
            // 슈퍼레전드레어
            case "PET_P_001":
            p.isSky = true;
            p.wingCoinMultiple = 12;
            p.moneyBonusPercent = 10;
            p.distanceScoreMultiple = 0.5f;
            // reviveNum 1 is the usual value across the pets that set it in this switch.
            p.reviveNum = 1;
            break;
            
            case "PET_P_002":
            p.isSky = true;
            p.wingCoinMultiple = 13;
            p.moneyBonusPercent = 11;
            p.distanceScoreMultiple = 0.5f;
            p.feverMagnetPercent = 75;
            p.superFeverPercentMultiple = 2;
            break;
            
            case "PET_P_003":
            p.isSky = true;
            p.wingCoinMultiple = 13;
            p.moneyBonusPercent = 10;
            p.distanceScoreMultiple = 0.5f;
            p.addShieldNum = 1;
            break;
            
            case "PET_P_004":
            p.wingCoinMultiple = 14;
            p.moneyBonusPercent = 11;
            p.distanceScoreMultiple = 0.5f;
            p.bombTime = 15;
            p.bombItemPercentMultiple = 2;
            break;
            
            case "PET_P_005":
            p.wingCoinMultiple = 14;
            p.moneyBonusPercent = 10;
            p.distanceScoreMultiple =0.5f;
            p.boosterTime = 3;
            p.boosterItemPercentMultiple = 2;
            break;
            
            case "PET_P_006":
            p.wingCoinMultiple =15;
            p.moneyBonusPercent =10;
            p.distanceScoreMultiple = 0.5f;
            p.wingCoinPercent =10;
            p.goldMonsterPercentMultiple = 3;
            break;
            
            case "PET_P_007":
            p.isSky = true;
            p.wingCoinMultiple = 14;
            p.moneyBonusPercent =10;
            p.distanceScoreMultiple = 0.5f;
            // The WhenRelay fields are kept separate from addShieldNum and bombTime, so a pet can
            // give different shields and bomb time in that situation.
            p.shieldNumWhenRelay =1;
            p.bombTimeWhenRelay = 15;
            break;
            
            case "PET_P_008":
            p.wingCoinMultiple = 15;
            p.moneyBonusPercent = 10;
            p.distanceScoreMultiple = 0.5f;
            p.boosterTime = 2;
            p.bombTime = 10;
            break;
            
            // 전용펫
            case "PET_X_001":
            p.wingCoinMultiple = 7;
            p.moneyBonusPercent = 4;
            p.boosterTime = 0.5f;
            break;

            case "PET_X_002":
            p.wingCoinMultiple = 8;
            p.moneyBonusPercent = 3;
            p.wingCoinPercent = 10;
            break;
            
            case "PET_X_003":
            p.wingCoinMultiple = 7;
            p.wingCoinPercent = 10;
            p.bombTime = 1;
            break;
            
            case "PET_X_004":
            p.isSky = true;
            p.wingCoinMultiple = 10;
            p.wingCoinPercent = 5;
            p.magicFeverPercent = 100;
            break;
            
            case "PET_X_005":
            p.wingCoinMultiple = 30;
            p.distanceScoreMultiple = 2;
            p.reviveNum =1;
            // classBonuss is set here only by the X_005 to X_010 codes. setPetData sums it into
            // PlayerInfo.allClassBonus once per distinct code.
            p.classBonuss = 3;
            break;

            case "PET_X_006":
            p.isSky = true;
            p.wingCoinMultiple = 20;
            p.distanceScoreMultiple = 1;
            p.reviveNum = 1;
            p.classBonuss = 2;
            break;

            case "PET_X_007":
            p.isSky = true;
            p.wingCoinMultiple = 20;
            p.distanceScoreMultiple = 1;
            p.classBonuss = 2;
            p.reviveNum = 1;
            break;

            // 월드펫
            case "PET_M_001":
            p.wingCoinMultiple = 18;
            p.moneyBonusPercent = 14;
            p.distanceScoreMultiple = 1;
            p.boosterTime = 3.5f;
            p.boosterItemPercentMultiple = 2;
            break;

            case "PET_M_002":
            p.wingCoinMultiple = 19;
            p.moneyBonusPercent = 13;
            p.distanceScoreMultiple = 1;
            p.wingCoinPercent = 10 ;
            p.goldMonsterPercentMultiple = 4;
            break;

            case "PET_M_003":
            p.wingCoinMultiple = 20;
            p.moneyBonusPercent = 15;
            p.distanceScoreMultiple = 1;
            p.boosterTime = 3.5f;
            p.bombTime = 12;
            break;

            case "PET_M_004":
            p.wingCoinMultiple = 21;
            p.moneyBonusPercent = 15;
            p.distanceScoreMultiple = 1;
            p.bombTime = 17;
            p.bombItemPercentMultiple = 2;
            break;

            case "PET_M_005":
            p.isSky = true;
            p.wingCoinMultiple = 16;
            p.moneyBonusPercent = 13;
            p.distanceScoreMultiple = 1;
            p.feverMagnetPercent = 90;
            p.superFeverPercentMultiple = 4;
            break;

            case "PET_M_006":
            p.isSky = true;
            p.wingCoinMultiple = 17;
            p.moneyBonusPercent = 12;
            p.distanceScoreMultiple = 1;
            p.shieldNumWhenRelay = 2;
            p.bombTimeWhenRelay = 20;
            break;

            case "PET_M_007":
            p.isSky = true;
            p.wingCoinMultiple = 18;
            p.moneyBonusPercent = 12;
            p.distanceScoreMultiple = 1;
            p.addShieldNum = 1;
            break;

            case "PET_M_008":
            p.isSky = true;
            p.wingCoinMultiple = 19;
            p.moneyBonusPercent = 15;
            p.distanceScoreMultiple = 1;
            p.reviveNum = 1;
            break;

            case "PET_M_009":
            p.isSky = true;
            p.wingCoinMultiple = 20;
            p.moneyBonusPercent = 15;
            p.distanceScoreMultiple = 1;
            p.superFeverPercentMultiple = 4;
            p.feverMagnetPercent = 90;
            p.feverBonus = 10;
            break;

            case "PET_M_010":
            p.wingCoinMultiple = 20;
            p.moneyBonusPercent = 15;
            p.distanceScoreMultiple = 1;
            p.starBonusMultiple = 10;
            p.feverBonus = 10;
            break;

            case "PET_M_011":
            p.isSky = true;
            p.wingCoinMultiple = 20;
            p.moneyBonusPercent = 15;
            p.distanceScoreMultiple = 1;
            p.skullBonus = 50;
            p.reviveNum = 1;
            break;

            case "PET_M_012":
            // This code only sets isSky, and PET_M_013 below sets nothing. Their stats come from
            // defaults, perks and the tier row alone.
            p.isSky = true;
            break;

            case "PET_M_013":
            break;

            case "PET_M_014":
            p.wingCoinMultiple = 22;
            p.moneyBonusPercent = 10;
            p.distanceScoreMultiple = 2;
            p.boosterTime = 3;
            p.bombTime = 12;
            // distancePanelBonus is set only by PET_M_014 and PET_T_008/PET_U_008, both to 15000.
            p.distancePanelBonus = 15000;
            break;

            // 신규등급 
            case "PET_T_001":
            case "PET_U_001":
            // Each T and U code pair shares one label group, so both codes get the same fixed
            // stats and differ only through their tier rows in petLevelsDic.
            p.isSky = true;
            p.wingCoinMultiple = 29;
            p.moneyBonusPercent = 17;
            // 1f * 2.8f is just 2.8 as a float; the other 1f * x forms in this group read the same
            // way.
            p.distanceScoreMultiple = 1f*2.8f;
            p.shieldNumWhenRelay=3;
            p.bombTimeWhenRelay = 22;
            // adventureScoreMutilDay takes values 0 to 7 across this group, with 7 used twice;
            // this switch only stores it.
            p.adventureScoreMutilDay = 0;
            p.adventureScoreMutil = 2;
            break;

            case "PET_T_002":
            case "PET_U_002":
            p.isSky = true;
            p.wingCoinMultiple = 32;
            p.moneyBonusPercent = 17;
            p.distanceScoreMultiple = 1f*3.2f;
            p.goldMonsterPercentMultiple = 2;
            p.bombTime = 3;
            p.adventureScoreMutilDay = 1;
            p.adventureScoreMutil = 2;
            break;

            case "PET_T_003":
            case "PET_U_003":
            p.isSky = true;
            p.wingCoinMultiple = 30;
            p.moneyBonusPercent = 17;
            p.distanceScoreMultiple = 1f*2.8f;
            p.adventureScoreMutilDay = 2;
            p.adventureScoreMutil = 2;
            // This pet and PET_T_010/PET_U_010 are the only ones that set the combined defance
            // flag together with the three perk_defance fields, all to 1.
            p.defanceFireBallTornadoBigstone = 1;
            p.perk_defanceFireBall = 1;
            p.perk_defanceTornadoCount = 1;
            p.perk_defanceBigstoneCount = 1;
            break;

            case "PET_T_004":
            case "PET_U_004":
            p.isSky = true;
            p.wingCoinMultiple = 28;
            p.moneyBonusPercent = 20;
            p.distanceScoreMultiple = 1f*2.8f;
            p.reviveNum = 1;
            p.adventureScoreMutilDay = 3;
            p.adventureScoreMutil = 2;
            break;

            case "PET_T_005":
            case "PET_U_005":
            p.isSky = true;
            p.wingCoinMultiple = 27;
            p.moneyBonusPercent = 17;
            p.distanceScoreMultiple = 1f*2.9f;
            p.boosterTime = 0.2f;
            p.adventureScoreMutilDay = 4;
            p.adventureScoreMutil = 2;
            break;

            case "PET_T_006":
            case "PET_U_006":
            p.isSky = true;
            p.wingCoinMultiple = 28;
            p.moneyBonusPercent = 20;
            p.distanceScoreMultiple = 1f*2.9f;
            p.feverMagnetPercent = 95;
            p.superFeverPercentMultiple = 5;
            p.feverBonus = 15;
            p.adventureScoreMutilDay = 5;
            p.adventureScoreMutil = 2;
            break;

            case "PET_T_007":
            case "PET_U_007":
            p.isSky = true;
            p.wingCoinMultiple = 27;
            p.moneyBonusPercent = 17;
            p.distanceScoreMultiple = 1f*2.8f;
            p.rainbowStarAndLegendStarScore = 5;
            p.adventureScoreMutilDay = 6;
            p.adventureScoreMutil = 2;
            break;

            case "PET_T_008":
            case "PET_U_008":
            p.wingCoinMultiple = 25;
            p.moneyBonusPercent = 17;
            p.distanceScoreMultiple = 1f*2.8f;
            p.adventureScoreMutilDay = 0;
            p.adventureScoreMutil = 2;
            p.boosterTime = 3.2f;
            p.bombTime = 12.5f;
            p.distancePanelBonus = 15000;
            break;

            case "PET_T_009":
            case "PET_U_009":
            p.wingCoinMultiple = 27;
            p.moneyBonusPercent = 17;
            p.distanceScoreMultiple = 1f*3.2f;
            p.adventureScoreMutilDay = 1;
            p.adventureScoreMutil = 2;
            p.goldMonsterPercentMultiple = 5;
            p.bombTime = 18;
            p.bombItemPercentMultiple = 3;
            break;

            case "PET_T_010":
            case "PET_U_010":
            p.wingCoinMultiple = 30;
            p.moneyBonusPercent = 20;
            p.distanceScoreMultiple = 1f*2.8f;
            p.adventureScoreMutilDay = 2;
            p.adventureScoreMutil = 2;
            p.defanceFireBallTornadoBigstone = 1;
            p.perk_defanceFireBall =1;
            p.perk_defanceTornadoCount =1;
            p.perk_defanceBigstoneCount =1;
            break;

            case "PET_T_011":
            case "PET_U_011":
            p.wingCoinMultiple = 25;
            p.moneyBonusPercent = 20;
            p.distanceScoreMultiple = 1f*2.8f;
            p.adventureScoreMutilDay = 3;
            p.adventureScoreMutil = 2;
            p.wingCoinPercent = 15;
            p.starBonusMultiple = 6;
            break;

            case "PET_T_012":
            case "PET_U_012":
            p.wingCoinMultiple = 25;
            p.moneyBonusPercent = 17;
            p.distanceScoreMultiple = 1f*2.9f;
            p.adventureScoreMutilDay = 4;
            p.adventureScoreMutil = 2;
            p.boosterTime = 4;
            p.boosterItemPercentMultiple = 2;
            break;

            case "PET_T_013":
            case "PET_U_013":
            p.wingCoinMultiple = 26;
            p.moneyBonusPercent = 17;
            p.distanceScoreMultiple = 1f*2.9f;
            p.adventureScoreMutilDay = 5;
            p.adventureScoreMutil = 2;
            p.starBonusMultiple = 12;
            p.feverBonus =15;
            break;

            case "PET_T_014":
            case "PET_U_014":
            p.wingCoinMultiple = 28;
            p.moneyBonusPercent = 20;
            p.distanceScoreMultiple = 1f*2.8f;
            p.adventureScoreMutilDay = 6;
            p.adventureScoreMutil = 2;
            p.rainbowStarAndLegendStarScore =5;
            break;

            case "PET_T_015":
            case "PET_U_015":
            p.wingCoinMultiple = 23;
            p.distanceScoreMultiple = 1f*2.4f;
            p.adventureScoreMutilDay = 7;
            p.adventureScoreMutil = 2;
            // itemBigTime and itemBigCoinTime are each set only by one T/U code pair in this
            // switch.
            p.itemBigTime = 7;
            break;

            case "PET_T_016":
            case "PET_U_016":
            p.isSky = true;
            p.wingCoinMultiple = 25;
            p.distanceScoreMultiple = 1f*2.4f;
            p.adventureScoreMutilDay = 7;
            p.adventureScoreMutil = 2;
            p.itemBigCoinTime = 4;
            // reviveNumWhenRelay is set only here and is separate from reviveNum and the WhenRelay
            // shield and bomb fields.
            p.reviveNumWhenRelay = 1;
            break;

            // 전용펫 
            
            case "PET_X_008":
            // These later X codes repeat the pattern of X_005 to X_007: X_008 and X_010 give
            // classBonuss 2, and X_009 gives classBonuss 3.
            p.isSky = true;
            p.wingCoinMultiple = 20;
            p.distanceScoreMultiple = 1;
            p.classBonuss = 2;
            p.reviveNum = 1;
            break;
            
            case "PET_X_009":
            p.wingCoinMultiple = 30;
            p.distanceScoreMultiple = 2;
            p.classBonuss = 3;
            p.reviveNum = 1;
            break;
            
            case "PET_X_010":
            p.isSky = true;
            p.wingCoinMultiple = 20;
            p.distanceScoreMultiple = 1;
            p.classBonuss = 2;
            p.reviveNum = 1;
            break;

        }
        
    }

    /// <summary>
    /// Recomputes the list and allClassBonus from the current server data; it is the same as
    /// setData.
    /// </summary>
    public void refresh()
    {
        setPetData();
    }

    public void saveLocalDatas()
    {
    }

    /// <summary>
    /// Returns true if petId appears in ShopDatas' petList, using a linear scan with ordinal string
    /// equality; an empty shop list gives false.
    /// </summary>
    public bool IsPetServiced(string petId)
    {
        for(int ind=0; ind<ShopDatas.GetInstance().petList.Count; ind++)
        {
            if (ShopDatas.GetInstance().petList[ind] == petId)
                return true;
        }
        return false;
    }
    
    /// <summary>
    /// Matches on petID alone and returns the first matching PetData from the list, or null if none
    /// matches. The object returned is the live one held in list.
    /// </summary>
    public PetData GetPetData(string petID, int level)
    {
        foreach (PetData pd in list)
        {
            if (petID == pd.petID)
            {
                return pd;
            }
        }
        return null;
    }

    /// <summary>
    /// Counts owned pets whose computed level equals nLevel exactly. With an empty list the result
    /// is 0.
    /// </summary>
    public int GetHaveFairyCount(int nLevel)
    {
        int nNumCount = 0;

        // list is public and can be reassigned, so a null value is treated as having no pets.
        if (list == null) return 0;

        foreach(PetData pd in list)
        {
            if(pd.level == nLevel) 
            {
                nNumCount ++;
            }
        }
        return nNumCount;
    }

}
