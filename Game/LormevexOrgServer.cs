/*
 * Sends the game's server commands and turns their replies into client state and callbacks. Each
 * command fills a ToS_ object with its type name as cmd and posts it through the shared connecter
 * to the page it targets; the matching completion method casts the reply and reports through the
 * public delegates. Calls must follow a fixed order: serverCheck, then serverStart, which stores
 * authURL, then getAuth, which stores the access token and game server URL, and only then sendInit
 * and the other game commands. A purchase goes from buyItem (or one of its variants) to the
 * platform billing callback onPurchaseAuth, then to the PAYMENT request and its completion.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using JsonFx.Json;

/** 서버에 통신해 게임 플레이에 필요한 함수와 결과 값을 처리하는 클래스
 */
	
public partial class LormevexOrgServer : MonoBehaviour
{
	/// <summary>
	/// Must be assigned before the first Start runs, because Start reads its URL, game code,
	/// version and name.
	/// </summary>
	public ServerInfo _currentServerInfo;
	
	public string projectName = string.Empty;
	
	public delegate void ServerRequsetComplete(string cmd); // 데이터 비교 후처리 후, 각종 요청에 대한 응답 처리 콜백
	public delegate void ServerRequestError(string cmd, string message, int errCode, int errLevel); // 서버 요청시 에러처리 콜백
	public delegate void ServerState(string message); // 서버 상태 알림 콜백
	public ServerRequsetComplete onServerReqComplete;
	public ServerRequestError onServerReqError;
	public ServerState onServerState;
	public EventComplete onEvent;
	
	protected LORMEVEX_STATE lormevexState;
	
	/// <summary>
	/// serverCheck requests dev_check.php only for ALPHA and check.php for every other server.
	/// </summary>
	public SERVER _targetServer = SERVER.ALPHA;
	public ServerInfo[] serverList = new ServerInfo[] {
			new ServerInfo( SERVER.ALPHA ),
			new ServerInfo( SERVER.BETA ),
			new ServerInfo( SERVER.REAL )
	};
	
	/// <summary>
	/// getShaStr wraps each argument in this character, and Start sets it back to "@".
	/// </summary>
	public string secuChar = "@";
	
	/// <summary>
	/// Set by serverStart_Complete and used as the getAuth endpoint, so serverStart has to finish
	/// before getAuth.
	/// </summary>
	public string authURL = string.Empty;
	public string guestID = string.Empty;
	
	public string serverDomain = "http://gameserver.example";
	/// <summary>
	/// Start overwrites both fields; for a non-REAL server named BETA with version "1.0", clientVer
	/// becomes "1.0_BETA".
	/// </summary>
	public string gameCode = "psp";
	public string clientVer = "1.0";
	/// <summary>
	/// The version without a suffix; serverStart and getAuth put "A" in front of it, giving "A1.0".
	/// </summary>
	public string _clientVer = "1.0";
	
	/// <summary>
	/// Set by getAuthComplete; PAYMENT, REFRESHGOLD and INIT are all posted here.
	/// </summary>
	protected string gameServerURL = string.Empty;
	
	public float severTimeOutDelay = 10;
	
	public delegate void ServerCheck(int mode, string msg, string url);
	public delegate void ServerCheckForCyronexGate(CyronexGateData wmData);

	public delegate void ServerStart(int mode, string noticeMsg, string ccs, string noticeUrl, string resUrl);

	public ServerCheck onServerCheck;
	public ServerCheckForCyronexGate onServerCheckForCyronexGate;
	public ServerStart onServerStart;
	public ChangeMissionData onChangeMissionDatas;
	
	// BEGIN : SERVER CLIENT COMMAND MEMBERS
	
	[HideInInspector]
	public string userID = string.Empty;
	/// <summary>
	/// Comes from the AUTH reply and goes with every game-server command.
	/// </summary>
	protected string accesstoken = string.Empty;
	protected string game_skey = string.Empty;

	private int loginCount = 0;
	
	// END : SERVER CLIENT COMMAND MEMBERS

	private string strMissionReward = string.Empty;

	/// <summary>
	/// Scratch buffer for ConvertAosName, emptied at the start of each call.
	/// </summary>
	private string outText = string.Empty;
	
	public bool isIPHONE4_Resolution = false;
	
	private float kakaoTimeOutDelay = 5f;
	public int purchasedGold;
	
	/// <summary>
	/// Set when the app pauses and cleared by onKakaoReqComplete once it has handled an EXECURL
	/// result.
	/// </summary>
	private bool _isCheckPause = false;
	
	private Dictionary<string, string> orderDic;
	
	public string[] candidatePerkCodeList;
	public string[] getCharacters;
	public Dictionary<string, string> lastOptions;
	
	public string[] petCatalogue;
	public string[] lastUnlockedPetCodes;
	
	private string playedGameMode;
	
	public string successedCombinePetId;
	
	private bool isAutologining = false;
	
	private float checkKakaoTimeOutCount;
	private PandoraManager.KakaoRequest lastReq;
	private bool isCheckKakaoTimeout;
	private int reqKakaoInfoCount;
	
	public string[] candidateBlessCodeList;
	
	private int multi_idx;
	private string[] multi_id;
	private string multi_templateId;
	
	private int multi_shoes_idx;
	private string[] multi_shoes_id;
	private string multi_shoes_templateId;
	
	protected LormevexServerConnecter _connecter;
	/// <summary>
	/// Fetches the singleton on first access and routes its errors to ServerError, so every request
	/// made through this property reports failures there.
	/// </summary>
	protected LormevexServerConnecter connecter
	{
		get {
			if( _connecter == null ) {
				_connecter = LormevexServerConnecter.instance;
				_connecter.onServerReqError = ServerError;
			}
			return _connecter;
		}
	}

	/// <summary>
	/// Static, so the setup in Start runs once per process; later instances skip it and keep their
	/// own serialized values.
	/// </summary>
	static private bool isInitialized = false;

	private string getShaStr( params string[] args )
	{
		string[] temps = new string[args.Length];
		for( int i = 0; i < args.Length; ++i )
		{
			temps[ i ] = secuChar + args[ i ] + secuChar;
		}
		
		return SecurityData.SHAstring( string.Join( "_", temps ) );
	}
	
	private void Start()
	{
		if( isInitialized == false )
		{
			isInitialized = true;
			isInitialized = true;
			
			if( _currentServerInfo == null ) {
				lormevex.GUIDebug.LogError("please set serverInfo");
			}
			
			serverDomain = _currentServerInfo.URL;
			gameCode = _currentServerInfo.gameCode;
			clientVer = _currentServerInfo.version;
			
			if( _currentServerInfo.name != SERVER.REAL.ToString() )
			{
				clientVer = clientVer + "_" + _currentServerInfo.name;
			}
			
			_clientVer = _currentServerInfo.version;
			
			secuChar = "@";
    	
		}
		
		// Plain assignment, so this replaces any handler registered earlier instead of adding to
		// it.
		PandoraManager.instance.onKakaoReqComplete = onKakaoReqComplete;
		
		getResolution();
	}
	
	private void getResolution()
	{
		isIPHONE4_Resolution = true;
	}
	
	// BEGIN :  카카오톡 테스트 키 체크
	
	public void onKakaoReqComplete( PandoraManager.KakaoRequest kr )
	{
		if( kr == PandoraManager.KakaoRequest.EXECURL && _isCheckPause == true )
		{
			// 실행 경로 이상
			lormevex.GUIDebug.Log( "you're not first play!!" );
			lormevex.GUIDebug.Log( "Kakao ExecuteURL " + PandoraManager.instance.kakaoExecuteURL );
			
			if( PandoraManager.instance.kakaoExecuteURL.StartsWith( "kakaoevent" ) && onServerReqComplete != null )
			{
				onServerReqComplete( "RESATART" );
			}
			
			_isCheckPause = false;
		}
	}
	
	private void OnApplicationPause( bool flag )
	{
		if( flag == true )
		{
			_isCheckPause = true;
			// Clearing the URL here means the StartsWith check after resume sees only a URL set
			// since this pause.
			PandoraManager.instance.kakaoExecuteURL = string.Empty;
		}
	}
	
	// END : 카카오톡 테스트 키 체크
	
	// BEGIN : 닉네임 체크
	public string ConvertAosName( string tmpName )
	{
		// 대문자, 소문자, 숫자, 한글만 허용
		// 닉네임에 들어간 이모티콘, undefined, 특수문자 제거
		
		if( tmpName == null )
		{
			tmpName = string.Empty;
		}
		
		// Round-trips the text through UTF-32; unpaired surrogates become the encoders' default
		// replacement character, which the filter below drops.
		byte[] src = System.Text.Encoding.Unicode.GetBytes( tmpName );
		byte[] dst = System.Text.Encoding.Convert( System.Text.Encoding.Unicode, System.Text.Encoding.UTF32, src );
		
		tmpName = System.Text.Encoding.UTF32.GetString( dst );
		
			tmpName = tmpName.Replace( "\0", string.Empty );
			tmpName = tmpName.Trim();
		
		outText = string.Empty;
		
		// Keeps ASCII letters and digits and the range from U+AC00 to U+D7AF (Hangul syllables);
		// "Kim 김!😀" becomes "Kim김", because the space, the "!" and both surrogate halves of the
		// emoji fall outside it.
		foreach ( char c in tmpName)
		{
		    if( c >= 'a' && c <= 'z' ) {
		    	outText += c;
		    } else if( c >= 'A' && c <= 'Z' ) {
		    	outText += c;
		    } else if( c >= '0' && c <= '9' ) {
		    	outText += c;
		    } else if( c >= '가' && c <= '\uD7AF' ) {
		    	outText += c;
		    }
		}
		
		tmpName = outText;
		
		return tmpName;
	}
	// END : 닉네임 체크
	
	// BEGIN : 아이템 구매
	public bool isReceivePurchase
	{
		get { return PandoraManager.instance.isAbleReceivePurchase; }
		set { PandoraManager.instance.isAbleReceivePurchase = value; }
	}
	
	// 구매승인 요청 결과
	private void onPurchaseAuth( string kind, string sData, string signature )
	{
		PandoraManager.instance.onPurchaseAuth -= onPurchaseAuth;
		itemServerAuth( sData, signature );
	}
	
	// 구매승인 요청
	private void itemServerAuth( string sData, string signature )
	{
		string cmd = "PAYMENT";
		
		SignedData data = JsonReader.Deserialize<SignedData>(sData);
		lormevex.GAME_DATA.productId = data.productId;
		
		lormevex.GUIDebug.Log( "sData\n" + sData );
		lormevex.GUIDebug.Log( "signature\n" + signature );
		
		ToS_PAYMENT param = new ToS_PAYMENT();
		
		param.cmd = param.GetType().Name;
		param.userId = userID;
		param.accessToken = accesstoken;
		
		param.signedData = sData;
		param.signature = signature;
		
		connecter.request( cmd, gameServerURL, param, itemServerAuthComplete );
}
		
		/// <summary>
		/// One reply can carry both successful and failed orders, so serverComplete and
		/// ServerError("paymentFail") may both fire; order ids from both lists are consumed from
		/// the store.
		/// </summary>
		private void itemServerAuthComplete( string cmd, object data )
		{
			lormevex.GUIDebug.Log( "itemServerAuthComplete" );
	
			checkChangedData( cmd, data );
				
				ToC_PAYMENT recv = (ToC_PAYMENT)data;
				
				purchasedGold = recv.addedGold;
				
				List<string> consumDatas = new List<string>();
				
				if( recv.ok_orderIdList != string.Empty )
				{
					string[] okDatas = recv.ok_orderIdList.Split( ',' );
					
					foreach( string okData in okDatas ) {
						consumDatas.Add( okData );
					}
					
					// 선물보내기 대응
					if( !string.IsNullOrEmpty( recv.giftToIdList ) )
					{
						lormevex.GUIDebug.Log( "GIFT SENDED, START SENd MESSAGE : " + recv.giftToIdList );
						
						// Each entry has the form "id:..."; with "111:a,:b", only "111:a" is
						// recorded and only 111 gets a link message.
						string[] giftSendIds = recv.giftToIdList.Split( ',' );
						lormevex.GAME_DATA.sendedGiftIdList = new List<string>();
						
						for( int i=0; i<giftSendIds.Length; i++ )
						{
							string[] toData = giftSendIds[ i ].Split( ':' );
							
							// 조건 충족으로 대상자가 없다면 주는 사람도 못줌!
							if( !string.IsNullOrEmpty( toData[ 0 ] ) ) {
								lormevex.GAME_DATA.sendedGiftIdList.Add(giftSendIds[ i ]);
								PandoraManager.instance.kakaoSendLinkMessage( toData[ 0 ], string.Empty, recv.msgTemplateId.ToString(), GetSenderName(), "gift" );
							}
						}
					}
					
					serverComplete( cmd );
				}
				
				if( recv.failedPaymentData != string.Empty )
				{
					string[] noData = recv.failedPaymentData.Split( ',' );
					foreach( string nodata in noData ) {
						string[] data2 = nodata.Split( ':' );
						// Only the part before the first ':' of a failed entry is treated as an
						// order id.
						consumDatas.Add( data2[ 0 ] );
					}
					
					ServerError( cmd, "paymentFail" );
				}
				
				lormevex.GUIDebug.Log( " consume  " + string.Join( ",", consumDatas.ToArray() ) );
				PandoraManager.instance.consume( string.Join( ",", consumDatas.ToArray() ) );
	
				string sPaidInfo = recv.paidInfo;
				if( !string.IsNullOrEmpty( sPaidInfo ) ) {
					
					lormevex.GUIDebug.Log( "paidInfo  " + sPaidInfo );
	
					Dictionary<string, string> dicPaidInfo = new Dictionary<string, string>();
					
					// Expects "KEY:VALUE" pairs that include STORE, PRICE and UNIT;
					// "STORE:s1,PRICE:1000,UNIT:KRW" sends ("s1","1000","KRW"). A repeated key
					// makes Add throw, and a missing one makes the indexer throw.
					string[] infoArray1 = sPaidInfo.Split( ',' );
					foreach( string info1 in infoArray1 ) {
						string[] infoArray2 = info1.Split( ':' );
						dicPaidInfo.Add( infoArray2[ 0 ], infoArray2[ 1 ] );
					}
					
					PandoraManager.instance.kakaoSendPaymentInfo( dicPaidInfo[ "STORE" ], dicPaidInfo[ "PRICE" ], dicPaidInfo[ "UNIT" ] );
				}
			}
			
			/// <summary>
			/// Sends only the user id and access token; the reply is handled in
			/// sendRefreshGoldComplete.
			/// </summary>
			public void sendRefreshGold()
			{
				string cmd = "REFRESHGOLD";
				
				ToS_REFRESHGOLD param = new ToS_REFRESHGOLD();
				
				param.cmd = param.GetType().Name;
				param.userId = userID;
				param.accessToken = accesstoken;
				
				connecter.request( cmd, gameServerURL, param, sendRefreshGoldComplete );
			}
			
			/// <summary>
			/// Unlike PAYMENT, giftToIdList here is an array, and the recorded gift list is reset
			/// even when it is empty.
			/// </summary>
			private void sendRefreshGoldComplete( string cmd, object data )
			{
				checkChangedData( cmd, data );
				
				ToC_REFRESHGOLD recv = (ToC_REFRESHGOLD)data;
				
				// 선물보내기 대응
				lormevex.GUIDebug.Log( "GIFT SENDED, START SENd MESSAGE : " + recv.giftToIdList );
				
				lormevex.GAME_DATA.sendedGiftIdList = new List<string>();
				
				if( recv.giftToIdList != null && recv.giftToIdList.Length > 0 )
				{
					for( int i=0; i<recv.giftToIdList.Length; i++ )
					{
						string[] toData = recv.giftToIdList[ i ].Split( ':' );
						
						// 조건 충족으로 대상자가 없다면 주는 사람도 못줌!
						if( !string.IsNullOrEmpty( toData[ 0 ] ) ) {
							lormevex.GAME_DATA.sendedGiftIdList.Add(recv.giftToIdList[ i ]);
							PandoraManager.instance.kakaoSendLinkMessage( toData[ 0 ], string.Empty, recv.msgTemplateId.ToString(), GetSenderName(), "gift" );
						}
					}
				}
				
				// Runs before the paid-info loop, so listeners hear of completion before payment
				// info is sent.
				serverComplete( cmd );
				
				// PAID INFO
				if( recv.paidInfoList != null && recv.paidInfoList.Length > 0 )
				{
					for( int i=0; i<recv.paidInfoList.Length; i++ )
					{
						// Each element is its own "KEY:VALUE,..." string and must hold STORE,
						// PRICE and UNIT.
						string sPaidInfo = recv.paidInfoList[ i ];
						
						if( !string.IsNullOrEmpty( sPaidInfo ) ) {
							
							lormevex.GUIDebug.Log( "paidInfo  " + sPaidInfo );
		
							Dictionary<string, string> dicPaidInfo = new Dictionary<string, string>();
							
							string[] infoArray1 = sPaidInfo.Split( ',' );
							foreach( string info1 in infoArray1 ) {
								string[] infoArray2 = info1.Split( ':' );
								dicPaidInfo.Add( infoArray2[ 0 ], infoArray2[ 1 ] );
							}
							
							PandoraManager.instance.kakaoSendPaymentInfo( dicPaidInfo[ "STORE" ], dicPaidInfo[ "PRICE" ], dicPaidInfo[ "UNIT" ] );
						}
					}
				}
			}
			
			public void buyItem( string itemName )
			{
				// Removing before adding keeps a single subscription even when buy is called
				// repeatedly.
				PandoraManager.instance.onPurchaseAuth -= onPurchaseAuth;
				PandoraManager.instance.onPurchaseAuth += onPurchaseAuth; 
				
				// Tags the billing request with the buyer's id.
				string userIdStr = "USERID:" + lormevex.GAME_DATA.localUser.userID;
				
				PandoraManager.instance.inAppBillingAuth( itemName, userIdStr );
			}
			
			public void buyItemByID( string itemID )
			{
				PandoraManager.instance.onPurchaseAuth -= onPurchaseAuth;
				PandoraManager.instance.onPurchaseAuth += onPurchaseAuth;
				
				string userIdStr = "USERID:" + lormevex.GAME_DATA.localUser.userID;
				
				PandoraManager.instance.inAppBillingAuthByID( itemID, userIdStr );
			}
			
			// 선물보내기 대응
			public void giftItem( string itemID, string target_uid )
			{
				PandoraManager.instance.onPurchaseAuth -= onPurchaseAuth;
				PandoraManager.instance.onPurchaseAuth += onPurchaseAuth;
				// Tags the purchase with the gift target's id.
				string userIdStr = "GIFTTO:" + target_uid;
				
				PandoraManager.instance.inAppBillingAuthByID( itemID, userIdStr );
			}
			
			public void buySetItemByID( string itemID, string setItemCode )
			{
				PandoraManager.instance.onPurchaseAuth -= onPurchaseAuth;
				PandoraManager.instance.onPurchaseAuth += onPurchaseAuth;
				
				// Tags the purchase with the set item code.
				string userIdStr = "SETITEM:" + setItemCode;
				
				PandoraManager.instance.inAppBillingAuthByID( itemID, userIdStr );
			}
			// END : 아이템 구매
			
			// BEGIN : 점검 체크
			public void serverCheck()
			{
				// "A" on Android and "I" on every other platform.
				string os = "A";
				if( Application.platform == RuntimePlatform.Android )
					os = "A";
				else
					os = "I";
				
				lormevex.GUIDebug.Log( "SERVER CHECK" );
				// Hash checking is off for this request and is turned back on in
				// serverCheck_Complete.
				connecter.isCheckHash = false;
				
				if( _targetServer != SERVER.ALPHA )
					connecter.request( "SERVER CHECK", serverDomain + "/" + gameCode + "/check.php?OSTYPE=" + os, null, serverCheck_Complete, 20f );
				else
					connecter.request( "SERVER CHECK", serverDomain + "/" + gameCode + "/dev_check.php?OSTYPE=" + os, null, serverCheck_Complete, 20f );
			}
			
			/// <summary>
			/// Passes MODE, MSG and URL from the reply to onServerCheck.
			/// </summary>
			private void serverCheck_Complete( string cmd, object data )
			{
				lormevex.GUIDebug.Log( data.ToString() );
				
				connecter.isCheckHash = true;
				
				ToC_CHECK recv = (ToC_CHECK)data;
				
				if( onServerCheck != null )
					onServerCheck( recv.MODE, recv.MSG, recv.URL );
			}
			
			/// <summary>
			/// Follows the same hash on/off pattern as serverCheck, with a fixed gateway address,
			/// and casts the reply to CyronexGateData.
			/// </summary>
			public void serverCheckForCyronexGate()
			{
				// skip hash checking for wemegate
				connecter.isCheckHash = false;
				connecter.request( string.Empty, "http://beta-gate.example:8080/cyronex_lnc/service.json?market=google&domain=cyronex&game=200000&version=1.0.1", null, serverCheckForCyronexGate_Complete, 20f );
			}
			
			private void serverCheckForCyronexGate_Complete( string cmd, object data )
			{
				connecter.isCheckHash = true;
				
				if( onServerCheckForCyronexGate != null )
					onServerCheckForCyronexGate( (CyronexGateData)data );
			}
			// END : 점검 체크
			
			// BEGIN : 스타트
			public void serverStart( string startUrl )
			{
				// Always "A" plus _clientVer, whatever the platform, for example "A1.0".
				string os = string.Empty;

				os = "A";

				os += _clientVer;
				
				ToS_START param = new ToS_START();
				
				param.clientVersion = os;
				
				param.cmd = param.GetType().Name;
				
				// Sends no user id or token, since login has not happened yet.
				connecter.request( "SERVER START", startUrl, param, serverStart_Complete, 20f );
			}
			
			private void serverStart_Complete( string cmd, object data )
			{
				ToC_START recv = (ToC_START)data;
				
				authURL = recv.authUrl;
				
				// An empty guest id is stored as "0".
				if( string.IsNullOrEmpty( recv.guestId ) )
					recv.guestId = "0";
				
				guestID = recv.guestId;
				
				if( onServerStart != null )
					onServerStart( int.Parse( recv.noticeMode ), recv.noticeMsg, recv.ccs, recv.noticeUrl, recv.resUrl );
			}
			// END : 스타트
			
			// BEGIN : 클라 로그인
			private string getScData( string str, char c )
			{
				return str.Substring( str.IndexOf( c ) + 1 );
			}
			
			/// <summary>
			/// Rejects only an exactly empty userID; friendIDs must not be null because its Length
			/// is read.
			/// </summary>
			public void getAuth( string _userID, string kakaoToken, string[] friendIDs )
			{
				if( _userID == string.Empty ) {
					lormevex.GUIDebug.LogError( "Empty info userID : " + _userID );
					return;
				}
				string os = string.Empty;
				
				os = "A";
	
				os += _clientVer;
				
				userID = _userID;
				
				ToS_AUTH param = new ToS_AUTH();
				
				param.cmd = param.GetType().Name;
				param.userId = userID;
				
				if( !string.IsNullOrEmpty( kakaoToken ) )
					param.kakaoToken = SecurityData.EncryptData( kakaoToken, SecurityData.SHAstring( userID ).Substring( 0, 24 ), "WRKTOKEN" );
				param.clientVersion = os;
				
				// Copies the friend ids element by element into a new array of the same length.
				string[] friendIDsTmp = new string[ friendIDs.Length ];
				int count = 0;
				
				foreach( string _id in friendIDs ) {

					friendIDsTmp[ count ] = _id;
					count++;
				}
				param.friends = friendIDsTmp;
				
				param.deviceName = PandoraManager.instance.DEVICENAME;
				param.osInfo = PandoraManager.instance.OSversion;
				param.macAddress = PandoraManager.instance.MACAddress;
				param.appId = PandoraManager.instance.appID;
				param.osId = PandoraManager.instance.androidID;
				
				connecter.request( "AUTH", authURL, param, getAuthComplete, 20f );
			}
			
			/// <summary>
			/// Stores the token and game server URL that every later game command needs, then
			/// reports "AUTH".
			/// </summary>
			private void getAuthComplete( string cmd, object data )
			{
				ToC_AUTH recv = (ToC_AUTH)data;
				
				accesstoken = recv.accessToken;
				gameServerURL = recv.gameUrl;
				
				serverComplete( "AUTH" );
			}
			// END : 클라 로그인
			
			public void sendInit()
			{
				lormevex.GUIDebug.Log( "kakao ExecuteURL = " + PandoraManager.instance.kakaoExecuteURL );
				
				if( onServerState != null )
					onServerState( lormevex.ServerStateMsg.GAME_SEVER_INIT );
				
				string cmd = "INIT";
				
				ToS_INIT param = new ToS_INIT();
				
				KakaoUser localUser = PandoraManager.instance.localUser;
				
				param.cmd = param.GetType().Name;
				param.userId = userID;
				param.wrNickname = ConvertAosName( localUser.nickname );
				param.wrPicture = localUser.image_url;
				param.accessToken = accesstoken;
				
				// Forwards the launch URL only when it is a kakaoevent link.
				if (PandoraManager.instance.kakaoExecuteURL.StartsWith( "kakaoevent")) {
					param.eventParams = PandoraManager.instance.kakaoExecuteURL;
				}
				
				// PUSH MESSAGE
				param.deviceToken = PandoraManager.instance.push_RegID;
				
				lormevex.GUIDebug.Log( "-----SET DEVICETOKEN\n" + PandoraManager.instance.push_RegID );
				
				connecter.request( cmd, gameServerURL, param, sendInitComplete );
			}
		}
