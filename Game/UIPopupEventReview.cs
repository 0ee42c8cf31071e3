/*
 * Shows a confirm popup: OK asks the network manager to start a review and then closes the system
 * popup, while Cancel just closes it.
 */
using UnityEngine;

public class UIPopupEventReview : MonoBehaviour {

    public UIButton btnOk;
    public UIButton btnCancel;

    // Use this for initialization
    void Start () {
        // Removing each handler before adding it leaves this component with one subscription per
        // button, so a click never runs the same handler twice.
        UIEventListener.Get(btnOk.gameObject).onClick -= OnClickOk;
        UIEventListener.Get(btnOk.gameObject).onClick += OnClickOk;
        UIEventListener.Get(btnCancel.gameObject).onClick -= OnClickCancel;
        UIEventListener.Get(btnCancel.gameObject).onClick += OnClickCancel;
	}

    private void OnClickOk(GameObject go)
    {
        NetworkManager.GetInstance().GoReview();
        UISystemPopup.GetInstance().Close();
    }

    private void OnClickCancel(GameObject go)
    {
        UISystemPopup.GetInstance().Close();
    }
}
