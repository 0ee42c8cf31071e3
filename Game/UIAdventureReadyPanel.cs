/*
 * Drives the adventure ready screen for one day's stage: title, difficulty, the player's score and
 * rank band, reward chests, a live countdown and the run button's state. Open derives the day
 * index m_day from GAME_DATA.stageDowKey, fills the one-time parts and calls Refresh; Update then
 * recomputes the stage timing flags every frame while the scene is in the menu. Starting a run
 * passes three gates in order: a character must be set for the day, the checked items must pass
 * the item panel's CheckPrice, and the shoe check and start cooldown must allow it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using lormevex;

public class UIAdventureReadyPanel : MonoBehaviour {
	public UIPopupDungeonBox	popupDungeonBox;
	
	public UIButton			BtnGoList;
	public UIButton			BtnAdventureStart;
	public UIButton			BtnDifficult;
	public UIButton			BtnPopupStageInfo;
	public UIButton			BtnAdventureSetting;
	
	public UIAdventureDifficult	popupDifficult;
	
	public UISprite				spTitle;
	public UISprite				spShoesIcon;
	public UILabel[]			lblRankName;
	public UILabel[]			lblRankBND;
	public UILabel[]			lblRankChest;
	public UILabel[]			lblRankChestCnt;
	public UISprite[]			spRankChest;
	public UILabel				lblName;
	public UILabel				lblScore;
	public UILabel				lblRate;
	public UILabel				lblTimeComment;

	public UISprite			spDifficult;
	public UISprite			spDifficultPlaying;
	public UISprite			spCurrent;
	public UISprite			spNeedSetting;
	public UILabel 			lblShoes;
	public UISprite 			spRecommendSetting;
	public PhotoDownLoader 	profile;
	
	public UIAdventureReadyItem rightItemPanel;
	
	public UISprite spRunButton;
	public UISprite spRunBubble;
	
	int _leftTotalSec;
	int _tmpSec;
	int _leftDay;
	int _leftHour;
	int _leftMin;
	int _leftSec;
	string timeText;
	/// <summary>
	/// -1 means Open has not run yet; Update skips the countdown until then.
	/// </summary>
	int m_day = -1;
	
	private bool isBtn = false;
	
	private static Dictionary<string, int> ir;

	/// <summary>
	/// Resets the panel to its fixed resting position; used on wake and again just before leaving
	/// for a game.
	/// </summary>
	public void SetBasePosition() {
		transform.localPosition = new Vector3( 1231f, 0f, 0f );
	}
	
	void Awake() {
		SetBasePosition();
		
		// Each handler is removed before being added so that a second Awake never leaves a button
		// with two subscriptions.
		UIEventListener.Get(BtnGoList.gameObject).onClick -= OnGoAdventureList;
		UIEventListener.Get(BtnGoList.gameObject).onClick += OnGoAdventureList;
		
		UIEventListener.Get(BtnAdventureStart.gameObject).onClick -= OnGoAdventureStart;
		UIEventListener.Get(BtnAdventureStart.gameObject).onClick += OnGoAdventureStart;
		
		UIEventListener.Get(BtnDifficult.gameObject).onClick -= OnOpenDifficult;
		UIEventListener.Get(BtnDifficult.gameObject).onClick += OnOpenDifficult;
		
		UIEventListener.Get(BtnPopupStageInfo.gameObject).onClick -= OnClickStageInfo;
		UIEventListener.Get(BtnPopupStageInfo.gameObject).onClick += OnClickStageInfo;

		UIEventListener.Get(BtnAdventureSetting.gameObject).onClick -= OnClickAdventureSetting;
		UIEventListener.Get(BtnAdventureSetting.gameObject).onClick += OnClickAdventureSetting;
		
		int i = 0;
		// Labels from index 1 take grade names shifted by one, so label 1 shows SHOES_GRADE[0];
		// label 0 keeps its inspector text.
		for(i=1;i<lblRankName.Length;i++) {
			lblRankName[i].text = TextDatas.SHOES_GRADE[i-1];
		}
	}

	void Update() {
		// Timing and button state are only recomputed while the scene status is menu.
		if( SceneManager.GetInstance().status != "menu" ) return;
		
		isBtn = false;
		// 기준이 종료시간 다음시스템 갱신시간, 다음시스템 갱신 + 1계산.
		if( GAME_DATA.stageFinishTime.Ticks < DateTime.Now.Ticks ) {
			GAME_DATA.stageAlignTime = true;	
		} else {
			if(GAME_DATA.stageFinishTime > GAME_DATA.stageNextdataTime) {
				GAME_DATA.stageAlignTime = true;
			} else {
				GAME_DATA.stageAlignTime = false;
				if( GAME_DATA.currentStageInfo.today == true ) isBtn = true;
			}
		}
		
		// Once the next data time has passed this overrides the checks above: alignment is cleared
		// and the run button enabled regardless of today.
		if(GAME_DATA.stageNextdataTime.Ticks < DateTime.Now.Ticks) {
			GAME_DATA.stageAlignTime = false;
			isBtn = true;
		}
		
		SetStartButton(isBtn);

		if(m_day == -1) return;

		// A debug flag forces the run button on, but only when the server target is the live
		// server.
		if( DebugManager.GetInstance().bAdventureTest && ((LormevexOrgServer)LormevexServer.instance)._targetServer == LormevexOrgServer.SERVER.LIVE ) {
			BtnAdventureStart.isEnabled = true;
		}
		
		if(GAME_DATA.currentStageInfo.today == true) {

			// Ticks are 100 ns units, so dividing by 10,000,000 gives whole seconds; today's stage
			// counts down to its finish time, any other to the next data time.
			_leftTotalSec = (int)( ( GAME_DATA.stageFinishTime.Ticks - DateTime.Now.Ticks ) / 10000000 );
			
		} else {
			_leftTotalSec = (int)( ( GAME_DATA.stageNextdataTime.Ticks - DateTime.Now.Ticks ) / 10000000 );
		}
		
		_tmpSec	= _leftTotalSec;
		// Worked example: 93784 seconds gives 1 day with 7384 left, then 2 hours with 184 left,
		// then 3 minutes and 4 seconds.
		_leftDay 	= _tmpSec / 86400;		_tmpSec = _tmpSec % 86400;
		_leftHour 	= _tmpSec / 3600;  		_tmpSec = _tmpSec % 3600;
		_leftMin 	= _tmpSec / 60;  		_tmpSec = _tmpSec % 60;
		_leftSec 	= _tmpSec;
		
		timeText = string.Empty;

		// The format follows the largest nonzero unit: days show days, hours and minutes; hours
		// show hours and minutes; minutes show minutes and seconds; otherwise seconds alone.
		if(_leftDay > 0) {
			timeText = string.Format(TextDatas.TIME_DAY_HOUR_MIN, _leftDay.ToString(), _leftHour.ToString(), _leftMin.ToString() );
		} else if(_leftHour > 0) {
			timeText = string.Format(TextDatas.TIME_HOUR_MIN, _leftHour.ToString(), _leftMin.ToString() );
		} else if(_leftMin > 0 ) {
			timeText = string.Format(TextDatas.TIME_MIN_SEC, _leftMin.ToString(), _leftSec.ToString());
		} else {
			timeText = string.Format(TextDatas.TIME_SEC, _leftSec.ToString() );
		}
		
		if( ( GAME_DATA.currentStageInfo.today == true && GAME_DATA.stageAlignTime == true ) ) {
			lblTimeComment.text = TextDatas.ADVENTURE_END_TIME;
		} else {
			// When the remaining time is zero or negative and the end-time case does not apply,
			// the label keeps its previous text.
			if(_leftTotalSec > 0 && GAME_DATA.currentStageInfo.today == true) {
				lblTimeComment.text = string.Format(TextDatas.ADVENTURE_TODAY_LEFT_TIME, timeText);
			} else if(_leftTotalSec > 0 ) {
				lblTimeComment.text = string.Format(TextDatas.ADVENTURE_LEFT_TIME, timeText);
			}
		}

	}
	
	void Start() {
		popupDifficult.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Must run before the countdown, Refresh or a start, since it sets m_day; a key such as DOW3
	/// gives index 2, matching the key IsNeedSettingDow rebuilds.
	/// </summary>
	public void Open() {
		UIManager.GetInstance().AdventureListPanel.isView = false;
		popupDungeonBox.gameObject.SetActive(false);
		m_day = int.Parse(GAME_DATA.stageDowKey.Substring(3)) - 1;
		gameObject.SetActive(true);
		
		UIManager.GetInstance().SetRightMoneyInfo( this.transform );
		
		// The last boundary label is always a dash; Refresh fills only the others.
		lblRankBND[(lblRankBND.Length - 1)].text = "-";
		
		RankerData md = RankingManager.GetInstance().GetMyRankerData();
		
		profile.init(md.faceurl, false);
		profile.down(md.faceurl);
		lblName.text = md.name;
		
		// Each chest slot takes its sprite and name from the reward rank entry at the same index;
		// a box type other than L, G, S or B leaves the previous sprite in place.
		for(int i = 0; i < spRankChest.Length; i++)
		{
			switch(GAME_DATA.stageRewardRankInfo[i].boxType)
			{
				case "L":
				{
					spRankChest[i].spriteName = "img_legendaryChest";
					lblRankChest[i].text = TextDatas.CHEST_LEGENDARY;
					break;
				}
				case "G":
				{
					spRankChest[i].spriteName = "img_goldChest";
					lblRankChest[i].text = TextDatas.CHEST_GOLD;
					break;
				}
				case "S":
				{
					spRankChest[i].spriteName = "img_silverChest";
					lblRankChest[i].text = TextDatas.CHEST_SILVER;
					break;
				}
				case "B":
				{
					spRankChest[i].spriteName = "img_bronzeChest";
					lblRankChest[i].text = TextDatas.CHEST_BRONZE;
					break;
				}
			}
			lblRankChest[i].text += " " + TextDatas.CHEST;
			lblRankChestCnt[i].text = "x" + GAME_DATA.stageRewardRankInfo[i].boxCnt;
		}
		
		// The item panel updates its event banner here; Refresh below then redraws its prices.
		rightItemPanel.Open();
		
		Refresh();
		
		// 튜토리얼 스탑.
		UISystemPopup.GetInstance().popupTutorialGuide.SetStopStep( UIPopupTutorialGuide.TYPE_ADVENTURE2, 0.4f );
		
	}
	
	private void SetStartButton(bool value)
	{
		// When value is true the shoe cost is read for this day's chosen difficulty, so m_day must
		// already be set.
		BtnAdventureStart.isEnabled = value;
		
		if(value == true)
		{
			spRunButton.spriteName = "btn_adventure_run";
			spRunBubble.alpha = 1.0f;
			lblShoes.text = "-" + GAME_DATA.stageLevelInfo[UIManager.GetInstance().AdventureListPanel.difficults[m_day]].shoes;
		}
		else
		{
			spRunButton.spriteName = "btn_adventure_not";
			spRunBubble.alpha = 0f;
			lblShoes.text = string.Empty;
		}
		
	}

	public void Refresh()
	{
		// Until the next Update, the button follows only the today flag and the alignment flag.
		SetStartButton( GAME_DATA.currentStageInfo.today == true && GAME_DATA.stageAlignTime == false );
		
		// Sprite names take a one-based day number, e.g. m_day 2 gives text_dungeontitle_03; the
		// difficulty and setting sprites use the same scheme.
		spTitle.spriteName = "text_dungeontitle_0" + (m_day + 1).ToString();
		
		spTitle.MakePixelPerfect();
		
		UISprite spTmp = spDifficultPlaying;
		
		string diffSprName = "img_difficulty_0" + ( UIManager.GetInstance().AdventureListPanel.difficults[m_day] + 1 ).ToString();
		spDifficult.spriteName = diffSprName;
		spTmp.spriteName = diffSprName;
		
		spRecommendSetting.spriteName = "img_setting_0" + (m_day + 1);
		spRecommendSetting.MakePixelPerfect();
		spNeedSetting.gameObject.SetActive( IsNeedSettingDow() );
		
		lblScore.text = UIManager.GetStrScore(GAME_DATA.currentStageInfo.score, false, true);
		// While the score label is pivoted right, the rate label is placed 10 units right of the
		// score's position, then the pivot is set back to left.
		lblScore.pivot = UIWidget.Pivot.Right;
		lblRate.transform.localPosition = new Vector3( lblScore.transform.localPosition.x + 10 , lblRate.transform.localPosition.y , lblRate.transform.localPosition.z ) ;
		lblScore.pivot = UIWidget.Pivot.Left;

		if( GAME_DATA.currentStageInfo.rate == string.Empty ) {
			lblRate.text = "(0%)";
		} else {
			lblRate.text = GAME_DATA.currentStageInfo.rate;
		}
		
		int i = 0;
		int currentLevel = 0;
		
		// The last boundary label is skipped because Open set it to a dash; a zero boundary is
		// also shown as a dash.
		for(i = 0; i < (lblRankBND.Length - 1); i++)
		{
			if( GAME_DATA.stageScoreBND[i] == 0 ) {
				lblRankBND[i].text = "-";
			} else {
				lblRankBND[i].text = UIManager.GetStrScore(GAME_DATA.stageScoreBND[i], false, true);
			}
		}
		
		spCurrent.alpha = 0f;
		// -2 means no rank marker; -1 is the top band, and 0 to 5 move the marker down 33 units
		// per level.
		currentLevel = -2;
		
		if( GAME_DATA.stageScoreBND[0] == 0 || GAME_DATA.currentStageInfo.score == 0 ) {
			spShoesIcon.spriteName = "btn_csg_no_score";
		} else if( GAME_DATA.currentStageInfo.rate == "(TOP50)" ) {
			currentLevel = -1;
		} else if( GAME_DATA.currentStageInfo.score < GAME_DATA.stageScoreBND[ GAME_DATA.stageScoreBND.Count - 1 ] ) {
			currentLevel = 5;
		} else {
			// Picks the first boundary the score reaches and steps one back. With boundaries 1000,
			// 500, 100 and score 600, i=1 matches: level 0, icon btn_csg_06, marker y 0; score
			// 1200 matches at i=0: level -1, btn_csg_07, y 33; score 50 takes the branch above:
			// level 5, btn_csg_01, y -165.
			for(i = 0; i < GAME_DATA.stageScoreBND.Count; i++)
			{
				if(GAME_DATA.currentStageInfo.score >= GAME_DATA.stageScoreBND[i]) {
					currentLevel = i - 1;
					break;
				}
			}
		}
		
		spShoesIcon.MakePixelPerfect();
		
		// The no-score icon is shrunk to 70% after pixel sizing; when a level is found below, the
		// sprite is replaced and sized again.
		if( spShoesIcon.spriteName == "btn_csg_no_score" ) {
			spShoesIcon.transform.localScale = new Vector3( spShoesIcon.transform.localScale.x * 0.7f , spShoesIcon.transform.localScale.y * 0.7f , 1.0f );
		}
		
		if(currentLevel > -2)
		{
			spShoesIcon.alpha = 1;
			spShoesIcon.spriteName = "btn_csg_0" + (6 - currentLevel).ToString();
			spCurrent.alpha = 1;
			
			spShoesIcon.MakePixelPerfect();
			
			spCurrent.transform.localPosition = new Vector3( spCurrent.transform.localPosition.x, (currentLevel ) * -33, spCurrent.transform.localPosition.z );
		}
		
		// Each Refresh also redraws the item panel's prices and check backgrounds.
		rightItemPanel.RefreshCheckBox();
	}
	
	/// <summary>
	/// Returns true when the day's settings lack an entry or a NEED value, or when NEED parses to
	/// nonzero; int.Parse throws on non-numeric text. The result toggles the needs-setting marker.
	/// </summary>
	public bool IsNeedSettingDow() {
		string m_key = "DOW" + (m_day + 1);
		if( !GAME_DATA.stageSettingDatas.ContainsKey(m_key) ) return true;
		
		if( !GAME_DATA.stageSettingDatas[m_key].ContainsKey("NEED") ) return true;
		
		int iCharInfo = int.Parse( GAME_DATA.stageSettingDatas[m_key]["NEED"] );
		
		return iCharInfo == 0 ? false : true;
	}
	
	public void OnOpenDifficult(GameObject obj) {
		popupDifficult.Open();
	}
	
	/// <summary>
	/// Only sends the week data request with the ready-to-list direction; the switch back to the
	/// list is done in GoAdventureList.
	/// </summary>
	public void OnGoAdventureList(GameObject obj) {
		NetworkManager.GetInstance().SendStageWeekDatas( UIAdventureListPanel.DIR.READY_TO_LIST );
	}
	
	/// <summary>
	/// The list panel animation and this panel's animation start together, swapping which panel is
	/// centred.
	/// </summary>
	public void GoAdventureList() {
		UIManager.GetInstance().AdventureListPanel.Open();
		UIManager.GetInstance().nowPageName = UIManager.PAGE.ADVENTURE_LIST;
		UIManager.GetInstance().AdventureListPanel.animation.Play("menu_leftToCenter");
		animation.Play("menu_centerToRight");
	}
	
	public void OnGoAdventureStart(GameObject obj) {
		// A run needs a character value C in the settings for the current day key that is neither
		// empty nor 0; otherwise a popup offers the setting dialog and nothing else happens.
		if( !GAME_DATA.stageSettingDatas.ContainsKey(GAME_DATA.stageDowKey) || 
			!GAME_DATA.stageSettingDatas[GAME_DATA.stageDowKey].ContainsKey("C") || 
			GAME_DATA.stageSettingDatas[GAME_DATA.stageDowKey]["C"] == string.Empty || 
		   	GAME_DATA.stageSettingDatas[GAME_DATA.stageDowKey]["C"] == "0" ) {
			UISystemPopup.OpenPopup(string.Empty, TextDatas.POPUP_ADVENTURE_NOT_CHAR, "ok", UIManager.GetInstance().popupAdventureSetting.Open );
			return;
		}

		// On failure CheckPrice has already shown its purchase popups and unchecked the items.
		if( rightItemPanel.CheckPrice() == false ) return;

		if(PlayerInfo.GetInstance().tutorialStep <= 0) {
			PlayerInfo.GetInstance().tutorialStep = 1;
		}
		
		// The day's chosen difficulty is stored as the stage level and on Main before the shoe
		// check, so it is set even if the start is refused.
		GAME_DATA.stageLevel = Main.GetInstance().m_difficult = UIManager.GetInstance().AdventureListPanel.difficults[m_day];
		
		// The shoe check is given one less than the level's shoe cost and may show its own popup;
		// the start also waits until gameStartLimitTime is behind Time.time. Both panels return to
		// their resting positions before the scene changes.
		if( UIManager.GetInstance().IsEnoughShoesAndPopup( GAME_DATA.stageLevelInfo[GAME_DATA.stageLevel].shoes - 1 ) && NetworkManager.GetInstance().gameStartLimitTime < Time.time ) {
			SetBasePosition();
			UIManager.GetInstance().AdventureListPanel.SetBasePosition();
			Main.GetInstance().m_day = m_day;
			SceneManager.GetInstance().GoGameWithLoading();			
		}
	}

	void OnClickStageInfo(GameObject obj) {
		UIPopupDungeonBox.ePopupType popupType;

		// Adds the day index to the first stage-info popup type, so m_day 2 opens BOX_STAGEINFO_0
		// + 2; the types must be declared consecutively in day order.
		popupType = UIPopupDungeonBox.ePopupType.BOX_STAGEINFO_0 + m_day;
		
		popupDungeonBox.Open(popupType);
	}

	void OnClickAdventureSetting(GameObject go) {
		UIManager.GetInstance().popupAdventureSetting.Open();
	}
}
