/*
 * Shows two recommended clan characters, taking the codes from the boss manager (true and false
 * calls). Each code becomes a "ranking_btn_c" sprite name and a "CHAR" key into the character name
 * table.
 */
using UnityEngine;

public class UIClansRecommend : MonoBehaviour {
	public UILabel lblCRT1;
	public UILabel lblCRT2;
	
	public UISprite sprCRT1;
	public UISprite sprCRT2;
	
	int num	= 0;

	public void Refresh()
	{
		sprCRT1.spriteName = "ranking_btn_c" + Main.GetInstance().bossManager.GetClansATKBonusCRT(true);
		sprCRT1.MakePixelPerfect();
		
		sprCRT2.spriteName = "ranking_btn_c" + Main.GetInstance().bossManager.GetClansATKBonusCRT(false); ;
		sprCRT2.MakePixelPerfect();
		
		lblCRT1.text = TextDatas.GetInstance().CHAR_NAMES["CHAR" + Main.GetInstance().bossManager.GetClansATKBonusCRT(true)];
		lblCRT2.text = TextDatas.GetInstance().CHAR_NAMES["CHAR" + Main.GetInstance().bossManager.GetClansATKBonusCRT(false)];
	}
}
