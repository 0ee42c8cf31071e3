/*
 * Drives a character book popup whose grade tabs filter a character list shown by the shared
 * popupChangeChar popup. Start binds every button to a handler. Open shows the panel, refreshes
 * both currency viewers and selects the first tab. Each tab handler checks its checkbox, moves the
 * highlight with setSpriteCheckGrade and sends a filter string to popupChangeChar. Closing and the
 * two shop buttons hand off to other singletons.
 */
using UnityEngine;

public class UIPopupCharacterBook : MonoBehaviour
{
	public UIMoneyViewer viewerMoney;
	public UIMoneyViewer viewerGold;
	public UIButton btnGoGoldShop;
	public UIButton btnGoMoneyShop;
	public UIButton btnClose;

	public UISprite[] spCheckGradeArr;
	public UISprite[] spUnCheckGradeArr;
	
	public UICheckbox btnSSGrade;
	public UICheckbox btnSPlusGrade;
	public UICheckbox btnSGrade;
	public UICheckbox btnAGrade;
	public UICheckbox btnBGrade;
	public UICheckbox btnLGrade;
	public UICheckbox btnSkill;
	
	
	
	// Use this for initialization
	void Start ()
	{
		// Assigning onClick replaces any handler already set on that listener rather than adding
		// another one.
		UIEventListener.Get (btnGoGoldShop.gameObject).onClick = OnGoGoldShop;		
		UIEventListener.Get (btnGoMoneyShop.gameObject).onClick = OnGoMoneyShop;		
		UIEventListener.Get (btnClose.gameObject).onClick = OnClose;		
		UIEventListener.Get (btnSSGrade.gameObject).onClick = OnClickSSGrade;		
		UIEventListener.Get (btnSPlusGrade.gameObject).onClick = OnClickSPlusGrade;		
		UIEventListener.Get (btnSGrade.gameObject).onClick = OnClickSGrade;		
		UIEventListener.Get (btnAGrade.gameObject).onClick = OnClickAGrade;		
		UIEventListener.Get (btnBGrade.gameObject).onClick = OnClickBGrade;		
		UIEventListener.Get (btnLGrade.gameObject).onClick = OnClickLGrade;		
		UIEventListener.Get (btnSkill.gameObject).onClick = OnClickSkill;		
	}
	
	public void Open() {
		gameObject.SetActive(true);
		viewerMoney.RefreshValues();
		viewerGold.RefreshValues();		
		// Every Open resets the view to tab index 0 with filter "S", so the tab chosen last time
		// is not kept.
		btnSSGrade.isChecked = true;
		setSpriteCheckGrade(0);
		UIManager.GetInstance().popupChangeChar.setCharList("S", true);
	}
	
	void OnGoGoldShop (GameObject go) {
		UISystemPopup.GetInstance().OnGoGoldShop();
	}
	
	void OnGoMoneyShop (GameObject go) {
		UISystemPopup.GetInstance().OnGoMoneyShop();
	}

	void OnClose (GameObject go)
	{
		UIManager.GetInstance ().popupChangeChar.OnClose(go);
	}
	
	
	void OnClickSSGrade(GameObject go)
	{
		btnSSGrade.isChecked = true;
		setSpriteCheckGrade(0);
		UIManager.GetInstance().popupChangeChar.setCharList("S", true);
	}
	
	
	void OnClickSPlusGrade(GameObject go)
	{
		btnSPlusGrade.isChecked = true;
		setSpriteCheckGrade(1);
		// The filter string need not match the button name: SPlus sends "A", S sends "B", A sends
		// "C" and B sends "D"; popupChangeChar decides what each string means.
		UIManager.GetInstance().popupChangeChar.setCharList("A", true);
	}
	
	void OnClickSGrade(GameObject go)
	{
		btnSGrade.isChecked = true;
		setSpriteCheckGrade(2);
		UIManager.GetInstance().popupChangeChar.setCharList("B", true);
	}
	
	void OnClickAGrade(GameObject go)
	{
		btnAGrade.isChecked = true;
		setSpriteCheckGrade(3);
		UIManager.GetInstance().popupChangeChar.setCharList("C", true);
	}
	
	void OnClickBGrade(GameObject go)
	{
		btnBGrade.isChecked = true;
		setSpriteCheckGrade(4);
		UIManager.GetInstance().popupChangeChar.setCharList("D", true);
	}
	
	void OnClickLGrade(GameObject go)
	{
		btnLGrade.isChecked = true;
		setSpriteCheckGrade(5);
		UIManager.GetInstance().popupChangeChar.setCharList("L", true);
	}
	
	void OnClickSkill(GameObject go)
	{
		btnSkill.isChecked = true;
		setSpriteCheckGrade(6);
		UIManager.GetInstance().popupChangeChar.setCharList("SK", true);
	}
	
	/// <summary>
	/// Turns every tab to its unchecked sprite, then shows only the checked sprite at index, so
	/// index 3 leaves only the fourth tab highlighted. The handlers pass 0 to 6, so both arrays
	/// need at least seven entries, and spUnCheckGradeArr must be at least as long as
	/// spCheckGradeArr.
	/// </summary>
	void setSpriteCheckGrade(int index)
	{
		for(int a=0; a< spCheckGradeArr.Length; a++)
		{
			spCheckGradeArr[a].gameObject.SetActive(false);
			spUnCheckGradeArr[a].gameObject.SetActive(true);
		}
		
		spCheckGradeArr[index].gameObject.SetActive(true);
		spUnCheckGradeArr[index].gameObject.SetActive(false);
	}
}
