/*
 * Keeps the most recently awakened instance as a static singleton, starting hidden. Show stores a
 * callback and shows the panel, OK runs that callback and hides it, and the detail button opens a
 * store page link.
 */
#region

using UnityEngine;

#endregion

public class UIPopupPermission : MonoBehaviour
{
    public static UIPopupPermission _instance;
    public GameObject obj;
    public UIButton btnOk;
    public UIButton btnDetail;
    public UILabel lblTitle;
    public UILabel lblDesc;

    public System.Action fncOK;

    public static UIPopupPermission GetInstance()
    {
        // Returns null until some instance has run Awake.
        return _instance;
    }

    public void Awake()
    {
        _instance = this;

        UIEventListener.Get(btnOk.gameObject).onClick -= OnBtnOk;
        UIEventListener.Get(btnOk.gameObject).onClick += OnBtnOk;

        UIEventListener.Get(btnDetail.gameObject).onClick -= OnBtnDetail;
        UIEventListener.Get(btnDetail.gameObject).onClick += OnBtnDetail;

        obj.SetActive(false);
    }

    /// <summary>
    /// The callback is replaced on each Show, so only the latest one runs on OK.
    /// </summary>
    public void Show(System.Action valueOK)
    {
        fncOK = valueOK;
        obj.SetActive(true);
    }

    public void Hide()
    {
        obj.SetActive(false);
    }

    public void OnBtnOk(GameObject obj)
    {
        // Show must have been called first, since fncOK is invoked without a check.
        fncOK();
        Hide();
    }

    public void OnBtnDetail(GameObject obj)
    {
        Application.OpenURL("market://details?id=com.evvarex.windrunner");
    }
}
