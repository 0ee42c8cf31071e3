/*
 * Drives the end-of-run result screen. Open lays out the widgets for the current run type (clans,
 * adventure or champion ranking) and fills in the experience bar and bonus icons. It then calls
 * setResultData, which caches the final score values and slides the panels in with HOTween. After
 * 0.5 seconds totalPanelOpen pops the total panel, and FinishScoring, called with "First" and then
 * "Relay", starts coroutines that count each label up to its cached value. Two seconds after Open,
 * CheckPopupStart opens the next pending follow-up popup and sets its check flag, while the Main,
 * Retry and Shop buttons go through CheckPopup, which refuses to leave while any of those popups
 * is still owed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using lormevex;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class UIPopupResult2 : MonoBehaviour
{
	public UIPopupBestScore popupBestScore;

	public UIPopupRankup popupRankup;

	public UIPopupSaleMarket popupSaleMarket;

	public UIAchivementReward popupAchivementReward;

	public UIStageLevelUp popupStageLevelup;

	public UIPopupEndGameShop popupFinishShop;

	[HideInInspector]
	public UIPopupFindRuneStone_Result popupResult;

	/// <summary>
	/// Set true once the reward box has been opened, or up front in vehicle-experience play. Until
	/// then, CheckPopup blocks leaving in champion or clans runs that have adventure results.
	/// </summary>
	private bool isDragonGet;

	public UIButton btnMain;

	public UIButton btnShop;

	public UIButton btnRetry;

	public UIButton btnRideExperience;

	public UIResultCharacterPanel first;

	public UIResultCharacterPanel relay;

	public GameObject goOnlyAdventure;

	public GameObject goOnlyChamp;

	public GameObject objSale;

	public GameObject objMissionComplete;

	public GameObject goOnlyClans;

	public GameObject goAncientBox;

	public ParticleSystem EffAncientBox;

	private bool _isOpen;

	/// <summary>
	/// The check flags turn true when their popup is shown, so CheckPopupStart moves on to the next
	/// one and CheckPopup stops blocking on it. Open clears all of them.
	/// </summary>
	private bool _isCheckedBest;

	private bool _isCheckedRankup;

	/// <summary>
	/// True when _rankUpStep is above zero. _rankUpStep is the value passed to popupRankup.Open and
	/// GetMyLoserRankerData.
	/// </summary>
	private bool _isRankup;

	/// <summary>
	/// Marks the finish shop as already shown, while _finishShop, set in SetFinishProduct, says
	/// whether it should be offered at all.
	/// </summary>
	private bool _isfinishShop;

	private int _rankUpStep;

	[HideInInspector]
	public bool isBest;

	private bool _isPopup;

	public UILabel rankBonus;

	public UILabel rankBonusUp;

	public UILabel rankBonusPercentage;

	public UILabel totalScore;

	public UILabel totalScoreUp;

	public UILabel ringScore;

	public UILabel bossScore;

	public UILabel predictedRanking;

	public UILabel predictedRankingDesc;

	public UILabel lbBonusGold;

	public UILabel lblStagePoint;

	public UILabel lblClanScore;

	public UILabel lblClanGold;

	public UISprite ribbon;

	public UISprite ribbonTitle;

	public UISprite spTextRank;

	public UISprite spGoldOrPredictedRanking;

	public GameObject goRankBonusUp;

	public GameObject goTotalScoreUp;

	public GameObject goTotal;

	public GameObject goTitle;

	public GameObject goFirst;

	public GameObject goRelay;

	public GameObject goButtonGroup;

	public GameObject goPredictedRanking;

	public GameObject goBonusGold;

	public GameObject goSpEvent;

	public GameObject goRankBonus;

	public GameObject goTotalScore;

	[Header("BONUS")]
	public GameObject goBonusIcon;

	public GameObject goFossilIcon;

	public GameObject goFossilIcon2;

	public GameObject goFossilIcon3;

	public GameObject goFossilIcon4;

	public GameObject goFossilIcon5;

	public GameObject goFossilIcon6;

	public GameObject goFossilIcon7;

	public GameObject goFossilIcon8;

	[HideInInspector]
	public bool isLevelUp;

	private bool _isCheckedLevelup;

	private bool _finishShop;

	/// <summary>
	/// Target values cached by setResultData and Open. Each count-up coroutine runs its label from
	/// zero up to one of these.
	/// </summary>
	private long finalTotalScore;

	private long finalRankBonus;

	private long finalRingScore;

	private long finalBossScore;

	private long finalClanScore;

	private int finalClanGold;

	private int finalPredictedRanking;

	private int finalGold;

	/// <summary>
	/// Number of SOCIAL reward popups still to open; OpenReward counts it down to zero.
	/// </summary>
	private int _rewardNum;

	[Header("EXP")]
	public UISlider sliderExp;

	public UILabel lblLV;

	public UILabel lblExp;

	public UISprite sprBooster1;

	public UISprite sprBooster2;

	/// <summary>
	/// Rank-point experience before the run. Open shows the gain as rankPointExp minus this and
	/// hides the bar when the gain is zero.
	/// </summary>
	public Xint backExp;

	/// <summary>
	/// Scratch vector used to change one component of a position or scale and write it back,
	/// because Unity transform vectors are structs returned by value.
	/// </summary>
	private Vector3 vec3;

    public bool IsOpen()
	{
		return _isOpen;
	}

	/// <summary>
	/// Builds the reward-box popup once by instantiating the template under this object, then
	/// pushes it and its "Panel" and "top" children to fixed depths. Later calls do nothing while
	/// popupResult exists, and the copy stays inactive until CheckPopupStart opens it.
	/// </summary>
	public void CreateReward()
	{
		if (popupResult == null)
		{
			popupResult = (UnityEngine.Object.Instantiate(UIManager.GetInstance().popupFindRuneStone.popupResult.gameObject) as GameObject).GetComponent<UIPopupFindRuneStone_Result>();
			popupResult.transform.parent = base.transform;
			popupResult.transform.localPosition = new Vector3(0f, 0f, -16f);
			if (popupResult.transform.FindChild("Panel") != null)
			{
				popupResult.transform.FindChild("Panel").localPosition = new Vector3(0f, 0f, -20f);
			}
			if (popupResult.transform.FindChild("top") != null)
			{
				popupResult.transform.FindChild("top").localPosition = new Vector3(0f, 0f, 150f);
			}
			popupResult.isBossBox = true;
			popupResult.isStageBox = true;
			popupResult.gameObject.SetActive(false);
		}
	}

	public void Open(int rewardNum_p)
	{
		// Every optional popup and bonus icon is hidden first, so the branches below only switch
		// on what applies to this run.
		this.goSpEvent.SetActive(false);
		this._isPopup = false;
		this._isOpen = true;
		this.isDragonGet = false;
		base.gameObject.SetActive(true);
		this.popupBestScore.gameObject.SetActive(false);
		this.popupRankup.gameObject.SetActive(false);
		this.popupAchivementReward.gameObject.SetActive(false);
		this.popupStageLevelup.gameObject.SetActive(false);
		this.popupSaleMarket.gameObject.SetActive(false);
		this.goBonusIcon.SetActive(false);
		this.goFossilIcon.SetActive(false);
		this.goFossilIcon2.SetActive(false);
		this.goFossilIcon3.SetActive(false);
		this.goFossilIcon4.SetActive(false);
		this.goFossilIcon5.SetActive(false);
		this.goFossilIcon6.SetActive(false);
		this.goFossilIcon7.SetActive(false);
		this.goFossilIcon8.SetActive(false);
		this.objSale.SetActive(false);
		this.goAncientBox.SetActive(false);
		UIManager.GetInstance().sprMissionClans2.gameObject.SetActive(false);
		// The three checks run in order and each one overwrites the sprite. With several flags
		// set, the sale icon wins over the event icon, which wins over the special icon.
		if (Shop.cashSpecialProduct.Count > 0)
		{
			this.objSale.SetActive(true);
			this.objSale.GetComponent<UISprite>().spriteName = "icon_special";
		}
		if (Shop.eventAll)
		{
			this.objSale.SetActive(true);
			this.objSale.GetComponent<UISprite>().spriteName = "icon_event";
		}
		if (Shop.saleAll)
		{
			this.objSale.SetActive(true);
			this.objSale.GetComponent<UISprite>().spriteName = "icon_sale";
		}
		// The experience bar appears only when this run gained rank-point experience, and its
		// height depends on the run type.
		if (PlayerInfo.GetInstance().rankPointExp - this.backExp == 0)
		{
			this.sliderExp.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			this.sliderExp.transform.parent.gameObject.SetActive(true);
			this.vec3 = this.sliderExp.transform.parent.localPosition;
			switch (Main.GetInstance().m_runType)
			{
			    case Main.RUNTYPE.CLANS:
					this.vec3.y = -160f;
					break;
			    case Main.RUNTYPE.ADVENTURE:
					this.vec3.y = -138f;
					break;
			    default:
					this.vec3.y = -115f;
					break;
			}
			this.sliderExp.transform.parent.localPosition = this.vec3;
			// useExpBoost picks the label's NGUI colour tag and booster sprites: 1 shows booster1,
			// 2 shows booster2, 3 shows both, and any other value shows neither. The tag is closed
			// with "[-]" after the gain.
			int useExpBoost = GAME_DATA.useExpBoost;
			if (useExpBoost != 1)
			{
				if (useExpBoost != 2)
				{
					if (useExpBoost != 3)
					{
						this.lblExp.text = "[136122]";
						this.sprBooster1.gameObject.SetActive(false);
						this.sprBooster2.gameObject.SetActive(false);
					}
					else
					{
                       this.lblExp.text = "[db158a]";
                       this.sprBooster1.gameObject.SetActive(true);
                       this.sprBooster2.gameObject.SetActive(true);
					}
				}
				else
				{
					this.sprBooster1.gameObject.SetActive(false);
                    this.sprBooster2.gameObject.SetActive(true);
                    this.lblExp.text = "[256def]";
				}
			}
			else
			{
				this.sprBooster1.gameObject.SetActive(true);
				this.sprBooster2.gameObject.SetActive(false);
				this.lblExp.text = "[256def]";
			}
			this.lblExp.text = this.lblExp.text + "+" + (PlayerInfo.GetInstance().rankPointExp - this.backExp) + "[-]";
			// Avoids dividing by zero when the level has no experience range. Otherwise the fill
			// is the fraction of the range reached: with min 100, max 200 and exp 150 the slider
			// is 0.5 and the label starts with "50%".
			if (PlayerInfo.GetInstance().rankPointExpMax == PlayerInfo.GetInstance().rankPointExpMin)
			{
				this.sliderExp.sliderValue = 0f;
				this.lblExp.text = "0% (" + this.lblExp.text + ")";
			}
			else
			{
				this.sliderExp.sliderValue = (float)(PlayerInfo.GetInstance().rankPointExp - PlayerInfo.GetInstance().rankPointExpMin) / (float)(PlayerInfo.GetInstance().rankPointExpMax - PlayerInfo.GetInstance().rankPointExpMin);
				this.lblExp.text = Math.Round((double)(this.sliderExp.sliderValue * 100f)) + "% (" + this.lblExp.text + ")";
			}
			// The level is shown one-based, so rankPointLevel 0 displays as 1.
			this.lblLV.text = string.Empty + (PlayerInfo.GetInstance().rankPointLevel + 1);
		}
		this.objMissionComplete.SetActive(AdvancedMissionManager.GetInstance().checkMarkMission());
		SoundManager.GetInstance().gameover.PlaySound();
		UIEventListener.Get(this.btnMain.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickMain);
		UIEventListener.Get(this.btnRetry.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickRetry);
		UIEventListener.Get(this.btnShop.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickShop);
		UIEventListener.Get(this.btnRideExperience.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickRideExperience);
		// In vehicle-experience play, only the ride-experience button is offered.
		this.btnMain.gameObject.SetActive(!PlayerInfo.GetInstance().IsPlayVehicleExperience());
		this.btnRetry.gameObject.SetActive(!PlayerInfo.GetInstance().IsPlayVehicleExperience());
		this.btnShop.gameObject.SetActive(!PlayerInfo.GetInstance().IsPlayVehicleExperience());
		this.btnRideExperience.gameObject.SetActive(PlayerInfo.GetInstance().IsPlayVehicleExperience());
		
		// The ribbon width is reset to 606 on every open because the clans branch narrows it to
		// 560.
		this.vec3 = this.ribbon.transform.localScale;
		this.vec3.x = 606f;
		this.ribbon.transform.localScale = this.vec3;

		switch (Main.GetInstance().m_runType)
		{
		    case Main.RUNTYPE.CLANS:
				this.ribbon.spriteName = "title_camp_bg";
				this.ribbonTitle.spriteName = "title_text_camp_result";
				this.ribbonTitle.MakePixelPerfect();
				this.vec3.x = 560f;
				this.ribbon.transform.localScale = this.vec3;
				this.goOnlyClans.SetActive(true);
				this.goOnlyAdventure.SetActive(false);
				this.goOnlyChamp.SetActive(false);
				// Clan score is the first boss-damage entry plus the clan monster count, each cast
				// to int before the addition.
				this.finalClanScore = (int)GameData.number_boss_damage[0];
				this.finalClanScore += (int)GameData.number_clans_monster;
				// The fossil money bonus is a percentage: money 1000 with a bonus of 20 gives
				// RoundToInt(1000 * 1.2) = 1200.
				this.finalClanGold = Mathf.RoundToInt(GameData.GetClanMoney() * (1f + PlayerInfo.GetInstance().fossilDataDic.GetMoneyBonus() * 0.01f));
				if (PlayerInfo.GetInstance().fossilDataDic.GetMoneyBonus() > 0f)
				{
						this.goFossilIcon.SetActive(true);
						this.vec3 = this.goFossilIcon.transform.localPosition;
						this.vec3.x = 316f;
						this.vec3.y = -146f;
						// With the blue-wolf bonus, the fossil icon sits at x 364 beside the
						// blue-wolf icon; without it, the fossil icon takes over the blue-wolf
						// icon's x.
						if (GameData.isBlueWolfBonus())
						{
							this.vec3.x = 364f;
						}
						else
						{
							this.vec3.x = this.goBonusIcon.transform.localPosition.x;
						}
						this.goFossilIcon.transform.localPosition = this.vec3;
				}
				if (PlayerInfo.GetInstance().fossilDataDic.GetAddBossATK() > 0f)
				{
					this.goFossilIcon2.gameObject.SetActive(true);
				}
				UIManager.GetInstance().sprMissionClans2.gameObject.SetActive(UIManager.GetInstance().ClansReady.readyMisson.CheckMission());
				if (GAME_DATA.adventureResult.Count > 0)
				{
					this.goAncientBox.SetActive(true);
				}
				break;
		    case Main.RUNTYPE.ADVENTURE:
				this.goOnlyClans.SetActive(false);
				this.goOnlyAdventure.SetActive(true);
				this.goOnlyChamp.SetActive(false);
				this.spTextRank.gameObject.SetActive(true);
				this.ribbon.spriteName = "title_adventuremode";
				this.ribbonTitle.spriteName = "title_text_result_adventure";
				this.ribbonTitle.MakePixelPerfect();
				this.spGoldOrPredictedRanking.spriteName = "result_text_06";
				this.spGoldOrPredictedRanking.MakePixelPerfect();
				// The stage cast flag selects the rank caption sprite and moves the ranking number
				// to x 150 or 175 to fit it.
				if (GAME_DATA.currentStageInfo.cast)
				{
					this.spTextRank.spriteName = "result_text_13";
					this.predictedRanking.transform.localPosition = new Vector3(150f, this.predictedRanking.transform.localPosition.y, this.predictedRanking.transform.localPosition.z);
				}
				else
				{
					this.spTextRank.spriteName = "result_text_09";
					this.predictedRanking.transform.localPosition = new Vector3(175f, this.predictedRanking.transform.localPosition.y, this.predictedRanking.transform.localPosition.z);
				}
				this.spTextRank.MakePixelPerfect();
				this.spTextRank.transform.localPosition = new Vector3(this.spTextRank.transform.localPosition.x, this.spTextRank.transform.localPosition.y, -2f);
				this.finalPredictedRanking = GAME_DATA.currentStageInfo.rank;
				this.finalGold = GameData.GetGotMoney();
				// When the goal was reached, the gold label uses the goal gold and the stage-point
				// label ends up showing earned plus bonus points. A missed goal shows the fail
				// gold and zero points.
				if (Main.GetInstance().isGoal)
				{
					this.lbBonusGold.text = UIManager.GetCommaScore(GAME_DATA.stageLevelInfo[GAME_DATA.stageLevel].goldGoal);
					this.lblStagePoint.text = UIManager.GetCommaScore(GAME_DATA.stageLevelInfo[GAME_DATA.stageLevel].stagePoint);
					UILabel stagePointLabel = this.lblStagePoint;
					int gotStagePoint = GAME_DATA.stageGotSP + GAME_DATA.stageGotBonusSP;
					stagePointLabel.text = gotStagePoint.ToString();
					// The event banner appears only when bonus stage points were earned.
					if (GAME_DATA.stageGotBonusSP > 0)
					{
						this.goSpEvent.SetActive(true);
						this.goSpEvent.GetComponentInChildren<UILabel>().text =  GAME_DATA.spEventMSG;
					}
				}
				else
				{
					this.lbBonusGold.text = UIManager.GetCommaScore(GAME_DATA.stageLevelInfo[GAME_DATA.stageLevel].goldFail);
					this.lblStagePoint.text = "0";
				}
				this.predictedRanking.text = "0";
				break;
		    default:
				this.predictedRanking.transform.localPosition = new Vector3(175f, this.predictedRanking.transform.localPosition.y, this.predictedRanking.transform.localPosition.z);
				this.goOnlyClans.SetActive(false);
				this.goOnlyAdventure.SetActive(false);
				this.goOnlyChamp.SetActive(true);
				this.spTextRank.gameObject.SetActive(false);
				this.ribbon.spriteName = "title_champion_ranking";
				this.ribbonTitle.spriteName = "title_text_result_champion";
				this.ribbonTitle.MakePixelPerfect();
				this.spGoldOrPredictedRanking.spriteName = "result_text_05";
				this.spGoldOrPredictedRanking.MakePixelPerfect();
				this.finalGold = GameData.GetGotMoney();
				// Champion gold uses the same percentage bonus but rounds up: 101 gold with a
				// bonus of 10 gives CeilToInt(111.1) = 112.
				this.finalGold = Mathf.CeilToInt((float)this.finalGold * (1f + PlayerInfo.GetInstance().fossilDataDic.GetMoneyBonus() * 0.01f));
				this.predictedRanking.text = "0";
				if (GameData.isBlueWolfBonus())
				{
					this.goBonusIcon.SetActive(true);
				}
				if (PlayerInfo.GetInstance().fossilDataDic.GetMoneyBonus() > 0f)
				{
						this.goFossilIcon.SetActive(true);
						this.vec3 = this.goFossilIcon.transform.localPosition;
						this.vec3.y = -227f;
						if (GameData.isBlueWolfBonus())
						{
							this.vec3.x = 364f;
						}
						else
						{
							this.vec3.x = this.goBonusIcon.transform.localPosition.x;
						}
						this.goFossilIcon.transform.localPosition = this.vec3;
				}
				if (PlayerInfo.GetInstance().fossilDataDic.GetAddBossScore() > 0f)
				{
					this.goFossilIcon3.SetActive(true);
				}
				if (GAME_DATA.fossilDatas.ContainsKey("FOSSIL_010"))
				{
					this.goFossilIcon4.SetActive(true);
				}
				break;
		}
		// Outside clans runs, the four extra fossil icons share one row and are packed left to
		// right from x 318 in 48-unit steps, so only owned fossils take a slot. Owning FOSSIL_001
		// and FOSSIL_009 puts icon5 at 318 and icon7 at 366.
		if (Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
		{
			this.vec3 = this.goFossilIcon5.transform.localPosition;
			if (Main.GetInstance().m_runType == Main.RUNTYPE.ADVENTURE)
			{
				this.vec3.y = -60f;
			}
			else
			{
				this.vec3.y = -30f;
			}
			this.goFossilIcon5.transform.localPosition = this.vec3;
			this.goFossilIcon6.transform.localPosition = this.vec3;
			this.goFossilIcon7.transform.localPosition = this.vec3;
			this.goFossilIcon8.transform.localPosition = this.vec3;
			int iconIndex = 0;
			if (GAME_DATA.fossilDatas.ContainsKey("FOSSIL_001"))
			{
				this.vec3 = this.goFossilIcon5.transform.localPosition;
				this.vec3.x = 318 + iconIndex * 48;
				this.goFossilIcon5.transform.localPosition = this.vec3;
				this.goFossilIcon5.SetActive(true);
				iconIndex++;
			}
			if (GAME_DATA.fossilDatas.ContainsKey("FOSSIL_002"))
			{
				this.vec3 = this.goFossilIcon6.transform.localPosition;
				this.vec3.x = 318 + iconIndex * 48;
				this.goFossilIcon6.transform.localPosition = this.vec3;
				this.goFossilIcon6.SetActive(true);
				iconIndex++;
			}
			if (GAME_DATA.fossilDatas.ContainsKey("FOSSIL_009"))
			{
				this.vec3 = this.goFossilIcon7.transform.localPosition;
				this.vec3.x = 318 + iconIndex * 48;
				this.goFossilIcon7.transform.localPosition = this.vec3;
				this.goFossilIcon7.SetActive(true);
				iconIndex++;
			}
			if (GAME_DATA.fossilDatas.ContainsKey("FOSSIL_004"))
			{
				this.vec3 = this.goFossilIcon8.transform.localPosition;
				this.vec3.x = 318 + iconIndex * 48;
				this.goFossilIcon8.transform.localPosition = this.vec3;
				this.goFossilIcon8.SetActive(true);
				iconIndex++;
			}
        }
		this.ribbonTitle.MakePixelPerfect();
		// Tutorial step 2 overrides the button choices above so that only Main is available.
		if (UISystemPopup.GetInstance().popupTutorialGuide.GetStep() == 2)
		{
			this.btnMain.gameObject.SetActive(true);
			this.btnRetry.gameObject.SetActive(false);
			this.btnShop.gameObject.SetActive(false);
			this.btnRideExperience.gameObject.SetActive(false);
		}
		// setResultData caches the final values and starts the slide-in tweens. The character
		// panels are then made to run Init again by clearing isInit first.
		this.setResultData();
		this.first.isInit = false;
		this.relay.isInit = false;
		this.first.Init();
		this.relay.Init();
		this._rewardNum = rewardNum_p;
		// The chained assignment clears all four check flags in one statement.
		this._isCheckedLevelup = (this._isCheckedBest = (this._isCheckedRankup = (this._isfinishShop = false)));
		this._rankUpStep = RankingManager.GetInstance().GetRankUpStep();
		this._isRankup = (this._rankUpStep > 0);
		// Finish-shop eligibility is decided before the vehicle-experience override below. That
		// override marks the finish shop, best score, rank-up and reward box as handled, so only a
		// stage level-up can still hold the player.
		this.SetFinishProduct();
		if (PlayerInfo.GetInstance().IsPlayVehicleExperience())
		{
			this._isfinishShop = true;
			this._isCheckedBest = true;
			this._isCheckedRankup = true;
			this.isDragonGet = true;
		}
		// CheckPopupStart fires 2 seconds later, after the 0.5-second slide-in and the 0.3-second
		// total-panel pop have finished.
		base.Invoke("CheckPopupStart", 2f);
		NetworkManager.GetInstance().CheckEventReview();
	}

	/// <summary>
	/// The finish shop is offered only when a finish product exists, the tutorial is not at step 2,
	/// and checkStartPack returns false.
	/// </summary>
	private void SetFinishProduct()
	{
		this._finishShop = false;
		if (Shop.finishProduct != null && UISystemPopup.GetInstance().popupTutorialGuide.GetStep() != 2 && !SceneManager.GetInstance().checkStartPack())
		{
			this._finishShop = true;
		}
	}

	/// <summary>
	/// Caches the final values, resets the labels to "0" for the count-ups, and chooses between the
	/// ranking and an explanatory message. It then parks the panels off-screen and tweens them into
	/// view.
	/// </summary>
	private void setResultData()
	{
		// The rank bonus is whatever the class-bonus total holds beyond the listed parts. A total
		// of 10000 with distance 6000, other 1000, rune stone 500, ring 1500 and boss 800 leaves
		// 200.
		this.finalRankBonus = GameData.GetTotalScoreWithClassBonus() - GameData.GetScoreDistanceTotal() - GameData.GetScoreExceptedDistanceLong() - GameData.GetTotalRuneStoneScoreLong() - GameData.GetRingScore() - GameData.GetBossScore();
		this.finalTotalScore = GameData.GetTotalScoreWithClassBonus();
		this.finalRingScore = GameData.GetRingScore();
		this.finalBossScore = GameData.GetBossScore();
		this.rankBonusPercentage.text = string.Empty;
		this.rankBonus.text = "0";
		this.totalScore.text = "0";
		this.bossScore.text = "0";
		this.ringScore.text = "0";
		this.lblClanGold.text = "0";
		this.lblClanScore.text = "0";
		// Adventure runs show a message instead of the predicted ranking, either when the stage
		// was already finished today or when the cached rank is negative (the not-yet-calculated
		// text).
		if (Main.GetInstance().m_runType == Main.RUNTYPE.ADVENTURE && GAME_DATA.isFinishStageToday)
		{
			this.goPredictedRanking.SetActive(false);
			this.predictedRankingDesc.gameObject.SetActive(true);
			this.predictedRankingDesc.text = TextDatas.INFO_INVALID_TIME_STAGE;
			this.predictedRankingDesc.gameObject.transform.localPosition = new Vector3(-20f, -165f, -5f);
			this.predictedRankingDesc.gameObject.transform.localScale = new Vector3(25f, 25f, 0f);
		}
		else if (Main.GetInstance().m_runType == Main.RUNTYPE.ADVENTURE && this.finalPredictedRanking < 0)
		{
			this.goPredictedRanking.SetActive(false);
			this.predictedRankingDesc.gameObject.SetActive(true);
			this.predictedRankingDesc.text = TextDatas.INFO_NOT_YET_RANKING_CALC;
			this.predictedRankingDesc.gameObject.transform.localPosition = new Vector3(-20f, -165f, -5f);
			this.predictedRankingDesc.gameObject.transform.localScale = new Vector3(25f, 25f, 0f);
		}
		else
		{
			this.goPredictedRanking.SetActive(true);
			this.predictedRankingDesc.gameObject.SetActive(false);
		}
		this.goBonusGold.SetActive(false);
		
		if (Main.GetInstance().m_runType == Main.RUNTYPE.ADVENTURE)
		{
			this.goBonusGold.SetActive(true);
			this.goPredictedRanking.transform.localPosition = new Vector3(63f, -139f, 0f);
			this.goTotalScore.transform.localPosition = new Vector3(0f, -47f, 0f);
			this.goRankBonus.transform.localPosition = new Vector3(63f, -40f, 0f);
		}
		else
		{
			this.goPredictedRanking.transform.localPosition = new Vector3(63f, -200f, 0f);
			this.goTotalScore.transform.localPosition = new Vector3(0f, -140f, 0f);
			this.goRankBonus.transform.localPosition = new Vector3(63f, -10f, 0f);
		}
		// The panels start far above the view (y 1000 or 1100) and the button group far below it;
		// the tweens below move them into place over 0.5 seconds.
		this.goTitle.transform.localPosition = Vector3.up * 1000f;
		this.goTotal.transform.localPosition = Vector3.up * 1000f;
		this.goFirst.transform.localPosition = new Vector3(-468f, 1100f, 0f);
		this.goRelay.transform.localPosition = new Vector3(77f, 1100f, 0f);
		if (Main.GetInstance().m_runType == Main.RUNTYPE.CLANS)
		{
			this.goPredictedRanking.gameObject.SetActive(false);
			this.goRankBonus.SetActive(false);
		}
		else
		{
			this.goRankBonus.SetActive(true);
		}
		// Adventure and clans runs bring in only the first character panel at x -170, leaving the
		// relay panel off-screen. Champion runs bring in both panels side by side.
		if (Main.GetInstance().m_runType == Main.RUNTYPE.ADVENTURE || Main.GetInstance().m_runType == Main.RUNTYPE.CLANS)
		{
			HOTween.To(this.goFirst.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(-170f, 80f, 0f)).Ease(EaseType.EaseInSine));
		}
		else
		{
			HOTween.To(this.goFirst.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(-447f, 80f, 0f)).Ease(EaseType.EaseInSine));
			HOTween.To(this.goRelay.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(85f, 80f, 0f)).Ease(EaseType.EaseInSine));
		}
		this.goButtonGroup.transform.localPosition = new Vector3(0f, -1314f, 0f);
		HOTween.To(this.goTitle.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0f, -32f, 0f)).Ease(EaseType.EaseInSine));
		if (Main.GetInstance().m_runType == Main.RUNTYPE.ADVENTURE || Main.GetInstance().m_runType == Main.RUNTYPE.CLANS)
		{
			HOTween.To(this.goTotal.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(10f, 0f, 0f)).Ease(EaseType.EaseInSine));
			HOTween.To(this.goButtonGroup.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0f, -310f, 0f)).Ease(EaseType.EaseInSine));
		}
		else
		{
			HOTween.To(this.goTotal.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(10f, -10f, 0f)).Ease(EaseType.EaseInSine));
			HOTween.To(this.goButtonGroup.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0f, -310f, 0f)).Ease(EaseType.EaseInSine));
		}
		// Timed to fire just as the 0.5-second slide-in ends.
		base.Invoke("totalPanelOpen", 0.5f);
	}

	/// <summary>
	/// On the game-over screen, Escape closes the topmost item in a fixed order: system popup,
	/// shop, reward panel, then this screen's best-score, rank-up and sale popups. If none is open
	/// and the reward box is hidden, it acts like Retry, which still goes through CheckPopup.
	/// </summary>
	private void Update()
	{
		if (!this._isOpen)
		{
			return;
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (Main.GetInstance().playStatus == Main.STATUS_GAMEOVER)
			{
				if (!UISystemPopup.IsClosed())
				{
					UISystemPopup.GetInstance().CloseWithCloseEventMethod();
				}
				else if (UISystemPopup.IsPopupShop())
				{
					UISystemPopup.GetInstance().CloseShop();
				}
				else if (UISystemPopup.GetInstance().rewardPanel.gameObject.activeSelf)
				{
					UISystemPopup.GetInstance().Close();
				}
				else if (this.popupBestScore.gameObject.activeSelf)
				{
					this.popupBestScore.OnClickOk(this.popupBestScore.gameObject);
				}
				else if (this.popupRankup.gameObject.activeSelf)
				{
					this.popupRankup.OnClickOk(this.popupRankup.gameObject);
				}
				else if (this.popupSaleMarket.gameObject.activeSelf)
				{
					this.popupSaleMarket.Close();
				}
				else if (!this.popupResult.gameObject.activeSelf)
				{
					this.OnClickRetry(null);
				}
			}
		}
	}

	/// <summary>
	/// Hides the up-arrow markers and this object. HOTween.Kill with no arguments stops every
	/// running HOTween tween, not only the ones this screen started.
	/// </summary>
	public void Close()
	{
		this._isPopup = false;
		this._isOpen = false;
		this.first.goDistanceUp.SetActive(false);
		this.first.goScoreUp.SetActive(false);
		this.relay.goDistanceUp.SetActive(false);
		this.relay.goScoreUp.SetActive(false);
		this.goRankBonusUp.SetActive(false);
		this.goTotalScoreUp.SetActive(false);
        HOTween.Kill();
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Hides the five child popups without touching the screen itself or its check flags.
	/// </summary>
	public void CloseAllPopup()
	{
		this.popupRankup.gameObject.SetActive(false);
		this.popupSaleMarket.gameObject.SetActive(false);
		this.popupBestScore.gameObject.SetActive(false);
		this.popupAchivementReward.gameObject.SetActive(false);
		this.popupStageLevelup.gameObject.SetActive(false);
	}

	/// <summary>
	/// Retry, Shop and Main differ only in the target passed to SetEndGame. Each one does nothing
	/// while CheckPopup reports a pending popup.
	/// </summary>
	private void OnClickRetry(GameObject go)
	{
		if (!this.CheckPopup())
		{
			return;
		}
		this.Close();
		Main.GetInstance().SetEndGame("shop");
	}

	private void OnClickShop(GameObject go)
	{
		if (!this.CheckPopup())
		{
			return;
		}
		this.Close();
		Main.GetInstance().SetEndGame("realShop");
	}

	private void OnClickMain(GameObject go)
	{
		if (!this.CheckPopup())
		{
			return;
		}
		this.Close();
		Main.GetInstance().SetEndGame("ranking");
	}

	/// <summary>
	/// Ride-experience skips CheckPopup and returns to the ranking view with the ranking title set
	/// to normal mode.
	/// </summary>
	private void OnClickRideExperience(GameObject go)
	{
		this.Close();
		UIManager.GetInstance().rankingTitle.showType = RankingManager.TYPE.NORMAL;
		Main.GetInstance().SetEndGame("ranking");
	}

	/// <summary>
	/// Returns false while a follow-up is owed: an unopened reward box in champion or clans runs
	/// with adventure results, a pending stage max level-up, an unshown best score, or an unshown
	/// rank-up that has loser data. Otherwise it allows leaving unless the finish shop is wanted
	/// and not yet shown.
	/// </summary>
	private bool CheckPopup()
	{
		if (!this.isDragonGet && GAME_DATA.adventureResult.Count > 0 && (Main.GetInstance().m_runType == Main.RUNTYPE.CHAMPION_RANK || Main.GetInstance().m_runType == Main.RUNTYPE.CLANS))
		{
			return false;
		}
		if (GAME_DATA.isStageMaxLevelUp)
		{
			return false;
		}
		if (!this._isCheckedBest && this.isBest)
		{
			return false;
		}
		if (this._isRankup && !this._isCheckedRankup && RankingManager.GetInstance().GetMyLoserRankerData(this._rankUpStep) != null)
		{
			return false;
		}
		return !this._finishShop || this._isfinishShop;
	}

	/// <summary>
	/// Rewards and the promotion popup open alongside the chain. Each call opens at most one chain
	/// popup and sets its flag, so a later call opens the next pending one. The order is stage
	/// level-up (adventure only), best score, rank-up (champion only), reward box, then finish
	/// shop.
	/// </summary>
	public void CheckPopupStart()
	{
		this._isPopup = true;
		if (this._rewardNum > 0)
		{
			this.OpenReward();
		}
		if (this.popupSaleMarket.promotionPopupData != null)
		{
			this.popupSaleMarket.Invoke("Open", 1f);
		}
		if (Main.GetInstance().m_runType == Main.RUNTYPE.ADVENTURE && GAME_DATA.isStageMaxLevelUp)
		{
			// Clearing the flag here also releases CheckPopup's block on the level-up.
			GAME_DATA.isStageMaxLevelUp = false;
			this.popupStageLevelup.transform.parent.gameObject.SetActive(true);
			this.popupStageLevelup.gameObject.SetActive(true);
		}
		else if (!this._isCheckedBest && this.isBest)
		{
			this._isCheckedBest = true;
			this.popupBestScore.Open();
		}
		else if (Main.GetInstance().m_runType == Main.RUNTYPE.CHAMPION_RANK && this._isRankup && !this._isCheckedRankup && RankingManager.GetInstance().GetMyLoserRankerData(this._rankUpStep) != null)
		{
			this._isCheckedRankup = true;
			this.popupRankup.Open(this._rankUpStep);
		}
        else
        {
            if (!this.isDragonGet && GAME_DATA.adventureResult.Count > 0 
                && (Main.GetInstance().m_runType == Main.RUNTYPE.CHAMPION_RANK 
                    || Main.GetInstance().m_runType == Main.RUNTYPE.CLANS))
            {
                this.popupResult.Open();
                this.isDragonGet = true;
            }
            else
            {
                if (this._finishShop && !this._isfinishShop)
                {
                    this._isfinishShop = true;
                    this.popupFinishShop.Open();
                }
            }
		}
	}

	/// <summary>
	/// Loads the special product into the sale popup and opens it, but only when a special product
	/// exists.
	/// </summary>
	private void PopupTryProductMarket()
	{
		if (GAME_DATA.specialProduct != null)
		{
			this.popupSaleMarket.promotionPopupData = GAME_DATA.specialProduct;
			this.popupSaleMarket.Open();
		}
	}

	/// <summary>
	/// Plays the success sound once and opens one SOCIAL reward popup per pending reward.
	/// _rewardNum ends at zero, so a repeat call opens none.
	/// </summary>
	private void OpenReward()
	{
		SoundManager.GetInstance().missionSuccess.PlaySound();
		while (this._rewardNum > 0)
		{
			this._rewardNum--;
			UISystemPopup.OpenPopupReward("SOCIAL", string.Empty);
		}
	}

	/// <summary>
	/// Hides every up-arrow marker once the total panel has settled; it is the completion step of
	/// totalPanelOpen's tween.
	/// </summary>
	private void setUpIcon()
	{
		this.first.goDistanceUp.SetActive(false);
		this.first.goScoreUp.SetActive(false);
		this.relay.goDistanceUp.SetActive(false);
		this.relay.goScoreUp.SetActive(false);
		this.goRankBonusUp.SetActive(false);
		this.goTotalScoreUp.SetActive(false);
	}

	/// <summary>
	/// Percent growth from lastVal to curVal, computed in float, truncated toward zero and capped
	/// at 99. For example, 200 to 250 gives 25 and 100 to 500 gives 99; the long overload works the
	/// same way.
	/// </summary>
	private int getUpPercent(int lastVal, int curVal)
	{
		int percent = (int)((float)(curVal - lastVal) / (float)lastVal * 100f);
		return (percent <= 99) ? percent : 99;
	}

	private int getUpPercent(long lastVal, long curVal)
	{
		int percent = (int)((float)(curVal - lastVal) / (float)lastVal * 100f);
		return (percent <= 99) ? percent : 99;
	}

	/// <summary>
	/// Pops the total panel from triple size to normal in 0.3 seconds, then calls
	/// totalPanelComplete. Clans runs with adventure results also play the ancient-box particle
	/// effect and the success sound.
	/// </summary>
	private void totalPanelOpen()
	{
		this.goTotal.transform.localScale = Vector3.one * 3f;
		HOTween.To(this.goTotal.transform, 0.3f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseInSine).OnComplete(new TweenDelegate.TweenCallback(this.totalPanelComplete)));
		if (Main.GetInstance().m_runType == Main.RUNTYPE.CLANS && GAME_DATA.adventureResult.Count > 0)
		{
			SoundManager.GetInstance().missionSuccess.PlaySound();
			EffectManager.GetInstance().StartParticle(this.EffAncientBox);
		}
	}

	private void totalPanelComplete()
	{
		this.setUpIcon();
	}

	/// <summary>
	/// Chains the scoring: "First" starts the relay panel's scoring, and "Relay" starts the
	/// count-ups in parallel. Clans runs count clan score and gold; other runs count ring, boss,
	/// total, rank bonus and ranking-or-gold. Any other name, including null, does nothing.
	/// </summary>
	public void FinishScoring(string name)
	{
		if (name != null)
		{
			if (name == "First")
			{
				this.relay.StartScoring();
			}
			else if (name == "Relay")
			{
				if (Main.GetInstance().m_runType == Main.RUNTYPE.CLANS)
				{
					base.StartCoroutine(this.totalCalnScoreIncreasing());
					base.StartCoroutine(this.totalCalnGoldIncreasing());
				}
				else
				{
					base.StartCoroutine(this.ringScoreIncreasing());
					base.StartCoroutine(this.bossScoreIncreasing());
					base.StartCoroutine(this.totalScoreIncreasing());
					base.StartCoroutine(this.totalRankIncreasing());
					base.StartCoroutine(this.totalRankingOrGoldIncreasing());
				}
			}
		}
	}

	/// <summary>
	/// Counts up from zero every 0.05 seconds, adding a quarter of the remaining gap while it
	/// exceeds 10, then 1 per step. A target of 100 goes 25, 43, 57, 67, 75, 81, 85, 88, 91, then
	/// 92 through 100: 18 steps in about 0.9 seconds. A target of zero or less never enters the
	/// loop, leaving the "0" set by setResultData.
	/// </summary>
	private IEnumerator bossScoreIncreasing()
	{
		long scoreVal = 0L;
		while (scoreVal < this.finalBossScore)
		{
			if (this.finalBossScore - scoreVal > 10L)
			{
				scoreVal += (this.finalBossScore - scoreVal) / 4L;
			}
			else
			{
				scoreVal += 1L;
			}
			this.bossScore.text = UIManager.GetStrScore(scoreVal, false, true);
			yield return new WaitForSeconds(0.05f);
		}
		yield break;
	}

	/// <summary>
	/// Same count-up as bossScoreIncreasing, driving the ring label toward finalRingScore.
	/// </summary>
	private IEnumerator ringScoreIncreasing()
	{
		long scoreVal = 0L;
		while (scoreVal < this.finalRingScore)
		{
			if (this.finalRingScore - scoreVal > 10L)
			{
				scoreVal += (this.finalRingScore - scoreVal) / 4L;
			}
			else
			{
				scoreVal += 1L;
			}
			this.ringScore.text = UIManager.GetStrScore(scoreVal, false, true);
			yield return new WaitForSeconds(0.05f);
		}
		yield break;
	}

	/// <summary>
	/// Same count-up, driving the total label toward finalTotalScore.
	/// </summary>
	private IEnumerator totalScoreIncreasing()
	{
		long scoreVal = 0L;
		while (scoreVal < this.finalTotalScore)
		{
			if (this.finalTotalScore - scoreVal > 10L)
			{
				scoreVal += (this.finalTotalScore - scoreVal) / 4L;
			}
			else
			{
				scoreVal += 1L;
			}
			this.totalScore.text = UIManager.GetStrScore(scoreVal, false, true);
			yield return new WaitForSeconds(0.05f);
		}
		yield break;
	}

	/// <summary>
	/// Same count-up, driving the rank-bonus label toward finalRankBonus; a zero or negative
	/// remainder leaves it at "0".
	/// </summary>
	private IEnumerator totalRankIncreasing()
	{
		long rankVal = 0L;
		while (rankVal < this.finalRankBonus)
		{
			if (this.finalRankBonus - rankVal > 10L)
			{
				rankVal += (this.finalRankBonus - rankVal) / 4L;
			}
			else
			{
				rankVal += 1L;
			}
			this.rankBonus.text = UIManager.GetStrScore(rankVal, false, true);
			yield return new WaitForSeconds(0.05f);
		}
		yield break;
	}

	/// <summary>
	/// Adventure runs count toward the predicted ranking and other runs toward the gold, using int
	/// steps. A negative ranking skips the loop entirely.
	/// </summary>
	private IEnumerator totalRankingOrGoldIncreasing()
	{
		int rankingOrGold = 0;
		int targetVal;
		if (Main.GetInstance().m_runType == Main.RUNTYPE.ADVENTURE)
		{
			targetVal = this.finalPredictedRanking;
		}
		else
		{
			targetVal = this.finalGold;
		}
		while (rankingOrGold < targetVal)
		{
			if (targetVal - rankingOrGold > 10)
			{
				rankingOrGold += (targetVal - rankingOrGold) / 4;
			}
			else
			{
				rankingOrGold++;
			}
			// The label changes only when no vehicle-experience code is set; "{0:N0}" adds
			// digit-group separators.
			if (string.IsNullOrEmpty(PlayerInfo.GetInstance().playVehicleExperienceCode))
			{
				this.predictedRanking.text = string.Format("{0:N0}", rankingOrGold);
			}
			yield return new WaitForSeconds(0.05f);
		}
		yield break;
	}

	/// <summary>
	/// Same count-up, driving the clan score label toward finalClanScore.
	/// </summary>
	private IEnumerator totalCalnScoreIncreasing()
	{
		long scoreVal = 0L;
		while (scoreVal < this.finalClanScore)
		{
			if (this.finalClanScore - scoreVal > 10L)
			{
				scoreVal += (this.finalClanScore - scoreVal) / 4L;
			}
			else
			{
				scoreVal += 1L;
			}
			this.lblClanScore.text = UIManager.GetStrScore(scoreVal, false, true);
			yield return new WaitForSeconds(0.05f);
		}
		yield break;
	}

	/// <summary>
	/// Same count-up toward finalClanGold, which is widened from int to long for the comparisons
	/// and steps.
	/// </summary>
	private IEnumerator totalCalnGoldIncreasing()
	{
		long scoreVal = 0L;
		while (scoreVal < this.finalClanGold)
		{
			if (this.finalClanGold - scoreVal > 10L)
			{
				scoreVal += (this.finalClanGold - scoreVal) / 4L;
			}
			else
			{
				scoreVal += 1L;
			}
			this.lblClanGold.text =UIManager.GetStrScore(scoreVal, false, true);
			yield return new WaitForSeconds(0.05f);
		}
		yield break;
	}
}
