/*
 * Fills the INotificationManager role without scheduling anything. Init only writes a debug log,
 * every other method returns at once, and all three support flags report false.
 */
using System;
using UnityEngine;

public class DummyNotificationManager : MonoBehaviour, INotificationManager
{

    public DummyNotificationManager() { }


    public void Init()
    {
        GL.Inst.DebugLog("DummyNotificationManager :: Init");
    }

    public void InitNotifyData()
    {
    }

    public void ClearNotifyData()
    {
    }

    public void UpdateNotifySetting()
    {
    }

    /// <summary>
    /// Each support flag is a constant false, whatever the configuration says.
    /// </summary>
    public bool IsNotifySupport
    {
        get { return false; }
    }

    public bool IsSoundSupport
    {
        get { return false; }
    }

    public bool IsVibrateSupport
    {
        get { return false; }
    }

    public void SetActionTime(GLEnum.CompleteType type, int notifyVariable, string territoryName, DateTime startTime, long reqTime)
    {
    }

    public void SetActionTime(GLEnum.CompleteType type, int notifyVariable, string territoryName, string endTime)
    {
    }

    public void ResetActionTime(DateTime compStartTime, long compReqTime, GLEnum.CompleteType type, int notifyVariable, string territoryName, string endTime)
    {
    }

    public void RemoveActionTime(GLEnum.CompleteType type, DateTime startTime, long reqTime)
    {
    }

    public void EmptyNotifyData(GLEnum.CompleteType type)
    {
    }
}
