/*
 * A cut-down vehicle card for the adventure screen. SetData fills the name sprite, the icon, the
 * grade backgrounds and the level text from PlayerInfo. Clicking the card does nothing.
 */
using UnityEngine;

public class VehicleSlotForAdventure : MonoBehaviour {
	
	public string		code;
	
	public UIButton		btnSelect;
	
	public UISprite		pnlSprite;
	public UISprite		pnlName;
	public UISprite		pnlBack;
	public UISprite		pnlLevelBack;
	
	public UISprite		spAdventureEquip;
	public UILabel 		lblLevel;
	
	/// <summary>
	/// Refreshs the icon.
	/// </summary>
	/// <param name='code_p'>
	/// Code_p.
	/// </param>
	public void RefreshIcon(string code_p)
	{
		PlayerInfo.GetInstance().SetVehicleSprite(ref pnlSprite, code_p);
		// The icon is forced to a fixed 108 by 115 scale after the sprite is set, so it overrides
		// any size the shared sprite setup applied.
		pnlSprite.transform.localScale = new Vector3(108, 115, 1);
	}
	
	/// <summary>
	/// Sets the data.
	/// </summary>
	/// <param name='code_p'>
	/// Code_p.
	/// </param>
	public void SetData(string code_p)
	{
		code = code_p;

		// Removing before adding keeps a single handler even when the card is set up several
		// times.
		UIEventListener.Get(btnSelect.gameObject).onClick	-= this.OnClickSelect;
		UIEventListener.Get(btnSelect.gameObject).onClick	+= this.OnClickSelect;

		if(string.IsNullOrEmpty(code)){
			gameObject.SetActive(false);
		}
		else{
			PlayerInfo player = PlayerInfo.GetInstance();
			
			gameObject.SetActive(true);
			
			pnlName.spriteName = "font_petName_" + player.GetRideNumDoubleDigitString(code);
            pnlName.MakePixelPerfect();
			
			RefreshIcon(code);
			
			if (pnlBack != null) {
			    pnlBack.gameObject.SetActive(true);
			}
			
			// Same grade bands as the main vehicle card but with the small "_s" backgrounds, plus
			// a matching level plate. Grades outside D to L hide both.
			switch (player.gradeDic[code]) {
				case "D":
				case "C":
				case "B":
					if (pnlBack != null) {
						pnlBack.spriteName = "bg_card_s";	
					}
					if (pnlLevelBack != null) {
						pnlLevelBack.spriteName = "bg_card_lv";	
					}
					break;
				case "A":
				case "S":
					if (pnlBack != null){
						pnlBack.spriteName = "bg_card02_s";
					}
					if (pnlLevelBack != null) {
						pnlLevelBack.spriteName = "bg_card02_lv";	
					}
					break;
				case "L":
					if (pnlBack != null) {
						pnlBack.spriteName = "bg_card03_s";	
					}
					if (pnlLevelBack != null) {
						pnlLevelBack.spriteName = "bg_card03_lv";	
					}
					break;
				default:
					if (pnlBack != null) {
						pnlBack.gameObject.SetActive(false);
					}
					if (pnlLevelBack != null) {
						pnlLevelBack.gameObject.SetActive(false);
					}
					break;
			}

			if (pnlBack != null) {
				pnlBack.MakePixelPerfect();
			}
			
			int vehicleLev	= player.GetVehicleLevel(code);
			lblLevel.text	= string.Format(TextDatas.SHOP_MYINFO_LEVEL, vehicleLev);
			// Locked vehicles show no level even though the label was just formatted.
			if (player.IsUnlockedVehicle(code) == false) {
				lblLevel.text = string.Empty;
			}
		}
	}

	/// <summary>
	/// 여기서는 선택 안하도록
	/// </summary>
	/// <param name="go">Go.</param>
	public void OnClickSelect(GameObject go) {
	}
}
