/*
 * Shows clan-battle season results read from the string dictionary GAME_DATA.clansReward: clan
 * name and icon, team score and rank, the player's rank and tier, top-10 rewards and normal
 * rewards. Open activates the popup and runs View 0.1 s later, and View clears clansReward at its
 * end so the data is used once. An AP box among the normal rewards is kept in getChest and getAP,
 * and closing the popup opens a copy of the rune-stone result popup for it.
 */
using UnityEngine;

using lormevex;
using System;
using System.Collections.Generic;

public class UIPopupClansReward : MonoBehaviour {

	public UIButton ButtonClose;

	public UILabel lblClanName;
	public UILabel lblClanRank;
	public UILabel lblScore;
	public UILabel lblChestCount;
	public UILabel lblPrice;
	public UILabel lblNotTop10;
	public UILabel lblRank;

	public UILabel lblClansRewardCount;

	public UISprite sprClan;
	public UISprite sprChest;
	public UISprite sprPrice;
	public UISprite sprTop10;
	public UISprite sprClanGrade;

	public GameObject goChest;
	public GameObject goPrice;
	public GameObject goClansReward;

	public NoticeDownloader rankingSkin;
	
	/// <summary>
	/// Box type and AP amount of an APBOX normal reward, reset at each View; OnClickClose opens the
	/// box result only when both are set.
	/// </summary>
	[HideInInspector]
	public string getChest = string.Empty;

	[HideInInspector]
	public int getAP = 0;

	// Use this for initialization
	void Start () {
		UIEventListener.Get (ButtonClose.gameObject).onClick = OnClickClose;
	}
	
	public void Open() {
		gameObject.SetActive (true);

		Invoke ("View", 0.1f);
	}

	void View() {

		getChest = string.Empty;
		getAP = 0;

		if (GAME_DATA.clansReward.ContainsKey ("TEAMID")) {
			// TEAMID is both the index into CLANS_NAMES and the suffix of the clan icon sprite
			// name; a non-numeric value throws.
			lblClanName.text = TextDatas.GetInstance ().CLANS_NAMES [int.Parse (GAME_DATA.clansReward ["TEAMID"])];
			sprClan.spriteName = "icon_camp_" + GAME_DATA.clansReward ["TEAMID"];
			sprClan.MakePixelPerfect ();
		}

		if (GAME_DATA.clansReward.ContainsKey ("TOTALSCORE")) {
			// Right pivot by default; a top-10 rank below switches it to Left and moves the top-10
			// badge to the label's x.
			lblScore.pivot = UIWidget.Pivot.Right;
			lblScore.text = UIManager.GetStrScore (long.Parse (GAME_DATA.clansReward ["TOTALSCORE"]), false, true);
		}

		if (GAME_DATA.clansReward.ContainsKey ("TEAMRANK")) 
			lblClanRank.text = string.Format(TextDatas.INFO_RANK, GAME_DATA.clansReward ["TEAMRANK"]);

		sprTop10.gameObject.SetActive (false);
		lblNotTop10.text = string.Empty;
		lblRank.pivot = UIWidget.Pivot.Right;
		if (GAME_DATA.clansReward.ContainsKey ("RANK")) {

			// RANK 10 or lower shows the top-10 badge; the rank is shown in parentheses either
			// way.
			if(long.Parse(GAME_DATA.clansReward["RANK"]) <= 10) {
				sprTop10.gameObject.SetActive (true);
				lblScore.pivot = UIWidget.Pivot.Left;
				sprTop10.transform.localPosition = new Vector3(lblScore.transform.localPosition.x, sprTop10.transform.localPosition.y, sprTop10.transform.localPosition.z);
			}

			lblRank.text = " (" + string.Format(TextDatas.INFO_RANK, GAME_DATA.clansReward ["RANK"]) + ")";
		}

		if (GAME_DATA.clansReward.ContainsKey ("TIER")) {
			// TIER picks the grade sprite and a prefix for lblRank: 0 uses TOP10, 1 to 4 use
			// SHOES_GRADE entries 0, 1, 3 and 4, and any other value entry 5. For example TIER "2"
			// gives the SHOES_GRADE[1] text before the bracketed rank.
			switch(GAME_DATA.clansReward ["TIER"]) {
			case "0": 
				sprClanGrade.spriteName = "btn_csg_07"; 
				lblRank.text = "TOP10" + lblRank.text;
				break;
			case "1": 
				sprClanGrade.spriteName = "btn_csg_06"; 
				lblRank.text = TextDatas.SHOES_GRADE[0] + lblRank.text;
				break;
			case "2": 
				sprClanGrade.spriteName = "btn_csg_05"; 
				lblRank.text = TextDatas.SHOES_GRADE[1] + lblRank.text;
				break;
			case "3": 
				sprClanGrade.spriteName = "btn_csg_03"; 
				lblRank.text = TextDatas.SHOES_GRADE[3] + lblRank.text;
				break;
			case "4": 
				sprClanGrade.spriteName = "btn_csg_02"; 
				lblRank.text = TextDatas.SHOES_GRADE[4] + lblRank.text;
				break;
			default: 
				sprClanGrade.spriteName = "btn_csg_01"; 
				lblRank.text = TextDatas.SHOES_GRADE[5] + lblRank.text;
				break;
			}
			sprClanGrade.MakePixelPerfect ();
			lblRank.pivot = UIWidget.Pivot.Left;
			// The grade sprite's parent is placed 10 units left of the rank label, whose pivot is
			// now Left.
			sprClanGrade.transform.parent.localPosition = new Vector3(lblRank.transform.localPosition.x - 10, sprClanGrade.transform.parent.localPosition.y, sprClanGrade.transform.parent.localPosition.z);
		}

		string[] arr, boxRewards;
		string skin = string.Empty;
		lblClansRewardCount.text = string.Empty;

		if(GAME_DATA.clansReward.ContainsKey("TOP10_RWD")) {
			rankingSkin.gameObject.SetActive(true);
			// TOP10_RWD is a comma list of type:value pairs. A RANKSKIN entry hides the gold
			// reward group and, for BOSS1 to BOSS4, starts downloading the matching image from
			// gameGuideImgInfo and ends the loop; a GOLD entry fills the reward count.
			arr = GAME_DATA.clansReward ["TOP10_RWD"].Split (',');

			goClansReward.SetActive(true);
			for (int i = 0; i < arr.Length; ++i) {
				skin = string.Empty;
				boxRewards = arr [i].Split (':');
				if(boxRewards[0] == "RANKSKIN") {
					if(boxRewards[1] == "BOSS1")
						skin = "SKIN_BOSS1";
					else if(boxRewards[1] == "BOSS2")
						skin = "SKIN_BOSS2";
					else if(boxRewards[1] == "BOSS3")
						skin = "SKIN_BOSS3";
					else if(boxRewards[1] == "BOSS4")
						skin = "SKIN_BOSS4";

					goClansReward.SetActive(false);
					if(skin != string.Empty) {
						rankingSkin.StartDownLoad(lormevex.Shop.gameGuideImgInfo[skin]);
						break;
					}
				} else if(boxRewards[0] == "GOLD") {
					lblClansRewardCount.text = boxRewards[1];
				}
			}

			// Without a recognized skin there is nothing to download, so the skin view is hidden.
			if(skin == string.Empty)
				rankingSkin.gameObject.SetActive(false);
		}
		else {
			lblNotTop10.text = "[TOP10]에 진입하면 특별 보상을 받을 수 있습니다.";
			rankingSkin.gameObject.SetActive(false);
		}

		// The gold group stays visible only when a GOLD entry set the count.
		if(lblClansRewardCount.text == string.Empty)
			goClansReward.SetActive(false);

		goChest.SetActive (false);
		goPrice.SetActive (false);

		if (GAME_DATA.clansReward.ContainsKey ("NORMAL_RWD")) {

			// NORMAL_RWD uses the same type:value format. Types containing APBOX show the chest
			// (APBOX_A, APBOX_B, others the third image) and record the box; any other type shows
			// as a priced reward with a comma-formatted amount. With several of one kind, the last
			// entry wins.
			arr = GAME_DATA.clansReward ["NORMAL_RWD"].Split (',');
			for (int i = 0; i < arr.Length; ++i) {
				boxRewards = arr [i].Split (':');
				if (boxRewards [0].Contains ("APBOX")) {
					goChest.SetActive (true);
					switch (boxRewards [0]) {
					case "APBOX_A":
						sprChest.spriteName = "img_apbox_01";
						break;
					case "APBOX_B":
						sprChest.spriteName = "img_apbox_02";
						break;
					default:
						sprChest.spriteName = "img_apbox_03";
						break;
					}

					getChest = boxRewards[0];
					getAP = int.Parse(boxRewards[1]);
					sprChest.MakePixelPerfect ();
				} else {
					goPrice.SetActive (true);
					sprPrice.spriteName = MissionSlot.GetRewardSpriteName (boxRewards [0]);
					sprPrice.MakePixelPerfect ();
					lblPrice.text = UIManager.GetCommaScore (long.Parse (boxRewards [1]));
				}
			}

			// When only one group is shown it moves to a fixed spot, for example the price alone
			// to (-100, -20).
			if(goPrice.activeSelf && !goChest.activeSelf) {
				goPrice.transform.localPosition = new Vector3(-100, -20, 0);
			}
			if(!goPrice.activeSelf && goChest.activeSelf) {
				goChest.transform.localPosition = new Vector3(100, -20, 0);
			}
		}


		// Consumes the reward data so a later open does not show it again.
		GAME_DATA.clansReward.Clear ();
	}

	void OnClickClose(GameObject go) {
		// Builds a one-entry AP reward list in GAME_DATA.adventureResult, for example box APBOX_A
		// with value "50", then opens a copy of the rune-stone result popup in AP-box mode under
		// this popup's parent at z 513 before hiding this popup.
		if(getChest != string.Empty && getAP > 0) {

			GAME_DATA.adventureResult = new List<P_RewardType>();
			P_RewardType type = new P_RewardType ();
			type.box = getChest;
			type.type = "AP";
			type.val = getAP.ToString ();
			GAME_DATA.adventureResult.Add (type);

			UIPopupFindRuneStone_Result res = (Instantiate (UIManager.GetInstance().popupFindRuneStone.popupResult.gameObject) as GameObject).GetComponent<UIPopupFindRuneStone_Result>();
			res.transform.parent = transform.parent;
			res.transform.localPosition = new Vector3(0.0f, 0.0f, 513);
			res.isAPBox = true;
			res.Open();
		}

		gameObject.SetActive (false);
	}
}
