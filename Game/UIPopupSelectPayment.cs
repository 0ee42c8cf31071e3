/*
 * Handles a small payment-method chooser shown inside the system popup. Each of the two purchase
 * buttons starts a different gold-buying request on NetworkManager, and then closes the
 * UISystemPopup instance. Cancel closes it without sending anything.
 */
using UnityEngine;

public class UIPopupSelectPayment : MonoBehaviour
{
	public UIButton btnGoogle;

	public UIButton btnEtc;

	public UIButton btnCancel;

	/// <summary>
	/// Each handler is removed before it is added, so a button never holds the same delegate twice,
	/// even if one was already attached.
	/// </summary>
	private void Start()
	{
		UIEventListener.Get(this.btnCancel.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickCancel);
		UIEventListener.Get(this.btnCancel.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickCancel);
		UIEventListener.Get(this.btnGoogle.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickGoogle);
		UIEventListener.Get(this.btnGoogle.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickGoogle);
		UIEventListener.Get(this.btnEtc.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickEtc);
		UIEventListener.Get(this.btnEtc.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickEtc);
	}

	private void OnClickGoogle(GameObject go)
	{
		NetworkManager.GetInstance().SendBuyGoldNowOrGift();
		// Closes the shared system popup singleton rather than deactivating this GameObject, so
		// the chooser goes away along with whatever popup hosts it.
		UISystemPopup.GetInstance().Close();
	}

	private void OnClickEtc(GameObject go)
	{
		NetworkManager.GetInstance().SendBuyGoldNowUseOutBilling();
		UISystemPopup.GetInstance().Close();
	}

	private void OnClickCancel(GameObject go)
	{
		UISystemPopup.GetInstance().Close();
	}
}
