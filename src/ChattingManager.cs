/*
 * Caches chat messages per channel string, polls the server on a timer and notifies UI listeners
 * when the cache, counts or block list change. Init must run first, because it creates the
 * dictionaries and reads ConfigData; SettingComplete then starts CheckChatting, which calls
 * RequestMessageList whenever the timer passes UpdateInterval. Responses handed to either
 * ExtractMessageData overload go through ParseMessageData into the cache, then set the adaptive
 * poll interval and fire the list and count callbacks. Sending goes through RequestSendMessage for
 * the selected message type. Block entries are saved through ConfigData and hide matching
 * nicknames in GetMessageDataList.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;
using System;

//.. GL 상에서 Chat이 동작 할 수 있도록 하는 하위 시스템 분리...
[AddComponentMenu("Project/Global/Managers/ChattingManager")]
public class ChattingManager : MonoBehaviour
{
    /// <summary>
    /// Keyed by the string from ChattingData.MakeChannel(type, number). Each SortedList orders
    /// messages by ascending message ID, so Last() is always the newest cached message.
    /// </summary>
    private Dictionary<string, SortedList<long, ChattingData.Message>> m_ChatMsgDict;
    private System.Action m_ChatMessageListUpdatedCallBack;
    private System.Action m_ChatMessageCountUpdatedCallBack;
    private System.Action m_ChatBlackListUpdatedCallBack;    
    private System.Action<HashSet<GLEnum.ChattingMessageType>> m_ChatNoticeMessageCallBack;
    /// <summary>
    /// Multicast callbacks per message class. ParseMessageData fires each class at most once per
    /// call that holds new messages of that class.
    /// </summary>
    private Dictionary<GLEnum.ChattingMessageClass, System.Action> m_ChattingMessageClassCallBack;

    private bool m_IsLoggedInToChatServer = false;
    private bool m_IsChatPopupOpened = false;
    private bool m_IsChatServerAvailable = false;

    /// <summary>
    /// PrevUpdateInterval applies while the chat popup is closed and ChatUpdateInterval while it is
    /// open; UpdateInterval combines one of them with the adaptive m_UpdateInterval.
    /// </summary>
    private float m_PrevUpdateInterval = 0;
    private float m_ChatUpdateInterval = 0;
    private float m_ChatSendMessageInterval = 0;
    private float m_UpdateInterval = 0;
    /// <summary>
    /// Seconds counted by CheckChatting in whole steps of 1.
    /// </summary>
    private float m_UpdateTimer = 0;
    private int m_MaxListItemCount = 0;
    private int m_MaxMessageCharCount = 0;

    /// <summary>
    /// Stops CheckChatting from starting a new poll while one is in flight. CheckChatting sets it;
    /// ChatMessageListCallBack or a zero user ID in RequestMessageList clears it.
    /// </summary>
    private bool m_IsMessageListUpdating = false;
    /// <summary>
    /// The selected chat tab. None means no channel is selected, so no fetch or send happens.
    /// </summary>
    private GLEnum.ChattingMessageType m_LastMessageType;

    private ConfigData m_ConfigData = null;    
    private System.Action<CommonCBData> m_ChatSendMessageCallBack = null;
    private Dictionary<string, ChattingBlockData> m_ChattingBlockDict;

    [System.Serializable]
    public class ChattingBlockData
    {
        private string m_BlockUserNickName;
        private string m_BlockDate;

        public ChattingBlockData(string nickName)
        {
            m_BlockUserNickName = nickName;
            // Block date is stamped from server time when the entry is created.
            m_BlockDate = GL.Inst.TimeMgr.DateString(GL.Inst.TimeMgr.ServerTime);
        }

        public string BlockUserNickName { get { return m_BlockUserNickName; } set { m_BlockUserNickName = value; } }
        public string BlockDate { get { return m_BlockDate; } set { m_BlockDate = value; } }
    }
    //--ChatData Field--

    float UPDATE_MIN_INTERVAL = 5.0f;
    /// <summary>
    /// With UPDATE_MIN_INTERVAL (5) above, this forms the backoff used by ExtractMessageData. Any
    /// new message resets the interval to 5, and each empty poll adds 2.
    /// </summary>
    float UPDATE_GAP_INTERVAL = 2.0f;

    /// <summary>
    /// Country code string. It starts as the device code and is turned into a numeric ISO code to
    /// form the Country channel number.
    /// </summary>
    string m_UserCountryInfo;

    public System.Action ChatMessageListUpdatedCallBack { get { return m_ChatMessageListUpdatedCallBack; } set { m_ChatMessageListUpdatedCallBack = value; } }
    public System.Action ChatMessageCountUpdatedCallBack { get { return m_ChatMessageCountUpdatedCallBack; } set { m_ChatMessageCountUpdatedCallBack = value; } }
    public System.Action ChatBlackListUpdatedCallBack { get { return m_ChatBlackListUpdatedCallBack; } set { m_ChatBlackListUpdatedCallBack = value; } }
    public System.Action<HashSet<GLEnum.ChattingMessageType>> ChatNoticeMessageCallBack { get { return m_ChatNoticeMessageCallBack; } set { m_ChatNoticeMessageCallBack = value; } }    

    // DM 에서 준비 완료 시점에 호출 함. ConfigData 등이 준비 완료가 되었을 때.
    public void SettingComplete()
    {
        // The coroutine ends as soon as IsChattingAvailable turns false, so polling only resumes
        // when this is called again.
        StartCoroutine(CheckChatting());
    }

    /// <summary>
    /// Setting either value wipes every cached channel and resets the selection to None. Because
    /// the type is None, the SetCurrentMessageType call does not fetch.
    /// </summary>
    public bool IsLoggedInToChatServer { get { return m_IsLoggedInToChatServer; } set { m_IsLoggedInToChatServer = value; ClearMessageDataDict(); SetCurrentMessageType(GLEnum.ChattingMessageType.None); } }
    public bool IsChatServerAvailable { get { return m_IsChatServerAvailable; } set { m_IsChatServerAvailable = value; } }
    /// <summary>
    /// Reads m_ConfigData, so it throws if used before Init.
    /// </summary>
    public bool IsChattingAvailable { get { return (IsChatServerAvailable && IsLoggedInToChatServer && (m_ConfigData.ChatCommonOn || m_ConfigData.ChatKingdomOn || m_ConfigData.ChatGuildOn)); } }

    public float PrevUpdateInterval { get { return m_PrevUpdateInterval; } set { m_PrevUpdateInterval = value; } }
    public float ChatUpdateInterval { get { return m_ChatUpdateInterval; } set { m_ChatUpdateInterval = value; } }
    public float ChatSendMessageInterval { get { return m_ChatSendMessageInterval; } set { m_ChatSendMessageInterval = value; } }

    public int MaxListItemCount { get { return m_MaxListItemCount; } set { m_MaxListItemCount = value; } }
    public int MaxMessageCharCount { get { return m_MaxMessageCharCount; } set { m_MaxMessageCharCount = value; } }

    public bool IsChatPopupOpened { get { return m_IsChatPopupOpened; } set { m_IsChatPopupOpened = value; } }
    /// <summary>
    /// Example: adaptive interval 9 with the popup open and ChatUpdateInterval 3 gives 3; with the
    /// popup closed and PrevUpdateInterval 10 it gives 9. Init sets 9999, so the configured value
    /// decides until the first extract.
    /// </summary>
    public float UpdateInterval { get { return Mathf.Min(m_UpdateInterval, (m_IsChatPopupOpened ? m_ChatUpdateInterval : m_PrevUpdateInterval)); } }

    public void UpdateMessageList()
    {
        if(GetCurrentMessageType() != GLEnum.ChattingMessageType.None)
        {
            RequestMessageList();
        }
    }

    /// <summary>
    /// Delegates are combined, so registering the same action twice makes it run twice.
    /// </summary>
    public void RegAction(GLEnum.ChattingMessageClass msgClass, System.Action action)
    {
        if (m_ChattingMessageClassCallBack.ContainsKey(msgClass))
            m_ChattingMessageClassCallBack[msgClass] += action;
        else
            m_ChattingMessageClassCallBack.Add(msgClass, action);
    }

    /// <summary>
    /// Removing the last action leaves the key mapped to null, which ExcuteAction checks for.
    /// </summary>
    public void UnregAction(GLEnum.ChattingMessageClass msgClass, System.Action action)
    {
        if (m_ChattingMessageClassCallBack.ContainsKey(msgClass))
            m_ChattingMessageClassCallBack[msgClass] -= action;        
    }

    void ExcuteAction(GLEnum.ChattingMessageClass msgClass)
    {
        if (m_ChattingMessageClassCallBack.ContainsKey(msgClass) && m_ChattingMessageClassCallBack[msgClass] != null)
        {
            m_ChattingMessageClassCallBack[msgClass]();
        }
    }


    private long GetCurrKingdomIDForChatData()
    {
        // -1 means no current territory. RequestMessageList then skips the Kingdom channel.
        return DM.Inst.UserInfoData.CurrTerritoryData != null ? DM.Inst.UserInfoData.CurrTerritoryData.KingdomID : -1; // 유저 켠곳인지 구별 하기 위함.
    }

    private long GetCurrGuildIDForChatData()
    {
        // -1 means no guild. RequestMessageList then skips the Guild channel.
        return DM.Inst.GuildData.HasJoinedGuild ? DM.Inst.GuildData.MyGuild.GuildID : -1;
    }

    public GLEnum.ChattingMessageType GetCurrentMessageType()
    {
        return m_LastMessageType;
    }

    public ChattingMessageData GetLastMessageData()
    {
        // A None selection is changed to Common and kept. Unlike SetCurrentMessageType, this does
        // not start a fetch.
        if (m_LastMessageType == GLEnum.ChattingMessageType.None)
            m_LastMessageType = GLEnum.ChattingMessageType.Common;

        return GetLastMessageData(m_LastMessageType);
    }

    public string GetTitleString(GLEnum.ChattingMessageType messageType, GLEnum.ChattingMessageClass messageClass)
    {
        string colorString = StringUtil.NGUIColorStartSimbol(CLConst.GetChattingTitleColor(messageType, messageClass));
        string endColorString = StringUtil.NGUIColorEndSimbol();
        // User messages get square brackets and all other classes angle brackets. Example: a User
        // message in Kingdom becomes color start + "[" + localized ChatKingdom label + "]" + color
        // end.
        string format = messageClass == GLEnum.ChattingMessageClass.User ? "{0}[{1}]{2}" : "{0}<{1}>{2}";
        return string.Format(format, colorString, GL.Inst.LocalStringMgr.GetButtonString(GetTitleStringType(messageType, messageClass)), endColorString);
    }

    public void Init()
    {
        // 9999 keeps the adaptive interval from limiting UpdateInterval until the first response
        // is extracted.
        m_UpdateInterval = 9999;
        m_UpdateTimer = 0;
        
        m_ChatMsgDict = new Dictionary<string, SortedList<long, ChattingData.Message>>();
        m_ChattingMessageClassCallBack = new Dictionary<GLEnum.ChattingMessageClass, System.Action>();
        // Must be assigned before LoadBlackListData, which reads from it.
        m_ConfigData = DM.Inst.ConfigData;

        m_UserCountryInfo = GL.Inst.DeviceCountryCode;

        LoadBlackListData();

        m_IsMessageListUpdating = false;
    }

    public void ClearMessageDataDict()
    {
        m_ChatMsgDict.Clear();
    }

    IEnumerator CheckChatting()
    {
        while (IsChattingAvailable)
        {
            // The timer only grows after each one-second wait, and the test is strictly greater.
            // With UpdateInterval 3, the check passes when the timer reaches 4, so polls are about
            // 4 seconds apart. The timer keeps counting while a request is in flight.
            if (!m_IsMessageListUpdating && m_UpdateTimer > UpdateInterval)
            {
                m_UpdateTimer = 0;
                m_IsMessageListUpdating = true;

                RequestMessageList();
            }

            yield return new WaitForSeconds(1.0f);

            m_UpdateTimer += 1.0f;
        }
    }

    void RequestMessageList()
    {
        List<ChattingData.ReqData> reqDataList = new List<ChattingData.ReqData>();

        long currUserID = DM.Inst.UserInfoData.UserID;
        // A zero user ID is treated as not logged in. The flag is cleared here because no callback
        // will arrive.
        if (currUserID == 0)
        {
            m_IsMessageListUpdating = false;
            return;
        }

        // Common, Country and Personal are always requested. Each request carries the channel's
        // newest cached ID, or -1 when that channel is empty.
        reqDataList.Add(new ChattingData.ReqData(GLEnum.ChattingMessageType.Common, GetLastMsgID(GLEnum.ChattingMessageType.Common), 0));

        long currKingdomID = GetCurrKingdomIDForChatData();
        if (currKingdomID != -1)
        {
            reqDataList.Add(new ChattingData.ReqData(GLEnum.ChattingMessageType.Kingdom, GetLastMsgID(GLEnum.ChattingMessageType.Kingdom), currKingdomID));
        }

        long currGuildID = GetCurrGuildIDForChatData();
        if(currGuildID != -1)
        {
            reqDataList.Add(new ChattingData.ReqData(GLEnum.ChattingMessageType.Guild, GetLastMsgID(GLEnum.ChattingMessageType.Guild), currGuildID));
        }

        reqDataList.Add(new ChattingData.ReqData(GLEnum.ChattingMessageType.Country, GetLastMsgID(GLEnum.ChattingMessageType.Country), ISO3166Util.NumericIsoCode(m_UserCountryInfo)));
        reqDataList.Add(new ChattingData.ReqData(GLEnum.ChattingMessageType.Personal, GetLastMsgID(GLEnum.ChattingMessageType.Personal), currUserID));

        // ChatMessageListCallBack only clears the in-flight flag. Messages enter the cache through
        // ExtractMessageData.
        GL.Inst.HttpNetMgr.ChatMessageList(reqDataList, ChatMessageListCallBack);
    }

    // return true: 채팅메시지 요청 성공 
    public bool ChangeCountryChannel(string countryString)
    {
        // Works only in debug mode; otherwise nothing changes and false is returned.
        if (!GL.Inst.IsDebugMode)
            return false;

        if (!ISO3166Util.IsVaildCountry(countryString))
        {
            GL.Inst.ShowInstantMessage("Invalid ISO Country : " + countryString);
            return false;
        }

        // The cache entry must be removed before the country is reassigned. The key is built from
        // m_UserCountryInfo, so removing afterwards would target the new channel and leave the old
        // one cached.
        m_ChatMsgDict.Remove(GetChannel(GLEnum.ChattingMessageType.Country));
        m_UserCountryInfo = countryString;
        GL.Inst.ShowInstantMessage("Country Channel :" + m_UserCountryInfo);

        RequestMessageList();

        return true;
    }

    public bool IsUserCountryCurrect()
    {
        return string.Equals(m_UserCountryInfo, GL.Inst.DeviceCountryCode);
    }

    public void ResetUserCountry()
    {
        m_UserCountryInfo = GL.Inst.DeviceCountryCode;
        // The code is assigned first, so outside debug mode only that assignment takes effect. In
        // debug mode the removal uses the key for the already reset country.
        ChangeCountryChannel(m_UserCountryInfo);
    }

    public long GetLastMsgID(string channel)
    {
        // Because the SortedList is ordered, Last() is the highest message ID. -1 is returned for
        // an unknown or empty channel.
        if (m_ChatMsgDict.ContainsKey(channel) && m_ChatMsgDict[channel].Count > 0)
            return m_ChatMsgDict[channel].Last().Key;

        return -1;
    }

    public long GetLastMsgID(GLEnum.ChattingMessageType msgType)
    {
        return GetLastMsgID(GetChannel(msgType));        
    }

    void ChatMessageListCallBack(CommonCBData cbData)
    {
        m_IsMessageListUpdating = false;
    }    
    
    public void SetCurrentMessageType(GLEnum.ChattingMessageType messageType)
    {
        m_LastMessageType = messageType;
        // Any type other than None starts a fetch at once.
        UpdateMessageList(); // 메시지를 끌어오는 처리를 하는 부분..
    }

    // Config 데이터로 부터 채팅 관련 상태를 변경한다. Config 데이터가 갱신 될때 호출 해 주어야 한다.
    public void UpdateChattingStateFromConfig()
    {
        // Selects the configured type when any of the Common, Kingdom or Guild switches is on;
        // otherwise it deselects and clears the cache. Listeners are notified in both cases.
        if (m_ConfigData.ChatCommonOn || m_ConfigData.ChatKingdomOn || m_ConfigData.ChatGuildOn)
        {
            SetCurrentMessageType(m_ConfigData.ChatCurrentType);
        }
        else
        {
            SetCurrentMessageType(GLEnum.ChattingMessageType.None);
            ClearMessageDataDict();
        }

        if (m_ChatMessageListUpdatedCallBack != null)
        {
            m_ChatMessageListUpdatedCallBack();
        }

        if (m_ChatMessageCountUpdatedCallBack != null)
        {
            m_ChatMessageCountUpdatedCallBack();
        }
    }

    void UpdateChattingBlackList()
    {
        if (m_ChatBlackListUpdatedCallBack != null)
            m_ChatBlackListUpdatedCallBack();
    }

    private void LoadBlackListData()
    {
        m_ChattingBlockDict = new Dictionary<string, ChattingBlockData>();

        var blilBlackUserList = m_ConfigData.LoadChatBlackListData<List<ChattingBlockData>>();
        if (blilBlackUserList != null)
        {
            foreach (var data in blilBlackUserList)
            {
                // Saved nicknames must be unique, because Dictionary.Add throws on a repeated key.
                m_ChattingBlockDict.Add(data.BlockUserNickName, data);
            }
        }
    }

    public List<ChattingBlockData> GetChattingBlockDataList()
    {
        var retList = new List<ChattingBlockData>(m_ChattingBlockDict.Values);
        return retList;
    }

    public void AddChattingBlockData(string nickName)
    {
        if (m_ChattingBlockDict.ContainsKey(nickName))
        {
            // A duplicate only logs a warning, yet the list is still saved and listeners are still
            // notified.
            GL.Inst.DebugLogWarning($"ChattingManager::AddChattingBlockData({nickName}) key has already existed!");
        }
        else
        {
            var data = new ChattingBlockData(nickName);
            m_ChattingBlockDict.Add(nickName, data);
        }

        m_ConfigData.SaveChatBlackListData(new List<ChattingBlockData>(m_ChattingBlockDict.Values));
        UpdateChattingBlackList();
    }

    public void RemoveChattingBlockDataList(List<string> userNicknameList)
    {
        foreach (var nickName in userNicknameList)
        {
            // Nicknames that are not blocked are skipped. Saving and notifying happen even if
            // nothing was removed.
            if (m_ChattingBlockDict.ContainsKey(nickName))
            {
                m_ChattingBlockDict.Remove(nickName);
            }
        }

        m_ConfigData.SaveChatBlackListData(new List<ChattingBlockData>(m_ChattingBlockDict.Values));
        UpdateChattingBlackList();
    }

    public bool IsNewMessage(GLEnum.ChattingMessageType messageType)
    {
        // True when the newest cached ID is positive and differs from the stored new-flag ID.
        // Example: flag 120 and newest 125 gives true; an empty channel gives -1 and so false.
        return m_ConfigData.GetChatNewFlagLastID(GetChannel(messageType)) != GetLastMsgID(messageType) && GetLastMsgID(messageType) > 0;
    }

    public bool IsNewMessageData(string channel, long msgID)
    {
        // Only IDs strictly above the last ID saved by ParseMessageData count as new.
        return m_ConfigData.GetChatLastID(channel) < msgID;
    }

    private GLEnum.ChattingMessageType ChannelToMsgType(string strChannel)
    {
        // Turns the channel string into an enum through its first letter, then into a message
        // type.
        return ChattingData.ChannelToMsgType(GroupToChattingGroup(strChannel));
    }

    bool ParseMessageData(string channel, Dictionary<string, object> chatDataDict)
    {
        GLEnum.ChattingMessageType msgType = ChannelToMsgType(channel);
        // An unrecognized channel is dropped without touching the cache or the poll backoff
        // result.
        if (msgType == GLEnum.ChattingMessageType.None)
            return false;

        bool isNewMsg = false;
        HashSet<GLEnum.ChattingMessageClass> chatMsgSet = new HashSet<GLEnum.ChattingMessageClass>();

        List<object> msgList = JsonUtil.GetListValue(chatDataDict, "MessageList");
        foreach(Dictionary<string, object> toJsonDict in msgList)
        {
            var message = new ChattingData.Message(toJsonDict);

            SortedList<long, ChattingData.Message> msgDict;
            if (!m_ChatMsgDict.ContainsKey(channel))
            {
                // The new list is stored at the end of this iteration, so later messages in the
                // same response take the else branch.
                msgDict = new SortedList<long, ChattingData.Message>() { { message.MessageID, message } };

                // Checked against the last ID saved before this call. SetChatLastID runs only
                // after the loop, so every message in the batch is compared with the old value.
                if (IsNewMessageData(channel, message.MessageID))
                {
                    chatMsgSet.Add(message.MessageClass);
                }
            }
            else
            {
                msgDict = m_ChatMsgDict[channel];
                if (!msgDict.ContainsKey(message.MessageID))
                {
                    msgDict.Add(message.MessageID, message);

                    if(IsNewMessageData(channel, message.MessageID))
                    {
                        chatMsgSet.Add(message.MessageClass);
                    }
                }
                else
                {
                    // A duplicate ID is skipped, but isNewMsg still becomes true below.
                    GL.Inst.DebugLogWarning("ChattingManager::ExtractMessageData already MessageID : " + message.MessageID);
                }
            } // end_of_else

            // Set for any entry in the list, so the result means the response was not empty.
            isNewMsg = true;
            m_ChatMsgDict[channel] = msgDict;
        }

        // 새로운 채팅에 대한 처리
        foreach(var c in chatMsgSet)
        {
            // The HashSet removes duplicates, so each class callback runs once per parsed channel.
            ExcuteAction(c);
        }

        // lastID 값 설정 (중복된건 가져오지 않기 위해서)
        m_ConfigData.SetChatLastID(channel, GetLastMsgID(channel));

        return isNewMsg;
    }

    public void ExtractMessageData(string channel, Dictionary<string, object> chatDataDict)
    {
        bool isNewMsg = ParseMessageData(channel, chatDataDict);

        if (isNewMsg)
            m_UpdateInterval = UPDATE_MIN_INTERVAL;
        else
            m_UpdateInterval += UPDATE_GAP_INTERVAL;



        // Marks this channel as read up to its newest message, so IsNewMessage is false for it
        // until newer IDs arrive.
        m_ConfigData.SetChatNewFlagLastID(channel, GetLastMsgID(channel));

        if (m_ChatMessageListUpdatedCallBack != null)
        {
            m_ChatMessageListUpdatedCallBack();
        }

        if (m_ChatMessageCountUpdatedCallBack != null)
            m_ChatMessageCountUpdatedCallBack();
    }

    public void ExtractMessageData(Dictionary<string, object> dataDict)
    {
        bool isNewMsg = false;

        List<object> msgDataList = JsonUtil.GetListValue(dataDict, "ChattingDataList");

        foreach(Dictionary<string, object> toJsonDict in msgDataList)
        {
            string chatChannel = JsonUtil.GetStringValue(toJsonDict, "ChattingChannel");            
            // ParseMessageData runs for every channel, and isNewMsg stays true once any channel
            // had entries.
            isNewMsg |= ParseMessageData(chatChannel, toJsonDict);
        }

        if (isNewMsg)
            m_UpdateInterval = UPDATE_MIN_INTERVAL;
        else
            m_UpdateInterval += UPDATE_GAP_INTERVAL;

        // Only the selected tab's new-flag ID is updated, so other channels keep their new
        // markers.
        m_ConfigData.SetChatNewFlagLastID(GetChannel(m_LastMessageType), GetLastMsgID(m_LastMessageType));

        if (m_ChatMessageListUpdatedCallBack != null)
        {
            m_ChatMessageListUpdatedCallBack();
        }

        if (m_ChatMessageCountUpdatedCallBack != null)
            m_ChatMessageCountUpdatedCallBack();
    }

    GLEnum.ChattingChannel GroupToChattingGroup(string groupStr)
    {
        GLEnum.ChattingChannel chatGroup = GLEnum.ChattingChannel.None;

        if (!string.IsNullOrEmpty(groupStr))
        {
            // Only the first character, upper-cased, is parsed. Example: a channel starting with
            // "g" is looked up as the enum name "G".
            string firstLetter = groupStr.Substring(0, 1).ToUpper();// First letter is upper case.

            try
            {
                chatGroup = (GLEnum.ChattingChannel)System.Enum.Parse(typeof(GLEnum.ChattingChannel), firstLetter);
            }
            catch (System.ArgumentException)
            {
                // A failed parse leaves None, which makes ParseMessageData drop the response.
                GL.Inst.DebugLogWarning(string.Format("'{0}' is not a member of the ChattingGroup enumeration.", groupStr));
            }
        }
        else
        {
            GL.Inst.DebugLogWarning(string.Format("{0} is NULL or Empty.", "groupStr"));
        }
        return chatGroup;
    }

    /// <summary>
    /// 채팅 메시지에서 비허용 캐릭터 체크
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public string CheckChatMessage(string text)
    {
        // 다음 줄 내용 체크 제거
        string tmpValue = text.Replace(StringUtil.GetLineFeedSimbol(), string.Empty);

        // 색 기호 체크 제거
        System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(StringUtil.GetNGUIColorStartRegexpPattern());
        // Line feeds are removed first, then color start tags, then color end tags. Truncation
        // comes last, so the limit counts characters left after markup is stripped.
        tmpValue = r.Replace(tmpValue, string.Empty);

        r = new System.Text.RegularExpressions.Regex(StringUtil.GetNGUIColorEndRegexpPattern());
        tmpValue = r.Replace(tmpValue, string.Empty);

        // 글자 수 체크
        if (tmpValue.Length > MaxMessageCharCount)
        {
            // Example: limit 5 turns "abcdefg" into "abcde". While MaxMessageCharCount is still 0,
            // every message becomes empty.
            tmpValue = tmpValue.Substring(0, MaxMessageCharCount);
        }

        return tmpValue;
    }

    /// <summary>
    /// 채팅 메시지 체크
    /// </summary>
    /// <param name="text"></param>
    /// <returns>true: 보낼수 있는 메시지</returns>
    public bool CheckChatMessageFilter(string text)
    {
        if (!string.IsNullOrEmpty(DM.Inst.ManageData.ChatFilterText))
        {
            // Filter words are comma separated, and empty entries from doubled or trailing commas
            // are skipped. A match on the raw text or the lower-cased text blocks the message.
            // Example: with "bad,,Foo", "BAD" is blocked, but "foo" passes because "Foo" keeps its
            // capital.
            string[] strPass = DM.Inst.ManageData.ChatFilterText.Split(',');
            foreach (var str in strPass)
            {
                if (!string.IsNullOrEmpty(str))
                {
                    if (text.Contains(str) || text.ToLower().Contains(str))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        else
        {
            return true;
        }
    }

    public void RequestSendMessage(string message, System.Action<CommonCBData> callBack)
    {
        // With no type selected nothing is sent and the callback never runs.
        if (m_LastMessageType != GLEnum.ChattingMessageType.None)
        {
            // Only one pending callback is kept, so a second send before the reply replaces the
            // first.
            m_ChatSendMessageCallBack = callBack;

            GL.Inst.HttpNetMgr.ChatSendMessage(ChattingData.MakeChannel(m_LastMessageType, GetChannelNumber(m_LastMessageType))
                , GetLastMsgID(m_LastMessageType), DM.Inst.UserInfoData.NickName, m_UserCountryInfo, message, ChatSendMessageCallBack);
        }
    }

    private string GetChannel(GLEnum.ChattingMessageType msgType)
    {
        return ChattingData.MakeChannel(msgType, GetChannelNumber(msgType));
    }

    private long GetChannelNumber(GLEnum.ChattingMessageType msgType)
    {
        switch (msgType)
        {
            case GLEnum.ChattingMessageType.Common:
                // Unlisted types also get 0. Kingdom and Guild give -1 when there is no territory
                // or guild.
                return 0;
            case GLEnum.ChattingMessageType.Kingdom:
                return GetCurrKingdomIDForChatData();
            case GLEnum.ChattingMessageType.Guild:
                return GetCurrGuildIDForChatData();
            case GLEnum.ChattingMessageType.Personal:
                return DM.Inst.UserInfoData.UserID;
            case GLEnum.ChattingMessageType.Country:
                return ISO3166Util.NumericIsoCode(m_UserCountryInfo);
        }

        return 0;
    }

    void ChatSendMessageCallBack(CommonCBData cbData)
    {
        // On success the caller's callback runs once and is then cleared. CommandDelayed is
        // ignored. Any other code logs out through the property setter, which wipes the cache, and
        // stops CheckChatting at its next check.
        if (cbData.ResCode == (int)ErrorCode.None)
        {
            if (m_ChatSendMessageCallBack != null)
            {
                m_ChatSendMessageCallBack(cbData);
                m_ChatSendMessageCallBack = null;
            }                
        }
        else if (cbData.ResCode != (int)ErrorCode.CommandDelayed)
        {
            IsLoggedInToChatServer = false;
        }
    }

    public ChattingMessageData GetLastMessageData(GLEnum.ChattingMessageType messageType)
    {
        string strChannel = GetChannel(messageType);
        if (m_ChatMsgDict.ContainsKey(strChannel))
        {
            var msgDataList = m_ChatMsgDict[strChannel];
            // A cached channel is never empty, because entries are only stored after a message is
            // added. Missing channels return null.
            return new ChattingMessageData(msgDataList.Last().Value);
        }
        else
        {
            return null;
        }
    }

    public List<ChattingMessageData> GetMessageDataList(GLEnum.ChattingMessageType messageType)
    {
        List<ChattingMessageData> chattingMessageList = new List<ChattingMessageData>();

        string strChannel = GetChannel(messageType);
        if (m_ChatMsgDict.ContainsKey(strChannel))
        {
            SortedList<long, ChattingData.Message> sortedChattingDict = m_ChatMsgDict[strChannel];

            foreach(var data in sortedChattingDict.Values)
            {
                // Blocked nicknames are skipped. The result stays in ascending ID order, and each
                // item is stamped with the requested type.
                if (m_ChattingBlockDict.ContainsKey(data.UserNickName))
                    continue;

                ChattingMessageData messageData = new ChattingMessageData(data);
                messageData.MessageType = messageType;
                chattingMessageList.Add(messageData);
            }
        }

        return chattingMessageList;
    }

    GLEnum.ButtonStringType GetTitleStringType(GLEnum.ChattingMessageType messageType, GLEnum.ChattingMessageClass messageClass)
    {
        GLEnum.ButtonStringType resultType = GLEnum.ButtonStringType.ChatCommon;

        if (messageClass != GLEnum.ChattingMessageClass.User)
        {
            // Every non-User class shares the notice label. User messages of a type not listed
            // below, such as Personal, keep ChatCommon.
            resultType = GLEnum.ButtonStringType.ChatNotice;
        }
        else
        {
            switch (messageType)
            {
                case GLEnum.ChattingMessageType.Common:
                    resultType = GLEnum.ButtonStringType.ChatCommon;
                    break;
                case GLEnum.ChattingMessageType.Kingdom:
                    resultType = GLEnum.ButtonStringType.ChatKingdom;
                    break;
                case GLEnum.ChattingMessageType.Guild:
                    resultType = GLEnum.ButtonStringType.ChatGuild;
                    break;
                case GLEnum.ChattingMessageType.Country:
                    resultType = GLEnum.ButtonStringType.ChatCountry;
                    break;
            }
        }

        return resultType;
    }
}
