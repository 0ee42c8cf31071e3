/*
 * Shows a message popup that hides itself when the close button is clicked; a null or empty
 * message leaves it untouched.
 */
using UnityEngine;

public class UIAchivementReward : MonoBehaviour
{
    public UILabel lblMessage;
    public UIButton btnClose;

    public void Open(string message_p)
    {
        if (string.IsNullOrEmpty(message_p))
            return;

        gameObject.SetActive(true);
        // The parent is activated too, so the popup shows even if its container was hidden.
        transform.parent.gameObject.SetActive(true);
        lblMessage.text = message_p;

        // Removing the handler before adding it stops repeated Open calls from stacking handlers.
        UIEventListener.Get(btnClose.gameObject).onClick -= OnClickClose;
        UIEventListener.Get(btnClose.gameObject).onClick += OnClickClose;
    }

    private void OnClickClose(GameObject go)
    {
        gameObject.SetActive(false);
    }
}
