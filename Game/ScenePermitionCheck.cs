/*
 * Runs the Android permission check before the game continues through the callback given to Init.
 * Init creates the AndroidPermission helper once, wires its callbacks to this object and calls
 * CheckPermissions. CheckPermissions asks for denied permissions through a popup on first run, or
 * again while any remains denied. Any explain, failure or denied result opens a popup that
 * restarts the application, while an already granted check or a result with nothing denied calls
 * the continuation.
 */
using System;
using UnityEngine;

public class ScenePermitionCheck
{
    /// <summary>
    /// PlayerPrefs key for the asked-before flag. CheckPermission appends the index, giving
    /// "PERMI0", "PERMI1" and so on.
    /// </summary>
    public static string PERMISSION = "PERMI";

    private const int SINGLE_PERMISSION = 0;
    private const int MULTIPLE_PERMISSION = 1;

    private AndroidPermission permissionCheck = null;

    public string permission;
    public string[] permissions;
    public string[] desc_permissions;
    public string[] deninedPermissions;
    public string[] needPermissions;

    /// <summary>
    /// Index into permissions for the one-at-a-time path through CheckPermission, CheckNext and
    /// GoNext.
    /// </summary>
    private int check_idx = 0;

    private Action fncNext;

    public void Init(Action value)
    {
        fncNext = value;

        // The helper and its callbacks are set up only on the first Init; later calls replace only
        // fncNext and the lists.
        if (permissionCheck == null)
        {
            permissionCheck = new AndroidPermission();
            permissionCheck.Init();

            permissionCheck.OnCheckExplainAction = OnCheckExplain;
            permissionCheck.OnCheckNonExplainAction = OnCheckNonExplain;
            permissionCheck.OnCheckAlreadyAction = OnCheckAlready;
            permissionCheck.OnCheckFailedAction = OnCheckFailed;

            permissionCheck.OnResultAction = OnRequestResult;
        }

        // 권한과 설명문 리스트(설명문 누락 대비)
        permissions = new string[]
        {
            "android.permission.WRITE_EXTERNAL_STORAGE",
            "android.permission.READ_PHONE_STATE",
            "android.permission.GET_ACCOUNTS",
        };

        desc_permissions = new string[]
        {
            TextDatas.ACCESSORY_COLLECTTOTALNUM,
        };

        CheckPermissions();
    }

    public void CheckPermission()
    {
        if (PlayerPrefs.HasKey(PERMISSION + check_idx) && PlayerPrefs.GetInt(PERMISSION + check_idx) == 1)
        {
            // The single check passes the index as its request code. If the flag is missing, the
            // explain popup opens instead.
            permission = permissions[check_idx];

            if (permissionCheck != null && !String.IsNullOrEmpty(permission))
            {
                permissionCheck.CheckPermission(permission, check_idx);
            }
        }
        else
            OnCheckExplain(null);
    }

    public void CheckPermissions()
    {
        if (permissionCheck != null && permissions != null)
            deninedPermissions = permissionCheck.DeninedPermissions(permissions);

        // After the first request the flag is 1. Then nothing denied, or no denied list, continues
        // at once; otherwise the popup is shown again.
        if (PlayerPrefs.HasKey(PERMISSION) && PlayerPrefs.GetInt(PERMISSION) == 1)
        {
            if (permissionCheck != null && permissions != null)
            {
                if (deninedPermissions != null)
                {
                    if (deninedPermissions.Length <= 0)
                        fncNext();
                    else
                        UIPopupPermission.GetInstance().Show(RequestPermissions);
                }
                else
                    fncNext();
            }
        }
        else
            UIPopupPermission.GetInstance().Show(RequestPermissions);
    }

    public void RequestPermissions()
    {
        // Set before requesting, so later runs take the flag branch in CheckPermissions.
        PlayerPrefs.SetInt(PERMISSION, 1);

        if (deninedPermissions == null || deninedPermissions.Length <= 0)
        {
            fncNext();
            return;
        }

        // All denied permissions are requested together, and the answer arrives in
        // OnRequestResult.
        permissionCheck.RequestPermissions(deninedPermissions, MULTIPLE_PERMISSION);
        return;
    }

    public void OnCheckExplain(CheckEventArgs args)
    {
        UISystemPopup.OpenPopup(string.Empty, TextDatas.GOTITLE, "ok", NetworkManager.GetInstance().OnRestartApplication);
    }

    public void OnCheckNonExplain(CheckEventArgs args)
    {
        OnCheckExplain(args);
    }

    public void OnCheckAlready(CheckEventArgs args)
    {
        fncNext();
    }

    public void OnCheckFailed(ErrorEventArgs errArgs)
    {
        UISystemPopup.OpenPopup(string.Empty, TextDatas.GOTITLE, "ok", NetworkManager.GetInstance().OnRestartApplication);
    }

    public void CheckNext()
    {
        switch (check_idx)
        {
            // Indexes 0 and 1 advance to the next permission, so checking stops after index 2 and
            // any later call continues.
            case 0:
            case 1:
                check_idx++;
                CheckPermission();
                break;
            default:
                fncNext();
                break;
        }
    }

    public void GoNext()
    {
        switch (check_idx)
        {
            case 0:
            case 1:
            case 2:
                permission = permissions[check_idx];
                permissionCheck.RequestPermission(permission, check_idx);
                break;
            default:
                break;
        }
    }

    public void OnRequestResult(ResultEventArgs args)
    {
        // A single denied permission is enough to force the restart popup.
        if (args.denined.Length > 0)
        {
            UISystemPopup.OpenPopup(string.Empty, TextDatas.GOTITLE, "ok", NetworkManager.GetInstance().OnRestartApplication);
        }
        else
        {
            fncNext();
        }
    }
}
