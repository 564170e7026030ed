/*
 * Holds the signed-in player's client-side state: account fields, currencies and seals, timers,
 * and keyed collections of territories, kingdoms, worlds, land entries, quests, messages,
 * rankings, invitations, family entries and VIP effects. Server replies arrive as JSON
 * dictionaries through the Extract methods. Each one either clears and refills a collection or
 * updates entries in place, then raises the matching System.Action callback so listeners can
 * refresh. The Change methods push a single edit, such as a name, state or guild field, into the
 * current TerritoryData, the current KingdomData, the land entries and KingdomActionData so the
 * copies agree. CurrTerritoryID and CurrKingdomID use -1 for "none", and several members read
 * CurrTerritoryData without a null check, so territory data must be loaded before they run.
 */
using System.Collections;
using System.Collections.Generic;
using System;

using UnityEngine;

/// <summary>
/// The constructor creates an empty instance and the Extract methods fill it. Most list getters
/// build a new List from dictionary values, so callers can sort or filter the result without
/// changing what is stored. The element objects themselves are shared.
/// </summary>
public class UserInfoData
{
    /// <summary>
    /// UserInfo Data
    /// =========================================================*/
    long                                    m_UserID;
    string                                  m_NickName;
    string                                  m_EmailAddr;

    /// <summary>
    /// Compared against m_CurrTerritoryID by PrimaryTerritoryName and ChangePrimaryTerritoryName to
    /// decide whether the current TerritoryData is also the primary one.
    /// </summary>
    long                                    m_PrimaryTerritoryID;   // 거점 Territory ID
    /// <summary>
    /// Set to -1 by ClearTerritoryData. CurrTerritoryData uses it as the key into
    /// m_TerritoryDataDict on every read.
    /// </summary>
    long                                    m_CurrTerritoryID;      // 현재 Territory ID

    int                                     m_DiamondCount;         // 다이아몬드
    int                                     m_WaterCount;           // 물 인장
    int                                     m_FireCount;            // 불 인장
    int                                     m_LightCount;           // 빛 인장
    int                                     m_WindCount;            // 바람 인장
    int                                     m_EarthCount;           // 대지 인장
    int                                     m_VIPPoint;             // VIP Point

    int                                     m_ReputationValue;      // 명성치
    long                                    m_ReputationNameFmID;   // 명성치 FormatID
    int                                     m_TradeGoodsStoragePlus;// 교역품창고 추가 수치
    int                                     m_QuickSlotCount;       // 퀵슬롯 갯수

    /// <summary>
    /// Paired with m_ADInterval as the start time and length passed to
    /// TimeMgr.GetTimeProgressValue. ExtractNextADTime writes both together before raising the AD
    /// time callback.
    /// </summary>
    DateTime                                m_ADTime;               // 다음에 광고를 볼수 있는 시간
    long                                    m_ADInterval;           // 광고 보상의 간격

    /// <summary>
    /// Used as the exponent in CurrPrimaryTerrDiaCount. A value of zero also makes
    /// PrimaryTerrProgressValue report the timer as finished.
    /// </summary>
    int                                     m_PrimaryTerrCount;     // 거점 좌표 교체 시간 카운트
    DateTime                                m_PrimaryTerrTime;      // 거점 좌표 교체 시간

    DateTime                                m_TempleHeroUpdateTime; // 신전 에서 영웅 갱신
    DateTime                                m_ShrineActionTime;     // 어둠에 둘러쌓인 신전 점령 시간
    DateTime                                m_SettlementActionTime; // 정착 시간
    DateTime                                m_GuildBankruptcyStartTime; // 길드파산 시작시간

    float                                   m_DistanceScaleRate;    // 카메라의 거리에 따른 Scole수치

    long                                    m_RankingPoint;         // 랭킹 포인트
    GLEnum.KingdomType                      m_KingdomType;          // 킹덤 타입
    int                                     m_TotalDiaDonationCount;// 총 다이아 기부 갯수
    int                                     m_CurrFamilyReqCount;   // 현재 가족 의뢰 카운트

    DateTime                                m_KingdomCrackStartTime;// 킹덤 균열 시작 시간
    int                                     m_KingdomSettleMaxCount;// 킹덤 정착지 카운트

    int                                     m_MarkID;               // 마크 아이디
    int                                     m_MarkColorID;          // 마크 컬러
    int                                     m_FlagID;               // 깃발 아이디
    int                                     m_FlagColorID;          // 깃발 컬러

    /// <summary>
    /// -1 after ClearKingdomData. The Change and Extract methods test for -1 before touching
    /// CurrKingdomData, which would otherwise be null.
    /// </summary>
    long                                    m_CurrKingdomID;        // 킹덤 ID
    int                                     m_CurrWorldID;          // 월드 ID


    Dictionary<long, TerritoryData>         m_TerritoryDataDict;    // Key : TerritoryID
    Dictionary<long, KingdomData>           m_KingdomDataDict;      // Key : KingdomID
    Dictionary<int, WorldData>              m_WorldDataDict;        // Key : WorldID
    /// <summary>
    /// Keyed by each LandData's TerritoryID, as AddUserTerrKLandData stores it. It holds one entry
    /// per element of the server's TerritoryList. The Change methods update these entries alongside
    /// TerritoryData and KingdomData so the copies stay in step.
    /// </summary>
    Dictionary<long, KingdomData.LandData>  m_UserTerrKingdomLandDataDict;
    Dictionary<long,  UserQuestData>        m_UserQuestDataDict;    // Key : OrderdID
    /// <summary>
    /// One server-reported count per progress type. AddQuestCount replaces any earlier value
    /// instead of adding to it.
    /// </summary>
    Dictionary<GLEnum.QuestProgressType, int> m_UserQuestCountDict;
    Dictionary<long,  UserMessageData>      m_UserMessageDataDict;  // Key : MessageID
    /// <summary>
    /// Kept messages, keyed by MessageID like m_UserMessageDataDict. ExtractKeepingMessage moves a
    /// message object from the normal dictionary into this one.
    /// </summary>
    Dictionary<long,  UserMessageData>      m_KeepingMessageDataDict;
    /// <summary>
    /// Three levels of lookup: group type, then message type, then state, with the leaf holding a
    /// count. AddMessageCount creates the inner dictionaries on demand, and the GetMessageCount
    /// overloads sum over whichever levels are left open.
    /// </summary>
    Dictionary<GLEnum.MessageGroupType,
        Dictionary<GLEnum.MessageType,
        Dictionary<GLEnum.MessageState, int>>>  m_UserMessageCountDict;
    /// <summary>
    /// One list per ranking type, in payload order. A type has no entry until its first
    /// ExtractUserRankingData, which is why GetUserRankingDataList can return null.
    /// </summary>
    Dictionary<GLEnum.RankingType, List<UserRankingData>>   m_UserRankingDataDict;
    Dictionary<long, FBInvitationData>      m_FBInvitationDataDict; // Key : InvitationID
    Dictionary<long, KingdomData.FamilyData>                 m_FamilyDataDict;       // Key : UserID

    /// <summary>
    /// Grades whose collection reward has been recorded. AddHeroCollectionRewardData keeps the list
    /// free of duplicates.
    /// </summary>
    List<int>                               m_HeroCollectionRewardList;

    /// <summary>
    /// Created without a comparer, so membership tests compare CollectionData values through the
    /// struct's default field-by-field equality on Type and Step.
    /// </summary>
    HashSet<CollectionData>                 m_CollectionDataSet;

    Dictionary<long, UserQuestData>         m_ShrineQuestDataDict;  // Key : OrderdID

    /// <summary>
    /// The user's own buff totals per effect type. These are kept apart from the level-based
    /// effects that GetVIPBuffEffectValue reads from the VIP table, and CurrFamilyMaxCount adds
    /// both sources together.
    /// </summary>
    Dictionary<GLEnum.VIPBuffEffectType, double> m_UserVIPEffectDict;


    /// <summary>
    /// 영토의 행동모뎁 데이터
    /// ============================= */
    KingdomActionData               m_KingdomActionData;


    LordInfoData                    m_LordInfoData;         // 접속시 영토의 정보
    ArmUnitTypeData                 m_ArmUnitTypeData;      // 주둔군 종류 정보

    FamilyData                      m_FamilyData;           // 정이 패밀리 데이터

    MissionRewardData               m_ADRewardData;         // ADReward
    /// <summary>
    /// Kept so CheckDailyAttendance can ask PopupMgr whether the roll book from the last
    /// login-event reply is still open before requesting another.
    /// </summary>
    RollBookPopup                   m_RollBookPopup;        // 출석부 팝업

    /// <summary>
    /// Default DateTime, which equals DateTime.MinValue, until a login event reply arrives.
    /// CheckDailyAttendance treats MinValue as "no reward recorded yet".
    /// </summary>
    DateTime                        m_LoginRewardTime;


    /// <summary>
    /// Action member variable
    /// ===========================================================*/
    System.Action                   m_UserInfoDataUpdatedCallBack;
    /// <summary>
    /// Each callback slot holds a single delegate. Assigning through its property replaces whatever
    /// was stored, and every invocation site checks for null first, so an empty slot is simply
    /// skipped.
    /// </summary>
    System.Action                   m_DiamondCountUpdatedCallBack;
    System.Action                   m_VIPPointUpdatedCallBack;

    System.Action                   m_ActionDataUpdatedCallBack;

    System.Action                   m_UserTerrKLandDataUpdatedCallBack;

    /// <summary>
    /// Invoked with the OrderedID of the one quest just re-read, so a listener can refresh a single
    /// row instead of the whole list.
    /// </summary>
    System.Action<long>             m_UserQuestDataUpdatedCallBack;
    System.Action                   m_UserQuestListUpdatedCallBack;

    System.Action                   m_UserQuestCountUpdatedCallBack;

    System.Action                   m_UserMessageCountUpdatedCallBack;
    System.Action                   m_UserMessageListUpdatedCallBack;

    System.Action                   m_TerritoryInfoUpdatedCallBack;         // 스크린샷 촬영 관련 콜백추가
    System.Action                   m_PrimaryTerritoryUpdatedCallBack;

    System.Action<long>             m_FamilyListUpdateCallBack;

    System.Action                   m_ADTimeUpdateCallBack;

    /// <summary>
    /// Like the user quest callback, this passes the OrderedID of the shrine quest that was
    /// updated.
    /// </summary>
    System.Action<long>             m_ShrineQuestDataUpdatedCallBack;
    System.Action                   m_ShrineQuestListUpdatedCallBack;

    System.Action                   m_ShrineExplorationUpdatedCallBack;


    System.Action                   m_ChatAndMessageBlockUpdateCallBack;


    /// <summary>
    /// 세계월드의 기본 member변수
    /// ====================================================*/
    long                m_PrevWorldPageIndex;					// 이전 월드 페이지
    long                m_CurrWorldPageIndex;					// 현재 월드 페이지
    long                m_CurrWorldPageCount;					// 현재 월드 페이지 카운트

    bool                m_KingdomLandTargeted;          // 타겟이 정해졌는지 뜻하는 변수
    GLEnum.KingdomLandIndex m_KingdomLandTarget;            // 타겟

    bool                m_ShowLandInfo;                 // 랜드 정보 팝업이 떴는지 안떴는지 뜻하는 변수


    /// <summary>
    /// Set by RequestQuestCount and cleared by QuestCountCallBack whatever the reply contains.
    /// While it is true, further quest-count requests from this class are dropped.
    /// </summary>
    bool                m_IsQuestCountUpdating;         // 일시적으로 업데이트되는 quest count 를 방지한다.

    /// <summary>
    /// m_CanShowCoffeeAD is recomputed from each login-event reply. m_IsShowCoffeeAD turns true
    /// once CheckCoffeeADPopup enqueues the popup, and only LoginEventInfoCallBack resets it, which
    /// limits the popup to once per such reply.
    /// </summary>
    bool                m_CanShowCoffeeAD;              // 커피 광고 팝업 보여주기 state 값
    bool                m_IsShowCoffeeAD;               // 커피 광고 팝업 보여주기를 이미 실행했느냐?

    /// <summary>
    /// Both block times start at DateTime.MinValue. ExtractChatMessageBlock is the only code here
    /// that replaces them.
    /// </summary>
    System.DateTime     m_ChattingEndTime;              //채팅 가능한 시간
    System.DateTime     m_MessageEndTime;               //쪽지 발송 가능한 시간

    /// <summary>
    /// Read in the VIPPoint setter, so VIP values loaded before IsInitData is set true never
    /// trigger ChangeVIPLevel.
    /// </summary>
    bool                m_InitData;                     // 내 영토상의 킹덤 데이터 초기 수신 여부 ( VIP 레벨업 팝업  문제로 추가 )

    /// <summary>
    /// Each collection is created before its Clear method runs, because the Clear methods call
    /// Clear on the field and would throw on null. ClearTerritoryData, ClearKingdomData and
    /// ClearWorldData also reset the matching current ID to -1.
    /// </summary>
    public UserInfoData()
    {
        m_TerritoryDataDict = new Dictionary<long, TerritoryData>();
        ClearTerritoryData();

        m_KingdomDataDict = new Dictionary<long, KingdomData>();
        ClearKingdomData();

        m_WorldDataDict = new Dictionary<int, WorldData>();
        ClearWorldData();

        m_UserTerrKingdomLandDataDict = new Dictionary<long, KingdomData.LandData>();
        ClearUserTerrKLandData();

        m_UserQuestDataDict = new Dictionary<long, UserQuestData>();
        ClearUserQuestData();

        m_UserQuestCountDict = new Dictionary<GLEnum.QuestProgressType, int>();
        ClearQuestCountDict();

        m_UserMessageDataDict = new Dictionary<long, UserMessageData>();
        ClearUserMessageData();

        m_KeepingMessageDataDict = new Dictionary<long, UserMessageData>();
        ClearKeepingMessageData();

        m_UserMessageCountDict = new Dictionary<GLEnum.MessageGroupType,
                                     Dictionary<GLEnum.MessageType,
                                     Dictionary<GLEnum.MessageState, int>>>();
        ClearMessageCountDict();

        m_UserRankingDataDict = new Dictionary<GLEnum.RankingType, List<UserRankingData>>();
        ClearUserRankingData();

        m_FBInvitationDataDict = new Dictionary<long, FBInvitationData>();
        ClearFBInvitationData();

        m_FamilyDataDict = new Dictionary<long, KingdomData.FamilyData>();
        ClearFamilyData();

        m_HeroCollectionRewardList = new List<int>();
        ClearHeroCollectionRewardData();

        m_CollectionDataSet = new HashSet<CollectionData>();
        ClearCollectionData();

        m_ShrineQuestDataDict = new Dictionary<long, UserQuestData>();
        ClearShrineQuestData();

        m_UserVIPEffectDict = new Dictionary<GLEnum.VIPBuffEffectType, double>();
        ClearUserVIPEffectData();

        m_KingdomActionData = new KingdomActionData();

        // LordInfoData, ArmUnitTypeData and ADRewardData stay null until their Extract methods
        // replace them with new objects, so their getters can return null before then.
        m_LordInfoData = null;
        m_ArmUnitTypeData = null;
        m_FamilyData = new FamilyData();

        m_ADRewardData = null;
        m_RollBookPopup = null;

        m_UserInfoDataUpdatedCallBack = null;
        m_DiamondCountUpdatedCallBack = null;
        m_VIPPointUpdatedCallBack = null;
        m_ActionDataUpdatedCallBack = null;
        m_UserTerrKLandDataUpdatedCallBack = null;
        m_UserQuestDataUpdatedCallBack = null;
        m_UserQuestListUpdatedCallBack = null;
        m_UserQuestCountUpdatedCallBack = null;
        m_UserMessageCountUpdatedCallBack = null;
        m_UserMessageListUpdatedCallBack = null;
        m_TerritoryInfoUpdatedCallBack = null;
        m_PrimaryTerritoryUpdatedCallBack = null;
        m_FamilyListUpdateCallBack = null;
        m_ADTimeUpdateCallBack = null;
        m_ShrineQuestDataUpdatedCallBack = null;
        m_ShrineQuestListUpdatedCallBack = null;
        m_ShrineExplorationUpdatedCallBack = null;
        m_ChatAndMessageBlockUpdateCallBack = null;

        // -1 marks that no world page has been shown yet. The page count starts at zero.
        m_PrevWorldPageIndex = -1;
        m_CurrWorldPageIndex = -1;
        m_CurrWorldPageCount = 0;

        m_KingdomLandTargeted = false;
        m_KingdomLandTarget = GLEnum.KingdomLandIndex.None;

        m_ShowLandInfo = false;

        m_IsQuestCountUpdating = false;

        m_IsShowCoffeeAD = false;
        m_CanShowCoffeeAD = false;

        m_ChattingEndTime = System.DateTime.MinValue;
        m_MessageEndTime = System.DateTime.MinValue;

        m_InitData = false;
    }

    #region Properties
    /*ㅡㅡㅡㅡㅡㅡㅡㅡㅡ
     * UserInfo property
     * ==========================================================*/
    public long    UserID
    {
        get { return m_UserID; }
        set { m_UserID = value; }
    }

    public string  NickName
    {
        get { return m_NickName; }
        set { m_NickName = value; }
    }

    /// <summary>
    /// Unlike NickName, a write here raises m_UserInfoDataUpdatedCallBack, even when the value is
    /// unchanged.
    /// </summary>
    public string  EmailAddr
    {
        get { return m_EmailAddr; }
        set
        {
            m_EmailAddr = value;

            if (m_UserInfoDataUpdatedCallBack != null)
                m_UserInfoDataUpdatedCallBack();
        }
    }

    /// <summary>
    /// The setter fires the primary territory callback on every write, without comparing against
    /// the old ID.
    /// </summary>
    public long PrimaryTerritoryID
    {
        get { return m_PrimaryTerritoryID; }
        set
        {
            m_PrimaryTerritoryID = value;

            if (m_PrimaryTerritoryUpdatedCallBack != null)
                m_PrimaryTerritoryUpdatedCallBack();
        }
    }

    public string PrimaryTerritoryName
    {
        get
        {
            string terrName = string.Empty;

            // When the current territory is the primary one, its TerritoryData supplies the name.
            // Otherwise the first land entry with the primary ID is used, and string.Empty is
            // returned if none matches. If the current territory is not loaded, the first branch
            // reads Name from a null result.
            if (CurrTerritoryID == PrimaryTerritoryID)
                terrName = CurrTerritoryData.Name;
            else
            {
                foreach(KingdomData.LandData landData in m_UserTerrKingdomLandDataDict.Values)
                {
                    if( landData.TerritoryID == PrimaryTerritoryID )
                    {
                        terrName = landData.TerritoryName;
                        break;
                    }
                }
            }

            return terrName;
        }
    }

    public long  CurrTerritoryID
    {
        get { return m_CurrTerritoryID; }
        set { m_CurrTerritoryID = value; }
    }

    /// <summary>
    /// Looked up on every read, so it follows CurrTerritoryID immediately. It returns null, after
    /// GetTerritoryData logs a warning, when the ID is -1 or not in the dictionary.
    /// </summary>
    public  TerritoryData       CurrTerritoryData
    {
        get { return GetTerritoryData(CurrTerritoryID); }
    }


    /// <summary>
    /// Every write, including the deductions in the Calc methods and reward handling, raises the
    /// diamond callback. No check is made for whether the value changed.
    /// </summary>
    public int DiamondCount
    {
        get
        {
            return m_DiamondCount;
        }

        set
        {
            m_DiamondCount = value;

            if (m_DiamondCountUpdatedCallBack != null)
                m_DiamondCountUpdatedCallBack();
        }
    }



    public int VIPPoint
    {
        get
        {
            return m_VIPPoint;
        }

        set
        {
            // Both VIP table entries are looked up before m_VIPPoint is overwritten, because the
            // old entry must come from the old point value. For example, going from 90 to 110
            // points could map to two different levels.
            VIPInfoData oldInfoData = DM.Inst.GetVIPInfoDataByPoint(m_VIPPoint);
            VIPInfoData newInfoData = DM.Inst.GetVIPInfoDataByPoint(value);

            m_VIPPoint = value;

            if (m_VIPPointUpdatedCallBack != null)
                m_VIPPointUpdatedCallBack();

            // The level-up action runs only after IsInitData is set, only when both points map to
            // a table entry, and only when the levels differ. A change within one level, or from
            // an unmapped point value, raises just the points callback.
            if (m_InitData && oldInfoData != null && newInfoData != null && oldInfoData.VIPLevel != newInfoData.VIPLevel)
                ChangeVIPLevel();
        }
    }


    public int ReputationValue
    {
        get
        {
            return m_ReputationValue;
        }

        set
        {
            m_ReputationValue = value;
        }

    }

    public long ReputationNameFmID
    {
        get
        {
            return m_ReputationNameFmID;
        }

        set
        {
            m_ReputationNameFmID = value;
        }
    }

    /// <summary>
    /// Resolved through the localized format table each time from m_ReputationNameFmID, so it
    /// follows whatever ID was last stored.
    /// </summary>
    public string ReputationName
    {
        get
        {
            return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_ReputationNameFmID);
        }
    }



    public int TradeGoodsStoragePlus
    {
        get
        {
            return m_TradeGoodsStoragePlus;
        }

        set
        {
            m_TradeGoodsStoragePlus = value;
        }
    }


    public int QuickSlotCount
    {
        get
        {
            return m_QuickSlotCount;
        }

        set
        {
            m_QuickSlotCount = value;
        }
    }

    public int PrimaryTerrCount
    {
        get { return m_PrimaryTerrCount; }
        set { m_PrimaryTerrCount = value; }
    }

    public DateTime PrimaryTerrTime
    {
        get { return m_PrimaryTerrTime; }
        set { m_PrimaryTerrTime = value; }
    }

    public DateTime TempleHeroUpdateTime
    {
        get { return m_TempleHeroUpdateTime; }
        set { m_TempleHeroUpdateTime = value; }
    }

    public DateTime ShrineActionTime
    {
        get { return m_ShrineActionTime; }
        set { m_ShrineActionTime = value; }
    }

    public float GetFamilyBuffIncResRate
    {
        get { return m_FamilyData.IncResRate; }
    }

    /// <summary>
    /// The maximum is the base limit plus the level-based VIP effect plus the user's own effect,
    /// with each double truncated to int. For example, a base of 5, a level effect of 2.0 and a
    /// user effect of 1.7 give 5 + 2 + 1 = 8.
    /// </summary>
    public int CurrFamilyMaxCount
    {
        get
        {
            return DM.Inst.ManageData.RequestFamilyMaxCount
                + (int)GetVIPBuffEffectValue(GLEnum.VIPBuffEffectType.PlusFamilyRequestCount)
                + (int)GetUserVIPBuffEffectValue(GLEnum.VIPBuffEffectType.PlusFamilyRequestCount);
        }
    }

    /// <summary>
    /// A strict comparison: with a maximum of 8, requests are allowed while the current count is 0
    /// to 7.
    /// </summary>
    public bool IsCanFamilyReq
    {
        get { return m_CurrFamilyReqCount < CurrFamilyMaxCount; }
    }

    public DateTime ADTime
    {
        get { return m_ADTime; }
        set { m_ADTime = value; }
    }

    public long ADInterval
    {
        get { return m_ADInterval; }
        set { m_ADInterval = value; }
    }

    /// <summary>
    /// Converts the remaining fraction of the interval to seconds, rounding up. For example,
    /// progress 0.25 with a 600-second interval gives ceil(0.75 × 600) = 450.
    /// </summary>
    public long ADTimeRemainingSeconds
    {
        get
        {
            return (long)System.Math.Ceiling(((1.0f - ADTimeProgressValue) * ADInterval));
        }
    }

    public float ADTimeProgressValue
    {
        get
        {
            return GL.Inst.TimeMgr.GetTimeProgressValue(ADTime, ADInterval);
        }
    }

    public int WaterCount
    {
        set { m_WaterCount = value; }
        get { return m_WaterCount; }
    }

    public int FireCount
    {
        set { m_FireCount = value; }
        get { return m_FireCount; }
    }

    public int LightCount
    {
        set { m_LightCount = value; }
        get { return m_LightCount; }
    }

    public int WindCount
    {
        set { m_WindCount = value; }
        get { return m_WindCount; }
    }

    public int EarthCount
    {
        set { m_EarthCount = value; }
        get { return m_EarthCount; }
    }

    /// <summary>
    /// Grows geometrically with each primary territory change. For example, a base of 100, a rate
    /// of 0.5 and a count of 2 give floor(100 × 1.5²) = 225. A count of zero returns the base.
    /// </summary>
    public int CurrPrimaryTerrDiaCount
    {
        get { return (int)System.Math.Floor(DM.Inst.ManageData.PrimaryTerrDiaCount * System.Math.Pow(1.0d + DM.Inst.ManageData.PrimaryTerrDiaIncRate, m_PrimaryTerrCount)); }
    }

    public long PrimaryTerrRemainingSeconds
    {
        get
        {
            // Same rounding as ADTimeRemainingSeconds. When the count is zero, progress is
            // reported as 1, so this returns 0.
            return (long)System.Math.Ceiling(((1.0f - PrimaryTerrProgressValue) * DM.Inst.ManageData.PrimaryTerrInterval));
        }
    }

    public float PrimaryTerrProgressValue
    {
        get
        {
            // No earlier change is recorded, so the timer is treated as already finished.
            if (m_PrimaryTerrCount == 0)
                return 1f;

            return GL.Inst.TimeMgr.GetTimeProgressValue(m_PrimaryTerrTime, DM.Inst.ManageData.PrimaryTerrInterval);
        }
    }

    public float DistanceScaleRate
    {
        get { return m_DistanceScaleRate; }
        set { m_DistanceScaleRate = value; }
    }

    public long UserRankingPoint
    {
        get { return m_RankingPoint; }
        set { m_RankingPoint = value; }
    }

    public GLEnum.KingdomType KingdomType
    {
        get { return m_KingdomType; }
        set { m_KingdomType = value; }
    }

    public int TotalDiaDonationCount
    {
        get { return m_TotalDiaDonationCount; }
        set { m_TotalDiaDonationCount = value; }
    }

    public int CurrFamilyReqCount
    {
        get { return m_CurrFamilyReqCount; }
        set { m_CurrFamilyReqCount = value; }
    }

    /// <summary>
    /// Derived, not stored: VIP points minus diamonds already donated. For example, 500 points with
    /// 320 donated leaves 180.
    /// </summary>
    public int AvailableDonateDia
    {
        get { return m_VIPPoint - m_TotalDiaDonationCount; }
    }

    public bool IsBeginnerKingdom
    {
        get { return KingdomType == GLEnum.KingdomType.Beginner; }
    }

    public DateTime SettlementActionTime
    {
        get { return m_SettlementActionTime; }
        set { m_SettlementActionTime = value; }
    }

    public DateTime GuildBankruptcyStartTime
    {
        get { return m_GuildBankruptcyStartTime; }
        set { m_GuildBankruptcyStartTime = value; }
    }

    /// <summary>
    /// Measures the bankruptcy timer against the join interval from DM.Inst.GuildCodeData instead
    /// of a ManageData interval.
    /// </summary>
    public float GuildBankruptcyProgressValue
    {
        get { return GL.Inst.TimeMgr.GetTimeProgressValue(m_GuildBankruptcyStartTime , DM.Inst.GuildCodeData.BankruptcyGuildJoinInterval); }
    }

    public float SettlementActionProgressValue
    {
        get { return GL.Inst.TimeMgr.GetTimeProgressValue(m_SettlementActionTime, DM.Inst.ManageData.SettlementActionInterval); }
    }

    public long SettlementActionRemainingSeconds
    {
        get
        {
            return (long)System.Math.Ceiling(((1.0f - SettlementActionProgressValue) * DM.Inst.ManageData.SettlementActionInterval));
        }
    }

    public long ShrineActionRemainingSeconds
    {
        get
        {
            // The shrine interval is scaled by the guild's reduction factor both here and in
            // ShrineActionProgressValue, so the two agree. For example, 3600 × 0.8 = 2880 seconds,
            // and at progress 0.5 this returns 1440.
            return (long)System.Math.Ceiling((1.0f - ShrineActionProgressValue) * DM.Inst.ManageData.ShrineActionInterval * DM.Inst.GuildData.GetReducingShrineActionIntervalEffectValue);
        }
    }

    public float ShrineActionProgressValue
    {
        get { return GL.Inst.TimeMgr.GetTimeProgressValue(m_ShrineActionTime, DM.Inst.ManageData.ShrineActionInterval * DM.Inst.GuildData.GetReducingShrineActionIntervalEffectValue); }
    }

    public DateTime KingdomCrackStartTime
    {
        get { return m_KingdomCrackStartTime; }
        set { m_KingdomCrackStartTime = value; }
    }

    public int KingdomSettleMaxCount
    {
        get { return m_KingdomSettleMaxCount; }
        set { m_KingdomSettleMaxCount = value; }
    }

    public int MarkID
    {
        get { return m_MarkID; }
        set { m_MarkID = value; }
    }

    public int MarkColorID
    {
        get { return m_MarkColorID; }
        set { m_MarkColorID = value; }
    }

    public int FlagID
    {
        get { return m_FlagID; }
        set { m_FlagID = value; }
    }

    public int FlagColorID
    {
        get { return m_FlagColorID; }
        set { m_FlagColorID = value; }
    }

    public long CurrKingdomID
    {
        get { return m_CurrKingdomID; }
        set { m_CurrKingdomID = value; }
    }

    public KingdomData CurrKingdomData
    {
        // Like CurrTerritoryData, this is a fresh lookup on each read and is null with a warning
        // when CurrKingdomID is -1 or unknown.
        get { return GetKingdomData(CurrKingdomID); }
    }

    public int CurrWorldID
    {
        get { return m_CurrWorldID; }
        set { m_CurrWorldID = value; }
    }

    public WorldData CurrWorldData
    {
        get { return GetWorldData(CurrWorldID); }
    }

    public KingdomActionData KingdomActionData
    {
        get { return m_KingdomActionData; }
    }

    public LordInfoData LordInfoData
    {
        get { return m_LordInfoData; }
    }

    public ArmUnitTypeData ArmUnitTypeData
    {
        get { return m_ArmUnitTypeData; }
    }

    public FamilyData FamilyData
    {
        get { return m_FamilyData; }
    }

    /// <summary>
    /// Exposes the stored MissionRewardData through its CommonRewardBase type. It stays null until
    /// ExtractADRewardData runs.
    /// </summary>
    public CommonRewardBase ADRewardData
    {
        get { return m_ADRewardData; }
    }

    public DateTime LoginRewardTime
    {
        get { return m_LoginRewardTime; }
        set { m_LoginRewardTime = value; }
    }

    public System.Action UserInfoDataUpdatedCallBack
    {
        get { return m_UserInfoDataUpdatedCallBack; }
        set { m_UserInfoDataUpdatedCallBack = value; }
    }

    public System.Action DiamondCountUpdatedCallBack 
    {
        get { return m_DiamondCountUpdatedCallBack; }
        set { m_DiamondCountUpdatedCallBack = value; }
    }

    public System.Action VIPPointUpdatedCallBack
    {
        get { return m_VIPPointUpdatedCallBack; }
        set { m_VIPPointUpdatedCallBack = value; }
    }

    public System.Action ActionDataUpdatedCallBack
    {
        get { return m_ActionDataUpdatedCallBack; }
        set { m_ActionDataUpdatedCallBack = value; }
    }

    public System.Action UserTerrKLandDataUpdatedCallBack
    {
        get { return m_UserTerrKLandDataUpdatedCallBack; }
        set { m_UserTerrKLandDataUpdatedCallBack = value; }
    }

    public System.Action<long> UserQuestDataUpdatedCallBack
    {
        get { return m_UserQuestDataUpdatedCallBack; }
        set { m_UserQuestDataUpdatedCallBack = value; }
    }

    public System.Action UserQuestListUpdatedCallBack
    {
        get { return m_UserQuestListUpdatedCallBack; }
        set { m_UserQuestListUpdatedCallBack = value; }
    }

    public System.Action UserQuestCountUpdatedCallBack
    {
        get { return m_UserQuestCountUpdatedCallBack; }
        set { m_UserQuestCountUpdatedCallBack = value; }
    }

    public System.Action UserMessageCountUpdatedCallBack
    {
        get { return m_UserMessageCountUpdatedCallBack; }
        set { m_UserMessageCountUpdatedCallBack = value; }
    }

    public System.Action UserMessageListUpdatedCallBack
    {
        get { return m_UserMessageListUpdatedCallBack; }
        set { m_UserMessageListUpdatedCallBack = value; }
    }

    public System.Action TerritoryInfoUpdatedCallBack
    {
        get { return m_TerritoryInfoUpdatedCallBack; }
        set { m_TerritoryInfoUpdatedCallBack = value; }
    }

    public System.Action PrimaryTerritoryUpdatedCallBack
    {
        get { return m_PrimaryTerritoryUpdatedCallBack; }
        set { m_PrimaryTerritoryUpdatedCallBack = value; }
    }

    public System.Action<long> FamilyListUpdateCallBack
    {
        get { return m_FamilyListUpdateCallBack; }
        set { m_FamilyListUpdateCallBack = value; }
    }

    public System.Action ADTimeUpdateCallBack
    {
        get { return m_ADTimeUpdateCallBack; }
        set { m_ADTimeUpdateCallBack = value; }
    }

    public System.Action<long> ShrineQuestDataUpdatedCallBack
    {
        get { return m_ShrineQuestDataUpdatedCallBack; }
        set { m_ShrineQuestDataUpdatedCallBack = value; }
    }

    public System.Action ShrineQuestListUpdatedCallBack
    {
        get { return m_ShrineQuestListUpdatedCallBack; }
        set { m_ShrineQuestListUpdatedCallBack = value; }
    }

    public System.Action ShrineExplorationUpdatedCallBack
    {
        get { return m_ShrineExplorationUpdatedCallBack; }
        set { m_ShrineExplorationUpdatedCallBack = value; }
    }

    public System.Action ChatAndMessageBlockUpdateCallBack
    {
        get { return m_ChatAndMessageBlockUpdateCallBack; }
        set { m_ChatAndMessageBlockUpdateCallBack = value; }
    }

    /*==============================================================
     * World 관련 부분 Property
     * =============================================================*/
    public long PrevWorldPageIndex
    {
        get { return m_PrevWorldPageIndex; }
        set { m_PrevWorldPageIndex = value; }
    }

    public long CurrWorldPageIndex
    {
        get { return m_CurrWorldPageIndex; }
        set { m_CurrWorldPageIndex = value; }
    }

    public long CurrWorldPageCount
    {
        get { return m_CurrWorldPageCount; }
        set { m_CurrWorldPageCount = value; }
    }

    public bool KingdomLandTargeted
    {
        get { return m_KingdomLandTargeted; }
        set { m_KingdomLandTargeted = value; }
    }

    public GLEnum.KingdomLandIndex KingdomLandTarget
    {
        get { return m_KingdomLandTarget; }
        set { m_KingdomLandTarget = value; }
    }

    public bool ShowLandInfo
    {
        get { return m_ShowLandInfo; }
        set { m_ShowLandInfo = value; }
    }

    public bool IsInitData
    {
        // Must be set true by the caller once initial data has loaded. Until then, the VIPPoint
        // setter never calls ChangeVIPLevel.
        get { return m_InitData; }
        set { m_InitData = value; }
    }

    /*!--------------------------------------------------------------------------*/
    #endregion


    #region TerritoryData Method
    /*ㅡㅡㅡㅡㅡㅡㅡㅡㅡ
    * Territory process method
    * ==========================================================*/

    public void ClearTerritoryData()
    {
        // Resetting the ID along with the dictionary keeps CurrTerritoryData from finding a stale
        // entry after a reload.
        m_TerritoryDataDict.Clear();
        m_CurrTerritoryID = -1;
    }

    public void AddTerritoryData(TerritoryData data)
    {
        // The first entry for an ID wins. A duplicate is logged and discarded, and the incoming
        // object is left without its back-references.
        if (m_TerritoryDataDict.ContainsKey(data.TerritoryID))
        {
            GL.Inst.DebugLogWarning("UserInfoData::AddTerritoryData(" + data.TerritoryID + ") key has already existed!");
            return;
        }

        // Back-references are set before the object is stored. ExtractCommonRewardData relies on
        // TerritoryData.UserInfoData to reach the seal counts.
        data.UserInfoData = this;
        data.ManageInfoData = DM.Inst.ManageData;

        m_TerritoryDataDict.Add(data.TerritoryID, data);
    }

    public TerritoryData GetTerritoryData(long territoryID)
    {
        TerritoryData data = null;

        // A missing ID logs a warning and returns null instead of throwing. Callers such as
        // CurrTerritoryData pass that null on.
        if (!m_TerritoryDataDict.TryGetValue(territoryID, out data))
        {
            GL.Inst.DebugLogWarning("UserInfoData::GetTerritoryData(" + territoryID + "): key has not found!");
            return null;
        }

        return data;
    }

    public int GetTerritoryCount()
    {
        return m_TerritoryDataDict.Count;
    }

    public List<TerritoryData> GetTerritoryList()
    {
        // A new list over the current values, so adding to or sorting it leaves the dictionary
        // untouched.
        return new List<TerritoryData>(m_TerritoryDataDict.Values);
    }

    #endregion


    #region KingdomData Method
    /*ㅡㅡㅡㅡㅡㅡㅡㅡㅡ
     * Kingdom Data process method
     * ==========================================================*/

    public void ClearKingdomData()
    {
        m_KingdomDataDict.Clear();
        m_CurrKingdomID = -1;
    }

    public void AddKingdomData(KingdomData data)
    {
        // Same duplicate rule as territories, but only the UserInfoData back-reference is set; no
        // ManageInfoData is assigned.
        if (m_KingdomDataDict.ContainsKey(data.KingdomID))
        {
            GL.Inst.DebugLogWarning("UserInfoData::AddKingdomData(" + data.KingdomID + ") key has already existed!");
            return;
        }

        data.UserInfoData = this;

        m_KingdomDataDict.Add(data.KingdomID, data);
    }

    public KingdomData GetKingdomData(long KingdomID)
    {
        KingdomData data = null;

        if (!m_KingdomDataDict.TryGetValue(KingdomID, out data))
        {
            GL.Inst.DebugLogWarning("UserInfoData::GetKingdomData(" + KingdomID + "): key has not found!");
            return null;
        }

        return data;
    }

    public List<KingdomData> GetKingdomList()
    {
        return new List<KingdomData>(m_KingdomDataDict.Values);
    }

    #endregion

    #region World Data Method
    /*ㅡㅡㅡㅡㅡㅡㅡㅡㅡ
     * World Data 처리 부분 method
     * ==========================================================*/

    public void ClearWorldData()
    {
        m_WorldDataDict.Clear();
        m_CurrWorldID = -1;
    }

    public void AddWorldData(WorldData data)
    {
        // Worlds use an int key. Duplicates are logged and ignored, keeping the first WorldData.
        if (m_WorldDataDict.ContainsKey(data.WorldID))
        {
            GL.Inst.DebugLogWarning("UserInfoData::AddWorldData(" + data.WorldID + ") key has already existed!");
            return;
        }

        data.UserInfoData = this;

        m_WorldDataDict.Add(data.WorldID, data);
    }

    public WorldData GetWorldData(int worldID)
    {
        WorldData data = null;

        if (!m_WorldDataDict.TryGetValue(worldID, out data))
        {
            GL.Inst.DebugLogWarning("UserInfoData::GetWorldData(" + worldID + "): key has not found!");
            return null;
        }

        return data;
    }

    public List<WorldData> GetWorldList()
    {
        return new List<WorldData>(m_WorldDataDict.Values);
    }

    #endregion


    #region UserTerrKLand Method
    /*ㅡㅡㅡㅡㅡㅡㅡㅡㅡ
    * TerritoryKingdomLand process method
    * ==========================================================*/

    public void ClearUserTerrKLandData()
    {
        m_UserTerrKingdomLandDataDict.Clear();
    }

    public void AddUserTerrKLandData(KingdomData.LandData data)
    {
        if (m_UserTerrKingdomLandDataDict.ContainsKey(data.TerritoryID))
        {
            GL.Inst.DebugLogWarning("UserInfoData::AddUserTerrKLandData(" + data.TerritoryID + ") key has already existed!");
            return;
        }

        m_UserTerrKingdomLandDataDict.Add(data.TerritoryID, data);
    }

    public KingdomData.LandData GetUserTerrKLandData(long territoryID)
    {
        KingdomData.LandData data = null;

        // Unlike the other getters, a missing territory returns null without logging a warning.
        m_UserTerrKingdomLandDataDict.TryGetValue(territoryID, out data);

        return data;
    }

    public int GetUserTerrKLandCount()
    {
        return m_UserTerrKingdomLandDataDict.Count;
    }

    public int GetUserTerrKLandCount(GLEnum.KingdomLandType landType)
    {
        // Both count overloads build the filtered and sorted list and return its size, so each
        // call scans every land entry.
        return GetUserTerrKLandList(landType).Count;
    }

    public int GetUserTerrKLandResourceVilCount()
    {
        return GetUserTerrKLandResourceVilList().Count;
    }

    public List<KingdomData.LandData> GetUserTerrKLandList(GLEnum.KingdomLandType landType)
    {
        // The values are copied before filtering, and the result is ordered by LandData's own
        // comparison through List.Sort.
        List<KingdomData.LandData> sourceList = new List<KingdomData.LandData>(m_UserTerrKingdomLandDataDict.Values);
        List<KingdomData.LandData> result = new List<KingdomData.LandData>();

        foreach (KingdomData.LandData data in sourceList)
        {
            if (data.LandType == landType)
                result.Add(data);
        }

        result.Sort();

        return result;
    }

    public List<KingdomData.LandData> GetUserTerrKLandResourceVilList()
    {
        List<KingdomData.LandData> sourceList = new List<KingdomData.LandData>(m_UserTerrKingdomLandDataDict.Values);
        List<KingdomData.LandData> result = new List<KingdomData.LandData>();

        foreach (KingdomData.LandData data in sourceList)
        {
            // Selects land entries flagged as resource villages, whatever their LandType, and
            // sorts them the same way.
            if (data.IsResourceVil == true)
                result.Add(data);
        }

        result.Sort();

        return result;
    }

    #endregion
    #region UserQuest Method
    /*ㅡㅡㅡㅡㅡㅡㅡㅡㅡ
     * UserQuest process method
     * ==========================================================*/

    public void ClearUserQuestData()
    {
        m_UserQuestDataDict.Clear();
    }

    public void AddUserQuestData(UserQuestData data)
    {
        // Keyed by OrderedID. A duplicate keeps the first quest and logs a warning.
        if (m_UserQuestDataDict.ContainsKey(data.OrderedID))
        {
            GL.Inst.DebugLogWarning("UserInfoData::AddUserQuestData(" + data.OrderedID + ") key has already existed!");
            return;
        }

        data.UserInfoData = this;
        m_UserQuestDataDict.Add(data.OrderedID, data);
    }

    public UserQuestData GetUserQuestData(long orderedID)
    {
        UserQuestData data = null;

        if (!m_UserQuestDataDict.TryGetValue(orderedID, out data))
        {
            GL.Inst.DebugLogWarning("UserInfoData::GetUserQuestData(" + orderedID + "): key has not found!");
            return null;
        }

        return data;
    }

    public int GetUserQuestCount()
    {
        return m_UserQuestDataDict.Count;
    }

    private void SetQuestChapter()
    {
        // Stores the chapter for the highest finished main mission into ConfigData. It depends on
        // the whole quest list being loaded, which is why ExtractUserQuestList calls it only after
        // the loop.
        DM.Inst.ConfigData.LastMainQuestChapter = DM.Inst.GetMainStartIntro(GetLastMainMissionID());
    }

    public UserQuestData GetMainQuestData()
    {
        UserQuestData findData = null;

        // Searches only New quests that are not merchant quests. Both the quest ID and the mission
        // ID must match the ManageData values, otherwise null is returned.
        List<UserQuestData> dataList = GetUserQuestList(GLEnum.QuestProgressType.New, false);
        foreach(UserQuestData data in dataList)
        {
            if( data.QuestData.ID == DM.Inst.ManageData.PrimaryQuestID )
            {
                if( data.MissionID == DM.Inst.ManageData.PrimaryQuestMissionID )
                {
                    findData = data;
                    break;
                }
            }
        }

        return findData;
    }

    public UserQuestData GetMainQuestDataForVN()
    {
        UserQuestData findData = null;

        // Matches on quest ID alone, across every progress state. Dictionary enumeration order
        // decides which quest is returned when several share the ID.
        foreach (UserQuestData data in m_UserQuestDataDict.Values)
        {
            if (data.QuestData.ID == DM.Inst.ManageData.PrimaryQuestID)
            {
                findData = data;
                break;
            }
        }

        return findData;
    }

    public int GetLastMainMissionID()
    {
        // Returns the largest MissionID among finished main quests, or 0 when there are none. For
        // example, finished missions 3, 7 and 5 give 7. Entries with no QuestData are skipped.
        int missionID = 0;

        foreach (UserQuestData data in m_UserQuestDataDict.Values)
        {
            if (data == null || data.QuestData == null)
                continue;

            if (data.QuestData.QuestType == GLEnum.QuestType.Main && data.IsFinish == true)
            {
                missionID = Mathf.Max(missionID, data.MissionID);
            }
        }

        return missionID;
    }

    public bool IsClearMainMissionID(int questID, int missionID)
    {
        // True only for a finished main quest whose quest ID and mission ID both match. Unfinished
        // or non-main quests never count.
        foreach (UserQuestData data in m_UserQuestDataDict.Values)
        {
            if (data == null || data.QuestData == null)
                continue;

            if (data.QuestData.QuestType == GLEnum.QuestType.Main && data.IsFinish == true)
            {
                if (data.QuestData.ID == questID && data.MissionID == missionID)
                    return true;
            }
        }

        return false;
    }

    public bool IsQuestComplete(GLEnum.QuestType questType)
    {
        // Returns true when every valid quest of the type has DailyQuestType AllComplete. An empty
        // list also returns true, because no element fails the test.
        List<UserQuestData> userQuestList = GetUserQuestValidList(questType);
        foreach(UserQuestData data in userQuestList)
        {
            if(data.QuestData.DailyQuestType != GLEnum.DailyQuestType.AllComplete)
            {
                return false;
            }
        }

        return true;
    }

    public List<UserQuestData> GetUserQuestList(GLEnum.QuestProgressType progressType, bool includeTimeoutData)
    {
        // Passing Normal selects every quest that is not a merchant quest, so this overload never
        // returns merchant quests.
        return GetUserQuestList(progressType, GLEnum.DailyQuestType.Normal, includeTimeoutData);
    }

    public List<UserQuestData> GetUserQuestList(GLEnum.QuestProgressType progressType, GLEnum.DailyQuestType dailyType, bool includeTimeoutData)
    {
        List<UserQuestData> result = new List<UserQuestData>();

        foreach (UserQuestData data in m_UserQuestDataDict.Values)
        {
            if (data.ProgressType != progressType)
                continue;

            // For Ordered and Reward, quests whose IsQuestProgressive is false are dropped unless
            // timed-out data is requested. New and other states keep them.
            if ((progressType == GLEnum.QuestProgressType.Ordered) || (progressType == GLEnum.QuestProgressType.Reward))
            {
                if ((includeTimeoutData == false) && (data.IsQuestProgressive == false))
                    continue;

                // Any dailyType other than Merchant acts as "everything but merchant quests". Only
                // the Merchant value narrows the result to Daily quests of that type. Both
                // branches apply the same rule.
                if (dailyType == GLEnum.DailyQuestType.Merchant)
                {
                    if (data.QuestData.QuestType == GLEnum.QuestType.Daily && data.QuestData.DailyQuestType == dailyType)
                        result.Add(data);
                }
                else
                {
                    if (data.QuestData.DailyQuestType != GLEnum.DailyQuestType.Merchant)
                        result.Add(data);
                }
            }
            else
            {
                if (dailyType == GLEnum.DailyQuestType.Merchant)
                {
                    if (data.QuestData.QuestType == GLEnum.QuestType.Daily && data.QuestData.DailyQuestType == dailyType)
                        result.Add(data);
                }
                else
                {
                    if (data.QuestData.DailyQuestType != GLEnum.DailyQuestType.Merchant)
                        result.Add(data);
                }
            }
        }

        return result;
    }

    public List<UserQuestData> GetUserQuestList(GLEnum.QuestProgressType progressType, GLEnum.QuestType questType, bool includeTimeoutData)
    {
        // Filters by progress state and quest type, and always excludes merchant quests.
        // Non-progressive Ordered and Reward quests are dropped unless includeTimeoutData is true.
        List<UserQuestData> result = new List<UserQuestData>();

        foreach (UserQuestData data in m_UserQuestDataDict.Values)
        {
            if (progressType != data.ProgressType)
                continue;

            if ((progressType == GLEnum.QuestProgressType.Ordered) || (progressType == GLEnum.QuestProgressType.Reward))
            {
                if (includeTimeoutData == false && data.IsQuestProgressive == false)
                    continue;

                if (questType == data.QuestData.QuestType && data.QuestData.DailyQuestType != GLEnum.DailyQuestType.Merchant)
                    result.Add(data);
            }
            else
            {
                if (questType == data.QuestData.QuestType && data.QuestData.DailyQuestType != GLEnum.DailyQuestType.Merchant)
                    result.Add(data);
            }
        }

        return result;
    }

    // 타입으로 지금 받기, 진행중, 수령 대기를 하나로 묶음
    public List<UserQuestData> GetUserQuestValidList(GLEnum.QuestType questType)
    {
        return GetUserQuestValidList(new GLEnum.QuestType[] { questType });
    }

    public List<UserQuestData> GetUserQuestValidList(params GLEnum.QuestType[] questTypeArray)
    {
        // Gathers the Reward, New and Ordered quests for each type, with timed-out ones excluded.
        // The final Sort replaces the gathering order with UserQuestData's own ordering.
        List<UserQuestData> resultList = new List<UserQuestData>();

        foreach(GLEnum.QuestType questType in questTypeArray)
        {
            resultList.AddRange(GetUserQuestList(GLEnum.QuestProgressType.Reward, questType, false));
            resultList.AddRange(GetUserQuestList(GLEnum.QuestProgressType.New, questType, false));
            resultList.AddRange(GetUserQuestList(GLEnum.QuestProgressType.Ordered, questType, false));
        }

        resultList.Sort();

        return resultList;
    }

    // 미션 - 음식상인의 의뢰 (음식상인의 의뢰) 퀘스트 목록 가져오기
    public List<UserQuestData> GetUserMerchantQuestValidList()
    {
        // The merchant counterpart of GetUserQuestValidList. It uses the dailyType overload with
        // Merchant, so only Daily merchant quests in those three states are returned, sorted.
        List<UserQuestData> resultList = new List<UserQuestData>();

        resultList.AddRange(GetUserQuestList(GLEnum.QuestProgressType.Reward, GLEnum.DailyQuestType.Merchant, false));
        resultList.AddRange(GetUserQuestList(GLEnum.QuestProgressType.New, GLEnum.DailyQuestType.Merchant, false));
        resultList.AddRange(GetUserQuestList(GLEnum.QuestProgressType.Ordered, GLEnum.DailyQuestType.Merchant, false));

        resultList.Sort();

        return resultList;
    }

    public bool IsUserQuestReward(GLEnum.QuestType[] questTypeArray)
    {
        // True when at least one progressive quest of any listed type is waiting in the Reward
        // state.
        List<UserQuestData> resultList = new List<UserQuestData>();

        foreach (GLEnum.QuestType questType in questTypeArray)
        {
            resultList.AddRange(GetUserQuestList(GLEnum.QuestProgressType.Reward, questType, false));
        }

        return resultList.Count >0;
    }

    public List<UserQuestData> GetUserQuestReplayList()
    {
        List<UserQuestData> result = new List<UserQuestData>();

        // Collects only quests in the Finish state, sorted by UserQuestData's comparison.
        foreach (UserQuestData data in m_UserQuestDataDict.Values)
        {
            if (data.ProgressType != GLEnum.QuestProgressType.Finish)
                continue;

            result.Add(data);
        }

        result.Sort();

        return result;
    }

    #endregion
    #region QuestCountDict Method
    /*ㅡㅡㅡㅡㅡㅡㅡㅡㅡ
    * QuestCountDict Data process method
    * ==========================================================*/

    public void ClearQuestCountDict()
    {
        m_UserQuestCountDict.Clear();
    }

    public void AddQuestCount(GLEnum.QuestProgressType progressType, int count)
    {
        // Removing before adding makes this a replace, so a repeated type keeps the newest count
        // without Add throwing on a duplicate key.
        if (m_UserQuestCountDict.ContainsKey(progressType))
            m_UserQuestCountDict.Remove(progressType);

        m_UserQuestCountDict.Add(progressType, count);
    }

    public int GetQuestCount(GLEnum.QuestProgressType progressType)
    {
        int count = 0;

        // A type with no stored count yields 0, because TryGetValue leaves the out value at
        // default.
        m_UserQuestCountDict.TryGetValue(progressType, out count);

        return count;
    }

    #endregion

    #region UserMessage Method
    /*ㅡㅡㅡㅡㅡㅡㅡㅡㅡ
     * UserMessage process method
     * ==========================================================*/

    public void ClearUserMessageData()
    {
        m_UserMessageDataDict.Clear();
    }

    public void AddUserMessageData(UserMessageData data)
    {
        // Keyed by MessageID. A duplicate is logged and ignored, and the first message is kept.
        if (m_UserMessageDataDict.ContainsKey(data.MessageID))
        {
            GL.Inst.DebugLogWarning("UserInfoData::AddUserMessageData(" + data.MessageID + ") key has already existed!");
            return;
        }

        data.UserInfoData = this;
        m_UserMessageDataDict.Add(data.MessageID, data);
    }

    public UserMessageData GetUserMessageData(long messageID)
    {
        UserMessageData data = null;

        if (!m_UserMessageDataDict.TryGetValue(messageID, out data))
        {
            GL.Inst.DebugLogWarning("UserInfoData::GetUserMessageData(" + messageID + "): key has not found!");
            return null;
        }

        return data;
    }

    public bool HasUserMessageData(long messageID)
    {
        return m_UserMessageDataDict.ContainsKey(messageID);
    }

    public bool RemoveUserMessageData(long messageID)
    {
        return m_UserMessageDataDict.Remove(messageID);
    }

    public List<UserMessageData> GetUserMessageDataList()
    {
        // Returns the sorted messages with a DateSplite entry inserted wherever
        // TimeMgr.DateDayDiff reports true between two neighbours. Each separator carries the
        // CreatedTime of the message after it. The first message never gets one, because
        // prevCreatedTime starts at default.
        List<UserMessageData> result = new List<UserMessageData>(m_UserMessageDataDict.Values);
        result.Sort();

        UserMessageData prevMsgData = null;
        DateTime prevCreatedTime = new DateTime();
        int add = 0;
        List<int> insertIndexList = new List<int>();
        List<UserMessageData> insertMsgDataList = new List<UserMessageData>();
        // Insert positions are computed in one pass and applied afterwards. Each earlier separator
        // shifts later ones by one, which is what add tracks. For example, with A, B on day 1, C
        // on day 2 and D on day 3, the positions are 2 and 4, giving A, B, S, C, S, D.
        for (int i = 0, max = result.Count; i < max; ++i)
        {
            prevMsgData = result[i];
            if (prevCreatedTime != default(DateTime) && GL.Inst.TimeMgr.DateDayDiff(prevCreatedTime, prevMsgData.CreatedTime) == true)
            {
                UserMessageData tmpMsg = new UserMessageData();
                tmpMsg.MessageType = GLEnum.MessageType.DateSplite;
                tmpMsg.CreatedTime = prevMsgData.CreatedTime;
                insertIndexList.Add(i + add);
                insertMsgDataList.Add(tmpMsg);
                ++add;
            }
            prevCreatedTime = prevMsgData.CreatedTime;
        }
        for (int i = 0, max = insertIndexList.Count; i < max; ++i)
        {
            result.Insert(insertIndexList[i], insertMsgDataList[i]);
        }
        return result;
    }

    public UserMessageData GetNextUserMessageData(GLEnum.MessageKeepFlag keepFlag, long messageID, bool isNext)
    {
        List<UserMessageData> sortList = null;

        // Normal reads the inbox and Keep reads kept messages. Any other flag returns null.
        switch (keepFlag)
        {
            case GLEnum.MessageKeepFlag.Normal:
                sortList = new List<UserMessageData>(m_UserMessageDataDict.Values);
                break;
            case GLEnum.MessageKeepFlag.Keep:
                sortList = new List<UserMessageData>(m_KeepingMessageDataDict.Values);
                break;
            default:
                break;
        }

        if (sortList == null)
            return null;

        sortList.Sort();

        int max = sortList.Count;
        // If the ID is not found, findIndex stays 0, so "next" returns the second message and
        // "previous" returns null.
        int findIndex = 0;

        UserMessageData tmpMsgData = null;
        for (int i = 0; i < max; ++i)
        {
            tmpMsgData = sortList[i];
            if (tmpMsgData.MessageID == messageID)
            {
                findIndex = i;
                break;
            }
        }

        // Returns null at either end of the sorted list instead of wrapping around.
        if (isNext)
            return (findIndex == max - 1) ? null : sortList[findIndex + 1];
        else
            return (findIndex == 0) ? null : sortList[findIndex - 1];
    }

    /// <summary>
    /// 보관중인 쪽지의 형식
    /// </summary>

    public void ClearKeepingMessageData()
    {
        m_KeepingMessageDataDict.Clear();
    }

    public void AddKeepingMessageData(UserMessageData data)
    {
        if (m_KeepingMessageDataDict.ContainsKey(data.MessageID))
        {
            GL.Inst.DebugLogWarning("UserInfoData::AddKeepingMessageData(" + data.MessageID + ") key has already existed!");
            return;
        }

        data.UserInfoData = this;
        // Setting the keep flag on the same object means a message moved by ExtractKeepingMessage
        // now reports itself as kept.
        data.MessageKeepFlag = GLEnum.MessageKeepFlag.Keep;

        m_KeepingMessageDataDict.Add(data.MessageID, data);
    }

    public UserMessageData GetKeepingMessageData(long messageID)
    {
        UserMessageData data = null;

        if (!m_KeepingMessageDataDict.TryGetValue(messageID, out data))
        {
            GL.Inst.DebugLogWarning("UserInfoData::GetKeepingMessageData(" + messageID + "): key has not found!");
            return null;
        }

        return data;
    }

    public bool HasKeepingMessageData(long messageID)
    {
        return m_KeepingMessageDataDict.ContainsKey(messageID);
    }

    public bool RemoveKeepingMessageData(long messageID)
    {
        return m_KeepingMessageDataDict.Remove(messageID);
    }

    public List<UserMessageData> GetKeepingMessageDataList()
    {
        List<UserMessageData> result = new List<UserMessageData>(m_KeepingMessageDataDict.Values);
        result.Sort();

        return result;
    }

    public int GetKeepingMessageCount()
    {
        return m_KeepingMessageDataDict.Count;
    }

    #endregion

    #region MessageData Method
    /*ㅡㅡㅡㅡㅡㅡㅡㅡㅡ
    * UserMessageData process method
    * ==========================================================*/

    public void ClearMessageCountDict()
    {
        m_UserMessageCountDict.Clear();
    }

    public void AddMessageCount(GLEnum.MessageGroupType groupType, GLEnum.MessageType messageType, GLEnum.MessageState messageState, int count)
    {
        Dictionary<GLEnum.MessageType,
                   Dictionary<GLEnum.MessageState, int>> dataDict = null;
        Dictionary<GLEnum.MessageState, int> dataInfo = null;

        // Missing group and type levels are created before writing, so a first count for any
        // combination always succeeds.
        if( false == m_UserMessageCountDict.TryGetValue(groupType, out dataDict) )
        {
            dataDict = new Dictionary<GLEnum.MessageType, Dictionary<GLEnum.MessageState, int>>();
            m_UserMessageCountDict.Add(groupType, dataDict);
        }

        if( false == dataDict.TryGetValue(messageType, out dataInfo) )
        {
            dataInfo = new Dictionary<GLEnum.MessageState, int>();
            dataDict.Add(messageType, dataInfo);
        }

        // The existing count for this state is replaced, not summed.
        if (dataInfo.ContainsKey(messageState))
            dataInfo.Remove(messageState);

        dataInfo.Add(messageState, count);
    }

    public int GetMessageCount(GLEnum.MessageState messageState)
    {
        int resultCount = 0;

        // Sums the state's count over every group and message type. For example, 2 unread in one
        // group and 3 in another give 5.
        foreach(GLEnum.MessageGroupType groupType in m_UserMessageCountDict.Keys)
        {
            resultCount += GetMessageCount(groupType, messageState);
        }

        return resultCount;
    }

    public int GetMessageCount(GLEnum.MessageGroupType groupType, GLEnum.MessageState messageState)
    {
        Dictionary<GLEnum.MessageType, 
                   Dictionary<GLEnum.MessageState, int>> dataDict = null;

        int resultCount = 0;
        int messageCount = 0;

        // An unknown group gives 0. Message types that lack the state are skipped rather than
        // counted as zero entries.
        if (false == m_UserMessageCountDict.TryGetValue(groupType, out dataDict))
        {
            return resultCount;
        }

        foreach (Dictionary<GLEnum.MessageState, int> tmpInfoList in dataDict.Values)
        {
            if (tmpInfoList.TryGetValue(messageState, out messageCount))
            {
                resultCount += messageCount;
            }
        }

        return resultCount;
    }

    public int GetMessageCount(GLEnum.MessageGroupType groupType, GLEnum.MessageType messageType, GLEnum.MessageState messageState)
    {
        Dictionary<GLEnum.MessageType,
                   Dictionary<GLEnum.MessageState, int>> dataDict = null;
        Dictionary<GLEnum.MessageState, int> dataInfo = null;

        int resultCount = 0;

        if (false == m_UserMessageCountDict.TryGetValue(groupType, out dataDict))
        {
            return resultCount;
        }

        if (false == dataDict.TryGetValue(messageType, out dataInfo))
        {
            return resultCount;
        }

        // A missing state leaves resultCount at 0 through TryGetValue's default.
        dataInfo.TryGetValue(messageState, out resultCount);

        return resultCount;
    }
    #endregion

    #region UserRaking Method
    /*ㅡㅡㅡㅡㅡㅡㅡㅡㅡ
     * UserRanking process method
     * ==========================================================*/

    public void ClearUserRankingData()
    {
        m_UserRankingDataDict.Clear();
    }

    public void ClearUserRankingData(GLEnum.RankingType rankingType)
    {
        // Drops only one ranking type's list, so a reload of one board leaves the others intact.
        m_UserRankingDataDict.Remove(rankingType);
    }

    public void AddUserRankingData(GLEnum.RankingType rankingType, UserRankingData data)
    {
        List<UserRankingData> rankingList = null;

        // Creates the list the first time a type is seen, then appends without checking for
        // duplicates.
        if (!m_UserRankingDataDict.TryGetValue(rankingType, out rankingList))
        {
            rankingList = new List<UserRankingData>();
            m_UserRankingDataDict.Add(rankingType, rankingList);
        }

        rankingList.Add(data);
    }

    public List<UserRankingData> GetUserRankingDataList(GLEnum.RankingType rankingType, GLEnum.RankingDataType rankingDataType)
    {
        // Returns null when the type was never loaded, but an empty list when it was loaded and
        // nothing matches the data type. Callers can tell the two cases apart.
        if( m_UserRankingDataDict.ContainsKey(rankingType) )
        {
            List<UserRankingData> resultList = new List<UserRankingData>();
            foreach(UserRankingData data in m_UserRankingDataDict[rankingType])
            {
                if (data.RankingDataType == rankingDataType)
                    resultList.Add(data);
            }

            return resultList;
        }

        return null;
    }

    #endregion

    #region FBInvitationData Method
    /*ㅡㅡㅡㅡㅡㅡㅡㅡㅡ
     * FBInvitationData process method
     * ==========================================================*/

    public void ClearFBInvitationData()
    {
        m_FBInvitationDataDict.Clear();
    }

    public void AddFBInvitationData(FBInvitationData data)
    {
        // Keyed by InvitationID. A repeat is logged and the first record kept.
        if (m_FBInvitationDataDict.ContainsKey(data.InvitationID))
        {
            GL.Inst.DebugLogWarning("UserInfoData::AddFBInvitationData(" + data.InvitationID + ") key has already existed!");
            return;
        }

        m_FBInvitationDataDict.Add(data.InvitationID, data);

    }

    /// <summary>
    /// 초대 제외 리스트 함수: 유저가 아직 초대를 받지 않았을 때 서버에 보내주는 유저 리스트 ID 값 Get 함수
    /// </summary>
    public List<long> GetFBInvitationExcludeIDList()
    {
        // Only invitations whose ProgressValue is still below 1 contribute, and each adds its
        // invitee's Facebook ID. Finished invitations drop out of the list.
        List<long> resultList = new List<long>();

        foreach(FBInvitationData data in m_FBInvitationDataDict.Values)
        {
            if(data.ProgressValue < 1f)
            {
                resultList.Add(data.InviteeFacebookID);
            }
        }

        return resultList;
    }

    public int GetFBInvitationCurrCount()
    {
        int count = 0;

        // Sums InvitationCount over the same unfinished invitations. For example, two open records
        // with counts 1 and 2 give 3.
        foreach (FBInvitationData data in m_FBInvitationDataDict.Values)
        {
            if(data.ProgressValue < 1.0f)
            {
                count += data.InvitationCount;
            }
        }

        return count;
    }
    #endregion

    #region FamilyData Method
    /*ㅡㅡㅡㅡㅡㅡㅡㅡㅡ
     * KingdomFamilyData process method
     * ==========================================================*/
    /// <summary>
    /// FamilyData
    /// </summary>

    public void ClearFamilyData()
    {
        m_FamilyDataDict.Clear();
    }

    public void AddFamilyData(KingdomData.FamilyData familyData)
    {
        // Keyed by the family member's UserID. A duplicate is logged and ignored.
        long userID = familyData.UserID;
        if (m_FamilyDataDict.ContainsKey(userID))
        {
            GL.Inst.DebugLogWarning("UserInfoData::AddFamilyLandData(" + userID + ") key has already existed!");
            return;
        }

        m_FamilyDataDict.Add(userID, familyData);
    }

    /// <summary>
    /// 가족 정보 삭제 (Agree)
    /// </summary>
    public void RemoveFamilyData(long familyID)
    {
        // Removing an ID that is not present does nothing.
        if (m_FamilyDataDict.ContainsKey(familyID))
        {
            m_FamilyDataDict.Remove(familyID);
        }
    }

    public void ExtractDeleteFamilyList(List<long> familyIDList)
    {
        // Each ID is removed from the family dictionary and its FamilyState set to None in the
        // current kingdom, current territory and land entries, so no copy still shows the
        // relationship.
        foreach (long userID in familyIDList)
        {
            RemoveFamilyData(userID);
            ChangeFamilyStateData(userID, GLEnum.FamilyState.None);
        }
    }

    public List<KingdomData.FamilyData> GetFamilyLandDataList()
    {
        return new List<KingdomData.FamilyData>(m_FamilyDataDict.Values);
    }

    public List<FamilyData.FamilyMgrData> GetFamilyMgrDataList()
    {
        return m_FamilyData.GetFamilyMgrDataList();
    }

    //반드시 갱신해 주는 함수 실행 이후 가능한 작업임
    public List<FamilyData.FamilyMgrReqData> GetFamilyMgrReqDataList()
    {
        return m_FamilyData.GetFamilyMgrReqDataList();
    }

    //갱신 이전에 Agree 작업에 따라서 수정해 주는 작업
    public void RemoveFamilyMgrReqData(long familyID)
    {
        m_FamilyData.RemoveFamilyMgrReqData(familyID);
    }

    public int GetSignalLightData(GLEnum.SignalLightType type)
    {
        return m_FamilyData.GetSignalLightData(type);
    }

    #endregion

    #region NotifyData
    /// <summary>
    /// NotifyData
    /// </summary>

    // 모든 NotifyData 초기화
    public void InitNotifyData()
    {
        GL.Inst.NotifyMgr.InitNotifyData();
    }

    // 모든 NotifyData 비워줌
    public void ClearAllNotifyData()
    {
        GL.Inst.NotifyMgr.ClearNotifyData();
    }

    // 파싱된 NotifyData 추가.
    public void AddNotifyData(GLEnum.CompleteType notifyType, int notifyVariable, string notifyTerritoryName, string notifyEndTime)
    {
        GL.Inst.NotifyMgr.SetActionTime(notifyType, notifyVariable, notifyTerritoryName, notifyEndTime);
    }

    #endregion

    #region HeroCollectionReward
    /*ㅡㅡㅡㅡㅡㅡㅡㅡㅡ
     * HeroCollectionReward process method
     * ==========================================================*/
    public void ClearHeroCollectionRewardData()
    {
        m_HeroCollectionRewardList.Clear();
    }

    public void AddHeroCollectionRewardData(int grade)
    {
        // Grades are stored once. Repeated reward messages for the same grade leave the list
        // unchanged.
        if (m_HeroCollectionRewardList.Contains(grade))
            return;

        m_HeroCollectionRewardList.Add(grade);
    }

    public bool IsHeroCollectionReward(int grade)
    {
        foreach(int gradeValue in m_HeroCollectionRewardList)
        {
            if (gradeValue == grade)
                return true;
        }

        return false;
    }

    public int MaxHeroLevelCollectionReward()
    {
        // Starts at 1 and raises it to the largest RewardTarget among OpenCollectHeroSkill rewards
        // of each recorded grade. For example, grades whose skill rewards target 5 and 8 give 8.
        // Other reward types are ignored.
        int maxLevel = 1;


        foreach (int grade in m_HeroCollectionRewardList)
        {
            // grade의 영웅 컬렉션 레벨 리스트 가져오기
            List<ManageInfoData.HeroGradeCollectRewardData> dataList = DM.Inst.ManageData.GetHeroGradeCollectRewardDataList(grade);
            foreach (ManageInfoData.HeroGradeCollectRewardData data in dataList)
            {
                GLEnum.QuestRewardType rewardType = (GLEnum.QuestRewardType)data.RewardType;
                if(rewardType == GLEnum.QuestRewardType.OpenCollectHeroSkill)
                {
                    // 치환되어 내려온 값 중 스킬을 오픈시켜주는 경우의 레벨로 바꿔주기
                    maxLevel = System.Math.Max(maxLevel, data.RewardTarget);
                }
            }
        }

        return maxLevel;
    }

    #endregion

    #region Collection Data

    /// <summary>
    /// A value pair of Type and Step. Instances with equal fields are found in m_CollectionDataSet
    /// because the set uses default struct equality.
    /// </summary>
    public struct CollectionData : IEqualityComparer<CollectionData>
    {
        public int Type;
        public int Step;

        public CollectionData(int type, int step)
        {
            Type = type;
            Step = step;
        }

        public int GetHashCode(CollectionData co)
        {
            return co.Type.GetHashCode() ^ co.Step.GetHashCode();
        }

        public bool Equals(CollectionData x1, CollectionData x2)
        {
            if (object.ReferenceEquals(x1, x2))
            {
                return true;
            }
            else if (object.ReferenceEquals(x1, null) || object.ReferenceEquals(x2, null))
            {
                return false;
            }
            return x1.Type == x2.Type && x1.Step == x2.Step;
        }
    }
    public void ClearCollectionData()
    {
        m_CollectionDataSet.Clear();
    }

    public void AddCollectionCollectionData(int type, int step)
    {
        var co = new CollectionData(type, step);
        // Contains is checked first, although HashSet.Add already ignores an equal value, so
        // adding the same pair twice leaves one entry.
        if (!m_CollectionDataSet.Contains(co))
        {
            m_CollectionDataSet.Add(co);
        }
    }

    public bool IsCollectionCollectionData(int type, int step)
    {
        var co = new CollectionData(type, step);
        return m_CollectionDataSet.Contains(co);
    }

    #endregion

    #region UserVIP
    /*ㅡㅡㅡㅡㅡㅡㅡㅡㅡ
    * UserVIP process method
    * ==========================================================*/
    public void ClearUserVIPEffectData()
    {
        m_UserVIPEffectDict.Clear();
    }

    public void AddUserVIPEffectData(int buffType, double effectVal)
    {
        // The int from the server is cast straight to the enum. A type already stored is logged
        // and the first value kept. Use the Update or Append methods to change a value.
        GLEnum.VIPBuffEffectType effectType = (GLEnum.VIPBuffEffectType)buffType;

        if (m_UserVIPEffectDict.ContainsKey(effectType))
        {
            GL.Inst.DebugLogWarning("UserInfoData::AddUserVIPEffectData(" + effectType + ") key has already existed!");
            return;
        }

        m_UserVIPEffectDict.Add(effectType, effectVal);
    }

    public void AppendUserVIPEffectData(int buffType, double effectVal)
    {
        // Adds to the stored value, treating a missing type as 0. For example, 0.1 stored plus
        // 0.05 appended stores 0.15.
        UpdateUserVIPEffectData(buffType, GetUserVIPBuffEffectValue((GLEnum.VIPBuffEffectType)buffType) + effectVal);
    }

    public void UpdateUserVIPEffectData(int buffType, double effectVal)
    {
        GLEnum.VIPBuffEffectType effectType = (GLEnum.VIPBuffEffectType)buffType;

        // Inserts or overwrites, so this never hits the duplicate warning that
        // AddUserVIPEffectData logs.
        if (m_UserVIPEffectDict.ContainsKey(effectType))
            m_UserVIPEffectDict[effectType] = effectVal;
        else
            m_UserVIPEffectDict.Add(effectType, effectVal);
    }

    public double GetUserVIPBuffEffectValue(GLEnum.VIPBuffEffectType effectType)
    {
        double effectValue = 0d;

        // An effect type that was never stored counts as 0, so callers can add it without checks.
        if (m_UserVIPEffectDict.TryGetValue(effectType, out effectValue))
            return effectValue;

        return 0d;
    }
    #endregion

    #region Shrine Data
    /*ㅡㅡㅡㅡㅡㅡㅡㅡㅡ
     * ShrineQuestData process method
     * ==========================================================*/

    public void ClearShrineQuestData()
    {
        m_ShrineQuestDataDict.Clear();
    }

    public void AddShrineQuestData(UserQuestData data)
    {
        // Shrine quests are keyed by OrderedID in their own dictionary, apart from the user quest
        // dictionary, with the same duplicate rule.
        if (m_ShrineQuestDataDict.ContainsKey(data.OrderedID))
        {
            GL.Inst.DebugLogWarning("UserInfoData::AddShrineQuestData(" + data.OrderedID + ") key has already existed!");
            return;
        }

        data.UserInfoData = this;
        m_ShrineQuestDataDict.Add(data.OrderedID, data);
    }

    public UserQuestData GetShrineQuestData(long orderedID)
    {
        UserQuestData data = null;

        if (!m_ShrineQuestDataDict.TryGetValue(orderedID, out data))
        {
            GL.Inst.DebugLogWarning("UserInfoData::GetShrineQuestData(" + orderedID + "): key has not found!");
            return null;
        }

        return data;
    }

    public List<UserQuestData> GetShrineQuestDataList()
    {
        // A sorted copy of the values, ordered by UserQuestData's comparison.
        List<UserQuestData> result = new List<UserQuestData>(m_ShrineQuestDataDict.Values);
        result.Sort();

        return result;
    }

    #endregion

    #region OtherDataChangedById
    /*ㅡㅡㅡㅡㅡㅡㅡㅡㅡ
    * 일정데이터Action으로 다른 Data속에 있는 데이터 일치화 process method
    * ==========================================================*/

    public void ChangeCurrTerritoryName(string territoryName)
    {
        // Requires the current territory to be loaded, since CurrTerritoryData is used without a
        // null check. The display values get the name wrapped in double quotes, while the kingdom
        // and action data receive the raw name.
        CurrTerritoryData.NameValue = string.Format("\"{0}\"", territoryName);

        if (m_CurrKingdomID != -1)
            CurrKingdomData.ChangeCurrTerritoryName(territoryName);

        // Only the first land entry flagged as the current territory is updated.
        foreach (KingdomData.LandData landData in m_UserTerrKingdomLandDataDict.Values)
        {
            if (landData.IsCurrentTerritory)
            {
                landData.TerritoryNameValue = string.Format("\"{0}\"", territoryName);
                break;
            }
        }

        if (KingdomActionData != null)
        {
            KingdomActionData.UpdateTerrName(m_CurrTerritoryID, territoryName);
        }

        if (m_TerritoryInfoUpdatedCallBack != null)
        {
            // 스크린샷 촬영 관련 콜백추가
            m_TerritoryInfoUpdatedCallBack();
        }
    }

    public void ChangeCurrTerritoryState(GLEnum.KingdomLandState state, DateTime startTime, long durationTime)
    {
        // Requires a loaded current territory. The same state, start time and duration are copied
        // to the kingdom and to the current-territory land entry so every view shows one timer.
        CurrTerritoryData.KingdomLandState  = state;
        CurrTerritoryData.StateStartTime    = startTime;
        CurrTerritoryData.StateDurationTime = durationTime;

        if (m_CurrKingdomID != -1)
            CurrKingdomData.ChangeCurrTerritoryState(state, startTime, durationTime);

        foreach( KingdomData.LandData landData in m_UserTerrKingdomLandDataDict.Values )
        {
            if (landData.IsCurrentTerritory)
            {
                landData.LandState = state;
                landData.StateStartTime = startTime;
                landData.StateDurationTime = durationTime;
                break;
            }
        }

        // 점령 작업이 끝나는 경우 거점 보호 종료
        if(state == GLEnum.KingdomLandState.Normal)
        {
            CurrTerritoryData.RemoveItemUsingData(GLEnum.ShopItemType.TerritoryProtection);
        }

        if (m_TerritoryInfoUpdatedCallBack != null)
        {
            // 스크린샷 촬영 관련 콜백추가
            m_TerritoryInfoUpdatedCallBack();
        }
    }

    /// <summary>
    /// The current TerritoryData is renamed only when it is the primary territory. The land entry
    /// is found by the primary ID either way.
    /// </summary>
    public void ChangePrimaryTerritoryName(string territoryName)
    {
        if (CurrTerritoryID == PrimaryTerritoryID)
            CurrTerritoryData.NameValue = string.Format("\"{0}\"", territoryName);

        foreach (KingdomData.LandData landData in m_UserTerrKingdomLandDataDict.Values)
        {
            if (landData.TerritoryID == PrimaryTerritoryID)
            {
                landData.TerritoryNameValue = string.Format("\"{0}\"", territoryName);
                break;
            }
        }

        if (KingdomActionData != null)
        {
            KingdomActionData.UpdateTerrName(CurrTerritoryID, territoryName);
        }

        if (m_TerritoryInfoUpdatedCallBack != null)
        {
            // 스크린샷 촬영 관련 콜백추가
            m_TerritoryInfoUpdatedCallBack();
        }
    }

    public void ChangeUserNickName(string nickName)
    {
        // The NickName setter raises nothing, so the user info callback is raised explicitly after
        // every copy has been updated.
        NickName = nickName;

        if (m_CurrKingdomID != -1)
            CurrKingdomData.ChangeUserNickName(nickName);

        foreach (KingdomData.LandData landData in m_UserTerrKingdomLandDataDict.Values)
        {
            // Every land entry flagged IsMine gets the new name, not just the first one.
            if (landData.IsMine)
                landData.UserNickName = nickName;
        }

        if (KingdomActionData != null)
        {
            KingdomActionData.UpdateUserNickName();
        }

        if (m_UserInfoDataUpdatedCallBack != null)
            m_UserInfoDataUpdatedCallBack();

        // The territory's building callback is raised too, because its display depends on the
        // nickname. It is skipped when no territory is loaded.
        if (CurrTerritoryData != null && CurrTerritoryData.TerritoryBuildingStatusChangedCallBack != null)
            CurrTerritoryData.TerritoryBuildingStatusChangedCallBack();
    }

    public void ChangeUserGuildName(long guildID, string guildName)
    {
        // Every land entry with the matching guild ID is renamed, since several may belong to the
        // same guild.
        if (m_CurrKingdomID != -1)
            CurrKingdomData.ChangeUserGuildName(guildID, guildName);

        foreach (KingdomData.LandData landData in m_UserTerrKingdomLandDataDict.Values)
        {
            if (landData.UserGuildID == guildID)
                landData.UserGuildName = guildName;
        }

        if (m_UserInfoDataUpdatedCallBack != null)
            m_UserInfoDataUpdatedCallBack();
    }

    public void ChangeUserGuildMark(long guildID, int guildMark)
    {
        // Same propagation as ChangeUserGuildName, but for the guild mark ID.
        if (m_CurrKingdomID != -1)
            CurrKingdomData.ChangeUserGuildMark(guildID, guildMark);

        foreach (KingdomData.LandData landData in m_UserTerrKingdomLandDataDict.Values)
        {
            if (landData.UserGuildID == guildID)
                landData.UserGuildMarkID = guildMark;
        }

        if (m_UserInfoDataUpdatedCallBack != null)
            m_UserInfoDataUpdatedCallBack();
    }

    public void ChangeUserGuildStatue(long guildID, int guildBuildingType)
    {
        // Same propagation, for the guild building type.
        if (m_CurrKingdomID != -1)
            CurrKingdomData.ChangeUserGuildStatue(guildID, guildBuildingType);

        foreach (KingdomData.LandData landData in m_UserTerrKingdomLandDataDict.Values)
        {
            if (landData.UserGuildID == guildID)
                landData.UserGuildBuildingType = guildBuildingType;
        }

        if (m_UserInfoDataUpdatedCallBack != null)
            m_UserInfoDataUpdatedCallBack();
    }

    public void ChangeFamilyStateData(string nickName, GLEnum.FamilyState state)
    {
        // Matches land entries by nickname. Every entry with that nickname changes state.
        if (m_CurrKingdomID != -1)
            CurrKingdomData.ChangeFamilyStateData(nickName, state);

        if (CurrTerritoryData != null)
            CurrTerritoryData.ChangeFamilyStateData(nickName, state);

        foreach (KingdomData.LandData landData in m_UserTerrKingdomLandDataDict.Values)
        {
            if (landData.UserNickName == nickName)
                landData.FamilyState = state;
        }
    }

    public void ChangeFamilyStateData(long userID, GLEnum.FamilyState state)
    {
        // The same update as the nickname overload, matched by user ID instead.
        if (m_CurrKingdomID != -1)
            CurrKingdomData.ChangeFamilyStateData(userID, state);

        if (CurrTerritoryData != null)
            CurrTerritoryData.ChangeFamilyStateData(userID, state);

        foreach (KingdomData.LandData landData in m_UserTerrKingdomLandDataDict.Values)
        {
            if (landData.UserID == userID)
                landData.FamilyState = state;
        }
    }

    /// <summary>
    /// /////////// 베트남 전용 코드 ///////////////
    /// </summary>
    public string GetVNReplacedString(string before)
    {
        // Null or empty input returns string.Empty rather than null.
        if (string.IsNullOrEmpty(before))
        {
            return string.Empty;
        }

        string result = before;

        // Each alias is replaced only when it is non-empty. String.Replace throws on an empty or
        // null search value, so an unset alias is skipped.
        if (!string.IsNullOrEmpty(DM.Inst.ManageData.VNNickNameAlias))
            result = result.Replace(DM.Inst.ManageData.VNNickNameAlias, NickName);

        if (!string.IsNullOrEmpty(DM.Inst.ManageData.VNTerrNameAlias))
            result = result.Replace(DM.Inst.ManageData.VNTerrNameAlias, PrimaryTerritoryName);

        return result;
    }

    public string GetVNContentsReplacedString(string before)
    {
        if (string.IsNullOrEmpty(before))
        {
            return string.Empty;
        }

        string result = before;

        // Same substitution as GetVNReplacedString, but each inserted value is wrapped in a
        // [FF9C00]…[-] colour tag so it shows highlighted in the UI text.
        if (!string.IsNullOrEmpty(DM.Inst.ManageData.VNNickNameAlias))
            result = result.Replace(DM.Inst.ManageData.VNNickNameAlias, string.Format("[FF9C00]{0}[-]", NickName));

        if (!string.IsNullOrEmpty(DM.Inst.ManageData.VNTerrNameAlias))
            result = result.Replace(DM.Inst.ManageData.VNTerrNameAlias, string.Format("[FF9C00]{0}[-]", PrimaryTerritoryName));

        return result;
    }

    public void ChangeUserSymbolData(int markID, int markColor, int flagID, int flagColor)
    {
        // The fields are written directly and no user-info callback is raised. Only the
        // territory's building callback is fired, and only when a territory is loaded.
        m_MarkID = markID;
        m_MarkColorID = markColor;
        m_FlagID = flagID;
        m_FlagColorID = flagColor;


        if (CurrTerritoryData != null && CurrTerritoryData.TerritoryBuildingStatusChangedCallBack != null)
            CurrTerritoryData.TerritoryBuildingStatusChangedCallBack();
    }

    #endregion
    /*ㅡㅡㅡㅡㅡㅡㅡㅡㅡ
     * Common process method
     * ==========================================================*/
    #region Common method

    public bool CanGoingWorld()
    {
        // 초보 킹덤에서 월드 진입 제한 처리 부분 ( 점령지갯수 or 점수 부족 )
        if (this.IsBeginnerKingdom)
        {
            // The message format receives the user's ranking point and ManageData's
            // KingdomTerritoryPoint as its two arguments. The alert is shown and false returned
            // whenever the kingdom type is Beginner.
            string titleString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BeginnerGoingWorldTitle);
            string formatString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BeginnerGoingWorldMessage);

            string returnString = string.Format(formatString, this.UserRankingPoint, DM.Inst.ManageData.KingdomTerritoryPoint);
            GL.Inst.ShowAlertPopup(titleString, returnString);
            return false;
        }
        else
        {
            return true;
        }
    }

    public void ExtractDiaCount(Dictionary<string, object> dataDict)
    {
        // Goes through the DiamondCount setter so the diamond callback fires.
        DiamondCount = JsonUtil.GetIntValue(dataDict, "DiamondCount");
    }

    public void ExtractVIPPoint(Dictionary<string, object> dataDict)
    {
        // Goes through the VIPPoint setter, so the level comparison and possible ChangeVIPLevel
        // happen here.
        VIPPoint = JsonUtil.GetIntValue(dataDict, "VIPPoint");
    }

    // Reputation process 가 따로 떨어져있어서 묶어서 처리해 줌
    public void ExtractReputationData(Dictionary<string, object> dataDict)
    {
        // Both values are stored before they are copied into the kingdom and own land entries,
        // which read them back through the properties.
        ReputationNameFmID = JsonUtil.GetLongValue(dataDict, "ReputationNameFmID");
        ReputationValue = JsonUtil.GetIntValue(dataDict, "ReputationValue");

        // 킹덤에 식별中  데이터 내의 명성치 최신화
        if (m_CurrKingdomID != -1)
            CurrKingdomData.ChangeReputationData(ReputationValue, ReputationNameFmID);

        // 영토에 식별中 거점이 있을 때 지역범위에서도 처리 작업 수행 - TerritoryData추가 기능
        foreach (KingdomData.LandData landData in m_UserTerrKingdomLandDataDict.Values)
        {
            if (landData.IsMine)
            {
                landData.ReputationValue = ReputationValue;
                landData.ReputationNameFmID = ReputationNameFmID;
            }
        }

        if (m_UserInfoDataUpdatedCallBack != null)
            m_UserInfoDataUpdatedCallBack();
    }

    public void ExtractPrimaryTerritoryData(Dictionary<string, object> dataDict)
    {
        PrimaryTerrCount = JsonUtil.GetIntValue(dataDict, "PrimaryTerrCount");
        // The time string is parsed with TimeMgr.ParseExact, the same as the other timestamp
        // fields in this class.
        PrimaryTerrTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "PrimaryTerrTime"));
    }

    public void ExtractTempleHeroUpdateTimeData(Dictionary<string, object> dataDict)
    {
        TempleHeroUpdateTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "TempleHeroUpdateTime"));
    }

    public void ExtractTerrArmUnitList(Dictionary<string, object> dataDict)
    {
        // Replaced with a new object on each call, so unit counts from an earlier call do not
        // carry over.
        m_ArmUnitTypeData = new ArmUnitTypeData();

        List<object> armUnitList = JsonUtil.GetListValue(dataDict, "ArmUnitList");

        foreach (Dictionary<string, object> armUnitData in armUnitList)
        {
            int unitType = JsonUtil.GetIntValue(armUnitData, "UnitType");
            long unitCount = JsonUtil.GetLongValue(armUnitData, "UnitCount");

            m_ArmUnitTypeData.AddArmUnitCount(unitType, unitCount);
        }
    }

    // 접속시 영토 Data 추출
    public void ExtractLordInfoData(Dictionary<string, object> dataDict)
    {
        // A new LordInfoData each call, so fields missing from the payload take whatever JsonUtil
        // returns for absent keys rather than old values.
        m_LordInfoData = new LordInfoData();

        m_LordInfoData.LordName = JsonUtil.GetStringValue(dataDict, "LordName");
        m_LordInfoData.GuildName = JsonUtil.GetStringValue(dataDict, "GuildName");

        m_LordInfoData.RankingID = JsonUtil.GetLongValue(dataDict, "RankingID");
        m_LordInfoData.RankingPoint = JsonUtil.GetLongValue(dataDict, "RankingPoint");
        m_LordInfoData.ReputationValue = JsonUtil.GetIntValue(dataDict, "ReputationValue");

        m_LordInfoData.ConstructionMaxCount = JsonUtil.GetIntValue(dataDict, "ConstructionMaxCount");
        m_LordInfoData.TechResearchMaxCount = JsonUtil.GetIntValue(dataDict, "TechResearchMaxCount");

        m_LordInfoData.HiringHeroCurrCount = JsonUtil.GetIntValue(dataDict, "HiringHeroCurrCount");
        m_LordInfoData.HiringHeroLineCount = JsonUtil.GetIntValue(dataDict, "HiringHeroLineCount");

        m_LordInfoData.KingdomResvilCurrCount = JsonUtil.GetIntValue(dataDict, "KingdomResvilCurrCount");
        m_LordInfoData.KingdomResvilMaxCount = JsonUtil.GetIntValue(dataDict, "KingdomResvilMaxCount");

        m_LordInfoData.KingdomSettleCurrCount = JsonUtil.GetIntValue(dataDict, "KingdomSettleCurrCount");
        m_LordInfoData.KingdomSettleMaxCount = JsonUtil.GetIntValue(dataDict, "KingdomSettleMaxCount");

        m_LordInfoData.KingdomShrineCurrCount = JsonUtil.GetIntValue(dataDict, "KingdomShrineCurrCount");

        m_LordInfoData.TerritoryNameValue   = JsonUtil.GetStringValue(dataDict, "TerritoryNameValue");
        m_LordInfoData.WorldAddress         = JsonUtil.GetIntValue(dataDict, "WorldAddress");
        m_LordInfoData.KingdomAddress       = JsonUtil.GetLongValue(dataDict, "KingdomAddress");
        m_LordInfoData.KingdomLandID        = JsonUtil.GetIntValue(dataDict, "KingdomLandID");
        m_LordInfoData.TerritoryCurrProsperity = JsonUtil.GetLongValue(dataDict, "TerritoryCurrProsperity");
        m_LordInfoData.TerritoryWallHitPoint= JsonUtil.GetIntValue(dataDict, "TerritoryWallHitPoint");
        m_LordInfoData.TerritoryHeroAllCount = JsonUtil.GetIntValue(dataDict, "TerritoryHeroAllCount");
        m_LordInfoData.TerritoryHeroMovableCount = JsonUtil.GetIntValue(dataDict, "TerritoryHeroMovableCount");
        
        List<object> armUnitList = JsonUtil.GetListValue(dataDict, "ArmUnitList");
        List<object> itemUsingList = JsonUtil.GetListValue(dataDict, "ItemUsingList");

        // Each entry adds its unit count to the new LordInfoData by unit type.
        foreach (Dictionary<string, object> armUnitData in armUnitList)
        {
            int unitType = JsonUtil.GetIntValue(armUnitData, "UnitType");
            long unitCount = JsonUtil.GetLongValue(armUnitData, "UnitCount");

            m_LordInfoData.AddArmUnitCount(unitType, unitCount);
        }

        foreach (Dictionary<string, object> usingData in itemUsingList)
        {
            long itemUsingID = JsonUtil.GetLongValue(usingData, "ItemUsingID");
            int  shopItemID = JsonUtil.GetIntValue(usingData, "ShopItemID");
            double itemCount = JsonUtil.GetDoubleValue(usingData, "ItemCount");
            DateTime usingStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(usingData, "UsingStartTime"));
            long        durationTime = JsonUtil.GetLongValue(usingData, "DurationTime");
        }
    }


    public void ExtractShrineActiontime(Dictionary<string, object> dataDict)
    {
        ShrineActionTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "ShrineActionTime"));
    }

    public void ExtractSettleActiontime(Dictionary<string, object> dataDict)
    {
        SettlementActionTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "SettlementActionTime"));
    }

    public void ExtractCommonRewardData(List<CommonRewardBase> rewardDataList)
    {
        // Reads CurrTerritoryData once for the whole list. Rewards that touch the territory
        // require it to be loaded.
        TerritoryData territoryData = CurrTerritoryData;
        bool markForCallDataUpdated = false;    // Resource Changed
        bool markGoodsChanged       = false;    // Goods Changed

        long plusArmCnt;

        foreach (CommonRewardBase data in rewardDataList)
        {
            switch (data.RewardType)
            {
                case GLEnum.QuestRewardType.Reputation:
                    this.ReputationValue += (int)data.RewardCount;
                    break;

                case GLEnum.QuestRewardType.PreferPoint:
                    break;

                // Resource rewards can be negative. Each total is clamped at zero, and a flag
                // defers the resource callback until every entry is applied.
                case GLEnum.QuestRewardType.Gold:
                    markForCallDataUpdated = true;
                    territoryData.GoldCount += data.RewardCount;

                    if(territoryData.GoldCount < 0)
                        territoryData.GoldCount = 0;

                    break;

                case GLEnum.QuestRewardType.Food:
                    markForCallDataUpdated = true;
                    territoryData.FoodCount += data.RewardCount;

                    if (territoryData.FoodCount < 0)
                        territoryData.FoodCount = 0;

                    break;

                case GLEnum.QuestRewardType.Wood:
                    markForCallDataUpdated = true;
                    territoryData.WoodCount += data.RewardCount;

                    if (territoryData.WoodCount < 0)
                        territoryData.WoodCount = 0;

                    break;

                case GLEnum.QuestRewardType.Iron:
                    markForCallDataUpdated = true;
                    territoryData.IronCount += data.RewardCount;

                    if (territoryData.IronCount < 0)
                        territoryData.IronCount = 0;

                    break;

                case GLEnum.QuestRewardType.Diamond:
                    // Goes through the DiamondCount setter. A negative result is clamped to zero
                    // with a second write, which raises the callback again.
                    this.DiamondCount += (int)data.RewardCount;

                    if (this.DiamondCount < 0)
                        this.DiamondCount = 0;

                    break;

                case GLEnum.QuestRewardType.ArmUnit:
                    // ArmUnit Count = GetArmUnit Count + RewardCount;
                    territoryData.AddArmUnitCount(data.RewardTarget, data.RewardCount);

                    // TotalArmUnit Count = GetTotalArmUnit Count + GetArmUnitCount
                    plusArmCnt = territoryData.GetTotalArmUnitDataCount(data.RewardTarget);
                    // The total is set to the previous total plus the unit count after the reward
                    // was added. For example, a total of 100 with a count of 20 and a reward of 5
                    // gives a count of 25 and a total of 125.
                    territoryData.UpdateTotalArmUnitDataCount(data.RewardTarget, plusArmCnt + territoryData.GetArmUnitCount(data.RewardTarget));

                    // DataUpdate CallBack 호출
                    if (territoryData.ArmUnitCountUpdatedCallBack != null)
                        territoryData.ArmUnitCountUpdatedCallBack();
                    break;

                case GLEnum.QuestRewardType.TradeGoods:
                    markGoodsChanged = true;
                    territoryData.GoodsCount += data.RewardCount;
                    break;

                case GLEnum.QuestRewardType.TakeHeroCard:
                    break;

                case GLEnum.QuestRewardType.ExchangeHeroCard:
                    break;

                case GLEnum.QuestRewardType.VIPPoint:
                    // Through the VIPPoint setter, so a reward that crosses a level runs the same
                    // level-change logic as a server update.
                    this.VIPPoint += (int)data.RewardCount;
                    break;

                case GLEnum.QuestRewardType.TempleFreeUpdate:
                    break;

                case GLEnum.QuestRewardType.HeroDrillCard:
                    territoryData.HeroDrillCount += data.RewardCount;
                    break;

                case GLEnum.QuestRewardType.Water:
                    // The seals are reached through the territory's back-reference, which
                    // AddTerritoryData set to this object.
                    territoryData.UserInfoData.WaterCount += (int)data.RewardCount;
                    break;

                case GLEnum.QuestRewardType.Fire:
                    territoryData.UserInfoData.FireCount += (int)data.RewardCount;
                    break;

                case GLEnum.QuestRewardType.Light:
                    territoryData.UserInfoData.LightCount += (int)data.RewardCount;
                    break;

                case GLEnum.QuestRewardType.Wind:
                    territoryData.UserInfoData.WindCount += (int)data.RewardCount;
                    break;

                case GLEnum.QuestRewardType.Earth:
                    territoryData.UserInfoData.EarthCount += (int)data.RewardCount;
                    break;

                case GLEnum.QuestRewardType.HeroItem:
                    break;
            }
        }

        // Each of the two callbacks fires at most once per list, however many matching rewards it
        // contains.
        if (markForCallDataUpdated && territoryData.ResCountUpdatedCallBack != null)
            territoryData.ResCountUpdatedCallBack();

        if (markGoodsChanged && territoryData.GoodsCountUpdatedCallBack != null)
            territoryData.GoodsCountUpdatedCallBack();
    }

    public void ExtractHeroItemRewardData(HeroItemData heroItemData)
    {
        // Message items are applied as ordinary rewards, and InfinityBuff items add to the user's
        // VIP effects. Period items change nothing here.
        switch (heroItemData.ItemType)
        {
            case GLEnum.ItemType.Message:
                List<CommonRewardBase> dataList = new List<CommonRewardBase>();

                foreach(var data in heroItemData.RewardList)
                {
                    // Each hero item reward row is mapped position by position: the first value is
                    // the reward type, the second the count, the third the target and the fourth
                    // the replace target.
                    var reward           = new CommonRewardBase();
                    reward.RewardType    = (GLEnum.QuestRewardType)data.RewardVal1;
                    reward.RewardCount   = data.RewardVal2;
                    reward.RewardTarget  = data.RewardVal3;
                    reward.ReplaceTarget = data.RewardVal4;

                    dataList.Add(reward);
                }
                DM.Inst.UserInfoData.ExtractCommonRewardData(dataList);
                break;

            case GLEnum.ItemType.Period:
                break;

            case GLEnum.ItemType.InfinityBuff:
                // Each row adds its second value onto the effect named by its first, through
                // AppendUserVIPEffectData, so repeated buffs accumulate.
                foreach (var buffData in heroItemData.RewardList)
                {
                    DM.Inst.UserInfoData.AppendUserVIPEffectData(buffData.RewardVal1, buffData.RewardVal2);
                }
                break;
        }
    }

    public void ExtractUserQuestList(Dictionary<string, object> dataDict)
    {
        // The whole quest list is replaced. The guild bankruptcy flag is read from the same
        // payload as a side effect, and only when the user has a guild.
        ClearUserQuestData();

        // 임계선 관리를 위해 처리완료 확인
        GuildData.MyGuildData myGuild = DM.Inst.GuildData.MyGuild;
        if(myGuild != null)
        {
            // 음수면 경쟁도시 임계선 내부
            myGuild.IsBankruptcy = JsonUtil.GetIntValue(dataDict, "GuildBankruptcyState") > 0;
        }

        List<object> questList = JsonUtil.GetListValue(dataDict, "QuestList");

        UserQuestData data = null;

        foreach (Dictionary<string, object> questData in questList)
        {
            data = new UserQuestData();
            // The true flag is passed only for the full-list load. Single-quest updates call the
            // same deserializer with false.
            UserInfoDataSerializer.DoJsonDeserializeQuestData(data, questData, true);

            AddUserQuestData(data);
        }

        // Runs after every quest is added, so the chapter reflects the complete finished set
        // before listeners are told.
        SetQuestChapter();

        if (m_UserQuestListUpdatedCallBack != null)
            m_UserQuestListUpdatedCallBack();
    }

    public void ExtractUserQuestData(long orderedID, Dictionary<string, object> dataDict)
    {
        // 퀘스트 갱신 시 데이터 동기화  
        UserQuestData data = GetUserQuestData(orderedID);
        if (data == null)
            return;

        // Updates the stored object in place, so anyone holding a reference sees the new values.
        // An unknown OrderedID returns silently after GetUserQuestData logs.
        UserInfoDataSerializer.DoJsonDeserializeQuestData(data, dataDict, false);

        if (m_UserQuestDataUpdatedCallBack != null)
            m_UserQuestDataUpdatedCallBack(orderedID);
    }

    public void ExtractUserQuestEndData(long orderedID, Dictionary<string, object> dataDict)
    {
        // Ordered -> New or Reward 갱신 시 데이터 동기화  
        UserQuestData data = GetUserQuestData(orderedID);
        if (data == null)
            return;

        // End updates are ignored for Premium quests and for quests whose QuestData is missing,
        // and no callback is raised for them.
        if (data.QuestData == null || data.QuestData.QuestType == GLEnum.QuestType.Premium)
            return;

        UserInfoDataSerializer.DoJsonDeserializeQuestData(data, dataDict, false);

        if (m_UserQuestDataUpdatedCallBack != null)
            m_UserQuestDataUpdatedCallBack(orderedID);
    }

    public void ExtractUserQuestCount(Dictionary<string, object> dataDict)
    {
        // All counts are cleared first, so a progress type missing from the reply reads as 0
        // afterwards.
        ClearQuestCountDict();

        List<object> countList = JsonUtil.GetListValue(dataDict, "QuestCountList");

        GLEnum.QuestProgressType progressType   = GLEnum.QuestProgressType.None;
        int questCount = 0;

        foreach (Dictionary<string, object> countData in countList)
        {
            progressType = (GLEnum.QuestProgressType)JsonUtil.GetIntValue(countData, "ProgressType");
            questCount = JsonUtil.GetIntValue(countData, "QuestCount");

            AddQuestCount(progressType, questCount);
        }

        if (m_UserQuestCountUpdatedCallBack != null)
            m_UserQuestCountUpdatedCallBack();
    }

    public void ExtractUserMessageCount(Dictionary<string, object> dataDict)
    {
        // The full nested count table is rebuilt from the reply. Combinations not listed read as
        // 0.
        ClearMessageCountDict();

        List<object> countList = JsonUtil.GetListValue(dataDict, "MessageCountList");

        GLEnum.MessageGroupType groupType = GLEnum.MessageGroupType.None;
        GLEnum.MessageType  messageType = GLEnum.MessageType.None;
        GLEnum.MessageState messageState = GLEnum.MessageState.None;

        int messageCount = 0;

        foreach (Dictionary<string, object> countData in countList)
        {
            groupType = (GLEnum.MessageGroupType)JsonUtil.GetIntValue(countData, "MessageGroupType");
            messageType = (GLEnum.MessageType)JsonUtil.GetIntValue(countData, "MessageType");
            messageState = (GLEnum.MessageState)JsonUtil.GetIntValue(countData, "MessageState");
            messageCount = JsonUtil.GetIntValue(countData, "MessageCount");

            AddMessageCount(groupType, messageType, messageState, messageCount);
        }
        
        if (m_UserMessageCountUpdatedCallBack != null)
            m_UserMessageCountUpdatedCallBack();
    }

    public void ExtractUserMessageList(Dictionary<string, object> dataDict)
    {
        // Only the normal inbox is replaced. Kept messages are untouched.
        ClearUserMessageData();

        List<object> messageList = JsonUtil.GetListValue(dataDict, "MessageList");

        UserMessageData data = null;

        foreach (Dictionary<string, object> messageData in messageList)
        {
            data = new UserMessageData();
            UserInfoDataSerializer.DoJsonDeserializeMessageData(data, messageData);

            AddUserMessageData(data);
        }

        if (m_UserMessageListUpdatedCallBack != null)
            m_UserMessageListUpdatedCallBack();
    }

    public void ExtractDeleteUserMessageList(List<long> messageIDList)
    {
        // Each ID is removed from both the inbox and the kept messages, so callers need not know
        // where it lived. The list callback is raised once at the end.
        foreach (long messageID in messageIDList)
        {
            RemoveUserMessageData(messageID);
            RemoveKeepingMessageData(messageID);
        }

        if (m_UserMessageListUpdatedCallBack != null)
            m_UserMessageListUpdatedCallBack();
    }

    public void ExtractUserMessageDetailInfo(long messageID, Dictionary<string, object> dataDict)
    {
        UserMessageData data = null;

        // Prefers the inbox copy and falls back to kept messages, where GetKeepingMessageData logs
        // if the ID is in neither.
        if (HasUserMessageData(messageID))
            data = GetUserMessageData(messageID);
        else
            data = GetKeepingMessageData(messageID);

        if (data == null)
            return;
            
        UserInfoDataSerializer.DoJsonDeserializeMessageDetailInfo(data, dataDict);
    }

    public void ExtractUserMessageGiftReceive(long messageID)
    {
        UserMessageData data = null;

        if (HasUserMessageData(messageID))
            data = GetUserMessageData(messageID);
        else
            data = GetKeepingMessageData(messageID);

        if (data == null)
            return;

        // The message's rewards are applied first and only then marked as received.
        ExtractCommonRewardData(data.GetCommonRewardDataList());
        data.SetGiftReceived();
    }

    public void ExtractKeepingMessageList(Dictionary<string, object> dataDict)
    {
        // Rebuilds the kept dictionary. AddKeepingMessageData sets the Keep flag on each entry,
        // and listeners share the inbox's list callback.
        ClearKeepingMessageData();

        List<object> messageList = JsonUtil.GetListValue(dataDict, "MessageList");

        UserMessageData data = null;

        foreach (Dictionary<string, object> messageData in messageList)
        {
            data = new UserMessageData();
            UserInfoDataSerializer.DoJsonDeserializeMessageData(data, messageData);

            AddKeepingMessageData(data);
        }

        if (m_UserMessageListUpdatedCallBack != null)
            m_UserMessageListUpdatedCallBack();
    }

    public void ExtractKeepingMessage(long messageID)
    {
        // The object is added to the kept dictionary before being removed from the inbox, so it is
        // never absent from both. If the ID is already kept, the add is skipped with a warning but
        // the inbox copy is still removed.
        UserMessageData userMsgData = GetUserMessageData(messageID);
        if (userMsgData != null)
        {
            AddKeepingMessageData(userMsgData);
            RemoveUserMessageData(messageID);

            if (m_UserMessageListUpdatedCallBack != null)
                m_UserMessageListUpdatedCallBack();
        }
    }

    public void ExtractUserTerrKLandDataInTerritoryList(Dictionary<string, object> dataDict)
    {
        // A full rebuild. Any territory missing from the reply disappears from the land entries.
        ClearUserTerrKLandData();

        List<object> territoryList = JsonUtil.GetListValue(dataDict, "TerritoryList");

        KingdomData.LandData data = null;

        foreach (Dictionary<string, object> territoryData in territoryList)
        {
            data = KingdomDataSerializer.DoJsonDeserializeTerrKingdomLandData(territoryData);

            // The reply does not carry the user's nickname or reputation, so they are copied from
            // this object onto each new entry.
            data.UserNickName      = NickName;
            data.ReputationValue   = ReputationValue;
            data.ReputationNameFmID = ReputationNameFmID;

            // Dispatched units, stationed units and heroes are read from the same element into the
            // new entry before it is stored.
            KingdomDataSerializer.DoJsonDeserializeTerrKingdomLandDispatchedArmUnitData(data, territoryData);
            KingdomDataSerializer.DoJsonDeserializeTerrKingdomLandArmUnitData(data, territoryData);
            KingdomDataSerializer.DoJsonDeserializeTerrKingdomLandDeployedAndPatrolHero(data, territoryData);


            AddUserTerrKLandData(data);
        }

        if (m_UserTerrKLandDataUpdatedCallBack != null)
            m_UserTerrKLandDataUpdatedCallBack();
    }

    public void ExtractUserTerrKLandData(Dictionary<string, object> dataDict)
    {
        // 자신 데이터에는 UserNickName, ReputationValue, ReputationNameFmID 은 빠져 있으므로 세팅
        // 그리고 DataUpdate CallBack 호출
        List<long> territoryKeyList = new List<long>(m_UserTerrKingdomLandDataDict.Keys);

        // Merges instead of rebuilding. The snapshot of existing keys loses each ID that appears
        // in the reply, and whatever is left is removed. For example, holding {1, 2, 3} with a
        // reply of {2, 4} updates 2, adds 4 and removes 1 and 3.
        List<object> territoryList = JsonUtil.GetListValue(dataDict, "TerritoryList");
        KingdomData.LandData data = null;
        long territoryID = -1;

        foreach (Dictionary<string, object> territoryData in territoryList)
        {
            territoryID = JsonUtil.GetLongValue(territoryData, "TerritoryID");

            if (m_UserTerrKingdomLandDataDict.TryGetValue(territoryID, out data))
            {
                data = KingdomDataSerializer.DoJsonDeserializeTerrKingdomLandDataForUpdate(data, territoryData);

                data.UserNickName       = NickName;
                data.ReputationValue    = ReputationValue;
                data.ReputationNameFmID = ReputationNameFmID;
            }
            else
            {
                data = KingdomDataSerializer.DoJsonDeserializeTerrKingdomLandData(territoryData);

                data.UserNickName       = NickName;
                data.ReputationValue    = ReputationValue;
                data.ReputationNameFmID = ReputationNameFmID;

                AddUserTerrKLandData(data);
            }

            // The ID comes from the entry itself, which for existing entries came from the
            // dictionary lookup above.
            territoryKeyList.Remove(data.TerritoryID);

        }

        foreach (long tmpID in territoryKeyList)
            m_UserTerrKingdomLandDataDict.Remove(tmpID);

        if (m_UserTerrKLandDataUpdatedCallBack != null)
            m_UserTerrKLandDataUpdatedCallBack();
    }

    public void ExtractDispatchingHiredIDData(Dictionary<string, object> dataDict)
    {
        // Returns early when no territory is selected or loaded, before CurrTerritoryData would
        // log a lookup warning.
        if (m_CurrTerritoryID == -1 || GetTerritoryCount() == 0)
            return;

        TerritoryData territoryData = CurrTerritoryData;

        if (territoryData != null)
        {
            territoryData.ClearDispatchingHiredID();

            List<object> listData = JsonUtil.GetListValue(dataDict, "DispatchingHiredIDList");

            // The list is cleared first, so the stored IDs always equal the latest reply. Each
            // element is unboxed as a long.
            foreach (long heroID in listData)
            {
                territoryData.AddDispatchingHiredID(heroID);
            }
        }
    }

    public void ExtractUserTerrKLandArmUnitData(long kingdomID, GLEnum.KingdomLandIndex landIndex, Dictionary<string, object> dataDict)
    {
        // Updates only the first land entry whose kingdom and land index both match. A payload
        // with no matching entry is ignored.
        foreach (KingdomData.LandData data in m_UserTerrKingdomLandDataDict.Values)
        {
            if (data.Kingdom.KingdomID == kingdomID && data.LandIndex == landIndex)
            {
                KingdomDataSerializer.DoJsonDeserializeTerrKingdomLandArmUnitData(data, dataDict);
                break;
            }
        }
    }

    public void ExtractKingdomLandData(long kingdomID, GLEnum.KingdomLandIndex landID, Dictionary<string, object> dataDict)
    {
        // Only lands in the current kingdom are updated. A kingdom ID other than CurrKingdomID, or
        // an unknown land index, is ignored.
        KingdomData kingdomData = (kingdomID == CurrKingdomID) ? CurrKingdomData : null;
        KingdomData.LandData landData = (kingdomData != null) ? kingdomData.GetLandData(landID) : null;

        if (landData == null)
            return;

        KingdomDataSerializer.DoJsonDeserializeKingdomLandData(landData, dataDict);
    }

    public void ExtractKingdomActionData(Dictionary<string, object> dataDict)
    {
        // Action data is cleared before deserializing, so actions absent from the reply are gone.
        // The refresh time is recorded after the callback.
        m_KingdomActionData.ClearActionData();

        ActionDataSerializer.DoJsonDeserialize(m_KingdomActionData, dataDict);

        if (m_ActionDataUpdatedCallBack != null)
            m_ActionDataUpdatedCallBack();

        GL.Inst.DataRefreshManager.SetUpdateDateTime(GLEnum.RefreshDataType.KingdomAction);
    }

    public void ExtractBuyShopItemData(int shopItemID)
    {
        ShopItemData data = DM.Inst.GetShopItemData(shopItemID);
        if (data == null)
            return;

        // Marks the shop item as purchased. For territory protection, the current territory also
        // switches to Abnormal with the item's start time and duration, which
        // ChangeCurrTerritoryState copies to every view.
        data.IsPurchase = true;

        if (data.ItemType == GLEnum.ShopItemType.TerritoryProtection)
        {
            TerritoryData.ItemUsingData itemUsing = CurrTerritoryData.GetItemUsingData(shopItemID);
            ChangeCurrTerritoryState(GLEnum.KingdomLandState.Abnormal, itemUsing.UsingStartTime, itemUsing.DurationTime);
        }
    }

    public void ExtractUserRankingData(GLEnum.RankingType rankingType, Dictionary<string, object> dataDict)
    {
        // Only the list for this ranking type is replaced. Other types keep their data.
        ClearUserRankingData(rankingType);

        List<object> rankingList = JsonUtil.GetListValue(dataDict, "RankingList");

        UserRankingData data = null;

        foreach (Dictionary<string, object> rank in rankingList)
        {
            data = new UserRankingData();

            data.RankingID = JsonUtil.GetLongValue(rank, "RankingID");
            data.UserID = JsonUtil.GetLongValue(rank, "UserID");
            data.NickName = JsonUtil.GetStringValue(rank, "NickName");
            data.RankingPoint = JsonUtil.GetLongValue(rank, "RankingPoint");
            data.ReputationValue = JsonUtil.GetIntValue(rank, "ReputationValue");
            data.ReputationNameFmID = JsonUtil.GetLongValue(rank, "ReputationNameFmID");
            data.RankingDataType = (GLEnum.RankingDataType)JsonUtil.GetIntValue(rank, "RankingDataType");
            data.ChangePoint = JsonUtil.GetLongValue(rank, "RankingChangePoint");
            data.GuildName = JsonUtil.GetStringValue(rank, "GuildName");
            data.Country = JsonUtil.GetStringValue(rank, "Country");

            AddUserRankingData(rankingType, data);
        }
    }

    public void ExtractFBInvitationList(Dictionary<string, object> dataDict)
    {
        // The invitation dictionary is rebuilt from the reply, with InvitationTime parsed through
        // TimeMgr.ParseExact.
        ClearFBInvitationData();

        List<object> rankingList = JsonUtil.GetListValue(dataDict, "FBInvitationList");

        FBInvitationData data = null;

        foreach (Dictionary<string, object> rank in rankingList)
        {
            data = new FBInvitationData();

            data = new FBInvitationData();
            data.InvitationID = JsonUtil.GetLongValue(rank, "InvitationID");
            data.UserFacebookID = JsonUtil.GetLongValue(rank, "UserFBID");
            data.InviteeFacebookID = JsonUtil.GetLongValue(rank, "InviteeFBID");
            data.RequestID = JsonUtil.GetLongValue(rank, "RequestID");
            data.InvitationTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(rank, "InvitationTime"));
            data.DurationTime = JsonUtil.GetLongValue(rank, "DurationTime");
            data.InvitationCount = JsonUtil.GetIntValue(rank, "InvitationCount");

            AddFBInvitationData(data);
        }
    }

    /// <summary>
    /// Family entries accumulate across calls and are not cleared here. ItemNo numbers them from
    /// startIndex, so a page starting at 20 with three entries gets 20, 21 and 22. The index
    /// advances even for a duplicate that AddFamilyData skips.
    /// </summary>
    public void ExtractFamilyLandList(int startIndex, Dictionary<string, object> dataDict)
    {
        List<object> landList = JsonUtil.GetListValue(dataDict, "FamilyList");

        KingdomData.FamilyData familyData = null;

        foreach (Dictionary<string, object> landData in landList)
        {
            familyData = KingdomDataSerializer.DoJsonDeserializeFamilyData(landData);
            familyData.ItemNo = startIndex;

            AddFamilyData(familyData);
            ++startIndex;
        }
    }

    public void ExtractFamilyMgrList(Dictionary<string, object> dataDict)
    {
        m_FamilyData.ExtractFamilyMgrList(dataDict);
    }

    public void ExtractFamilyMgrReqList(Dictionary<string, object> dataDict)
    {
        m_FamilyData.ExtractFamilyMgrReqList(dataDict);
    }

    public void ExtractADRewardData(Dictionary<string, object> dataDict)
    {
        // A new reward object replaces the previous one on each call.
        m_ADRewardData = new MissionRewardData();

        UserInfoDataSerializer.DoJsonDeserializeADRewardData(m_ADRewardData, dataDict);
    }


    public void ExtractNextADTime(Dictionary<string, object> dataDict)
    {
        // Both fields are written directly. The interval is read as an int and widened to long,
        // then the callback is raised once for both.
        m_ADTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "ADTime"));
        m_ADInterval = JsonUtil.GetIntValue(dataDict, "ADInterval");

        if (m_ADTimeUpdateCallBack != null)
            m_ADTimeUpdateCallBack();
    }

    public void ExtractUserVIPEffectData(Dictionary<string, object> dataDict)
    {
        UserInfoDataSerializer.DoJsonDeserializeUserVIPEffectData(this, dataDict);
    }

    public void ExtractSpecialRes(Dictionary<string, object> dataDict)
    {
        // The seal counts are written to the fields directly and raise no callback.
        m_WaterCount = JsonUtil.GetIntValue(dataDict, "WaterCount");
        m_FireCount = JsonUtil.GetIntValue(dataDict, "FireCount");
        m_LightCount = JsonUtil.GetIntValue(dataDict, "LightCount");
        m_WindCount = JsonUtil.GetIntValue(dataDict, "WindCount");
        m_EarthCount = JsonUtil.GetIntValue(dataDict, "EarthCount");
    }

    public void ExtractShrineQuestList(Dictionary<string, object> dataDict)
    {
        // Rebuilds the shrine quest dictionary from the ShrineQuestList key with the shrine
        // deserializer, then raises the list callback.
        ClearShrineQuestData();

        List<object> questList = JsonUtil.GetListValue(dataDict, "ShrineQuestList");

        UserQuestData data = null;

        foreach (Dictionary<string, object> questData in questList)
        {
            data = new UserQuestData();
            UserInfoDataSerializer.DoJsonDeserializeShrineQuestData(data, questData, true);

            AddShrineQuestData(data);
        }

        if (m_ShrineQuestListUpdatedCallBack != null)
            m_ShrineQuestListUpdatedCallBack();
    }

    public void ExtractShrineQuestData(long orderedID, Dictionary<string, object> dataDict)
    {
        // 퀘스트 갱신 시 데이터 동기화  
        UserQuestData data = GetShrineQuestData(orderedID);
        if (data == null)
            return;

        // An in-place update of a stored shrine quest. An unknown OrderedID logs inside
        // GetShrineQuestData and returns.
        UserInfoDataSerializer.DoJsonDeserializeShrineQuestData(data, dataDict, false);

        if (m_ShrineQuestDataUpdatedCallBack != null)
            m_ShrineQuestDataUpdatedCallBack(orderedID);
    }

    public void ExtractShrineQuestEndData(long orderedID, Dictionary<string, object> dataDict)
    {
        // Ordered -> New or Reward 갱신 시 데이터 동기화  
        UserQuestData data = GetShrineQuestData(orderedID);
        if (data == null)
            return;

        if (data.QuestData == null || data.QuestData.QuestType == GLEnum.QuestType.Premium)
            return;

        UserInfoDataSerializer.DoJsonDeserializeQuestData(data, dataDict, false);

        if (m_ShrineQuestDataUpdatedCallBack != null)
            m_ShrineQuestDataUpdatedCallBack(orderedID);
    }
    #endregion

    #region Secconds Money Method
    /*ㅡㅡㅡㅡㅡㅡㅡㅡㅡ
     * 시간 <-> 다이아 관계 process method
     * ==========================================================*/
    public long GetRequiredDiaCount(long seconds)
    {
        // Converts seconds to diamonds with integer division plus one. For example, 125 seconds at
        // 60 per diamond gives 2 + 1 = 3, and exactly 120 seconds also gives 3. Zero or negative
        // seconds, or a non-positive rate, cost 0.
        int TaskSecondsPerDiamond = DM.Inst.ManageData.TaskSecondsPerDiamond;
        if (TaskSecondsPerDiamond <= 0 || seconds <= 0)
            return 0;

        return seconds / TaskSecondsPerDiamond + 1;
    }

    public bool CheckRequiredDiaCount(long seconds)
    {
        // Checks affordability without spending anything.
        long requiredDiamond = GetRequiredDiaCount(seconds);
        return (DiamondCount >= requiredDiamond);
    }

    public bool CalcRequiredDiaCount(long seconds)
    {
        long requiredDiamond = GetRequiredDiaCount(seconds);

        // Deducts only when the balance covers the cost, through the setter so the diamond
        // callback fires. Otherwise nothing changes and false is returned.
        if (DiamondCount >= requiredDiamond)
        {
            this.DiamondCount -= (int)requiredDiamond;
            return true;
        }

        return false;
    }

    public long GetActionDiaCount(long seconds)
    {
        // The same seconds-to-diamonds rule as GetRequiredDiaCount, using ActionSecondsPerDiamond.
        // The Check and Calc pair below mirror the task pair.
        int ActionSecondsPerDiamond = DM.Inst.ManageData.ActionSecondsPerDiamond;
        if (ActionSecondsPerDiamond <= 0 || seconds <= 0)
            return 0;

        return seconds / ActionSecondsPerDiamond + 1;
    }

    public bool CheckActionDiaCount(long seconds)
    {
        long requiredDiamond = GetActionDiaCount(seconds);
        return (DiamondCount >= requiredDiamond);
    }

    public bool CalcActionDiaCount(long seconds)
    {
        long requiredDiamond = GetActionDiaCount(seconds);

        if (DiamondCount >= requiredDiamond)
        {
            this.DiamondCount -= (int)requiredDiamond;
            return true;
        }

        return false;
    }

    public long GetETCDiaCount(long seconds)
    {
        // The same rule with ETCSecondsPerDiamond, followed by the matching check and deduction.
        int ETCSecondsPerDiamond = DM.Inst.ManageData.ETCSecondsPerDiamond;
        if (ETCSecondsPerDiamond <= 0 || seconds <= 0)
            return 0;

        return seconds / ETCSecondsPerDiamond + 1;
    }

    public bool CheckETCDiaCount(long seconds)
    {
        long requiredDiamond = GetETCDiaCount(seconds);
        return (DiamondCount >= requiredDiamond);
    }

    public bool CalcETCDiaCount(long seconds)
    {
        long requiredDiamond = GetETCDiaCount(seconds);

        if (DiamondCount >= requiredDiamond)
        {
            this.DiamondCount -= (int)requiredDiamond;
            return true;
        }

        return false;
    }

    public long GetTempleDiaCount(long seconds)
    {
        // The same rule with TempleSecondsPerDiamond, followed by the matching check and
        // deduction.
        int TempleSecondsPerDiamond = DM.Inst.ManageData.TempleSecondsPerDiamond;
        if (TempleSecondsPerDiamond <= 0  || seconds <= 0)
            return 0;

        return seconds / TempleSecondsPerDiamond + 1;
    }

    public bool CheckTempleDiaCount(long seconds)
    {
        long requiredDiamond = GetTempleDiaCount(seconds);
        return (DiamondCount >= requiredDiamond);
    }

    public bool CalcTempleDiaCount(long seconds)
    {
        long requiredDiamond = GetTempleDiaCount(seconds);

        if (DiamondCount >= requiredDiamond)
        {
            this.DiamondCount -= (int)requiredDiamond;
            return true;
        }

        return false;
    }

    public long GetSettleDiaCount(long seconds)
    {
        // The same rule with SettlementSecondsPerDiamond, followed by the matching check and
        // deduction.
        int SettlementSecondsPerDiamond = DM.Inst.ManageData.SettlementSecondsPerDiamond;
        if (SettlementSecondsPerDiamond <= 0 || seconds <= 0)
            return 0;

        return seconds / SettlementSecondsPerDiamond + 1;
    }

    public bool CheckSettleDiaCount(long seconds)
    {
        long requiredDiamond = GetSettleDiaCount(seconds);
        return (DiamondCount >= requiredDiamond);
    }

    public bool CalcSettleDiaCount(long seconds)
    {
        long requiredDiamond = GetSettleDiaCount(seconds);

        if (DiamondCount >= requiredDiamond)
        {
            this.DiamondCount -= (int)requiredDiamond;
            return true;
        }

        return false;
    }
    #endregion

    #region QuestWork
    /*ㅡㅡㅡㅡㅡㅡㅡㅡㅡ
    * 퀘스트 진행중 체크 Data process method
    * ==========================================================*/

    public void CheckQuestEndCondition(GLEnum.QuestEndType endType)
    {
        // Scans progressive Ordered quests and requests a fresh quest count as soon as one mission
        // has this end condition. At most one request is made per call.
        List<UserQuestData> orderedList = GetUserQuestList(GLEnum.QuestProgressType.Ordered, false);

        foreach (UserQuestData userQuestData in orderedList)
        {
            if (userQuestData.ProgressType == GLEnum.QuestProgressType.Ordered)
            {
                if (userQuestData.MissionData.HasEndCondition(endType))
                {
                    RequestQuestCount();
                    break;
                }
            }
        }
    }

    public void CheckQuestEndCondition(params GLEnum.QuestEndType[] endTypes)
    {
        // Tries every listed end type against each quest and stops at the first match, so one
        // request covers all the types.
        List<UserQuestData> orderedList = GetUserQuestList(GLEnum.QuestProgressType.Ordered, false);

        foreach (UserQuestData userQuestData in orderedList)
        {
            foreach(GLEnum.QuestEndType endType in endTypes)
            {
                if (userQuestData.ProgressType == GLEnum.QuestProgressType.Ordered)
                {
                    if (userQuestData.MissionData.HasEndCondition(endType))
                    {
                        RequestQuestCount();
                        return;
                    }
                }
            }
        }
    }

    private void RequestQuestCount()
    {
        // The flag drops calls made while a request is outstanding. It is cleared only in
        // QuestCountCallBack.
        if (m_IsQuestCountUpdating == false)
        {
            m_IsQuestCountUpdating = true;
            GL.Inst.HttpNetMgr.QuestCount(QuestCountCallBack);
        }
    }

    void QuestCountCallBack(CommonCBData cbData)
    {
        // Clears the flag whatever the reply, so a failed request does not block later ones.
        m_IsQuestCountUpdating = false;
    }
    #endregion

    #region Social Method
    /*ㅡㅡㅡㅡㅡㅡㅡㅡㅡ
     * 소셜 업데이트
     * ==========================================================*/
    public void SendUserRankingPoint()
    {
        // Reports the stored ranking point to the leaderboard, then logs it to Firebase Analytics
        // as a post-score event under the parameter name "RankingPoint".
        GL.Inst.AccountMgr.SocialMgr.Leaderboards(SocialConst.LeaderBoardType.Ranking, m_RankingPoint);
        
        Firebase.Analytics.FirebaseAnalytics.LogEvent(
            Firebase.Analytics.FirebaseAnalytics.EventPostScore,
            "RankingPoint",
            m_RankingPoint);
    }

    #endregion

    #region VIP Section

    private double GetVIPBuffEffectValue(GLEnum.VIPBuffEffectType effectType)
    {
        // The effect comes from the VIP table entry for the current points. It is 0 when there is
        // no entry or the entry lacks the effect.
        VIPInfoData infoData = DM.Inst.GetVIPInfoDataByPoint(VIPPoint);
        VIPInfoData.EffectData effectData = (infoData == null) ? null : infoData.GetEffectData(effectType);

        if (effectData == null)
            return 0d;

        return effectData.EffectValue;
    }

    private void ChangeVIPLevel()
    {
        // Returns without sharing when this GL.Inst flag is true. Otherwise it shares the new VIP
        // level entry through DM.Inst.FacebookShare.
        if (GL.Inst.IsKakao)
            return;

        DM.Inst.FacebookShare(GLEnum.FacebookShareType.LevelupVIP, DM.Inst.GetVIPInfoDataByPoint(VIPPoint));
    }

    #endregion

    #region Login/Daily Event
    public void CheckDailyAttendance(bool IsMustShow = false)
    {
        // Nothing is requested while the roll book from an earlier reply is still reported as open
        // by PopupMgr.
        if (GL.Inst.PopupMgr.IsExistPopup(m_RollBookPopup))
            return;

        // Only territory, kingdom, world and shrine scenes can trigger the check. Other scenes
        // fall through the switch with no action.
        switch (GL.Inst.SceneMgr.CurrSceneType)
        {
            case GLEnum.SceneType.TerritoryScene:
            case GLEnum.SceneType.KingdomScene:
            case GLEnum.SceneType.WorldScene:
            case GLEnum.SceneType.ShrineScene:
                if (IsMustShow)
                {
                    // A forced show always requests login event info. Otherwise a request is made
                    // only when no reward time is recorded yet, or when
                    // TimeMgr.DateDayDiffByServerDate reports true for server time against the
                    // last reward time.
                    GL.Inst.HttpNetMgr.LoginEventInfo(LoginEventInfoMustShowCallBack);
                }
                else
                {
                    //출석보상 기간인 경우만 출석부 체크 : 첫 로그인, 24시간 이상 경과 
                    if (DateTime.Compare(System.DateTime.MinValue, this.m_LoginRewardTime) == 0 || GL.Inst.TimeMgr.DateDayDiffByServerDate(GL.Inst.TimeMgr.ServerTime, this.m_LoginRewardTime))
                        GL.Inst.HttpNetMgr.LoginEventInfo(LoginEventInfoCallBack);
                }
                break;
        }
    }

    private void LoginEventInfoMustShowCallBack(CommonCBData cbData)
    {
        // On a valid reply, the popup is always shown and the reward time stored. The coffee flag
        // is recomputed only when InfoResCode is 1 and otherwise keeps its earlier value.
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            LoginEventInfoCBData callbackData = cbData as LoginEventInfoCBData;
            this.m_LoginRewardTime = callbackData.LoginEventData.LoginRewardTime;
            if (callbackData.InfoResCode == 1)
            {
                // The button string must hold an integer threshold, since int.Parse throws
                // otherwise. For example, a threshold of 7 allows the coffee offer from the
                // seventh total login on.
                this.m_CanShowCoffeeAD = int.Parse(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CoffeeADStart)) <= callbackData.LoginEventData.TotalLoginCount;
            }
            m_RollBookPopup = GL.Inst.PopupMgr.ShowPopup<RollBookPopup>();
            m_RollBookPopup.m_LoginEventData = callbackData.LoginEventData;
            m_RollBookPopup.m_OpenCoffeeAD = this.m_CanShowCoffeeAD;
        }
    }

    private void LoginEventInfoCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            LoginEventInfoCBData callbackData = cbData as LoginEventInfoCBData;
            // Resets m_IsShowCoffeeAD so CheckCoffeeADPopup may run again after this reply, and
            // always recomputes the coffee flag. The popup is shown only when InfoResCode is 1.
            this.m_LoginRewardTime = callbackData.LoginEventData.LoginRewardTime;
            this.m_IsShowCoffeeAD = false;
            this.m_CanShowCoffeeAD = int.Parse(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CoffeeADStart)) <= callbackData.LoginEventData.TotalLoginCount;
            if (callbackData.InfoResCode == 1)
            {
                m_RollBookPopup = GL.Inst.PopupMgr.ShowPopup<RollBookPopup>();
                m_RollBookPopup.m_LoginEventData = callbackData.LoginEventData;
                m_RollBookPopup.m_OpenCoffeeAD = this.m_CanShowCoffeeAD;
            }
        }
    }
    #endregion

    #region CoffeeAD
    
    public void CheckCoffeeADPopup()
    {
        // Requires the login-event permission, no popup shown since the last reset, and
        // ConfigData's last-check interval to have passed.
        if (!this.m_CanShowCoffeeAD || this.m_IsShowCoffeeAD)
            return;

        if (!DM.Inst.ConfigData.IsCoffeeLastCheckOver()) 
            return; 

        List<ShopItemData> itemList = DM.Inst.GetShopItemList(GLEnum.ShopItemType.CoffeePackage);
        int hideCount = 0;
        List<CoffeeAdPopup.InfoData> infoDataList = new List<CoffeeAdPopup.InfoData>();
        ShopItemCashData cashData = null;
        foreach(ShopItemData itemData in itemList)
        {
            // Requires a loaded current territory. An item can be counted as hidden and still
            // contribute its cash info to the list.
            if (this.CurrTerritoryData.IsHideItem(itemData.ID))
            {
                ++hideCount;
            }
            cashData = itemData.GetShopItemCashData;
            if(cashData != null)
            {
                infoDataList.Add(new CoffeeAdPopup.InfoData(cashData.Name ,cashData.ItemBtnName));
            }
        }

        // When every coffee package is hidden for this territory, the popup is skipped.
        if (itemList.Count == hideCount)
            return;

        // The popup is enqueued only when at least nine entries carry cash data.
        if (infoDataList.Count < 9)
            return;

        CoffeeAdPopup popup = GL.Inst.PopupMgr.EnqueuePopup<CoffeeAdPopup>();
        popup.m_InfoDataList = infoDataList;
        // Set after enqueueing so later calls return early until LoginEventInfoCallBack resets it.
        this.m_IsShowCoffeeAD = true;
    }
    #endregion

    #region Subscription

    public void CheckSubscriptionItem()
    {
        // Requires a loaded current territory. The notice appears only when the user has an active
        // daily-diamond item and the shop still lists it.
        TerritoryData.ItemUsingData itemData = CurrTerritoryData.GetItemUsingData(GLEnum.ShopItemType.EveryDayDia);
        ShopItemData shopData = DM.Inst.GetShopItemData(GLEnum.ShopItemType.EveryDayDia);
        if (itemData != null && shopData != null)
        {
            // The threshold is ShopItemSubReminding days in seconds. For example, 3 days is
            // 259200, so 200000 seconds remaining triggers the notice and 300000 does not.
            if(itemData.RemainingSeconds < System.TimeSpan.FromDays(DM.Inst.ManageData.ShopItemSubReminding).TotalSeconds)
            {
                ItemNoticePopup popup = GL.Inst.PopupMgr.EnqueuePopup<ItemNoticePopup>();
                popup.m_ShopItemData = shopData;
                popup.m_TitleString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ExtendSubscriptionTitle);
                popup.m_MainString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ExtendSubscriptionMainMsg);
                popup.m_SubString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ExtendSubscriptionSubMsg);
                System.TimeSpan span = GL.Inst.TimeMgr.GetTimeSpan(itemData.RemainingSeconds);
                popup.m_InfoString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ExtendSubscriptionInfoMsg, StringUtil.GetTextTime(span));
                popup.m_AppLinkString = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.ExtendSubscriptionShopLink, shopData.ID.ToString());
            }
        }
    }

    #endregion

    #region QuestCheck

    //퀘스트 초기화 시간 체크 : 퀘스트 상단 팝업 더블체크
    public void CheckQeustReset()
    {
        // The quest list is requested only when ConfigData reports the quest data due for reload.
        if (DM.Inst.ConfigData.IsReloadQuestData())
        {
            GL.Inst.HttpNetMgr.QuestList(QuestListCallBack);
        }
    }

    void QuestListCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData))
        {
            // On a valid quest-list reply, a quest count request follows.
            UpdateQuestCount();
        }
    }

    #endregion

    #region HttpUpdateData
    
    public void KingdomActionDataUpdate()
    {
        // These three only send the request. CommonHttpDummyCallBack ignores the reply.
        GL.Inst.HttpNetMgr.KingdomActionList(CommonHttpDummyCallBack);
    }

    public void UpdateQuestCount()
    {
        GL.Inst.HttpNetMgr.QuestCount(CommonHttpDummyCallBack);
    }

    public void UpdateMessageCount()
    {
        GL.Inst.HttpNetMgr.MessageCount(CommonHttpDummyCallBack);
    }
    #endregion

    #region Chatting method
    public System.DateTime ChattingEndTime
    {
        get { return m_ChattingEndTime; }
        set { m_ChattingEndTime = value; }
    }

    public System.DateTime MessageEndTime
    {
        get { return m_MessageEndTime; }
        set { m_MessageEndTime = value; }
    }
    
    public void ExtractChatMessageBlock(Dictionary<string, object> dataDict)
    {
        DateTime prevChattingEndTime    = m_ChattingEndTime;
        DateTime prevMessageEndTime     = m_MessageEndTime;

        // The previous times are captured before parsing so the callback fires only when either
        // block time actually changed.
        m_ChattingEndTime   = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "ChattingEndTime"));
        m_MessageEndTime    = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "MessageEndTime"));

        if (!DateTime.Equals(prevChattingEndTime, m_ChattingEndTime)
            || !DateTime.Equals(prevMessageEndTime, m_MessageEndTime))
        {
            if (m_ChatAndMessageBlockUpdateCallBack != null)
                m_ChatAndMessageBlockUpdateCallBack();
        }
    }

    public bool CanChatting()
    {
        // Chatting is allowed once TimeMgr.GetRemainTime reports no seconds left until the chat
        // end time. CanMessage applies the same test to the message end time.
        return GL.Inst.TimeMgr.GetRemainTime(m_ChattingEndTime).TotalSeconds <= 0;
    }

    public bool CanMessage()
    {
        return GL.Inst.TimeMgr.GetRemainTime(m_MessageEndTime).TotalSeconds <= 0;
    }
    #endregion

    #region CommonHttpMethodCallBack
    /// <summary>
    /// A no-op handler for requests whose replies need no handling in this class.
    /// </summary>
    private void CommonHttpDummyCallBack(CommonCBData cbData)
    {

    }
    #endregion
}
