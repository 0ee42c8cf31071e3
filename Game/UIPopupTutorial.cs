/*
 * Shows the welcome popup that offers the tutorial. OK hides each system popup panel that exists,
 * closes the system popup and loads the tutorial scene. Cancel closes everything, sets the
 * tutorial step to 1 and lets UIManager check for the next popup.
 */
using UnityEngine;

using lormevex;

public class UIPopupTutorial : MonoBehaviour {

	public UIButton btnOk;
	public UIButton btnCancle;

	public UILabel lblWelcome;

	void Start () {
		UIEventListener.Get(btnOk.gameObject).onClick = OnClickOk;
		UIEventListener.Get(btnCancle.gameObject).onClick = OnClickCancle;
	}

	public void Open()
	{
		gameObject.SetActive (true);
		lblWelcome.text = TextDatas.POPUP_WELCOME_TUTORIAL;
	}

	void OnClickOk(GameObject go)
	{
		gameObject.SetActive (false);
		
		// Each panel is checked for null separately, so a missing panel is skipped instead of
		// stopping the chain.
		if(UISystemPopup.GetInstance().rewardPanel != null) 
		{
			UISystemPopup.GetInstance().rewardPanel.gameObject.SetActive(false);
		}
		
		if(UISystemPopup.GetInstance().shopPanel != null) 
		{
			UISystemPopup.GetInstance().shopPanel.gameObject.SetActive(false);
		}
		
		if(UISystemPopup.GetInstance().defaultPanel != null) 
		{
			UISystemPopup.GetInstance().defaultPanel.gameObject.SetActive(false);
		}
		
		if(UISystemPopup.GetInstance().starterPackPanel != null) 
		{
			UISystemPopup.GetInstance().starterPackPanel.gameObject.SetActive(false);
		}

		if(UISystemPopup.GetInstance().starterPackPanel2 != null) 
		{
			UISystemPopup.GetInstance().starterPackPanel2.gameObject.SetActive(false);
		}
		
		if(UISystemPopup.GetInstance().starterPackPanel3 != null) 
		{
			UISystemPopup.GetInstance().starterPackPanel3.gameObject.SetActive(false);
		}

		UISystemPopup.GetInstance().Close();
		SceneManager.GetInstance().GoTutorial();
	}

	void OnClickCancle(GameObject go)
	{
		gameObject.SetActive (false);
		
		UISystemPopup.GetInstance().Close();
		
		// The step is set before CehckPlayPopup runs.
		PlayerInfo.GetInstance().tutorialStep = 1;
		UIManager.GetInstance().CehckPlayPopup();
	}
}
