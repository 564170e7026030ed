/*
 * Checks app permissions through AppPermission.AndroidPermission and calls a completion action
 * when the check ends. Init creates and wires the checker once. When
 * GL.Inst.IsAndroidReqPermission is true, CheckPermissions looks for denied required permissions
 * and, if any are found, shows AccessConfirmPopup and requests the whole list when it closes.
 * Otherwise it shows the popup only while a ConfigData flag is unset. OnRequestResult quits the
 * application if a required permission was denied, and otherwise runs the stored action on the
 * next frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PermissionManager : MonoBehaviour
{
    /// <summary>
    /// Each entry pairs a permission with a required flag. Required entries decide whether the
    /// popup appears and whether a denial quits, while every entry is requested.
    /// </summary>
    private readonly PermissionData[] m_Permissions = new PermissionData[]
    {
        
        new PermissionData(AppPermission.Permission.ReadPhoneState, true),          // READ_PHONE_STATE
        
    };

    private AppPermission.AndroidPermission m_PermissionCheck;

    /// <summary>
    /// Passed as the request code: 0 for a single check, 1 for the request of the full list.
    /// </summary>
    private const int SINGLE_PERMISSION = 0;
    private const int MULTIPLE_PERMISSION = 1;

    /// <summary>
    /// Set by CheckPermissions, cleared by Init and invoked by Complete after a request result.
    /// </summary>
    private Action m_CheckComplete;

    private struct PermissionData
    {
        private AppPermission.Permission m_Permission;
        private bool m_Required;

        public PermissionData(AppPermission.Permission permission, bool required)
        {
            m_Permission = permission;
            m_Required = required;
        }

        public AppPermission.Permission Permission
        {
            get { return m_Permission; }
        }

        public bool IsRequired
        {
            get { return m_Required; }
        }
    }

    public void Init()
    {
        m_CheckComplete = null;
        // The checker and its callbacks are set up only the first time, so a repeated Init keeps
        // the same instance.
        if (m_PermissionCheck == null)
        {
            m_PermissionCheck = new AppPermission.AndroidPermission();
            m_PermissionCheck.Init();
            m_PermissionCheck.OnCheckExplainAction = OnCheckExplain;
            m_PermissionCheck.OnCheckNonExplainAction = OnCheckNonExplain;
            m_PermissionCheck.OnCheckAlreadyAction = OnCheckAlready;
            m_PermissionCheck.OnCheckFailedAction = OnCheckFailed;
            m_PermissionCheck.OnResultAction = OnRequestResult;
        }
    }

    public void CheckPermission(Action<bool> isGranted, AppPermission.Permission permission)
    {
        if (m_PermissionCheck != null)
        {
            m_PermissionCheck.CheckPermission(permission, SINGLE_PERMISSION);
        }
    }

    public void CheckPermissions(Action checkComplete)
    {
        m_CheckComplete = checkComplete;

        // If Init has not run, m_PermissionCheck is null in this branch and checkComplete is never
        // called.
        if (GL.Inst.IsAndroidReqPermission)
        {
            if (m_PermissionCheck != null)
            {
                // Only required permissions are checked. With ReadPhoneState denied, the popup
                // appears and RequestAllPermission runs once it is destroyed.
                AppPermission.Permission[] deniePermissions = m_PermissionCheck.DeninedPermissions(GetRequiredPermission(m_Permissions));
                if (deniePermissions != null && deniePermissions.Length > 0)
                {
                    PermissionInfoPopup(RequestAllPermission);
                }
                else
                    checkComplete();
            }
        }
        else
        {
            if (!DM.Inst.ConfigData.AppAccessPermision)
            {
                // The flag is set before the popup shows, so while it stays stored later calls
                // skip straight to checkComplete.
                DM.Inst.ConfigData.AppAccessPermision = true;
                PermissionInfoPopup(checkComplete);
            }
            else
                checkComplete();
        }
    }

    private void PermissionInfoPopup(Action nextProcess)
    {
        var accessConfirmPopup = GL.Inst.PopupMgr.ShowPopup<AccessConfirmPopup>();
        // Nothing continues until the popup is destroyed and its DestroyCallBack runs.
        accessConfirmPopup.DestroyCallBack = nextProcess;
    }

    private void RequestAllPermission()
    {
        if (m_PermissionCheck != null)
        {
            m_PermissionCheck.RequestPermissions(GetAllPermission(m_Permissions), MULTIPLE_PERMISSION);
        }
    }

    private void OnCheckExplain(AppPermission.CheckEventArgs args)
    {
        GL.Inst.DebugLog("OnCheckExplain : " + args);
    }

    private void OnCheckNonExplain(AppPermission.CheckEventArgs args)
    {
        GL.Inst.DebugLog("OnCheckNonExplain : " + args);
    }

    private void OnCheckAlready(AppPermission.CheckEventArgs args)
    {
        GL.Inst.DebugLog("OnCheckAlready : " + args);
    }

    private void OnCheckFailed(AppPermission.ErrorEventArgs errArgs)
    {
        GL.Inst.DebugLog("OnCheckFailed : " + errArgs);
    }

    private void OnRequestResult(AppPermission.ResultEventArgs args)
    {
        // Each denied permission is converted and compared with the required entries. The first
        // match quits, and if there is no match completion runs even when optional permissions
        // were denied.
        if (args.Denined.Length > 0)
        {
            for (int i = 0; i < args.Denined.Length; ++i)
            {
                for (int j = 0; j < m_Permissions.Length; ++j)
                {
                    if (m_Permissions[j].IsRequired &&
                        AppPermission.AndroidPermission.Convert(args.Denined[i]) == m_Permissions[j].Permission)
                    {
                        // 필수 권한인 READ_PHONE_STATE 가 없으면 종료 된다.
                        Application.Quit();
                        return;
                    }
                }
            }
        }

        StartCoroutine(Complete());
    }

    private IEnumerator Complete()
    {
        // Waits one frame so the completion action runs outside OnRequestResult.
        yield return null;
        if (m_CheckComplete != null)
        {
            m_CheckComplete();
        }
    }

    private AppPermission.Permission[] GetAllPermission(PermissionData[] permissionDatas)
    {
        // Returns every permission in table order, required or not.
        return Array.ConvertAll(permissionDatas, element => element.Permission);
    }

    private AppPermission.Permission[] GetRequiredPermission(PermissionData[] permissionDatas)
    {
        List<AppPermission.Permission> requiredPermissions = new List<AppPermission.Permission>();
        foreach (var permissionData in permissionDatas)
        {
            if (permissionData.IsRequired)
            {
                requiredPermissions.Add(permissionData.Permission);
            }
        }

        return requiredPermissions.ToArray();
    }
}
