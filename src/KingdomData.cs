/*
 * Holds one kingdom's identity, tax, notice and name data, plus the lands in it, each stored as a
 * LandData keyed by its land index. KingdomData.Update forwards to each land's Update, which
 * watches timed land states and asks the server to recheck a land once its timer runs out. Bulk
 * Change methods walk every stored land and copy in new user, guild, reputation or family values,
 * so related lands stay in step. The nested LandData subclasses add fields for neighbor, tax,
 * trade-promotion, family and trade-status lists, and each defines its own sort order. Lands read
 * the current user and territory through DM.Inst on every query, so those answers change as that
 * data changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

public class KingdomData
{
	private UserInfoData m_UserInfoData;

	private int m_WorldID;
	private int m_WorldAddress;

	private long m_KingdomID;
	private long m_KingdomAddress;

	private float m_KingdomTaxRate;

	private string m_KingdomNotice;

	private string m_KingdomMessage;

	private string m_NameValue; // 왕국

	private int m_HellgateBuildingLevel; // 지옥문

	/// <summary> ★ KingdomLandIndex : LandData </summary>
	private Dictionary<GLEnum.KingdomLandIndex, LandData> m_LandDataDict;

	public KingdomData ()
	{ 
		m_LandDataDict = new Dictionary<GLEnum.KingdomLandIndex, LandData> ();
	}

	/// <summary>
	/// Must be called repeatedly (for example once per frame) for land timers to be noticed; it
	/// does nothing but run UpdateLandData.
	/// </summary>
	public void Update()
	{
		UpdateLandData ();
	}

	public UserInfoData UserInfoData
	{
		set { m_UserInfoData = value; }
		get { return m_UserInfoData; }
	}
		
	public int WorldID
	{
		set { m_WorldID = value; }
		get { return m_WorldID; }
	}

	public int WorldAddress
	{
		set { m_WorldAddress = value; }
		get { return m_WorldAddress; }
	}

	public long KingdomID
	{
		set { m_KingdomID = value; }
		get { return m_KingdomID; }
	}

	public long KingdomAddress
	{
		set { m_KingdomAddress = value; }
		get { return m_KingdomAddress; }
	}

	public float KingdomTaxRate
	{
		set { m_KingdomTaxRate = value; }
		get { return m_KingdomTaxRate; }
	}

	public string KingdomNotice
	{
		set { m_KingdomNotice = value; }
		get { return m_KingdomNotice; }
	}

	public string KingdomMessage
	{
		set { m_KingdomMessage = value; }
		get { return m_KingdomMessage;}
	}

	public string NameValue
	{
		set { m_NameValue = value; }
		get { return m_NameValue; }
	}

	public string Name
	{
		// Resolved through the format-code lookup on every read; only the raw m_NameValue is
		// stored.
		get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents (m_NameValue); }
	}

	public int HellgateBuildingLevel // 지옥문
	{
		set { m_HellgateBuildingLevel = value; }
		get { return m_HellgateBuildingLevel; }
	}

	public bool HasNotice
	{
		get { return !string.IsNullOrEmpty(KingdomNotice); }
	}

	/// <summary>
	/// The first land added for an index wins: a second land with the same LandIndex is only logged
	/// and dropped. The land's Kingdom back reference is not set here, so callers must set it
	/// before using AddrString, CompareTo or the IsCurrent checks.
	/// </summary>
	public void AddLandData (LandData data)
	{
		if (m_LandDataDict.ContainsKey (data.LandIndex))
		{
			GL.Inst.DebugLogWarning ("KingdomData::AddLandData(" + data.LandIndex.ToString() + ") key has already existed!");
		}
		else
		{
			m_LandDataDict.Add (data.LandIndex, data);
		}
	}

	/// <summary>
	/// Returns null and logs a warning when no land has this index; callers must handle null.
	/// </summary>
	public LandData GetLandData (GLEnum.KingdomLandIndex index)
	{
		LandData landData = null;
		if (!m_LandDataDict.TryGetValue (index, out landData)) {
			GL.Inst.DebugLogWarning ("KingdomData::GetLandData(" + index.ToString() + "): key has not found!");
		}
		return landData;
	}

	/// <summary>
	/// Builds a new list on each call, in dictionary enumeration order, holding every land whose
	/// LandType equals landType; it is empty when none match.
	/// </summary>
	public List<LandData> GetLandDataList (GLEnum.KingdomLandType landType)
	{
		List<LandData> targetList = new List<LandData> ();
		foreach (var landData in m_LandDataDict.Values) {
			if (landData.LandType == landType) {
				targetList.Add (landData);
			}
		}
		return targetList;
	}

	public List<LandData> GetLandDataList ()
	{
		// A new list, so callers may sort or change it without touching the dictionary; the
		// LandData objects inside are shared.
		return new List<LandData> (m_LandDataDict.Values);
	}

	/// <summary>
	/// Scans the values and matches on each land's current LandIndex property instead of the
	/// dictionary key, and returns null with no warning when nothing matches.
	/// </summary>
	public LandData GetLandDataAtIndex (GLEnum.KingdomLandIndex index)
	{
		foreach (var landData in m_LandDataDict.Values) {
			if (landData.LandIndex == index) {
				return landData;
			}
		}
		return null;
	}

	public void ChangeCurrTerritoryName (string territoryName)
	{
		foreach (var landData in m_LandDataDict.Values) {
			if (landData.IsCurrentTerritory) {
				// The name is wrapped in double quotes before it is stored, e.g. Home is stored as
				// "Home" with the quotes, and later passed through the format lookup by
				// TerritoryName. The loop stops at the first current-territory land, so only one
				// land changes.
				landData.TerritoryNameValue = string.Format ("\"{0}\"", territoryName);
				break;
			}
		}
	}

	/// <summary>
	/// Updates the state, start time and duration of only the first land that IsCurrentTerritory
	/// finds, which restarts the timer that LandData.Update and RemainingSeconds read.
	/// </summary>
	public void ChangeCurrTerritoryState (GLEnum.KingdomLandState state, DateTime startTime, long durationTime)
	{
		foreach (var landData in m_LandDataDict.Values) {
			if (landData.IsCurrentTerritory) {
				landData.LandState = state;
				landData.StateStartTime = startTime;
				landData.StateDurationTime = durationTime;
				break;
			}
		}
	}

	/// <summary>
	/// Every land whose UserID equals the current user's ID gets the new nickname, not just the
	/// current territory.
	/// </summary>
	public void ChangeUserNickName (string nickName)
	{
		foreach (var landData in m_LandDataDict.Values) {
			if (landData.IsMine) {
				landData.UserNickName = nickName;
			}
		}
	}

	/// <summary>
	/// Every land whose UserGuildID matches is updated, so one guild rename reaches all of that
	/// guild's lands in this kingdom; the mark and building-type methods below follow the same
	/// rule.
	/// </summary>
	public void ChangeUserGuildName (long guildID, string guildName)
	{
		foreach (var landData in m_LandDataDict.Values) {
			if (landData.UserGuildID == guildID) {
				landData.UserGuildName = guildName;
			}
		}
	}

	public void ChangeUserGuildMark (long guildID, int guildMark)
	{
		foreach (var landData in m_LandDataDict.Values) {
			if (landData.UserGuildID == guildID) {
				landData.UserGuildMarkID = guildMark;
			}
		}
	}

	public void ChangeUserGuildStatue (long guildID, int guildBuildingType)
	{
		foreach (var landData in m_LandDataDict.Values) {
			if (landData.UserGuildID == guildID) {
				landData.UserGuildBuildingType = guildBuildingType;
			}
		}
	}	

	/// <summary>
	/// Only lands owned by the current user (IsMine) receive the new reputation value and name ID.
	/// </summary>
	public void ChangeReputationData (int repValue, long repNameFmID)
	{
		foreach (var landData in m_LandDataDict.Values) {
			if (landData.IsMine) {
				landData.ReputationValue = repValue;
				landData.ReputationNameFmID = repNameFmID;
			}
		}
	}

	/// <summary>
	/// Matches by nickname; every land held by that nickname changes. The overload below matches by
	/// UserID instead.
	/// </summary>
	public void ChangeFamilyStateData (string nickName, GLEnum.FamilyState state)
	{
		foreach (var landData in m_LandDataDict.Values) {
			if (landData.UserNickName == nickName) {
				landData.FamilyState = state;
			}
		}
	}

	public void ChangeFamilyStateData (long userID, GLEnum.FamilyState state)
	{
		foreach (var landData in m_LandDataDict.Values) {
			if (landData.UserID == userID) {
				landData.FamilyState = state;
			}
		}
	}

	/// <summary>
	/// Runs each land's Update in dictionary order; the lands do not depend on each other here.
	/// </summary>
	private void UpdateLandData()
	{
		foreach (var landData in m_LandDataDict.Values) {
			landData.Update ();
		}
	}

	/// <summary>
	/// One land of the kingdom: owner, guild, marks, names, timed state, troops and hero
	/// assignments. An instance also serves as an IEqualityComparer that compares other lands by
	/// TerritoryID, and its CompareTo follows the kingdom sort order in the config.
	/// </summary>
	public class LandData : IArmCorpsData, IEqualityComparer<LandData>, IComparable<LandData>
	{
		private GLEnum.KingdomLandIndex m_LandIndex;
		private GLEnum.KingdomLandType m_LandType;

		/// <summary>
		/// Back reference to the owning kingdom. It must be set before AddrString, CompareTo,
		/// IsSameTerritory, IsSameKingdom or the IsCurrent checks are used, since those read it
		/// without a null check.
		/// </summary>
		private KingdomData m_KingdomData;

		private long m_UserID;

		private string m_UserNickName;

		private int m_MarkID;
		private int m_MarkColorID;
		private int m_FlagID;
		private int m_FlagColorID;

		private long m_UserGuildID;
		private string m_UserGuildName;

		private int m_UserGuildMarkID;
		private int m_UserGuildBankruptcy;
		private int m_UserGuildBuildingType;

		private int m_ReputationValue;
		private long m_ReputationNameFmID;

		private long m_TerritoryID;

		private GLEnum.FamilyState m_FamilyState;

		private string m_LandNameValue; // 영지.
		private string m_TerritoryNameValue; // 영역:사당

		private long m_LordHeroHiredID; //영역 지배 영웅
		private HeroUnitData m_LordHeroData;

		private DateTime m_RestrictStartTime;

		private DateTime m_OccupyStartTime;

		private GLEnum.KingdomLandState m_LandState;

		private DateTime m_StateStartTime;

		private long m_StateDurationTime;

		private int m_AddrX;
		private int m_AddrY;

		private int m_Value1;

		private int m_BuildingCount;
		private int m_DrillCount;
		private int m_TradeCount;
		private int m_TradePossibleCount;

		private double m_GoodsCount;

		private int m_WallHitPoint;

		private int m_ItemStorageCount;

		private ArmCorpsData m_ArmCorpsData;
		/// <summary>
		/// Hired IDs; Add does not check for duplicates and lookups scan the list.
		/// </summary>
		private List<long> m_HeroPatrolList;
		/// <summary>
		/// Holds at most one hired ID per building type; adding again for a type replaces the
		/// earlier ID.
		/// </summary>
		private Dictionary<GLEnum.BuildingType, long> m_DeployHeroDataDict;
		private long m_HeroTrainingHiredID;
		/// <summary>
		/// Maps a hired ID to the unit count dispatched with it.
		/// </summary>
		private Dictionary<long, long> m_DispathedArmUnitDict;

		/// <summary>
		/// Set while a server recheck from Update is pending, so a timer that stays at zero does
		/// not send one request per Update.
		/// </summary>
		private bool m_IsCheckingComplete;

		/// <summary>
		/// Marks, flags and Value1 start at -1 until they are set. UserID starts at 0, not -1, so a
		/// new land does not count as IsEmpty until UserID is set to -1.
		/// </summary>
		public LandData ()
		{
			m_ArmCorpsData = new ArmCorpsData ();
			m_DispathedArmUnitDict = new Dictionary<long, long> ();
			m_HeroPatrolList = new List<long> ();
			m_DeployHeroDataDict = new Dictionary<GLEnum.BuildingType, long> ();
			m_HeroTrainingHiredID = -1;
			m_IsCheckingComplete = false;

			m_MarkID = -1;
			m_MarkColorID = -1;
			m_FlagID = -1;
			m_FlagColorID = -1;
			m_Value1 = -1;
		}

		public GLEnum.KingdomLandIndex LandIndex // 서버
		{
			set { m_LandIndex = value; }
			get { return m_LandIndex; }
		}
			
		public GLEnum.KingdomLandType LandType
		{
			set { m_LandType = value; }
			get { return m_LandType; }
		}
			
		public KingdomData Kingdom
		{
			set { m_KingdomData = value; }
			get { return m_KingdomData; }
		}

		public long UserID
		{
			set { m_UserID = value; }
			get { return m_UserID; }
		}

		public string UserNickName
		{
			set { m_UserNickName = value; }
			get { return m_UserNickName; }
		}

		public int MarkID
		{
			set { m_MarkID = value; }
			get { return m_MarkID; }
		}

		public int MarkColorID
		{
			set { m_MarkColorID = value; }
			get { return m_MarkColorID; }
		}

		public int FlagID
		{
			set { m_FlagID = value; }
			get { return m_FlagID; }
		}

		public int FlagColorID
		{
			set { m_FlagColorID = value; }
			get { return m_FlagColorID; }
		}

		public long UserGuildID
		{
			set { m_UserGuildID = value; }
			get { return m_UserGuildID; }
		}

		public string UserGuildName
		{
			set { m_UserGuildName = value; }
			get { return m_UserGuildName; }
		}

		public int UserGuildMarkID
		{
			set { m_UserGuildMarkID = value; }
			get { return m_UserGuildMarkID; }
		}

		public int UserGuildBuildingType
		{
			set { m_UserGuildBuildingType = value; }
			get { return m_UserGuildBuildingType; }
		}

		public int UserGuildBankruptcy
		{
			set { m_UserGuildBankruptcy = value; }
			get { return m_UserGuildBankruptcy; }
		}
	
		public int ReputationValue
		{
			set { m_ReputationValue = value; }
			get { return m_ReputationValue; }
		}

		public long ReputationNameFmID
		{
			set { m_ReputationNameFmID = value; }
			get { return m_ReputationNameFmID; }
		}

		public string ReputationName
		{
			get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents (m_ReputationNameFmID); }
		}

		public long TerritoryID
		{
			set { m_TerritoryID = value; }
			get { return m_TerritoryID; }
		}

		public GLEnum.FamilyState FamilyState
		{
			set { m_FamilyState = value; }
			get { return m_FamilyState; }
		}

		public string LandNameValue
		{
			set { m_LandNameValue = value; }
			get { return m_LandNameValue; }
		}

		public string LandName
		{
			get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents (m_LandNameValue); }
		}

		public string TerritoryNameValue
		{
			set { m_TerritoryNameValue = value; }
			get { return m_TerritoryNameValue; }
		}

		public string TerritoryName
		{
			get { return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents (m_TerritoryNameValue); }
		}


		/// <summary>
		/// An occupied territory or shrine shows its territory name; every other case, including an
		/// empty territory, shows the land name.
		/// </summary>
		public string LandNameForUI {
			get { if ((IsTerritory || IsShrine) && !IsEmpty) {
					return TerritoryName;
				}
				else {
					return LandName;
				}
			}
		}

		public long LordHeroHiredID
        {
			set { m_LordHeroHiredID = value; }
			get { return m_LordHeroHiredID; }
		}

		public HeroUnitData LordHeroData
		{
			set { m_LordHeroData = value; }
			get { return m_LordHeroData; }
		}

		public DateTime RestrictStartTime
		{
			set { m_RestrictStartTime = value; }
			get  { return m_RestrictStartTime; }
		}	

		public DateTime OccupyStartTime
		{
			set { m_OccupyStartTime= value; }
			get { return m_OccupyStartTime; }
		}
			
		public GLEnum.KingdomLandState LandState
		{
			set { m_LandState = value; }
			get { return m_LandState; }
		}

		public DateTime StateStartTime
		{
			set { m_StateStartTime = value; }
			get { return m_StateStartTime; }
		}

		public long StateDurationTime
		{
			set { m_StateDurationTime = value; }
			get { return m_StateDurationTime; }
		}

		public int AddrX 
		{
			set { m_AddrX = value; }
			get { return m_AddrX; }
		}


		public int AddrY
		{
			set { m_AddrY = value; }
			get { return m_AddrY; }
		}


		public int Value1
		{
			set { m_Value1 = value; }
			get { return m_Value1; }
		}


		public int BuildingCount
		{
			set { m_BuildingCount = value; }
			get { return m_BuildingCount; }
		}

		public int DrillCount
		{
			set { m_DrillCount = value; }
			get { return m_DrillCount; }
		}

		public int TradeCount
		{
			set { m_TradeCount = value; }
			get { return m_TradeCount; }
		}

		public int TradePossibleCount
		{
			set { m_TradePossibleCount = value; }
			get { return m_TradePossibleCount; }
		}


		public double GoodsCount
		{
			set { m_GoodsCount = value; }
			get { return m_GoodsCount; }
		}

		public int DispatchedCount
		{
			// Number of distinct hired IDs dispatched, not the number of units.
			get { return m_DispathedArmUnitDict.Count; }
		}

		public long DispatchedUnitCount
		{
			// Sums the unit counts across all dispatch entries, e.g. entries 100 and 40 give 140;
			// it is 0 when nothing is dispatched.
			get { long unitCount = 0;
				foreach (var count in m_DispathedArmUnitDict.Values) {
					unitCount += count;
				}
				return unitCount;
			}
		}

		public int WallHitPoint
		{
			get { return m_WallHitPoint; }
			set { m_WallHitPoint = value; }
		}

		public int ItemStorageCount
		{
			set { m_ItemStorageCount = value; }
			get { return m_ItemStorageCount; }
		}

		private List<long> HeroPatrolList
		{
			set { m_HeroPatrolList = value; }
			get { return m_HeroPatrolList; }
		}

		private Dictionary<GLEnum.BuildingType, long> DeployHeroDataDict
		{
			set { m_DeployHeroDataDict = value; }
			get { return m_DeployHeroDataDict; }
		}
			
		private long HeroTrainingHiredID
		{
			set { m_HeroTrainingHiredID = value; }
			get { return m_HeroTrainingHiredID; }
		}

		public string AddrString
		{
			get { 
				return StringUtil.GetKingdomLandAddressString (m_KingdomData.WorldAddress, m_KingdomData.KingdomAddress, (int)m_LandIndex);
			}
		}

		public bool IsEmpty
		{
			// Only the exact value -1 marks an empty land.
			get { return m_UserID == -1; }
		}

		public bool IsMine
		{
			// Compares against the current user on every read, so the answer changes if the
			// logged-in user data changes.
			get { return m_UserID == DM.Inst.UserInfoData.UserID; }
		}



		public bool IsTerritory
		{
			get { return m_LandType == GLEnum.KingdomLandType.Territory; }
		}

		public bool IsShrine
		{
			get { return m_LandType == GLEnum.KingdomLandType.Shrine; }
		}

		public bool IsCrack
		{
			get { return m_LandType == GLEnum.KingdomLandType.Crack || m_LandType == GLEnum.KingdomLandType.BigCrack; }
		}

		public bool IsMilitaryGarrison
		{
			get { return m_LandType == GLEnum.KingdomLandType.MilitaryGarrison; } 
		}

		public bool IsResourceVil
		{
			// Relies on the enum order: every type from TradingVil through FarmVil counts as
			// a resource village. TradingVil2 is added separately. && binds tighter than ||, so
			// the range check is evaluated as a whole first.
			get { return m_LandType >= GLEnum.KingdomLandType.TradingVil && m_LandType <= GLEnum.KingdomLandType.FarmVil || m_LandType == GLEnum.KingdomLandType.TradingVil2; }
		}

		public bool IsPrimaryTerritory
		{
			// True when this land's TerritoryID equals the user's primary territory ID.
			get { return DM.Inst.UserInfoData.PrimaryTerritoryID == m_TerritoryID; } 
		}

		public bool IsCurrentTerritory
		{
			get { TerritoryData currTerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
				// Each check builds on the one below it: the current territory must exist, be in
				// this world, be in this kingdom and have this land index. Null current territory
				// data makes all of them false.
				return currTerritoryData != null && IsCurrentWorld && IsCurrentKingdom && currTerritoryData.KingdomLandID == m_LandIndex; }
		}

		public bool IsSameTerritory (LandData targetLand) {
			// Compares world ID, kingdom ID and land index; both lands must have Kingdom set. A
			// null target gives false.
			return targetLand != null && targetLand.Kingdom.WorldID == m_KingdomData.m_WorldID &&
				targetLand.Kingdom.KingdomID == m_KingdomData.m_KingdomID && targetLand.LandIndex == m_LandIndex; 
		}

		public bool IsSameKingdom (LandData targetLand) {
			return targetLand != null && targetLand.Kingdom.WorldID == m_KingdomData.m_WorldID &&
				targetLand.Kingdom.KingdomID == m_KingdomData.m_KingdomID; 
		}

		public bool IsCurrentKingdom
		{
			get { TerritoryData currTerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
				return currTerritoryData != null && IsCurrentWorld && currTerritoryData.KingdomID == m_KingdomData.KingdomID; }
		}

		public bool IsCurrentWorld
		{
			get { TerritoryData currTerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
				return currTerritoryData != null && currTerritoryData.WorldID == m_KingdomData.WorldID; }
		}

		public bool IsNormalState
		{
			// True in Normal state or once the timer has run out, so an Abnormal land whose time
			// is up already counts as normal before the server confirms it.
			get { return LandState == GLEnum.KingdomLandState.Normal || RemainingSeconds <= 0; }
		}

		public bool IsUserGuildBankruptcy
		{
			get { return m_UserGuildBankruptcy > 0;}
			// Any stored value above 0 reads true; writing stores 1 or 0, so a raw 2 reads true
			// and writing true changes it to 1.
			set { m_UserGuildBankruptcy = value ? 1 : 0; }
		}

		public bool IsRestrictProtect
		{
			// Protected while the restriction interval from RestrictStartTime has not fully
			// passed.
			get { return RestrictProgressValue < 1f; }
		}

		public float RestrictProgressValue
		{
			get { return GL.Inst.TimeMgr.GetTimeProgressValue (RestrictStartTime, DM.Inst.ManageData.TerrProtectionRestrictInterval); }
		}

		public long RestrictRemainingSeconds
		{
			// Remaining part of the interval, rounded up: with an interval of 3600 s and progress
			// 0.5 the result is 1800.
			get { return (long)Math.Ceiling ((1f - RestrictProgressValue) * DM.Inst.ManageData.TerrProtectionRestrictInterval); }
		}

		public long RemainingSeconds
		{
			// Rounded up, so a fraction of a second counts as a whole one: at progress 0.999 of a
			// 600 s state, 0.001 * 600 = 0.6 is reported as 1. At progress 1 it is 0.
			get { return (long)Math.Ceiling ((1f - ProgressValue) * m_StateDurationTime); }
		}

		public float ProgressValue
		{
			get {
				// Normal state short-circuits to full progress, so RemainingSeconds is 0 whatever
				// the stored duration is.
				if (m_LandState == GLEnum.KingdomLandState.Normal) {
					return 1f;
				}
				return GL.Inst.TimeMgr.GetTimeProgressValue (m_StateStartTime, m_StateDurationTime); }
		}

		public void Update() {
			// The flag is set before the request is sent, so later Update calls skip this land
			// until the callback clears the flag.
			if (m_LandState == GLEnum.KingdomLandState.Abnormal && RemainingSeconds <= 0 && !m_IsCheckingComplete) { // 서버와의 차이로 인한 시간 갭 현상이 발생할 수 있음.
				m_IsCheckingComplete = true; // 서버 체크 완료를 보장하기 위해 값은 false에서 다시 체크해 주지 않음.
				CheckComplete();
			}
		}

		/// <summary>
		/// Leaves the land untouched while time remains; only an Abnormal land whose timer has run
		/// out is switched to Normal.
		/// </summary>
		public void DoManualComplete() {
			if (m_LandState == GLEnum.KingdomLandState.Abnormal && RemainingSeconds <= 0) { // 서버와의 차이로 인한 시간 갭 현상으로 문제가 발생함.
				DoManualImmediateComplete();
			}
		}

		/// <summary>
		/// Switches Abnormal to Normal at once, whatever time remains; other states are left as
		/// they are.
		/// </summary>
		public void DoManualImmediateComplete() {
			if (m_LandState == GLEnum.KingdomLandState.Abnormal) {
				m_LandState = GLEnum.KingdomLandState.Normal;
			}
		}

		/// <summary>
		/// Sends the kingdom ID and land index to the land-list request; its reply arrives in
		/// KingdomLandListCallBack.
		/// </summary>
		private void CheckComplete() {
			// KingdomID - 왕국 식별번호, LandIndex - 영토번호
			GL.Inst.HttpNetMgr.KingdomLandList (m_KingdomData.KingdomID, m_LandIndex, KingdomLandListCallBack); 
		}

		private void KingdomLandListCallBack(CommonCBData cbData) {
			// On success the state is not changed here. The flag is only cleared, so if the land
			// is still Abnormal with no time left, the next Update sends another request.
			if (cbData.ResCode == 0) {
				m_IsCheckingComplete = false;
			}
			else {
				DoManualComplete(); // 서버로 실패시 영지 화면에 남아 있던 값들을 초기화 해 줌.
				m_IsCheckingComplete = false;
			}
		}

		public void ClearDispathedArmUnit (long hiredID) {
			m_DispathedArmUnitDict.Clear ();
		}

		/// <summary>
		/// Replaces rather than adds to an existing count: adding (7, 100) and then (7, 40) leaves
		/// 40 for hired ID 7.
		/// </summary>
		public void AddDispathedArmUnit (long hiredID, long unitCount) {
			if (m_DispathedArmUnitDict.ContainsKey (hiredID)) {
				m_DispathedArmUnitDict.Remove(hiredID);
			}
			m_DispathedArmUnitDict.Add (hiredID, unitCount);
		}

		public void RemoveDispathedArmUnit (long hiredID) {
			m_DispathedArmUnitDict.Remove (hiredID);
		}

		//  내부의 모든 부대 수
		public void SetArmUnitCount (int unitType, long count)
		{
			// All troop counts and the corps totals below are held and calculated by the inner
			// ArmCorpsData; these methods only pass calls through to it.
			m_ArmCorpsData.SetArmUnitCount (unitType, count);
		}
			
		public void AddArmUnitCount (int unitType, long count)
		{
			m_ArmCorpsData.AddArmUnitCount (unitType, count);
		}

		public long GetArmUnitCount (int unitType)
		{
			return m_ArmCorpsData.GetArmUnitCount (unitType);
		}

		public long GetAllArmUnitCount ()
		{
			return m_ArmCorpsData.GetAllArmUnitCount();
		}

		public long GetCorpsUnitCount ()
		{   // 총 부대수
			return m_ArmCorpsData.GetCorpsUnitCount ();
		}

		public long GetCorpsAttackPoint()
		{   // 부대 공격력
			return m_ArmCorpsData.GetCorpsAttackPoint();
		}

		public long GetCorpsArmorPoint()
		{   // 부대 방어력
			return m_ArmCorpsData.GetCorpsArmorPoint();
		}

		public long GetCorpsHitPoint()
		{   // 부대 체력
			return m_ArmCorpsData.GetCorpsHitPoint();
		}

		public long GetCorpsBattleReqFood()
		{   // 부대 식량
			return m_ArmCorpsData.GetCorpsBattleReqFood();
		}

		public long GetCorpsMovingPoint()
		{   // 부대 이동력
			return m_ArmCorpsData.GetCorpsMovingPoint();
		}

		public long GetCorpsConvoyPoint()
		{   // 부대 상단화물수
			return m_ArmCorpsData.GetCorpsConvoyPoint();
		}

		public List<int> GetArmUnitTypeList ()
		{  // 부대 타입
			return m_ArmCorpsData.GetArmUnitTypeList ();
		}

		public List<ArmUnitData> GetArmUnitList()
        {
			return m_ArmCorpsData.GetArmUnitList();
		}

		public void ClearArmUnitList ()
		{
			m_ArmCorpsData.ClearArmUnitList ();
		}

		// 파견 대기중인 부대
		public void AddHeroPartolData(long hiredID) {
			// The same hired ID can be added more than once; IsPatrolHero only checks whether it
			// is present.
			m_HeroPatrolList.Add (hiredID);
		}

		public void ClearHeroPatrolData() {
			m_HeroPatrolList.Clear ();
		}

		public bool IsPatrolHero(long hiredID) {
			return m_HeroPatrolList.Contains (hiredID);
		}

		// 파견중인 부대
		public void AddDeployedHeroData(GLEnum.BuildingType buildType, long hiredID) {
			// Overwrites the hero for a building type that already has one.
			if (m_DeployHeroDataDict.ContainsKey (buildType)) {
				m_DeployHeroDataDict [buildType] = hiredID;
			}
			else {
				m_DeployHeroDataDict.Add(buildType, hiredID);
			}
		}

		public bool IsDeployedHero(long hiredID) {
			// Scans all values, so it is true if the hero is deployed to any building type.
			return m_DeployHeroDataDict.ContainsValue (hiredID);
		}

		public void ClearDeployedHeroData() {
			m_DeployHeroDataDict.Clear ();
		}

		public void SetHeroTrainingHiredID(long hiredID) {
			m_HeroTrainingHiredID = hiredID;
		}

		public void ClearHeroTrainingHiredID() {
			// -1 is the "no hero" value, so after clearing, IsHeroTrainingHiredID(-1) returns
			// true.
			m_HeroTrainingHiredID = -1;
		}

		public bool IsHeroTrainingHiredID(long hiredID) {
			return m_HeroTrainingHiredID == hiredID;
		}

		public int CompareTo (LandData other) {
			// The sort mode is read from the config on every comparison, so changing it while a
			// sort runs gives an inconsistent order.
			GLEnum.SortOrderKingdom sortOrder = (GLEnum.SortOrderKingdom)DM.Inst.ConfigData.GetSortOrder(GLEnum.SortOrderType.Kingdom);
			switch (sortOrder) {
			case GLEnum.SortOrderKingdom.KingdomAddress:
				if (m_KingdomData.KingdomAddress != other.Kingdom.KingdomAddress) {
					// Negating other.CompareTo(this) gives the same sign as this.CompareTo(other):
					// for addresses 3 and 5, 5.CompareTo(3) is 1, negated to -1, so 3 sorts first.
					// Ties fall through to world address, then land index, by the same rule.
					return -other.Kingdom.KingdomAddress.CompareTo (m_KingdomData.KingdomAddress); // 역방향
				}
				else { 
					if (m_KingdomData.WorldAddress != other.Kingdom.WorldAddress) {
						return -other.Kingdom.WorldAddress.CompareTo (m_KingdomData.WorldAddress); // 역방향
					}
					else {
						return -other.LandIndex.CompareTo (LandIndex); // 역방향
					}
				}
			case GLEnum.SortOrderKingdom.WorldAddress:
				if (m_KingdomData.WorldAddress != other.Kingdom.WorldAddress) {
					return -other.Kingdom.WorldAddress.CompareTo (m_KingdomData.WorldAddress); // 역방향
				}
				else {
					if (m_KingdomData.KingdomAddress != other.Kingdom.KingdomAddress) {
						return -other.Kingdom.KingdomAddress.CompareTo (m_KingdomData.KingdomAddress); // 역방향
					}
					else {
						return -other.LandIndex.CompareTo (LandIndex); // 역방향
					}
				}
			// String order by resolved territory name; this uses culture-sensitive comparison.
			case GLEnum.SortOrderKingdom.TerritoryName:
				return TerritoryName.CompareTo (other.TerritoryName); 
			case GLEnum.SortOrderKingdom.None:
			case GLEnum.SortOrderKingdom.CreateDate:
				// None, CreateDate and any other value all sort by occupation start time, earliest
				// first.
				return m_OccupyStartTime.CompareTo (other.OccupyStartTime); 
			default:
				return m_OccupyStartTime.CompareTo (other.OccupyStartTime); 
			}
		}

		/// <summary>
		/// Hashes by TerritoryID only, which matches Equals below, so lands with the same territory
		/// ID count as duplicates in hashed collections that use this comparer.
		/// </summary>
		public int GetHashCode (LandData co) {
			if (co == null) {
				return 0;
			} 
			return co.TerritoryID.GetHashCode ();
		}
	
		/// <summary>
		/// Two nulls, or the same reference, are equal; exactly one null is not equal; otherwise
		/// equality depends on TerritoryID alone.
		/// </summary>
		public bool Equals (LandData x1, LandData x2) 
		{ 
			if (System.Object.ReferenceEquals(x1, x2)) {
				return true;
			}
			if (System.Object.ReferenceEquals(x1, null) || System.Object.ReferenceEquals(x2, null)) { 
				return false; 
			}

			return x1.TerritoryID.Equals (x2.TerritoryID); 
		}
	}

	/// <summary>
	/// Neighbor land for trading, with trade status on both sides, shop flags and preference values
	/// that drive its own sort order.
	/// </summary>
	public class NeighborLandData : LandData, IComparable<NeighborLandData>
	{
		private int m_VIPPoint;

		private int m_PreferPoint;

		private bool m_ShopItemIncGoldFlag;
		private bool m_ShopItemAutoTradeFlag;
		private bool m_PrimaryTerritoryFlag;

		private GLEnum.BuildingStatus m_SendTradeStatus;
		private GLEnum.BuildingStatus m_RecvTradeStatus;

		/// <summary>
		/// Used only as the tie-break between two lands that are both sending trade with Building
		/// status; the higher value sorts first.
		/// </summary>
		private float m_ProgressData;

		/// <summary> 지배 영웅이 보내는 인사 메시지 </summary>
		private string m_LordHeroGreeting;

		public NeighborLandData () 
		{ 
			m_ShopItemIncGoldFlag = false;
			m_ShopItemAutoTradeFlag = false;
			m_PrimaryTerritoryFlag = false;
			m_SendTradeStatus = GLEnum.BuildingStatus.None;
			m_RecvTradeStatus = GLEnum.BuildingStatus.None;
			m_ProgressData = 0f;
		}

		public int VIPPoint
		{ 
			set { m_VIPPoint = value; }
			get { return m_VIPPoint; }
		}

		public int PreferPoint
		{
			set { m_PreferPoint = value; }
			get { return m_PreferPoint; }
		}

		public bool ShopItemIncGoldFlag
		{
			set { m_ShopItemIncGoldFlag = value; }
			get { return m_ShopItemIncGoldFlag; }
		}

		public bool ShopItemAutoTradeFlag
		{
			set { m_ShopItemAutoTradeFlag = value; }
			get { return m_ShopItemAutoTradeFlag; }
		}

		public bool PrimaryTerritoryFlag
		{
			set { m_PrimaryTerritoryFlag = value; }
			get { return m_PrimaryTerritoryFlag; }
		}
		public GLEnum.BuildingStatus SendTradeStatus
		{
			set { m_SendTradeStatus = value; }
			get { return m_SendTradeStatus; }
		}

		public GLEnum.BuildingStatus RecvTradeStatus
		{
			set { m_RecvTradeStatus = value; }
			get { return m_RecvTradeStatus; }
		}

		public float ProgressData
		{
			set { m_ProgressData = value; }
			get { return m_ProgressData; }
		}

		public string LordHeroGreeting
		{
			set { m_LordHeroGreeting = value; }
			get { return m_LordHeroGreeting; }
		}

		public int CompareTo(NeighborLandData other)
		{
			// The first two rules run before the auto-trade flag check, so a land with no trade
			// sorts before one whose send trade is Completed even when the auto-trade flags
			// differ.
			if (RecvTradeStatus == GLEnum.BuildingStatus.None &&
				SendTradeStatus == GLEnum.BuildingStatus.None &&
				other.RecvTradeStatus == GLEnum.BuildingStatus.None &&
				other.SendTradeStatus == GLEnum.BuildingStatus.Completed) {
				return -1;
			}

			if (RecvTradeStatus == GLEnum.BuildingStatus.None &&
				SendTradeStatus == GLEnum.BuildingStatus.Completed &&
				other.RecvTradeStatus == GLEnum.BuildingStatus.None &&
				other.SendTradeStatus == GLEnum.BuildingStatus.None) {
				return 1;
			}

			// other.Flag.CompareTo(this.Flag) puts true first: if this is true and other is false,
			// false.CompareTo(true) is -1, so this sorts earlier.
			if (ShopItemAutoTradeFlag != other.ShopItemAutoTradeFlag) {
				return other.ShopItemAutoTradeFlag.CompareTo(ShopItemAutoTradeFlag);
			}

			// The rules below order lands with one trade in progress: a Completed send before a
			// Building send, a Building receive before an idle land, an idle land before a
			// Building send, and a Building receive before a Building send. Pairs that no rule
			// covers fall through to the flag and point checks.
			if (RecvTradeStatus == GLEnum.BuildingStatus.None &&
				SendTradeStatus == GLEnum.BuildingStatus.Completed &&
				other.RecvTradeStatus == GLEnum.BuildingStatus.None &&
				other.SendTradeStatus == GLEnum.BuildingStatus.Building) {
				return -1;
			}

			if (RecvTradeStatus == GLEnum.BuildingStatus.None &&
				SendTradeStatus == GLEnum.BuildingStatus.Building &&
				other.RecvTradeStatus == GLEnum.BuildingStatus.None &&
				other.SendTradeStatus == GLEnum.BuildingStatus.Completed) {
				return 1;
			}

			if (RecvTradeStatus == GLEnum.BuildingStatus.Building &&
				SendTradeStatus == GLEnum.BuildingStatus.None &&
				other.RecvTradeStatus == GLEnum.BuildingStatus.None &&
				other.SendTradeStatus == GLEnum.BuildingStatus.None) {
				return -1;
			}

			if (RecvTradeStatus == GLEnum.BuildingStatus.None &&
				SendTradeStatus == GLEnum.BuildingStatus.None &&
				other.RecvTradeStatus == GLEnum.BuildingStatus.Building &&
				other.SendTradeStatus == GLEnum.BuildingStatus.None) {
				return 1;
			}

			if (RecvTradeStatus == GLEnum.BuildingStatus.None &&
				SendTradeStatus == GLEnum.BuildingStatus.None &&
				other.RecvTradeStatus == GLEnum.BuildingStatus.None &&
				other.SendTradeStatus == GLEnum.BuildingStatus.Building) {
				return -1;
			}

			if (RecvTradeStatus == GLEnum.BuildingStatus.None &&
				SendTradeStatus == GLEnum.BuildingStatus.Building &&
				other.RecvTradeStatus == GLEnum.BuildingStatus.None &&
				other.SendTradeStatus == GLEnum.BuildingStatus.None) {
				return 1;
			}

			// Two Building sends with equal ProgressData match neither this rule nor the next one,
			// so they are ordered by the later checks.
			if (RecvTradeStatus == GLEnum.BuildingStatus.None &&
				SendTradeStatus == GLEnum.BuildingStatus.Building &&
				other.RecvTradeStatus == GLEnum.BuildingStatus.None &&
				other.SendTradeStatus == GLEnum.BuildingStatus.Building &&
				ProgressData > other.ProgressData)
			{
				return -1;
			}

			if (RecvTradeStatus == GLEnum.BuildingStatus.None &&
				SendTradeStatus == GLEnum.BuildingStatus.Building &&
				other.RecvTradeStatus == GLEnum.BuildingStatus.None &&
				other.SendTradeStatus == GLEnum.BuildingStatus.Building &&
				ProgressData < other.ProgressData)
			{
				return 1;
			}

			if (RecvTradeStatus == GLEnum.BuildingStatus.Building &&
				SendTradeStatus == GLEnum.BuildingStatus.None &&
				other.RecvTradeStatus == GLEnum.BuildingStatus.None &&
				other.SendTradeStatus == GLEnum.BuildingStatus.Building)
			{
				return -1;
			}

			if (RecvTradeStatus == GLEnum.BuildingStatus.None &&
				SendTradeStatus == GLEnum.BuildingStatus.Building &&
				other.RecvTradeStatus == GLEnum.BuildingStatus.Building &&
				other.SendTradeStatus == GLEnum.BuildingStatus.None)
			{
				return 1;
			}

			// The gold flag, then the primary-territory flag, then PreferPoint and VIPPoint, each
			// put the larger value first.
			if (ShopItemIncGoldFlag != other.ShopItemIncGoldFlag) {
				return other.ShopItemIncGoldFlag.CompareTo(ShopItemIncGoldFlag);
			}

			if (PrimaryTerritoryFlag != other.PrimaryTerritoryFlag) {
				return other.PrimaryTerritoryFlag.CompareTo(PrimaryTerritoryFlag);
			}

			if (PreferPoint != other.PreferPoint)
			{
				return other.PreferPoint.CompareTo(PreferPoint);
			}

			if (VIPPoint != other.VIPPoint)
			{
				return other.VIPPoint.CompareTo(VIPPoint);
			}

			// The final tie-break is ascending land index, and 0 means every key above was equal.
			if (LandIndex != other.LandIndex) {
				return LandIndex.CompareTo (other.LandIndex);
			}

			return 0;
		}
	}

	/// <summary>
	/// Neighbor land ranked for tax: largest TaxGoldCount first, then highest VIPPoint, then
	/// ascending land index.
	/// </summary>
	public class NeighborTaxLandData : LandData, IComparable<NeighborTaxLandData>
	{
		private int m_VIPPoint;

		private long m_TaxGoldCount;

		public NeighborTaxLandData () 
		{ 

		}

		public int VIPPoint 
		{ 
			set { m_VIPPoint = value; }
			get { return m_VIPPoint; }
		}

		public long TaxGoldCount
		{
			set { m_TaxGoldCount= value; }
			get { return m_TaxGoldCount; }
		}

		public int CompareTo (NeighborTaxLandData other)
		{
			if (TaxGoldCount != other.TaxGoldCount) {
				return other.TaxGoldCount.CompareTo (TaxGoldCount);
			}

			if (VIPPoint != other.VIPPoint) {
				return other.VIPPoint.CompareTo (VIPPoint);
			}

			return LandIndex.CompareTo (other.LandIndex);
		}
	}

	public class TradePromotionData : LandData, IComparable<TradePromotionData>
	{
		private int m_VIPPoint;
		private string m_KingdomMessage;

		public TradePromotionData () 
		{
			
		}

		public int VIPPoint 
		{ 
			set { m_VIPPoint = value; }
			get { return m_VIPPoint; }
		}

		public string KingdomMessage
		{
			set { m_KingdomMessage = value; }
			get { return m_KingdomMessage; }
		}

		public int CompareTo(TradePromotionData other) // 왕국 주소 역순으로 정렬
		{ 
			// Negating the comparison gives descending kingdom address: for 3 and 5,
			// 3.CompareTo(5) is -1, times -1 is 1, so 5 comes first. Kingdom must be set on both
			// lands.
			return Kingdom.KingdomAddress.CompareTo(other.Kingdom.KingdomAddress) * -1;
		}
	}

	/// <summary>
	/// Family member land. Sorting is by bonus count, contribution and VIP descending, then
	/// ascending TerritoryID; equality is by user ID, nickname and guild name.
	/// </summary>
	public class FamilyData : LandData, IComparable<FamilyData>, IEqualityComparer<FamilyData>
	{
		private int m_VIPPoint;

		private int m_Contribution;
		private long m_RankingID;
		private int m_BonusDiaCount;

		private bool m_IsBeginnerFlag;
		private bool m_IsReqFamilyFlag;

		/// <summary> 알파고 및 허상여부 </summary>
        private bool m_IsDummy;

		/// <summary> 스페셜 가구 아이템 </summary>
		private int m_ItemNo;

        public FamilyData ()
        {
			m_IsDummy = false;
			m_ItemNo = -1;
        }

		/// <summary>
		/// Builds a placeholder member; the base LandData constructor still runs first, so the
		/// collections exist. For dummyNo 3 the UserID becomes -3 and the TerritoryID 3, which
		/// keeps placeholders apart from each other. With dummyNo 1 the UserID is -1, which IsEmpty
		/// treats as an empty land.
		/// </summary>
		public FamilyData (long dummyNo)
		{
			UserID = -dummyNo; // 가짜 유저 ID용
			UserNickName = GL.Inst.LocalStringMgr.GetButtonString (GLEnum.ButtonStringType.FamilyAlphaGo);
			UserGuildName = string.Empty;
			VIPPoint = 0;
			ReputationValue = 0;
			ReputationNameFmID = -1;
			FamilyState = GLEnum.FamilyState.Family;
			LandNameValue = string.Empty;
			TerritoryID = dummyNo; // 사당 구분ID
			TerritoryNameValue = string.Empty;
			LordHeroData = null;
			OccupyStartTime = GL.Inst.TimeMgr.ServerTime;
			LandState = GLEnum.KingdomLandState.Normal;
			StateStartTime = GL.Inst.TimeMgr.ServerTime;
			StateDurationTime = 0;
			AddrX = 0;
			AddrY = 0;
			Contribution = 0;
			RankingID = 0;
			BonusDiaCount = 0;
			IsBeginnerFlag = false;
			IsReqFamilyFlag = true;

			m_IsDummy = true;
			m_ItemNo = -1;
		}

        public int VIPPoint 
		{ 
			set { m_VIPPoint = value; }
			get { return m_VIPPoint; }
		}

		public int Contribution
		{
			set { m_Contribution = value; }
			get { return m_Contribution; }
		}


		public long RankingID
		{
			set { m_RankingID = value; }
			get { return m_RankingID; }
		}

		public int BonusDiaCount
		{
			set { m_BonusDiaCount = value; }
			get { return m_BonusDiaCount; }
		}

		public bool IsBeginnerFlag
		{
			set { m_IsBeginnerFlag = value; }
			get { return m_IsBeginnerFlag; }
		}

		public bool IsReqFamilyFlag
		{
			set { m_IsReqFamilyFlag = value; }
			get { return m_IsReqFamilyFlag; }
		}

		public bool IsDummy
		{
			get { return m_IsDummy; }
		}

		public int ItemNo
		{
			set { m_ItemNo = value; }
			get { return m_ItemNo; }
		}
			
		/// <summary>
		/// Larger BonusDiaCount, then Contribution, then VIPPoint come first; equal members fall
		/// back to ascending TerritoryID.
		/// </summary>
		public int CompareTo(FamilyData other) {
			if (m_BonusDiaCount != other.BonusDiaCount) {
				return other.BonusDiaCount.CompareTo (m_BonusDiaCount);
			}

			if (m_Contribution != other.Contribution) {
				return other.Contribution.CompareTo (m_Contribution);
			}

			if (m_VIPPoint != other.VIPPoint) {
				return other.VIPPoint.CompareTo (m_VIPPoint);
			}

			return TerritoryID.CompareTo (other.TerritoryID);
		}

		public int GetHashCode(FamilyData co) {
			if (co == null) {
				return 0;
			} 
			// Hashes UserID only; Equals also compares nickname and guild name, so equal members
			// always share a hash, as hashed collections require.
			return co.UserID.GetHashCode ();
		}

		public bool Equals (FamilyData x1, FamilyData x2) 
		{ 
			
			if (System.Object.ReferenceEquals(x1, x2)) {
				return true;
			}
			if (System.Object.ReferenceEquals(x1, null) || System.Object.ReferenceEquals(x2, null)) { 
				return false; 
			}

			// The string comparisons use ordinal ==, so two null names count as equal.
			return x1.UserID == x2.UserID && x1.UserNickName == x2.UserNickName && x1.UserGuildName == x2.UserGuildName;
		}
	}

	/// <summary>
	/// Trade-history land. Sorting puts true flags first (auto trade, then gold, then primary
	/// territory), then higher PreferPoint and VIPPoint.
	/// </summary>
	public class TradeStatusData : LandData, IComparable<TradeStatusData>
	{
		private int m_VIPPoint;
		private int m_PreferPoint;

		private long m_LastTradeGoldCount;
		private int  m_DailyTradingCount;


		private bool m_ShopItemIncGoldFlag;
		private bool m_ShopItemAutoTradeFlag;
		private bool m_PrimaryTerritoryFlag;

		public TradeStatusData () 
		{ 

		}

		public int VIPPoint 
		{ 
			set { m_VIPPoint = value; }
			get { return m_VIPPoint; }
		}

		public int PreferPoint
		{
			set { m_PreferPoint = value; }
			get { return m_PreferPoint; }
		}

		public long LastTradeGoldCount
		{
			set { m_LastTradeGoldCount = value; }
			get { return m_LastTradeGoldCount; }
		}

		public int DailyTradingCount
		{
			set { m_DailyTradingCount = value; }
			get { return m_DailyTradingCount; }
		}

		public bool ShopItemIncGoldFlag
		{
			set { m_ShopItemIncGoldFlag = value; }
			get { return m_ShopItemIncGoldFlag; }
		}

		public bool ShopItemAutoTradeFlag
		{
			set { m_ShopItemAutoTradeFlag = value; }
			get { return m_ShopItemAutoTradeFlag; }
		}

		public bool PrimaryTerritoryFlag
		{
			set { m_PrimaryTerritoryFlag = value; }
			get { return m_PrimaryTerritoryFlag; }
		}

		public int CompareTo(TradeStatusData other)
		{
			if (ShopItemAutoTradeFlag != other.ShopItemAutoTradeFlag) {
				return other.ShopItemAutoTradeFlag.CompareTo(ShopItemAutoTradeFlag);
			}
			if (ShopItemIncGoldFlag != other.ShopItemIncGoldFlag) {
				return other.ShopItemIncGoldFlag.CompareTo(ShopItemIncGoldFlag);
			}

			if (PrimaryTerritoryFlag != other.PrimaryTerritoryFlag) {
				return other.PrimaryTerritoryFlag.CompareTo(PrimaryTerritoryFlag);
			}

			if (PreferPoint != other.PreferPoint) {
				return other.PreferPoint.CompareTo(PreferPoint);
			}

			if (VIPPoint != other.VIPPoint) {
				return other.VIPPoint.CompareTo(VIPPoint);
			}

			// Unlike NeighborLandData, land index sorts descending here (other compared with
			// this); ascending TerritoryID breaks the last tie.
			if (LandIndex != other.LandIndex) {
				return other.LandIndex.CompareTo(LandIndex);
			}

			return TerritoryID.CompareTo(other.TerritoryID);
		}
	}
}
