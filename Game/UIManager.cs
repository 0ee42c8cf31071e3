/*
 * Runs the menu screens and the in-game HUD through one scene-wide instance. Awake publishes the
 * instance and Start wires button clicks to handlers. While the scene status is "menu", Update
 * rewrites the shoe-refill clock and the ranking countdowns each frame and refreshes
 * advertisements every seven seconds. Navigation methods record nowPageName and play slide
 * animations on the main, shop, adventure and clans panels; start handlers check shoes, money and
 * a network start-time gate before SceneManager loads a game. During a run, other game code pushes
 * score, distance, gauges and item and skill icons here, most values being read from the
 * PlayerInfo, GameData and Main singletons.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake, so GetInstance returns null until this component has awoken; if a second
	/// UIManager awakes, it replaces the first.
	/// </summary>
	private static UIManager instance;
	
	
	/// <summary>
	/// Records which menu page the slide animations last moved to. The UIAnimationGoTo* methods
	/// write it, and Start resets it to MAIN.
	/// </summary>
	public enum PAGE
	{
		MAIN,
		MAGIC,
		CHAMPION_READY,
		ADVENTURE_LIST,
		ADVENTURE_READY,
		CLANS_READY
	}
	
	[Header("")]
	public PAGE nowPageName = PAGE.MAIN;
	
	public GameObject rankPageObject_weekely;
	public GameObject rankPageObject_wr;
	
	public GameObject androidView;
	public GameObject iphoneView;
	
	public UISlider friendPointGauge;
	
	[Header("ATLAS")]
	public UIAtlas[] arrCharPortrait;
	public UIAtlas atlasIngameCoin;
	public UIAtlas atlasIngameEvent;
	
	public UIAtlas[] charAtlases;
	
	[Header("INGAME UI")]
	public FieldObject speedup;
	public UILabel distanceLabel;
	public UILabel scoreLabel;
	public UISlider speedGauge;
	public UISlider speedGauge2;
	public UISlider speedGauge3;
	public GameObject objSpeedGauge;
	public GameObject objSpeedGauge2;
	public GameObject objSpeedGauge3;
	public UISlider feverGauge;
	public GameObject scorePnl;
	public GameObject scoreBgPnl;
	public GameObject itemPnl;
	public GameObject skillPnl;
	public GameObject feverPnl;	
	
	public GameObject pnlGold;
	public UISlider sliderGold;
	public UILabel lblGold;
	
	public FieldBonusLabel goldBonus;
	
	public GameObject pnlMissionInfo;
	public UILabel lblMissionTitle;
	public UILabel lblMissionTitle_sub;
	public UILabel lblMissionTitle2;
	public MissionInfo missionInfoPanel;
	public UISlicedSprite missionPanelBack;
	public UISprite missionCharName;
	public UISprite missionCharName_sub;
	
	public UIPopupResult2 popupResult;
	public UIPopupPaused popupPaused;
	
	public NoticeRolling noticeRolling;
	
	public UILabel loadingGuidMessageLabel;
	
	public UILabel feverNumberLabel;
	
	public GameObject pnlBigStarEvent;
	public UILabel lblBigStarEvent;
	
	public UISprite[] spNewyear;
	
	public UIButton pauseBtn;
	
	/// <summary>
	/// Chooses what RefreshRankPage shows and whether Update writes the world-ranking countdown
	/// plain or with a colour tag. SetWeekelyRank copies rankingTitle.showType into it and
	/// SetWrRank sets WORLDRANKING.
	/// </summary>
	[HideInInspector] public RankingManager.TYPE rankPageType = RankingManager.TYPE.NORMAL;
	
	public GameObject[] usingItems;
	public GameObject[] usingItems_back;
	
	public GameObject[] usingSkills;
	public UISlider[] sldSkills;
	public UILabel[] lblSkillCount;
	
	public UISprite spRuneStone;
	public UISprite spAccessory;
	public UISprite spMagicweapon;
	public UISlider sldUseItemAbillity;
	public UIButton btnUseItemAbillity;
	public UISprite pnlUseItemAbillity_gauge;
	public UISprite pnlUseItemAbillity_back;
	public GameObject pnlUseItemAbillity;
	public ParticleSystem effRudolphReady;
	
	public IngamePanelScore panelScore;
	public GameObject objWindBell;
	public GameObject objSongpyeon;
	public GameObject objAge;
	public GameObject objHalloween;
	public GameObject objSantaShoes;
	public GameObject objTreeday;
	public GameObject objIceflakes;
	public GameObject objTaeguk;
	public UILabel[] lblTaeguk;
	public GameObject objSummer;
	public UISprite[] sprSummers;
	
	
	[Header("MAIN")]
	public UISprite comIcon_Event;
	public UISprite comIcon_Mission;
	public UISprite comIcon_EventMission;
	public UISprite comIcon_Achievement;
	public UISprite comIcon_Event_event;
	public UILabel lblFriendPoint;
	public UILabel lblWorldPoint;
	public UILabel lblMessageCount;
	public UILabel[] lblRankingLeftTimes_weekly;
	public UILabel[] lblRankingLeftTimes_wr;
	public UIButton btnStartWrInShop;
	public UIButton btnOpenMission;
	public UIButton btnOpenFeat;
	public UIButton btnOpenEvent;
	public UIButton btnOpenInvite;
	public UIButton btnOpenMessage;
	public UIButton btnOpenEtc;
	public UIButton goClansReady;
	public UIButton goChampionReady;
	public UIButton goAdventureReady;
	public UIButton goMainInShopBtn;
	public UIButton btnMoreShoes;
	public UIButton btnWhatIsWr;
	public UIButton btnOpenChampSetting;
	public UIButton btnRunInfo;
	public UIButton btnDragonBoxInfo;
	public UIButton btnFriendPoint;
	
	public UIButton btnGuideCHARACTER;
	public UIButton btnGuidePET;
	public UIButton btnGuideRELIC;
	public UIButton btnGuideFIND;
	
	public UISlider wrExpGage;
	public UISprite sprSale;
	public UISprite sprBonusGold;
	public UISprite sprSale2;
	public UISprite sprSaleCP;
	public UISprite sprBonusClans;
	public UISprite sprMissionClans;
	public UISprite sprMissionClans2;
	public UILabel lblBonusSP;
	public UILabel lblBonusGold;
	public UILabel lblBonusClans;
	public UISprite sprClansBoss;
	
	public UIButton btnRankingSkin;
	
	[Header("MAIN POPUP")]
	public GameObject popupCover;
	public UIPopupChangeChar popupChangeChar;
	public UIPopupChangeVehicle popupChangeVehicle;
	public UIPopupChangePet popupChangePet;
	public UIPopupMission popupMission;
	public UIPopupAchievement popupAchievement;
	public UIPopupEtc popupEtc;
	public UIPopupMessage popupMessage;
	public UIPopupInvite popupInvite;
	public UIPopupLevelup popupLevelup;
	public UIPopupLastRanking popupLastRanking;
	public UIPopupEvolution popupEvolution;
	public UIPopupGiftList popupGiftList;
	public UIPopupRideExperience popupRideExperience;
	public UIPopupSaleMarket popupSaleMarket;
	public UIPopupEventsViewer popupEventsViewer;
	public UIPopupFindRuneStone popupFindRuneStone;
	public UIPopupRelicBag popupRelicBag;
	public UIPopupChampSetting popupChampSetting;
	public UIPopupAdventureSetting popupAdventureSetting;
	public UIPopupRunInfo popupRuninfo;
	public UIPopupDungeonBox popupDungeonbox;
	public UIPopupExpBooster popupExpbooster;
	public UIPopupTop100 popupTop100;
	
	public UIAdventureListPanel AdventureListPanel;
	public UIAdventureReadyPanel AdventureReadyPanel;	
	public UIPopupClansReady ClansReady;
	public UIPopupClansSelect popupClansSelect;

	public UIPopupRankingSkin popupRankingSkin;
	public UIPopupClansReward popupClansReward;
	public UIPopupTry popupTry;
	public UIPopupShoesSnedMulti popupShoesSendMulti;
	
	[Header("SHOP")]
	public UIShopPanel uiShopPanel;
	
	public UIPreviewPanel previewPanel;
	
	public GameObject mainPanel;
	public GameObject shopPanel;
	public GameObject subLeftPanel;
	public GameObject subRightPanel;
	

	
	
	
	public UILabel lblClassLevel;
	public UILabel lblRankPointName;
	public UILabel lblRankPointExpBar;
	public UISprite pnlWrIconInGage;
	public UISprite pnlWrNameInGage;
	
	public UIMoneyViewer leftGold;
	public UIMoneyViewer leftMoney;
	public UIMoneyViewer leftShoes2;
	public UILabel lblLeftShoes0;
	public UILabel lblLeftShoes1;	
	
	public UILabel lblSpecialProductTitle;
	public UILabel lblSpecialProductContent;
	public UILabel lblEventName;
	public UISprite pnlSpecialProductIcon;
	public VehicleSlot pnlSpecialProductIcon_vehicle;
	public VehicleSlot pnlSpecialProductIcon_vehicle2;
	public CharacterSlot pnlSpecialProductIcon_char;
	public CharacterSlot pnlSpecialProductIcon_char2;
	public UIButton btnSpecialProduct;
	public UISprite pnlSpecialBtnBack;
	public UISprite pnlSpecialBtnBack_577k;
	/// <summary>
	/// "special" makes the special button open the sale popup; any other value is an event key
	/// passed to popupEventsViewer. RefreshMainMenu overwrites it on every refresh.
	/// </summary>
	private string specialBtnType = "special";
	
	public RuneStoneSlot playingRuneStone;
	
	public UIPanel pnlRanking;
	public UIButton goBuyShop;
	
	public UIButton btnGoGoldShop;
	public UIButton btnGoMoneyShop;
	public UIButton btnShoesShop;
	public UIButton goBuyShop2;
	public UIButton goBuyCPShop;
	
	/// <summary>
	/// Keeps PlayRudolphItemReadyEffect to one play per item cycle. OnUseItemInPlaying and
	/// InitGamePlayUI clear it.
	/// </summary>
	private bool _isRudolphItemEffected;
	public UIRankingListTitle rankingTitle;
	
	/// <summary>
	/// Time.time at which Update next refreshes advertisements. Starting at 7 means the first
	/// refresh comes after seven seconds of game time, and each refresh pushes the mark seven
	/// seconds ahead.
	/// </summary>
	private float adverriseTime = 7f;
	
	public static long leftScore = 0;
	
	private int num;
	public static string nowScoreStr;
	
	
	/// <summary>
	/// Returns the instance stored by Awake; callers that run before Awake get null.
	/// </summary>
	public static UIManager GetInstance()
	{
		return instance;
	}
	
	private Main _main;
	
	/// <summary>
	/// Three position and scale pairs for the score label. UpdateScore picks a pair by score size,
	/// and larger scores get a smaller scale so that more digits fit.
	/// </summary>
	private Vector3 _scorePosSmall = new Vector3(55f, 545f, 0);
	private Vector3 _scoreScaleSmall = new Vector3(30f, 30f, 1f);
	private Vector3 _scorePosBig = new Vector3(62f, 545f, 0);
	private Vector3 _scoreScaleBig = new Vector3(25f, 25f, 1f);
	private Vector3 _scorePosBigBig = new Vector3(65f, 545f, 0);
	private Vector3 _scoreScaleBigBig = new Vector3(22f, 22f, 1f);
	/// <summary>
	/// Names the pair in use ("size0", "size1" or "size2") so UpdateScore writes the transform only
	/// when the score crosses into another band.
	/// </summary>
	private string scoreSize = "size0";
	
	/// <summary>
	/// "n0" gives group separators and no decimals under the current culture; for example, 1234567
	/// becomes "1,234,567" under an en-US culture.
	/// </summary>
	public static string GetCommaScore(long score)
	{
		return score.ToString("n0");
	}
	
	/// <summary>
	/// Static scratch strings shared by GetStrScore, GetSetScoreItem and GetShortID. Each call
	/// overwrites them, so a caller must copy a result before the next call if it needs to keep it.
	/// </summary>
	public static string returnValue;
	public static long nowScore;
	public static string tmpStrScore;
	public static string tmpStrLast;
	public static string tmpStrScoreItem;
	public static string tmpName;
	/// <summary>
	/// Splits the decimal digits into groups of four from the right, joined by the TextDatas.SCORE1
	/// and SCORE2 units, and strips each group's leading zeros. Negative scores give an empty
	/// string. Example: 123456789 has 9 digits, so the groups are Substring(0,1)="1",
	/// Substring(1,4)="2345" and Substring(5)="6789", giving "1"+SCORE1+"2345"+SCORE2+"6789", plus
	/// SCORE3 when use1M is set. An all-zero group becomes empty, so 100000000 gives
	/// "1"+SCORE1+SCORE2 with nothing between or after the units.
	/// </summary>
	public static string GetStrScore(long score, bool wr = false, bool use1M = true)
	{		
		if(score >= 0){
		}else{
			return string.Empty;	
		}		
		
		tmpStrScore = score.ToString();
		tmpStrLast = string.Empty;
		if(use1M)
		{
			tmpStrLast = TextDatas.SCORE3;
		}
		// Nine or more digits need three groups. The whole right-hand side is evaluated before the
		// assignment, so every Substring call reads the unformatted digit string.
		if(tmpStrScore.Length >= 9)
		{
			tmpStrScore = GetSetScoreItem(ref tmpStrScore, 0, tmpStrScore.Length-8)+TextDatas.SCORE1
						+GetSetScoreItem(ref tmpStrScore, tmpStrScore.Length-8,4)+TextDatas.SCORE2
						+GetSetScoreItem(ref tmpStrScore, tmpStrScore.Length-4);
			
			// With wr, the lowest four digits are dropped and ",," is appended in their place.
			// The SCORE3 suffix is not added in this case.
			if(wr && tmpStrScore.Length > 8)
			{
				// The digit string is rebuilt from score because tmpStrScore now holds the
				// formatted text with units.
				tmpStrScore = score.ToString();
				tmpStrScore = GetSetScoreItem(ref tmpStrScore, 0, tmpStrScore.Length-8)+TextDatas.SCORE1
							+GetSetScoreItem(ref tmpStrScore, tmpStrScore.Length-8,4)+TextDatas.SCORE2+",,";
				return tmpStrScore;
			}			
			
			return tmpStrScore+tmpStrLast;
		}		
		
		// Five to eight digits make two groups. For example, 12345 gives "1"+SCORE2+"2345"+suffix,
		// and 10000 gives "1"+SCORE2+suffix because "0000" strips to empty.
		if(tmpStrScore.Length >= 5)
		{
			return GetSetScoreItem(ref tmpStrScore, 0, tmpStrScore.Length-4)+TextDatas.SCORE2
						+GetSetScoreItem(ref tmpStrScore, tmpStrScore.Length-4)+tmpStrLast;
		}
			
		
		// Up to four digits are returned unchanged, with no zero stripping, so 0 gives "0" plus
		// the suffix.
		return tmpStrScore+tmpStrLast;
	}
	
	/// <summary>
	/// The third argument is a length passed to Substring(start, length), not an end index; -1
	/// takes the rest of the string. str is passed by ref but never modified, and leading zeros are
	/// stripped from the copied piece.
	/// </summary>
	public static string GetSetScoreItem(ref string str, int start, int end = -1)
	{
		if(end != -1)
		{
			tmpStrScoreItem = str.Substring(start, end);
		}else{
			tmpStrScoreItem = str.Substring(start);
		}
		
		// Removes one leading "0" per pass. The break on empty stops the next Substring(0, 1) from
		// running on an empty string, which would throw, so an all-zero piece returns "".
		while(tmpStrScoreItem.Substring(0, 1) == "0")
		{
			
			tmpStrScoreItem = tmpStrScoreItem.Substring(1);
			if(tmpStrScoreItem == string.Empty)
			{
				break;
			}
		}
		
		return tmpStrScoreItem;
	}
	
	/// <summary>
	/// Keeps IDs longer than seven characters to their first seven plus "..."; for example,
	/// "abcdefghij" becomes "abcdefg...". Shorter IDs are returned unchanged.
	/// </summary>
	public static string GetShortID(string idStr)
	{
		tmpName = idStr;
		
		if(idStr.Length > 7)
		{
			tmpName = tmpName.Substring(0, 7);
			tmpName += "...";
		}		
		
		return tmpName;
	}
	
	
	/// <summary>
	/// Unity runs Awake on every object active at scene load before any Start, so other components
	/// can call GetInstance from their Start.
	/// </summary>
	private void Awake()
	{
		instance = this;
	}
	
	/// <summary>
	/// Caches Main and wires every click handler. Removing each handler before adding it keeps a
	/// handler from being registered twice if this wiring runs again.
	/// </summary>
	private void Start()
	{
		_main = Main.GetInstance();
		
		nowPageName = PAGE.MAIN;
		
		UIEventListener.Get(goBuyShop.gameObject).onClick -= OnGoBuyShop;
		UIEventListener.Get(goBuyShop.gameObject).onClick += OnGoBuyShop;
		UIEventListener.Get(goBuyShop2.gameObject).onClick -= OnGoBuyShop;
		UIEventListener.Get(goBuyShop2.gameObject).onClick += OnGoBuyShop;
		
		UIEventListener.Get(goBuyCPShop.gameObject).onClick -= OnGoBuyCPShop;
		UIEventListener.Get(goBuyCPShop.gameObject).onClick += OnGoBuyCPShop;
		
		// These three buttons use plain assignment, which replaces any listener already on the
		// delegate rather than adding to it.
		UIEventListener.Get(btnGoGoldShop.gameObject).onClick = this.OnGoGoldShop;
		UIEventListener.Get(btnGoMoneyShop.gameObject).onClick = this.OnGoMoneyShop;
		UIEventListener.Get(btnShoesShop.gameObject).onClick = this.OnGoShoesShop;
		
		UIEventListener.Get(btnStartWrInShop.gameObject).onClick -= this.OnStartWrGameInShop;
		UIEventListener.Get(btnStartWrInShop.gameObject).onClick += this.OnStartWrGameInShop;
		UIEventListener.Get(pauseBtn.gameObject).onClick -= OnSelectPause;
		UIEventListener.Get(pauseBtn.gameObject).onClick += OnSelectPause;
		
		UIEventListener.Get(btnOpenFeat.gameObject).onClick -= OnSelectFeat;
		UIEventListener.Get(btnOpenFeat.gameObject).onClick += OnSelectFeat;
		UIEventListener.Get(btnOpenEvent.gameObject).onClick -= OnSelectShop0_2;
		UIEventListener.Get(btnOpenEvent.gameObject).onClick += OnSelectShop0_2;
		UIEventListener.Get(btnOpenMission.gameObject).onClick -= OnSelectShop0;
		UIEventListener.Get(btnOpenMission.gameObject).onClick += OnSelectShop0;
		UIEventListener.Get(btnOpenInvite.gameObject).onClick -= OnSelectShop1;
		UIEventListener.Get(btnOpenInvite.gameObject).onClick += OnSelectShop1;
		UIEventListener.Get(btnOpenMessage.gameObject).onClick -= OnSelectShop2;
		UIEventListener.Get(btnOpenMessage.gameObject).onClick += OnSelectShop2;
		UIEventListener.Get(btnOpenEtc.gameObject).onClick -= OnSelectShop3;
		UIEventListener.Get(btnOpenEtc.gameObject).onClick += OnSelectShop3;
		UIEventListener.Get(goChampionReady.gameObject).onClick -= onGoChampionReady;
		UIEventListener.Get(goChampionReady.gameObject).onClick += onGoChampionReady;
		UIEventListener.Get(goAdventureReady.gameObject).onClick -= onGoAdventureReady;
		UIEventListener.Get(goAdventureReady.gameObject).onClick += onGoAdventureReady;
		UIEventListener.Get(goClansReady.gameObject).onClick -= onGoClansReady;
		UIEventListener.Get(goClansReady.gameObject).onClick += onGoClansReady;
		UIEventListener.Get(goMainInShopBtn.gameObject).onClick -= onGoMainInShopBtn;
		UIEventListener.Get(goMainInShopBtn.gameObject).onClick += onGoMainInShopBtn;
		
		UIEventListener.Get(btnMoreShoes.gameObject).onClick -= OnMoreShoes;
		UIEventListener.Get(btnMoreShoes.gameObject).onClick += OnMoreShoes;
		
		UIEventListener.Get(btnWhatIsWr.gameObject).onClick -= OnWhatIsWr;
		UIEventListener.Get(btnWhatIsWr.gameObject).onClick += OnWhatIsWr;
		
		UIEventListener.Get(btnSpecialProduct.gameObject).onClick -= OnOpenSpecialProduct;
		UIEventListener.Get(btnSpecialProduct.gameObject).onClick += OnOpenSpecialProduct;
		
		UIEventListener.Get(btnUseItemAbillity.gameObject).onClick -= OnUseItemInPlaying;
		UIEventListener.Get(btnUseItemAbillity.gameObject).onClick += OnUseItemInPlaying;
		
		UIEventListener.Get(btnOpenChampSetting.gameObject).onClick -= OnOpenChampSetting;
		UIEventListener.Get(btnOpenChampSetting.gameObject).onClick += OnOpenChampSetting;
		
		UIEventListener.Get(btnRunInfo.gameObject).onClick -= OnOpenRunInfo;
		UIEventListener.Get(btnRunInfo.gameObject).onClick += OnOpenRunInfo;
		
		UIEventListener.Get(btnDragonBoxInfo.gameObject).onClick -= OnOpenDragonBoxinfo;
		UIEventListener.Get(btnDragonBoxInfo.gameObject).onClick += OnOpenDragonBoxinfo;
		
		UIEventListener.Get(btnFriendPoint.gameObject).onClick -= OnOpenFriendPointinfo;
		UIEventListener.Get(btnFriendPoint.gameObject).onClick += OnOpenFriendPointinfo;
		
		UIEventListener.Get(btnGuideCHARACTER.gameObject).onClick -= OnLinkGuideCHARACTER;
		UIEventListener.Get(btnGuideCHARACTER.gameObject).onClick += OnLinkGuideCHARACTER;
		UIEventListener.Get(btnGuidePET.gameObject).onClick -= OnLinkGuidePET;
		UIEventListener.Get(btnGuidePET.gameObject).onClick += OnLinkGuidePET;
		UIEventListener.Get(btnGuideRELIC.gameObject).onClick -= OnLinkGuideRELIC;
		UIEventListener.Get(btnGuideRELIC.gameObject).onClick += OnLinkGuideRELIC;
		UIEventListener.Get(btnGuideFIND.gameObject).onClick -= OnLinkGuideFIND;
		UIEventListener.Get(btnGuideFIND.gameObject).onClick += OnLinkGuideFIND;
		
		UIEventListener.Get(btnRankingSkin.gameObject).onClick -= OnClickRankingSkin;
		UIEventListener.Get(btnRankingSkin.gameObject).onClick += OnClickRankingSkin;
		
		lblClassLevel.transform.localPosition = new Vector3(lblClassLevel.transform.localPosition.x, lblClassLevel.transform.localPosition.y, -1f);
		
		// Changes only the z of the WR help button's collider centre, through the shared vec3
		// scratch field; the button's visuals and x, y stay where they are.
		vec3 = btnWhatIsWr.GetComponent<BoxCollider>().center;
		vec3.z = -1000f;
		btnWhatIsWr.GetComponent<BoxCollider>().center = vec3;
		
		// Builds the result popup's reward widgets once at scene start, before any run ends.
		popupResult.CreateReward();
		
		// The clans page stays hidden until ShowClansReady opens it.
		ClansReady.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Working fields for the countdown arithmetic in Update, reused every frame instead of locals.
	/// </summary>
	private int _rankingLeftTime;
	private int _rankingLeftDay;
	private int _rankingLeftHour;
	private int _rankingLeftMin;
	private int _rankingLeftTime_wr;
	private int _rankingLeftDay_wr;
	private int _rankingLeftHour_wr;
	private int _rankingLeftMin_wr;
	private int totalSec;
	private int sec;
	private int min;
	private string clock;
	/// <summary>
	/// Loop counter shared by the Update loops; several other methods declare a local i that hides
	/// it.
	/// </summary>
	private int i;
	
	/// <summary>
	/// All work here runs only while SceneManager reports the "menu" status; in-game frames skip
	/// it.
	/// </summary>
	private void Update()
	{
		if(SceneManager.GetInstance().status == "menu")
		{
			PlayerInfo info = PlayerInfo.GetInstance();
			// With ten or more shoes only the count is shown. Below that, the seconds from
			// GetLeftTick are shown as a zero-padded mm:ss clock. For example, 125 seconds gives
			// min 2 and sec 5, so the labels read "(02:05)+3" when three shoes are held. A minute
			// value of 100 or more prints three digits.
			if(info.totalShoes >= 10)
			{
				lblLeftShoes0.text = "+"+info.totalShoes;
				lblLeftShoes1.text = "+"+info.totalShoes;
			}else{
				totalSec = NetworkManager.GetInstance().GetLeftTick();
				sec = totalSec%60;
				min = totalSec/60;
				clock = string.Empty;
				if(min == 0)	clock += "00";
				else if(min < 10) 	clock += "0"+min;
				else 			clock += min;
				
				clock += ":";
				
				if(sec == 0)	clock += "00";
				else if(sec < 10)	clock += "0"+sec;
				else	clock += sec;
				
				lblLeftShoes0.text = "("+clock+")+"+info.totalShoes;
				lblLeftShoes1.text = "("+clock+")+"+info.totalShoes;
			}
			
			
			// Converts the seconds left in the weekly ranking to whole minutes, then to minutes,
			// hours and days. Example: 200000 s becomes 3333 min, which splits into 33 minutes,
			// then 55 hours, which split into 7 hours and 2 days. Leftover seconds are dropped.
			_rankingLeftTime = NetworkManager.GetInstance().GetRankingLeftTime();
			
			_rankingLeftTime /= 60;
			_rankingLeftMin = _rankingLeftTime%60;
			_rankingLeftTime = (_rankingLeftTime-_rankingLeftMin)/60;
			_rankingLeftHour = _rankingLeftTime%24;
			_rankingLeftTime = (_rankingLeftTime-_rankingLeftHour)/24;
			_rankingLeftDay = _rankingLeftTime;
			
			// Picks the widest format with a non-zero leading unit: day-hour-minute, then
			// hour-minute, then minutes only. Null entries in the label array are skipped.
			if(_rankingLeftDay > 0)
			{
				for(i=0; i<lblRankingLeftTimes_weekly.Length; i++)
				{
					if(lblRankingLeftTimes_weekly[i] != null)
					{
						lblRankingLeftTimes_weekly[i].text = string.Format(TextDatas.TIME_DAY_HOUR_MIN,
							_rankingLeftDay.ToString(), _rankingLeftHour.ToString(), _rankingLeftMin.ToString());
					}
				}
			}else if(_rankingLeftHour > 0){
				for(i=0; i<lblRankingLeftTimes_weekly.Length; i++)
				{
					if(lblRankingLeftTimes_weekly[i] != null)
					{
						lblRankingLeftTimes_weekly[i].text = string.Format(TextDatas.TIME_HOUR_MIN,
							_rankingLeftHour.ToString(), _rankingLeftMin.ToString());
					}
				}
			}else{	
				for(i=0; i<lblRankingLeftTimes_weekly.Length; i++)
				{
					if(lblRankingLeftTimes_weekly[i] != null)
					{
						lblRankingLeftTimes_weekly[i].text = string.Format(TextDatas.TIME_MIN,_rankingLeftMin.ToString());
					}
				}
			}
			
			
				
			//group message 
			if(NetworkManager.GetInstance().GetWrRankingLeftTime() <= 60 * 60 * 12)
			{	
				for(i=0; i<lblRankingLeftTimes_wr.Length; i++)
				{
					if(rankPageType == RankingManager.TYPE.WORLDRANKING)
					{
						if(lblRankingLeftTimes_wr[i] != null)
						{
							lblRankingLeftTimes_wr[i].text = TextDatas.INFO_WR_GROUPING;
						}
					}else{
						if(lblRankingLeftTimes_wr[i] != null )
						{
							// Pages other than WORLDRANKING prefix an NGUI hex colour tag to the
							// same text.
							lblRankingLeftTimes_wr[i].text = "[A6B9C3]" +TextDatas.INFO_WR_GROUPING;
						}
					}
				}
			}else
			{
				// Outside the grouping window, the countdown runs to the moment 12 hours before
				// the end. Example: 50000 s minus 43200 leaves 6800 s, or 113 min, which splits
				// into 53 minutes, 1 hour and 0 days, so the hour-minute format is used.
				_rankingLeftTime_wr = NetworkManager.GetInstance().GetWrRankingLeftTime() - (60 * 60 * 12);
				
				_rankingLeftTime_wr /= 60;;
				_rankingLeftMin_wr = _rankingLeftTime_wr%60;
				_rankingLeftTime_wr = (_rankingLeftTime_wr-_rankingLeftMin_wr)/60;
				_rankingLeftHour_wr = _rankingLeftTime_wr%24;
				_rankingLeftTime_wr = (_rankingLeftTime_wr-_rankingLeftHour_wr)/24;
				_rankingLeftDay_wr = _rankingLeftTime_wr;
				
				if(_rankingLeftDay_wr > 0)
				{
					for(i=0; i<lblRankingLeftTimes_wr.Length; i++)
					{
						if(rankPageType == RankingManager.TYPE.WORLDRANKING)
						{
							if(lblRankingLeftTimes_wr[i] != null)
							{
								lblRankingLeftTimes_wr[i].text = string.Format(TextDatas.TIME_DAY_HOUR_MIN,
									_rankingLeftDay_wr.ToString(), _rankingLeftHour_wr.ToString(), _rankingLeftMin_wr.ToString());
							}	
						}else if(lblRankingLeftTimes_wr[i] != null )
						{
							lblRankingLeftTimes_wr[i].text = "[A6B9C3]" +string.Format(TextDatas.TIME_DAY_HOUR_MIN,
									_rankingLeftDay_wr.ToString(), _rankingLeftHour_wr.ToString(), _rankingLeftMin_wr.ToString());
						}
					}
				}else if(_rankingLeftHour_wr > 0){
					for(i=0; i<lblRankingLeftTimes_wr.Length; i++)
					{
						if(rankPageType == RankingManager.TYPE.WORLDRANKING)
						{
							if(lblRankingLeftTimes_wr[i] != null)
							{
								lblRankingLeftTimes_wr[i].text = string.Format(TextDatas.TIME_HOUR_MIN,
									_rankingLeftHour_wr.ToString(), _rankingLeftMin_wr.ToString());
							}
						}else{
							if(lblRankingLeftTimes_wr[i] != null)
							{
								lblRankingLeftTimes_wr[i].text = "[A6B9C3]" + string.Format(TextDatas.TIME_HOUR_MIN,
									_rankingLeftHour_wr.ToString(), _rankingLeftMin_wr.ToString());
							}
						}
					}
				}else{	
					for(i=0; i<lblRankingLeftTimes_wr.Length; i++)
					{
						if(rankPageType == RankingManager.TYPE.WORLDRANKING)
						{
							if(lblRankingLeftTimes_wr[i] != null)
							{
								lblRankingLeftTimes_wr[i].text = string.Format(TextDatas.TIME_MIN,_rankingLeftMin_wr.ToString());
							}
						}else{
							if(lblRankingLeftTimes_wr[i] != null)
							{
								// In the minutes-only branch, non-WORLDRANKING pages still use the
								// hour-minute template, with an hour value of 0.
								lblRankingLeftTimes_wr[i].text = "[A6B9C3]" +string.Format(TextDatas.TIME_HOUR_MIN,
									_rankingLeftHour_wr.ToString(), _rankingLeftMin_wr.ToString());
							}	
						}
					}
				}
			}
			
			// Advertisement refresh runs every seven seconds of Time.time while in the menu;
			// RefreshAdvertises does nothing until StartAdv has been called.
			if(adverriseTime < Time.time)
			{
				UIManager.GetInstance().RefreshAdvertises();
				adverriseTime = Time.time + 7f;
			}
		}
	}
	
	/// <summary>
	/// Fails, and offers the shoe shop in a popup, when totalShoes is at most check. With the
	/// default of 0, at least one shoe is needed to pass.
	/// </summary>
	public bool IsEnoughShoesAndPopup(int check = 0)
	{
		if(PlayerInfo.GetInstance().totalShoes <= check)
		{
			UISystemPopup.OpenPopup(
				TextDatas.POPUP_BUY_SHOES_TITLE,
				TextDatas.POPUP_BUY_SHOES_CONTENT,
				"ok_cancel",
				UISystemPopup.OpenPopupShopShoes,
				false, 1, 0f, 0);
			
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Starts a normal run only after the shoe check passes and NetworkManager.gameStartLimitTime
	/// has passed. While that gate is closed, the click does nothing and shows nothing.
	/// </summary>
	private void OnStartNormalGameInMain(GameObject go)
	{
		if(IsEnoughShoesAndPopup())
		{
			if(NetworkManager.GetInstance().gameStartLimitTime < Time.time)
			{
				PlayerInfo.GetInstance().SelectNormalMap();
				UIAnimationGoToChampionReady();
				SetWeekelyRank();
				RankingManager.GetInstance().SetDrawRanking(true);
				SceneManager.GetInstance().GoGameWithLoading();
			}
		}
	}
	
	/// <summary>
	/// If refreshBoostItems reports the selected boosts unaffordable, it unchecks shop slots 0 to 3
	/// and adventure check items 0, 1 and 3, saves, redraws and offers the money shop instead of
	/// starting. Otherwise it passes the same shoe and start-time gates, then the champion opt-out
	/// option chooses a normal map with the weekly ranking or the WR map with the world ranking.
	/// </summary>
	private void OnStartWrGameInMain(GameObject go)
	{
		if(uiShopPanel.refreshBoostItems() == false)
		{
			GetInstance().uiShopPanel.itemSlots[0].isChecked = false;
			GetInstance().uiShopPanel.itemSlots[1].isChecked = false;
			GetInstance().uiShopPanel.itemSlots[2].isChecked = false;
			GetInstance().uiShopPanel.itemSlots[3].isChecked = false;
			
			GetInstance().AdventureReadyPanel.rightItemPanel.checkItems[0].isChecked = false;
			GetInstance().AdventureReadyPanel.rightItemPanel.checkItems[1].isChecked = false;
			GetInstance().AdventureReadyPanel.rightItemPanel.checkItems[3].isChecked = false;
			
			PlayerInfo.GetInstance().SaveLocalDatas();
			GetInstance().uiShopPanel.refreshbackPanels();
			GetInstance().uiShopPanel.refreshBoostItems();
			
			UISystemPopup.OpenPopup(
				TextDatas.POPUP_BUY_MONEY_TITLE,
				TextDatas.POPUP_BUY_MONEY_CONTENT,
				"ok_cancel",
				UISystemPopup.GetInstance().OnGoMoneyShop,
				false, 2, 0f, 0);
			
			return;
		}
		
		
		if(IsEnoughShoesAndPopup())
		{
			if(NetworkManager.GetInstance().gameStartLimitTime < Time.time)
			{
				if(Options.GetInstance().GetNotJoinChamp())
				{
					PlayerInfo.GetInstance().SelectNormalMap();
					UIAnimationGoToChampionReady();
					SetWeekelyRank();
				}else{
					PlayerInfo.GetInstance().SelectWrMap();
					UIAnimationGoToChampionReady();
					SetWrRank();
				}
				
				RankingManager.GetInstance().SetDrawRanking(true);
				SceneManager.GetInstance().GoGameWithLoading();
			}
		}
	}
	
	/// <summary>
	/// Slides the main panel back to centre. With false, the shop panel is left where it is;
	/// GoRankingFromShop passes true only for CHAMPION runs.
	/// </summary>
	public void UIAnimationGoToMain(bool isMoveChampionReady = true)
	{
		nowPageName = PAGE.MAIN;
		previewPanel.gameObject.SetActive(false);
		mainPanel.animation.Play("menu_leftToCenter");
		if(isMoveChampionReady)
		{
			shopPanel.animation.Play("menu_centerToRight");
		}
	}
	
	/// <summary>
	/// Slides main out to the left and the shop in from the right, hiding the preview panel first.
	/// </summary>
	public void UIAnimationGoToChampionReady()
	{
		nowPageName = PAGE.CHAMPION_READY;
		previewPanel.gameObject.SetActive(false);
		mainPanel.animation.Play("menu_centerToLeft");
		shopPanel.animation.Play("menu_rightToCenter");
	}
	
	public void UIAnimationGoToAdventureList()
	{
		nowPageName = PAGE.ADVENTURE_LIST;
		previewPanel.gameObject.SetActive(false);
		mainPanel.animation.Play("menu_centerToLeft");
		AdventureListPanel.animation.Play("menu_rightToCenter");
	}
	
	/// <summary>
	/// Slides from the adventure list to the ready panel, so the list is expected to be on screen;
	/// the main panel and preview are not touched.
	/// </summary>
	public void UIAnimationGoToAdventureReady()
	{
		nowPageName = PAGE.ADVENTURE_READY;
		AdventureListPanel.animation.Play("menu_centerToLeft");
		AdventureReadyPanel.animation.Play("menu_rightToCenter");
	}
	
	/// <summary>
	/// Unlike the other page changes, this one leaves previewPanel's active state as it is.
	/// </summary>
	public void UIAnimationGoToClansReady()
	{
		nowPageName = PAGE.CLANS_READY;
		mainPanel.animation.Play("menu_centerToLeft");
		ClansReady.animation.Play("menu_rightToCenter");
	}
	
	/// <summary>
	/// The same gates as the main-menu normal start, but without the page animation, since the shop
	/// page is already showing.
	/// </summary>
	private void OnStartNormalGameInShop(GameObject go)
	{
		if(IsEnoughShoesAndPopup())
		{	
			if(NetworkManager.GetInstance().gameStartLimitTime < Time.time)
			{
				PlayerInfo.GetInstance().SelectNormalMap();
				SetWeekelyRank();
				RankingManager.GetInstance().SetDrawRanking(true);
				SceneManager.GetInstance().GoGameWithLoading();
			}
		}
	}
	
	private void OnGoBuyCPShop(GameObject go)
	{
		UISystemPopup.OpenPopupCPShop();
	}
	
	private void OnGoBuyShop(GameObject go)
	{
		UISystemPopup.GetInstance().OnGoBuyShop();
		if(GetInstance().previewPanel != null)
			GetInstance().previewPanel.OnClickClose();
	}
	
	private void OnGoGoldShop(GameObject go)
	{
		UISystemPopup.GetInstance().OnGoGoldShop();
		if(GetInstance().previewPanel != null)
			GetInstance().previewPanel.OnClickClose();
	}
	private void OnGoMoneyShop(GameObject go)
	{
		UISystemPopup.GetInstance().OnGoMoneyShop();
		if(GetInstance().previewPanel != null)
			GetInstance().previewPanel.OnClickClose();
	}
	private void OnGoShoesShop(GameObject go)
	{
		UISystemPopup.GetInstance().OnGoShoesShop();
		if(GetInstance().previewPanel != null)
			GetInstance().previewPanel.OnClickClose();
	}
	
	/// <summary>
	/// Starts no game itself; it opens a system popup of kind "tutorialinfoobject" with no title.
	/// </summary>
	public void OnStartWrGameInShop(GameObject go = null)
	{
		UISystemPopup.OpenPopup(null, string.Empty, "tutorialinfoobject");
	}
	
	/// <summary>
	/// Start flow for the champion mode. It raises tutorialStep to at least 1, rejects a checked
	/// relay slot that has no relay character, plays the start sound, checks that the boosts are
	/// affordable, then runs the shoe and start-time gates. Both map choices call SetWrRank, so the
	/// world ranking is drawn either way. Every path except the relay rejection ends by closing the
	/// preview panel.
	/// </summary>
	public void StartChampion()
	{
		if(PlayerInfo.GetInstance().tutorialStep <= 0)
		{
			PlayerInfo.GetInstance().tutorialStep = 1;
		}
		
		// itemSlots[1] is the slot that needs relayReadyCharacter. It is unchecked and the
		// character-change popup is offered, and the method returns before any sound or start.
		if(GetInstance().uiShopPanel.itemSlots[1].isChecked == true 
			&& PlayerInfo.GetInstance().relayReadyCharacter == string.Empty)
		{
			GetInstance().uiShopPanel.itemSlots[1].isChecked = false;
			GetInstance().uiShopPanel.refreshbackPanels();
			UISystemPopup.OpenPopup(string.Empty,
									TextDatas.POPUP_NOTSET_RELEAY,
									"ok_cancel",
									GetInstance().popupChangeChar.Open);
			return;
		}
		
		SoundManager.GetInstance().ui_button_start.PlaySound();	
		
		// An unaffordable boost selection clears the same shop and adventure check items as
		// OnStartWrGameInMain, saves locally and offers the money shop; no game starts.
		if(uiShopPanel.refreshBoostItems() == false)
		{
			GetInstance().uiShopPanel.itemSlots[0].isChecked = false;
			GetInstance().uiShopPanel.itemSlots[1].isChecked = false;
			GetInstance().uiShopPanel.itemSlots[2].isChecked = false;
			GetInstance().uiShopPanel.itemSlots[3].isChecked = false;
			GetInstance().AdventureReadyPanel.rightItemPanel.checkItems[0].isChecked = false;
			GetInstance().AdventureReadyPanel.rightItemPanel.checkItems[1].isChecked = false;
			GetInstance().AdventureReadyPanel.rightItemPanel.checkItems[3].isChecked = false;
			PlayerInfo.GetInstance().SaveLocalDatas();
			
			GetInstance().uiShopPanel.refreshbackPanels();
			GetInstance().uiShopPanel.refreshBoostItems();
			
			UISystemPopup.OpenPopup(
				TextDatas.POPUP_BUY_MONEY_TITLE,
				TextDatas.POPUP_BUY_MONEY_CONTENT,
				"ok_cancel",
				UISystemPopup.GetInstance().OnGoMoneyShop,
				false, 2, 0f, 0);
		}
		else if(IsEnoughShoesAndPopup())
		{
			if(NetworkManager.GetInstance().gameStartLimitTime < Time.time)
			{
				if(Options.GetInstance().GetNotJoinChamp())
				{
					PlayerInfo.GetInstance().SelectNormalMap();
					UIAnimationGoToChampionReady();
					SetWrRank();
				}else{
					PlayerInfo.GetInstance().SelectWrMap();
					UIAnimationGoToChampionReady();
					SetWrRank();
				}
				
				RankingManager.GetInstance().SetDrawRanking(true);
				SceneManager.GetInstance().GoGameWithLoading();
			}
		}
		
		// Runs after either branch, so the preview closes even when a gate blocked the start.
		if(GetInstance().previewPanel != null)
			GetInstance().previewPanel.OnClickClose();
	}
	
	private void OnChangeCharacter(GameObject go)
	{
		popupChangeChar.Open();
	}
	private void OnChangeVehicle(GameObject go)
	{
		popupChangeVehicle.Open();
	}
	private void OnSelectPause(GameObject go)
	{
		Pause();
	}
	private void OnRankPageWeekly(GameObject go)
	{
	}
	private void OnRankPageWr(GameObject go)
	{
	}
	
	/// <summary>
	/// Opens the pause popup only while time is running and playStatus is STATUS_PLAY. With STATUS_TUTORIAL and
	/// no tutorial lock, it offers to cancel the tutorial instead.
	/// </summary>
	public void Pause()
	{
		// Besides the popup, a pause plays the pause BGM, increments GameData.number_Pause and
		// logs the current distance.
		if(Time.timeScale > 0 && _main.playStatus == Main.STATUS_PLAY)
		{
			Main.GetInstance().PlayBGMPause();
			GameData.number_Pause ++;
			PlayerInfo.GetInstance().WriteLog("PAUSE", GameData.GetDistance());
			popupPaused.Open();
		}else if(_main.playStatus == Main.STATUS_TUTORIAL && !Main.GetInstance().tutorialManager.isTutorialLock)
		{
			// Avoids stacking the same prompt: it opens only if the current popup's text differs
			// from the cancel prompt or that popup has already closed.
			if(UISystemPopup.GetInstance().GetNowPopupContent() != TextDatas.TUTORIAL_ISCANCEL || UISystemPopup.GetInstance().GetNowPopupIsClose() == true)
			{
				UISystemPopup.OpenPopup(string.Empty,TextDatas.TUTORIAL_ISCANCEL,"ok_cancel",OnCancelTutorial);
			}
		}
	}
	
	/// <summary>
	/// Marks the tutorial complete, restores normal time, locks running and ends the game into the
	/// normal ranking view.
	/// </summary>
	private void OnCancelTutorial()
	{
		PlayerInfo.GetInstance().CompleteTutorial();
		Time.timeScale = 1f;
		Main.GetInstance().isRunLock = true;
		
		GetInstance().rankingTitle.showType = RankingManager.TYPE.NORMAL;
		Main.GetInstance().SetEndGame("ranking");
	}	
	
	private void OnSelectShop0(GameObject go)
	{	
		NetworkManager.GetInstance().SendOpenMissionBox();
	}
	
	private void OnSelectFeat(GameObject go)
	{
		popupAchievement.Open();
	}
	
	/// <summary>
	/// Tries each non-null event entry in the dictionary's enumeration order and stops at the first
	/// one popupEventsViewer agrees to open. If none opens, or eventDatas is null, a "no event"
	/// popup is shown.
	/// </summary>
	public void OnSelectShop0_2(GameObject go)
	{
		if(lormevex.GAME_DATA.eventDatas != null)
		{
			foreach(string key in lormevex.GAME_DATA.eventDatas.Keys)
			{
				if(lormevex.GAME_DATA.eventDatas[key] != null)
				{
                    if (popupEventsViewer.Open(key))
					{
						return;
					}
				}
			}	
		}
		
		UISystemPopup.OpenPopup(string.Empty, TextDatas.POPUP_EVENT_BUTTON_NONE, "ok");
	}
	private void OnSelectShop1(GameObject go)
	{
		popupInvite.Open();
	}
	private void OnSelectShop2(GameObject go)
	{
		popupMessage.Open();
	}
	private void OnSelectShop3(GameObject go)
	{
		popupEtc.Open();
	}
	
	/// <summary>
	/// Moves the money viewer's grandparent under tran and sets its local position, which is then
	/// relative to the new parent.
	/// </summary>
	public void SetRightMoneyInfo(Transform tran)
	{
		uiShopPanel.viewerMoney.transform.parent.parent.parent = tran;
		uiShopPanel.viewerMoney.transform.parent.parent.localPosition = new Vector3(90, 374f, 1328f);
	}
	
	/// <summary>
	/// Order matters: run type and ranking title are set before GoShopFromRanking slides the shop
	/// in, and SetWrRank runs last so the world ranking is drawn for the champion page. pnlRanking
	/// is pushed to x 1358, and onGoMainInShopBtn puts it back at the origin.
	/// </summary>
	public void onGoChampionReady(GameObject go = null)
	{
		GetInstance().uiShopPanel.RefreshMyMoneyAndGold();
		rankingTitle.showType = RankingManager.TYPE.NORMAL;
		Main.GetInstance().m_runType = Main.RUNTYPE.CHAMPION;
		pnlRanking.transform.localPosition = new Vector3(1358f, 0f, 0f);
		SetRightMoneyInfo(uiShopPanel.transform);		
		
		GoShopFromRanking();
		SetWrRank();
	}
	
	/// <summary>
	/// Only sends a stage-week request with DIR.LIST; this handler makes no page change itself.
	/// </summary>
	void onGoAdventureReady(GameObject go)
	{
		NetworkManager.GetInstance().SendStageWeekDatas(UIAdventureListPanel.DIR.LIST);
	}
	
	/// <summary>
	/// Sets the ADVENTURE run type and normal time scale before opening the list, then slides it
	/// in.
	/// </summary>
	public void GoAdventureList()
	{
		GetInstance().uiShopPanel.RefreshMyMoneyAndGold();
		rankingTitle.showType = RankingManager.TYPE.ADVENTURE;
		
		Main.GetInstance().m_runType = Main.RUNTYPE.ADVENTURE;
		Time.timeScale = 1f;
		AdventureListPanel.Open();
		UIAnimationGoToAdventureList();
	}
	
	/// <summary>
	/// Makes no page change itself; ShowClansReady holds the steps that open the clans page.
	/// </summary>
	public void onGoClansReady(GameObject obj = null)
	{
		// 진영전 참가인원 확인 
		NetworkManager.GetInstance().SendClansEnter();
	}
	
	/// <summary>
	/// Same sequence as GoAdventureList, but for the CLANS run type and ranking title.
	/// </summary>
	public void ShowClansReady()
	{
		GetInstance().uiShopPanel.RefreshMyMoneyAndGold();
		rankingTitle.showType = RankingManager.TYPE.CLANS;
	
		Main.GetInstance().m_runType = Main.RUNTYPE.CLANS;
		Time.timeScale = 1f;
		ClansReady.Open();
		UIAnimationGoToClansReady();
	}

	public void OnClickRankingSkin(GameObject go)
	{
		popupRankingSkin.Open();
	}

	/// <summary>
	/// Puts the ranking panel back at the origin (GoRankingFromShop sets it again) and returns from
	/// the shop to the main page.
	/// </summary>
	private void onGoMainInShopBtn(GameObject go)
	{
		pnlRanking.transform.localPosition = Vector3.zero;
		GoRankingFromShop();
	}
	
	private void OnMoreShoes(GameObject go)
	{
		UISystemPopup.OpenPopupShopShoes();
	}
	
	/// <summary>
	/// Stores the WR info URL under the EXPLAIN_CHAMP key of gameGuideImgInfo so the box popup can
	/// read it, then opens that popup. An empty or null URL leaves the click doing nothing.
	/// </summary>
	void OnWhatIsWr(GameObject go)
	{
		if(!string.IsNullOrEmpty(lormevex.GAME_DATA.wrInfoURL))
		{
			lormevex.Shop.gameGuideImgInfo[UIPopupDungeonBox.noticePopupType.EXPLAIN_CHAMP.ToString()] = lormevex.GAME_DATA.wrInfoURL;
			popupDungeonbox.Open(UIPopupDungeonBox.noticePopupType.EXPLAIN_CHAMP);
		}
	}
	
	/// <summary>
	/// "special" opens the sale popup only when a special product with a non-empty productType
	/// exists; any other value is treated as an event key and opened in the attendance view.
	/// </summary>
	private void OnOpenSpecialProduct(GameObject go)
	{
		switch(specialBtnType)
		{
		case "special":
			if(lormevex.GAME_DATA.specialProduct != null
				&& !string.IsNullOrEmpty(lormevex.GAME_DATA.specialProduct.productType))
			{
				popupSaleMarket.promotionPopupData = lormevex.GAME_DATA.specialProduct;
				popupSaleMarket.Open();
			}
			break;
		default:
			popupEventsViewer.Open(specialBtnType, UIPopupEventsViewer.VIEW_ATTENDANCE);
			break;
		}
	}
	
	/// <summary>
	/// Uses the same network start-time gate as the game start buttons.
	/// </summary>
	private void OnOpenFindRuneStone(GameObject go)
	{
		if(NetworkManager.GetInstance().gameStartLimitTime < Time.time)
		{
			popupFindRuneStone.Open();
		}
	}
	
	/// <summary>
	/// Applies the in-play item chosen by useItemInPlaying_ItemNum. Cases 6 and 7 return at once,
	/// so only items 0 to 5 reach the big star and legend coin bonuses below; a number outside 0 to
	/// 7 starts no item but still reaches those bonuses.
	/// </summary>
	void UseItemInPlaying()
	{
		switch((int)PlayerInfo.GetInstance().useItemInPlaying_ItemNum)
		{
		case 0:
			_main.itemStatusManager.StartBoosterItem(true);
			break;
		case 1:
			_main.itemStatusManager.StartBombItem(true);
			break;
		case 2:
			_main.itemStatusManager.StartMagnetItem(100f, true);
			break;
		case 4:/*빅스타 나오기*/
			_main.itemStatusManager.StartBigStarItem();
			break;
		case 3:/*모두 제거하기*/
			GameData.number_BombNum ++;
			_main.itemStatusManager.StartAllKill();
			break;
		case 5:/*피버*/
			// Fever is zeroed and the gauge redrawn before StartFever, so the bar starts empty
			// when fever begins.
			Main.GetInstance().fever = 0f;
			GetInstance().UpdateFeverGauge();
			_main.itemStatusManager.StartFever(false);
			break;
		case 6:
			_main.itemStatusManager.StartAllKill();
			PlayerInfo.GetInstance().roarFinishTime = Time.time + PlayerInfo.GetInstance().roarTime;
			UICharAbilityDisplayer.instance.show2(UICharAbilityDisplayer.BONUS_KIND.ALL_BONUS, PlayerInfo.GetInstance().roarScoreMulti * 100f, PlayerInfo.GetInstance().roarTime);
			return;
		case 7:
			PlayerInfo.GetInstance().roarFinishTime = Time.time + PlayerInfo.GetInstance().roarTime;
			UICharAbilityDisplayer.instance.showOne(UICharAbilityDisplayer.BONUS_KIND.ALL_BONUS_SHADOW_DASH, PlayerInfo.GetInstance().shadowDashScoreMulti, PlayerInfo.GetInstance().roarTime);
			UICharAbilityDisplayer.instance.showTimeGauge(PlayerInfo.GetInstance().roarTime);
			
			Main.GetInstance().itemStatusManager.StartShadowDashItem(PlayerInfo.GetInstance().roarTime);
			return;
		}
		
		// The big star bonus time sums the accessory perk and each equipped pet's perk. If that
		// sum or the character ability is positive, the level's timeBigStar and each pet's
		// itemBigCoinTime (truncated to int) are added. Example: accessory 2 plus pet 1 gives 3;
		// level 5 and a pet time of 1.7 truncated to 1 bring it to 9; with a character ability of
		// 0, the big star lasts 9.
		LevelInfo currentLevelInfo = PlayerInfo.GetInstance().GetPlayingLevelInfo();
		float bonus = 0;
		
		bonus += PlayerInfo.GetInstance().GetSettingAccessoryNowChar(false).perk_timeBigStarDuringUseItem2;
		// A pet counts only when its code is non-empty and its data is loaded; the same test
		// applies to the second pet.
		if(PlayerInfo.GetInstance().pet != string.Empty
			&& PlayerInfo.GetInstance().petData != null)
		{
			bonus += PlayerInfo.GetInstance().petData.perk_timeBigStarDuringUseItem2;
		}
		if(PlayerInfo.GetInstance().pet2 != string.Empty
			&& PlayerInfo.GetInstance().petData2 != null)
		{
			bonus += PlayerInfo.GetInstance().petData2.perk_timeBigStarDuringUseItem2;
		}
		
		if(PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_timeBigStarDuringUseItem2 > 0
			|| bonus > 0)
		{		
			bonus += currentLevelInfo.timeBigStar;
			
			if(PlayerInfo.GetInstance().pet != string.Empty
				&& PlayerInfo.GetInstance().petData != null)
			{
				bonus += (int)PlayerInfo.GetInstance().petData.itemBigCoinTime;
			}
			if(PlayerInfo.GetInstance().pet2 != string.Empty
				&& PlayerInfo.GetInstance().petData2 != null)
			{
				bonus += (int)PlayerInfo.GetInstance().petData2.itemBigCoinTime;
			}
			
			_main.itemStatusManager.StartBigStarItem(PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_timeBigStarDuringUseItem2 + bonus);
		}
		// Legend coin time comes only from the playing character's ability and is started after
		// the big star.
		if(PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_timeLegendCoin > 0 && PlayerInfo.GetInstance().useItemInPlaying_ItemNum < 6)
		{
			Main.GetInstance().itemStatusManager.StartLegendCoinItem(PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_timeLegendCoin);
		}
	}
	
	/// <summary>
	/// Sets the next usable time to now plus the cooldown. Items 6 and 7 are kept as they are; any
	/// other item is re-rolled. Random.Range with ints excludes the upper bound, so below a
	/// distance of 200000 the roll is 0 to 2, and from there on 0 to 5. The button sprite is then
	/// updated to match.
	/// </summary>
	public void ReadyNextUseItemInPlaying()
	{
		PlayerInfo.GetInstance().useItemInPlaying_nextTime = PlayerInfo.GetInstance().useItemInPlayingCoolTime + Time.time;
		if(PlayerInfo.GetInstance().useItemInPlaying_ItemNum != 6
			&& PlayerInfo.GetInstance().useItemInPlaying_ItemNum != 7)
		{
			if(Main.instance.distance < 200000f)
			{
				PlayerInfo.GetInstance().useItemInPlaying_ItemNum = Random.Range(0,3);
			}else{
				PlayerInfo.GetInstance().useItemInPlaying_ItemNum = Random.Range(0,6);
			}
		}
		RefreshItem();
	}
	
	/// <summary>
	/// Shows sprite btn_game_item0N for item number N-1, from item 0 (sprite 01) to item 7 (sprite
	/// 08). Any other number leaves both sprites as they were.
	/// </summary>
	public void RefreshItem()
	{
		switch((int)PlayerInfo.GetInstance().useItemInPlaying_ItemNum)
		{
		case 0:
			pnlUseItemAbillity_gauge.spriteName = "btn_game_item01";
			pnlUseItemAbillity_back.spriteName = "btn_game_item01";
			break;
		case 1:
			pnlUseItemAbillity_gauge.spriteName = "btn_game_item02";
			pnlUseItemAbillity_back.spriteName = "btn_game_item02";
			break;
		case 2:
			pnlUseItemAbillity_gauge.spriteName = "btn_game_item03";
			pnlUseItemAbillity_back.spriteName = "btn_game_item03";
			break;
		case 4:
			pnlUseItemAbillity_gauge.spriteName = "btn_game_item05";
			pnlUseItemAbillity_back.spriteName = "btn_game_item05";
			break;
		case 3:
			pnlUseItemAbillity_gauge.spriteName = "btn_game_item04";
			pnlUseItemAbillity_back.spriteName = "btn_game_item04";
			break;
		case 5:
			pnlUseItemAbillity_gauge.spriteName = "btn_game_item06";
			pnlUseItemAbillity_back.spriteName = "btn_game_item06";
			break;
		case 6:
			pnlUseItemAbillity_gauge.spriteName = "btn_game_item07";
			pnlUseItemAbillity_back.spriteName = "btn_game_item07";
			break;
		case 7:
			pnlUseItemAbillity_gauge.spriteName = "btn_game_item08";
			pnlUseItemAbillity_back.spriteName = "btn_game_item08";
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// A use is ignored during the intro, while any field boss is active, when the feature is off,
	/// during fever, or before useItemInPlaying_nextTime. A use that passes applies the item, rolls
	/// the next one and re-arms the ready effect.
	/// </summary>
	public void OnUseItemInPlaying(GameObject go)
	{		
		if(_main.isIntro)
			return;
		
		if(_main.bossManager.GetCurrentType() != FieldBossManager.TYPE.NONE)
		{
			return;
		}
		
		if(PlayerInfo.GetInstance().isUseItemInPlaying
			&& !_main.itemStatusManager.isFever
			&& PlayerInfo.GetInstance().useItemInPlaying_nextTime <= Time.time)
		{
			UseItemInPlaying();
			ReadyNextUseItemInPlaying();
			_isRudolphItemEffected = false;
		}
	}
	
	private void OnOpenChampSetting(GameObject go)
	{
		popupChampSetting.Open();
	}
	private void OnOpenRunInfo(GameObject go)
	{
		popupRuninfo.Open();
	}
	
	private void OnOpenDragonBoxinfo(GameObject go)
	{
		popupDungeonbox.Open(UIPopupDungeonBox.noticePopupType.EXPLAIN_DRAGONBOX);
	}
	
	private void OnOpenFriendPointinfo(GameObject go)
	{
		popupDungeonbox.Open(UIPopupDungeonBox.noticePopupType.EXPLAIN_FRIENDSHIP);
	}
	
	/// <summary>
	/// Opens the guide link only when its key exists in gameGuideImgInfo; otherwise the click does
	/// nothing.
	/// </summary>
	private void OnLinkGuideCHARACTER(GameObject go)
	{
		if(lormevex.Shop.gameGuideImgInfo.ContainsKey("gameGuideCHARACTER"))
			Application.OpenURL(lormevex.Shop.gameGuideImgInfo["gameGuideCHARACTER"]);
	}
	
	private void OnLinkGuidePET(GameObject go)
	{
		if(lormevex.Shop.gameGuideImgInfo.ContainsKey("gameGuidePET"))
			Application.OpenURL(lormevex.Shop.gameGuideImgInfo["gameGuidePET"]);
	}
	
	private void OnLinkGuideRELIC(GameObject go)
	{
		// The key is built from the fourth '_'-separated part of the relic bag's page type; for
		// example, "TYPE_LIST_ALL_ACC" gives "gameGuideRELIC_ACC".
		if(lormevex.Shop.gameGuideImgInfo.ContainsKey("gameGuideRELIC_"+popupRelicBag.pageType.Split('_')[3]))
			Application.OpenURL(lormevex.Shop.gameGuideImgInfo["gameGuideRELIC_"+popupRelicBag.pageType.Split('_')[3]]);
	}
	
	private void OnLinkGuideFIND(GameObject go)
	{
		if(lormevex.Shop.gameGuideImgInfo.ContainsKey("gameGuideFIND"))
			Application.OpenURL(lormevex.Shop.gameGuideImgInfo["gameGuideFIND"]);
	}
	
	/// <summary>
	/// Plays once per ready cycle and only while playStatus is STATUS_PLAY. The flag is reset when an item
	/// is used or the UI is initialised.
	/// </summary>
	public void PlayRudolphItemReadyEffect()
	{
		if(_isRudolphItemEffected == false 
			&& _main.playStatus == Main.STATUS_PLAY)
		{
			// Set before playing, so later calls in the same cycle skip the effect, the sound and
			// the slider fill.
			_isRudolphItemEffected = true;
			
			effRudolphReady.Play();	
			SoundManager.GetInstance().rudolphReady.PlaySound();
			sldUseItemAbillity.sliderValue = 1f;
		}
	}
	
	/// <summary>
	/// Restores time scale 1 before the slide and shop open, since arriving here from a paused or
	/// ended run can leave it at another value.
	/// </summary>
	public void GoShopFromRanking()
	{
		Time.timeScale = 1f;
		UIAnimationGoToChampionReady();
		uiShopPanel.OpenShop();
	}
	
	public void GoAdventureReady(int day = -1)
	{
		Time.timeScale = 1f;
		UIAnimationGoToAdventureReady();
		AdventureReadyPanel.Open();
	}
	
	/// <summary>
	/// Returns to the main page, clears shop item preview effects and refreshes the main menu
	/// without the ranking, then resets the ranking position and draws the ranking for
	/// rankingTitle's current type through SetWeekelyRank.
	/// </summary>
	public void GoRankingFromShop()
	{
		Time.timeScale = 1f;
		UIAnimationGoToMain(Main.GetInstance().m_runType == Main.RUNTYPE.CHAMPION);
		uiShopPanel.ResetPrevItemEffect();
		RefreshMainMenu(true);
		
		pnlRanking.transform.localPosition = new Vector3(0f,0f,0f);
		SetWeekelyRank();
	}
	
	/// <summary>
	/// Deactivates the cover and each listed popup's GameObject directly, without calling their
	/// Close methods. Popups not listed here, such as popupResult and popupPaused, keep their
	/// state.
	/// </summary>
	public void CloseAllPopups()
	{
		popupCover.SetActive(false);
		popupChangePet.gameObject.SetActive(false);
		popupChangeChar.gameObject.SetActive(false);
		popupChangeVehicle.gameObject.SetActive(false);
		popupMission.gameObject.SetActive(false);
		popupEtc.gameObject.SetActive(false);
		popupMessage.gameObject.SetActive(false);
		popupInvite.gameObject.SetActive(false);
		popupLevelup.gameObject.SetActive(false);
		popupLastRanking.gameObject.SetActive(false);
		popupEvolution.gameObject.SetActive(false);
		popupGiftList.gameObject.SetActive(false);
		popupRideExperience.gameObject.SetActive(false);
		popupSaleMarket.gameObject.SetActive(false);
		popupEventsViewer.gameObject.SetActive(false);
		popupFindRuneStone.gameObject.SetActive(false);
		popupRelicBag.gameObject.SetActive(false);
		popupChampSetting.gameObject.SetActive(false);
		popupAdventureSetting.gameObject.SetActive(false);
		popupAchievement.gameObject.SetActive(false);
		popupRuninfo.gameObject.SetActive(false);
		popupDungeonbox.gameObject.SetActive(false);
		popupExpbooster.gameObject.SetActive(false);
		popupTop100.gameObject.SetActive(false);
		popupClansSelect.gameObject.SetActive(false);
		popupRankingSkin.gameObject.SetActive(false);
		popupShoesSendMulti.gameObject.SetActive(false);
		popupTry.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Judges only by the shared popup cover, so a popup shown without the cover counts as nothing
	/// open.
	/// </summary>
	public bool IsOpenedSomething()
	{
		return popupCover.gameObject.activeSelf;
	}	
	
	/// <summary>
	/// Prepares the HUD at run start. ReadyNextUseItemInPlaying rolls the first item and sets a
	/// cooldown, then useItemInPlaying_nextTime is forced to 0 so that first item can be used at
	/// once.
	/// </summary>
	public void InitGamePlayUI()
	{
		scorePnl.SetActive(true);
		// The score background is hidden for CLANS runs only.
		scoreBgPnl.SetActive(!(Main.GetInstance().m_runType == Main.RUNTYPE.CLANS));
		itemPnl.SetActive(true);
		feverPnl.SetActive(true);
		skillPnl.SetActive(true);		
		// The pause button is hidden while the tutorial guide is at step 2.
		pauseBtn.gameObject.SetActive(!(UISystemPopup.GetInstance().popupTutorialGuide.GetStep() == 2));
		
		objSpeedGauge3.SetActive(false);
		objSpeedGauge2.SetActive(false);
		
		noticeRolling.init();	
		
		UpdateDistance();
		UpdateScore();
		UpdateFeverGauge();
		UpdateSpeedGauge();
		InitUsingItems();
		InitUsingSkills();
		ReadyNextUseItemInPlaying();

		PlayerInfo.GetInstance().useItemInPlaying_nextTime = 0f;
		UpdateUsingItems();
		pnlMissionInfo.SetActive(false);
		_isRudolphItemEffected = false;
	}
	
	/// <summary>
	/// Distance units are scaled by 0.1 to metres. Adventure shows the distance remaining to the
	/// goal: with goal 50000 and distance 12345, (37655 * 0.1) truncates to 3765, giving "3,765m".
	/// Other modes show the distance covered.
	/// </summary>
	public void UpdateDistance()
	{
		if(Main.GetInstance().m_runType == Main.RUNTYPE.ADVENTURE)
		{
			distanceLabel.text = GetCommaScore((int)((Main.GetInstance().goalDistance - GameData.GetDistance()) * 0.1f)) + "m";
		}else{
			distanceLabel.text = GetCommaScore((int)(GameData.GetDistance() * 0.1f)) + "m";
		}
		
		if(Main.GetInstance().m_runType == Main.RUNTYPE.CHAMPION)
		{		
			num = GameData.GetGotMoney();
			lblGold.text = num + "/" + GameData.GetMaxMoney();
			// Once the gold slider reaches exactly 1 it is no longer recomputed. Reaching or
			// passing the maximum sets it to 1, which also avoids dividing by a zero maximum.
			if(sliderGold.sliderValue != 1f)
			{
				if(num >= GameData.GetMaxMoney())
				{
					sliderGold.sliderValue = 1f;
				}else{
					sliderGold.sliderValue = (float)num / (float)GameData.GetMaxMoney();
				}
			}
		}
		
		
		UpdateScore();
	}
	
	/// <summary>
	/// Scratch fields reused by UpdateScore every call; vec3 is also used by Start.
	/// </summary>
	Vector3 vec3;
	long tmpScore;
	long tmpDistance, tmpRunescore;
	float tmpClassBonus;
	Transform tranScoreLabel;
	/// <summary>
	/// CLANS runs show boss damage plus the clans monster count and skip panelScore. Other modes
	/// start from the total with class bonus and add a rune stone preview while the phase's rune
	/// stone score is still 0. The class bonus is classBonusRelay or classBonusMain in CHAMPION;
	/// otherwise the rank point percent is turned into a multiplier, so 20 gives 1.2.
	/// </summary>
	public void UpdateScore()
	{
		if(tranScoreLabel == null)
		{
			tranScoreLabel = scoreLabel.transform;
		}
		
		if(Main.GetInstance().m_runType == Main.RUNTYPE.CLANS)
		{
			tmpScore = (int)GameData.number_boss_damage[0];
			tmpScore += (int)GameData.number_clans_monster;
		}else{
			tmpScore = GameData.GetTotalScoreWithClassBonus();
			
			if(Main.GetInstance().m_runType == Main.RUNTYPE.CHAMPION)
			{
				if(GameData.isRelay)
				{
					tmpClassBonus = GameData.classBonusRelay;
				}else{
					tmpClassBonus = GameData.classBonusMain;
				}
			}else{
				tmpClassBonus = PlayerInfo.GetInstance().nowPlayingRankPointBonusPercent * 0.01f + 1f;
			}
			
			// The preview adds three rune stone terms, on distance, on the non-distance score and
			// on both together, each multiplied by the class bonus. Before the relay it uses run
			// totals; after it, only the after-relay figures.
			if(GameData.isRelay == false && GameData.GetTotalRuneStoneScore_beforeRelay() == 0)
			{
				tmpDistance = GameData.GetScoreDistanceTotal();
				tmpRunescore = GameData.GetScoreExceptedDistanceLong();
				
				tmpScore += System.Convert.ToInt64(GameData.AddScoreRuneStoneBonus(tmpDistance, "RSTF1", false) * tmpClassBonus);
				tmpScore += System.Convert.ToInt64(GameData.AddScoreRuneStoneBonus(tmpRunescore, "RSTF2", false) * tmpClassBonus);
				tmpScore += System.Convert.ToInt64(GameData.AddScoreRuneStoneBonus(tmpDistance+tmpRunescore, "RSTF3", false) * tmpClassBonus);
			}else
			if(GameData.isRelay == true && GameData.GetTotalRuneStoneScore_afterRelay() == 0)
			{
				tmpDistance = GameData.GetScoreDistance_afterRelay() + GameData.GetScoreDistanceBonus_afterRelay();
				tmpRunescore = GameData.GetScoreExceptedDistance_afterRelay();
				
				tmpScore += System.Convert.ToInt64(GameData.AddScoreRuneStoneBonus(tmpDistance, "RSTF1", false) * tmpClassBonus);
				tmpScore += System.Convert.ToInt64(GameData.AddScoreRuneStoneBonus(tmpRunescore, "RSTF2", false) * tmpClassBonus);
				tmpScore += System.Convert.ToInt64(GameData.AddScoreRuneStoneBonus(tmpDistance+tmpRunescore, "RSTF3", false) * tmpClassBonus);
			}
			tmpClassBonus = 0f;
			
			panelScore.ScoreUpdate(tmpScore);
		}
		
		scoreLabel.text = GetCommaScore(tmpScore);
		
		// Bands: below 99,000,000 is size0, above 9,900,000,000 is size2, and everything between,
		// including exactly 9,900,000,000, is size1. Each branch also requires a band change, so
		// the transform is written only on a crossing.
		if(scoreSize != "size0" && tmpScore < 99000000)
		{
			tranScoreLabel.localPosition = _scorePosSmall;
			tranScoreLabel.localScale = _scoreScaleSmall;
			scoreSize = "size0";
		}else if(scoreSize != "size2" && tmpScore > 9900000000)
		{
			tranScoreLabel.localPosition = _scorePosBigBig;
			tranScoreLabel.localScale = _scoreScaleBigBig;
			scoreSize = "size2";
		}else if(scoreSize != "size1" && tmpScore >= 99000000 && tmpScore < 9900000000)
		{
			tranScoreLabel.localPosition = _scorePosBig;
			tranScoreLabel.localScale = _scoreScaleBig;
			scoreSize = "size1";
		}
	}
	
	/// <summary>
	/// Last speed level drawn, so the gauges are redrawn only on a change. InitInGame sets -1 to
	/// force a redraw. During a boss it is set to 0, which matches the level-0 look the boss branch
	/// draws.
	/// </summary>
	int beforeSpeedLv = -1;
	private bool[] allFreeItemCheck = new bool[4];
	/// <summary>
	/// CHAMPION only. Three stacked gauges: levels 0 to 4 fill the first, levels 5 to 9 fill the
	/// second over a full first, and 10 or more shows only a full third. Within a band the fill
	/// steps are 0.113, 0.267, 0.457, 0.719 and 1, so level 7 gives gauge2 0.457 and gauge 1. A
	/// boss forces the level-0 look.
	/// </summary>
	public void UpdateSpeedGauge()
	{
		if(Main.GetInstance().m_runType != Main.RUNTYPE.CHAMPION)
			return;
		
		if(Main.GetInstance().bossManager.GetCurrentType() != FieldBossManager.TYPE.NONE)
		{
			beforeSpeedLv = 0;
			
			if(objSpeedGauge.activeSelf == false)
				objSpeedGauge.SetActive(true);
			if(objSpeedGauge2.activeSelf == true)
				objSpeedGauge2.SetActive(false);
			if(objSpeedGauge3.activeSelf == true)
				objSpeedGauge3.SetActive(false);
			
			speedGauge.sliderValue = 0.113f;
		}else{
			if(beforeSpeedLv == Main.GetInstance().speedManager.speedLv)
				return;
		
			if(Main.GetInstance().speedManager.speedLv >= 10)
			{
				if(objSpeedGauge3.activeSelf == false)
					objSpeedGauge3.SetActive(true);
				if(speedGauge3.sliderValue != 1f)
					speedGauge3.sliderValue = 1f;
					
				if(objSpeedGauge2.activeSelf == true)
					objSpeedGauge2.SetActive(false);
				if(objSpeedGauge.activeSelf == true)
					objSpeedGauge.SetActive(false);
			}else if(Main.GetInstance().speedManager.speedLv >= 5)
			{
				if(objSpeedGauge2.activeSelf == false)
					objSpeedGauge2.SetActive(true);
				
				switch(Main.GetInstance().speedManager.speedLv)
				{
				case 5:
					speedGauge2.sliderValue = 0.113f;
					break;
				case 6:
					speedGauge2.sliderValue = 0.267f;
					break;
				case 7:
					speedGauge2.sliderValue = 0.457f;
					break;
				case 8:
					speedGauge2.sliderValue = 0.719f;
					break;
				case 9:
					speedGauge2.sliderValue = 1f;
					break;
				}
	
				if(speedGauge.sliderValue != 1f)
					speedGauge.sliderValue = 1f;
				
				
				if(objSpeedGauge.activeSelf == false)
					objSpeedGauge.SetActive(true);
				
				if(objSpeedGauge3.activeSelf == true)
					objSpeedGauge3.SetActive(false);
				
			}else{		
				if(objSpeedGauge.activeSelf == false)
					objSpeedGauge.SetActive(true);	
				
				switch(Main.GetInstance().speedManager.speedLv)
				{
				case 0:
					speedGauge.sliderValue = 0.113f;
					break;
				case 1:
					speedGauge.sliderValue = 0.267f;
					break;
				case 2:
					speedGauge.sliderValue = 0.457f;
					break;
				case 3:
					speedGauge.sliderValue = 0.719f;
					break;
				case 4:
					speedGauge.sliderValue = 1f;
					break;
				}
		
				
				if(objSpeedGauge2.activeSelf == true)
					objSpeedGauge2.SetActive(false);
			
				if(objSpeedGauge3.activeSelf == true)
					objSpeedGauge3.SetActive(false);
				
				
			}
			
			beforeSpeedLv = Main.GetInstance().speedManager.speedLv;
		}
	}
	
	/// <summary>
	/// Clamps Main.fever to feverMax, which writes back into Main, then shows the fraction and a
	/// truncated percentage: fever 37.5 of 50 gives 0.75 and "75%".
	/// </summary>
	public void UpdateFeverGauge()
	{	
		
		if(_main.fever > _main.feverMax)
		{
			_main.fever = _main.feverMax;
		}
		
		feverGauge.sliderValue = (float)_main.fever  / (float)_main.feverMax;
		feverNumberLabel.text = ((int)((float)_main.fever  / (float)_main.feverMax * 100f))+"%";
	}
	
	/// <summary>
	/// Lays skill icons out in rows of eight, 45 apart horizontally from x 48 and 42 apart downward
	/// from y -36, keeping z. slot / 8 is integer division, so slot 9 lands at column 1, row 1, at
	/// (93, -78).
	/// </summary>
	private void SetPositionSkillsIcon(ref GameObject go, ref int slot)
	{
		go.transform.localPosition = new Vector3(48f+45*(slot%8), -36f-42*Mathf.Floor((float)(slot/8)), go.transform.localPosition.z);
	}
	
	/// <summary>
	/// Cached skill counts, set by the update methods below, so InitUsingSkills can rebuild the
	/// whole icon layout at any time.
	/// </summary>
	private int _cloudCount;
	private int _iceVoltCount;
	private int _tornadoCount;
	private int _monsterCount;
	private int _fireBallCount;
	private int _rebirthCount;
	private int _BigStoneCount;
	private int _shieldCount;
	private int _bossshieldCount;
	private int _hurdleCount;
	
	/// <summary>
	/// Hides every skill icon, then re-shows the active ones in a fixed order and packs them into
	/// consecutive grid slots: rebirth, shield, boss shield, hurdle, ice volt, tornado, fireball,
	/// monster, cloud and big stone, then the timed breath, gold shield and fly shield. The update
	/// methods call this only when a count drops to zero, and this calls them only for counts above
	/// zero, so the two never loop.
	/// </summary>
	public void InitUsingSkills()
	{
		for(int i=0; i<usingSkills.Length; i++)
		{
			usingSkills[i].SetActive(false);
		}
		
		int SkillCount = 0;
		
		
		
		if(_rebirthCount > 0)
		{
			updateRebirthIcon(_rebirthCount);
			SetPositionSkillsIcon(ref usingSkills[0], ref SkillCount);
			SkillCount ++;
		}
		if(_shieldCount > 0)
		{
			UpdateUsingShieldItem(_shieldCount);
			SetPositionSkillsIcon(ref usingSkills[7], ref SkillCount);
			SkillCount ++;
		}
		// The boss shield icon shows only during a SETLAND boss or boss play. Otherwise the
		// player's boss shield is removed, but its count is kept for the next time.
		if(_main.bossManager.GetCurrentType() == FieldBossManager.TYPE.SETLAND || _main.bossManager.IsTypePlay())
		{
			if(_bossshieldCount > 0)
			{
				UpdateUsingBossShieldItem(_bossshieldCount);
				SetPositionSkillsIcon(ref usingSkills[9], ref SkillCount);
				_main.player.CreateBossSheild();
				SkillCount ++;
			}
		}else{
			if(_bossshieldCount > 0)
			{
				_main.player.RemoveBossShield();
			}
		}
		
		if(_hurdleCount > 0)
		{
			UpdateUsingHurdle(_hurdleCount);
			SetPositionSkillsIcon(ref usingSkills[11], ref SkillCount);
			SkillCount ++;
		}
		
		if(_iceVoltCount > 0)
		{
			updateIceVoltCountIcon(_iceVoltCount);
			SetPositionSkillsIcon(ref usingSkills[2], ref SkillCount);
			SkillCount ++;
		}
		
		if(_tornadoCount > 0)
		{
			updateTornadoCountIcon(_tornadoCount);
			SetPositionSkillsIcon(ref usingSkills[3], ref SkillCount);
			SkillCount ++;
		}
		
		if(_fireBallCount > 0)
		{
			updateFireballCountIcon(_fireBallCount);
			SetPositionSkillsIcon(ref usingSkills[4], ref SkillCount);
			SkillCount ++;
		}
		
		if(_monsterCount > 0)
		{
			updateMonsterCountIcon(_monsterCount);
			SetPositionSkillsIcon(ref usingSkills[5], ref SkillCount);
			SkillCount ++;
		}
		
		if(_cloudCount > 0)
		{
			updateCloudCountIcon(_cloudCount);
			SetPositionSkillsIcon(ref usingSkills[6], ref SkillCount);
			SkillCount ++;
		}
		
		if(_BigStoneCount > 0)
		{
			updateBigStoneIcon(_BigStoneCount);
			SetPositionSkillsIcon(ref usingSkills[8], ref SkillCount);
			SkillCount ++;
		}
		
		if(PlayerInfo.GetInstance().breathLimitSec0 > 0)
		{
			usingSkills[1].SetActive(true);
			SetPositionSkillsIcon(ref usingSkills[1], ref SkillCount);
			SkillCount ++;
		}
		
		if(PlayerInfo.GetInstance().goldshieldLimitSec > 0)
		{
			usingSkills[10].SetActive(true);
			SetPositionSkillsIcon(ref usingSkills[10], ref SkillCount);
			SkillCount ++;
		}
		
		if(PlayerInfo.GetInstance().flyshieldLimitSec > 0)
		{
			usingSkills[12].SetActive(true);
			SetPositionSkillsIcon(ref usingSkills[12], ref SkillCount);
			SkillCount ++;
		}
		
		// The in-play item button panel follows PlayerInfo.isUseItemInPlaying.
		if(PlayerInfo.GetInstance().isUseItemInPlaying == true)
		{
			pnlUseItemAbillity.gameObject.SetActive(true);
		}else{
			pnlUseItemAbillity.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Unlike the other counters, a zero count only hides this icon and does not re-run
	/// InitUsingSkills, so the other icons keep their positions until the next layout.
	/// </summary>
	public void updateCloudCountIcon(int n)
	{ 
		_cloudCount = n;
		usingSkills[6].SetActive(n>0);
		if(n > 0)
		{
			if(lblSkillCount[6] != null)
				lblSkillCount[6].text = "x"+n;
		}
	}
	
	/// <summary>
	/// Stores the count, shows the icon with an "xN" label for positive counts, and re-lays out all
	/// skill icons when the count reaches zero so the gap closes. The other counter methods below
	/// follow the same pattern with their own slot index.
	/// </summary>
	public void updateIceVoltCountIcon(int n)
	{
		_iceVoltCount = n;
		usingSkills[2].SetActive(n>0);
		if(n > 0)
		{
			if(lblSkillCount[2] != null)
				lblSkillCount[2].text = "x"+n;
		}else{
			InitUsingSkills();
		}
	}
	
	public void updateTornadoCountIcon(int n)
	{
		_tornadoCount = n;
		usingSkills[3].SetActive(n>0);
		if(n > 0)
		{
			if(lblSkillCount[3] != null)
				lblSkillCount[3].text = "x"+n;
		}else{
			InitUsingSkills();
		}
	}
	
	public void updateMonsterCountIcon(int n)
	{
		_monsterCount = n;
		usingSkills[5].SetActive(n>0);
		if(n > 0)
		{
			if(lblSkillCount[5] != null)
				lblSkillCount[5].text = "x"+n;
		}else{
			InitUsingSkills();
		}
	}
	
	public void updateFireballCountIcon(int n)
	{
		_fireBallCount = n;
		usingSkills[4].SetActive(n>0);
		if(n > 0)
		{
			if(lblSkillCount[4] != null)
				lblSkillCount[4].text = "x"+n;
		}else{
			InitUsingSkills();
		}
	}
	
	public void updateRebirthIcon(int n)
	{
		_rebirthCount = n;
		usingSkills[0].SetActive(n>0);
		if(n > 0)
		{
			
			if(lblSkillCount[0] != null)
				lblSkillCount[0].text = "x"+n;
		}else{
			InitUsingSkills();
		}
	}
	
	public void updateBigStoneIcon(int n)
	{
		_BigStoneCount = n;
		usingSkills[8].SetActive(n>0);
		if(n > 0)
		{
			if(lblSkillCount[8] != null)
				lblSkillCount[8].text = "x"+n;
		}else{
			InitUsingSkills();
		}
	}
	
	/// <summary>
	/// Hides every item icon; UpdateUsingItems later shows the ready ones again.
	/// </summary>
	public void InitUsingItems()
	{
		for(int i=0; i<usingItems.Length; i++)
		{
			usingItems[i].SetActive(false);
		}
	}
	public void UpdateUsingShieldItem(int n)
	{
		_shieldCount = n;
		usingSkills[7].SetActive(n>0);
		
		if(n > 0)
		{
			if(lblSkillCount[7] != null)
				lblSkillCount[7].text = "x"+n;
		}else{
			InitUsingSkills();
		}
	}
	
	public void UpdateUsingBossShieldItem(int n)
	{
		_bossshieldCount = n;
		usingSkills[9].SetActive(n>0);
		
		if(n > 0)
		{
			if(lblSkillCount[9] != null)
				lblSkillCount[9].text = "x"+n;
		}else{
			InitUsingSkills();
		}
	}	
	
	public void UpdateUsingHurdle(int n)
	{
		_hurdleCount = n;
		usingSkills[11].SetActive(n>0);
		
		if(n > 0)
		{
			if(lblSkillCount[11] != null)
				lblSkillCount[11].text = "x"+n;
		}else{
			InitUsingSkills();
		}
	}
	
	/// <summary>
	/// Maps Main's ready-item indexes to icon slots: 0 to slot 0, 2 to slot 3 (hidden while the
	/// player is last-boosting), 3 to slot 4 and 5 to slot 5. "icon_start" plays only when an icon
	/// goes from hidden to shown, and each back sprite follows its icon.
	/// </summary>
	public void UpdateUsingItems()
	{
		if(_main.IsReadyItem(0))
		{
			if(!usingItems[0].activeSelf) {
				usingItems[0].gameObject.SetActive(true);
				usingItems[0].animation.Play("icon_start");
			}
			usingItems_back[0].gameObject.SetActive(true);
		}else{
			usingItems[0].gameObject.SetActive(false);
			usingItems_back[0].gameObject.SetActive(false);
		}
		
		if(_main.IsReadyItem(2) && _main.player.isLastBoosting == false)
		{
			if(!usingItems[3].activeSelf) {
				usingItems[3].SetActive(true);
				usingItems[3].animation.Play("icon_start");
			}
			usingItems_back[3].gameObject.SetActive(true);
		}else{
			usingItems[3].gameObject.SetActive(false);
			usingItems_back[3].gameObject.SetActive(false);
		}
		
		if(_main.IsReadyItem(3))
		{
			if(!usingItems[4].activeSelf) {
				usingItems[4].gameObject.SetActive(true);
				usingItems[4].animation.Play("icon_start");
			}
			usingItems_back[4].gameObject.SetActive(true);
		}else{
			usingItems[4].gameObject.SetActive(false);
			usingItems_back[4].gameObject.SetActive(false);
		}
		
		if(_main.IsReadyItem(5))
		{
			if(!usingItems[5].activeSelf) {
				usingItems[5].gameObject.SetActive(true);
				usingItems[5].animation.Play("icon_start");
			}
			usingItems_back[5].gameObject.SetActive(true);
		}else{
			usingItems[5].gameObject.SetActive(false);
			usingItems_back[5].gameObject.SetActive(false);
		}
		
		UpdateUsigItemsRelay();
	}
	
	/// <summary>
	/// Ready item 1 maps to icon slot 2 and is hidden while the player is relaying. It then
	/// re-aligns all item icons, so any change to the item icons should end with this call.
	/// </summary>
	public void UpdateUsigItemsRelay()
	{
		if(_main.IsReadyItem(1) && _main.player.isRelaying == false)
		{
			if(!usingItems[2].activeSelf){
				usingItems[2].gameObject.SetActive(true);
				usingItems[2].animation.Play("icon_start");
			}
			usingItems_back[2].gameObject.SetActive(true);
		}else{
			usingItems[2].gameObject.SetActive(false);
			usingItems_back[2].gameObject.SetActive(false);
		}
		
		AlignItems();
	}
	
	/// <summary>
	/// Plays "icon_remove" on the boost and relay icons while those states are active, without
	/// deactivating them.
	/// </summary>
	public void StartRemoveUsingItems()
	{
		if(usingItems[3].activeSelf && _main.player.isLastBoosting == true)
		{
			usingItems[3].animation.Play("icon_remove");
		}
		if(usingItems[2].activeSelf && _main.player.isRelaying == true)
		{
			usingItems[2].animation.Play("icon_remove");
		}
	}
	
	/**
		앞쪽부터 보더 
		4 3 2 0 5
	*/
	void AlignItems()
	{
		// Packs the active icons right to left from x 226 in steps of 45, in the order listed
		// above. If only icons 3 and 0 are active, they land at 226 and 181.
		int cnt = 0;
		SetItemAlign(ref cnt, ref usingItems[4]);
		SetItemAlign(ref cnt, ref usingItems[3]);
		SetItemAlign(ref cnt, ref usingItems[2]);
		SetItemAlign(ref cnt, ref usingItems[0]);
		SetItemAlign(ref cnt, ref usingItems[5]);
	}
	
	/// <summary>
	/// Places an active icon at the next free spot and advances the shared counter; inactive icons
	/// take no spot.
	/// </summary>
	void SetItemAlign(ref int cntValue, ref GameObject goValue)
	{
		if(goValue.activeSelf == true)
		{
			goValue.transform.localPosition = new Vector3(226f - (cntValue * 45), goValue.transform.localPosition.y, goValue.transform.localPosition.z);
			cntValue ++;
		}
	}
	
	
	/// <summary>
	/// Updates the big star counter only during the big star event and outside a vehicle trial
	/// ride.
	/// </summary>
	public void RefreshEventInGame()
	{
		if(PlayerInfo.GetInstance().isBigStarEvent
			&& string.IsNullOrEmpty(PlayerInfo.GetInstance().playVehicleExperienceCode))
		{
			lblBigStarEvent.text = "*"+PlayerInfo.GetInstance().numGotBigStarEvent;
		}
	}	
	
	public void EndInGame()
	{
		objSpeedGauge2.SetActive(false);
		speedGauge.sliderValue = 0.113f;
	}
		
	/// <summary>
	/// Clears labels, gauges and every event widget, then shows at most one event display by
	/// priority: Taegukgi, tree, summer, iceflakes, a CLANS run, Santa shoes, Halloween outside
	/// adventure, and big star with wind bell, songpyeon, age or iceflakes; otherwise everything is
	/// cleared and the new year display is tried.
	/// </summary>
	public void InitInGame()
	{
		distanceLabel.text = string.Empty;
		scoreLabel.text = string.Empty;
		
		sliderGold.sliderValue = 0f;
		spNewyear[0].transform.parent.parent.gameObject.SetActive(false);
		objSummer.SetActive(false);
		objSpeedGauge2.SetActive(false);
		speedGauge.sliderValue = 0.113f;
		beforeSpeedLv = -1;
		
		lblBigStarEvent.text = "*"+0;
		
		objSantaShoes.SetActive(false);
		objTaeguk.SetActive(false);
		objTreeday.SetActive(false);
		objHalloween.SetActive(false);
		objWindBell.SetActive(false);
		objSongpyeon.SetActive(false);
		objAge.SetActive(false);
		objIceflakes.SetActive(false);
		
		if(PlayerInfo.GetInstance().isTaegukgi)
		{
			pnlBigStarEvent.SetActive(false);
			objTaeguk.SetActive(true);
			
			// A fresh array zeroes all four collection counts. A missing key leaves its count at
			// 0, and TryParse also writes 0 when the value doesn't parse. The
			// "EVT_COLLECT_TAEGUKGI" entry itself is indexed directly, so it must exist when
			// isTaegukgi is set.
			PlayerInfo.GetInstance().numTaegukgicoll = new int[4];
			if(lormevex.GAME_DATA.eventDatas["EVT_COLLECT_TAEGUKGI"].ContainsKey("LONG_COUNT"))
				int.TryParse(lormevex.GAME_DATA.eventDatas["EVT_COLLECT_TAEGUKGI"]["LONG_COUNT"], out PlayerInfo.GetInstance().numTaegukgicoll[0]);
			if(lormevex.GAME_DATA.eventDatas["EVT_COLLECT_TAEGUKGI"].ContainsKey("SHORT_COUNT"))
				int.TryParse(lormevex.GAME_DATA.eventDatas["EVT_COLLECT_TAEGUKGI"]["SHORT_COUNT"], out PlayerInfo.GetInstance().numTaegukgicoll[1]);
			if(lormevex.GAME_DATA.eventDatas["EVT_COLLECT_TAEGUKGI"].ContainsKey("RED_COUNT"))
				int.TryParse(lormevex.GAME_DATA.eventDatas["EVT_COLLECT_TAEGUKGI"]["RED_COUNT"], out PlayerInfo.GetInstance().numTaegukgicoll[2]);
			if(lormevex.GAME_DATA.eventDatas["EVT_COLLECT_TAEGUKGI"].ContainsKey("BLUE_COUNT"))
				int.TryParse(lormevex.GAME_DATA.eventDatas["EVT_COLLECT_TAEGUKGI"]["BLUE_COUNT"], out PlayerInfo.GetInstance().numTaegukgicoll[3]);
			
				
			RefshTaegukgi();
		}
		else if(PlayerInfo.GetInstance().isEventTree)
		{
			pnlBigStarEvent.SetActive(true);
			objTreeday.SetActive(true);
		}
		else if(PlayerInfo.GetInstance().isEventSummer)
		{
			SetSummer();
		}
		else if(PlayerInfo.GetInstance().isEventIceflakes)
		{
			pnlBigStarEvent.SetActive(true);
			objIceflakes.SetActive(true);
		}
		else if(Main.GetInstance().m_runType == Main.RUNTYPE.CLANS)
		{
			pnlBigStarEvent.SetActive(PlayerInfo.GetInstance().isHalloween || PlayerInfo.GetInstance().isEventAge);
			objHalloween.SetActive(PlayerInfo.GetInstance().isHalloween);
			objAge.SetActive(PlayerInfo.GetInstance().isEventAge);
			SetNewYear();
		}
		else if(PlayerInfo.GetInstance().isSantaShoes)
		{
			pnlBigStarEvent.SetActive(true);
			objSantaShoes.SetActive(true);
		}
		else if(Main.GetInstance().m_runType != Main.RUNTYPE.ADVENTURE && PlayerInfo.GetInstance().isHalloween)
		{
			pnlBigStarEvent.SetActive(true);
			objHalloween.SetActive(PlayerInfo.GetInstance().isHalloween);
		}
		else if(PlayerInfo.GetInstance().isBigStarEvent
			&& string.IsNullOrEmpty(PlayerInfo.GetInstance().playVehicleExperienceCode)
			&& (PlayerInfo.GetInstance().isEventWindBell || PlayerInfo.GetInstance().isEventSongpyeon || PlayerInfo.GetInstance().isEventAge || PlayerInfo.GetInstance().isEventIceflakes))
		{
			pnlBigStarEvent.SetActive(true);
			lblBigStarEvent.text = "*"+PlayerInfo.GetInstance().numGotBigStarEvent.ToString();
			objWindBell.SetActive(PlayerInfo.GetInstance().isEventWindBell);
			objSongpyeon.SetActive(PlayerInfo.GetInstance().isEventSongpyeon);
			objIceflakes.SetActive(PlayerInfo.GetInstance().isEventIceflakes);
			objHalloween.SetActive(false);
			objAge.SetActive(PlayerInfo.GetInstance().isEventAge);
		}else{
			objHalloween.SetActive(false);
			objWindBell.SetActive(false);
			objSongpyeon.SetActive(false);
			objAge.SetActive(false);
			objIceflakes.SetActive(false);
			pnlBigStarEvent.SetActive(false);
			
			SetNewYear();
		}
		
	}
	
	/// <summary>
	/// Each summer sprite is at full alpha only when owned plus collected strictly exceeds its
	/// threshold, and at 0.45 otherwise. With a threshold of 10, 6+5 gives full alpha while 5+5
	/// does not.
	/// </summary>
	public void SetSummer()
	{
		objSummer.SetActive(true);
		for(int i=0; i<sprSummers.Length; i++)
		{
			sprSummers[i].alpha = PlayerInfo.GetInstance().numSummer[instance.popupEventsViewer.strSummer[i]] + PlayerInfo.GetInstance().numSummercoll[instance.popupEventsViewer.strSummer[i]] > instance.popupEventsViewer.intSummer[i] ? 1f : 0.45f;
		}
	}
	
	/// <summary>
	/// Shows collected over needed for the four flag parts. The long and short totals are capped at
	/// their sprite array lengths, and red and blue are capped at 1. With five long sprites, 3+4
	/// shows "5/5".
	/// </summary>
	public void RefshTaegukgi()
	{
		int num = PlayerInfo.GetInstance().numTaegukgi[0] + PlayerInfo.GetInstance().numTaegukgicoll[0];
		if(num>instance.popupEventsViewer.sprTeagukgilong.Length) num = instance.popupEventsViewer.sprTeagukgilong.Length;
		lblTaeguk[0].text = num+"/"+instance.popupEventsViewer.sprTeagukgilong.Length;
		
		num = PlayerInfo.GetInstance().numTaegukgi[1] + PlayerInfo.GetInstance().numTaegukgicoll[1];
		if(num>instance.popupEventsViewer.sprTeagukgishot.Length) num = instance.popupEventsViewer.sprTeagukgishot.Length;
		lblTaeguk[1].text = num+"/"+instance.popupEventsViewer.sprTeagukgishot.Length;
		
		num = PlayerInfo.GetInstance().numTaegukgi[2] + PlayerInfo.GetInstance().numTaegukgicoll[2];
		if(num>1) num = 1;
		lblTaeguk[2].text = num+"/1";
		
		num = PlayerInfo.GetInstance().numTaegukgi[3] + PlayerInfo.GetInstance().numTaegukgicoll[3];
		if(num>1) num = 1;
		lblTaeguk[3].text = num+"/1";	
	}
	
	/// <summary>
	/// Skipped for the Halloween, Santa shoes and Taegukgi events. "COLLECTED" is a comma list
	/// where "1" is full alpha and anything else 0.25; "1,0,1" gives 1, 0.25 and 1. TYPE "1" uses
	/// the maple sprite set. Names use two-digit indexes from 01, and entries beyond spNewyear's
	/// length are ignored.
	/// </summary>
	private void SetNewYear()
	{
		if(PlayerInfo.GetInstance().isHalloween)
			return;
		if(PlayerInfo.GetInstance().isSantaShoes)
			return;
		
		if(PlayerInfo.GetInstance().isTaegukgi)
			return;
		
		if(PlayerInfo.GetInstance().isBigStarEvent
			&& PlayerInfo.GetInstance().isEventNewyear
			&& lormevex.GAME_DATA.eventDatas.ContainsKey("EVT_COLLECT_WORD")
			&& lormevex.GAME_DATA.eventDatas["EVT_COLLECT_WORD"].ContainsKey("COLLECTED"))
		{
			spNewyear[0].transform.parent.parent.gameObject.SetActive(true);
			string[] tmpArray = lormevex.GAME_DATA.eventDatas["EVT_COLLECT_WORD"]["COLLECTED"].Split(',');
			
			for(int i=0; i<tmpArray.Length; i++)
			{
				if(i >= spNewyear.Length)
				{
					break;
				}
				
				if(tmpArray[i] == "1")
				{
					spNewyear[i].alpha = 1f;
				}else{
					spNewyear[i].alpha = 0.25f;
				}
				
				if(lormevex.GAME_DATA.eventDatas["EVT_COLLECT_WORD"]["TYPE"] == "1")
				{
					spNewyear[i].spriteName = string.Format("icon_event_maple{0:00}", i+1);
				}else{
					spNewyear[i].spriteName = string.Format("img_newyear_{0:00}", i+1);
				}
				spNewyear[i].MakePixelPerfect();
			}
		}
	}
	
	private void HidePnlMissionInfo()
	{
		pnlMissionInfo.SetActive(false);
	}
	
	
	
	
	/// <summary>
	/// Shows the character info panel for five seconds. CancelInvoke drops any pending hide, so a
	/// repeated call restarts the full five seconds. Invoke finds HidePnlMissionInfo by its name
	/// string, so renaming that method breaks the hide.
	/// </summary>
	public void PlayNowCharacterInGame()
	{
		pnlMissionInfo.SetActive(true);
		PlayerInfo info = PlayerInfo.GetInstance();
		pnlMissionInfo.animation.Play();
		CancelInvoke("HidePnlMissionInfo");
		Invoke("HidePnlMissionInfo", 5f);
		
		// The character's bonusScorePercent is a fraction scaled to percent and the vehicle level
		// bonus is added as is. The sum is rounded before the accessory, magic and ancient bonuses
		// are added: 0.15 becomes 15, plus a vehicle 5, gives 20.
		float bonusPercent = (float)info.GetCharacterData(info.nowPlayingChar).bonusScorePercent*100f;
		if(info.vehicle != string.Empty)
		{
			bonusPercent += (float)LevelDatas.GetInstance().GetLevelInfoVehicle_NotClone(info.GetVehicleLevel(info.vehicle)).bonusScorePercent;
		}
		
		lblMissionTitle2.text = string.Format(TextDatas.LEVELUP_NEXT_BONUS_POINT,
			 Mathf.Round(bonusPercent) + PlayerInfo.GetInstance().GetAccessoryBonus(false)
			 + PlayerInfo.GetInstance().GetMagicBonus(false) + PlayerInfo.GetInstance().GetAncientWeaponBonus(false));
		
		if(Main.GetInstance().m_runType == Main.RUNTYPE.ADVENTURE)
		{
			lblMissionTitle2.text += "\n"+ string.Format(TextDatas.CLASS_BONUS, Mathf.Round(info.nowPlayingRankPointBonusPercent));
		}else{
			
		}
		
		missionInfoPanel.gameObject.SetActive(false);
		// Without a vehicle the backing sits at y 172 with height 108 and one name sprite; with a
		// vehicle it sits at y 205 with height 138, showing the vehicle name above the character.
		// Width is 238 in ADVENTURE and 220 otherwise.
		if(info.nowPlayingVehicle == string.Empty)
		{
			lblMissionTitle.text = string.Format(TextDatas.SHOP_MYINFO_LEVEL,info.GetCharacterLevel(info.nowPlayingChar));
			lblMissionTitle_sub.text = string.Empty;
			
			missionPanelBack.transform.localPosition = new Vector3(-184f, 172f, 225f);
			
			if(Main.GetInstance().m_runType == Main.RUNTYPE.ADVENTURE)
				missionPanelBack.transform.localScale = new Vector3(238f, 108f, 1f);
			else
				missionPanelBack.transform.localScale = new Vector3(220f, 108f, 1f);
			
			
			// The character type string must parse as an int, or int.Parse throws; type "3" gives
			// "font_characterName_03".
			missionCharName.spriteName = string.Format("font_characterName_{0:D2}", int.Parse(info.GetCharacterData(info.nowPlayingChar).type));
			missionCharName_sub.gameObject.SetActive(false);
		}else{
			lblMissionTitle.text = string.Format(TextDatas.SHOP_MYINFO_LEVEL,info.GetVehicleLevel(info.nowPlayingVehicle));
			lblMissionTitle_sub.text = string.Format(TextDatas.SHOP_MYINFO_LEVEL,info.GetCharacterLevel(info.nowPlayingChar));
			missionPanelBack.transform.localPosition = new Vector3(-184f, 205f, 225f);
			
			if(Main.GetInstance().m_runType == Main.RUNTYPE.ADVENTURE)
				missionPanelBack.transform.localScale = new Vector3(238f, 138f, 1f);
			else
				missionPanelBack.transform.localScale = new Vector3(220f, 138f, 1f);
			
			missionCharName_sub.spriteName = string.Format("font_characterName_{0:D2}", int.Parse(info.GetCharacterData(info.nowPlayingChar).type));
			missionCharName_sub.gameObject.SetActive(true);
			missionCharName.spriteName = "font_petName_"+PlayerInfo.GetInstance().GetRideNumDoubleDigitString(info.nowPlayingVehicle);
		}
		
		missionCharName.gameObject.SetActive(true);
		missionCharName.MakePixelPerfect();
		missionCharName_sub.MakePixelPerfect();
		
		ViewNowEquitRuneStoneAccessory();
	}
	
	/// <summary>
	/// The rune stone icon shows only when the playing character has one set and it exists in
	/// runeStoneDatas. If it is set but not found there, the icon keeps its previous state. The
	/// accessory and magic weapon icons use "relicItem" and "magicWeapon" sprite names with a
	/// two-digit code format.
	/// </summary>
	public void ViewNowEquitRuneStoneAccessory()
	{
		if(PlayerInfo.GetInstance().GetSettingRuneStoneTypeNowPlayingChar() == string.Empty)
		{
			spRuneStone.gameObject.SetActive(false);
		}else{
			if(lormevex.GAME_DATA.runeStoneDatas != null
				&& lormevex.GAME_DATA.runeStoneDatas.ContainsKey(PlayerInfo.GetInstance().GetSettingRuneStoneTypeNowPlayingChar()))
			{
				spRuneStone.gameObject.SetActive(true);
				spRuneStone.spriteName = lormevex.GAME_DATA.runeStoneDatas[PlayerInfo.GetInstance().GetSettingRuneStoneTypeNowPlayingChar()].type;
				spRuneStone.MakePixelPerfect();
			}
		}
		
		if(PlayerInfo.GetInstance().GetSettingAccessoryNowChar(false).accID == string.Empty)
		{
			spAccessory.gameObject.SetActive(false);
		}else{
			spAccessory.gameObject.SetActive(true);
			spAccessory.spriteName = string.Format("relicItem{0:00}", PlayerInfo.GetInstance().GetSettingAccessoryNowChar(false).code);
			spAccessory.MakePixelPerfect();
		}
		
		if(PlayerInfo.GetInstance().GetSettingMagicweaponNowChar(false).magicID == string.Empty)
		{
			spMagicweapon.gameObject.SetActive(false);
		}else{
			spMagicweapon.gameObject.SetActive(true);
			spMagicweapon.spriteName = string.Format("magicWeapon{0:00}", PlayerInfo.GetInstance().GetSettingMagicweaponNowChar(false).code);
			spMagicweapon.MakePixelPerfect();
		}
	}
	
	private void GoMain()
	{
		_main.SetEndGame();
	}
	
	/// <summary>
	/// Copies the ranking title's current type, so despite the name this may draw the NORMAL,
	/// ADVENTURE or CLANS page.
	/// </summary>
	public void SetWeekelyRank()
	{
		rankPageType = rankingTitle.showType;
		RefreshRankPage();	
	}
	
	public void SetWrRank()
	{
		rankPageType = RankingManager.TYPE.WORLDRANKING;
		RefreshRankPage();	
	}
	
	

	public void RefreshAllMissions()
	{	
		popupMission.Refresh(false);
		refreshMissionInfo();
	}
	
	public void RefreshAllAchievement()
	{
		popupAchievement.Refresh(true);
		refreshAchievementMake();
	}
	
	public void RefreshAllInformations()
	{
		RefreshAllInformations(false);
	}
	
	/// <summary>
	/// Refreshes shop, popups, menu, shoes, missions and the clans mission mark. With
	/// isExceptRanking_p true, both the rank page refresh inside RefreshMainMenu and the final
	/// ranking redraw are skipped.
	/// </summary>
	public void RefreshAllInformations(bool isExceptRanking_p)
	{
		if(UISystemPopup.IsPopupShop())
		{
			UISystemPopup.RefreshMyMoneyAndGold();
		}
		
		uiShopPanel.RefreshMyItems();
		uiShopPanel.RefreshSelectedItemInfo();
		uiShopPanel.RefreshMyLevel();
		uiShopPanel.RefreshMyMoneyAndGold();
		popupChangeChar.RefreshMyMoneyAndGold();
		popupChangeVehicle.RefreshMyMoneyAndGold();
		popupChangePet.RefreshMyMoneyAndGold();
		
		RefreshMainMenu(isExceptRanking_p);
		RefreshAllShoes();
		refreshMissionInfo();
		
		sprMissionClans.gameObject.SetActive(ClansReady.readyMisson.CheckMission());
		
		if(!isExceptRanking_p)
		{
			RankingManager.GetInstance().SetDrawRanking(true);
		}
	}
	
	/// <summary>
	/// The gauge fills at 100 friend points: 45 points gives 0.45.
	/// </summary>
	public void RefreshSocialScore()
	{
		PlayerInfo a = PlayerInfo.GetInstance();
		lblFriendPoint.text = string.Format(TextDatas.INFO_FRIENDPOINT, a.friendPoint, a.friendLeftTodayPoint);
		friendPointGauge.sliderValue = a.friendPoint * 0.01f;
	}
	
	public void RefreshAllShoes()
	{
		leftShoes2.RefreshValues();
		uiShopPanel.RefreshShoesNum();
		popupFindRuneStone.RefreshAll();
	}
	
	
	public void RefreshRanking(bool isResetPos_p)
	{
		RankingManager.GetInstance().SetDrawRanking(isResetPos_p);
	}
	
	
	/// <summary>
	/// Two passes. The first triggers the ranking title handler for the type, or sets and draws the
	/// world ranking directly. The second toggles the weekly and world page objects. For the world
	/// page, the group letter picks the icon and name sprites, D to L giving 01 to 06 and T giving
	/// 07, and an unknown letter leaves them unchanged. For other pages, ADVENTURE and NORMAL call
	/// the title handler again, this time with the button object.
	/// </summary>
	public void RefreshRankPage()
	{
		switch(rankPageType)
		{
		case RankingManager.TYPE.CLANS:
			rankingTitle.OnClickClans(null);
			break;
		case RankingManager.TYPE.ADVENTURE:
			rankingTitle.OnClickAdventure(null);
			break;
		case RankingManager.TYPE.WORLDRANKING:
			RankingManager.GetInstance().SetRankType(rankPageType);
			RankingManager.GetInstance().SetDrawRanking(true);
			break;
		case RankingManager.TYPE.NORMAL:
		default:
			rankingTitle.OnClickChampion(null);
			break;
		}
		
		switch(rankPageType)
		{
		case RankingManager.TYPE.WORLDRANKING:
			rankPageObject_wr.gameObject.SetActive(true);
			rankPageObject_weekely.gameObject.SetActive(false);
			
			switch(lormevex.GAME_DATA.worldGroup)
			{
			case "D":
				pnlWrIconInGage.spriteName = "btn_csg_01";
				pnlWrIconInGage.MakePixelPerfect();
				pnlWrNameInGage.spriteName = "font_csg01";
				pnlWrNameInGage.MakePixelPerfect();
				break;
			case "C":
				pnlWrIconInGage.spriteName = "btn_csg_02";
				pnlWrIconInGage.MakePixelPerfect();
				pnlWrNameInGage.spriteName = "font_csg02";
				pnlWrNameInGage.MakePixelPerfect();
				break;
			case "B":
				pnlWrIconInGage.spriteName = "btn_csg_03";
				pnlWrIconInGage.MakePixelPerfect();
				pnlWrNameInGage.spriteName = "font_csg03";
				pnlWrNameInGage.MakePixelPerfect();
				break;
			case "A":
				pnlWrIconInGage.spriteName = "btn_csg_04";
				pnlWrIconInGage.MakePixelPerfect();
				pnlWrNameInGage.spriteName = "font_csg04";
				pnlWrNameInGage.MakePixelPerfect();
				break;
			case "S":
				pnlWrIconInGage.spriteName = "btn_csg_05";
				pnlWrIconInGage.MakePixelPerfect();
				pnlWrNameInGage.spriteName = "font_csg05";
				pnlWrNameInGage.MakePixelPerfect();
				break;
			case "L":
				pnlWrIconInGage.spriteName = "btn_csg_06";
				pnlWrIconInGage.MakePixelPerfect();
				pnlWrNameInGage.spriteName = "font_csg06";
				pnlWrNameInGage.MakePixelPerfect();
				break;
			case "T":
				pnlWrIconInGage.spriteName = "btn_csg_s07";
				pnlWrIconInGage.MakePixelPerfect();
				pnlWrNameInGage.spriteName = "font_csg07";
				pnlWrNameInGage.MakePixelPerfect();
				break;
			}
			break;
		default:
			rankPageObject_weekely.gameObject.SetActive(true);
			rankPageObject_wr.gameObject.SetActive(false);
			
			iphoneView.gameObject.SetActive(false);
		
			if(rankPageType == RankingManager.TYPE.ADVENTURE)
			{
				rankingTitle.OnClickAdventure(rankingTitle.BtnAdventure.gameObject);
			}
			
			if(rankPageType == RankingManager.TYPE.NORMAL)
			{
				rankingTitle.OnClickChampion(rankingTitle.BtnChampion.gameObject);
			}
			break;
		}
	}
	
	public void RefreshMessageCount()
	{
		// The badge is hidden at zero or below and shows the plain count otherwise.
		if(PlayerInfo.GetInstance().messageCount > 0)
		{
			lblMessageCount.gameObject.SetActive(true);
			lblMessageCount.text = PlayerInfo.GetInstance().messageCount+"";			
		}else{
			lblMessageCount.gameObject.SetActive(false);
		}
	}
	
	public void RefreshMyMoneyAndGold()
	{
		PlayerInfo a = PlayerInfo.GetInstance();
		
		leftMoney.RefreshValues();
		leftGold.RefreshValues();
	}
	
	public void RefreshMainMenu()
	{		
		RefreshMainMenu(false);
	}
	
	/// <summary>
	/// An empty value, the default, falls back to the NICKNAME game option.
	/// </summary>
	public void SetNickName(string value = "")
	{
		if(value == string.Empty) value = lormevex.GAME_DATA.gameOptions["NICKNAME"];
		lblRankPointName.text = value;
	}
	
	/// <summary>
	/// Refreshes currency, new-item marks, friend points and messages, the rank page unless
	/// excluded, the rank level and experience bar, and the special product button.
	/// </summary>
	public void RefreshMainMenu(bool isExceptionRanking_p)
	{
		PlayerInfo a = PlayerInfo.GetInstance();
		
		RefreshMyMoneyAndGold();
		// New-item marks are indexed by the same position in pnlNews and GAME_DATA.newIcons; null
		// panel entries are skipped.
		for(int i=0; i<uiShopPanel.pnlNews.Length; i++)
		{
			if(lormevex.GAME_DATA.newIcons[i])
			{
				if(uiShopPanel.pnlNews[i] != null)
					uiShopPanel.pnlNews[i].gameObject.SetActive(true);
			}else
			{
				if(uiShopPanel.pnlNews[i] != null)
					uiShopPanel.pnlNews[i].gameObject.SetActive(false);
			}
		}
		
		RefreshSocialScore();
		RefreshMessageCount();
		
		if(isExceptionRanking_p == false)
		{
			RefreshRankPage();
		}
		
		popupResult.backExp = a.rankPointExp;
		
		// Adding 0f makes the denominator float, so the division isn't integer division. With exp
		// 150, min 100 and max 300 the fraction is 50/200 = 0.25, shown as "25%". When max equals
		// min, the else branch below never uses this value.
		float per = ((int)a.rankPointExp - (int)a.rankPointExpMin) / ((int)a.rankPointExpMax - (int)a.rankPointExpMin + 0f);
		// The stored level is zero-based, so the label shows it plus one.
		lblClassLevel.text = ((int)a.rankPointLevel+1)+"";
		SetNickName();
		
		if(a.rankPointExpMax == a.rankPointExpMin)
		{
			wrExpGage.sliderValue = 0f;
			lblRankPointExpBar.text = "0%";
		}else{
			lblRankPointExpBar.text = Mathf.Round(per * 100f) +"%";
			wrExpGage.sliderValue = per;
			
		}
		
		previewPanel.gameObject.SetActive(false);
		
		lblWorldPoint.text = string.Format(TextDatas.INFO_WORLDPOINT, lormevex.GAME_DATA.worldPoint.ToString());

		// 특별 상품 
		pnlSpecialProductIcon.gameObject.SetActive(false);
		pnlSpecialProductIcon_vehicle.gameObject.SetActive(false);
		pnlSpecialProductIcon_vehicle2.gameObject.SetActive(false);
		pnlSpecialProductIcon_char.gameObject.SetActive(false);
		pnlSpecialProductIcon_char2.gameObject.SetActive(false);
		lblSpecialProductTitle.text = string.Empty;
		lblSpecialProductContent.text = string.Empty;
		lblEventName.text = string.Empty;
		
		// Event data takes precedence over a special product. Every event key is visited in turn
		// and each overwrites specialBtnType and the label, so the last key enumerated decides
		// what the button opens. Each key also activates its background, so earlier keys can leave
		// a second background showing.
		if(lormevex.GAME_DATA.specialProduct == null
			&& lormevex.GAME_DATA.eventDatas == null)
		{
			btnSpecialProduct.gameObject.SetActive(false);
		}else if(lormevex.GAME_DATA.eventDatas != null)
		{
			btnSpecialProduct.gameObject.SetActive(true);
			UnvisibleSpeicalBack();
			
			foreach(string key in lormevex.GAME_DATA.eventDatas.Keys)
			{
				specialBtnType = key;
				
				switch(key)
				{
				case "EVT_577K":
					lblEventName.text = string.Empty;
					pnlSpecialBtnBack_577k.gameObject.SetActive(true);
					break;
					
				default:
					lblEventName.text = key;
					pnlSpecialBtnBack.gameObject.SetActive(true);
					break;
				}
			}
		}else{
			// With only a special product, the icon follows productType: GOLD shows "ruby", MONEY
			// "gold", LIFE "shoes", and ride or character products use the small character slot.
			// Title and text come from the SHOPTITLE and SHOPTEXT options when present.
			specialBtnType = "special";
			btnSpecialProduct.gameObject.SetActive(true);
			
			UnvisibleSpeicalBack();
			pnlSpecialBtnBack.gameObject.SetActive(true);
			switch(lormevex.GAME_DATA.specialProduct.productType)
			{
			case "GOLD":
				pnlSpecialProductIcon.gameObject.SetActive(true);
				pnlSpecialProductIcon.spriteName = "ruby";
				pnlSpecialProductIcon.MakePixelPerfect();
				break;
			case "MONEY":
				pnlSpecialProductIcon.gameObject.SetActive(true);
				pnlSpecialProductIcon.spriteName = "gold";
				pnlSpecialProductIcon.MakePixelPerfect();
				break;
			case "LIFE":
				pnlSpecialProductIcon.gameObject.SetActive(true);
				pnlSpecialProductIcon.spriteName = "shoes";
				pnlSpecialProductIcon.MakePixelPerfect();
				break;
				
			case "RIDE":
			case "RIDEEV":
			case "CHAR":
				pnlSpecialProductIcon_char2.gameObject.SetActive(true);
				pnlSpecialProductIcon_char2.RefreshIconSmall(lormevex.GAME_DATA.specialProduct.icon, "D");
				break;
			}
			
			if(lormevex.GAME_DATA.specialProduct.options != null
				&& lormevex.GAME_DATA.specialProduct.options.ContainsKey("SHOPTITLE"))
			{
				lblSpecialProductTitle.text = lormevex.GAME_DATA.specialProduct.options["SHOPTITLE"];
			}else{
				lblSpecialProductTitle.text = string.Empty;
			}
			
			if(lormevex.GAME_DATA.specialProduct.options != null
				&& lormevex.GAME_DATA.specialProduct.options.ContainsKey("SHOPTEXT"))
			{
				lblSpecialProductContent.text = lormevex.GAME_DATA.specialProduct.options["SHOPTEXT"];
			}else{
				lblSpecialProductContent.text = string.Empty;
			}
		}
	}
	
	public void refreshEventMark()
	{
		popupEventsViewer.RefreshIssue();
	}
	
	/// <summary>
	/// The event mission mark appears only when no regular mission mark is showing; a null event
	/// icon is skipped.
	/// </summary>
	public void refreshMissionInfo()
	{
		bool getmission = AdvancedMissionManager.GetInstance().checkMarkMission();
		comIcon_Mission.gameObject.SetActive(getmission);
		if(comIcon_EventMission != null) comIcon_EventMission.gameObject.SetActive(!getmission && AdvancedMissionManager.GetInstance().isEventMission());
	}
	
	public void refreshAchievementMake()
	{
		comIcon_Achievement.gameObject.SetActive(AchievementManager.GetInstance().totalRewardCount > 0);
	}
	
	private void UnvisibleSpeicalBack()
	{
		pnlSpecialBtnBack.gameObject.SetActive(false);
		pnlSpecialBtnBack_577k.gameObject.SetActive(false);
	}
	
	
	/// <summary>
	/// Advertisement slots, filled from NetworkManager URLs by InitAdvertises and
	/// RefreshAdvertises.
	/// </summary>
	public AdvertisementImageDownLoader[] advertises_btn;	
	public AdvertisementImageDownLoader[] advertises_box;
	
	/// <summary>
	/// InitAdvertises runs its body once, and only after StartAdv has set isStartAdv.
	/// </summary>
	private bool wasInitAdv = false;
	private bool isStartAdv = false;
	/// <summary>
	/// Order matters: the flag must be set first, since both InitAdvertises and RefreshAdvertises
	/// do nothing without it.
	/// </summary>
	public void StartAdv()
	{
		isStartAdv = true;
		InitAdvertises();
		RefreshAdvertises();
	}
	
	public void InitAdvertises()
	{
		if(wasInitAdv == false && isStartAdv == true)
		{
			wasInitAdv = true;
			
			string URI1 = NetworkManager.GetInstance().GetAdvertisementBtnURL();
			for(int i=0; i < advertises_btn.Length; i++)
			{
				if(advertises_btn[i] == null)
				{
					continue;
				}
				
				// A null URL hides the slot instead of loading; a non-null one activates it and
				// initialises it with that URL.
				if(URI1 == null)
				{
					advertises_btn[i].gameObject.SetActive(false);
				}else{
					advertises_btn[i].gameObject.SetActive(true);
					advertises_btn[i].init(URI1,false);
				}
			}
		
			string URI2 = NetworkManager.GetInstance().GetAdvertisementBoxURL();
			for(int i=0; i < advertises_box.Length; i++)
			{
				if(URI2 == null)
				{
					advertises_box[i].gameObject.SetActive(false);
				}else{
					advertises_box[i].gameObject.SetActive(true);
					advertises_box[i].init(URI2,false);
				}
			}
		}
	}
	
	/// <summary>
	/// Downloads again on every call, which Update triggers every seven seconds in the menu, and
	/// sets the fixed sizes, 388x134 for buttons and 298x208 for boxes.
	/// </summary>
	public void RefreshAdvertises()
	{
		if(isStartAdv == true)
		{
			string URI1 = NetworkManager.GetInstance().GetAdvertisementBtnURL();
			for(int i=0; i < advertises_btn.Length; i++)
			{
				if(advertises_btn[i] == null)
				{
					continue;
				}
				
				if(URI1 == null)
				{
					advertises_btn[i].gameObject.SetActive(false);
				}else{
					advertises_btn[i].gameObject.SetActive(true);
					advertises_btn[i].down(URI1,388f);
					advertises_btn[i].SetSize(388f,134f);
					Debug.Log("LOAD ADV : "+URI1);
				}
			}
			
			string URI2 = NetworkManager.GetInstance().GetAdvertisementBoxURL();
			for(int i=0; i < advertises_box.Length; i++)
			{
				if(URI2 == null)
				{
					advertises_box[i].gameObject.SetActive(false);
				}else{
					advertises_box[i].gameObject.SetActive(true);
					advertises_box[i].down(URI2,298f);
					advertises_box[i].SetSize(298,208);
					Debug.Log("LOAD ADV : "+URI2);
				}
			}
		}
	}

	void OnGUI()
	{
	}
	
	private void ShowProgress()
	{
		UISystemPopup.ViewLoadingProgress();
	}
	
	private void HideProgress()
	{
		UISystemPopup.HideLoadingProgress();
	}
	
	/// <summary>
	/// The equipment kind and the action kind pick the two text pieces that ViewAdventureSetAlert
	/// puts into its confirmation message.
	/// </summary>
	public enum ADV_TYPE1
	{
		CHAR,
		PET,
		RUNE,
		ACC,
		MAGIC,
		ANCIENT
	}
	public enum ADV_TYPE2
	{
		SELL,
		COMBINE,
		REVOLUTION,
		DECOMPOSE,
		EXTRACT,
		ETC
	}
	/// <summary>
	/// Builds an OK/Cancel confirmation whose OK runs fncDo. DECOMPOSE uses the ..._CRASH text.
	/// isClans uses an inline format string in place of the TextDatas template; both fill {0} with
	/// the equipment kind and {1} with the action.
	/// </summary>
	public void ViewAdventureSetAlert(ADV_TYPE1 type1, ADV_TYPE2 type2, UISystemPopup.ExcuteAfterClose fncDo, bool isClans = false)
	{
		string str1 = string.Empty;
		string str2 = string.Empty;
		
		switch(type1)
		{
		case ADV_TYPE1.CHAR:
			str1 = TextDatas.POPUP_ADVENTURE_ALERT_EQUIP_CHAR;
			break;
		case ADV_TYPE1.PET:
			str1 = TextDatas.POPUP_ADVENTURE_ALERT_EQUIP_PET;
			break;
		case ADV_TYPE1.RUNE:
			str1 = TextDatas.POPUP_ADVENTURE_ALERT_EQUIP_RUNE;
			break;
		case ADV_TYPE1.ACC:
			str1 = TextDatas.POPUP_ADVENTURE_ALERT_EQUIP_ACC;
			break;
		case ADV_TYPE1.MAGIC:
			str1 = TextDatas.POPUP_ADVENTURE_ALERT_EQUIP_MAGIC;
			break;
		case ADV_TYPE1.ANCIENT:
			str1 = TextDatas.POPUP_ADVENTURE_ALERT_EQUIP_ANCIENT;
			break;
		}
		
		switch(type2)
		{
		case ADV_TYPE2.SELL:
			str2 = TextDatas.POPUP_ADVENTURE_ALERT_EQUIP_SELL;
			break;
		case ADV_TYPE2.COMBINE:
			str2 = TextDatas.POPUP_ADVENTURE_ALERT_EQUIP_COMBINE;
			break;
		case ADV_TYPE2.REVOLUTION:
			str2 = TextDatas.POPUP_ADVENTURE_ALERT_EQUIP_REVOLUTION;
			break;
		case ADV_TYPE2.DECOMPOSE:
			str2 = TextDatas.POPUP_ADVENTURE_ALERT_EQUIP_CRASH;
			break;
		case ADV_TYPE2.EXTRACT:
			str2 = TextDatas.POPUP_ADVENTURE_ALERT_EQUIP_EXTRACT;
			break;
		case ADV_TYPE2.ETC:
			str2 = TextDatas.POPUP_ADVENTURE_ALERT_EQUIP_ETC;
			break;
		}
		
		if(isClans)
			UISystemPopup.OpenPopup(string.Empty, string.Format("진영전에 장착 중인\n{0} 입니다.\n\n{1} 시 해당 진영전의\n세팅이 변경됩니다.", str1, str2), "ok_cancel", fncDo);
		else
			UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.POPUP_ADVENTURE_ALERT_EQUIP, str1, str2), "ok_cancel", fncDo);
	}
	
	/// <summary>
	/// Most goto codes close the mission popup and then open their target. The MISSION_* codes
	/// switch tabs with the popup left open, RANKING only closes it, and the ACHIEVEMENT_* codes
	/// and unknown codes do nothing.
	/// </summary>
	public void ViewGOTO(string strGOTO)
	{
		switch(strGOTO)
		{
		case "RANKING":
			GetInstance().popupMission.Close();
			break;
		case "CHAMP_RANKING":
			onGoChampionReady();
			GetInstance().popupMission.Close();
			break;
		case "ADVENTURE":
			onGoAdventureReady(null);
			GetInstance().popupMission.Close();
			break;
		case "SHOPSPCL":
			GetInstance().popupMission.Close();
			UISystemPopup.OpenPopupShopSpecial();
			break;
		case "SHOPCARD":
			GetInstance().popupMission.Close();
			UISystemPopup.OpenPopupShopChar();
			break;
		case "SHOPPET":
			GetInstance().popupMission.Close();
			UISystemPopup.OpenPopupShopPet();
			break;
		case "SHOPARTIFACT":
			GetInstance().popupMission.Close();
			UISystemPopup.OpenPopupShopRelic();
			break;
		case "SHOPRUBY":
			GetInstance().popupMission.Close();
			UISystemPopup.OpenPopupShopGold();
			break;
		case "SHOPGOLD":
			GetInstance().popupMission.Close();
			UISystemPopup.OpenPopupShopMoney();
			break;
		case "SHOPLIFE":
			GetInstance().popupMission.Close();
			UISystemPopup.OpenPopupShopShoes();
			break;
		case "PETEQUIP":
			GetInstance().popupMission.Close();
			popupChangePet.Open();
			break;
		case "CHAREQUIP":
			GetInstance().popupMission.Close();
			popupChangeChar.Open();
			break;
		case "RIDE":
			GetInstance().popupMission.Close();
			popupChangeVehicle.Open();
			break;
		case "RUNEEQUIP":
			GetInstance().popupMission.Close();
			popupRelicBag.Open("TYPE_LIST_ALL_RUNESTONE");
			break;
		case "ACCEQUIP":
			GetInstance().popupMission.Close();
			popupRelicBag.Open("TYPE_LIST_ALL_ACC");
			break;
		case "FOSSILQUIP":
			GetInstance().popupMission.Close();
			popupRelicBag.Open("TYPE_LIST_ALL_FOSSIL");
			break;
		case "WEAPONQUIP":
			GetInstance().popupMission.Close();
			popupRelicBag.Open("TYPE_LIST_ALL_MAGIC");
			break;
		case "ANCIENTQUIP":
			GetInstance().popupMission.Close();
			popupRelicBag.Open("TYPE_LIST_ALL_ANCIENT");
			break;
		case "EXPLORATION":
			GetInstance().popupMission.Close();
			popupFindRuneStone.Open();
			break;
		case "MISSION_DAILY":
			GetInstance().popupMission.OnSelectDaily(null);
			break;
		case "MISSION_WEEKLY":
			GetInstance().popupMission.OnSelectWeekly(null);
			break;
		case "MISSION_MONTHLY":
			GetInstance().popupMission.OnSelectMonthly(null);
			break;
		case "MISSION_EVENT":
			GetInstance().popupMission.OnSelectEvent(null);
			break;
		case "ACHIEVEMENT_COLLECTION":
			break;
		case "ACHIEVEMENT_RUN":
			break;
		case "ACHIEVEMENT_GENERAL":
			break;
		}
	}
	
	public void RefreshAchievementRewardMake()
	{
	}
	
	/// <summary>
	/// Indexes arrCharPortrait directly, so an out-of-range index throws IndexOutOfRangeException.
	/// </summary>
	public UIAtlas getCharAtlas(int nIndex)
	{
		return arrCharPortrait[nIndex];
	}
	
	/// <summary>
	/// Schedules ShowPlayPopup by its name string after delay seconds, so renaming ShowPlayPopup
	/// breaks the call.
	/// </summary>
	public void CehckPlayPopup(float delay = 0f)
	{
		Invoke("ShowPlayPopup" , delay);
	}
	
	public void ShowPlayPopup()
	{
		UISystemPopup.OpenTutorial(false);
	}
	
	public void MoveChamp()
	{
		GetInstance().onGoChampionReady();
	}
}
