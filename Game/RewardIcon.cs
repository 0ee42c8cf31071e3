/*
 * Turns a reward code and its value string into one visible icon. SetIcon first hides every icon
 * panel and slot. It then sets a default quantity label from the value, and a switch on the code
 * shows a single panel, slot or downloaded image. Many cases split the value as "name*count",
 * choose a sprite from the name and rewrite the quantity label. Update runs every frame and halts
 * the pet slot's body while that slot is shown.
 */
using System;
using UnityEngine;

public class RewardIcon : MonoBehaviour
{
	public UISprite pnlItemAllSet;
	public UISprite pnlItem0;
	public UISprite pnlItem1;
	public UISprite pnlItem2;
	public UISprite pnlItem3;
	public UISprite pnlIcp0;
	public UISprite pnlIcp1;
	public UISprite pnlPet;
	public UISprite pnlPetPremium;
	public UISprite pnlShoes;
	public UISprite pnlMoney;
	public UISprite pnlGold;
	public UISprite pnlTicketM;
	public UISprite pnlTicketP;
	public UISprite pnlTicket1;
	public UISprite pnlTicket2;
	public UISprite pnlCharLevelupSP;
	public UISprite pnlPowder;
	public UISprite pnlWeapon;
	public UISprite pnlRandom;
	public AdvertisementImageDownLoader	image;
	public PetSlot						petSlot;
	public UILabel						lblQuentity;
	public CharacterSlot				charSlot;
	public VehicleSlot					vehicleSlot;
	public RuneStoneSlot				runestoneSlot;

	/// <summary>
	/// Holds the last code passed to SetIcon. The default case may rewrite it into the URL it
	/// downloads.
	/// </summary>
	string				iconCode;

	/// <summary>
	/// code_p picks the kind of reward. value_p carries a count, a grade or type, or "type*count",
	/// depending on the kind.
	/// </summary>
	public void SetIcon (string code_p, string value_p)
	{
		iconCode = code_p;
		// Panels checked for null are optional. The unchecked ones are dereferenced directly, so
		// they must be assigned or this method throws.
		if (pnlTicketM != null) {
			pnlTicketM.gameObject.SetActive (false);
		}
		if (pnlTicketP != null) {
			pnlTicketP.gameObject.SetActive (false);
		}
		pnlItemAllSet.gameObject.SetActive (false);
		pnlItem0.gameObject.SetActive (false);
		pnlItem1.gameObject.SetActive (false);
		pnlItem2.gameObject.SetActive (false);
		pnlItem3.gameObject.SetActive (false);
		pnlIcp0.gameObject.SetActive (false);
		pnlIcp1.gameObject.SetActive (false);
		pnlPet.gameObject.SetActive (false);
		pnlPetPremium.gameObject.SetActive (false);
		pnlShoes.gameObject.SetActive (false);
		pnlMoney.gameObject.SetActive (false);
		pnlGold.gameObject.SetActive (false);
		image.gameObject.SetActive (false);
		petSlot.gameObject.SetActive (false);
		pnlTicket1.gameObject.SetActive (false);
		pnlTicket2.gameObject.SetActive (false);
		if (pnlCharLevelupSP != null) {
			pnlCharLevelupSP.gameObject.SetActive (false);
		}
		if (pnlPowder != null) {
			pnlPowder.gameObject.SetActive (false);
		}
		if (pnlWeapon != null) {
			pnlWeapon.gameObject.SetActive (false);
		}
		if (pnlRandom != null) {
			pnlRandom.gameObject.SetActive (false);
		}
		if (charSlot != null) {
			charSlot.gameObject.SetActive (false);
		}
		if (vehicleSlot != null) {
			vehicleSlot.gameObject.SetActive (false);
		}
		if (runestoneSlot != null) {
			runestoneSlot.gameObject.SetActive (false);
		}

		// Sets the default quantity text, which later cases may overwrite. "5" gives "x5", while
		// "1", "0" or a non-numeric value such as "S*3" give an empty label, because TryParse
		// leaves 0 on failure.
		if (lblQuentity != null) {
			int quentity = 0;
			int.TryParse (value_p, out quentity);
			if (quentity > 1) {
				lblQuentity.text = "x" + quentity.ToString ();
			} else {
				lblQuentity.text = string.Empty;
			}
		}

		switch (iconCode) {
		case "ITEMFULLSET":
			pnlItemAllSet.gameObject.SetActive (true);
			break;
		case "MONEY":
			pnlMoney.gameObject.SetActive (true);
			break;
		case "LIFE":
			pnlShoes.gameObject.SetActive (true);
			break;
		case "GOLD":
			pnlGold.gameObject.SetActive (true);
			break;
		case "ITM_C1":
			pnlItem0.gameObject.SetActive (true);
			break;
		case "ITM_C2":
			pnlItem1.gameObject.SetActive (true);
			break;
		case "ITM_C3":
			pnlItem2.gameObject.SetActive (true);
			break;
		case "ITM_C4":
			pnlItem3.gameObject.SetActive (true);
			break;
		case "ICP1":
			pnlIcp0.gameObject.SetActive (true);
			break;
		case "ICP2":
			pnlIcp1.gameObject.SetActive (true);
			break;
		// A character ticket value is "grade" or "grade*count". "S*3" shows pnlTicket1 with "x3".
		// Here the count is shown even when it is 1.
		case "CHARTICKET":
			pnlRandom.gameObject.SetActive (false);
			pnlTicket1.gameObject.SetActive (false);
			pnlTicket2.gameObject.SetActive (false);
			var array = value_p.Split ('*');
			switch (array [0]) {
			case "BEST":
				pnlRandom.gameObject.SetActive (true);
				pnlRandom.spriteName = "icon_ss_a_card";
				break;
			case "S":
				pnlTicket1.gameObject.SetActive (true);
				break;
			case "A":
				pnlRandom.gameObject.SetActive (true);
				pnlRandom.spriteName = "icon_sp_card";
				break;
			// Any grade other than BEST, S or A, including an empty one, shows pnlTicket2.
			default:
				pnlTicket2.gameObject.SetActive (true);
				break;
			}
			if (array.Length > 1) {
				int quentity = Util.GetInt (array [1]);
				if (lblQuentity != null) {
					lblQuentity.text = "x" + quentity.ToString ();
				}
			}
			break;
		// "M" before the '*' shows pnlTicketM, and any other value shows pnlTicketP. The count
		// after '*' is shown the same way as for character tickets.
		case "PETTICKET":
			var array1 = value_p.Split ('*');
			if (array1 [0] == "M") {
				if (pnlTicketM != null) {
					pnlTicketM.gameObject.SetActive (true);
				}
			} else {
				if (pnlTicketP != null) {
					pnlTicketP.gameObject.SetActive (true);
				}
			}
			if (array1.Length > 1) {
				int quentity = Util.GetInt (array1 [1]);
				if (lblQuentity != null) {
					lblQuentity.text = "x" + quentity.ToString ();
				}
			}
			break;
		case "PET":
			// A value such as "PET_07" fills the pet slot with the player's matching pet data. A
			// value of four characters or fewer, or one without that prefix, shows only the
			// generic pet sprite.
			if (value_p.Length > 4 && value_p.Substring (0, 4) == "PET_") {
				petSlot.gameObject.SetActive (true);
				var petData = PlayerInfo.GetInstance ().GetPetDataforType (value_p);
				if (petData != null) {
					petSlot.SetSlotData (petData);
				}
				// The slot's button is disabled and the quantity is cleared, so this pet slot
				// shows only the pet.
				petSlot.EnableButton (false);
				if (lblQuentity != null) {
					lblQuentity.text = string.Empty;
				}
			} else {
				pnlPet.gameObject.SetActive (true);
			}

			break;
		case "PRMPET":
			pnlPetPremium.gameObject.SetActive (true);
			break;
		case "CHARACTER":
			// "92_A" and "93_S" set the special sprite; any other value uses the character slot.
			if (pnlCharLevelupSP != null && value_p == "92_A") {
				pnlCharLevelupSP.gameObject.SetActive (true);
				pnlCharLevelupSP.spriteName = "icon_attendance_01";
				if (lblQuentity != null) {
					lblQuentity.text = string.Empty;
				}
			} else if (pnlCharLevelupSP != null && value_p == "93_S") {
				pnlCharLevelupSP.gameObject.SetActive (true);
				pnlCharLevelupSP.spriteName = "icon_attendance_04";
				if (lblQuentity != null) {
					lblQuentity.text = string.Empty;
				}
			} else if (charSlot != null) {
				charSlot.gameObject.SetActive (true);
				charSlot.RefreshIconSmall (value_p, "D");
			}
			break;
		// "G2*4" gives value "G2" with label "x4", while a plain "G2" keeps the default label.
		case "RUNE":
			var rune_spilt = value_p.Split ('*');
			string value = string.Empty;
			if (rune_spilt.Length == 1) {
				value = value_p;
			} else {
				value = rune_spilt [0];
				int quentity = Util.GetInt (rune_spilt [1]);
				if (quentity > 1) {
					if (lblQuentity != null) {
						lblQuentity.text = "x" + quentity.ToString ();
					} else {
						if (lblQuentity != null) {
							lblQuentity.text = string.Empty;
						}
					}
				}
			}

			switch (value) {
			case "G1":
				pnlRandom.gameObject.SetActive (true);
				pnlRandom.spriteName = "icon_rune_C";
				break;
			case "G2":
				pnlRandom.gameObject.SetActive (true);
				pnlRandom.spriteName = "icon_rune_B";
				break;
			case "G3":
				pnlRandom.gameObject.SetActive (true);
				pnlRandom.spriteName = "icon_rune_A";
				break;
			// Other rune codes are drawn by the rune stone slot. If that slot is null the method
			// returns at once and skips MakePixelPerfect below.
			default:
				if (runestoneSlot == null) {
					return;
				}
				runestoneSlot.gameObject.SetActive (true);
				runestoneSlot.SetDataOnlyIconByType (value, "TYPE_LIST_ALL_RUNESTONE", false);
				break;
			}
			break;
		// For a package, pnlRandom is always shown. A type other than PKG1, PKG2 or PKG3 keeps
		// whatever sprite pnlRandom already had. "PKG2*1" shows the PKG2 sprite with an empty
		// label.
		case "PKG":
			var split = value_p.Split ('*');
			string type = string.Empty;
			if (split.Length == 1) {
				type = value_p;
			} else {
				type = split [0];
				int quentity = Util.GetInt (split [1]);
				if (quentity > 1) {
					if (lblQuentity != null) {
						lblQuentity.text = "x" + quentity.ToString ();
					}
				} else if (lblQuentity != null) {
					lblQuentity.text = string.Empty;
				}
			}

			pnlRandom.gameObject.SetActive (true);
			switch (type) {
			case "PKG1":
				pnlRandom.spriteName = "icon_new";
				break;
			case "PKG2":
				pnlRandom.spriteName = "icon_run";
				break;
			case "PKG3":
				pnlRandom.spriteName = "icon_adventure";
				break;
			}
			break;
		case "POWDER":
			if (pnlPowder != null) {
				pnlPowder.gameObject.SetActive (true);
			}
			// The whole value is the powder count. "3" gives "x3", and a count of 1 or less clears
			// the label.
			int powderQ = Util.GetInt (value_p);
			if (powderQ > 1) {
				if (lblQuentity != null) {
					lblQuentity.text = "x" + powderQ.ToString ();
				}
			} else {
				if (lblQuentity != null) {
					lblQuentity.text = string.Empty;
				}
			}
			break;
		case "WEAPON":
			if (pnlWeapon != null) {
				pnlWeapon.gameObject.SetActive (true);
			}
			// Only the count is used here. For "X*2" the part before '*' is ignored and the label
			// becomes "x2".
			var weapon_split = value_p.Split ('*');
			if (weapon_split.Length == 1) {
				int quentity = Util.GetInt (value_p);
				if (quentity > 1) {
					if (lblQuentity != null) {
						lblQuentity.text = "x" + quentity.ToString ();
					}
				} else {
					if (lblQuentity != null) {
						lblQuentity.text = string.Empty;
					}
				}
			} else {
				int quentity = Util.GetInt (weapon_split [1]);
				if (quentity > 1) {
					if (lblQuentity != null) {
						lblQuentity.text = "x" + quentity.ToString ();
					}
				} else {
					if (lblQuentity != null) {
						lblQuentity.text = string.Empty;
					}
				}
			}
			break;
		// Accessory values work like packages. RANDOM, A, B and C choose the sprite, and any other
		// name keeps pnlRandom's existing sprite.
		case "ACC":
			var acc_spilt = value_p.Split ('*');
			string accName = string.Empty;
			if (acc_spilt.Length == 1) {
				accName = value_p;
			} else {
				accName = acc_spilt [0];
				int quentity = Util.GetInt (acc_spilt [1]);
				if (quentity > 1) {
					if (lblQuentity != null) {
						lblQuentity.text = "x" + quentity.ToString ();
					}
				} else {
					if (lblQuentity != null) {
						lblQuentity.text = string.Empty;
					}
				}
			}
			pnlRandom.gameObject.SetActive (true);
			switch (accName) {
			case "RANDOM":
				pnlRandom.spriteName = "icon_accessory";
				break;
			case "A":
				pnlRandom.spriteName = "icon_accessory_A";
				break;
			case "B":
				pnlRandom.spriteName = "icon_accessory_B";
				break;
			case "C":
				pnlRandom.spriteName = "icon_accessory_C";
				break;
			}
			break;
		// A code of at least seven characters that starts with "http" is treated as an image URL
		// and downloaded into a 94 by 94 image. Any other unknown code leaves every panel hidden.
		default:
			if (7 <= iconCode.Length && iconCode.Substring (0, 4) == "http") {
				iconCode = iconCode.Replace ("http///", "http://");
				image.gameObject.SetActive (true);
				image.init (iconCode, false);
				image.down (iconCode);
				image.SetSize (94, 94);
			}
			break;
		}

		// Resizes pnlRandom to the native size of its current sprite, since several cases change
		// its spriteName.
		if (pnlRandom != null) {
			pnlRandom.MakePixelPerfect ();
		}

	}

	/// <summary>
	/// While the pet slot is active in the hierarchy, its body is stopped every frame. This keeps a
	/// pet shown as a reward still.
	/// </summary>
	private void Update ()
	{
		if (petSlot.gameObject.activeInHierarchy) {
			petSlot.pnlBody.Stop ();
		}
	}

}
