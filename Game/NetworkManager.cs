// NetworkManager: the screens' one way to the game server. Each Send* asks LormevexOrgServer
// (LormevexServer.instance) for the request of the same purpose with the caller's values; the
// replies come back through LormevexOrgServer's callbacks (onServerReqComplete, onServerReqError,
// onServerCheck, onServerStart, onServerState, onEvent, onChangeMissionDatas), and each reply
// runs what the game does next (the menu after INIT, the run after a start, the result popup after
// a finish, the open popup's refresh after a purchase or an equip, a message after an error).
using System;
using System.Collections.Generic;
using UnityEngine;

public class NetworkManager : MonoBehaviour
{
	/// <summary>Playing without an account (the old local guest mode): nothing is sent.</summary>
	public static bool isGuest;

	/// <summary>The game server accepted the sign-in (AUTH).</summary>
	public static bool isLogined;

	/// <summary>The game data arrived (INIT).</summary>
	public static bool isInit;

	/// <summary>
	/// A new run may start only once Time.time passes this (set on closing a system popup and
	/// while a start request is out).
	/// </summary>
	public float gameStartLimitTime;

	/// <summary>Asks for the ranking list to be redrawn when the next friend reply arrives.</summary>
	public bool isRefreshRankPanel;

	/// <summary>
	/// The resource URL the START reply gave: "none" until it arrives, empty when the server names
	/// none (ResourceManager then keeps its own).
	/// </summary>
	public string setResUrl = "none";

	/// <summary>How many times a finish that failed on the way is sent again before giving up.</summary>
	public int finishResendMax = 3;

	private const string START_PAGE = "start.php";

	// SERVER CHECK modes (ToC_CHECK.MODE)
	private const int CHECK_OPEN = 0;
	private const int CHECK_MAINTENANCE = 1;
	private const int CHECK_UPDATE = 2;

	private static NetworkManager _instance;

	private LormevexOrgServer boundServer;

	// what the next reply needs from its request
	private UIAdventureListPanel.DIR pendingStageWeekDir;
	private int pendingGoldIndex = -1;
	private string pendingGiftUserId = string.Empty;
	private string pendingGiftUserName = string.Empty;
	private int pendingCharCardIndex = -1;
	private int pendingPetIndex = -1;
	private string pendingLevelUpCode = string.Empty;
	private int pendingLevelUpUseGold;
	private string pendingPetId = string.Empty;
	private string pendingMissionKey = string.Empty;
	private string pendingAchievementKey = string.Empty;
	private string pendingRideExperienceCode = string.Empty;
	private Action pendingRideCheck;
	private bool pendingSendBack;
	private string pendingSendBackUserId = string.Empty;
	private string pendingSendBackName = string.Empty;
	private string pendingMarketURL = string.Empty;
	private Action pendingFinish;
	private int finishResendCount;
	private bool reviewAsked;
	private bool outBillingOpened;
	private bool progressShown;

	public static NetworkManager GetInstance()
	{
		if (_instance == null)
			_instance = (NetworkManager)UnityEngine.Object.FindObjectOfType(typeof(NetworkManager));
		return _instance;
	}

	private void Awake()
	{
		if (_instance != null && _instance != this)
		{
			Destroy(this);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	private void Start()
	{
		Bind();
	}

	private void OnDestroy()
	{
		if (_instance == this)
			_instance = null;
		Unbind();
	}

	#region server binding
	private LormevexOrgServer server
	{
		get
		{
			Bind();
			return boundServer;
		}
	}

	/// <summary>
	/// Subscribes to the server's callbacks once per server object (it may be made after this one).
	/// </summary>
	private void Bind()
	{
		LormevexOrgServer s = LormevexServer.instance;
		if (s == boundServer)
			return;
		Unbind();
		boundServer = s;
		if (s == null)
			return;
		s.onServerReqComplete += OnServerReqComplete;
		s.onServerReqError += OnServerReqError;
		s.onServerCheck += OnServerCheck;
		s.onServerStart += OnServerStart;
		s.onServerState += OnServerState;
		s.onEvent += OnEvent;
		s.onChangeMissionDatas += OnChangeMissionDatas;
	}

	private void Unbind()
	{
		if (boundServer == null)
			return;
		boundServer.onServerReqComplete -= OnServerReqComplete;
		boundServer.onServerReqError -= OnServerReqError;
		boundServer.onServerCheck -= OnServerCheck;
		boundServer.onServerStart -= OnServerStart;
		boundServer.onServerState -= OnServerState;
		boundServer.onEvent -= OnEvent;
		boundServer.onChangeMissionDatas -= OnChangeMissionDatas;
		boundServer = null;
	}

	/// <summary>
	/// The server object to send through; a missing one is reported to the player as a failed
	/// request.
	/// </summary>
	private LormevexOrgServer Request(bool showProgress)
	{
		LormevexOrgServer s = server;
		if (s == null)
		{
			Debug.LogError("NetworkManager: no LormevexOrgServer in the scene");
			ShowMessage(lormevex.ErrorMsgString.msgDic[LormevexServerConnecter.ERR_REQUEST_FAILED].msg, null);
			return null;
		}
		if (showProgress && UISystemPopup.GetInstance() != null)
		{
			UISystemPopup.ViewLoadingProgress();
			progressShown = true;
		}
		return s;
	}
	#endregion

	#region start, sign-in and application
	/// <summary>Maintenance and version check (SceneManager invokes it by name).</summary>
	public void ServerCheck()
	{
		LormevexOrgServer s = Request(false);
		if (s != null)
			s.serverCheck();
	}

	private void OnServerCheck(int mode, string msg, string url)
	{
		switch (mode)
		{
		case CHECK_OPEN:
			if (!string.IsNullOrEmpty(msg))
				ShowMessage(msg, ServerStart);
			else
				ServerStart();
			break;
		case CHECK_MAINTENANCE:
			ShowMessage(msg, OnEndApplication);
			break;
		case CHECK_UPDATE:
			pendingMarketURL = url;
			ShowMessage(msg, GoMarketAndEnd);
			break;
		default:
			ServerStart();
			break;
		}
	}

	private void ServerStart()
	{
		LormevexOrgServer s = Request(false);
		if (s != null)
			s.serverStart(s.serverDomain + "/" + s.gameCode + "/" + START_PAGE);
	}

	private void GoMarketAndEnd()
	{
		if (!string.IsNullOrEmpty(pendingMarketURL))
			Application.OpenURL(pendingMarketURL);
		else if (server != null)
			server.goMarket();
		OnEndApplication();
	}

	/// <summary>
	/// START gave the resource URL and the notice; the sign-in follows (a stored sign-in goes on by
	/// itself, otherwise the title offers the login and guest buttons).
	/// </summary>
	private void OnServerStart(int mode, string noticeMsg, string ccs, string noticeUrl, string resUrl)
	{
		setResUrl = resUrl ?? string.Empty;
		if (mode != 0 && !string.IsNullOrEmpty(noticeMsg))
		{
			if (!string.IsNullOrEmpty(noticeUrl))
				UISystemPopup.inputCodeURL = noticeUrl;
			ShowMessage(noticeMsg, null);
		}
		LormevexOrgServer s = server;
		if (s != null)
			s.AutoLogin();
	}

	private void OnServerState(string message)
	{
		SceneManager scene = SceneManager.GetInstance();
		if (scene != null && scene.status == SceneManager.STATUS_TITLE && scene.loadingGuidMessageLabel != null)
			scene.loadingGuidMessageLabel.text = message;
		if (message == lormevex.ServerStateMsg.KAKAO_LOGOUT)
			ShowLoginButtons(true);
	}

	private void ShowLoginButtons(bool show)
	{
		SceneManager scene = SceneManager.GetInstance();
		if (scene == null || scene.status != SceneManager.STATUS_TITLE)
			return;
		if (scene.btnLogin != null)
			scene.btnLogin.gameObject.SetActive(show);
		if (scene.btnGuest != null)
		{
			scene.btnGuest.isEnabled = show;
			scene.btnGuest.gameObject.SetActive(show);
		}
		if (show)
			scene.ShowGuestBtn();
	}

	/// <summary>Back to the first scene with nothing signed in; the title flow runs again.</summary>
	public void OnRestartApplication()
	{
		isGuest = false;
		isLogined = false;
		isInit = false;
		setResUrl = "none";
		pendingFinish = null;
		lormevex.GAME_DATA.isGuestMode = false;
		SceneManager.isInitialized = false;
		HideProgress();
		LormevexOrgServer s = server;
		if (s != null)
			s.InitLogin();
		Time.timeScale = 1f;
		Application.LoadLevel(0);
	}

	/// <summary>Ends the game (with the system popup's fade when it is there).</summary>
	public void OnEndApplication()
	{
		if (UISystemPopup.GetInstance() != null)
			UISystemPopup.GetInstance().StartEndApp();
		else
			Application.Quit();
	}
	#endregion

	#region values the screens read
	public string GetTip()
	{
		List<string> tips = lormevex.GAME_DATA.todayTips;
		if (tips != null && tips.Count > 0)
			return tips[UnityEngine.Random.Range(0, tips.Count)];
		return lormevex.GAME_DATA.todayTip ?? string.Empty;
	}

	/// <summary>The client version the server knows this build by.</summary>
	public string GetNowVersion()
	{
		LormevexOrgServer s = server;
		return s != null ? s._clientVer : string.Empty;
	}

	/// <summary>Runs played in all, from the server's play statistics ("PLAY").</summary>
	public int GetPlayNum()
	{
		return GetStat("PLAY");
	}

	/// <summary>Runs played recently ("PLAYRECENT"); 0 means the player still needs the tutorial.</summary>
	public int GetPLAYRECENTNum()
	{
		return GetStat("PLAYRECENT");
	}

	private static int GetStat(string key)
	{
		Dictionary<string, string> stats = lormevex.GAME_DATA.statDatas;
		string value;
		if (stats != null && stats.TryGetValue(key, out value))
			return Util.GetInt(value);
		return 0;
	}

	/// <summary>Seconds until the next shoe (life).</summary>
	public int GetLeftTick()
	{
		return Mathf.Max(0, lormevex.GAME_DATA.getLifeTick());
	}

	/// <summary>Seconds until shoes can be sent to that friend again (0: now).</summary>
	public int GetLeftTick(string userID)
	{
		return Mathf.Max(0, lormevex.GAME_DATA.getLifeTick(userID));
	}

	public int GetRankingLeftTime()
	{
		return Mathf.Max(0, lormevex.GAME_DATA.getResetLeftTime());
	}

	public int GetWrRankingLeftTime()
	{
		return Mathf.Max(0, lormevex.GAME_DATA.getWrResetLeftTime());
	}

	/// <summary>The run button's banner image, null when there is none.</summary>
	public string GetAdvertisementBtnURL()
	{
		P_Advertisement adv = lormevex.GAME_DATA.advertisement;
		if (adv == null || string.IsNullOrEmpty(adv.imgUrl_RunButton))
			return null;
		return adv.imgUrl_RunButton;
	}

	/// <summary>The reward box's banner image, null when there is none.</summary>
	public string GetAdvertisementBoxURL()
	{
		P_Advertisement adv = lormevex.GAME_DATA.advertisement;
		if (adv == null || string.IsNullOrEmpty(adv.imgUrl_RewardBox))
			return null;
		return adv.imgUrl_RewardBox;
	}

	public string GetCouponURL()
	{
		return lormevex.GAME_DATA.couponURL;
	}

	/// <summary>
	/// Offers the review event once a session while the server lists EVT_REVIEW and the player has
	/// not taken it (EventDatas["EVT_REVIEW"] becomes 1 once sent).
	/// </summary>
	public void CheckEventReview()
	{
		if (reviewAsked || isGuest || lormevex.GAME_DATA.eventDatas == null || !lormevex.GAME_DATA.eventDatas.ContainsKey("EVT_REVIEW"))
			return;
		int done;
		if (lormevex.GAME_DATA.EventDatas != null && lormevex.GAME_DATA.EventDatas.TryGetValue("EVT_REVIEW", out done) && done != 0)
			return;
		reviewAsked = true;
		UISystemPopup.OpenPopup(string.Empty, string.Empty, UISystemPopup.TYPE_EVENT_REWARD);
	}

	public void GoReview()
	{
		LormevexOrgServer s = Request(false);
		if (s != null)
			s.goReview();
	}
	#endregion

	#region runs
	public void SendStartGame(string charCode, string rideCode, string petCode, string petCode2, string mode, string relayChar, string useItems, string relayRide, string relayPet, string relayPet2)
	{
		LormevexOrgServer s = Request(false);
		if (s == null)
			return;
		gameStartLimitTime = Time.time + s.severTimeOutDelay;
		s.sendStart(charCode, rideCode, petCode, petCode2, mode, relayChar, useItems, relayRide, relayPet, relayPet2);
	}

	public void SendPlayStage(string charCode, string rideCode, string petCode, string petCode2, string mode, string relayChar, string useItems)
	{
		LormevexOrgServer s = Request(false);
		if (s == null)
			return;
		gameStartLimitTime = Time.time + s.severTimeOutDelay;
		s.sendPlayStage(charCode, rideCode, petCode, petCode2, mode, relayChar, useItems);
	}

	public void SendClansPlay(string charCode, string weaponCode, string accCode, string ancientCode, string useItems)
	{
		LormevexOrgServer s = Request(false);
		if (s == null)
			return;
		gameStartLimitTime = Time.time + s.severTimeOutDelay;
		s.sendPlayClans(charCode, weaponCode, accCode, ancientCode, useItems);
	}

	/// <summary>The weekly or championship run's result; friendCount is the friends passed.</summary>
	public void SendFinishGame(long score, int distance, int money, int friendCount, long runeScore)
	{
		string relay = RelayCharacter();
		StartFinish(() => server.sendFinish(score, distance, money, runeScore, string.Empty, friendCount, relay, null, string.Empty));
	}

	public void SendFinishStage(long score, int distance, int money, int friendCount, long runeScore)
	{
		string relay = RelayCharacter();
		StartFinish(() => server.sendFinishStage(score, distance, money, runeScore, string.Empty, friendCount, relay, null, string.Empty));
	}

	/// <summary>The clans run's result: damage dealt to the boss is its score.</summary>
	public void SendClansFinishGame(long damage, int distance, int money, int friendCount, long runeScore)
	{
		StartFinish(() => server.SendClansFinish(damage, distance, money, runeScore, string.Empty, null, string.Empty));
	}

	public void SendStartRideExperience(string rideCode)
	{
		LormevexOrgServer s = Request(true);
		if (s == null)
			return;
		pendingRideExperienceCode = rideCode;
		s.SendStartRideExperience(rideCode);
	}

	public void SendFinishRideExperience(string rideCode)
	{
		StartFinish(() => server.SendFinishRideExperience(rideCode));
	}

	/// <summary>A trial run ends without a report: the result shows at once.</summary>
	public void ShowResult()
	{
		OpenResult(false);
	}

	private string RelayCharacter()
	{
		PlayerInfo pi = PlayerInfo.GetInstance();
		if (pi != null && (object)GameData.isRelay != null && GameData.isRelay)
			return pi.relayReadyCharacter;
		return string.Empty;
	}

	/// <summary>A finish is kept until its reply so that a failed one can be sent again.</summary>
	private void StartFinish(Action send)
	{
		if (Request(false) == null)
			return;
		pendingFinish = send;
		finishResendCount = 0;
		send();
	}

	private void ResendFinish()
	{
		if (pendingFinish == null)
			return;
		finishResendCount++;
		pendingFinish();
	}

	/// <summary>isBest_p: the finish reply said the run made a new best or week score (a try run
	/// makes none); the result then shows its best-score popup.</summary>
	private void OpenResult(bool isBest_p)
	{
		UIManager ui = UIManager.GetInstance();
		if (ui == null)
			return;
		ui.popupResult.isBest = isBest_p;
		ui.popupResult.Open(isGuest ? 0 : lormevex.GAME_DATA.rewardBoxCount);
		UISystemPopup.OpenPopupRankup();
	}
	#endregion

	#region characters
	/// <summary>Buys the character pack at that place of the shop's list.</summary>
	public void SendBuyCharCard(int index)
	{
		ShopItemData item = ShopItem(ShopDatas.GetInstance().charPriceMenu, index);
		if (item == null || !CanPay(item.cost_money, item.cost_gold))
			return;
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.buyCharCard(item.id, item.cost_money, item.cost_gold);
	}

	/// <summary>Keeps the tutorial's pack and gives the question the guide shows before buying.</summary>
	public string SendBuyCharCardTutorial(int index)
	{
		pendingCharCardIndex = index;
		ShopItemData item = ShopItem(ShopDatas.GetInstance().charPriceMenu, index);
		return BuyQuestion(item);
	}

	public void SendBuyCharCardNow()
	{
		if (pendingCharCardIndex < 0)
			return;
		int index = pendingCharCardIndex;
		pendingCharCardIndex = -1;
		SendBuyCharCard(index);
	}

	/// <summary>A character from a ticket; characterCode names the pick of a monthly ticket.</summary>
	public void SendBuyCharTicket(string ticketType, string characterCode)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendCharUnlockTicket(ticketType, characterCode ?? string.Empty);
	}

	public void SendTicketCharacter()
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendTicketCharacter();
	}

	/// <summary>Saves the chosen main and relay character, ride and pets.</summary>
	public void SendEquapData()
	{
		PlayerInfo pi = PlayerInfo.GetInstance();
		LormevexOrgServer s = Request(false);
		if (s != null && pi != null)
			s.sendEquapData(pi.type, pi.relayReadyCharacter, pi.vehicle, pi.pet, pi.pet2);
	}

	public void SendComposeCharacter(string charId, string charId2)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendComposeCharacter(charId, charId2);
	}

	public void SendEnchantCharacter(string charId, List<string> materials)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendEnchantCharacter(charId, materials);
	}

	public void SendSellCharacter(string charId)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendSellCharacter(charId);
	}

	public void SendCharacterLock(string charId, string lockValue)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendLockCharacter(charId, lockValue);
	}

	public void SendCharCardBook()
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendCharCardBook();
	}

	public void SendExtractSkillCard(string charId)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.SendExtractSkillCard(charId);
	}

	public void SendCombineSkill(string skillCardId, string skillCardId2)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.SendCombineSkill(skillCardId, skillCardId2);
	}

	/// <summary>Puts a skill card on a character; slot counts from 1.</summary>
	public void SendAssignSkill(string skillCardId, string charId, int slot)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.SendAssignCharSkill(skillCardId, charId, slot);
	}

	public void SendExtendCha()
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.SendExtendChar();
	}
	#endregion

	#region pets
	/// <summary>Buys the summon pack at that place of the shop's pet list.</summary>
	public void SendBuyPet(int index)
	{
		ShopItemData item = ShopItem(ShopDatas.GetInstance().petPriceMenu, index);
		if (item == null || !CanPay(item.cost_money, item.cost_gold))
			return;
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendPetUnlock(item.id, item.cost_money, item.cost_gold);
	}

	/// <summary>Buys a summon by its code, paying money (gold coins) or gold (rubies).</summary>
	public void SendBuyPet(string summonCode, int money, int gold)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendPetUnlock(summonCode, money, gold);
	}

	public string SendBuyPetTutorial(int index)
	{
		pendingPetIndex = index;
		ShopItemData item = ShopItem(ShopDatas.GetInstance().petPriceMenu, index);
		return BuyQuestion(item);
	}

	public void SendBuyPetNow()
	{
		if (pendingPetIndex < 0)
			return;
		int index = pendingPetIndex;
		pendingPetIndex = -1;
		SendBuyPet(index);
	}

	public void SendBuyPetTicket(string ticketCode)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendPetUnlockTicket(ticketCode);
	}

	/// <summary>Equips a pet: slot "1"/"2" main ground/sky, "3"/"4" relay; an empty id takes it off.</summary>
	public void SendEquipPet(string slot, string petId)
	{
		LormevexOrgServer s = Request(false);
		if (s != null)
			s.SendEquipPet(slot, petId ?? string.Empty);
	}

	public void SendPetCombine(string petId, List<string> materials)
	{
		LormevexOrgServer s = Request(true);
		if (s == null)
			return;
		pendingPetId = petId;
		s.sendPetCombine(petId, materials);
	}

	public void SendPetUnseal(string petId, List<string> materials)
	{
		LormevexOrgServer s = Request(true);
		if (s == null)
			return;
		pendingPetId = petId;
		s.sendPetUnseal(petId, materials);
	}

	public void SendEvolve(string petId)
	{
		LormevexOrgServer s = Request(true);
		if (s == null)
			return;
		pendingPetId = petId;
		s.sendEvolve(petId);
	}

	public void SendPetList()
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendPetList();
	}

	/// <summary>Adds a perk in the empty slot (ordinal counts from 1).</summary>
	public void SendAddpetperk(string petId, int ordinal)
	{
		LormevexOrgServer s = Request(true);
		if (s == null)
			return;
		pendingPetId = petId;
		s.sendAddPerk(petId, ordinal);
	}

	/// <summary>Draws perk candidates; redo 1 draws again, byRuby pays in rubies, else in powder.</summary>
	public void SendGetPerkCandidate(string petId, int ordinal, int redo, int price, bool byRuby)
	{
		LormevexOrgServer s = Request(true);
		if (s == null)
			return;
		pendingPetId = petId;
		s.sendGetPerkCandidate(petId, ordinal, redo, price, byRuby);
	}

	/// <summary>Keeps candidate selectedIndex (-1 keeps the old perk).</summary>
	public void SendSelectPerkCandidate(string petId, int ordinal, int selectedIndex)
	{
		LormevexOrgServer s = Request(true);
		if (s == null)
			return;
		pendingPetId = petId;
		s.sendSelectedPerkCandidate(petId, ordinal, selectedIndex);
	}

	/// <summary>Buys the second pet slot (the system popup's answer).</summary>
	public void SendAddPetSlot()
	{
		if (!CanPay(0, ShopDatas.GetInstance().petSlotPrice))
			return;
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendAddPetSlot();
	}

	public void SendExtendPet()
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.SendExtendPet();
	}
	#endregion

	#region rides
	/// <summary>Buys a ride at the shop's price.</summary>
	public void SendBuyVehicle(string rideCode)
	{
		lormevex.ItemPrice price = ShopDatas.GetInstance().GetVehiclePrice(rideCode);
		int gold = price != null ? price.gold : 0;
		int money = price != null ? price.money : 0;
		// a ride priced in rubies is paid in rubies only
		if (gold > 0)
			money = 0;
		if (!CanPay(money, gold))
			return;
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendRideUnlock(rideCode, money, gold);
	}

	public void SendBuyVehicleForPromotion(string rideCode, int money, int gold)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendRideUnlock(rideCode, money, gold);
	}

	/// <summary>
	/// Levels a ride up. From level 25 it also takes the ride's breeding material; when some is
	/// missing the player is offered to pay the rest in rubies (DoLevelUpUseGold).
	/// </summary>
	public void SendLevelUp(string rideCode)
	{
		if (string.IsNullOrEmpty(rideCode))
			return;
		PlayerInfo pi = PlayerInfo.GetInstance();
		int level = pi.GetVehicleLevel(rideCode);
		string item = level >= 25 ? pi.GetHybridLevelUpItem(rideCode) : null;
		int need = ShopDatas.GetInstance().GetLevelUpPrice(rideCode, level, true, false);
		if (item != null)
		{
			int have = 0;
			lormevex.GAME_DATA.localUser.items.TryGetValue(item, out have);
			if (have < need)
			{
				int lack = need - have;
				string grade = pi.gradeDic != null && pi.gradeDic.ContainsKey(rideCode) ? pi.gradeDic[rideCode] : string.Empty;
				string perItemText;
				int perItem = lormevex.Shop.levelUpItemPrice.TryGetValue(grade, out perItemText) ? Util.GetInt(perItemText) : 0;
				pendingLevelUpCode = rideCode;
				pendingLevelUpUseGold = lack * perItem;
				UISystemPopup.levelUpUseGold = pendingLevelUpUseGold;
				UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.NOTENOUGH_HYBRIDITEM, lack, grade, perItem), UISystemPopup.TYPE_OK);
				return;
			}
		}
		else if (!CanPay(need, 0))
		{
			return;
		}
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendRideLevelUp(rideCode, 0);
	}

	/// <summary>The level-up paid in rubies that SendLevelUp offered.</summary>
	public void DoLevelUpUseGold()
	{
		if (string.IsNullOrEmpty(pendingLevelUpCode))
			return;
		if (UISystemPopup.GetInstance() != null)
			UISystemPopup.GetInstance().Close();
		if (!CanPay(0, pendingLevelUpUseGold))
			return;
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendRideLevelUp(pendingLevelUpCode, pendingLevelUpUseGold);
		pendingLevelUpCode = string.Empty;
	}

	/// <summary>A level-up paid with the given rubies instead of gold or material.</summary>
	public void SendRideLevelUPMoney(string rideCode, int price)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendRideLevelUp(rideCode, price);
	}

	public void SendEvolution(string rideCode)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendRideEvolution(rideCode);
	}

	/// <summary>A promotion's ride evolution (the product id is the ride).</summary>
	public void SendEvolutionForPromotion(string rideCode)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendRideEvolution(rideCode);
	}

	/// <summary>Reads the ride trials left, then calls show.</summary>
	public void SendCheckRideExperience(Action show)
	{
		LormevexOrgServer s = Request(true);
		if (s == null)
			return;
		pendingRideCheck = show;
		s.sendCheckRideExperience();
	}

	/// <summary>Buys the ride tried out; grade is the price's kind ("M" gold, "G" rubies).</summary>
	public void SendBuyRideExperience(string rideCode, string grade, int price)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.SendBuyRideExperience(rideCode, grade, price);
	}
	#endregion

	#region relics
	public void SendEquipRuneStone(string charType, string runeStoneId)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.SendEquipRuneStone(charType, runeStoneId ?? string.Empty);
	}

	public void SendEquipAccessory(string charType, string accessoryId)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendEquipAccessory(charType, accessoryId ?? string.Empty);
	}

	public void SendMagicWeaponEquip(string charType, string magicId)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendMagicWeaponEquip(magicId ?? string.Empty, charType);
	}

	public void SendAncientEquip(string charType, string ancientId)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendAncientEquip(ancientId ?? string.Empty, charType);
	}

	/// <summary>Sells rune stones (ids joined by commas).</summary>
	public void SendSellRuneStone(string ids)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendSellRuneStone(ids);
	}

	public void SendMagicWeaponSell(string ids)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendMagicWeaponSell(ids);
	}

	public void SendAncientSell(string ids)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendAncientSell(ids);
	}

	/// <summary>Breaks accessories (ids joined by commas) down to magic powder.</summary>
	public void SendDecomposeAccessory(string ids)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendDecomposeAccessory(ids);
	}

	public void SendRuneStoneLevelUp(string targetId, string materialIds)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.SendRuneStoneLevelUp(targetId, materialIds);
	}

	public void SendMagicWeaponEnchant(string targetId, string materialId)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendMagicWeaponEnchant(targetId, materialId);
	}

	public void SendAncientEnchant(string targetId, string materialId)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendAncientEnchant(targetId, materialId);
	}

	/// <summary>Adds a blessing in the empty slot (ordinal counts from 1).</summary>
	public void SendAddmagicBless(string relicId, int ordinal, lormevex.COMM.BLESSTYPE type)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendAddBless(relicId, ordinal, type);
	}

	/// <summary>Draws blessing candidates; redo 1 draws again, byRuby pays in rubies, else in powder.</summary>
	public void SendGetBlessCandidate(string relicId, int ordinal, int redo, int price, bool byRuby, lormevex.COMM.BLESSTYPE type)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendGetBlessCandidate(relicId, ordinal, redo, price, byRuby, type);
	}

	/// <summary>Keeps candidate selectedIndex (-1 keeps the old blessing).</summary>
	public void SendSelectBlessCandidate(string relicId, int ordinal, int selectedIndex, lormevex.COMM.BLESSTYPE type)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendSelectedBlessCandidate(relicId, ordinal, selectedIndex, type);
	}

	/// <summary>Buys the rune stone pack at that place of the shop's relic list.</summary>
	public void SendBuyRuneStoneShop(int index)
	{
		ShopItemData item = ShopItem(ShopDatas.GetInstance().runePriceMenu, index);
		if (item == null || !CanPay(item.cost_money, item.cost_gold))
			return;
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.SendBuyRuneStone(item.id, item.cost_money, item.cost_gold);
	}

	/// <summary>Buys the pack at that place of the CP shop, paid in championship points.</summary>
	public void BuyCPShop(int index)
	{
		ShopItemData item = ShopItem(ShopDatas.GetInstance().cpPriceMenu, index);
		if (item == null)
			return;
		if (item.cost_cp > lormevex.GAME_DATA.worldPoint)
		{
			ShowMessage(TextDatas.POPUP_CPSHOP_CP_CONTENT, null);
			return;
		}
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.SendBuyCPShop(item.id, item.cost_cp);
	}

	public void SendStartExploreRuneStoneZone(string zoneCode, string[] rides)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.SendStartExplore(zoneCode, rides);
	}

	public void SendFinishExploreRuneStoneZone(string zoneCode)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.SendFinishExplore(zoneCode);
	}

	public void SendInstantCompleteExploreRuneStoneZone(string zoneCode, int price)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.SendInstantCompleteExplore(zoneCode, price);
	}

	public void SendBuyRuneStoneZone(string zoneCode)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.SendBuyRuneStoneZone(zoneCode);
	}
	#endregion

	#region shop
	/// <summary>Buys the item at that place of the shop (boosts; place 6 is the lucky potion).</summary>
	public void SendBuyItem(int slot, int count)
	{
		ShopItemData item = ShopItem(ShopDatas.GetInstance().shopItems, slot);
		if (item == null || !CanPay(item.cost_money, item.cost_gold))
			return;
		LormevexOrgServer s = Request(true);
		if (s == null)
			return;
		if (slot == 6)
			s.sendBuyLuckyPotion();
		else
			s.sendBuyItem(item.id);
	}

	/// <summary>
	/// Buys at that place of the premium market: summons (0 to 3, 9), rune stones (4 normal,
	/// 5 premium), the market's own item (6), B and S grade rides (7, 8).
	/// </summary>
	public void SendBuyPremiumItem(int slot, int count)
	{
		ShopItemData item = ShopItem(ShopDatas.GetInstance().shopPremiumItems, slot);
		if (item == null || !CanPay(item.cost_money, item.cost_gold))
			return;
		LormevexOrgServer s = Request(true);
		if (s == null)
			return;
		switch (slot)
		{
		case 0:
		case 1:
		case 2:
		case 3:
		case 9:
			s.sendPetUnlock(item.id, item.cost_money, item.cost_gold);
			break;
		case 4:
			s.SendBuyRuneStone("NORMAL", item.cost_money, item.cost_gold);
			break;
		case 5:
			s.SendBuyRuneStone("PREMIUM", item.cost_money, item.cost_gold);
			break;
		case 7:
			s.sendBuyBGradeRide();
			break;
		case 8:
			s.sendBuySGradeRide();
			break;
		default:
			string code = item.id;
			if (string.IsNullOrEmpty(code) && lormevex.Shop.itemPremiumPriceList.Count > 0)
				code = lormevex.Shop.itemPremiumPriceList[0].name;
			s.sendBuyItem(code);
			break;
		}
	}

	/// <summary>Buys the shoes pack at that place of the shop.</summary>
	public void SendBuyShoes(int index)
	{
		ShopItemData item = ShopItem(ShopDatas.GetInstance().shoesPriceMenu, index);
		if (item == null || !CanPay(item.cost_money, item.cost_gold))
			return;
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.buyLife(item.quentity, item.cost_gold, item.cost_money > 0 ? item.cost_money : item.cost_gold);
	}

	/// <summary>Buys that many shoes (a promotion's product), at the shop's price for that count.</summary>
	public void SendBuyShoesNow(int amount)
	{
		lormevex.ItemPrice price = lormevex.Shop.lifePriceList.Find(p => p.amount == amount);
		int gold = price != null ? price.gold : 0;
		int money = price != null ? price.money : 0;
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.buyLife(amount, gold, money > 0 ? money : gold);
	}

	/// <summary>Buys the gold pack at that place of the shop, paid in rubies.</summary>
	public void SendBuyMoney(int index)
	{
		ShopItemData item = ShopItem(ShopDatas.GetInstance().moneyPriceMenu, index);
		if (item == null || !CanPay(0, item.cost_gold))
			return;
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.buyCoin(item.quentity, item.cost_gold);
	}

	/// <summary>Buys that much gold (a promotion's product), at the shop's ruby price.</summary>
	public void SendBuyMoneyNow(int amount)
	{
		lormevex.ItemPrice price = lormevex.Shop.moneyPriceList.Find(p => p.amount == amount);
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.buyCoin(amount, price != null ? price.gold : 0);
	}

	/// <summary>
	/// Chooses the ruby pack at that place of the shop (for oneself, or as a gift): the payment
	/// choice comes next (SendBuyGoldNowOrGift, SendBuyGoldNowUseOutBilling).
	/// </summary>
	public void SendBuyGold(int index)
	{
		SendBuyGold(index, string.Empty, string.Empty);
	}

	public void SendBuyGold(int index, string giftUserId, string giftUserName)
	{
		// The gift shop lists only the packs marked gift (UISystemPopup.ChangeToGiftShop), so its
		// index counts those.
		if (!string.IsNullOrEmpty(giftUserId))
			index = GiftPackIndex(index);
		ShopItemData item = ShopItem(ShopDatas.GetInstance().goldPriceMenu, index);
		if (item == null)
			return;
		pendingGoldIndex = index;
		pendingGiftUserId = giftUserId ?? string.Empty;
		pendingGiftUserName = giftUserName ?? string.Empty;
		UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.POPUP_BUY_GOLD_CONFORM_CONTENT, item.quentity), UISystemPopup.TYPE_SELECTPAYMENT);
	}

	/// <summary>Pays the chosen ruby pack through the store (as a gift when one was chosen).</summary>
	public void SendBuyGoldNowOrGift()
	{
		ShopItemData item = ShopItem(ShopDatas.GetInstance().goldPriceMenu, pendingGoldIndex);
		LormevexOrgServer s = Request(false);
		if (item == null || s == null)
			return;
		WatchStoreFailure();
		if (!string.IsNullOrEmpty(pendingGiftUserId))
			s.giftItem(item.id, pendingGiftUserId);
		else
			s.buyItemByID(item.id);
	}

	/// <summary>The store's own refusal (cancelled, not paid) is told to the player; the server's
	/// refusal comes as the error "paymentFail".</summary>
	private void WatchStoreFailure()
	{
		if (PandoraManager.instance == null)
			return;
		PandoraManager.instance.onPurchaseFail -= OnPurchaseFail;
		PandoraManager.instance.onPurchaseFail += OnPurchaseFail;
	}

	private void OnPurchaseFail(string msg)
	{
		Debug.Log("NetworkManager: the store did not pay: " + msg);
		ShowMessage(TextDatas.PURCHASE_FAIL, null);
	}

	/// <summary>Pays outside the store: the payment page opens.</summary>
	public void SendBuyGoldNowUseOutBilling()
	{
		string url = lormevex.GAME_DATA.outBillingURL;
		if (string.IsNullOrEmpty(url))
		{
			ShowMessage(TextDatas.PURCHASE_FAIL, null);
			return;
		}
		outBillingOpened = true;
		Application.OpenURL(url);
	}

	/// <summary>Back from the outside payment page: the rubies bought there are read.</summary>
	private void OnApplicationPause(bool paused)
	{
		if (paused || !outBillingOpened)
			return;
		outBillingOpened = false;
		LormevexOrgServer s = Request(false);
		if (s != null)
			s.sendRefreshGold();
	}

	/// <summary>Pays a cash product (a promotion's set or ruby pack) through the store.</summary>
	public void SendBuyGoldNow(string productId)
	{
		LormevexOrgServer s = Request(false);
		if (s == null)
			return;
		lormevex.GAME_DATA.productId = productId;
		WatchStoreFailure();
		s.buyItemByID(productId);
	}

	/// <summary>Pays the special tab's store product.</summary>
	public void SpecialTabPayment(string productId)
	{
		LormevexOrgServer s = Request(false);
		if (s == null)
			return;
		WatchStoreFailure();
		s.buyItemByID(productId);
	}

	/// <summary>Pays the after-run product through the store.</summary>
	public void FinishProductPayment()
	{
		P_FinishProduct product = lormevex.Shop.finishProduct;
		LormevexOrgServer s = Request(false);
		if (s == null || product == null)
			return;
		WatchStoreFailure();
		s.buyItemByID(product.iapCode);
	}

	public void SendFinishShopBuy()
	{
		if (lormevex.Shop.finishProduct == null)
			return;
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.SendFinishShopBuy();
	}

	public void SendBuySpecialProduct(string productId)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendBuySpecialProduct(productId);
	}

	/// <summary>Buys an experience booster: type 0 standard, 1 advanced; isFree 1 for the free one.</summary>
	public void SendBuyExpBoost(int type, int isFree, string costType, int price)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.SendBuyExpBoost(type, isFree, costType, price);
	}

	public void SendCoupon(string couponNumber)
	{
		if (string.IsNullOrEmpty(couponNumber))
			return;
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendCoupon(couponNumber.Trim());
	}

	public void SendOpenBox(string type)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendOpenRewardBox(type);
	}

	public void SendWrPointBoxInfo()
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendWrPointBoxInfo();
	}

	public void SendWrPointBoxOpen(int index)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendWrPointBoxOpen(index);
	}

	/// <summary>The place in the ruby price list of the gift shop's n-th pack, or -1.</summary>
	private static int GiftPackIndex(int giftIndex)
	{
		ShopItemData[] menu = ShopDatas.GetInstance().goldPriceMenu;
		for (int i = 0; menu != null && i < menu.Length; i++)
			if (menu[i].gift == "Y" && giftIndex-- == 0)
				return i;
		return -1;
	}

	/// <summary>The shop place's item, or null (with no shop data nothing is bought).</summary>
	private static ShopItemData ShopItem(ShopItemData[] menu, int index)
	{
		if (menu == null || index < 0 || index >= menu.Length)
			return null;
		return menu[index];
	}

	/// <summary>
	/// Whether the player holds the price (money: gold coins, gold: rubies); if not, offers the
	/// shop, as the screens do.
	/// </summary>
	private static bool CanPay(int money, int gold)
	{
		PlayerInfo pi = PlayerInfo.GetInstance();
		if (pi == null)
			return true;
		if (gold > 0 && pi.gold < gold)
		{
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, UISystemPopup.TYPE_OK_CANCEL, new UISystemPopup.ExcuteAfterClose(UISystemPopup.OpenPopupShopGold), false, 3, 0f, 0);
			return false;
		}
		if (money > 0 && pi.money < money)
		{
			UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_MONEY_TITLE, TextDatas.POPUP_BUY_MONEY_CONTENT, UISystemPopup.TYPE_OK_CANCEL, new UISystemPopup.ExcuteAfterClose(UISystemPopup.OpenPopupShopMoney), false, 2, 0f, 0);
			return false;
		}
		return true;
	}

	private static string BuyQuestion(ShopItemData item)
	{
		if (item == null)
			return string.Empty;
		string name = string.IsNullOrEmpty(item.title) ? item.name : item.title;
		if (item.cost_gold > 0)
			return string.Format(TextDatas.POPUP_BUY_ITEM_FORGOLD, name, item.cost_gold);
		return string.Format(TextDatas.POPUP_BUY_ITEM_FORMONEY, name, item.cost_money);
	}
	#endregion

	#region friends, messages, options
	/// <summary>Sends a shoe to a friend.</summary>
	public void SendShoes(string friendId)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendLife(friendId);
	}

	/// <summary>Boasts of passing a friend (a shoe with the winner's message).</summary>
	public void SendRankBoast(string friendId)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.winSendLife(friendId);
	}

	public void SendMultiShoesSend(string[] friendIds)
	{
		if (friendIds == null || friendIds.Length == 0)
			return;
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendMultiShoesSend(friendIds);
	}

	/// <summary>
	/// Takes a message's shoes ("ALL" takes all); with sendBack a shoe goes back to the sender
	/// (name is for the answer shown).
	/// </summary>
	public void SendReceiveShoes(string msgId, bool sendBack, string name)
	{
		LormevexOrgServer s = Request(true);
		if (s == null)
			return;
		pendingSendBack = sendBack;
		pendingSendBackName = name ?? string.Empty;
		pendingSendBackUserId = string.Empty;
		if (sendBack && MessagePanel.receiveReadyUserData != null)
			pendingSendBackUserId = MessagePanel.receiveReadyUserData.userId;
		s.acceptLife(msgId);
	}

	public void SendGetMessageList()
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.getMessages();
	}

	public void SendMessageBlock(bool isBlock)
	{
		LormevexOrgServer s = Request(false);
		if (s != null)
			s.sendMessageBlock(isBlock);
	}

	public void SendInvite(string friendId)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.inviteFriend(friendId);
	}

	public void SendGetInvitedList()
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.getInvitedList();
	}

	public void sendInitInvitedList()
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendInitInvitedList();
	}

	/// <summary>Invites the friends (ids joined by commas).</summary>
	public void SendMultiInvite(string friendIds)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendMultiInvite(friendIds);
	}

	/// <summary>Wakes the resting friends (ids joined by commas).</summary>
	public void SendMultiWakeup(string friendIds)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.SendMultiWakeup(friendIds);
	}

	/// <summary>A friend's run details for the ranking preview ("FRIEND", "STAGE", "CLANS"...).</summary>
	public void SendDetailUserInfo(string friendId, string type)
	{
		LormevexOrgServer s = Request(false);
		if (s != null)
			s.sendDetailUserInfo(friendId, type);
	}

	public void sendChampTop100()
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendChampTop100();
	}

	public void SendSetSkin(string skinId)
	{
		LormevexOrgServer s = Request(false);
		if (s != null)
			s.sendSetSkin(skinId);
	}

	/// <summary>The championship nickname.</summary>
	public void SendChangeChampOptions(string nickname)
	{
		LormevexOrgServer s = Request(true);
		if (s == null)
			return;
		Dictionary<string, string> options = new Dictionary<string, string>();
		options["NICKNAME"] = s.ConvertAosName(nickname);
		s.changeOptions(options);
	}

	/// <summary>An option of the options screen (on 1, off 0).</summary>
	public void SendEctoption(string optionId, int value)
	{
		LormevexOrgServer s = Request(false);
		if (s != null)
			s.sendSetoption(optionId, value);
	}

	/// <summary>The push messages switch: the server's notification flags and the phone's push.</summary>
	public void SendPushSet(bool enable)
	{
		LormevexOrgServer s = Request(false);
		if (s == null)
			return;
		s.SendPushSet(enable);
		if (PandoraManager.instance != null)
			PandoraManager.instance.setPushServerEnable(enable);
	}

	/// <summary>Marks a popup as not to be shown again (the value is the popup's own).</summary>
	public void SendNotanymore(string popupId, int value)
	{
		LormevexOrgServer s = Request(false);
		if (s != null)
			s.sendNotanymore(popupId, value);
	}

	/// <summary>The notices not to show today ("0:date,1:name|name").</summary>
	public void SendNottoday(string value)
	{
		LormevexOrgServer s = Request(false);
		if (s != null)
			s.sendNottoday(value);
	}

	/// <summary>The shoe timer ran out: asks the server for the shoes now held.</summary>
	public void SendCheckShoes()
	{
		PlayerInfo pi = PlayerInfo.GetInstance();
		if (pi != null)
			pi.isShoesCheckLock = true;
		LormevexOrgServer s = Request(false);
		if (s != null)
			s.checkLifeTick();
	}

	private void UnlockShoesCheck()
	{
		PlayerInfo pi = PlayerInfo.GetInstance();
		if (pi != null)
			pi.isShoesCheckLock = false;
	}
	#endregion

	#region missions, rewards, events
	public void SendOpenMissionBox()
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendOpenMissionBox();
	}

	public void SendOpenRewardBox_Mission(string missionId)
	{
		LormevexOrgServer s = Request(true);
		if (s == null)
			return;
		pendingMissionKey = missionId;
		s.sendOpenRewardBox_Mission(missionId);
	}

	public void SendOpenRewardBox_Achievement(string achievementId)
	{
		LormevexOrgServer s = Request(true);
		if (s == null)
			return;
		pendingAchievementKey = achievementId;
		s.sendOpenRewardBox_Achievement(achievementId);
	}

	private void OnEvent(string eventCode, string eventData)
	{
		if (lormevex.GAME_DATA.EventDatas == null)
			lormevex.GAME_DATA.EventDatas = new Dictionary<string, int>();
		lormevex.GAME_DATA.EventDatas[eventCode] = Util.GetInt(eventData);
		if (InMenu())
			UIManager.GetInstance().refreshEventMark();
	}

	private void OnChangeMissionDatas(int leftTimeDaily, int leftTimeWeekly, int leftTimeMonthly)
	{
		if (InMenu())
			UIManager.GetInstance().RefreshAllMissions();
	}
	#endregion

	#region adventure (stages) and clans
	/// <summary>The week's stage data; dir says where the screen goes when it arrives.</summary>
	public void SendStageWeekDatas(UIAdventureListPanel.DIR dir)
	{
		LormevexOrgServer s = Request(dir != UIAdventureListPanel.DIR.NONE);
		if (s == null)
			return;
		pendingStageWeekDir = dir;
		s.sendStageWeekDatas();
	}

	/// <summary>One day's stage data; index counts from 0 (day 1 is "DOW1").</summary>
	public void SendStageDayDatas(int index)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendStageDayDatas(index + 1);
	}

	public void SendStageReward(string dowKey)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendStageReward(dowKey);
	}

	public void SendOpenStageBox(string boxType, int useStagePoint)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendOpenStageBox(boxType, useStagePoint);
	}

	public void SendStageSettingEquip(bool isEquip, string dowKey, string parts, string partsCode)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendStageSettingEquip(isEquip, dowKey, parts, partsCode);
	}

	public void SendClansEnter()
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendClansEnter();
	}

	public void SendClansChoose(string teamId)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendClansChoose(teamId);
	}

	public void SendClansSettingEquip(bool isEquip, string parts, string partsCode)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendClansSetOpt(isEquip, parts, partsCode);
	}

	public void SendClansTop10(string teamId)
	{
		LormevexOrgServer s = Request(true);
		if (s != null)
			s.sendClansTop10(teamId);
	}
	#endregion

	#region replies
	private static bool InMenu()
	{
		return SceneManager.GetInstance() != null && SceneManager.GetInstance().status == SceneManager.STATUS_MENU && UIManager.GetInstance() != null;
	}

	/// <summary>Takes away the loading mark, when a request of this one put it up.</summary>
	private void HideProgress()
	{
		if (!progressShown)
			return;
		progressShown = false;
		if (UISystemPopup.GetInstance() != null)
			UISystemPopup.HideLoadingProgress();
	}

	private static void ShowMessage(string msg, UISystemPopup.ExcuteAfterClose after)
	{
		if (UISystemPopup.GetInstance() == null)
		{
			Debug.LogError(msg);
			if (after != null)
				after();
			return;
		}
		if (after != null)
			UISystemPopup.OpenPopup(string.Empty, msg, UISystemPopup.TYPE_OK, after);
		else
			UISystemPopup.OpenPopup(string.Empty, msg, UISystemPopup.TYPE_OK);
	}

	/// <summary>The player's values and the menu's displays follow the server's data; the
	/// server's notices of the reply are shown.</summary>
	private static void RefreshFromServer()
	{
		if (isGuest)
			return;
		PlayerInfo pi = PlayerInfo.GetInstance();
		if (pi != null)
			pi.RefreshFromServerDatas();
		if (InMenu())
			UIManager.GetInstance().RefreshAllInformations(true);
		ShowNotices();
	}

	/// <summary>The reply's notices (C_NotifyMsgList), each as a system popup after its delay; a
	/// notice that is a picture ("http...") shows as a picture notice.</summary>
	private static void ShowNotices()
	{
		if (UISystemPopup.GetInstance() == null)
			return;
		foreach (P_Message msg in lormevex.GAME_DATA.notifyMsgList)
		{
			if (msg != null && !string.IsNullOrEmpty(msg.text))
				UISystemPopup.OpenPopup(string.Empty, msg.text, UISystemPopup.TYPE_OK, (float)msg.delay);
		}
		lormevex.GAME_DATA.notifyMsgList.Clear();
		ShowSystemAlerts();
	}

	/// <summary>The reply's system alerts (C_SystemAlertList, e.g. a friend's gift): each shows as a
	/// system popup, and closing it answers the alert (SendSystemAlert), which may send the friend
	/// a thank-you link message.</summary>
	private static void ShowSystemAlerts()
	{
		Dictionary<string, P_Message> alerts = lormevex.GAME_DATA.systemAlertList;
		if (alerts == null)
			return;
		lormevex.GAME_DATA.systemAlertList = null;
		foreach (KeyValuePair<string, P_Message> alert in alerts)
		{
			string code = alert.Key;
			string text = alert.Value != null ? alert.Value.text : string.Empty;
			UISystemPopup.OpenPopup(string.Empty, text, UISystemPopup.TYPE_OK, () => GetInstance().SendSystemAlert(code));
		}
	}

	/// <summary>Answers a system alert.</summary>
	public void SendSystemAlert(string code)
	{
		LormevexOrgServer s = Request(false);
		if (s != null)
			s.SendSystemAlert(code);
	}

	private void OnServerReqComplete(string cmd)
	{
		HideProgress();
		switch (cmd)
		{
		// sign-in
		case "kakao_login":
			ShowLoginButtons(false);
			return;
		case "kakao_logout":
			SceneManager scene = SceneManager.GetInstance();
			if (scene != null && scene.status == SceneManager.STATUS_TITLE)
				ShowLoginButtons(true);
			else
				ShowMessage(TextDatas.LOGOUT_COMPLETE, OnRestartApplication);
			return;
		case "RESATART":
			OnRestartApplication();
			return;
		case "AUTH":
			isLogined = true;
			if (SceneManager.GetInstance() != null)
				SceneManager.GetInstance().LoadGameScene();
			return;
		case "INIT":
			isInit = true;
			// The options kept on the server (sound, music, effects, clouds, item side, push).
			if (Options.GetInstance() != null)
				Options.GetInstance().RefreshDatas();
			if (server != null)
				server.isReceivePurchase = true;
			// The texts INIT brings (GAME_DATA.textDatas) are the ones TextDatas.GetTextFromServer reads.
			if (TextDatas.GetInstance() != null)
				TextDatas.GetInstance().textDataFromSever = lormevex.GAME_DATA.textDatas;
			UnlockShoesCheck();
			// The pets kept on the server (PET, PET2); the menu's PlayerInfo.LoadLocalDatas drops an
			// unknown one or one of the wrong kind for its slot, as it does the relay (RELAY).
			if (PlayerInfo.GetInstance() != null && lormevex.GAME_DATA.lastOptions != null)
			{
				lormevex.GAME_DATA.lastOptions.TryGetValue("PET", out PlayerInfo.GetInstance().pet);
				lormevex.GAME_DATA.lastOptions.TryGetValue("PET2", out PlayerInfo.GetInstance().pet2);
			}
			if (SceneManager.GetInstance() != null)
				SceneManager.GetInstance().GoMenuFirst();
			if (UIManager.GetInstance() != null)
				UIManager.GetInstance().StartAdv();
			return;

		// runs
		case "START":
		case "PLAYSTAGE":
		case "CLANS_START":
			gameStartLimitTime = Time.time;
			if (PlayerInfo.GetInstance() != null && !isGuest)
				PlayerInfo.GetInstance().RefreshFromServerDatas();
			if (SceneManager.GetInstance() != null)
				SceneManager.GetInstance().GoGame();
			return;
		case "START_RIDE_EXPERIENCE":
			OnRideExperienceStarted();
			return;
		case "FINISH":
		case "FINISHSTAGE":
		case "CLANS_FINISH":
		case "FINISH_PIDE_EXPERIENCE":
			pendingFinish = null;
			PlayerInfo pi = PlayerInfo.GetInstance();
			if (pi != null)
				pi.RefreshFromServerDatas();
			OpenResult(lormevex.GAME_DATA.isBest);
			return;
		}

		// The menu's refresh closes a friend's preview (UIManager.RefreshMainMenu), which the
		// detail reply is for.
		if (cmd != "USERDETAILINFO")
			RefreshFromServer();
		if (cmd == "LIFETICK")
		{
			if (lormevex.GAME_DATA.getLifeTick() > 0)
				UnlockShoesCheck();
			else
				Invoke("UnlockShoesCheck", 10f);
			if (InMenu())
				UIManager.GetInstance().RefreshAllShoes();
			UIShoePanel shoes = (UIShoePanel)UnityEngine.Object.FindObjectOfType(typeof(UIShoePanel));
			if (shoes != null)
				shoes.RefreshShoes();
			return;
		}
		switch (cmd)
		{
		// payments (also at a run's result)
		case "PAYMENT":
			if (lormevex.GAME_DATA.sendedGiftIdList != null && lormevex.GAME_DATA.sendedGiftIdList.Count > 0)
			{
				ShowMessage(string.Format(TextDatas.PURCHASE_GIFT, pendingGiftUserName), null);
				if (InMenu() && UIManager.GetInstance().popupGiftList.gameObject.activeSelf)
					UIManager.GetInstance().popupGiftList.refresh();
			}
			else
				ShowMessage(string.Format(TextDatas.PURCHASE_SUCCESS, server != null ? server.purchasedGold : 0), null);
			pendingGiftUserId = string.Empty;
			pendingGiftUserName = string.Empty;
			ClosePaidEndGameShop();
			return;
		case "FINISH_PRODUCT":
			ClosePaidEndGameShop();
			return;
		case "FINISH_PRODUCT_FAIL":
			ShowMessage(TextDatas.POPUP_NOT_BUY, null);
			return;
		// the reward box (also at a run's result)
		case "OPENREWARDBOX":
		case "OPENREWARDBOX_SOCIAL":
			if (UISystemPopup.GetInstance() != null && PlayerInfo.GetInstance().rewardedItems != null && PlayerInfo.GetInstance().rewardedItems.Count > 0)
				UISystemPopup.GetInstance().rewardPanel.ShowResult();
			return;
		}

		if (!InMenu())
			return;
		UIManager ui = UIManager.GetInstance();
		UISystemPopup system = UISystemPopup.GetInstance();

		switch (cmd)
		{
		case "SPECIALPRODUCT":
			if (system != null)
				system.specialShop.Refresh();
			break;

		// characters
		case "BUYCHARCARD":
			if (system != null && server.getCharacters != null)
				system.charCardComplete(server.getCharacters);
			break;
		case "UNLOCK_CHAR_TICKET":
			if (server.getCharacters != null && server.getCharacters.Length > 0)
				ui.popupChangeChar.TicketSummonComplete(server.getCharacters[0]);
			break;
		case "LIST_TICKET_CHARACTER":
			ui.popupChangeChar.popupTicketCRT.View();
			break;
		case "COMPOSE_CHARACTER":
			if (server.getCharacters != null && server.getCharacters.Length > 0 && server.lastOptions != null)
				ui.popupChangeChar.composeComplete(server.getCharacters[0], server.lastOptions);
			break;
		case "ENCHANT_CHARACTER":
			ui.popupChangeChar.enchantComplete();
			break;
		case "SELL_CHARACTER":
			ui.popupChangeChar.sellComplete();
			break;
		case "EXTRACT_SKILL_CARD":
			ui.popupChangeChar.extractComplete();
			break;
		case "COMBINE_SKILL":
			ui.popupChangeChar.combineSkillComplete();
			break;
		case "ASSIGN_CHAR_SKILL":
			ui.popupChangeChar.assignComplete();
			break;
		case "LOCK_CHARACTER":
			ui.popupChangeChar.charInfo.CompleteLock();
			break;
		case "CHAR_BOOK":
			ui.popupChangeChar.OpenCharacterBook();
			break;
		case "EXTEND_CHAR":
		case "EXTEND_PET":
			if (system != null)
				system.popupSlotup.OnPressClose();
			P_CharInvenData inven = cmd == "EXTEND_CHAR" ? lormevex.GAME_DATA.charInvenData : lormevex.GAME_DATA.petInvenData;
			if (inven != null && inven.nextPrice < 0)
				ShowMessage(TextDatas.POPUP_EXTEND_MAX, null);
			break;

		// pets
		case "UNLOCK_PET":
		case "UNLOCK_PET_TICKET":
		case "PET_EVOLVE":
			if (server.lastUnlockedPetCodes != null && server.lastUnlockedPetCodes.Length > 0)
				PetDetail().OpenDetail(server.lastUnlockedPetCodes, true);
			ui.popupChangePet.RefreshMyPets();
			break;
		case "PETCATALOGUE":
			lormevex.GAME_DATA.petCatalogue = server.petCatalogue;
			ui.popupChangePet.showPetList();
			break;
		case "COMBINEPET":
			// The chosen materials are spent: the reply's pets no longer hold them, so the
			// choice is emptied and the lists are made again.
			ui.popupChangePet.selectPet.Clear();
			ui.popupChangePet.CombineReflash();
			ui.popupChangePet.isChangedMode = true;
			ui.popupChangePet.RefreshMyPets();
			if (!string.IsNullOrEmpty(pendingPetId))
				PetDetail().OpenDetail(new string[] { pendingPetId }, false);
			break;
		case "UNSEALPET":
			ui.popupChangePet.selectPet.Clear();
			ui.popupChangePet.CombineReflash();
			ui.popupChangePet.isChangedMode = true;
			ui.popupChangePet.RefreshMyPets();
			if (!string.IsNullOrEmpty(lormevex.GAME_DATA.unsealPetId))
				PetDetail().OpenDetail(new string[] { lormevex.GAME_DATA.unsealPetId }, true);
			break;
		case "ADDPERK":
		case "SELECTPETPERKCANDIDATE":
			PetDetail().popupSelectPerk.gameObject.SetActive(false);
			if (!string.IsNullOrEmpty(pendingPetId))
				PetDetail().OpenDetail(new string[] { pendingPetId }, false, true);
			break;
		case "GETPETPERKCANDIDATE":
			lormevex.GAME_DATA.candidatePerkCodeList = server.candidatePerkCodeList;
			PetDetail().showPerkSelect();
			break;
		case "EQUIP_PET":
		case "ADDPETSLOT":
			UIPetSelectPanelInMain petPanel = (UIPetSelectPanelInMain)UnityEngine.Object.FindObjectOfType(typeof(UIPetSelectPanelInMain));
			if (petPanel != null)
				petPanel.RefreshPetButtons();
			break;

		// rides
		case "UNLOCK_RIDE":
		case "BUYLEVELUP":
		case "BUYEVOLUTION":
		case "BUYSGRADERIDE":
		case "BUYBGRADERIDE":
		case "BUY_RIDE_EXPERIENCE":
			if (cmd == "BUYEVOLUTION")
				ui.popupEvolution.gameObject.SetActive(false);
			if (cmd == "BUY_RIDE_EXPERIENCE")
				ui.popupRideExperience.CloseEvent();
			if (ui.popupChangeVehicle.gameObject.activeSelf)
				ui.popupChangeVehicle.RefreshMyVehicle();
			// The menu guide's ride purchase (step 34) goes on to choosing the ride.
			if (cmd == "UNLOCK_RIDE")
				UISystemPopup.GetInstance().popupTutorialGuide.CheckStep(34, 0);
			break;
		case "CHECK_RIDE_EXPERIENCE":
			if (pendingRideCheck != null)
			{
				Action show = pendingRideCheck;
				pendingRideCheck = null;
				show();
			}
			break;

		// relics
		case "RUNESTONE_BUY":
		case "CPSHOP_BUY":
			OpenBoughtRelic();
			break;
		case "RUNESTONE_EQUIP":
		case "EQUIPACCESSORY":
		case "EQUIPMAGICWEAPON":
		case "EQUIP_ANCIENT":
		case "SELLACCESSORY":
		case "SELLMAGICWEAPON":
		case "SELL_ANCIENT":
		case "DECOMPOSEACCESSORY":
			if (ui.popupRelicBag.popupSellRelic.gameObject.activeSelf)
				ui.popupRelicBag.popupSellRelic.Reset();
			if (ui.popupRelicBag.gameObject.activeSelf)
				ui.popupRelicBag.Refresh();
			break;
		case "RUNESTONE_LEVEL":
			ui.popupRelicBag.StartRefreshFromEnchant();
			break;
		// The enchant page starts again on the same weapon: the review closes, the material is
		// cleared and the list no longer holds the one used.
		case "ENCHANTMAGICWEAPON":
			ui.popupRelicBag.OpenEnchantMagic(ui.popupRelicBag.popupMagicWeaponEnchant.orgMagic);
			break;
		case "ENCHANT_ANCIENT":
			ui.popupRelicBag.OpenEnchantAncient(ui.popupRelicBag.popupAncientEnchant.orgAncient);
			break;
		case "ADDBLESS":
		case "SELECTMAGICBLESSCANDIDATE":
			ui.popupRelicBag.popupRelicInfo.blessSelect.gameObject.SetActive(false);
			ui.popupRelicBag.popupRelicInfo.blessChange.gameObject.SetActive(false);
			ui.popupRelicBag.popupRelicInfo.Refresh();
			ui.popupRelicBag.popupRelicInfo.blessEffect.EffectPlay();
			break;
		case "GETMAGICBLESSCANDIDATE":
			lormevex.GAME_DATA.candidateBlessCodeList = server.candidateBlessCodeList;
			ui.popupRelicBag.popupRelicInfo.blessChange.gameObject.SetActive(false);
			ui.popupRelicBag.popupRelicInfo.blessSelect.Open();
			break;
		case "RUNESTONE_EXPLORE":
		case "RUNESTONE_EXPLORE_INSTANTCOMPLETE":
		case "RUNESTONE_UNLOCK":
			ui.popupFindRuneStone.RefreshAll();
			break;
		case "RUNESTONE_EXPLORE_FINISH":
			ui.popupFindRuneStone.RefreshAll();
			ui.popupFindRuneStone.popupResult.Open();
			break;

		// shop
		case "BUYITEM":
		case "BUYLUCKYPOTION":
			ui.uiShopPanel.RefreshMyItems();
			ui.uiShopPanel.refreshBoostItems();
			break;
		case "WRPOINTBOX_INFO":
			UIPopupCPMarket market = (UIPopupCPMarket)UnityEngine.Object.FindObjectOfType(typeof(UIPopupCPMarket));
			if (market != null)
				market.RefreshInfo(lormevex.GAME_DATA.cpMarket_title, lormevex.GAME_DATA.cpMarket_imgURL, lormevex.GAME_DATA.cpMarket_info, lormevex.GAME_DATA.cpMarket_myCP, lormevex.GAME_DATA.cpMarket_needCP);
			break;
		case "WRPOINTBOX_OPEN":
			UIPopupCPMarket openedMarket = (UIPopupCPMarket)UnityEngine.Object.FindObjectOfType(typeof(UIPopupCPMarket));
			if (openedMarket != null)
				openedMarket.OpenedBox(lormevex.GAME_DATA.cpMarket_openedIndex, lormevex.GAME_DATA.cpMarket_openedProductList, lormevex.GAME_DATA.cpMarket_myCP, lormevex.GAME_DATA.cpMarket_popups);
			break;

		// rewards and missions
		case "OPENREWARDBOX_MISSION":
			if (PlayerInfo.GetInstance().rewardedItems != null && PlayerInfo.GetInstance().rewardedItems.Count > 0)
				UISystemPopup.OpenPopupReward(UISystemPopup.REWARD_TYPE_MISSION, pendingMissionKey);
			ui.RefreshAllMissions();
			if (ui.ClansReady.gameObject.activeSelf)
				ui.ClansReady.readyMisson.Refresh();
			break;
		case "OPENREWARDBOX_ACHIEVEMENT":
			if (PlayerInfo.GetInstance().rewardedItems != null && PlayerInfo.GetInstance().rewardedItems.Count > 0)
				UISystemPopup.OpenPopupReward(UISystemPopup.REWARD_TYPE_ACHIEVEMENT, pendingAchievementKey);
			ui.RefreshAllAchievement();
			break;
		case "OPENMISSIONBOX":
			if (ui.popupMission.gameObject.activeSelf)
				ui.popupMission.Refresh(true);
			else
				ui.popupMission.Open();
			break;

		// friends and messages
		case "LIFEMSGLIST":
			ui.popupMessage.RefreshMassage(MessageList());
			break;
		case "ACCEPTLIFE":
			OnShoesReceived();
			break;
		case "SENDLIFE":
			if (!string.IsNullOrEmpty(pendingSendBackName))
			{
				ShowMessage(string.Format(TextDatas.POPUP_MESSAGE_RECEIVE_SEND_SUCCESS, pendingSendBackName), null);
				pendingSendBackName = string.Empty;
			}
			RefreshRankingIfAsked(true);
			break;
		case "SEND_SHOES_MULTI":
			if (ui.popupShoesSendMulti.gameObject.activeSelf)
				ui.popupShoesSendMulti.Close();
			RefreshRankingIfAsked(true);
			break;
		case "INVITEFRIEND":
			if (ui.popupInvite.gameObject.activeSelf)
				ui.popupInvite.refresh();
			RefreshRankingIfAsked(true);
			break;
		case "INVITEDLIST":
			ui.popupInvite.SetDrawList(true);
			break;
		case "INIT_INVITEDLIST":
			if (system != null)
				system.popupMultiInvite.Init();
			break;
		case "MULTI_INVITE":
		case "MULTI_WAKEUP":
			if (system != null)
				system.popupMultiInvite.Complete();
			RefreshRankingIfAsked(false);
			break;
		case "USERDETAILINFO":
			ui.previewPanel.RefreshDetailInfo();
			break;
		case "CHAMP_TOP100":
			ui.popupTop100.Open(UIPopupTop100.TYPE.CHAMP100);
			break;
		case "CLANS_TOP10":
			ui.popupTop100.Open(UIPopupTop100.TYPE.CLAN10);
			break;
		case "SAVEOPTIONS":
			if (lormevex.GAME_DATA.gameOptions != null && lormevex.GAME_DATA.gameOptions.ContainsKey("NICKNAME"))
				ui.SetNickName();
			if (ui.popupChampSetting.gameObject.activeSelf)
				ui.popupChampSetting.RefreshStatus();
			break;
		case "SET_SKIN":
			ui.RefreshRanking(false);
			break;
		case "REMOVEDATA":
			ShowMessage(TextDatas.DROPOUT_COMPLETE, OnRestartApplication);
			break;

		// adventure (stages)
		case "STAGEWEEKDATAS":
			switch (pendingStageWeekDir)
			{
			case UIAdventureListPanel.DIR.LIST:
				ui.GoAdventureList();
				break;
			case UIAdventureListPanel.DIR.READY_TO_LIST:
				ui.AdventureReadyPanel.GoAdventureList();
				break;
			default:
				if (ui.AdventureListPanel.gameObject.activeSelf)
					ui.AdventureListPanel.Refresh();
				break;
			}
			pendingStageWeekDir = UIAdventureListPanel.DIR.NONE;
			break;
		case "STAGEDAYDATAS":
			ui.GoAdventureReady();
			break;
		case "STAGEREWARD":
			ui.AdventureListPanel.Refresh();
			ui.AdventureListPanel.popupRewardAdventure.Open();
			break;
		case "OPENSTAGEBOX":
			ui.AdventureListPanel.Refresh();
			ui.AdventureListPanel.popupResult.Open();
			break;
		case "STAGESETTINGEQUIP":
		case "GETSTAGESETTINGALL":
			if (ui.popupAdventureSetting.gameObject.activeSelf)
				ui.popupAdventureSetting.Refresh();
			if (ui.AdventureReadyPanel.gameObject.activeSelf)
				ui.AdventureReadyPanel.Refresh();
			break;

		// clans
		case "CLANS_ENTER":
			if (lormevex.GAME_DATA.clansData != null && string.IsNullOrEmpty(lormevex.GAME_DATA.clansData.myTeamId))
				ui.popupClansSelect.Open();
			else
				ui.ShowClansReady();
			break;
		case "CLANS_CHOOSE":
			ShowMessage(string.Format(TextDatas.POPUP_CLANS_ENTER, ClanName()), null);
			ui.ShowClansReady();
			break;
		case "CLANS_SETOPT":
			if (ui.popupAdventureSetting.gameObject.activeSelf)
				ui.popupAdventureSetting.Refresh();
			ui.ClansReady.RefreshPlayBtnBg();
			break;
		}
	}

	/// <summary>The run's end-of-game offer was bought: its popup goes (and is not offered again today).</summary>
	private static void ClosePaidEndGameShop()
	{
		UIPopupEndGameShop endShop = (UIPopupEndGameShop)UnityEngine.Object.FindObjectOfType(typeof(UIPopupEndGameShop));
		if (endShop != null && endShop.gameObject.activeSelf)
			endShop.Close();
	}

	/// <summary>The summon/detail popup the player is in: the shop's while the shop shows, else the pet list's.</summary>
	private static UIPopupPetDetailSummon PetDetail()
	{
		UISystemPopup system = UISystemPopup.GetInstance();
		if (system != null && UISystemPopup.IsPopupShop())
			return system.petSummon;
		return UIManager.GetInstance().popupChangePet.popupDetail;
	}

	/// <summary>A relic bought in the shop: the shop's relic list for weapons, gear and accessories, the find result for rune stones.</summary>
	private static void OpenBoughtRelic()
	{
		string kind = (lormevex.GAME_DATA.relicBuyType ?? string.Empty).ToUpperInvariant();
		string id = lormevex.GAME_DATA.relicGetId ?? string.Empty;
		UISystemPopup system = UISystemPopup.GetInstance();
		switch (kind)
		{
		case "MAGIC":
		case "WP":
		case "WEAPON":
			system.popupRelicList.OpenMagic(id);
			break;
		case "ACC":
		case "AC":
		case "ACCESSORY":
			system.popupRelicList.OpenAcc(id);
			break;
		case "ANCIENT":
		case "AG":
			system.popupRelicList.OpenAncient(id);
			break;
		default:
			UIPopupFindRuneStone_Result result = ShopRuneStoneResult(system);
			result.ChangeTitle_buy();
			result.Open();
			break;
		}
	}

	private static UIPopupFindRuneStone_Result shopRuneStoneResult;

	/// <summary>The find result popup lies inside the explore screen, which is closed while the shop is
	/// open: the shop shows a copy of its own, made as UISystemPopup makes its relic info copy.</summary>
	private static UIPopupFindRuneStone_Result ShopRuneStoneResult(UISystemPopup system)
	{
		if (shopRuneStoneResult == null)
		{
			shopRuneStoneResult = (UnityEngine.Object.Instantiate(UIManager.GetInstance().popupFindRuneStone.popupResult.gameObject) as GameObject).GetComponent<UIPopupFindRuneStone_Result>();
			shopRuneStoneResult.transform.parent = system.shopPanel.transform;
			shopRuneStoneResult.transform.localScale = Vector3.one;
			shopRuneStoneResult.transform.localPosition = new Vector3(0f, 0f, -310f);
			shopRuneStoneResult.gameObject.SetActive(false);
		}
		return shopRuneStoneResult;
	}

	private static string ClanName()
	{
		P_TeamBattleData clans = lormevex.GAME_DATA.clansData;
		string[] names = TextDatas.GetInstance() != null ? TextDatas.GetInstance().CLANS_NAMES : null;
		int index;
		if (clans != null && names != null && int.TryParse(clans.myTeamId, out index) && index >= 0 && index < names.Length)
			return names[index];
		return clans != null ? clans.myTeamId : string.Empty;
	}

	/// <summary>The mailbox rows from GAME_DATA.messageList.</summary>
	private static List<MessageData> MessageList()
	{
		List<MessageData> list = new List<MessageData>();
		foreach (lormevex.MsgData msg in lormevex.GAME_DATA.messageList)
		{
			MessageData row = new MessageData();
			row.msgId = msg.orgMsg;
			row.type = msg.type;
			row.message = msg.textMsg;
			if (msg.userData != null)
			{
				row.userId = msg.userData.userID;
				row.name = msg.userData.nickname;
				row.face_url = msg.userData.image_url;
			}
			else
			{
				row.userId = msg.orgMsg.Split(':')[0];
				row.name = row.userId;
				row.face_url = string.Empty;
			}
			list.Add(row);
		}
		return list;
	}

	/// <summary>Shoes taken: the list follows, and a shoe goes back when the player asked for it.</summary>
	private void OnShoesReceived()
	{
		UIManager ui = UIManager.GetInstance();
		if (pendingSendBack && !string.IsNullOrEmpty(pendingSendBackUserId))
		{
			pendingSendBack = false;
			if (GetLeftTick(pendingSendBackUserId) > 0)
			{
				ShowMessage(string.Format(TextDatas.POPUP_MESSAGE_RECEIVE_SEND_FAIL, pendingSendBackName), null);
				pendingSendBackName = string.Empty;
			}
			else if (server != null)
			{
				server.sendLife(pendingSendBackUserId);
			}
		}
		if (ui.popupMessage.gameObject.activeSelf && server != null)
			server.getMessages();
	}

	private void RefreshRankingIfAsked(bool always)
	{
		if (isRefreshRankPanel || always)
		{
			isRefreshRankPanel = false;
			UIManager.GetInstance().RefreshRanking(false);
		}
	}

	/// <summary>The trial ride is set for the run, which starts as a weekly run.</summary>
	private void OnRideExperienceStarted()
	{
		RefreshFromServer();
		PlayerInfo pi = PlayerInfo.GetInstance();
		string code = string.IsNullOrEmpty(lormevex.GAME_DATA.rideExperienceCode) ? pendingRideExperienceCode : lormevex.GAME_DATA.rideExperienceCode;
		if (pi == null || string.IsNullOrEmpty(code))
			return;
		pi.playVehicleExperienceCode = code;
		pi.SelectNormalMap();
		if (Main.GetInstance() != null)
			Main.GetInstance().m_runType = Main.RUNTYPE.NORMAL;
		if (UIManager.GetInstance() != null)
		{
			UIManager.GetInstance().CloseAllPopups();
			UIManager.GetInstance().UIAnimationGoToChampionReady();
		}
		if (SceneManager.GetInstance() != null)
			SceneManager.GetInstance().GoGameWithLoading();
	}

	/// <summary>
	/// A failed request: the player is told; the start flow is tried again, a failed finish is sent
	/// again, and a fault of level 1 or more (or of the sign-in) takes the game back to its start.
	/// </summary>
	private void OnServerReqError(string cmd, string msg, int errCode, int errLevel)
	{
		HideProgress();
		if (string.IsNullOrEmpty(msg) && lormevex.ErrorMsgString.msgDic.ContainsKey(errCode))
			msg = lormevex.ErrorMsgString.msgDic[errCode].msg;

		switch (cmd)
		{
		case "kakao_loginCekck":
			// no stored sign-in: the title offers the buttons
			ShowLoginButtons(true);
			return;
		case "SERVER CHECK":
		case "SERVER START":
			ShowMessage(msg, ServerCheck);
			return;
		case "PAYMENT":
			ShowMessage(msg == "paymentFail" ? TextDatas.PURCHASE_FAIL : msg, null);
			return;
		case "START":
		case "PLAYSTAGE":
		case "CLANS_START":
		case "START_RIDE_EXPERIENCE":
			gameStartLimitTime = Time.time;
			if (LoadingCameraManager.GetInstance() != null)
				LoadingCameraManager.GetInstance().EndLoadingScreen();
			break;
		case "FINISH":
		case "FINISHSTAGE":
		case "CLANS_FINISH":
		case "FINISH_PIDE_EXPERIENCE":
			if (pendingFinish != null && errLevel == 0 && finishResendCount < finishResendMax
				&& (errCode == LormevexServerConnecter.ERR_REQUEST_FAILED || errCode == LormevexServerConnecter.ERR_TIMEOUT))
			{
				ShowMessage(TextDatas.POPUP_FINISH_SEND_ERROR_AND_RESEND, ResendFinish);
				return;
			}
			pendingFinish = null;
			if (errLevel == 0)
			{
				ShowMessage(msg, GoMenuAfterFailedFinish);
				return;
			}
			break;
		case "LIFETICK":
			Invoke("UnlockShoesCheck", 10f);
			return;
		}

		if (errLevel >= 1 || cmd == "AUTH" || cmd == "INIT" || cmd == "MYINFO" || cmd == "FRIENDLIST")
			ShowMessage(msg, OnRestartApplication);
		else
			ShowMessage(msg, null);
	}

	private void GoMenuAfterFailedFinish()
	{
		if (SceneManager.GetInstance() != null)
			SceneManager.GetInstance().GoMenuWithLoading();
	}
	#endregion
}
