/*
 * Data holder for one in-game rank panel: target score, image, labels and sprites.
 */
using UnityEngine;

public class IngamePanel : FieldObject {
    public long score;
    public string imgURL;
    public UILabel lblName;
    public UILabel lblScore;
    public PhotoDownLoader imgLoader;
    public UISprite sprShoes;
    public UISprite sprBase;
}
