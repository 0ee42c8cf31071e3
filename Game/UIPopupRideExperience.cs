/*
 * Offers a level-30 trial purchase of a ride chosen by code. Open fills the title, comment,
 * vehicle sprite and a sale badge by the ride's grade, and pushes the shared popup cover back. The
 * buy button prices the ride by grade, checks gold and asks for confirmation before sending the
 * request. CloseEvent runs when the popup closes; it undoes the cover move and clears the
 * vehicle-change popup's unlocking code. Update plays the summon sound once after Open, as soon as
 * the loading screen is inactive.
 */
using UnityEngine;


public class UIPopupRideExperience : UIPopupBase
{   
    private string     rideCode = null;
    public  UILabel    lblTitle;
    public  UILabel    lblComment;
    public  UIButton   btnTry;
    public bool        isProductPopup = false;

    public UISprite m_spVehicle = null;
    public UISprite m_spSale = null;

    private bool       bSoundPlay = false;

    private string grade = string.Empty;
    private int buyRuby = 0;

    public void Open(  string rideCode_p)
    {
        // An empty or null code leaves the popup closed and its state untouched.
        if (string.IsNullOrEmpty(rideCode_p) == true)
        {
            return;
        }


        isSoloPopup = true;
        base.Open();
        gameObject.SetActive(true);
        rideCode = rideCode_p;
        bSoundPlay = true;

        grade = string.Empty;
        buyRuby = 0;

        // Removing before adding keeps a single OnClickBuy handler however often Open runs.
        UIEventListener.Get(btnTry.gameObject).onClick -= OnClickBuy;
        UIEventListener.Get(btnTry.gameObject).onClick += OnClickBuy;

        // Close runs the handlers once and clears them, so each Open adds one CloseEvent, paired
        // with the push of the popup cover below.
        OnCloseEvent += CloseEvent;

        lblTitle.text = "레벨30 " + TextDatas.GetInstance().CHAR_NAMES[rideCode];
        lblComment.text = TextDatas.GetInstance().CHAR_INFOS[rideCode];

        //대상 이미지 넣기
        PlayerInfo.GetInstance().SetVehicleSprite(ref m_spVehicle, rideCode);


        PlayerInfo info = PlayerInfo.GetInstance();
        int currentGold = (int)info.gold;
        buyRuby = int.MinValue;
        // rideCode must have entries in gradeDic, CHAR_NAMES and CHAR_INFOS. On a grade other than
        // A, S or L, the method logs and returns before the cover is moved.
        grade = info.gradeDic[rideCode];

        switch (info.gradeDic[rideCode])
        {
            case "A":
                m_spSale.spriteName = "img_experience_sale01";
                break;
            case "S":
                m_spSale.spriteName = "img_experience_sale02";
                break;
            case "L":
                m_spSale.spriteName = "img_experience_sale03";
                break;
            default:
                Debug.LogError("error");
                return;
        }

        // The cover goes 350 units down z, and CloseEvent adds the same 350 back.
        Vector3 posZ = UIManager.GetInstance().popupCover.transform.localPosition;
        posZ.z -= 350f;
        UIManager.GetInstance().popupCover.transform.localPosition = posZ;
    }

    public void CloseEvent()
    {
        Vector3 posZ = UIManager.GetInstance().popupCover.transform.localPosition;
        posZ.z += 350f;
        UIManager.GetInstance().popupCover.transform.localPosition = posZ;

        UIManager.GetInstance().popupChangeVehicle.unlockingCode = null;
    }


    private void OnClickBuy(GameObject go)
    {
        PlayerInfo info = PlayerInfo.GetInstance();
        int currentGold = (int)info.gold;
        buyRuby = int.MinValue;
        grade = info.gradeDic[rideCode];

        // The price per grade is A 125, S 235 and L 350, checked against gold. With grade S and
        // 200 gold, 200 < 235, so the buy-gold popup opens instead of the confirmation.
        switch (info.gradeDic[rideCode])
        {
            case "A":
                buyRuby = 125;
                break;
            case "S":
                buyRuby = 235;
                break;
            case "L":
                buyRuby = 350;
                break;
            default:
                Debug.LogError("error");
                return;
        }

        if (currentGold < buyRuby)
        {
            UISystemPopup.OpenPopup(TextDatas.POPUP_BUY_GOLD_TITLE, TextDatas.POPUP_BUY_GOLD_CONTENT, "ok_cancel", new UISystemPopup.ExcuteAfterClose(UISystemPopup.OpenPopupShopGold), false);
            return;
        }

        UISystemPopup.OpenPopup("", string.Format(TextDatas.POPUP_RIDE_EXPERIENCE_BUY, 30, TextDatas.GetInstance().CHAR_NAMES[rideCode], buyRuby), "ok_cancel", new UISystemPopup.ExcuteAfterClose(SendBuyRide));
    }


    /// <summary>
    /// Sends rideCode, grade and buyRuby as the last OnClickBuy left them.
    /// </summary>
    void SendBuyRide()
    {
        NetworkManager.GetInstance().SendBuyRideExperience(rideCode, grade, buyRuby);
    }

    void Update()
    {
        //로딩창이 끝나면
        if (bSoundPlay == true && LoadingCameraManager.GetInstance().gameObject.activeSelf == false)
        {
            SoundManager.GetInstance().summon.PlaySound();
            bSoundPlay = false;
        }
    }
}
