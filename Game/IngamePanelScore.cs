/*
 * Shows the next score the player must beat during a run, and throws that panel off screen once it
 * is passed. Init picks the source by run mode: clan runs hide the panel, adventure runs use stage
 * score bands, and other runs use the player's weekly best plus friend and clan rankings.
 * ScoreUpdate copies a passed panel onto movePanel. UpdatePanel returns early while movePanel is
 * active, so the next target is only computed when MoveUpdate ends the flight and calls
 * UpdatePanel with backupScore.
 */
using UnityEngine;
using System.Collections.Generic;
using lormevex;

public class IngamePanelScore : MonoBehaviour {
    public IngamePanel panel;
    public IngamePanel movePanel;
    public GameObject effpanel;
    public GameObject effpanelHit;

    int tmpi = 0;
    /// <summary>
    /// Latest score seen by ScoreUpdate, kept for the deferred UpdatePanel call in MoveUpdate.
    /// </summary>
    Xlong backupScore;

    List<lormevex.GameUser> list_f;//친구 순위
    List<lormevex.GameUser> list_c;//클랜 상위 랭커

    /// <summary>
    /// Sorts ascending by weekly score, so the first entry above the player's score is the nearest
    /// one to beat.
    /// </summary>
    int ListSort(lormevex.GameUser a, lormevex.GameUser b) {
        if (a.weekScore < b.weekScore) {
            return -1;
        }
        return 1;
    }
    public void Init() {
        if (Main.GetInstance().m_runType == Main.RUNTYPE.CLANS) {
            this.gameObject.SetActive(false);
            return;
        }
        this.gameObject.SetActive(true);
        //배경 갱신
        if (Main.GetInstance().m_runType != Main.RUNTYPE.ADVENTURE) {
            
            list_c = lormevex.GAME_DATA.getGroupRanking();
            list_f = lormevex.GAME_DATA.getFriendRanking();

            // The lists are only filled outside adventure mode, which is also the only mode in
            // which UpdatePanel reads them.
            list_c.Sort(ListSort);
            list_f.Sort(ListSort);

            panel.sprBase.alpha = 1f;
            panel.sprShoes.alpha = 0f;
            panel.imgLoader.gameObject.SetActive(true);
        }
        else {
            panel.sprShoes.alpha = 1f;
            panel.sprBase.alpha = 0f;
            panel.imgLoader.gameObject.SetActive(false);
        }
        //초기 하단 판넬 정의
        UpdatePanel(0);
        //상단 판넬 정보 정의
        movePanel.gameObject.SetActive(false);
        effpanel.gameObject.SetActive(false);
        effpanelHit.gameObject.SetActive(false);
    }
    public void ScoreUpdate(long score) {
        if (Main.GetInstance().playStatus == Main.STATUS_TUTORIAL) {
            return;
        }
        backupScore = score;
        //상단 판넬에 정보 채우고 이전정보는 밀어낸다.
        //하단 판넬 정보 재정의
        if (panel.gameObject.activeSelf == false) {
            return;
        }
        // Only a strictly higher score counts as passing; an equal score keeps the panel.
        if (panel.score < score) {
            panel.gameObject.SetActive(false);
            movePanel.lblName.text = panel.lblName.text;
            movePanel.lblScore.text = panel.lblScore.text;
            movePanel.sprShoes.spriteName = panel.sprShoes.spriteName;
            movePanel.sprShoes.alpha = panel.sprShoes.alpha;
            movePanel.sprBase.alpha = panel.sprBase.alpha;
            if (Main.GetInstance().m_runType != Main.RUNTYPE.ADVENTURE) {
                movePanel.imgLoader.init(panel.imgURL, false);
                movePanel.imgLoader.down(panel.imgURL);
            }

            movePanel.gameObject.SetActive(true);
            movePanel.x = 0f;
            movePanel.y = 0f;
            movePanel.dy = 0f;
            movePanel.rotation = 0f;
            movePanel.RenderRotation();
            movePanel.RenderPosition();
            // Returns at once because movePanel is now active; the real refresh happens in
            // MoveUpdate.
            UpdatePanel(score);
        }
    }
    void UpdatePanel(long score) {
        if (Main.GetInstance().playStatus == Main.STATUS_TUTORIAL) {
            panel.gameObject.SetActive(false);
            return;
        }
        if (movePanel.gameObject.activeSelf == true) {
            return;
        }
        //주력 기록 갱신용 파라미터
        if (Main.GetInstance().m_runType == Main.RUNTYPE.ADVENTURE) {

            // Scans from the last band back and takes the first one above score. Index 0 is
            // labeled TOP 50, and index i uses grade i-1 and sprite suffix 7-i, so i = 2 gives
            // btn_csg_05.
            for (this.tmpi = lormevex.GAME_DATA.stageScoreBND.Count - 1; this.tmpi >= 0; --this.tmpi) {
                if (score < lormevex.GAME_DATA.stageScoreBND[this.tmpi]) {
                    this.panel.gameObject.SetActive(true);
                    this.panel.score = lormevex.GAME_DATA.stageScoreBND[this.tmpi];
                    this.panel.lblScore.text = UIManager.GetCommaScore(this.panel.score);
                    if (this.tmpi == 0) {
                        this.panel.lblName.text = "TOP 50";
                        panel.sprShoes.spriteName = "btn_csg_07";
                    }
                    else {
                        this.panel.lblName.text = TextDatas.SHOES_GRADE[this.tmpi - 1];
                        panel.sprShoes.spriteName = "btn_csg_0" + (7 - this.tmpi).ToString();
                    }
                    panel.sprShoes.MakePixelPerfect();
                    return;
                }
            }
            // No band is above the score, so there is no target left to show.
            this.panel.gameObject.SetActive(false);
        }
        //친구 & 클랜 갱신
        else {

            this.panel.gameObject.SetActive(true);
            this.panel.score = 0;
            //내 주력 체크
            
            if (score < PlayerInfo.GetInstance().weekScore) {
                // The player's own weekly best is the target while the run is still below it.
                panel.imgURL = RankingManager.GetInstance().GetMyRankerData().faceurl;
                panel.imgLoader.init(panel.imgURL, false);
                panel.imgLoader.down(panel.imgURL);
                panel.lblName.text = RankingManager.GetInstance().GetMyRankerData().name;
                this.panel.score = PlayerInfo.GetInstance().weekScore;
                this.panel.lblScore.text = UIManager.GetCommaScore(this.panel.score);
            }
            //친구 기록 체크
            else {
                this.tmpi = 0;
                // Takes the first friend above score, which is the nearest one because the list is
                // ascending.
                for (; this.tmpi < this.list_f.Count; ++this.tmpi) {
                    if (score < this.list_f[this.tmpi].weekScore) {
                        panel.imgURL = this.list_f[this.tmpi].image_url;
                        panel.lblName.text = this.list_f[this.tmpi].f_Nick;
                        this.panel.score = this.list_f[this.tmpi].weekScore;
                        this.panel.lblScore.text = UIManager.GetCommaScore(this.panel.score);
                        break;
                    }
                }
                //클랜 상위 랭커
                this.tmpi = 0;
                for (; this.tmpi < this.list_c.Count; ++this.tmpi) {
                    // A clan entry may replace the target when it is lower than the target, when
                    // the player has already passed the target, or when there is none. Example:
                    // score 500, friend target 800, clan scores 300, 600, 900; 300 is not above
                    // 500 but 600 is, so the target becomes 600.
                    if (panel.score > this.list_c[this.tmpi].weekScore || score > panel.score || panel.score == 0) {
                        if (score < this.list_c[this.tmpi].weekScore) {
                            if (this.list_c[this.tmpi].weekOptionsList != null
                             && this.list_c[this.tmpi].weekOptionsList.Count > 0
                             && !string.IsNullOrEmpty(this.list_c[this.tmpi].weekOptionsList[0])) {
								
								// The image name comes from option index 8 when it exists, with
								// one value mapped to a different file name; otherwise the URL is
								// empty.
								panel.imgURL = this.list_c[this.tmpi].weekOptionsList.Count > 8 ? string.Format("http://cdn.example/res/champ_profiles/profile3_CHAR{0}.png", this.list_c[this.tmpi].weekOptionsList[8]) : string.Empty;
                                if (this.list_c[this.tmpi].weekOptionsList.Count > 8 && this.list_c[this.tmpi].weekOptionsList[8] == "29") {
                                    panel.imgURL = "http://cdn.example/res/champ_profiles/profile3_CHAR" + "29N" + ".png";
                                }

                            }
                            else {
                                panel.imgURL = string.Empty;
                            }
                            panel.lblName.text = this.list_c[this.tmpi].f_Nick;
                            this.panel.score = this.list_c[this.tmpi].weekScore;
                            this.panel.lblScore.text = UIManager.GetCommaScore(this.panel.score);
                            break;
                        }
                    }
                }
                //순위권 밖
                if(panel.score == 0)
				{
					// A score of 0 means no friend or clan entry is above the player, so the panel
					// is hidden.
					this.panel.gameObject.SetActive(false);
				}
				else
				{
					panel.imgLoader.init(panel.imgURL, false);
					panel.imgLoader.down(panel.imgURL);
				}

            }
        }
    }

    public void MoveUpdate() {
        if (movePanel.gameObject.activeSelf == false) {
            return;
        }
        // dy drops by 80 on every call, regardless of frame time, while x and rotation advance per
        // second of smoothed frame time.
        this.movePanel.dy -= 80f;
        this.movePanel.x += 900f * Time.smoothDeltaTime;
        this.movePanel.y += this.movePanel.dy * Time.smoothDeltaTime;
        this.movePanel.rotation += 2400f * Time.smoothDeltaTime;
        this.movePanel.RenderRotation();
        // Below -700 the flight ends. The panel comes back and is refilled from the latest score,
        // and if it is still visible the effect object is turned off and on so the effect
        // restarts.
        if (this.movePanel.y < -700f) {
            movePanel.gameObject.SetActive(false);
            panel.gameObject.SetActive(true);
            UpdatePanel((long)backupScore);
            if (panel.gameObject.activeSelf) {
                this.effpanel.gameObject.SetActive(false);
                this.effpanel.gameObject.SetActive(true);
            }
        }
        this.movePanel.RenderPosition();
    }

}
