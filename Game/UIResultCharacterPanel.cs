/*
 * Drives one character card on the result popup: Init picks what the card shows and loads the
 * target totals, and StartScoring runs three coroutines that count distance, score and rune stone
 * score up from zero on screen. The panel named "First" shows the run before the relay for the
 * current character and starts counting by itself. Any other panel shows the relay character's run
 * after the relay, or an empty no-relay card with all targets zero. The isInit flag stops Init
 * from running twice until StartScoring clears it, and only the score counter reports back to
 * uiPopupResult.
 */
using UnityEngine;
using System.Collections;

public class UIResultCharacterPanel : MonoBehaviour {
	public UISprite character;						//사용 케릭터
	public UISprite noRelay;						//미사용 케릭터

	public UILabel distance;						//거리enum
	public UILabel distanceUp;						//거리enum 보너스
	public UILabel score;							//점수
	public UILabel scoreUp;							//점수 보너스
	public UILabel lblAtk;							//공격력
	public UILabel lblAtkBonus;							//거리 보너스율
	public UILabel runeStoneScore;					//룬스톤 점수
	public UILabel runeStoneScorePercent;			//룬스톤 획득 퍼센트

	public GameObject goDistanceUp;					//거리보너스
	public GameObject goScoreUp;					//점수보너스
	public GameObject goLight;						//스포트라이트

	public long finalDist;							//최대표시
	public long finalScore;							//최대표시
	public long finalDistanceBonusScore;			//거리 보너스 점수  x100 %
	public long finalRuneStoneScore;				//룬스톤 점수
	public long finalRuneStonePercent;				//룬스톤 점수 퍼센트
	
	public UIPopupResult2 uiPopupResult;
	public bool isInit = false;						//true:대기, false 진행완료


	public void Init(){
		if (isInit)
			return;

		isInit = true;

		//score
		if(gameObject.name.Equals("First"))
		{
			// In clans mode the distance, rune stone and score rows are hidden and an attack row
			// takes their place.
			if( Main.GetInstance().m_runType == Main.RUNTYPE.CLANS)
			{
				distance.transform.parent.gameObject.SetActive(false);
				runeStoneScore.transform.parent.gameObject.SetActive(false);
				score.transform.parent.gameObject.SetActive(false);
				lblAtk.transform.parent.gameObject.SetActive(true);

				// The multiplier starts at 1 and adds the bless attack bonuses of the equipped
				// magic weapon, ancient item and accessory, the boss manager's clans bonus, and
				// the fossil boss attack value, which is scaled by 0.01 as a percent.
				float bonus = 1f;
				bonus += (float)PlayerInfo.GetInstance().GetSettingMagicweaponNowChar(false).bless_addAtkScoreMulti;
				bonus += (float)PlayerInfo.GetInstance().GetSettingAncientNowChar(false).bless_addAtkScoreMulti;
				bonus += (float)PlayerInfo.GetInstance().GetSettingAccessoryNowChar(false).blessData.bless_addAtkScoreMulti;
				bonus += Main.GetInstance().bossManager.GetClansBonusATK();
				bonus += PlayerInfo.GetInstance().fossilDataDic.GetAddBossATK() * 0.01f;
				lblAtk.text = Mathf.RoundToInt(PlayerInfo.GetInstance().GetSettingMagicAtk() * bonus).ToString();
                if (bonus <= 1f)
                {
                    lblAtkBonus.text = string.Empty;
                }
                else
                {
                    bonus -= 1f;
                    // The extra part is shown as a percent with one decimal: 0.23456 becomes
                    // 234.56, rounds to 235 and shows as 23.5; the Substring keeps at most one
                    // digit after the point.
                    string strBonus = (Mathf.RoundToInt(bonus * 1000f) * 0.1f).ToString();
                    if (strBonus.IndexOf(".") != -1)
                    {
                        strBonus = strBonus.Substring(0, strBonus.IndexOf(".") + 2);
                    }
                    lblAtkBonus.text = string.Format("(공격력 +{0}%)", strBonus);
                }
			}
			else
			{
				distance.transform.parent.gameObject.SetActive(true);
				runeStoneScore.transform.parent.gameObject.SetActive(true);
				score.transform.parent.gameObject.SetActive(true);
				lblAtk.transform.parent.gameObject.SetActive(false);
			}

			CharacterData chaData = PlayerInfo.GetInstance().GetCharacterData( PlayerInfo.GetInstance().type );

			character.atlas = UIManager.GetInstance().getCharAtlas(chaData.altasIndex);
			character.spriteName = "card_c" + chaData.type + "_" + (chaData.grade).ToLower();
			character.MakePixelPerfect();

			finalDist = GameData.GetDistance_beforeRelay();
			finalScore = GameData.GetScoreExceptedDistance_beforeRelay();
			// The multiple is shown ×100, so a multiple of 1.5 appears as 150 after the distance.
			finalDistanceBonusScore = Mathf.RoundToInt(GameData.distance_score_before_multiple * 100);
			finalRuneStoneScore = GameData.GetTotalRuneStoneScore_beforeRelay();
			finalRuneStonePercent = (int) PlayerInfo.GetInstance().nowPlayingRuneStoneBonus0;
			distance.text = string.Format("{0:N0}m x {1:N0}", 0, 0);
			score.text = string.Format("{0:N0}", 0);
			runeStoneScore.text = "0";
			if( finalRuneStonePercent > 0L ) {
				runeStoneScorePercent.text = string.Format("{0}%", finalRuneStonePercent);
			} else {
				runeStoneScorePercent.text = string.Empty;
			}

			// isInit is already true here, so StartScoring does not call Init again.
			StartScoring();
		} else {
			if(GameData.isRelay){
				character.gameObject.SetActive(true);
				noRelay.gameObject.SetActive(false);

				goLight.SetActive( true );

				CharacterData chaData = PlayerInfo.GetInstance().GetCharacterData( PlayerInfo.GetInstance().relayReadyCharacter );

				character.atlas = UIManager.GetInstance().getCharAtlas(chaData.altasIndex);
				character.spriteName = "card_c" + chaData.type + "_" + (chaData.grade).ToLower();
				character.MakePixelPerfect();

				finalDist = GameData.GetDistance_afterRelay();
				finalScore = GameData.GetScoreExceptedDistance_afterRelay();
				finalDistanceBonusScore = Mathf.RoundToInt(GameData.distance_score_after_multiple * 100);
				finalRuneStoneScore = GameData.GetTotalRuneStoneScore_afterRelay();
				finalRuneStonePercent = (int) PlayerInfo.GetInstance().nowPlayingRuneStoneBonus1;
				distance.text = string.Format("{0:N0}m x {1:N0}", 0, 10);
				score.text = string.Format("{0:N0}", 0);
				runeStoneScore.text = "0";
				if( finalRuneStonePercent > 0L ) {
					runeStoneScorePercent.text = string.Format("{0}%", finalRuneStonePercent);
				} else {
					runeStoneScorePercent.text = string.Empty;
				}
			}
			else{
				// With no relay every target is zero, so once counting starts each loop ends at
				// once and FinishScoring is still reported for this panel.
				finalDist = 0;
				finalScore = 0;
				finalDistanceBonusScore = 0;
				finalRuneStoneScore = 0;
				finalRuneStonePercent = 0;
				character.gameObject.SetActive(false);
				noRelay.gameObject.SetActive(true);
				goLight.gameObject.SetActive(false);
				distance.text ="0";
				score.text = "0";
				runeStoneScore.text = "0";
				runeStoneScorePercent.text = string.Empty;

			}
		}
	}

	/// <summary>
	/// Clears isInit so a later Init reruns the setup, then starts the three counters together on
	/// their own 0.05 second ticks.
	/// </summary>
	public void StartScoring(){
		if(!isInit)
			Init();

		isInit = false;
		StartCoroutine("scoreIncreasing");
		StartCoroutine("distanceIncreasing");
		StartCoroutine("runeStoneScoreIncreasing");
	}


	IEnumerator scoreIncreasing(){
		long scoreVal = 0;
		// Each tick adds a quarter of the remaining gap while it exceeds 10, then steps by 1, so
		// the count slows near the target: for 100 it goes 25, 43, 57, 67, 75, 81, 85, 89, 91,
		// then 92 up to 100. A target of 0 or less skips the loop.
		while(scoreVal < finalScore){
			if(finalScore - scoreVal > 10)
				scoreVal += (finalScore - scoreVal)/4;
			else
				scoreVal += 1;

			score.text = UIManager.GetStrScore(scoreVal, false, true);
			yield return new WaitForSeconds(0.05f);
		}
		// Only this counter signals completion, so the popup hears when the score finishes, not
		// the distance or rune stones.
		uiPopupResult.FinishScoring(gameObject.name);
	}

	IEnumerator distanceIncreasing(){
		long distanceVal = 0;
		while(distanceVal < finalDist){
			if(finalDist - distanceVal > 10)
				distanceVal += (finalDist - distanceVal)/4;
			else
				distanceVal += 1;

			// The shown distance is the counted value divided by 10 and rounded, so 1234 shows as
			// 123m; the bonus multiple stays fixed beside it.
			distance.text = string.Format("{0:N0}m x {1:N0}", (Mathf.RoundToInt(distanceVal/10f)), finalDistanceBonusScore);
			yield return new WaitForSeconds(0.05f);
		}
	}

	IEnumerator runeStoneScoreIncreasing() {
		long runeStoneScoreVal = 0;
		while(runeStoneScoreVal < finalRuneStoneScore){
			if(finalRuneStoneScore - runeStoneScoreVal > 10)
				runeStoneScoreVal += (finalRuneStoneScore - runeStoneScoreVal)/4;
			else
				runeStoneScoreVal += 1;
			
			runeStoneScore.text = UIManager.GetStrScore(runeStoneScoreVal, false, true);
			yield return new WaitForSeconds(0.05f);
		}
	}

}
