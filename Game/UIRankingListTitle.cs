/*
 * Drives the ranking screen header: three category buttons (adventure, champion, clans) that
 * switch RankingManager's ranking type and restyle their time labels, a grade badge, two countdown
 * labels and a rotating banner strip. Awake wires the input handlers and Start selects the
 * champion category. Update then works only while the menu scene shows the weekly ranking page: it
 * advances the banner and refreshes the clans countdown, the grade badge and the adventure
 * countdown. SetBanner builds the banner entry list once and creates three reusable panels.
 * SetBannerPlane and SetDataBanner rotate those panels around the current entry, while
 * UpdateBanner and OnPressBanner share the drag, slide and timer state that moves between entries.
 */
using UnityEngine;

using lormevex;

public class UIRankingListTitle : MonoBehaviour
{
	/// <summary>
	/// Horizontal spacing between neighbouring banner panels and the distance one slide travels;
	/// the panels sit at -570, 0 and +570.
	/// </summary>
	const float bannerWidth = 570f;
	public UIRankingListItem BtnAdventure;
	public UIRankingListItem BtnChampion;
	public UIRankingListItem BtnClans;
	public UILabel lblTextAdventureTime;

	public UILabel lblShoes;

	public UISprite spBeta1;
	public UISprite spBeta2;

	public UISprite sprShoes;

	public UIButton btnTOP100;
	
	/// <summary>
	/// Scratch fields for the countdown breakdown, shared by Update and UpdateClanTime; each call
	/// recomputes them, so nothing carries over between the two countdowns.
	/// </summary>
	int _leftTotalSec;
	
	int _tmpSec;
	int _leftDay;
	int _leftHour;
	int _leftMin;
	int _leftSec;
	
	string timeText;

	[Header("BANNER")]
	public UIButton btnListBanner;

	public Transform tranBanner;

	public UISprite spMask2;

	public UISprite sprSlot;

	[Header("ADV TAB")]
	public GameObject TABADV;
	public UIButton btnAdvTab1;
	public UIButton btnAdvTab2;
	public UISprite sprAdvTab1;
	public UISprite sprAdvTab2;

	[HideInInspector]
	public RankingManager.TYPE showType = RankingManager.TYPE.ADVENTURE; 

	// Use this for initialization
	void Awake()
	{
		UIManager.GetInstance().rankingTitle = this;
		// Removing before adding keeps a single subscription if Awake runs again on the same
		// listener; the handlers below use plain assignment, which replaces whatever handler was
		// set.
		UIEventListener.Get(BtnAdventure.gameObject).onClick -= OnClickAdventure;
		UIEventListener.Get(BtnAdventure.gameObject).onClick += OnClickAdventure;
		UIEventListener.Get(BtnChampion.gameObject).onClick -= OnClickChampion;
		UIEventListener.Get(BtnChampion.gameObject).onClick += OnClickChampion;
		UIEventListener.Get(BtnClans.gameObject).onClick -= OnClickClans;
		UIEventListener.Get(BtnClans.gameObject).onClick += OnClickClans;

		UIEventListener.Get(btnListBanner.gameObject).onPress = OnPressBanner;

		UIEventListener.Get(btnTOP100.gameObject).onClick = OnClickTop100;

		UIEventListener.Get(btnAdvTab1.gameObject).onClick = OnClickAdvTab1;
		UIEventListener.Get(btnAdvTab2.gameObject).onClick = OnClickAdvTab2;
	}

	// Use this for initialization
	void Start()
	{
		// Selecting champion here makes it the initial category and sets RankingManager to NORMAL
		// with drawing on.
		OnClickChampion();

		if(spBeta1 != null && !lormevex.GAME_DATA.newIcons[13])	spBeta1.alpha = 0f;
		if(spBeta2 != null && !lormevex.GAME_DATA.newIcons[13])	spBeta2.alpha = 0f;

		// UpdateClanTime later replaces this sprite with the lock icon whenever the clans period
		// has ended.
		UIManager.GetInstance().sprClansBoss.spriteName = "icon_camp_boss" + lormevex.GAME_DATA.tbTwBossType;
		UIManager.GetInstance().sprClansBoss.MakePixelPerfect();
	}
	
	/// <summary>
	/// Set on every press so that UpdateBanner skips the first drag frame after it; the field also
	/// starts out true.
	/// </summary>
	bool isFirst = true;
	// Update is called once per frame
	void Update ()
	{
		// Everything below, the banner included, runs only in the menu scene while the weekly
		// ranking page is active.
		if(SceneManager.GetInstance().status != "menu")	return;
		if(!UIManager.GetInstance().rankPageObject_weekely.gameObject.activeSelf)	return;

		UpdateBanner();

		UpdateClanTime();

		// The badge is hidden for forecasts N and X and shown for any other value; the switch
		// below still writes the label in every case.
		if(!sprShoes.gameObject.activeSelf && GAME_DATA.wrMyClassForecast != "N" && GAME_DATA.wrMyClassForecast != "X")
		{
			sprShoes.gameObject.SetActive(true);
		}
		else if(sprShoes.gameObject.activeSelf)
		{
			if(GAME_DATA.wrMyClassForecast == "N" || GAME_DATA.wrMyClassForecast == "X")
			{
				sprShoes.gameObject.SetActive(false);
			}
		}

		switch(GAME_DATA.wrMyClassForecast)
		{
		case "T":
			sprShoes.spriteName = "btn_csg_s07";
			lblShoes.text = "Top100";
			break;
		case "L":
			sprShoes.spriteName = "btn_csg_06";
			lblShoes.text = TextDatas.SHOES_GRADE[0];
			break;
		case "S":
			sprShoes.spriteName = "btn_csg_05";
			lblShoes.text = TextDatas.SHOES_GRADE[1];
			break;
		case "A":
			sprShoes.spriteName = "btn_csg_04";
			lblShoes.text = TextDatas.SHOES_GRADE[2];
			break;
		case "B":
			sprShoes.spriteName = "btn_csg_03";
			lblShoes.text = TextDatas.SHOES_GRADE[3];
			break;
		case "C":
			sprShoes.spriteName = "btn_csg_02";
			lblShoes.text = TextDatas.SHOES_GRADE[4];
			break;
		case "D":
			sprShoes.spriteName = "btn_csg_01";
			lblShoes.text = TextDatas.SHOES_GRADE[5];
			break;
		// Covers N, X and any unknown value; the sprite name is left unchanged.
		default:
			lblShoes.text = "랭킹 산정중 입니다.";
			break;
		}


		// When times are being aligned, are unset (negative) or the finish time has passed, the
		// label shows the align text; the banner and clans updates above have already run this
		// frame.
		if(GAME_DATA.stageAlignTime || GAME_DATA.stageNextTimeInt < 0 || GAME_DATA.stageFinishTimeInt < 0 || GAME_DATA.stageMainFinishTime.Ticks < System.DateTime.Now.Ticks)
		{
			lblTextAdventureTime.text = TextDatas.ADVENTURE_ALIGN_TIME;
			return;
		}

		// DateTime ticks are 100 ns, so dividing by 10,000,000 gives whole seconds. Example:
		// 93,784 s left gives 1 day, 2 h, 3 min and 4 s and uses the day/hour/minute format;
		// seconds appear only once less than an hour remains.
		_leftTotalSec = (int)((GAME_DATA.stageMainFinishTime.Ticks - System.DateTime.Now.Ticks) / 10000000L);
		
		_tmpSec = _leftTotalSec;
		_leftDay = _tmpSec / 86400; _tmpSec = _tmpSec % 86400;
		_leftHour = _tmpSec / 3600; _tmpSec = _tmpSec % 3600;
		_leftMin = _tmpSec / 60; _tmpSec = _tmpSec % 60;
		_leftSec = _tmpSec;
		
		timeText = string.Empty;

		if(_leftDay > 0)	timeText = string.Format(TextDatas.TIME_DAY_HOUR_MIN, _leftDay.ToString(), _leftHour.ToString(), _leftMin.ToString());
		else if(_leftHour > 0) timeText = string.Format(TextDatas.TIME_HOUR_MIN, _leftHour.ToString(), _leftMin.ToString());
		else if(_leftMin > 0)	timeText = string.Format(TextDatas.TIME_MIN_SEC, _leftMin.ToString(), _leftSec.ToString()); else timeText = string.Format(TextDatas.TIME_SEC, _leftSec.ToString());

		lblTextAdventureTime.text = timeText;
	}

	public void OnClickAdventure(GameObject obj = null)
	{
		BtnAdventure.SetFocus(true);
		BtnChampion.SetFocus(false);
		BtnClans.SetFocus(false);

		// Passing true shows the sub-tabs (unless stageDow8ModeScore is -2) and calls SetAdvTab,
		// which is what switches RankingManager to ADVENTURE; SetAdvTab runs even when the
		// sub-tabs stay hidden.
		RefreshAdvTab(true);

		// The selected label is highlighted and lowered to y -49, while the others sit at -46,
		// with champion's label shifted 10 to the right when it is not selected. All three click
		// handlers follow this layout.
		Color col = new Color(246f / 255f,  1f, 144f / 255f, 1f);
		
		BtnAdventure.LblTime.color = col;

		Vector3 vec3 = new Vector3(0f, -49f, -135f);
		BtnAdventure.LblTime.transform.localPosition = vec3;

		col.r = 156f / 255f;
		col.g = 181f / 255f;
		col.b = 94f / 255f;
		BtnChampion.LblTime.color = col;

		col.r = 100f / 255f;
		col.g = 191f / 255f;
		col.b = 254f / 255f;
		BtnClans.LblTime.color = col;

		vec3.y = -46f;
		BtnClans.LblTime.transform.localPosition = vec3;

		vec3.x = 10f;
		BtnChampion.LblTime.transform.localPosition = vec3;

	}

	public void OnClickChampion(GameObject obj = null)
	{
		BtnAdventure.SetFocus(false);
		BtnChampion.SetFocus(true);
		BtnClans.SetFocus(false);
		
		RankingManager.GetInstance().SetRankType(RankingManager.TYPE.NORMAL);
		RankingManager.GetInstance().SetDrawRanking(true);

		Color col = new Color(246f / 255f,  225f / 255f, 144f / 255f, 1f);
		
		BtnChampion.LblTime.color = col;

		Vector3 vec3 = new Vector3(0f, -49f, -135f);
		BtnChampion.LblTime.transform.localPosition = vec3;

		col.r = 208f / 255f;
		col.g = 164f / 255f;
		col.b = 143f / 255f;
		BtnAdventure.LblTime.color = col;

		col.r = 100f / 255f;
		col.g = 191f / 255f;
		col.b = 254f / 255f;
		BtnClans.LblTime.color = col;

		vec3.y = -46f;
		BtnAdventure.LblTime.transform.localPosition = vec3;
		BtnClans.LblTime.transform.localPosition = vec3;

		// Without an argument this hides the adventure sub-tabs and keeps the ranking type set
		// above.
		RefreshAdvTab();
	}

	public void OnClickClans(GameObject obj = null)
	{
		BtnAdventure.SetFocus(false);
		BtnChampion.SetFocus(false);
		BtnClans.SetFocus(true);
		
		RankingManager.GetInstance().SetRankType(RankingManager.TYPE.CLANS);
		RankingManager.GetInstance().SetDrawRanking(true);
		
		Color col = new Color(1f,  1f, 1f, 1f);
		Vector3 vec3 = new Vector3(0f, -49f, -135f);
		
		BtnClans.LblTime.color = col;
		BtnClans.LblTime.transform.localPosition = vec3;

		col.r = 156f / 255f;
		col.g = 181f / 255f;
		col.b = 94f / 255f;
		BtnChampion.LblTime.color = col;

		col.r = 208f / 255f;
		col.g = 164f / 255f;
		col.b = 143f / 255f;
		BtnAdventure.LblTime.color = col;

		vec3.y = -46f;
		BtnAdventure.LblTime.transform.localPosition = vec3;

		vec3.x = 10f;
		BtnChampion.LblTime.transform.localPosition = vec3;

		RefreshAdvTab();
	}

	/// <summary>
	/// BannerPanel holds three live panels (left, centre, right) plus a fourth slot used only as a
	/// swap temporary; startPackGU is the entry list and sprSlots are the page-indicator dots.
	/// </summary>
	RankingPanel[] BannerPanel;
	GameUser[] startPackGU;
	UISprite[] sprSlots;
	
	public bool SetBanner()
	{
		// Once panels exist the list is never rebuilt. If no entry was found, BannerPanel stays
		// null and the next call scans the sources again.
		if(BannerPanel != null)	return bannerCnt != 0;

		// The banner list has one slot for every entry the sources below can add (1 + 1 + 1 + 4 +
		// 1 + 10), and every added source takes the next one.
		startPackGU = new GameUser[18];

		bannerCnt = 0;

		// 캐시 상품이 로드된 경우.
		if(!string.IsNullOrEmpty(Shop.cashProduct2SlotURL) && !string.IsNullOrEmpty(Shop.cashProductNew_1.code))
		{ 
			// Added while any of the three new cash products is still unbought.
			if(Shop.cashProductNew_1.buy == "N" || Shop.cashProductNew_2.buy == "N" || Shop.cashProductNew_3.buy == "N")
			{
				startPackGU[bannerCnt] = new GameUser();
				startPackGU[bannerCnt].userID = "CASH_PRODUCT_NEW";
				startPackGU[bannerCnt].image_url = Shop.cashProduct2SlotURL;
				bannerCnt++;
			}
		}

		// 월드레이드2 홍보 이미지
		if(GAME_DATA.eventDatas != null && GAME_DATA.eventDatas.ContainsKey("EVT_WR2_XPROMO"))
		{
			startPackGU[bannerCnt] = new GameUser();
			startPackGU[bannerCnt].userID = "EVT_WR2_XPROMO";
			startPackGU[bannerCnt].image_url = GAME_DATA.eventDatas["EVT_WR2_XPROMO"]["BANNER_ACTION"];
			bannerCnt++;
		}
		
		// 스타트 팩
		if(!string.IsNullOrEmpty(Shop.startPackA.code) || !string.IsNullOrEmpty(Shop.startPackB.code))
		{
			// No image_url is set for this entry.
			startPackGU[bannerCnt] = new GameUser();
			startPackGU[bannerCnt].userID = "START_PACK";
			bannerCnt++;
		}

		// 캐시 상품이 로드된 경우.
		if(!string.IsNullOrEmpty(Shop.cashProduct1.code))
		{
			startPackGU[bannerCnt] = new GameUser();
			startPackGU[bannerCnt].userID = "CASH_PRODUCT";
			startPackGU[bannerCnt].image_url = Shop.cashProduct1.slotImgURL;
			bannerCnt++;
		}
		// 캐시 상품이 로드된 경우.
		if(!string.IsNullOrEmpty(Shop.cashProduct2.code))
		{ 
			startPackGU[bannerCnt] = new GameUser();
			startPackGU[bannerCnt].userID = "CASH_PRODUCT";
			startPackGU[bannerCnt].image_url = Shop.cashProduct2.slotImgURL;
			bannerCnt++;
		}
		// 캐시 상품이 로드된 경우.
		if(!string.IsNullOrEmpty(Shop.cashProduct3.code))
		{ 	
			startPackGU[bannerCnt] = new GameUser();
			startPackGU[bannerCnt].userID = "CASH_PRODUCT";
			startPackGU[bannerCnt].image_url = Shop.cashProduct3.slotImgURL;
			bannerCnt++;
		}
		// 캐시 상품이 로드된 경우.
		if(!string.IsNullOrEmpty(Shop.cashProduct4.code))
		{ 
			startPackGU[bannerCnt] = new GameUser();
			startPackGU[bannerCnt].userID = "CASH_PRODUCT";
			startPackGU[bannerCnt].image_url = Shop.cashProduct4.slotImgURL;
			bannerCnt++;
		}

		// Only entries whose key exists and whose value is non-empty are added, so indices 0 to
		// bannerCnt-1 are filled with no gaps.
		if(Shop.gameGuideImgInfo.ContainsKey("MAIN_BANNER")
		   && !string.IsNullOrEmpty(Shop.gameGuideImgInfo["MAIN_BANNER"])
		   )
		{
			startPackGU[bannerCnt] = new GameUser();
			startPackGU[bannerCnt].userID = "MAIN_BANNER";
			startPackGU[bannerCnt].image_url = Shop.gameGuideImgInfo["MAIN_BANNER"];
			bannerCnt++;
		}

		C_MAIN_BANNER cMain = new C_MAIN_BANNER();
		for(int i = 1; i < 11; i++)
		{
			if(Shop.gameGuideImgInfo.ContainsKey("MAIN_BANNER_"+i)
			   && !string.IsNullOrEmpty(Shop.gameGuideImgInfo["MAIN_BANNER_"+i])
				)
			{
				// Each value is JSON. Its b field becomes the image URL, and a, u and p go into
				// extData under action, link and image.
				cMain = JsonFx.Json.JsonReader.Deserialize<C_MAIN_BANNER>(Shop.gameGuideImgInfo["MAIN_BANNER_"+i]);

				startPackGU[bannerCnt] = new GameUser();
				startPackGU[bannerCnt].userID = "MAIN_BANNER_"+i;
				startPackGU[bannerCnt].image_url = cMain.b;
				startPackGU[bannerCnt].extData = new System.Collections.Generic.Dictionary<string, string>();
				startPackGU[bannerCnt].extData["action"] = cMain.a; 
				startPackGU[bannerCnt].extData["link"] = cMain.u; 
				startPackGU[bannerCnt].extData["image"] = cMain.p;
				bannerCnt++;
			}
		}

		if(bannerCnt != 0)
		{
			if(BannerPanel == null)
			{
				BannerPanel = new RankingPanel[4];
				// Only indices 0 to 2 get panels, placed under tranBanner at -570, 0 and +570;
				// index 3 stays free for swapping in SetBannerPlane. Each panel's own product
				// button is disabled, and OnPressBanner forwards taps to it instead.
				for(int i = 0; i < BannerPanel.Length - 1; i++)
				{
					BannerPanel[i] = ((GameObject)Instantiate(RankingManager.GetInstance().listGrid.listItem)).GetComponent<RankingPanel>();
					BannerPanel[i].transform.parent = tranBanner;
					BannerPanel[i].transform.localPosition = new Vector3(bannerWidth * (i - 1), 0f, 0f);
					BannerPanel[i].cashProductBtn.isEnabled = false;
				}

			}

			if(sprSlots == null)
			{
				// Ten dots: the scene's sprSlot plus nine clones, each one 30 units further left.
				sprSlots = new UISprite[10];
				sprSlots[0] = sprSlot;
				for(int i = 1; i < sprSlots.Length; i++)
				{
					sprSlots[i] = ((GameObject)Instantiate(sprSlot.gameObject)).GetComponent<UISprite>();
					sprSlots[i].transform.parent = sprSlot.transform.parent;
					sprSlots[i].transform.localPosition = new Vector3(sprSlot.transform.localPosition.x - 30 * i, sprSlot.transform.localPosition.y, sprSlot.transform.localPosition.z);
				}
			}

			for(int i = 0; i < sprSlots.Length; i++)
			{
				// Dot i is shown only when bannerCnt exceeds i. With a single entry all dots are
				// hidden, matching UpdateBanner, which never rotates a single entry.
				sprSlots[i].gameObject.SetActive(bannerCnt > i);
				if(bannerCnt == 1)
				{
					sprSlots[i].gameObject.SetActive(false);
				}
			}

			loopTick = System.DateTime.Now.Ticks;
			bannerPos = 0;
			// beforePos -1 differs from bannerPos 0, so the SetBannerPlane call below fills all
			// three panels instead of returning early.
			beforePos = -1;
			SetBannerPlane();
		}

		if(spMask2 != null)	spMask2.gameObject.SetActive(bannerCnt != 0);

		btnListBanner.gameObject.SetActive(bannerCnt != 0);

		return bannerCnt != 0;
	}

	void SetBannerPlane()
	{
		// Nothing to do when the slide ended where it started, for example after a short drag that
		// eased back to 0; the early return also skips the panel swap.
		if(beforePos == bannerPos)	return;

		// tranBanner is still near its slide end (about +570 or -570) when this runs. The panel
		// that slid into view moves to the centre, the centre panel takes its place, and the
		// references are swapped. Its data need not reload, and UpdateBanner can snap tranBanner
		// back to 0 with no visible jump.
		if(tranBanner.localPosition.x > 0f)
		{
			BannerPanel[1].transform.localPosition = BannerPanel[0].transform.localPosition;
			BannerPanel[0].transform.localPosition = Vector3.zero;
			
			BannerPanel[3] = BannerPanel[0];
			BannerPanel[0] = BannerPanel[1];
			BannerPanel[1] = BannerPanel[3];
		}
		else if(tranBanner.localPosition.x < 0f)
		{
			BannerPanel[1].transform.localPosition = BannerPanel[2].transform.localPosition;
			BannerPanel[2].transform.localPosition = Vector3.zero;

			BannerPanel[3] = BannerPanel[2];
			BannerPanel[2] = BannerPanel[1];
			BannerPanel[1] = BannerPanel[3];
		}
		
		BannerPanel[3] = null;
		
		// Wraps the position. Example with 3 entries: bannerPos 3 becomes 0, the left panel gets
		// entry 2 and the right panel gets entry 1.
		if(bannerPos < 0)	bannerPos = bannerCnt - 1;
		if(bannerPos > bannerCnt - 1)	bannerPos = 0;
		
		SetDataBanner(1, bannerPos);
		if(bannerPos == 0)	SetDataBanner(0, bannerCnt - 1);
		else	SetDataBanner(0, bannerPos - 1);
		
		if(bannerPos == bannerCnt - 1)	SetDataBanner(2, 0);
		else	SetDataBanner(2, bannerPos + 1);

		// Dots run right to left from index 0, so entry p lights dot bannerCnt-1-p; with 3
		// entries, entry 0 lights dot 2, the leftmost one shown.
		for(int i = 0; i < sprSlots.Length; i++)
		{
			if(i > bannerCnt)	break;

			if(bannerCnt - 1 - i == bannerPos)
			{
				sprSlots[i].spriteName = "img_sort_banner_select"; 
			}
			else
			{
				sprSlots[i].spriteName = "img_sort_banner"; 
			}
		}

		beforePos = bannerPos;
	}

	void SetDataBanner(int plane_idx, int data_idx)
	{
		// setData is skipped when the panel already shows this userID. Several entries share the
		// userID "CASH_PRODUCT", so those are always refreshed.
		if(BannerPanel[plane_idx].bannerID == startPackGU[data_idx].userID && startPackGU[data_idx].userID != "CASH_PRODUCT")	return;
		BannerPanel[plane_idx].setData(startPackGU[data_idx]);
	}

	bool isBannerPress = false;
	float dragStart = 0f;
	float dragStartPlane = 0f;

	int bannerPos = 0;
	int beforePos = 0;

	int bannerCnt = 0;

	float dirPos = 0f;
	Vector3 vec3Pos = Vector3.zero;
	bool isMove = false;
	bool isClick = false;

	float Degree(float f1, float f2)
	{
		// Returns the difference of the absolute values, e.g. Degree(-3, 7) = 4.
		if(f1 < 0f)	f1 *= -1f;
		if(f2 < 0f)	f2 *= -1f;
		return Mathf.Max(f1, f2) - Mathf.Min(f1, f2);
	}

	long loopTick = 0;

	void UpdateBanner()
	{
		// A single entry never slides, auto-advances or drags.
		if(bannerCnt <= 1)	return;
		
		if(isMove)
		{
			vec3Pos = tranBanner.localPosition;
			// Eases by 20% of the remaining distance each frame: heading from 0 toward -570 it
			// reaches -114, then -205.2, and so on until it is within 1 unit.
			vec3Pos.x -= (vec3Pos.x - dirPos) * 0.2f;
			if(Degree(vec3Pos.x, dirPos) < 1f)
			{
				// SetBannerPlane must run before the reset below, because it reads which side
				// tranBanner is on to decide which panel to swap in.
				SetBannerPlane();
				vec3Pos.x = 0f;
				isMove = false;
				dirPos = 0f;
				loopTick = System.DateTime.Now.Ticks;
			}

			tranBanner.localPosition = vec3Pos;
			return;
		}
		
		// 20,000,000 * 10 ticks is 20 s; after that long without a slide the strip advances to the
		// next entry and cancels any drag in progress.
		if(System.DateTime.Now.Ticks - loopTick > 20000000 * 10)
		{
			isMove = true;
			isBannerPress = false;
			bannerPos++;
			dirPos = -bannerWidth;
			loopTick = System.DateTime.Now.Ticks;
		}

		if(!isBannerPress)	return;

		if(isFirst)	{	isFirst = false;	return;	}

		vec3Pos = tranBanner.localPosition;
		// The strip follows the pointer: its x is the press-time x plus how far the ray origin has
		// moved since the press.
		vec3Pos.x = dragStartPlane - (dragStart - UICamera.currentCamera.ScreenPointToRay(UICamera.lastTouchPosition).origin.x);
		tranBanner.localPosition = vec3Pos;
		
		// Past 150 in either direction the drag commits: dragging right goes to the previous entry
		// and slides to +570, dragging left goes to the next entry and slides to -570.
		if(vec3Pos.x > 150f || vec3Pos.x < -150f)
		{
			isMove = true;
			isBannerPress = false;
			
			bannerPos += vec3Pos.x > 0f ? -1 : 1;
			dirPos = (vec3Pos.x > 0f ? 1 : -1) * bannerWidth;
		}

		// Once the strip has moved 10 or more from its start, the gesture no longer counts as a
		// tap.
		if(isClick == false)
		{
			if(Degree(dragStartPlane, tranBanner.localPosition.x) >= 10f)
			{
				isClick = true;
			}
		}
	}

	public void OnPressBanner(GameObject go, bool value)
	{
		if(value)
		{
			isFirst = true;
			isClick = false;
			dragStart = UICamera.currentCamera.ScreenPointToRay(UICamera.lastTouchPosition).origin.x;
			dragStartPlane = tranBanner.localPosition.x;
		}

		if(!value)
		{
			// A release with under 10 units of movement counts as a tap. It invokes the centre
			// panel's product-button handler, if that button is active and has one.
			if(isClick == false)
			{
				if(Degree(dragStartPlane, tranBanner.localPosition.x) < 10f)
				{
					if(BannerPanel[1].cashProductBtn != null && BannerPanel[1].cashProductBtn.gameObject.activeSelf)
					{
						if(UIEventListener.Get(BannerPanel[1].cashProductBtn.gameObject).onClick != null)
						{
							UIEventListener.Get(BannerPanel[1].cashProductBtn.gameObject).onClick(null);
						}
					}
				}
			}
			
			// Every release starts easing: toward dirPos if a drag committed, otherwise back to 0.
			isMove = true;	
		}
		isBannerPress = value;
	}

	public void OnClickTop100(GameObject obj)
	{
		NetworkManager.GetInstance().sendChampTop100();
	}

	void UpdateClanTime()
	{
		// A non-positive tbLeftTime or a passed ClansLeftTime shows the settlement text and the
		// lock icon; otherwise the countdown uses the same day/hour/minute/second breakdown as the
		// adventure one.
		if(GAME_DATA.tbLeftTime <= 0 || GAME_DATA.ClansLeftTime.Ticks < System.DateTime.Now.Ticks)
		{
			BtnClans.LblTime.text = "정산중";
			UIManager.GetInstance().sprClansBoss.spriteName = "icon_difficulty_lock";
			UIManager.GetInstance().sprClansBoss.MakePixelPerfect();
			return;
		}

		_leftTotalSec = (int)((GAME_DATA.ClansLeftTime.Ticks - System.DateTime.Now.Ticks) / 10000000L);
		
		_tmpSec = _leftTotalSec;
		_leftDay = _tmpSec / 86400; _tmpSec = _tmpSec % 86400;
		_leftHour = _tmpSec / 3600; _tmpSec = _tmpSec % 3600;
		_leftMin = _tmpSec / 60; _tmpSec = _tmpSec % 60;
		_leftSec = _tmpSec;
		
		timeText = string.Empty;
		
		if(_leftDay > 0)	timeText = string.Format(TextDatas.TIME_DAY_HOUR_MIN, _leftDay.ToString(), _leftHour.ToString(), _leftMin.ToString());
		else if(_leftHour > 0) timeText = string.Format(TextDatas.TIME_HOUR_MIN, _leftHour.ToString(), _leftMin.ToString());
		else if(_leftMin > 0)	timeText = string.Format(TextDatas.TIME_MIN_SEC, _leftMin.ToString(), _leftSec.ToString()); else timeText = string.Format(TextDatas.TIME_SEC, _leftSec.ToString());
		
		BtnClans.LblTime.text = timeText;
	}

	/// <summary>
	/// Which adventure sub-tab is selected; RefreshAdvTab resets it to the first whenever the
	/// sub-tabs are shown.
	/// </summary>
	[HideInInspector]
	public bool isAdvTab1 = true;

	public void RefreshAdvTab(bool isAdv = false)
	{
		if(isAdv && lormevex.GAME_DATA.localUser.stageDow8ModeScore != -2)
		{
			isAdvTab1 = true;
			TABADV.SetActive(true);
		}
		else
		{
			TABADV.SetActive(false);
		}

		if(isAdv)	SetAdvTab();
	}

	public void OnClickAdvTab1(GameObject obj = null)
	{
		isAdvTab1 = true;
		SetAdvTab();
	}

	public void OnClickAdvTab2(GameObject obj = null)
	{
		isAdvTab1 = false;
		SetAdvTab();
	}

	/// <summary>
	/// Swaps the two tab sprites to mark the selection and, for either sub-tab, requests the
	/// ADVENTURE ranking with drawing on.
	/// </summary>
	public void SetAdvTab()
	{
		if(isAdvTab1)
		{
			sprAdvTab1.spriteName = "btn_adv07_02";
			sprAdvTab2.spriteName = "btn_adv08_01";
		}
		else
		{
			sprAdvTab1.spriteName = "btn_adv07_01";
			sprAdvTab2.spriteName = "btn_adv08_02";
		}
		
		sprAdvTab1.MakePixelPerfect();
		sprAdvTab2.MakePixelPerfect();
		
		RankingManager.GetInstance().SetRankType(RankingManager.TYPE.ADVENTURE);
		RankingManager.GetInstance().SetDrawRanking(true);
	}
}

/// <summary>
/// Deserialization target for each MAIN_BANNER_n JSON value read in SetBanner.
/// </summary>
public class C_MAIN_BANNER
{
	public string b;
	public string p;
	public string u;
	public string a;
}
