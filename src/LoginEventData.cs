/*
 * Parses one login-reward response dictionary into a result code, reward indices, a reward time,
 * login counts and a list of daily reward rows. Everything is read once in the constructor and
 * exposed through getters, though DailyRewardList hands out the internal list.
 */
using System;
using System.Collections.Generic;

using static GLEnum;
using JStruct;

public class LoginEventData
{
	#region LoginEvent
	private int m_InfoResCode;
	private int m_StartIndex;
	private int m_CurrentIndex;
	private int m_NextIndex;
	private DateTime m_LoginRewardTime;
	private int m_TotalLoginCount;
	private int m_DailyLoginCount;

	private List<RewardData> m_DailyRewardList;

	//------------------------------------------------------------------------
	//! @brief 
	public LoginEventData(Dictionary<string, object> dataDict)
	{
		m_DailyRewardList = new List<RewardData>();

		m_InfoResCode = JsonUtil.GetIntValue(dataDict, "InfoResCode");
		m_StartIndex = JsonUtil.GetIntValue(dataDict, "StartIndex");
		m_CurrentIndex = JsonUtil.GetIntValue(dataDict, "CurrentIndex");
		m_NextIndex = JsonUtil.GetIntValue(dataDict, "NextIndex");
		// The time string is parsed once here through the time manager. Only the DateTime is kept.
		m_LoginRewardTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "LoginRewardTime"));
		m_TotalLoginCount = JsonUtil.GetIntValue(dataDict, "TotalLoginCount");
		m_DailyLoginCount = JsonUtil.GetIntValue(dataDict, "DailyLoginCount");

		List<object> list = JsonUtil.GetListValue(dataDict, "DailyRewardList");

		foreach(var dictData in list)
		{
			// Each entry must be a Dictionary<string, object>, or the cast throws. Rows keep the
			// server's order.
			m_DailyRewardList.Add(new RewardData((Dictionary<string, object>)dictData));			
		}
	}

	//------------------------------------------------------------------------
	// 정상일 경우 에러코드 0, NonError
	public int InfoResCode { get { return m_InfoResCode; } }

	//------------------------------------------------------------------------
	public int StartIndex { get { return m_StartIndex; } }

	//------------------------------------------------------------------------
	public int CurrentIndex { get { return m_CurrentIndex; } }

	//------------------------------------------------------------------------
	public int NextIndex { get { return m_NextIndex; } }

	//------------------------------------------------------------------------
	public DateTime LoginRewardTime { get { return m_LoginRewardTime; } }

	//------------------------------------------------------------------------
	public int TotalLoginCount { get { return m_TotalLoginCount; } }

	//------------------------------------------------------------------------
	public int DailyLoginCount { get { return m_DailyLoginCount; } }

	//------------------------------------------------------------------------
	public List<RewardData> DailyRewardList { get { return m_DailyRewardList; } }
	
	//------------------------------------------------------------------------
	public int DailyRewardTotalCount
	{
		get
		{
			// Returns the DailyLoginCount of the first row only, because the loop returns on its
			// first pass. An empty list gives 1. Example: rows with counts 7, 7 and 7 return 7.
			foreach(var data in m_DailyRewardList)
			{
				return data.DailyLoginCount;
			}
			return 1;
		}
	}
	#endregion


	#region RewardData
	//------------------------------------------------------------------------
	public class RewardData
	{
		/// <summary>
		/// Carries the same reward fields as EventData.LoginTotalRewardData, but reads them from
		/// JSON and keys them by daily login count.
		/// </summary>
		private int m_DailyLoginCount;
		private int m_RewardType;
		private long m_RewardCount;
		private int m_RewardTarget;
		private int m_ReplaceTarget;
		
		//------------------------------------------------------------------------
		//! @brief 
		public RewardData(Dictionary<string, object> dataDict)
		{
			m_DailyLoginCount = JsonUtil.GetIntValue(dataDict, "DailyLoginCount");
			m_RewardType = JsonUtil.GetIntValue(dataDict, "RewardType");
			m_RewardCount = JsonUtil.GetLongValue(dataDict, "RewardCount");
			m_RewardTarget = JsonUtil.GetIntValue(dataDict, "RewardTarget");
			m_ReplaceTarget = JsonUtil.GetIntValue(dataDict, "ReplaceTarget");
		}
		
		//------------------------------------------------------------------------
		public int DailyLoginCount { get {return m_DailyLoginCount;} }
		public int RewardType { get {return m_RewardType;} }
		public long RewardCount { get {return m_RewardCount;} }
		public int RewardTarget { get {return m_RewardTarget;} } 				// 특정대상보상(우선보상 존재)
		public int ReplaceTarget { get {return m_ReplaceTarget;} } 				// 대체 보상
	}
	#endregion	
}
