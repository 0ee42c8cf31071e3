/*
 * Runs one on-screen window that shows queued modal popups, the in-game shop, a card-reveal panel,
 * starter-pack panels, a coupon box and a shutdown fade. Every static OpenPopup overload builds a
 * PopupData and appends it to popupDatas. Open shows entry 0 and picks a sub-panel from its type
 * string, and RestoreBtns then sets its buttons. Close removes entry 0 and either opens the next
 * entry or hides the panel and, if nothing else is showing, the window. Opening anything turns the
 * camera and game object on. CheckAllClose, CloseShop, CheckPopupClose and _HideLoadingProgress2
 * each turn them off only when their own set of panels is inactive. The shop keeps _shopType,
 * oldType and _page; RefreshShop rebuilds tabs and slots from ShopDatas, and OnBtnBuyItem turns a
 * clicked slot back into an item index and sends the purchase through NetworkManager. Awake has to
 * run before any static call, because it sets _instance, creates the queue and wires the button
 * handlers.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UISystemPopup : MonoBehaviour
{
    /// <summary>
    /// Callback type stored with each popup. It takes no arguments, so any context a caller needs
    /// must be captured in the delegate itself, for example by a lambda or an instance method.
    /// </summary>
    public delegate void ExcuteAfterClose();

    public const string NOT_VIEW = "NOT_VIEW";
    public const string NOT_VIEW_DAY = "NOT_VIEW_DAY";

    /// <summary>
    /// These type strings choose the layout in Open and the button set in RestoreBtns. A string
    /// that Open's switch does not list uses the default dialog panel, and RestoreBtns' final
    /// branch gives it both OK and Cancel. A new type therefore shows as a plain two-button dialog
    /// until it is handled in both places.
    /// </summary>
    public const string TYPE_OK = "ok";
    public const string TYPE_OK_CANCEL = "ok_cancel";
    public const string TYPE_ADD_CANCEL = "add_cancel";
    public const string TYPE_RECEIVE_ANDSEND = "receive_andsend";
    public const string TYPE_MULTI_RECEIVE_ANDSEND = "multi_receive_andsend";
    public const string TYPE_WINDRUNNER2 = "wr2";
    public const string TYPE_NONE = "none";
    public const string TYPE_REWARD = "reward";
    public const string TYPE_EVENT_REWARD = "event_reward";
    public const string TYPE_SELECTPAYMENT = "select_payment";
    public const string TYPE_RANKUP = "rankup";
    public const string TYPE_TUTORIAL = "tutorial";
    public const string TYPE_TUTORIALINFO_OBJECT = "tutorialinfoobject";
    public const string TYPE_TUTORIALINFO_BOSS = "tutorialinfoboss";
    public const string TYPE_TUTORIAL_GUIDE = "tutorialguide";
    public const string TYPE_SLOT_UP = "slotup";
    public const string TYPE_EXTRACT_CANCEL = "extract_cancel";
    public const string TYPE_MULTI_INVITE = "multi_invite";
    public const string TYPE_MULTI_AWAKE = "multi_awake";
    public const string TYPE_TUTORIALINFO_CLANS = "tutorialinfoclans";

    /// <summary>
    /// Compared with a reward popup's content to pick the reward title sprite. Any other content
    /// leaves the sprite name empty.
    /// </summary>
    public const string REWARD_TYPE_ACHIEVEMENT = "ACHIEVEMENT";
    public const string REWARD_TYPE_MISSION = "MISSION";
    public const string REWARD_TYPE_SOCIAL = "SOCIAL";

    /// <summary>
    /// Read once by the next full OpenPopup call and copied into that popup's PopupData. The
    /// input-code button reads the copy on _nowPopupData, not this field.
    /// </summary>
    public static string inputCodeURL;
    public static int levelUpUseGold;
    /// <summary>
    /// Set by Close to Time.time plus 0.2 when the last queued popup closes. Other code can compare
    /// the current time with it to tell that popups closed only a moment ago.
    /// </summary>
    public static float allClosedTime;
    /// <summary>
    /// While true, CheckAllClose leaves the window on even when every panel is hidden. StartEndApp
    /// sets it.
    /// </summary>
    public static bool isCloseLock;

    public GameObject pnlShopBannerImage;
    public NoticeDownloader shopBannerImgNotice;

    /// <summary>
    /// Copied from the head PopupData in Open, so the OK and Cancel handlers always run the
    /// callbacks of the popup on screen and never read the queue directly.
    /// </summary>
    public ExcuteAfterClose OnClosePopup;
    public ExcuteAfterClose OnCloseCancel;

    [Header("POPUP")]
    public UILabel lblTitle;
    public UILabel lblContent;
    public UILabel lblLevelUpUseGold;
    public UIButton btnOk;
    public UIButton btnCancel;
    public UIButton btnReceive;
    public UIButton btnReceiveAndSend;
    public UIButton btnGoDetail;
    public UIButton btnGoInputCode;
    public UIButton btnLevelUpUseGold;
    public UIButton btnWr2Ok;
    public UIButton btnWr2Cancel;
    public UIButton btnCafeLink;
    public UIButton btnImageOK;
    public UIButton btnImageDetail;
    public UIButton btnImageNottoday;

    public UISprite sprOK;
    public UISprite sprImageCheck;
    public UISprite sprCancel;
    public UIButton btnOffLink;
    public UIButton btnOffQuit;
    public UIButton btnOffClose;
    public GameObject pnlBaseBtns;
    public UISprite spBoxBg;
    public UISprite spBoxBg2;
    public NoticeDownloader offImg;
    /// <summary>
    /// Scratch values used only inside OnPressNotToday. Each use sets them again first, so nothing
    /// carries over between presses.
    /// </summary>
    private int tmpi = 0;
    private string tmpStr = string.Empty;

    /// <summary>
    /// Set in Open for an image notice whose third field is exactly "0". RestoreBtns reads it only
    /// in its TYPE_OK branch.
    /// </summary>
    bool isChangeBtnLink = false;
    /// <summary>
    /// Set true in Open while it lays out an image notice. RestoreBtns checks it together with
    /// sizeType 2 to swap in the image button row.
    /// </summary>
    bool isBigPopup = false;

    [Header("SHOP")]
    public GameObject shopPanel;
    [Header("POPUP")]
    public UISystemPopupSpecialShop specialShop;
    public UISystemPopupReward rewardPanel;
    public UIPopupClassRankUp rankUpPanel;
    public WrunnerUICheckbox[] btnShopTabs;
    public UISprite spShopBack;
    public GameObject pnlShopTitle;
    public GameObject pnlCPShop;
    public UISprite[] sprSaleShop;

    /// <summary>
    /// One flag per shop tab, sized from TYPE.MAX. Awake sets every flag to true when the tab
    /// buttons are wired.
    /// </summary>
    bool[] isViewTabs;

    public UIButton btnShopOk;
    public UIButton btnCoupon;
    public UIButton btnFreeRuby;
    public UIButton btnPrev;
    public UIButton btnNext;
    public UIButton btnGiftSend;
    public UILabel lblMyGold;
    public UILabel lblMyMoney;
    public UILabel lblMyShoes;
    public UILabel lblWP;
    public GameObject shopPanel_giftTitle;
    public GameObject shopPanel_hadMoneyGold;

    /// <summary>
    /// RefreshShop hides this for the special tab, which has its own panel, and shows it for every
    /// other tab.
    /// </summary>
    public GameObject objSlots; // 카드뽑기창

    /// <summary>
    /// Item slot buttons. Slots 0 to 3 are the paged slots. Slot 4 is used only by the CP shop
    /// layout, which fills it directly, so the array needs at least five entries.
    /// </summary>
    public UISystemPopupShopBtn[] btns;
    public UITable tableShopTab;

    // 캐릭터 10연차
    public UIPanel pnlPopup;
    public UIPanel pnlchar10;
    public UIPanel pnlchar1;
    public UIButton btngoChar;
    public UIButton btnclosePopup;
    /// <summary>
    /// Multi-card reveal slots. charCardComplete fills index 10 for the extra card in the short
    /// layout, so the array needs at least eleven entries. cardEffect walks every entry in order.
    /// </summary>
    public CharSlotSpin[] slot10;
    public CharSlotSpin slot1;

    public UILabel lblComment;

    public UIPopupRelicInfo relicInfo;
    public UIPopupPetDetailSummon petSummon;

    public UIPopupShopRelicList popupRelicList;
    public UIPopupFossilLevelup fossilLevelup;

    public UILabel lblLuckyPoint;
    public UISprite spLuckPoint;
    public UIButton btnLuckyInfo;
    public UIButton btnLuckyInfoClose;
    public GameObject popupLuckyInfo;
    public NoticeDownloader luckyImage;

    public GameObject popupCoupon;
    public UIInput inputCoupon;
    public UIButton btnCouponOK;
    public UIButton btnCouponCancel;

    [Header("ETC")]
    public UISprite pnlRewardTitleText;
    public UISprite pnlTitleIcon;

    public UIPopupTutorial popupTutorial;
    public UIPopupTutorialInfo popupTutorialInfo;
    public UIPopupTutorialGuide popupTutorialGuide;
    public UIPopupSlotUP popupSlotup;
    public UIPopupMultiInvite popupMultiInvite;

    public GameObject pnlNormal;
    public GameObject pnlEventReview;

    public GameObject defaultPanel;
    public GameObject loadingProgressPanel;
    public GameObject coverPanel;
    public UIStartPackShopPopup starterPackPanel;
    public UIStartPackShopPopup starterPackPanel2;
    public UIStartPackShopPopup starterPackPanel3;
    public UIButton starterPackCloseBtn;

    public GameObject pnlNormalPanelBack;
    public GameObject pnlNormalPanelMain;
    public GameObject pnlNoticeImage;
    public GameObject pnlSelectPayment;

    public UIPanel noticeImgGrid;

    public UISprite pnlBack1;
    public UISprite pnlBack2;
    public NoticeDownloader imgNotice;
    public BoxCollider imgNoticeDragzone;

    public GameObject pnlTitlePanel;
    public UISprite pnlTitleText;

    /// <summary>
    /// The popup queue. Entry 0 is the popup on screen, and an empty list means no queued popup is
    /// showing.
    /// </summary>
    List<PopupData> popupDatas;
    /// <summary>
    /// Still holds the last shown entry after Close removes it from the queue. The content and
    /// closed-flag getters and Close's own hiding switch rely on that.
    /// </summary>
    private PopupData _nowPopupData;
    /// <summary>
    /// Type string of the popup last opened. Awake sets it to TYPE_NONE.
    /// </summary>
    private string _openedPopupType;
    /// <summary>
    /// Non-empty only while the gold shop is in gift mode. OnBtnBuyItem then sends gold purchases
    /// as gifts to this user, with _targetGiftUserName as the recipient's name.
    /// </summary>
    private string _targetGiftUserId;
    private string _targetGiftUserName;

    /// <summary>
    /// Set in Awake. Every static method reaches the scene object through it.
    /// </summary>
    private static UISystemPopup _instance = null;
    /// <summary>
    /// Set true just before pet, relic and CP purchases are sent. Nothing in this class sets it
    /// back to false.
    /// </summary>
    public static bool isOpenShop = false;
    public static UISystemPopup GetInstance(){return _instance;}
    /// <summary>
    /// True when no popup is queued. The shop, loading and starter-pack panels are not queued, so
    /// they do not count here.
    /// </summary>
    public static bool IsClosed()
    {
        if (_instance.popupDatas.Count > 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// World position of the sale-badge row. It is taken on the first RefreshShop and used as the
    /// base for the 135-unit left shift when the special tab is hidden.
    /// </summary>
    Vector3 vSaleImagePos;
    /// <summary>
    /// Scratch vector for layout code. Each use sets the components it needs before assigning the
    /// vector.
    /// </summary>
    Vector3 tmpVec;

    /// <summary>
    /// Working arrays for OnPressNotToday, rebuilt on each press from the server string and the
    /// current popup content.
    /// </summary>
    private string[] strNotView;
    private string[] viewImage;

    /// <summary>
    /// Each short overload forwards to the full one with defaults: no callback, not exclusive, icon
    /// type 0, no delay, size type 0, no title type and no cancel callback.
    /// </summary>
    public static void OpenPopup(string title_p, string content_p, string type_p)
    {
        OpenPopup(title_p, content_p, type_p, null, false, 0, 0, 0, null, null);
    }
    /// <summary>
    /// Icon type 0 falls to the default case of Open's icon switch, so the size type passed here
    /// does change the box.
    /// </summary>
    public static void OpenPopup(string title_p, string content_p, string type_p, int sizeType_p)
    {
        OpenPopup(title_p, content_p, type_p, null, false, 0, 0, sizeType_p, null, null);
    }
    public static void OpenPopup(string title_p, string content_p, string type_p, float delayTime_p)
    {
        OpenPopup(title_p, content_p, type_p, null, false, 0, delayTime_p, 0, null, null);
    }
    /// <summary>
    /// Only "REWARD:CHAMPIONSHIP" and "REWARD:WEEKRANKING" set a title sprite. Any other non-empty
    /// string still shows the title panel, with whatever sprite it had before.
    /// </summary>
    public static void OpenPopup(string title_p, string content_p, string type_p, float delayTime_p, string titleType_p)
    {
        OpenPopup(title_p, content_p, type_p, null, false, 0, delayTime_p, 0, titleType_p, null);
    }
    public static void OpenPopup(string title_p, string content_p, string type_p, float delayTime_p, int sizeType_p)
    {
        OpenPopup(title_p, content_p, type_p, null, false, 0, delayTime_p, sizeType_p, null, null);
    }
    public static void OpenPopup(string title_p, string content_p, string type_p, ExcuteAfterClose method_p)
    {
        OpenPopup(title_p, content_p, type_p, method_p, false, 0, 0, 0, null, null);
    }
    /// <summary>
    /// The cancel callback runs from OnBtnCancel. For ok_cancel popups it also runs from
    /// CloseWithCloseEventMethod.
    /// </summary>
    public static void OpenPopup(string title_p, string content_p, string type_p, ExcuteAfterClose method_p, ExcuteAfterClose method_cancel)
    {
        OpenPopup(title_p, content_p, type_p, method_p, false, 0, 0, 0, null, method_cancel);
    }
    public static void OpenPopup(string title_p, string content_p, string type_p, ExcuteAfterClose method_p, int sizeType_p)
    {
        OpenPopup(title_p, content_p, type_p, method_p, false, 0, 0, sizeType_p, null, null);
    }
    /// <summary>
    /// Passing true for isOpenOnlyOne_p empties the queue first. The callbacks of the dropped
    /// entries never run.
    /// </summary>
    public static void OpenPopup(string title_p, string content_p, string type_p, ExcuteAfterClose method_p, bool isOpenOnlyOne_p, int titleIconType_p = 0)
    {
        OpenPopup(title_p, content_p, type_p, method_p, isOpenOnlyOne_p, titleIconType_p, 0, 0, null, null);
    }
    /// <summary>
    /// The enum is cast to its int and chooses the icon case in Open. SHOP_SHOES (1) uses sprite
    /// "shoes", SHOP_MONEY (2) uses "gold" and SHOP_GOLD (3) uses "ruby".
    /// </summary>
    public static void OpenPopup(string title_p, string content_p, string type_p, ExcuteAfterClose method_p, bool isOpenOnlyOne_p, POPUP_TYPE titleIconType_p)
    {
        OpenPopup(title_p, content_p, type_p, method_p, isOpenOnlyOne_p, (int)titleIconType_p);
    }
    public static void OpenPopup(string title_p, string content_p, string type_p, ExcuteAfterClose method_p, bool isOpenOnlyOne_p, int titleIconType_p, float delayTime_p, int sizeType_p)
    {
        OpenPopup(title_p, content_p, type_p, method_p, isOpenOnlyOne_p, titleIconType_p, delayTime_p, sizeType_p, null, null);
    }

    /// <summary>
    /// Queues a popup and shows it at once only when the queue was empty. Any later entry waits
    /// until Close removes the one in front of it. Without an instance the call does nothing.
    /// </summary>
    public static void OpenPopup(string title_p, string content_p, string type_p, ExcuteAfterClose method_p, bool isOpenOnlyOne_p, int titleIconType_p, float delayTime_p, int sizeType_p, string titleType_p, ExcuteAfterClose method_cancel = null)
    {
        if (_instance != null)
        {
            // isClosed starts false. Close sets it true only when this entry was the last one in
            // the queue. link starts empty and is filled by Open only for image notices.
            PopupData popupData = new PopupData();
            popupData.title = title_p;
            popupData.content = content_p;
            popupData.type = type_p;
            popupData.OnClosePopup = method_p;
            popupData.OnCloseCancel = method_cancel;
            popupData.iconType = titleIconType_p;
            popupData.isClosed = false;
            popupData.delayTime = delayTime_p;
            popupData.sizeType = sizeType_p;
            popupData.titleType = titleType_p;
            // inputCodeURL and levelUpUseGold are one-shot hand-offs. Set them just before calling
            // OpenPopup; the next queued popup takes them and they are cleared, so they never leak
            // into the popup after it.
            if (!string.IsNullOrEmpty(inputCodeURL))
            {
                popupData.inputCodeURL = inputCodeURL;
                inputCodeURL = null;
            }
            if (levelUpUseGold > 0)
            {
                popupData.levelUpUseGold = levelUpUseGold;
                levelUpUseGold = 0;
            }

            // Clearing also drops the popup now on screen. The new entry then becomes the only
            // one, and the check below opens it right away in place of the old one.
            if (isOpenOnlyOne_p)
                _instance.popupDatas.Clear();
            _instance.popupDatas.Add(popupData);

            // A count of exactly 1 means nothing was showing. With more entries the new one is
            // shown later, by Close calling Open.
            if (_instance.popupDatas.Count == 1)
            {
                _instance.Open();
            }
        }
    }
    /// <summary>
    /// Each shop opener shows the shop frame first and then builds one tab. RefreshShop resets the
    /// page to 0 only when the tab differs from the last one built.
    /// </summary>
    public static void OpenPopupShopShoes()
    {
        OpenPopupShop();
        _instance.RefreshShop(TYPE.SHOES);
    }
    public static void OpenPopupShopMoney()
    {
        OpenPopupShop();
        _instance.RefreshShop(TYPE.MONEY);
    }
    public static void OpenPopupShopGold()
    {
        OpenPopupShop();
        // The gift target is cleared before the gold tab is built, so gold bought from this entry
        // is a normal purchase, not a gift.
        _instance._targetGiftUserId = string.Empty;
        _instance._targetGiftUserName = string.Empty;
        _instance.RefreshShop(TYPE.GOLD);
    }
    public static void OpenPopupShopChar()
    {
        OpenPopupShop();
        _instance.RefreshShop(TYPE.CHAR);
    }
    public static void OpenPopupShopSpecial()
    {
        OpenPopupShop();
        _instance.RefreshShop(TYPE.SPECLAL);
    }
    public static void OpenPopupShopRelic()
    {
        OpenPopupShop();
        _instance.RefreshShop(TYPE.RELIC);
    }
    public static void OpenPopupShopPet()
    {
        OpenPopupShop();
        _instance.RefreshShop(TYPE.PET);
    }
    public static void OpenPopupShopGiftGold(string userId_p, string userName_p)
    {
        OpenPopupShop();
        // The page is set to 0 before the gold tab is built. ChangeToGiftShop then places gift
        // items from slot 0 whatever the page is, and uses _page only to decide which arrows show.
        _instance._page = 0;
        _instance.RefreshShop(TYPE.GOLD);
        _instance.ChangeToGiftShop(userId_p, userName_p);
    }
    public static void OpenPopupCPShop()
    {
        // RefreshShop builds the five-slot CP layout first. SetDefaultShopPopup then hides all
        // tabs, badges and the coupon, free-ruby and gift buttons, because the CP shop has no
        // tabs.
        OpenPopupShop();
        _instance._page = 0;
        _instance.RefreshShop(TYPE.CPSHOP);
        _instance.SetDefaultShopPopup();
    }

    /// <summary>
    /// Every shop entry first clears any gift target. The cover is shown only when a popup is
    /// queued above the shop.
    /// </summary>
    private static void OpenPopupShop()
    {
        _instance._targetGiftUserId = string.Empty;
        _instance._targetGiftUserName = string.Empty;
        if (_instance != null)
        {
            // Hides a card reveal left over from an earlier purchase so the shop does not open
            // underneath it.
            _instance.pnlPopup.gameObject.SetActive(false);
            // The tabs are shown again here because the CP and gift modes hide them all through
            // SetDefaultShopPopup.
            for (int i = 0; i < _instance.btnShopTabs.Length; i++)
            {
                _instance.btnShopTabs[i].gameObject.SetActive(true);
            }
            
            // Cleared on every shop open, so a later app resume does not restart the network layer
            // because of an earlier shop session.
            _instance._isCouponResume = false;
            // The other panels are hidden only when the camera was off. If the window was already
            // on, an open popup or loading panel stays under the shop.
            if (!_instance.camera.enabled)
            {
                _instance.camera.enabled = true;
                _instance.gameObject.SetActive(true);
                _instance.defaultPanel.SetActive(false);
                _instance.rewardPanel.gameObject.SetActive(false);
                _instance.rankUpPanel.gameObject.SetActive(false);
                _instance.popupTutorial.gameObject.SetActive(false);
                _instance.loadingProgressPanel.SetActive(false);
            }
            // Restores the normal shop header and the free-ruby and gift buttons. Gift mode and CP
            // mode hide them again after this.
            _instance.shopPanel.gameObject.SetActive(true);
            _instance.shopPanel_hadMoneyGold.SetActive(true);
            _instance.shopPanel_giftTitle.gameObject.SetActive(false);

            _instance.btnFreeRuby.gameObject.SetActive(true);
            _instance.btnGiftSend.gameObject.SetActive(true);

            // The banner panel shows only when a banner URL is set. NoticeDownloader then fetches
            // the image into it.
            if (string.IsNullOrEmpty(lormevex.Shop.shopBannerURL) == false)
            {
                _instance.pnlShopBannerImage.gameObject.SetActive(true);
                _instance.shopBannerImgNotice.StartDownLoad(lormevex.Shop.shopBannerURL);
            }
            else
            {
                _instance.pnlShopBannerImage.gameObject.SetActive(false);
            }

            // The coupon button is shown and enabled only when NetworkManager reports a coupon URL
            // that is neither null nor empty.
            if (NetworkManager.GetInstance().GetCouponURL() != null && NetworkManager.GetInstance().GetCouponURL() != string.Empty)
            {
                _instance.btnCoupon.isEnabled = true;
                _instance.btnCoupon.gameObject.SetActive(true);

                // Removing before adding keeps repeated shop opens from registering the coupon
                // handler twice.
                UIEventListener.Get(_instance.btnCoupon.gameObject).onClick -= _instance.OnClickCoupon;
                UIEventListener.Get(_instance.btnCoupon.gameObject).onClick += _instance.OnClickCoupon;
            }
            else
            {
                _instance.btnCoupon.isEnabled = false;
                _instance.btnCoupon.gameObject.SetActive(false);
            }

            if(_instance.popupDatas.Count > 0)
            {
                _instance.coverPanel.SetActive(true);
            }
            else
            {
                _instance.coverPanel.SetActive(false);
            }
        }
    }
    /// <summary>
    /// stateAtten 1 moves to 2 and opens the tutorial popup. 2 moves to 0 and starts the guide from
    /// the beginning. 3 moves to 0 and jumps the guide to step 201. Guests, guest mode, the event
    /// viewer and an open last-ranking popup skip all of this.
    /// </summary>
    public static void OpenTutorial(bool eventViewerActive = false)
    {
        if (!NetworkManager.isGuest && !lormevex.GAME_DATA.isGuestMode && !eventViewerActive && !UIManager.GetInstance().popupLastRanking.gameObject.activeSelf)
        {
            // State 0, or any value outside 1 to 3, just calls InitStep(1.0f) on the guide and
            // leaves stateAtten unchanged.
            if (SceneManager.GetInstance().stateAtten != 0)
            {
                switch (SceneManager.GetInstance().stateAtten)
                {
                    case 1:
                        SceneManager.GetInstance().stateAtten = 2;
                        // Content must not be null, or Open drops the entry unseen. string.Empty
                        // passes that check, so the tutorial popup is shown.
                        OpenPopup(null, string.Empty, TYPE_TUTORIAL);
                        break;
                    case 2:
                        SceneManager.GetInstance().stateAtten = 0;
                        _instance.popupTutorialGuide.InitStep(1.0f);
                        break;
                    case 3:
                        SceneManager.GetInstance().stateAtten = 0;
                        _instance.popupTutorialGuide.SetStep(UIPopupTutorialGuide.TYPE_RETURN, 1.0f);
                        break;
                    default:
                        _instance.popupTutorialGuide.InitStep(1.0f);
                        break;
                }
            }
            else
            {
                _instance.popupTutorialGuide.InitStep(1.0f);
            }
        }
    }
    public static void OpenPopupReward(string type_p, string title="")
    {
        // The reward kind goes in as content and the optional title as title. Open later hands
        // them to rewardPanel as type and missionKey.
        UISystemPopup.OpenPopup(title, type_p, UISystemPopup.TYPE_REWARD);
    }
    public static void OpenPopupRankup()
    {
        // The rank-up popup is queued only when a money or life reward was recorded. If both are
        // zero nothing is queued.
        if (lormevex.GAME_DATA.rankUpMoney != 0 || lormevex.GAME_DATA.rankUpLife != 0)
        {
            OpenPopup(null, string.Empty, TYPE_RANKUP);
        }
    }
    public static void RefreshMyMoneyAndGold()
    {
        PlayerInfo playerInfo = PlayerInfo.GetInstance();
        // Each balance goes through UIManager.GetCommaScore for comma grouping. Money and gold are
        // cast to int first.
        _instance.lblMyMoney.text = UIManager.GetCommaScore((int)(playerInfo.money));
        _instance.lblMyGold.text = UIManager.GetCommaScore((int)(playerInfo.gold));
        _instance.lblMyShoes.text = UIManager.GetCommaScore(playerInfo.totalShoes);
        _instance.lblWP.text = UIManager.GetCommaScore(lormevex.GAME_DATA.worldPoint);
        _instance.lblLuckyPoint.text = lormevex.Shop.luckyEnergy + "/" + lormevex.Shop.luckyEnergyMax;
        // luckyEnergyMax must be above 0; a float division by zero gives infinity or NaN rather
        // than an exception.
        _instance.spLuckPoint.fillAmount = (float)lormevex.Shop.luckyEnergy / (float)lormevex.Shop.luckyEnergyMax;
    }
    public static bool IsPopupDefault()
    {
        return _instance.defaultPanel.active;
    }
    public static bool IsPopupShop()
    {
        return _instance.shopPanel.active;
    }

    /// <summary>
    /// If the window is off, it is switched on with the other panels hidden, so the loading panel
    /// shows alone. If it is already on, the loading panel is simply added over whatever is
    /// showing.
    /// </summary>
    public static void ViewLoadingProgress()
    {
        if (_instance.gameObject.activeSelf == false)
        {
            _instance.camera.enabled = true;
            _instance.gameObject.SetActive(true);
            _instance.defaultPanel.SetActive(false);
            _instance.shopPanel.SetActive(false);
            _instance.rewardPanel.gameObject.SetActive(false);
            _instance.rankUpPanel.gameObject.SetActive(false);
            _instance.popupTutorial.gameObject.SetActive(false);
        }
        _instance.loadingProgressPanel.SetActive(true);
    }
    /// <summary>
    /// Each starter-pack opener returns silently when its panel is not assigned. CheckCameraEnabled
    /// turns the window on if needed. CheckCoverPanel turns the cover on only while a popup is
    /// queued.
    /// </summary>
    public static void OpenStartPackShop(string URL)
    {
        if (_instance.starterPackPanel == null)
            return;

        _instance.CheckCameraEnabled();
        _instance.starterPackPanel.gameObject.SetActive(true);
        _instance.starterPackPanel.init(URL);
        _instance.CheckCoverPanel();
    }

    public static void OpenStartPackShop2()
    {
        if (_instance.starterPackPanel2 == null)
            return;

        _instance.CheckCameraEnabled();
        _instance.starterPackPanel2.gameObject.SetActive(true);
        _instance.starterPackPanel2.initStartPack();
        _instance.CheckCoverPanel();
    }

    public static void OpenStartPackShop3()
    {
        if (_instance.starterPackPanel3 == null)
            return;

        _instance.CheckCameraEnabled();
        _instance.starterPackPanel3.gameObject.SetActive(true);
        _instance.starterPackPanel3.initStartPack2();
        _instance.CheckCoverPanel();
    }

    /// <summary>
    /// Turns the window on with the shared panels hidden, but only when the camera is off. If the
    /// camera is already on, no panel is touched.
    /// </summary>
    public void CheckCameraEnabled()
    {
        if (camera.enabled == false)
        {
            camera.enabled = true;
            gameObject.SetActive(true);
            defaultPanel.SetActive(false);
            rewardPanel.gameObject.SetActive(false);
            rankUpPanel.gameObject.SetActive(false);
            popupTutorial.gameObject.SetActive(false);
            loadingProgressPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Same cover rule that OpenPopupShop applies inline: the cover is on while any popup is queued
    /// and off otherwise.
    /// </summary>
    public void CheckCoverPanel()
    {
        if (popupDatas.Count > 0)
        {
            coverPanel.SetActive(true);
        }
        else
        {
            coverPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Static entry point. It passes through _HideLoadingProgress to _HideLoadingProgress2, which
    /// does all the work.
    /// </summary>
    public static void HideLoadingProgress()
    {
        _instance._HideLoadingProgress();
    }

    private void _HideLoadingProgress()
    {
        _instance._HideLoadingProgress2();
    }

    /// <summary>
    /// Starter packs whose product code is empty are hidden. The whole window is then turned off if
    /// nothing else is showing.
    /// </summary>
    private void _HideLoadingProgress2()
    {
        // Returns before touching any panel when the loading panel is not assigned.
        if (_instance.loadingProgressPanel == null)
            return;

        _instance.loadingProgressPanel.SetActive(false);

        // An empty product code hides the starter pack checked against it: startProduct1 for panel
        // 2, cashProductNew_1 for panel 3. A null code is not equal to string.Empty, so that panel
        // stays as it is.
        if (lormevex.Shop.startProduct1.code == string.Empty && _instance.starterPackPanel2 != null)
        {
            _instance.starterPackPanel2.gameObject.SetActive(false);
        }
        if (lormevex.Shop.cashProductNew_1.code == string.Empty && _instance.starterPackPanel3 != null)
        {
            _instance.starterPackPanel3.gameObject.SetActive(false);
        }

        // The loading panel was just hidden, so it is left out of this list. isCloseLock is not
        // consulted here.
        if (
                (_instance.defaultPanel == null || _instance.defaultPanel.gameObject.activeSelf == false)
                && (_instance.shopPanel == null || _instance.shopPanel.gameObject.activeSelf == false)
                && (_instance.rewardPanel == null || _instance.rewardPanel.gameObject.activeSelf == false)
                && (_instance.popupTutorial == null || _instance.popupTutorial.gameObject.activeSelf == false)
                && (_instance.starterPackPanel == null || _instance.starterPackPanel.gameObject.activeSelf == false)
                && (_instance.starterPackPanel2 == null || _instance.starterPackPanel2.gameObject.activeSelf == false)
                && (_instance.starterPackPanel3 == null || _instance.starterPackPanel3.gameObject.activeSelf == false)
                && (_instance.popupTutorialGuide == null || _instance.popupTutorialGuide.gameObject.activeSelf == false)
                && (_instance.popupMultiInvite == null || _instance.popupMultiInvite.gameObject.activeSelf == false)
            )
        {
            _instance.camera.enabled = false;
            _instance.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the singleton and the queue. In scene index 2 it also builds shop-only copies of three
    /// detail panels. It then wires every button and finally hides the window through CloseShop.
    /// </summary>
    void Awake()
    {
        _instance = this;
        popupDatas = new List<PopupData>();

        // 유물 상세창(상점전용)
        if (Application.loadedLevel == 2)
        {
            // The clone is parented under shopPanel with its scale reset to one, so it moves and
            // hides together with the shop. isShop marks it as the shop's copy.
            relicInfo = (UnityEngine.Object.Instantiate(UIManager.GetInstance().popupRelicBag.popupRelicInfo.gameObject) as GameObject).GetComponent<UIPopupRelicInfo>();
            relicInfo.isShop = true;
            relicInfo.transform.parent = shopPanel.transform;
            relicInfo.transform.localScale = Vector3.one;
            relicInfo.transform.localPosition = new Vector3(-200f, 350f, -235f);
            // The cover child is looked up by its exact name "10.popupCover". If that child is
            // missing, the alpha change is skipped.
            if (relicInfo.transform.Find("10.popupCover") != null)
            {
                UISprite tmpSprite = relicInfo.transform.Find("10.popupCover").gameObject.GetComponent<UISprite>();
                if (tmpSprite != null)
                {
                    tmpSprite.alpha = 0.75f;
                }
            }
            // Each cloned panel starts hidden.
            relicInfo.gameObject.SetActive(false);

            // 소환수 상세창(상점전용)
            petSummon = (UnityEngine.Object.Instantiate(UIManager.GetInstance().popupChangePet.popupDetail.gameObject) as GameObject).GetComponent<UIPopupPetDetailSummon>();
            petSummon.transform.parent = shopPanel.transform;
            petSummon.transform.localScale = Vector3.one;
            petSummon.transform.localPosition = new Vector3(0, 50f, -100f);
            petSummon.isShop = true;
            petSummon.gameObject.SetActive(false);

            // 화석 강화창(상점전용)
            fossilLevelup = (UnityEngine.Object.Instantiate(UIManager.GetInstance().popupFindRuneStone.popupFossilLevelup.gameObject) as GameObject).GetComponent<UIPopupFossilLevelup>();
            fossilLevelup.transform.parent = shopPanel.transform;
            fossilLevelup.transform.localScale = Vector3.one;
            fossilLevelup.transform.localPosition = new Vector3(0, -20f, -300f);
            fossilLevelup.gameObject.SetActive(false);
        }

        // The camera stays off until something opens. CloseShop at the end of Awake also hides the
        // object while the queue is empty.
        camera.enabled = false;
        gameObject.SetActive(true);
        _openedPopupType = TYPE_NONE;

        // Handlers wired with -= and then += replace an earlier copy of the same handler. Handlers
        // wired with = replace every handler on that button.
        UIEventListener.Get(btnOk.gameObject).onClick -= OnBtnOk;
        UIEventListener.Get(btnOk.gameObject).onClick += OnBtnOk;

        // btnImageOK, btnOk and btnOffQuit all use OnBtnOk, so each of them closes the popup
        // through the same one-frame-delayed path.
        if (btnImageOK != null)
            UIEventListener.Get(btnImageOK.gameObject).onClick = OnBtnOk;

        if (btnImageDetail != null)
            UIEventListener.Get(btnImageDetail.gameObject).onClick = OnBtnGoDetail;

        if (btnImageNottoday != null)
            UIEventListener.Get(btnImageNottoday.gameObject).onClick = OnPressNotToday;

        if (btnCafeLink != null)
            UIEventListener.Get(btnCafeLink.gameObject).onClick -= OnBtnCafeLink;

        if (btnCafeLink != null)
            UIEventListener.Get(btnCafeLink.gameObject).onClick += OnBtnCafeLink;

        // btnCancel, btnOffClose, btnWr2Cancel and the reward panel's close button all share
        // OnBtnCancel, so each runs the cancel callback and closes at once.
        UIEventListener.Get(btnCancel.gameObject).onClick -= OnBtnCancel;
        UIEventListener.Get(btnCancel.gameObject).onClick += OnBtnCancel;
        if (btnOffQuit != null)
            UIEventListener.Get(btnOffQuit.gameObject).onClick -= OnBtnOk;
        if (btnOffQuit != null)
            UIEventListener.Get(btnOffQuit.gameObject).onClick += OnBtnOk;
        if (btnOffLink != null)
            UIEventListener.Get(btnOffLink.gameObject).onClick -= OnBtnCafeLink;
        if (btnOffLink != null)
            UIEventListener.Get(btnOffLink.gameObject).onClick += OnBtnCafeLink;
        if (btnOffClose != null)
            UIEventListener.Get(btnOffClose.gameObject).onClick -= OnBtnCancel;
        if (btnOffClose != null)
            UIEventListener.Get(btnOffClose.gameObject).onClick += OnBtnCancel;

        UIEventListener.Get(btnWr2Cancel.gameObject).onClick -= OnBtnCancel;
        UIEventListener.Get(btnWr2Cancel.gameObject).onClick += OnBtnCancel;

        if (starterPackCloseBtn != null)
        {
            UIEventListener.Get(starterPackCloseBtn.gameObject).onClick = OnBtnStarterPackClose;
        }

        UIEventListener.Get(btnGoDetail.gameObject).onClick -= OnBtnGoDetail;
        UIEventListener.Get(btnGoDetail.gameObject).onClick += OnBtnGoDetail;

        if (btnGoInputCode != null)
        {
            UIEventListener.Get(btnGoInputCode.gameObject).onClick -= OnBtnGoInputCode;
            UIEventListener.Get(btnGoInputCode.gameObject).onClick += OnBtnGoInputCode;
        }

        if (btnLevelUpUseGold != null)
        {
            UIEventListener.Get(btnLevelUpUseGold.gameObject).onClick -= OnBtnLevelUpUseGold;
            UIEventListener.Get(btnLevelUpUseGold.gameObject).onClick += OnBtnLevelUpUseGold;
        }

        // isViewTabs has one entry per tab. Handlers are wired only when at least MAX (7) tabs
        // exist, indexed by TYPE value.
        isViewTabs = new bool[(int)TYPE.MAX];
        if (btnShopTabs.Length > 0 && btnShopTabs.Length >= (int)TYPE.MAX)
        {
            // Tab buttons map to TYPE values: 0 special, 1 char, 2 pet, 3 relic, 4 gold, 5 money,
            // 6 shoes. The index is the tab's TYPE value.
            if (btnShopTabs[0] != null)
            {
                UIEventListener.Get(btnShopTabs[0].gameObject).onClick = OnBtnSpeclalShop;
            }
            if (btnShopTabs[1] != null)
            {
                UIEventListener.Get(btnShopTabs[1].gameObject).onClick = OnBtnCharShop;
            }
            if (btnShopTabs[2] != null)
            {
                UIEventListener.Get(btnShopTabs[2].gameObject).onClick = OnBtnPetShop;
            }
            if (btnShopTabs[3] != null)
            {
                UIEventListener.Get(btnShopTabs[3].gameObject).onClick = OnBtnRuneShop;
            }
            if (btnShopTabs[5] != null)
            {
                UIEventListener.Get(btnShopTabs[5].gameObject).onClick = OnBtnGoMoneyShop;
            }
            if (btnShopTabs[4] != null)
            {
                UIEventListener.Get(btnShopTabs[4].gameObject).onClick = OnBtnGoGoldShop;
            }
            if (btnShopTabs[6] != null)
            {
                UIEventListener.Get(btnShopTabs[6].gameObject).onClick = OnBtnGoShoesShop;
            }

            // The loop runs isViewTabs.Length times, which is 7, so only tab buttons 0 to 6 have
            // their startsChecked cleared.
            for (int i = 0; i < isViewTabs.Length; ++i)
            {
                isViewTabs[i] = true;
                btnShopTabs[i].startsChecked = false;
            }
        }

        UIEventListener.Get(btnShopOk.gameObject).onClick -= OnBtnShopClose;
        UIEventListener.Get(btnShopOk.gameObject).onClick += OnBtnShopClose;

        UIEventListener.Get(rewardPanel.btnClose.gameObject).onClick -= OnBtnCancel;
        UIEventListener.Get(rewardPanel.btnClose.gameObject).onClick += OnBtnCancel;

        // Card reveal buttons. One closes the shop and opens the character list; the other only
        // hides the reveal.
        UIEventListener.Get(btngoChar.gameObject).onClick = OnBtnGoChar;
        UIEventListener.Get(btnclosePopup.gameObject).onClick = OnBtnClosePopup;

        // Prev and Next page the regular shop tabs. While the special shop is showing they page
        // that panel instead.
        UIEventListener.Get(btnNext.gameObject).onClick = OnBtnNext;
        UIEventListener.Get(btnPrev.gameObject).onClick = OnBtnPrev;

        if (btnLuckyInfo != null)
        {
            UIEventListener.Get(btnLuckyInfo.gameObject).onClick = OnBtnLuckInfo;
        }

        if (btnLuckyInfoClose != null)
        {
            UIEventListener.Get(btnLuckyInfoClose.gameObject).onClick = OnBtnLuckInfoClose;
        }

        if (btnCouponOK != null)
        {
            UIEventListener.Get(btnCouponOK.gameObject).onClick = OnBtnCouponOK;
        }

        if (btnCouponCancel != null)
        {
            UIEventListener.Get(btnCouponCancel.gameObject).onClick = OnBtnCouponCancel;
        }

        // The shutdown cover starts hidden. StartEndApp shows it and fades it in.
        coverEndApp.gameObject.SetActive(false);

        CloseShop();
    }

    public void SetPlayScene()
    {
    }

    /// <summary>
    /// One card uses the single slot. More than 10 use both rows of slot10. Six or fewer with
    /// isPlus put the last card in slot10[10] and right-align the rest in the top row: with 4
    /// cards, slots 2 to 4 show cards 0 to 2 and the row shifts by 2 * -83 = -166.
    /// </summary>
    public void charCardComplete(string[] chars, bool isPlus = true)
    {
        // Refreshes the character ability list before any slot reads character data for the new
        // cards.
        CharacterAbillityDatasDic.Instance.refresh();
        pnlPopup.gameObject.SetActive(true);

        // chars must hold at least one id. Exactly one id uses the single-slot layout.
        if (chars.Length == 1)
        {
            pnlchar1.gameObject.SetActive(true);
            pnlchar10.gameObject.SetActive(false);

            slot1.reset();
            // cardType is set by SetCardType when a character card is bought, and is "S" until
            // then. Every slot receives the same value.
            slot1.setOpenCard(cardType);
            slot1.setData(PlayerInfo.GetInstance().GetCharacterData(chars[0]), true);
            slot1.startEffect();
        }
        else
        {
            // The buttons stay hidden until cardEffect finishes, so the reveal cannot be skipped.
            btngoChar.gameObject.SetActive(false);
            btnclosePopup.gameObject.SetActive(false);

            pnlchar1.gameObject.SetActive(false);
            pnlchar10.gameObject.SetActive(true);

            // Id i fills slot10 at index i, so chars can hold no more ids than slot10 has entries.
            for (int i = 0; i < chars.Length; i++)
            {
                slot10[i].reset();
                slot10[i].setOpenCard(cardType);
                slot10[i].setData(PlayerInfo.GetInstance().GetCharacterData(chars[i]), true);
            }

            // The coroutine reveals only slots whose isSetData is true, so slots left empty here
            // get no effect and add no wait.
            StartCoroutine("cardEffect");

            // Resets the row's x offset to 0. Only the short isPlus layout below shifts it again.
            pnlchar10.transform.localPosition = new Vector3(0, pnlchar10.transform.localPosition.y, pnlchar10.transform.localPosition.z);
            // More than ten cards: the top five slots move to y 120 and slots 5 to 9 are shown as
            // the second row.
            if (chars.Length > 10)
            {
                for (int i = 0; i < 5; i++)
                {
                    slot10[i].transform.localPosition = new Vector3(slot10[i].transform.localPosition.x, 120, slot10[i].transform.localPosition.z);
                }
                for (int i = 5; i < 10; i++)
                {
                    slot10[i].gameObject.SetActive(true);
                }
            }
            else if (chars.Length <= 6 && isPlus)
            {
                slot10[10].reset();
                slot10[10].setOpenCard(cardType);
                slot10[10].setData(PlayerInfo.GetInstance().GetCharacterData(chars[chars.Length - 1]), true);
                for (int i = 0; i < 5; i++)
                {
                    slot10[i].transform.localPosition = new Vector3(slot10[i].transform.localPosition.x,9, slot10[i].transform.localPosition.z);
                }
                // Hides each slot after the first five and each top-row slot before the first used
                // one. With 6 cards, 6 - 6 = 0, so slots 5 to 9 are hidden and slots 0 to 4 stay
                // in use.
                for (int i = 0; i < 10; i++)
                {
                    if (i < 6 - chars.Length || i >= 5)
                    {
                        slot10[i].reset();
                        slot10[i].gameObject.SetActive(false);
                    }
                }
                for (int i = 6 - chars.Length; i < 5; i++)
                {
                    slot10[i].gameObject.SetActive(true);
                    slot10[i].reset();
                    slot10[i].setOpenCard(cardType);
                    // With 6 cards, slots 0 to 4 take cards 0 to 4, slot10[10] takes card 5 and
                    // the row shift is 0 * -83 = 0.
                    slot10[i].setData(PlayerInfo.GetInstance().GetCharacterData(chars[i - (6 - chars.Length)]), true);
                }
                pnlchar10.transform.localPosition = new Vector3((6 - chars.Length) * -83, pnlchar10.transform.localPosition.y, pnlchar10.transform.localPosition.z);

            }
        }
    }

    /// <summary>
    /// Filled slots reveal 0.3 s apart, and the buttons come back 1 s after the last one.
    /// </summary>
    IEnumerator cardEffect()
    {
        // Walks slot10 in index order, including slot10[10], so the extra card in the short layout
        // is revealed last.
        for (int i = 0; i < slot10.Length; i++)
        {
            if (slot10[i].isSetData)
            {

                slot10[i].startEffect();
            }
            
            if (slot10[i].isSetData)
            {
                yield return new WaitForSeconds(0.3f);
            }
        }
        
        yield return new WaitForSeconds(1.0f);
        buttonEnable();
    }

    public void buttonEnable()
    {
        btngoChar.gameObject.SetActive(true);
        btnclosePopup.gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns the content of the popup last shown, even after it closed. It is empty only before
    /// the first popup is ever shown.
    /// </summary>
    public string GetNowPopupContent()
    {
        if (_nowPopupData == null)
        {
            return string.Empty;
        }
        return _nowPopupData.content;
    }

    /// <summary>
    /// Returns the closed flag of the popup last shown. Close sets that flag only when the queue
    /// becomes empty, and the result is true before any popup has been shown.
    /// </summary>
    public bool GetNowPopupIsClose()
    {
        if (_nowPopupData == null)
        {
            return true;
        }
        return _nowPopupData.isClosed;
    }

    /// <summary>
    /// Hides the window without touching the camera or the queue.
    /// </summary>
    public void Init()
    {
        _instance.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows popupDatas[0] but keeps it in the queue; Close is what removes it. The queue head is
    /// therefore always the popup on screen.
    /// </summary>
    private void Open()
    {
        // With an empty queue, nothing changes.
        if (popupDatas.Count > 0)
        {
            _nowPopupData = popupDatas[0];
            // An entry with null content is dropped without being shown. The entry behind it is
            // opened in its place.
            if (_nowPopupData.content == null)
            {
                popupDatas.RemoveAt(0);
                // The recursion continues until it reaches an entry with content or the end of the
                // queue. If every entry has null content, the queue ends empty and nothing is
                // shown.
                Open();
                return;
            }
            OnClosePopup = _nowPopupData.OnClosePopup;
            OnCloseCancel = _nowPopupData.OnCloseCancel;
            // Coming from a hidden state, every sub-panel is switched off first. This stops
            // leftovers of an earlier session from showing under the new popup.
            if (gameObject.activeSelf == false)
            {
                camera.enabled = true;
                gameObject.SetActive(true);
                if (loadingProgressPanel != null)
                    loadingProgressPanel.SetActive(false);
                if (defaultPanel != null)
                    defaultPanel.SetActive(false);
                if (shopPanel != null)
                    shopPanel.SetActive(false);
                if (starterPackPanel != null)
                    starterPackPanel.gameObject.SetActive(false);
                if (starterPackPanel2 != null)
                    starterPackPanel2.gameObject.SetActive(false);
                if (starterPackPanel3 != null)
                    starterPackPanel3.gameObject.SetActive(false);
                if (rewardPanel != null)
                    rewardPanel.gameObject.SetActive(false);
                if (rankUpPanel != null)
                    rankUpPanel.gameObject.SetActive(false);
                if (popupTutorial != null)
                    popupTutorial.gameObject.SetActive(false);
                if (popupTutorialInfo != null)
                    popupTutorialInfo.gameObject.SetActive(false);
                if (popupTutorialGuide != null)
                    popupTutorialGuide.gameObject.SetActive(false);
                if (popupSlotup != null)
                    popupSlotup.gameObject.SetActive(false);
                if (popupMultiInvite != null)
                    popupMultiInvite.gameObject.SetActive(false);
            }
            // Simple button dialogs (ok, ok_cancel, add_cancel, wr2, extract_cancel) may sit on
            // top of an open shop. Every other type hides the other panels below.
            bool isShopActive = false;
            if (shopPanel.gameObject.activeSelf)
            {
                if (_nowPopupData.type == TYPE_OK_CANCEL ||
                    _nowPopupData.type == TYPE_ADD_CANCEL ||
                    _nowPopupData.type == TYPE_OK ||
                    _nowPopupData.type == TYPE_WINDRUNNER2 ||                   
                    _nowPopupData.type == TYPE_EXTRACT_CANCEL)
                {
                    isShopActive = true;
                }
            }
            if(!isShopActive)
            {
                if (loadingProgressPanel != null)
                    loadingProgressPanel.SetActive(false);
                if (defaultPanel != null)
                    defaultPanel.SetActive(false);
                if (rewardPanel != null)
                    rewardPanel.gameObject.SetActive(false);
                if (rankUpPanel != null)
                    rankUpPanel.gameObject.SetActive(false);
                if (popupTutorial != null)
                    popupTutorial.gameObject.SetActive(false);
                if (popupTutorialInfo != null)
                    popupTutorialInfo.gameObject.SetActive(false);
                if (popupTutorialGuide != null)
                    popupTutorialGuide.gameObject.SetActive(false);
                if (popupSlotup != null)
                    popupSlotup.gameObject.SetActive(false);
                if (popupMultiInvite != null)
                    popupMultiInvite.gameObject.SetActive(false);
            }
            // The cover is turned on for every popup type, including simple dialogs shown over an
            // open shop.
            coverPanel.SetActive(true);

            _openedPopupType = _nowPopupData.type;

            // The controls of the shutdown-notice layout are hidden and the base button row is
            // shown. The default branch turns them back on only for the application-close message.
            if (btnCafeLink != null)
            {
                btnCafeLink.gameObject.SetActive(false);
            }

            if (spBoxBg != null)
            {
                spBoxBg.gameObject.SetActive(false);
            }
            if (spBoxBg2 != null)
            {
                spBoxBg2.gameObject.SetActive(false);
            }
            if (offImg != null)
            {
                offImg.gameObject.SetActive(false);
            }
            if (btnOffClose != null)
            {
                btnOffClose.gameObject.SetActive(false);
            }
            if (btnOffLink != null)
            {
                btnOffLink.gameObject.SetActive(false);
            }
            if (btnOffQuit != null)
            {
                btnOffQuit.gameObject.SetActive(false);
            }
            if (pnlBaseBtns != null)
            {
                pnlBaseBtns.gameObject.SetActive(true);
            }
            // Reset each time because the shutdown-notice layout below moves the panel to (8, 52).
            defaultPanel.transform.localPosition = new Vector3(0, 0, 180.6f);

            // A type with its own panel opens that panel and skips everything in the default
            // branch, including the button setup and the delay handling.
            switch (_nowPopupData.type)
            {
                case TYPE_REWARD:
                    // For rewards, title carries the mission key and content carries the reward
                    // kind, as OpenPopupReward sets them.
                    rewardPanel.missionKey = _nowPopupData.title;
                    rewardPanel.type = _nowPopupData.content;
                    rewardPanel.Open();

                    if (rewardPanel.type == REWARD_TYPE_SOCIAL)
                    {
                        _instance.pnlRewardTitleText.spriteName = "font_friendship";
                    }
                    else if (rewardPanel.type == REWARD_TYPE_MISSION)
                    {
                        _instance.pnlRewardTitleText.spriteName = "font_mission";
                    }
                    else if (rewardPanel.type == REWARD_TYPE_ACHIEVEMENT)
                    {
                        _instance.pnlRewardTitleText.spriteName = "title_text_achievementComplete";
                    }
                    else
                    {
                        _instance.pnlRewardTitleText.spriteName = string.Empty;
                    }

                    // Resizes the title sprite to the size of the sprite just named.
                    _instance.pnlRewardTitleText.MakePixelPerfect();
                    break;
                case TYPE_RANKUP:
                    // A special panel opens only if it is assigned. If it is missing, the entry
                    // stays at the head of the queue with just the cover showing until something
                    // calls Close.
                    if (rankUpPanel != null)
                        rankUpPanel.Open();
                    break;
                case TYPE_TUTORIAL:
                    if (popupTutorial != null)
                        popupTutorial.Open();
                    break;
                case TYPE_TUTORIALINFO_OBJECT:
                    if (popupTutorialInfo != null)
                        popupTutorialInfo.Open(UIPopupTutorialInfo.TYPE.OBJECT);
                    break;
                case TYPE_TUTORIALINFO_BOSS:
                    if (popupTutorialInfo != null)
                        popupTutorialInfo.Open(UIPopupTutorialInfo.TYPE.BOSS);
                    break;
                case TYPE_TUTORIALINFO_CLANS:
                    if (popupTutorialInfo != null)
                        popupTutorialInfo.Open(UIPopupTutorialInfo.TYPE.CLANS);
                    break;
                case TYPE_TUTORIAL_GUIDE:
                    if (popupTutorialGuide != null)
                        popupTutorialGuide.Open();
                    break;
                case TYPE_SLOT_UP:
                    if (popupSlotup != null)
                        popupSlotup.Open(_nowPopupData.content);
                    break;
                case TYPE_MULTI_AWAKE:
                    if (popupMultiInvite != null)
                        popupMultiInvite.Open(UIPopupMultiInvite.TYPE.AWAKE);
                    break;
                case TYPE_MULTI_INVITE:
                    if (popupMultiInvite != null)
                        popupMultiInvite.Open(UIPopupMultiInvite.TYPE.INVITE);
                    break;
                // Every other type uses the default dialog panel. That includes ok, ok_cancel,
                // add_cancel, wr2, extract_cancel, receive_andsend, event_reward, select_payment
                // and any unknown string.
                default:
                    defaultPanel.SetActive(true);
                    // Stopping before playing restarts the open animation even when the panel was
                    // already showing.
                    defaultPanel.animation.Stop("popup_open");
                    defaultPanel.animation.Play("popup_open");

                    // All four content variants are hidden first, so exactly one of them is turned
                    // on below.
                    pnlNormal.SetActive(false);
                    pnlEventReview.SetActive(false);
                    pnlNoticeImage.gameObject.SetActive(false);
                    pnlSelectPayment.gameObject.SetActive(false);

                    // Event-review and payment-select popups show their own content panel and skip
                    // the text, icon and size layout. They still go through the title and button
                    // steps after it.
                    if (_nowPopupData.type == TYPE_EVENT_REWARD)
                    {
                        pnlEventReview.SetActive(true);
                    }
                    else if (_nowPopupData.type == TYPE_SELECTPAYMENT)
                    {
                        pnlSelectPayment.SetActive(true);
                    }
                    else
                    {
                        pnlNormal.SetActive(true);

                        // Normal-layout defaults: a 499 x 380 box at the origin, OK at x 107, and
                        // Cancel, detail, input-code and level-up at x -103, all at y -119. Later
                        // branches override some of these.
                        pnlNormalPanelBack.transform.localPosition = new Vector3(0, 0, pnlNormalPanelBack.transform.localPosition.z);
                        pnlNormalPanelMain.transform.localPosition = new Vector3(0, 0, pnlNormalPanelMain.transform.localPosition.z);
                        pnlBack1.transform.localScale = new Vector3(499, 380, pnlBack1.transform.localScale.z);
                        pnlBack2.transform.localScale = new Vector3(480, 364, pnlBack2.transform.localScale.z);

                        btnOk.transform.localPosition = new Vector3(107f, -119, btnOk.transform.localPosition.z);
                        btnCancel.transform.localPosition = new Vector3(-103, -119, btnCancel.transform.localPosition.z);
                        btnGoDetail.transform.localPosition = new Vector3(-103, -119, btnGoDetail.transform.localPosition.z);
                        if (btnGoInputCode != null)
                        {
                            btnGoInputCode.transform.localPosition = new Vector3(-103, -119, btnGoInputCode.transform.localPosition.z);
                        }
                        if (btnLevelUpUseGold != null)
                        {
                            btnLevelUpUseGold.transform.localPosition = new Vector3(-103, -119, btnLevelUpUseGold.transform.localPosition.z);
                        }

                        // Content starts at y 50. Icon types 1 to 5 and size type 1 move it.
                        lblContent.transform.localPosition = new Vector3(lblContent.transform.localPosition.x, 50f, lblContent.transform.localPosition.z);

                        // Content that starts with "http" is an image notice in the form
                        // "imageURL|linkURL|flag", split on '|'. For example
                        // "a.png-url|page-url|0" shows the image, enables the detail button for
                        // the page and swaps the button sides.
                        if (_nowPopupData.content.Length > 4 && _nowPopupData.content.Substring(0, 4) == "http")
                        {
                            pnlNoticeImage.gameObject.SetActive(true);
                            string[] strs = _nowPopupData.content.Split("|"[0]);
                            lblContent.text = string.Empty;
                            imgNotice.gameObject.SetActive(true);
                            // Only the first field is downloaded. If the content has no '|', the
                            // whole string is used as the image URL.
                            imgNotice.StartDownLoad(strs[0]);
                            isBigPopup = true;
                            // The image-notice layout changes only when the image's grandparent
                            // has both a UIDraggablePanel and a UIPanel component.
                            if (imgNotice.transform.parent.parent.gameObject.GetComponent<UIDraggablePanel>() != null
                                && imgNotice.transform.parent.parent.gameObject.GetComponent<UIPanel>() != null)
                            {
                                if (!isBigPopup)
                                {
                                    imgNotice.transform.parent.parent.localPosition = Vector3.zero;
                                    imgNotice.transform.parent.parent.gameObject.GetComponent<UIPanel>().clipRange = new Vector4(320f, -175f, 640f, 360f);
                                    btnImageNottoday.transform.parent.gameObject.SetActive(false);
                                }
                                else
                                {
                                    // Big image layout: the notice panel is moved and its clip
                                    // range and drag zone are set to 1138 x 555. The clip centre
                                    // (568, -272.5) is half of that size, so the clip starts at
                                    // the panel's top-left corner.
                                    imgNotice.transform.parent.parent.localPosition = Vector3.zero;
                                    tmpVec.x = -235f;
                                    tmpVec.y = 97.5f;
                                    tmpVec.z = 0;
                                    imgNotice.transform.parent.parent.localPosition = tmpVec;

                                    tmpVec.x = -334f;
                                    tmpVec.y = 220f;
                                    tmpVec.z = 0;
                                    imgNotice.transform.parent.parent.parent.localPosition = tmpVec;

                                    tmpVec.x = 1138f;
                                    tmpVec.y = 555f;
                                    tmpVec.z = 1f;
                                    imgNoticeDragzone.size = tmpVec;

                                    imgNotice.transform.parent.parent.gameObject.GetComponent<UIPanel>().clipRange = new Vector4(568f, -272.5f, 1138f, 555f);

                                    // "BANNER" in the last field, as the second of two fields or
                                    // the third of three, marks a banner. A banner gets no "not
                                    // today" toggle.
                                    if ((strs.Length == 3 && strs[2] == "BANNER") || (strs.Length == 2 && strs[1] == "BANNER"))
                                    {
                                        btnImageNottoday.gameObject.SetActive(false);
                                    }
                                    else
                                    {
                                        btnImageNottoday.gameObject.SetActive(true);
                                    }                                    
                                }
                            }
                            // Forcing size type 2 makes RestoreBtns use the image popup's own
                            // button row in place of the normal OK and detail buttons.
                            _nowPopupData.sizeType = 2;

                            {
                                // The second field counts as a link only if it starts with "http".
                                // This check keeps any other text from becoming the detail target.
                                if ((strs.Length > 1) && strs[1] != string.Empty && strs[1].Length >= 4 && (strs[1].Substring(0, 4) == "http"))
                                {
                                    btnGoDetail.gameObject.SetActive(true);
                                    _nowPopupData.link = strs[1];
                                    // A third field of exactly "0" sets isChangeBtnLink, which
                                    // RestoreBtns uses to swap the OK and detail buttons left and
                                    // right.
                                    if ((strs.Length > 2) && strs[2] != string.Empty && strs[2] == "0")
                                    {
                                        isChangeBtnLink = true;
                                    }
                                }
                                else
                                {
                                    // With no valid link the detail button stays hidden, and
                                    // RestoreBtns then hides the image-row detail button too.
                                    btnGoDetail.gameObject.SetActive(false);
                                }
                            }
                        }
                        else
                        {
                            // Only plain-text content goes through ParsingMsg. Image notices skip
                            // the {id:} replacement.
                            lblContent.text = ParsingMsg(_nowPopupData.content);
                            imgNotice.gameObject.SetActive(false);

                            // The application-close message is replaced by a dedicated layout: a
                            // downloaded image plus link, quit and close buttons. This happens
                            // only when an OFFIMAGE URL is configured; otherwise the plain text is
                            // shown.
                            if (lblContent.text == TextDatas.APPLICATION_CLOSE
                                && btnCafeLink != null
                                && lormevex.Shop.gameGuideImgInfo.ContainsKey("OFFIMAGE")
                                && lormevex.Shop.gameGuideImgInfo["OFFIMAGE"] != string.Empty)
                            {
                                lblContent.text = string.Empty;
                                btnCafeLink.gameObject.SetActive(true);
                                if (btnOffClose != null)
                                {
                                    btnOffClose.gameObject.SetActive(true);
                                }
                                if (btnOffLink != null)
                                {
                                    btnOffLink.gameObject.SetActive(true);
                                }
                                if (btnOffQuit != null)
                                {
                                    btnOffQuit.gameObject.SetActive(true);
                                }
                                if (pnlBaseBtns != null)
                                {
                                    pnlBaseBtns.gameObject.SetActive(false);
                                }

                                // The shutdown layout places a 436 x 110 box at (-10, -124) and
                                // enlarges the back panels to 478 x 462 and 462 x 448. The next
                                // Open resets all of these.
                                if (spBoxBg2 != null)
                                {
                                    tmpVec.x = 436;
                                    tmpVec.y = 110;
                                    tmpVec.z = 1;
                                    spBoxBg2.transform.localScale = tmpVec;

                                    tmpVec.x = -10f;
                                    tmpVec.y = -124f;
                                    tmpVec.z = spBoxBg2.transform.localPosition.z;
                                    spBoxBg2.transform.localPosition = tmpVec;

                                    spBoxBg2.gameObject.SetActive(true);
                                }
                                if (offImg != null)
                                {
                                    offImg.gameObject.SetActive(true);
                                    tmpVec.x = -220f;
                                    tmpVec.y = 162f;
                                    tmpVec.z = -33.0f;
                                    offImg.transform.localPosition = tmpVec;

                                    offImg.StartDownLoad(lormevex.Shop.gameGuideImgInfo["OFFIMAGE"]);
                                }

                                pnlBack1.transform.localScale = new Vector3(478, 462, 1f);
                                pnlBack2.transform.localScale = new Vector3(462, 448, 1f);
                                defaultPanel.transform.localPosition = new Vector3(8, 52, 180.6f);
                            }
                        }

                        // The input-code and level-up buttons are shown here when their values
                        // exist. RestoreBtns hides them when the values are missing, so the two
                        // steps agree.
                        if (!string.IsNullOrEmpty(_nowPopupData.inputCodeURL) && btnGoInputCode != null)
                        {
                            btnGoInputCode.gameObject.SetActive(true);
                        }

                        if (_nowPopupData.levelUpUseGold > 0)
                        {
                            if (btnLevelUpUseGold != null)
                                btnLevelUpUseGold.gameObject.SetActive(true);
                            if (lblLevelUpUseGold != null)
                                lblLevelUpUseGold.text = _nowPopupData.levelUpUseGold.ToString();
                        }

                        // The icon is put back at the centre each time, because case 5 moves it to
                        // (185, -20).
                        if (pnlTitleIcon != null)
                            pnlTitleIcon.transform.localPosition = new Vector3(0.5f, 0.5f, -0.1f);
                        // Icon types 1 to 4 show a scaled currency or ticket icon above a title.
                        // Type 5 shows a champion icon on the right with no title text. Any other
                        // value hides the title, and only then does sizeType change the box size.
                        switch (_nowPopupData.iconType)
                        {
                            case 1:
                                if (pnlTitleIcon != null)
                                {
                                    pnlTitleIcon.gameObject.SetActive(true);
                                    pnlTitleIcon.spriteName = "shoes";
                                    pnlTitleIcon.MakePixelPerfect();
                                    // The scale is applied after MakePixelPerfect, so the 1.8
                                    // factor multiplies the sprite's native size and does not
                                    // build up across popups.
                                    pnlTitleIcon.transform.localScale = new Vector3(pnlTitleIcon.transform.localScale.x * 1.8f, pnlTitleIcon.transform.localScale.y * 1.8f, 1f);
                                }

                                lblTitle.gameObject.SetActive(true);
                                lblTitle.text = _nowPopupData.title;

                                lblContent.transform.localPosition = new Vector3(lblContent.transform.localPosition.x, 0f, lblContent.transform.localPosition.z);

                                break;
                            case 2:
                                if (pnlTitleIcon != null)
                                {
                                    pnlTitleIcon.gameObject.SetActive(true);
                                    pnlTitleIcon.spriteName = "gold";
                                    pnlTitleIcon.MakePixelPerfect();
                                    pnlTitleIcon.transform.localScale = new Vector3(pnlTitleIcon.transform.localScale.x * 1.8f, pnlTitleIcon.transform.localScale.y * 1.8f, 1f);
                                }

                                lblTitle.gameObject.SetActive(true);
                                lblTitle.text = _nowPopupData.title;

                                lblContent.transform.localPosition = new Vector3(lblContent.transform.localPosition.x, 0f, lblContent.transform.localPosition.z);

                                break;
                            case 3:
                                if (pnlTitleIcon != null)
                                {
                                    pnlTitleIcon.gameObject.SetActive(true);
                                    pnlTitleIcon.spriteName = "ruby";
                                    pnlTitleIcon.MakePixelPerfect();
                                    pnlTitleIcon.transform.localScale = new Vector3(pnlTitleIcon.transform.localScale.x * 1.8f, pnlTitleIcon.transform.localScale.y * 1.8f, 1f);
                                }

                                lblTitle.gameObject.SetActive(true);
                                lblTitle.text = _nowPopupData.title;

                                lblContent.transform.localPosition = new Vector3(lblContent.transform.localPosition.x, 0f, lblContent.transform.localPosition.z);

                                break;
                            case 4:
                                if (pnlTitleIcon != null)
                                {
                                    pnlTitleIcon.gameObject.SetActive(true);
                                    // The ticket icon keeps its native size. Only types 1 to 3 are
                                    // scaled by 1.8.
                                    pnlTitleIcon.spriteName = "ticket";
                                    pnlTitleIcon.MakePixelPerfect();
                                }

                                lblTitle.gameObject.SetActive(true);
                                lblTitle.text = _nowPopupData.title;

                                lblContent.transform.localPosition = new Vector3(lblContent.transform.localPosition.x, 0f, lblContent.transform.localPosition.z);
                                break;
                            case 5:
                                if (pnlTitleIcon != null)
                                {
                                    pnlTitleIcon.gameObject.SetActive(true);
                                    pnlTitleIcon.spriteName = "btn_main_champion";
                                    pnlTitleIcon.MakePixelPerfect();
                                    // The champion icon moves right and is scaled by 1.5 after its
                                    // native resize. The content then drops to y -20.
                                    pnlTitleIcon.transform.localPosition = new Vector3(185f, -20f, -0.1f);
                                    pnlTitleIcon.transform.localScale = new Vector3(pnlTitleIcon.transform.localScale.x * 1.5f, pnlTitleIcon.transform.localScale.y * 1.5f, 1f);
                                }

                                lblTitle.gameObject.SetActive(true);
                                lblTitle.text = string.Empty;

                                lblContent.transform.localPosition = new Vector3(lblContent.transform.localPosition.x, -20f, lblContent.transform.localPosition.z);
                                break;

                            default:
                                if (pnlTitleIcon != null)
                                {
                                    pnlTitleIcon.gameObject.SetActive(false);
                                }
                                lblTitle.gameObject.SetActive(false);
                                // Size type 1 is a taller box, 563 high instead of 380. It has a
                                // single centred OK button at y -300.
                                if (_nowPopupData.sizeType == 1)
                                {
                                    pnlNormalPanelBack.transform.localPosition = new Vector3(0, 95, pnlNormalPanelBack.transform.localPosition.z);
                                    pnlNormalPanelMain.transform.localPosition = new Vector3(0, 95, pnlNormalPanelMain.transform.localPosition.z);
                                    pnlBack1.transform.localScale = new Vector3(499, 563, pnlBack1.transform.localScale.z);
                                    pnlBack2.transform.localScale = new Vector3(480, 546, pnlBack2.transform.localScale.z);

                                    btnOk.transform.localPosition = new Vector3(0, -300f, btnOk.transform.localPosition.z);
                                    btnGoDetail.transform.localPosition = new Vector3(-103, -300f, btnGoDetail.transform.localPosition.z);
                                    if (btnGoInputCode != null)
                                    {
                                        btnGoInputCode.transform.localPosition = new Vector3(-103, -300f, btnGoInputCode.transform.localPosition.z);
                                    }
                                    if (btnLevelUpUseGold != null)
                                    {
                                        btnLevelUpUseGold.transform.localPosition = new Vector3(-103, -300f, btnLevelUpUseGold.transform.localPosition.z);
                                    }

                                    lblContent.transform.localPosition = new Vector3(lblContent.transform.localPosition.x, -40f, lblContent.transform.localPosition.z);
                                }
                                else if (_nowPopupData.sizeType == 2)
                                {
                                    // Size type 2 is the wide 727 x 530 box that image notices
                                    // force. Both panels move to y 80, and the back panel also
                                    // moves 112 units left.
                                    pnlNormalPanelBack.transform.localPosition = new Vector3(-112f, 80, pnlNormalPanelBack.transform.localPosition.z);
                                    pnlNormalPanelMain.transform.localPosition = new Vector3(0, 80, pnlNormalPanelMain.transform.localPosition.z);

                                    pnlBack1.transform.localScale = new Vector3(727, 530, pnlBack1.transform.localScale.z);
                                    pnlBack2.transform.localScale = new Vector3(708, 512, pnlBack2.transform.localScale.z);

                                    if (_nowPopupData.type == TYPE_WINDRUNNER2)
                                    {
                                        // At size 2 the buttons sit at y -266. The wr2 pair goes
                                        // to x 157 and -221, OK and Cancel go to ±157, and a
                                        // single OK is centred.
                                        btnWr2Ok.transform.localPosition = new Vector3(157f, -266, btnOk.transform.localPosition.z);
                                        btnWr2Cancel.transform.localPosition = new Vector3(-221, -266, btnCancel.transform.localPosition.z);
                                    }
                                    else if (_nowPopupData.type == TYPE_OK_CANCEL || _nowPopupData.type == TYPE_ADD_CANCEL)
                                    {
                                        btnOk.transform.localPosition = new Vector3(157f, -266, btnOk.transform.localPosition.z);
                                        btnCancel.transform.localPosition = new Vector3(-157, -266, btnCancel.transform.localPosition.z);
                                    }
                                    else
                                    {
                                        btnOk.transform.localPosition = new Vector3(0, -266, btnOk.transform.localPosition.z);
                                    }

                                    btnGoDetail.transform.localPosition = new Vector3(-225, -266, btnGoDetail.transform.localPosition.z);
                                    if (btnGoInputCode != null)
                                    {
                                        btnGoInputCode.transform.localPosition = new Vector3(-225, -266, btnGoInputCode.transform.localPosition.z);
                                    }
                                    if (btnLevelUpUseGold != null)
                                    {
                                        btnLevelUpUseGold.transform.localPosition = new Vector3(-225, -266, btnLevelUpUseGold.transform.localPosition.z);
                                    }
                                }

                                // Extract dialogs put OK on the left and Cancel on the right, the
                                // reverse of the normal layout.
                                if (_nowPopupData.type == TYPE_EXTRACT_CANCEL)
                                {
                                    btnOk.transform.localPosition = new Vector3(-103f, -119, btnOk.transform.localPosition.z);
                                    btnCancel.transform.localPosition = new Vector3(107, -119, btnCancel.transform.localPosition.z);
                                }
                                break;
                        }
                    }
                    // The title panel does not depend on the icon type. It shows for any non-empty
                    // titleType.
                    if (pnlTitlePanel != null)
                    {
                        if (string.IsNullOrEmpty(_nowPopupData.titleType))
                        {
                            pnlTitlePanel.gameObject.SetActive(false);
                        }
                        else
                        {
                            pnlTitlePanel.gameObject.SetActive(true);
                            Debug.Log(_nowPopupData.titleType);
                            switch (_nowPopupData.titleType)
                            {
                                case "REWARD:CHAMPIONSHIP":
                                    pnlTitleText.spriteName = "font_CSpoint_gift";
                                    break;
                                case "REWARD:WEEKRANKING":
                                    pnlTitleText.spriteName = "font_week_gift";
                                    break;
                            }
                            pnlTitleText.MakePixelPerfect();
                        }
                    }
                    // With a delay the buttons stay hidden until RestoreBtns runs after delayTime
                    // seconds, so the popup cannot be dismissed early.
                    if (_nowPopupData.delayTime > 0)
                    {
                        btnOk.gameObject.SetActive(false);
                        btnCancel.gameObject.SetActive(false);
                        // The wr2 buttons are hidden as well, so no OK or Cancel style button
                        // shows during the delay.
                        btnWr2Ok.gameObject.SetActive(false);
                        btnWr2Cancel.gameObject.SetActive(false);

                        // Invoke finds the method by its name string, so renaming RestoreBtns
                        // breaks the delayed path without a compile error.
                        Invoke("RestoreBtns", _nowPopupData.delayTime);
                    }
                    else
                    {
                        RestoreBtns();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Replaces the first "{id:X}" with the nickname of user X, or "ANY" when the user is unknown.
    /// For example "From {id:42}!" becomes "From Bob!" when user 42 is Bob. Only the first tag is
    /// replaced, and a "{id:" with no closing brace is left as it is.
    /// </summary>
    public string ParsingMsg(string oriMsg_p)
    {
        // oriMsg_p must not be null. Open passes content it has already checked for null.
        string returnMsg = oriMsg_p;

        int idFormIndex = oriMsg_p.IndexOf("{id:");
        
        if (idFormIndex < 0)
        {
            return returnMsg;
        }

        int idEndIndex = oriMsg_p.IndexOf("}", idFormIndex);
        // The length spans the tag from '{' to '}'. For "{id:42}" starting at index 5, '}' is at
        // 11, so the length is 11 - 5 + 1 = 7.
        int findLength = idEndIndex - idFormIndex + 1;

        if (idEndIndex > -1)
        {
            string findStr = oriMsg_p.Substring(idFormIndex, findLength);
            string preStr = oriMsg_p.Substring(0, idFormIndex);
            // postStr takes everything after '}', and is empty when '}' is the last character.
            string postStr = oriMsg_p.Substring(idEndIndex + 1, oriMsg_p.Length - idEndIndex - 1);
            // Skips the 4 characters of "{id:" and the closing brace: "{id:42}" has length 7, so
            // Substring(4, 2) gives "42".
            string userId = findStr.Substring(4, findStr.Length - 5);
            
            lormevex.GameUser gameUser = lormevex.GAME_DATA.getUser(userId);
            string parsedStr = "ANY";
            if (gameUser != null)
            {
                parsedStr = gameUser.nickname;
            }
            returnMsg = preStr + parsedStr + postStr;
        }
        return returnMsg;
    }

    /// <summary>
    /// Sets which buttons show for the current popup's type. It also puts back the default OK and
    /// Cancel sprites that an earlier extract or add popup may have changed.
    /// </summary>
    private void RestoreBtns()
    {
        if (sprOK != null && sprOK.spriteName != "button_popUP_check")
        {
            sprOK.spriteName = "button_popUP_check";
            sprOK.MakePixelPerfect();
        }
        if (sprCancel != null && sprCancel.spriteName != "button_popUP_cancel")
        {
            sprCancel.spriteName = "button_popUP_cancel";
            sprCancel.MakePixelPerfect();
        }
        
        if (_nowPopupData.type == TYPE_OK)
        {
            btnOk.gameObject.SetActive(true);
            btnCancel.gameObject.SetActive(false);
            btnWr2Ok.gameObject.SetActive(false);
            btnWr2Cancel.gameObject.SetActive(false);
            if (string.IsNullOrEmpty(_nowPopupData.link) == true)
            {
                btnGoDetail.gameObject.SetActive(false);
            }
            else
            {
                // With a link, OK takes the mirror position of the detail button, so the two
                // buttons sit on opposite sides.
                btnOk.gameObject.transform.localPosition = new Vector3(-btnGoDetail.gameObject.transform.localPosition.x, btnOk.gameObject.transform.localPosition.y, btnOk.gameObject.transform.localPosition.z);
                if (isChangeBtnLink)
                {
                    // -242 and 225 are the swapped positions. Without the swap, OK takes the
                    // mirror of the detail button's x.
                    btnOk.transform.localPosition = new Vector3(-242f, btnOk.transform.localPosition.y, btnOk.transform.localPosition.z);
                    btnGoDetail.transform.localPosition = new Vector3(225f, btnGoDetail.transform.localPosition.y, btnGoDetail.transform.localPosition.z);
                }
            }
            // Image notices hide the normal OK and detail buttons and use the image row instead.
            // The check mark starts off, whatever was saved earlier.
            if (isBigPopup && _nowPopupData.sizeType == 2)
            {
                btnImageNottoday.transform.parent.gameObject.SetActive(true);
                if (sprImageCheck != null)
                {
                    sprImageCheck.gameObject.SetActive(false);
                }
                // The not-today button goes to x -200 either way. Only the image detail button's
                // visibility follows the detail button.
                if (btnGoDetail.gameObject.activeSelf)
                {
                    btnImageDetail.gameObject.SetActive(true);
                    tmpVec = btnImageNottoday.transform.localPosition;
                    tmpVec.x = -200;
                    btnImageNottoday.transform.localPosition = tmpVec;
                }
                else
                {
                    btnImageDetail.gameObject.SetActive(false);
                    tmpVec = btnImageNottoday.transform.localPosition;
                    tmpVec.x = -200;
                    btnImageNottoday.transform.localPosition = tmpVec;
                }

                btnOk.gameObject.SetActive(false);
                btnGoDetail.gameObject.SetActive(false);
            }

            // Each branch hides the input-code and level-up buttons when the popup has no value
            // for them. This undoes what an earlier popup may have shown.
            if (string.IsNullOrEmpty(_nowPopupData.inputCodeURL) == true && btnGoInputCode != null)
            {
                btnGoInputCode.gameObject.SetActive(false);
            }

            if (_nowPopupData.levelUpUseGold <= 0 && btnLevelUpUseGold != null)
            {
                btnLevelUpUseGold.gameObject.SetActive(false);
            }
            // btnReceiveAndSend is used without its own null check, so it must be assigned
            // whenever btnReceive is.
            if (btnReceive != null)
            {
                btnReceive.gameObject.SetActive(false);
                btnReceiveAndSend.gameObject.SetActive(false);
            }
        }
        else if (_nowPopupData.type == TYPE_OK_CANCEL ||
                _nowPopupData.type == TYPE_EXTRACT_CANCEL ||
                _nowPopupData.type == TYPE_ADD_CANCEL)
        {
            if (sprOK != null && _nowPopupData.type == TYPE_EXTRACT_CANCEL)
            {
                sprOK.spriteName = "btn_extract";
                sprOK.MakePixelPerfect();
            }
            // The add sprite gets a fixed 187 x 92 scale instead of MakePixelPerfect. The
            // sprite-name reset at the top restores pixel size the next time another type opens.
            if (sprOK != null && _nowPopupData.type == TYPE_ADD_CANCEL)
            {
                sprOK.spriteName = "btn_expand";
                tmpVec = sprOK.transform.localScale;
                tmpVec.x = 187f;
                tmpVec.y = 92f;
                sprOK.transform.localScale = tmpVec;
            }
            if (sprCancel != null && _nowPopupData.type == TYPE_ADD_CANCEL)
            {
                sprCancel.spriteName = "btn_compose_cancel";
                sprCancel.MakePixelPerfect();
            }

            btnOk.gameObject.SetActive(true);
            btnCancel.gameObject.SetActive(true);
            btnWr2Ok.gameObject.SetActive(false);
            btnWr2Cancel.gameObject.SetActive(false);
            if (string.IsNullOrEmpty(_nowPopupData.link) == true)
            {
                btnGoDetail.gameObject.SetActive(false);
            }

            if (string.IsNullOrEmpty(_nowPopupData.inputCodeURL) == true && btnGoInputCode != null)
            {
                btnGoInputCode.gameObject.SetActive(false);
            }

            if (_nowPopupData.levelUpUseGold <= 0 && btnLevelUpUseGold != null)
            {
                btnLevelUpUseGold.gameObject.SetActive(false);
            }
            if (btnReceive != null)
            {
                btnReceive.gameObject.SetActive(false);
                btnReceiveAndSend.gameObject.SetActive(false);
            }
        }
        else if (_nowPopupData.type == TYPE_WINDRUNNER2)
        {
            btnOk.gameObject.SetActive(false);
            btnCancel.gameObject.SetActive(false);
            btnWr2Ok.gameObject.SetActive(true);
            btnWr2Cancel.gameObject.SetActive(true);
            if (string.IsNullOrEmpty(_nowPopupData.link) == true)
            {
                btnGoDetail.gameObject.SetActive(false);
            }

            if (string.IsNullOrEmpty(_nowPopupData.inputCodeURL) == true && btnGoInputCode != null)
            {
                btnGoInputCode.gameObject.SetActive(false);
            }

            if (_nowPopupData.levelUpUseGold <= 0 && btnLevelUpUseGold != null)
            {
                btnLevelUpUseGold.gameObject.SetActive(false);
            }
            if (btnReceive != null)
            {
                btnReceive.gameObject.SetActive(false);
                btnReceiveAndSend.gameObject.SetActive(false);
            }
        }
        else if (_nowPopupData.type == TYPE_RECEIVE_ANDSEND)
        {
            btnOk.gameObject.SetActive(false);
            btnCancel.gameObject.SetActive(false);
            btnWr2Ok.gameObject.SetActive(false);
            btnWr2Cancel.gameObject.SetActive(false);
            if (string.IsNullOrEmpty(_nowPopupData.link) == true)
            {
                btnGoDetail.gameObject.SetActive(false);
            }

            if (string.IsNullOrEmpty(_nowPopupData.inputCodeURL) == true && btnGoInputCode != null)
            {
                btnGoInputCode.gameObject.SetActive(false);
            }

            if (_nowPopupData.levelUpUseGold <= 0 && btnLevelUpUseGold != null)
            {
                btnLevelUpUseGold.gameObject.SetActive(false);
            }
            if (btnReceive != null)
            {
                btnReceive.gameObject.SetActive(true);
                btnReceiveAndSend.gameObject.SetActive(true);

                // Assigned with =, so opening this type again replaces the receive handlers
                // instead of stacking more.
                UIEventListener.Get(btnReceive.gameObject).onClick = OnBtnReceive;
                UIEventListener.Get(btnReceiveAndSend.gameObject).onClick = OnBtnReceiveAndSend;
            }
        }
        else
        {
            btnOk.gameObject.SetActive(true);
            btnCancel.gameObject.SetActive(true);
            btnWr2Ok.gameObject.SetActive(false);
            btnWr2Cancel.gameObject.SetActive(false);
            if (string.IsNullOrEmpty(_nowPopupData.link) == true)
            {
                btnGoDetail.gameObject.SetActive(false);
            }

            if (string.IsNullOrEmpty(_nowPopupData.inputCodeURL) == true && btnGoInputCode != null)
            {
                btnGoInputCode.gameObject.SetActive(false);
            }

            if (_nowPopupData.levelUpUseGold <= 0 && btnLevelUpUseGold != null)
            {
                btnLevelUpUseGold.gameObject.SetActive(false);
            }
            if (btnReceive != null)
            {
                btnReceive.gameObject.SetActive(false);
                btnReceiveAndSend.gameObject.SetActive(false);
            }
        }

        // The swap flag applies to one popup only, so it is cleared after each layout.
        isChangeBtnLink = false;
    }
    /// <summary>
    /// Closes the front popup as if its natural button had been pressed. For ok the OK callback
    /// runs; for ok_cancel the cancel callback runs. Other types close with no callback.
    /// </summary>
    public void CloseWithCloseEventMethod()
    {
        // IsClosed is checked first, so calling this with an empty queue does nothing instead of
        // reaching Close.
        if (!IsClosed())
        {
            if (popupDatas != null && popupDatas.Count > 0)
            {
                if (popupDatas[0].type == TYPE_OK)
                {
                    if (popupDatas[0].OnClosePopup != null)
                    {
                        // The callback is read from the queue entry. For the head it is the same
                        // delegate Open copied into OnClosePopup.
                        popupDatas[0].OnClosePopup();
                    }
                }
                if (popupDatas[0].type == TYPE_OK_CANCEL)
                {
                    if (popupDatas[0].OnCloseCancel != null)
                    {
                        popupDatas[0].OnCloseCancel();
                    }
                }
            }
            // Unlike OnBtnOk, Close runs at once here, in the same frame as the callback.
            Close();
        }
    }

    /// <summary>
    /// Must only be called while the queue has an entry; it removes the head and opens the next one
    /// if any. When the last one closes, the two timestamps give short grace windows: 0.2 s in
    /// allClosedTime and 0.7 s before a game start is accepted.
    /// </summary>
    public void Close()
    {
        // RemoveAt(0) throws on an empty list. That is why CloseWithCloseEventMethod checks
        // IsClosed first.
        popupDatas.RemoveAt(0);
        if (popupDatas.Count > 0)
        {
            // The next entry's Open hides the previous popup's panels as part of its own setup.
            Open();
        }
        else
        {
            allClosedTime = Time.time + 0.2f;
            coverPanel.SetActive(false);
            // _nowPopupData is still the entry just removed, so its type chooses what to hide.
            // Slot-up, guide and multi types have no case here and hide only the default panel.
            switch (_nowPopupData.type)
            {
                case TYPE_REWARD:
                    rewardPanel.gameObject.SetActive(false);
                    break;
                case TYPE_RANKUP:
                    rankUpPanel.gameObject.SetActive(false);
                    break;
                case TYPE_TUTORIAL:
                    popupTutorial.gameObject.SetActive(false);
                    break;
                case TYPE_TUTORIALINFO_OBJECT:
                case TYPE_TUTORIALINFO_BOSS:
                case TYPE_TUTORIALINFO_CLANS:
                    popupTutorialInfo.gameObject.SetActive(false);
                    break;
                default:
                    defaultPanel.gameObject.SetActive(false);
                    break;
            }
            // The whole window is hidden only when no other panel, such as the shop or a starter
            // pack, is still showing.
            CheckAllClose();
            _nowPopupData.isClosed = true;
            NetworkManager.GetInstance().gameStartLimitTime = Time.time + 0.7f;
        }
    }

    /// <summary>
    /// isCloseLock keeps the window alive, for example during the shutdown fade started by
    /// StartEndApp.
    /// </summary>
    private void CheckAllClose()
    {
        // The loading panel counts here, so closing the last popup while loading keeps the window
        // on.
        if (isCloseLock == false &&
            (rewardPanel == null || rewardPanel.gameObject.activeSelf == false)
            && (shopPanel == null || shopPanel.gameObject.activeSelf == false)
            && (defaultPanel == null || defaultPanel.gameObject.activeSelf == false)
            && (loadingProgressPanel == null || loadingProgressPanel.activeSelf == false)
            && (popupTutorial == null || popupTutorial.gameObject.activeSelf == false)
            && (starterPackPanel == null || starterPackPanel.gameObject.activeSelf == false)
            && (starterPackPanel2 == null || starterPackPanel2.gameObject.activeSelf == false)
            && (starterPackPanel3 == null || starterPackPanel3.gameObject.activeSelf == false)
            && (popupTutorialGuide == null || popupTutorialGuide.gameObject.activeSelf == false)
            && (popupMultiInvite == null || popupMultiInvite.gameObject.activeSelf == false)
            )
        {
            camera.enabled = false;
            gameObject.SetActive(false);
        }
    }

    void OnBtnShopClose(GameObject go)
    {
        CloseShop();
    }

    /// <summary>
    /// Hiding the shop hides the whole window only when no popup is queued behind it.
    /// </summary>
    public void CloseShop()
    {
        // Only the queue is checked. Starter packs or the loading panel still showing do not keep
        // the window on here.
        shopPanel.gameObject.SetActive(false);
        if (popupDatas.Count == 0)
        {
            camera.enabled = false;
            gameObject.SetActive(false);
        }
    }

    public void OnBtnStarterPackClose(GameObject go)
    {
        // This handler hides only starterPackPanel. The check that follows still considers packs 2
        // and 3.
        if (starterPackPanel != null)
        {
            starterPackPanel.gameObject.SetActive(false);
        }
        CheckPopupClose();
    }

    /// <summary>
    /// Hides the window once no popup is queued and all three starter-pack panels are closed.
    /// </summary>
    public void CheckPopupClose()
    {
        if (popupDatas.Count == 0
            && (starterPackPanel == null || starterPackPanel.gameObject.activeSelf == false)
            && (starterPackPanel2 == null || starterPackPanel2.gameObject.activeSelf == false)
            && (starterPackPanel3 == null || starterPackPanel3.gameObject.activeSelf == false))
        {
            camera.enabled = false;
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Cancel closes at once. OK instead waits one frame; see OnBtnOk.
    /// </summary>
    private void OnBtnCancel(GameObject go)
    {
        // The cancel callback runs before the entry is removed. A popup it queues waits behind
        // this one and opens as soon as Close runs.
        if (OnCloseCancel != null)
        {
            OnCloseCancel();
        }
        Close();
    }

    private void OnBtnGoChar(GameObject go)
    {
        // Closes the shop and then opens UIManager's character popup.
        CloseShop();
        UIManager.GetInstance().popupChangeChar.Open();
    }

    public void OnBtnClosePopup(GameObject go)
    {
        // Hides only the card reveal. The shop stays as it is.
        pnlPopup.gameObject.SetActive(false);
    }

    private void OnBtnGoDetail(GameObject go)
    {
        // link is filled only by Open's image-notice parsing, so for other popups this button does
        // nothing.
        if (!string.IsNullOrEmpty(_nowPopupData.link))
        {
            Application.OpenURL(_nowPopupData.link);
        }
    }

    private void OnBtnGoInputCode(GameObject go)
    {
        if (!string.IsNullOrEmpty(_nowPopupData.inputCodeURL))
        {
            Application.OpenURL(_nowPopupData.inputCodeURL);
        }
    }

    private void OnBtnLevelUpUseGold(GameObject go)
    {
        // Sends the level-up request. This handler does not close the popup.
        NetworkManager.GetInstance().DoLevelUpUseGold();
    }

    /// <summary>
    /// The callback runs before Close, while this popup is still the queue head. A popup the
    /// callback queues therefore waits behind it, and Close opens it on the next frame instead of
    /// it being removed.
    /// </summary>
    private void OnBtnOk(GameObject go)
    {
        if (OnClosePopup != null)
        {
            OnClosePopup();
        }
        StartCoroutine(DoClose());
    }

    IEnumerator DoClose()
    {
        // Waits one frame before Close, so the callback's effects are applied before the queue
        // moves on.
        yield return null;
        Close();
    }

    private void OnBtnCafeLink(GameObject go)
    {
        // Does nothing if the guide info has no OfficialCafe_URL entry.
        if (lormevex.Shop.gameGuideImgInfo.ContainsKey("OfficialCafe_URL"))
        {
            Application.OpenURL(lormevex.Shop.gameGuideImgInfo["OfficialCafe_URL"]);
        }
    }

    /// <summary>
    /// Tab handlers rebuild the shop in place. The gold tab also leaves gift mode by clearing the
    /// target first.
    /// </summary>
    void OnBtnGoShoesShop(GameObject go)
    {
        RefreshShop(TYPE.SHOES);
    }
    void OnBtnGoMoneyShop(GameObject go)
    {
        RefreshShop(TYPE.MONEY);
    }
    void OnBtnGoGoldShop(GameObject go)
    {
        _targetGiftUserId = string.Empty;
        _targetGiftUserName = string.Empty;
        RefreshShop(TYPE.GOLD);
    }
    void OnBtnCharShop(GameObject go)
    {
        RefreshShop(TYPE.CHAR);
    }
    void OnBtnPetShop(GameObject go)
    {       
        RefreshShop(TYPE.PET);
    }
    void OnBtnRuneShop(GameObject go)
    {
        RefreshShop(TYPE.RELIC);
    }
    void OnBtnGoGiftShop(GameObject go)
    {
        OnBtnShopClose(go);
        // During gameplay the gift list is deferred: a flag is set and the menu scene loads with a
        // loading screen. Anywhere else all popups close and the gift list opens at once.
        if (SceneManager.GetInstance().status == "gameplay")
        {
            SceneManager.GetInstance().isReadyGiftShopOpen = true;
            SceneManager.GetInstance().GoMenuWithLoading();
        }
        else
        {
            UIManager.GetInstance().CloseAllPopups();
            UIManager.GetInstance().popupGiftList.Open();
        }
    }
    void OnBtnSpeclalShop(GameObject go)
    {
        RefreshShop(TYPE.SPECLAL);
    }
    public void OnGoShoesShop()
    {
        OpenPopupShopShoes();
    }
    public void OnGoGoldShop()
    {
        OpenPopupShopGold();
    }
    public void OnGoMoneyShop()
    {
        OpenPopupShopMoney();
    }
    public void OnGoCharShop()
    {
        OpenPopupShopChar();
    }
    /// <summary>
    /// Opens the first tab that has a sale or event flag, in this priority order. With none, the
    /// last tab is reopened, with CP shop falling back to the character tab.
    /// </summary>
    public void OnGoBuyShop()
    {
        if (lormevex.Shop.saleChar)
        {
            OnGoCharShop();
        }
        else if (lormevex.Shop.salePet)
        {
            OpenPopupShopPet();
        }
        else if (lormevex.Shop.saleRune)
        {
            OpenPopupShopRelic();
        }
        else if (lormevex.Shop.saleGold)
        {
            OpenPopupShopGold();
        }
        else if (lormevex.Shop.saleMoney)
        {
            OpenPopupShopMoney();
        }
        else if (lormevex.Shop.saleShoes)
        {
            OpenPopupShopShoes();
        }
        else if (lormevex.Shop.eventChar)
        {
            OnGoCharShop();
        }
        else if (lormevex.Shop.eventRelic)
        {
            OpenPopupShopRelic();
        }
        else if (lormevex.Shop.cashSpecialProduct.Count > 0)
        {
            OpenPopupShopSpecial();
        }
        else
        {
            OpenPopupShop();
            // With no sale or event flag set, the last tab is shown again. _shopType keeps its
            // value between shop opens.
            if (_shopType == TYPE.CPSHOP)
            {
                _shopType = TYPE.CHAR;
            }
            _instance.RefreshShop(_shopType);
        }
    }

    /// <summary>
    /// The CP shop tab is never restored by a plain refresh; the character tab is shown instead.
    /// </summary>
    public void RefreshShop()
    {        
        if (_shopType == TYPE.CPSHOP)
        {
            _shopType = TYPE.CHAR;
        }
        _instance.RefreshShop(_shopType);
    }

    public void OnGoRelicShop()
    {
        OpenPopupShopRelic();
    }

    /// <summary>
    /// The shop button's name must end in a single digit, its slot 0 to 4. Adding _page * 4 gives
    /// the index into the item list: for example slot "…2" on page 1 is item 6.
    /// </summary>
    public int GetBtnIdex(GameObject go)
    {
        // The name's last character must be a digit, or int.Parse throws a FormatException.
        return int.Parse(go.name.Substring(go.name.Length - 1)) + _page * 4;
    }

    string cardType = "S";

    /// <summary>
    /// "B" is used when the item costs money, and "S" otherwise. The card slots get this through
    /// setOpenCard to pick the card look.
    /// </summary>
    public void SetCardType(int index)
    {
        // index must be within charPriceMenu. Items priced in gold or cash get "S".
        if(ShopDatas.GetInstance().charPriceMenu[index].cost_money >0)
        {
            cardType = "B";
        }
        else
        {
            cardType = "S";
        }
    }

    /// <summary>
    /// Character and pet purchases are sent only when the inventory has room. Pet, relic and CP
    /// purchases set isOpenShop before sending.
    /// </summary>
    private void OnBtnBuyItem(GameObject go)
    {
        NetworkManager networkManager = NetworkManager.GetInstance();
        // The item index comes from the button name and the current page, not from the index field
        // SetBtn stores on the slot.
        int idex = GetBtnIdex(go);
        switch (_shopType)
        {
            case TYPE.CHAR:
                // Passing true selects the purchase wording in the full-inventory message.
                if (chkCharacterTicket(true))
                {
                    SetCardType(idex);
                    networkManager.SendBuyCharCard(idex);
                }
                break;
            case TYPE.PET:
                if (chkTicket(true))
                {
                    isOpenShop = true;
                    networkManager.SendBuyPet(idex);
                }
                break;
            case TYPE.RELIC:
                // Relic and CP purchases skip any inventory check and go straight to the network
                // layer.
                isOpenShop = true;
                networkManager.SendBuyRuneStoneShop(idex);
                break;
            case TYPE.CPSHOP:
                isOpenShop = true;
                networkManager.BuyCPShop(idex);                
                break;
            // Shoes and money purchases are sent without any check.
            case TYPE.SHOES:
                networkManager.SendBuyShoes(idex);
                break;
            case TYPE.MONEY:
                networkManager.SendBuyMoney(idex);
                break;
            case TYPE.GOLD:
                // A gift target turns the gold purchase into a gift to that user, sent with the
                // recipient's name.
                if (!string.IsNullOrEmpty(_targetGiftUserId))
                {
                    networkManager.SendBuyGold(idex, _targetGiftUserId, _targetGiftUserName);
                }
                else
                {
                    networkManager.SendBuyGold(idex);
                }
                break;
        }
    }

    /// <summary>
    /// Returns false and shows a popup when the character inventory is full. A negative nextPrice
    /// means the slots cannot be expanded, so only a notice is shown. Otherwise the player is
    /// offered an expansion that opens the slot-up popup.
    /// </summary>
    public bool chkCharacterTicket(bool isBuy = false)
    {       
        // The inventory counts as full once the count reaches the size. With size 50, holding 50
        // cards blocks the next purchase.
        if (CharacterAbillityDatasDic.Instance.list.Count >= lormevex.GAME_DATA.charInvenData.size)
        {
            if (lormevex.GAME_DATA.charInvenData.nextPrice < 0)
            {
                OpenPopup(string.Empty, "캐릭터 카드 보유 개수 제한을\n초과하였습니다.\n\n불필요한 카드를 사용해주세요.", TYPE_OK);
            }
            else
            {
                // Confirming runs OpenCharacterSlotUP, which queues a slot-up popup behind this
                // one. OnBtnOk then closes this one on the next frame, and the slot-up popup
                // shows.
                OpenPopup(string.Empty, "캐릭터 카드 보유 개수가 최대치라\n더 이상 " + (isBuy? "구매" : "획득") + " 할 수 없습니다.\n\n[ffffff]슬롯을 확장하시겠습니까?", TYPE_ADD_CANCEL, OpenCharacterSlotUP);
            }
            return false;
        }
        return true;
    }

    void OpenCharacterSlotUP()
    {
        // The content string tells the slot-up popup which inventory to expand.
        OpenPopup(string.Empty, "TYPE_CHAR", TYPE_SLOT_UP);
    }

    /// <summary>
    /// Same rule as chkCharacterTicket, for pets.
    /// </summary>
    public bool chkTicket(bool isBuy = false)
    {
        if (PlayerInfo.GetInstance().petDatasDic.list.Count >= lormevex.GAME_DATA.petInvenData.size)
        {
            if (lormevex.GAME_DATA.petInvenData.nextPrice < 0)
            {
                OpenPopup(string.Empty, "소환수 보유 마릿수 제한을\n초과하였습니다.\n\n불필요한 소환수를\n강화재료로 사용해주세요.", TYPE_OK);
            }
            else
            {
                OpenPopup(string.Empty, "소환수 보유 마리수가 최대치라\n더 이상 " + (isBuy ? "구매" : "획득") + " 할 수 없습니다.\n\n[ffffff]슬롯을 확장하시겠습니까?", TYPE_ADD_CANCEL, OpenPetSlotUP);
            }
            return false;
        }
        return true;
    }

    void OpenPetSlotUP()
    {
        OpenPopup(string.Empty, "TYPE_PET", TYPE_SLOT_UP);
    }

    /// <summary>
    /// Paging goes to the special shop's own pages while it is showing. Otherwise it rebuilds the
    /// current tab with the new page.
    /// </summary>
    void OnBtnPrev(GameObject go)
    {
        if (specialShop.gameObject.activeSelf)
        {
            specialShop.PrevPage();
        }
        else
        {
            // The page is not bounded here. Prev and Next are shown only when a page exists in
            // that direction.
            _page--;
            // oldType is the tab last built. Passing it keeps the tab unchanged, so RefreshShop
            // keeps the new page instead of resetting it.
            RefreshShop(oldType);
        }
    }

    void OnBtnNext(GameObject go)
    {
        if (specialShop.gameObject.activeSelf)
        {
            specialShop.NextPage();
        }
        else
        {
            _page++;
            RefreshShop(oldType);
        }
    }

    private void OnBtnGiftSend(GameObject go)
    {
        UIManager.GetInstance().popupGiftList.Open();
    }

    /// <summary>
    /// _shopType is the tab on screen. oldType is the last tab passed to RefreshShop and decides
    /// page resets. _page is the 0-based page of four items.
    /// </summary>
    TYPE _shopType = TYPE.CHAR;
    TYPE oldType;
    int _page;

    /// <summary>
    /// Rebuilds the shop for one tab. This covers the sale badges, the tab check state, 4 item
    /// slots per page and the 5-slot CP shop layout.
    /// </summary>
    private void RefreshShop(TYPE type_p)
    {
        // The comment label is visible only on the gold tab.
        if (type_p == TYPE.GOLD)
        {
            lblComment.alpha = 1f;
        }
        else
        {
            lblComment.alpha = 0;
        }

        // The lucky-energy info button shows only on the character tab. The info and coupon boxes
        // close on every refresh.
        if (type_p == TYPE.CHAR)
        {
            btnLuckyInfo.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            btnLuckyInfo.transform.parent.gameObject.SetActive(false);
        }

        popupLuckyInfo.gameObject.SetActive(false);
        popupCoupon.SetActive(false);

        // A zero vector means the sale badge row position has not been recorded yet, so it is
        // captured from the first refresh.
        if (vSaleImagePos == Vector3.zero)
        {
            // The row position is recorded in world space, and the later shifts also set the world
            // position, so they use the same base.
            vSaleImagePos = sprSaleShop[0].transform.parent.transform.position;
        }

        // Sale and event badges show only in the normal shop; gift mode hides them all. Indices
        // follow TYPE: 1 char, 2 pet, 3 relic, 4 gold, 5 money, 6 shoes.
        if (string.IsNullOrEmpty(_targetGiftUserId) && string.IsNullOrEmpty(_targetGiftUserName))
        {
            if (sprSaleShop[1] != null)
            {
                sprSaleShop[1].spriteName = lormevex.Shop.saleChar ? "icon_sale" : "icon_event";
                sprSaleShop[1].gameObject.SetActive(lormevex.Shop.saleChar || lormevex.Shop.eventChar);
            }

            if (sprSaleShop[2] != null)
            {
                sprSaleShop[2].gameObject.SetActive(lormevex.Shop.salePet);
            }

            if (sprSaleShop[3] != null)
            {
                sprSaleShop[3].spriteName = lormevex.Shop.saleRune ? "icon_sale" : "icon_event";
                sprSaleShop[3].gameObject.SetActive(lormevex.Shop.saleRune || lormevex.Shop.eventRelic);
            }

            if (sprSaleShop[4] != null)
            {
                sprSaleShop[4].gameObject.SetActive(lormevex.Shop.saleGold);
            }

            if (sprSaleShop[5] != null)
            {
                sprSaleShop[5].gameObject.SetActive(lormevex.Shop.saleMoney);
            }

            if (sprSaleShop[6] != null)
            {
                sprSaleShop[6].gameObject.SetActive(lormevex.Shop.saleShoes);
            }
		}
		else
		{
			// Gift mode hides every badge, badge 0 included.
			for (int i = 0; i < sprSaleShop.Length; ++i)
			{
				sprSaleShop[i].gameObject.SetActive(false);
			}
		}
        
        // The tab index is compared with the TYPE value, so tabs must be laid out in TYPE order.
        // Badge 0, the special tab, is handled separately below.
        for (int i = 0; i < btnShopTabs.Length; i++)
        {
            // sprSaleShop needs at least as many entries as btnShopTabs, because both are indexed
            // by the same counter.
            if (sprSaleShop[i] != null && i != 0)  //스페셜은 제외
            {
                if (i == (int)type_p)
                {
                    // The selected tab's badge sits at y 0 and the others at y -3.3.
                    sprSaleShop[i].gameObject.transform.localPosition = new Vector3(sprSaleShop[i].gameObject.transform.localPosition.x, 0, sprSaleShop[i].gameObject.transform.localPosition.z);
                }
                else
                {
                    sprSaleShop[i].gameObject.transform.localPosition = new Vector3(sprSaleShop[i].gameObject.transform.localPosition.x, -3.3f, sprSaleShop[i].gameObject.transform.localPosition.z);
                }
            }
        }

        // Switching tabs starts again at page 0; refreshing the same tab keeps the page.
        if (oldType != type_p)
        {
            _page = 0;
        }
        oldType = type_p;
        // Removing before adding keeps repeated refreshes from registering the free-ruby and gift
        // handlers more than once.
        UIEventListener.Get(btnFreeRuby.gameObject).onClick -= OnClickFreeRuby;
        UIEventListener.Get(btnFreeRuby.gameObject).onClick += OnClickFreeRuby;
        
        ShopDatas shopDatas = ShopDatas.GetInstance();

		if (btnGiftSend != null)
		{
			UIEventListener.Get(btnGiftSend.gameObject).onClick -= OnBtnGiftSend;
			UIEventListener.Get(btnGiftSend.gameObject).onClick += OnBtnGiftSend;
		}

        int idex = 0;
        // Currency labels refresh on every tab build.
        RefreshMyMoneyAndGold();
        // _shopType is set before the switch that reads it.
        _shopType = type_p;
        ShopItemData[] itemListMenu = null;

        switch (_shopType)
        {
            case TYPE.SPECLAL:
                break;
            case TYPE.SHOES:
                itemListMenu = shopDatas.shoesPriceMenu;
                break;
            case TYPE.MONEY:
                itemListMenu = shopDatas.moneyPriceMenu;
                break;
            case TYPE.GOLD:
                itemListMenu = shopDatas.goldPriceMenu;
                break;
            case TYPE.CHAR:
                itemListMenu = shopDatas.charPriceMenu;
                break;
            case TYPE.PET:
                itemListMenu = shopDatas.petPriceMenu;
                break;
            case TYPE.RELIC:
                itemListMenu = shopDatas.runePriceMenu;
                break;
            case TYPE.CPSHOP:
                itemListMenu = shopDatas.cpPriceMenu;
                break;
            default:
                Debug.LogError("error");
                break;
        }
        // CPSHOP (8) is above MAX, so it checks no tab.
        if ((int)_shopType < (int)TYPE.MAX)
        {
            // Only the tab for _shopType is checked here.
            btnShopTabs[(int)_shopType].isChecked = true;
            // The special tab shows only when special products exist. The branch below may hide it
            // again in gift mode.
            btnShopTabs[0].gameObject.SetActive(lormevex.Shop.cashSpecialProduct.Count > 0);

            if (lormevex.Shop.cashSpecialProduct.Count > 0 && !string.IsNullOrEmpty(_targetGiftUserId) && !string.IsNullOrEmpty(_targetGiftUserName))
            {
                // When the special tab is hidden, the badge row moves 135 units left to close the
                // gap it leaves.
                sprSaleShop[0].transform.parent.transform.position = vSaleImagePos - new Vector3(135f, 0, 0);
                sprSaleShop[0].gameObject.SetActive(false);
                btnShopTabs[0].gameObject.SetActive(false);
            }
            else if (lormevex.Shop.cashSpecialProduct.Count > 0)
            {
                // The badge row returns to its recorded position. The special badge is turned on
                // or renamed only when it was off or showed another sprite.
                sprSaleShop[0].transform.parent.transform.position = vSaleImagePos;
                if (!sprSaleShop[0].gameObject.activeSelf || sprSaleShop[0].spriteName != "icon_special")
                {
                    sprSaleShop[0].gameObject.SetActive(true);
                    sprSaleShop[0].spriteName = "icon_special";
                }
            }
            else
            {
                sprSaleShop[0].transform.parent.transform.position = vSaleImagePos - new Vector3(135f, 0, 0);
                sprSaleShop[0].gameObject.SetActive(false);
            }
        }
        // The tab table re-lays itself out, because tabs may have been shown or hidden above.
        tableShopTab.repositionNow = true;

        // Slot 4 is the CP-only slot. It starts hidden for every tab and is shown again only in
        // the CP layout.
        btns[4].gameObject.SetActive(false);
        spShopBack.gameObject.SetActive(true);
        pnlShopTitle.gameObject.SetActive(true);
        pnlCPShop.gameObject.SetActive(false);
        // The special tab uses its own panel and paging, so the item slots are hidden.
        if (_shopType == TYPE.SPECLAL)
        {
            specialShop.gameObject.SetActive(true);
            objSlots.SetActive(false);
            specialShop.Refresh();
        }
        else
        {
            if (objSlots.activeSelf == false)
            {
                objSlots.SetActive(true);
            }
            if (specialShop.gameObject.activeSelf)
            {
                specialShop.gameObject.SetActive(false);
            }

            // Prev shows on any page after the first.
            btnPrev.gameObject.SetActive(_page > 0);
            // Integer division sets the last page. For example 9 items give (9 - 1) / 4 = 2, so
            // Next shows on pages 0 and 1 and page 2 holds item 8; 8 items give 7 / 4 = 1.
            btnNext.gameObject.SetActive(itemListMenu.Length > 4 && _page < Mathf.RoundToInt((itemListMenu.Length - 1) / 4));
            for (int j = 0; j < 4; j++)
            {
                // Slot j on page p shows item p * 4 + j; slots past the end of the list are
                // hidden.
                idex = _page * 4 + j;
                if (idex < itemListMenu.Length)
                {
                    SetBtn(j, idex, itemListMenu, type_p);
                    // Four slots sit 228 apart starting from x -397: -397, -169, 59 and 287.
                    btns[j].transform.localPosition = new Vector3(-397 + 228 * j, btns[j].transform.localPosition.y, 0);
                    btns[j].panel.transform.localScale = new Vector3(210f, btns[j].panel.transform.localScale.y, 1);
                    btns[j].spInfoBack.transform.localScale = new Vector3(180f, btns[j].spInfoBack.transform.localScale.y, 1);
                }
                else
                {
                    btns[j].gameObject.SetActive(false);
                }
            }

            // The CP shop uses five slots 200 units apart with no paging, and slot 4 always shows
            // item 4.
            if (type_p == TYPE.CPSHOP)
            {
                spShopBack.gameObject.SetActive(false);
                pnlShopTitle.gameObject.SetActive(false);
                pnlCPShop.gameObject.SetActive(true);
                btnNext.gameObject.SetActive(false);
                btns[4].gameObject.SetActive(true);
                // Slot 4 is filled with item 4 directly, so the CP list needs at least five items.
                SetBtn(4, 4, itemListMenu, type_p);
                for (int j = 0; j < 5; j++)
                {
                    // Five slots sit 200 apart starting from x -455: -455, -255, -55, 145 and 345.
                    btns[j].transform.localPosition = new Vector3(-455 + 200 * j, btns[j].transform.localPosition.y, 0);
                    btns[j].panel.transform.localScale = new Vector3(196f, btns[j].panel.transform.localScale.y, 1);
                    btns[j].spInfoBack.transform.localScale = new Vector3(169f, btns[j].spInfoBack.transform.localScale.y, 1);
                }
            }
        }
    }

    /// <summary>
    /// Icon positions inside a card. Only y differs: -60 for most icons, and -45, -46 or -43.5 for
    /// the icons listed in SetBtn.
    /// </summary>
    Vector3 pos_base = new Vector3(56.5f, -60f, -2f);
    Vector3 pos_item_shop_acc1 = new Vector3(56.5f, -45f, -2f);
    Vector3 pos_item_shop_summonpet3 = new Vector3(56.5f, -46f, -2f);
    Vector3 pos_item_shop_summonpet4 = new Vector3(56.5f, -43.5f, -2f);

    /// <summary>
    /// Fills one shop slot. The price source, in priority order, is cash text, then CP, then money,
    /// then gold, each with its own card frame and currency icon.
    /// </summary>
    private void SetBtn(int it, int i, ShopItemData[] itemListMenu, TYPE type_p)
    {
        btns[it].gameObject.SetActive(true);
        // A cash string wins over every cost field. An item with cash text and cost_gold 100 shows
        // the cash text with the won icon.
        if (itemListMenu[i].cash != null && itemListMenu[i].cash != string.Empty)
        {
            btns[it].panel.spriteName = "itemCard_won";
            btns[it].lblPrice.text = itemListMenu[i].cash;
            btns[it].iconPrice.spriteName = "icon_won";
        }
        else if (itemListMenu[i].cost_cp > 0)
        {
            btns[it].panel.spriteName = "itemCard_premium";
            btns[it].lblPrice.text = UIManager.GetCommaScore(itemListMenu[i].cost_cp);
            btns[it].iconPrice.spriteName = "icon-cp";

        }
        else if (itemListMenu[i].cost_money > 0)
        {
            btns[it].panel.spriteName = "itemCard_nomal";
            btns[it].lblPrice.text = UIManager.GetCommaScore(itemListMenu[i].cost_money);
            btns[it].iconPrice.spriteName = "icon_money_cash";
        }
        else if (itemListMenu[i].cost_gold > 0)
        {
            btns[it].panel.spriteName = "itemCard_premium";
            btns[it].iconPrice.spriteName = "icon_money_ruby";
            btns[it].lblPrice.text = UIManager.GetCommaScore(itemListMenu[i].cost_gold);
        }
        else
        {
            // An item with no price of any kind gets the normal frame and an empty price label.
            btns[it].panel.spriteName = "itemCard_nomal";
            btns[it].lblPrice.text = string.Empty;
        }

        btns[it].iconPrice.MakePixelPerfect();

        // The icon's z is set to -0.01 after resizing, keeping its x and y.
        btns[it].iconPrice.transform.localPosition = new Vector3(btns[it].iconPrice.transform.localPosition.x, btns[it].iconPrice.transform.localPosition.y, -0.01f);
        btns[it].lblTitle.text = itemListMenu[i].title;
        if (itemListMenu[i].info == string.Empty || itemListMenu[i].info == null)
        {
            btns[it].pnlInfo.gameObject.SetActive(false);
        }
        else
        {
            btns[it].pnlInfo.gameObject.SetActive(true);
            btns[it].lblInfo.text = itemListMenu[i].info;
        }
        
        if (itemListMenu[i].text == string.Empty || itemListMenu[i].text == null)
        {
            btns[it].pnlText.gameObject.SetActive(false);
        }
        else
        {
            btns[it].pnlText.gameObject.SetActive(true);
            btns[it].lblText.text = itemListMenu[i].text;
        }

        // index stores the slot number, not the item index. OnBtnBuyItem works out the item from
        // the button name.
        btns[it].index = it;
        btns[it].type = type_p;
        // The sprite name is built from the item's icon field, so the atlas needs an "item_shop_"
        // sprite for each icon value used.
        btns[it].icon.spriteName = "item_shop_" + itemListMenu[i].icon;

        // Some icon sprites sit higher in the card, so each gets a fixed offset; every other
        // sprite uses pos_base.
        switch (btns[it].icon.spriteName)
        {
            case "item_shop_card1":
            case "item_shop_card2":
            case "item_shop_card3":
            case "item_shop_card4":                
            case "item_shop_acc1":
            case "item_shop_acc2":
            case "item_shop_fossil":
            case "item_shop_magic1":
            case "item_shop_magic2":
            case "item_shop_powder":
            case "item_shop_act01":
            case "item_shop_act02":
                btns[it].icon.transform.localPosition = pos_item_shop_acc1;
                break;
            case "item_shop_summonpet3":
                btns[it].icon.transform.localPosition = pos_item_shop_summonpet3;
                break;
            case "item_shop_summonpet4":
                btns[it].icon.transform.localPosition = pos_item_shop_summonpet4;
                break;
            default:
                btns[it].icon.transform.localPosition = pos_base;
                break;
        }

        btns[it].icon.MakePixelPerfect();
        // Removing the handler before adding it keeps repeated refreshes from stacking buy
        // handlers on the same button.
        UIEventListener.Get(btns[it].gameObject).onClick -= OnBtnBuyItem;
        UIEventListener.Get(btns[it].gameObject).onClick += OnBtnBuyItem;

        // The price label scale is reset to 22 because gift mode may have set it to 28.
        btns[it].lblPrice.transform.localScale = new Vector3(22f, 22f, 1f);
    }

    /// <summary>
    /// Hides every tab and badge and the coupon, free-ruby and gift buttons, leaving only the item
    /// slots. The CP and gift modes use it.
    /// </summary>
    private void SetDefaultShopPopup()
    {
        for (int i = 0; i < btnShopTabs.Length; i++)
        {
            btnShopTabs[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < sprSaleShop.Length; i++)
        {
            sprSaleShop[i].gameObject.SetActive(false);
        }
        sprSaleShop[0].gameObject.SetActive(false);
        btnCoupon.isEnabled = false;
        btnCoupon.gameObject.SetActive(false);
        btnFreeRuby.gameObject.SetActive(false);
        btnGiftSend.gameObject.SetActive(false);
    }

    /// <summary>
    /// Gift mode lists only gold items flagged gift == "Y". It hides the tabs, badges, coupon and
    /// free-ruby buttons and shows the gift title in their place.
    /// </summary>
    private void ChangeToGiftShop(string targetId_p, string targetName_p)
    {
        _targetGiftUserId = targetId_p;
        _targetGiftUserName = targetName_p;
        shopPanel_giftTitle.gameObject.SetActive(true);
        SetDefaultShopPopup();
        shopPanel_hadMoneyGold.gameObject.SetActive(false);
        
        ShopDatas shopDatas = ShopDatas.GetInstance();
        List<ShopItemData> giftShopDatas = new List<ShopItemData>();
        // Filters the gold list in order. Only items whose gift field is exactly "Y" are kept.
        for (int idx = 0; idx < shopDatas.goldPriceMenu.Length; idx++)
        {
            if (shopDatas.goldPriceMenu[idx].gift == "Y")
            {
                giftShopDatas.Add(shopDatas.goldPriceMenu[idx]);
            }
        }
        // Gift items fill slots from 0 with no page offset. Slots past the filtered count are
        // hidden, so at most btns.Length gifts show.
        for (int k = 0; k < btns.Length; k++)
        {
            if (k < giftShopDatas.Count)
            {
                btns[k].gameObject.SetActive(true);
                // Every gift card uses the won frame, whatever its price type.
                btns[k].panel.spriteName = "itemCard_won";
                if (giftShopDatas[k].cash != null && giftShopDatas[k].cash != string.Empty)
                {
                    btns[k].lblPrice.text = giftShopDatas[k].cash;
                }
                else if (giftShopDatas[k].cost_money > 0)
                {
                    btns[k].lblPrice.text = UIManager.GetCommaScore(giftShopDatas[k].cost_money);
                }
                else if (giftShopDatas[k].cost_gold > 0)
                {
                    btns[k].lblPrice.text = UIManager.GetCommaScore(giftShopDatas[k].cost_gold);
                }
                else
                {
                    btns[k].lblPrice.text = string.Empty;
                }
                btns[k].lblInfo.text = giftShopDatas[k].info;
                btns[k].index = k;
                btns[k].type = TYPE.GOLD;
                UIEventListener.Get(btns[k].gameObject).onClick -= OnBtnBuyItem;
                UIEventListener.Get(btns[k].gameObject).onClick += OnBtnBuyItem;
                // When called from OpenPopupShopGiftGold, RefreshShop has just set _shopType to
                // GOLD, so the 22 scale applies.
                if (_shopType == TYPE.GOLD)
                {
                    btns[k].lblPrice.transform.localScale = new Vector3(22f, 22f, 1f);
                }
                else
                {
                    btns[k].lblPrice.transform.localScale = new Vector3(28f, 28f, 1f);
                }
            }
            else
            {
                btns[k].gameObject.SetActive(false);
            }
        }
        // The arrows follow _page and the full gold list length. On page 0 with more than four
        // gold items, Next shows.
        if (_page > 0)
        {
            btnNext.gameObject.SetActive(false);
            btnPrev.gameObject.SetActive(true);
        }
        else if (shopDatas.goldPriceMenu.Length > 4)
        {
            btnNext.gameObject.SetActive(true);
            btnPrev.gameObject.SetActive(false);
        }
        else
        {
            btnNext.gameObject.SetActive(false);
            btnPrev.gameObject.SetActive(false);
        }
    }

    void OnClickFreeRuby(GameObject go)
    {
        // Opens the ad list with the free-ruby identifier from TextDatas.
        PandoraTNK.instance.popupAdList(TextDatas.FREE_RUBY_SHOP);
    }

    void OnClickCoupon(GameObject go)
    {
        // Shows the prompt text in the label. OnBtnCouponOK treats that same text as empty input.
        inputCoupon.label.text = "쿠폰번호를입력해주세요";
        popupCoupon.SetActive(true);
    }

    private void OnBtnLuckInfo(GameObject go)
    {
        popupLuckyInfo.gameObject.SetActive(true);
        // The info image downloads only if the guide info has a LuckyEnergy_Info entry. Otherwise
        // the box opens without it.
        if (lormevex.Shop.gameGuideImgInfo.ContainsKey("LuckyEnergy_Info"))
        {
            luckyImage.StartDownLoad(lormevex.Shop.gameGuideImgInfo["LuckyEnergy_Info"]);
        }
    }

    private void OnBtnLuckInfoClose(GameObject go)
    {
        popupLuckyInfo.gameObject.SetActive(false);
    }

    private void OnBtnCouponOK(GameObject obj)
    {
        // The placeholder text means nothing was typed, so no coupon request is sent.
        if (inputCoupon.label.text == "쿠폰번호를입력해주세요")
            return;
        Debug.Log("SendCoupon");
        // The coupon box stays open after the code is sent.
        NetworkManager.GetInstance().SendCoupon(inputCoupon.label.text);
    }

    private void OnBtnCouponCancel(GameObject obj)
    {
        popupCoupon.SetActive(false);
    }

    bool _isCouponResume = false;

    /// <summary>
    /// When the app resumes with the flag set, the network layer restarts once and the flag is
    /// cleared.
    /// </summary>
    private void OnApplicationPause(bool flag)
    {
        // Unity passes false when the app resumes from a pause.
        if (!flag)
        {
            if (_isCouponResume)
            {
                _isCouponResume = false;
                NetworkManager.GetInstance().OnRestartApplication();
            }
        }
    }

    /// <summary>
    /// Full-screen sprite used for the shutdown fade. Awake hides it and StartEndApp shows it.
    /// </summary>
    public UISprite coverEndApp;
    float _endAppAlpha;
    /// <summary>
    /// Starts the shutdown fade. isCloseLock stops closing popups from hiding the window in the
    /// middle of the fade.
    /// </summary>
    public void StartEndApp()
    {
        isCloseLock = true;

        coverEndApp.transform.localPosition = new Vector3(0, 0, 0);
        _endAppAlpha = 0f;
        coverEndApp.gameObject.SetActive(true);
        // The cover starts white at alpha 0. The first EndAppSequence call repaints it black at
        // alpha 0, so the fade goes to black.
        coverEndApp.color = new Color(1f, 1f, 1f, _endAppAlpha);

        EndAppSequence();
    }

    /// <summary>
    /// Alpha rises by 0.1 every 0.02 s. The quit happens once alpha goes above 1, after about 11
    /// steps (roughly 0.22 s).
    /// </summary>
    private void EndAppSequence()
    {
        if (_endAppAlpha > 1f)
        {
            Application.Quit();
        }
        else
        {
            coverEndApp.color = new Color(0f, 0f, 0f, _endAppAlpha);
            // Invoke schedules the next step by method name. The increment below still happens
            // before that call runs.
            Invoke("EndAppSequence", 0.02f);
            _endAppAlpha += 0.1f;
        }
    }

    /// <summary>
    /// Receive closes first and then sends. Receive-and-send sends first, with the sender's name,
    /// and then closes.
    /// </summary>
    private void OnBtnReceive(GameObject go)
    {
        Close();
        // msgId comes from MessagePanel's static ready-user data, so that data must be set before
        // this popup opens.
        NetworkManager.GetInstance().SendReceiveShoes(MessagePanel.receiveReadyUserData.msgId, false, null);
    }

    private void OnBtnReceiveAndSend(GameObject go)
    {
        NetworkManager.GetInstance().SendReceiveShoes(MessagePanel.receiveReadyUserData.msgId, true, MessagePanel.receiveReadyUserData.name);
        Close();
    }

    /// <summary>
    /// Toggles "don't show today" for the current image notice. The server string has the form
    /// "0:date,1:name1|name2"; the image file name is added to the name list or removed from it,
    /// and the full string is sent back.
    /// </summary>
    private void OnPressNotToday(GameObject go)
    {
        // The check mark toggles first, and its new state decides below whether the image is added
        // or removed.
        sprImageCheck.gameObject.SetActive(!sprImageCheck.gameObject.activeSelf);

        string notToday_date = string.Empty;
        string notToday_str = string.Empty;
        // Entries are split on ','. Keys other than "0" and "1" are ignored, and a missing key
        // leaves its value empty. For example "0:D,1:a.png|b.png" gives date D and the names a.png
        // and b.png.
        string[] tmpOutSet = lormevex.GAME_DATA.notToday.Split(","[0]);
        {
            string[] tmpInSet;
            int i;
            for (i = 0; i < tmpOutSet.Length; ++i)
            {
                tmpInSet = tmpOutSet[i].Split(":"[0]);
                switch (tmpInSet[0])
                {
                    case "0":
                        notToday_date = tmpInSet[1];
                        break;
                    case "1":
                        notToday_str = tmpInSet[1];
                        break;
                }
            }
        }
        strNotView = notToday_str.Split("|"[0]);

        viewImage = _nowPopupData.content.Split("|"[0]);
        // The key is the last '/' segment of the image URL: for ".../ev1.png|..." it is "ev1.png".
        viewImage = viewImage[0].Split("/"[0]);

        if (sprImageCheck.gameObject.activeSelf)
        {
            // A name that is already listed is not added again and nothing is sent.
            for (tmpi = 0; tmpi < strNotView.Length; ++tmpi)
            {
                if (strNotView[tmpi] == viewImage[viewImage.Length -1])
                {
                    return;
                }
            }

            tmpStr = notToday_str;
            // Splitting an empty list gives a single empty entry, so a '|' is added only when
            // there is already a name.
            if (strNotView[0] != string.Empty)
            {
                tmpStr += "|";
            }
            tmpStr += viewImage[viewImage.Length - 1];
            // With the names "a.png" and a new "c.png", this sends "0:D,1:a.png|c.png", where D is
            // the stored date.
            NetworkManager.GetInstance().SendNottoday("0:" + notToday_date + ",1:" + tmpStr);
        }
        else
        {
            // Rebuilds the list without this image, joining the rest with '|'. Removing "c.png"
            // from "a.png|c.png" sends "0:D,1:a.png".
            tmpStr = string.Empty;
            for (tmpi = 0; tmpi < strNotView.Length; ++tmpi)
            {
                if (strNotView[tmpi] == viewImage[viewImage.Length - 1])
                {
                    continue;
                }
                else
                {
                    if (tmpStr != string.Empty)
                    {
                        tmpStr += "|";
                    }
                    tmpStr += strNotView[tmpi];
                }
            }
            NetworkManager.GetInstance().SendNottoday("0:" + notToday_date + ",1:" + tmpStr);
        }
    }

    /// <summary>
    /// Values 0 to 6 are shop tab indices, and MAX is the tab count. CPSHOP sits above MAX, so it
    /// has no tab.
    /// </summary>
    public enum TYPE
    {
        SPECLAL = 0,
        CHAR = 1,
        PET = 2,
        RELIC = 3,
        GOLD = 4,
        MONEY = 5,
        SHOES = 6,
        MAX = 7,
        /// <summary>
        /// CPSHOP is 8, one above MAX, so it never indexes the tab or badge arrays by its value.
        /// </summary>
        CPSHOP = 8,
    }

    /// <summary>
    /// The title icon of a popup that sends the player to a shop (PopupData.iconType).
    /// </summary>
    public enum POPUP_TYPE
    {
        SHOP_SHOES = 1,
        SHOP_MONEY = 2,
        SHOP_GOLD = 3,
    }
}
