/*
 * Keeps the client-side cache of guild state that is parsed from server JSON dictionaries, and
 * exposes it to UI code through properties, lookups and Action callbacks. GuildData owns the
 * current user's guild (MyGuildData), plus tables for guild lists, searches, invites, members,
 * join requests, diplomacy and dependent guilds. Most Extract methods clear their target table and
 * refill it from one JSON list, so each server response replaces the previous snapshot instead of
 * merging into it. The nested GuildCodeData holds fixed configuration tables, and the nested
 * record classes parse one JSON object each. Many of them read MyGuild back through
 * DM.Inst.GuildData or a stored GuildData reference, so that guild must be loaded before they
 * compare, sort or compute buffs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Several nested types read DM.Inst.GuildData instead of taking an instance, so they only see the
/// MyGuild of the GuildData object stored there.
/// </summary>
public class GuildData
{
	#region [define protected value]

	//guildInfo
	private MyGuildData				m_MyGuildData; // 자신의 길드 정보
	/// <summary>
	/// Replaced on each ExtractGuildInfoData call, and set back to null when the response carries
	/// GuildID -1.
	/// </summary>
	private GuildInfoData			m_GuildInfoData; // 특정 길드 정보
	/// <summary>
	/// Rebuilt on each ExtractAllianceInfoData call and never cleared to null.
	/// </summary>
	private GuildAllianceInfo		m_GuildAllianceInfo; // 특정 길드 동맹 정보

	/// <summary>
	/// This table and the other GuildID- or UserID-keyed tables below keep the first entry for a
	/// repeated key. A later duplicate only logs a warning.
	/// </summary>
	private Dictionary<long, GuildListData>	m_GuildListDataDict; // 길드 목록
	/// <summary>
	/// Filled from the same "GuildList" key as m_GuildListDataDict, but by ExtractGuildSearchData,
	/// so search results never overwrite the plain list.
	/// </summary>
	private Dictionary<long, GuildListData>	m_GuildSearchDataDict; // 길드 검색
	private Dictionary<long, InviteData>	m_GuildInviteDataDict; // 초대 받은 길드
	/// <summary>
	/// Keyed by member UserID. GuildMasterBaseData.MasterUserID reads it to resolve the new
	/// master's nickname.
	/// </summary>
	private Dictionary<long, MemberData>	m_GuildMemberDataDict; // 길드 멤버
	/// <summary>
	/// Separate from m_GuildMemberDataDict. Removals here also lower MyGuild's member and inactive
	/// counters.
	/// </summary>
	private Dictionary<long, MemberMgrData> m_GuildMemberMgrDataDict; // 길드 멤버 관리
	/// <summary>
	/// Keyed by the requesting user's UserID.
	/// </summary>
	private Dictionary<long, RequestData>	m_GuildRequestDataDict; // 가입 요청한 유저

	//Diplomacy
	private Dictionary<GLEnum.GuildDiplomacyStatus, Dictionary<long, DiplomacyStateData>> m_DiplomacyStateDataDict; // 관계 정보
	/// <summary>
	/// A SortedList keyed by HistoryID, so GetDiplomacyHistoryDataList returns entries in ascending
	/// HistoryID order whatever order the server sent.
	/// </summary>
	private SortedList<long, DiplomacyHistoryData>		 m_DiplomacyHistoryDataList; // 히스토리
	/// <summary>
	/// Keyed by the requesting GuildID. GetDiplomacyReqDataList sorts a copy by request time.
	/// </summary>
	private Dictionary<long, DiplomacyReqData>			 m_DiplomacyReqDataDict; // 요청 받은 외교 정보
	private Dictionary<long, DependencyData>			 m_DependencyDataDict; // 부속 길드 정보

	/// <summary>
	/// Set from outside through the write-only IsJoinReq. It is reset to false whenever MyGuild is
	/// cleared, and while true it makes CanJoinGuild return false.
	/// </summary>
	private bool					m_IsJoinReq;

	/// <summary>
	/// Each callback slot holds one delegate that callers assign and replace. The methods below
	/// call a slot only when it is non-null, so an unassigned slot makes the matching notification
	/// a no-op.
	/// </summary>
	private Action					m_MyGuildDataResetCallBack;
	private Action					m_MyGuildDataChangeCallBack;
	private Action					m_MyGuildDataUpdateCallBack;
	private Action 					m_MyGuildAuthorityUpdateCallBack;
	private Action 					m_MyGuildNoticeUpdateCallBack;
	private Action 					m_MyGuildResetDiplomacyCallBack;
	private Action 					m_MyGuildChangeDiplomacyCallBack;
	private Action					m_MyGuildBuildingUpdateCallBack;
	private Action					m_MyGuildBuildingCompleteCallBack;
	private Action					m_MyGuildQuestUpdateCallBack;
	/// <summary>
	/// Receives the quest ID, not the ordered mission ID that MyGuildQuestDataUpdate takes.
	/// </summary>
	private Action<int>				m_MyGuildQuestDataUpdateCallBack;
	#endregion [define protected value]

	/// <summary>
	/// Starts with no guild, no pending join request and empty tables. The tables are only cleared
	/// later and never set back to null, so the lookups below need no null checks on them.
	/// </summary>
	public GuildData()
	{
		m_MyGuildData		 = null;
		m_GuildInfoData		 = null;
		m_GuildAllianceInfo  = null;
		m_IsJoinReq			 = false;

		m_GuildListDataDict  = new Dictionary<long, GuildListData>();
		m_GuildSearchDataDict  = new Dictionary<long, GuildListData>();
		m_GuildInviteDataDict = new Dictionary<long, InviteData>();
		m_GuildMemberDataDict  = new Dictionary<long, MemberData>();
		m_GuildMemberMgrDataDict  = new Dictionary<long, MemberMgrData>();
		m_GuildRequestDataDict = new Dictionary<long, RequestData>();

		// A two-level table, diplomacy status to GuildID to entry. Buckets are created on first
		// insert, so a status with no entries has no bucket at all.
		m_DiplomacyStateDataDict = new Dictionary<GLEnum.GuildDiplomacyStatus, Dictionary<long, DiplomacyStateData>>();
		m_DiplomacyHistoryDataList = new SortedList<long, DiplomacyHistoryData>();
		m_DiplomacyReqDataDict = new Dictionary<long, DiplomacyReqData>();
		m_DependencyDataDict = new Dictionary<long, DependencyData>();
	}

	/// <summary>유저 길드 정보</summary>
	public MyGuildData			MyGuild
	{
		get
		{
			return m_MyGuildData;
		}
	}

	/// <summary>특정 길드 정보</summary>
	public GuildInfoData		GuildInfo
	{
		get
		{
			return m_GuildInfoData;
		}
	}

	/// <summary>특정 길드 동맹 정보</summary>
	public GuildAllianceInfo	AllianceInfo
	{
		get
		{
			return m_GuildAllianceInfo;
		}
	}

	/// <summary>길드 가입 요청 상태</summary>
	public bool					IsJoinReq
	{
		// There is no getter, so the flag is only read through CanJoinGuild.
		set
		{
			m_IsJoinReq = value;
		}
	}


	/// <summary>내 길드 정보 초기화 콜백</summary>
	public Action MyGuildDataResetCallBack
	{
		get
		{
			return m_MyGuildDataResetCallBack;
		}
		set
		{
			m_MyGuildDataResetCallBack = value;
		}
	}

	/// <summary>내 길드 변경 콜백</summary>
	public Action MyGuildDataChangeCallBack
	{
		get
		{
			return m_MyGuildDataChangeCallBack;
		}
		set
		{
			m_MyGuildDataChangeCallBack = value;
		}
	}

	/// <summary>내 길드 데이터 업데이트 콜백</summary>
	public Action MyGuildDataUpdateCallBack
	{
		get
		{
			return m_MyGuildDataUpdateCallBack;
		}
		set
		{
			m_MyGuildDataUpdateCallBack = value;
		}
	}

	/// <summary>권한 업데이트 콜백</summary>
	public Action MyGuildAuthorityUpdateCallBack
	{
		get
		{
			return m_MyGuildAuthorityUpdateCallBack;
		}
		set
		{
			m_MyGuildAuthorityUpdateCallBack = value;
		}
	}

	/// <summary>공지사항 업데이트 콜백</summary>
	public Action MyGuildNoticeUpdateCallBack
	{
		get
		{
			return m_MyGuildNoticeUpdateCallBack;
		}
		set
		{
			m_MyGuildNoticeUpdateCallBack = value;
		}
	}

	/// <summary>길드 외교 상태 리셋 콜백</summary>
	public Action MyGuildResetDiplomacyCallBack
	{
		get
		{
			return m_MyGuildResetDiplomacyCallBack;
		}
		set
		{
			m_MyGuildResetDiplomacyCallBack = value;
		}
	}

	/// <summary>길드 외교 상태 변경 콜백</summary>
	public Action MyGuildChangeDiplomacyCallBack
	{
		get
		{
			return m_MyGuildChangeDiplomacyCallBack;
		}
		set
		{
			m_MyGuildChangeDiplomacyCallBack = value;
		}
	}

	/// <summary>MyGuildBuildingListDataList 업데이트 콜백</summary>
	public Action MyGuildBuildingUpdateCallBack
	{
		get
		{
			return m_MyGuildBuildingUpdateCallBack;
		}
		set
		{
			m_MyGuildBuildingUpdateCallBack = value;
		}
	}

	/// <summary>길드 건설 완료 콜백</summary>
	public Action MyGuildBuildingCompleteCallBack
	{
		get
		{
			return m_MyGuildBuildingCompleteCallBack;
		}
		set
		{
			m_MyGuildBuildingCompleteCallBack = value;
		}
	}

	/// <summary>길드 미션 업데이트 콜백</summary>
	public Action MyGuildQuestUpdateCallBack
	{
		get
		{
			return m_MyGuildQuestUpdateCallBack;
		}
		set
		{
			m_MyGuildQuestUpdateCallBack = value;
		}
	}

	/// <summary>길드 미션 업데이트 콜백</summary>
	public Action<int> MyGuildQuestDataUpdateCallBack
	{
		get
		{
			return m_MyGuildQuestDataUpdateCallBack;
		}
		set
		{
			m_MyGuildQuestDataUpdateCallBack = value;
		}
	}

	///<summary>길드 가입 여부</summary>
	public bool HasJoinedGuild
	{
		get
		{
			// Requires a guild object and a positive JoinState from the server. A MyGuild that
			// exists with JoinState false counts as not joined.
			return (m_MyGuildData != null && m_MyGuildData.JoinState) ? true : false;
		}
	}

	///<summary>길드 가입 가능 여부</summary>
	public bool CanJoinGuild
	{
		get
		{
			// True only when no guild object exists at all and no join request is pending. A
			// MyGuild with JoinState false still blocks joining here, even though HasJoinedGuild
			// is false for it.
			return (m_MyGuildData == null && !m_IsJoinReq) ? true : false;
		}
	}

	///<summary>속국 길드 여부</summary>
	public bool IsSlaveGuild
	{
		get
		{
			// Delegates to MyGuildData.IsSlaveGuild, which is true whenever MasterGuildID is not
			// -1.
			return (m_MyGuildData != null && m_MyGuildData.IsSlaveGuild) ? true : false;
		}
	}

	///<summary>권한 체크 유무</summary>
	public bool IsAllowAccess(GLEnum.GuildAuthorityType authorityType)
	{
		// With no guild every authority check fails.
		if (m_MyGuildData != null)
		{
			// The enum value is a bit index into AuthorityID. For example, AuthorityID 5 (binary
			// 101) grants type 2 because (5 >> 2) & 1 is 1, and denies type 1 because (5 >> 1) & 1
			// is 0.
			int checkType = (int)authorityType;
			if (((m_MyGuildData.AuthorityID >> checkType) & 1) == 1)
			{
				return true;
			}
		}

		return false;
	}

	///<summary>나의 길드 파산 여부</summary>
	public bool IsMyGuildBankruptcy
	{
		get
		{
			return (m_MyGuildData != null && m_MyGuildData.IsBankruptcy) ? true : false;
		}
	}

	///<summary>내 길드인지 체크</summary>
	public bool IsSameGuild(long guildID)
	{
		// False when no guild is loaded, even if guildID is -1, because the null check is
		// evaluated first.
		return (m_MyGuildData != null && m_MyGuildData.GuildID == guildID) ? true : false;
	}

	///<summary>건설가능 라인 체크</summary>
	public bool CheckGuildConstructionLineCount()
	{
		if (m_MyGuildData != null)
		{
			// Compares the base construction line count plus the line buff against the number of
			// entries in the construct table. With 2 base lines, a buff of 1 and 3 buildings under
			// construction, the result is false.
			return (m_MyGuildData.GuildBuildingContructMaxCount > m_MyGuildData.GuildBuildingContructingCount) ? true : false;
		}

		return false;
	}

	///<summary>각종 길드 버프 획득</summary>
	public double GetGuildBuffEffectValue (GLEnum.GuildBuffEffectType effectType)
	{
		if (m_MyGuildData != null)
		{
			// The summed buff for the effect type, already scaled by Togetherness, or 0 when there
			// is no guild.
			return m_MyGuildData.GetGuildBuffEffectValue(effectType);
		}

		return (double)0;
	}

	///<summary>건물 시간 감소 버프 획득</summary>
	public double GetReducingGuildBuildingTimeEffectValue
	{
		get
		{
			double result = (double)0;
			if (m_MyGuildData != null)
			{
				// The multiplier getters below share one pattern: read the summed buff, which
				// stays 0 without a guild, and return 1 minus it for reductions or 1 plus it for
				// increases. A 0.2 reduction buff yields 0.8, so a 100-second task takes 80
				// seconds.
				result = m_MyGuildData.GetGuildBuffEffectValue(GLEnum.GuildBuffEffectType.ReducingGuildBuildingTime);
			}
			// The value is not clamped, so a buff of 1 or more gives a multiplier of 0 or less.
			// Only the shrine interval getter caps it.
			return (double)1 - result;
		}
	}

	///<summary>드릴 시간 감소 버프 획득</summary>
	public double GetReducingDrillTimeEffectValue
	{
		get
		{
			double result = (double)0;
			if (m_MyGuildData != null)
			{
				result = m_MyGuildData.GetGuildBuffEffectValue(GLEnum.GuildBuffEffectType.ReducingDrillTime);
			}
			return (double)1 - result;
		}
	}

	///<summary>연구 시간 감소 버프 획득</summary>
	public double GetReducingResearchTimeEffectValue
	{
		get
		{
			double result = (double)0;
			if (m_MyGuildData != null)
			{
				result = m_MyGuildData.GetGuildBuffEffectValue(GLEnum.GuildBuffEffectType.ReducingResearchTime);
			}
			return (double)1 - result;
		}
	}

	///<summary>유닛 생산 시간 감소 버프 획득</summary>
	public double GetReducingBuildingTimeEffectValue
	{
		get
		{
			double result = (double)0;
			if (m_MyGuildData != null)
			{
				result = m_MyGuildData.GetGuildBuffEffectValue(GLEnum.GuildBuffEffectType.ReducingBuildingTime);
			}
			return (double)1 - result;
		}
	}

	///<summary>무역 시간 감소 버프 획득</summary>
	public double GetReducingTradingTimeEffectValue
	{
		get
		{
			double result = (double)0;
			if (m_MyGuildData != null)
			{
				result = m_MyGuildData.GetGuildBuffEffectValue(GLEnum.GuildBuffEffectType.ReducingTradingTime);
			}
			return (double)1 - result;
		}
	}

	///<summary>행동력 증가 버프 획득</summary>
	public double GetIncreasingMovingPointEffectValue
	{
		get
		{
			double result = (double)0;
			if (m_MyGuildData != null)
			{
				result = m_MyGuildData.GetGuildBuffEffectValue(GLEnum.GuildBuffEffectType.IncreasingMovingPoint);
			}
			// An increase multiplier: a 0.15 buff returns 1.15, and no guild returns exactly 1.
			return (double)1 + result;
		}
	}

	///<summary>군대유닛 드릴당 자원채취량 버프 획득</summary>
	public double GetIncreasingArmUnitDrillResIncRateEffectValue
	{
		get
		{
			double result = (double)0;
			if (m_MyGuildData != null)
			{
				result = m_MyGuildData.GetGuildBuffEffectValue(GLEnum.GuildBuffEffectType.IncreasingArmUnitDrillResIncRate);
			}
			return (double)1 + result;
		}
	}

	///<summary>신전 발동 시간 감소 버프 획득</summary>
	public double GetReducingShrineActionIntervalEffectValue
	{
		get
		{
			double result = (double)0;
			if (m_MyGuildData != null)
			{
				result = m_MyGuildData.GetGuildBuffEffectValue(GLEnum.GuildBuffEffectType.ReducingShrineActionInterval);
			}
			// Caps the reduction just below 1, so the returned multiplier never drops below
			// roughly 0.01 and the shrine interval never reaches zero or goes negative.
			if (result > (double)0.99f)
			{
				result = (double)0.99f;
			}
			return (double)1 - result;
		}
	}

	///<summary>탐사 시간 감소 버프 획득</summary>
	public double GetReducingExplorationTimeEffectValue
	{
		get
		{
			double result = (double)0;
			if (m_MyGuildData != null)
			{
				result = m_MyGuildData.GetGuildBuffEffectValue(GLEnum.GuildBuffEffectType.ReducingExplorationTime);
			}
			return (double)1 - result;
		}
	}

	///<summary>전투출발시 식량 감소</summary>
	public double GetReducingBattleReqFoodEffectValue
	{
		get
		{
			double result = (double)0;
			if (m_MyGuildData != null)
			{
				result = m_MyGuildData.GetGuildBuffEffectValue(GLEnum.GuildBuffEffectType.ReducingBattleReqFood);
			}
			return (double)1 - result;
		}
	}

	///<summary>차원이동 시전시간 감소 버프 획득</summary>
	public double GetReducingDimMovementTimeEffectValue
	{
		get
		{
			double result = (double)0;
			if (m_MyGuildData != null)
			{
				result = m_MyGuildData.GetGuildBuffEffectValue(GLEnum.GuildBuffEffectType.ReducingDimMovementTime);
			}
			return (double)1 - result;
		}
	}

	///<summary>특수유닛 공격력 버프 획득</summary>
	public double GetIncreasingATKPointEffectValue(int unitType)
	{
		double result = (double)0;
		if (m_MyGuildData != null)
		{
			// Uses the unit-specific overload, which counts only buildings whose effectee data
			// matches unitType and rounds each term to 3 decimals instead of 5.
			result = m_MyGuildData.GetGuildBuffEffectValue(GLEnum.GuildBuffEffectType.IncreasingATKPoint,unitType);
		}
		return (double)1 + result;
	}

	///<summary>특수유닛 체력 버프 획득</summary>
	public double GetIncreasingHitPointEffectValue(int unitType)
	{
		double result = (double)0;
		if (m_MyGuildData != null)
		{
			result = m_MyGuildData.GetGuildBuffEffectValue(GLEnum.GuildBuffEffectType.IncreasingHitPoint,unitType);
		}
		return (double)1 + result;
	}

	///<summary>길드 대사 요청 시간 감소 버프 획득</summary>
	public double GetReducingGuildDiplomacyReqIntervalEffectValue
	{
		get
		{
			double result = (double)0;
			if (m_MyGuildData != null)
			{
				// MyGuildData multiplies its diplomacy request interval by this value. A 0.25 buff
				// on a 3600-second interval leaves 2700 seconds.
				result = m_MyGuildData.GetGuildBuffEffectValue(GLEnum.GuildBuffEffectType.ReducingGuildDiplomacyReqInterval);
			}
			return (double)1 - result;
		}
	}

	///<summary>잉여 물자 증가 버프 획득</summary>
	public double GetIncreasingTradeGoodsEffectValue
	{
		get
		{
			double result = (double)0;
			if (m_MyGuildData != null)
			{
				result = m_MyGuildData.GetGuildBuffEffectValue(GLEnum.GuildBuffEffectType.IncreasingTradeGoods);
			}
			return (double)1 + result;
		}
	}


	///<summary>My 길드 데이터 업데이트</summary>
	public void MyGuildDataUpdate()
	{
		// Raising the notification methods below without an assigned callback does nothing, and
		// none of them touch the cached data themselves.
		if (m_MyGuildDataUpdateCallBack != null)
		{
			m_MyGuildDataUpdateCallBack();
		}
	}

	///<summary>My 권한 데이터 업데이트</summary>
	public void MyGuildAuthorityUpdate()
	{
		if (m_MyGuildAuthorityUpdateCallBack != null)
		{
			m_MyGuildAuthorityUpdateCallBack();
		}
	}

	///<summary>My 공지 데이터 업데이트</summary>
	public void MyGuildNoticeUpdate()
	{
		if (m_MyGuildNoticeUpdateCallBack != null)
		{
			m_MyGuildNoticeUpdateCallBack();
		}
	}

	///<summary>My 외교 데이터 리셋</summary>
	public void MyGuildDiplomacyReset()
	{
		if (m_MyGuildResetDiplomacyCallBack != null)
		{
			m_MyGuildResetDiplomacyCallBack();
		}
	}

	///<summary>My 퀘스트 데이터 리셋</summary>
	public void MyGuildQuestUpdate()
	{
		if (m_MyGuildQuestUpdateCallBack != null)
		{
			m_MyGuildQuestUpdateCallBack();
		}
	}

	///<summary>My 퀘스트 데이터 업데이트</summary>
	public void MyGuildQuestDataUpdate(long orderedID)
	{
		// Does nothing when either the guild or the callback is missing, or when orderedID maps to
		// no quest. orderedID is translated through MyGuild's mission table to the parent quest's
		// ID before the callback gets it.
		if (m_MyGuildData != null && m_MyGuildQuestDataUpdateCallBack != null)
		{
			GuildQuestData guildQuestData = m_MyGuildData.GetGuildQuestData(orderedID);
			if (guildQuestData != null)
			{
				m_MyGuildQuestDataUpdateCallBack(guildQuestData.QuestData.ID);
			}
		}
	}

	///<summary>My 외교 데이터 업데이트</summary>
	public void MyGuildDiplomacyUpdate(GLEnum.GuildDiplomacyReqType reqType, long guildID)
	{
		// Applies a diplomacy request that this guild sent. It updates MyGuild's diplomacy map and
		// the local state table, then patches the matching guild list entry, and finally raises
		// the diplomacy change callback. The list entry and the callback are handled even when
		// MyGuild is null.
		if (m_MyGuildData != null)
		{
			// Stamps the request time with server time, which restarts the cooldown that
			// DiplomacyProgressValue measures.
			m_MyGuildData.DiplomacyReqTime = GL.Inst.TimeMgr.ServerTime;

			switch (reqType)
			{
			case GLEnum.GuildDiplomacyReqType.DeclarationWar :
				// AddGuildDiplomacy only logs a warning if a status already exists for this guild,
				// so an existing entry is not replaced by War.
				m_MyGuildData.AddGuildDiplomacy(guildID, GLEnum.GuildDiplomacyStatus.War);
				break;
			case GLEnum.GuildDiplomacyReqType.CancelPeaceTreaty :
				// Ending peace or an alliance removes the guild from both MyGuild's map and the
				// matching state bucket. Other buckets such as War are left alone.
				m_MyGuildData.RemoveGuildDiplomacy(guildID);

				RemoveDiplomacyStateData(GLEnum.GuildDiplomacyStatus.Peace, guildID);

				break;
			case GLEnum.GuildDiplomacyReqType.RenounceAnAlliance :
				m_MyGuildData.RemoveGuildDiplomacy(guildID);

				RemoveDiplomacyStateData(GLEnum.GuildDiplomacyStatus.Alliance, guildID);

				break;
			case GLEnum.GuildDiplomacyReqType.RequestIndependence :
				// -1 is the value that makes IsSlaveGuild false. The whole state table is cleared
				// instead of one bucket, and the data update callback fires in addition to the
				// diplomacy change callback at the end.
				m_MyGuildData.MasterGuildID = -1;
				m_MyGuildData.RemoveGuildDiplomacy(guildID);

				ClearDiplomacyStateData();

				if (m_MyGuildDataUpdateCallBack != null)
				{
					m_MyGuildDataUpdateCallBack();
				}
				break;
			}
		}

		// A linear scan over the guild list, because the entry must be found by its GuildID
		// property. Only the first match is changed.
		foreach (GuildListData data in m_GuildListDataDict.Values)
		{
			if (data.GuildID == guildID)
			{
				// Clears IsDiplomacy on the matching guild only.
				data.IsDiplomacy = false;
				// DeclarationWar and Armistice both set the stored status to War. The other listed
				// request types reset it to None, and any unlisted type leaves the stored status
				// unchanged. The DiplomacyStatus getter can still report MyGuild, Master, Stop or
				// Bankruptcy ahead of this stored value.
				switch (reqType)
				{
				case GLEnum.GuildDiplomacyReqType.DeclarationWar :
				case GLEnum.GuildDiplomacyReqType.Armistice :
					data.DiplomacyStatus = GLEnum.GuildDiplomacyStatus.War;
					break;
				case GLEnum.GuildDiplomacyReqType.AskAlliance :
				case GLEnum.GuildDiplomacyReqType.DemandPeace :
				case GLEnum.GuildDiplomacyReqType.Dependency :
				case GLEnum.GuildDiplomacyReqType.CancelPeaceTreaty :
				case GLEnum.GuildDiplomacyReqType.RenounceAnAlliance :
				case GLEnum.GuildDiplomacyReqType.RequestIndependence :
					data.DiplomacyStatus = GLEnum.GuildDiplomacyStatus.None;
					break;
				}
				break;
			}
		}

		if (m_MyGuildChangeDiplomacyCallBack != null)
		{
			m_MyGuildChangeDiplomacyCallBack();
		}
	}

	///<summary>MyGuildBuildingList 데이타 업데이트</summary>
	public void DoMyGuildBuildingDataUpdate()
	{
		// Building notifications are dropped while there is no guild, even if a callback is
		// assigned.
		if (m_MyGuildData == null)
		{
			return;
		}

		if (m_MyGuildBuildingUpdateCallBack != null)
		{
			m_MyGuildBuildingUpdateCallBack();
		}
	}

	///<summary>길드 건설 완료</summary>
	public void DoMyGuildBuildingComplete(BuildingConstructData constData)
	{
		// constData is not read. The callback takes no arguments, so listeners have to query
		// MyGuild for the completed building.
		if (m_MyGuildData == null)
		{
			return;
		}

		if (m_MyGuildBuildingCompleteCallBack != null)
		{
			m_MyGuildBuildingCompleteCallBack();
		}
	}

	#region [update function define]

	///<summary>update</summary>
	public void MyGuildUpdate()
	{
		if (m_MyGuildData != null)
		{
			// Meant to be driven every frame or tick. It advances bankruptcy expiry and the
			// building timers, and with no guild it does nothing.
			m_MyGuildData.Update();
		}
	}
	#endregion [update function define]

	#region [json data extract define]

	//guild list
	public void ClearGuildListData()
	{
		m_GuildListDataDict.Clear();
	}


	/// <summary>
	/// Keeps the first entry for a GuildID. A repeat is logged and dropped, not replaced.
	/// </summary>
	public void AddGuildListData(GuildListData data)
	{
		if (m_GuildListDataDict.ContainsKey(data.GuildID))
		{
			GL.Inst.DebugLogWarning("GuildData::AddGuildListData(" + data.GuildID.ToString() + ") key has already existed!");
		}
		else
		{
			m_GuildListDataDict.Add(data.GuildID, data);
		}
	}

	public List<GuildListData> GetGuildListDataList()
	{
		// Returns a new list on each call, so callers may sort or change it without affecting the
		// table. The order follows the dictionary's enumeration, not the server order.
		return new List<GuildListData>(m_GuildListDataDict.Values);
	}

	/// <summary>
	/// Replaces the whole list with the "GuildList" array. Each foreach element is cast to
	/// Dictionary&lt;string, object&gt;, so every array item must be a JSON object. guildData is
	/// passed into each record, which uses it later for IsMyGuild and DiplomacyStatus.
	/// </summary>
	public void ExtractGuildListData(Dictionary<string, object> dataDict, GuildData guildData)
	{
		ClearGuildListData();

		List<object> listData = JsonUtil.GetListValue(dataDict, "GuildList");
		foreach (Dictionary<string, object> dicData in listData)
		{
			AddGuildListData(new GuildListData(dicData, guildData));
		}
	}

	///<summary>채팅접속 유저용 길드 데이터</summary>
	public GuildMasterBaseData ExtractChattingUserGuildData(Dictionary<string, object> dataDict,GuildData guildData)
	{
		// Builds a standalone record that is not stored in any table here.
		return new GuildMasterBaseData(dataDict, guildData);
	}

	//guild search
	public void ClearGuildSearchData()
	{
		m_GuildSearchDataDict.Clear();
	}


	public void AddGuildSearchData(GuildListData data)
	{
		if (m_GuildSearchDataDict.ContainsKey(data.GuildID))
		{
			GL.Inst.DebugLogWarning("GuildData::AddGuildSearchData(" + data.GuildID.ToString() + ") key has already existed!");
		}
		else
		{
			m_GuildSearchDataDict.Add(data.GuildID, data);
		}
	}

	public List<GuildListData> GetGuildSearchDataList()
	{
		return new List<GuildListData>(m_GuildSearchDataDict.Values);
	}

	public void ExtractGuildSearchData(Dictionary<string, object> dataDict, GuildData guildData)
	{
		// Uses the same JSON key and record type as ExtractGuildListData, and differs only in
		// which table is replaced.
		ClearGuildSearchData();

		List<object> listData = JsonUtil.GetListValue(dataDict, "GuildList");
		foreach (Dictionary<string, object> dicData in listData)
		{
			AddGuildSearchData(new GuildListData(dicData, guildData));
		}
	}

	///<summary>My 길드 정보</summary>
	public void ClearMyGuildInfo()
	{
		// Unsubscribes only when a guild object exists. That matches the rule that the handler is
		// attached exactly while m_MyGuildData is non-null, so it is never removed twice.
		if (null != m_MyGuildData)
		{
			GL.Inst.ChattingMgr.ChatNoticeMessageCallBack -= UpdateMyGuildData;
		}
		m_MyGuildData = null;
		m_IsJoinReq = false;

		// Unlike ExtractMyGuildInfo with GuildID -1, which clears the same state silently, this
		// path also notifies listeners through the reset callback.
		if (m_MyGuildDataResetCallBack != null)
		{
			m_MyGuildDataResetCallBack();
		}
	}

	///<summary>채팅통지 데이터 콜백 이벤트 함수 (나의길드정보 전용)</summary>
	private void UpdateMyGuildData(HashSet<GLEnum.ChattingMessageType> chatMsgType)
	{
		// Reacts only to notices that include the Guild message type, and only while a guild is
		// loaded and no GuildListPopup is open. It then re-requests MyGuildInfo, and only after a
		// successful response (ResCode 0) that still shows the user as joined does it request the
		// building list. The building list callback is empty because that response is handled
		// elsewhere.
		if (chatMsgType.Contains(GLEnum.ChattingMessageType.Guild) && m_MyGuildData != null && GL.Inst.PopupMgr.IsExistPopup(typeof(GuildListPopup)) == false)
		{
			GL.Inst.HttpNetMgr.MyGuildInfo((CommonCBData cbData1) => {
				if (0 == cbData1.ResCode)
				{
					if (HasJoinedGuild)
					{
						GL.Inst.HttpNetMgr.GuildBuildingList((CommonCBData cbData2) => {});
					}
				}
			});
		}
	}

	public void ExtractMyGuildInfo(Dictionary<string, object> dataDict, GuildData guildData)
	{
		// A GuildID of -1 means the user has no guild, and any existing guild object is dropped.
		long guildID = JsonUtil.GetLongValue(dataDict, "GuildID");
		if (-1 == guildID)
		{
			if (null != m_MyGuildData)
			{
				GL.Inst.ChattingMgr.ChatNoticeMessageCallBack -= UpdateMyGuildData;
			}
			m_MyGuildData = null;
			m_IsJoinReq = false;
		}
		else
		{
			// Subscribes only when going from no guild to a guild, so repeated refreshes do not
			// add the handler again.
			if (null == m_MyGuildData)
			{
				GL.Inst.ChattingMgr.ChatNoticeMessageCallBack += UpdateMyGuildData;
			}
			// A new MyGuildData object is built on every refresh. MyGuildDataChangeCallBack is
			// raised once it is stored, so listeners see the new object, and earlier references
			// to the old one go stale.
			m_MyGuildData = new MyGuildData(dataDict, guildData);
			// The change callback is read from the guildData argument, not from this, so it fires
			// on whichever GuildData instance the caller passes.
			if (guildData.MyGuildDataChangeCallBack != null)
			{
				guildData.MyGuildDataChangeCallBack();
			}
		}
	}

	//guild invite list
	public void ClearGuildInviteData()
	{
		m_GuildInviteDataDict.Clear();
	}


	/// <summary>
	/// Keyed by the inviting GuildID, so two invitations from one guild keep only the first.
	/// </summary>
	public void AddGuildInviteData(InviteData data)
	{
		if (m_GuildInviteDataDict.ContainsKey(data.GuildID))
		{
			GL.Inst.DebugLogWarning("GuildData::AddGuildInviteData(" + data.GuildID.ToString() + ") key has already existed!");
		}
		else
		{
			m_GuildInviteDataDict.Add(data.GuildID, data);
		}
	}

	/// <summary>
	/// Removing an ID that is not present changes nothing and only logs a warning.
	/// </summary>
	public void RemoveGuildInviteData(long guildID)
	{
		if (m_GuildInviteDataDict.ContainsKey(guildID) == true)
		{
			m_GuildInviteDataDict.Remove(guildID);
		}
		else
		{
			GL.Inst.DebugLogWarning("GuildData::RemoveGuildInviteData(" + guildID.ToString() + ") key has already existed!");
		}
	}

	public List<InviteData> GetGuildInviteDataList()
	{
		return new List<InviteData>(m_GuildInviteDataDict.Values);
	}

	public void ExtractGuildInviteData(Dictionary<string, object> dataDict, GuildData guildData)
	{
		ClearGuildInviteData();

		// Reads the "GuildInvitationList" array and replaces all invitations with it.
		List<object> listData = JsonUtil.GetListValue(dataDict, "GuildInvitationList");
		foreach (Dictionary<string, object> dicData in listData)
		{
			AddGuildInviteData(new InviteData(dicData, guildData));
		}
	}

	//guild member
	public void ClearGuildMemberData()
	{
		m_GuildMemberDataDict.Clear();
	}


	public void AddGuildMemberData(MemberData data)
	{
		if (m_GuildMemberDataDict.ContainsKey(data.UserID))
		{
			GL.Inst.DebugLogWarning("GuildData::AddGuildMemberData(" + data.UserID.ToString() + ") key has already existed!");
		}
		else
		{
			m_GuildMemberDataDict.Add(data.UserID, data);
		}
	}

	public List<MemberData> GetGuildMemberDataList()
	{
		return new List<MemberData>(m_GuildMemberDataDict.Values);
	}

	/// <summary>
	/// Returns null for an unknown memberID instead of throwing.
	/// </summary>
	public MemberData GetGuildMemberData(long memberID)
	{
		MemberData memberData = null;
		m_GuildMemberDataDict.TryGetValue(memberID, out memberData);
		return memberData;
	}

	/// <summary>
	/// Returns string.Empty for unknown members, so callers can show the result without a null
	/// check.
	/// </summary>
	public string GetGuildMemberMemberName(long memberID)
	{
		MemberData memberData = GetGuildMemberData(memberID);

		string memberName = string.Empty;
		if (memberData != null)
		{
			memberName = memberData.NickName;
		}
		return memberName;
	}

	/// <summary>
	/// Each MemberData receives this instance, which its CompareTo uses through
	/// MyGuild.MasterUserID, so MyGuild must be loaded before the resulting list is sorted.
	/// </summary>
	public void ExtractGuildMemberData(Dictionary<string, object> dataDict)
	{
		ClearGuildMemberData();

		List<object> listData = JsonUtil.GetListValue(dataDict, "MemberList");
		foreach (Dictionary<string, object> dicData in listData)
		{
			AddGuildMemberData(new MemberData(dicData, this));
		}
	}

	//guild member mgr
	public void ClearGuildMemberMgrData()
	{
		m_GuildMemberMgrDataDict.Clear();
	}


	/// <summary>
	/// Keyed by UserID. A duplicate is logged and its light colour is still counted by
	/// ExtractGuildMemberMgrData, because counting happens outside this method.
	/// </summary>
	public void AddGuildMemberMgrData(MemberMgrData data)
	{
		if (m_GuildMemberMgrDataDict.ContainsKey(data.UserID))
		{
			GL.Inst.DebugLogWarning("GuildData::AddGuildMemberMgrData(" + data.UserID.ToString() + ") key has already existed!");
		}
		else
		{
			m_GuildMemberMgrDataDict.Add(data.UserID, data);
		}
	}

	public List<MemberMgrData> GetGuildMemberMgrDataList()
	{
		return new List<MemberMgrData>(m_GuildMemberMgrDataDict.Values);
	}

	public MemberMgrData GetGuildMemberMgrData(long memberID)
	{
		MemberMgrData memberMgrData = null;
		m_GuildMemberMgrDataDict.TryGetValue(memberID, out memberMgrData);
		return memberMgrData;
	}

	public string GetGuildMemberMgrMemberName(long memberID)
	{
		MemberMgrData memberMgrData = GetGuildMemberMgrData(memberID);

		string memberName = string.Empty;
		if (memberMgrData != null)
		{
			memberName = memberMgrData.NickName;
		}
		return memberName;
	}

	/// <summary>
	/// The parameter is a member user ID. Removing one member also lowers
	/// MyGuild's counters, and the inactive count drops only when that member's light was Red.
	/// MyGuild must be non-null here.
	/// </summary>
	public void RemoveGuildMemberMgrData(long memberID)
	{
		// An unknown memberID changes neither the table nor MyGuild's counters.
		if (m_GuildMemberMgrDataDict.ContainsKey(memberID) == true)
		{
			MyGuild.MemberCount--;

			// The light is read before Remove so that the entry is still present in the table.
			if (m_GuildMemberMgrDataDict[memberID].SignalLightType == GLEnum.SignalLightType.Red)
			{
				MyGuild.InactiveMemberCount--;
			}

			m_GuildMemberMgrDataDict.Remove(memberID);
		}
		else
		{
			GL.Inst.DebugLogWarning("GuildData::RemoveGuildMemberMgrData(" + memberID.ToString() + ") key has already existed!");
		}
	}

	/// <summary>
	/// Rebuilds the management table and recounts inactive members. MyGuild is dereferenced at the
	/// end, so a guild must already be loaded.
	/// </summary>
	public void ExtractGuildMemberMgrData(Dictionary<string, object> dataDict)
	{
		int inactiveUserCount = 0;

		ClearGuildMemberMgrData();

		List<object> listData = JsonUtil.GetListValue(dataDict, "MemberList");
		foreach (Dictionary<string, object> dicData in listData)
		{
			// MemberMgrData works out its signal light in its constructor from LastLoginTime
			// against server time, so the count reflects the time of parsing.
			MemberMgrData memberMgrData = new MemberMgrData(dicData, this);
			AddGuildMemberMgrData(memberMgrData);

			if (memberMgrData.SignalLightType == GLEnum.SignalLightType.Red)
			{
				inactiveUserCount++;
			}
		}

		// Overwrites the server's InactiveMemberCount with the count of Red lights in this
		// response. Three Red entries out of ten members set it to 3.
		MyGuild.InactiveMemberCount = inactiveUserCount;
	}

	//guild request
	public void ClearGuildRequestData()
	{
		m_GuildRequestDataDict.Clear();
	}


	/// <summary>
	/// Keyed by the requesting user's UserID.
	/// </summary>
	public void AddGuildRequestData(RequestData data)
	{
		if (m_GuildRequestDataDict.ContainsKey(data.UserID))
		{
			GL.Inst.DebugLogWarning("GuildData::AddGuildRequestData(" + data.UserID.ToString() + ") key has already existed!");
		}
		else
		{
			m_GuildRequestDataDict.Add(data.UserID, data);
		}
	}

	public List<RequestData> GetGuildRequestDataList()
	{
		return new List<RequestData>(m_GuildRequestDataDict.Values);
	}

	public void ExtractGuildRequestData(Dictionary<string, object> dataDict)
	{
		int requestMemberCount = 0;

		ClearGuildRequestData();

		// Reads "GuildRequestList" and replaces all pending requests.
		List<object> listData = JsonUtil.GetListValue(dataDict, "GuildRequestList");
		foreach (Dictionary<string, object> dicData in listData)
		{
			RequestData requestData = new RequestData(dicData);
			AddGuildRequestData(requestData);

			// RequestData.ReqGuildFlag is true when the server field is 0, so this counts the
			// entries whose server ReqGuildFlag is non-zero.
			if (!requestData.ReqGuildFlag) 
			{
				requestMemberCount++;
			}
		}

		// Writes into MyGuild, so a guild must be loaded before this is called.
		MyGuild.RequestMemberCount = requestMemberCount;
	}

	//guild info
	public void ExtractGuildInfoData(Dictionary<string, object> dataDict)
	{
		long guildID = JsonUtil.GetLongValue(dataDict, "GuildID");
		// -1 marks a missing guild. The previous info is discarded and not kept.
		if (guildID == -1)
		{
			m_GuildInfoData = null;
			return;
		}

		// Passes DM.Inst.GuildData, not this, into the record.
		m_GuildInfoData = new GuildInfoData(dataDict, DM.Inst.GuildData);
	}

	public void ExtractAllianceInfoData(Dictionary<string, object> dataDict)
	{
		// No GuildID check here. GuildAllianceInfo itself stops early when either side's ID is -1.
		m_GuildAllianceInfo = new GuildAllianceInfo(dataDict, DM.Inst.GuildData);
	}

	///<summary>Diplomacy List 초기화</summary>
	private void ClearDiplomacyStateData()
	{
		// Removes every bucket, so GetDiplomacyStateDataList returns null for every status until
		// the next extract.
		m_DiplomacyStateDataDict.Clear();
	}

	///<summary>Diplomacy List대사</summary>
	private void AddDiplomacyStateData(DiplomacyStateData data)
	{
		Dictionary<long, DiplomacyStateData> diplomacyDict = null;

		// Creates the bucket for a status on first use.
		if (m_DiplomacyStateDataDict.TryGetValue(data.DiplomacyStatus, out diplomacyDict) == false)
		{
			diplomacyDict = new Dictionary<long, DiplomacyStateData>();
			m_DiplomacyStateDataDict.Add(data.DiplomacyStatus, diplomacyDict);
		}


		// The check is per bucket, so the same GuildID can appear under two different statuses.
		if (diplomacyDict.ContainsKey(data.GuildID))
		{
			GL.Inst.DebugLogWarning("GuildData::AddDiplomacyStateData(" + data.GuildID.ToString() + ") key has already existed!");
		}
		else
		{
			diplomacyDict.Add(data.GuildID, data);
		}
	}

	///<summary>Diplomacy List대사 삭제</summary>
	private void RemoveDiplomacyStateData(GLEnum.GuildDiplomacyStatus type, long guildID)
	{
		Dictionary<long, DiplomacyStateData> diplomacyDict = null;
		// A missing bucket or GuildID is a silent no-op, unlike most removals in this class, which
		// log a warning.
		m_DiplomacyStateDataDict.TryGetValue(type, out diplomacyDict);

		if (diplomacyDict != null && diplomacyDict.ContainsKey(guildID))
		{
			diplomacyDict.Remove(guildID);
		}
	}

	///<summary>Diplomacy List대사 리스트</summary>
	public List<DiplomacyStateData> GetDiplomacyStateDataList(GLEnum.GuildDiplomacyStatus type)
	{
		Dictionary<long, DiplomacyStateData> diplomacyDict = null;

		m_DiplomacyStateDataDict.TryGetValue(type, out diplomacyDict);

		// Returns null, not an empty list, when no entry of that status was ever added since the
		// last clear. Callers must check for null.
		if (diplomacyDict != null)
		{
			return new List<DiplomacyStateData>(diplomacyDict.Values);
		}

		return null;
	}

	///<summary>Diplomacy History Info 초기화</summary>
	private void ClearDiplomacyHistoryData()
	{
		m_DiplomacyHistoryDataList.Clear();
	}

	///<summary>Diplomacy History Info 데이터</summary>
	private void AddDiplomacyHistoryData(DiplomacyHistoryData data)
	{
		if (m_DiplomacyHistoryDataList.ContainsKey(data.HistoryID))
		{
			GL.Inst.DebugLogWarning("GuildData::AddDiplomacyHistoryData(" + data.HistoryID.ToString() + ") key has already existed!");
		}
		else
		{
			// Keyed by HistoryID, so the sorted list keeps entries ordered by ID.
			m_DiplomacyHistoryDataList.Add(data.HistoryID, data);
		}
	}

	///<summary>Diplomacy History Info 리스트</summary>
	public List<DiplomacyHistoryData> GetDiplomacyHistoryDataList()
	{
		// A new list in ascending HistoryID order, from the SortedList key order.
		return new List<DiplomacyHistoryData>(m_DiplomacyHistoryDataList.Values);
	}

	///<summary>대사리스트(대사 상태와 대사 히스토리) 데이터</summary>
	public void ExtractDiplomacyListData(Dictionary<string, object> dataDict, bool isSlave)
	{
		// Fills two tables from one response: "DiplomacyList" into the status buckets and
		// "HistoryList" into the history list. isSlave is forwarded so that Dependency entries are
		// stored as Master for a guild that is a dependency.
		GuildData guildData = DM.Inst.GuildData;

		ClearDiplomacyStateData();

		List<object> diplomacyListData = JsonUtil.GetListValue(dataDict, "DiplomacyList");
		foreach (Dictionary<string, object> dicData in diplomacyListData)
		{
			AddDiplomacyStateData(new DiplomacyStateData(dicData, guildData, isSlave));
		}

		ClearDiplomacyHistoryData();

		List<object> diplomacyHistoryData = JsonUtil.GetListValue(dataDict, "HistoryList");
		foreach (Dictionary<string, object> dicData in diplomacyHistoryData)
		{
			AddDiplomacyHistoryData(new DiplomacyHistoryData(dicData));
		}
	}

	///<summary>Diplomacy Req 초기화</summary>
	private void ClearDiplomacyReqData()
	{
		m_DiplomacyReqDataDict.Clear();
	}

	///<summary>Diplomacy Req 데이터</summary>
	private void AddDiplomacyReqData(DiplomacyReqData data)
	{
		// Keyed by the requesting GuildID.
		if (m_DiplomacyReqDataDict.ContainsKey(data.GuildID))
		{
			GL.Inst.DebugLogWarning("GuildData::AddDiplomacyReqData(" + data.GuildID.ToString() + ") key has already existed!");
		}
		else
		{
			m_DiplomacyReqDataDict.Add(data.GuildID, data);
		}
	}

	///<summary>Diplomacy Req 리스트</summary>
	public List<DiplomacyReqData> GetDiplomacyReqDataList()
	{
		// Sorted by DiplomacyReqData.CompareTo: oldest request time first, and equal times by
		// descending GuildID.
		List<DiplomacyReqData> list = new List<DiplomacyReqData>(m_DiplomacyReqDataDict.Values);
		list.Sort();
		return list;
	}

	/// <summary>
	/// Returns the request from guildID, or null. It scans the values instead of using the key, and
	/// the result is the same because the table is keyed by that GuildID.
	/// </summary>
	public DiplomacyReqData GetDiplomacyReqDataList(long guildID)
	{
		foreach (DiplomacyReqData list in m_DiplomacyReqDataDict.Values)
		{
			if (list.GuildID == guildID)
			{
				return list;
			}
		}
		return null;
	}

	///<summary>요청 받은 외교 데이터</summary>
	public void ExtractDiplomacyReqListData(Dictionary<string, object> dataDict)
	{
		GuildData guildData = DM.Inst.GuildData;

		ClearDiplomacyReqData();

		// Reads "DiplomacyReqList" and replaces all received requests.
		List<object> listData = JsonUtil.GetListValue(dataDict, "DiplomacyReqList");
		foreach (Dictionary<string, object> dicData in listData)
		{
			AddDiplomacyReqData(new DiplomacyReqData(dicData, guildData));
		}
	}

	///<summary>속국 길드 정보 초기화</summary>
	private void ClearDependencyData()
	{
		m_DependencyDataDict.Clear();
	}

	///<summary>속국 길드 정보 데이터</summary>
	private void AddDependencyData(DependencyData data)
	{
		// Keyed by the dependent guild's GuildID.
		if (m_DependencyDataDict.ContainsKey(data.GuildID))
		{
			GL.Inst.DebugLogWarning("GuildData::AddDependencyData(" + data.GuildID.ToString() + ") key has already existed!");
		}
		else
		{
			m_DependencyDataDict.Add(data.GuildID, data);
		}
	}

	///<summary>속국 길드 정보 리스트</summary>
	public List<DependencyData> GetDependencyDataList()
	{
		return new List<DependencyData>(m_DependencyDataDict.Values);
	}

	///<summary>속국 길드 정보 리스트 데이터</summary>
	public void ExtractDependencyDataList(Dictionary<string, object> dataDict)
	{
		GuildData guildData = DM.Inst.GuildData;

		ClearDependencyData();

		// The dependency list comes from the "GuildTradeTaxList" array. Each entry carries the
		// accumulated TaxGoldCount.
		List<object> listData = JsonUtil.GetListValue(dataDict, "GuildTradeTaxList");
		foreach (Dictionary<string, object> dicData in listData)
		{
			AddDependencyData(new DependencyData(dicData, guildData));
		}
	}

	///<summary>차단 유저 리스트</summary>
	public List<BlockUserData> ExtractGuildBlockUserListData(Dictionary<string, object> dataDict)
	{
		// GuildID is read as int here, while the other parsers read it as long. -1 returns null
		// instead of an empty list.
		int guildID = JsonUtil.GetIntValue(dataDict, "GuildID");
		if (guildID == -1)
		{
			return null;
		}

		// Builds a fresh list for the caller and stores nothing in this object.
		List<BlockUserData> blockUserDataList = new List<BlockUserData>();

		List<object> listData = JsonUtil.GetListValue(dataDict, "GuildBlcokUserList");
		foreach (Dictionary<string, object> dicData in listData)
		{
			blockUserDataList.Add(new BlockUserData(dicData));
		}
		return blockUserDataList;
	}

	///<summary>대사 상태(GuildData 공통으로 쓰이는 곳)</summary>
	public GLEnum.PopupIconType GetGuildDiplomacyIconType(GLEnum.GuildDiplomacyStatus status)
	{
		// Maps a diplomacy status to the popup icon. None, Bankruptcy, MyGuild, Stop and any other
		// value get PopupIconType.None.
		switch (status)
		{
		case GLEnum.GuildDiplomacyStatus.Alliance	: return GLEnum.PopupIconType.Alliance;
		case GLEnum.GuildDiplomacyStatus.Peace		: return GLEnum.PopupIconType.DemandPeace;
		case GLEnum.GuildDiplomacyStatus.War		: return GLEnum.PopupIconType.War;
		case GLEnum.GuildDiplomacyStatus.Dependency	: return GLEnum.PopupIconType.Dependency;
		case GLEnum.GuildDiplomacyStatus.Master		: return GLEnum.PopupIconType.DiplomacyMaster;
		case GLEnum.GuildDiplomacyStatus.Armistice	: return GLEnum.PopupIconType.Armistice;
		default			: return GLEnum.PopupIconType.None;
		}
	}

	///<summary>대사 상태( GuildData 공통으로 쓰이는 곳)</summary>
	public GLEnum.ButtonStringType GetDiplomacyStatus(GLEnum.GuildDiplomacyStatus status)
	{
		// Maps a status to the label shown for it. Stop shows the Hold label, and any unlisted
		// value gets ButtonStringType.None.
		switch (status)
		{
		case GLEnum.GuildDiplomacyStatus.None		: return GLEnum.ButtonStringType.GuildStatusNeutral;
		case GLEnum.GuildDiplomacyStatus.Alliance	: return GLEnum.ButtonStringType.GuildStatusAlliance;
		case GLEnum.GuildDiplomacyStatus.Peace		: return GLEnum.ButtonStringType.GuildStatusPeace;
		case GLEnum.GuildDiplomacyStatus.War		: return GLEnum.ButtonStringType.GuildStatusWar;
		case GLEnum.GuildDiplomacyStatus.Armistice	: return GLEnum.ButtonStringType.GuildStatusArmistice;
		case GLEnum.GuildDiplomacyStatus.Dependency	: return GLEnum.ButtonStringType.GuildStatusDependency;
		case GLEnum.GuildDiplomacyStatus.Bankruptcy	: return GLEnum.ButtonStringType.GuildStatusBankruptcy;
		case GLEnum.GuildDiplomacyStatus.MyGuild	: return GLEnum.ButtonStringType.GuildStatusMyGuild;
		case GLEnum.GuildDiplomacyStatus.Master		: return GLEnum.ButtonStringType.GuildStatusMaster;
		case GLEnum.GuildDiplomacyStatus.Stop		: return GLEnum.ButtonStringType.GuildStatusHold;
		default			: return GLEnum.ButtonStringType.None;
		}
	}
	#endregion [json data extract define]

	/// <summary>
	/// Fixed guild configuration copied once from a JStruct.GuildCodeData. The scalars come first,
	/// then lookup tables for building types, building-period discounts, marks, mark prices, status
	/// entries, management entries and donation resources. Several list helpers read
	/// DM.Inst.GuildData.MyGuild to filter by what the user's guild owns.
	/// </summary>
	public class GuildCodeData
	{
		/// <summary>
		/// Diamond costs for guild actions. They are stored here and exposed through read-only
		/// properties.
		/// </summary>
		private int m_GuildCreateDiaCount;
		private int m_GuildMarkChangeDiaCount;
		private int m_GuildNameChangeDiaCount;
		private int m_GuildUserBlockDiaCount;
		private int m_BankruptcyDiaCount;						// (길드파산처리)즉시해제 다이아 지불량
		private int m_TaskSecondsPerDiamond;					// 초당 소비 다이아
		private int m_ConstructionLineCount;					// 동시 건설 가능 라인수
		private int m_ShrineActivationMaxCount;					// 동시 발동 가능한 신전수
		private int m_ShrineBuildingMaxCount;					// 동시 건축 가능한 신전수
		private int m_MinCharGuildName;							// 길드명 최소 문자열
		private int m_MaxCharGuildName;							// 길드명 최대 문자열
		private int m_MinCharAuthorityName;						// 직함 최소 문자열
		private int m_MaxCharAuthorityName;						// 직함 최대 문자열
		private long m_BankruptcyDurationTime;					// (길드파산처리)지속시간
		private long m_BankruptcyReqInterval;					// (길드파산처리)길드생성사용제한시간
		private long m_BankruptcyGuildJoinInterval;				// (길드파산처리)길드가입제한시간
		private long m_DiplomacyReqInterval;					// 대사요청제한시간
		private long m_DiplomacyReqDurationTime;				// 대사요청갱신시간
		private long m_IndependenceReqInterval;					// 독립요청제한시간
		private float m_AllianceTradeGoldIncRate;				// 동맹 관계로 무역 시 골드 일정 %
		private float m_AllianceATKPointRedRate;				// 동맹 관계로 전투 시 공격력 감소 %
		private int m_AllianceReputationPoint;					// 동맹 관계로 전투 시 명예포인트 획득
		private float m_PeaceATKPointRedRate;					// 평화 관계로 전투 시 공격력 감소 %
		private int m_PeaceReputationPoint;						// 평화 관계로 전투 시 명예포인트 획득
		private float m_WarTradeGoldRedRate;					// 전쟁 관계로 무역 감소시 골드 일정 %
		private float m_WarATKPointIncRate;						// 전쟁 관계로 전투 시 공격력 증가 %
		private float m_WarExpPointIncRate;						// 전쟁 관계로 전투 시 경험치 증가 %
		private float m_SlaveTaxRate;							// 속국에 대한 세금
		private float m_ContributionPerGold;					// 골드 당 길드 공헌도
		private int m_ContributionPerDiamond;					// 다이아 당 길드 공헌도
		private float m_ContributionPerSpecialResource;			// 특수자원 개당 길드 공헌도
		private int m_QuestResetDiaCount;						// 길드 퀘스트 초기화에 필요한 다이아 개수
		/// <summary>
		/// Keyed by BuildingType, and the first definition of a type wins.
		/// </summary>
		private Dictionary<int, GuildBuildingData> m_GuildBuildingDataDict;
		/// <summary>
		/// A SortedDictionary, so GetBuildingPeriodDiscountData lists the discounts in ascending
		/// period order.
		/// </summary>
		private SortedDictionary<int, double> m_GuildBuildingPeriodDiscountDict;
		private Dictionary<int, GuildMarkData> m_GuildMarkDataDict;
		/// <summary>
		/// Keyed by mark category. Its Count is what GetGuildMarkCategoryCount reports.
		/// </summary>
		private Dictionary<int, GuildMarkPaymentData> m_GuildMarkPaymentDataDict;
		private Dictionary<GLEnum.GuildResourceType, GuildDonationRes> m_GuildDonationResDict;
		private Dictionary<GLEnum.GuildStatusType, GuildStatusData> m_GuildStatusDataDict;
		private Dictionary<GLEnum.GuildManageType, GuildManageData> m_GuildManageDataDict;

		public GuildCodeData(JStruct.GuildCodeData guildCodeData)
		{
			m_GuildCreateDiaCount					= guildCodeData.GuildCreateDiaCount;
			m_GuildMarkChangeDiaCount				= guildCodeData.GuildMarkChangeDiaCount;
			m_GuildNameChangeDiaCount				= guildCodeData.GuildNameChangeDiaCount;
			m_GuildUserBlockDiaCount				= guildCodeData.GuildUserBlockDiaCount;
			m_BankruptcyDiaCount					= guildCodeData.BankruptcyDiaCount;
			m_TaskSecondsPerDiamond					= guildCodeData.TaskSecondsPerDiamond;
			m_ConstructionLineCount					= guildCodeData.ConstructionLineCount;
			m_ShrineActivationMaxCount				= guildCodeData.ShrineActivationMaxCount;
			m_ShrineBuildingMaxCount				= guildCodeData.ShrineBuildingMaxCount;
			m_MinCharGuildName						= guildCodeData.MinCharGuildName;
			m_MaxCharGuildName						= guildCodeData.MaxCharGuildName;
			m_MinCharAuthorityName					= guildCodeData.MinCharAuthorityName;
			m_MaxCharAuthorityName					= guildCodeData.MaxCharAuthorityName;
			m_BankruptcyDurationTime				= guildCodeData.BankruptcyDurationTime;
			m_BankruptcyReqInterval					= guildCodeData.BankruptcyReqInterval;
			m_BankruptcyGuildJoinInterval			= guildCodeData.BankruptcyGuildJoinInterval;
			m_DiplomacyReqInterval					= guildCodeData.DiplomacyReqInterval;
			m_DiplomacyReqDurationTime				= guildCodeData.DiplomacyReqDurationTime;
			m_IndependenceReqInterval				= guildCodeData.IndependenceReqInterval;
			m_AllianceTradeGoldIncRate				= guildCodeData.AllianceTradeGoldIncRate;
			m_AllianceATKPointRedRate				= guildCodeData.AllianceATKPointRedRate;
			m_AllianceReputationPoint				= guildCodeData.AllianceReputationPoint;
			m_PeaceATKPointRedRate					= guildCodeData.PeaceATKPointRedRate;
			m_PeaceReputationPoint					= guildCodeData.PeaceReputationPoint;
			m_WarTradeGoldRedRate					= guildCodeData.WarTradeGoldRedRate;
			m_WarATKPointIncRate					= guildCodeData.WarATKPointIncRate;
			m_WarExpPointIncRate					= guildCodeData.WarExpPointIncRate;
			m_SlaveTaxRate							= guildCodeData.SlaveTaxRate;
			m_ContributionPerGold					= guildCodeData.ContributionPerGold;
			m_ContributionPerDiamond				= guildCodeData.ContributionPerDiamond;
			m_ContributionPerSpecialResource		= guildCodeData.ContributionPerSpecialResource;
			m_QuestResetDiaCount					= guildCodeData.QuestResetDiaCount;

			// guild building data
			m_GuildBuildingDataDict					= new Dictionary<int, GuildBuildingData>();
			m_GuildBuildingPeriodDiscountDict		= new SortedDictionary<int, double>();

			// Building definitions are added before anything reads them, and each Add helper logs
			// and skips a repeated key.
			foreach (JStruct.GuildCodeData.GuildBuildingData su in guildCodeData.GuildBuildingDataList)
			{
				AddGuildBuildingData(new GuildBuildingData(su));
			}

			foreach (JStruct.GuildCodeData.GuildBuildingPeriodDiscount su in guildCodeData.GuildBuildingPeriodDiscountList)
			{
				// Passes the period and rate straight through. A repeated period keeps its first
				// rate.
				AddBuildingPeriodDiscountData(su.UsingPeriod, su.DiscountRate);
			}

			// guild mark data
			m_GuildMarkDataDict						= new Dictionary<int, GuildMarkData>();
			foreach (JStruct.GuildCodeData.GuildMarkData su in guildCodeData.GuildMarkDataList)
			{
				AddGuildMarkData(new GuildMarkData(su));
			}

			// guild mark payment data
			m_GuildMarkPaymentDataDict				= new Dictionary<int, GuildMarkPaymentData>();
			foreach (JStruct.GuildCodeData.GuildMarkPaymentData su in guildCodeData.GuildMarkPaymentDataList)
			{
				AddGuildMarkPaymentData(new GuildMarkPaymentData(su));
			}

			// guild status data
			m_GuildStatusDataDict					= new Dictionary<GLEnum.GuildStatusType, GuildStatusData>();
			foreach (JStruct.GuildCodeData.GuildStatusData su in guildCodeData.GuildStatusDataList)
			{
				AddGuildStatusData(new GuildStatusData(su));
			}

			// guild manage data
			m_GuildManageDataDict					= new Dictionary<GLEnum.GuildManageType, GuildManageData>();
			foreach (JStruct.GuildCodeData.GuildManageData su in guildCodeData.GuildManageDataList)
			{
				AddGuildManageData(new GuildManageData(su));
			}

			// guild donation resource
			m_GuildDonationResDict					= new Dictionary<GLEnum.GuildResourceType, GuildDonationRes>();
			foreach (JStruct.GuildCodeData.GuildDonationResource su in guildCodeData.GuildDonationResourceList)
			{
				AddGuildDonationRes(new GuildDonationRes(su));
			}
		}

		/// <summary>길드 신규 생성에 소모되는 다이아 개수</summary>
		public	int GuildCreateDiaCount
		{
			get
			{
				return m_GuildCreateDiaCount;
			}
		}

		/// <summary>문장 변경에 소모되는 다이아 개수</summary>
		public	int GuildMarkChangeDiaCount
		{
			get
			{
				return m_GuildMarkChangeDiaCount;
			}
		}

		/// <summary>길드명 변경에 소모되는 다이아 개수</summary>
		public	int GuildNameChangeDiaCount
		{
			get
			{
				return m_GuildNameChangeDiaCount;
			}
		}

		/// <summary>길드 차단에 소모되는 다이아 개수</summary>
		public	int GuildUserBlockDiaCount
		{
			get
			{
				return m_GuildUserBlockDiaCount;
			}
		}

		///<summary>즉시 파산해제에 소모되는 다이아 개수</summary>
		public	int BankruptcyDiaCount
		{
			get
			{
				return m_BankruptcyDiaCount;
			}
		}

		///<summary>초당 필요 다이아몬드</summary>
		public	int TaskSecondsPerDiamond
		{
			get
			{
				return m_TaskSecondsPerDiamond;
			}
		}
		///<summary>건설 가능한 라인</summary>
		public	int ConstructionLineCount
		{
			get
			{
				return m_ConstructionLineCount;
			}
		}

		///<summary>동시 발동 신전 카운트</summary>
		public	int ShrineActivationMaxCount
		{
			get
			{
				return m_ShrineActivationMaxCount;
			}
		}

		///<summary>신전 건설 Max 카운트</summary>
		public	int ShrineBuildingMaxCount
		{
			get
			{
				return m_ShrineBuildingMaxCount;
			}
		}

		///<summary>길드명 최소 문자수</summary>
		public	int MinCharGuildName
		{
			get
			{
				return m_MinCharGuildName;
			}
		}

		///<summary>길드명 최대 문자수</summary>
		public	int MaxCharGuildName
		{
			get
			{
				return m_MaxCharGuildName;
			}
		}

		///<summary>직함 최소 문자수</summary>
		public	int MinCharAuthorityName
		{
			get
			{
				return m_MinCharAuthorityName;
			}
		}

		///<summary>직함 의 글자 최대수</summary>
		public	int MaxCharAuthorityName
		{
			get
			{
				return m_MaxCharAuthorityName;
			}
		}

		///<summary>독립요청제한시간</summary>
		public	long IndependenceReqInterval
		{
			get
			{
				return m_IndependenceReqInterval;
			}
		}

		///<summary>동맹상태로 교역시 골드 획득량 증가율</summary>
		public	float AllianceTradeGoldIncRate
		{
			get
			{
				return m_AllianceTradeGoldIncRate;
			}
		}
		///<summary>동맹상태로 전투시 공격력 감소율</summary>
		public	float AllianceATKPointRedRate
		{
			get
			{
				return m_AllianceATKPointRedRate;
			}
		}

		///<summary>동맹상태로 전투시 명예 포인트 증가</summary>
		public	int AllianceReputationPoint
		{
			get
			{
				return m_AllianceReputationPoint;
			}
		}

		///<summary>평화상태로 전투시 공격력 감소율</summary>
		public	float PeaceATKPointRedRate
		{
			get
			{
				return m_PeaceATKPointRedRate;
			}
		}

		///<summary>평호상태로 전투시 명예 포인트 증가</summary>
		public	int PeaceReputationPoint
		{
			get
			{
				return m_PeaceReputationPoint;
			}
		}

		///<summary>전쟁 상태로 교역시 골드 획득량 감소율</summary>
		public	float WarTradeGoldRedRate
		{
			get
			{
				return m_WarTradeGoldRedRate;
			}
		}

		///<summary>전쟁 상태로 전투시 공격력 증가율</summary>
		public	float WarATKPointIncRate
		{
			get
			{
				return m_WarATKPointIncRate;
			}
		}

		///<summary>전쟁 상태로 전투시 경험치 증가율</summary>
		public	float WarExpPointIncRate
		{
			get
			{
				return m_WarExpPointIncRate;
			}
		}

		///<summary>속국의 경우 세금 비율</summary>
		public	float SlaveTaxRate
		{
			get
			{
				return m_SlaveTaxRate;
			}
		}

		///<summary>골드 개당 길드 공헌도</summary>
		public	float ContributionPerGold
		{
			get
			{
				return m_ContributionPerGold;
			}
		}

		///<summary>다이아 개당 길드 공헌도</summary>
		public	int ContributionPerDiamond
		{
			get
			{
				return m_ContributionPerDiamond;
			}
		}

		///<summary>특수 자원 개당 길드 공헌도</summary>
		public	float ContributionPerSpecialResource
		{
			get
			{
				return m_ContributionPerSpecialResource;
			}
		}

		///<summary>길드 파산 상태 지속 시간</summary>
		public	long BankruptcyDurationTime
		{
			get
			{
				return m_BankruptcyDurationTime;
			}
		}

		///<summary>길드 파산 재 생성 시간 제한</summary>
		public	long BankruptcyReqInterval
		{
			get
			{
				return m_BankruptcyReqInterval;
			}
		}

		///<summary>길드 파산 재 가입 시간 제한</summary>
		public	long BankruptcyGuildJoinInterval
		{
			get
			{
				return m_BankruptcyGuildJoinInterval;
			}
		}

		///<summary>대사 요청 제한 시간</summary>
		public	long DiplomacyReqInterval
		{
			get
			{
				return m_DiplomacyReqInterval;
			}
		}

		///<summary>대사 요청 지속 시간</summary>
		public	long DiplomacyReqDurationTime
		{
			get
			{
				return m_DiplomacyReqDurationTime;
			}
		}

		public long GetRequiredDiaCount(long seconds)
		{
			// Converts a remaining time into a diamond cost at TaskSecondsPerDiamond seconds per
			// diamond. A non-positive rate or time costs 0.
			int divider = m_TaskSecondsPerDiamond;
			if (divider <= 0 || seconds <= 0)
			{
				return 0;
			}

			// Integer division plus one, so any positive time costs at least one diamond and an
			// exact multiple still adds one. With 60 seconds per diamond, 59 seconds costs 1, 120
			// seconds costs 3 and 121 seconds costs 3.
			return (long)(seconds / divider) + 1;
		}

		///<summary>퀘스트 리셋에 필요한 다이아개수</summary>
		public	int QuestResetDiaCount
		{
			get
			{
				return m_QuestResetDiaCount;
			}
		}

		#region [길드 건설]
		/// <summary>
		/// Keyed by BuildingType. A repeated type keeps the first definition.
		/// </summary>
		private void AddGuildBuildingData(GuildBuildingData data)
		{
			if (m_GuildBuildingDataDict.ContainsKey(data.BuildingType))
			{
				GL.Inst.DebugLogWarning("GuildCodeData::AddGuildBuildingData(" + data.BuildingType.ToString() + ") key has already existed!");
			}
			else
			{
				m_GuildBuildingDataDict.Add(data.BuildingType, data);
			}
		}

		public GuildBuildingData GetGuildBuildingData(int buildType)
		{
			GuildBuildingData data = null;
			// Null for a type that is not in the configuration.
			m_GuildBuildingDataDict.TryGetValue(buildType, out data);
			return data;
		}

		///<summary>건설 완료된 길드 건물 리스트 (My전용)</summary>
		public List<GuildBuildingData> GetContructedGuildBuildingDataList()
		{
			// Returns an empty list, never null, when there is no guild.
			List<GuildBuildingData> list = new List<GuildBuildingData>();

			MyGuildData myGuild = DM.Inst.GuildData.MyGuild;
			if (myGuild != null)
			{
				foreach (GuildBuildingData data in m_GuildBuildingDataDict.Values)
				{
					// Lists categories None and Active for which the guild has a level entry.
					// Passive and Shrine buildings are left out even when built.
					if (data.BuildingCategory == GLEnum.GuildBuildingCategory.None || data.BuildingCategory == GLEnum.GuildBuildingCategory.Active)
					{
						if (myGuild.IsGuildBuildLevelData(data.BuildingType) == true)
						{
							list.Add(data);
						}
					}
				}

				// Uses GuildBuildingData's own IComparable ordering, which is defined outside this
				// file.
				list.Sort();
			}

			return list;
		}
		///<summary>건설 완료된 활성화 길드 건물 리스트 (My전용)</summary>
		public List<GuildBuildingData> GetActivableGuildBuildingDataList()
		{
			List<GuildBuildingData> list = new List<GuildBuildingData>();

			MyGuildData myGuild = DM.Inst.GuildData.MyGuild;
			if (myGuild != null)
			{
				foreach (GuildBuildingData data in m_GuildBuildingDataDict.Values)
				{
					// Only Active buildings with a level entry are considered. A building is left
					// out only when it is at level 1, has a construct record, and that record is
					// not Completed, so a first-level build still in progress is hidden with a
					// warning. Higher levels and buildings without a construct record are listed.
					if (data.BuildingCategory == GLEnum.GuildBuildingCategory.Active)
					{
						BuildingLevelData buildingLevelData = myGuild.GetGuildBuildLevelData(data.BuildingType);
						if (buildingLevelData != null)
						{
							GuildData.BuildingConstructData constData = myGuild.GetBuildingConstructData(data.BuildingType);
							if (constData != null)
							{
								if (buildingLevelData.BuildingLevel == 1)
								{
									if (constData.BuildingStatus != GLEnum.GuildBuildingStatus.Completed)
									{
										GL.Inst.DebugLogWarning("GuildData::GuildCodeData::GetActivableGuildBuildingDataList - " + data.Name + " is not Complete Lv.1");
									}
									else { list.Add(data); }
								}
								else { list.Add(data); }
							}
							else { list.Add(data); }
						}
					}
				}
				// Orders by ActiveBuildingCompare: buildings that can be activated now come first,
				// then higher activated level, then lower built level, then building type.
				ActiveBuildingCompare activeCompare = new ActiveBuildingCompare();
				list.Sort(activeCompare);
			}

			return list;
		}
		///<summary>건설 완료된 활성화 길드 건물 리스트 (My전용)</summary>
		public List<GuildBuildingData> GetContructedGuildBuildingDataList(GLEnum.GuildBuildingCategory category)
		{
			List<GuildBuildingData> list = new List<GuildBuildingData>();

			MyGuildData myGuild = DM.Inst.GuildData.MyGuild;
			if (myGuild != null)
			{
				foreach (GuildBuildingData data in m_GuildBuildingDataDict.Values)
				{
					// Like the parameterless overload, but filters on one given category, so
					// Passive or Shrine can be requested too.
					if (data.BuildingCategory == category)
					{
						if (myGuild.IsGuildBuildLevelData(data.BuildingType) == true)
						{
							list.Add(data);
						}
					}
				}
				list.Sort();
			}

			return list;
		}

		/// <summary>
		/// Lists every configured building of the category whether the guild owns it or not, and
		/// does not need a guild.
		/// </summary>
		public List<GuildBuildingData> GetGuildBuildingDataList(GLEnum.GuildBuildingCategory category)
		{
			List<GuildBuildingData> list = new List<GuildBuildingData>();

			foreach (GuildBuildingData data in m_GuildBuildingDataDict.Values)
			{
				if (data.BuildingCategory == category)
				{
					list.Add(data);
				}
			}

			list.Sort();

			return list;
		}

		///<summary>건설중인 길드 건물 리스트 (My전용)</summary>
		public List<GuildBuildingData> GetConstructingGuildBuildingDataList()
		{
			MyGuildData myGuild = DM.Inst.GuildData.MyGuild;
			if (myGuild != null)
			{
				List<GuildBuildingData> list = new List<GuildBuildingData>();

				// Walks MyGuild's construct records and maps each one to its configuration entry.
				// Records whose type has no configuration are skipped.
				foreach (GuildData.BuildingConstructData buildingInData in myGuild.GuildBuildingConstructList())
				{
					if (m_GuildBuildingDataDict.ContainsKey(buildingInData.BuildingType))
					{
						list.Add(m_GuildBuildingDataDict[buildingInData.BuildingType]);
					}
				}

				list.Sort();

				// Returns null both when there is no guild and when nothing is under construction,
				// never an empty list.
				if (list.Count > 0)
				{
					return list;
				}
			}

			return null;
		}

		///<summary>길드 건물 Data 리스트</summary>
		public List<GuildBuildingData> GetGuildBuildingDataList()
		{
			return new List<GuildBuildingData>(m_GuildBuildingDataDict.Values);
		}

		public void AddBuildingPeriodDiscountData(int count, double discount)
		{
			if (m_GuildBuildingPeriodDiscountDict.ContainsKey(count))
			{
				GL.Inst.DebugLogWarning("GuildData::AddBuildingPeriodDiscountData(" + count.ToString() + ") key has already existed!");
			}
			else
			{
				m_GuildBuildingPeriodDiscountDict.Add(count, discount);
			}
		}

		public List<KeyValuePair<int, double>> GetBuildingPeriodDiscountData()
		{
			// A snapshot copy in ascending period order, so callers can search it for the highest
			// period they qualify for.
			return new List<KeyValuePair<int, double>>(m_GuildBuildingPeriodDiscountDict);
		}
		#endregion [길드 건설]

		///<summary>길드 문장 Data 초기 생성시 데이터</summary>
		private void AddGuildMarkData(GuildMarkData data)
		{
			if (m_GuildMarkDataDict.ContainsKey(data.MarkID))
			{
				GL.Inst.DebugLogWarning("GuildCodeData::AddGuildMarkData(" + data.MarkID.ToString() + ") key has already existed!");
			}
			else
			{
				m_GuildMarkDataDict.Add(data.MarkID, data);
			}
		}

		///<summary>길드 생성시 문장 리스트</summary>
		public List<int> GetGuildCreateMarkDataList()
		{
			List<int> list = new List<int>();
			foreach (GuildMarkData data in m_GuildMarkDataDict.Values)
			{
				// Category 0 is the set offered when a guild is created, whatever the guild owns.
				if (0 == data.MarkCategory)
				{
					list.Add(data.MarkID);
				}
			}
			return list;
		}

		///<summary>길드 문장 리스트 (미보유)</summary>
		public List<int> GetGuildMarkDataList(int category)
		{
			List<int> list = new List<int>();
			// Reads MyGuild without a null check, so a guild must be loaded before this is called.
			MyGuildData guildData = DM.Inst.GuildData.MyGuild;
			foreach (GuildMarkData data in m_GuildMarkDataDict.Values)
			{
				// Keeps marks of the requested category that the guild has not bought.
				if ((data.MarkCategory == category) && !guildData.IsBuyedGuildMark(data.MarkID))
				{
					list.Add(data.MarkID);
				}
			}
			return list;
		}
		///<summary>길드 문장 이미지 스프라이트 명</summary>
		public string GetGuildMarkSpriteName(int markID)
		{
			GuildMarkData markData = null;
			m_GuildMarkDataDict.TryGetValue(markID, out markData);

			if (markData != null)
			{
				return markData.ProfileSpriteName;
			}

			// An unknown mark ID yields string.Empty, not null.
			return string.Empty;
		}

		///<summary>길드 문장 결제수단 Data 초기 생성시 데이터</summary>
		private void AddGuildMarkPaymentData(GuildMarkPaymentData data)
		{
			if (m_GuildMarkPaymentDataDict.ContainsKey(data.MarkCategory))
			{
				GL.Inst.DebugLogWarning("GuildCodeData::AddGuildMarkPaymentData(" + data.MarkCategory.ToString() + ") key has already existed!");
			}
			else
			{
				m_GuildMarkPaymentDataDict.Add(data.MarkCategory, data);
			}
		}

		///<summary>길드 문장 카테고리 카운트</summary>
		public int GetGuildMarkCategoryCount()
		{
			// Counts the payment entries, one per category after duplicates are dropped.
			return m_GuildMarkPaymentDataDict.Count;
		}

		///<summary>길드 문장 결제 리스트</summary>
		public GuildMarkPaymentData GetGuildMarkPaymentData(int category)
		{
			GuildMarkPaymentData data = null;
			// Null for an unconfigured category.
			m_GuildMarkPaymentDataDict.TryGetValue(category, out data);
			return data;
		}

		///<summary>길드 현재 상황 Data 초기 생성시 데이터</summary>
		private void AddGuildStatusData(GuildStatusData data)
		{
			if (m_GuildStatusDataDict.ContainsKey(data.StatusID))
			{
				GL.Inst.DebugLogWarning("GuildCodeData::AddGuildStatusData(" + data.StatusID + ") key has already existed!");
			}
			else
			{
				m_GuildStatusDataDict.Add(data.StatusID, data);
			}
		}

		///<summary>길드 현재 상활 리스트</summary>
		public List<GuildStatusData> GetGuildStatusData()
		{
			// All configured status entries in dictionary enumeration order.
			return new List<GuildStatusData>(m_GuildStatusDataDict.Values);
		}

		///<summary>길드 관리 Data 초기 생성시 데이터</summary>
		private void AddGuildManageData(GuildManageData data)
		{
			if (m_GuildManageDataDict.ContainsKey(data.ManageID))
			{
				GL.Inst.DebugLogWarning("GuildCodeData::AddGuildManageData(" + data.ManageID + ") key has already existed!");
			}
			else
			{
				m_GuildManageDataDict.Add(data.ManageID, data);
			}
		}

		///<summary>길드 관리 권한 리스트</summary>
		public List<GuildManageData> GetGuildManageData(int authorityID)
		{
			// An entry is listed when its AuthorityID shares any bit with the caller's
			// authorityID, or when its AuthorityID is 0, which shows it to everyone. With entry 6
			// (binary 110), caller 2 shares bit 1 and sees it, while caller 1 shares no bit and
			// does not.
			List<GuildManageData> list = new List<GuildManageData>();

			foreach (GuildManageData data in m_GuildManageDataDict.Values)
			{
				int curAuthorityID = data.AuthorityID;
				
				if (((curAuthorityID & authorityID) > 0) || curAuthorityID == 0)
				{
					list.Add(data);
				}
			}

			return list;
		}

		#region [길드 기부]
		///<summary>길드 기부 Data 초기 생성시 데이터</summary>
		private void AddGuildDonationRes(GuildDonationRes data)
		{
			if (m_GuildDonationResDict.ContainsKey(data.ResourceType))
			{
				GL.Inst.DebugLogWarning("GuildCodeData::AddGuildDonationRes(" + data.ResourceType + ") key has already existed!");
			}
			else
			{
				m_GuildDonationResDict.Add(data.ResourceType, data);
			}
		}

		///<summary>길드 기부 가능갯수</summary>
		public List<GuildDonationRes> GetGuildDonationResList()
		{
			// Leaves out resources whose configured DonationCount is 0 or less, which cannot be
			// donated.
			List<GuildDonationRes> list = new List<GuildDonationRes>();

			foreach (GuildDonationRes data in m_GuildDonationResDict.Values)
			{
				if (data.DonationCount > 0)
				{
					list.Add(data);
				}
			}

			return list;
		}

		///<summary>기부 시 공헌 포인트 획득</summary>
		public double GetGuildDonateContribution(GLEnum.GuildResourceType resType, long donateCnt)
		{
			switch (resType)
			{
				// Gold and the special resources go through decimal. Converting a float to decimal
				// keeps at most 7 significant digits, so a rate of 0.1f becomes exactly 0.1 and
				// 1000 gold yields 100 instead of a float tail. Diamonds multiply the integer rate
				// directly.
				case GLEnum.GuildResourceType.Gold : return (double)(donateCnt * (decimal)m_ContributionPerGold);
				case GLEnum.GuildResourceType.Diamond : return (donateCnt * (double)m_ContributionPerDiamond);
				case GLEnum.GuildResourceType.Water : case GLEnum.GuildResourceType.Fire : case GLEnum.GuildResourceType.Light :
				case GLEnum.GuildResourceType.Wind : case GLEnum.GuildResourceType.Earth : return (double)((decimal)donateCnt * (decimal)m_ContributionPerSpecialResource);
				// Resource types without a rate, including any not listed above, contribute 0.
				default : return (double)0;
			}
		}
		#endregion [길드 기부]

		///<summary>길드 건물 활성화 시 정렬필터 클래스</summary>
		public class ActiveBuildingCompare : IComparer<GuildBuildingData>
		{
			public ActiveBuildingCompare ()
			{
			}
			/// <summary>
			/// Sorts against the live MyGuild. Without a guild only the building type is compared.
			/// </summary>
			public int Compare(GuildBuildingData x, GuildBuildingData y)
			{
				GuildData guildData = DM.Inst.GuildData;
				GuildData.MyGuildData myGuildData = guildData.MyGuild;

				if (myGuildData != null)
				{
					bool isActivableX = myGuildData.IsAcitivableGuildBuilding(x.BuildingType);
					bool isActivableY = myGuildData.IsAcitivableGuildBuilding(y.BuildingType);
					if (isActivableY != isActivableX)
					{
						// The operands are reversed (y against x), so true sorts before false and
						// activatable buildings come first.
						return isActivableY.CompareTo(isActivableX);
					}
					int activeDataLevelX = myGuildData.ActivatedBuildingLevel(x.BuildingType);
					int activeDataLevelY = myGuildData.ActivatedBuildingLevel(y.BuildingType);
					if (activeDataLevelX != activeDataLevelY)
					{
						// A higher activated level comes first. Types that are not activated count
						// as level 0.
						return activeDataLevelY.CompareTo(activeDataLevelX);
					}
					GuildData.BuildingLevelData buildLevelDataX = myGuildData.GetGuildBuildLevelData(x.BuildingType);
					GuildData.BuildingLevelData buildLevelDataY = myGuildData.GetGuildBuildLevelData(y.BuildingType);
					int curBuildingLevelX = (buildLevelDataX == null) ? 0 : buildLevelDataX.BuildingLevel;
					int curBuildingLevelY = (buildLevelDataY == null) ? 0 : buildLevelDataY.BuildingLevel;

					if (curBuildingLevelX != curBuildingLevelY)
					{
						// Among the rest, a lower built level comes first, with a missing level
						// entry counted as 0. A building at level 2 sorts ahead of one at level 5.
						return curBuildingLevelX.CompareTo(curBuildingLevelY);
					}
				}

				// A final tie-break on building type, ascending, keeps the order deterministic.
				return x.BuildingType.CompareTo(y.BuildingType);
			}
		}

		///<summary>길드 문장 데이타</summary>
		public class GuildMarkData
		{
			/// <summary>
			/// Plain copies of the configuration record. The class exposes them read-only.
			/// </summary>
			private int m_MarkID;
			private int m_MarkCategory;
			private string m_ProfileSpriteName;
			
			public GuildMarkData(JStruct.GuildCodeData.GuildMarkData guildMarkData)
			{
				m_MarkID = guildMarkData.MarkID;
				m_MarkCategory = guildMarkData.MarkCategory;
				m_ProfileSpriteName = guildMarkData.ProfileSpriteName;
			}
			public int MarkID
			{
				get
				{
					return m_MarkID;
				}
			}
			public int MarkCategory
			{
				get
				{
					return m_MarkCategory;
				}
			}
			public string ProfileSpriteName
			{
				get
				{
					return m_ProfileSpriteName;
				}
			}
		}


		///<summary>길드 문장 결제 데이터</summary>
		public class GuildMarkPaymentData
		{
			private int m_MarkCategory;
			/// <summary>
			/// A format-string ID that MarkCategoryName resolves through the localisation table on
			/// every read.
			/// </summary>
			private long m_MarkCategoryNameFmID;
			private int m_MarkDiaCount;

			public GuildMarkPaymentData(JStruct.GuildCodeData.GuildMarkPaymentData guildMarkPaymentData)
			{
				m_MarkCategory = guildMarkPaymentData.MarkCategory;
				m_MarkCategoryNameFmID = guildMarkPaymentData.MarkCategoryNameFmID;
				m_MarkDiaCount = guildMarkPaymentData.MarkDiaCount;
			}
			public int MarkCategory
			{
				get
				{
					return m_MarkCategory;
				}
			}
			///<summary>길드문장 카테고리명(일반,고급, 최고급level_31..)</summary>
			public long MarkCategoryNameFmID
			{
				// Write-only. Reads go through MarkCategoryName, which returns the localised text.
				set
				{
					m_MarkCategoryNameFmID = value;
				}
			}

			public string MarkCategoryName
			{
				get
				{
					// Resolved on each access, so a language change is picked up without
					// rebuilding the data.
					return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_MarkCategoryNameFmID);
				}
			}
			public int MarkDiaCount
			{
				get
				{
					return m_MarkDiaCount;
				}
			}
		}

		///<summary>길드 상황 데이터</summary>
		public class GuildStatusData
		{
			/// <summary>
			/// Keyed by StatusID in GuildCodeData. The two FmID fields are localised on each read
			/// of StatusTitle and Description.
			/// </summary>
			private GLEnum.GuildStatusType	m_StatusID;
			private long m_StatusTitleFmID;
			private long m_DescriptionFmID;
			private string m_ProfileSpriteName;

			public GuildStatusData(JStruct.GuildCodeData.GuildStatusData guildStatusData)
			{
				m_StatusID = guildStatusData.StatusID;
				m_StatusTitleFmID = guildStatusData.StatusTitleFmID;
				m_DescriptionFmID = guildStatusData.DescriptionFmID;
				m_ProfileSpriteName = guildStatusData.ProfileSpriteName;
			}
			public GLEnum.GuildStatusType StatusID
			{
				get
				{
					return m_StatusID;
				}
			}

			///<summary>길드 상황 명칭</summary>
			public long StatusTitleFmID
			{
				set
				{
					m_StatusTitleFmID = value;
				}
			}

			public string StatusTitle
			{
				get
				{
					return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_StatusTitleFmID);
				}
			}

			///<summary>길드 상황 설명</summary>
			public long DescriptionFmID
			{
				set
				{
					m_DescriptionFmID = value;
				}
			}
			public string Description
			{
				get
				{
					return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_DescriptionFmID);
				}
			}

			///<summary>길드 상활 이미지</summary>
			public string ProfileSpriteName
			{
				get
				{
					return m_ProfileSpriteName;
				}
			}
		}

		///<summary>길드 관리 데이터</summary>
		public class GuildManageData
		{
			/// <summary>
			/// AuthorityID is the bit mask that GetGuildManageData tests, and 0 means every
			/// authority sees the entry.
			/// </summary>
			private GLEnum.GuildManageType m_ManageID;
			private long m_ManageTitleFmID;
			private long m_DescriptionFmID;
			private string m_ProfileSpriteName;
			private int m_AuthorityID;

			public GuildManageData(JStruct.GuildCodeData.GuildManageData guildManageData)
			{
				m_ManageID = guildManageData.ManageID;
				m_ManageTitleFmID = guildManageData.ManageTitleFmID;
				m_DescriptionFmID = guildManageData.DescriptionFmID;
				m_ProfileSpriteName = guildManageData.ProfileSpriteName;
				m_AuthorityID = guildManageData.AuthorityID;
			}
			public GLEnum.GuildManageType ManageID
			{
				get
				{
					return m_ManageID;
				}
			}

			///<summary>길드 관리 타이틀</summary>
			public long ManageTitleFmID
			{
				set
				{
					m_ManageTitleFmID = value;
				}
			}
			public string ManageTitle
			{
				get
				{
					return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_ManageTitleFmID);
				}
			}

			///<summary>길드 관리 설명</summary>
			public long DescriptionFmID
			{
				set
				{
					m_DescriptionFmID = value;
				}
			}
			public string Description
			{
				get
				{
					return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_DescriptionFmID);
				}
			}

			///<summary>길드 관리 이미지</summary>
			public string ProfileSpriteName
			{
				get
				{
					return m_ProfileSpriteName;
				}
			}

			///<summary>길드 권한ID</summary>
			public int AuthorityID
			{
				get
				{
					return m_AuthorityID;
				}
			}
		}

		///<summary>길드 기부 데이터</summary>
		public class GuildDonationRes
		{
			/// <summary>
			/// DonationCount is the configured number of donations. Entries at 0 or below are
			/// filtered out by GetGuildDonationResList.
			/// </summary>
			private GLEnum.GuildResourceType m_ResourceType;
			private int m_DonationCount;

			public GuildDonationRes(JStruct.GuildCodeData.GuildDonationResource guildDonationResource)
			{
				m_ResourceType = guildDonationResource.ResourceType;
				m_DonationCount = guildDonationResource.DonationCount;
			}
			///<summary>길드 기부종류 </summary>
			public GLEnum.GuildResourceType ResourceType
			{
				get
				{
					return m_ResourceType;
				}
			}

			///<summary>길드 기부 회수</summary>
			public int DonationCount
			{
				get
				{
					return m_DonationCount;
				}
			}
		}
	}

	///<summary>길드 자원 데이터</summary>
	public class GuildResourceData
	{
		#region [json data define]
		GLEnum.GuildResourceType	m_GuildResourceType;
		long	m_ResourceCount;
		#endregion [json data define]

		///<summary>data 생성자</summary>
		public GuildResourceData(GLEnum.GuildResourceType guildResourceType, long resourceCount)
		{
			m_GuildResourceType = guildResourceType;
			m_ResourceCount = resourceCount;
		}

		///<summary>json 생성자</summary>
		public GuildResourceData(Dictionary<string, object> dataDict)
		{
			// The integer from JSON is cast to the enum without a range check.
			m_GuildResourceType = (GLEnum.GuildResourceType)JsonUtil.GetIntValue(dataDict, "ResourceType");
			m_ResourceCount = JsonUtil.GetLongValue(dataDict, "ResourceCount");
		}

		///<summary>길드 자원 Type</summary>
		public GLEnum.GuildResourceType GuildResourceType
		{
			get
			{
				return m_GuildResourceType;
			}
		}

		///<summary> 길드 자원 개수</summary>
		public long ResourceCount
		{
			get
			{
				return m_ResourceCount;
			}
		}
	}

	/// <summary>
	/// The minimum guild identity (ID, mark, name, ranking) shared by list, info, diplomacy and
	/// alliance records, so UI code can render any of them the same way.
	/// </summary>
	public interface IGuild
	{
		long	GuildID						{ get; }
		int		GuildMarkID					{ get; }
		string	GuildName					{ get; }
		long	Ranking						{ get; }
	}

	///<summary>길드 베이스</summary>
	public class GuildBaseData : IGuild
	{
		#region [member variable define]
		/// <summary>
		/// The owning GuildData. IsMyGuild, DiplomacyStatus and MasterUserID read MyGuild and the
		/// member table through it.
		/// </summary>
		public GuildData m_GuildData;
		long m_GuildID;
		int m_GuildMarkID;
		string m_GuildName;
		long m_Ranking;
		#endregion [member variable define]

		#region [json data define]
		/// <summary>
		/// When GuildID is -1 the constructor returns early, leaving mark ID 0, name null and
		/// ranking 0. Callers test GuildID for -1 before trusting the other fields.
		/// </summary>
		public GuildBaseData(Dictionary<string, object> dataDict, GuildData guildData)
		{
			m_GuildData = guildData;

			m_GuildID = JsonUtil.GetLongValue(dataDict, "GuildID");
			if (m_GuildID == -1)
			{
				return;
			}

			m_GuildMarkID = JsonUtil.GetIntValue(dataDict, "GuildMarkID");
			m_GuildName = JsonUtil.GetStringValue(dataDict, "Name");
			m_Ranking = JsonUtil.GetLongValue(dataDict, "Ranking");
		}
		public GuildBaseData(Dictionary<string, object> dataDict, GuildData guildData, bool isAttack)
		{
			// Reads the same four fields under an "S" prefix for the attacking side or a "D"
			// prefix for the defending side, for example "SGuildID" or "DName", so one JSON object
			// can hold both guilds of a battle.
			string conv = isAttack ? "S" : "D"; 

			m_GuildData = guildData;

			m_GuildID = JsonUtil.GetLongValue(dataDict, conv + "GuildID");
			if (m_GuildID == -1)
			{
				return;
			}

			m_GuildMarkID = JsonUtil.GetIntValue(dataDict, conv + "GuildMarkID");
			m_GuildName = JsonUtil.GetStringValue(dataDict, conv + "Name");
			m_Ranking = JsonUtil.GetLongValue(dataDict, conv + "Ranking");
		}
		#endregion [json data define]

		/// <summary>길드 ID</summary>
		public long GuildID
		{
			get
			{
				return m_GuildID;
			}
		}

		/// <summary>길드 마크 ID</summary>
		public int	GuildMarkID
		{
			get
			{
				return m_GuildMarkID;
			}
			// Besides storing the value, it pushes the new mark to UserInfoData under this
			// GuildID, so other displays of the guild update too.
			set
			{
				m_GuildMarkID = value;
				DM.Inst.UserInfoData.ChangeUserGuildMark(m_GuildID, m_GuildMarkID);
			}
		}

		/// <summary>길드 이름</summary>
		public string GuildName
		{
			get
			{
				return m_GuildName;
			}
			// Also pushes the new name to UserInfoData under this GuildID.
			set
			{
				m_GuildName = value;
				DM.Inst.UserInfoData.ChangeUserGuildName(m_GuildID, m_GuildName);
			}
		}

		/// <summary>길드간 명예값 랭킹</summary>
		public long Ranking
		{
			get
			{
				return m_Ranking;
			}
		}

		/// <summary>내 길드 여부</summary>
		public bool IsMyGuild
		{
			get
			{
				// Needs the loaded guild to match by ID and to have a positive JoinState. A
				// pending or unapproved membership does not count.
				return (m_GuildData.MyGuild != null && m_GuildData.MyGuild.GuildID == m_GuildID && m_GuildData.MyGuild.JoinState) ? true : false;
			}
		}
	}


	///<summary>길드간 명예값으로 순위에 따른 데이터 및 길드 마스터 닉네임 포함</summary>
	public class GuildMasterBaseData : GuildBaseData
	{
		#region [member variable define]
		
		private long m_MasterUserID;
		private string m_MasterNickName;
		private long m_RankingPoint;
		private DateTime m_CreatedTime;
		#endregion [member variable define]

		#region [json data define]
		public GuildMasterBaseData(Dictionary<string, object> dataDict,GuildData guildData)
			:base(dataDict,guildData)
		{
			// Times are parsed from their strings through TimeMgr.ParseExact. This class does not
			// handle an empty or badly formed string.
			m_CreatedTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "CreatedTime"));
			m_MasterUserID = JsonUtil.GetLongValue(dataDict, "MasterUserID");
			m_MasterNickName = JsonUtil.GetStringValue(dataDict, "MasterNickName");
			m_RankingPoint = JsonUtil.GetLongValue(dataDict, "RankingPoint");
		}

		#endregion [json data define]

		///<summary>길드 마스터 ID</summary>
		public long MasterUserID
		{
			get
			{
				return m_MasterUserID;
			}
			// Looks up the new master in the member table to refresh the cached nickname.
			// GetGuildMemberData returns null for an unknown ID, so the member list must already
			// hold that user.
			set
			{
				m_MasterUserID = value;
				m_MasterNickName = m_GuildData.GetGuildMemberData(m_MasterUserID).NickName;
			}
		}

		///<summary>길드 마스터 닉네임</summary>
		public string MasterNickName
		{
			get
			{
				return m_MasterNickName;
			}
		}

		///<summary>길드간 명예값 포인트</summary>
		public long RankingPoint
		{
			get
			{
				return m_RankingPoint;
			}
		}
		public DateTime CreatedTime
		{
			get
			{
				return m_CreatedTime;
			}
		}
		///<summary>길드 마스터 여부</summary>
		public bool IsGuildMaster
		{
			get
			{
				// Compares against the logged-in user's ID from UserInfoData.
				return (m_MasterUserID == DM.Inst.UserInfoData.UserID);
			}
		}
	}

	///<summary>길드 상세 데이터</summary>
	public class GuildDetailData : GuildMasterBaseData
	{
		#region [member variable define]
		protected int m_GuildMemberMaxCount;
		protected bool m_IsBankruptcy;
		#endregion [member variable define]

		#region [guild list data define]
		///<summary>길드 리스트 데이터에 인자가 추가 되는 것으로 확인되어 부모 클래스 생성</summary>
		public GuildDetailData(Dictionary<string, object> dataDict, GuildData guildData)
			:base(dataDict, guildData)
		{
			// The maximum member count is parsed once here. MyGuildData can refresh it through
			// ExtraGuildMemberMaxCount.
			m_GuildMemberMaxCount = JsonUtil.GetIntValue(dataDict, "GuildMemberMaxCount");
			// Any positive "GuildBankruptcyState" counts as bankrupt.
			m_IsBankruptcy = JsonUtil.GetIntValue(dataDict, "GuildBankruptcyState") > 0;
		}

		#endregion [guild list data define]

		/// <summary>길드 멤버 MAX 수</summary>
		public int			GuildMemberMaxCount
		{
			get { return m_GuildMemberMaxCount; }
		}

		///<summary>길드 파산 여부</summary>
		public bool IsBankruptcy
		{
			get
			{
				return m_IsBankruptcy;
			}
		}
	}

	///<summary>길드 목록 데이터</summary>
	public class GuildListData : GuildDetailData, IDiplomacy
	{
		private int m_MemberCount;
		private bool m_IsJoin;

		private GLEnum.GuildDiplomacyStatus	m_DiplomacyStatus;
		private bool						m_IsDiplomacy;
		private DateTime					m_DiplomacyTime;

		private bool						m_IsSlave;

		#region [json data define]
		public GuildListData(Dictionary<string, object> dataDict,GuildData guildData)
			:base(dataDict, guildData)
		{
			m_MemberCount = JsonUtil.GetIntValue(dataDict, "MemberCount");
			// True when "JoinFlag" is 0. Any other value counts as not joinable.
			m_IsJoin = JsonUtil.GetIntValue(dataDict, "JoinFlag") == 0;

			m_DiplomacyStatus = (GLEnum.GuildDiplomacyStatus)JsonUtil.GetIntValue(dataDict, "DiplomacyType");
			// Any positive "DiplomacyFlag" sets IsDiplomacy. MyGuildDiplomacyUpdate clears it
			// again after a request is sent.
			m_IsDiplomacy = JsonUtil.GetIntValue(dataDict, "DiplomacyFlag") > 0;
			m_DiplomacyTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "DiplomacyTime"));

			m_IsSlave = JsonUtil.GetIntValue(dataDict, "SlaveFlag") > 0;
		}

		#endregion [json data define]


		///<summary>길드 맴버 count</summary>
		public int MemberCount
		{
			get
			{
				return m_MemberCount;
			}
		}

		///<summary>리스트에 노출된 길드에 사용자가 존재하는 체크 (길드 가입 분류)</summary>
		public bool IsJoin
		{
			get
			{
				return m_IsJoin;
			}
		}

		///<summary>길드 대사 상태</summary>
		public GLEnum.GuildDiplomacyStatus DiplomacyStatus
		{
			get
			{
				// Statuses are checked in priority order. The user's own guild shows MyGuild.
				// While the user's guild is a dependency, its master shows Master and every other
				// guild shows Stop. Next a bankrupt guild shows Bankruptcy, and only then is the
				// stored server status returned.
				if (m_GuildData.MyGuild != null)
				{
					if (IsMyGuild)
					{
						return GLEnum.GuildDiplomacyStatus.MyGuild;
					}
					else if (m_GuildData.MyGuild.IsSlaveGuild)
					{
						if (m_GuildData.MyGuild.MasterGuildID == GuildID)
						{
							return GLEnum.GuildDiplomacyStatus.Master;
						}

						return GLEnum.GuildDiplomacyStatus.Stop;
					}
				}

				if (IsBankruptcy)
				{
					return GLEnum.GuildDiplomacyStatus.Bankruptcy;
				}

				return m_DiplomacyStatus;
			}
			// Writes only the stored status. The getter's override rules still apply on read.
			set
			{
				m_DiplomacyStatus = value;
			}
		}

		///<summary>대사 정보 보유 체크</summary>
		public bool IsDiplomacy
		{
			get
			{
				return m_IsDiplomacy;
			}
			set
			{
				m_IsDiplomacy = value;
			}
		}

		///<summary>대사 정보 체크 시간</summary>
		public DateTime DiplomacyTime
		{
			get
			{
				return m_DiplomacyTime;
			}
		}

		///<summary>속령 길드 유무</summary>
		public bool IsSlave
		{
			get
			{
				return m_IsSlave;
			}
		}
		///<summary>회사길드 ID</summary>
		public long MasterGuildID {
			get {
				// Always -1 for list rows, so IGuildMark consumers treat them as not belonging to
				// a master guild.
				return -1;
			}
		}
	}

	///<summary>초대 리스트</summary>
	public class InviteData : GuildMasterBaseData
	{
		#region [member variable define]
		private int m_MemberCount;
		private int m_GuildMemberMaxCount;
		private bool m_IsJoin;
		private bool m_ReqGuildFlag;
		private DateTime m_InvitationTime;
		#endregion [member variable define]

		#region [json data define]

		public InviteData(Dictionary<string, object> dataDict, GuildData guildData)
			:base(dataDict, guildData)
		{
			m_MemberCount = JsonUtil.GetIntValue(dataDict, "MemberCount");
			m_GuildMemberMaxCount = JsonUtil.GetIntValue(dataDict, "GuildMemberMaxCount");
			// True when "JoinFlag" is 0, the same convention GuildListData uses.
			m_IsJoin = JsonUtil.GetIntValue(dataDict, "JoinFlag") == 0;

			// True when the server field is 0, the same inverted reading RequestData uses.
			m_ReqGuildFlag = JsonUtil.GetIntValue(dataDict, "ReqGuildFlag") == 0;
			m_InvitationTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "InvitationTime"));
		}

		#endregion [json data define]

		public int MemberCount
		{
			get
			{
				return m_MemberCount;
			}
		}

		public int GuildMemberMaxCount
		{
			get
			{
				return m_GuildMemberMaxCount;
			}
		}

		public bool IsJoin
		{
			get
			{
				return m_IsJoin;
			}
		}

		public bool ReqGuildFlag
		{
			get
			{
				return m_ReqGuildFlag;
			}
		}

		///<summary>초대받은 시간</summary>
		public DateTime InvitationTime
		{
			get{
				return m_InvitationTime;
			}
		}
	}

	/// <summary>
	/// Details of a guild that is looked up by ID, usually another guild. It adds description, war
	/// and forced-peace counters, member count and master guild ID to the detail data.
	/// </summary>
	public class GuildInfoData : GuildDetailData, IGuildMark
	{
		#region [member variable define]
		private string m_Description;                   // 길드 소개글

		private int m_WarReqCount;						// 전쟁선포 회수
		private int m_DiplomacyDeleteCount;				// 강제 평화유지 회수
		private int m_MemberCount;						// 멤버 수
		#endregion [member variable define]
		
		private long m_MasterGuildID;                   // 상위 길드 ID	

		#region [json data define]
		public GuildInfoData(Dictionary<string, object> dataDict, GuildData guildData)
			:base(dataDict, guildData)
		{
			m_Description = JsonUtil.GetStringValue(dataDict, "Description");

			m_WarReqCount = JsonUtil.GetIntValue(dataDict, "WarReqCount");
			m_DiplomacyDeleteCount = JsonUtil.GetIntValue(dataDict, "DiplomacyDeleteCount");
			m_MemberCount = JsonUtil.GetIntValue(dataDict, "MemberCount");

			// Kept as read from the server. No -1 default is applied here, so a missing key yields
			// whatever JsonUtil returns for it.
			m_MasterGuildID = JsonUtil.GetLongValue(dataDict, "MasterGuildID");
		}
		#endregion [json data define]

		///<summary>길드 소개글</summary>
		public string Description
		{
			get
			{
				return m_Description;
			}
		}

		///<summary>전쟁선포 회수</summary>
		public int WarReqCount
		{
			get
			{
				return m_WarReqCount;
			}
		}

		///<summary>강제 평화 유지 회수</summary>
		public int DiplomacyDeleteCount
		{
			get
			{
				return m_DiplomacyDeleteCount;
			}
		}

		///<summary>길드 멤버 수</summary>
		public int MemberCount
		{
			get
			{
				return m_MemberCount;
			}
		}

		///<summary>상위 길드 ID</summary>
		public long MasterGuildID
		{
			get
			{
				return m_MasterGuildID;
			}
		}
	}

	///<summary>나의 길드 데이터</summary>
	public class MyGuildData : GuildDetailData, IGuildMark
	{
		#region [member variable define]

		// 길드 정보
		string		m_Description;											// 길드 소개글
		/// <summary>
		/// The notice text. Callers set it and then raise MyGuildNoticeUpdate themselves.
		/// </summary>
		string		m_Notice;												// 길드 공지사항
		int			m_MemberCount;											// 길드 멤버 수
		/// <summary>
		/// -1 means independent. Any other value makes IsSlaveGuild true and switches the diplomacy
		/// timers to the independence interval.
		/// </summary>
		long		m_MasterGuildID;										// 상위 길드 ID

		// 가입 길드(슬레이브) 전용
		DateTime	m_DiplomacyReqTime;										// 대사 요청 시간
		/// <summary>
		/// The start of the independence request cooldown, used instead of DiplomacyReqTime while
		/// IsSlaveGuild is true.
		/// </summary>
		DateTime	m_SlaveDiplomacyTime;									// 독립 요청 시간
		/// <summary>
		/// Also copied to UserInfoData. UpdateGuildBankruptcyState measures the bankruptcy duration
		/// from here.
		/// </summary>
		DateTime	m_BankruptcyStateStartTime;								// 길드 파산 시작 시간

		// 길드 멤버 정보
		bool		m_JoinFlag;												// 가입 승인 확인
		int			m_ShrineCount;											// 점령 신전 수
		int			m_MemberVilCount;										// 점령 부락 수
		/// <summary>
		/// A bit mask tested by GuildData.IsAllowAccess, one bit per GLEnum.GuildAuthorityType
		/// value.
		/// </summary>
		int			m_AuthorityID;											// 길드 가입자 권한 ID
		string		m_AuthorityNameValue;									// 길드 가입자 권한 명칭
		double		m_Contribution;											// 길드 공헌도
		double		m_UsableContribution;									// 사용 가능한 길드 공헌도
		
		int			m_DailyDonationCount;									// 하루간 기부 회수
		int			m_DailyDonationMaxCount;								// 하루간 기부 최대 회수

		DateTime	m_JoinTime;												// 길드 가입 시간
		bool		m_JoinState;											// 길드 가입 상태

		int			m_RequestMemberCount;									// 길드 가입 요청 중인 멤버 수
		int			m_InactiveMemberCount;									// 접속을 오래 안한 멤버 수

		List<int>										m_GuildMarkList;		// 문장 리스트
		Dictionary<GLEnum.GuildResourceType, long>		m_GuildResourceDict;	// 길드 자원 리스트
		List<long>										m_GuildBlockUserIDList; // 차단된 유저 리스트

		/// <summary>
		/// GuildID to status as seen by this guild. GetGuildDiplomacy reports Dependency as Master
		/// while this guild is a dependency.
		/// </summary>
		Dictionary<long, GLEnum.GuildDiplomacyStatus>	m_GuildDiplomacyStatusDict;	// 외교 딕셔너리

		/// <summary>
		/// Building type to activated level. Active buildings count toward buffs only at the level
		/// stored here, and a missing type counts as 0.
		/// </summary>
		Dictionary<int, int>							m_GuildBuildingActiveDict; // 발동중인 건축물

		/// <summary>
		/// A multiplier applied to the total of every buff sum, so 0.5 halves all guild buffs and 0
		/// cancels them.
		/// </summary>
		float															m_Togetherness;				// 협력도

		/// <summary>
		/// Building type to completed level. Buff sums iterate over this table.
		/// </summary>
		Dictionary<int, BuildingLevelData>								m_GuildBuildLevelDict;		// 건설완료된 건설물
		/// <summary>
		/// Building type to construction record. Its Count is the number of construction lines in
		/// use.
		/// </summary>
		Dictionary<int, BuildingConstructData>							m_GuildBuildingConstructDict;// 길드 건설
		/// <summary>
		/// Building type to active-use record. Shrines apply their buffs only while their record
		/// here has time left.
		/// </summary>
		Dictionary<int, BuildingUsingData>								m_GuildBuildingUsingDict;	// 발동중인 건설물

		Dictionary<int, GuildQuestData>									m_GuildQuestDict;			// 길드 퀘스트
		/// <summary>
		/// Maps each sub-quest's OrderedID to its parent quest ID, so a mission can be found in
		/// m_GuildQuestDict without scanning.
		/// </summary>
		Dictionary<long, int>											m_GuildQuestMissionDict;	// 길드 미션 (orderedId, ID)

		// 개발 편의 변수
		long		m_DiplomacyReqInterval;
		long		m_IndependenceReqInterval;

		#endregion [member variable define]

		#region [json data define]
		/// <summary>
		/// Allocates the dictionaries before the Extract helpers run, because those helpers clear
		/// and fill them. The resource table is the exception and is created lazily by
		/// ExtractGuildResource. Building level, construction, use and quest tables start empty and
		/// are filled by later responses.
		/// </summary>
		public MyGuildData(Dictionary<string, object> dataDict, GuildData guildData)
			:base(dataDict, guildData)
		{
			m_GuildDiplomacyStatusDict = new Dictionary<long, GLEnum.GuildDiplomacyStatus>();
			m_GuildBuildingActiveDict = new Dictionary<int, int>();
			
			m_GuildBuildLevelDict = new Dictionary<int, BuildingLevelData>();
			m_GuildBuildingConstructDict = new Dictionary<int, BuildingConstructData>();
			m_GuildBuildingUsingDict = new Dictionary<int, BuildingUsingData>();

			m_GuildQuestDict = new Dictionary<int, GuildQuestData>();
			m_GuildQuestMissionDict = new Dictionary<long, int>();

			m_Description = JsonUtil.GetStringValue(dataDict, "Description");
			m_Notice = JsonUtil.GetStringValue(dataDict, "Notice");
			m_MemberCount = JsonUtil.GetIntValue(dataDict, "GuildMemberCount");
			m_MasterGuildID = JsonUtil.GetLongValue(dataDict, "MasterGuildID");

			m_DiplomacyReqTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "DiplomacyReqTime"));
			m_SlaveDiplomacyTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "SlaveDiplomacyTime"));
			
			m_BankruptcyStateStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "BankruptcyStateStartTime"));
			// Parsing the guild also pushes its bankruptcy start time to UserInfoData as a side
			// effect.
			DM.Inst.UserInfoData.GuildBankruptcyStartTime = m_BankruptcyStateStartTime;

			// True when "JoinFlag" is 0.
			m_JoinFlag = JsonUtil.GetIntValue(dataDict, "JoinFlag") == 0;
			m_ShrineCount = JsonUtil.GetIntValue(dataDict, "ShrineCount");
			m_MemberVilCount = JsonUtil.GetIntValue(dataDict, "MemberVilCount");
			m_AuthorityID = JsonUtil.GetIntValue(dataDict, "AuthorityID");
			m_AuthorityNameValue = JsonUtil.GetStringValue(dataDict, "AuthorityNameValue");
			m_Contribution = JsonUtil.GetDoubleValue(dataDict, "Contribution");
			m_UsableContribution = JsonUtil.GetDoubleValue(dataDict, "UsableContribution");
			
			m_DailyDonationCount = JsonUtil.GetIntValue(dataDict, "DailyDonationCount");
			m_DailyDonationMaxCount = JsonUtil.GetIntValue(dataDict, "DailyDonationMaxCount");

			// Any positive "JoinState" counts as joined, and GuildData.HasJoinedGuild depends on
			// it.
			m_JoinState = JsonUtil.GetIntValue(dataDict, "JoinState") > 0;
			m_JoinTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "JoinTime"));

			m_RequestMemberCount = JsonUtil.GetIntValue(dataDict, "RequestMemberCount");
			m_InactiveMemberCount = JsonUtil.GetIntValue(dataDict, "InactiveMemberCount");

			m_GuildMarkList = new List<int>();
			List<object> listMark = JsonUtil.GetListValue(dataDict, "GuildMarkList");
			// The foreach unboxes each element as long, so the parsed list must hold boxed long
			// values. Each one is narrowed to int for the mark ID.
			foreach (long data in listMark)
			{
				m_GuildMarkList.Add((int)data);
			}

			m_GuildBlockUserIDList = new List<long>();
			List<object> listUser = JsonUtil.GetListValue(dataDict, "GuildBlockUserIDList");
			foreach (long data in listUser)
			{
				m_GuildBlockUserIDList.Add(data);
			}

			// Resources, diplomacy, activated buildings and Togetherness all come from this same
			// dictionary.
			ExtractGuildResource(dataDict);
			ExtractGuildDiplomacy(dataDict);
			ExtractGuildBuildingActive(dataDict);
			ExtractGuildTogetherness(dataDict);

			// 개발 편의 설정
			m_DiplomacyReqInterval = DM.Inst.GuildCodeData.DiplomacyReqInterval;
			m_IndependenceReqInterval = DM.Inst.GuildCodeData.IndependenceReqInterval;
		}
		#endregion [json data define]


		#region [길드 정보]

		///<summary>길드 소개글</summary>
		public string Description
		{
			get
			{
				return m_Description;
			}
			set
			{
				m_Description = value;
			}
		}

		///<summary>길드 공지사항</summary>
		public string Notice
		{
			get
			{
				return m_Notice;
			}
			set
			{
				m_Notice = value;
			}
		}

		///<summary>길드 멤버 수</summary>
		public int MemberCount
		{
			get
			{
				return m_MemberCount;
			}
			set
			{
				m_MemberCount = value;
			}
		}

		///<summary>상위 길드 ID</summary>
		public long MasterGuildID
		{
			get
			{
				return m_MasterGuildID;
			}
			set
			{
				m_MasterGuildID = value;
			}
		}

		///<summary>속령 길드 유무</summary>
		public bool IsSlaveGuild
		{
			get
			{
				// Any MasterGuildID other than -1, including 0, counts as a dependency.
				return (m_MasterGuildID != -1) ? true : false;
			}
		}
		#endregion [길드 정보]

		#region [길드 가입 정보]

		///<summary>대사 요청 시간</summary>
		public DateTime DiplomacyReqTime
		{
			get
			{
				return m_DiplomacyReqTime;
			}
			set
			{
				m_DiplomacyReqTime = value;
			}
		}
		
		///<summary>독립 요청 시간</summary>
		public DateTime SlaveDiplomacyTime
		{
			get
			{
				return m_SlaveDiplomacyTime;
			}
			set
			{
				m_SlaveDiplomacyTime = value;
			}
		}

		///<summary>길드 파산 상태</summary>
		public bool IsBankruptcy
		{
			get
			{
				// Shares the base class field, which is first read from "GuildBankruptcyState" and
				// later cleared by UpdateGuildBankruptcyState when the duration has passed.
				return m_IsBankruptcy;
			}
			set
			{
				m_IsBankruptcy = value;
			}
		}

		///<summary>길드 파산 시작 시간</summary>
		public DateTime BankruptcyStateStartTime
		{
			get
			{
				return m_BankruptcyStateStartTime;
			}
			set
			{
				m_BankruptcyStateStartTime = value;
				// Also updates UserInfoData, so both copies stay in step.
				DM.Inst.UserInfoData.GuildBankruptcyStartTime = value;
			}
		}

		///<summary>획득 차단 유저 카운트</summary>
		public int GuildBlockUserCount
		{
			get
			{
				return m_GuildBlockUserIDList.Count;
			}
		}

		///<summary>획득 차단 유저 리스트</summary>
		public List<long> GuildBlockUserIDList
		{
			get
			{
				return m_GuildBlockUserIDList;
			}
			set
			{
				// Replaces the list object itself. Callers that kept the old list do not see later
				// additions.
				m_GuildBlockUserIDList = value;
			}
		}

		///<summary>길드 건설 건물 건설 수</summary>
		public int GuildBuildingContructingCount
		{
			get
			{
				// Counts every construction record, whatever its status.
				return m_GuildBuildingConstructDict.Count;
			}
		}

		///<summary>길드 건설 건물 최대 건설 수</summary>
		public int GuildBuildingContructMaxCount
		{
			get
			{
				int result = DM.Inst.GuildCodeData.ConstructionLineCount;
				// The buff is rounded to the nearest integer with Math.Round's default midpoint
				// rule, which rounds to even. 2 base lines plus a buff of 1.0 give 3, while a buff
				// of 0.5 rounds to 0 and 1.5 rounds to 2.
				result += (int)System.Math.Round(GetGuildBuffEffectValue(GLEnum.GuildBuffEffectType.PlusGuildConstructionLineCount));

				return result;
			}
		}

		///<summary>대사 요청 남은 시간</summary>
		public long DiplomacyRemainingSeconds
		{
			get
			{
				// A dependency counts down the full independence interval. Otherwise the diplomacy
				// interval is scaled by the guild buff. With a 3600-second interval, a 0.8
				// multiplier and progress 0.5, the result is ceil(0.5 × 2880) = 1440 seconds.
				if (IsSlaveGuild)
				{
					return (long)Math.Ceiling((1f - DiplomacyProgressValue) * m_IndependenceReqInterval);
				}
				else
				{
					return (long)Math.Ceiling((1f - DiplomacyProgressValue) * m_DiplomacyReqInterval * m_GuildData.GetReducingGuildDiplomacyReqIntervalEffectValue);
				}
			}
		}

		///<summary>대사 남은 시간 비율</summary>
		public float DiplomacyProgressValue
		{
			get
			{
				if (IsSlaveGuild)
				{
					// DiplomacyRemainingSeconds uses the same timer and interval choice, so the
					// bar and the remaining seconds agree.
					return GL.Inst.TimeMgr.GetTimeProgressValue(m_SlaveDiplomacyTime, m_IndependenceReqInterval);
				}
				else
				{
					return GL.Inst.TimeMgr.GetTimeProgressValue(m_DiplomacyReqTime, m_DiplomacyReqInterval * m_GuildData.GetReducingGuildDiplomacyReqIntervalEffectValue);
				}
			}
		}
		#endregion [길드 가입 정보]

		#region [길드 멤버 정보]

		///<summary>가입자 승인 여부</summary>
		public bool	JoinFlag
		{
			get
			{
				return m_JoinFlag;
			}
		}

		///<summary>신전 점령 수</summary>
		public int ShrineCount
		{
			get
			{
				return m_ShrineCount;
			}
		}

		///<summary>점령 부락 수</summary>
		public int MemberVilCount
		{
			get
			{
				return m_MemberVilCount;
			}
		}
		///<summary>길드 권한 ID</summary>
		public int AuthorityID
		{
			get
			{
				return m_AuthorityID;
			}
			set
			{
				// Clearing the custom title means AuthorityName no longer shows a stale title
				// after the authority changes, until a new value is set.
				m_AuthorityID = value;
				AuthorityNameValue = string.Empty;
			}
		}

		///<summary>직함(User에서 설정된 값)</summary>
		public string AuthorityNameValue
		{
			get
			{
				return m_AuthorityNameValue;
			}
			set
			{
				m_AuthorityNameValue = value;
			}
		}

		///<summary>직함(공통값으로 설정)</summary>
		public string AuthorityName
		{
			get
			{
				// The stored title is passed through the localisation formatter on every read.
				return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_AuthorityNameValue);
			}
		}

		///<summary>권한 존재 여부</summary>
		public bool IsAuthority
		{
			get
			{
				// Any positive mask counts as having authority. Negative values do not.
				return m_AuthorityID > 0;
			}
		}

		///<summary>길드 공헌도</summary>
		public double Contribution
		{
			get
			{
				return m_Contribution;
			}
			set
			{
				m_Contribution = value;
			}
		}

		///<summary>사용 가능한 길드 공헌도</summary>
		public double UsableContribution
		{
			get
			{
				return m_UsableContribution;
			}
			set
			{
				m_UsableContribution = value;
			}
		}

		///<summary>하루간 기부 회수</summary>
		public int DailyDonationCount
		{
			get
			{
				return m_DailyDonationCount;
			}
		}

		///<summary>하루간 기부 최대 회수</summary>
		public int DailyDonationMaxCount
		{
			get
			{
				return m_DailyDonationMaxCount;
			}
		}

		///<summary>길드 가입 상태</summary>
		public bool JoinState
		{
			get
			{
				return m_JoinState;
			}
		}

		///<summary>길드 가입 시간</summary>
		public DateTime JoinTime
		{
			get
			{
				return m_JoinTime;
			}
		}

		///<summary>길드 가입 요청 중인 멤버 수</summary>
		public int RequestMemberCount
		{
			get
			{
				return m_RequestMemberCount;
			}
			set
			{
				m_RequestMemberCount = value;
			}
		}

		///<summary>절대적으로 접속을 오래 안한 멤버 수</summary>
		public int InactiveMemberCount
		{
			get
			{
				return m_InactiveMemberCount;
			}
			set
			{
				m_InactiveMemberCount = value;
			}
		}

		///<summary>문장 구매 리스트</summary>
		public List<int> GuildMarkBuyList
		{
			get
			{
				return m_GuildMarkList;
			}
		}

		///<summary>협력도</summary>
		public float Togetherness
		{
			get
			{
				return m_Togetherness;
			}
			set
			{
				m_Togetherness = value;
			}
		}

		#endregion [길드 멤버 정보]

		#region [길드 업데이트]

		///<summary>update</summary>
		public void Update()
		{
			// Bankruptcy is checked first, then timers for active buildings, then construction
			// timers. The timers can start a building list request when they expire.
			UpdateGuildBankruptcyState();
			UpdateBuildingUsingData();
			UpdateBuildingConstructData();
		}

		///<summary>파산 상태 지속 시간 만료 체크</summary>
		public void UpdateGuildBankruptcyState()
		{
			// Clears bankruptcy only when the progress over BankruptcyDurationTime, counted from
			// the start time, equals exactly 1f, and then notifies through the data update
			// callback. It does nothing while the guild is not bankrupt.
			if (m_IsBankruptcy && GL.Inst.TimeMgr.GetTimeProgressValue(m_BankruptcyStateStartTime, DM.Inst.GuildCodeData.BankruptcyDurationTime) == 1f)
			{
				m_IsBankruptcy = false;

				if (m_GuildData.MyGuildDataUpdateCallBack != null)
				{
					m_GuildData.MyGuildDataUpdateCallBack();
				}
			}
		}

		///<summary>발동중인 건물 업데이트</summary>
		public void UpdateBuildingUsingData()
		{
			if (m_GuildBuildingUsingDict == null)
			{
				return;
			}

			// Each record's Update may start a building list request once its time runs out. The
			// request is guarded by its own flag.
			foreach (BuildingUsingData data in m_GuildBuildingUsingDict.Values)
			{
				data.Update();
			}
		}

		///<summary>건설중인 건물 업데이트</summary>
		public void UpdateBuildingConstructData()
		{
			if (m_GuildBuildingConstructDict == null)
			{
				return;
			}

			// Only records still in status None run their countdown. The others return from Update
			// at once.
			foreach (BuildingConstructData data in m_GuildBuildingConstructDict.Values)
			{
				data.Update();
			}
		}

		#endregion [길드 업데이트]

		#region [길드 차단 및 문장]

		///<summary>차단 유저 카운트</summary>
		public int GetBlockUserCount
		{
			get
			{
				return m_GuildBlockUserIDList.Count;
			}
		}

		///<summary>차단 유저 최대 카운트</summary>
		public int GetBlockUserMaxCount
		{
			get
			{
				// The blocked-user capacity comes entirely from the PlusBlockUserCount buff and is
				// truncated toward zero, so a buff of 4.9 allows 4 users and no buff allows 0.
				return (int)GetGuildBuffEffectValue(GLEnum.GuildBuffEffectType.PlusBlockUserCount);
			}
		}

		public void AddGuildBlockUserID(long userID)
		{
			// Duplicates are refused with a warning, so each user appears at most once.
			if (m_GuildBlockUserIDList.Contains(userID))
			{
				GL.Inst.DebugLogWarning("MyGuildData::AddGuildBlockUserID(" + userID + ") key has already existed!");
			}
			else
			{
				m_GuildBlockUserIDList.Add(userID);
			}
		}

		public void RemoveGuildBlockUserID(long userID)
		{
			if (m_GuildBlockUserIDList.Contains(userID))
			{
				m_GuildBlockUserIDList.Remove(userID);
			}
			else
			{
				GL.Inst.DebugLogWarning("MyGuildData::RemoveGuildBlockUserID(" + userID + ") key has not existed!");
			}
		}

		///<summary>문장 구매</summary>
		public void BuyGuildMark(int guildMarkID)
		{
			// Adds the mark without checking for duplicates, then equips it. The GuildMarkID
			// setter also pushes the mark to UserInfoData.
			m_GuildMarkList.Add(guildMarkID);
			GuildMarkID = guildMarkID;
		}

		///<summary>문장 보유 여부</summary>
		public bool IsBuyedGuildMark(int guildMarkID)
		{
			// A linear search of the bought marks.
			return m_GuildMarkList.IndexOf(guildMarkID) != -1;
		}

		public void SetJoinFlag(bool isJoin)
		{
			m_JoinFlag = isJoin;
		}

		#endregion [길드 차단 및 문장]

		#region [길드 외교]

		///<summary>길드 외교 상태</summary>
		public void ClearGuildDiplomacy()
		{
			m_GuildDiplomacyStatusDict.Clear();
		}

		///<summary>길드 외교 상태 추가</summary>
		public void AddGuildDiplomacy(long guildID, GLEnum.GuildDiplomacyStatus status)
		{
			// Refuses an existing GuildID instead of overwriting it, so a status change needs
			// RemoveGuildDiplomacy first.
			if (m_GuildDiplomacyStatusDict.ContainsKey(guildID))
			{
				GL.Inst.DebugLogWarning("GuildData::AddGuildDiplomacy(" + guildID.ToString() + ") key has already existed!");
			}
			else
			{
				m_GuildDiplomacyStatusDict.Add(guildID, status);
			}
		}

		///<summary>길드 외교 상태 삭제</summary>
		public void RemoveGuildDiplomacy(long guildID)
		{
			// Removing an absent GuildID does nothing and logs nothing.
			if (m_GuildDiplomacyStatusDict.ContainsKey(guildID))
			{
				m_GuildDiplomacyStatusDict.Remove(guildID);
			}
		}

		///<summary>길드 외교 상태 얻어오기</summary>
		public GLEnum.GuildDiplomacyStatus GetGuildDiplomacy(long guildID)
		{
			if (m_GuildDiplomacyStatusDict.ContainsKey(guildID))
			{
				// While this guild is a dependency, its Dependency entry is reported as Master,
				// which matches how DiplomacyStateData handles isSlave. Guilds that are not in the
				// map read as None.
				if (IsSlaveGuild)
				{
					if (m_GuildDiplomacyStatusDict[guildID] == GLEnum.GuildDiplomacyStatus.Dependency)
					{
						return GLEnum.GuildDiplomacyStatus.Master;
					}
				}
				return m_GuildDiplomacyStatusDict[guildID];
			}
			else
			{
				return GLEnum.GuildDiplomacyStatus.None;
			}
		}

		///<summary>대사리스트(대사 상태와 대사 히스토리) 데이터</summary>
		private void ExtractGuildDiplomacy(Dictionary<string, object> dataDict)
		{
			// Reads the same "DiplomacyList" key that GuildData.ExtractDiplomacyListData uses, but
			// keeps only GuildID and status. A repeated GuildID keeps its first status.
			ClearGuildDiplomacy();

			long guildID;
			GLEnum.GuildDiplomacyStatus status;

			List<object> diplomacyListData = JsonUtil.GetListValue(dataDict, "DiplomacyList");
			foreach (Dictionary<string, object> dicData in diplomacyListData)
			{
				guildID = JsonUtil.GetLongValue(dicData, "GuildID");
				status = (GLEnum.GuildDiplomacyStatus)JsonUtil.GetIntValue(dicData, "DiplomacyType");
				AddGuildDiplomacy(guildID, status);
			}
		}
		#endregion [길드 외교]

		#region [길드 활성화]

		///<summary>길드 발동 정보</summary>
		public void ClearGuildBuildingActive()
		{
			m_GuildBuildingActiveDict.Clear();
		}

		///<summary>길드 건물 활성화 여부</summary>
		public bool IsGuildBuildingdActive()
		{
			// True when at least one building has an activated level.
			return m_GuildBuildingActiveDict.Count > 0;
		}

		///<summary>건물 발동에 활성화된 레벨</summary>
		public int ActivatedBuildingLevel(int buildingType)
		{
			int activeLevel = 0;
			// Returns 0 for a building that is not activated, because TryGetValue leaves the
			// default on a miss.
			m_GuildBuildingActiveDict.TryGetValue(buildingType, out activeLevel);
			return activeLevel;
		}

		///<summary>길드 건물 활성화 가능한 상태인지</summary>
		public bool IsAcitivableGuildBuilding(int buildingType)
		{
			// Without a completed level entry the building cannot be activated.
			BuildingLevelData levelData = null;
			m_GuildBuildLevelDict.TryGetValue(buildingType, out levelData);
			if (levelData != null)
			{
				GuildBuildingData buildingData = DM.Inst.GuildCodeData.GetGuildBuildingData(buildingType);
				// Despite the names, actualLv holds the currently activated level and curLv the
				// usable built level, from which a level still under first construction is
				// subtracted.
				int actualLv = GetCurGuildBuildingActive(buildingType);
				int curLv = GetActualBuildingLevel(buildingType);
				// The next activation level must already be built. With built level 3 and active
				// level 1, level 2 is checked next, and with active level 3 the method returns
				// false.
				if (curLv < (actualLv + 1))
				{
					return false;
				}

				GuildBuildingData.LevelData actualLevelData = buildingData.GetLevelData(actualLv + 1);
				if (actualLevelData == null)
				{
					return false;
				}

				// The last gate is contribution: the next level's ReqContribution must not exceed
				// UsableContribution. A cost of 400 against 500 usable returns true.
				return actualLevelData.ReqContribution <= UsableContribution;
			}

			return false;
		}

		///<summary>건물 현재 발동중인 레벨</summary>
		public int GetCurGuildBuildingActive(int buildingType)
		{
			int curActiveLevel = 0;
			m_GuildBuildingActiveDict.TryGetValue(buildingType, out curActiveLevel);

			return curActiveLevel;
		}

		public void AddGuildBuildingActive(int buildingType, int buildingLevel)
		{
			if (m_GuildBuildingActiveDict.ContainsKey(buildingType))
			{
				GL.Inst.DebugLogWarning("GuildData::AddGuildBuildingActive(" + buildingType.ToString() + ") key has already existed!");
			}
			else
			{
				// Refuses an existing type. ExtractGuildBuildingActiveData removes the old entry
				// first so that a level can be replaced.
				m_GuildBuildingActiveDict.Add(buildingType, buildingLevel);
			}
		}

		public void RemoveGuildBuildingActive(int buildingType)
		{
			if (m_GuildBuildingActiveDict.ContainsKey(buildingType))
			{
				m_GuildBuildingActiveDict.Remove(buildingType);
			}
		}

		///<summary>각 건물 데이터</summary>
		public void ExtractGuildBuildingActive(Dictionary<string, object> dataDict)
		{
			// Rebuilds the activation table from "GuildBuildingActiveList". A repeated type keeps
			// its first level.
			ClearGuildBuildingActive();

			int buildingType;
			int buildingLevel;

			List<object> listData = JsonUtil.GetListValue(dataDict, "GuildBuildingActiveList");
			foreach (Dictionary<string, object> dicData in listData)
			{
				buildingType = JsonUtil.GetIntValue(dicData, "BuildingType");
				buildingLevel = JsonUtil.GetIntValue(dicData, "BuildingLevel");
				AddGuildBuildingActive(buildingType, buildingLevel);
			}
		}

		/// <summary>길드 발동 정보변경</summary>
		public void ExtractGuildBuildingActiveData(Dictionary<string, object> dataDict)
		{
			int buildingType = JsonUtil.GetIntValue(dataDict, "BuildingType");
			int buildingLevel = JsonUtil.GetIntValue(dataDict, "BuildingLevel");

			// Remove followed by Add acts as an overwrite, so one response changes a single
			// building's activated level.
			RemoveGuildBuildingActive(buildingType);
			AddGuildBuildingActive(buildingType, buildingLevel);
		}

		public void ExtractGuildTogetherness(Dictionary<string, object> dataDict)
		{
			// Read as a float. Every buff total is multiplied by it.
			m_Togetherness = JsonUtil.GetFloatValue(dataDict, "Togetherness");
		}

		///<summary>길드건설 가능 여부리턴as 건설/강화 Bool타입</summary>
		public bool CheckCanBuildNextLevel(GuildBuildingData buildingData, bool checkOnlyResource)
		{
			// Checks the level one above the current built level, with a missing level entry
			// meaning 0. It returns false when the configuration has no such level, which is the
			// maximum level.
			GuildData.BuildingLevelData levelData = GetGuildBuildLevelData(buildingData.BuildingType);
			int lvNum = (levelData == null) ? 0: levelData.BuildingLevel;
			GuildBuildingData.LevelData addLevelData = buildingData.GetLevelData(lvNum + 1);
			if (addLevelData == null)
			{
				return false;
			}

			bool canResource = CheckRequiredResourceCondition(addLevelData);
			bool canShrine = CheckRequiredShrineCountCondition(addLevelData);
			bool canReqBulding = CheckRequiredBuildingCondition(addLevelData.ReqBuildingDict);

			// With checkOnlyResource the shrine and prerequisite building checks are still
			// evaluated but ignored.
			if (checkOnlyResource)
			{
				return canResource;
			}
			else
			{
				return (canResource && canShrine && canReqBulding);
			} 
		}

		/// <summary>
		/// Same checks as the bool overload, but reports them separately: canResource, canCondition
		/// for shrines and prerequisite buildings together, and canBuild for all of them. All three
		/// are false when no next level exists.
		/// </summary>
		public void CheckCanBuildNextLevel(GuildBuildingData buildingData, out bool canBuild, out bool canResource, out bool canCondition)
		{
			GuildData.BuildingLevelData levelData = GetGuildBuildLevelData(buildingData.BuildingType);
			int lvNum = (levelData == null) ? 0: levelData.BuildingLevel;
			GuildBuildingData.LevelData addLevelData = buildingData.GetLevelData(lvNum + 1);
			if (addLevelData == null)
			{
				canBuild =  false;
				canResource = false;
				canCondition = false;
				return;
			}

			bool isCanResource = CheckRequiredResourceCondition(addLevelData);
			bool isCanShrine = CheckRequiredShrineCountCondition(addLevelData);
			bool isCanReqBulding = CheckRequiredBuildingCondition(addLevelData.ReqBuildingDict);

			canResource = isCanResource;
			canCondition =  (isCanShrine && isCanReqBulding);
			canBuild = (canResource && canCondition);
		}

		///<summary>건설에 필요한 조건을 갖췄나 체크</summary>
		public bool CheckRequiredResourceCondition(GuildBuildingData.IReqResource levelData, int count)
		{
			// Each requirement is multiplied by count. Resource types the guild has no entry for
			// read as 0, so any positive need for them fails. A need of 100 gold times 3 against
			// 250 gold fails.
			return ((levelData.ReqGold * count) <= GetGuildResCount(GLEnum.GuildResourceType.Gold))
				&& ((levelData.ReqWater * count) <= GetGuildResCount(GLEnum.GuildResourceType.Water))
				&& ((levelData.ReqFire * count) <= GetGuildResCount(GLEnum.GuildResourceType.Fire))
				&& ((levelData.ReqLight * count) <= GetGuildResCount(GLEnum.GuildResourceType.Light))
				&& ((levelData.ReqWind * count) <= GetGuildResCount(GLEnum.GuildResourceType.Wind))
				&& ((levelData.ReqEarth * count) <= GetGuildResCount(GLEnum.GuildResourceType.Earth));
		}

		///<summary>건설에 필요한 조건을 갖췄나 체크</summary>
		public bool CheckRequiredResourceCondition(GuildBuildingData.LevelData levelData)
		{
			// Resource types without an entry read as 0, so the check passes only when the level
			// needs none of them.
			return (levelData.ReqGold <= GetGuildResCount(GLEnum.GuildResourceType.Gold))
				&& (levelData.ReqWater <= GetGuildResCount(GLEnum.GuildResourceType.Water))
				&& (levelData.ReqFire <= GetGuildResCount(GLEnum.GuildResourceType.Fire))
				&& (levelData.ReqLight <= GetGuildResCount(GLEnum.GuildResourceType.Light))
				&& (levelData.ReqWind <= GetGuildResCount(GLEnum.GuildResourceType.Wind))
				&& (levelData.ReqEarth <= GetGuildResCount(GLEnum.GuildResourceType.Earth));
		}

		///<summary>건설에 필요한 조건 신전 카운트 갖췄나 체크(건설&강화)</summary>
		public bool CheckRequiredShrineCountCondition(GuildBuildingData.LevelData levelData)
		{
			// Compares against the shrine count parsed from the guild data.
			return levelData.ReqShrineCount <= ShrineCount;
		}
		///<summary>건설에 필요한 신전 카운트 갖췄나 체크(연구)</summary>
		public bool CheckRequiredShrineCountCondition(int reqShrineCnt)
		{
			return reqShrineCnt <= ShrineCount;
		}

		///<summary>건설/강화에 필요한 건물 갖췄나 타입/레벨 체크</summary>
		public bool CheckRequiredBuildingCondition(Dictionary<int, GuildBuildingData.ReqBuildingData> reqBuildingDict)
		{
			bool result = true;
			// Prerequisite key 0 is skipped. The loop stops at the first unmet building, and an
			// empty dictionary passes.
			foreach (int key in reqBuildingDict.Keys)
			{
				if (key == 0)
				{
					continue;
				}
				if (CheckRequiredBuildingCondition(key, reqBuildingDict[key].ReqBuildingLevel) == false)
				{
					result = false;
					break;
				}
			}
			return result;
		}
		
		///<summary>건설에 필요한 건물 갖췄나 타입/레벨 체크</summary>
		public bool CheckRequiredBuildingCondition(int reqBuildingType, int requiredLevel)
		{
			// Uses GetActualBuildingLevel, so a building still under first construction does not
			// yet meet its own level.
			return GetActualBuildingLevel(reqBuildingType) >= requiredLevel;
		}

		public int GetActualBuildingLevel(int reqBuildingType)
		{
			// Returns 0 when there is no level entry, and otherwise subtracts 1 while a
			// construction record for the type is still in status None.
			GuildData.BuildingLevelData buildingLevelData = GetGuildBuildLevelData(reqBuildingType);
			GuildData.BuildingConstructData constructData = GetBuildingConstructData(reqBuildingType);
			int addLv = 0;
			if (constructData != null)
			{
				if (constructData.BuildingStatus == GLEnum.GuildBuildingStatus.None)
				{	// 신규 건설
					addLv = 1;
				}
			}
			// Example: a level entry of 3 with a construction record in status None gives 2, and a
			// completed record or no record gives 3.
			return (buildingLevelData == null) ? 0 : buildingLevelData.BuildingLevel - addLv;
		}

		///<summary>각종 버프 획득 얻어오기but enum type</summary>
		public double GetGuildBuffEffectValue(GLEnum.GuildBuffEffectType effectType, int unitType)
		{
			// Sums one buff across all built buildings whose configuration names this unit type as
			// effectee. Each term is rounded to 3 decimals, and the total is scaled by
			// Togetherness.
			double result = (double)0;
			const int ROUND = 3;
			// When the user is in their primary territory, every matching building adds its
			// primary effect on top of its normal effect.
			bool isMyCurTer = DM.Inst.UserInfoData.PrimaryTerritoryID == DM.Inst.UserInfoData.CurrTerritoryID;
			foreach (BuildingLevelData data in GetGuildBuildLevelDataList())
			{
				GuildBuildingData buildingData = DM.Inst.GuildCodeData.GetGuildBuildingData(data.BuildingType);
				// The building's configuration is dereferenced without a null check, so every type
				// in the level table must exist in GuildCodeData.
				GuildBuildingData.LevelData levelData = buildingData.GetLevelData(data.BuildingLevel);
				if (levelData != null)
				{
					if (buildingData.HasEffecteeData(effectType,unitType))
					{
						switch (buildingData.BuildingCategory)
						{
						// Passive buildings give their built level's effect at all times, counted
						// once.
						case GLEnum.GuildBuildingCategory.Passive :
							// 대표영지 정보 적용
							if (isMyCurTer)
							{
								result += Math.Round(levelData.GetPrimaryEffectData(effectType, 1), ROUND);
							}
							result += Math.Round(levelData.GetEffectData(effectType, 1), ROUND);
							break;

						case GLEnum.GuildBuildingCategory.Active :
							// Active buildings give the effect of their activated level, not their
							// built level. A building that is not activated looks up level 0, and
							// no effect data means no contribution.
							int curbuildLv = 0;
							m_GuildBuildingActiveDict.TryGetValue(data.BuildingType, out curbuildLv);

							GuildBuildingData.LevelData curbuildLevelData = buildingData.GetLevelData(curbuildLv);
							if (curbuildLevelData != null)
							{
								// 대표영지 정보 적용
								if (isMyCurTer)
								{
									result += Math.Round(curbuildLevelData.GetPrimaryEffectData(effectType, 1), ROUND);
								}
								result += Math.Round(curbuildLevelData.GetEffectData(effectType, 1), ROUND);
							}
							break;

						case GLEnum.GuildBuildingCategory.Shrine :
							// Shrines count only while their active-use record has time left.
							// Their effect is evaluated with the shrine's BuildingCount as the
							// count argument.
							if (IsGuildBuildingUsing(data.BuildingType))
							{
								int shrineCnt = data.BuildingCount;
								// 대표영지 정보 적용
								if (isMyCurTer)
								{
									result += Math.Round(levelData.GetPrimaryEffectData(effectType, shrineCnt), ROUND);
								}
								result += Math.Round(levelData.GetEffectData(effectType, shrineCnt), ROUND);
							}
							break;

						default :
							break;
						}
					}
				}
			}
			// Example: two passive terms of 0.1 and 0.05 with Togetherness 0.8 give (0.1 + 0.05) ×
			// 0.8 = 0.12.
			result *= m_Togetherness;
			return result;
		}

		///<summary>각종 버프 획득 얻어오기 but enum type</summary>
		public double GetGuildBuffEffectValue(GLEnum.GuildBuffEffectType effectType)
		{
			// Same category rules as the unit overload, except that no effectee filter is applied
			// and each term is rounded to 5 decimals. Effects without unit data come through this
			// overload.
			double result = (double)0;
			const int ROUND = 5;
			bool isMyCurTer = DM.Inst.UserInfoData.PrimaryTerritoryID == DM.Inst.UserInfoData.CurrTerritoryID;
			foreach (BuildingLevelData data in GetGuildBuildLevelDataList())
			{
				GuildBuildingData buildingData = DM.Inst.GuildCodeData.GetGuildBuildingData(data.BuildingType);
				GuildBuildingData.LevelData levelData = buildingData.GetLevelData(data.BuildingLevel);
				if (levelData != null)
				{
					switch (buildingData.BuildingCategory)
					{
					case GLEnum.GuildBuildingCategory.Passive :
						// 대표영지 정보 적용
						if (isMyCurTer)
						{
							result += Math.Round(levelData.GetPrimaryEffectData(effectType, 1), ROUND);
						}
						result += Math.Round(levelData.GetEffectData(effectType, 1), ROUND);
						break;

					case GLEnum.GuildBuildingCategory.Active :
						int curbuildLv = 0;
						m_GuildBuildingActiveDict.TryGetValue(data.BuildingType, out curbuildLv);
						
						GuildBuildingData.LevelData curbuildLevelData = buildingData.GetLevelData(curbuildLv);
						if (curbuildLevelData != null)
						{
							// 대표영지 정보 적용
							if (isMyCurTer)
							{
								result += Math.Round(curbuildLevelData.GetPrimaryEffectData(effectType, 1), ROUND);
							}
							result += Math.Round(curbuildLevelData.GetEffectData(effectType, 1), ROUND);
						}
						break;

					case GLEnum.GuildBuildingCategory.Shrine :
						if (IsGuildBuildingUsing(data.BuildingType))
						{
							int shrineCnt = data.BuildingCount;
							// 대표영지 정보 적용
							if (isMyCurTer)
							{
								result += Math.Round(levelData.GetPrimaryEffectData(effectType, shrineCnt), ROUND);
							}
							result += Math.Round(levelData.GetEffectData(effectType, shrineCnt), ROUND);
						}
						break;

					default :
						break;
					}
				}
			}
			// The scaling comes last, so the rounding applies to each term before it.
			result *= m_Togetherness;
			return result;
		}

		///<summary>길드 건물 중 신전인 녀석의 Data</summary>
		public BuildingLevelData GetGuildShrineData()
		{
			// Returns the first shrine-category type that has a level entry, in configuration
			// order, or null when no shrine is built.
			List<GuildBuildingData> list = DM.Inst.GuildCodeData.GetGuildBuildingDataList(GLEnum.GuildBuildingCategory.Shrine);
			foreach (GuildBuildingData data in list)
			{
				if (m_GuildBuildLevelDict.ContainsKey(data.BuildingType))
				{
					return (m_GuildBuildLevelDict[data.BuildingType]);
				}
			}
			return null;
		}

		/// <summary>길드 건물 중 신전 레벨 데이터 날리기 체크</summary>
		public void RemoveGuildShrineData()
		{
			// Removes the level entries of every shrine type, built or not. Missing keys are
			// ignored.
			List<GuildBuildingData> list = DM.Inst.GuildCodeData.GetGuildBuildingDataList(GLEnum.GuildBuildingCategory.Shrine);
			foreach (GuildBuildingData data in list)
			{
				RemoveGuildBuildLevelData(data.BuildingType);
			}			
		}
		#endregion [길드 활성화]

		#region [길드 슬레이블]
		///<summary>길드 건설 건물 레벨 데이터</summary>
		public List<BuildingLevelData> GetGuildBuildLevelDataList()
		{
			// A copy, so buff loops cannot be disturbed by level changes made while they iterate.
			return new List<BuildingLevelData>(m_GuildBuildLevelDict.Values);
		}
		public BuildingLevelData GetGuildBuildLevelData(int buildingType)
		{
			// Null for a building that has not been built.
			if (m_GuildBuildLevelDict.ContainsKey(buildingType))
			{
				return m_GuildBuildLevelDict[buildingType];
			}

			return null;
		}
		public bool IsGuildBuildLevelData(int buildingType)
		{
			return m_GuildBuildLevelDict.ContainsKey(buildingType);
		}
		public void SetGuildBuildLevelData(BuildingLevelData levelData)
		{
			// Inserts the entry or replaces it, keyed by the entry's own BuildingType.
			if (m_GuildBuildLevelDict.ContainsKey(levelData.BuildingType))
			{
				m_GuildBuildLevelDict[levelData.BuildingType] = levelData;
			}
			else
			{
				m_GuildBuildLevelDict.Add(levelData.BuildingType, levelData);
			}
		}
		public void RemoveGuildBuildLevelData(int buildingType)
		{
			if (m_GuildBuildLevelDict.ContainsKey(buildingType))
			{
				m_GuildBuildLevelDict.Remove(buildingType);
			}
		}
		
		///<summary>길드 건설 데이터</summary>
		public List<BuildingConstructData> GuildBuildingConstructList()
		{
			// A copy of the construction records in dictionary order.
			return new List<BuildingConstructData>(m_GuildBuildingConstructDict.Values);
		}
		public BuildingConstructData GetBuildingConstructData(int buildingType)
		{
			BuildingConstructData result = null;
			m_GuildBuildingConstructDict.TryGetValue(buildingType, out result);
			return result;
		}
		public void SetGuildBuildingConstructData(BuildingConstructData constructData)
		{
			// Removes any existing record and then stores the new one only if its status is not
			// None. Passing a record in status None therefore just deletes the type.
			if (m_GuildBuildingConstructDict.ContainsKey(constructData.BuildingType))
			{
				m_GuildBuildingConstructDict.Remove(constructData.BuildingType);
			}
			if (constructData.BuildingStatus != GLEnum.GuildBuildingStatus.None)
			{
				m_GuildBuildingConstructDict.Add(constructData.BuildingType, constructData);
			}
		}
		public void RemoveGuildBuildingConstructData(int buildingType)
		{
			if (m_GuildBuildingConstructDict.ContainsKey(buildingType))
			{
				m_GuildBuildingConstructDict.Remove(buildingType);
			}
		}

		///<summary>길드 사용 유무</summary>
		public bool IsGuildBuildingUsing(int buildingType)
		{
			bool result = false;
			BuildingUsingData usingData = null;
			// True only while a use record exists and still has time left. An expired record that
			// has not yet been removed reads as not in use.
			m_GuildBuildingUsingDict.TryGetValue(buildingType, out usingData);

			if (usingData != null && usingData.RemainingSeconds > 0)
			{
				result = true;
			}

			return result;
		}

		///<summary>길드 사용 중 건물 Data</summary>
		public BuildingUsingData GetGuildBuildingUsingtData(int buildingType)
		{
			BuildingUsingData result = null;
			m_GuildBuildingUsingDict.TryGetValue(buildingType, out result);
			return result;
		}
		public void RemoveGuildBuildingUsingtData(int buildingType)
		{
			// Removing a shrine's use record also resets the user's shrine display to -1. Other
			// building categories only lose their record.
			if (m_GuildBuildingUsingDict.ContainsKey(buildingType))
			{
				m_GuildBuildingUsingDict.Remove(buildingType);
				GuildBuildingData buildingData = DM.Inst.GuildCodeData.GetGuildBuildingData(buildingType);
				if (buildingData != null)
				{
					if (buildingData.BuildingCategory == GLEnum.GuildBuildingCategory.Shrine)
					{
						// -1 is the value this class writes whenever no shrine is shown.
						DM.Inst.UserInfoData.ChangeUserGuildStatue(GuildID, -1);
					}
				}
			}
		}

		///<summary>길드 신전 상태 변경(GuildShirineUsing사용할 경우에만)</summary>
		public void ChangeGuildShrineStatue(int buildingType)
		{
			GuildBuildingData buildingData = DM.Inst.GuildCodeData.GetGuildBuildingData(buildingType);
			if (buildingData != null)
			{
				if (buildingData.BuildingCategory == GLEnum.GuildBuildingCategory.Shrine)
				{
					// Only shrine-category types change the user's shrine display. Other types are
					// ignored.
					DM.Inst.UserInfoData.ChangeUserGuildStatue(GuildID, buildingType);
				}
			}
		}

		public void RemoveGuildShrineStatue()
		{
			DM.Inst.UserInfoData.ChangeUserGuildStatue(GuildID, -1);
		}

		public void ExtractGuildBuildingData(Dictionary<string, object> dataDict)
		{
			// Ignores responses for no guild (-1) without clearing any building table.
			long guildID = JsonUtil.GetLongValue(dataDict, "GuildID");
			if (guildID == -1)
			{
				return;
			}

			// Levels go first, then construction, then use. All three tables are replaced before
			// the single building update notification at the end.
			ExtractGuildBuildingLevelData(dataDict);
			ExtractGuildBuildingConstructData(dataDict);
			ExtractGuildBuildingUsingData(dataDict);

			// My길드정보의 모든 건설관련 데이터를 변경한 상태이기 때문에... 합치기 전에는 CB를 쓸 수 없음.
			DM.Inst.GuildData.DoMyGuildBuildingDataUpdate();
		}

		///<summary>건설 완료된 데이터</summary>
		public void ExtractGuildBuildingLevelData(Dictionary<string, object> dataDict)
		{
			// Replaces all completed levels. A repeated building type keeps its first entry.
			m_GuildBuildLevelDict.Clear();

			List<object> listData = JsonUtil.GetListValue(dataDict, "BuildingLevelList");
			foreach (Dictionary<string, object> dicData in listData)
			{
				BuildingLevelData data = new BuildingLevelData(dicData);
				if (m_GuildBuildLevelDict.ContainsKey(data.BuildingType))
				{
					GL.Inst.DebugLogWarning("MyGuildData::ExtractGuildBuildingLevelData::AddBuildingLevelDict(" + data.BuildingType.ToString() + ") key has already existed!");
				}
				else
				{
					m_GuildBuildLevelDict.Add(data.BuildingType, data);
				}
			}
		}

		///<summary>건설 중인 건설물 데이터</summary>
		public void ExtractGuildBuildingConstructData(Dictionary<string, object> dataDict)
		{
			// Replaces all construction records.
			m_GuildBuildingConstructDict.Clear();

			List<object> listData = JsonUtil.GetListValue(dataDict, "BuildingConstructList");
			foreach (Dictionary<string, object> dicData in listData)
			{
				BuildingConstructData data = new BuildingConstructData(dicData);
				if (m_GuildBuildingConstructDict.ContainsKey(data.BuildingType))
				{
					GL.Inst.DebugLogWarning("MyGuildData::ExtractGuildBuildingData::AddGuildBuildingConstructDict(" + data.BuildingType.ToString() + ") key has already existed!");
				}
				else
				{
					// 완료처리 안된 데이터의 경우
					if (data.RemainingSeconds > 0)
					{
						m_GuildBuildingConstructDict.Add(data.BuildingType, data);
					}
				}
			}
		}

		public void ExtractGuildBuildingUsingData(Dictionary<string, object> dataDict)
		{
			// The shrine display is reset before parsing, so if no shrine is still active it stays
			// at -1. With several active shrines, the last one parsed is the one shown.
			m_GuildBuildingUsingDict.Clear();
			// remove shrine
			RemoveGuildShrineStatue();

			List<object> listData = JsonUtil.GetListValue(dataDict, "BuildingUsingList");
			foreach (Dictionary<string, object> dicData in listData)
			{
				BuildingUsingData data = new BuildingUsingData(dicData);
				if (m_GuildBuildingUsingDict.ContainsKey(data.BuildingType))
				{
					GL.Inst.DebugLogWarning("MyGuildData::ExtractGuildBuildingUsingData::AddGuildBuildingUsingDict(" + data.BuildingType.ToString() + ") key has already existed!");
				}
				else
				{
					// remaining Seconds가 0보다 큰 경우만 만듦 data는 사용
					if (data.RemainingSeconds > 0)
					{
						m_GuildBuildingUsingDict.Add(data.BuildingType, data);

						// Shrine data 유저 상태로 변경
						ChangeGuildShrineStatue(data.BuildingType);
					}
				}
			}
		}

		#endregion [길드 슬레이블]

		#region [길드 퀘스트]

		public List<GuildQuestData> GetGuildQuestDataList()
		{
			return new List<GuildQuestData>(m_GuildQuestDict.Values);
		}

		public void ExtractGuildQuestData(Dictionary<string, object> dataDict)
		{
			// Replaces all quests. Sub-quests are grouped under their quest ID, and each OrderedID
			// is indexed to that quest ID.
			m_GuildQuestDict.Clear();
			m_GuildQuestMissionDict.Clear();

			List<object> listData = JsonUtil.GetListValue(dataDict, "GuildQuestList");

			GuildQuestData guildQuestData = null;
			GuildSubQuestData subQuestData = null;

			UserInfoData userInfoData = DM.Inst.UserInfoData;

			foreach (Dictionary<string, object> dicData in listData)
			{
				// A fresh sub-quest per JSON entry, filled by UserInfoDataSerializer with the
				// third argument true, as the full-load path does, and linked to the user's info.
				subQuestData = new GuildSubQuestData();
				UserInfoDataSerializer.DoJsonDeserializeGuildQuestData(subQuestData, dicData, true);
				subQuestData.UserInfoData = userInfoData;

				// Entries that are not guild quests are skipped and never indexed.
				if (subQuestData.QuestData.QuestType != GLEnum.QuestType.Guild)
				{
					continue;
				}

				// The first sub-quest of a quest ID creates its GuildQuestData, and later ones are
				// appended to it.
				if (m_GuildQuestDict.TryGetValue(subQuestData.QuestData.ID, out guildQuestData))
				{
					guildQuestData.AddSubQuestData(subQuestData);
				}
				else
				{
					guildQuestData = new GuildQuestData();
					guildQuestData.AddSubQuestData(subQuestData);
					m_GuildQuestDict.Add(subQuestData.QuestData.ID, guildQuestData);
				}
				// Dictionary.Add throws ArgumentException on a repeated OrderedID, so each mission
				// ID must appear once in the response.
				m_GuildQuestMissionDict.Add(subQuestData.OrderedID, subQuestData.QuestData.ID);
			}
		}

		/// <summary>
		/// Updates one existing sub-quest in place through the serializer, with the third argument
		/// false as on the partial path. It returns null, changing nothing, when orderedID is
		/// unknown.
		/// </summary>
		public GuildSubQuestData ExtractGuildQuestData(long orderedID, Dictionary<string, object> dataDict)
		{
			GuildSubQuestData subQuestData = GetUserGuildQuestData(orderedID);

			if (subQuestData == null)
			{
				return null;
			}

			UserInfoDataSerializer.DoJsonDeserializeGuildQuestData(subQuestData, dataDict, false);

			return subQuestData;
		}

		public void SetGuildSubQuestStateEnd(long orderedID)
		{
			// Marks every other sub-quest of the same quest as EndMission and leaves the given one
			// unchanged. Nothing happens when orderedID is unknown.
			GuildQuestData guildQuestData = GetGuildQuestData(orderedID);

			if (guildQuestData == null)
			{
				return ;
			}

			foreach (GuildSubQuestData subdata in guildQuestData.SubQuestDataList())
			{
				if (subdata.OrderedID != orderedID)
				{
					subdata.ProgressType = GLEnum.GuildQuestProgressType.EndMission;
				}
			}
		}

		public GuildQuestData GetGuildQuestData(long orderedID)
		{
			int questID = -1;
			// A two-step lookup, ordered ID to quest ID to quest. A miss at either step returns
			// null.
			if (m_GuildQuestMissionDict.TryGetValue(orderedID, out questID))
			{
				GuildQuestData guildQuestData = null;
				if (m_GuildQuestDict.TryGetValue(questID, out guildQuestData))
				{
					return guildQuestData;
				}
			}

			return null;
		}

		public GuildSubQuestData GetUserGuildQuestData(long orderedID)
		{
			int questID = -1;
			if (m_GuildQuestMissionDict.TryGetValue(orderedID, out questID))
			{
				GuildQuestData guildQuestData = null;
				if (m_GuildQuestDict.TryGetValue(questID, out guildQuestData))
				{
					// The quest's own lookup finds the sub-quest with this ordered ID and may
					// still return null.
					return guildQuestData.GetSubQuestDataByOrderedID(orderedID);
				}
			}

			return null;
		}

		#endregion [길드 퀘스트]

		/// <summary>
		/// Adds resource rewards to the cached guild totals without a server refresh. Contribution
		/// and Togetherness rewards are matched but ignored, and other reward types fall through
		/// without effect.
		/// </summary>
		public void ExtractGuildRewardData(List<CommonRewardBase> rewardDataList)
		{
			foreach (CommonRewardBase rData in rewardDataList)
			{
				switch (rData.RewardType)
				{
					case GLEnum.QuestRewardType.GuildDiamond:
						IncreaseGuildResData(GLEnum.GuildResourceType.Diamond, rData.RewardCount);
						break;
					case GLEnum.QuestRewardType.GuildGold:
						IncreaseGuildResData(GLEnum.GuildResourceType.Gold, rData.RewardCount);
						break;
					case GLEnum.QuestRewardType.GuildWater:
						IncreaseGuildResData(GLEnum.GuildResourceType.Water, rData.RewardCount);
						break;
					case GLEnum.QuestRewardType.GuildFire:
						IncreaseGuildResData(GLEnum.GuildResourceType.Fire, rData.RewardCount);
						break;
					case GLEnum.QuestRewardType.GuildLight:
						IncreaseGuildResData(GLEnum.GuildResourceType.Light, rData.RewardCount);
						break;
					case GLEnum.QuestRewardType.GuildWind:
						IncreaseGuildResData(GLEnum.GuildResourceType.Wind, rData.RewardCount);
						break;
					case GLEnum.QuestRewardType.GuildEarth:
						IncreaseGuildResData(GLEnum.GuildResourceType.Earth, rData.RewardCount);
						break;
					case GLEnum.QuestRewardType.GuildMemberContribution:
						break;
					case GLEnum.QuestRewardType.GuildTogetherness:
						break;
				}
			}
		}

		#region [길드 자원]

		///<summary>자원 추가</summary>
		private void AddGuildResData(GLEnum.GuildResourceType resourceType, long data)
		{
			// Used only while parsing. A repeated resource type keeps its first amount.
			if (m_GuildResourceDict.ContainsKey(resourceType))
			{
				GL.Inst.DebugLogWarning("MyGuildData::AddGuildResData(" + resourceType.ToString() + ") key has already existed!");
			}
			else
			{
				m_GuildResourceDict.Add(resourceType, data);
			}
		}

		public void IncreaseGuildResData(GLEnum.GuildResourceType resourceType, long increaseData)
		{
			// Adds to the current amount only when the type already has an entry. Otherwise it
			// logs a warning and the increase is dropped instead of creating a new entry.
			long curData = 0;
			m_GuildResourceDict.TryGetValue(resourceType, out curData);

			if (m_GuildResourceDict.ContainsKey(resourceType))
			{
				m_GuildResourceDict[resourceType] = curData + increaseData;
			}
			else
			{
				GL.Inst.DebugLogWarning("MyGuildData::UpdateGuildResData(" + resourceType.ToString() + ") key has already existed!");
			}
		}

		///<summary>자원 변경 상황에 따라 아무곳에서나 호출</summary>
		private void UpdateGuildResData(GLEnum.GuildResourceType resourceType, long data)
		{
			// Overwrites an existing amount. Types without an entry are not created.
			if (m_GuildResourceDict.ContainsKey(resourceType))
			{
				m_GuildResourceDict[resourceType] = data;
			}
			else
			{
				GL.Inst.DebugLogWarning("MyGuildData::UpdateGuildResData(" + resourceType.ToString() + ") key has already existed!");
			}
		}

		///<summary>자원 가져오기</summary>
		public long GetGuildResCount(GLEnum.GuildResourceType resourceType)
		{
			long result = 0;
			// Returns 0 for resource types the guild has no entry for.
			m_GuildResourceDict.TryGetValue(resourceType, out result);
			return result;
		}

		/// <summary>길드 다이아 가져오기</summary>
		public int GetGuildDiaCount()
		{
			// The long amount is narrowed to int.
			return (int)GetGuildResCount(GLEnum.GuildResourceType.Diamond);
		}

		/// <summary>길드 다이아 갯수</summary>
		public void ExtraGuildDiaCount(Dictionary<string, object> dataDict)
		{
			// The diamond count arrives as an int and replaces the cached value, but only if the
			// resource list already had a diamond entry. The data update callback fires either
			// way.
			int guildDiaCount = JsonUtil.GetIntValue(dataDict, "GuildDiaCount");

			UpdateGuildResData(GLEnum.GuildResourceType.Diamond, guildDiaCount);
			
			// 길드 통지 메시지 업데이트
			if (m_GuildData.MyGuildDataUpdateCallBack != null)
			{
				m_GuildData.MyGuildDataUpdateCallBack();
			}
		}

		/// <summary>기부 - 금일 데이터</summary>
		public void ExtraDailyDonationCount(Dictionary<string, object> dataDict)
		{
			m_DailyDonationCount = JsonUtil.GetIntValue(dataDict, "DailyDonationCount");
		}

		/// <summary>기부 - 금일 길드 기부 제한 수량</summary>
		public void ExtraDailyDonationMaxCount(Dictionary<string, object> dataDict)
		{
			m_DailyDonationMaxCount = JsonUtil.GetIntValue(dataDict, "DailyDonationMaxCount");
		}

		/// <summary>기부 - 길드 멤버 최대 수량</summary>
		public void ExtraGuildMemberMaxCount(Dictionary<string, object> dataDict)
		{
			// Writes the protected field inherited from GuildDetailData, replacing the value
			// parsed at construction.
			m_GuildMemberMaxCount = JsonUtil.GetIntValue(dataDict, "GuildMemberMaxCount");
		}

		///<summary>길드가 보유한 자원 타입별 리스트</summary>
		public void ExtractGuildResource(Dictionary<string, object> dataDict)
		{
			// The constructor does not allocate this table, so the first call creates it and later
			// calls clear and refill it.
			if (m_GuildResourceDict == null)
			{
				m_GuildResourceDict = new Dictionary<GLEnum.GuildResourceType, long>();
			}
			else
			{
				m_GuildResourceDict.Clear();
			}

			// A repeated resource type keeps its first amount.
			List<object> listData = JsonUtil.GetListValue(dataDict, "GuildResourceList");
			foreach (Dictionary<string, object> dicData in listData)
			{
				GuildResourceData data = new GuildResourceData(dicData);
				AddGuildResData(data.GuildResourceType, data.ResourceCount);
			}
		}

		#endregion [길드 자원]

	}

	/// <summary>
	/// Adds bankruptcy and master guild ID to the basic identity. List and state rows hard-code
	/// MasterGuildID as -1.
	/// </summary>
	public interface IGuildMark : IGuild
	{
		bool	IsBankruptcy				{ get; }
		long		MasterGuildID				{ get; }
	}

	/// <summary>
	/// Adds the displayed diplomacy status and its time, for rows shown in diplomacy views.
	/// </summary>
	public interface IDiplomacy : IGuildMark
	{
		GLEnum.GuildDiplomacyStatus	DiplomacyStatus		{ get; }
		DateTime					DiplomacyTime		{ get; }
	}

	///<summary>Guild Member Base Data</summary>
	public class MemberBaseData : IComparable<MemberBaseData>
	{
		#region [member variable define]
		public GuildData m_GuildData;
		int m_AuthorityID;
		string m_AuthorityNameValue;
		long m_UserID;
		string m_NickName;
		long m_Ranking;
		long m_RankingPoint;
		double m_Contribution;
		#endregion [member variable define]

		#region [json data define]

		public MemberBaseData(Dictionary<string, object> dataDict, GuildData guildData)
		{
			m_GuildData = guildData;

			m_AuthorityID = JsonUtil.GetIntValue(dataDict, "AuthorityID");
			m_AuthorityNameValue = JsonUtil.GetStringValue(dataDict, "AuthorityNameValue");
			// The member's ID comes from "MemberUserID", while the ranking comes from "RankingID".
			m_UserID = JsonUtil.GetLongValue(dataDict, "MemberUserID");
			m_NickName = JsonUtil.GetStringValue(dataDict, "NickName");
			m_Ranking = JsonUtil.GetLongValue(dataDict, "RankingID");
			m_RankingPoint = JsonUtil.GetLongValue(dataDict, "RankingPoint");
			m_Contribution = JsonUtil.GetDoubleValue(dataDict, "Contribution");
		}
		#endregion [json data define]

		///<summary>권한 ID</summary>
		public int AuthorityID
		{
			get
			{
				return m_AuthorityID;
			}
			set
			{
				m_AuthorityID = value;
			}
		}

		///<summary>길드 직함</summary>
		public string AuthorityNameValue
		{
			get
			{
				return m_AuthorityNameValue;
			}
			set
			{
				m_AuthorityNameValue = value;
			}
		}

		///<summary>길드 직함(공통 명칭)</summary>
		public string AuthorityName
		{
			get
			{
				// The title is passed through the localisation formatter on each read.
				return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_AuthorityNameValue);
			}
		}

		///<summary>길드 권한 체크</summary>
		public bool IsAuthority
		{
			get
			{
				return m_AuthorityID > 0;
			}
		}

		/// <summary>유저 ID</summary>
		public long UserID
		{
			get
			{
				return m_UserID;
			}
		}

		/// <summary>유저 Nick명</summary>
		public string NickName
		{
			get
			{
				return m_NickName;
			}
		}

		/// <summary>유저 명예 랭킹</summary>
		public long Ranking
		{
			get
			{
				return m_Ranking;
			}
		}

		/// <summary>유저 명예 값</summary>
		public long RankingPoint
		{
			get
			{
				return m_RankingPoint;
			}
		}
		public double Contribution
		{
			get
			{
				return m_Contribution;
			}
		}

		/// <summary>유저 본인 체크</summary>
		public bool IsMe
		{
			get
			{
				return (m_UserID == DM.Inst.UserInfoData.UserID);
			}
		}

		///<summary>권한 체크 유무</summary>
		public bool IsAllowAccess(GLEnum.GuildAuthorityType authorityType)
		{
			// The same bit test as GuildData.IsAllowAccess, applied to this member's mask. Mask 5
			// allows types 0 and 2.
			int checkType = (int)authorityType;
			if (((m_AuthorityID >> checkType) & 1) == 1)
			{
				return true;
			}
			return false;
		}

		///<summary>정렬 함수</summary>
		public int CompareTo(MemberBaseData other)
		{
			// 길드 마스터 체크
			if ((m_GuildData.MyGuild.MasterUserID == this.UserID) != (m_GuildData.MyGuild.MasterUserID == other.UserID))
			{
				return (m_GuildData.MyGuild.MasterUserID == this.UserID) ? -1 : 1;
			}
			else if (other.Contribution != m_Contribution)
			{
				return other.Contribution.CompareTo(m_Contribution);
			}
			else if ((m_Ranking != other.Ranking) && (m_Ranking > 0 && other.Ranking > 0))
			{
				return m_Ranking.CompareTo(other.Ranking);
			}
			
			// Descending UserID gives a final order that does not depend on input order.
			return other.UserID.CompareTo(this.UserID);
		}
	}


	/// <summary>길드원 리스트</summary>
	public class MemberData : MemberBaseData, IComparable<MemberData>
	{
		private GLEnum.FamilyState m_FamilyState;


		#region [json data define]

		public MemberData(Dictionary<string, object> dataDict, GuildData guildData)
			:base(dataDict,guildData)
		{
			// The integer is cast to the enum without validation.
			m_FamilyState = (GLEnum.FamilyState)JsonUtil.GetIntValue(dataDict, "FamilyState");
		}
		#endregion [json data define]

		///<summary>유저 친구 여부 체크</summary>
		public GLEnum.FamilyState FamilyState
		{
			get
			{
				return m_FamilyState;
			}
			set
			{
				m_FamilyState = value;
			}
		}

		/// <summary>
		/// The same order as MemberBaseData.CompareTo: master, contribution descending, positive
		/// ranking ascending, UserID descending.
		/// </summary>
		public int CompareTo(MemberData other)
		{
			// 길드 마스터 체크
			if ((m_GuildData.MyGuild.MasterUserID == this.UserID) != (m_GuildData.MyGuild.MasterUserID == other.UserID))
			{
				return (m_GuildData.MyGuild.MasterUserID == this.UserID) ? -1 : 1;
			}
			else if (other.Contribution != Contribution)
			{
				return other.Contribution.CompareTo(Contribution);
			}
			else if ((Ranking != other.Ranking) && (Ranking > 0 && other.Ranking > 0))
			{
				return Ranking.CompareTo(other.Ranking);
			}
			
			return other.UserID.CompareTo(this.UserID);
		}
	}


	///<summary>길드 멤버 관리용</summary>
	public class MemberMgrData : MemberBaseData, IComparable<MemberMgrData>
	{
		private GLEnum.SignalLightType m_SignalLightType;
		private DateTime m_LastLoginTime;
		
		public MemberMgrData(Dictionary<string, object> dataDict,GuildData guildData)
			: base(dataDict, guildData)
		{
			m_LastLoginTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "LastLoginTime"));
			// The seconds since last login are measured against server time at parse time. A login
			// two days earlier gives 172800.
			long checkSeconds = (long)((GL.Inst.TimeMgr.ServerTime - m_LastLoginTime).TotalSeconds);

			List<ManageInfoData.SignalLightData> manageLightList = DM.Inst.ManageData.GetLightList();
			foreach (ManageInfoData.SignalLightData data in manageLightList)
			{
				long min = data.LoginMinDurationTime;
				long max = data.LoginMaxDurationTime;

				// Takes the first light band in list order whose half-open range [min, max)
				// contains the elapsed seconds. If none matches, the light keeps the enum's
				// default value.
				if (checkSeconds >= min && checkSeconds < max)
				{
					m_SignalLightType = data.SignalLightType;
					break ;
				}
			}
		}

		public DateTime LastLoginTime
		{
			get
			{
				return m_LastLoginTime;
			}
		}

		public GLEnum.SignalLightType SignalLightType
		{
			get
			{
				return m_SignalLightType;
			}
		}

		/// <summary>
		/// The same order as MemberBaseData.CompareTo, so management lists sort like member lists.
		/// </summary>
		public int CompareTo(MemberMgrData other)
		{
			// 길드 마스터 체크
			if ((m_GuildData.MyGuild.MasterUserID == this.UserID) != (m_GuildData.MyGuild.MasterUserID == other.UserID))
			{
				return (m_GuildData.MyGuild.MasterUserID == this.UserID) ? -1 : 1;
			}
			else if (other.Contribution != Contribution)
			{
				return other.Contribution.CompareTo(Contribution);
			}
			else if ((Ranking != other.Ranking) && (Ranking > 0 && other.Ranking > 0))
			{
				return Ranking.CompareTo(other.Ranking);
			}

			return other.UserID.CompareTo(this.UserID);
		}
	}


	///<summary>길드 가입 요청</summary>
	public class RequestData : IComparable<RequestData>
	{
		#region [json data define]
		private long m_UserID;
		private string m_NickName;
		private int m_VIPPoint;
		private long m_Ranking;
		private long m_RankingPoint;
		private int m_ReputationValue;
		private long m_ReputationNameFmID;
		private bool m_ReqGuildFlag;
		private DateTime m_CreatedTime;
		#endregion [json data define]

		public RequestData(Dictionary<string, object> dataDict)
		{
			m_UserID = JsonUtil.GetLongValue(dataDict, "UserID");
			m_NickName = JsonUtil.GetStringValue(dataDict, "NickName");
			m_VIPPoint = JsonUtil.GetIntValue(dataDict, "VIPPoint");
			m_ReputationValue = JsonUtil.GetIntValue(dataDict, "ReputationValue");
			m_ReputationNameFmID = JsonUtil.GetLongValue(dataDict, "ReputationNameFmID");
			m_Ranking = JsonUtil.GetLongValue(dataDict, "RankingID");
			m_RankingPoint = JsonUtil.GetLongValue(dataDict, "RankingPoint");
			// True when the server field is 0. ExtractGuildRequestData counts the entries where
			// this is false.
			m_ReqGuildFlag = JsonUtil.GetIntValue(dataDict, "ReqGuildFlag") == 0;
			m_CreatedTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "CreatedTime"));
		}

		public long UserID
		{
			get
			{
				return m_UserID;
			}
		}

		public string NickName
		{
			get
			{
				return m_NickName;
			}
		}

		public int VIPPoint
		{
			get
			{
				return m_VIPPoint;
			}
		}

		public int ReputationValue
		{
			get
			{
				return m_ReputationValue;
			}
		}

		///<summary>칭호 명칭 FormatContents ID</summary>
		public long ReputationNameFmID
		{
			get
			{
				return m_ReputationNameFmID;
			}
		}

		///<summary>칭호 명칭</summary>
		public string ReputationName
		{
			get
			{
				// Resolved through the localisation formatter on each read.
				return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_ReputationNameFmID);
			}
		}

		///<summary>유저 명예 Ranking값</summary>
		public long Ranking
		{
			get
			{
				return m_Ranking;
			}
		}

		///<summary>유저 명예 point값</summary>
		public long RankingPoint
		{
			get
			{
				return m_RankingPoint;
			}
		}

		///<summary>리스트에 노출된 길드에 사용자가 존재하는 체크 (길드 가입 분류)</summary>
		public bool ReqGuildFlag
		{
			get
			{
				return m_ReqGuildFlag;
			}
		}

		///<summary>초대받은 시간</summary>
		public DateTime CreatedTime
		{
			get{
				return m_CreatedTime;
			}
		}
		///<summary>정렬 함수</summary>
		public int CompareTo(RequestData other)
		{
			// The oldest request comes first, and requests with equal times fall back to
			// descending UserID.
			if (other.CreatedTime != m_CreatedTime)
			{
				return m_CreatedTime.CompareTo(other.CreatedTime);
			}
			return other.UserID.CompareTo(this.UserID);
		}

	}


	///<summary>External Class Diplomacy Info(길드정보)</summary>
	public abstract class DiplomacyBaseData : GuildBaseData
	{
		#region [member variable define]
		protected GLEnum.GuildDiplomacyStatus	m_DiplomacyStatus;
		protected DateTime	m_DiplomacyTime;
		#endregion [member variable define]

		#region [json data define]
		public DiplomacyBaseData(Dictionary<string, object> dataDict,GuildData guildData)
			: base(dataDict,guildData)
		{
			// The integer is cast to the status enum without validation.
			m_DiplomacyStatus = (GLEnum.GuildDiplomacyStatus)JsonUtil.GetIntValue(dataDict, "DiplomacyType");
			m_DiplomacyTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "DiplomacyTime"));
		}

		#endregion [json data define]

		// <summary>길드 대사 상태</summary>
		public GLEnum.GuildDiplomacyStatus	DiplomacyStatus
		{
			get
			{
				return m_DiplomacyStatus;
			}
		}

		///<summary>대사 정보 체크 시간</summary>
		public DateTime DiplomacyTime
		{
			get
			{
				return m_DiplomacyTime;
			}
		}

		///<summary>대사 요청 남은 시간</summary>
		public long DiplomacyRemainingSeconds
		{
			get
			{
				// Remaining = DiplomacyTime + DiplomacyReqDurationTime − server time, floored at 0
				// and rounded up. A request at 10:00 with a 3600-second duration, checked at
				// 10:30, shows 1800.
				return (long)Math.Ceiling(Math.Max((m_DiplomacyTime + TimeSpan.FromSeconds(DM.Inst.GuildCodeData.DiplomacyReqDurationTime) - GL.Inst.TimeMgr.ServerTime).TotalSeconds, 0));
			}
		}
	}

	///<summary>요청 받은 외교</summary>
	public class DiplomacyReqData : DiplomacyBaseData, IComparable<DiplomacyReqData>
	{
		#region [member variable define]
		private string m_NickName;
		private long m_DGuildID;
		#endregion [member variable define]

		#region [json data define]
		public DiplomacyReqData(Dictionary<string, object> dataDict, GuildData guildData)
			:base(dataDict,guildData)
		{
			m_NickName = JsonUtil.GetStringValue(dataDict, "NickName");
			m_DGuildID = JsonUtil.GetLongValue(dataDict, "DGuildID");
		}

		#endregion [json data define]

		public string NickName
		{
			get
			{
				return m_NickName;
			}
		}

		public long DGuildID
		{
			get
			{
				return m_DGuildID;
			}
		}

		///<summary>compare data. 대사 요청 시간, guild id</summary>
		public int CompareTo(DiplomacyReqData other)
		{
			// Earlier DiplomacyTime sorts first, and equal times fall back to descending GuildID.
			if (other.DiplomacyTime != DiplomacyTime)
			{
				return DiplomacyTime.CompareTo(other.DiplomacyTime);
			}
			return other.GuildID.CompareTo(GuildID);
		}
	}


	///<summary>Diplomacy State Data</summary>
	public class DiplomacyStateData : DiplomacyBaseData, IDiplomacy, IComparable<DiplomacyStateData>
	{
		#region [json data define]
		/// <summary>
		/// When the caller marks the user's guild as a dependency, a Dependency entry is stored as
		/// Master. The bucket it goes into in GuildData is therefore Master.
		/// </summary>
		public DiplomacyStateData(Dictionary<string, object> dataDict, GuildData guildData,bool isSlave)
			:base(dataDict,guildData)
		{
			if(m_DiplomacyStatus == GLEnum.GuildDiplomacyStatus.Dependency && isSlave)
				m_DiplomacyStatus = GLEnum.GuildDiplomacyStatus.Master;
		}
		#endregion [json data define]

		/// <summary>
		/// State rows always report not bankrupt and MasterGuildID -1, whatever the server data.
		/// </summary>
		public bool IsBankruptcy{get{return false;}}
		///<summary>회사길드 ID</summary>
		public long MasterGuildID {
			get {
				return -1;
			}
		}
		///<summary>compare data. 랭킹, guild id</summary>
		public int CompareTo(DiplomacyStateData other)
		{
			// Rankings are compared only when both are positive and different, lower first.
			// Otherwise the rows fall back to descending GuildID.
			if ((other.Ranking > 0) && (Ranking > 0)
				&& (other.Ranking != Ranking))
			{
				return Ranking.CompareTo(other.Ranking);
			}
			return other.GuildID.CompareTo(GuildID);
		}
	}

	///<summary>Diplomacy History Data</summary>
	public class DiplomacyHistoryData : IComparable<DiplomacyHistoryData>
	{
		#region [member variable define]
		private long		m_HistoryID;
		private GLEnum.GuildDiplomacyReqType m_IconType;
		private long		m_ContentsFmID;
		private string		m_Contents;
		private DateTime	m_HistoryTime;
		#endregion [member variable define]

		#region [json data define]
		public DiplomacyHistoryData(Dictionary<string, object> dataDict)
		{
			// IconType is stored as a request-type enum, cast from the integer without validation.
			m_HistoryID = JsonUtil.GetLongValue(dataDict, "HistoryID");
			m_IconType = (GLEnum.GuildDiplomacyReqType)JsonUtil.GetIntValue(dataDict, "IconType");
			m_ContentsFmID = JsonUtil.GetLongValue(dataDict, "ContentsFmID");
			m_Contents = JsonUtil.GetStringValue(dataDict, "Contents");
			m_HistoryTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "HistoryTime"));
		}

		#endregion [json data define]
		
		#region [agr data. for siege report define]
		/// <summary>
		/// Builds a local entry from a time and text. HistoryID stays 0 and ContentsFmID keeps its
		/// default, so adding it to the SortedList would clash with another entry that also has ID
		/// 0.
		/// </summary>
		public DiplomacyHistoryData(DateTime createdTime, string contents)
		{
			m_HistoryID = 0;
			m_IconType = GLEnum.GuildDiplomacyReqType.None;
			m_Contents = contents;
			m_HistoryTime = createdTime;
		}
		#endregion [agr data. for siege report define]

		///<summary>히스토리 ID</summary>
		public long HistoryID
		{
			get
			{
				return m_HistoryID;
			}
		}

		///<summary>Report Icon Type</summary>
		public GLEnum.GuildDiplomacyReqType	IconType
		{
			get
			{
				return m_IconType;
			}
		}

		///<summary>Report Contents</summary>
		public string Contents
		{
			get
			{
				// Formats with the localisation ID and passes the raw Contents string as the
				// second argument.
				return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_ContentsFmID, m_Contents);
			}
		}

		///<summary>History Time</summary>
		public DateTime HistoryTime
		{
			get
			{
				return m_HistoryTime;
			}
		}

		///<summary>compare data. history id</summary>
		public int CompareTo(DiplomacyHistoryData other)
		{
			// Orders by HistoryID ascending, the same order the SortedList keys use.
			return m_HistoryID.CompareTo(other.HistoryID);
		}
	}


	///<summary>특정 길드 동맹 정보</summary>
	public class GuildAllianceInfo
	{
		#region [member variable define]
		GuildBaseData m_SGuildData;
		GuildBaseData m_DGuildData;

		List<GuildBaseData> m_SAllianceList;
		List<GuildBaseData> m_DAllianceList;
		#endregion [member variable define]

		#region [json data define]
		public GuildAllianceInfo(Dictionary<string, object> dataDict,GuildData guildData)
		{
			m_SAllianceList = new List<GuildBaseData>();
			m_DAllianceList = new List<GuildBaseData>();

			// The attacking guild uses the "S"-prefixed keys. If it is missing (-1), the defender
			// stays null and both lists stay empty.
			m_SGuildData = new GuildBaseData(dataDict, guildData, true);
			if (m_SGuildData.GuildID == -1)
			{
				return;
			}

			// The defending guild uses the "D"-prefixed keys. If it is missing, both alliance
			// lists stay empty.
			m_DGuildData = new GuildBaseData(dataDict, guildData, false);
			if (m_DGuildData.GuildID == -1)
			{
				return;
			}

			// Alliance members are parsed with the unprefixed keys from the "SAllianceList" and
			// "DAllianceList" arrays.
			List<object> argDict1 = JsonUtil.GetListValue(dataDict, "SAllianceList");
			foreach (Dictionary<string, object> i in argDict1)
			{
				m_SAllianceList.Add(new GuildBaseData(i,guildData));
			}

			List<object> argDict2 = JsonUtil.GetListValue(dataDict, "DAllianceList");
			foreach (Dictionary<string, object> i in argDict2)
			{
				m_DAllianceList.Add(new GuildBaseData(i,guildData));
			}
		}

		#endregion [json data define]
		
		///<summary>Attack Guild 데이터</summary>
		public GuildBaseData SGuildData
		{
			get
			{
				return m_SGuildData;
			}
		}

		///<summary>Defence Guild 데이터</summary>
		public GuildBaseData DGuildData
		{
			get
			{
				return m_DGuildData;
			}
		}

		///<summary>Attack Guild Alliance List</summary>
		public List<GuildBaseData> SAllianceList
		{
			get
			{
				return m_SAllianceList;
			}
		}

		///<summary>Defence Guild Alliance List</summary>
		public List<GuildBaseData> DAllianceList
		{
			get
			{
				return m_DAllianceList;
			}
		}
	}



	///<summary>속국 길드 정보</summary>
	public class DependencyData : GuildBaseData
	{
		#region [member variable define]
		private string m_MasterNickName;
		private long m_TaxGoldCount;
		#endregion [member variable define]

		#region [json data define]
		public DependencyData(Dictionary<string, object> dataDict, GuildData guildData)
			:base(dataDict, guildData)
		{
			m_MasterNickName = JsonUtil.GetStringValue(dataDict, "MasterNickName");
			m_TaxGoldCount = JsonUtil.GetLongValue(dataDict, "TaxGoldCount");
		}

		#endregion [json data define]

		///<summary>상위 길드 닉네임</summary>
		public string MasterNickName
		{
			get
			{
				return m_MasterNickName;
			}
		}

		///<summary>세금 누적 기부골드</summary>
		public long TaxGoldCount
		{
			get
			{
				return m_TaxGoldCount;
			}
			// Writable, so the UI can change the tax total locally without reloading the list.
			set
			{
				m_TaxGoldCount = value;
			}
		}
	}

	#region [길드 건설]

	///<summary>건설 완료된 건물</summary>
	public class BuildingLevelData
	{
		#region [member variable define]
		private int m_BuildingType;
		private int m_BuildingLevel;
		private int m_BuildingCount;
		#endregion [member variable define]

		///<summary>json 생성자</summary>
		public BuildingLevelData(Dictionary<string, object> dataDict)
		{
			m_BuildingType = JsonUtil.GetIntValue(dataDict, "BuildingType");
			m_BuildingLevel = JsonUtil.GetIntValue(dataDict, "BuildingLevel");
			m_BuildingCount = JsonUtil.GetIntValue(dataDict, "BuildingCount");
		}

		///<summary>신전 동접 수가 늘거나 줄었을 때 생성자</summary>
		public BuildingLevelData(Dictionary<string, object> dataDict, int buildCnt)
		{
			// Same as the JSON constructor, except that BuildingCount comes from buildCnt, which
			// lets a caller rebuild the entry with a new simultaneous count.
			m_BuildingType = JsonUtil.GetIntValue(dataDict, "BuildingType");
			m_BuildingLevel = JsonUtil.GetIntValue(dataDict, "BuildingLevel");
			m_BuildingCount = buildCnt;
		}

		///<summary>건설물 타입</summary>
		public int BuildingType
		{
			get { return m_BuildingType; }
			set
			{
				m_BuildingType = value;
			}
		}

		///<summary>건설물 레벨</summary>
		public int BuildingLevel
		{
			get { return m_BuildingLevel; }
			set
			{
				m_BuildingLevel = value;
			}
		}

		///<summary>건설물 Count</summary>
		public int BuildingCount
		{
			get { return m_BuildingCount; }
			set
			{
				m_BuildingCount = value;
			}
		}
	}

	///<summary>건설 중인 건물</summary>
	public class BuildingConstructData
	{
		#region [member variable define]
		private int m_BuildingType;
		private GLEnum.GuildBuildingStatus	m_BuildingStatus;
		private DateTime	m_BuildStartTime;
		private long m_BuildReqTime;

		/// <summary>
		/// Guards against sending a new building list request on every Update while one is pending.
		/// </summary>
		private bool m_IsCheckingComplete;
		#endregion [member variable define]

		public BuildingConstructData(Dictionary<string, object> dataDict)
		{
			m_BuildingType = JsonUtil.GetIntValue(dataDict, "BuildingType");
			m_BuildingStatus = (GLEnum.GuildBuildingStatus)JsonUtil.GetIntValue(dataDict, "BuildingStatus");
			m_BuildStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "BuildStartTime"));
			m_BuildReqTime = JsonUtil.GetLongValue(dataDict, "BuildReqTime");

			m_IsCheckingComplete = false;
		}

		///<summary>건설물 타입</summary>
		public int BuildingType
		{
			get { return m_BuildingType; }
			set
			{
				m_BuildingType = value;
			}
		}

		///<summary>건설중 상태</summary>
		public GLEnum.GuildBuildingStatus BuildingStatus
		{
			get { return m_BuildingStatus; }
			set
			{
				m_BuildingStatus = value;
			}
		}

		///<summary>건설 시작 시간</summary>
		public DateTime BuildStartTime
		{
			get { return m_BuildStartTime; }
			set
			{
				m_BuildStartTime = value;
			}
		}

		///<summary>건설 요청 시간</summary>
		public long BuildReqTime
		{
			get { return m_BuildReqTime; }
			set
			{
				m_BuildReqTime = value;
			}
		}

		///<summary>건설 남은 시간</summary>
		public long RemainingSeconds
		{
			get
			{
				// Remaining = ceil((1 − progress) × BuildReqTime). A 600-second build at progress
				// 0.25 has 450 seconds left, and any status other than None gives 0.
				return (long)Math.Ceiling((1f - ProgressValue) * m_BuildReqTime);
			}
		}

		///<summary>건설중 progress</summary>
		public float ProgressValue
		{
			get
			{
				// Any status other than None counts as finished, so progress is 1 and no countdown
				// runs.
				if (m_BuildingStatus != GLEnum.GuildBuildingStatus.None)
				{
					return 1.0f;
				}

				return GL.Inst.TimeMgr.GetTimeProgressValue(m_BuildStartTime, m_BuildReqTime);
			}
		}
		public void Update()
		{
			// The request goes out only for running builds whose time has run out, and at most one
			// at a time.
			if (m_BuildingStatus == GLEnum.GuildBuildingStatus.None)
			{
				if (RemainingSeconds <= 0)
				{
					if (m_IsCheckingComplete == false)
					{
						m_IsCheckingComplete = true;
						CheckComplete();
					}
				}
			}
		}

		private void CheckComplete()
		{
			// Asks the server for the current building list and reports the result to
			// GuildBuildingListCallBack.
			GL.Inst.HttpNetMgr.GuildBuildingList(GuildBuildingListCallBack);
		}

		private void GuildBuildingListCallBack(CommonCBData cbData)
		{
			//아직 DM에 값이 안날아온 상태
			if (0 == cbData.ResCode)
			{
				// On success the flag is only reset, which lets a later Update request again while
				// this same object still shows an expired timer.
				m_IsCheckingComplete = false;
				
			}
			else
			{
				// On a failed response the build is completed locally so the UI does not wait for
				// the server.
				DoManualComplete();
				m_IsCheckingComplete = false;
			}
		}

		///<summary>소요 시간 만료 시 수동 완료 호출</summary>
		public void DoManualComplete()
		{
			// Completes only a build that is still running in status None and whose time has run
			// out.
			if (m_BuildingStatus == GLEnum.GuildBuildingStatus.None && (RemainingSeconds <= 0))
			{
				DoManualImmediateComplete();
			}
		}

		///<summary>건설 필요 자원 소모 성공 시 즉시 완료 처리 결과값</summary>
		public void DoManualImmediateComplete()
		{
			// Sets the status to Completed when it was None, which stops the countdown. The
			// building update callback fires even when the status was already set.
			GuildData guildData = DM.Inst.GuildData;
			if (m_BuildingStatus == GLEnum.GuildBuildingStatus.None)
			{
				m_BuildingStatus = GLEnum.GuildBuildingStatus.Completed;
			}

			if (guildData.MyGuildBuildingUpdateCallBack != null)
			{
				guildData.MyGuildBuildingUpdateCallBack();
			}
		}
	}


	///<summary>건물 활성화</summary>
	public class BuildingUsingData
	{
		#region [member variable define]
		private int m_BuildingType;
		private DateTime	m_UsingStartTime;
		private long		m_DurationTime;

		private bool m_IsCheckingComplete;
		#endregion [member variable define]
		
		public BuildingUsingData(Dictionary<string, object> dataDict)
		{
			m_BuildingType = JsonUtil.GetIntValue(dataDict, "BuildingType");
			m_UsingStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "UsingStartTime"));
			m_DurationTime = JsonUtil.GetLongValue(dataDict, "DurationTime");

			m_IsCheckingComplete = false;
		}

		///<summary>건설물 타입</summary>
		public int BuildingType
		{
			get { return m_BuildingType; }
			set
			{
				m_BuildingType = value;
			}
		}

		///<summary>발동 시작 시간</summary>
		public DateTime UsingStartTime
		{
			get { return m_UsingStartTime; }
			set
			{
				m_UsingStartTime = value;
			}
		}

		///<summary>발동 지속 시간</summary>
		public long DurationTime
		{
			get { return m_DurationTime; }
			set
			{
				m_DurationTime = value;
			}
		}

		///<summary>사용 남은 시간</summary>
		public long RemainingSeconds
		{
			get
			{
				// Remaining = ceil((1 − progress) × DurationTime). A 3600-second use at progress
				// 0.5 has 1800 seconds left.
				return (long)Math.Ceiling((1f - ProgressValue) * m_DurationTime);
			}
		}

		///<summary>사용 진행 시간</summary>
		public float ProgressValue
		{
			get
			{
				// Unlike construction, there is no status short-cut, so the record depends only on
				// time.
				return GL.Inst.TimeMgr.GetTimeProgressValue(m_UsingStartTime, m_DurationTime);
			}
		}

		///<summary>체크 완료</summary>
		public void Update()
		{
			// Sends one building list request when the time runs out. Further Updates wait until
			// the callback resets the flag.
			if (RemainingSeconds <= 0)
			{
				if (m_IsCheckingComplete == false)
				{
					m_IsCheckingComplete = true;
					CheckComplete();
				}
			}
		}

		///<summary>consume 시간이 1초라도 지날 시 즉시 consume 시간 초과 완료 처리</summary>
		public void DoManualComplete()
		{
			// Acts only after the use time has fully run out.
			if (RemainingSeconds <= 0)
			{
				DoManualImmediateComplete();
			}
		}

		///<summary>consume 시간 초과 시 수동 완료 처리 결과값</summary>
		public void DoManualImmediateComplete()
		{
			GuildData guildData = DM.Inst.GuildData;
			if (guildData.MyGuild != null)
			{
				// Removes this record from MyGuild, which also clears the shrine display for
				// shrine types, and then notifies listeners.
				guildData.MyGuild.RemoveGuildBuildingUsingtData(m_BuildingType);
			}

			if (guildData.MyGuildBuildingUpdateCallBack != null)
			{
				guildData.MyGuildBuildingUpdateCallBack();
			}
		}

		private void CheckComplete()
		{
			// The same refresh path as the construction timer. The callback either just resets the
			// flag or removes the record locally.
			GL.Inst.HttpNetMgr.GuildBuildingList(GuildBuildingListCallBack);
		}

		private void GuildBuildingListCallBack(CommonCBData cbData)
		{
			//아직 DM에 값이 안날아온 상태
			if (0 == cbData.ResCode)
			{
				m_IsCheckingComplete = false;
				
			}
			else
			{
				// On a failed response the expired record is removed locally.
				DoManualComplete();
				m_IsCheckingComplete = false;
			}
		}
	}

	#endregion [길드 건설]

	///<summary>차단 유저</summary>
	public class BlockUserData
	{
		private long m_UserID;
		private string m_NickName;
		private string m_GuildName;
		private int m_ReputationValue;
		private long m_ReputationNameFmID;
		private string m_MemberNickName;
		private DateTime m_BlockTime;

		public BlockUserData(Dictionary<string, object> dataDict)
		{
			m_UserID = JsonUtil.GetLongValue(dataDict, "UserID");
			m_NickName = JsonUtil.GetStringValue(dataDict, "NickName");
			m_GuildName = JsonUtil.GetStringValue(dataDict, "GuildName");
			m_ReputationValue = JsonUtil.GetIntValue(dataDict, "ReputationValue");
			m_ReputationNameFmID = JsonUtil.GetLongValue(dataDict, "ReputationNameFmID");
			m_MemberNickName = JsonUtil.GetStringValue(dataDict, "MemberNickName");
			m_BlockTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "BlockTime"));
		}

		///<summary>유저 ID</summary>
		public long	UserID
		{
			get
			{
				return m_UserID;
			}
		}

		///<summary>유저 닉명</summary>
		public string NickName
		{
			get
			{
				return m_NickName;
			}
		}

		///<summary>길드 명</summary>
		public string GuildName
		{
			get
			{
				return m_GuildName;
			}
		}

		///<summary>명예값</summary>
		public int ReputationValue
		{
			get
			{
				return m_ReputationValue;
			}
		}

		///<summary>칭호 명칭 FormatContents ID</summary>
		public long ReputationNameFmID
		{
			get
			{
				return m_ReputationNameFmID;
			}
		}

		///<summary>칭호 명칭</summary>
		public string ReputationName
		{
			get
			{
				// Resolved through the localisation formatter on each read.
				return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_ReputationNameFmID);
			}
		}

		///<summary>길드차단 사유자</summary>
		public string MemberNickName
		{
			get
			{
				return m_MemberNickName;
			}
		}

		///<summary>차단 완료 시간</summary>
		public DateTime	BlockTime
		{
			get
			{
				return m_BlockTime;
			}
		}

		public string BlockTimeText
		{
			get
			{
				// The display text is formatted on each read by TimeMgr's short date format.
				return GL.Inst.TimeMgr.DateShortString(m_BlockTime);
			}
		}
	}
}
