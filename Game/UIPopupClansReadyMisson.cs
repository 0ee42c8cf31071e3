/*
 * Shows the first unclaimed team-battle mission on the clan ready screen and claims its reward.
 * CheckMission and Refresh both rebuild dicMission from GAME_DATA.missionDatas_, keeping keys that
 * contain TEAMBATTLE. CheckMission only reports whether one is complete but unclaimed, while
 * Refresh fills the labels for the first unclaimed one and stores its key in missionKey for the
 * reward button.
 */
using UnityEngine;

using System;
using System.Collections.Generic;


public class UIPopupClansReadyMisson : MonoBehaviour {

	public GameObject goAllClearMission;
	public UISprite sprReward;
	public UILabel lblMissionName;
	public UILabel lblMissonIng;
	public UILabel lblReward;
	public UIButton buttonReward;
	int num = 0;

	/// <summary>
	/// Cleared before each rebuild so repeated calls do not throw on duplicate keys.
	/// </summary>
	Dictionary<string, P_Mission> dicMission = new Dictionary<string, P_Mission>();

	[HideInInspector]
	public string missionKey;

	// Use this for initialization
	void Start() {
		UIEventListener.Get(buttonReward.gameObject).onClick = OnClickReward;
	}

	public bool CheckMission() {

		dicMission.Clear ();

		foreach (string key in lormevex.GAME_DATA.missionDatas_.Keys) {
			if(key.Contains("TEAMBATTLE"))
				dicMission.Add(key, lormevex.GAME_DATA.missionDatas_[key]);
		}

		foreach (string key in dicMission.Keys) {
			// Ready means rcvrwd is 0 and progress has reached goal, for example goal 10 with
			// progress 12.
			if(dicMission[key].rcvrwd == 0 && dicMission[key].goal <= dicMission[key].progress) {
				return true;
			}
		}
		return false;
	}

	public void Refresh() {

			// The button starts disabled and the all-clear marker hidden; they change only when a
			// mission is found or none is left.
			goAllClearMission.SetActive (false);
			buttonReward.isEnabled = false;

		dicMission.Clear ();
		
		foreach (string key in lormevex.GAME_DATA.missionDatas_.Keys) {
			if(key.Contains("TEAMBATTLE"))
				dicMission.Add(key, lormevex.GAME_DATA.missionDatas_[key]);
		}

		foreach (string key in dicMission.Keys) {
				
			// Stops at the first unclaimed mission in dictionary enumeration order.
			if(dicMission[key].rcvrwd == 0) {
				
				missionKey = key;
					
				lblMissionName.text = dicMission[key].desc;
				lblMissonIng.text = "[f5c26c]" + "([ffa031]" + dicMission[key].progress + "[-]/" + dicMission[key].goal + ")";
					
				sprReward.gameObject.SetActive(true);
				// reward is a type:amount pair; the part before the colon picks the sprite and the
				// part after, parsed as an int, is the formatted count. A reward with no colon
				// throws at index 1.
				sprReward.spriteName = MissionSlot.GetRewardSpriteName(dicMission[key].reward.Split(':')[0]);
				sprReward.MakePixelPerfect();

				
				lblReward.text = "x" + UIManager.GetStrScore(int.Parse(dicMission[key].reward.Split(':')[1]));


				if(dicMission[key].goal > dicMission[key].progress)
					buttonReward.isEnabled = false;
				else if (dicMission[key].goal <= dicMission[key].progress) {
					buttonReward.isEnabled = true;
				}
				
				return;
			}
		}

		// Reached when no team-battle mission has rcvrwd 0, including when there are none.
		sprReward.gameObject.SetActive(false);
		lblReward.text = string.Empty;
		lblMissonIng.text = string.Empty;
		lblMissionName.text = string.Empty;
		goAllClearMission.SetActive (true);
	}

	public void OnClickReward(GameObject go) {
		// Sends the key stored by the last Refresh; the button is enabled only when that mission's
		// progress has reached its goal.
		NetworkManager.GetInstance().SendOpenRewardBox_Mission(missionKey);
	}
}
