/*
 * Builds lookup tables of events, weekly groups, weekly events and cumulative login rewards from
 * one EventCodeData snapshot, then answers queries over them. The constructor wraps each raw
 * record in a nested class and files it through a private Add helper, keyed by its ID or, for
 * login rewards, by total login count. A repeated key only logs a warning, and the first record
 * stays. The query methods filter these tables against shared global state: the client market, the
 * time manager, the user's current territory and the configured reward-list length. The class
 * itself adds or removes no records after construction.
 */
using System;
using System.Collections.Generic;

using static GLEnum;
using JStruct;

public class EventData
{
	//------------------------------------------------------------------------
	#region EventData
	private Dictionary<int, Event> m_EventDataDict;
	private Dictionary<int, Weekly> m_WeeklyDataDict;
	private Dictionary<int, WeeklyEvent> m_WeeklyEventDataDict;
	/// <summary>
	/// Keyed by TotalLoginCount rather than a separate ID, so GetLoginTotalRewardDataList can probe
	/// consecutive login counts directly as keys.
	/// </summary>
	private Dictionary<int, LoginTotalRewardData> m_LoginTotalRewardDataDict;

	//------------------------------------------------------------------------
	//! @brief 
	public EventData(EventCodeData eventCodeData)
	{
		m_EventDataDict = new Dictionary<int, Event>();
		m_WeeklyDataDict = new Dictionary<int, Weekly>();
		m_WeeklyEventDataDict = new Dictionary<int, WeeklyEvent>();
		m_LoginTotalRewardDataDict = new Dictionary<int, LoginTotalRewardData>();

		// Lists are read in order, and the Add helpers keep the first record for a key, so a later
		// duplicate in the same list is dropped with a warning.
		foreach(var eventData in eventCodeData.EventDataList)
			AddEvent(new Event(eventData));
		
		foreach(var weeklyData in eventCodeData.WeeklyDataList)
			AddWeekly(new Weekly(weeklyData));
		
		foreach(var weeklyEventData in eventCodeData.WeeklyEventDataList)
			AddWeeklyEvent(new WeeklyEvent(weeklyEventData));
		
		foreach(var loginRewardData in eventCodeData.LoginTotalRewardDataList)
			AddLoginTotalReward(new LoginTotalRewardData(loginRewardData));
	}

	//------------------------------------------------------------------------
	//! @brief 이벤트 리스트
	public List<Event> EventDataList
	{
		// Returns a fresh copy of the values, so callers can sort or edit it without touching the
		// table. Order follows dictionary enumeration.
		get { return new List<Event>(m_EventDataDict.Values); }
	}

	//------------------------------------------------------------------------
	//! @brief 진행 중인 이벤트 리스트
	public List<Event> GetEventDataList()
	{
		// Filters every event on each call, so the result reflects the clock and territory at the
		// moment of the call.
		List<Event> ProgressList = new List<Event>();
		
		TerritoryData currTerritory = null;
		bool isHideEvent = false;

		foreach(Event eventData in m_EventDataDict.Values)
		{
			// An event tied to a market (not None) is listed only when it matches the client's
			// market. MarketType.None passes on every market.
			if (eventData.MarketType != MarketType.None &&
				eventData.MarketType != GL.Inst.ClientMarket)
				continue;

			// Two spans come from the time manager: one measured from StartTime and one from the
			// point GetEventCompleteTime derives from it. The event is listed when either is still
			// positive, or unconditionally when DurationTime is 0.
			TimeSpan remainTime = GL.Inst.TimeMgr.GetEventRemainTime(eventData.StartTime, eventData.DurationTime);
			TimeSpan completeTime = GL.Inst.TimeMgr.GetEventRemainTime(GL.Inst.TimeMgr.GetEventCompleteTime(eventData.StartTime, eventData.DurationTime), eventData.DurationTime);
			
			// The territory is reread and isHideEvent reset on every pass, so one event's hide
			// state never leaks into the next.
			currTerritory = DM.Inst.UserInfoData.CurrTerritoryData;
			isHideEvent = false;
			// With no current territory or a HideShopItemType of None, the event is never hidden.
			// Otherwise it is hidden when that shop item is in use or marked hidden in the
			// territory. Hiding is applied only to events that pass the time check.
			if(currTerritory != null &&
				eventData.HideShopItemType != ShopItemType.None)
				isHideEvent = currTerritory.IsItemUsing(eventData.HideShopItemType) || currTerritory.IsHideItem(eventData.HideShopItemType);
			
			// 진행중인 이벤트 리스트
			if(eventData.DurationTime == 0 || remainTime.TotalSeconds > 0 || completeTime.TotalSeconds > 0)
			{
				// 영토에 아이템이 장착되어 있으면, 이벤트 리스트에서 숨김
				if (isHideEvent == true)
					continue;
				
				ProgressList.Add(eventData);
			}
		}
		
		return ProgressList;
	}

	//------------------------------------------------------------------------
	//! @brief 이벤트리스트
	public List<Weekly> GetWeeklyDataList()
	{
		// Copy of all weekly groups, active or not. Editing it does not change the table.
		return new List<Weekly>(m_WeeklyDataDict.Values);
	}

	//------------------------------------------------------------------------
	//! @brief 이벤트아이디로 주간이벤트 데이터 얻어 오기(리더보드는 매주 갱신되므로 이벤트아이디로 가져와야 함)
	public WeeklyEvent GetWeeklyEventData(int eventID)
	{
		WeeklyEvent returnWeeklyEvent = null;
		// TryGetValue leaves the out value null on a miss, so an unknown ID returns null rather
		// than throwing.
		m_WeeklyEventDataDict.TryGetValue(eventID, out returnWeeklyEvent);
		
		return returnWeeklyEvent;
	}
	
	
	//------------------------------------------------------------------------
	//! @brief 주간 진행 이벤트 아이디 리스트
	public List<int> GetActiveWeeklyEventIDList()
	{
		// Collects the WeeklyID of every group whose ProgressFlag is 1, in dictionary enumeration
		// order.
		List<int> PassList = new List<int>();

		foreach(Weekly weeklyData in m_WeeklyDataDict.Values)
		{
			if(weeklyData.IsProgress)
				PassList.Add(weeklyData.WeeklyID);
		}

		return PassList;
	}

	//------------------------------------------------------------------------
	//! @brief 주간 진행 이벤트 아이콘 리스트
	public List<string> GetActiveWeeklyEventIconName()
	{
		List<string> iconlist = new List<string>();
		bool targetFlag = false;
		int targetID = 0;

		foreach(Weekly weeklyData in m_WeeklyDataDict.Values)
		{
			if(weeklyData.IsProgress)
			{
				// targetFlag is overwritten on each active entry, so only the last active entry
				// decides it. It is true when that entry's ID equals or is one above the previous
				// active ID. targetID starts at 0, so a first active ID of 0 or 1 also counts.
				// Example: active IDs 3 then 4 keep the icon order, while 3 then 7 reverse it.
				if(targetID == weeklyData.WeeklyID || targetID +1 == weeklyData.WeeklyID)
					targetFlag = true;
				else
					targetFlag = false;

				iconlist.Add(weeklyData.IconSpriteName);

				// Only active entries update targetID, so inactive groups between two active ones
				// do not break the comparison.
				targetID = weeklyData.WeeklyID;
			}
		}

		// 순방향
		if(!targetFlag)
			iconlist.Reverse();

		return iconlist;
	}

	//------------------------------------------------------------------------
	//! @brief 주간 진행되는 이벤트정보
	public EventSeasonType GetActiveWeeklyEventSeasonType()
	{
		// Returns the season of the first active group met in enumeration order. Other active
		// groups are ignored.
		foreach(Weekly weeklyData in m_WeeklyDataDict.Values)
		{
			if(weeklyData.IsProgress)
				return weeklyData.SeasonType;
		}

		// 걍 디폴트로 있어서 넣음, 사용되지는 않음
		return EventSeasonType.Spring;
	}

	//------------------------------------------------------------------------
	//! @brief 출석 리와드 리스트
	public List<LoginTotalRewardData> GetLoginTotalRewardDataList(int startIndex)
	{
		List<LoginTotalRewardData> LoginRewardList = new List<LoginTotalRewardData>();

		LoginTotalRewardData loginData = null;
		// Probes keys startIndex through startIndex + TotalLoginRewardListCount - 1 and adds only
		// those present, so gaps shorten the list instead of adding nulls. Example: startIndex 8
		// with a count of 7 probes keys 8 to 14.
		for(int i = startIndex, max = DM.Inst.ManageData.TotalLoginRewardListCount + startIndex; i < max; i++)
		{
			if(m_LoginTotalRewardDataDict.TryGetValue(i, out loginData))
				LoginRewardList.Add(loginData);
		}

		return LoginRewardList;
	}

	//------------------------------------------------------------------------
	//! @brief 출석보상 정보
	public LoginTotalRewardData GetLoginTotalRewardData(int rewardIndex)
	{
		LoginTotalRewardData loginData = null;
		// Returns null when no reward exists for that login count.
		m_LoginTotalRewardDataDict.TryGetValue(rewardIndex, out loginData);
		
		return loginData;
	}

	//------------------------------------------------------------------------
	private void AddEvent(Event data)
	{
		// First record wins. A duplicate EventID is logged and discarded, not overwritten.
		if (m_EventDataDict.ContainsKey(data.EventID) == true)
			GL.Inst.DebugLogWarning("EventData::AddEvent(" + data.EventID + ") key has already existed!");
		else
			m_EventDataDict.Add(data.EventID, data);
	}

	//------------------------------------------------------------------------
	private void AddWeekly(Weekly data)
	{
		if (m_WeeklyDataDict.ContainsKey(data.WeeklyID) == true)
			GL.Inst.DebugLogWarning("EventData::AddWeekly(" + data.WeeklyID + ") key has already existed!");
		else
			m_WeeklyDataDict.Add(data.WeeklyID, data);
	}

	//------------------------------------------------------------------------
	private void AddWeeklyEvent(WeeklyEvent data)
	{
		// Same first-wins rule, keyed by WeeklyEventID, which is the key GetWeeklyEventData looks
		// up.
		if(m_WeeklyEventDataDict.ContainsKey(data.WeeklyEventID) ==true)
			GL.Inst.DebugLogWarning("EventData::AddWeeklyEvent(" + data.WeeklyEventID + ") key has already existed!");
		else
			m_WeeklyEventDataDict.Add(data.WeeklyEventID, data);

	}

	//------------------------------------------------------------------------
	private void AddLoginTotalReward(LoginTotalRewardData data)
	{
		// Two rewards cannot share a login count. The later one is logged and dropped.
		if (m_LoginTotalRewardDataDict.ContainsKey(data.TotalLoginCount) == true)
			GL.Inst.DebugLogWarning("EventData::AddLoginTotalReward(" + data.TotalLoginCount + ") key has already existed!");
		else
			m_LoginTotalRewardDataDict.Add(data.TotalLoginCount, data);
	}

	#endregion
	//------------------------------------------------------------------------


	#region Event
	//------------------------------------------------------------------------
	public class Event : IEvent
	{
		private int m_EventID;
		private int m_EventType;
		/// <summary>
		/// Market, event type and hide item are kept as raw ints and cast to their enums only in
		/// the getters.
		/// </summary>
		private int m_MarketType;
		private int m_HideShopItemType;

		// 로컬형식
		private long 	m_TitleFmID;
		private long 	m_DescriptionFmID;

		private string  m_ProfileSpriteName;
		private string  m_IconSpriteName;
		private string  m_URLScheme;

		private DateTime m_StartTime;
		/// <summary>
		/// A value of 0 makes GetEventDataList keep the event listed regardless of the time spans.
		/// </summary>
		private long 	 m_DurationTime;

		//------------------------------------------------------------------------
		//! @brief 
		public Event(EventCodeData.EventData eventData)
		{
			m_EventID 			= eventData.EventID;
			m_EventType 		= eventData.EventType;
			m_MarketType		= eventData.MarketType;
			m_HideShopItemType	= eventData.HideShopItemType;

			m_TitleFmID 		= eventData.TitleFmID;
			m_DescriptionFmID 	= eventData.DescriptionFmID;

			m_ProfileSpriteName = eventData.ProfileSpriteName;
			m_IconSpriteName 	= eventData.IconSpriteName;
			m_URLScheme 		= eventData.URLScheme;

			// The start time is parsed once here through the time manager. The raw string is not
			// kept.
			m_StartTime 		= GL.Inst.TimeMgr.ParseExact(eventData.StartTime);
			m_DurationTime 		= eventData.DurationTime;
		}

		public int EventID { get { return m_EventID; } }
		public EventType EventType { get { return (EventType)m_EventType; } }
		public MarketType MarketType { get { return (MarketType)m_MarketType; } }
		public ShopItemType HideShopItemType { get { return (ShopItemType)m_HideShopItemType; } }
		/// <summary>
		/// Title and Description are looked up through the format table on each read, not cached.
		/// The FmID getters expose the raw keys.
		/// </summary>
		public string Title { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_TitleFmID); } }
		public long TitleFmID { get { return m_TitleFmID; } }
		public string Description { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_DescriptionFmID); } }
		public long DescriptionFmID { get { return m_DescriptionFmID; } }
		public string URLScheme { get { return m_URLScheme; } }
		public DateTime StartTime { get { return m_StartTime; } }
		public long DurationTime { get { return m_DurationTime; } }
		public string ProfileSpriteName { get { return m_ProfileSpriteName; } }
		public string IconSpriteName { get { return m_IconSpriteName; } }
	}
	#endregion
	//------------------------------------------------------------------------


	#region Weekly
	//------------------------------------------------------------------------
	public class Weekly : IEvent
	{
		private int m_WeeklyID;
		private EventSeasonType m_SeasonType;

		// 로컬형식
		private long m_TitleFmID;

		private string  m_ProfileSpriteName;
		private string  m_IconSpriteName;

		/// <summary>
		/// A value of 1 marks the group as in progress through IsProgress. Any other value means
		/// not in progress.
		/// </summary>
		private int 	m_ProgressFlag;

		private List<int> m_WeeklyEventIDList;

		//------------------------------------------------------------------------
		//! @brief 
		public Weekly(EventCodeData.WeeklyData weeklyData)
		{
			m_WeeklyEventIDList = new List<int>();

			m_WeeklyID = weeklyData.WeeklyID;
			m_SeasonType = weeklyData.SeasonType;

			m_TitleFmID 		= weeklyData.TitleFmID;

			m_ProfileSpriteName = weeklyData.ProfileSpriteName;
			m_IconSpriteName 	= weeklyData.IconSpriteName;

			m_ProgressFlag = weeklyData.ProgressFlag;

			// IDs are copied into a new list, so later changes to the source list do not reach
			// this object.
			foreach(int eventID in weeklyData.WeeklyEventIDList)
				m_WeeklyEventIDList.Add(eventID);
		}

		public int WeeklyID { get { return m_WeeklyID; } }
		public EventSeasonType SeasonType { get { return m_SeasonType; } }
		public string Title { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_TitleFmID); } }
		public long TitleFmID { get { return m_TitleFmID; } }
		public string ProfileSpriteName { get { return m_ProfileSpriteName; } }
		public string IconSpriteName { get { return m_IconSpriteName; } }
		public int ProgressFlag { get { return m_ProgressFlag; } }
		public bool IsProgress { get { return m_ProgressFlag == 1 ? true : false; } }
		/// <summary>
		/// Hands out the internal list itself, so a caller that edits it changes this object.
		/// </summary>
		public List<int> WeeklyEventIDList { get { return m_WeeklyEventIDList; } }	
	}
	#endregion
	//------------------------------------------------------------------------

	#region WeeklyEvent
	//------------------------------------------------------------------------
	public class WeeklyEvent : IEvent
	{
		private int m_WeeklyEventID;
		
		// 로컬형식
		private long m_TitleFmID;
		private long m_DescriptionFmID;
		
		private string  m_ProfileSpriteName;
		
		
		//------------------------------------------------------------------------
		//! @brief 
		public WeeklyEvent(EventCodeData.WeeklyEventData weeklyEventData)
		{
			// This ID is the key EventData stores the record under and GetWeeklyEventData looks it
			// up by.
			m_WeeklyEventID = weeklyEventData.WeeklyEventID;
			
			m_TitleFmID 	= weeklyEventData.TitleFmID;
			m_DescriptionFmID 	= weeklyEventData.DescriptionFmID;
			
			m_ProfileSpriteName = weeklyEventData.ProfileSpriteName;
		}
		
		public int WeeklyEventID { get { return m_WeeklyEventID; } }
		public string Title { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_TitleFmID); } }
		public long TitleFmID { get { return m_TitleFmID; } }
		public string Description { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_DescriptionFmID); } }
		public long DescriptionFmID { get { return m_DescriptionFmID; } }
		public string ProfileSpriteName { get { return m_ProfileSpriteName; } }
	}
	#endregion
	//------------------------------------------------------------------------

	#region LoginTotaleRewardData
	//------------------------------------------------------------------------
	public class LoginTotalRewardData
	{
		/// <summary>
		/// Fields are public and writable, while the getters below only read them back.
		/// </summary>
		public int	m_TotalLoginCount;
		public int	m_RewardType;
		public long m_RewardCount;
		public int	m_RewardTarget;
		public int	m_ReplaceTarget;

		//------------------------------------------------------------------------
		//! @brief 
		public LoginTotalRewardData(EventCodeData.LoginTotalRewardData loginRewardData)
		{
			m_TotalLoginCount 	= loginRewardData.TotalLoginCount;
			m_RewardType  		= loginRewardData.RewardType;
			m_RewardCount 		= loginRewardData.RewardCount;
			m_RewardTarget 		= loginRewardData.RewardTarget;
			m_ReplaceTarget 	= loginRewardData.ReplaceTarget;
		}

		/// <summary>
		/// This value is also the record's key in EventData's reward table.
		/// </summary>
		public int TotalLoginCount { get { return m_TotalLoginCount; } }
		public int RewardType { get { return m_RewardType; } }
		public long RewardCount { get { return m_RewardCount; } }
		public int RewardTarget { get { return m_RewardTarget; } } 				// 특정대상보상(우선보상 존재)
		public int ReplaceTarget { get { return m_ReplaceTarget; } } 			// 대체 보상
	}
	#endregion
	//------------------------------------------------------------------------

	#region LoginEventData
	public interface IEvent
	{
		/// <summary>
		/// Implemented by Event, Weekly and WeeklyEvent, so a title and profile sprite can be shown
		/// without knowing which kind the record is.
		/// </summary>
		string Title { get; }
		string ProfileSpriteName { get; }
	}
	#endregion
}
