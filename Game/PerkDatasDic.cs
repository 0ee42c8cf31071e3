/*
 * Holds the table of pet perk codes ("E01" to "E30"), each with a display template, three numeric
 * values for grades C, B and A, and a range label. A perk is referred to by a string such as
 * "E04-B": the part before the dash picks the code and the grade letter after it picks the value.
 * getPerkText turns such a string into display text for the UI. setPetPerk reads every perk string
 * on a PerkData and adds the matching value into that object's perk fields. Both methods depend on
 * the dictionaries filled once by the constructor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PerkDatasDic
{
	public PerkDatasDic()
	{
		// The position of a letter in this list is the index into every perkLevel array, so "C"
		// reads element 0 and "A" reads element 2.
		this.perkLevels = new List<string>
		{
			"C",
			"B",
			"A"
		};
		// Labels indexed the same way as perkLevels, shown in place of a number for the
		// probability perks whose text has no {0} placeholder.
		this.perkETC = new string[]
		{
			"보통",
			"높음",
			"매우높음"
		};
		this.initPerkText();
	}

	/// <summary>
	/// Fills three dictionaries that share the same code keys. Each level array has three entries,
	/// one per grade in perkLevels. A new perk needs a template, a level array and a range label
	/// here, plus a case in setPetPerk if it should change PerkData.
	/// </summary>
	private void initPerkText()
	{
		this.perkText = new Dictionary<string, string>();
		this.perkLevel = new Dictionary<string, float[]>();
		this.perkRangeText = new Dictionary<string, string>();
		this.perkText[string.Empty] = string.Empty;
		this.perkText["E01"] = "별 보너스 {0}배 증가";
		// Grade C, B, A values in that order. For "E01-B" the text shows 3 and setPetPerk adds 3
		// to the star bonus multiple.
		this.perkLevel["E01"] = new float[]
		{
			2f,
			3f,
			4f
		};
		this.perkRangeText["E01"] = "[2-4배]";
		this.perkText["E02"] = "몬스터, 방해물 점수 {0}배 증가";
		this.perkLevel["E02"] = new float[]
		{
			2f,
			3f,
			4f
		};
		this.perkRangeText["E02"] = "[2-4배]";
		this.perkText["E03"] = "이 소환수가 먹는 날개별 점수 {0}배 증가";
		this.perkLevel["E03"] = new float[]
		{
			2f,
			3f,
			5f
		};
		this.perkRangeText["E03"] = "[2-5배]";
		this.perkText["E04"] = "거리점수 미터 당 {0}점 증가";
		this.perkLevel["E04"] = new float[]
		{
			30f,
			50f,
			100f
		};
		this.perkRangeText["E04"] = "[30-100점]";
		this.perkText["E05"] = "아이템효과 시 {0}초간 큰 별";
		this.perkLevel["E05"] = new float[]
		{
			2f,
			3f,
			4f
		};
		this.perkRangeText["E05"] = "[2-4초]";
		this.perkText["E06"] = "3단 점프 펫을 타면 동행 보너스 {0}% 증가";
		this.perkLevel["E06"] = new float[]
		{
			5f,
			7f,
			15f
		};
		this.perkRangeText["E06"] = "[5-15%]";
		this.perkText["E07"] = "활강 가능 펫을 타면 동행 보너스 {0}% 증가";
		this.perkLevel["E07"] = new float[]
		{
			5f,
			7f,
			15f
		};
		this.perkRangeText["E07"] = "[5-15%]";
		this.perkText["E08"] = "부활 가능 펫을 타면 동행 보너스 {0}% 증가";
		this.perkLevel["E08"] = new float[]
		{
			5f,
			7f,
			15f
		};
		this.perkRangeText["E08"] = "[5-15%]";
		this.perkText["E09"] = "보호막을 가진 펫을 타면 클래스 보너스 {0}% 증가";
		this.perkLevel["E09"] = new float[]
		{
			5f,
			7f,
			15f
		};
		this.perkRangeText["E09"] = "[5-15%]";
		this.perkText["E10"] = "파이어볼 {0}회 방어";
		this.perkLevel["E10"] = new float[]
		{
			1f,
			2f,
			3f
		};
		this.perkRangeText["E10"] = "[1-3회]";
		this.perkText["E11"] = "독구름 {0}회 방어";
		this.perkLevel["E11"] = new float[]
		{
			1f,
			2f,
			3f
		};
		this.perkRangeText["E11"] = "[1-3회]";
		this.perkText["E12"] = "얼음가시 {0}회 방어";
		this.perkLevel["E12"] = new float[]
		{
			1f,
			2f,
			3f
		};
		this.perkRangeText["E12"] = "[1-3회]";
		this.perkText["E13"] = "회오리 {0}회 방어";
		this.perkLevel["E13"] = new float[]
		{
			1f,
			2f,
			3f
		};
		this.perkRangeText["E13"] = "[1-3회]";
		this.perkText["E14"] = "몬스터 {0}회 방어";
		this.perkLevel["E14"] = new float[]
		{
			1f,
			2f,
			3f
		};
		this.perkRangeText["E14"] = "[1-3회]";
		this.perkText["E15"] = "추가 스타트 대쉬 {0}m";
		this.perkLevel["E15"] = new float[]
		{
			100f,
			150f,
			200f
		};
		this.perkRangeText["E15"] = "[100-200m]";
		this.perkText["E16"] = "추가 라스트 스퍼트 {0}초";
		this.perkLevel["E16"] = new float[]
		{
			2f,
			3f,
			5f
		};
		this.perkRangeText["E16"] = "[2-5초]";
		this.perkText["E17"] = "스프링 점수 밟을 때 {0}점 추가";
		this.perkLevel["E17"] = new float[]
		{
			10000f,
			20000f,
			30000f
		};
		this.perkRangeText["E17"] = "[10000-30000점]";
		// This template has no {0}, so getPerkText shows a perkETC label instead. The values 50,
		// 100 and 150 are used only by setPetPerk, which divides them by 100.
		this.perkText["E18"] = "무적거인 아이템 생성 확률 증가";
		this.perkLevel["E18"] = new float[]
		{
			50f,
			100f,
			150f
		};
		this.perkRangeText["E18"] = "[보통-매우높음]";
		this.perkText["E19"] = "하늘비행 아이템 생성 확률 증가";
		this.perkLevel["E19"] = new float[]
		{
			50f,
			100f,
			150f
		};
		this.perkRangeText["E19"] = "[보통-매우높음]";
		// All three grades give the same value, so the grade letter changes nothing for this code.
		this.perkText["E20"] = "릴레이 시 방어막 {0}개 생성";
		this.perkLevel["E20"] = new float[]
		{
			1f,
			1f,
			1f
		};
		this.perkRangeText["E20"] = "[1개]";
		this.perkText["E21"] = "릴레이 시 부활 {0}개 생성";
		this.perkLevel["E21"] = new float[]
		{
			1f,
			1f,
			1f
		};
		this.perkRangeText["E21"] = "[1개]";
		this.perkText["E22"] = "S급 이상 캐릭터와 동행시 동행 보너스 {0}% 증가";
		this.perkLevel["E22"] = new float[]
		{
			5f,
			7f,
			15f
		};
		this.perkRangeText["E22"] = "[5-15%]";
		this.perkText["E23"] = "슈퍼피버 발생 확률 증가";
		this.perkLevel["E23"] = new float[]
		{
			20f,
			30f,
			50f
		};
		this.perkRangeText["E23"] = "[보통-매우높음]";
		this.perkText["E24"] = "피버시 자석 확률 증가";
		this.perkLevel["E24"] = new float[]
		{
			10f,
			20f,
			30f
		};
		this.perkRangeText["E24"] = "[보통-매우높음]";
		this.perkText["E25"] = "황금 몬스터 생성 확률 증가";
		this.perkLevel["E25"] = new float[]
		{
			10f,
			20f,
			30f
		};
		this.perkRangeText["E25"] = "[보통-매우높음]";
		this.perkText["E26"] = "하늘비행 시간 {0}초 증가";
		this.perkLevel["E26"] = new float[]
		{
			0.2f,
			0.3f,
			0.5f
		};
		this.perkRangeText["E26"] = "[0.2-0.5초]";
		this.perkText["E27"] = "무적거인 시간 {0}초 증가";
		this.perkLevel["E27"] = new float[]
		{
			1f,
			2f,
			3f
		};
		this.perkRangeText["E27"] = "[1-3초]";
		this.perkText["E28"] = "거리 간판 점수 {0}점 증가";
		this.perkLevel["E28"] = new float[]
		{
			2500f,
			5000f,
			10000f
		};
		this.perkRangeText["E28"] = "[2500-10000점]";
		this.perkText["E29"] = "링 점수 {0}배 증가";
		this.perkLevel["E29"] = new float[]
		{
			3f,
			7f,
			12f
		};
		this.perkRangeText["E29"] = "[3-12배]";
		this.perkText["E30"] = "방해물 방어 {0}회";
		this.perkLevel["E30"] = new float[]
		{
			1f,
			2f,
			3f
		};
		this.perkRangeText["E30"] = "[1-3회]";
	}

	/// <summary>
	/// Builds display text for one perk string of the form code-grade. An empty string gives a
	/// fixed prompt text, and an unknown code gives a fixed "not available" text. With range true,
	/// the range label is appended after the marker string "[058349]".
	/// </summary>
	public virtual string getPerkText(string index, bool range = false)
	{
		string result = string.Empty;
		if (index == string.Empty)
		{
			result = "이곳을 누르면 마법 능력치가 부여됩니다.";
		}
		else
		{
			// The input must contain a '-'. Otherwise parts has a single element and reading
			// parts[1] goes out of range.
			string[] parts = index.Split(new char[]
			{
				'-'
			});
			// An unknown or missing grade letter falls back to index 0, the C value. For example,
			// "E10-Z" is read as "E10-C".
			int levelIndex = this.perkLevels.IndexOf(parts[1]);
			if (levelIndex < 0)
			{
				levelIndex = 0;
			}
			if (!this.perkText.ContainsKey(parts[0]))
			{
				result = "지금은 없는 마법 옵션입니다";
			}
			else if (parts[0] == "E18" || parts[0] == "E19" || parts[0] == "E23" || parts[0] == "E24" || parts[0] == "E25")
			{
				// These five codes show a word label instead of a number. For example, "E23-B"
				// gives the template followed by " (" + perkETC[1] + ")".
				result = this.perkText[parts[0]] + " (" + this.perkETC[levelIndex] + ")";
			}
			else
			{
				// For example, "E04-B" gives levelIndex 1, so the value 50 is put into the {0}
				// slot of the E04 template.
				result = string.Format(this.perkText[parts[0]], this.perkLevel[parts[0]][levelIndex]);
			}
			// The range label is added even when the code is one of the label-only perks. It is
			// only added when the code has an entry in perkRangeText.
			if (range && this.perkRangeText.ContainsKey(parts[0]))
			{
				result = result + "[058349]" + this.perkRangeText[parts[0]];
			}
		}
		return result;
	}

	/// <summary>
	/// Applies every perk listed in p.perks to p's perk fields. Most cases add to the current
	/// value, so the same code listed twice counts twice. The method never resets those fields, so
	/// calling it again on the same object adds the values again.
	/// </summary>
	public void setPetPerk(PerkData p)
	{
		foreach (string perk in p.perks)
		{
			// Empty entries are skipped. This matches getPerkText, which treats an empty string as
			// having no perk.
			if (perk == string.Empty)
			{
				continue;
			}
			string[] parts = perk.Split(new char[]
			{
				'-'
			});
			// The grade is resolved the same way as in getPerkText: an unrecognised letter uses
			// the C value.
			int levelIndex = this.perkLevels.IndexOf(parts[1]);
			if (levelIndex < 0)
			{
				levelIndex = 0;
			}
			// A code with no case here, such as an unknown "E99", leaves p unchanged.
			switch (parts[0])
			{
			case "E01":
				p.perk_starBonusMultiple = (float)p.perk_starBonusMultiple + this.perkLevel[parts[0]][levelIndex];
				break;
			case "E02":
				p.perk_monsterkillDoubleBonus = (float)p.perk_monsterkillDoubleBonus + this.perkLevel[parts[0]][levelIndex];
				break;
			case "E03":
				p.perk_wingCoinMultiple = (float)p.perk_wingCoinMultiple + this.perkLevel[parts[0]][levelIndex];
				break;
			case "E04":
				// The value is scaled down by 100 before it is added. For example, "E04-B" adds 50
				// / 100 = 0.5 to perk_distanceScoreMultiple.
				p.perk_distanceScoreMultiple = (float)p.perk_distanceScoreMultiple + this.perkLevel[parts[0]][levelIndex] / 100f;
				break;
			case "E05":
				p.perk_timeBigStarDuringUseItem2 = (float)p.perk_timeBigStarDuringUseItem2 + this.perkLevel[parts[0]][levelIndex];
				break;
			case "E06":
				p.perk_ClassJumpBonus = (float)p.perk_ClassJumpBonus + this.perkLevel[parts[0]][levelIndex];
				break;
			case "E07":
				p.perk_ClassFlyBonus = (float)p.perk_ClassFlyBonus + this.perkLevel[parts[0]][levelIndex];
				break;
			case "E08":
				p.perk_ClassReviveBonus = (float)p.perk_ClassReviveBonus + this.perkLevel[parts[0]][levelIndex];
				break;
			case "E09":
				p.perk_ClassShiledBonus = (float)p.perk_ClassShiledBonus + this.perkLevel[parts[0]][levelIndex];
				break;
			case "E10":
				// The level value is truncated to an int before it is added. For example, "E10-A"
				// adds 3 to perk_defanceFireBall.
				p.perk_defanceFireBall = (int)p.perk_defanceFireBall + (int)this.perkLevel[parts[0]][levelIndex];
				break;
			case "E11":
				p.perk_defanceCloud = (int)p.perk_defanceCloud + (int)this.perkLevel[parts[0]][levelIndex];
				break;
			case "E12":
				p.perk_defanceIceVolt = (int)p.perk_defanceIceVolt + (int)this.perkLevel[parts[0]][levelIndex];
				break;
			case "E13":
				p.perk_defanceTornadoCount = (int)p.perk_defanceTornadoCount + (int)this.perkLevel[parts[0]][levelIndex];
				break;
			case "E14":
				p.perk_defanceMonsterCount = (int)p.perk_defanceMonsterCount + (int)this.perkLevel[parts[0]][levelIndex];
				break;
			case "E15":
				p.perk_startDashDistance = (int)p.perk_startDashDistance + (int)this.perkLevel[parts[0]][levelIndex];
				break;
			case "E16":
				p.perk_lastSpurt = (float)p.perk_lastSpurt + this.perkLevel[parts[0]][levelIndex];
				break;
			case "E17":
				p.perk_bonusSpring = (int)p.perk_bonusSpring + (int)this.perkLevel[parts[0]][levelIndex];
				break;
			case "E18":
				// "E18-C" adds 50 / 100 = 0.5, and "E18-A" adds 1.5.
				p.perk_bombItemPercentMultiple = (float)p.perk_bombItemPercentMultiple + this.perkLevel[parts[0]][levelIndex] / 100f;
				break;
			case "E19":
				p.perk_boosterItemPercentMultiple = (float)p.perk_boosterItemPercentMultiple + this.perkLevel[parts[0]][levelIndex] / 100f;
				break;
			case "E20":
				p.perk_shieldNumWhenRelay = (int)p.perk_shieldNumWhenRelay + (int)this.perkLevel[parts[0]][levelIndex];
				break;
			case "E21":
				p.perk_reviveNumWhenRelay = (int)p.perk_reviveNumWhenRelay + (int)this.perkLevel[parts[0]][levelIndex];
				break;
			case "E22":
				p.perk_bonusClassS = (float)p.perk_bonusClassS + this.perkLevel[parts[0]][levelIndex];
				break;
			case "E23":
				p.perk_superFeverPercentPlus = (int)p.perk_superFeverPercentPlus + (int)this.perkLevel[parts[0]][levelIndex];
				break;
			case "E24":
				// Unlike the other cases, this one assigns instead of adding. If several E24
				// entries are present, the last one in p.perks wins.
				p.perk_feverMagnetPercent = this.perkLevel[parts[0]][levelIndex];
				break;
			case "E25":
				p.perk_goldenMonsterPercentPlus = (int)p.perk_goldenMonsterPercentPlus + (int)this.perkLevel[parts[0]][levelIndex];
				break;
			case "E26":
				p.perk_boosterTime = (float)p.perk_boosterTime + this.perkLevel[parts[0]][levelIndex];
				break;
			case "E27":
				p.perk_bombTime = (float)p.perk_bombTime + this.perkLevel[parts[0]][levelIndex];
				break;
			case "E28":
				p.perk_distancePanelBonus = (int)p.perk_distancePanelBonus + (int)this.perkLevel[parts[0]][levelIndex];
				break;
			case "E29":
				p.perk_ringMulti = (int)p.perk_ringMulti + (int)this.perkLevel[parts[0]][levelIndex];
				break;
			case "E30":
				p.perk_hurdle = (int)p.perk_hurdle + (int)this.perkLevel[parts[0]][levelIndex];
				break;
			}
		}
	}

	/// <summary>
	/// Display template per perk code, in which {0} receives the grade value.
	/// </summary>
	public Dictionary<string, string> perkText;

	/// <summary>
	/// Three values per code, indexed by grade position in perkLevels.
	/// </summary>
	public Dictionary<string, float[]> perkLevel;

	/// <summary>
	/// Range label per code, appended only when getPerkText is called with range set to true.
	/// </summary>
	public Dictionary<string, string> perkRangeText;

	protected List<string> perkLevels;

	protected string[] perkETC;
}
