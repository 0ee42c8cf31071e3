/*
 * Holds the perk bonuses for a run as Xint and Xfloat fields, plus four perk name slots. The
 * constructor sets every bonus to 0 again, after the field initializers have already set it. Both
 * types accept a plain 0 by implicit conversion.
 */
using UnityEngine;



public class PerkData
{
	public PerkData ()
	{
		// The four slots start out null until something assigns them.
		perks = new string[4];

		perk_starBonusMultiple = 0;
		perk_monsterkillDoubleBonus = 0;
		perk_wingCoinMultiple = 0;
		perk_distanceScoreMultiple = 0;
		perk_timeBigStarDuringUseItem2 = 0;
		
		perk_ClassJumpBonus = 0;
		perk_ClassFlyBonus = 0;
		perk_ClassReviveBonus = 0;
		perk_ClassShiledBonus = 0;
		
		perk_defanceFireBall = 0;
		perk_defanceCloud = 0;
		perk_defanceIceVolt = 0;
		perk_defanceTornadoCount = 0;
		perk_defanceMonsterCount = 0;
		perk_defanceBigstoneCount = 0;
		
		perk_startDashDistance = 0;
		perk_lastSpurt = 0;
		perk_bonusSpring = 0;
		perk_wingCoinPercent = 0;
		perk_boosterItemPercentMultiple = 0;
		perk_bombItemPercentMultiple = 0;
		perk_shieldNumWhenRelay = 0;
		perk_reviveNumWhenRelay = 0;

		perk_superFeverPercentPlus = 0;
		perk_feverMagnetPercent = 0;
		perk_goldenMonsterPercentPlus = 0;
		perk_boosterTime = 0;
		perk_bombTime = 0;
		perk_distancePanelBonus = 0;
		perk_bonusClassS = 0;
		perk_ringMulti = 0;

		// perk_hurdle is the last field reset here. Each field declared below also has a matching
		// line in this constructor.
		perk_hurdle = 0;
	}

	public string[] perks;

	public Xfloat perk_starBonusMultiple = 0;
	public Xfloat perk_monsterkillDoubleBonus = 0;
	public Xfloat perk_wingCoinMultiple = 0;
	public Xfloat perk_distanceScoreMultiple = 0;
	public Xfloat perk_timeBigStarDuringUseItem2 = 0;
	
	public Xfloat perk_ClassJumpBonus = 0;
	public Xfloat perk_ClassFlyBonus = 0;
	public Xfloat perk_ClassReviveBonus = 0;
	public Xfloat perk_ClassShiledBonus = 0;
	
	/// <summary>
	/// The defense counts are Xint, while the multiples and times above are Xfloat.
	/// </summary>
	public  Xint perk_defanceFireBall = 0;
	public  Xint perk_defanceCloud = 0;
	public  Xint perk_defanceIceVolt = 0;
	public  Xint perk_defanceTornadoCount = 0;
	public  Xint perk_defanceMonsterCount = 0;
	public  Xint perk_defanceBigstoneCount = 0;
	
	
	public Xint perk_startDashDistance= 0;
	public Xfloat perk_lastSpurt= 0;
	public  Xint perk_bonusSpring= 0;
	public Xfloat perk_wingCoinPercent= 0;
	public Xfloat perk_boosterItemPercentMultiple= 0;
	public Xfloat perk_bombItemPercentMultiple= 0;
	public  Xint perk_shieldNumWhenRelay= 0;
	public  Xint perk_reviveNumWhenRelay= 0;

	public  Xint perk_superFeverPercentPlus= 0;
	public Xfloat perk_feverMagnetPercent= 0;
	public  Xint perk_goldenMonsterPercentPlus= 0;

	public Xfloat perk_boosterTime= 0;
	public Xfloat perk_bombTime= 0;

	public  Xint perk_distancePanelBonus= 0;
	public Xfloat perk_bonusClassS= 0;
	public  Xint perk_ringMulti= 0;
	public  Xint perk_hurdle= 0;
}
