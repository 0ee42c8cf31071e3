/*
 * Sends game-server requests for missions, achievements, lives, friends, options, purchases, pets,
 * events and account removal, and applies each reply to the shared lormevex.GAME_DATA state. Each
 * send method fills a ToS_ object with the user id, access token and its own fields, then passes
 * it to connecter.request along with a completion handler. Most handlers cast the reply, run
 * checkChangedData to merge the changed sections the server sent, do their own work, and call
 * serverComplete last. checkChangedData is the shared merge step for every ToC_PACKETBASE reply.
 * SetBoxRewards turns reward strings into two index-aligned lists of codes and counts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class LormevexOrgServer : MonoBehaviour {

	/// <summary>
	/// Completion handler for a mission reward request. It looks up the reward string through
	/// missionDatas_, which checkChangedData may have just replaced, so the merge has to run first.
	/// </summary>
	public void sendOpenRewardBoxComplete_Mission(string cmd, System.Object data)
	{
		ToC_MISSION_REWARD response = (ToC_MISSION_REWARD)data;

		checkChangedData(cmd, response);

		// The two lists are cleared after the merge and before decoding, so they hold only this
		// reply's rewards.
		lormevex.GAME_DATA.rewardedItems.Clear();
		lormevex.GAME_DATA.rewardedCounts.Clear();

		// Rewards are decoded when the notify list is null or has entries. They are skipped only
		// when the list is present but empty.
		if(response.C_NotifyMsgList == null || (response.C_NotifyMsgList != null && response.C_NotifyMsgList.Length > 0))
		{
			P_Mission missionData;

			// The reward string comes from the stored mission entry when one exists. Otherwise it
			// comes from the strMissionReward field.
			if(lormevex.GAME_DATA.missionDatas_.TryGetValue(response.missionId, out missionData))
			{
				if(!string.IsNullOrEmpty(missionData.reward))
					SetBoxRewards(missionData.reward);
			}
			else
			{
				if(!string.IsNullOrEmpty(strMissionReward))
					SetBoxRewards(strMissionReward);
			}
		}
		serverComplete(cmd);
	}

	/// <summary>
	/// Requests the mission box state. Its handler stores the remaining daily, weekly and monthly
	/// times.
	/// </summary>
	public void sendOpenMissionBox(){

		string cmd_p = "OPENMISSIONBOX" ;
		ToS_MISSION_DATAS dto = new ToS_MISSION_DATAS();

		dto.cmd               = dto.GetType().Name;
		dto.userId            = userID;
		dto.accessToken 		  = accesstoken;
		
		connecter.request ( cmd_p, gameServerURL, dto, sendOpenMissionBoxComplete );

	}

	public void sendOpenMissionBoxComplete(string cmd, System.Object data)
	{
		ToC_MISSION_DATAS response = (ToC_MISSION_DATAS)data;

		// The remaining times are stored before checkChangedData runs. That way, if the reply
		// carries C_MissionDatas, the onChangeMissionDatas callback receives these new values and
		// not the previous ones.
		lormevex.GAME_DATA.missionLeftTimeOfDaily = response.leftTimeOfDay;
		lormevex.GAME_DATA.missionLeftTimeOfWeekly = response.leftDayOfWeek;
		lormevex.GAME_DATA.missionLeftTimeOfMonthly = response.leftDayOfMonth;

		checkChangedData(cmd, response);
		serverComplete(cmd);
	}

	public void sendOpenRewardBox_Achievement(string achievementId)
	{
		String cmd = "OPENREWARDBOX_ACHIEVEMENT";
		ToS_ACHIEVEMENT_REWARD dto = new ToS_ACHIEVEMENT_REWARD();
		
		dto.cmd                = dto.GetType().Name;
		dto.userId             = userID;
		dto.accessToken        = accesstoken;
		dto.achievementId      = achievementId;

		connecter.request (cmd, gameServerURL, dto, sendOpenRewardBoxComplete_Achievement);
	}

	/// <summary>
	/// Completion handler for an achievement reward. Unlike the mission path, the reward string
	/// comes directly from the reply, and an empty or null string leaves both reward lists empty.
	/// </summary>
	public void sendOpenRewardBoxComplete_Achievement(string cmd, System.Object data)
	{
		ToC_ACHIEVEMENT_REWARD response = (ToC_ACHIEVEMENT_REWARD)data;
		
		checkChangedData(cmd, response);
		
		lormevex.GAME_DATA.rewardedItems.Clear();
		lormevex.GAME_DATA.rewardedCounts.Clear();
		
		if(!string.IsNullOrEmpty(response.achievementReward))
		{
			SetBoxRewards(response.achievementReward);
		}
		serverComplete(cmd);
	}
	/// <summary>
	/// Decodes a comma-separated reward string and appends one code and one count per token to
	/// rewardedItems and rewardedCounts. Every branch appends exactly once to each list, so index i
	/// in one list matches index i in the other. For example,
	/// "ITM1:3,PETTICKET:P*2,RUNE:POWER*1,PET:abc" yields codes ITM1, PETTICKETP, RST_M1, abc and
	/// counts 3, 2, 1, 1.
	/// </summary>
	void SetBoxRewards(string reward_p)
	{
		string[] rwCodes_ = reward_p.Split(',');
		
		for(int i=0; i < rwCodes_.Length ; i++){
			// Each token must contain a ':' part, because every case reads data[1]. A token
			// without one, or with a non-numeric count, throws, and tokens already decoded stay in
			// the lists.
			string[] data = rwCodes_[i].Split(':');
			switch(data[0]){
			case "ITM1" :
			case "ITM2" :
			case "ITM3" :
			case "ITM4" :
			case "MONEY" :
			case "GOLD" :
			case "LIFE" :
			case "CP" :
			case "SP" :
				lormevex.GAME_DATA.rewardedItems.Add(data[0]);
				lormevex.GAME_DATA.rewardedCounts.Add(int.Parse(data[1]));
				break;
			// The value has the form "kind*count". A kind of "P" maps to PETTICKETP, and any other
			// kind maps to PETTICKETM.
			case "PETTICKET" :
				string[] ticketData = data[1].Split('*');
				if( ticketData[0] == "P"){
					lormevex.GAME_DATA.rewardedItems.Add("PETTICKETP");
				}else{
					lormevex.GAME_DATA.rewardedItems.Add("PETTICKETM");
				}
				lormevex.GAME_DATA.rewardedCounts.Add(int.Parse(ticketData[1]));
				break;
			// Same "kind*count" form. POWER maps to RST_M1, and every other kind maps to RST_M2.
			case "RUNE" :
				string[] runeData = data[1].Split('*');
				if( runeData[0] == "POWER"){
					lormevex.GAME_DATA.rewardedItems.Add("RST_M1");
				}else{
					lormevex.GAME_DATA.rewardedItems.Add("RST_M2");
				}
				lormevex.GAME_DATA.rewardedCounts.Add(int.Parse(runeData[1]));
				break;
			// For PET and CHARACTER the part after ':' is the reward code itself, and the count is
			// fixed at 1.
			case "PET" :
			case "CHARACTER" :
				lormevex.GAME_DATA.rewardedItems.Add(data[1]);
				lormevex.GAME_DATA.rewardedCounts.Add(1);
				break;
			// The character-ticket code is taken from before the '*', and the count from after it.
			case "CHARTICKET" :
				string[] charTicketData = data[1].Split('*');
				lormevex.GAME_DATA.rewardedItems.Add(charTicketData[0]);
				lormevex.GAME_DATA.rewardedCounts.Add(int.Parse(charTicketData[1]));
				break;
			// Unlisted codes are treated like the plain "CODE:count" cases above.
			default :
				lormevex.GAME_DATA.rewardedItems.Add(data[0]);
				lormevex.GAME_DATA.rewardedCounts.Add(int.Parse(data[1]));
				break;
			}
		}
	}

	public void checkLifeTick()	{
		string cmd_p = "LIFETICK" ;
		ToS_LIFETICK dto = new ToS_LIFETICK();
		dto.cmd               = dto.GetType().Name;
		dto.userId            = userID;
		dto.accessToken 		  = accesstoken;
		
		connecter.request ( cmd_p, gameServerURL, dto, lifeTickComplete);
	}

	/// <summary>
	/// A life tick has no handling of its own. Any life change arrives through checkChangedData's
	/// LIFE player data.
	/// </summary>
	void lifeTickComplete ( string cmd, System.Object data ){
		ToC_LIFETICK response = (ToC_LIFETICK)data;
		checkChangedData(cmd, response);
		serverComplete(cmd);
	}

	/// <summary>
	/// The friend id is passed as the extra request argument, and inviteFriendComplete reads it
	/// back from response.arg.
	/// </summary>
	public void inviteFriend( string uid ){ 
		string cmd_p = "INVITEFRIEND" ;
		ToS_INVITEFRIEND dto = new ToS_INVITEFRIEND();
		dto.cmd               = dto.GetType().Name;
		dto.userId            = userID;
		dto.accessToken 		  = accesstoken;
		dto.friendId			 = uid;

		connecter.request ( cmd_p, gameServerURL, dto, inviteFriendComplete, uid );
	}
	
	/// <summary>
	/// Updates the invite counters and popup text, then sends a link message to the invited friend
	/// through PandoraManager with the reply's template id and the "invite" tag.
	/// </summary>
	void inviteFriendComplete ( string cmd, System.Object data ){
		ToC_INVITEFREIND response = (ToC_INVITEFREIND)data;
		checkChangedData(cmd, response);

		// invitedReward is emptied on every invite reply, and this handler does not refill it.
		lormevex.GAME_DATA.invitedReward.Clear();
		lormevex.GAME_DATA.invitedCount = response.invitedCount;
		lormevex.GAME_DATA.invitePopupText = response.invitePopupText;
		lormevex.GAME_DATA.inviteRewardType = response.inviteRewardType;
		
		string friendId = response.arg;
		PandoraManager.instance.kakaoSendLinkMessage( friendId, string.Empty, response.msgTemplateId.ToString(), GetSenderName(), "invite");

		serverComplete(cmd);
	}

	public void winSendLife( string uid ){ 
		sendLife(uid, true);
	}

	public void sendLife( string uid ){ 
		sendLife(uid, false);
	}
	
	/// <summary>
	/// Both public overloads end here. isWinning only adds type "WIN" to the request, and otherwise
	/// the type field keeps its default.
	/// </summary>
	public void sendLife( string uid, bool isWinning){ 
		string cmd_p = "SENDLIFE" ;
		ToS_SENDMESSAGE dto = new ToS_SENDMESSAGE();
		dto.cmd               = dto.GetType().Name;
		dto.userId            = userID;
		dto.accessToken 		  = accesstoken;
		dto.friendId			 = uid;
		
		if (isWinning) {
			dto.type = "WIN";
		}

		connecter.request ( cmd_p, gameServerURL, dto, sendLifeComplete, uid );
	}
	
	/// <summary>
	/// Completion handler for a sent life. It may send a link message, records when this friend can
	/// next be sent a life, and rebuilds the no-score event friend set.
	/// </summary>
	void sendLifeComplete ( string cmd, System.Object data ){
		ToC_SENDMESSAGE response = (ToC_SENDMESSAGE)data;
		checkChangedData(cmd, response);
		
		string MSG =  response.msgText;

		string friendId = response.arg;

		// This compares against string.Empty only, so a null msgText also sends the link message.
		if (MSG != string.Empty) {
			PandoraManager.instance.kakaoSendLinkMessage( friendId, string.Empty, response.msgTemplateId.ToString(), GetSenderName(), string.Empty);
		}

		// The friend dictionary is looked up by response.arg, the same value passed as the link
		// userID.
		if (!lormevex.GAME_DATA.appFriendDic.ContainsKey(friendId)) {
			lormevex.GUIDebug.LogError("Unkown Friend  : " + friendId);
		} else {
			// nextMessage is the server's value and nextMessageDate is the local time it arrived,
			// so both are needed together to know when the next send is allowed.
			lormevex.GAME_DATA.appFriendDic[friendId].nextMessage = response.nextSendLifeTime;
			lormevex.GAME_DATA.appFriendDic[friendId].nextMessageDate = DateTime.Now;
		}
		//---------------- no score friend event list ----------------//
		if (response.noScoreEventFriendList != null) {
			lormevex.GAME_DATA.noScoreEventFriendList.Clear ();
			for (int i = 0; i < response.noScoreEventFriendList.Length; i++) {
				if (lormevex.GAME_DATA.noScoreEventFriendList.ContainsKey (response.noScoreEventFriendList [i])) {
					lormevex.GAME_DATA.noScoreEventFriendList [response.noScoreEventFriendList [i]] = true;
				} else {
					lormevex.GAME_DATA.noScoreEventFriendList.Add (response.noScoreEventFriendList[i], true);
				}
			}
		}


		serverComplete(cmd);

	}
	
	/// <summary>
	/// The message code identifies which received life to accept. Any resulting life change is
	/// applied by checkChangedData.
	/// </summary>
	public void acceptLife( string msgCode ){
		string cmd_p = "ACCEPTLIFE" ;
		ToS_ACCEPTMESSAGE dto = new ToS_ACCEPTMESSAGE();
		dto.cmd               = dto.GetType().Name;
		dto.userId            = userID;
		dto.accessToken 		  = accesstoken;
		dto.msgCode				 = msgCode;
		
		connecter.request ( cmd_p, gameServerURL, dto, acceptLifeComplete);
	}
	
	void acceptLifeComplete ( string cmd, System.Object data ){
		ToC_ACCEPTMESSAGE response = (ToC_ACCEPTMESSAGE)data;
		checkChangedData(cmd, response);
		serverComplete(cmd);
		
	}

	public void changeOptions( Dictionary<string, string> options ){
		string cmd_p = "SAVEOPTIONS" ;
		ToS_CHANGEOPTION dto = new ToS_CHANGEOPTION();
		dto.cmd               = dto.GetType().Name;
		dto.userId            = userID;
		dto.accessToken 		  = accesstoken;
		dto.gameOptions		  = options;
		
		connecter.request ( cmd_p, gameServerURL, dto, changeOptionsComplete);
	}
	
	/// <summary>
	/// This handler does not call checkChangedData. Only the returned options are parsed, so the
	/// other shared state is left untouched by this reply.
	/// </summary>
	void changeOptionsComplete ( string cmd, System.Object data ){
		ToC_CHANGEOPTION response = (ToC_CHANGEOPTION)data;
		gameOptionParsing(response.gameOptions);
		serverComplete(cmd);
		
	}

	public void getMessages(){
		string cmd_p = "LIFEMSGLIST" ;
		ToS_MESSAGELIST dto = new ToS_MESSAGELIST();
		dto.cmd               = dto.GetType().Name;
		dto.userId            = userID;
		dto.accessToken 		  = accesstoken;
		
		connecter.request ( cmd_p, gameServerURL, dto, getMsgComplete);
	}
	
	/// <summary>
	/// Messages are parsed after the merge, so the parser sees the already-updated game data.
	/// </summary>
	void getMsgComplete ( string cmd, System.Object data ){
		ToC_MESSAGELIST response = (ToC_MESSAGELIST)data;
		checkChangedData(cmd, response);
		messageParser(response.messages);
		serverComplete(cmd);
	}

	/// <summary>
	/// Sends a character-pack purchase. A non-zero gold amount takes priority and is sent as type
	/// "M". Otherwise a non-zero ruby amount is sent as type "G". When both are zero, type and
	/// price keep their defaults.
	/// </summary>
	public void buyCharCard(  string code, int gold = 0, int ruby = 0 ) {
		string cmd_p = "BUYCHARCARD" ;
		ToS_BUYCHARACTERPACK dto = new ToS_BUYCHARACTERPACK();
		dto.cmd               = dto.GetType().Name;
		dto.userId            = userID;
		dto.accessToken 		  = accesstoken;
		dto.pack_code = code;
		if ( gold != 0 ) {
			dto.type = "M";
			dto.price = gold;
		}else if ( ruby != 0) {
			dto.type = "G";
			dto.price = ruby;
		}
		connecter.request ( cmd_p, gameServerURL, dto, buyCharCardComplete);
	}

	void buyCharCardComplete ( string cmd, System.Object data ){
		ToC_BUYCHARACTERPACK response = (ToC_BUYCHARACTERPACK)data;
		// The bought characters are kept in getCharacters for whichever caller reads them after
		// serverComplete.
		getCharacters = response.characters;
		checkChangedData(cmd, response);
		serverComplete(cmd);
	}

	public void sendCharCardBook(){
		string cmd_p = "CHAR_BOOK" ;
		ToS_CHARCATALOGUE dto = new ToS_CHARCATALOGUE();
		dto.cmd               = dto.GetType().Name;
		dto.userId            = userID;
		dto.accessToken 		  = accesstoken;
		
		connecter.request ( cmd_p, gameServerURL, dto, sendCharCardBookComplete);
	}
	
	void sendCharCardBookComplete ( string cmd, System.Object data ){
		ToC_CHARCATALOGUE response = (ToC_CHARCATALOGUE)data;
		// The catalogue codes replace the stored list outright before the general merge runs.
		lormevex.GAME_DATA.charBookDatas = response.charCodes;
		checkChangedData(cmd, response);
		serverComplete(cmd);
	}

	/// <summary>
	/// The life count v and the price M are sent with the request. Lives and currency are updated
	/// from the reply by checkChangedData.
	/// </summary>
	public void buyLife( int v, int G, int M ){
		string cmd_p = "BUYLIFE" ;
		ToS_BUYLIFE dto = new ToS_BUYLIFE();
		dto.cmd               = dto.GetType().Name;
		dto.userId            = userID;
		dto.accessToken 		  = accesstoken;
		dto.lifeCount			 = v;
		dto.price				 = M;
		connecter.request ( cmd_p, gameServerURL, dto, buyLifeComplete);
	}
	
	void buyLifeComplete ( string cmd, System.Object data ){
		ToC_BUYLIFE response = (ToC_BUYLIFE)data;
		checkChangedData(cmd, response);
		serverComplete(cmd);
	}
	
	/// <summary>
	/// The coin amount v and the price M are sent. The resulting balances come back as player data
	/// in the reply.
	/// </summary>
	public void buyCoin( int v , int M){
		string cmd_p = "BUYCOIN" ;
		ToS_BUYMONEY dto = new ToS_BUYMONEY();
		dto.cmd               = dto.GetType().Name;
		dto.userId            = userID;
		dto.accessToken 		  = accesstoken;
		dto.moneyCount		  = v;
		dto.price				 = M;
		connecter.request ( cmd_p, gameServerURL, dto, buyCoinComplete);
	}
	
	void buyCoinComplete ( string cmd, System.Object data ){
		ToC_BUYMONEY response = (ToC_BUYMONEY)data;
		checkChangedData(cmd, response);
		serverComplete(cmd);
	}

	public void sendCollectPetProduct( string petId  ){
		string cmd_p = "COLLECTPETPRODUCT" ;
		ToS_COLLECTPETPRODUCT dto = new ToS_COLLECTPETPRODUCT();
		dto.cmd               = dto.GetType().Name;
		dto.userId            = userID;
		dto.petId			 = petId;
		dto.accessToken 		  = accesstoken;
		
		connecter.request ( cmd_p, gameServerURL, dto, sendCollectPetProductComplete);
	}

	void sendCollectPetProductComplete ( string cmd, System.Object data ){
		ToC_COLLECTPETPRODUCT response = (ToC_COLLECTPETPRODUCT)data;
		checkChangedData(cmd, response);
		serverComplete(cmd);
	}

	public void sendCombinePet( string targetPetId, string materialPetId, string useItem_p ){
		string cmd_p = "COMBINEPET" ;
		ToS_COMBINEPET dto = new ToS_COMBINEPET();
		dto.cmd               = dto.GetType().Name;
		dto.userId            = userID;
		dto.mainPetId			 = targetPetId;
		dto.materialPetId	 = materialPetId;
		dto.useItem			 = useItem_p;
		dto.accessToken 		  = accesstoken;
		
		connecter.request ( cmd_p, gameServerURL, dto, sendCombinePetComplete);
	}
	
	/// <summary>
	/// The new pet id is stored in successedCombinePetId before the merge, so it is available once
	/// serverComplete signals the end of the request.
	/// </summary>
	void sendCombinePetComplete ( string cmd, System.Object data ){
		ToC_COMBINEPET response = (ToC_COMBINEPET)data;
		successedCombinePetId = response.newPetId;
		checkChangedData(cmd, response);
		serverComplete(cmd);
	}

	public void sendGift(string target_uid, int goldN){
	}
	
	void sendGiftComplete ( string cmd, System.Object data ){
	}
	
	public void acceptGift(string giftCode){
	}
	
	void acceptGiftComplete( string cmd, System.Object data){
	}

	
	public void acceptSystemGift(string giftMSG) {
	}
	void acceptSystemGift_Complete ( string cmd, System.Object data ){
	}
	
	
	public void kakaoExecuteURL(){
		PandoraManager.instance.kakaoGetExecuteStr();
	}

	public void kakaoUnregister(){
		PandoraManager.instance.kakaoUnregister();
	}
	
	/// <summary>
	/// Unregisters on the platform side first, then asks the game server to remove this user's
	/// data.
	/// </summary>
	public void unregister(){
		PandoraManager.instance.kakaoUnregister();	//유저 ID 삭제랑 별개 임.
		
 		string cmd_p = "REMOVEDATA" ;
		ToS_REMOVEDATA dto = new ToS_REMOVEDATA();
		dto.cmd               = dto.GetType().Name;
		dto.userId            = userID;
		dto.accessToken 		  = accesstoken;
		
		connecter.request ( cmd_p, gameServerURL, dto, unregisterComplete);
	}
	
	void unregisterComplete ( string cmd, System.Object data ){
		ToC_REMOVEDATA response = (ToC_REMOVEDATA)data;
		
		checkChangedData(cmd, response);
		
		serverComplete(cmd);
	}

	public void goMarket(){
		PandoraManager.instance.gotoMarket();
	}

	/// <summary>
	/// An EVT_REVIEW event with value 1 is sent before the review page opens. goReview2 does the
	/// same before its own page.
	/// </summary>
	public void goReview(){
		sendEvent ("EVT_REVIEW", 1);
		PandoraManager.instance.gotoReview();
	}

	public void goReview2(){
		sendEvent ("EVT_REVIEW", 1);
		PandoraManager.instance.gotoReview2();
	}

	/// <summary>
	/// Applies the shared sections of any reply to GAME_DATA. Each reply either replaces a section,
	/// merges it key by key, or parses it with a helper. A null section leaves the stored data
	/// alone, except systemAlertList, which is assigned unconditionally. The per-reply changed
	/// values and the notify list are reset first, so they reflect only this reply.
	/// </summary>
	protected void checkChangedData(string cmd, System.Object data){
		
		// The cast requires every reply type passed in to derive from ToC_PACKETBASE.
		ToC_PACKETBASE response = (ToC_PACKETBASE)data;
		lormevex.GAME_DATA.initChangedData();
		lormevex.GAME_DATA.notifyMsgList.Clear();

		if(response.C_NotifyMsgList != null){
			foreach(P_Message msg in response.C_NotifyMsgList)
			{
				lormevex.GAME_DATA.notifyMsgList.Add(msg);
				lormevex.GUIDebug.Log (msg);
			}
			lormevex.GUIDebug.Log(lormevex.GAME_DATA.notifyMsgList.Count);
		}

		Dictionary<string, string > C_PlayerDatas = response.C_PlayerDatas;
		Dictionary<string, P_Character > C_CharacterDatas = response.C_CharacterDatas;
		Dictionary<string, P_Ride > C_RideDatas = response.C_RideDatas;


		Dictionary <string, int> C_PetTickets = response.C_PetTickets;
		if(C_PetTickets != null){
			setData_Ticket(C_PetTickets);
		}

		Dictionary<string, int> C_CharTickets = response.C_CharTickets;
		if (C_CharTickets != null) {
			// Assigning the dictionary means GAME_DATA holds the reply's dictionary object itself,
			// not a copy.
			lormevex.GAME_DATA.charTicket = C_CharTickets;
		}

		P_PriceList C_PriceList = response.C_PriceList;
		Dictionary<string, int> C_ItemDatas = response.C_ItemDatas;

		if(response.C_LuckyPotion != null){
			lormevex.GAME_DATA.luckyPotion = response.C_LuckyPotion;
		}

		if(response.C_SpecialProduct != null){
			lormevex.GAME_DATA.specialProduct = response.C_SpecialProduct;
		}

		// This is assigned without a null check, so a reply without alerts leaves systemAlertList
		// null.
		lormevex.GAME_DATA.systemAlertList = response.C_SystemAlertList;

		// The stored dictionary is the reply's own object. Missing S, S_MAX, A and A_MAX keys are
		// added with 0, so later lookups of these four keys find an entry.
		if (response.C_CombinePetPoint != null) {
			lormevex.GAME_DATA.combinePetPoints = response.C_CombinePetPoint;
			if (!lormevex.GAME_DATA.combinePetPoints.ContainsKey ("S")) {
				lormevex.GAME_DATA.combinePetPoints.Add("S", 0);
			}
			if (!lormevex.GAME_DATA.combinePetPoints.ContainsKey ("S_MAX")) {
				lormevex.GAME_DATA.combinePetPoints.Add("S_MAX", 0);
			}
			if (!lormevex.GAME_DATA.combinePetPoints.ContainsKey ("A")) {
				lormevex.GAME_DATA.combinePetPoints.Add("A", 0);
			}
			if (!lormevex.GAME_DATA.combinePetPoints.ContainsKey ("A_MAX")) {
				lormevex.GAME_DATA.combinePetPoints.Add("A_MAX", 0);
			}
		}

		if(response.C_ActionPopup != null){
			lormevex.GAME_DATA.actionPopup = response.C_ActionPopup;
		}

		// Event data is merged by key rather than replaced. Events missing from this reply keep
		// their stored values, and events present in it overwrite their stored values.
		if ( response.C_EventDatas != null ) {
			
			if ( lormevex.GAME_DATA.eventDatas == null ) {
				lormevex.GAME_DATA.eventDatas = new Dictionary<string, Dictionary<string, string> >() ;
			}
			
			foreach ( string str in response.C_EventDatas.Keys ) {
				
				if ( !lormevex.GAME_DATA.eventDatas.ContainsKey ( str ) ){
					lormevex.GAME_DATA.eventDatas.Add( str, response.C_EventDatas[str] ) ;	
				}else{
					lormevex.GAME_DATA.eventDatas[str] = response.C_EventDatas[str] ;	
				}
			}
			
		}
		if ( response.C_PetExDatas != null ) {//펫 데이터 설정
			lormevex.GAME_DATA.petDatas = response.C_PetExDatas;
		}
		
		// Rune, accessory, fossil, weapon and ancient-gear sections all follow one pattern. Keys
		// not already stored are added to the shared relicNewList, then the whole dictionary is
		// replaced.
		if ( response.C_RuneStoneDatas != null ) {
			// New-key detection runs only when data is already stored and non-empty. A first load
			// does not mark every entry as new.
			if ( lormevex.GAME_DATA.runeStoneDatas != null && lormevex.GAME_DATA.runeStoneDatas.Count > 0) {
				foreach ( string key  in response.C_RuneStoneDatas.Keys ){
					if ( !lormevex.GAME_DATA.runeStoneDatas.ContainsKey ( key) ){
						lormevex.GAME_DATA.relicNewList.Add(key);
					}
				}
			}
			lormevex.GAME_DATA.runeStoneDatas = response.C_RuneStoneDatas;	
		}
		
		
		if ( response.C_RuneStoneZones != null ) {
			parseRuneStoneZone( response.C_RuneStoneZones );
		}
		
		if ( response.C_EquippedRunes != null ) {
			lormevex.GAME_DATA.equippedRunes = response.C_EquippedRunes;
		}
		
		if ( response.C_RuneStoneBook != null ) {
			lormevex.GAME_DATA.runeStoneBook = response.C_RuneStoneBook;
		}
		
		if ( response.C_AccessoryDatas != null ) {
			if ( lormevex.GAME_DATA.accessoryDatas != null && lormevex.GAME_DATA.accessoryDatas.Count > 0) {
				foreach ( string key  in response.C_AccessoryDatas.Keys ){
					if ( !lormevex.GAME_DATA.accessoryDatas.ContainsKey ( key) ){
						lormevex.GAME_DATA.relicNewList.Add(key);
					}
				}
			}
			lormevex.GAME_DATA.accessoryDatas = response.C_AccessoryDatas;	
		}
		
		if ( response.C_AccessoryBook != null ) {
			lormevex.GAME_DATA.accessoryBook = response.C_AccessoryBook;
		}
		
		if ( response.C_EquippedAccessory != null ) {
			lormevex.GAME_DATA.equippedAccessorys = response.C_EquippedAccessory;
		}
		
		if ( response.C_FossilDatas != null ) {
			if ( lormevex.GAME_DATA.fossilDatas != null && lormevex.GAME_DATA.fossilDatas.Count > 0) {
				foreach ( string key  in response.C_FossilDatas.Keys ){
					if ( !lormevex.GAME_DATA.fossilDatas.ContainsKey ( key) ){
						lormevex.GAME_DATA.relicNewList.Add(key);
					}
				}
			}
			lormevex.GAME_DATA.fossilDatas = response.C_FossilDatas;	
		}
		
		if ( response.C_FossilBook != null ) {
			lormevex.GAME_DATA.fossilBook = response.C_FossilBook;
		}
		
		if ( response.C_WeaponDatas != null ) {
			if ( lormevex.GAME_DATA.magicDatas != null && lormevex.GAME_DATA.magicDatas.Count > 0) {
				foreach ( string key  in response.C_WeaponDatas.Keys ){
					if ( !lormevex.GAME_DATA.magicDatas.ContainsKey ( key) ){
						lormevex.GAME_DATA.relicNewList.Add(key);
					}
				}
			}
			lormevex.GAME_DATA.magicDatas = response.C_WeaponDatas;	
		}
		
		if ( response.C_WeaponBook != null ) {
			lormevex.GAME_DATA.magicBook = response.C_WeaponBook;
		}
		
		if ( response.C_EquippedWeapons != null ) {
			lormevex.GAME_DATA.equippedMagics = response.C_EquippedWeapons;
		}
		
		if ( response.C_AncientGearDatas != null ) {
			if ( lormevex.GAME_DATA.ancientDatas != null && lormevex.GAME_DATA.ancientDatas.Count > 0) {
				foreach ( string key  in response.C_AncientGearDatas.Keys ){
					if ( !lormevex.GAME_DATA.ancientDatas.ContainsKey ( key) ){
						lormevex.GAME_DATA.relicNewList.Add(key);
					}
				}
			}
			lormevex.GAME_DATA.ancientDatas = response.C_AncientGearDatas;	
		}
		
		if ( response.C_AncientGearBook != null ) {
			lormevex.GAME_DATA.ancientBook = response.C_AncientGearBook;
		}
		
		if ( response.C_EquippedAncientGears != null ) {
			lormevex.GAME_DATA.equippedAncients = response.C_EquippedAncientGears;
		}

		if ( response.C_StageOpts != null ) {
			parseStageSettingAll ( response.C_StageOpts );
		}
		
		if (response.C_MissionDatas != null)
		{
			lormevex.GAME_DATA.missionDatas_ = response.C_MissionDatas;
			
			// The callback receives the remaining times already in GAME_DATA. Callers that change
			// those times must set them before calling this method.
			if(onChangeMissionDatas != null)
				onChangeMissionDatas(lormevex.GAME_DATA.missionLeftTimeOfDaily, lormevex.GAME_DATA.missionLeftTimeOfWeekly, lormevex.GAME_DATA.missionLeftTimeOfMonthly);
		}
		
		// Each player-data value is a comma-separated list of "KEY:value" pairs handled by the
		// matching setData_ helper. For example, GOLD "CHANGED:5,GOLD:120" sets changed_Gold to 5
		// and gold to 120. Keys not in the switch are ignored.
		if(C_PlayerDatas != null){
			foreach(string key in C_PlayerDatas.Keys){
				switch(key)
				{
				case "LIFE":
					setData_Life(C_PlayerDatas[key]);
					break;
				case "MONEY":
					setData_Money(C_PlayerDatas[key]);
					break;
				case "GOLD":
					setData_Gold(C_PlayerDatas[key]);
					break;
				case "FRIENDPOINT":
					setData_FriendPoint(C_PlayerDatas[key]);
					break;
				case "CP":
					setData_CP(C_PlayerDatas[key]);
					break;
				case "POWDER":
					setData_MagicPowder(C_PlayerDatas[key]);
					break;
				case "SP":
					setData_StagePoint(C_PlayerDatas[key]);
					break;
				case "TBKEY":
					setData_ClansTicket(C_PlayerDatas[key]);
					break;
				}
			}
		}
		
		if(C_PriceList != null){
			itemPriceParse(C_PriceList);
		}
		
		if(C_ItemDatas != null){
			itemDataParse(C_ItemDatas);
		}
		
		if(C_CharacterDatas != null){
			characterDataParse(C_CharacterDatas);
		}
		
		if(C_RideDatas != null){
			rideDataParse(C_RideDatas);
		}

		// Only a positive count is stored, so a zero or negative count never overwrites the stored
		// value.
		if ( response.C_RewardBoxCount > 0 ) {
			lormevex.GAME_DATA.rewardBoxCount = response.C_RewardBoxCount;
		}

		if (response.C_LuckyEnergy != null) {
			lormevex.Shop.luckyEnergy = response.C_LuckyEnergy.myLuckyEnergy;
			lormevex.Shop.luckyEnergyMax = response.C_LuckyEnergy.MAX_LuckyEnergy;
		}

		// Achievements are merged key by key, so entries missing from this reply keep their stored
		// values.
		if (response.C_AchievementDatas != null) {
			foreach (string key in response.C_AchievementDatas.Keys) {
				if (lormevex.GAME_DATA.achievementDatas.ContainsKey (key)) {
					lormevex.GAME_DATA.achievementDatas [key] = response.C_AchievementDatas [key];
				} else {
					lormevex.GAME_DATA.achievementDatas.Add (key, response.C_AchievementDatas [key]);
				}
			}
		}

		// Any change to runes, pets or rides sets a flag for the general achievements to be
		// refreshed.
		if ( response.C_RuneStoneDatas != null || response.C_PetExDatas != null || C_RideDatas != null ) {
			lormevex.GAME_DATA.bRefeshGeneralAchievements = true;
		}


		#region EXP BOOST
		// The next free-boost times are turned into absolute local times. For example, a
		// nextStdFreeTime of 3600 gives now plus 3600 seconds.
		if ( response.C_ExpBoost != null ) {
			lormevex.GAME_DATA.expBoost = response.C_ExpBoost;
			lormevex.GAME_DATA.timeExpboostSTD = DateTime.Now.AddSeconds( lormevex.GAME_DATA.expBoost.nextStdFreeTime );
			lormevex.GAME_DATA.timeExpboostADV = DateTime.Now.AddSeconds( lormevex.GAME_DATA.expBoost.nextAdvFreeTime );
		}
		#endregion


		#region INVEN
		if ( response.C_CharInvenData != null ) lormevex.GAME_DATA.charInvenData = response.C_CharInvenData;
		if ( response.C_PetInvenData != null ) lormevex.GAME_DATA.petInvenData = response.C_PetInvenData;
		#endregion


		#region TeamBattle Setting
		if ( response.C_TeamBattleOpts != null ) parseClanSettingAll ( response.C_TeamBattleOpts );
		#endregion

		#region Current Skin
		if (response.C_EquippedRankSkin != null) lormevex.GAME_DATA.currentSkin = response.C_EquippedRankSkin;
		#endregion

		#region CharSkinList
		// Skin keys are appended to listSkin with no duplicate check.
		if (response.C_RankSkinData != null) {
			foreach(String key in response.C_RankSkinData.Keys)
                lormevex.GAME_DATA.listSkin.Add(key);
		}
		#endregion

		#region CharSkin NotAnymore
		if (response.C_DoNotSee_AnyMore != null) {
			lormevex.GAME_DATA.notAnymore = response.C_DoNotSee_AnyMore;
		}
		#endregion

		#region CharSkin NotToday
		if (response.C_DoNotSee_Today != null) {
			lormevex.GAME_DATA.notToday = response.C_DoNotSee_Today;
		}
		#endregion


		if(response.C_GameOption != null) lormevex.GAME_DATA.etcOption = response.C_GameOption;

	}
	
	/// <summary>
	/// Parses "KEY:value" pairs for life. Each pair's value must be an integer, or int.Parse throws
	/// and later pairs are not applied.
	/// </summary>
	void setData_Life(string str){
		string[] sel = str.Split(',');
		foreach(string data in sel){
			string[] lifeData = data.Split(':');
			switch(lifeData[0]){
			case "CHANGED":
				lormevex.GAME_DATA.changed_Life = int.Parse( lifeData[1] );
				break;
			case "LIFE":
				lormevex.GAME_DATA.life = int.Parse( lifeData[1] );
				break;
			// Records the local time the countdown value arrived, so the value is measured from
			// that moment.
			case "NEXTLIFETIME": //how much nect life recovery
				lormevex.GAME_DATA.lifeTime = int.Parse( lifeData[1] );
				lormevex.GAME_DATA.lifeTimeRefreshDate = DateTime.Now;
				break;
			}
		}
		
	}

	void setData_Ticket(Dictionary <string, int> petTicket){
		lormevex.GAME_DATA.petTicket = petTicket;
	}

	void setData_Gold(string str){
		string[] sel = str.Split(',');
		foreach(string data in sel){
			string[] goldData = data.Split(':');
			switch(goldData[0]){
			case "CHANGED":
				lormevex.GAME_DATA.changed_Gold = int.Parse( goldData[1] );
				break;
			case "GOLD":
				lormevex.GAME_DATA.gold = int.Parse( goldData[1] );
				break;
			}
		}
		
	}
	
	void setData_Money(string str){
		string[] sel = str.Split(',');
		foreach(string data in sel){
			string[] moneyData = data.Split(':');
			switch(moneyData[0]){
			case "CHANGED":
				lormevex.GAME_DATA.changed_Money = int.Parse( moneyData[1] );
				break;
			case "MONEY":
				lormevex.GAME_DATA.money = int.Parse( moneyData[1] );
				break;
			}
		}
	}
	
	/// <summary>
	/// A CHANGED pair is accepted but not stored for friend points. Only the total and the points
	/// left today are kept.
	/// </summary>
	void setData_FriendPoint(string str){
		string[] sel = str.Split(',');
		foreach(string data in sel){
			string[] fpData = data.Split(':');
			switch(fpData[0]){
			case "CHANGED":
				break;
			case "FRIENDPOINT":
				lormevex.GAME_DATA.friendPoint = int.Parse( fpData[1] );
				break;
			case "LEFTTODAYPOINT":
				lormevex.GAME_DATA.friendLeftTodayPoint = int.Parse( fpData[1] );
				break;
			}
		}
		
	}
	
	void setData_CP(string str){
		string[] sel = str.Split(',');
		foreach(string data in sel){
			string[] cpData = data.Split(':');
			switch(cpData[0]){
			case "CHANGED":
				lormevex.GAME_DATA.changed_CP = int.Parse( cpData[1] );
				break;
			case "CP":
				lormevex.GAME_DATA.worldPoint = int.Parse( cpData[1] );
				break;
			}
		}
	}
	
	void setData_MagicPowder(string str){
		string[] sel = str.Split(',');
		foreach(string data in sel){
			string[] powderData = data.Split(':');
			switch(powderData[0]){
			case "POWDER":
				lormevex.GAME_DATA.magicPowder = int.Parse( powderData[1] );
				break;
			}
		}
	}
	
	void setData_StagePoint(string str){
		string[] sel = str.Split(',');
		foreach(string data in sel){
			string[] stagePointData = data.Split(':');
			switch(stagePointData[0]){
			case "CHANGED":
				lormevex.GAME_DATA.changed_SP = int.Parse( stagePointData[1] );
				break;
			case "SP":
				lormevex.GAME_DATA.stagePoint = int.Parse( stagePointData[1] );
				break;
			}
		}
	}
	
	/// <summary>
	/// Free and paid team-battle key counts are read from their pairs. A count missing from the
	/// string keeps its previous value.
	/// </summary>
	void setData_ClansTicket(string str){
		string[] sel = str.Split(',');
		foreach(string data in sel){
			string[] ticketData = data.Split(':');
			switch(ticketData[0]){
			case "FREETBKEY":
				lormevex.GAME_DATA.clansFreeTicket = int.Parse( ticketData[1] );
				break;
			case "PAIDTBKEY":
				lormevex.GAME_DATA.clansPaidTicket = int.Parse( ticketData[1] );
				break;
			}
		}
		lormevex.GAME_DATA.clansMaxPaidTicket = 5;
	}

	/// <summary>
	/// Reports an event code and integer value to the server. The reply comes back through
	/// sendEventComplete.
	/// </summary>
	public void sendEvent( string eventCode , int eventData){

		string cmd_p = "EVENT" ;
		ToS_EVENT dto = new ToS_EVENT();
		dto.cmd               = dto.GetType().Name;
		dto.userId            = userID;
		dto.accessToken 		  = accesstoken;
		dto.eventCode = eventCode;
		dto.eventValue = eventData;
		
		connecter.request ( cmd_p, gameServerURL, dto, sendEventComplete);
	}

	void sendEventComplete ( string cmd, System.Object data ){
		
		ToC_EVENT response = (ToC_EVENT)data;

		checkChangedData(cmd, response);

		// onEvent fires after the merge, so listeners see updated game data. The event value is
		// passed as a string.
		if ( onEvent != null ){
			onEvent( response.eventId, response.eventVal.ToString() );
		}

		serverComplete(cmd);
	}
}
