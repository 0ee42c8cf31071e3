/*
 * Renders one milestone row of a distance event. SetData parses an ampersand-separated key=value
 * string into a name, a distance and a reward list, and fills either the single reward panel or
 * the multi panels. It then calls RefreshBtn, which picks one of three button backgrounds and
 * stores the button type and isReceivable. Those two values decide what OnSelect does when the
 * button is clicked.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventDistanceSlot : MonoBehaviour {

public UILabel 		lblName;
public UILabel 		lblDistance;
public UILabel 		lblValue;
public RewardIcon 	rewardIcons;

public GameObject 	pnlReward;

public GameObject 	pnlBtnBackNormal;
public GameObject 	pnlBtnBackGetReward;
public GameObject 	pnlBtnBackComplete;

/// <summary>
/// Parallel arrays indexed together. SetData reads rewardIcons_multi and lblValue_multi at every
/// index below pnlReward_multi.Length, and the single-reward path touches indices 0 to 3, so each
/// array needs at least four entries.
/// </summary>
public RewardIcon[] rewardIcons_multi;
public GameObject[] pnlReward_multi;
public UILabel[] 	lblValue_multi;

/// <summary>
/// Rebuilt by every SetData call; the two lists stay the same length, with one value per code.
/// </summary>
private List<string> rewardCodes = new List<string>();
private List<string> rewardValues = new List<string>();

public UIButton		btnSelect;
public int			distance;

//types
public const string BUTTON_TYPE_NORMAL		= "BUTTON_TYPE_NORMAL";
public const string BUTTON_TYPE_GETREWARD	= "BUTTON_TYPE_GETREWARD";
public const string BUTTON_TYPE_COMPLETE	= "BUTTON_TYPE_COMPLETE";

private string btnType;
public bool isReceivable = false;

private void Start() {
	// Removing before adding keeps a single handler even if the listener already holds OnSelect.
	UIEventListener.Get(btnSelect.gameObject).onClick -= OnSelect;
    UIEventListener.Get(btnSelect.gameObject).onClick += OnSelect;
}

private void OnSelect(GameObject go) {
	// Only the get-reward type reacts; normal and complete buttons ignore clicks.
	if (btnType == BUTTON_TYPE_GETREWARD) {
		if (isReceivable) {
			UIManager.GetInstance().popupEventsViewer.SendEventReward();
		}
		else {
			UISystemPopup.OpenPopup(string.Empty, TextDatas.POPUP_EVENT_DISTANCE_REWARD_STEP, "ok");
		}
	}
}

public void SetData(string data_p, string btnType_p) {
	this.gameObject.SetActive(true);
	this.rewardCodes.Clear();
	this.rewardValues.Clear();

	this.btnType = btnType_p;

	// Example: "N=Run&D=10&R=gold:500,gem" gives name Run, distance 10, codes [gold, gem] and
	// values ["500", "1"].
	string[] datas = data_p.Split('&');
	for (int i = 0; i < datas.Length; i++) {
		string[] eachData = datas[i].Split('=');
		switch (eachData[0]) {
			case "N":
				this.lblName.text = eachData[1];
				break;
			case "D":
				// A failed parse leaves distance at 0, which is shown as GO! below.
				int.TryParse(eachData[1], out this.distance);
				break;
			case "R":
				// An R entry with nothing after the equals sign clears both lists, so the row
				// shows no rewards.
				if (eachData.Length > 1 && !string.IsNullOrEmpty(eachData[1])) {
					string[] rewards = eachData[1].Split(',');
					for (int j = 0; j < rewards.Length; j++) {
						string[] subRewardData = rewards[j].Split(':');
						this.rewardCodes.Add(subRewardData[0]);
						// A code with no colon counts as an amount of 1.
						if (subRewardData.Length == 1) {
							this.rewardValues.Add("1");
						}
						else {
							this.rewardValues.Add(subRewardData[1]);
						}
					}
				}
				else {
					this.rewardCodes.Clear();
					this.rewardValues.Clear();
				}
				break;
		}
	}

	if (this.distance == 0) {
		this.lblDistance.text = "GO!";
	}
	else {
		this.lblDistance.text = this.distance.ToString() + "K";
	}

	// Two or more rewards use the multi panels; the example above lights panels 0 and 1 and hides
	// the rest.
	if (this.rewardCodes.Count > 1) {
		this.pnlReward.gameObject.SetActive(false);	
		for (int i = 0; i < this.pnlReward_multi.Length; i++) {
			if (i < this.rewardCodes.Count) {
				this.pnlReward_multi[i].gameObject.SetActive(true);
				this.rewardIcons_multi[i].SetIcon(this.rewardCodes[i], this.rewardValues[i]);
				int nQu = 0;
				if (int.TryParse(this.rewardValues[i], out nQu)) {
					this.lblValue_multi[i].text = "x" + this.rewardValues[i];
				} else {
					this.lblValue_multi[i].text = string.Empty;
				}
			}
			else {
				this.pnlReward_multi[i].gameObject.SetActive(false);
			}
		}
	}
	else {
		this.pnlReward.gameObject.SetActive(true);
		this.pnlReward_multi[0].gameObject.SetActive(false);
		this.pnlReward_multi[1].gameObject.SetActive(false);
		this.pnlReward_multi[2].gameObject.SetActive(false);
		this.pnlReward_multi[3].gameObject.SetActive(false);

		if (this.rewardValues.Count > 0) {
			this.rewardIcons.SetIcon(this.rewardCodes[0], this.rewardValues[0]);
			int nQu = 0;
			if (int.TryParse(this.rewardValues[0], out nQu)) {
				this.lblValue.text = "x" + this.rewardValues[0];
			} else if (this.rewardValues[0].IndexOf('*') >= 0) {
				this.lblValue.text = "x" + this.rewardValues[0].Split('*')[1];
			} else {
				this.lblValue.text = string.Empty;
			}
			// The amount is shown on lblValue, so the icon's own quantity label is cleared to
			// avoid showing it twice.
			this.rewardIcons.lblQuentity.text = string.Empty;
		}
		else {
			this.pnlReward.gameObject.SetActive(false);
		}
	}
		
	// Passes true, so a get-reward row filled here stays claimable until a later RefreshBtn call
	// says otherwise.
	RefreshBtn(btnType, true);
}

/// <summary>
/// Hides all three backgrounds, then shows one of them. Get-reward and complete also blank the
/// distance label that SetData filled, and any unknown type falls back to normal. Leaving out the
/// second argument resets isReceivable to false.
/// </summary>
public void RefreshBtn(string btnType_p, bool isReceivable_p = false) {
	this.btnType 			= btnType_p;
	this.isReceivable 		= isReceivable_p;
	this.pnlBtnBackNormal.gameObject.SetActive(false);
	this.pnlBtnBackGetReward.gameObject.SetActive(false);
	this.pnlBtnBackComplete.gameObject.SetActive(false);
	switch(btnType) {
		case EventDistanceSlot.BUTTON_TYPE_GETREWARD:
			this.lblDistance.text = string.Empty;
			this.pnlBtnBackGetReward.gameObject.SetActive(true);
			break;
		case EventDistanceSlot.BUTTON_TYPE_COMPLETE:
			this.lblDistance.text = string.Empty;
			this.pnlBtnBackComplete.gameObject.SetActive(true);
			break;
		default:
			this.pnlBtnBackNormal.gameObject.SetActive(true);
			break;
	}
}
}
