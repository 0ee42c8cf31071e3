/*
 * Holds references to one skin row's check button, check mark, skin sprite and name label.
 */
using UnityEngine;

public class UIPopupRankingSkinItem : MonoBehaviour
{
    public UIButton ButtonCheck;
    public UISprite sprCheck;
    public UISprite sprSkin;
    public UILabel lblSkin;
	
}
