/*
 * Shows a popup that downloads an image from the given URL through NoticeDownloader and hides
 * itself when OK is clicked.
 */
using UnityEngine;

public class UIPopupFindRuneExplain : MonoBehaviour
{
	public UIButton btnOK;

	public NoticeDownloader imgNotice;

	private void Start()
	{
		UIEventListener.Get(this.btnOK.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickOk);
	}

	public void Open(string _url)
	{
		base.gameObject.SetActive(true);
		this.imgNotice.StartDownLoad(_url);
	}

	private void OnClickOk(GameObject go)
	{
		base.gameObject.SetActive(false);
	}
}
