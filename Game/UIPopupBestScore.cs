/*
 * Shows the best-score popup with distance, score and total from GameData and plays the new-record
 * sound; OK hands control back to the result popup.
 */
using UnityEngine;

public class UIPopupBestScore : MonoBehaviour 
{
    public UILabel lblDistance;
    public UILabel lblScore;
    public UILabel lblTotalScore;

    public UIButton btnOk;

    public void Open()
    {
        this.transform.parent.gameObject.SetActive(true); //오픈에 부모가 필요함
        this.gameObject.SetActive(true);

        // Rebound on every Open; removing the handler first keeps it attached only once.
        UIEventListener.Get(btnOk.gameObject).onClick -= OnClickOk;
        UIEventListener.Get(btnOk.gameObject).onClick += OnClickOk;
		
		float _distance = GameData.GetDistance();
		long _score = GameData.GetScoreExceptedDistanceLong();
        long _total = GameData.GetTotalScoreWithClassBonus();

		// Distance is shown divided by ten, and a whole result gets ".0" appended, e.g. 1230 shows
		// as 123.0 while 1234 shows as 123.4.
		if (_distance % 10 == 0) {
			lblDistance.text = string.Format(TextDatas.RESULT_DISTANCE, (_distance / 10).ToString () + ".0");
		}
		else
		{
			lblDistance.text = string.Format(TextDatas.RESULT_DISTANCE, (_distance / 10).ToString());
		}

        lblScore.text    = string.Format(TextDatas.RESULT_SCORE, UIManager.GetStrScore(_score, false, true));

        lblTotalScore.text = UIManager.GetStrScore(_total, false, true);

        // Totals longer than ten characters get the smaller label scale of 40 instead of 49.
        if (lblTotalScore.text.Length > 10)
        {
            lblTotalScore.transform.localScale = new Vector3(40, 40, 1);
        }
        else
        {
            lblTotalScore.transform.localScale = new Vector3(49, 49, 1);
        }

        SoundManager.GetInstance().newRecord.PlaySound();
    }

    public void OnClickOk(GameObject go)
    {
        this.gameObject.SetActive(false);

        // The result popup closes its popups and then checks which popup starts next.
        UIManager.GetInstance().popupResult.CloseAllPopup();
        UIManager.GetInstance().popupResult.CheckPopupStart();
    }
}
