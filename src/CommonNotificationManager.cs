/*
 * Schedules local reminders for up to four completion types. For each type it keeps a SortedList
 * of pending completions keyed by end time, plus the message number and end time of the batch it
 * last scheduled, both mirrored into ConfigData. The setters edit that list, then
 * SendNotifyMessage schedules five reminders for the earliest future entry through the abstract
 * SendNotify, first cancelling the old batch through RemoveNotify. Init must run first because it
 * creates every array the other methods index by the cast CompleteType. NotifyTimer and
 * NotifyInfoCallBack report types whose scheduled time has passed to the server, one at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public abstract class CommonNotificationManager : MonoBehaviour, INotificationManager
{

    /// <summary>
    /// The id of a reminder is type times this gap plus the message number plus the reminder index,
    /// so type 2 with message number 7 uses ids 20007 to 20011.
    /// </summary>
    protected const int NOTIFYTYPEGAP = 10000;
    /// <summary>
    /// Day offsets from the end time for the five reminders of one batch. Its length is also the
    /// step by which a type's message number advances when its batch is cancelled.
    /// </summary>
    protected readonly int[] ADDNOTIFYDAYS = new int[5] { 0, 1, 3, 20, 60 };

    protected ConfigData m_ConfigData;

    protected bool m_IsNotifyEnable;
    protected int m_CompleteTypeCount;
    /// <summary>
    /// Keys are end times, so a type holds only one entry per end time and enumeration runs
    /// earliest first.
    /// </summary>
    protected SortedList<DateTime, NotificationData>[] m_NotifyDataList;
    protected int[] m_NotifyNo;
    /// <summary>
    /// End time of the batch currently scheduled for each type. DateTime.MinValue means nothing is
    /// scheduled.
    /// </summary>
    protected DateTime[] m_NotifyTime;

    /// <summary>
    /// Types waiting to be reported through HttpNetMgr.NotifyInfo, sent one per call.
    /// </summary>
    protected Queue<GLEnum.CompleteType> m_NotifyQueue;

    /// <summary>
    /// True while NotifyTimer runs, so InitNotifyData and NotifyInfoCallBack do not start a second
    /// copy.
    /// </summary>
    protected bool m_IsStartTimer;

    public abstract bool IsNotifySupport { get; }

    public abstract bool IsSoundSupport { get; }

    public abstract bool IsVibrateSupport { get; }


    protected CommonNotificationManager() { }


    /// <summary>
    /// 객체 초기화.
    /// </summary>
    public void Init()
    {
        m_IsStartTimer = false;
        m_CompleteTypeCount = 4;
        m_NotifyQueue = new Queue<GLEnum.CompleteType>();
        m_NotifyDataList = new SortedList<DateTime, NotificationData>[m_CompleteTypeCount];
        m_NotifyNo = new int[m_CompleteTypeCount];
        m_NotifyTime = new DateTime[m_CompleteTypeCount];
        for (int n = 0; n < m_CompleteTypeCount; n++)
        {
            m_NotifyDataList[n] = new SortedList<DateTime, NotificationData>();
        }

        // The alarm flag is read here and again in UpdateNotifySetting overrides.
        m_ConfigData = DM.Inst.ConfigData;
        m_IsNotifyEnable = m_ConfigData.NotifyAlarmOn;
        NotifySetting();
    }

    public virtual void InitNotifyData()
    {
        if (!m_IsStartTimer && m_IsNotifyEnable)
        {
            StartCoroutine(NotifyTimer());
        }
    }

    /// <summary>
    /// Empties the queue and all pending entries, then reloads each type's message number and
    /// scheduled end time from ConfigData. An empty stored time leaves MinValue, so that type
    /// counts as having nothing scheduled.
    /// </summary>
    public virtual void ClearNotifyData()
    {
        m_NotifyQueue.Clear();
        for (int n = 0; n < m_CompleteTypeCount; n++)
        {
            GLEnum.CompleteType cType = (GLEnum.CompleteType)n;
            m_NotifyDataList[n].Clear();
            m_NotifyTime[n] = DateTime.MinValue;
            m_NotifyNo[n] = m_ConfigData.GetNotifyNo(cType);

            string tTime = m_ConfigData.GetNotifyTime(cType);
            if (!string.IsNullOrEmpty(tTime))
            {
                m_NotifyTime[n] = GL.Inst.TimeMgr.ParseExact(tTime);
            }
        }
    }

    private IEnumerator NotifyTimer()
    {
        m_IsStartTimer = true;

        yield return new WaitForSeconds(3f);

        // m_IsNotifyEnable is read on every pass, so turning alarms off ends the loop at the next
        // check.
        while (m_IsNotifyEnable)
        {
            DateTime correntTime = GL.Inst.TimeMgr.ServerTime;
            for (int n = 0; n < m_CompleteTypeCount; n++)
            {
                if (m_NotifyTime[n] == DateTime.MinValue)
                {
                    continue;
                }

                // A type whose scheduled end time is already before server time is queued.
                if (m_NotifyTime[n] < correntTime)
                {
                    m_NotifyQueue.Enqueue((GLEnum.CompleteType)n);
                }
            }

            if (m_NotifyQueue.Count > 0)
            {
                // Only the first queued type is sent here and the others follow from
                // NotifyInfoCallBack. The loop stops so the same types are not queued again each
                // second.
                GL.Inst.HttpNetMgr.NotifyInfo(m_NotifyQueue.Dequeue(), NotifyInfoCallBack);
                break;
            }

            yield return new WaitForSeconds(1f);
        }

        m_IsStartTimer = false;
    }


    protected void NotifyInfoCallBack(CommonCBData cbData)
    {
        // A nonzero ResCode sends nothing more and does not restart the timer from here.
        if (cbData.ResCode == 0)
        {
            if (m_NotifyQueue.Count > 0)
            {
                GL.Inst.HttpNetMgr.NotifyInfo(m_NotifyQueue.Dequeue(), NotifyInfoCallBack);
            }
            else if (!m_IsStartTimer)
            {
                // Once the queue is empty and no timer runs, polling resumes so expired types are
                // checked again.
                StartCoroutine(NotifyTimer());
            }
        }
    }

    /// <summary>
    /// The end time is derived from startTime plus reqTime by TimeMgr.GetCompleteTime, then the
    /// type is rescheduled. Ignored while alarms are off.
    /// </summary>
    public void SetActionTime(GLEnum.CompleteType type, int notifyVariable, string territoryName, DateTime startTime, long reqTime)
    {
        if (!m_IsNotifyEnable)
        {
            return;
        }

        NotificationData data = new NotificationData(type, notifyVariable, territoryName, startTime, reqTime);

        SetActionCompleteTime(data);
        SendNotifyMessage(type);
    }

    public void SetActionTime(GLEnum.CompleteType type, int notifyVariable, string territoryName, string endTime)
    {
        if (!m_IsNotifyEnable)
        {
            return;
        }

        NotificationData data = new NotificationData(type, notifyVariable, territoryName, endTime);

        SetActionCompleteTime(data);
        SendNotifyMessage(type);
    }

    /// <summary>
    /// The old entry is found by recomputing its end time from compStartTime and compReqTime, and
    /// it is removed only if this matches its key exactly. The new entry is keyed by the parsed
    /// endTime.
    /// </summary>
    public void ResetActionTime(DateTime compStartTime, long compReqTime, GLEnum.CompleteType type, int notifyVariable, string territoryName, string endTime)
    {
        if (!m_IsNotifyEnable)
        {
            return;
        }

        NotificationData data = new NotificationData(type, notifyVariable, territoryName, endTime);

        RemoveActionCompleteTime(type, compStartTime, compReqTime);
        SetActionCompleteTime(data);
        SendNotifyMessage(type);
    }

    /// <summary>
    /// Unlike the setters, this runs even when alarms are off, then reschedules or cancels the
    /// type.
    /// </summary>
    public void RemoveActionTime(GLEnum.CompleteType type, DateTime startTime, long reqTime)
    {
        RemoveActionCompleteTime(type, startTime, reqTime);
        SendNotifyMessage(type);
    }

    public void EmptyNotifyData(GLEnum.CompleteType type)
    {
        RemoveLocalNotification(type);
    }


    /// <summary>
    /// 현재 시간보다 가장 이른 알람 정보를 반환..
    /// </summary>
    /// <param name="type">완료 타입.</param>
    /// <returns>NotificationData</returns>
    private NotificationData GetNotifyMessage(GLEnum.CompleteType type)
    {
        // Keys ascend, so the first key later than now is the earliest future completion. For
        // example, keys 10:00 and 12:00 at 11:00 give the 12:00 entry. Past entries are skipped
        // but left in the list, and null means none lies in the future.
        DateTime now = GL.Inst.TimeMgr.ServerTime;
        foreach (DateTime end in m_NotifyDataList[(int)type].Keys)
        {
            if (end > now)
            {
                return m_NotifyDataList[(int)type][end];
            }
        }

        return null;
    }

    /// <summary>
    /// 알림을 삭제.
    /// </summary>
    /// <param name="type">완료 타입.</param>
    /// <param name="startTime">시작 시간.</param>
    /// <param name="reqTime">시간.</param>
    private void RemoveActionCompleteTime(GLEnum.CompleteType type, DateTime startTime, long reqTime)
    {
        DateTime endTime = GL.Inst.TimeMgr.GetCompleteTime(startTime, reqTime);
        RemoveActionCompleteTime(type, endTime);
    }

    private void RemoveActionCompleteTime(GLEnum.CompleteType type, DateTime endTime)
    {
        int nType = (int)type;
        if (m_NotifyDataList[nType].ContainsKey(endTime))
        {
            m_NotifyDataList[nType].Remove(endTime);
        }
    }

    private void SetActionCompleteTime(NotificationData data)
    {
        int nType = (int)data.CompleteType;
        // A second entry with an equal end time is dropped, so the first one is kept.
        if (!m_NotifyDataList[nType].ContainsKey(data.EndTime))
        {
            m_NotifyDataList[nType].Add(data.EndTime, data);
        }
    }

    /// <summary>
    /// 현재 실행 돼 있는 알림에 들어가 있는 endtime과 시간이 동일한 지 확인.
    /// </summary>
    /// <param name="type">완료 타입.</param>
    /// <param name="endTime">완료 시간.</param>
    /// <returns>bool</returns>
    private bool IsAlreadySetMessage(GLEnum.CompleteType type, DateTime endTime)
    {
        // True when the chosen entry is already the scheduled batch, so identical reminders are
        // not cancelled and re-sent.
        if (endTime == m_NotifyTime[(int)type])
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Reschedules one type. With no future entry its batch is cancelled. An entry matching the
    /// scheduled end time changes nothing. A type MakeNotifyMessage has no text for is left as it
    /// is. Otherwise the old batch is replaced by one for the earliest future entry.
    /// </summary>
    private void SendNotifyMessage(GLEnum.CompleteType type)
    {
        NotificationData data = GetNotifyMessage(type);
        if (data == null)
        {
            RemoveLocalNotification(type);
            return;
        }

        if (IsAlreadySetMessage(data.CompleteType, data.EndTime))
        {
            return;
        }

        SendNotifyMessageData notifyData = MakeNotifyMessage(data);

        if (notifyData == null)
        {
            return;
        }

        SendLocalNotification(data.CompleteType, data.EndTime, notifyData);
    }

    private void SaveNotifyData(GLEnum.CompleteType type, int messageID, DateTime endTime)
    {
        int nType = (int)type;
        m_NotifyNo[nType] = messageID;
        m_NotifyTime[nType] = endTime;

        // The end time is stored as a string so ClearNotifyData can parse it back.
        m_ConfigData.SetNotifyData(type, messageID, GL.Inst.TimeMgr.DateTimeString(endTime));
    }


    /// <summary>
    /// 로컬 노티 발송.
    /// </summary>
    /// <param name="type">완료 타입.</param>
    /// <param name="endTime">완료 시간.</param>
    /// <param name="sendNotifyData">노티 정보 클래스.</param>
    private void SendLocalNotification(GLEnum.CompleteType type, DateTime endTime, SendNotifyMessageData sendNotifyData)
    {
        int nType = (int)type;
        // Cancelling advances m_NotifyNo when a batch was scheduled, so the new batch takes fresh
        // ids. For example, type 1 with number 5 cancels 10005 to 10009, then schedules 10010 to
        // 10014.
        RemoveLocalNotification(type);
        int messageID = m_NotifyNo[nType];

        for (int i = 0; i < ADDNOTIFYDAYS.Length; i++)
        {
            int id = (NOTIFYTYPEGAP * nType) + messageID + i;

            DateTime addTime = endTime.AddDays(ADDNOTIFYDAYS[i]);
            // Delay is the remaining time to each reminder in seconds, with the fraction dropped
            // by the cast.
            long addDelay = (long)GL.Inst.TimeMgr.GetRemainTime(addTime).TotalSeconds;

            // The same message object is reused, so each SendNotify call must read Id and Delay
            // before the next iteration overwrites them.
            sendNotifyData.Id = id;
            sendNotifyData.Delay = addDelay;
            SendNotify(sendNotifyData);
        }

        SaveNotifyData(type, messageID, endTime);
    }

    protected void RemoveLocalNotification(GLEnum.CompleteType type)
    {
        int nType = (int)type;
        int messageID = m_NotifyNo[nType];
        // Nothing happens when no batch is scheduled, so the number advances only once per
        // cancelled batch.
        if (m_NotifyTime[nType] != DateTime.MinValue)
        {
            m_ConfigData.RemoveNotifyTime(type);
            m_NotifyTime[nType] = DateTime.MinValue;

            for (int i = 0; i < ADDNOTIFYDAYS.Length; i++)
            {
                int id = (NOTIFYTYPEGAP * nType) + messageID + i;

                RemoveNotify(id);
            }
            m_NotifyNo[nType] += ADDNOTIFYDAYS.Length;
        }
    }

    protected SendNotifyMessageData MakeNotifyMessage(NotificationData data)
    {
        if (data == null)
        {
            return null;
        }

        SendNotifyMessageData message = new SendNotifyMessageData();

        // Only these three types produce a message. Any other type returns null, and
        // SendNotifyMessage schedules nothing for it.
        switch (data.CompleteType)
        {
            case GLEnum.CompleteType.Building:
                message.Title = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NotifyBuildingTitle);
                // NotifyVariable is read as a building type here, a tech id for research and an
                // army unit id for drills.
                message.Message = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NotifyBuildingMessage), data.TerritoryName, DM.Inst.GetBuildingData((GLEnum.BuildingType)data.NotifyVariable).Name);
                break;
            case GLEnum.CompleteType.Research:
                message.Title = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NotifyResearchTitle);
                message.Message = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NotifyResearchNotifyMessage), DM.Inst.GetTechData(data.NotifyVariable).Name);
                break;
            case GLEnum.CompleteType.ArmUnitDrill:
                message.Title = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NotifyArmUnitDrillTitle);
                message.Message = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NotifyArmUnitDrillNotifyMessage), data.TerritoryName, DM.Inst.GetArmUnitData(data.NotifyVariable).Name);
                break;
            default:
                return null;
        }

        return message;
    }

    public abstract void UpdateNotifySetting();
    protected abstract void NotifySetting();
    /// <summary>
    /// SendNotify receives the id and the delay in seconds, and RemoveNotify cancels by that same
    /// id.
    /// </summary>
    protected abstract void SendNotify(SendNotifyMessageData notifyData);
    protected abstract void RemoveNotify(int id);

    /// <summary>
    /// One pending completion: its type, a type-specific id, a territory name and the end time used
    /// as its list key.
    /// </summary>
    protected class NotificationData
    {
        private GLEnum.CompleteType m_CompleteType;
        private int m_NotifyVariable;
        private string m_TerritoryNameValue;
        private DateTime m_EndTime;

        public NotificationData(GLEnum.CompleteType completeType, int notifyVariable, string territoryName, DateTime startTime, long reqTime)
        {
            m_CompleteType = completeType;
            m_NotifyVariable = notifyVariable;
            m_TerritoryNameValue = territoryName;
            m_EndTime = GL.Inst.TimeMgr.GetCompleteTime(startTime, reqTime);
        }

        public NotificationData(GLEnum.CompleteType completeType, int notifyVariable, string territoryName, string endTime)
        {
            m_CompleteType = completeType;
            m_NotifyVariable = notifyVariable;
            m_TerritoryNameValue = territoryName;
            m_EndTime = GL.Inst.TimeMgr.ParseExact(endTime);
        }

        public NotificationData(GLEnum.CompleteType completeType, int notifyVariable, string territoryName, DateTime endTime)
        {
            m_CompleteType = completeType;
            m_NotifyVariable = notifyVariable;
            m_TerritoryNameValue = territoryName;
            m_EndTime = endTime;
        }


        public GLEnum.CompleteType CompleteType
        {
            get { return m_CompleteType; }
            set { m_CompleteType = value; }
        }

        public int NotifyVariable
        {
            get { return m_NotifyVariable; }
            set { m_NotifyVariable = value; }
        }

        public string TerritoryNameValue
        {
            get { return m_TerritoryNameValue; }
            set { m_TerritoryNameValue = value; }
        }

        public string TerritoryName
        {
            // Formatted through FormatCode on each read, while TerritoryNameValue returns the raw
            // stored text.
            get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_TerritoryNameValue); }
        }

        public DateTime EndTime
        {
            get { return m_EndTime; }
            set { m_EndTime = value; }
        }
    }

    protected class SendNotifyMessageData
    {
        private int m_Id;
        private long m_Delay;
        private string m_Title;
        private string m_Message;

        public SendNotifyMessageData()
        {
        }


        public int Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        public long Delay
        {
            get { return m_Delay; }
            set { m_Delay = value; }
        }

        public string Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }

        public string Message
        {
            get { return m_Message; }
            set { m_Message = value; }
        }
    }
}
