/*
 * Holds the references for one friend slot in the multi-invite grid; idx and userID are set from
 * code.
 */
using UnityEngine;

public class UIPopupMultiInviteItem : MonoBehaviour
{
    public PhotoDownLoader loader;
    public UISprite sprCheck;
    public UILabel lblName;
    public UIButton btn;

    [HideInInspector] public int idx;
    [HideInInspector] public string userID;
}
