/*
 * Fills a card slot's NGUI widgets from a CharacterData and builds its description text. The
 * numeric type string picks the layout: null shows a placeholder, 91–93 are level-up material
 * cards shown as a bare background, 101–103 are skill cards drawn with skill icons, and lower
 * values are characters with skill badges. setData also rewrites the grade of the material and
 * skill types, so callers see the changed data afterward. SetBookData builds a fresh CharacterData
 * for a collection entry and sends it through setData, while getCardText and GetSkillText turn the
 * same type codes and ability fields into rich text.
 */
using System;
using System.Collections.Generic;
using lormevex;
using UnityEngine;

public class CharSlot : MonoBehaviour
{
	public UISprite grade;

	public UISprite trial;

	public UISprite select;

	public UISprite name;

	public UISprite back;

	public UISprite character;

	public UISprite sprLock;

	public UILabel level;

	public CharacterData cd;

	public UISprite spBlock;

	public UISprite spAdventureSetting;

	public UISprite spAdventureEquip;

	public UISprite[] spSkills;

	private Vector3 v3_name_pos = new Vector3(0f, -70f, 0f);

	private Vector3 v3_char_pos = new Vector3(-76f, 26.5f, 5f);

	private Vector3 v3_skill_pos = new Vector3(0f, 26.5f, 5f);

	/// <summary>
	/// Grades run from lowest to highest, and nextGrade steps one place along this order.
	/// </summary>
	private List<string> gradeIndex = new List<string> { "D", "C", "B", "A", "S" };

	/// <summary>
	/// Wherever cd.type is non-null it must parse as an integer, because several branches call
	/// int.Parse on it. Later steps overwrite earlier ones, so the order of the branches decides
	/// the final sprites.
	/// </summary>
	public virtual void setData(CharacterData cd, bool bRefreshNamePos = true)
	{
		this.cd = cd;
		character.pivot = UIWidget.Pivot.Left;
		if (level != null)
		{
			level.text = "Lv." + cd.level;
		}
		if (cd.type == null)
		{
			name.gameObject.SetActive(false);
			character.spriteName = "card_q";
		}
		else
		{
			name.gameObject.SetActive(true);
			// Example: type "5" with grade "A" gives the name sprite "font_characterName_05" and
			// the card sprite "card_c5_a".
			name.spriteName = string.Format("font_characterName_{0:D2}", int.Parse(cd.type));
			character.atlas = UIManager.GetInstance().getCharAtlas(cd.altasIndex);
			character.spriteName = "card_c" + cd.type + "_" + cd.grade.ToLower();
		}
		if (bRefreshNamePos)
		{
			name.transform.localPosition = v3_name_pos;
		}
		// Material and skill cards get a fixed grade here, before the background and grade badge
		// read it: 91 and 101 become B, 92 and 102 become A, 93 and 103 become S. The change is
		// written into the object the caller passed.
		if (cd.type != null && int.Parse(cd.type) > 90)
		{
			switch (cd.type)
			{
			case "91":
			case "101":
				cd.grade = "B";
				break;
			case "92":
			case "102":
				cd.grade = "A";
				break;
			case "93":
			case "103":
				cd.grade = "S";
				break;
			}
		}
		// Pixel-perfect sizing comes after the sprite change so the widget takes the new sprite's
		// size.
		character.MakePixelPerfect();
		character.transform.localPosition = v3_char_pos;
		name.MakePixelPerfect();
		if (spBlock != null)
		{
			spBlock.gameObject.SetActive(false);
		}
		back.spriteName = "card_character_" + cd.grade;
		grade.spriteName = "ch_class_" + cd.grade;
		// Skill cards replace the character art with the centered icon of their first skill and
		// clear the level. Example: skill_Type[0] = 3 gives "skillicon_sc03" and
		// "font_skillname_03".
		if (cd.type != null && int.Parse(cd.type) > 100)
		{
			character.alpha = 1f;
			name.alpha = 1f;
			character.pivot = UIWidget.Pivot.Center;
			character.atlas = UIManager.GetInstance().getCharAtlas(1);
			character.spriteName = string.Format("skillicon_sc{0:00}", (int)cd.skill_Type[0]);
			character.MakePixelPerfect();
			character.transform.localPosition = v3_skill_pos;
			name.spriteName = string.Format("font_skillname_{0:00}", (int)cd.skill_Type[0]);
			name.MakePixelPerfect();
			if (level != null)
			{
				level.text = string.Empty;
			}
			switch (cd.type)
			{
			case "101":
				back.spriteName = "card_skill_S";
				break;
			case "102":
				back.spriteName = "card_skill_S2";
				break;
			case "103":
				back.spriteName = "card_skill_SS";
				break;
			}
		}
		else if (cd.type != null && int.Parse(cd.type) > 90)
		{
			// Material cards hide the art and name through alpha rather than deactivating them, so
			// only the background shows.
			character.alpha = 0f;
			name.alpha = 0f;
			if (level != null)
			{
				level.text = string.Empty;
			}
			switch (cd.type)
			{
			case "91":
			case "92":
				back.spriteName = "card_levelup_S";
				break;
			case "93":
				back.spriteName = "card_levelup_SP";
				break;
			}
		}
		else
		{
			character.alpha = 1f;
			name.alpha = 1f;
		}
		// The ribbon first reflects the adventure setting. The clan setting is checked only when
		// the card is not in the adventure setting, and it swaps in a different ribbon sprite.
		bool flag = UIManager.GetInstance().popupAdventureSetting.IsAdventureSettingSlot("C", cd.id, string.Empty);
		if (spAdventureSetting != null)
		{
			spAdventureSetting.gameObject.SetActive(flag);
			spAdventureSetting.spriteName = "bg_ad_ribbon3";
			if (!flag)
			{
				flag = UIManager.GetInstance().popupAdventureSetting.IsClansSettingSlot("C", cd.id);
				spAdventureSetting.gameObject.SetActive(flag);
				if (flag)
				{
					spAdventureSetting.spriteName = "bg_ca_ribbon3";
				}
			}
		}
		if (spAdventureEquip != null)
		{
			spAdventureEquip.gameObject.SetActive(false);
		}
		// All skill badges are hidden first, so a slot reused for a card with fewer skills shows
		// no leftover badges.
		int num = 0;
		if (spSkills != null)
		{
			for (num = 0; num < spSkills.Length; num++)
			{
				if (spSkills.Length <= num)
				{
					continue;
				}
				spSkills[num].gameObject.SetActive(false);
			}
		}
		// Only regular characters with a type below 90 show badges, and entries of -1 or past the
		// badge array are skipped. Example: skill_Type {2, -1, 7} shows badge 0 as
		// "img_AvatarSkill_02" and badge 2 as "img_AvatarSkill_07".
		if (spSkills != null && cd.type != null && int.Parse(cd.type) < 90 && cd.skill_Type != null)
		{
			for (num = 0; num < cd.skill_Type.Length; num++)
			{
				if (spSkills.Length <= num || cd.skill_Type[num] == -1)
				{
					continue;
				}
				spSkills[num].gameObject.SetActive(true);
				spSkills[num].spriteName = string.Format("img_AvatarSkill_{0:00}", (int)cd.skill_Type[num]);
			}
		}
		if (sprLock != null)
		{
			sprLock.gameObject.SetActive(false);
			// The lock icon follows the local user's own copy of this card, found by id, and shows
			// only when its islock is "1". Cards the user does not own show no lock.
			if (cd.id != null && GAME_DATA.localUser.characterData.ContainsKey(cd.id))
			{
				sprLock.gameObject.SetActive(GAME_DATA.localUser.characterData[cd.id].islock == "1");
			}
		}
	}

	/// <summary>
	/// Builds a new CharacterData at level 0 for display. Skill cards arrive as 100 plus the skill
	/// number and are remapped to the skill type of their grade: "104" with grade "A" sets
	/// skill_Type[0] to 4 and type to "102". The name position is left unchanged, and the block
	/// overlay is set after setData because setData hides it.
	/// </summary>
	public void SetBookData(string _charType, string _grade, int _level, bool _isHave)
	{
		cd = new CharacterData();
		cd.code = "CHAR" + _charType;
		cd.level = 0;
		cd.grade = _grade;
		cd.type = _charType;
		if (int.Parse(_charType) > 100)
		{
			cd.skill_Type[0] = int.Parse(cd.type) - 100;
			if (_grade == "S")
			{
				cd.type = "103";
			}
			if (_grade == "A")
			{
				cd.type = "102";
			}
			if (_grade == "B")
			{
				cd.type = "101";
			}
		}
		setData(cd, false);
		if (spBlock != null)
		{
			spBlock.gameObject.SetActive(!_isHave);
		}
	}

	/// <summary>
	/// Defaults to the slot's own data. Material and skill types return early with fixed or skill
	/// text, and other cards get one rich-text line per nonzero ability. With iLevel below 0 the
	/// current values are shown; otherwise score, start dash and attack each also show, in red, the
	/// table gain from the card's current level to iLevel.
	/// </summary>
	public string getCardText(int iLevel = -1, CharacterData charData = null)
	{
		if (charData == null)
		{
			charData = cd;
		}
		if (charData.type == "91")
		{
			return "S등급 캐릭터카드 레벨업 재료로\n사용하면 1레벨 상승";
		}
		if (charData.type == "92")
		{
			return "S+등급 캐릭터카드 레벨업 재료로\n사용하면 1레벨 상승";
		}
		if (charData.type == "93")
		{
			return "SS등급 캐릭터카드 레벨업 재료로\n사용하면 1레벨 상승";
		}
		if (charData.type == "101" || charData.type == "102" || charData.type == "103")
		{
			return GetSkillText(ref charData, 0);
		}
		string text = string.Empty;
		if (iLevel < 0)
		{
			if (charData.bonusScorePercent > 0)
			{
				// Example: a bonusScorePercent of 0.15 shows as 15%, and a start dash distance of
				// 1200 shows as 120 because it is divided by 10.
				text = text + "점수 보너스 " + Mathf.Round((float)charData.bonusScorePercent * 100f) + "%\n";
			}
			if (charData.charAbillity_startdashDistance > 0)
			{
				text = text + "스타트 대시 " + Mathf.Round((float)charData.charAbillity_startdashDistance / 10f) + "미터\n";
			}
			if (charData.attack > 0)
			{
				text = text + "공격력 " + Mathf.RoundToInt((float)charData.attack) + "\n";
			}
		}
		else
		{
			// The ability tables are indexed by grade and then by level, so both charData.level
			// and iLevel must be valid levels for that grade. Example: a scoreBonus of 0.20 at
			// iLevel and 0.15 at the current level shows +5%.
			float scoreBonusGain = CharacterAbillityDatasDic.Instance.scoreBonus[charData.grade][iLevel] - CharacterAbillityDatasDic.Instance.scoreBonus[charData.grade][charData.level];
			float goldBonusGain = CharacterAbillityDatasDic.Instance.goldBonus[charData.grade][iLevel] - CharacterAbillityDatasDic.Instance.goldBonus[charData.grade][charData.level];
			float startDashGain = CharacterAbillityDatasDic.Instance.startDash[charData.grade][iLevel] - CharacterAbillityDatasDic.Instance.startDash[charData.grade][charData.level];
			float attackGain = CharacterAbillityDatasDic.Instance.attacks[charData.grade][iLevel] - CharacterAbillityDatasDic.Instance.attacks[charData.grade][charData.level];
			if (charData.bonusScorePercent > 0)
			{
				text = text + "점수 / 골드 보너스 " + Mathf.Round((float)charData.bonusScorePercent * 100f) + "%[FF0000](+" + Mathf.Round(scoreBonusGain * 100f) + "%)[-]\n";
			}
			if (charData.charAbillity_startdashDistance > 0)
			{
				text = text + "스타트 대시 " + Mathf.Round((float)charData.charAbillity_startdashDistance / 10f) + "m[FF0000](+" + Mathf.Round(startDashGain / 10f) + "미터)[-]\n";
			}
			if (charData.attack > 0)
			{
				text = text + "공격력 " + Mathf.RoundToInt((float)charData.attack) + "[FF0000](+" + Mathf.Round(attackGain) + ")[-]\n";
			}
		}
		// Color tag applied to the ability lines that follow.
		text += "[FFC82B]";
		if (charData.charAbillity_scoreBonusMultipleDuringUseItem > 0)
		{
			text = text + "아이템 효과 동안 점수 " + Mathf.Round((int)charData.charAbillity_scoreBonusMultipleDuringUseItem) + "배\n";
		}
		if (charData.charAbillity_monsterkillDoubleBonus > 0)
		{
			text = text + "몬스터, 방해물 점수 " + Mathf.Round((int)charData.charAbillity_monsterkillDoubleBonus) + "배\n";
		}
		if (charData.charAbility_monsterScoreAdd > 0)
		{
			text = text + "몬스터 점수 +" + Mathf.Round((int)charData.charAbility_monsterScoreAdd) + "점\n";
		}
		if (charData.charAbillity_fireballBonus > 0)
		{
			text = text + "파이어볼 점수 +" + Mathf.Round((int)charData.charAbillity_fireballBonus) + "점\n";
		}
		// When star bonus and star score are both set they share one line. The star score line
		// further down prints only when star bonus is absent.
		if (charData.charAbillity_starBonusMultiple > 0 && charData.charAbillity_starScoreMultiple > 0)
		{
			text = string.Concat(text, "별보너스 점수 ", Mathf.Round(charData.charAbillity_starBonusMultiple), "배 / 별점수 ", Mathf.Round((int)charData.charAbillity_starScoreMultiple), "배\n");
		}
		else if (charData.charAbillity_starBonusMultiple > 0)
		{
			text = text + "별보너스 점수 " + Mathf.Round(charData.charAbillity_starBonusMultiple) + "배\n";
		}
		// The cast truncates, so a multiplier of 1.5 prints nothing while 2.5 prints +150%.
		if ((int)charData.charAbillity_wingCoinBonusMultiple > 1)
		{
			text = text + "날개별 점수 +" + Mathf.Round((charData.charAbillity_wingCoinBonusMultiple - 1f) * 100f) + "%\n";
		}
		if (charData.charAbillity_doubleWingCoinPercent > 0)
		{
			text = text + "날개별 추가 발생 " + Mathf.Round((int)charData.charAbillity_doubleWingCoinPercent) + "%\n";
		}
		if (charData.charAbillity_feverScoreBonus > 0)
		{
			text = text + "피버타임 점수 " + Mathf.Round((int)charData.charAbillity_feverScoreBonus) + "배\n";
		}
		if (charData.charAbillity_dashScoreBonusMultiple > 0)
		{
			text = text + "하늘 비행시 획득 점수 " + Mathf.Round((int)charData.charAbillity_dashScoreBonusMultiple) + "배\n";
		}
		if (charData.charAbillity_startdashScoreBonusMultiple > 0)
		{
			text = text + "스타트대시시 점수 " + Mathf.Round((int)charData.charAbillity_startdashScoreBonusMultiple) + "배\n";
		}
		if (charData.chatAbillity_scoreBonusMultipleDuringBomb > 0)
		{
			text = text + "무적 거인시 획득 점수 " + Mathf.Round(charData.chatAbillity_scoreBonusMultipleDuringBomb) + "배\n";
		}
		if (charData.charAbillity_timeBigStarDuringUseItem > 0)
		{
			text = text + "아이템 획득시 " + MathDatas.GetRoundOneDeciamlPlace(charData.charAbillity_timeBigStarDuringUseItem) + "초간 큰별\n";
		}
		if (charData.charAbillity_timeLegendCoin > 0)
		{
			text = text + "아이템 획득시 " + MathDatas.GetRoundOneDeciamlPlace(charData.charAbillity_timeLegendCoin) + "초간 전설의 별\n";
		}
		if (charData.charAbillity_timeBigStarDuringUseItem2 > 0)
		{
			text = text + "아이템 효과시 " + MathDatas.GetRoundOneDeciamlPlace(charData.charAbillity_timeBigStarDuringUseItem2) + "초간 큰별\n";
		}
		if (charData.charAbillity_goldenMonsterPercentPlus > 0)
		{
			text += "황금 몬스터 발생 확률 증가\n";
		}
		if (charData.charAbillity_DistanceBonusPanelMulti > 1.1f)
		{
			text = text + "거리 간판 점수 " + Mathf.Round(charData.charAbillity_DistanceBonusPanelMulti) + "배\n";
		}
		if (charData.charAbillity_distanceScoreMultiple > 1)
		{
			text = text + "거리점수 " + Mathf.Round(charData.charAbillity_distanceScoreMultiple) + "배\n";
		}
		if (charData.charAbillity_starScoreMultiple > 1 && charData.charAbillity_starBonusMultiple <= 0)
		{
			text = text + "별점수 " + Mathf.Round((int)charData.charAbillity_starScoreMultiple) + "배\n";
		}
		if (charData.charAbillity_wingcoinType == 39)
		{
			text += "모든 날개별이 해골별로 변환\n";
		}
		if (charData.charAbillity_jumpWingCoinCode == 8)
		{
			text += "점프 시 날개호박 생성\n";
		}
		if (charData.charAbillity_magicFeverPercent > 0)
		{
			text += "매직피버타임 발생확률 증가\n";
		}
		if (charData.charAbillity_DistanceHitMulti > 0 && charData.charAbillity_DistanceHitSec > 0)
		{
			text = string.Concat(text, "거리 간판 차면 ", Mathf.Round(charData.charAbillity_DistanceHitSec), "초간 모든 점수 ", Mathf.Round(charData.charAbillity_DistanceHitMulti), "배\n");
		}
		if (charData.charAbillity_specialFeverRate > 0)
		{
			text = text + "스페셜 피버 발생확률 " + Mathf.Round(charData.charAbillity_specialFeverRate) + "%\n";
		}
		if (charData.charAbillity_LegendCoinCreateRate > 0)
		{
			text = text + "전설날개별 변환확률 " + Mathf.Round(charData.charAbillity_LegendCoinCreateRate) + "%\n";
		}
		if (charData.charAbillity_wingCoinBonusAdd > 0)
		{
			text = text + "모든 날개별 점수 +" + charData.charAbillity_wingCoinBonusAdd + "점\n";
		}
		if (charData.charAbillity_BigStoneTornadoDelCreateFlyCoin)
		{
			text += "구르는돌 회오리 파괴시 날개별 생성\n";
		}
		if (charData.charAbillity_BatFlyCoin)
		{
			text += "구간별 박쥐 날개별 발생\n";
		}
		if (charData.charAbillity_SummonFlyCoin)
		{
			text += "구간별 정령 날개별 발생\n";
		}
		if (charData.charAbillity_RabbitFlyCoin)
		{
			text += "구간별 리본 날개별 발생\n";
		}
		if (charData.charAbillity_MaidFlyCoin)
		{
			text += "구간별 깃털 날개별 발생\n";
		}
		if (charData.charAbillity_CipaoFlyCoin)
		{
			text += "구간별 부채 날개별 발생\n";
		}
		if (charData.charAbillity_goldenMosterFlyCoin)
		{
			text += "황금 몬스터 제거 시 날개별 x 2\n";
		}
		if (charData.charAbillity_GhostTime > 0f)
		{
			text = text + "투명화 지속시간 " + charData.charAbillity_GhostTime + "초 증가\n";
		}
		if (charData.charAbillity_timeLastGhost > 0)
		{
			if (charData.charAbillity_LastBig)
			{
				text = text + "최후의 순간에 " + charData.charAbillity_timeLastGhost + "초간 무적거인\n";
			}
			else
			{
				text = text + "최후의 순간에 " + charData.charAbillity_timeLastGhost + "초간 유령 질주\n";
			}
		}
		if (charData.charAbillity_GhostBig)
		{
			text = text + "투명화 시 " + charData.charAbillity_GhostBig_time + "초간 무적거인\n";
		}
		if (charData.charAbility_ringScoreMulti > 1)
		{
			text = text + "링 점수 " + Mathf.RoundToInt((int)charData.charAbility_ringScoreMulti) + "배\n";
		}
		if (charData.charAbility_bossScoreMulti > 0)
		{
			text = text + "보스 점수 " + Mathf.RoundToInt(charData.charAbility_bossScoreMulti) + "% 증가\n";
		}
		// With both shield and revive set, the shield line omits its newline so the revive part
		// joins the same line after " / ".
		if (charData.charAbillity_addShieldNum > 0 && charData.charAbillity_reviveNum > 0)
		{
			text = text + "방어막 " + Mathf.Round((int)charData.charAbillity_addShieldNum) + "개 기본 장착";
		}
		else if (charData.charAbillity_addShieldNum > 0)
		{
			text = text + "방어막 " + Mathf.Round((int)charData.charAbillity_addShieldNum) + "개 기본 장착\n";
		}
		if (charData.charAbillity_reviveNum > 0)
		{
			text = text + " / 부활 " + Mathf.Round((int)charData.charAbillity_reviveNum) + "회\n";
		}
		// For the event character, eventMonthCharDay is shown from its third character on, so it
		// needs at least two characters.
		if (charData.code == GAME_DATA.eventMonthCharCode)
		{
			text = text + "[00FFFF]클래스 보너스 +10% (" + GAME_DATA.eventMonthCharDay.Substring(2) + ")[-]\n";
		}
		return text;
	}

	/// <summary>
	/// Describes the skill at index idx by its integer skill type and fills in the matching
	/// skillAbillity value. A null card, a negative index or an unknown type yields an empty
	/// string, and idx must be within skill_Type.
	/// </summary>
	public string GetSkillText(ref CharacterData valueData, int idx)
	{
		if (valueData == null || idx < 0)
		{
			return string.Empty;
		}
		switch ((int)valueData.skill_Type[idx])
		{
		case 1:
			return string.Format("부활 {0}개 추가", valueData.skillAbillity_revive);
		case 2:
			return string.Format("방어막 {0}개 추가", valueData.skillAbillity_shield);
		case 3:
			return string.Format("날개별 생성 시 {0}% 확률로 날개별풍선 생성", valueData.skillAbillity_wingcoin);
		case 4:
			return string.Format("큰 별 변환 시 {0}% 확률로 거대 전설의 별로 변경", valueData.skillAbillity_bigcoin);
		case 5:
			return string.Format("{0}% 확률로 특수 간판 생성. 간판을 차면 하늘비행, 무적거인, 피버타임 중 한 가지 효과 발동", valueData.skillAbillity_panel);
		case 6:
			return string.Format("하늘비행 생성 시 {0}% 확률로 전설의 하늘비행 생성", valueData.skillAbillity_booster);
		case 7:
			return string.Format("피버 아이템 생성 시 {0}% 확률로 스페셜 피버 아이템 생성", valueData.skillAbillity_fever);
		case 8:
			return string.Format("자석 생성 시 {0}% 확률로 거대 자석 생성. 거대 자석 효과 시 모든 장애물이 막대사탕(500점)으로 변환", valueData.skillAbillity_magnet);
		case 9:
			return string.Format("{0}% 확률로 골드드래곤 방어", valueData.skillAbillity_dragonShild);
		case 10:
			return string.Format("{0}% 확률로 스프링이 캔디 스프링으로 변경", valueData.skillAbillity_candyspring);
		case 11:
			// Here the 2 is joined into the format string, so the duration is fixed text and only
			// {0} is filled.
			return string.Format("파이어볼 출현 시 {0}% 확률로 " + 2 + "초간 거대 파이어별로 변경", valueData.skillAbillity_firecoin);
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Returns the next grade up, so "B" gives "A". An unknown grade has index -1 and yields "D",
	/// and "S" has no successor, so the lookup throws.
	/// </summary>
	public string nextGrade(string grade)
	{
		return gradeIndex[gradeIndex.IndexOf(grade) + 1];
	}
}
