/*
 * Wraps game-server requests in pairs of methods. A sender fills a ToS_ object with userID,
 * accesstoken and the request fields, then passes it to connecter.request with gameServerURL. A
 * completion callback casts the response to its ToC_ type, copies the results into the shared
 * GAME_DATA and Shop state, usually calls checkChangedData, and then calls serverComplete with the
 * command name. Team battle calls must run in order: CLANS_START stores the session key game_skey,
 * which CLANS_FINISH later hashes into its check code. Three chains send link messages through
 * PandoraManager one friend at a time, each driven by an index over a shared id array, and a
 * client log is posted separately by a coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using lormevex;
using JsonFx.Json;

public partial class LormevexOrgServer : MonoBehaviour {
	public delegate void EventComplete(string evtcode, string evtdata);
	public delegate void ChangeMissionData(int leftTimeDaily,int leftTimeWeekly,int leftTimeMonthly);
	
	public enum LORMEVEX_STATE {
		READY,
		AUTH,
		INIT,
		START,
		FINISH,
		BUYITEM,
		ETC
	};
	
	/// <summary>
	/// Member names matter beyond their values: DoSendClientLog appends key.ToString() to the log
	/// URL path, so renaming a member changes the endpoint it posts to.
	/// </summary>
	public enum CLIENT_LOG {
		servercheck = 0,
		autologin = 1,
		kakaologin = 2,
	};
	
	/// <summary>
	/// DoSendClientLog sends step.ToString(), so the log carries the names step1 or step2 rather
	/// than the numbers 0 or 1.
	/// </summary>
	public enum CLIENT_STEP {
		step1 = 0,
		step2,
	};
	
	/// <summary>
	/// Buys an exp boost; costType and costPrice travel as reqType and reqPrice, and the callback
	/// relies on checkChangedData to apply whatever the response changed.
	/// </summary>
	public void SendBuyExpBoost(int type, int isFree,string costType,int costPrice){

		string cmd = "BUY_EXP_BOOST";
		
		ToS_BUY_EXP_BOOST sendData = new ToS_BUY_EXP_BOOST();
		// The wire command is the request class name, which differs from the cmd string used to
		// key the callback and serverComplete; every sender here follows this pattern.
		sendData.cmd = sendData.GetType().Name;
		sendData.userId = userID;
		sendData.accessToken = accesstoken;
		sendData.type = type;
		sendData.isFree = isFree;
		sendData.reqType = costType;
		sendData.reqPrice = costPrice;
		
		// The request completes later, when connecter calls SendBuyExpBoostComplete with the same
		// cmd string and the parsed response.
		connecter.request(cmd, gameServerURL, sendData, SendBuyExpBoostComplete);
		
	}
	
	/// <summary>
	/// The cast assumes connecter deserialized the response into ToC_BUY_EXP_BOOST; any other
	/// object type throws InvalidCastException here.
	/// </summary>
	private void SendBuyExpBoostComplete(string cmd,object data){		
		ToC_BUY_EXP_BOOST ret=(ToC_BUY_EXP_BOOST)data;

		checkChangedData(cmd,ret);
		// serverComplete comes last, so listeners see the state that checkChangedData has already
		// updated.
		serverComplete(cmd);
	}
			
	/// <summary>
	/// Size, type and price are read from the cached charInvenData at call time, so the request
	/// carries whatever that cache holds then.
	/// </summary>
	public void SendExtendChar(){
		string cmd = "EXTEND_CHAR";
		
		ToS_EXTEND_CHAR_INVEN sendData = new ToS_EXTEND_CHAR_INVEN();
		sendData.cmd = sendData.GetType().Name;
		sendData.userId = userID;
		sendData.accessToken = accesstoken;
		sendData.reqSize = GAME_DATA.charInvenData.size;
		sendData.reqType = GAME_DATA.charInvenData.nextType;
		sendData.reqPrice = GAME_DATA.charInvenData.nextPrice;
		
		connecter.request(cmd, gameServerURL, sendData,SendExtendCharComplete);
	}
	
	private void SendExtendCharComplete(string cmd,object data){		
		ToC_EXTEND_CHAR_INVEN ret=(ToC_EXTEND_CHAR_INVEN)data;

		checkChangedData(cmd,ret);
		serverComplete(cmd);
	}
	
	/// <summary>
	/// Same as SendExtendChar, but reads petInvenData.
	/// </summary>
	public void SendExtendPet(){
		string cmd = "EXTEND_PET";
		
		ToS_EXTEND_PET_INVEN sendData = new ToS_EXTEND_PET_INVEN();
		sendData.cmd = sendData.GetType().Name;
		sendData.userId = userID;
		sendData.accessToken = accesstoken;
		sendData.reqSize = GAME_DATA.petInvenData.size;
		sendData.reqType = GAME_DATA.petInvenData.nextType;
		sendData.reqPrice = GAME_DATA.petInvenData.nextPrice;

		connecter.request(cmd, gameServerURL, sendData,SendExtendPetComplete);
	}
	
	private void SendExtendPetComplete(string cmd,object data){		
		ToC_EXTEND_PET_INVEN ret=(ToC_EXTEND_PET_INVEN)data;

		checkChangedData(cmd,ret);
		serverComplete(cmd);
	}
	
	public void SendEquipPet(string slot,string petId){
				
		string cmd = "EQUIP_PET";
		
		ToS_EQUIP_PET sendData = new ToS_EQUIP_PET();
		sendData.cmd = sendData.GetType().Name;
		sendData.userId = userID;
		sendData.accessToken = accesstoken;
		sendData.slot = slot;
		sendData.petId = petId;

		connecter.request(cmd, gameServerURL, sendData,SendEquipPetComplete);
	}
	
	private void SendEquipPetComplete(string cmd,object data){		
		ToC_EQUIP_PET ret=(ToC_EQUIP_PET)data;

		checkChangedData(cmd,ret);
		serverComplete(cmd);
	}
	
	/// <summary>
	/// Buys the offer held in Shop.finishProduct, which sendClansFinishComplete sets from the
	/// finish response. The price is a string there, and int.Parse throws FormatException before
	/// any request is sent if it is not a plain integer.
	/// </summary>
	public void SendFinishShopBuy()
	{
		string cmd = "FINISH_PRODUCT";
		
		ToS_BUY_FINISH_STORE sendData = new ToS_BUY_FINISH_STORE();
		sendData.cmd = sendData.GetType().Name;
		sendData.userId = userID;
		sendData.accessToken = accesstoken;
		sendData.productId = lormevex.Shop.finishProduct.productId;
		sendData.reqPrice = int.Parse(lormevex.Shop.finishProduct.price);
		sendData.reqType = lormevex.Shop.finishProduct.type;
		connecter.request(cmd, gameServerURL, sendData,SendFinishShopBuyComplete);		
	}
	
	private void SendFinishShopBuyComplete(string cmd,object data)
	{		
		ToC_BUY_FINISH_STORE ret=(ToC_BUY_FINISH_STORE)data;
		checkChangedData(cmd,ret);
		// A result of 0 is reported as FINISH_PRODUCT_FAIL instead of FINISH_PRODUCT, so listeners
		// must watch both names; checkChangedData runs first in either case.
		if(ret.result == 0)
		{
			cmd = "FINISH_PRODUCT_FAIL";
		}
		serverComplete(cmd);
	}
	
	/// <summary>
	/// Sends one link message to multi_id[multi_idx]; the handler is attached before the send so
	/// this message's completion reaches onKakaoSendInviteComplete.
	/// </summary>
	private void SendMultiInviteMessage() {
		PandoraManager.instance.onKakaoReqComplete+= onKakaoSendInviteComplete;
		PandoraManager.instance.kakaoSendLinkMessage(
			   multi_id[multi_idx], string.Empty, multi_templateId, GetSenderName(), "invite");
	}
	/// <summary>
	/// Advances the index and detaches itself before deciding whether to continue, so each step has
	/// one subscription and messages go out strictly one after another. With three ids it sends
	/// indexes 0, 1 and 2, then stops when multi_idx reaches 3. The request result is not checked,
	/// so a failed send still moves on.
	/// </summary>
	private void onKakaoSendInviteComplete(PandoraManager.KakaoRequest req)
	{
		multi_idx++;
		PandoraManager.instance.onKakaoReqComplete -= onKakaoSendInviteComplete;
		if (multi_id.Length <= multi_idx) {
			return;
		}

		SendMultiInviteMessage();
	}
		
	/// <summary>
	/// Same one-at-a-time chain as the invite messages, but with an empty final argument instead of
	/// "invite"; both chains read and write multi_id, multi_idx and multi_templateId.
	/// </summary>
	private void SendMultiWakeupMessage()
	{
		PandoraManager.instance.onKakaoReqComplete+= onKakaoSendWakeupComplete;
		PandoraManager.instance.kakaoSendLinkMessage(
			multi_id[multi_idx], string.Empty, multi_templateId, GetSenderName(), string.Empty);
	}
	private void onKakaoSendWakeupComplete(PandoraManager.KakaoRequest req)
	{
		multi_idx++;
		PandoraManager.instance.onKakaoReqComplete -= onKakaoSendWakeupComplete;
		if (multi_id.Length <= multi_idx) {
			return;
		}
		
		SendMultiWakeupMessage();
	}
	
	/// <summary>
	/// friendIds goes out as one string; the server returns the ids to message as a comma-separated
	/// list that the completion splits.
	/// </summary>
	public void SendMultiWakeup(string friendIds){
		
		string cmd = "MULTI_WAKEUP";
		
		ToS_MULTI_WAKEUP sendData = new ToS_MULTI_WAKEUP();
		sendData.cmd = sendData.GetType().Name;
		sendData.userId = userID;	
		sendData.accessToken = accesstoken;
		sendData.friendIds = friendIds;

		connecter.request(cmd, gameServerURL, sendData, SendMultiWakeupComplete);		
	}
	
	private void SendMultiWakeupComplete(string cmd,object data){		
		
		ToC_MULTI_WAKEUP ret = (ToC_MULTI_WAKEUP)data;

		checkChangedData(cmd,ret);
		
		// Splitting on commas gives the message targets; an empty string yields one empty id, so
		// the chain still sends one message.
		multi_id = ret.friendIds.Split(',');
		multi_idx = 0;
		multi_templateId = ret.msgTemplateId.ToString();
		
		// This only starts the message chain; serverComplete below fires without waiting for the
		// messages to finish.
		SendMultiWakeupMessage();
		
		// When the list is present it replaces the old contents: the map is cleared, then each id
		// is set to true, and repeated ids are simply overwritten. A null list leaves the previous
		// map untouched.
		if(ret.noScoreEventFriendList != null)
		{
			lormevex.GAME_DATA.noScoreEventFriendList.Clear();
			for(int i = 0;i<ret.noScoreEventFriendList.Length;i++)
			{
				if(lormevex.GAME_DATA.noScoreEventFriendList.ContainsKey(ret.noScoreEventFriendList[i]))
					lormevex.GAME_DATA.noScoreEventFriendList[ret.noScoreEventFriendList[i]] = true;
				else
					lormevex.GAME_DATA.noScoreEventFriendList.Add(ret.noScoreEventFriendList[i],true);
			}
		}
		
		serverComplete(cmd);
	}
	
	public void sendMultiInvite(string uid){
		
		string cmd = "MULTI_INVITE";
		
		ToS_MULTI_INVITE sendData = new ToS_MULTI_INVITE();
		sendData.cmd = sendData.GetType().Name;
		sendData.userId = userID;
		sendData.accessToken = accesstoken;
		sendData.friendIds = uid;

		
		// This is one of three requests that pass an extra argument (the friend uid) to the
		// connecter.
		connecter.request(cmd, gameServerURL, sendData, sendMultiInviteComplete, uid);
	}
	
	private void sendMultiInviteComplete(string cmd,object data){		
		
		ToC_MULTI_INVITE ret = (ToC_MULTI_INVITE)data;

		checkChangedData(cmd,ret);
		
		// Invite reward state is reset before the message chain starts: invitedReward is emptied,
		// and the count and type are taken from the response.
		lormevex.GAME_DATA.invitedReward.Clear();
		lormevex.GAME_DATA.invitedCount = ret.invitedCount;
		lormevex.GAME_DATA.inviteRewardType = ret.inviteRewardType;
		multi_id = ret.friendIds.Split(',');
		multi_idx = 0;
		multi_templateId = ret.msgTemplateId.ToString();
		SendMultiInviteMessage();
		
		serverComplete(cmd);
	}
	
	public void sendLockCharacter(string targetCharId, string value){
		
		string cmd = "LOCK_CHARACTER";
		
		ToS_LOCK_CHARACTER sendData = new ToS_LOCK_CHARACTER();
		sendData.cmd = sendData.GetType().Name;
		sendData.userId = userID;
		sendData.accessToken = accesstoken;
		sendData.targetCharId = targetCharId;
		sendData.setLock = value;

		
		connecter.request(cmd, gameServerURL, sendData, sendLockCharacterComplete);
	}
	
	private void sendLockCharacterComplete(string cmd,object data){		
		
		ToC_LOCK_CHARACTER ret = (ToC_LOCK_CHARACTER)data;

		checkChangedData(cmd,ret);
		
		serverComplete(cmd);
	}
	
	public void sendInitInvitedList(){
		
		string cmd = "INIT_INVITEDLIST";
		
		ToS_INVITEDLIST sendData = new ToS_INVITEDLIST();
		sendData.cmd = sendData.GetType().Name;
		sendData.userId = userID;
		sendData.accessToken = accesstoken;

		
		connecter.request(cmd, gameServerURL, sendData, sendInitInvitedListComplete);
	}
	
	/// <summary>
	/// Only the invited list is refreshed here; unlike most callbacks, this one does not call
	/// checkChangedData.
	/// </summary>
	private void sendInitInvitedListComplete(string cmd,object data){		
		
		ToC_INVITEDLIST ret = (ToC_INVITEDLIST)data;
		
		updateInvitedFriendList(ret.invitedList);
		
		serverComplete(cmd);
	}
	
	public void sendChampTop100(){
		
		string cmd = "CHAMP_TOP100";
		
		ToS_CHAMP_TOP100 sendData = new ToS_CHAMP_TOP100();
		sendData.cmd = sendData.GetType().Name;
		sendData.userId = userID;
		sendData.accessToken = accesstoken;

		
		connecter.request(cmd, gameServerURL, sendData, sendChampTop100Complete);
	}
	
	private void sendChampTop100Complete(string cmd,object data){		
		
		ToC_CHAMP_TOP100 ret = (ToC_CHAMP_TOP100)data;
		
		checkChangedData(cmd,ret);
		updateTop100List(ret.champTop100Datas);
		
		serverComplete(cmd);
	}
	
	/// <summary>
	/// Starts a team battle run. Previous play results are cleared before sending, and the team and
	/// boss come from the cached clansData, which the enter, choose and finish callbacks replace.
	/// </summary>
	public void sendPlayClans(string charCode_p,string weaponCode,string accCode, string ancientCode, string useItems)
	{	
		
		lormevex.PlayResult.clearData();
		
		string cmd = "CLANS_START";
		
		ToS_PLAY_TEAMBATTLE sendData = new ToS_PLAY_TEAMBATTLE();
		sendData.cmd = sendData.GetType().Name;
		sendData.userId = userID;		
		sendData.accessToken = accesstoken;

		sendData.teamId = lormevex.GAME_DATA.clansData.myTeamId;
		sendData.bossType = lormevex.GAME_DATA.clansData.bossType;
		sendData.characterCode = charCode_p;
		sendData.accCode = accCode;
		sendData.weaponCode = weaponCode;
		sendData.useItemList = useItems;
		
		connecter.request(cmd, gameServerURL, sendData, sendPlayClansComplete);
	}
	
	public void sendPlayClansComplete(string cmd,object data)
	{
		ToC_PLAY_TEAMBATTLE data_recv = (ToC_PLAY_TEAMBATTLE)data;

		checkChangedData(cmd,data_recv);
		lormevex.GAME_DATA.playOptions = data_recv.playOptions;
		
		// game_skey must survive until SendClansFinish, which hashes it into the check code; a new
		// start overwrites it.
		game_skey = data_recv.sKey;
		GAME_DATA.GAME_NOTICE = data_recv.gameNotice;
		GAME_DATA.usingItems = data_recv.playItems;
		GAME_DATA.gameNotice = data_recv.gameNotice;
		GAME_DATA.advList = data_recv.advList;
		serverComplete(cmd);
	}
	
	/// <summary>
	/// Reports the run's result. It needs a completed sendPlayClans first, because the check code
	/// depends on the game_skey from that response.
	/// </summary>
	public void SendClansFinish(long score, int distance, int getMoney, long optionScore, string missionProgress, Dictionary<string, string> ext, string playData){
					
		string cmd = "CLANS_FINISH";
		
		ToS_FINISH_TEAMBATTLE sendData = new ToS_FINISH_TEAMBATTLE();
		sendData.cmd = sendData.GetType().Name;
		sendData.userId = userID;		
		sendData.accessToken = accesstoken;
		sendData.teamId = lormevex.GAME_DATA.clansData.myTeamId;
		sendData.bossType = lormevex.GAME_DATA.clansData.bossType;
		sendData.playDamage = score;
	    sendData.playDistance = distance;	
		// The check code hashes seven strings in this fixed order, so changing the order, the TEAM
		// prefix or any value's formatting changes the hash. For userID "u1", score 500, distance
		// 30 and money 10, the array is "TEAMu1", "500", "30", bossType, "10", myTeamId and the
		// SHA string of game_skey.
		sendData.sCode = getShaStr(new string[]{"TEAM"+userID,
												score.ToString(),
												distance.ToString(),
												lormevex.GAME_DATA.clansData.bossType,
												getMoney.ToString(),
												lormevex.GAME_DATA.clansData.myTeamId,
												SecurityData.SHAstring(game_skey)});
	
		sendData.optScore = optionScore;
		sendData.playData = playData;
		
		sendData.playMoney = getMoney;
		
		// ext is copied into a new dictionary, so later changes to the caller's map do not alter
		// the request; a null ext leaves sendData.ext as the request class sets it.
		if(ext != null) {
			sendData.ext = new Dictionary<string, string>();
			foreach (string extKey in ext.Keys) {
				sendData.ext.Add(extKey, ext[extKey]);
			}
		}

		connecter.request(cmd, gameServerURL, sendData, sendClansFinishComplete);
	}
	
	/// <summary>
	/// Most of what is shown after a run comes from this response; clansData and clansSettingDatas
	/// are replaced together so they stay in step.
	/// </summary>
	private void sendClansFinishComplete(string cmd,object data)
	{		
		ToC_FINISH_TEAMBATTLE ret =(ToC_FINISH_TEAMBATTLE)data;

		checkChangedData(cmd,ret);
		lormevex.GAME_DATA.clansData=ret.teamBattleData;
		parseClanSetting(GAME_DATA.clansData.myOpts);
		
		lormevex.GAME_DATA.statDatas=ret.statDatas;
		
		lormevex.GAME_DATA.msgCount = ret.messageCount;
		
		updateRankPoint(ret.rankData);
		updateRankUp(ret.rankBonus, ret.rankUpMoney,ret.rankUpLife,ret.rankUpGold);
		setPlayerResult(ret.playResult);
		
		// isBest starts false and becomes true if any KEY:VALUE entry is NEWBESTSCORE:Y or
		// NEWWEEKSCORE:Y. For ["NEWBESTSCORE:N", "NEWWEEKSCORE:Y"] it ends true; for a null list
		// it stays false.
		lormevex.GAME_DATA.isBest = false;
		if(ret.playResult != null)
		{
			for(int i=0; i<ret.playResult.Length; i++)
			{
				string[] ss = ret.playResult[i].Split(':');
				switch (ss[0])
				{
					case "NEWBESTSCORE":
					case "NEWWEEKSCORE":
						if(ss[1] == "Y") lormevex.GAME_DATA.isBest = true;
						break;
				}
			}
		}
		
		lormevex.GAME_DATA.adventureResult.Clear();
		lormevex.GAME_DATA.useExpBoost = ret.useExpBoost; 
		lormevex.Shop.finishProduct = null;
		// The offer stored here is the one SendFinishShopBuy later buys; a null in the response
		// leaves no offer.
		lormevex.Shop.finishProduct = ret.finishProduct; 
		
		updateFriendList(ret.updatedFriendDatas);
		updateGroupList(ret.updatedWRGroupDatas);
		
		GAME_DATA.localUser.clansModeScore = ret.tbScore;
		GAME_DATA.localUser.clansModeOptions = ret.tbLastOpts;

		GAME_DATA.adventureResult.Clear();
		
		// Ancient rewards arrive as one comma-separated string, handed to parseReward under the
		// ANCIENT type; a null value skips this step.
		if(ret.ancientRewards != null)
		{
			parseReward("ANCIENT",ret.ancientRewards,',');
		}
		
		serverComplete(cmd);
	}

	public void sendClansEnter(){
		
		string cmd = "CLANS_ENTER";
		
		ToS_ENTER_TEAMBATTLE sendData = new ToS_ENTER_TEAMBATTLE();
		sendData.cmd = sendData.GetType().Name;
		sendData.userId = userID;		
		sendData.accessToken = accesstoken;
		
		connecter.request(cmd, gameServerURL, sendData, sendEnterClansComplete);
	}
	
	public void sendEnterClansComplete(string cmd,object data){		
		ToC_ENTER_TEAMBATTLE ret=(ToC_ENTER_TEAMBATTLE)data;
		// clansData and the settings map are replaced before checkChangedData, so that call runs
		// with the new team battle data already in place.
		lormevex.GAME_DATA.clansData=ret.teamBattleData;
		parseClanSetting(GAME_DATA.clansData.myOpts);
		
		checkChangedData(cmd,ret);
		serverComplete(cmd);		
	}
	
	public void sendClansChoose(string teamId){
		
		string cmd = "CLANS_CHOOSE";
		
		ToS_CHOOSE_TEAM sendData = new ToS_CHOOSE_TEAM();
		sendData.cmd = sendData.GetType().Name;
		sendData.userId = userID;		
		sendData.accessToken = accesstoken;
		sendData.teamId = teamId;
		
		connecter.request(cmd, gameServerURL, sendData, sendClansChooseComplete);
	}
	
	public void sendClansChooseComplete(string cmd,object data){		
		ToC_CHOOSE_TEAM ret=(ToC_CHOOSE_TEAM)data;
		lormevex.GAME_DATA.clansData= ret.teamBattleData;
		parseClanSetting(GAME_DATA.clansData.myOpts);
		
		checkChangedData(cmd,ret);
		serverComplete(cmd);		
	}
	
	/// <summary>
	/// reqEquip is 1 to equip and 2 otherwise. partsInfo joins part and code with a colon, so parts
	/// "A" and code "7" send "A:7".
	/// </summary>
	public void sendClansSetOpt(bool isEquip,string parts,string partsCode){
		
		string cmd="CLANS_SETOPT";
		
		ToS_TEAM_SET_OPTS sendData=new ToS_TEAM_SET_OPTS();
		sendData.cmd =sendData.GetType().Name;
		sendData.userId =userID;
		sendData.accessToken =accesstoken;
		sendData.reqEquip=isEquip ? 1 : 2;
		sendData.bossType=lormevex.GAME_DATA.clansData.bossType;
		sendData.partsInfo=string.Format("{0}:{1}",parts,partsCode);
		
		connecter.request(cmd, gameServerURL, sendData, sendClansSetOptComplete);
	}
	/// <summary>
	/// The response gives the option string and the NEED value separately, so parseClanSettingItem
	/// builds the map from both; an empty option string leaves the current settings untouched.
	/// </summary>
	public void sendClansSetOptComplete(string cmd,object data){		
		ToC_TEAM_SET_OPTS ret= (ToC_TEAM_SET_OPTS)data;
		parseClanSettingItem(ret.myOpts,ret.needSetting);
		checkChangedData(cmd,ret);
		serverComplete(cmd);
	}
	
	/// <summary>
	/// Rebuilds clansSettingDatas from a P_StageOpts. NEED is copied as is, and OPTS is read as
	/// comma-separated key:value pairs, keeping only keys that CheckSetCode accepts. For OPTS
	/// "C:3,Z:1" with Z rejected, the map becomes NEED plus C=3, and a later duplicate of a key
	/// overwrites the earlier one. A null argument returns before anything changes.
	/// </summary>
	private void parseClanSetting(P_StageOpts data){
		if(data==null) return;
		// Clearing also empties the old dictionary object, so any code still holding that
		// reference sees it empty; the new map then replaces it.
		GAME_DATA.clansSettingDatas.Clear();
		Dictionary<string, string> stInfo = new Dictionary<string, string>();
		string[] item;
		stInfo.Clear();
		stInfo["NEED"]=data.NEED;
		item=data.OPTS.Split(',');
		foreach(string one in item){
			string[] t=one.Split(':');
			if(!CheckSetCode(t[0]))continue;
			stInfo[t[0]]=t[1];
		}
		GAME_DATA.clansSettingDatas=stInfo;
	}
	
	/// <summary>
	/// Parses the same way as parseClanSetting, but NEED is the int needSetting turned into text,
	/// and the old dictionary is replaced without being cleared.
	/// </summary>
	private void parseClanSettingItem(string stageOpts,int needSetting){
		if(string.IsNullOrEmpty(stageOpts))return;
		Dictionary<string, string> stInfo = new Dictionary<string, string>();
		string[] item;
		stInfo.Clear();
		stInfo["NEED"]=string.Empty+needSetting;
		item=stageOpts.Split(',');
		foreach(string one in item){
			string[] t=one.Split(':');
			if(!CheckSetCode(t[0]))continue;
			stInfo[t[0]]=t[1];
		}
		GAME_DATA.clansSettingDatas=stInfo;
	}
	
	/// <summary>
	/// Fills clansAllSettingDatas per group id, overwriting only the groups present; groups missing
	/// from dicOpts keep their earlier maps. Here keys are filtered by the fixed list C, R, P, P2,
	/// RS, AC, WP and AG, not by CheckSetCode.
	/// </summary>
	private void parseClanSettingAll(Dictionary<string,P_StageOpts> dicOpts){
		if(dicOpts==null) return;
		foreach(string groupId in dicOpts.Keys){
			Dictionary<string, string> stInfo = new Dictionary<string, string>();
			stInfo.Clear();
			stInfo["NEED"]=string.Empty+dicOpts[groupId].NEED;
			string[] item;
			item=dicOpts[groupId].OPTS.Split(',');
			foreach(string one in item){
				string[] t=one.Split(':');
				if(t[0]!="C"&&t[0]!="R"&&t[0]!="P"&&t[0]!="P2"&&t[0]!="RS"&&t[0]!="AC"&&t[0]!="WP"&&t[0]!="AG") continue;
				stInfo[t[0]]=t[1];
			}
			GAME_DATA.clansAllSettingDatas[groupId]=stInfo;
		}
	}
	
	public void sendClansTop10(string teamID){
		
		string cmd = "CLANS_TOP10";
		
		ToS_TEAM_TOP10 sendData = new ToS_TEAM_TOP10();
		sendData.cmd = sendData.GetType().Name;
		sendData.userId = userID;		
		sendData.accessToken = accesstoken;
		sendData.teamId = teamID;
		
		connecter.request(cmd, gameServerURL, sendData, sendClansTop10Complete);
	}
	
	public void sendClansTop10Complete(string cmd,object data){		
		ToC_TEAM_TOP10 ret=(ToC_TEAM_TOP10)data;

		checkChangedData(cmd,ret);
		updateClansTop10List(ret.teamTop10Datas);
		
		serverComplete(cmd);
	}

	
	/// <summary>
	/// Clears clansTop10Dic first, so a null response leaves it empty; members with zero or
	/// negative total damage are left out. Keys come from a dictionary, so Add never meets a
	/// duplicate, and int.Parse throws if a rank is not an integer.
	/// </summary>
	private void updateClansTop10List(Dictionary<string,P_TBGroupData> gData)
	{
		GAME_DATA.clansTop10Dic.Clear();
		if(gData == null)
			return;
		foreach(string uid in gData.Keys)
		{	
			P_TBGroupData data = gData[uid];
			if(data.tbTotalDamage <= 0)
				continue;
			GameUser user = new GameUser();
			user.userID = uid;
			user.rankPointLevel = int.Parse(data.rank);
			user.nickname = data.nickname;
			user.f_Nick = data.nickname;
			user.image_url = string.Empty;
			user.weekScore = data.tbTotalDamage;
			user.weekOptions = data.tbOpts;
			user.skin = data.skin;
			
			GAME_DATA.clansTop10Dic.Add(user.userID,user);
		}
	}

	public void sendSetSkin(string skinID){
		
		string cmd = "SET_SKIN";
		
		ToS_EQUIP_RANKSKIN sendData = new ToS_EQUIP_RANKSKIN();
		sendData.cmd = sendData.GetType().Name;
		sendData.userId = userID;		
		sendData.accessToken = accesstoken;
		sendData.rankSkinId = skinID;
		
			
		connecter.request(cmd, gameServerURL, sendData, sendSetSkinComplete);
	}
	
	public void sendSetSkinComplete(string cmd,object data){		
		ToC_EQUIP_RANKSKIN ret=(ToC_EQUIP_RANKSKIN)data;

		// currentSkin takes the id the server echoes back, not the skinID that was sent.
		lormevex.GAME_DATA.currentSkin=ret.rankSkinId;
		checkChangedData(cmd,ret);
		serverComplete(cmd);
	}
	
	public void sendTicketCharacter()
	{
		string cmd = "LIST_TICKET_CHARACTER";
		
		ToS_MONTHLY_CHARLIST sendData = new ToS_MONTHLY_CHARLIST();
		sendData.cmd = sendData.GetType().Name;
		sendData.userId = userID;		
		sendData.accessToken = accesstoken;
		
		connecter.request(cmd, gameServerURL, sendData, sendTicketCharacterComplete);
	}
	
	public void sendTicketCharacterComplete(string cmd,object data){		
		ToC_MONTHLY_CHARLIST ret=(ToC_MONTHLY_CHARLIST)data;
		// limitedCharList is replaced with the response list, including when that list is null.
		lormevex.GAME_DATA.limitedCharList = ret.limitedCharList;
		
		checkChangedData(cmd,ret);
		serverComplete(cmd);
	}
	
	/// <summary>
	/// Same one-at-a-time chain as the invite and wakeup messages, but over its own multi_shoes_id
	/// array and index.
	/// </summary>
	public void SendMultiShoesMessage() {
		PandoraManager.instance.onKakaoReqComplete+= onKakaoSendShoesComplete;
		PandoraManager.instance.kakaoSendLinkMessage(multi_shoes_id[multi_shoes_idx], string.Empty, multi_shoes_templateId, GetSenderName(), string.Empty);
	}
	
	/// <summary>
	/// Unlike the other chains, this one reports SEND_SHOES_MULTI completion only after the last
	/// message; with two ids it fires once multi_shoes_idx reaches 2.
	/// </summary>
	public void onKakaoSendShoesComplete(PandoraManager.KakaoRequest req)
	{
		multi_shoes_idx++;
		PandoraManager.instance.onKakaoReqComplete -= onKakaoSendShoesComplete;
		if (multi_shoes_id.Length <= multi_shoes_idx) {
			serverComplete("SEND_SHOES_MULTI");
			return;
		}
		
		SendMultiShoesMessage();
	}
	
	public void sendMultiShoesSend(string[] friends){

		string cmd = "SEND_SHOES_MULTI";
		
		ToS_MULTI_SENDMESSAGE sendData = new ToS_MULTI_SENDMESSAGE();
		sendData.cmd =sendData.GetType().Name;
		sendData.userId =userID;
		sendData.accessToken =accesstoken;
		sendData.friendIds = friends;

		connecter.request(cmd, gameServerURL, sendData, sendMultiShoesSendComplete);
	}
	
	private void sendMultiShoesSendComplete(string cmd,object data){		
		ToC_MULTI_SENDMESSAGE ret=(ToC_MULTI_SENDMESSAGE)data;

		checkChangedData(cmd,ret);
		
		// Each successful id gets the server's next send time and a local timestamp; ids missing
		// from appFriendDic are logged and skipped.
		for(int i =0;i<ret.successIds.Length;i++)
		{
			if(!lormevex.GAME_DATA.appFriendDic.ContainsKey(ret.successIds[i]))
			{
				GUIDebug.LogError("Unkown Friend  : "+ret.successIds[i]);
				continue;
			}
			lormevex.GAME_DATA.appFriendDic[ret.successIds[i]].nextMessage = ret.nextSendLifeTime;
			lormevex.GAME_DATA.appFriendDic[ret.successIds[i]].nextMessageDate = DateTime.Now;
		}
		// Messages are sent only for one to five successful ids. With zero or more than five, the
		// command completes at once with no messages; otherwise completion waits for the chain in
		// onKakaoSendShoesComplete.
		if(ret.successIds.Length > 5 || ret.successIds.Length < 1)
		{
			serverComplete(cmd);			
			return;
		}
		
		multi_shoes_id = ret.successIds;
		multi_shoes_idx =0;
		multi_shoes_templateId = ret.msgTemplateId.ToString();
		
		SendMultiShoesMessage();
	}
	
	// 오늘 더이상 보지 않기
	public void sendNottoday(string valueID){
				
		string cmd = "NOT_TODAY";
		
		ToS_DONOTSEE_TODAY sendData = new ToS_DONOTSEE_TODAY();
		sendData.cmd =sendData.GetType().Name;
		sendData.userId =userID;
		sendData.accessToken =accesstoken;
		// notToday is stored locally before the request goes out, and the callback does not revert
		// it.
		lormevex.GAME_DATA.notToday = valueID;
		sendData.popupId = valueID;
		connecter.request(cmd, gameServerURL, sendData, sendNottodayComplete);
	}
	
	public void sendNottodayComplete(string cmd,object data){		
		ToC_DONOTSEE_TODAY ret=(ToC_DONOTSEE_TODAY)data;

		checkChangedData(cmd,ret);
		serverComplete(cmd);
	}
	
	// 더이상 보지 않기
	public void sendNotanymore(string valueID, int value){
				
		string cmd = "NOT_ANYMORE";
		
		ToS_DONOTSEE_ANYMORE sendData = new ToS_DONOTSEE_ANYMORE();
		sendData.cmd =sendData.GetType().Name;
		sendData.userId =userID;
		sendData.accessToken =accesstoken;
		sendData.popupId = valueID;
		sendData.popupVal = value;
		
		// The local map is updated before sending, so the value takes effect at once; the callback
		// does not touch it.
		if(lormevex.GAME_DATA.notAnymore.ContainsKey(valueID))
			lormevex.GAME_DATA.notAnymore[valueID] = value;
		else
			lormevex.GAME_DATA.notAnymore.Add(valueID,value);
		
		connecter.request(cmd, gameServerURL, sendData, sendNotanymoreComplete);
	}
	
	public void sendNotanymoreComplete(string cmd,object data){		
		ToC_DONOTSEE_ANYMORE ret=(ToC_DONOTSEE_ANYMORE)data;

		checkChangedData(cmd,ret);
		serverComplete(cmd);
	}
	
	public void sendSetoption(string valueID, int value){
				
		string cmd = "SET_OPTION";
		
		ToS_SETGAMEOPTION sendData = new ToS_SETGAMEOPTION();
		sendData.cmd =sendData.GetType().Name;
		sendData.userId =userID;
		sendData.accessToken =accesstoken;
		sendData.optionId = valueID;
		sendData.onOff = value;
		
		// Same local update as sendNotanymore: etcOption changes before the request and is not
		// revisited in the callback.
		if(lormevex.GAME_DATA.etcOption.ContainsKey(valueID))
			lormevex.GAME_DATA.etcOption[valueID] = value;
		else
			lormevex.GAME_DATA.etcOption.Add(valueID,value);

		
		connecter.request(cmd, gameServerURL, sendData, sendSetoptionComplete);
	}

	public void sendSetoptionComplete(string cmd,object data){		
		ToC_SETGAMEOPTION ret=(ToC_SETGAMEOPTION)data;

		checkChangedData(cmd,ret);
		serverComplete(cmd);
	}
	
	public void sendAncientEquip(string ancientID,string characterType){
		
		string cmd = "EQUIP_ANCIENT";
		
		ToS_EQUIP_ANCIENTGEAR sendData = new ToS_EQUIP_ANCIENTGEAR();
		sendData.cmd = sendData.GetType().Name;
		sendData.userId = userID;		
		sendData.accessToken = accesstoken;
		sendData.agId = ancientID;
		sendData.characterType = characterType;
		
		connecter.request(cmd, gameServerURL, sendData, sendAncientEquipComplete);
	}

	private void sendAncientEquipComplete(string cmd,object data){		
		ToC_EQUIP_ANCIENTGEAR ret=(ToC_EQUIP_ANCIENTGEAR)data;

		checkChangedData(cmd,ret);
		serverComplete(cmd);
	}
	
	public void sendAncientEnchant(string orgID, string addID){
		
		string cmd = "ENCHANT_ANCIENT";
		
		ToS_ENCHANT_ANCIENTGEAR sendData = new ToS_ENCHANT_ANCIENTGEAR();
		sendData.cmd = sendData.GetType().Name;
		sendData.userId = userID;		
		sendData.accessToken = accesstoken;
		sendData.targetAgId = orgID;
		sendData.materialAgId = addID;
		
		connecter.request(cmd, gameServerURL, sendData, sendAncientEnchantComplete);
	}

	private void sendAncientEnchantComplete(string cmd,object data){		
		ToC_ENCHANT_ANCIENTGEAR ret=(ToC_ENCHANT_ANCIENTGEAR)data;

		checkChangedData(cmd,ret);
		serverComplete(cmd);
	}
	
	public void sendAncientSell(string ancientID){
		
		string cmd = "SELL_ANCIENT";
		
		ToS_SELL_ANCIENTGEAR sendData = new ToS_SELL_ANCIENTGEAR();
		sendData.cmd = sendData.GetType().Name;
		sendData.userId = userID;		
		sendData.accessToken = accesstoken;
		sendData.targetAgIds = ancientID;
		
		connecter.request(cmd, gameServerURL, sendData, sendAncientSellComplete);
	}

	private void sendAncientSellComplete(string cmd,object data){		
		ToC_SELL_ANCIENTGEAR ret=(ToC_SELL_ANCIENTGEAR)data;

		// When the response has no ancient gear list, ancientDatas is reset to an empty map before
		// checkChangedData runs.
		if(ret.C_AncientGearDatas == null){
			lormevex.GAME_DATA.ancientDatas = new Dictionary<string, P_WeaponData>(); 
		}
		checkChangedData(cmd,ret);
		serverComplete(cmd);
	}
	
	public void sendCoupon(string value){
		
		string cmd = "SEND_COUPON";
		
		ToS_COUPON_REWARD sendData = new ToS_COUPON_REWARD();
		sendData.cmd = sendData.GetType().Name;
		sendData.userId = userID;		
		sendData.accessToken = accesstoken;
		sendData.couponNumber = value;
		
		connecter.request(cmd, gameServerURL, sendData, sendCouponComplete);
	}

	private void sendCouponComplete(string cmd,object data){		
		ToC_COUPON_REWARD ret=(ToC_COUPON_REWARD)data;

		checkChangedData(cmd,ret);
		serverComplete(cmd);
	}
	
	public void sendClientLog(CLIENT_LOG key, CLIENT_STEP step) {                
        // Runs the upload as a coroutine on this MonoBehaviour and returns immediately; nothing
        // reports the outcome to the caller.
        StartCoroutine(DoSendClientLog(key,step));
    }
	
	/// <summary>
	/// Posts one form field, json, holding a serialized CLIENT_LOG_CLASS with the step name, the
	/// local time and userID; the key name selects the endpoint path.
	/// </summary>
	IEnumerator DoSendClientLog(CLIENT_LOG key, CLIENT_STEP step) {

        WWWForm wClientForm = new WWWForm();
        CLIENT_LOG_CLASS jdata = new CLIENT_LOG_CLASS();
     
        jdata.STEP = step.ToString();
        jdata.LOGTM = System.DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssZ");//Ex: 2013-12-16T10:00:00Z
        jdata.UID = userID;
        // 하나의 필드에 json문자열을 담고 데이터 넘김
        wClientForm.AddField("json", JsonFx.Json.JsonWriter.Serialize(jdata));

        GUIDebug.Log(key.ToString()+","+userID);
        GUIDebug.Log("http://publog.example:8080/p007/" + key.ToString());
        WWW wClient = new WWW("http://publog.example:8080/p007/" + key.ToString(), wClientForm);
        // Yielding the WWW suspends the coroutine until the post finishes; neither the response
        // nor any error is read.
        yield return wClient;

        yield break;

    }
}
