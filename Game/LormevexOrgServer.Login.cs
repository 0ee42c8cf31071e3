/*
 * Client side of a game-server protocol: stage rewards and stage boxes, per-day stage settings, a
 * chained social login, ride trials, blessing, enchanting, selling and equipping weapons, shop
 * purchases, push settings and skill cards. Each sendX method fills a ToS_ object with its own
 * type name as cmd, plus userId and accessToken, and hands it to connecter.request with a matching
 * Complete callback. Each callback casts the reply to its ToC_ type, calls checkChangedData,
 * writes the fields it owns into GAME_DATA, and ends with serverComplete. The login part steps
 * through PandoraManager requests in a fixed order, using lastReq to drop replies that arrive out
 * of sequence.
 */
using UnityEngine;
using System.Collections.Generic;
using lormevex;
using System;
using JsonFx.Json;
using System.Text;
using System.Security;
using System.Security.Cryptography;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Utilities.Encoders;

public partial class LormevexOrgServer : MonoBehaviour {
	#region GeneralFuction
	#region WORLD
	/// <summary>
	/// Rebuilds GAME_DATA.stageRewardResult from scratch, so a key missing from the reply leaves
	/// that field at the default of a new StageRewardResult. Week data is parsed before the
	/// rewards.
	/// </summary>
	public void sendStageRewardComplete(string cmd, object data) {
		ToC_STAGE_REWARD dObj = (ToC_STAGE_REWARD)data;
		checkChangedData(cmd, dObj);

		parseStageWeekDatas(dObj.stageWeekDatas);

		GAME_DATA.stageRewardResult = new StageRewardResult();
		if(dObj.stageRewardResult != null && dObj.stageRewardResult.Count > 0) {
			if(dObj.stageRewardResult.ContainsKey("SCORE")) {
				// Score is parsed as long, while tier, rank and box count are parsed as int; a
				// value that is not a number makes Parse throw.
				GAME_DATA.stageRewardResult.score = long.Parse(dObj.stageRewardResult["SCORE"]);
			}
			if(dObj.stageRewardResult.ContainsKey("TIER")) {
				GAME_DATA.stageRewardResult.tier = int.Parse(dObj.stageRewardResult["TIER"]);
			}
			if(dObj.stageRewardResult.ContainsKey("RANK")) {
				GAME_DATA.stageRewardResult.rank = int.Parse(dObj.stageRewardResult["RANK"]);
			}
			if(dObj.stageRewardResult.ContainsKey("RWD_BOX_COUNT")) {
				GAME_DATA.stageRewardResult.boxCount = int.Parse(dObj.stageRewardResult["RWD_BOX_COUNT"]);
			}
			// The reward list is parsed only when both the list and the box type are present.
			// Otherwise adventureResult keeps its earlier contents, because this method does not
			// clear it.
			if(dObj.stageRewardResult.ContainsKey("RWD_DATALIST") && dObj.stageRewardResult.ContainsKey("RWD_BOX_TYPE")) {
				GAME_DATA.stageRewardResult.boxType = dObj.stageRewardResult["RWD_BOX_TYPE"];
				parseReward(GAME_DATA.stageRewardResult.boxType , dObj.stageRewardResult["RWD_DATALIST"]);
			}
		}

		serverComplete(cmd);
	}

	public void sendOpenStageBox(string boxType, int useStagePoint) {
		string cmd = "OPENSTAGEBOX";

		ToS_OPEN_STAGEBOX req = new ToS_OPEN_STAGEBOX();
		req.cmd = req.GetType().Name;
		req.userId = userID;
		req.accessToken = accesstoken;
		req.boxType = boxType;
		req.useStagePoint = useStagePoint;
		// The reply is handled by sendOpenStageBoxComplete.
		connecter.request(cmd, gameServerURL, req, sendOpenStageBoxComplete);
	}

	public void sendOpenStageBoxComplete(string cmd, object data) {
		ToC_OPEN_STAGEBOX dObj = (ToC_OPEN_STAGEBOX)data;
		checkChangedData(cmd, dObj);

		// Clearing first means that a reward string which is rejected below leaves an empty result
		// list rather than a stale one.
		GAME_DATA.adventureResult.Clear();
		// Replies are skipped when the string is null, empty, has no ':' at all, or is just ":".
		// For example, "G:100" passes.
		if(dObj.rewardData == null || dObj.rewardData == string.Empty || dObj.rewardData.Split(':').Length < 2 || dObj.rewardData == ":") {
			serverComplete(cmd);
			return;
		}
		parseReward(dObj.boxType, dObj.rewardData);

		serverComplete(cmd);
	}

	/// <summary>
	/// Splits rewardData on check ('|' by default) and then each entry on ':'. For example,
	/// "G:100|R:5" with box "B" gives two entries: {B, G, 100} and {B, R, 5}. Only the first two
	/// colon fields are read, so "A:1:2" gives type A and value 1.
	/// </summary>
	private void parseReward(string boxType, string rewardData, char check = '|') {
		// An empty string returns before the clear, so the list keeps whatever it held before.
		if(rewardData == string.Empty) return;
		string[] rewardStringList = rewardData.Split(check);
		GAME_DATA.adventureResult.Clear();
		for(int i=0 ; i<rewardStringList.Length; i++)
		{
			GAME_DATA.adventureResult.Add(new P_RewardType());
			GAME_DATA.adventureResult[i].box = boxType;
			GAME_DATA.adventureResult[i].type = rewardStringList[i].Split(':')[0];
			GAME_DATA.adventureResult[i].val = rewardStringList[i].Split(':')[1];
		}
	}

	public void sendStageSettingEquip(bool isEquip, string dow, string parts, string partsCode) {
		string cmd = "STAGESETTINGEQUIP";

		ToS_STAGE_SET_OPTS req = new ToS_STAGE_SET_OPTS();
		req.cmd = req.GetType().Name;
		req.userId = userID;
		req.accessToken = accesstoken;
		// 1 asks to equip and 2 asks to unequip.
		req.reqEquip = isEquip ? 1 : 2;
		req.dowKey = dow;
		// Sent as "parts:partsCode". For example, "WP" and "W01" become "WP:W01".
		req.partsInfo = string.Format("{0}:{1}", parts, partsCode);
		connecter.request(cmd, gameServerURL, req, sendStageSettingEquipComplete);
	}

	public void sendStageSettingEquipComplete(string cmd, object data) {
		ToC_STAGE_SET_OPTS dObj = (ToC_STAGE_SET_OPTS)data;
		checkChangedData(cmd, dObj);

		// The equip reply carries the same day key, option string and need flag as the day query,
		// so both replies share one parser.
		parseStageSettingDow(dObj.dowKey, dObj.stageOpts, dObj.needSetting);

		serverComplete(cmd);
	}

	/// <summary>
	/// Accepts only the eight listed option codes, with exact, case-sensitive matching.
	/// parseStageSettingDow uses it to drop any other code.
	/// </summary>
	bool CheckSetCode(string code)
	{
		if(code != "C" && code != "R" 
			&& code != "P" && code != "P2" 
			&& code != "RS" && code != "AC" 
			&& code != "WP" && code != "AG")
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Replaces the whole settings map stored for dowKey. For example, stageOpts "C:12,X:3,WP:7"
	/// with needSetting 1 stores {NEED:"1", C:"12", WP:"7"}, and X is dropped by CheckSetCode. A
	/// null or empty key or option string returns without touching stored data.
	/// </summary>
	void parseStageSettingDow(string dowKey, string stageOpts, int needSetting) {
		if(string.IsNullOrEmpty(dowKey) || string.IsNullOrEmpty(stageOpts)) return;
		if(GAME_DATA.stageSettingDatas == null) GAME_DATA.stageSettingDatas = new Dictionary<string,  Dictionary<string, string>>();
		
		// A new map is built on every call, so codes that are absent from this reply do not
		// survive from an earlier one.
		Dictionary<string, string> dowSets = new Dictionary<string, string>();
		dowSets.Clear();
		// needSetting is stored as a string under "NEED", next to the option codes.
		dowSets["NEED"] = "" + needSetting;
		string[] datas = stageOpts.Split(',');
		for(int i=0;i<datas.Length;i++) {
			string[] set = datas[i].Split(':');
			if(!CheckSetCode(set[0])) continue;
			dowSets[ set[0] ] = set[1];
		}
		GAME_DATA.stageSettingDatas[ dowKey ] = dowSets;
	}

	/// <summary>
	/// Asks for one day's settings. The reply goes through the same parser as the equip reply.
	/// </summary>
	public void sendGetStageSettingDow(string dow)
	{
		string cmd = "STAGESETTINGEQUIP";

		ToS_STAGE_DAY_OPTS req = new ToS_STAGE_DAY_OPTS();
		req.cmd = req.GetType().Name;
		req.userId = userID;
		req.accessToken = accesstoken;
		req.dowKey = dow;
		connecter.request(cmd, gameServerURL, req, sendGetStageSettingDowComplete);
	}

	public void sendGetStageSettingDowComplete(string cmd, object data) {
		ToC_STAGE_DAY_OPTS dObj = (ToC_STAGE_DAY_OPTS)data;
		checkChangedData(cmd, dObj);

		parseStageSettingDow(dObj.dowKey, dObj.stageOpts, dObj.needSetting);

		serverComplete(cmd);
	}


	public void sendGetStageSettingAll() {
		string cmd = "GETSTAGESETTINGALL";

		ToS_STAGE_WEEK_OPTS req = new ToS_STAGE_WEEK_OPTS();
		req.cmd = req.GetType().Name;
		req.userId = userID;
		req.accessToken = accesstoken;
		connecter.request(cmd, gameServerURL, req, sendGetStageSettingAllComplete);
	}

	/// <summary>
	/// Only checkChangedData and serverComplete run here; this callback stores no week-wide
	/// settings itself.
	/// </summary>
	public void sendGetStageSettingAllComplete(string cmd, object data) {
		ToC_STAGE_WEEK_OPTS dObj = (ToC_STAGE_WEEK_OPTS)data;
		checkChangedData(cmd, dObj);
		serverComplete(cmd);
	}
	#endregion

	/// <summary>
	/// Returns the list that PandoraManager produces, with no filtering.
	/// </summary>
	public List<string> getPuchasedList()
	{
		return PandoraManager.instance.getPurchasedTransaction();
	}

	public void purchaseCheck(string transactionData)
	{
	}
	#region KakaoLogin
	

	/// <summary>
	/// Clears the auto-login flag; while that flag stays set, AutoLogin refuses to start.
	/// </summary>
	public void InitLogin()
	{
		isAutologining = false;
	}

	/// <summary>
	/// Starts the login chain from a login check. A second call while one is running is logged and
	/// ignored.
	/// </summary>
	public void AutoLogin() {
		if(isAutologining) {
			lormevex.GUIDebug.Log("----Already AutoLogin.. please wait---");
			return;
		}
		lormevex.GUIDebug.Log("LormevexServer==== AutoLogin");
		isAutologining = true;
		// Each handler is removed before it is added, so repeated calls keep exactly one
		// subscription; removing a handler that is not attached does nothing.
		onServerReqError -= serverAutoErr;
		onServerReqError += serverAutoErr;
		PandoraManager.instance.onKakaoReqComplete -= onKakaoComplete;
		PandoraManager.instance.onKakaoReqComplete += onKakaoComplete;
		PandoraManager.instance.onKakaoReqError -= onKakaoErr;
		PandoraManager.instance.onKakaoReqError += onKakaoErr;

		if(onServerState != null)onServerState(ServerStateMsg.KAKAO_LOGIN_CHECK);
		// The result arrives through onKakaoComplete as LOGINCHECK, or through onKakaoErr.
		PandoraManager.instance.checkKakaoLogined();
	}

	/// <summary>
	/// Manual login hooks up the same handlers as AutoLogin but does not set isAutologining, so
	/// finishAutoLogin returns early on this path and does not assign onPurchaseAuth. Only this
	/// path increments loginCount.
	/// </summary>
	public void kakaoLogin() {
		if(onServerState != null)onServerState(ServerStateMsg.KAKAO_LOGIN);
		onServerReqError -= serverAutoErr;
		onServerReqError += serverAutoErr;
		PandoraManager.instance.onKakaoReqComplete -= onKakaoComplete;
		PandoraManager.instance.onKakaoReqComplete += onKakaoComplete;
		PandoraManager.instance.onKakaoReqError -= onKakaoErr;
		PandoraManager.instance.onKakaoReqError += onKakaoErr;
		loginCount++;

		PandoraManager.instance.kakaoLogin();
	}

	/// <summary>
	/// Resets the auto-login state and the login counter. onKakaologoutComplete then removes itself
	/// once LOGOUT completes.
	/// </summary>
	public void kakaoLogout() {
		isAutologining = false;
		loginCount = 0;
		PandoraManager.instance.onKakaoReqComplete -= onKakaologoutComplete;
		PandoraManager.instance.onKakaoReqComplete += onKakaologoutComplete;
		PandoraManager.instance.kakaoLogout();
	}

	/// <summary>
	/// Undoes the subscriptions made for auto-login and installs the purchase-auth handler. The
	/// flag check makes repeated calls harmless, so only the first call per run does anything.
	/// </summary>
	void finishAutoLogin() {
		if(!isAutologining) return;
		lormevex.GUIDebug.Log("LormevexServer==== FinishAutoLogin");
		isAutologining = false;
		onServerReqComplete -= serverAutoInit;
		onServerReqError -= serverAutoErr;
		PandoraManager.instance.onKakaoReqComplete -= onKakaoComplete;
		PandoraManager.instance.onKakaoReqError -= onKakaoErr;
		PandoraManager.instance.onPurchaseAuth = onPurchaseAuth;
	}

	/// <summary>
	/// After AUTH succeeds it sends INIT; after INIT succeeds it ends auto-login and sets
	/// isReceivePurchase.
	/// </summary>
	void serverAutoInit(string cmd)
	{
		if(cmd == "AUTH") {
			sendInit();
		} else if(cmd == "INIT") {
			if(isAutologining) {
				finishAutoLogin();
			}
			isReceivePurchase = true;
		}
	}

	/// <summary>
	/// A failed AUTH or INIT ends auto-login, so that a later AutoLogin call is not blocked by the
	/// flag.
	/// </summary>
	void serverAutoErr(string cmd, string msg, int errCode, int errLv)
	{
		if(cmd == "AUTH") {
			if(isAutologining) {
				finishAutoLogin();
			}
		} else if(cmd == "INIT") {
			if(isAutologining) {
				finishAutoLogin();
			}
		}
	}

	/// <summary>
	/// Ignores any other request kinds, and stays subscribed until a LOGOUT completion arrives.
	/// </summary>
	void onKakaologoutComplete(PandoraManager.KakaoRequest req)
	{
		
		if(req == PandoraManager.KakaoRequest.LOGOUT) {
			if(onServerReqComplete != null)onServerReqComplete("kakao_logout");
			if(onServerState != null)onServerState(ServerStateMsg.KAKAO_LOGOUT);
			PandoraManager.instance.onKakaoReqComplete -= onKakaologoutComplete;

		}
	}

	/// <summary>
	/// While isCheckKakaoTimeout is set and a reply for the pending MYINFO or FRIENDLIST request is
	/// cached in PlayerPrefs, it counts frame time. After kakaoTimeOutDelay seconds it feeds the
	/// cached string back into PandoraManager, then resets the counter, so it repeats every delay
	/// period until the flag is cleared.
	/// </summary>
	void Update()
	{
		
		if(isCheckKakaoTimeout) {
			if(lastReq == PandoraManager.KakaoRequest.MYINFO && PlayerPrefs.HasKey("kakaoMyinfo")) {
				checkKakaoTimeOutCount += Time.deltaTime;
				if(checkKakaoTimeOutCount > kakaoTimeOutDelay) {
					checkKakaoTimeOutCount = 0.0f;
					lormevex.GUIDebug.Log("onLocalData   kakaoMyinfo");
					PandoraManager.instance.myKakaoInfo(PlayerPrefs.GetString("kakaoMyinfo"));
				}
			} else if(lastReq == PandoraManager.KakaoRequest.FRIENDLIST && PlayerPrefs.HasKey("kakaoFreinds")) {
				checkKakaoTimeOutCount += Time.deltaTime;
				if(checkKakaoTimeOutCount > kakaoTimeOutDelay) {
					checkKakaoTimeOutCount = 0.0f;
					lormevex.GUIDebug.Log("onLocalData   kakaoFreinds");
					PandoraManager.instance.kakaoFreindsComplete(PlayerPrefs.GetString("kakaoFreinds"));
				}
			}
		}
	}

	/// <summary>
	/// Advances the login chain one step per completion: login, then my info, then friend list,
	/// then agreement view, then game-server auth. Each step sets lastReq before it makes the next
	/// request, and the later cases return early when lastReq does not match.
	/// </summary>
	void onKakaoComplete(PandoraManager.KakaoRequest req)
	{
		switch(req)
		{
		case PandoraManager.KakaoRequest.LOGINCHECK:
		case PandoraManager.KakaoRequest.LOGIN:
			// LOGINCHECK and LOGIN share this branch, so auto-login and manual login join the same
			// chain from here on.
			Resources.UnloadUnusedAssets();
			lormevex.GUIDebug.Log("LormevexServer==== getKakaoMyInfo");
			if(onServerReqComplete != null)onServerReqComplete("kakao_login");
			if(onServerState != null)onServerState(ServerStateMsg.KAKAO_GET_MYINFO);
			PandoraManager.instance.kakaoGetExecuteStr();
			// Each step turns off the cached-data replay in Update and zeroes its counter and
			// reqKakaoInfoCount.
			isCheckKakaoTimeout = false;
			checkKakaoTimeOutCount = 0.0f;
			reqKakaoInfoCount = 0;
			lastReq = PandoraManager.KakaoRequest.MYINFO;
			PandoraManager.instance.getKakaoMyInfo();

			break;
		case PandoraManager.KakaoRequest.MYINFO:
			if(lastReq != PandoraManager.KakaoRequest.MYINFO)
				return;
			lormevex.GUIDebug.Log("LormevexServer==== getKakaoFreids");
			if(onServerState != null)onServerState(ServerStateMsg.KAKAO_GET_FREINDS_LIST);
			isCheckKakaoTimeout = false;
			checkKakaoTimeOutCount = 0.0f;
			reqKakaoInfoCount = 0;
			lastReq = PandoraManager.KakaoRequest.FRIENDLIST;
			PandoraManager.instance.getKakaoFriends();
			break;
		case PandoraManager.KakaoRequest.FRIENDLIST:
			lormevex.GUIDebug.Log("LormevexServer==== getFreids");
			if(lastReq != PandoraManager.KakaoRequest.FRIENDLIST)
				return;

			
			// Rebuilt from PandoraManager.friendDic, with both nickname fields passed through
			// ConvertAosName.
			GAME_DATA.friendDic.Clear();
			foreach(KeyValuePair<string, KakaoUser> user in PandoraManager.instance.friendDic) {
				KakaoUser kUser = user.Value;
				GameUser gUser = new GameUser();
				gUser.f_Nick = ConvertAosName(kUser.f_Nick);
				gUser.image_url = kUser.image_url;
				gUser.nickname = ConvertAosName(kUser.nickname);
				gUser.userID = kUser.userID;
				// A userID that appears twice overwrites the earlier entry instead of throwing,
				// which Dictionary.Add would do.
				if(GAME_DATA.friendDic.ContainsKey(gUser.userID)) {
					GAME_DATA.friendDic[gUser.userID] = gUser;
				} else {
					GAME_DATA.friendDic.Add(gUser.userID, gUser);
				}
			}
			lormevex.GUIDebug.Log("FRIENDS NUM : "+GAME_DATA.friendDic.Count);
			lormevex.GUIDebug.Log("APP FRIENDS NUM : "+PandoraManager.instance.appFriendDic.Count);
			lastReq = PandoraManager.KakaoRequest.KAKAOAGREEMENT;
			PandoraManager.instance.kakaoShowAgreementView();
			isCheckKakaoTimeout = false;
			break;
		case PandoraManager.KakaoRequest.KAKAOAGREEMENT:
			if(lastReq != PandoraManager.KakaoRequest.KAKAOAGREEMENT)
				return;
			// The keys of appFriendDic are copied into an array of exactly its size and sent with
			// the auth request.
			string[] data = new string[PandoraManager.instance.appFriendDic.Count];
			PandoraManager.instance.appFriendDic.Keys.CopyTo(data, 0); 
			// Auto-login handlers are removed before getAuth, so the replies to AUTH and INIT are
			// not seen by serverAutoErr from this point.
			finishAutoLogin();
			if(onServerState != null)onServerState(ServerStateMsg.GAME_SEVER_AUTH);
			getAuth(PandoraManager.instance.localUser.userID, PandoraManager.instance.kakaoToken, data);
			isCheckKakaoTimeout = false;
			break;
		}
	}

	/// <summary>
	/// A failed login check is reported as a logout plus an error event. A failed MYINFO or
	/// FRIENDLIST request ends auto-login and raises ServerError with 10005. Other request kinds
	/// are ignored.
	/// </summary>
	void onKakaoErr(PandoraManager.KakaoRequest req, string msg)
	{
		switch(req)
		{
		case PandoraManager.KakaoRequest.LOGINCHECK:
			if(onServerState != null)onServerState(ServerStateMsg.KAKAO_LOGOUT);
			if(onServerReqError != null)onServerReqError("kakao_loginCekck", "false" , 0 , 0);
			break;
		case PandoraManager.KakaoRequest.FRIENDLIST:
			if(isAutologining) {
				finishAutoLogin();
			}
			ServerError(req.ToString(), 10005);
			break;
		case PandoraManager.KakaoRequest.MYINFO:
			if(isAutologining) {
				finishAutoLogin();
			}
			ServerError(req.ToString(), 10005);
			break;
		default:

			break;
		}
	}

	void onKakaoSendComplete(PandoraManager.KakaoRequest req)
	{
	}

	void onKakaoSendEff(PandoraManager.KakaoRequest req, string msg)
	{
	}
	#endregion

	#region RideTry

	public void SendStartRideExperience(string rideCode)
	{
		
		string cmd = "START_RIDE_EXPERIENCE";
		ToS_START_RIDE_EXPERIENCE req = new ToS_START_RIDE_EXPERIENCE();
		req.cmd = req.GetType().Name;
		req.userId = userID;
		req.accessToken = accesstoken;

		req.rideCode = rideCode;

		
		connecter.request(cmd, gameServerURL, req, sendStartRideExperienceComplete);
		
		
	}
	/// <summary>
	/// Stores the remaining trial count and the ride code from the reply, then runs the common
	/// steps.
	/// </summary>
	public void sendStartRideExperienceComplete(string cmd, object data) {
		ToC_START_RIDE_EXPERIENCE dObj = (ToC_START_RIDE_EXPERIENCE)data;

		GAME_DATA.rideExperience = dObj.rideCount;
		GAME_DATA.rideExperienceCode = dObj.rideCode;

		checkChangedData(cmd, dObj);
		serverComplete(cmd);
	}

	/// <summary>
	/// The cmd string is spelled "FINISH_PIDE_EXPERIENCE"; it is only the key passed to
	/// connecter.request, while the request body's cmd is the type name.
	/// </summary>
	public void SendFinishRideExperience(string rideCode)
	{
		string cmd = "FINISH_PIDE_EXPERIENCE";
		ToS_FINISH_RIDE_EXPERIENCE req = new ToS_FINISH_RIDE_EXPERIENCE();
		req.cmd = req.GetType().Name;
		req.userId = userID;
		req.accessToken = accesstoken;

		req.rideCode = rideCode;

		
		connecter.request(cmd, gameServerURL, req, sendFinishRideExperienceComplete);

	}

	public void sendFinishRideExperienceComplete(string cmd, object data) {
		ToC_FINISH_RIDE_EXPERIENCE dObj = (ToC_FINISH_RIDE_EXPERIENCE)data;

		GAME_DATA.rideExperience = dObj.rideCount;
		GAME_DATA.rideExperienceCode = dObj.rideCode;

		checkChangedData(cmd, dObj);
		serverComplete(cmd);
	}

	public void SendBuyRideExperience(string rideCode, string type, int price)
	{
		string cmd = "BUY_RIDE_EXPERIENCE";
		ToS_RIDEUNLOCK_AFTER_EXPR req = new ToS_RIDEUNLOCK_AFTER_EXPR();
		req.cmd = req.GetType().Name;
		req.userId = userID;
		req.accessToken = accesstoken;

		req.rideCode = rideCode;
		req.type = type;
		req.price = price;

		
		connecter.request(cmd, gameServerURL, req, sendBuyRideExperienceComplete);

	}

	/// <summary>
	/// Only the ride code is updated here; the trial count is left as it was.
	/// </summary>
	public void sendBuyRideExperienceComplete(string cmd, object data) {
		ToC_RIDEUNLOCK_AFTER_EXPR dObj = (ToC_RIDEUNLOCK_AFTER_EXPR)data;

		GAME_DATA.rideExperienceCode = dObj.rideCode;

		checkChangedData(cmd, dObj);
		serverComplete(cmd);
	}

	#endregion
	#region Bless
	public void sendAddBless(string magicID, int ordinal, COMM.BLESSTYPE itemType)
	{
		string cmd = "ADDBLESS";

		ToS_ADDWEAPONBLESS req = new ToS_ADDWEAPONBLESS();
		req.cmd = req.GetType().Name;
		req.userId = userID;
		req.accessToken = accesstoken;
		req.targetId = magicID;
		req.ordinal = ordinal;
		req.itemType = itemType.ToString();
		connecter.request(cmd, gameServerURL, req, sendAddBlessComplete);
	}
	/// <summary>
	/// Enum.Parse needs the returned itemType to match a BLESSTYPE name exactly, with case
	/// sensitivity; otherwise it throws before checkChangedData runs.
	/// </summary>
	void sendAddBlessComplete(string cmd, object data){
		ToC_ADDWEAPONBLESS dObj = (ToC_ADDWEAPONBLESS)data;
		GAME_DATA.blessType = (COMM.BLESSTYPE)Enum.Parse(typeof(COMM.BLESSTYPE), dObj.itemType);
		checkChangedData(cmd, dObj);
		serverComplete(cmd);
	}
	public void sendGetBlessCandidate(string magicID, int ordinal, int redo, int price, bool isChangeByRuby, COMM.BLESSTYPE itemType)
	{
		string cmd = "GETMAGICBLESSCANDIDATE";

		ToS_GETWEAPONBLESSCANDIDATE req = new ToS_GETWEAPONBLESSCANDIDATE();
		req.cmd = req.GetType().Name;
		req.userId = userID;
		req.accessToken = accesstoken;
		req.targetId = magicID;
		req.ordinal = ordinal;
		req.redo = redo;
		req.price = price;
		// Sends "G" when paying with ruby and "P" otherwise.
		req.priceType = isChangeByRuby ? "G" : "P";
		req.itemType = itemType.ToString();
		connecter.request(cmd, gameServerURL, req, sendGetBlessCandidateComplete);
	}
	void sendGetBlessCandidateComplete(string cmd, object data){
		ToC_GETWEAPONBLESSCANDIDATE dObj = (ToC_GETWEAPONBLESSCANDIDATE)data;
		GAME_DATA.blessType = (COMM.BLESSTYPE)Enum.Parse(typeof(COMM.BLESSTYPE), dObj.itemType);
		checkChangedData(cmd, dObj);
		// The candidate codes are stored for the later selection call, which sends back an index
		// into this list.
		candidateBlessCodeList = dObj.candidateBlessCodeList;
		serverComplete(cmd);
	}
	public void sendSelectedBlessCandidate(string magicID, int ordinal, int selectedIndex, COMM.BLESSTYPE itemType)
	{
		string cmd = "SELECTMAGICBLESSCANDIDATE";

		ToS_SELECTWEAPONBLESSCANDIDATE req = new ToS_SELECTWEAPONBLESSCANDIDATE();
		req.cmd = req.GetType().Name;
		req.userId = userID;
		req.accessToken = accesstoken;
		req.targetId = magicID;
		req.ordinal = ordinal;
		req.selectedIndex = selectedIndex;
		req.itemType = itemType.ToString();
		connecter.request(cmd, gameServerURL, req, sendSelectedBlessCandidateComplete);
	}
	void sendSelectedBlessCandidateComplete(string cmd, object data){
		ToC_SELECTWEAPONBLESSCANDIDATE dObj = (ToC_SELECTWEAPONBLESSCANDIDATE)data;
		GAME_DATA.blessType = (COMM.BLESSTYPE)Enum.Parse(typeof(COMM.BLESSTYPE), dObj.itemType);
		checkChangedData(cmd, dObj);
		serverComplete(cmd);
	}
	#endregion
	#region ENCHANT
	public void sendMagicWeaponEnchant(string orgID, string addID)
	{
		string cmd = "ENCHANTMAGICWEAPON";

		ToS_ENCHANTWEAPON req = new ToS_ENCHANTWEAPON();
		req.cmd = req.GetType().Name;
		req.userId = userID;
		req.accessToken = accesstoken;
		req.targetWeaponId = orgID;
		req.materialWeaponId = addID;
		connecter.request(cmd, gameServerURL, req, sendMagicWeaponEnchantComplete);
	}
	void sendMagicWeaponEnchantComplete(string cmd, object data){
		ToC_ENCHANTWEAPON dObj = (ToC_ENCHANTWEAPON)data;
		checkChangedData(cmd, dObj);
		serverComplete(cmd);
	}
	#endregion
	#region SELL_WEAPON
	public void sendMagicWeaponSell(string magicID)
	{
		string cmd = "SELLMAGICWEAPON";

		ToS_SELL_WEAPON req = new ToS_SELL_WEAPON();
		req.cmd = req.GetType().Name;
		req.userId = userID;
		req.accessToken = accesstoken;
		req.targetWeaponIds = magicID;
		connecter.request(cmd, gameServerURL, req, sendMagicWeaponSellComplete);
	}
	void sendMagicWeaponSellComplete(string cmd, object data){
		ToC_SELL_WEAPON dObj = (ToC_SELL_WEAPON)data;
		// When the reply has no weapon data, the local weapon map is reset to empty before
		// checkChangedData runs.
		if(dObj.C_WeaponDatas == null) GAME_DATA.magicDatas = new Dictionary<string, P_WeaponData>();
		checkChangedData(cmd, dObj);
		serverComplete(cmd);
	}
	#endregion
	#region EQUIP_WEAPON
	public void sendMagicWeaponEquip(string magicID, string characterType)
	{
		string cmd = "EQUIPMAGICWEAPON";

		ToS_EQUIPWEAPON req = new ToS_EQUIPWEAPON();
		req.cmd = req.GetType().Name;
		req.userId = userID;
		req.accessToken = accesstoken;
		req.weaponId = magicID;
		req.characterType = characterType;
		connecter.request(cmd, gameServerURL, req, sendMagicWeaponEquipComplete);
	}
	void sendMagicWeaponEquipComplete(string cmd, object data){
		ToC_EQUIPWEAPON dObj = (ToC_EQUIPWEAPON)data;
		checkChangedData(cmd, dObj);
		serverComplete(cmd);
	}
	#endregion
	#region SPECIAL_TAB

	public void sendBuySpecialProduct(string productId)
	{
		string cmd = "SPECIALPRODUCT";

		ToS_BUY_SPECIALTAB_PRODUCT req = new ToS_BUY_SPECIALTAB_PRODUCT();
		req.cmd = req.GetType().Name;
		req.userId = userID;
		req.accessToken = accesstoken;
		req.productId = productId;
		connecter.request(cmd, gameServerURL, req, sendBuySpecialProductComplete);
	}

	public void sendBuySpecialProductComplete(string cmd, object data) {
		ToC_BUY_SPECIALTAB_PRODUCT dObj = (ToC_BUY_SPECIALTAB_PRODUCT)data;
		if(dObj.result == 1)
			{
			}

		checkChangedData(cmd, dObj);
		serverComplete(cmd);
	}
	#endregion
	#region RIDE_TRY
	public void sendCheckRideExperience() {
		string cmd = "CHECK_RIDE_EXPERIENCE";

		ToS_CHECK_RIDE_EXPERIENCE req = new ToS_CHECK_RIDE_EXPERIENCE();
		req.cmd = req.GetType().Name;
		req.userId = userID;
		req.accessToken = accesstoken;
		connecter.request(cmd, gameServerURL, req, sendCheckRideExperienceComplete);
	}

	public void sendCheckRideExperienceComplete(string cmd, object data) {
		ToC_CHECK_RIDE_EXPERIENCE dObj = (ToC_CHECK_RIDE_EXPERIENCE)data;

		GAME_DATA.rideExperience = dObj.rideCount;

		checkChangedData(cmd, dObj);
		serverComplete(cmd);
	}
	#endregion

	#region RELIC_SHOP

	/// <summary>
	/// price_p defaults to 0 when the caller gives none.
	/// </summary>
	public void SendBuyCPShop(string type_p, int price_p = 0)
	{
		

		string cmd = "CPSHOP_BUY";

		ToS_BUY_CPSTORE req = new ToS_BUY_CPSTORE();
		req.cmd = req.GetType().Name;
		req.userId = userID;
		req.accessToken = accesstoken;
		req.type = type_p;
		req.price = price_p;
		connecter.request(cmd, gameServerURL, req, SendBuyCPShopComplete);
	}

	void SendBuyCPShopComplete(string cmd, object data)
	{
		ToC_BUY_CPSTORE dObj = (ToC_BUY_CPSTORE)data;
		checkChangedData(cmd, dObj);

		// The relic type, result type and relic id are copied after checkChangedData, for the
		// screen to read once serverComplete fires.
		GAME_DATA.relicBuyType = dObj.relicType;
		GAME_DATA.relicGetType = dObj.type;
		GAME_DATA.relicGetId = dObj.relicId;

		serverComplete(cmd);
	}


	public void SendPushSet(bool value)
	{
		string cmd = "PUSH_SET";

		ToS_SET_NOTIMSG req = new ToS_SET_NOTIMSG();
		req.cmd = req.GetType().Name;
		req.userId = userID;
		req.accessToken = accesstoken;

		// One switch drives all three notification flags, so they are always sent with the same Y
		// or N value.
		req.adMsgYn = value ? "Y" : "N";
		req.atNightYn = value ? "Y" : "N";
		req.notifyYn = value ? "Y" : "N";

		connecter.request(cmd, gameServerURL, req, SendPushSetComplete);
	}

	void SendPushSetComplete(string cmd, object data)
	{
		ToC_SET_NOTIMSG dObj = (ToC_SET_NOTIMSG)data;
		checkChangedData(cmd, dObj);

		// The values stored are the ones the server returned, not the ones that were requested.
		GAME_DATA.adMsgYn = dObj.adMsgYn;
		GAME_DATA.atNightYn = dObj.atNightYn;
		GAME_DATA.notifyYn = dObj.notifyYn;

		serverComplete(cmd);
	}
	#endregion

	#region SKILL



	public void SendExtractSkillCard(string value)
	{
		string cmd = "EXTRACT_SKILL_CARD";

		ToS_EXTRACT_SKILL_CARD req = new ToS_EXTRACT_SKILL_CARD();
		req.cmd = req.GetType().Name;
		req.userId = userID;
		req.accessToken = accesstoken;
		req.targetId = value;
		connecter.request(cmd, gameServerURL, req, SendExtractSkillCardComplete);
	}

	void SendExtractSkillCardComplete(string cmd, object data)
	{
		ToC_EXTRACT_SKILL_CARD dObj = (ToC_EXTRACT_SKILL_CARD)data;
		// skillCompleteKey holds the id that the finished action concerns: the extracted card
		// here, the target character after assignment, and the new card after combining.
		GAME_DATA.skillCompleteKey = dObj.skillCardId;

		checkChangedData(cmd, dObj);

		serverComplete(cmd);
	}

	public void SendAssignCharSkill(string skillid, string charid, int slotNum)
	{
		string cmd = "ASSIGN_CHAR_SKILL";

		var req = new ToS_ASSIGN_CHAR_SKILL();
		req.cmd = req.GetType().Name;
		req.userId = userID;
		req.accessToken = accesstoken;
		req.materialCardId = skillid;
		req.targetCharId = charid;
		// slotNum picks which skill slot of the target character receives the card.
		req.slotNum = slotNum;
		connecter.request(cmd, gameServerURL, req, SendAssignCharSkillComplete);
	}

	void SendAssignCharSkillComplete(string cmd, object data)
	{
		var dObj = (ToC_ASSIGN_CHAR_SKILL)data;
		GAME_DATA.skillCompleteKey = dObj.targetCharId;
		checkChangedData(cmd, dObj);
		serverComplete(cmd);
	}

	public void SendCombineSkill(string skillid1, string skillid2)
	{
		string cmd = "COMBINE_SKILL";

		var req = new ToS_COMBINE_SKILL_CARD();
		req.cmd = req.GetType().Name;
		req.userId = userID;
		req.accessToken = accesstoken;
		req.targetCardId1 = skillid1;
		req.targetCardId2 = skillid2;
		connecter.request(cmd, gameServerURL, req, SendCombineSkillComplete);
	}

	void SendCombineSkillComplete(string cmd, object data)
	{
		ToC_COMBINE_SKILL_CARD dObj = (ToC_COMBINE_SKILL_CARD)data;
		// The new card's id replaces both source ids as the key the screen follows.
		GAME_DATA.skillCompleteKey = dObj.newCardId;
		checkChangedData(cmd, dObj);
		serverComplete(cmd);
	}

	#endregion
	#endregion
}
