/*
 * Help popup that opens by activating itself and closes by deactivating through its close button.
 * The handler is removed before being added, so repeated opens keep a single subscription.
 */
using UnityEngine;

public class UIPopupMultiHelp : MonoBehaviour
{
	public UIButton btnClose;

	public void Open()
	{
		gameObject.SetActive(true);
		UIEventListener.Get(btnClose.gameObject).onClick -= OnClose;
		UIEventListener.Get(btnClose.gameObject).onClick += OnClose;
	}
	
	void OnClose(GameObject go)
	{
		gameObject.SetActive(false);
	}
	
}
