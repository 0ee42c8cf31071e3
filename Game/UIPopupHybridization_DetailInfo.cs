/*
 * Shows the details for one vehicle code. Open stores the code, wires the close button and calls
 * Refresh, and Refresh can run again later for the same code. A locked vehicle is drawn as a black
 * silhouette with a red material hint in front of its info text. Its price panel is hidden when
 * both prices are zero or less. An unlocked vehicle is drawn with a plain white tint.
 */
using UnityEngine;
using lormevex;

public class UIPopupHybridization_DetailInfo : MonoBehaviour
{
    public UIButton btnClose;
    public VehicleSlot vehicleSlot;
    public UISprite pnlTitleGradeBack;
    string _code;

	public void Open(string code_p)
	{
        _code = code_p;
		gameObject.SetActive (true);

		// Removing before adding stops repeated Open calls from stacking close handlers.
		UIEventListener.Get (btnClose.gameObject).onClick -= OnClose;
		UIEventListener.Get (btnClose.gameObject).onClick += OnClose;

		Refresh ();
    }

    public void Refresh()
    {
        PlayerInfo pInfo = PlayerInfo.GetInstance();

        vehicleSlot.SetData(_code, false);
        // The background sprite name ends with the vehicle's grade, so grade 3 selects
        // "bg_pet_info3".
        pnlTitleGradeBack.spriteName = "bg_pet_info" + PlayerInfo.GetInstance().gradeDic[_code];
        if (!pInfo.IsUnlockedVehicle(_code))
        {
            vehicleSlot.RefreshIcon(_code);
            vehicleSlot.pnlSprite.color = new Color(0, 0, 0, 1);
            // The panel is hidden only when both gold and money are at most zero, and nothing here
            // shows it again.
            if (ShopDatas.GetInstance().GetVehiclePrice(_code).gold <= 0 && ShopDatas.GetInstance().GetVehiclePrice(_code).money <= 0)
            {
                vehicleSlot.pnlPrice.gameObject.SetActive(false);
            }

            string characterStr = string.Empty;
            // Codes not listed leave characterStr empty, so only empty colour tags and a line
            // break are added.
            switch (_code)
            {
                case "RIDE8": characterStr = TextDatas.HYBRID_CHAR_MATERIAL_SKYLION; break;
                case "RIDE9": characterStr = TextDatas.HYBRID_CHAR_MATERIAL_AXEBEAK; break;
                case "RIDE10": characterStr = TextDatas.HYBRID_CHAR_MATERIAL_SMILODON; break;
                case "RIDE11": characterStr = TextDatas.HYBRID_CHAR_MATERIAL_ELK; break;
                case "RIDE12": characterStr = TextDatas.HYBRID_CHAR_MATERIAL_MANTICORE; break;
                case "RIDE13": characterStr = TextDatas.HYBRID_CHAR_MATERIAL_HIPPOGRIFF; break;
                case "RIDE14": characterStr = TextDatas.HYBRID_CHAR_MATERIAL_HELLDOG; break;
                case "RIDE15": characterStr = TextDatas.HYBRID_CHAR_MATERIAL_GOOMIHO; break;
                case "RIDE16": characterStr = TextDatas.HYBRID_CHAR_MATERIAL_BLACKDRAGON; break;
                case "RIDE17": characterStr = TextDatas.HYBRID_CHAR_MATERIAL_BLUEDRAGON; break;
                case "RIDE18": characterStr = TextDatas.HYBRID_CHAR_MATERIAL_BONEDRAGON; break;
                case "RIDE19": characterStr = TextDatas.HYBRID_CHAR_MATERIAL_GREENDRAGON; break;
                case "RIDE24": characterStr = TextDatas.HYBRID_CHAR_MATERIAL_GRIFFIN3; break;
                case "RIDE25": characterStr = TextDatas.HYBRID_CHAR_MATERIAL_GOOMIHO3; break;
            }
            vehicleSlot.lblInfo.text = "[990000]" + characterStr + "[-]\n" + vehicleSlot.lblInfo.text;

        }
        else
        {
            // This resets the tint a previous Refresh may have blackened.
            vehicleSlot.pnlSprite.color = new Color(1, 1, 1, 1);
        }
    }

	void OnClose(GameObject go)
	{
		gameObject.SetActive (false);
	}
}
