/*
 * Shows the end-of-run result popup. Open takes the final distance, score, coin and rank values
 * from GameData and RankingManager, resets the on-screen counters to zero, wires the buttons and
 * schedules delayed reward and sale popups. While the popup is open, Update runs a step machine
 * that eases each counter toward its target in turn: distance, score before relay, score after
 * relay, total score, then coins. After that it downloads the passing-friend faces and reveals
 * them one at a time, driven by FaceStep callbacks. Every open frame rewrites all labels from the
 * counters, and Escape closes the topmost overlay.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPopupResult : MonoBehaviour
{
    public UILabel lblBestScore;
    public UILabel lblDistance;
    public UILabel lblDistance2;
    public UILabel lblScore;
    public UILabel lblScore2;
    public UILabel lblScoreBonusPercent;
    public UILabel lblTotalScore;

    public UILabel lblRuneStoneBonus;
    public UILabel lblRuneStoneBonus2;

    public UILabel lblGetCoin;
    public UILabel lblGetCoinBonusPercent;
    // 페이스북 친구들을 상대로 거리보너스.
    public UILabel lblBonusCoin;
    public UILabel lblGetRankPointBonusRercent;
	//캐릭터 루네스톤 보너스 출력 라벨
    public UILabel lblRuneStoneCharBonus;
    public UILabel lblRuneStoneCharBonus2;

    public PhotoDownLoader[] faces;
    public GameObject[] faceObjects;
    public ParticleSystem[] faceOpenEffects;

    public GameObject popupRoot;

    public UILabel lblRivalUpRank;
    public UILabel lblRivalUpName;
    public UILabel lblRivalUpScore;

    public UILabel lblRivalDownRank;
    public UILabel lblRivalDownName;
    public UILabel lblRivalDownScore;

    public UIPopupBestScore popupBestScore;
    public UIPopupRankup popupRankup;
    public UIPopupSaleMarket popupSaleMarket;

    public UILabel lblLastSpurtInfo;
    
    public UIButton returnBtn;
    public UIButton btnLevelUp;
    public UIButton btnRealShop;
    public UISprite sprSale;

    public MissionSlot[] missionSlots;
    public GameObject pnlRival;
    public GameObject pnlPassingFriends;
    public GameObject pnlJoinWorldRanking;
    public UIButton btnChampSetting;

	public UICheckbox cb_info;                          //정보패널열기 체크박스
	public UICheckbox cb_mission;                       //미션패널열기 체크박스

	public UISprite comIcon_Mission; //미션찾았을때 마크

	//panel
	public GameObject infoPnl;
	public GameObject missionPnl;

    /// <summary>
    /// Counters shown on screen (_now*) and the final values they ease toward (_target*); Open
    /// zeroes the counters and fills the targets.
    /// </summary>
    float _nowDistance;
    long _nowTotalScore;
    long _targetTotalScore;
    long _nowPoint;
    long _nowPoint2;
    int _nowCoin;
    long _targetDistance;
    long _targetPoint;
    long _targetPoint2;
    int _targetCoin;
    int _bonusMoney;

    /// <summary>
    /// Gates all counting and label refresh in Update; only Open sets it and only Close clears it.
    /// </summary>
    bool _isOpen;

    /// <summary>
    /// Step order in Update is 0, 1, -1, 2, 3, 4, 5, 6, 7, 8; -1 is the after-relay score leg
    /// between steps 1 and 2, and 6 and 8 are idle states left only by a FaceStep callback.
    /// </summary>
    int _step;
    /// <summary>
    /// Index of the last revealed friend face; step 5 sets it to -1 so the first increment in step
    /// 7 gives 0.
    /// </summary>
    int _faceIndex;
    int _selectedItemSlot;

    bool _isCheckedBest;
    /// <summary>
    /// When true, CheckPopupStart opens the best-score popup once per Open.
    /// </summary>
    public bool isBest;

    bool _isRankup;
    bool _isCheckedRankup;
    /// <summary>
    /// Copied from RankingManager in Open; a value above zero marks a rank-up and is passed to
    /// popupRankup.Open.
    /// </summary>
    int _rankUpStep;

    /// <summary>
    /// Number of reward popups still to show; OpenReward counts it down to zero.
    /// </summary>
    int _rewardNum;

    #region getter&setter
    public bool IsOpen()
    {
        return _isOpen;
    }
    #endregion

    /// <summary>
    /// The argument is how many reward popups to show one second after opening; zero or less
    /// schedules none.
    /// </summary>
    public void Open(int rewardNum_p)
    {
        sprSale.gameObject.SetActive(lormevex.Shop.saleAll);
        _isOpen = true;

        gameObject.SetActive(true);
        popupRoot.gameObject.SetActive(true);

        // Each handler is removed before it is added so repeated Open calls don't stack duplicate
        // click handlers.
        UIEventListener.Get(returnBtn.gameObject).onClick -= OnSelectReturn;
        UIEventListener.Get(returnBtn.gameObject).onClick += OnSelectReturn;
        UIEventListener.Get(btnLevelUp.gameObject).onClick -= OnClickGoShop;
        UIEventListener.Get(btnLevelUp.gameObject).onClick += OnClickGoShop;
        // Direct assignment replaces any earlier handler on these two buttons instead of adding to
        // it.
        UIEventListener.Get(btnRealShop.gameObject).onClick = OnClickGoRealShop;

        UIEventListener.Get(btnChampSetting.gameObject).onClick = OnClockGoChampSetting;

        _targetDistance = GameData.GetDistance();
        _targetPoint = GameData.GetScoreExceptedDistance_beforeRelay();
        _targetPoint2 = GameData.GetScoreExceptedDistance_afterRelay();
        _targetTotalScore = GameData.GetTotalScoreWithClassBonus();
        _targetCoin = GameData.GetGotMoney();
        _nowCoin = 0;

        _nowDistance = 0;
        _nowPoint = 0;
        _nowPoint2 = 0;
        _nowTotalScore = 0;

        _step = 0;

        _bonusMoney = 0;

        _rankUpStep = 0;

        _isCheckedBest = false;
        _isCheckedRankup = false;
        _isRankup = false;

        // Overwrites the reset just above; only a value above zero counts as a rank-up.
        _rankUpStep = RankingManager.GetInstance().GetRankUpStep();

        if (_rankUpStep > 0)
        {
            _isRankup = true;
        }
        else
        {
            _isRankup = false;
        }

        lblBestScore.text = string.Format(TextDatas.RESULT_SCORE, UIManager.GetCommaScore(PlayerInfo.GetInstance().bestScore));

        // Rival neighbours are filled only on the WORLD map; other maps show the
        // join-world-ranking panel instead.
        if (PlayerInfo.GetInstance().mapType == "WORLD")
        {
            pnlRival.gameObject.SetActive(true);
            pnlJoinWorldRanking.SetActive(false);

            RankerData myWorldUp = RankingManager.GetInstance().GetMyWorldUp();
            RankerData myWorldDown = RankingManager.GetInstance().GetMyWorldDown();

            // With no neighbour above, the three labels are blanked so values from an earlier
            // result don't linger.
            if (myWorldUp == null)
            {
				lblRivalUpRank.text = string.Empty;
				lblRivalUpName.text = string.Empty;
				lblRivalUpScore.text = string.Empty;
            }
            else
            {
                lblRivalUpRank.text = string.Format(TextDatas.INFO_RANK, myWorldUp.rank.ToString());
                // An empty display name falls back to the user id.
                if (!string.IsNullOrEmpty(myWorldUp.name))
                {
                    lblRivalUpName.text = UIManager.GetShortID(myWorldUp.name);
                }
                else
                {
                    lblRivalUpName.text = UIManager.GetShortID(myWorldUp.userId);
                }
                lblRivalUpScore.text = UIManager.GetCommaScore(myWorldUp.score);
            }

            if (myWorldDown == null)
            {
				lblRivalDownRank.text = string.Empty;
				lblRivalDownName.text = string.Empty;
				lblRivalDownScore.text = string.Empty;
            }
            else
            {
                lblRivalDownRank.text = string.Format(TextDatas.INFO_RANK, myWorldDown.rank.ToString());
                lblRivalDownName.text = UIManager.GetShortID(myWorldDown.name);
                lblRivalDownScore.text = UIManager.GetCommaScore(myWorldDown.score);
            }
        }
        else
        {
            pnlRival.gameObject.SetActive(false);
            pnlJoinWorldRanking.SetActive(true);
        }

        SoundManager.GetInstance().gameover.PlaySound();

        animation.Play();

        lblScoreBonusPercent.text = string.Empty;

        if (GameData.isBlueWolfBonus() == true)
        {
            lblGetCoinBonusPercent.text = "x2";
        }
        else
        {
            lblGetCoinBonusPercent.text = string.Empty;
        }

        // This plain comma-formatted value is what stays shown, since it replaces the text set
        // earlier in Open.
        lblBestScore.text = UIManager.GetCommaScore(PlayerInfo.GetInstance().bestScore);
        lblBonusCoin.text = "0";

        // All faces start hidden; step 7 of Update reveals them one by one.
        for (int i = 0; i < faceObjects.Length; ++i)
        {
            faceObjects[i].SetActive(false);
        }

        _rewardNum = rewardNum_p;

        // The reward popups open one second later so they appear over the running count.
        if(_rewardNum > 0)
        {
            Invoke("OpenReward", 1);
        }

        NetworkManager.GetInstance().CheckEventReview();

        // The sale popup opens after one second, and only when promotion data is present.
        if(popupSaleMarket.promotionPopupData != null)
        {  
            popupSaleMarket.Invoke("Open",1);            
        }

        RefreshMissions();

		// This runs before the delayed Invokes fire, so it hides popups left from an earlier show
		// without cancelling the reward and sale popups just scheduled.
		CloseAllPopup();
		refreshMissionInfo();

		// The info tab opens checked and the mission tab unchecked; OnActivate then applies these
		// states to the panels.
		cb_info.isChecked = true;
		cb_mission.isChecked = false;

		OnActivate(true);
    }

    public void CloseAllPopup()
    {
        popupRankup.gameObject.SetActive(false);    
        popupSaleMarket.gameObject.SetActive(false);
        popupBestScore.gameObject.SetActive(false);
    }

    void PopupTryProductMarket()
    {
        if (lormevex.GAME_DATA.specialProduct != null)
        {
            popupSaleMarket.promotionPopupData = lormevex.GAME_DATA.specialProduct;
            popupSaleMarket.Open();
        }
    }

    /// <summary>
    /// The best-score popup has priority. The rank-up popup can open only on a later call, after
    /// the best score has been handled or when it is not a best. It also needs a non-null result
    /// from GetMyLoserRankerData(1). Each popup opens at most once per Open.
    /// </summary>
    public void CheckPopupStart()
    {
        if (!_isCheckedBest && isBest)
        {
            _isCheckedBest = true;
            popupBestScore.Open();
        }
        else if (!_isCheckedRankup && _isRankup && RankingManager.GetInstance().GetMyLoserRankerData(1) != null)
        {
            _isCheckedRankup = true;
            popupRankup.Open(_rankUpStep);
        }
    }

    /// <summary>
    /// Plays the success sound once, then opens one SOCIAL reward popup per pending count and
    /// leaves _rewardNum at zero.
    /// </summary>
    void OpenReward()
    {
        SoundManager.GetInstance().missionSuccess.PlaySound();
        while (_rewardNum > 0)
        {
            --_rewardNum;
            UISystemPopup.OpenPopupReward("SOCIAL", string.Empty);
        }
    }

    /// <summary>
    /// Clearing _isOpen stops the counting and label refresh in Update. The Escape check there
    /// still runs because it sits outside that gate.
    /// </summary>
    public void Close()
    {
        _isOpen = false;
        
        gameObject.SetActive(false);
    }

    public void RefreshMissions()
    {
        // Guests return early, so the mission mark is not refreshed for them.
        if (NetworkManager.isGuest == true)
            return;

		AdvancedMissionManager instance = AdvancedMissionManager.GetInstance();

		UnityEngine.Debug.LogError("미션 Refresh");

		refreshMissionInfo();
    }

    public void RefreshShoesNum()
    {
    }

    /// <summary>
    /// Shows the level-up notice only while the result popup is open.
    /// </summary>
    public void UpdateLevelUp()
    {
        if (_isOpen == true)
        {
            UISystemPopup.OpenPopup(string.Empty, "LEVEL UP!! : " + PlayerInfo.GetInstance().GetLevel(), "ok");
        }
    }

    private void OnClickBuyItem(GameObject go)
    {
        NetworkManager.GetInstance().SendBuyItem(_selectedItemSlot, 1);
    }

    /// <summary>
    /// Each navigation handler closes the popup first, then passes its destination name to
    /// Main.SetEndGame.
    /// </summary>
    void OnClickGoRealShop(GameObject go)
    {
        Close();
        Main.GetInstance().SetEndGame("realShop");
    }

    void OnClickGoShop(GameObject go)
    {
        Close();
        Main.GetInstance().SetEndGame("shop");
    }

    void OnClockGoChampSetting(GameObject go)
    {
        Close();
        Main.GetInstance().SetEndGame("champSetting");
    }

    #region void Update()
    void Update()
    {
        if (_isOpen == true)
        {
            switch (_step)
            {
                case 0:
                    {
                        // The counter eases out by adding a quarter of the remaining gap until
                        // within 10, then steps by 1 per frame. Example with target 1000: 0 → 250
                        // → 437 → 577, and so on. The gap is integer-divided before it is added.
                        if (_targetDistance > (int)_nowDistance + 10)
                        {
                            _nowDistance += (_targetDistance - (int)_nowDistance) / 4;
                        }
                        else if (_targetDistance > _nowDistance)
                        {
                            ++_nowDistance;
                        }
                        else
                        {
                            _nowDistance = _targetDistance;
                            _step = 1;
                        }

                        // While distance counts, the total score label shows just the distance.
                        _nowTotalScore = (int)_nowDistance;
                    }
                    break;

                case 1:
                    {
                        // When the counter is near long.MaxValue it snaps to the target so the +10
                        // comparison below can't overflow.
                        if (_nowPoint > long.MaxValue - 20)
                        {
                            _nowPoint = _targetPoint;
                            _step = -1;
                        }
                        else if( _targetPoint > (_nowPoint + 10) )
                        {
                            // The quarter gap is rounded through float, so it is always at least 3
                            // while the gap is above 10.
                            _nowPoint += Mathf.RoundToInt( (float)(_targetPoint - _nowPoint)/4.0f );
                        }
                        else if (_targetPoint > _nowPoint)
                        {
                            ++_nowPoint;
                        }
                        else
                        {
                            _nowPoint = _targetPoint;
                            _step = -1;
                        }

                        // The total shown is the sum of the counted parts; the class bonus appears
                        // only when step 2 counts it up to _targetTotalScore.
                        _nowTotalScore = (long)_nowDistance + _nowPoint + _nowPoint2;
                    }
                    break;
                case -1:
                    {
                        if (_nowPoint2 > long.MaxValue - 20)
                        {
                            _nowPoint2 = _targetPoint2;
                            _step = 2;
                        }
                        else if (_targetPoint2 > (_nowPoint2 + 10))
                        {
                            _nowPoint2 += Mathf.RoundToInt((float)(_targetPoint2 - _nowPoint2) / 4.0f);
                        }
                        else if (_targetPoint2 > _nowPoint2)
                        {
                            ++_nowPoint2;
                        }
                        else
                        {
                            _nowPoint2 = _targetPoint2;
                            _step = 2;
                        }

                        _nowTotalScore = (long)_nowDistance + _nowPoint + _nowPoint2;
                    }
                    break;
                case 2:
                    {
                        // The total eases from the summed parts to the final total with class
                        // bonus, using the same quarter-then-one rule.
                        if (_targetTotalScore > _nowTotalScore + 10)
                        {
                            _nowTotalScore += (_targetTotalScore - _nowTotalScore) / 4;
                        }
                        else if (_targetTotalScore > _nowTotalScore)
                        {
                            ++_nowTotalScore;
                        }
                        else
                        {
                            _nowTotalScore = _targetTotalScore;
                            _step = 3;
                        }
                    }
                    break;

                case 3:
                    {
                        // A quarter of the gap never overshoots, so the coin count ends exactly at
                        // the target; a target of zero moves straight to step 4.
                        if (_targetCoin > _nowCoin + 10)
                        {
                            _nowCoin += (_targetCoin - _nowCoin) / 4;
                        }
                        else if (_targetCoin > _nowCoin)
                        {
                            ++_nowCoin;
                        }
                        else
                        {
                            _step = 4;
                        }
                    }
                    break;

                case 4:
                    {
	                    _step = 5;
                    }
                    break;

                case 5:
                    {
                    // 실제 페이스 다운로드
                    List<string> urls = Main.GetInstance().passingFriendFaceUrls;                    
                    for (int i = 0; i < urls.Count; ++i)
                    {
                        faces[i].init(urls[i], false);
                    }

                    // Step 6 waits until this callback sets step 7, which gives the textures time
                    // to load.
                    Invoke("FaceStep", 0.1f);                    
                    _step = 6;
                    _faceIndex = -1;
                    }
                    break;

                case 6:
                    {
                        // UISprite의 texture읽는시간을 기다림.
                    }
                    break;

                case 7:
                    {
                        ++_faceIndex;
                        // Each FaceStep reveals one face. When the URLs run out or the
                        // passing-friends panel is inactive, no further FaceStep is scheduled and
                        // the machine stays at step 8.
                        if (_faceIndex < Main.GetInstance().passingFriendFaceUrls.Count && pnlPassingFriends.active)
                        {
                            _bonusMoney = (int)GameData.friendPassingBonusMoney[_faceIndex];
                            // Shows the bonus for the face being revealed and replaces the
                            // previous face's amount rather than adding to it.
                            lblBonusCoin.text = "+" + UIManager.GetCommaScore(_bonusMoney);
                            faceObjects[_faceIndex].gameObject.SetActive(true);
                            faceOpenEffects[_faceIndex].Play();
                            SoundManager.GetInstance().passingFriend.PlaySound();

                            Invoke("FaceStep", 0.1f);
                        }

                        _step = 8;
                    }
                    break;
            }
            // A relay run shows both legs' final distances straight from GameData. A single run
            // shows the counting _nowDistance, and the second label shows "---".
            if (GameData.isRelay == true)
            {
                float displayDis_before = GameData.GetDistance_beforeRelay();
                float displayDis_after = GameData.GetDistance_afterRelay();

                // Distances are in tenths: 1234 shows as 123.4, while 1230 divides to the whole
                // number 123 and gets ".0" added to make 123.0.
                if (displayDis_before % 10 == 0)
                {
                    lblDistance.text = string.Format(TextDatas.RESULT_DISTANCE, (displayDis_before / 10).ToString() + ".0");
                }
                else
                {
                    lblDistance.text = string.Format(TextDatas.RESULT_DISTANCE, (displayDis_before / 10).ToString());
                }
                // The multiplier is shown as three digits of hundredths: 1.5 becomes X150 and 0.5
                // becomes X050.
                lblDistance.text = lblDistance.text + string.Format("X{0:D3}", (int) Mathf.Round(GameData.distance_score_before_multiple * 100f));

                if (displayDis_after % 10 == 0)
                {
                    lblDistance2.text = string.Format(TextDatas.RESULT_DISTANCE, (displayDis_after / 10).ToString() + ".0");
                }
                else
                {
                    lblDistance2.text = string.Format(TextDatas.RESULT_DISTANCE, (displayDis_after / 10).ToString());
                }
                lblDistance2.text = lblDistance2.text + string.Format("X{0:D3}", (int) Mathf.Round(GameData.distance_score_after_multiple * 100f));

                lblDistance.text = string.Format(TextDatas.SCORE, lblDistance.text);
                lblDistance.gameObject.transform.localScale = new Vector3(18, 18, 18);

                lblDistance2.text = string.Format(TextDatas.SCORE, lblDistance2.text);
                lblDistance2.gameObject.transform.localScale = new Vector3(18, 18, 18);
			}
			else
			{
				if (_nowDistance % 10 == 0)
				{
					lblDistance.text = string.Format(TextDatas.RESULT_DISTANCE, (_nowDistance / 10).ToString() + ".0");
				}
				else
				{
					lblDistance.text = string.Format(TextDatas.RESULT_DISTANCE, (_nowDistance / 10).ToString());
				}
				lblDistance.text = lblDistance.text + string.Format("X{0:D3}", (int) Mathf.Round(GameData.distance_score_before_multiple * 100f));
				lblDistance.text = string.Format(TextDatas.SCORE, lblDistance.text);
				lblDistance.gameObject.transform.localScale = new Vector3(18, 18, 18);

                lblDistance2.text = "---";
            }

            // These labels are rewritten every open frame from the counters, so they animate
            // together with the steps above.
            lblScore.text = string.Format(TextDatas.RESULT_SCORE, UIManager.GetCommaScore(_nowPoint));
            lblScore2.text = string.Format(TextDatas.RESULT_SCORE, UIManager.GetCommaScore(_nowPoint2));
            lblTotalScore.text = UIManager.GetCommaScore(_nowTotalScore);
            lblGetCoin.text = "+" + UIManager.GetCommaScore(_nowCoin);

            #region 루네스톤 보너스 라벨에 관하여
            lblRuneStoneBonus.text = string.Format(TextDatas.SCORE, UIManager.GetCommaScore(GameData.GetTotalRuneStoneScore_beforeRelay()));
			lblRuneStoneCharBonus.text = string.Empty;
			lblRuneStoneCharBonus2.text = string.Empty;

			// The character rune stone bonus is a fraction shown as a percent: 0.25 becomes +25%.
			// The label stays empty when the bonus is zero.
			if (PlayerInfo.GetInstance().nowPlayingRuneStoneBonus0 > 0)
			{
				lblRuneStoneCharBonus.text = "+" + Mathf.Round((float)PlayerInfo.GetInstance().nowPlayingRuneStoneBonus0*100) + "%";
			}
			lblRuneStoneBonus2.text = string.Format(TextDatas.SCORE, UIManager.GetCommaScore(GameData.GetTotalRuneStoneScore_afterRelay()));
			if (PlayerInfo.GetInstance().nowPlayingRuneStoneBonus1 > 0)
			{
				lblRuneStoneCharBonus2.text = "+" + Mathf.Round((float)PlayerInfo.GetInstance().nowPlayingRuneStoneBonus1*100) + "%";
			}
            #endregion

            // The last-spurt gain is shown only when both recorded scores are positive; otherwise
            // it shows 0.
            if (GameData.display_score_lastspurt_before > 0 && GameData.display_score_lastspurt_after > 0)
            {
                int displayedScore = (int)GameData.display_score_lastspurt_after - (int)GameData.display_score_lastspurt_before;
                lblLastSpurtInfo.text = string.Format(TextDatas.SCORE, UIManager.GetCommaScore(displayedScore));
            }
            else
            {
                lblLastSpurtInfo.text = string.Format(TextDatas.SCORE, "0");
            }

            // This value is already a percentage and is only rounded, unlike the rune stone
            // fractions above.
            if (PlayerInfo.GetInstance().nowPlayingRankPointBonusPercent > 0f)
            {
                lblScoreBonusPercent.text = "+" + Mathf.Round(PlayerInfo.GetInstance().nowPlayingRankPointBonusPercent) + "%";
            }
            else
            {
                lblScoreBonusPercent.text = string.Empty;
            }

            // The class-bonus part is the total with class bonus minus the distance score, the
            // non-distance score and the rune stone score.
            lblGetRankPointBonusRercent.text = string.Format(TextDatas.SCORE, UIManager.GetCommaScore(GameData.GetTotalScoreWithClassBonus() - GameData.GetScoreDistanceTotal() - GameData.GetScoreExceptedDistanceLong() - GameData.GetTotalRuneStoneScoreLong()));

        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is handled only in STATUS_GAMEOVER, and is checked even while this popup is
            // closed.
            if (Main.GetInstance().playStatus == Main.STATUS_GAMEOVER)
            {
                // Escape closes only the topmost layer, in this order: system popup, shop, reward
                // panel, best score, rank-up, sale market. With none open, it leaves to the
                // ranking screen just as the return button does.
                if (UISystemPopup.IsClosed() == false)
                {
                    UISystemPopup.GetInstance().CloseWithCloseEventMethod();
                }
                else if (UISystemPopup.IsPopupShop() == true)
                {
                    UISystemPopup.GetInstance().CloseShop();
                }
                else if (UISystemPopup.GetInstance().rewardPanel.gameObject.activeSelf == true)
                {
                    UISystemPopup.GetInstance().Close();
                }
                else if (popupBestScore.gameObject.activeSelf == true)
                {
                    popupBestScore.OnClickOk(popupBestScore.gameObject);
                }
                else if (popupRankup.gameObject.activeSelf == true)
                {
                    popupRankup.OnClickOk(popupRankup.gameObject);
                }
                else if (popupSaleMarket.gameObject.activeSelf == true)
                {
                    popupSaleMarket.Close();
                }
                else
                {
                    OnSelectReturn(null);
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Invoke target that moves Update to step 7, so one more face is revealed on the next frame.
    /// </summary>
    void FaceStep()
    {
        _step = 7;
    }

	void refreshMissionInfo()
	{
		//임무수행이 끝나면 임무수행 마크를 비활성화한다.
		bool isMark = AdvancedMissionManager.GetInstance().checkMarkMission();
		// The mission mark is shown exactly when checkMarkMission returns true.
		comIcon_Mission.gameObject.SetActive(isMark);
	}

    void OnSelectReturn(GameObject go)
    {
        Close();
        Main.GetInstance().SetEndGame("ranking");
    }

    /// <summary>
    /// The game restarts only when IsEnoughShoesAndPopup(0) returns true; loading starts before the
    /// popup closes.
    /// </summary>
    void OnSelectRestart(GameObject go)
    {
        if (UIManager.GetInstance().IsEnoughShoesAndPopup(0))
        {
            SceneManager.GetInstance().GoGameWithLoading();
            Close();
        }
    }

	void OnActivate(bool check)
	{
		//Active되었을경우에만 체크하게 한다.
		if(check)
		{
			// Each panel's visibility mirrors its checkbox; a false argument leaves both panels as
			// they are.
			infoPnl.SetActive(cb_info.isChecked);
			missionPnl.SetActive(cb_mission.isChecked);
		}
	}
}
