/*
 * Shows a scrollable list of the ranking skins the player owns and lets them pick one. Open stops
 * with a system popup when the skin list is empty. Otherwise it clones the hidden template row
 * once: a default row first, then one row per skin. Each row's check sprite is kept in listCheck,
 * where index 0 is the default row. Each check sprite's GameObject name holds that row's skin key,
 * which the current-skin lookup and the click handler both read back. A click moves the check mark
 * and sends the key to the server; OK only hides the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPopupRankingSkin : MonoBehaviour
{
    public UIButton ButtonOK;
    public UIPopupRankingSkinItem listItem;
    public UITable table;
    public UIDraggablePanel drag;
    public UIDragPanelContents dragzone;
    private UIPopupRankingSkinItem _tmpSlot;
    /// <summary>
    /// Loop counter shared by Open and OnClickCheck.
    /// </summary>
    private int num;
    /// <summary>
    /// Set on the first Open so rows are built only once per instance; later opens reuse them.
    /// </summary>
    private bool isFirst;
    private Vector3 vec3;
    List<UISprite> listCheck = new List<UISprite>();

    void Start()
    {
        // The template row stays inactive; only its clones are shown.
        listItem.gameObject.SetActive(false);
        UIEventListener.Get(ButtonOK.gameObject).onClick = OnClickOK;
    }

    public void Open()
    {
        if(lormevex.GAME_DATA.listSkin.Count < 1)
        {
            UISystemPopup.OpenPopup("", "교체 가능한 랭킹스킨이 없습니다.\n\n[00FFFF]랭킹스킨은 진영전 보상으로\n획득 할 수 있습니다.", "ok");
            return;
        }

        gameObject.SetActive(true);

        if(!isFirst)
        {
            isFirst = true;
            listCheck.Clear();
            //기본 스킨
            _tmpSlot = NGUITools.AddChild(table.gameObject, listItem.gameObject).GetComponent<UIPopupRankingSkinItem>();
            _tmpSlot.gameObject.SetActive(true);
            listCheck.Add(_tmpSlot.sprCheck);
            _tmpSlot.sprCheck.gameObject.SetActive(false);
            // The default row's key is empty, so choosing it sends an empty name to SendSetSkin.
            _tmpSlot.sprCheck.name = string.Empty;
            vec3 = _tmpSlot.lblSkin.transform.localPosition;
            vec3.x = 30f;
            _tmpSlot.lblSkin.transform.localPosition = vec3;
            UIEventListener.Get(_tmpSlot.ButtonCheck.gameObject).onClick = OnClickCheck;

            for (num = 0; num < lormevex.GAME_DATA.listSkin.Count; num++)
            {
                _tmpSlot = NGUITools.AddChild(table.gameObject, listItem.gameObject).GetComponent<UIPopupRankingSkinItem>();
                _tmpSlot.gameObject.SetActive(true);
                listCheck.Add(_tmpSlot.sprCheck);
                _tmpSlot.sprCheck.gameObject.SetActive(false);
                _tmpSlot.sprCheck.name = lormevex.GAME_DATA.listSkin[num];
                vec3 = _tmpSlot.lblSkin.transform.localPosition;
                vec3.x = 30f;
                _tmpSlot.lblSkin.transform.localPosition = vec3;
                // The name index is the key text after its first four characters, so a key whose
                // suffix is 2 reads CLANS_SKIN_NAMES[2]; int.Parse throws if that suffix is not
                // numeric.
                _tmpSlot.lblSkin.text = TextDatas.GetInstance().CLANS_SKIN_NAMES[int.Parse(lormevex.GAME_DATA.listSkin[num].Substring(4))];
                SetSkin(ref _tmpSlot.sprSkin, lormevex.GAME_DATA.listSkin[num]);
                UIEventListener.Get(_tmpSlot.ButtonCheck.gameObject).onClick = OnClickCheck;
            }

            // The drag zone is enabled only when there are more than three rows.
            dragzone.gameObject.SetActive(listCheck.Count > 3);
        }

        // Every check is hidden first, so at most one row shows as selected.
        for (num = 0; num < listCheck.Count; num++) listCheck[num].gameObject.SetActive(false);

        // A null, empty or "0" current skin marks the default row; otherwise the first row whose
        // check name matches is marked, and none is marked if nothing matches.
        if (string.IsNullOrEmpty(lormevex.GAME_DATA.currentSkin) || lormevex.GAME_DATA.currentSkin == "0") listCheck[0].gameObject.SetActive(true);
        else
        {
            for (num = 0; num < listCheck.Count; num++)
            {
                if(listCheck[num].gameObject.name == lormevex.GAME_DATA.currentSkin)
                {
                    listCheck[num].gameObject.SetActive(true);
                    break;
                }
            }
        }

        drag.ResetPosition();
        table.Reposition();
    }

    public void SetSkin(ref UISprite sprBg, string key)
    {
        // Uses the same suffix as the name lookup, so suffix 2 gives camp_rankinglist_02.
        sprBg.spriteName = "camp_rankinglist_0" + key.Substring(4);
    }

    void OnClickCheck(GameObject go)
    {
        for (num = 0; num < listCheck.Count; num++) listCheck[num].gameObject.SetActive(false);
        // go is the row's button, so its parent carries the row component and the key stored in
        // its check sprite's name.
        go.transform.parent.GetComponent<UIPopupRankingSkinItem>().sprCheck.gameObject.SetActive(true);
        NetworkManager.GetInstance().SendSetSkin(go.transform.parent.GetComponent<UIPopupRankingSkinItem>().sprCheck.name);
    }

    void OnClickOK(GameObject go)
    {
        gameObject.SetActive(false);
    }

}
