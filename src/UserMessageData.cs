/*
 * Models one mailbox message: sender and receiver, localized title and body, state flags, a battle
 * log link, attached gifts keyed by reward type and item counts keyed by item type. Title,
 * Contents and SenderNickName are formatted through the local string manager each time they are
 * read. The gift helpers scan the same gift dictionary to answer whether anything is left to
 * receive, whether a hero gift is present and which hero it is, and SetGiftReceived flips every
 * gift to received. CompareTo puts newer messages first, and the comparer members match messages
 * on ID, type and selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class UserMessageData :IComparable<UserMessageData>, IEqualityComparer<UserMessageData>
{
    //------------------------------------------------------------------------------
    // variable
    //------------------------------------------------------------------------------
    protected UserInfoData m_UserInfoData;
    protected long m_MessageID;		                                            // 메시지 ID
    /// <summary>
    /// Defaults to Normal; IsKeepingMessage is true only for Keep.
    /// </summary>
    protected GLEnum.MessageKeepFlag m_MessageKeepFlag = GLEnum.MessageKeepFlag.Normal;
    protected GLEnum.MessageType m_MessageType;		                            // 메시지 타입
    protected GLEnum.MessageImageType m_MessageImageType;
    protected GLEnum.MessageState m_MessageState;		                        // 메시지 상태
    protected long m_SenderID;		                                            // 보낸사람 ID
    protected string m_SenderNickNameValue;                                     // 보낸사람 NickName 포멧화가 안된 데이터
    protected long m_ReceiverID;		                                        // 받는사람 ID
    protected string m_ReceiverNickName;		                                // 받는사람 닉네임
    protected string m_TargetNickName;                                          // 시스템 메시지는 별도로 받는
    protected long m_TitleFmID;		                                            // 제목 Fm id
    protected string m_TitleValue;		                                        // 제목 values
    /// <summary>
    /// Body pieces as format ID and value pairs, kept in the order AddContentsFmData added them and
    /// formatted together by Contents.
    /// </summary>
    protected List<KeyValuePair<long, string>> m_ContentsFmDataList;
    protected long m_LogID;		                                                // 배틀 로그 ID, 랭킹 Mode-2, 공략 Mode-3
    protected GLEnum.MessageReqType m_RequestType = GLEnum.MessageReqType.None; // 메시지 요청 타입
    protected long m_RequestValue1;		                                        // 메시지, 보디, 에리이, 이모티콘 아이디
    protected DateTime m_CreatedTime;		                                    // 생성 시간

    /// <summary>
    /// One gift per reward type; a second gift of the same type is refused by AddGiftData.
    /// </summary>
    protected Dictionary<GLEnum.QuestRewardType, MessageGiftData> m_GiftDataDict = new Dictionary<GLEnum.QuestRewardType, MessageGiftData>();	// 보상아이템
    protected Dictionary<GLEnum.MessageItemType, long> m_MessageItemDict = new Dictionary<GLEnum.MessageItemType, long>();	// 아이템
    protected bool m_IsContentsLoaded = false;                                  // 내용 로딩, true면 이미 로딩 된 상태
    protected bool m_IsSelected = false;                                        // 선택

    //------------------------------------------------------------------------------
    // property
    //------------------------------------------------------------------------------
  

    //기타 정보
    public UserInfoData UserInfoData { get { return m_UserInfoData; } set { m_UserInfoData = value; } }
    public long MessageID  { get { return m_MessageID; }         set { m_MessageID= value;          } }
    public GLEnum.MessageKeepFlag MessageKeepFlag { get { return m_MessageKeepFlag; } set { m_MessageKeepFlag = value; } }
    public GLEnum.MessageType MessageType { get { return m_MessageType; } set { m_MessageType = value; } }
    public GLEnum.MessageImageType MessageImageType { get { return m_MessageImageType; } set { m_MessageImageType = value; } }
    public GLEnum.MessageState MessageState { get { return m_MessageState; } set { m_MessageState = value; } }
    //SenderInfo
    public long SenderID { get { return m_SenderID; } set { m_SenderID = value; } }
    public string SenderNickNameValue { get { return m_SenderNickNameValue; } set { m_SenderNickNameValue = value; } }
    /// <summary>
    /// Formatted from the raw value on each read; SenderNickNameValue returns the unformatted text.
    /// </summary>
    public string SenderNickName { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_SenderNickNameValue); } }
 
    //ReceiverInfo
    public long ReceiverID { get { return m_ReceiverID; } set { m_ReceiverID = value; } }
    public string ReceiverNickName { get { return m_ReceiverNickName; } set { m_ReceiverNickName = value; } }
    
    public string TargetNickName 
    { 
        get 
        {
            // Never returns null, so callers can concatenate or measure it directly.
            return ( m_TargetNickName != null ) ? m_TargetNickName : string.Empty;
        }
        set
        {
            m_TargetNickName = value;
        }
    }

	//Title info
	public string Title { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_TitleFmID, m_TitleValue); } }
    public long TitleFmID { get { return m_TitleFmID; } set { m_TitleFmID = value; } }
    public string TitleValue { get { return m_TitleValue; } set { m_TitleValue = value; } }
    
    //Content info
    public string Contents { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_ContentsFmDataList); } }
    public long LogID { get { return m_LogID; } set { m_LogID = value; } }
    public GLEnum.MessageReqType RequestType { get { return m_RequestType; } set { m_RequestType = value; } }
    public long RequestValue1 { get { return m_RequestValue1; } set { m_RequestValue1 = value; } }
    public DateTime CreatedTime { get { return m_CreatedTime; } set { m_CreatedTime = value; } }
    public bool IsContentsLoaded { get { return m_IsContentsLoaded; } set { m_IsContentsLoaded = value; } }
    public bool IsSelected { get { return m_IsSelected; } set { m_IsSelected = value; } }

    // 나열된 상태
    public bool IsNew { get { return m_MessageState == GLEnum.MessageState.New; } }
    /// <summary>
    /// The three state checks are exclusive: at most one is true, and none for any other state.
    /// </summary>
    public bool IsListed { get { return m_MessageState == GLEnum.MessageState.Listed; } }
    public bool IsOld { get { return m_MessageState == GLEnum.MessageState.Old; } }

    // 수신, 발신 체크
    public bool IsUserRecvMessage { get { return m_MessageType == GLEnum.MessageType.User; } }
    /// <summary>
    /// Any message type other than User and Sended satisfies neither check.
    /// </summary>
    public bool IsUserSendedMessage { get { return m_MessageType == GLEnum.MessageType.Sended; } }

    // 보관된 메시지인지 체크
    public bool IsKeepingMessage { get { return MessageKeepFlag == GLEnum.MessageKeepFlag.Keep; } }
    
    //------------------------------------------------------------------------------
    // constructor
    //------------------------------------------------------------------------------
    // 생성자
    public UserMessageData() { m_ContentsFmDataList = new List<KeyValuePair<long, string>>(); }

    //------------------------------------------------------------------------------
    // public method
    //------------------------------------------------------------------------------
    #region 셋팅
    public void AddContentsFmData(long fmID, string fmValue)
    {
        // Pieces are appended without any duplicate check, so adding the same pair twice repeats
        // it in Contents.
        m_ContentsFmDataList.Add(new KeyValuePair<long, string>(fmID, fmValue));
    }
    #endregion  //셋팅

    #region 링크
    #region 배틀 로그
    /// <summary>
    /// Only -1 means no log; the default 0 counts as having one, so LogID must be set to -1 for
    /// messages without a log.
    /// </summary>
    public bool HaveBattleLog { get { return (m_LogID == -1) ? false : true; } }
    #endregion //배틀 로그

    #region 보상아이템
    //MessageGiftData 데이터 관리 메서드
    public void AddGiftData(MessageGiftData data)
    {
        if (m_GiftDataDict.ContainsKey(data.RewardType) == true)
        {
            // A duplicate reward type keeps the first gift and only logs a warning.
            GL.Inst.DebugLogWarning("QuestMissionData::AddGiftData(" + data.RewardType.ToString() + ") key has already existed!");
            return;
        }

        m_GiftDataDict.Add(data.RewardType, data);
    }

    public MessageGiftData GetGiftData(GLEnum.QuestRewardType rewardType)
    {
        MessageGiftData messageGiftData = null;
        if (m_GiftDataDict.TryGetValue(rewardType, out messageGiftData) != true)
        {
            // Returns null after the warning when no gift of that type is attached.
            GL.Inst.DebugLogWarning("QuestMissionData::GetGiftData(" + rewardType.ToString() + "): key has not found!");
        }

        return messageGiftData;
    }

    public List<MessageGiftData> GetGiftDataList()
    {
        List<MessageGiftData> messageGiftDataList = new List<MessageGiftData>(m_GiftDataDict.Values);
        // Sorted with MessageGiftData.CompareTo, which defers to the base reward ordering.
        messageGiftDataList.Sort();
        return messageGiftDataList;
    }
    #endregion //보상아이템

    #region 아이템
    //아이템 데이터 관리 메서드
    public void AddItemData(GLEnum.MessageItemType itemType, long itemCount)
    {
        if (m_MessageItemDict.ContainsKey(itemType) == true)
        {
            GL.Inst.DebugLogWarning("MessageItem::AddItemData(" + itemType.ToString() + ") key has already existed!");
            return;
        }

        m_MessageItemDict.Add(itemType, itemCount);
    }

    public long GetItemData(GLEnum.MessageItemType itemType)
    {
        long itemData = 0;
        if (m_MessageItemDict.TryGetValue(itemType, out itemData) != true)
        {
            // Missing item types read as 0, after a warning.
            GL.Inst.DebugLogWarning("MessageItem::GetItemData(" + itemType.ToString() + "): key has not found!");
        }

        return itemData;
    }

    public GLEnum.MessageItemType[] GetItemTypes()
    {
        // Array length matches the dictionary, and keys come out in its enumeration order.
        GLEnum.MessageItemType[] itemArray = new GLEnum.MessageItemType[m_MessageItemDict.Count];

        int i = 0;
        foreach (GLEnum.MessageItemType key in m_MessageItemDict.Keys)
        {
            itemArray[i++] = key;
        }

        return itemArray;
    }

    public List<CommonRewardBase> GetCommonRewardDataList()
    {
        List<CommonRewardBase> commonRewardDataList = new List<CommonRewardBase>();
        foreach (MessageGiftData nextData in m_GiftDataDict.Values)
        {
            commonRewardDataList.Add(nextData);
        }

        // Same gifts as GetGiftDataList, but typed as CommonRewardBase and sorted with that base
        // type's default comparison.
        commonRewardDataList.Sort();
        return commonRewardDataList;      
    }

    public bool HasGiftToReceive()
    {
        bool hasGiftToReceive = false;
        foreach (MessageGiftData nextData in m_GiftDataDict.Values)
        {
            // One gift still in the Before state is enough; the loop stops at the first.
            if (nextData.GiftState == GLEnum.MessageGiftState.Before)
            {
                hasGiftToReceive = true;
                break;
            }
        }

        return hasGiftToReceive;
    }


    public bool CanHSellHeroGiftToReceive()
    {
        foreach (MessageGiftData nextData in m_GiftDataDict.Values)
        {
            // Looks only at TakeHeroCard gifts not yet received; ExchangeHeroCard gifts are not
            // checked here.
            if (nextData.GiftState == GLEnum.MessageGiftState.Before && nextData.RewardType == GLEnum.QuestRewardType.TakeHeroCard)
            {
                // True when GetHeroData on the user's current territory data finds that hero;
                // needs UserInfoData to be set.
                if (m_UserInfoData.CurrTerritoryData.GetHeroData(nextData.RewardTarget) != null)
                    return true;
            }
        }

        return false;
    }

    //판매시 목표량.
    public int GetDiaFromSellHeroGift()
    {
        foreach (MessageGiftData nextData in m_GiftDataDict.Values)
        {
            // The first unreceived TakeHeroCard gift whose hero unit data is found decides the
            // result; gifts after it are not looked at.
            if (nextData.GiftState == GLEnum.MessageGiftState.Before && nextData.RewardType == GLEnum.QuestRewardType.TakeHeroCard)
            {
                HeroUnitData heroData = DM.Inst.GetHeroUnitData(nextData.RewardTarget);

                if (heroData != null)
                {
                    // The value comes from GetChangeTempleHeroData for the hero's grade, cast to
                    // int.
                    return DM.Inst.ManageData.GetChangeTempleHeroData((int)(heroData.Grade));
                }
            }
        }

        // 0 when no gift qualifies.
        return 0;
    }

    public void SetGiftReceived()
    {
        foreach (MessageGiftData nextData in m_GiftDataDict.Values)
        {
            // Every gift is marked received, whatever its type or earlier state.
            nextData.GiftState = GLEnum.MessageGiftState.After;
        }
    }

    public bool HasHeroGift()
    {
        bool hasGiftToReceive = false;
        foreach (MessageGiftData nextData in m_GiftDataDict.Values)
        {
            // Counts both hero card reward types, whether or not the gift was received.
            if (nextData.RewardType == GLEnum.QuestRewardType.TakeHeroCard || nextData.RewardType == GLEnum.QuestRewardType.ExchangeHeroCard)
            {
                hasGiftToReceive = true;
                break;
            }
        }

        return hasGiftToReceive;
    }

    public int MessageHeroID()
    {
        foreach (MessageGiftData nextData in m_GiftDataDict.Values)
        {
            if (nextData.RewardType == GLEnum.QuestRewardType.TakeHeroCard || nextData.RewardType == GLEnum.QuestRewardType.ExchangeHeroCard)
            {
                // Returns the hero of the first hero gift found; with several, which one depends
                // on dictionary enumeration order.
                return nextData.RewardTarget;
            }
        }

        // -1 means no hero gift is attached.
        return -1;
    }

    #endregion //아이템
    #endregion //링크
    //------------------------------------------------------------------------------
    // IComparable
    //------------------------------------------------------------------------------
    public int CompareTo(UserMessageData other)
    {
		// Newest first: a message created later returns a negative value and sorts ahead. With
		// equal times the higher MessageID comes first, so IDs 7 and 5 order as 7, 5.
		if ( this.m_CreatedTime == other.CreatedTime)
		{
			return other.MessageID.CompareTo(this.m_MessageID);
		}
		return other.CreatedTime.CompareTo(this.m_CreatedTime);
    }

    //------------------------------------------------------------------------------
    // IEquatable
    //------------------------------------------------------------------------------
    #region IEqualityComparer<UserMessageData> Members

    public int GetHashCode(UserMessageData co)
    {
        if (co == null)
        {
            return 0;
        }

        // Hash uses only MessageID, so messages that Equals treats as equal always share a hash.
        return co.MessageID.GetHashCode();
    }

    public bool Equals(UserMessageData x1, UserMessageData x2)
    {
        if (Object.ReferenceEquals(x1, x2))
        {
            return true;
        }

        // One null and one non-null argument are never equal; two nulls were already matched by
        // the reference check.
        if (Object.ReferenceEquals(x1, null) || Object.ReferenceEquals(x2, null))
        {
            return false;
        }

        // Selection state is part of equality, so toggling IsSelected makes the same message
        // unequal to an unselected copy.
        return x1.MessageID == x2.MessageID
            && x1.MessageType == x2.MessageType
            && x1.IsSelected == x2.IsSelected;
    }
    #endregion

}
