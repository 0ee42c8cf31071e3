/*
 * Holds the widgets of one difficulty row; idx is set by UIAdventureDifficult when the rows are
 * built and read back on click to tell which row was chosen.
 */
using UnityEngine;

public class UIAdventureDifficultItem : MonoBehaviour
{
    public UISprite spCheck;
    public UISprite spCheckBg;
    public UISprite spLock;
    public UISprite spShoes;
    public UISprite spDifficult;
    
    public UILabel lblDistance;
    public UILabel lblBonus;
    public UILabel lblCoin1;
    public UILabel lblCoin2;
    public UILabel lblShoes;
    public UILabel lblSP;

    [HideInInspector]
    public int idx;

}
