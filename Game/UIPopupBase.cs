/*
 * Base class for popups that have optional cancel and submit close buttons. Either button runs
 * CloseEvent, then its own hook, then Close; subclasses override the three empty virtual hooks.
 * Open shows the shared cover unless isSoloPopup is set, closes any preview panel and clears
 * isCloseLock, which otherwise blocks Close.
 */
using UnityEngine;

public class UIPopupBase : MonoBehaviour
{
    public UIButton btnCloseCancel;
    public UIButton btnCloseSubmit;
    public bool isCloseLock;
    public bool isSoloPopup;

    public delegate void ExcuteAfterClose();
    /// <summary>
    /// One-shot callback: Close invokes it and then clears it.
    /// </summary>
    public ExcuteAfterClose OnCloseEvent = null;

    protected virtual void Awake()
    {
        // Both buttons are optional; a missing one is skipped.
        if (btnCloseCancel != null)
        {
            UIEventListener.Get(btnCloseCancel.gameObject).onClick -= OnCloseCancel;
            UIEventListener.Get(btnCloseCancel.gameObject).onClick += OnCloseCancel;
        }
        if (btnCloseSubmit != null)
        {
            UIEventListener.Get(btnCloseSubmit.gameObject).onClick -= OnCloseSubmit;
            UIEventListener.Get(btnCloseSubmit.gameObject).onClick += OnCloseSubmit;
        }
    }

    public void OnCloseCancel(GameObject go)
    {
        CloseEvent();
        CloseEvent_Cancel();
        Close();
    }

    public void OnCloseSubmit(GameObject go)
    {
        CloseEvent();
        CloseEvent_Submit();
        Close();
    }



    public virtual void Open()
    {
        if (!isSoloPopup) UIManager.GetInstance().popupCover.SetActive(true);
        if(UIManager.GetInstance().previewPanel != null)
        {
            UIManager.GetInstance().previewPanel.OnClickClose(null);
        }
        isCloseLock = false;
    }

    public void Close()
    {
        if (isCloseLock == false)
        {
            // A shared popup closes every popup through UIManager, while a solo popup hides only
            // itself.
            if (!isSoloPopup)
                UIManager.GetInstance().CloseAllPopups();
            else
                this.gameObject.SetActive(false);

            if (OnCloseEvent != null)
            {
                OnCloseEvent();
                OnCloseEvent = null;
            }
        }
    }

    public virtual void CloseEvent() { }
    public virtual void CloseEvent_Submit() { }
    public virtual void CloseEvent_Cancel() { }
}
