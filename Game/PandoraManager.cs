/*
 * Bridges a Unity game to its Android activity: each request becomes an AndroidJavaObject.Call,
 * and replies return as strings to methods here that parse them, update public fields and fire the
 * delegates the game assigns. Awake keeps one persistent instance and resolves the activity and
 * the StoreInfo for _targetStore, which later calls depend on. Start then runs one-time billing,
 * device, Kakao and push setup. Purchases map item names to store ids for the native call and
 * return as success, failure or a signed-data/signature pair. Kakao replies arrive as
 * "REQUEST^value" text or JSON that fills localUser and two friend dictionaries.
 */
using UnityEngine;
using System.Collections.Generic;

public class PandoraManager : MonoBehaviour {

    /// <summary>
    /// Kinds of Kakao request reported to onKakaoReqComplete and onKakaoReqError. kakaoComplete and
    /// kakaoError map the text before '^' onto these values, and any unmatched text falls back to
    /// LOGIN.
    /// </summary>
    public enum KakaoRequest {
        LOGINCHECK,
        LOGIN,
        LOGOUT,
        MYINFO,
        FRIENDLIST,
        UNREGISTER,
        SENDMSG,
        EXECURL,
        KAKAOAGREEMENT
    }

    /// <summary>
    /// Success handlers get only the request kind; the value text after '^' is delivered only to
    /// the error delegate.
    /// </summary>
    public delegate void KakaoRequestComplete(KakaoRequest request);
    public delegate void KakaoRequestError(KakaoRequest request, string msg);

    public delegate void PurchaseSuccessDelegate(string ItemID);
    public delegate void PurchaseFailDelegate(string msg);
    /// <summary>
    /// Receives the kind label, always "tryBillingAuth" here, with the signed data and signature
    /// once both have arrived and receiving is enabled.
    /// </summary>
    public delegate void PurchaseAuthProgress(string kind, string signedData, string signature);

    /// <summary>
    /// Entry from storeinfoList whose targetStore equals _targetStore, set in init. It is null if
    /// no entry matches, and then the store and review methods log and return.
    /// </summary>
    private StoreInfo _currentStoreInfo;
    /// <summary>
    /// Current Unity Android activity fetched in init. Every native call goes through it, so
    /// nothing that uses it can run before Awake.
    /// </summary>
    private AndroidJavaObject _activity;

    public PurchaseSuccessDelegate onPurchaseSuccess;
    public PurchaseFailDelegate onPurchaseFail;
    public PurchaseAuthProgress onPurchaseAuth;

    public KakaoRequestComplete onKakaoReqComplete;
    public KakaoRequestError onKakaoReqError;

    /// <summary>
    /// One entry per store. getStoreInfo returns the first entry whose targetStore matches, so if a
    /// store appears twice only its first entry is used.
    /// </summary>
    public StoreInfo[] storeinfoList = new StoreInfo[] { new StoreInfo(Store.AppStore), new StoreInfo(Store.GooglePlay), new StoreInfo(Store.Tstore), new StoreInfo(Store.SamSung) };
    public string androidLog = "No Log";

    /// <summary>
    /// Selects the active StoreInfo and decides which URLs, billing init call and purchase target
    /// letter are used.
    /// </summary>
    public Store _targetStore = Store.Tstore;
    public string _publicKey = string.Empty;
    public string PANDORA_VERSION = "1.6.0_kakao(kakao_1_4)";

    /// <summary>
    /// OSversion, DEVICENAME, MACAddress, AccountInfo, appID and androidID keep these defaults
    /// until setDeviceInfo parses the native device reply.
    /// </summary>
    public string OSversion = "0.0";
    public string DEVICENAME = "UNKNOWN";
    public string MACAddress = string.Empty;
    public string AccountInfo = string.Empty;

    public string appID = string.Empty;
    public string androidID = string.Empty;
    public string appReviewID = string.Empty;

    public bool isUsePush = true;
    public string sendID_android = "YOUR_GCM_SENDER_ID";
    public string push_appID = "pandora";
    /// <summary>
    /// Filled by pushRegID when the registration id arrives; stays empty until then.
    /// </summary>
    public string push_RegID = string.Empty;

    /// <summary>
    /// signedData and signature are buffered separately because they arrive in separate calls;
    /// tryBillingAuth clears both after delivering them.
    /// </summary>
    private string signedData = string.Empty;
    private string signature = string.Empty;
    /// <summary>
    /// While false, tryBillingAuth holds a complete signed-data/signature pair instead of
    /// delivering it.
    /// </summary>
    private bool _isAlbeReceivePurchase = true;

    /// <summary>
    /// getPurchasedTransaction hands out this same list instance, so callers that modify it change
    /// the manager's list.
    /// </summary>
    private List<string> transactionList = new List<string>();

    public bool isUseKakao = true;
    public string KakaoClientID = string.Empty;
    public string KakaoClientSecret = string.Empty;

    /// <summary>
    /// Access token, set by kakaoLoginComplete, kakaoCheckLoginComplete and setKakaoToken.
    /// </summary>
    public string kakaoToken = string.Empty;
    /// <summary>
    /// Set by executeURL, and by an EXECURL reply whose value is not the literal text "null".
    /// </summary>
    public string kakaoExecuteURL = string.Empty;

    /// <summary>
    /// Both are keyed by user_id as text. appFriendDic holds app_friends_info and friendDic holds
    /// friends_info from the latest friends reply, and getKakaoFriends and makeGuestInfo empty
    /// both.
    /// </summary>
    public Dictionary<string, KakaoUser> appFriendDic = new Dictionary<string, KakaoUser>();
    public Dictionary<string, KakaoUser> friendDic = new Dictionary<string, KakaoUser>();

    public KakaoUser localUser = new KakaoUser();    


    /// <summary>
    /// Set by the first Awake. isInitialized is static too, so Start's setup runs once per process
    /// even if a new manager is created later.
    /// </summary>
    private static PandoraManager _instance = null;
    private static bool isInitialized = false;
    /// <summary>
    /// Logs an error instead of throwing when read before any Awake, and still returns null.
    /// </summary>
    public static PandoraManager instance {
        get {
            if (_instance == null) {
                Debug.LogError("NULL Instace..PandoraManager");
            }
            return _instance;
        }
    }

    public AndroidJavaObject activity {
        get {
            return _activity;
        }
    }

    /// <summary>
    /// Dedicated  Function
    /// </summary>
    public bool installedCyronex = false;

    /// <summary>
    /// Opens the store page for the active store. For AppStore the iOS major version picks the URL:
    /// SystemInfo.operatingSystem is split on spaces, its last word split on dots, and the first
    /// part parsed. For example, "iPhone OS 6.1.4" gives "6.1.4" and major 6, so the first URL form
    /// is used. int.Parse throws if that part is not numeric.
    /// </summary>
    public void gotoMarket() {
        if (_currentStoreInfo == null) {
            Debug.LogError("_currentStoreInfo is NULL");
            return;
        }
        string url = string.Empty;
        switch (_targetStore) {
            case Store.AppStore:
                string[] contextValue = SystemInfo.operatingSystem.Split(' ');
                string[] version =contextValue[contextValue.Length - 1].Split('.');
                int majorVersion =int.Parse(version[0]);
                if (majorVersion < 7) {
                    url = "https://itunes.apple.com/kr/app/id" + appReviewID + "?mt=8";
                }
                else {
                    url = "https://itunes.apple.com/app/id" + appReviewID + "?mt=8";
                }
                break;

            case Store.GooglePlay:
                url = "market://details?id=" + _currentStoreInfo.appID;
                break;

            case Store.Tstore:
                // Substring(2) drops the first two characters of appID before appending, so an
                // appID of "AB123" yields the suffix "00123". appID must have at least two
                // characters, or Substring throws.
                url ="http://tsto.re/00" +  _currentStoreInfo.appID.Substring(2);
                break;

            case Store.SamSung:
                url = "samsungapps://ProductDetail/" + _currentStoreInfo.appID;
                break;
        }

        // url stays empty only when _targetStore has no case above, and then no URL is opened.
        if (url == string.Empty) {
            return;
        }

        Application.OpenURL(url);
    }

    /// <summary>
    /// Opens a fixed Google Play package page regardless of _currentStoreInfo.appID, and does
    /// nothing for any other store. The null check still requires init to have found a StoreInfo.
    /// </summary>
    public void gotoReview2() {
        if (_currentStoreInfo == null) {
            Debug.LogError("_currentStoreInfo is NULL");
            return;
        }
        if (_targetStore != Store.GooglePlay) {
            return;
        }

        string url = "market://details?id=" + "com.evvarex.windrunner2";
        Application.OpenURL(url);
    }

    /// <summary>
    /// Uses the same store selection as gotoMarket; only the AppStore URLs differ, and iOS major
    /// versions below 7 go to the review listing form.
    /// </summary>
    public void gotoReview() {
        if (_currentStoreInfo == null) {
            Debug.LogError("_currentStoreInfo is NULL");
            return;
        }
        string url = string.Empty;
        switch (_targetStore) {
            case Store.AppStore:
                string[] contextValue = SystemInfo.operatingSystem.Split(' ');
                string[] version = contextValue[contextValue.Length - 1].Split('.');
                int majorVersion = int.Parse(version[0]);
                if (majorVersion < 7) {
                    url = "itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=" + appReviewID;
                }
                else {
                    url = "https://itunes.apple.com/app/id" + appReviewID + "?mt=8";                
                }
                break;

            case Store.GooglePlay:
                url = "market://details?id=" + _currentStoreInfo.appID;
                break;

            case Store.Tstore:
                url = "http://tsto.re/00" +  _currentStoreInfo.appID.Substring(2);
                break;

            case Store.SamSung:
                url = "samsungapps://ProductDetail/" + _currentStoreInfo.appID;
                break;
        }
    
        if (url == string.Empty) {
            return;
        }

        Application.OpenURL(url);
    }

    /// <summary>
    /// Any later manager destroys its own GameObject, so the first instance, kept alive across
    /// scene loads, stays the only one.
    /// </summary>
    private void Awake() {
        if (_instance != null) {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
        if (_instance == null) {
            _instance = this;
            // init must run here, before Start, because Start's calls use activity and
            // _currentStoreInfo.
            init();
            Debug.Log("PANDORA MANAGER");  
        }
        else {
            DestroyImmediate(gameObject);        
            Debug.Log("PANDORA DESTROIED about OVERLAP");        
        }
    }

    /// <summary>
    /// Runs the native setup once per process: checkCyronex, store billing init and the device info
    /// request, then Kakao and push setup only when isUseKakao and isUsePush are set.
    /// </summary>
    private void Start() {
        if (!isInitialized) {
            isInitialized = true;
            checkCyronex();
            initIAPStore();
            getDeviceInfo();

            if (isUseKakao) {
                kakaoInit();
            }

            if (isUsePush) {
                pushServerInit();
            }
        } 
    }

    private void pushServerInit() {
        Debug.Log("-------setPush");
        // Passes push_appID and sendID_android to the native setGCM; the registration id comes
        // back later through pushRegID.
        activity.Call("setGCM", new object[] { push_appID, sendID_android });
    }

    public void setPushServerEnable(bool isEnable) {
        Debug.Log("-------gcmEnable  " + isEnable);
        activity.Call("gcmEnable", new object[]{ isEnable });
    }

	#region PUSH
	/// <summary>
	/// PUSH native call back
	/// </summary>
	/// <param name="regID">Reg I.</param>
	private void pushRegID(string regID) {
        Debug.Log("=======\n" + regID);
        push_RegID = regID;
    }

    /// <summary>
    /// title, msg and msec go to the native setLocalNotification unchanged; cancelLocalNotification
    /// calls cancelNotification with no arguments.
    /// </summary>
    public void setLocalNotification(string title, string msg, int msec) {
        activity.Call("setLocalNotification", new object[] { title, msg, msec });
    }

    public void cancelLocalNotification() {
        activity.Call("cancelNotification", new object[] { });
    }
    #endregion

    /// <summary>
    /// Already called by the first Awake. Calling it again refetches the activity and re-resolves
    /// _currentStoreInfo from the current _targetStore, which is how a changed _targetStore takes
    /// effect.
    /// </summary>
    public void init() {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        _currentStoreInfo = getStoreInfo();
    }

    /// <summary>
    /// Linear search that returns the first matching entry, or null.
    /// </summary>
    private StoreInfo getStoreInfo() {
        foreach (StoreInfo storeinfo in storeinfoList) {
            if (storeinfo.targetStore == _targetStore) {
                return storeinfo;
            }
        }
        return null;
    }

    /// <summary>
    /// Maps an item name to its store id through _currentStoreInfo._itemID. It returns the sentinel
    /// "err" when no name matches, which callers test for, and it needs _currentStoreInfo to be
    /// non-null.
    /// </summary>
    private string getItemID(string name) {
        foreach (IPAItemInfo item in _currentStoreInfo._itemID) {
            if (item.name == name) {
                return item.id;
            }
        }

        return "err";
    }
	
    /// <summary>
    /// Reverse of getItemID: maps a store id to an item name, the first match wins, and an unknown
    /// id gives "err".
    /// </summary>
    private string getItemName(string itemID) {
        foreach (IPAItemInfo item in _currentStoreInfo._itemID) {
            if (item.id == itemID) {
                return item.name;
            }
        }
        return "err";
    }

    /// <summary>
    /// The reply comes back later, through setDeviceInfo.
    /// </summary>
    public void getDeviceInfo() {
        activity.Call("getDeviceInfo");
    }

    /// <summary>
    /// Records the text in androidLog before handing it to the native echoMessage.
    /// </summary>
    public void sendMessage(string message) {
        AndroidLog(message);
        Debug.LogWarning("sendMessage");
        activity.Call("echoMessage", message);
    }

    /// <summary>
    /// Maps the Ad value to the lowercase key passed to the native regAd. A value with no case
    /// leaves kind empty, and then nothing is sent.
    /// </summary>
    public void regAd(Ad adKind, string id) {
        string kind = string.Empty;

        switch (adKind) {
            case Ad.ADAM:
                kind = "adam";
                break;

            case Ad.ADMOB:
                kind = "admob";
                break;

            case Ad.ADPOST:
                kind = "adpost";
                break;

            case Ad.CAULY:
                kind = "cauly";
                break;
        }

        if (kind == string.Empty) {
            return;
        }
        activity.Call("regAd", kind, id);
    }

    public void startAd() {
        activity.Call("startAd");
    }

    public void hideAd() {
        activity.Call("hideAd");
    }

    public void showAd() {
        activity.Call("showAd");
    }

	#region IAP
	/// <summary>
	/// IAP
	/// </summary>
    public void initIAPStore() {
        if (_currentStoreInfo == null) {
            Debug.LogError("_currentStoreInfo is NULL");
        }

        Debug.Log(_currentStoreInfo.name + "   " + _currentStoreInfo.targetStore + "   " + _currentStoreInfo.appID);
        // Uses the appID of the active StoreInfo as the billing id.
        initIAPStore(_targetStore, _currentStoreInfo.appID);
    }

    /// <summary>
    /// Only GooglePlay, Tstore and SamSung have a native init call; AppStore and any other store do
    /// nothing here.
    /// </summary>
    public void initIAPStore(Store store, string id) {
        Debug.Log("_publicKey   " + _publicKey);
        if (store == Store.GooglePlay) {
            activity.Call("initGoogleIAP", id);
        }
        else if (store == Store.Tstore) {
            activity.Call("initTstoreIAP", id);
        }
        else if (store == Store.SamSung) {
            activity.Call("initSamsungIAP", id);
        }
    }

    public void inAppBillingAuthByID(string itemID) {
        inAppBillingAuthByID(itemID, string.Empty);
    }
    /// <summary>
    /// Sends itemID as given, with no name lookup, to the native Google purchase call along with
    /// uid. Every store but GooglePlay is refused after logging.
    /// </summary>
    public void inAppBillingAuthByID(string itemID, string uid) {
        if (_currentStoreInfo == null) {
            Debug.LogError("_currentStoreInfo is NULL");
        }

        if (itemID == "err") {
            Debug.LogError(itemID + " is not found");
        }

        if (_targetStore != Store.GooglePlay) {
            Debug.LogError("IAB_Auth is Only Google Play");
            return;
        }
        Debug.Log("=============inAppBillingAuth");
        activity.Call("googlePurchaseItem", itemID, uid);
    }

    public void inAppBillingAuth(string itemName) {
        inAppBillingAuth(itemName, string.Empty);
    }

    /// <summary>
    /// Resolves itemName to an id through getItemID, then follows the same GooglePlay-only path as
    /// inAppBillingAuthByID. The overload without uid passes an empty string.
    /// </summary>
    public void inAppBillingAuth(string itemName, string uid) {
        if (_currentStoreInfo == null) {
            Debug.LogError("_currentStoreInfo is NULL");
        }

        string itemID = getItemID(itemName);
        if (itemID == "err") {
            Debug.LogError(itemName + " is not found");
        }

        if (_targetStore != Store.GooglePlay) {
            Debug.LogError("IAB_Auth is Only Google Play");
            return;
        }
        Debug.Log("=============inAppBillingAuth");
        activity.Call("googlePurchaseItem", itemID, uid);
    }

    /// <summary>
    /// Only GooglePlay has a restore call, with target letter "g".
    /// </summary>
    public void resotreIAP() {
        Debug.Log("restoreIAP");

        if(_targetStore ==Store.GooglePlay){
            activity.Call("restoreIAP", "g");
        }
    }

    public void consume(string sku) {
        Debug.Log("consume:"+sku);
        activity.Call("consume", sku);
    }

    /// <summary>
    /// orderIds is passed as one string to the native confirmOrderID.
    /// </summary>
    public void iapConfirmOrderID(string orderIds) {
        Debug.Log("iapConfirmOrderID");
        activity.Call("confirmOrderID", orderIds);
    }

    public void iapConfirmForce() {
        activity.Call("confirmForce");
    }

    public void iapConfirm_ios(string transactionID) {
    }

    /// <summary>
    /// Resolves the item name, then forwards to the store-letter overload with the active store.
    /// </summary>
    public void inAppBilling(string itemName) {
        if (_currentStoreInfo == null) {
            Debug.LogError("_currentStoreInfo is NULL");
        }

        string itemID = getItemID(itemName);
        if (itemID == "err") {
            Debug.LogError(itemName + " is not found");
        }
        Debug.Log(itemName + "  " + _targetStore + "   " + itemID);
        inAppBilling(_targetStore, itemID);
    }

    /// <summary>
    /// Maps the store to the single letter the native purchaseItem takes: GooglePlay "g", Tstore
    /// "t", SamSung "s". Any other store, AppStore included, keeps the default "g".
    /// </summary>
    public void inAppBilling(Store store, string itemID) {
        string target ="g";
        if (store == Store.GooglePlay) {
            target = "g";
        }
        else if (store == Store.Tstore) {
            target = "t";
        }
        else if (store == Store.SamSung) {
            target = "s";
        }
        activity.Call("purchaseItem", target, itemID);
    }

    /// <summary>
    /// Setting the same value does nothing. Switching to true at once retries delivery of a
    /// signed-data/signature pair that arrived while receiving was off.
    /// </summary>
    public bool isAbleReceivePurchase {
        get {
            return _isAlbeReceivePurchase;
        }
        set {
            if (_isAlbeReceivePurchase == value) {
                return;
            }

            _isAlbeReceivePurchase = value;
            if (_isAlbeReceivePurchase) {
                tryBillingAuth();
            }
        }
    }

    /// <summary>
    /// signedData and signature arrive in separate calls, in either order. Each call stores its
    /// part and retries, so delivery happens on whichever call completes the pair.
    /// </summary>
    private void _SecBillingSignedData(string _signedData) {
        signedData = _signedData;
        tryBillingAuth();
    }

    private void _SecBillingSignature(string _signature) {
        signature = _signature;
        tryBillingAuth();
    }

    /// <summary>
    /// Delivers only when both parts are non-empty and receiving is enabled, then clears both so
    /// the same pair is never delivered twice. The parts are cleared even if onPurchaseAuth is
    /// unassigned.
    /// </summary>
    private void tryBillingAuth() {
        if (signature != string.Empty && signedData != string.Empty && isAbleReceivePurchase) {
            Debug.Log("signature : " + signature + "\nsignedData : " + signedData);
            if (onPurchaseAuth != null) {
                onPurchaseAuth("tryBillingAuth", signedData, signature);
            }

            signature = string.Empty;
            signedData = string.Empty;
        }
    }
    #endregion

    private void setDeviceInfo(string msg)
    {
        // device|os|address|googleAccount|packageName|android_ID
        string[] sp = msg.Split('|');
        // Needs at least six '|'-separated fields, or indexing throws. The first field goes to
        // DEVICENAME and the second to OSversion, so "devA|9|addr|acc|pkg|id" sets DEVICENAME to
        // "devA" and OSversion to "9".
        OSversion = sp[1];
        DEVICENAME = sp[0];
        MACAddress = sp[2];
        AccountInfo = sp[3];
        appID = sp[4];
        androidID = sp[5];
    }
	
    /// <summary>
    /// Keeps only the latest message; each call replaces the previous one.
    /// </summary>
    private void AndroidLog(string newAndroidLog) {
        androidLog = newAndroidLog;
    }

    public List<string> getPurchasedTransaction() {
        return transactionList;
    }

    private void itemPurchase_Complete_AUTH(string transactionData) {    
    }

    /// <summary>
    /// Converts the store id back to an item name for onPurchaseSuccess, so an unknown id reaches
    /// the handler as "err".
    /// </summary>
    private void itemPurchase_Complete(string itemID) {
        AndroidLog("ItemPurchase :\t" + itemID);
        if (onPurchaseSuccess != null) {
            onPurchaseSuccess(getItemName(itemID));
        }
    }

    /// <summary>
    /// Passes the native error text to onPurchaseFail unchanged.
    /// </summary>
    private void itemPurchase_Error(string err) {
        AndroidLog("itemPurchase_Error :\t" + err);
        if (onPurchaseFail != null) {
            onPurchaseFail(err);
        }
    }
    
    public void startCPA(string appID) {
        activity.Call("startCPA", appID);
    }
    
    public void checkCyronex() {
        activity.Call("checkCyronex");
    }
    
    /// <summary>
    /// Uses an exact comparison: only the string "true" sets installedCyronex, and any other reply,
    /// including "True", clears it.
    /// </summary>
    private void checkCyronexComplete(string check) {
        installedCyronex = check == "true";
    }
    
    public void goCyronex(string gameCode, string platform, string userID) {
        activity.Call("goCyronex", gameCode, platform, userID);
    }

    #region Kakao
	/// <summary>
	/// Kakao
	/// </summary>
    public void kakaoInit() {
        // Passes KakaoClientID and KakaoClientSecret to the native kakaoInit; Start calls it only
        // when isUseKakao is true.
        activity.Call("kakaoInit", KakaoClientID, KakaoClientSecret);
    }

    /// <summary>
    /// Counts kakaoLogin calls since the last kakaoLogout. myKakaoInfo reads it, and on a count of
    /// exactly 4 it puts a fixed image and the nickname "[Tester]" in place of the reply's profile.
    /// </summary>
    private int kakaoLoginCount = 0;
    public void kakaoLogin() {
        kakaoLoginCount++;
        activity.Call("kakaoLogin");
    }
    public void checkKakaoLogined() {
        activity.Call("checkKakaoLogined");
    }

    /// <summary>
    /// Both dictionaries are emptied before the request, so they read as empty until
    /// kakaoFreindsComplete runs.
    /// </summary>
    public void getKakaoFriends() {
        appFriendDic.Clear();
        friendDic.Clear();
        activity.Call("getKakaoFriends");
    }

    public void getKakaoMyInfo() {
        activity.Call("getMyKakaoInfo");
    }

    public void kakaoLogout() {
        kakaoLoginCount = 0;
        activity.Call("kakaoLogout");
    }

    public void kakaoUnregister() {
        activity.Call("kakaoUnregister");
    }

    public void kakaoShowAgreementView() {
        activity.Call("kakaoShowAgreementView");
    }

    /// <summary>
    /// Four-argument form without template parameters; the dictionary overload sends an extra JSON
    /// string.
    /// </summary>
    public void kakaoSendLinkMessage(string userID, string msg, string templateID, string state) {
        activity.Call("sendKakaoLinkMessage", userID , msg, templateID, state);
    }

    /// <summary>
    /// Does the same as kakaoSendLinkMessage; the invite name leads to the same native call.
    /// </summary>
    public void kakaoSendInviteLinkMessage(string userID, string msg, string templateID, string state) {
        kakaoSendLinkMessage(userID, msg, templateID, state);
    }
    
    /// <summary>
    /// param is serialized to a JSON object with JsonFx; a null param sends an empty string
    /// instead.
    /// </summary>
    public void kakaoSendLinkMessage(string userID, string msg, string templateID, Dictionary<string, string> param, string state) {
        string _paramStr = string.Empty;

        if(param != null)        
            _paramStr = JsonFx.Json.JsonWriter.Serialize(param);

        Debug.Log(_paramStr);
        activity.Call("sendKakaoLinkMessage", userID, msg, templateID, _paramStr, state);
    }  

    public void kakaoSendInviteLinkMessage(string userID, string msg, string templateID, Dictionary<string, string> param, string state) {
        kakaoSendLinkMessage(userID, msg, templateID, param, state);
    }    

    /// <summary>
    /// A null or empty templateID falls back to the plain-message path. Otherwise a state of
    /// exactly "invite" takes the invite link path and any other state takes the link path, and
    /// both end in sendKakaoLinkMessage.
    /// </summary>
    public void kakaoSendMessage(string userID, string msg, string state,  string templateID) {
        if (string.IsNullOrEmpty(templateID)) {
            kakaoSendMessage(userID, msg, state);
            return;
        }

        if (state == "invite") {
            kakaoSendInviteLinkMessage(userID, msg, templateID, state);
        }
        else {
            kakaoSendLinkMessage(userID, msg, templateID, state);
        }
    }

    /// <summary>
    /// long.Parse needs userID to be a decimal number and throws FormatException otherwise. The
    /// false argument is the only difference from kakaoSendRoomMessage, which passes true.
    /// </summary>
    public void kakaoSendMessage(string userID, string msg, string state) {
        Debug.LogError("Don't use this methode");
        activity.Call("sendKakaoMessage", long.Parse(userID), false, msg, state);
    }

    public void kakaoSendRoomMessage(string userID, string msg, string state) {
        Debug.LogError("Don't use this methode");
        activity.Call("sendKakaoMessage", long.Parse(userID), true, msg, state);
    }

    /// <summary>
    /// Makes no native call. kakaoComplete receives text without '^' and returns, so no delegate
    /// fires.
    /// </summary>
    public void kakaoSendPaymentInfo(string platform, string price, string currency) {
        Debug.LogError("Don't use this methode");
        Debug.LogError("sednPaymentInfo is not used call. Please remove this.");
        kakaoComplete("sendKakaoPaymentInfo");        
    }

    public void kakaoGetExecuteStr() {
        activity.Call("getExecuteURL");
    }

    /// <summary>
    /// Overload for callbacks that carry no message text.
    /// </summary>
    private void requestCallback(bool success, KakaoRequest kr) {
        requestCallback(success, kr, string.Empty);
    }

    /// <summary>
    /// Unassigned delegates are skipped silently.
    /// </summary>
    private void requestCallback(bool success, KakaoRequest kr, string msg) {
        if (success) {
            if (onKakaoReqComplete != null) {
                onKakaoReqComplete(kr);
            }
        }
        else {
            if (onKakaoReqError != null) {
                onKakaoReqError(kr, msg);
            }
        }
    }

    /// <summary>
    /// Public entry for the agreement result; it is parsed exactly like any other completion
    /// message.
    /// </summary>
    public void kakaoAgreementComplete(string msg)
    {
        kakaoComplete(msg);
    }
    /// <summary>
    /// Parses "REQUEST^value" by splitting at the first '^', so "EXECURL^a^b" gives request
    /// "EXECURL" and value "a^b". Text without '^' is ignored. Unknown request names are reported
    /// as LOGIN, and every reply that parses is reported as a success.
    /// </summary>
    private void kakaoComplete(string msg) {
        Debug.Log("UNITY MSG   " + msg);
        int splitIdx = msg.IndexOf("^");
        if (splitIdx < 0) return;

        string request = msg.Substring(0, splitIdx);
        string value = msg.Substring(msg.IndexOf("^") + 1);

        KakaoRequest kakaoRequest = KakaoRequest.LOGIN;
        switch (request) {
            case "MYINFO":
                kakaoRequest = KakaoRequest.MYINFO;
                break;

            case "FRIENDS":
                kakaoRequest = KakaoRequest.FRIENDLIST;
                break;
            
            case "LOGIN":
                kakaoRequest = KakaoRequest.LOGIN;
                break;

            case "LOGINCHECK":
                kakaoRequest = KakaoRequest.LOGINCHECK;
                break;

            case "LOGOUT":
                kakaoRequest = KakaoRequest.LOGOUT;
                break;

            case "UNREGISTER":
                kakaoRequest = KakaoRequest.UNREGISTER;
                break;

            case "SENDMSG":
                kakaoRequest = KakaoRequest.SENDMSG;
                break;

            case "EXECURL":
                kakaoRequest = KakaoRequest.EXECURL;
                // The literal text "null" means no URL, so the previous kakaoExecuteURL is kept.
                if (value != "null") {
                    kakaoExecuteURL = value;
                }
                break;

            case "KAKAOAGREEMENT":
                kakaoRequest = KakaoRequest.KAKAOAGREEMENT;
                break;
        }

        requestCallback(true, kakaoRequest, value);
    }

    /// <summary>
    /// Uses the same parsing and request mapping as kakaoComplete, but reports an error carrying
    /// the value text. msg must contain '^'.
    /// </summary>
    private void kakaoError(string msg) {
        string request = msg.Substring(0, msg.IndexOf("^"));
        string value = msg.Substring(msg.IndexOf("^") + 1);

        KakaoRequest kakaoRequest = KakaoRequest.LOGIN;
        switch (request) {
            case "MYINFO":
                kakaoRequest = KakaoRequest.MYINFO;
                break;

            case "FRIENDS":
                kakaoRequest = KakaoRequest.FRIENDLIST;
                break;
            
            case "LOGIN":
                kakaoRequest = KakaoRequest.LOGIN;
                break;

            case "LOGINCHECK":
                kakaoRequest = KakaoRequest.LOGINCHECK;
                break;

            case "LOGOUT":
                kakaoRequest = KakaoRequest.LOGOUT;
                break;

            case "UNREGISTER":
                kakaoRequest = KakaoRequest.UNREGISTER;
                break;

            case "SENDMSG":
                kakaoRequest = KakaoRequest.SENDMSG;
                break;

            case "EXECURL":
                kakaoRequest = KakaoRequest.EXECURL;
                break;

            case "KAKAOAGREEMENT":
                kakaoRequest = KakaoRequest.KAKAOAGREEMENT;
                break;
        }
        requestCallback(false, kakaoRequest, value);
    }

    /// <summary>
    /// Stores the URL exactly as received, with no "null" check.
    /// </summary>
    private void executeURL(string execURL) {
        Debug.Log("executeURL   " + execURL);
        kakaoExecuteURL = execURL;
    }

    // loginKakao callback
    private void kakaoLoginComplete(string msg) {
        // Reads the access_token field of the JSON reply through KakaoToken before reporting LOGIN
        // success.
        KakaoToken kt = JsonFx.Json.JsonReader.Deserialize<KakaoToken>(msg);
        kakaoToken = kt.access_token;
        requestCallback(true, KakaoRequest.LOGIN);
    }

    /// <summary>
    /// Empty text is ignored, so an existing token is kept. The log line only shows whether the new
    /// token equals the current one.
    /// </summary>
    private void setKakaoToken(string msg) {
        Debug.Log("setKakaoToken   " + (kakaoToken == msg));
        if (msg == string.Empty) {
            return;
        }
        kakaoToken = msg;
    }

    /// <summary>
    /// Stores msg even when it is empty, which setKakaoToken does not, then reports LOGINCHECK
    /// success.
    /// </summary>
    private void kakaoCheckLoginComplete(string msg) {
        kakaoToken = msg;
        requestCallback(true, KakaoRequest.LOGINCHECK);
    }

    /// <summary>
    /// Saves the raw JSON under the PlayerPrefs key "kakaoMyinfo" before parsing, then fills
    /// localUser. userID and messageBlock always come from the reply.
    /// </summary>
    public void myKakaoInfo(string msg) {
        PlayerPrefs.SetString("kakaoMyinfo", msg);

        KakaoJsonUser jsonUser = JsonFx.Json.JsonReader.Deserialize<KakaoJsonUser>(msg);
        
        if (kakaoLoginCount == 4) {
            localUser.image_url  = "http://images.example/th/profile_110x110_c.jpg";
            localUser.nickname = "[Tester]";
            localUser.f_Nick = localUser.nickname;
        }
        else {
            localUser.image_url = jsonUser.profile_image_url;
            localUser.nickname = jsonUser.nickname;
            localUser.f_Nick = localUser.nickname;
        }
        // user_id is a long in the JSON and becomes text here, the same form used for the friend
        // dictionary keys.
        localUser.userID = jsonUser.user_id.ToString();
        localUser.messageBlock = jsonUser.message_blocked;

        requestCallback(true, KakaoRequest.MYINFO);
    }

    /// <summary>
    /// Fills localUser for a player without Kakao login and clears both friend dictionaries; no
    /// request callback fires.
    /// </summary>
    public void makeGuestInfo(string guestID) {
        localUser.image_url = string.Empty;
        localUser.nickname = "GUEST";
        localUser.f_Nick = "GUEST";
        localUser.userID = guestID;
        localUser.messageBlock = true;

        appFriendDic.Clear();
        friendDic.Clear();
    }

    /// <summary>
    /// Rebuilds both friend dictionaries from the JSON reply, then reports FRIENDLIST success. A
    /// null msg is treated as empty text.
    /// </summary>
    public void kakaoFreindsComplete(string msg) {
        appFriendDic.Clear();
        friendDic.Clear();

        if (msg == null) {
            msg = string.Empty;
        }
        // Round-trips the text through UTF-16 and UTF-32 bytes. Well-formed text comes back
        // unchanged, while unpaired surrogates are replaced by the decoder's replacement
        // character.
        byte[] encodeBytes = System.Text.Encoding.Unicode.GetBytes(msg);
        byte[] toBytes = System.Text.Encoding.Convert(System.Text.Encoding.Unicode, System.Text.Encoding.UTF32, encodeBytes);
        msg = System.Text.Encoding.UTF32.GetString(toBytes);

        // Stores the converted JSON under "kakaoFreinds" before parsing.
        PlayerPrefs.SetString("kakaoFreinds", msg);
        Debug.Log(PlayerPrefs.GetString("kakaoFreinds"));

        KakaoFriendsList fList = JsonFx.Json.JsonReader.Deserialize<KakaoFriendsList>(msg);

        // Both arrays must be present in the JSON; a missing key leaves the field null, and
        // reading Length then throws.
        if (fList.app_friends_info.Length <= 0)
            Debug.LogWarning("appFreindList is null");

        if (fList.friends_info.Length <= 0)
            Debug.LogWarning("freindList is null");



        if (fList.app_friends_info.Length > 0) {
            int length = fList.app_friends_info.Length;

            for (int i = 0; i < length; i++) {
                KakaoUser aKakaoUser = new KakaoUser();
                KakaoJsonUser jsonUser = fList.app_friends_info[i];

                aKakaoUser.image_url = jsonUser.profile_image_url;
                aKakaoUser.nickname = jsonUser.nickname;
                aKakaoUser.userID = jsonUser.user_id.ToString();
                aKakaoUser.f_Nick = jsonUser.friend_nickname;

                // An empty friend_nickname falls back to the account nickname, while a null one
                // stays null.
                if (aKakaoUser.f_Nick == string.Empty)
                    aKakaoUser.f_Nick = aKakaoUser.nickname;

                aKakaoUser.messageBlock = jsonUser.message_blocked;

                if (aKakaoUser == null)
                    Debug.Log("KakaoUser data is null");
                // Add throws ArgumentException if the same user_id appears twice in a list; the
                // same holds for friendDic below.
                appFriendDic.Add(aKakaoUser.userID, aKakaoUser);
            }
        }

        if (fList.friends_info.Length > 0) {
            int length = fList.friends_info.Length;

            for (int i = 0; i < length; i++) {
                KakaoUser aKakaoUser = new KakaoUser();
                KakaoJsonUser jsonUser = fList.friends_info[i];

                aKakaoUser.image_url = jsonUser.profile_image_url;
                aKakaoUser.nickname = jsonUser.nickname;
                aKakaoUser.userID = jsonUser.user_id.ToString();
                aKakaoUser.f_Nick = jsonUser.friend_nickname;

                if (aKakaoUser.f_Nick == string.Empty)
                    aKakaoUser.f_Nick = aKakaoUser.nickname;
                aKakaoUser.messageBlock = jsonUser.message_blocked;
                friendDic.Add(aKakaoUser.userID, aKakaoUser);
            }
        }

        requestCallback(true, KakaoRequest.FRIENDLIST);
    }

    #endregion
}

/// <summary>
/// Per-store settings edited in the inspector: the store's app id and the list pairing item names
/// with store ids. name is hidden and set from the enum by the constructor.
/// </summary>
[System.Serializable]
public class StoreInfo {
    [HideInInspector]
    public string name;
    public string appID="empty";
    public Store targetStore = Store.Tstore;
    public List<IPAItemInfo> _itemID = new List<IPAItemInfo>();

    public StoreInfo(Store s) {
        name = s.ToString();
        targetStore = s;
    }
}

/// <summary>
/// One purchasable item: name is what the game passes in, id is what the store receives.
/// </summary>
[System.Serializable]
public class IPAItemInfo {
    public string name = "new Item";
    public string id = "none";
}

/// <summary>
/// Target of JsonFx deserialization; field names match the JSON keys of the user replies.
/// </summary>
public class KakaoJsonUser
{
    public string nickname;
    public string profile_image_url;
    public long user_id;
    public bool message_blocked;
    public string friend_nickname;
}
/// <summary>
/// Two arrays from the friends reply: app_friends_info fills appFriendDic and friends_info fills
/// friendDic.
/// </summary>
public class KakaoFriendsList
{
    public KakaoJsonUser[] app_friends_info;
    public KakaoJsonUser[] friends_info;
}
/// <summary>
/// Only access_token is read from the login reply.
/// </summary>
public class KakaoToken
{
    public string access_token;
}
