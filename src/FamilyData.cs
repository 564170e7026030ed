/*
 * Holds the client's copy of family data parsed from server JSON: member rows with a last-login
 * light, member counts per light type, a resource rate and pending join requests.
 * ExtractFamilyMgrList and ExtractFamilyMgrReqList each clear their own tables and rebuild them
 * from a response dictionary, so every call replaces the previous snapshot. The private Add
 * helpers keep the first entry for a key and log duplicates. Getters return copied lists, and the
 * nested member and request classes define their own sort orders through IComparable.
 */
using System;
using System.Collections.Generic;

using static GLEnum;

public class FamilyData
{
	/// <summary>
	/// Written only by ExtractFamilyMgrList and 0 before its first call.
	/// </summary>
	private float m_IncResRate;
	/// <summary>
	/// Member count per light type as reported by the server, not computed from
	/// m_FamilyMgrDataDict.
	/// </summary>
	private Dictionary<SignalLightType, int> m_FamilyLastLoginType;

	// 현재 소속된 비과에 존재하는 패밀리원 리스트(접속시간 관련)
	private Dictionary<long, FamilyMgrData> m_FamilyMgrDataDict;

	// 패밀리 가입신청 유저 리스트
	private Dictionary<long, FamilyMgrReqData> m_FamilyMgrReqDataDict;

	public FamilyData()
	{
		m_FamilyLastLoginType = new Dictionary<SignalLightType, int>();
		m_FamilyMgrDataDict = new Dictionary<long, FamilyMgrData>();
		m_FamilyMgrReqDataDict = new Dictionary<long, FamilyMgrReqData>();
	}

	//------------------------------------------------------------------------
	public float IncResRate { get { return m_IncResRate; }}

	//------------------------------------------------------------------------
	private void ClearFamilyMgrData()
	{
		// The light counts and member table come from the same response, so they are cleared
		// together. m_IncResRate is not reset here but is overwritten by the extract that follows.
		m_FamilyLastLoginType.Clear();
		m_FamilyMgrDataDict.Clear();
	}

	//------------------------------------------------------------------------
	private void ClearFamilyMgrReqData()
	{
		m_FamilyMgrReqDataDict.Clear();
	}

	//------------------------------------------------------------------------
	private void AddSignalLightData(SignalLightType type, int count)
	{
		// First entry wins. A repeated light type in one response is logged and ignored.
		if (m_FamilyLastLoginType.ContainsKey(type) == true)
			GL.Inst.DebugLogWarning("FamilyData::AddSignalLightData(" + type + ") key has already existed!");
		else
			m_FamilyLastLoginType.Add(type, count);
	}

	//------------------------------------------------------------------------
	public int GetSignalLightData(SignalLightType type)
	{
		int count = 0;
		// Returns 0 for a light type the server did not report, because TryGetValue leaves count
		// at its default.
		m_FamilyLastLoginType.TryGetValue(type, out count);
		
		return count;
	}

	//------------------------------------------------------------------------
	private void AddFamilyMgrData(FamilyMgrData data)
	{
		// Keyed by UserID, so a member listed twice keeps its first row.
		if (m_FamilyMgrDataDict.ContainsKey(data.UserID) == true)
			GL.Inst.DebugLogWarning("FamilyData::AddFamilyMgrData(" + data.UserID + ") key has already existed!");
		else
			m_FamilyMgrDataDict.Add(data.UserID, data);
	}

	//------------------------------------------------------------------------
	private void AddFamilyMgrReqData(FamilyMgrReqData data)
	{
		if (m_FamilyMgrReqDataDict.ContainsKey(data.UserID) == true)
			GL.Inst.DebugLogWarning("FamilyData::AddFamilyMgrReqData(" + data.UserID + ") key has already existed!");
		else
			m_FamilyMgrReqDataDict.Add(data.UserID, data);
	}

	//------------------------------------------------------------------------
	public List<FamilyMgrData> GetFamilyMgrDataList()
	{
		// A copy, so sorting it with the CompareTo below leaves the table untouched.
		return new List<FamilyMgrData>(m_FamilyMgrDataDict.Values);
	}

	//------------------------------------------------------------------------
	public List<FamilyMgrReqData> GetFamilyMgrReqDataList()
	{
		return new List<FamilyMgrReqData>(m_FamilyMgrReqDataDict.Values);
	}

	//------------------------------------------------------------------------
	//! @brief FamilyMgrReqData 1명을 리스트에서 삭제(가입성공, 거절, 이미가입)
	public void RemoveFamilyMgrReqData(long familyID)
	{
		// The key is the requester's UserID, because AddFamilyMgrReqData stores entries under it.
		// An unknown ID is ignored.
		if(m_FamilyMgrReqDataDict.ContainsKey(familyID))
			m_FamilyMgrReqDataDict.Remove(familyID);
	}

	//------------------------------------------------------------------------
	public void ExtractFamilyMgrList(Dictionary<string, object> dataDict)
	{
		// Clearing first makes this a full replace, so a member absent from the new response
		// disappears.
		ClearFamilyMgrData();

		m_IncResRate = JsonUtil.GetFloatValue(dataDict, "IncResRate");

		List<object> list = JsonUtil.GetListValue(dataDict, "SignalLightCountList");

		foreach(var dataInfo in list)
		{
			// Every list entry must be a Dictionary<string, object>, or the cast throws
			// InvalidCastException.
			Dictionary<string, object> infoDict = (Dictionary<string, object>)dataInfo;

			SignalLightType type = (SignalLightType)JsonUtil.GetIntValue(infoDict, "SignalLightType");
			int count = JsonUtil.GetIntValue(infoDict, "FamilyCount");

			AddSignalLightData(type, count);
		}
		
		FamilyMgrData mgrData = null;
		List<object> familyList = JsonUtil.GetListValue(dataDict, "FamilyMgrList");
		
		foreach(var dataInfo in familyList)
		{
			Dictionary<string, object> infoDict = (Dictionary<string, object>)dataInfo;
			
			// A fresh object per row, so no two entries share state.
			mgrData = new FamilyMgrData();
			
			mgrData.UserID = JsonUtil.GetLongValue(infoDict, "UserID");
			mgrData.UserNickName = JsonUtil.GetStringValue(infoDict, "UserNickName");
			mgrData.VIPPoint = JsonUtil.GetIntValue(infoDict, "VIPPoint");
			mgrData.Contribution = JsonUtil.GetIntValue(infoDict, "Contribution");
			mgrData.RankingID = JsonUtil.GetLongValue(infoDict, "RankingID");
			// Setting LastLoginTime also picks the member's light from the manage data, so
			// ServerTime and the light table must be loaded before this runs.
			mgrData.LastLoginTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(infoDict, "LastLoginTime"));
			// IsReqFamily becomes true when ReqFamilyFlag is 0 and false for any other value.
			mgrData.IsReqFamily = JsonUtil.GetIntValue(infoDict, "ReqFamilyFlag") == 0 ? true : false;			
			
			AddFamilyMgrData(mgrData);
		}
	}
	
	//------------------------------------------------------------------------
	//! @brief 패밀리원 가입신청 리스트
	public void ExtractFamilyMgrReqList(Dictionary<string, object> dataDict)
	{
		// Clears only the request table. The member list and light counts stay as they were.
		ClearFamilyMgrReqData();		

		// 패밀리 가입신청 수
		DM.Inst.UserInfoData.CurrFamilyReqCount = JsonUtil.GetIntValue(dataDict, "MyFamilyRequestCount");

		FamilyMgrReqData mgrReqData = null;
		List<object> familyList = JsonUtil.GetListValue(dataDict, "FamilyMgrReqList");
		
		foreach(var dataInfo in familyList)
		{
			Dictionary<string, object> infoDict = (Dictionary<string, object>)dataInfo;
			
			mgrReqData = new FamilyMgrReqData();
			
			mgrReqData.UserID = JsonUtil.GetLongValue(infoDict, "UserID");
			mgrReqData.UserNickName = JsonUtil.GetStringValue(infoDict, "UserNickName");
			mgrReqData.VIPPoint = JsonUtil.GetIntValue(infoDict, "VIPPoint");
			mgrReqData.ReputationValue = JsonUtil.GetIntValue(infoDict, "ReputationValue");
			mgrReqData.ReputationNameFmID = JsonUtil.GetLongValue(infoDict, "ReputationNameFmID");			
			mgrReqData.IsReqFamily = JsonUtil.GetIntValue(infoDict, "ReqFamilyFlag") == 0 ? true : false;						
			// Stored for sorting: FamilyMgrReqData.CompareTo uses it as the tie-breaker after
			// VIPPoint.
			mgrReqData.CreatedTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(infoDict, "CreatedTime"));
			
			AddFamilyMgrReqData(mgrReqData);
		}
	}

	#region FamilyData.Class
	//------------------------------------------------------------------------
	public class FamilyCommon
	{
		private long m_UserID;
		private string m_UserNickName;
		private int m_VIPPoint;

		//------------------------------------------------------------------------
		//! @brief 
		public FamilyCommon()
		{
		}

		//------------------------------------------------------------------------
		public long UserID { get { return m_UserID; } set { m_UserID = value; }}
		public string UserNickName { get { return m_UserNickName; } set { m_UserNickName = value; }}
		public int VIPPoint { get { return m_VIPPoint; } set { m_VIPPoint = value; }}
	}

	//------------------------------------------------------------------------
	//! @brief 패밀리원 데이터 클래스
	public class FamilyMgrData : FamilyCommon, IComparable<FamilyMgrData>
	{
		/// <summary>
		/// Sorts descending in CompareTo. Ties fall to VIPPoint (higher first), then the later
		/// LastLoginTime first, then the larger UserID first.
		/// </summary>
		private int m_Contribution;
		private long m_RankingID;
		/// <summary>
		/// CompareTo orders by this enum's value, ascending, right after the dummy check.
		/// </summary>
		private SignalLightType m_SignalLightType;
		private DateTime m_LastLoginTime;
		/// <summary>
		/// CompareTo ranks false before true, so dummy rows fall to the end of a sorted list.
		/// </summary>
		private bool m_IsDummy;
		private bool m_IsReqFamily;		// 패밀리 가입신청 여부

		//------------------------------------------------------------------------
		//! @brief 
		public FamilyMgrData()
		{
			m_Contribution = 0;
			m_SignalLightType = SignalLightType.None;
			// The field is assigned directly, bypassing the LastLoginTime setter, so the light
			// stays None until that setter runs.
			m_LastLoginTime = DateTime.MinValue;
			m_IsDummy = false;
			m_IsReqFamily = false;
		}
		
		//------------------------------------------------------------------------
		//! @brief 
		public FamilyMgrData(long dummyNo)
		{
			// The UserID is the negated dummyNo, so dummy number 3 gets ID -3. The light is fixed
			// at Green, and LastLoginTime is written straight to the field as MaxValue, skipping
			// the setter's light lookup.
			UserID = -dummyNo;
			UserNickName = GL.Inst.LocalStringMgr.GetButtonString(ButtonStringType.FamilyAlphaGo);
			VIPPoint = 0;
			Contribution = 0;
			m_RankingID = 0;
			m_SignalLightType = SignalLightType.Green;
			m_LastLoginTime = DateTime.MaxValue;
			m_IsDummy = true;
			m_IsReqFamily = false;
		}
		
		//------------------------------------------------------------------------
		//! @brief 
		public int Contribution 
		{
			set { m_Contribution = value; }
			get { return m_Contribution; }
		}
		
		//------------------------------------------------------------------------
		//! @brief 
		public long RankingID 
		{
			set { m_RankingID = value; }
			get { return m_RankingID; }
		}
		
		//------------------------------------------------------------------------
		//! @brief 
		public SignalLightType SignalLightType 
		{
			get { return m_SignalLightType; }
		}
		
		//------------------------------------------------------------------------
		//! @brief 
		public DateTime LastLoginTime 
		{
			set
			{
				m_LastLoginTime = value;
				
				// Elapsed seconds since the last login by server time. Example: a login 90 seconds
				// ago gives 90, and the band with min <= 90 < max supplies the light.
				long diffTime = (long)(GL.Inst.TimeMgr.ServerTime - m_LastLoginTime).TotalSeconds;
				
				List<ManageInfoData.SignalLightData> manageList = DM.Inst.ManageData.GetLightList();
				// Bands are checked in list order and the first match wins. If no band matches,
				// the previous light is kept, which is None for a new object.
				foreach(ManageInfoData.SignalLightData data in manageList)
				{
					long min = data.LoginMinDurationTime;
					long max = data.LoginMaxDurationTime;
					
					if(diffTime >= min && diffTime < max)
					{
						m_SignalLightType = data.SignalLightType;
						break;
					}
				}
			}
			get { return m_LastLoginTime; }
		}
		
		//------------------------------------------------------------------------
		//! @brief 
		public bool IsDummy 
		{
			get { return m_IsDummy; }
		}
		
		//------------------------------------------------------------------------
		//! @brief 
		public bool IsReqFamily 
		{
			set { m_IsReqFamily = value; }
			get { return m_IsReqFamily; }
		}

		//------------------------------------------------------------------------
		//! @brief 
		public int CompareTo(FamilyMgrData other)
		{
			// 1.DummyFlag
			if(m_IsDummy != other.m_IsDummy)
				return m_IsDummy.CompareTo(other.m_IsDummy);
			
			// 2.SignalLightType
			if(m_SignalLightType != other.SignalLightType)
				return m_SignalLightType.CompareTo(other.SignalLightType);
			
			// 3.Contribution
			if(m_Contribution != other.Contribution)
				return other.Contribution.CompareTo(m_Contribution);
			
			// 4.VIPPoint
			if(VIPPoint != other.VIPPoint)
				return other.VIPPoint.CompareTo(VIPPoint);
			
			// 5.LastLoginTime
			if(m_LastLoginTime != other.LastLoginTime)
				return other.LastLoginTime.CompareTo(m_LastLoginTime);
			
			// 6.UserID
			return other.UserID.CompareTo(UserID);
		}
	}

	//------------------------------------------------------------------------
	//! @brief 패밀리 가입신청 데이터 클래스
	public class FamilyMgrReqData : FamilyCommon, IComparable<FamilyMgrReqData>
	{
		private int m_ReputationValue;
		private long m_ReputationNameFmID;
		private bool m_IsReqFamily;						// 패밀리 가입신청 여부
		/// <summary>
		/// CompareTo ranks a higher VIPPoint first and, on ties, the earlier CreatedTime first.
		/// </summary>
		private DateTime m_CreatedTime;

		//------------------------------------------------------------------------
		//! @brief 
		public FamilyMgrReqData()
		{
		}

		//------------------------------------------------------------------------
		public int ReputationValue { get { return m_ReputationValue; } set { m_ReputationValue = value; }}
		public long ReputationNameFmID { get { return m_ReputationNameFmID; } set { m_ReputationNameFmID = value; }}
		/// <summary>
		/// Looked up through the format table on every read. ReputationNameFmID keeps the raw key.
		/// </summary>
		public string ReputationName { get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_ReputationNameFmID); }}
		public bool IsReqFamily { get { return m_IsReqFamily; } set { m_IsReqFamily = value; }}
		public DateTime CreatedTime { get { return m_CreatedTime; } set { m_CreatedTime = value; }}
		
		//------------------------------------------------------------------------
		//! @brief 
		public int CompareTo(FamilyMgrReqData other)
		{
			// 1.VipPoint
			if(VIPPoint != other.VIPPoint)
				return other.VIPPoint.CompareTo(VIPPoint);

			// 2.요청시간
			return m_CreatedTime.CompareTo(other.CreatedTime);
		}
	}
	#endregion
	//------------------------------------------------------------------------
}
