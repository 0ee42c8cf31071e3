/*
 * Fills one rune stone kind's page in the collection book. It shows three tiers with ability text
 * and icons, and highlights each tier the player's book data contains. Missing tiers are dimmed.
 * The page also shows a character bonus line and a title sprite for the kind.
 */
using UnityEngine;

public class RuneStoneBookSlot : MonoBehaviour
{
	public UISprite[] pnlIcons;
	public UISprite[] pnlSelect;
	public UILabel[] lblInfos;
	public UISprite pnlTitle;
	public UILabel lblRuneStoneBonusCharacter;

	public void SetData (string runeStoneKind_p)
	{
		gameObject.SetActive (true);

		// Tier i+1 is written to array slot 2-i. For kind "RSTA", RSTA1 goes to slot 2 and RSTA3
		// to slot 0. Each array needs at least three entries.
		for (int i = 0; i < 3; i++) {
			lblInfos [2 - i].text = PlayerInfo.GetInstance ().GetRuneStoneAbillityTextByRuneStoneCode (runeStoneKind_p + (i + 1), 39);
			pnlIcons [2 - i].spriteName = runeStoneKind_p + (i + 1);
			
			// 이미 보유중
			if (lormevex.GAME_DATA.runeStoneBook.ContainsKey (runeStoneKind_p + (i + 1))) {
				pnlSelect [2 - i].gameObject.SetActive (true);
				// Owned tiers keep full color, while missing ones are drawn black at 30% opacity.
				pnlIcons [2 - i].color = new Color (1, 1, 1, 1);
			}
			// 해당없음
			else {
				pnlSelect [2 - i].gameObject.SetActive (false);
				pnlIcons [2 - i].color = new Color (0, 0, 0, 0.3f);
			}
		}

		// The bonus percent is fixed at 5 and is formatted into the text as "5".
		float percentx100Dec = 5;

		lblRuneStoneBonusCharacter.text = string.Format (TextDatas.INFO_RUNESTONE_BONUS_CHARACTER, TextDatas.GetInstance ().INFO_RUNESTONE_CHARACTER [runeStoneKind_p], (int)percentx100Dec + string.Empty);

		// A kind outside RSTA through RSTF leaves the title sprite unchanged.
		switch (runeStoneKind_p) {
		case "RSTA":
			pnlTitle.spriteName = "btn_rstbook_title01";
			break;
		case "RSTB":
			pnlTitle.spriteName = "btn_rstbook_title02";
			break;
		case "RSTC":
			pnlTitle.spriteName = "btn_rstbook_title03";
			break;
		case "RSTD":
			pnlTitle.spriteName = "btn_rstbook_title04";
			break;
		case "RSTE":
			pnlTitle.spriteName = "btn_rstbook_title05";
			break;
		case "RSTF":
			pnlTitle.spriteName = "btn_rstbook_title06";
			break;
		}
	}

	/// <summary>
	/// Returns true for index 12 and for 14 through 19, and false for any other index.
	/// </summary>
	bool checkEvoChar (int idx)
	{
		switch (idx) {
		case 12:
		case 14:
		case 15:
		case 16:
		case 17:
		case 18:
		case 19:
			return true;
		default:
			return false;
		}
	}
}
