/*
 * Implements the notification hooks of CommonNotificationManager with IOSLocalNotification calls,
 * reporting notification and sound support but no vibration.
 */
using UnityEngine;
using System;

public class IOSNotificationManager : CommonNotificationManager
{

    public IOSNotificationManager() { }


    protected override void NotifySetting()
    {
        IOSLocalNotification.NotificationSetting(m_ConfigData.NotifySoundOn);
    }

    public override void ClearNotifyData()
    {
        base.ClearNotifyData();

        for (int n = 0; n < m_CompleteTypeCount; n++)
        {
            GLEnum.CompleteType cType = (GLEnum.CompleteType)n;
            int nType = (int)cType;
            // Does for each scheduled type what RemoveLocalNotification does, except the per-id
            // cancels, because CancelAllNotification below removes every pending notification at
            // once.
            if (m_NotifyTime[nType] != DateTime.MinValue)
            {
                m_ConfigData.RemoveNotifyTime(cType);
                m_NotifyTime[nType] = DateTime.MinValue;
                m_NotifyNo[nType] += ADDNOTIFYDAYS.Length;
            }
        }

        IOSLocalNotification.CancelAllNotification();
    }

    public override void UpdateNotifySetting()
    {
        bool nextState = m_IsNotifyEnable = m_ConfigData.NotifyAlarmOn;

        // Clearing advances the message number of each scheduled type, so batches made after
        // re-enabling take fresh ids.
        ClearNotifyData();

        if (nextState)
        {
            NotifySetting();

            // Three types are re-reported to the server. The first is sent here and the others
            // from NotifyInfoCallBack as each reply succeeds.
            m_NotifyQueue.Enqueue(GLEnum.CompleteType.Building);
            m_NotifyQueue.Enqueue(GLEnum.CompleteType.Research);
            m_NotifyQueue.Enqueue(GLEnum.CompleteType.ArmUnitDrill);
            GL.Inst.HttpNetMgr.NotifyInfo(m_NotifyQueue.Dequeue(), NotifyInfoCallBack);
        }
    }

    public override bool IsNotifySupport
    {
        get { return true; }
    }

    public override bool IsSoundSupport
    {
        get { return true; }
    }

    public override bool IsVibrateSupport
    {
        get { return false; }
    }

    protected override void SendNotify(SendNotifyMessageData notifyData)
    {
        IOSLocalNotification.SendNotification(notifyData.Id, notifyData.Delay, notifyData.Title, notifyData.Message);
    }

    protected override void RemoveNotify(int id)
    {
        IOSLocalNotification.CancelNotification(id);
    }
}
