/*
 * Client-side stage and shop handling for a MonoBehaviour game server connection: it parses server
 * key/value payloads into the static Shop and GAME_DATA stores, reports completion and errors
 * through the onServerReqComplete and onServerReqError callbacks, and sends the stage requests.
 * Most payload strings are lists of "KEY:VALUE" pairs joined by ';' or ',', and each parser splits
 * on the separator, then on ':', and switches on the key. The stage flow relies on call order:
 * sendStageWeekDatas fills the DOW1..DOW8 day entries and the per-level info, sendStageDayDatas
 * chooses the current day key, sendPlayStage stores the session key, and sendFinishStage hashes
 * that key into its request. Each response handler first passes the reply to checkChangedData,
 * then updates GAME_DATA, then calls serverComplete.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text;
using System.Reflection; using UnityEngine;
using lormevex;

/// <summary>
/// Pandora Connection Define
/// </summary>
public partial class LormevexOrgServer : MonoBehaviour
{
	#region method
	#region Data Parsing
	//=========================
	// Data Parsing
	private void eventInfoParsing(Dictionary<string, bool> datas)
	{
		// All four flags are cleared before the null check, so a null or empty map leaves every
		// event switched off rather than keeping earlier values.
		Shop.eventAll     = false;
		Shop.eventChar    = false;
		Shop.eventRelic   = false;
		Shop.eventPerk    = false;
		if(datas == null)
		{
			return;
		}
		foreach (string key in datas.Keys)
		{
			// Keys whose value is false are skipped, so a key can only turn a flag on, never off.
			if(!datas[key])
				continue;
			switch(key)
			{
				case "CC_PROB_EVT":
					Shop.eventChar = true;
					Shop.eventAll  = true;
					break;
				case "WEAPON_PROB_EVT":
				case "ACC_PROB_EVT":
				case "AGEAR_PROB_EVT":
					Shop.eventRelic = true;
					Shop.eventAll = true;
					break;
				// Unlike the other keys, the perk key does not set eventAll, so eventAll reflects
				// only character and relic events.
				case "MAGIC_PERK_RATE":
					Shop.eventPerk = true;
					break;
			}
		}
	}

	private lormevex.StartPackInfo parseCashProduct(Dictionary<string, string> datas, string key)
	{
		// Throws KeyNotFoundException if key is absent from datas.
		return parseCashProduct(datas[key]);
	}
	private lormevex.StartPackInfo parseCashProduct(string checkStr)
	{
		// notice starts true and is cleared only by an explicit "NOTICE:0" pair, so a string
		// without NOTICE yields notice = true.
		lormevex.StartPackInfo retInfo = new lormevex.StartPackInfo();
		string[] sArr = checkStr.Split(';');
		retInfo.notice = true;
		
		string[] innerArr;
		// Example: "CODE:A;CASH:B;NOTICE:0" gives code "A", cash "B" and notice false; a segment
		// without ':' (such as a trailing empty one) matches no key, but one of the known keys
		// with no ':' would throw IndexOutOfRangeException on innerArr[1].
		for (int j = 0; j < sArr.Length; j++)
		{
			innerArr = sArr[j].Split (':');
			if (innerArr[0] == "CODE")
			{
				retInfo.code = innerArr[1];
			}
			else if (innerArr[0] == "CASH")
			{
				retInfo.cash = innerArr[1];
			}
			else if (innerArr[0] == "LEFTSEC")
			{
				// LEFTSEC is written to the static Shop.startPackLimTime, not to the returned
				// object, so each parse overwrites that shared value.
				lormevex.Shop.startPackLimTime = int.Parse(innerArr[1]);
			}
			else if (innerArr[0] == "NAME")
			{
				retInfo.itemName = innerArr[1];
			}
			else if (innerArr[0] == "BUY")
			{
				retInfo.buy = innerArr[1];
			}
			else if (innerArr[0] == "NOTICE")
			{
				if(innerArr[1] == "0")
					retInfo.notice = false;
				else
					retInfo.notice = true;
			}
		}
		return retInfo;
	}

	private void lifeParsing(Dictionary<string, string> datas)
	{
		// The list is rebuilt from scratch on each call; a null datas throws after the clear,
		// leaving the list empty.
		Shop.lifePriceList.Clear();
		foreach (string key in datas.Keys)
		{
			string[] sArr = datas[key].Split(';');
			lormevex.ItemPrice temp = new lormevex.ItemPrice();
			// The dictionary key is the life amount and must be an integer; key "5" gives amount 5
			// and name "LIFE_5".
			temp.amount = int.Parse(key);
			temp.name = "LIFE_" + key;
			foreach (string item in sArr)
			{
				string[] innerArr = item.Split(':');
				switch (innerArr[0])
				{
					case "M":
						temp.money = int.Parse(innerArr[1]);
						break;

					case "G":
						temp.gold = int.Parse(innerArr[1]);
						break;

					case "ICON":
						temp.icon = innerArr[1];
						break;

					case "DC":
						temp.dc = innerArr[1];
						break;

					case "GIFT":
						temp.gift = innerArr[1];
						break;
				}
			}
			Shop.lifePriceList.Add(temp);
		}
	}
	
	private void goldParsing(Dictionary<string, string> datas)
	{
		Shop.goldPriceList.Clear();
		foreach (string key in datas.Keys)
		{
			string[] sArr = datas[key].Split(';');
			lormevex.ItemPrice temp = new lormevex.ItemPrice();
			// Gold entries keep the raw key as their name and have no amount, unlike the life and
			// coin parsers.
			temp.name = key;
			foreach (string item in sArr)
			{
				string[] innerArr = item.Split(':');
				switch (innerArr[0])
				{
					case "C":
						temp.cash = innerArr[1];
						break;
					case "G":
						temp.gold = int.Parse(innerArr[1]);
						break;
					
					case "ICON":
						temp.icon = innerArr[1];
						break;

					case "DC":
						temp.dc = innerArr[1];
						break;

					case "GIFT":
						temp.gift = innerArr[1];
						break;
				}
			}
			Shop.goldPriceList.Add(temp);
		}
	}

	private void coinParsing(Dictionary<string, string> datas)
	{
		Shop.moneyPriceList.Clear();
		foreach (string key in datas.Keys)
		{
			string[] sArr = datas[key].Split(';');
			lormevex.ItemPrice temp = new lormevex.ItemPrice();
			// As in lifeParsing, the key must parse as an integer; key "100" gives amount 100 and
			// name "COIN_100".
			temp.amount = int.Parse(key);
			temp.name = "COIN_" + key;
			foreach (string item in sArr)
			{
				string[] innerArr = item.Split(':');
				switch (innerArr[0])
				{
					case "G":
						temp.gold = int.Parse(innerArr[1]);
						break;

					case "ICON":
						temp.icon = innerArr[1];
						break;

					case "DC":
						temp.dc = innerArr[1];
						break;

					case "GIFT":
						temp.gift = innerArr[1];
						break;
				}
			}
			Shop.moneyPriceList.Add(temp);
		}
	}

	private void gameOptionParsing(Dictionary<string, string> dic) {
		if(dic == null) {
			return;
		}
		// The old dictionary is emptied before the reference is replaced, so any other holder of
		// the previous instance sees it empty; the new map is stored by reference, not copied.
		GAME_DATA.gameOptions.Clear();
		GAME_DATA.gameOptions = dic;
	}
	#endregion

	#region Error Handling
	//================================
	//Error Handling
	protected void serverComplete(string cmd) {
		// Logs the command, then notifies subscribers if any are attached.
		lormevex.GUIDebug.Log( cmd + " complete");
		if(onServerReqComplete != null) {
			onServerReqComplete(cmd);
		}
	}

	/// <summary>
	/// Keeps the message supplied by the server and only looks up the error level; codes missing
	/// from ErrorMsgString.msgDic get level 0.
	/// </summary>
	private void ServerError(string cmd, int errCode, string _msg) {

		int lv = 0;
		if(lormevex.ErrorMsgString.msgDic.ContainsKey(errCode)) { 
			lv = lormevex.ErrorMsgString.msgDic[errCode].errlevel;
		}
		ServerError(cmd, _msg, errCode, lv);
	}
	/// <summary>
	/// Takes both message and level from ErrorMsgString.msgDic; an unknown code yields an empty
	/// message and level 0.
	/// </summary>
	private void ServerError(string cmd, int errCode) {
		string _retMsg = string.Empty;
		int lv = 0;
	
		if(lormevex.ErrorMsgString.msgDic.ContainsKey(errCode)) {
			_retMsg = lormevex.ErrorMsgString.msgDic[errCode].msg;
			lv = lormevex.ErrorMsgString.msgDic[errCode].errlevel;
		}
		ServerError(cmd, _retMsg, errCode, lv);
	}
		
	/// <summary>
	/// Used when there is no numeric code: the code is passed as -1 and the level as 0.
	/// </summary>
	private void ServerError(string cmd, string msg) {
		ServerError(cmd,msg,-1,0);
	}
	/// <summary>
	/// All overloads end here, so this is the single place where errors are logged and forwarded to
	/// onServerReqError.
	/// </summary>
	private void ServerError(string cmd, string msg, int errCode, int errLevel) {			
		lormevex.GUIDebug.LogError("LormevexServer Err==  \n" + msg);
		if(onServerReqError != null) {				
			onServerReqError(cmd, msg, errCode, errLevel);
		}
	}
	#endregion

	#region UserDatas

	private void messageParser(Dictionary<string,P_Message> dataDic)
	{
		// The list is cleared before the null check, so a null map empties it but leaves msgCount
		// at its previous value.
		lormevex.GAME_DATA.messageList.Clear();
		if(dataDic == null) {
			return ;
		}

		foreach (string sender in dataDic.Keys) {
			lormevex.GAME_DATA.messageList.Add(new lormevex.MsgData(sender, dataDic[sender]));
		}
		// msgCount equals the number of senders, one message entry per key.
		lormevex.GAME_DATA.msgCount = lormevex.GAME_DATA.messageList.Count;
	}

	private void updateInvitedFriendList(string[] fArr) {
		if(fArr == null) 
			return;

		foreach(string f in fArr) {
			// An ID may be present in friendDic, appFriendDic, both or neither; each dictionary
			// that has it gets the flag.
			if(lormevex.GAME_DATA.friendDic.ContainsKey(f)) {
				lormevex.GAME_DATA.friendDic[f].isInvited = true;
			}
			if(lormevex.GAME_DATA.appFriendDic.ContainsKey(f)) {
				lormevex.GAME_DATA.appFriendDic[f].isInvited = true;
			}
		}

		// The count is the array length, including IDs found in neither dictionary.
		lormevex.GAME_DATA.invitedCount = fArr.Length;
		lormevex.GUIDebug.Log("GAME_DATA.invitedCount" + lormevex.GAME_DATA.invitedCount);
	}


	private void setPlayerResult(string[] pData) {
	}

	private void updateRankPoint(Dictionary<string, string> rankPointDatas) {
		if(rankPointDatas == null) {
			return;
		}
		// The map is stored by reference, and "RANK" must be present and numeric or int.Parse
		// throws after the map has already been stored.
		lormevex.GAME_DATA.rankPointDatas = rankPointDatas;
		lormevex.GAME_DATA.localUser.rankPointLevel = int.Parse(rankPointDatas["RANK"]);
		lormevex.GAME_DATA.localUserWr.rankPointLevel = int.Parse(rankPointDatas["RANK"]);
	}

	private void updateRankUp(int rankUpBonus, int rankUpMoney, int rankUpLife, int rankUpGold) {
		lormevex.GAME_DATA.levelBonus = rankUpBonus;
		lormevex.GAME_DATA.rankUpMoney = rankUpMoney;
		lormevex.GAME_DATA.rankUpGold = rankUpGold;
		lormevex.GAME_DATA.rankUpLife = rankUpLife;
	}

	private void updateDTRP(string base64Str) {
		// The argument is Base64 text whose UTF-8 decoding is a ';'-separated list; every piece,
		// empty ones included, is appended after the list is cleared.
		string[] dtrpArr = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(base64Str)).Split(';');
		lormevex.GAME_DATA.dtrp.Clear();
		for(int i = 0; i < dtrpArr.Length; i++) {
			lormevex.GAME_DATA.dtrp.Add(dtrpArr[i]);
		}
	}

	private void updateFriendList(Dictionary<string, P_FriendData> fData) {
		if(fData == null)
			return;

		P_FriendData fd;
		lormevex.GameUser gu;
		// Merges into appFriendDic: IDs in fData are replaced with freshly built users, while
		// users absent from fData stay untouched.
		foreach(string uid in fData.Keys) {
			fd = fData[uid];
			
			gu = new lormevex.GameUser();

			gu.userID = uid;
			gu.weekScore = fd.twscr;
			gu.myLastWeekScore = fd.lwscr;
			gu.weekDistance = fd.twdst;
			gu.nextMessage = fd.nmls;
			// The next-message date is reset to the current local time on every update, whatever
			// the server sent.
			gu.nextMessageDate = System.DateTime.Now;
			gu.weekOptions = fd.twopts;
			gu.myLastWeekOpts = fd.lwopts;
			gu.isBlockMessage = fd.msgblk == "Y";
			gu.wrClass = fd.wrClass;
			gu.extData = fd.ext;
			gu.skin = fd.skin;

			// A missing or empty rank becomes level 0 instead of failing int.Parse.
			if(string.IsNullOrEmpty(fd.rank))
				gu.rankPointLevel = 0;
			else
				gu.rankPointLevel = int.Parse(fd.rank);

			// Picture, nickname and block flag come from PandoraManager.instance.appFriendDic;
			// without a matching entry these fields keep their GameUser defaults.
			if(PandoraManager.instance.appFriendDic.ContainsKey(gu.userID)) {
				KakaoUser ku = PandoraManager.instance.appFriendDic[gu.userID];
				gu.image_url = ku.image_url;
				gu.nickname = ConvertAosName(ku.nickname);
				gu.f_Nick = ConvertAosName(ku.f_Nick);
				gu.isKakaoBlock = ku.messageBlock;
			}


			if(lormevex.GAME_DATA.appFriendDic.ContainsKey(gu.userID)) {
				lormevex.GAME_DATA.appFriendDic[gu.userID] = gu;
			} else {
				lormevex.GAME_DATA.appFriendDic.Add(gu.userID, gu);
			}
		}
	}

	private void updateGroupList(Dictionary<string, P_WRGroupData> gData) {

		if(gData == null)
			return;

		P_WRGroupData gd;
		lormevex.GameUser gu;
		// Same merge rule as updateFriendList, but rank goes through int.Parse with no empty
		// check, so a null or non-numeric rank throws partway through the loop and leaves earlier
		// entries updated.
		foreach(string uid in gData.Keys) {
			gd = gData[uid];
			
			gu = new lormevex.GameUser();

			gu.userID = uid;
			gu.weekScore = gd.twscr;
			gu.myLastWeekScore = gd.lwscr;
			gu.weekDistance = gd.twdst;
			gu.weekOptions = gd.twopts;
			gu.myLastWeekOpts = gd.lwopts;
			gu.rankPointLevel = int.Parse(gd.rank);
			gu.nickname = gd.nickname;
			// The group payload has a single nickname, so it fills both name fields.
			gu.f_Nick = gd.nickname;
			gu.image_url = gd.picture;
			gu.skin = gd.skin;
			if(lormevex.GAME_DATA.groupDic.ContainsKey(gu.userID)) {
				lormevex.GAME_DATA.groupDic[gu.userID] = gu;
			} else {
				lormevex.GAME_DATA.groupDic.Add(gu.userID, gu);
			}
		}

	}

	private void updateGroupLastWeekList(Dictionary<string, P_WRGroupData> gData) {

		if(gData == null)
			return;

		P_WRGroupData gd;
		lormevex.GameUser gu;
		// Identical mapping to updateGroupList, but writes into groupLastWeekDic.
		foreach(string uid in gData.Keys) {
			gd = gData[uid];
			
			gu = new lormevex.GameUser();

			gu.userID = uid;
			gu.weekScore = gd.twscr;
			gu.myLastWeekScore = gd.lwscr;
			gu.weekDistance = gd.twdst;
			gu.weekOptions = gd.twopts;
			gu.myLastWeekOpts = gd.lwopts;
			gu.rankPointLevel = int.Parse(gd.rank);
			gu.nickname = gd.nickname;
			gu.f_Nick = gd.nickname;
			gu.image_url = gd.picture;
			gu.skin = gd.skin;
			if(lormevex.GAME_DATA.groupLastWeekDic.ContainsKey(gu.userID)) {
				lormevex.GAME_DATA.groupLastWeekDic[gu.userID] = gu;
			} else {
				lormevex.GAME_DATA.groupLastWeekDic.Add(gu.userID, gu);
			}
		}
	}

	private void updateTop100List(Dictionary<string, P_WRGroupData> gData) {

		if(gData == null)
			return;

		P_WRGroupData gd;
		lormevex.GameUser gu;
		// Identical mapping to updateGroupList, but writes into top100Dic; entries not in gData
		// are kept.
		foreach(string uid in gData.Keys) {
			gd = gData[uid];
			
			gu = new lormevex.GameUser();

			gu.userID = uid;
			gu.weekScore = gd.twscr;
			gu.myLastWeekScore = gd.lwscr;
			gu.weekDistance = gd.twdst;
			gu.weekOptions = gd.twopts;
			gu.myLastWeekOpts = gd.lwopts;
			gu.rankPointLevel = int.Parse(gd.rank);
			gu.nickname = gd.nickname;
			gu.f_Nick = gd.nickname;
			gu.image_url = gd.picture;
			gu.skin = gd.skin;
			if(lormevex.GAME_DATA.top100Dic.ContainsKey(gu.userID)) {
				lormevex.GAME_DATA.top100Dic[gu.userID] = gu;
			} else {
				lormevex.GAME_DATA.top100Dic.Add(gu.userID, gu);
			}
		}
	}
	#endregion
	
	#region REQUEST_ASYNCHRONUS

	// Stage Weekend Data 요청
	public void sendStageWeekDatas() {

		string cmd = "STAGEWEEKDATAS";
		ToS_STAGE_WEEK_DATAS reqData = new ToS_STAGE_WEEK_DATAS ();
		// The server sees the request type name as its command, while cmd is the local label
		// passed back to the completion callback and to serverComplete.
		reqData.cmd = reqData.GetType ().Name;
		reqData.userId = userID;
		reqData.accessToken = accesstoken;
		
		// 주말배틀은 PandoraManager에 호출하지 않음.
		connecter.request(cmd, gameServerURL, reqData, sendStageWeekDatasComplete);
	}
	public	void	sendStageWeekDatasComplete(string cmd, object data)
	{

		ToC_STAGE_WEEK_DATAS retData = (ToC_STAGE_WEEK_DATAS)data;
		checkChangedData(cmd, retData);
		// Rebuilds the day, box, reward and level tables that sendPlayStage and parseStageDayDatas
		// depend on.
		parseStageWeekDatas(retData.stageWeekDatas);

		serverComplete(cmd);
	}

	// Stage Day Data 요청
	public void sendStageDayDatas(int dowKey) {

		string cmd = "STAGEDAYDATAS";
		ToS_STAGE_DAY_DATAS reqData = new ToS_STAGE_DAY_DATAS ();
		reqData.cmd = reqData.GetType ().Name;
		reqData.userId = userID;
		reqData.accessToken = accesstoken;
		// The numeric day becomes the key format used throughout, e.g. 3 becomes "DOW3".
		reqData.dowKey = "DOW" + dowKey;
		
		// 주말배틀은 PandoraManager에 호출하지 않음.
		connecter.request(cmd, gameServerURL, reqData, sendStageDayDatasComplete);
	}
	public	void	sendStageDayDatasComplete(string cmd, object data)
	{

		ToC_STAGE_DAY_DATAS retData = (ToC_STAGE_DAY_DATAS)data;
		checkChangedData(cmd, retData);
		// The day key from the reply, not the requested one, becomes the current day and selects
		// the entry parseStageDayDatas updates.
		lormevex.GAME_DATA.stageDowKey = retData.dowKey;
		parseStageDayDatas(lormevex.GAME_DATA.stageDowKey, retData.stageDayDatas);

		serverComplete(cmd);
	}


	public void sendPlayStage(string charCode_p, string rideCode_p, string petCode_p, string petCode2_p, string mode_p, string relayChar_p,string useItems) {

		string cmd = "PLAYSTAGE";
		ToS_PLAY_STAGE reqData = new ToS_PLAY_STAGE ();
		reqData.cmd = reqData.GetType ().Name;
		reqData.userId = userID;
		reqData.accessToken = accesstoken;
		// Sends the day key and level stored earlier by the day and week requests.
		reqData.dowKey = lormevex.GAME_DATA.stageDowKey;
		reqData.stageLevel = lormevex.GAME_DATA.stageLevel.ToString();
		// Indexes stageLevelInfo by the current level, so parseStageWeekDatas must have run and
		// stageLevel must be 0, 1 or 2 (the three entries it creates).
		reqData.useShoeCount = lormevex.GAME_DATA.stageLevelInfo[lormevex.GAME_DATA.stageLevel].shoes;
		reqData.characterCode = charCode_p;
		reqData.rideCode = rideCode_p;
		reqData.petId = petCode_p;
		reqData.petId2 = petCode2_p;
		reqData.relayChar = relayChar_p;
		reqData.useItemList = useItems;
		// 주말배틀은 PandoraManager에 호출하지 않음.
		connecter.request(cmd, gameServerURL, reqData, sendPlayStageComplete);
	}
	public	void	sendPlayStageComplete(string cmd, object data)
	{

		ToC_PLAY_STAGE retData = (ToC_PLAY_STAGE)data;
		checkChangedData(cmd, retData);
		lormevex.GAME_DATA.playOptions = retData.playOptions;
		lormevex.GAME_DATA.GAME_NOTICE = retData.gameNotice;
		lormevex.GUIDebug.Log ("retData.playItems : " + retData.playItems);
		lormevex.GAME_DATA.usingItems = retData.playItems;
		lormevex.GAME_DATA.gameNotice = retData.gameNotice;
		lormevex.GAME_DATA.advList = retData.advList;
		// The session key stored here is hashed into the sCode of the following sendFinishStage,
		// so a finish request needs a completed play request first.
		game_skey = retData.sKey;

		if(retData.playOptions != null){
			foreach(string item in retData.playOptions) {
				string[] innerArr = item.Split(':');
				switch (innerArr[0])
				{
				case "PLAYMONEYMAX":
					// int.TryParse sets playMoneyMax to 0 when the value is not numeric.
					int.TryParse(innerArr[1], out lormevex.GAME_DATA.playMoneyMax);
					break;
				case "LEFT_RIDE_TRIAL_COUNT":
					// Unlike PLAYMONEYMAX, this value uses int.Parse and throws if it is not
					// numeric.
					lormevex.GAME_DATA.petTrialCount = int.Parse(innerArr[1]);
					break;
				}
			}
		}

		serverComplete(cmd);
	}

	public void sendFinishStage(long score, int distance, int getMoney, long optionScore, string missionProgress, int beatCount, string relayChar, Dictionary<string, string> ext, string playData) {
		string cmd = "FINISHSTAGE";
		ToS_FINISH_STAGE reqData = new ToS_FINISH_STAGE ();
		reqData.cmd = reqData.GetType ().Name;
		reqData.userId = userID;
		reqData.accessToken = accesstoken;
		reqData.dowKey = lormevex.GAME_DATA.stageDowKey;
		reqData.stageLevel = lormevex.GAME_DATA.stageLevel.ToString();
		reqData.playScore = score;
		// Integer division drops the last digit: distance 1234 is sent as 123, and the same
		// reduced value goes into the hash below.
		reqData.playDistance = distance / 10;
		reqData.beatCount = beatCount;
		reqData.relayChar = relayChar;
		reqData.playData = playData;

		// The check string is built from the user ID with a fixed prefix, the score, the reduced
		// distance, the stage level and the hashed session key from the play reply, in that order;
		// any change to the fields or their order changes the result.
		reqData.sCode = getShaStr( new string[]{
			"STAGE" + userID,
			score.ToString(),
			reqData.playDistance.ToString(),
			lormevex.GAME_DATA.stageLevel.ToString(),
			SecurityData.SHAstring(game_skey)
		});

		reqData.optScore = optionScore;
		if(ext != null)
		{
			// The extra values are copied into a new dictionary, so later changes to the caller's
			// map are not part of this request; a null map leaves reqData.ext unset.
			reqData.ext = new Dictionary<string, string>();
			foreach (string item in ext.Keys)
			{
				reqData.ext.Add(item, ext[item]);
			}
		}

		connecter.request(cmd, gameServerURL, reqData, sendFinishStageComplete);
	}
	
	private void sendFinishStageComplete(string cmd, object data) {
		ToC_FINISH_STAGE retData = (ToC_FINISH_STAGE)data;
		checkChangedData(cmd, retData);

		lormevex.GAME_DATA.statDatas = retData.statDatas;		 
		updateRankPoint(retData.rankData);
		updateFriendList(retData.updatedFriendDatas);
		updateGroupList(retData.updatedWRGroupDatas);
		setPlayerResult(retData.playResult);
		lormevex.GAME_DATA.msgCount = retData.messageCount;
		// Day data is optional in this reply; when present it updates the entry for the current
		// day key.
		if(retData.stageDayDatas != null)
			parseStageDayDatas(lormevex.GAME_DATA.stageDowKey, retData.stageDayDatas);
		// The three result flags are reset before the play results are scanned, so they are true
		// only if this reply sets them.
		lormevex.GAME_DATA.isBest = false;
		lormevex.GAME_DATA.isStageMaxLevelUp = false;
		lormevex.GAME_DATA.isFinishStageToday = false;

		// The "DOW8" day keeps its score and options in separate fields from the other days.
		if (lormevex.GAME_DATA.stageDowKey == "DOW8") {
			lormevex.GAME_DATA.localUser.stageDow8ModeScore = retData.stageWeekScore;
			lormevex.GAME_DATA.localUser.stageDow8ModeOptions = retData.stageLastOpts;
		} else {
			lormevex.GAME_DATA.localUser.stageModeScore = retData.stageWeekScore;
			lormevex.GAME_DATA.localUser.stageModeOptions = retData.stageLastOpts;
		}

		// 게임 머니를 먹었다면 골드를 찾아 준다.
		lormevex.GAME_DATA.stageGotGold = 0;
		// Gold and points start at zero; they stay zero when the reply has no matching play
		// results.
		lormevex.GAME_DATA.stageGotSP = 0;

		lormevex.GAME_DATA.useExpBoost = retData.useExpBoost;

		int levelBonus = 0;
		int rankUpMoney = 0;
		int rankUpLife = 0;
		int rankUpGold = 0;
		
		if(retData.playResult != null) {
			for(int i = 0; i < retData.playResult.Length; i++) {
				// Each result is "KEY:VALUE"; the PLAYSP value parsed below is replaced after the
				// loop by retData.getStagePoint.
				string[] innerArr = retData.playResult[i].Split(':');
				switch (innerArr[0])
				{
					case "NEWBESTSCORE":
					case "NEWWEEKSCORE":
					case "NEWTODAYSCORE":
						// Any one of the three best-score keys with "Y" is enough to set isBest.
						if(innerArr[1] == "Y")
						{
							lormevex.GAME_DATA.isBest = true;
						}
						break;
					case "RANKUP":
						// A rank-up entry holds several pairs joined by ','; e.g.
						// "RANKUP:Y,MONEY:100,GOLD:5" gives money 100 and gold 5, and missing
						// pairs stay 0.
						string[] inInnerArr = retData.playResult[i].Split(',');
						for(int j = 0; j < inInnerArr.Length; j++) {
							string[] innerinArr = inInnerArr[j].Split(':');
							switch (innerinArr[0])
							{
							case "RANKUP":
								break;
							case "SHARECODE":
								break;
							case "MONEY":
								rankUpMoney = int.Parse(innerinArr[1]);
								break;
							case "GOLD" :
								rankUpGold= int.Parse(innerinArr[1]);
								break;
							case "SHOE" :
								rankUpLife = int.Parse(innerinArr[1]);
								break;
							case "BONUS":
								levelBonus = int.Parse(innerinArr[1]);
								break;
							}

						}
						break;

					case "STAGE_MAXLEVEL_UP" :
						lormevex.GAME_DATA.isStageMaxLevelUp = true;
						break;

					case "INVALID_TIME" :
						lormevex.GAME_DATA.isFinishStageToday = true;
						break;

					case "PLAYMONEY" :
						int.TryParse(innerArr[1],out lormevex.GAME_DATA.stageGotGold);
						break;
						// 스테이지 플레이 스코어
					case "PLAYSP" :
						int.TryParse(innerArr[1],out lormevex.GAME_DATA.stageGotSP);
						break;
				}
			}
		}
		// 스테이지 플레이에 대한 점수지급
		lormevex.GAME_DATA.stageGotSP = retData.getStagePoint;
		lormevex.GAME_DATA.stageGotBonusSP = retData.bonusStagePoint;

		// Rank-up rewards are written in one step, so values from an earlier finish are reset to 0
		// when this reply has no rank-up entry.
		updateRankUp(levelBonus, rankUpMoney, rankUpLife, rankUpGold);
		Shop.finishProduct = null;
		Shop.finishProduct = retData.finishProduct;
		serverComplete(cmd);
	}


	// 현재 주간에 대한 스테이지 정보
	private void parseStageWeekDatas(Dictionary<string, string> stageWeekDatas)
	{
		lormevex.StageDayInfo dayData;
		string[] arr, inSArr;

		// Day keys run from DOW1 to DOW8; an entry is added only while the dictionary holds fewer
		// than i items, so the first call creates all eight placeholders.
		for(int i = 1; i <= 8; i++) {
			if(lormevex.GAME_DATA.stageDayDatas.Count < i) {
				lormevex.GAME_DATA.stageDayDatas.Add("DOW" + i, new lormevex.StageDayInfo());
			}
			
			if(stageWeekDatas.ContainsKey("DOW" + i)) {
				// A day entry is replaced with a fresh object only when the reply has that day, so
				// fields missing from its pairs fall back to defaults; e.g. "SCORE:10,CAST:Y"
				// gives score 10 and cast true.
				arr = stageWeekDatas["DOW" + i].Split(',');
				dayData = new lormevex.StageDayInfo();
				for(int j = 0; j < arr.Length; j++) {
				inSArr = arr[j].Split(':');

					switch (inSArr[0])
					{
						case "SCORE":
							dayData.score = long.Parse(inSArr[1]);
							break;
						case "RATE":
							dayData.rate = inSArr[1];
							break;
						case "LVMAX":
							dayData.lvMax = int.Parse(inSArr[1]);
							break;
						case "LEVEL":
							dayData.level = int.Parse(inSArr[1]);
							break;
						case "STATUS":
							dayData.status = inSArr[1];
							break;
						case "CAST":
							dayData.cast = (inSArr[1] == "Y") ? true : false;
							break;
						case "TODAY" :
							dayData.today = (inSArr[1] == "Y") ? true : false;
							break;
					}
				}
				lormevex.GAME_DATA.stageDayDatas["DOW" + i] = dayData;
			}
		}
		// Box points and reward points are rebuilt on each parse and filled from ','-separated
		// "NAME:NUMBER" pairs; a repeated name throws on Add.
		lormevex.GAME_DATA.stageWeekBoxPoint = new Dictionary<string, int>();
		// 박스에 대한 정보 갯수에 대한 정보
		if(stageWeekDatas.ContainsKey("OPEN_BOX_POINT")) {
			arr = stageWeekDatas["OPEN_BOX_POINT"].Split(',');
			for(int j = 0; j < arr.Length; j++) {
				inSArr = arr[j].Split(':');
				lormevex.GAME_DATA.stageWeekBoxPoint.Add(inSArr[0], int.Parse(inSArr[1]));
			}
		}
		lormevex.GAME_DATA.stageRewardPoint = new Dictionary<string, int>();
		// 보상, 여부 정보 보상포인트에 대한 정보
		if(stageWeekDatas.ContainsKey("PLAY_STAGEPOINT")) {
			arr = stageWeekDatas["PLAY_STAGEPOINT"].Split(',');
			for(int j = 0; j < arr.Length; j++) {
				inSArr = arr[j].Split(':');
				
				lormevex.GAME_DATA.stageRewardPoint.Add(inSArr[0], int.Parse(inSArr[1]));
			}
		}
		// Exactly three level entries (0 to 2) are always created, even when the reply has none of
		// the PLAY_SDATA_LV keys, so they exist for sendPlayStage.
		lormevex.GAME_DATA.stageLevelInfo = new List<lormevex.StageLevelInfo>();
		// 레벨별 주간 플레이에 대한 정보
		for(int i = 0; i < 3; i++) {
			lormevex.GAME_DATA.stageLevelInfo.Add(new lormevex.StageLevelInfo());
			if(stageWeekDatas.ContainsKey("PLAY_SDATA_LV" + i)) {

			arr = stageWeekDatas["PLAY_SDATA_LV" + i].Split(',');
				for(int j = 0; j < arr.Length; j++) {
					inSArr = arr[j].Split(':');
					
					switch (inSArr[0])
					{
						case "GOALDIST": lormevex.GAME_DATA.stageLevelInfo[i].distance = int.Parse(inSArr[1]);
							break;
						case "USESHOE" : lormevex.GAME_DATA.stageLevelInfo[i].shoes 		= int.Parse(inSArr[1]);
							break;
						case "PLAYMONEY_MIN" : lormevex.GAME_DATA.stageLevelInfo[i].goldFail = int.Parse(inSArr[1]);
							break;
						case "PLAYMONEY_MAX" : lormevex.GAME_DATA.stageLevelInfo[i].goldGoal = int.Parse(inSArr[1]);
							break;
						case "STAGEPOINT" : lormevex.GAME_DATA.stageLevelInfo[i].stagePoint	= int.Parse(inSArr[1]);
							break;
						case "CLASSBONUS" : lormevex.GAME_DATA.stageLevelInfo[i].scoreBonus	= int.Parse(inSArr[1]);
							break;
					}
				}
			}
		}
		
		// 플레이시 가지는 캐릭터 보너스
		if(stageWeekDatas.ContainsKey("PLAY_CHARBONUS"))
		{
			lormevex.GAME_DATA.stagePlayCharBonus = int.Parse(stageWeekDatas["PLAY_CHARBONUS"]);
		}
		// 레벨별 보상에 대한 정보
		lormevex.GAME_DATA.stageRewardRankInfo = new List<lormevex.StageRewardRankInfo>();
		// Seven reward tiers (0 to 6) are always created; absent tiers keep default values.
		for(int i = 0; i < 7; i++) {
			lormevex.GAME_DATA.stageRewardRankInfo.Add(new lormevex.StageRewardRankInfo());
			if(stageWeekDatas.ContainsKey("REWARD_DATA_" + i)) {
				
				arr = stageWeekDatas["REWARD_DATA_" + i].Split(',');
				for(int j = 0; j < arr.Length; j++) {
					inSArr = arr[j].Split(':');
					
					switch (inSArr[0])
					{
						// The special rate "TOP50" is stored as -1; any other value must be an
						// integer.
						case "RATE": lormevex.GAME_DATA.stageRewardRankInfo[i].rate = (inSArr[1] == "TOP50") ? -1 : int.Parse(inSArr[1]);
							break;
						case "BOX_TYPE" : lormevex.GAME_DATA.stageRewardRankInfo[i].boxType = inSArr[1];
							break;
						case "BOX_CNT" : lormevex.GAME_DATA.stageRewardRankInfo[i].boxCnt = int.Parse(inSArr[1]);
							break;
					}
				}
			}
		}

		// Shared with the day parser, so remaining-time fields can arrive in either payload.
		CheckStageLeftTime(ref stageWeekDatas);

	}


	// 현재 주간에 대한 스테이지 정보
	private void parseStageDayDatas(string stageDowKey, Dictionary<string, string> stageDayDatas)
	{
		int  i = 0;

		if(stageDayDatas.ContainsKey("SCORE")) {
			// Writes into the entry for stageDowKey, which parseStageWeekDatas must already have
			// created, or the indexer throws.
			lormevex.GAME_DATA.stageDayDatas[stageDowKey].score = long.Parse(stageDayDatas["SCORE"]);
		}

		// DayOfWeek Datas
		if(stageDayDatas.ContainsKey("OPTS")) {
			lormevex.GAME_DATA.stageDayDatas[stageDowKey].opts = stageDayDatas["OPTS"];
		}

		if(stageDayDatas.ContainsKey("RANK")) {
			lormevex.GAME_DATA.currentStageInfo.rank = int.Parse(stageDayDatas["RANK"]);
		}

		if(stageDayDatas.ContainsKey("RATE")) {
			lormevex.GAME_DATA.currentStageInfo.rate = stageDayDatas["RATE"];
		}
		if(stageDayDatas.ContainsKey("CAST")) {
			lormevex.GAME_DATA.currentStageInfo.cast = (stageDayDatas["CAST"] == "Y") ? true : false;
		}
		if(stageDayDatas.ContainsKey("LVMAX")) {
			lormevex.GAME_DATA.currentStageInfo.lvMax = int.Parse(stageDayDatas["LVMAX"]);
		}
		if(stageDayDatas.ContainsKey("LEVEL")) {
			lormevex.GAME_DATA.currentStageInfo.level = int.Parse(stageDayDatas["LEVEL"]);
		}
		if(stageDayDatas.ContainsKey("TOTAL_COUNT")) {
			lormevex.GAME_DATA.currentStageInfo.totalCount = int.Parse(stageDayDatas["TOTAL_COUNT"]);
		}
		if(stageDayDatas.ContainsKey("TODAY")) {
			lormevex.GAME_DATA.currentStageInfo.today = (stageDayDatas["TODAY"] == "Y") ? true : false;
		}
		
		// Boundaries SCR_BND_0 to SCR_BND_5 are appended in order and missing ones are skipped, so
		// with only 0 and 2 present the list has two items and index 1 holds boundary 2.
		lormevex.GAME_DATA.stageScoreBND = new List<long>();
		for(i = 0; i < 6; i++ ) {
			if(stageDayDatas.ContainsKey("SCR_BND_" + i)) {
				lormevex.GAME_DATA.stageScoreBND.Add(long.Parse(stageDayDatas["SCR_BND_" + i]));
			}
		}


		// StageLevelShoeCount
		if(stageDayDatas.ContainsKey("LV_SHOE_COUNT")) {
			lormevex.GAME_DATA.currentStageInfo.levelShoesCounts = new List<int>();
			// Only the value after ':' is kept, in order; "A:3,B:5" gives [3, 5].
			string[] arr = stageDayDatas["LV_SHOE_COUNT"].Split(',');
			for(i = 0; i < arr.Length; i++) {
				string[] inArr = arr[i].Split(':');
				lormevex.GAME_DATA.currentStageInfo.levelShoesCounts.Add(int.Parse(inArr[1]));
			}
		}

		CheckStageLeftTime(ref stageDayDatas);
	}

	public void CheckStageLeftTime(ref Dictionary<string, string> dic)
	{
		// 스테이지 남은 시간 체크
		if(dic.ContainsKey("NEXTDAY_LEFTSEC")) {
			// The remaining seconds become an absolute local time; 60 seconds means one minute
			// from this call.
			lormevex.GAME_DATA.stageNextTimeInt = int.Parse(dic["NEXTDAY_LEFTSEC"]);
			lormevex.GAME_DATA.stageNextdataTime = DateTime.Now.AddSeconds(lormevex.GAME_DATA.stageNextTimeInt);
		}
		// 코인 던전 남은 시간 체크
		if(dic.ContainsKey("FINISH_LEFTSEC")) {
			lormevex.GAME_DATA.stageFinishTimeInt = int.Parse(dic["FINISH_LEFTSEC"]);
			lormevex.GAME_DATA.stageFinishTime = DateTime.Now.AddSeconds(lormevex.GAME_DATA.stageFinishTimeInt);
		}

		// Both times are compared even if only one was in this payload, so a missing key compares
		// against the value stored by an earlier call; equal times count as aligned.
		if(GAME_DATA.stageFinishTime.Ticks >= GAME_DATA.stageNextdataTime.Ticks)
		{
			GAME_DATA.stageAlignTime = true;
		}
		else
		{
			GAME_DATA.stageAlignTime = false;
		}

	}

	// Stage Reward 요청
	public void sendStageReward(string dowKey) {
		
		string cmd = "STAGEREWARD";
		ToS_STAGE_REWARD reqData = new ToS_STAGE_REWARD ();
		// As in the other stage requests, the type name is the server command; the reply goes to
		// sendStageRewardComplete.
		reqData.cmd = reqData.GetType ().Name;
		reqData.userId = userID;
		reqData.accessToken = accesstoken;
		reqData.dowKey = dowKey;
		
		// 주말배틀은 PandoraManager에 호출하지 않음.
		connecter.request(cmd, gameServerURL, reqData, sendStageRewardComplete);
	}
#endregion
#endregion
}
