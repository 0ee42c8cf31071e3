/*
 * Open fills the adventure reward popup from the stage reward result: the score and rank labels
 * with an icon placed beside each, the box sprite and count, and a grade sprite. Closing it
 * reopens the adventure list's result popup and then hides this one.
 */
using UnityEngine;

/// <summary>
/// Reward summary for an adventure stage; every value comes from lormevex.GAME_DATA.stageRewardResult,
/// so that result must be filled before Open is called.
/// </summary>
public class UIPopupRewardAdventure : MonoBehaviour
{
    public UISprite spAdventureBox;
    public UISprite spGrade;//등급 이미지
    public UISprite spScore;
    public UISprite spRank;

    public UILabel lblScore;
    public UILabel lblClass;
    public UILabel lblRank;
    public UILabel lblAdventureBoxCount;

    public UIButton btnClose;
    void Start()
    {
        UIEventListener.Get(btnClose.gameObject).onClick = OnClose;
    }
    public void Open()
    {
        gameObject.SetActive(true);

        lblScore.text = UIManager.GetStrScore(lormevex.GAME_DATA.stageRewardResult.score, false, true);
        // The icon's x is read from the label while the label's pivot is Right and set 5 units
        // past it. The pivot then goes back to Left.
        lblScore.pivot = UIWidget.Pivot.Right;
        spScore.transform.localPosition = new Vector3(lblScore.transform.localPosition.x + 5f, spScore.transform.localPosition.y, spScore.transform.localPosition.z);
        lblScore.pivot = UIWidget.Pivot.Left;

        lblRank.text = lormevex.GAME_DATA.stageRewardResult.rank+"";
        lblRank.pivot = UIWidget.Pivot.Right;
        spRank.transform.localPosition = new Vector3(lblRank.transform.localPosition.x + 5f, spRank.transform.localPosition.y, spRank.transform.localPosition.z);
        lblRank.pivot = UIWidget.Pivot.Left;

        //보물상자
        spAdventureBox.spriteName = UIManager.GetInstance().AdventureListPanel.popupResult.ReturnBoxSpriteName(lormevex.GAME_DATA.stageRewardResult.boxType);
        lblAdventureBoxCount.text = "x" + lormevex.GAME_DATA.stageRewardResult.boxCount;

        //랭크
        spGrade.spriteName = "text_ranking_0" + (7 - lormevex.GAME_DATA.stageRewardResult.tier);
        spGrade.MakePixelPerfect();
        spGrade.transform.localPosition = new Vector3(spGrade.transform.localPosition.x, spGrade.transform.localPosition.y, -7);
    }
    void OnClose(GameObject go)
    {
        // The result popup is opened before this one is deactivated.
        UIManager.GetInstance().AdventureListPanel.popupResult.Open();
        this.gameObject.SetActive(false);
    }
}
