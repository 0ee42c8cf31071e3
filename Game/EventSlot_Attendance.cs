/*
 * Shows one attendance day as either a check mark or a reward icon, never both.
 */
using UnityEngine;

public class EventSlot_Attendance : MonoBehaviour {

public UISprite			pnlChecked;
public RewardIcon		rewardIcon;

public void SetChecked() {
	this.pnlChecked.gameObject.SetActive(true);
	this.rewardIcon.gameObject.SetActive(false);
}

public void SetReward(string rewardData_p) {
	this.pnlChecked.gameObject.SetActive(false);
	this.rewardIcon.gameObject.SetActive(true);
	// Expects code:value text, split into icon code and amount.
	string[] temp = rewardData_p.Split(':');
	this.rewardIcon.SetIcon(temp[0], temp[1]);
	
}
}
