/*
 * Level-up popup for a character or a vehicle. Open decides which by checking whether the code is
 * among the player's unlocked characters, then shows the name with its current level. Only
 * vehicles also get a bonus-score line from the level data. The background sizes and close button
 * position are fixed, and the close button just deactivates the popup.
 */
using UnityEngine;

public class UIPopupLevelup : MonoBehaviour
{
	public UIButton btnClose;
	public UILabel lblTitle;
	public UILabel lblLevelInfo1;
	public UILabel lblLevelInfo2;
	public UISlicedSprite back0;
	public UISlicedSprite back1;

	public CharacterSlot charView;
	public VehicleSlot vehicleView;
	public GameObject pnlDecoInfo;

	bool _isChar;
	string _code;
	int _level;

	public void Open(string code_p)
	{
		gameObject.SetActive(true);
		UIEventListener.Get(btnClose.gameObject).onClick -= OnClose;
		UIEventListener.Get(btnClose.gameObject).onClick += OnClose;
		// Any code not found among the unlocked characters is treated as a vehicle.
		_isChar = PlayerInfo.GetInstance().unlockCharsDic.ContainsKey(code_p);
		_code = code_p;

		PlayerInfo playerInfo = PlayerInfo.GetInstance();

		LevelInfo levelinfo;
		if(_isChar)
		{
			_level = playerInfo.GetCharacterLevel(_code);
			levelinfo = null;
		}
		else
		{
			_level = playerInfo.GetVehicleLevel(_code);
			// Characters leave levelinfo null, which blanks the bonus label below.
			levelinfo = LevelDatas.GetInstance().GetLevelInfoVehicle(playerInfo.GetVehicleLevel(code_p));
		}

		lblTitle.text = TextDatas.GetInstance().CHAR_NAMES[code_p] + " " + string.Format(TextDatas.LEVEL, _level);
		
		lblLevelInfo2.gameObject.SetActive(true);
		if (levelinfo != null)
		{
			// The bonus percent is rounded to the nearest integer, so 12.6 shows as 13.
			lblLevelInfo2.text = "" + string.Format(TextDatas.LEVELUP_DID_LEVELBONUS, Mathf.RoundToInt((float)levelinfo.bonusScorePercent));
		}
		else
		{
			lblLevelInfo2.text = string.Empty;
		}

		pnlDecoInfo.SetActive(false);
		back0.transform.localScale = new Vector3(480, 312, 1);
		back1.transform.localScale = new Vector3(497, 327, 1);
		btnClose.transform.localPosition = new Vector3(0, -27, btnClose.transform.localPosition.z);
	}
	
	
	void OnClose(GameObject go)
	{
		gameObject.SetActive(false);
	}
	
}
