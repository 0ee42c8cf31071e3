/*
 * Fills one received-message row and handles its receive button. setData stores the MessageData,
 * sets the button sprite, writes the message with the sender's name in place of {from}, and
 * prepares the face loader; setLoad starts the image download later. A click stores the row's data
 * in the static receiveReadyUserData and opens a confirmation popup keyed receive_andsend.
 */
using UnityEngine;
using System.Text;

public class MessagePanel : MonoBehaviour 
{
    public PhotoDownLoader  face;
    public UILabel          lblLeftHour;
    public UILabel          lblLeftMin;
    public UILabel          lblContent;
    public UIButton         btnReceiveShoes;

    private int             _idx;
    public string           uid;
    public string           type;
    private MessageData     _keepedData;

    private int             _leftTick;
    private int             _timeVal;

    /// <summary>
    /// Shared by all rows; holds the data of the last row whose button was clicked.
    /// </summary>
    public static MessageData receiveReadyUserData;

    StringBuilder text = new StringBuilder();

    public void setIndex(int idx)
    {
        _idx = idx;
    }
    public void setData(object Obj)
    {
        int idx = _idx + 1;
        _keepedData = (MessageData)Obj;

        // Removing before adding keeps a single handler when a row is filled again.
        UIEventListener.Get(btnReceiveShoes.gameObject).onClick -= OnClickReceiveShoes;
        UIEventListener.Get(btnReceiveShoes.gameObject).onClick += OnClickReceiveShoes;

        string displayName = _keepedData.name;
        // Names longer than seven characters are cut to seven and followed by an ellipsis.
        if (displayName.Length > 7)
            displayName = displayName.Substring(0,7) + "...";

        face.init(_keepedData.face_url, false);

        btnReceiveShoes.spText.spriteName = "button_receiveShoes";

        //산타 신발 하나 받았을시
        if (lormevex.GAME_DATA.eventDatas.ContainsKey("EVT_SANTA_GIFTS") && _keepedData.type == "SANTAGIFT") {
            // While the santa event exists, a santa gift's message is overwritten with a fixed
            // template that still contains {from}.
            _keepedData.message = "'{from}'님께서,\n산타신발을 보냈습니다.";
            btnReceiveShoes.spText.spriteName = "button_receiveChristmas";
        }
        btnReceiveShoes.spText.MakePixelPerfect();

        // The builder is reused for each fill, so it is emptied first.
        text.Remove(0,text.Length);
        text.Append(_keepedData.message);
        text.Replace("{from}", displayName);
        lblContent.text = text.ToString();
    }

    public void setLoad()
    {
        face.down(_keepedData.face_url);
    }
    void OnClickReceiveShoes(GameObject go)
    {
        receiveReadyUserData = _keepedData;
        // All three branches open the same popup key and differ only in their text.
        if (receiveReadyUserData.type == "SANTAGIFT" && lormevex.GAME_DATA.eventDatas.ContainsKey("EVT_SANTA_GIFTS")) {
            UISystemPopup.OpenPopup(string.Empty, string.Format("'{0}'님이 보내신 산타신발을 받고\n답례로 산타신발1개를 보내겠습니까?", _keepedData.name)
                , "receive_andsend");
        }

        //산타 이벤트처리
        else if (receiveReadyUserData.type != "SANTAGIFT" && lormevex.GAME_DATA.eventDatas.ContainsKey("EVT_SANTA_GIFTS")) {
            UISystemPopup.OpenPopup(string.Empty, string.Format("'{0}'님이 보내신 신발을 받고\n답례로 산타신발1개를 보내겠습니까?", _keepedData.name)
                , "receive_andsend");
        }

        else {
            UISystemPopup.OpenPopup(string.Empty, string.Format(TextDatas.POPUP_MESSAGE_RECEIVE_ONE, _keepedData.name)
                , "receive_andsend");
            
        }
    }
}
