/*
 * Plays a rank-up popup that compares the player with the ranker they passed. Open fills both
 * panels from RankingManager and shows the ranks from before the swap. It keeps the ranks from
 * after the swap for SwitchRank to display. The send button opens a confirmation popup whose
 * after-close callback closes this popup and sends a boast to the passed ranker.
 */
using UnityEngine;

public class UIPopupRankup : MonoBehaviour
{
    public RankupPanel targetPanel;
    public RankupPanel myPanel;
    public UIButton btnOk;
    public UIButton btnSendShoes;
    public UILabel lblInfo;

    int beforeMyRank;
    int afterMyRank;

    int beforeTargetRank;
    int afterTargetRank;

    public void Open(int step_p)
    {
        transform.parent.gameObject.SetActive(true);
        this.gameObject.SetActive(true);

        // Removing each handler before adding it keeps handlers from stacking when Open runs more
        // than once.
        UIEventListener.Get(btnOk.gameObject).onClick -= OnClickOk;
        UIEventListener.Get(btnOk.gameObject).onClick += OnClickOk;

        UIEventListener.Get(btnSendShoes.gameObject).onClick -= OnClickSendShoes;
        UIEventListener.Get(btnSendShoes.gameObject).onClick += OnClickSendShoes;

        btnSendShoes.isEnabled = true;
        btnSendShoes.gameObject.SetActive(true);
        lblInfo.text = string.Format(TextDatas.POPUP_RANKUP, step_p.ToString());

        animation.Play("rankup");
        SoundManager.GetInstance().newRecord.PlaySound();

        RankerData myRankerData = RankingManager.GetInstance().GetMyRankerData();
        RankerData targetRankerData = RankingManager.GetInstance().GetMyLoserRankerData(step_p);

        // The target held the player's current rank before the swap. For example, rank 5 and
        // step_p 3 show 8 for the player and 5 for the target, then 5 and 6 after SwitchRank.
        beforeTargetRank = myRankerData.rank;
        beforeMyRank = beforeTargetRank + step_p;

        afterMyRank = myRankerData.rank;
        afterTargetRank = afterMyRank + 1;

        myPanel.SetRankerData(myRankerData);
        targetPanel.SetRankerData(targetRankerData);

        myPanel.lblRank.text = beforeMyRank.ToString();
        targetPanel.lblRank.text = beforeTargetRank.ToString();

        myPanel.rankerData = myRankerData;
        targetPanel.rankerData = targetRankerData;
    }

    public void OnClickOk(GameObject go)
    {
        this.gameObject.SetActive(false);
        UIManager.GetInstance().popupResult.CloseAllPopup();
        UIManager.GetInstance().popupResult.CheckPopupStart();
    }

    void OnClickSendShoes(GameObject go)
    {
        // A blocked target gets a notice instead of the confirmation popup.
        if(targetPanel.rankerData.isBlock)
        {
            UISystemPopup.OpenPopup("", string.Format(TextDatas.POPUP_MESSAGE_RECEIVE_SEND_CANT, targetPanel.rankerData.name), "ok");
            return;
        }

        var textMsgBody = TextDatas.GetInstance().GetTextFromServer("SENDMSGPOPUP_WIN", null, this.targetPanel.rankerData.name);
        textMsgBody = textMsgBody.Replace("{leftfspoint}", PlayerInfo.GetInstance().friendLeftTodayPoint.ToString());

        // SendShoes is passed as the popup's after-close callback.
        UISystemPopup.OpenPopup("", textMsgBody, "ok_cancel", (UISystemPopup.ExcuteAfterClose)SendShoes);
    }

    void SendShoes()
    {
        // Closes this popup and the result popups before the boast is sent.
        OnClickOk(null);
        NetworkManager.GetInstance().SendRankBoast(targetPanel.rankerData.userId);
    }

    public void SwitchRank()
    {
        myPanel.lblRank.text = afterMyRank.ToString();
        // The target is placed directly below the player.
        targetPanel.lblRank.text = afterTargetRank.ToString();
    }
}
