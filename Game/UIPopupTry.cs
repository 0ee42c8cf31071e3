/*
 * Shows a popup that previews the player's current character with either a vehicle or a character
 * swapped in. It then starts a trial game with that choice. Open parses a '|'-separated list of
 * KEY:value pairs into a type, a code, a title text and a product flag, and renders the preview.
 * OnClickTry stores the code as the trial character or vehicle on PlayerInfo and selects it. It
 * then moves to the game with loading and closes the popup.
 */
using UnityEngine;

using lormevex;

public class UIPopupTry : UIPopupBase
{
	public CharacterPerview charPreview;
	
	private string type;
	private string code;
	private string text;

	public UILabel lblTitle;
	public UIButton btnTry;

	public bool isProductPopup = false;

	public void Open(string dataStr_p)
	{
		// A null or empty string returns before the popup opens.
		if(string.IsNullOrEmpty(dataStr_p))
		{
			return;
		}
		
		base.Open();

		this.gameObject.SetActive(true);
		
		// Removing the handler before adding it keeps one subscription when Open runs repeatedly.
		UIEventListener.Get(btnTry.gameObject).onClick -= OnClickTry;
		UIEventListener.Get(btnTry.gameObject).onClick += OnClickTry;

		type = string.Empty;
		code = string.Empty;
		text = string.Empty;
		this.isProductPopup = false;

		string[] mIndivdualParser;
		string[] mtempParser = dataStr_p.Split('|');

		for(int mIndex = 0 ; mIndex < mtempParser.Length ; mIndex++)
		{
			// Only the text between the first and second ':' is kept, so a value containing ':' is
			// cut short. A recognised key needs a ':' after it.
			mIndivdualParser = mtempParser[mIndex].Split(':');
            switch(mIndivdualParser[0])
            {
                case "TYPE":
                    this.type = mIndivdualParser[1];
                    break;

                case "CODE":
                    this.code = mIndivdualParser[1];
                    break;

                case "TEXT":
                    this.text = mIndivdualParser[1];
                    break;
                case "PRDPOPUP":
                    if(mIndivdualParser[1] == "Y")
                    {
                        this.isProductPopup = true;
                    }
                    break;
            }
        }

        GAME_DATA.tryCode = string.Empty;

        this.lblTitle.text = this.text;

        PlayerInfo info = PlayerInfo.GetInstance();

        string charCode = info.type;
        string vehicleCode = info.vehicle;

        // RIDE keeps the player's character and swaps the vehicle. CHAR keeps the vehicle and
        // swaps the character. Any other type previews the player's own setup.
        if(this.type == "RIDE")
        {
            vehicleCode = this.code;
			
        }
        else if(this.type == "CHAR")
        {
            charCode = this.code;
        }
		
		CharacterData data = info.GetCharacterData(charCode);
		
		
		charPreview.Init(data.code, data.grade,  vehicleCode, info.petData, info.petData2);
		charPreview.RefreshDisplay();
	}

	void OnClickTry(GameObject go)
    {
        PlayerInfo info = PlayerInfo.GetInstance();
        info.isTry = true;

        // Only the code for the matching type is set; the other trial code is cleared to empty.
        if (this.type == "RIDE")
        {
            info.tryVehicleCode = code;
        }
        else
        {
            info.tryVehicleCode = string.Empty;
        }

        if(this.type == "CHAR")
        {
            info.tryCharCode = code;
        }
        else
        {
            info.tryCharCode = string.Empty;
        }

        if(!string.IsNullOrEmpty(info.tryCharCode))
		{
			info.savedType = info.tryCharCode;
			info.SelectCharacter(info.tryCharCode);
		}
		
		if(!string.IsNullOrEmpty(info.tryVehicleCode))
		{
			info.savedType = info.tryCharCode;
			info.SelectVehicle(info.tryVehicleCode);
		}
        
        UIManager.GetInstance().UIAnimationGoToChampionReady();
        SceneManager.GetInstance().GoGameWithLoading();

        this.Close();
    }
}
