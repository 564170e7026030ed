/*
 * Keeps the hero-related state of one territory and answers queries over it. The hero filters walk
 * m_HeroDataDict and keep heroes by territory. They sort them into busy and idle by combining
 * predicates: kingdom movement, entries in m_DispatchDataDict or m_DispatchingHiredIDDataDict,
 * shrine exploration, building deployment, patrol and the single training slot. Those predicates
 * read collections filled by the Add and Clear methods further down, so query results reflect only
 * what was last loaded. Most Add methods reject a duplicate key with a warning and keep the first
 * entry. Neighbor-land and trade data are also stored here, and GetNeighborKLandDataList writes
 * trade status back into the stored neighbor entries.
 */
using System;
using System.Collections.Generic;

public partial class TerritoryData : IArmCorpsData
{

	#region Hero Function
	/// <summary>
	/// Starts from idle heroes stationed here, via GetTerritoryHeroDataDict(false). It skips the
	/// hero whose HiredID equals expectHiredID, the lord hero and NPC/unique heroes. An
	/// expectHiredID that matches no hero excludes nothing extra.
	/// </summary>
	public List<TerritoryHeroData> GetConsumableHeroDataList(long expectHiredID)
	{
		List<TerritoryHeroData> heroDataList = new List<TerritoryHeroData>(GetTerritoryHeroDataDict(false).Values);
		List<TerritoryHeroData> rstHeroDataList = new List<TerritoryHeroData>();
		foreach (TerritoryHeroData heroData in heroDataList)
		{
			if (heroData.HiredID == expectHiredID)
			{
				continue;
			}

			if (IsLordHero(heroData) == false && heroData.IsNPCorUniqueHero == false)
			{
				rstHeroDataList.Add(heroData);
			
			}
		}

		// List.Sort with no comparer uses Comparer<TerritoryHeroData>.Default, so the order comes
		// from the hero type's own comparison.
		rstHeroDataList.Sort();

		return rstHeroDataList;
	}

	/// <summary>
	/// Configuration 퇴각물량 초과 시, 아이템 보낼 수 있는 HeroList반환함
	/// </summary>
	/// <param name="includeLordHero"></param>
	/// <returns></returns>
	public List<TerritoryHeroData> GetItemReceiveHeroDataList(bool includeLordHero)
	{
		// Uses the same idle set as the consumable list but keeps NPC/unique heroes;
		// includeLordHero true keeps every idle hero, false drops only the lord.
		List<TerritoryHeroData> heroDataList = new List<TerritoryHeroData>(GetTerritoryHeroDataDict(false).Values);
		List<TerritoryHeroData> rstHeroDataList = new List<TerritoryHeroData>();
		foreach (TerritoryHeroData heroData in heroDataList)
		{
			if (includeLordHero == true || IsLordHero(heroData) == false)
			{
				rstHeroDataList.Add(heroData);
			}
		}
		rstHeroDataList.Sort();
		return rstHeroDataList;
	}

	/// <summary>
	/// 치료 가능한 HeroList반환함
	/// </summary>
	/// <returns></returns>
	public List<TerritoryHeroData> GetHealingHeroDataList()
	{
		// Uses the variant that does not treat building deployment as busy, so a hero deployed in
		// a building can still be offered for healing.
		List<TerritoryHeroData> heroDataList = new List<TerritoryHeroData>(GetTerritoryHeroDataExceptDeployBuildingDict(false).Values);
		// This default sort sets the starting order for the HitPoint sort below. That sort is not
		// stable, so heroes with equal HitPoint may not keep this order. For example, HitPoints
		// [2a, 2b, 1] end as [1, 2b, 2a].
		heroDataList.Sort();

		#region 체력 순 정렬
		List<TerritoryHeroData> rstHeroDataList = new List<TerritoryHeroData>();
		foreach (TerritoryHeroData heroData in heroDataList)
		{
			// Only heroes with HitPoint zero or below are healing candidates, so the list below
			// holds values from the most negative up to 0.
			if (heroData.HitPoint <= 0)
			{
				rstHeroDataList.Add(heroData);
			}
		}

		int totalCount = rstHeroDataList.Count;
		TerritoryHeroData[] heroDataArray = new TerritoryHeroData[totalCount];
		rstHeroDataList.CopyTo(heroDataArray);

		TerritoryHeroData tempHeroData;
		// Exchange sort, ascending by HitPoint. Example [0, -5, -2]: pass 0 swaps to [-5, 0, -2];
		// pass 1 swaps to [-5, -2, 0]. With 0 or 1 heroes the outer loop does not run.
		for (int firstIndex = 0; firstIndex < (totalCount - 1); ++firstIndex)
		{
			for (int secondIndex = (firstIndex + 1); secondIndex < totalCount; ++secondIndex)
			{
				if (heroDataArray[firstIndex].HitPoint > heroDataArray[secondIndex].HitPoint)
				{
					tempHeroData = heroDataArray[secondIndex];
					heroDataArray[secondIndex] = heroDataArray[firstIndex];
					heroDataArray[firstIndex] = tempHeroData;
				}
			}
		}

		// The sorted array replaces the list contents, so the returned list keeps the same heroes
		// in HitPoint order.
		rstHeroDataList.Clear();
		rstHeroDataList.AddRange(heroDataArray);
		#endregion 체력 순 정렬

		return rstHeroDataList;
	}

	/// <summary>
	/// Keeps heroes whose TerritoryID is this territory. isMovingHero true returns the busy ones;
	/// false returns the idle ones. Busy means any of: moving in KingdomActionData, in
	/// m_DispatchDataDict, shrine exploring, deployed in a building by
	/// IsHeroDeployedBuildingExceptLord, patrolling or training. Dictionary.Add throws
	/// ArgumentException if two heroes share a HiredID.
	/// </summary>
	public Dictionary<long, TerritoryHeroData> GetTerritoryHeroDataDict(bool isMovingHero)
	{
		// 영지내 부대중 복귀중이 아닌 heroData를 가져온다.
		Dictionary<long, TerritoryHeroData> rstHeroDataDict = new Dictionary<long, TerritoryHeroData>();
		bool isMoving = false;
		foreach (TerritoryHeroData heroData in m_HeroDataDict.Values)
		{
			if (heroData.TerritoryID == m_TerritoryID)
			{
				isMoving = (m_UserInfoData.KingdomActionData.IsMovingHero(heroData) ||
							IsDispatchingHero(heroData) ||
							IsShirineExploreHero(heroData) ||
							IsHeroDeployedBuildingExceptLord(heroData.HiredID) ||
							IsPatrolHero(heroData.HiredID) ||
							IsTrainingHero(heroData.HiredID));

				if (isMoving == isMovingHero)
				{
					rstHeroDataDict.Add(heroData.HiredID, heroData);
				}
			}
		}
		return rstHeroDataDict;
	}

	/// <summary>
	/// Same split as GetTerritoryHeroDataDict except that building deployment is not checked, so
	/// deployed heroes land on the idle side.
	/// </summary>
	public Dictionary<long, TerritoryHeroData> GetTerritoryHeroDataExceptDeployBuildingDict(bool isMovingHero)
	{
		// 영지내 부대중 복귀중이 아닌 heroData를 가져온다.
		Dictionary<long, TerritoryHeroData> rstHeroDataDict = new Dictionary<long, TerritoryHeroData>();
		bool isMoving = false;
		foreach (TerritoryHeroData heroData in m_HeroDataDict.Values)
		{
			if (heroData.TerritoryID == m_TerritoryID)
			{
				isMoving = (m_UserInfoData.KingdomActionData.IsMovingHero(heroData) ||
							IsDispatchingHero(heroData) ||
							IsShirineExploreHero(heroData) ||
							IsPatrolHero(heroData.HiredID) ||
							IsTrainingHero(heroData.HiredID));

				if (isMoving == isMovingHero)
				{
					rstHeroDataDict.Add(heroData.HiredID, heroData);
				}
			}
		}
		return rstHeroDataDict;
	}

	/// <summary>
	/// Same split but without the patrol check and using IsHeroDeployedBuilding. Heroes already
	/// patrolling therefore count as idle and stay selectable, while any building-deployed hero
	/// counts as busy.
	/// </summary>
	public Dictionary<long, TerritoryHeroData> GetTerritoryPatrolableHeroDataDict(bool isMovingHero)
	{
		// 영지내 부대중 복귀중이 아닌 heroData를 가져온다.
		Dictionary<long, TerritoryHeroData> rstHeroDataDict = new Dictionary<long, TerritoryHeroData>();
		bool isMoving = false;
		foreach (TerritoryHeroData heroData in m_HeroDataDict.Values)
		{
			if (heroData.TerritoryID == m_TerritoryID)
			{
				isMoving = (m_UserInfoData.KingdomActionData.IsMovingHero(heroData) ||
							IsDispatchingHero(heroData) ||
							IsShirineExploreHero(heroData) ||
							IsHeroDeployedBuilding(heroData.HiredID) ||
							IsTrainingHero(heroData.HiredID));

				if (isMoving == isMovingHero)
				{
					rstHeroDataDict.Add(heroData.HiredID, heroData);
				}
			}
		}
		return rstHeroDataDict;
	}

	/// <summary>
	/// Builds the allowed territory set first. With isAllTerr it is every ID from terrSimpleData;
	/// otherwise it is only the current territory from DM.Inst.UserInfoData, not m_TerritoryID.
	/// Busy here means only moving, dispatched per terrSimpleData, or shrine exploring. Building,
	/// patrol and training are ignored.
	/// </summary>
	public Dictionary<long, TerritoryHeroData> GetTerritoryAllHeroDataDict(TerritorySimpleData terrSimpleData, bool isMovingHero, bool isAllTerr)
	{
		// 주둔지가 자기영지인 부드대중 복귀중이 아닌 heroData를 가져온다.
		Dictionary<long, TerritoryHeroData> rstHeroDataDict = new Dictionary<long, TerritoryHeroData>();
		bool isMoving = false;
		List<long> territoryIDList = null;
		if (isAllTerr == true)
		{
			territoryIDList = terrSimpleData.GetTerritoryIDList();
		}
		else
		{
			territoryIDList = new List<long>() { DM.Inst.UserInfoData.CurrTerritoryID };
		}

		foreach (TerritoryHeroData heroData in m_HeroDataDict.Values)
		{
			if (territoryIDList.Contains(heroData.TerritoryID))
			{
				isMoving = (m_UserInfoData.KingdomActionData.IsMovingHero(heroData) ||
							terrSimpleData.IsDispatchHero(heroData.HiredID) ||
							IsShirineExploreHero(heroData));

				if (isMoving == isMovingHero)
				{
					rstHeroDataDict.Add(heroData.HiredID, heroData);
				}
			}
		}
		return rstHeroDataDict;
	}

	/// <summary>
	/// Only living heroes (HitPoint &gt; 0) at the user's current territory are considered.
	/// </summary>
	public Dictionary<long, TerritoryHeroData> GetTerritoryMovableHeroDataDict(TerritorySimpleData terrSimpleData, bool isMovingHero, bool includeCorps, bool isDeployed)
	{
		// 주둔지가 현재영지인 부드대중 복귀중이 아닌 heroData를 가져온다.
		Dictionary<long, TerritoryHeroData> rstHeroDataDict = new Dictionary<long, TerritoryHeroData>();
		bool isMoving = false;
		HeroCorpsData corpsData = null;
		long currTerritoryID = DM.Inst.UserInfoData.CurrTerritoryID;
		foreach (TerritoryHeroData heroData in m_HeroDataDict.Values)
		{
			if (heroData.TerritoryID == currTerritoryID && heroData.HitPoint > 0)
			{
				isMoving = (m_UserInfoData.KingdomActionData.IsMovingHero(heroData) ||
							terrSimpleData.IsDispatchHero(heroData.HiredID) ||
							IsShirineExploreHero(heroData));

				// The branches below are checked in order. A hero in a corps is added only when
				// includeCorps is set and it is the corps master, whatever its moving state.
				// Otherwise, with isDeployed set, a hero not in a building, patrol or training is
				// added even if moving. Everything else falls to the moving comparison. Example: a
				// patrolling, non-moving hero with isDeployed true and isMovingHero false skips
				// branch two but is added by branch three.
				corpsData = GetHeroCorpsData(heroData.HiredID);
				bool isUseHero = (IsHeroDeployedBuilding(heroData.HiredID) ||
							IsPatrolHero(heroData.HiredID) ||
							IsTrainingHero(heroData.HiredID));
				if (corpsData != null)
				{
					if (includeCorps == true && corpsData.IsCorpsMaster(heroData) == true)
					{
						rstHeroDataDict.Add(heroData.HiredID, heroData);
					}
				}
				else if (isDeployed == true && isUseHero == false)
				{
					rstHeroDataDict.Add(heroData.HiredID, heroData);
				}
				else if (isMoving == isMovingHero)
				{
					rstHeroDataDict.Add(heroData.HiredID, heroData);
				}
			}
		}
		return rstHeroDataDict;
	}
	
	/// <summary>
	/// With bWating false every hero at the land's territory is counted. With true, a hero counts
	/// only if all of these hold: not moving, not in m_DispatchingHiredIDDataDict, not exploring,
	/// not a non-master corps member, not deployed, patrolling or training, HitPoint above 0, and
	/// not the land's lord.
	/// </summary>
	public int GetTerritoryHeroCount(KingdomData.LandData kingdomLandData, bool bWating)
	{
		// 주둔지가 현재영지인 부드대중 복귀중이 아닌 장수수를 가져온다.
		int heroCount = 0;
		bool isMoving = false;
		bool isTraining = false;
		bool isCorpsData = false;
		foreach (TerritoryHeroData heroData in m_HeroDataDict.Values)
		{
			if (heroData.TerritoryID == kingdomLandData.TerritoryID)
			{
				if (bWating == true)
				{
					isMoving = (m_UserInfoData.KingdomActionData.IsMovingHero(heroData) ||
								IsTerritoryDispatchingHero(heroData.HiredID) ||
								IsShirineExploreHero(heroData));

					// Only corps members that are not the master are excluded, so a corps master
					// still counts toward the total.
					isCorpsData = (IsHeroCorpsData(heroData.HiredID) && IsHeroCorpsMaster(heroData.HiredID) == false);

					// For this territory, patrol, building and training come from local state. For
					// any other land they come from the LandData passed in, since the local fields
					// describe only this territory.
					if (kingdomLandData.TerritoryID == TerritoryID)
					{
						isTraining = (IsHeroDeployedBuilding(heroData.HiredID) ||
									IsPatrolHero(heroData.HiredID) ||
									IsTrainingHero(heroData.HiredID));
					}
					else
					{
						isTraining = (kingdomLandData.IsPatrolHero(heroData.HiredID) ||
							kingdomLandData.IsDeployedHero(heroData.HiredID) ||
							kingdomLandData.IsHeroTrainingHiredID(heroData.HiredID));
					}

					if (isMoving == false && isTraining == false && isCorpsData == false)
					{
						if (heroData.HitPoint > 0 && kingdomLandData.LordHeroHiredID != heroData.HiredID)
						{
							++heroCount;
						}
					}
				}
				else
				{
					++heroCount;
				}
			}
		}
		return heroCount;
	}

	/// <summary>
	/// Counts heroes at the land's territory with HitPoint zero or below that are not moving,
	/// dispatching, exploring, training or patrolling. Building deployment is not checked. The
	/// training check always uses this territory's single slot, even for another land.
	/// </summary>
	public int GetTerritoryHurtHeroCount(KingdomData.LandData kingdomLandData)
	{
		// 주둔지가 현재영지이고 hp0 인 장수수를 가져온다.
		int heroCount = 0;
		bool isMoving = false;
		bool isPatrol = false;
		foreach (TerritoryHeroData heroData in m_HeroDataDict.Values)
		{
			if (heroData.TerritoryID == kingdomLandData.TerritoryID)
			{
				isMoving = (m_UserInfoData.KingdomActionData.IsMovingHero(heroData) ||
							IsTerritoryDispatchingHero(heroData.HiredID) ||
							IsShirineExploreHero(heroData) ||
							IsTrainingHero(heroData.HiredID));

				if (kingdomLandData.TerritoryID == TerritoryID)
				{
					isPatrol = IsPatrolHero(heroData.HiredID);
				}
				else
				{
					isPatrol = kingdomLandData.IsPatrolHero(heroData.HiredID);
				}
							
				if (isMoving == false && isPatrol == false)
				{
					if (heroData.HitPoint <= 0)
					{
						++heroCount;
					}
				}
			}
		}
		return heroCount;
	}

	/// <summary>
	/// Checks m_DispatchingHiredIDDataDict, filled by AddDispatchingHiredID. This is a different
	/// collection from m_DispatchDataDict, which IsDispatchingHero scans.
	/// </summary>
	public bool IsTerritoryDispatchingHero(long hiredID)
	{
		return m_DispatchingHiredIDDataDict.ContainsKey(hiredID);
	}

	public int GetTerritoryDispatchingHeroCount(long territoryID)
	{
		int count = 0;
		foreach (TerritoryHeroData heroData in m_HeroDataDict.Values)
		{
			if (heroData.TerritoryID == territoryID)
			{
				if (m_DispatchingHiredIDDataDict.ContainsKey(heroData.HiredID) == true)
				{
					++count;
				}
			}
		}
		return count;
	}

	/// <summary>
	/// Sums GetAllArmUnitCount into a long over heroes at territoryID. Heroes moving in
	/// KingdomActionData and those listed in m_DispatchingHiredIDDataDict are skipped. Exploring,
	/// patrolling and training heroes are still included.
	/// </summary>
	public long GetTerritoryHeroAllUnitCount(long territoryID)
	{
		// 주둔지가 territoryID 인 부대의 총 병사수를 반환한다.(이동중, 파견준비중이 아닌)
		long totalUnitCount = 0;
		bool isMoving = false;
		foreach (TerritoryHeroData heroData in m_HeroDataDict.Values)
		{
			// 이동중, 파견준비중인 부대는 해당되지 않는다.
			isMoving = m_UserInfoData.KingdomActionData.IsMovingHero(heroData);
			if (isMoving == false && heroData.TerritoryID == territoryID)
			{
				if (m_DispatchingHiredIDDataDict.ContainsKey(heroData.HiredID) == false)
				{
					totalUnitCount += heroData.GetAllArmUnitCount();
				}
			}
		}

		return totalUnitCount;
	}

	public TerritoryHeroData GetLordHero()
	{
		return GetHeroData(this.LordHeroHiredID);
	}

	/// <summary>
	/// Compares only HiredID with LordHeroHiredID; data must not be null because its HiredID is
	/// read directly.
	/// </summary>
	public bool IsLordHero(TerritoryHeroData data)
	{
		return (data.HiredID == this.LordHeroHiredID);
	}
	#endregion Hero Function

	#region Dispatch Function
	public void ClearDispatchData()
	{
		m_DispatchDataDict.Clear();
	}

	/// <summary>
	/// On a duplicate DispatchID the existing entry is kept, and the new data's CurrTerritory is
	/// left unassigned.
	/// </summary>
	public void AddDispatchData(DispatchHeroData data)
	{
		if (m_DispatchDataDict.ContainsKey(data.DispatchID) == true)
		{
			GL.Inst.DebugLogWarning("TerritoryData::AddDispatchData(" + data.DispatchID.ToString() + ") key has already existed!");
			return;
		}

		m_DispatchDataDict.Add(data.DispatchID, data);

		// The back-reference is set only after a successful insert, so each stored dispatch points
		// at the territory that holds it.
		data.CurrTerritory = this;
	}

	/// <summary>
	/// Returns null when dispatchID is unknown, because TryGetValue leaves data at its default.
	/// </summary>
	public DispatchHeroData GetDispatchData(long dispatchID)
	{
		DispatchHeroData data = null;
		m_DispatchDataDict.TryGetValue(dispatchID, out data);
		return data;
	}

	public List<DispatchHeroData> GetDispatchDataList()
	{
		// Returns a new list, so callers can reorder it without touching the dictionary; the
		// DispatchHeroData objects themselves are shared.
		return new List<DispatchHeroData>(m_DispatchDataDict.Values);
	}

	/// <summary>
	/// isUnit is true when the dispatch targets another territory. isMine true returns outgoing
	/// dispatches; false returns dispatches aimed at this territory.
	/// </summary>
	public List<DispatchHeroData> GetDispatchDataList(bool isMine)
	{
		List<DispatchHeroData> dispatchDataList = new List<DispatchHeroData>();
		bool isUnit = false;
		foreach (DispatchHeroData data in m_DispatchDataDict.Values)
		{
			isUnit = (data.TargetTerritoryID != m_TerritoryID);
			if (isUnit == isMine)
			{
				// Non-master corps members are dropped, so each corps appears once, through its
				// master's entry.
				if (data.IsCorps == false || data.CorpsMasterFlag == true)
				{
					dispatchDataList.Add(data);
				}
			}
		}

		dispatchDataList.Sort();

		return dispatchDataList;
	}

	/// <summary>
	/// Two passes put corps-master HiredIDs first and the other members after, each in dictionary
	/// enumeration order. An unknown corpsID yields an empty list.
	/// </summary>
	public List<long> GetDispatchCorpsHiredIDList(long corpsID)
	{
		List<long> dispatchHiredIDList = new List<long>();
		foreach (DispatchHeroData data in m_DispatchDataDict.Values)
		{
			if (data.CorpsID != corpsID)
			{
				continue;
			}

			if (data.CorpsMasterFlag == true)
			{
				dispatchHiredIDList.Add(data.HiredID);
			}
		}

		foreach (DispatchHeroData data in m_DispatchDataDict.Values)
		{
			if (data.CorpsID != corpsID)
			{
				continue;
			}

			if (data.CorpsMasterFlag == true)
			{
				continue;
			}

			dispatchHiredIDList.Add(data.HiredID);
		}

		return dispatchHiredIDList;
	}

	public bool IsDispatchingHero(TerritoryHeroData heroData)
	{
		// Linear scan matching on HiredID in either direction, whether the dispatch is outgoing or
		// targets this territory. IsDispatchedHero limits the match to the latter.
		foreach (DispatchHeroData data in m_DispatchDataDict.Values)
		{
			if (data.HiredID == heroData.HiredID)
			{
				return true;
			}
		}
		return false;
	}

	public bool IsShirineExploreHero(TerritoryHeroData heroData)
	{
		foreach (HeroShrineExpData data in m_HeroShrineExpDataDict.Values)
		{
			if (data.HeroHiredID == heroData.HiredID)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 성역 탐색이 출발지영지id가 territoryID인 부대가 하나라도 있으면 true
	/// </summary>
	/// <param name="territoryID"></param>
	/// <returns></returns>
	public bool IsShirineExploreHeroWithTerritoryID(long territoryID)
	{
		foreach (HeroShrineExpData data in m_HeroShrineExpDataDict.Values)
		{
			if (data.DispatchLandData.TerritoryID == territoryID)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the first exploration in enumeration order whose HeroHiredID matches, or null if
	/// none does.
	/// </summary>
	public HeroShrineExpData GetShirineExploreHero(TerritoryHeroData heroData)
	{
		foreach (HeroShrineExpData data in m_HeroShrineExpDataDict.Values)
		{
			if (data.HeroHiredID == heroData.HiredID)
			{
				return data;
			}
		}
		return null;
	}

	/// <summary>
	/// Filters on the TerritoryHeroData reference stored in each exploration entry. The count
	/// overload instead resolves the hero through GetHeroData.
	/// </summary>
	public List<HeroShrineExpData> GetShirineExploreHeroList()
	{
		List<HeroShrineExpData> dataList = new List<HeroShrineExpData>();
		foreach (HeroShrineExpData data in m_HeroShrineExpDataDict.Values)
		{
			if (data.TerritoryHeroData.TerritoryID == TerritoryID)
			{
				dataList.Add(data);
			}
		}

		return dataList;
	}

	public int GetShirineExploreHeroCount()
	{
		// Counts explorations for heroes stationed in this territory.
		return GetShirineExploreHeroCount(TerritoryID);
	}

	public int GetShirineExploreHeroCount(long territoryID)
	{
		int count = 0;
		TerritoryHeroData heroData = null;
		foreach (HeroShrineExpData data in m_HeroShrineExpDataDict.Values)
		{
			// Each exploration's hero is looked up by HeroHiredID, and its current TerritoryID
			// decides whether it is counted.
			heroData = GetHeroData(data.HeroHiredID);
			if (heroData.TerritoryID == territoryID)
			{
				++count;
			}
		}

		return count;
	}

	/// <summary>
	/// Entries whose ShrineExplorationData is null are left out of the result, though they stay in
	/// the stored list.
	/// </summary>
	public List<ShrineExplorationInfoData> GetShrineExplorationDataList()
	{
		List<ShrineExplorationInfoData> dataList = new List<ShrineExplorationInfoData>();
		foreach (ShrineExplorationInfoData data in m_ShrineExplorationDataList)
		{
			if (data.ShrineExplorationData != null)
			{
				dataList.Add(data);
			}
		}

		return dataList;
	}

	public void ClearShrineExplorationData()
	{
		m_ShrineExplorationDataList.Clear();
	}

	public void AddShrineExplorationData(ShrineExplorationInfoData infoData)
	{
		m_ShrineExplorationDataList.Add(infoData);
	}

	/// <summary>
	/// Returns true as soon as one completed entry with an unset StartTime qualifies. It qualifies
	/// when EndTime is unset, or when the remaining time plus ShrineExpInterval is zero or less.
	/// </summary>
	public bool IsCanShrineExplore()
	{
		foreach (ShrineExplorationInfoData data in m_ShrineExplorationDataList)
		{
			if (data.ExplorationStatus == GLEnum.ExplorationStatus.Compelte)
			{
				// DateTime.MinValue serves as the unset marker for both StartTime and EndTime.
				if (DateTime.Compare(DateTime.MinValue, data.StartTime) == 0)
				{
					if (DateTime.Compare(DateTime.MinValue, data.EndTime) == 0)
					{
						return true;
					}
					else
					{
						TimeSpan remainTime = GL.Inst.TimeMgr.GetRemainTime(data.EndTime);
						TimeSpan interval = GL.Inst.TimeMgr.GetTimeSpan(DM.Inst.ManageData.ShrineExpInterval);
						// Arithmetic example: remaining -40 min plus a 30 min interval gives -10
						// min and passes; remaining -20 min gives +10 min and fails.
						remainTime = remainTime.Add(interval);
						if (remainTime.TotalSeconds <= 0)
						{
							return true;
						}
					}
				}
			}
		}
		return false;
	}

	#endregion Dispatch Function

	#region Patrol Function
	public long PatrolMasterHiredID
	{
		get { return m_PatrolMasterHiredID; }
		set { m_PatrolMasterHiredID = value; }
	}

	public System.DateTime PatrolMasterDeployTime
	{
		get { return m_PatrolMasterDeployTime; }
		set { m_PatrolMasterDeployTime = value; }
	}

	public System.Collections.Generic.Dictionary<long, System.DateTime> HeroPatrolDataList
	{
		get { return m_HeroPatrolDataList; }
		set { m_HeroPatrolDataList = value; }
	}

	/// <summary>
	/// Returns the master first, then the members. If no master is set (-1) or GetHeroData finds
	/// none, the result is empty even when members exist.
	/// </summary>
	public List<TerritoryHeroData> GetHeroPatrolAllHeroDataList()
	{
		List<TerritoryHeroData> dataList = new List<TerritoryHeroData>();
		TerritoryHeroData heroData = null;
		if (m_PatrolMasterHiredID > -1)
		{
			heroData = GetHeroData(m_PatrolMasterHiredID);
			if (heroData != null)
			{
				dataList.Add(heroData);
				
				foreach (long hiredID in m_HeroPatrolDataList.Keys)
				{
					heroData = GetHeroData(hiredID);
					if (heroData != null)
					{
						dataList.Add(heroData);
					}
				}
			}
		}
		return dataList;
	}

	public void ClearHeroPatrolData()
	{
		// -1 and DateTime.MinValue are the "no patrol" values that GetHeroPatrolAllHeroDataList
		// and GetPatrolMaxDepolyTime test against.
		m_PatrolMasterHiredID = -1;
		m_PatrolMasterDeployTime = DateTime.MinValue;
		m_HeroPatrolDataList.Clear();
	}

	/// <summary>
	/// A hiredID already listed keeps its original patrolDate; the new date is dropped with a
	/// warning.
	/// </summary>
	public void AddHeroPatrolData(long hiredID, System.DateTime patrolDate)
	{
		if (m_HeroPatrolDataList.ContainsKey(hiredID) == true)
		{
			GL.Inst.DebugLogWarning("TerritoryData::AddHeroPatrolData:: " + hiredID.ToString() + " alreay patrol.");
			return;
		}

		m_HeroPatrolDataList.Add(hiredID, patrolDate);
	}

	/// <summary>
	/// A hero counts as patrolling if it is the master or a listed member. After
	/// ClearHeroPatrolData, a hiredID of -1 matches the master field.
	/// </summary>
	public bool IsPatrolHero(long hiredID)
	{
		return (m_PatrolMasterHiredID == hiredID || m_HeroPatrolDataList.ContainsKey(hiredID));
	}

	/// <summary>
	/// Checks the master first, then the member table. An unknown hiredID yields DateTime.MinValue,
	/// the value TryGetValue leaves on failure.
	/// </summary>
	public DateTime GetPatrolDepolyTime(long hiredID)
	{
		if (hiredID == m_PatrolMasterHiredID)
		{
			return m_PatrolMasterDeployTime;
		}

		DateTime patrolTime = DateTime.MinValue;
		if (m_HeroPatrolDataList.TryGetValue(hiredID, out patrolTime) == true)
		{
			return patrolTime;
		}

		return patrolTime;
	}

	/// <summary>
	/// Takes the latest of the master time and every member time. Example: master at 10:00 and
	/// members at 09:30 and 10:15 give 10:15. When nothing is set, the result is DateTime.MinValue.
	/// </summary>
	public DateTime GetPatrolMaxDepolyTime()
	{
		DateTime patrolTime = DateTime.MinValue;

		if (DateTime.Compare(m_PatrolMasterDeployTime, patrolTime) > 0)
		{
			patrolTime = m_PatrolMasterDeployTime;
		}

		foreach (DateTime deloyTime in m_HeroPatrolDataList.Values)
		{
			if (DateTime.Compare(deloyTime, patrolTime) > 0)
			{
				patrolTime = deloyTime;
			}
		}

		return patrolTime;
	}
	#endregion Patrol Function

	#region Training Function
	public long TrainingHiredID
	{
		get { return m_TrainingHiredID; }
		set { m_TrainingHiredID = value; }
	}

	public System.DateTime TrainingDeployTime
	{
		get { return m_TrainingDeployTime; }
		set { m_TrainingDeployTime = value; }
	}

	/// <summary>
	/// Only one hero can train at a time: this is a single-field equality check.
	/// </summary>
	public bool IsTrainingHero(long hiredID)
	{
		return (m_TrainingHiredID == hiredID);
	}
	#endregion Training Function

	#region Report Function
	public int PresentCount
	{
		get { return m_PresentCount; }
		set { m_PresentCount = value; }
	}

	public int DeployReportCount
	{
		get { return m_DeployReportCount; }
		set { m_DeployReportCount = value; }
	}

	public int PatrolReportCount
	{
		get { return m_PatrolReportCount; }
		set { m_PatrolReportCount = value; }
	}
	#endregion Report Function

	#region DispatchedHero
	/// <summary>
	/// Unlike IsDispatchingHero, only dispatches whose target is this territory count.
	/// </summary>
	public bool IsDispatchedHero(TerritoryHeroData heroData)
	{
		foreach (DispatchHeroData data in m_DispatchDataDict.Values)
		{
			if (data.HiredID == heroData.HiredID && data.TargetTerritoryID == m_TerritoryID)
			{
				return true;
			}
		}
		return false;
	}
	#endregion DispatchedHero

	#region 행궁 파견 부대가 영지에 존재하는 지 확인 - 특정 영지 방문 시 파견 부대 회수 금지
	/// <summary>
	/// Returns false for this territory itself; for any other ID, any stored dispatch targeting it
	/// gives true.
	/// </summary>
	public bool HasDispatchingHero(long targetTerritoryID)
	{
		if (targetTerritoryID == m_TerritoryID)
		{
			return false;
		}

		foreach (DispatchHeroData data in m_DispatchDataDict.Values)
		{
			if(data.TargetTerritoryID == targetTerritoryID)
			{
				return true;
			}
		}
		return false;
	}
	#endregion

	#region LandPopupHero
	/// <summary>
	/// The dictionary stores each ID as both key and value and is used as a set; a repeat ID only
	/// logs a warning.
	/// </summary>
	public void AddDispatchingHiredID(long hiredID)
	{
		if (m_DispatchingHiredIDDataDict.ContainsKey(hiredID) == true)
		{
			GL.Inst.DebugLogWarning("TerritoryData::AddDispatchingHiredID(" + hiredID.ToString() + ") key has already existed!");
			return;
		}

		m_DispatchingHiredIDDataDict.Add(hiredID, hiredID);
	}

	public void ClearDispatchingHiredID()
	{
		m_DispatchingHiredIDDataDict.Clear();
	}
	#endregion LandPopupHero

	#region HeroSkillNotifyData
	public void ClearHeroSkillNotifyData()
	{
		m_HeroSkillNotifyDataDict.Clear();
	}

	/// <summary>
	/// IDs not present are skipped, so a partly stale list is accepted.
	/// </summary>
	public void RemoveHeroSkillNotifyDataList(List<long> notiIDList)
	{
		foreach (long notiID in notiIDList)
		{
			if (m_HeroSkillNotifyDataDict.ContainsKey(notiID))
			{
				m_HeroSkillNotifyDataDict.Remove(notiID);
			}
		}
	}

	public void AddHeroSkillNotifyData(HeroSkillNotifyData data)
	{
		if (m_HeroSkillNotifyDataDict.ContainsKey(data.SkillNotifyID) == true)
		{
			GL.Inst.DebugLogWarning("TerritoryData::AddHeroSkillNotifyData(" + data.SkillNotifyID.ToString() + ") key has already existed!");
			return;
		}

		m_HeroSkillNotifyDataDict.Add(data.SkillNotifyID, data);
	}

	public HeroSkillNotifyData GetHeroSkillNotifyData(long SkillNotifyID)
	{
		HeroSkillNotifyData data = null;
		m_HeroSkillNotifyDataDict.TryGetValue(SkillNotifyID, out data);
		return data;
	}

	public List<HeroSkillNotifyData> GetHeroSkillNotifyDataList()
	{
		return new List<HeroSkillNotifyData>(m_HeroSkillNotifyDataDict.Values);
	}

	#endregion HeroSkillNotifyData

	#region HeroShrineExpData
	public void AddHeroShrineExpData(HeroShrineExpData data)
	{
		if (m_HeroShrineExpDataDict.ContainsKey(data.ExplorationID) == true)
		{
			GL.Inst.DebugLogWarning("TerritoryData::AddHeroShrineExpData(" + data.ExplorationID.ToString() + ") key has already existed!");
			return;
		}

		m_HeroShrineExpDataDict.Add(data.ExplorationID, data);
	}

	/// <summary>
	/// Also switches the status to Exploring. An unknown explorationID is ignored without a
	/// warning, unlike RemoveHeroShrineExpData.
	/// </summary>
	public void UpdateHeroShrineExpEndTimeData(long explorationID, DateTime endTime)
	{
		HeroShrineExpData data = null;
		if (m_HeroShrineExpDataDict.TryGetValue(explorationID, out data) == true)
		{
			data.ExplorationStatus = GLEnum.ExplorationStatus.Exploring;
			data.EndTime = endTime;
		}
	}

	public void RemoveHeroShrineExpData(long exploreationID)
	{
		if (m_HeroShrineExpDataDict.ContainsKey(exploreationID) == false)
		{
			GL.Inst.DebugLogWarning("TerritoryData::RemoveHeroShrineExpData(" + exploreationID.ToString() + ") key has not existed!");
			return;
		}
		
		m_HeroShrineExpDataDict.Remove(exploreationID);
	}

	public void ClearHeroShrineExpData()
	{
		m_HeroShrineExpDataDict.Clear();
	}

	#endregion HeroShrineExpData

	#region ArmCorpsData
	public void ClearArmCorpsData()
	{
		// A new object replaces the old one instead of clearing it, so references taken earlier
		// keep the old data. -1 marks no commander.
		m_ArmCorpsData = new ArmCorpsData();
		m_ArmCorpsData.Territory = this;
		m_ArmCorpsData.CommanderHiredID = -1;
	}

	public void ClearArmUnitInjuredData()
	{
		// AddArmUnitInjuredCount and the getters below work on whatever object this method last
		// created.
		m_ArmUnitInjuredData = new ArmCorpsData();
		m_ArmUnitInjuredData.Territory = this;
		m_ArmUnitInjuredData.CommanderHiredID = -1;
	}

	public void AddArmUnitInjuredCount(int unitType, long count)
	{
		m_ArmUnitInjuredData.AddArmUnitCount(unitType, count);
	}

	public long GetArmUnitInjuredCount(int unitType)
	{
		return m_ArmUnitInjuredData.GetArmUnitCount(unitType);
	}

	public List<int> GetArmUnitInjuredTypeList()
	{
		return m_ArmUnitInjuredData.GetArmUnitTypeList();
	}

	public ArmCorpsData GetArmUnitInjuredData()
	{
		return m_ArmUnitInjuredData;
	}

	#endregion ArmCorpsData

	#region NeighborLand ( 킹덤 이웃 영지 정보 )
	public void ClearNeighborKLandData()
	{
		m_NeighborLandDataDict.Clear();
	}

	public void AddNeighborKLandData(KingdomData.NeighborLandData data)
	{
		if (m_NeighborLandDataDict.ContainsKey(data.TerritoryID) == true)
		{
			GL.Inst.DebugLogWarning("TerritoryData::AddNeighborKLandData(" + data.TerritoryID.ToString() + ") key has already existed!");
			return;
		}

		m_NeighborLandDataDict.Add(data.TerritoryID, data);
	}

	/// <summary>
	/// Logs a warning and returns null when territoryID is not loaded.
	/// </summary>
	public KingdomData.NeighborLandData GetNeighborKLandData(long territoryID)
	{
		KingdomData.NeighborLandData data = null;
		if (m_NeighborLandDataDict.TryGetValue(territoryID, out data) == false)
		{
			GL.Inst.DebugLogWarning("TerritoryData::GetNeighborKLandData(" + territoryID.ToString() + "): key has not found!");
		}
		return data;
	}

	public List<KingdomData.NeighborLandData> GetNeighborKLandDataList()
	{
		// The list is a new container but its elements are the stored NeighborLandData objects, so
		// the trade fields set below change the stored entries. Those fields are written only when
		// a matching trade exists; otherwise earlier values remain.
		List<KingdomData.NeighborLandData> neiborLandDataList = new List<KingdomData.NeighborLandData>(m_NeighborLandDataDict.Values);
		foreach(KingdomData.NeighborLandData neighborLandData in neiborLandDataList)
		{
			TradeData sendTradeData = GetNeighborTradeData(neighborLandData, true);
			TradeData recvTradeData = GetNeighborTradeData(neighborLandData, false);

			if (sendTradeData != null)
			{
				neighborLandData.SendTradeStatus = sendTradeData.TradeStatus;
				neighborLandData.ProgressData = sendTradeData.ProgressValue;
			}
			
			if (recvTradeData != null)
			{
				neighborLandData.RecvTradeStatus = recvTradeData.TradeStatus;
			}
		}

		neiborLandDataList.Sort();
		return neiborLandDataList;
	}

	/// <summary>
	/// An unknown neighbor ID is ignored.
	/// </summary>
	public void UpdateNeighborKLandPreferData(long neigborTerriotoryID, int preperPoint)
	{
		KingdomData.NeighborLandData neighborLandData = null;
		m_NeighborLandDataDict.TryGetValue(neigborTerriotoryID, out neighborLandData);
		if (neighborLandData != null)
		{
			neighborLandData.PreferPoint = preperPoint;
		}
	}
	#endregion NeighborLand ( 킹덤 이웃 영지 정보 )

	#region Trade Kingdom Data
	#region TradeData
	public void ClearNeighborTradeData()
	{
		m_NeighborTradeDataDict.Clear();
	}

	public void AddNeighborTradeData(TradeData tradeData)
	{
		if (m_NeighborTradeDataDict.ContainsKey(tradeData.TradeID) == true)
		{
			GL.Inst.DebugLogWarning("TerritoryData::AddNeighborTradeData(" + tradeData.TradeID.ToString() + ") key has already existed!");
			return;
		}

		m_NeighborTradeDataDict.Add(tradeData.TradeID, tradeData);
	}

	public TradeData GetNeighborTradeData(long tradeID)
	{
		TradeData tradeData = null;
		m_NeighborTradeDataDict.TryGetValue(tradeID, out tradeData);
		return tradeData;
	}

	/// <summary>
	/// Scans in enumeration order. For sending, it returns the first trade whose RTerritoryID
	/// equals the neighbor's TerritoryID. For receiving, it stops at the first trade whose
	/// STerritoryID matches and returns it only if not Completed; a completed first match gives
	/// null without looking further.
	/// </summary>
	public TradeData GetNeighborTradeData(KingdomData.NeighborLandData neighborLand, bool isSendingData)
	{
		TradeData rstData = null;
		foreach (TradeData neighborData in m_NeighborTradeDataDict.Values)
		{
			if (isSendingData == true)
			{
				if (neighborLand.TerritoryID == neighborData.RTerritoryID)
				{
					rstData = neighborData;
					break;
				}
			}
			else
			{
				if (neighborLand.TerritoryID == neighborData.STerritoryID)
				{
					if (neighborData.TradeStatus != GLEnum.BuildingStatus.Completed)
					{
						rstData = neighborData;
					}
					break;
				}
			}
		}

		return rstData;
	}

	/// <summary>
	/// Removing an absent tradeID does nothing.
	/// </summary>
	public void RemoveNeighborTradeData(long tradeID)
	{
		m_NeighborTradeDataDict.Remove(tradeID);
	}

	public List<TradeData> GetNeighborTradeDataList()
	{
		return new List<TradeData>(m_NeighborTradeDataDict.Values);
	}

	/// <summary>
	/// Keeps trades whose RTerritoryID is this territory and whose status is not Completed.
	/// </summary>
	public List<TradeData> GetNeighborReceivingTradeDataList()
	{
		List<TradeData> rstTradeDataList = new List<TradeData>();
		List<TradeData> tradeDataList = GetNeighborTradeDataList();
		foreach (TradeData tradeData in tradeDataList)
		{
			if (tradeData.RTerritoryID == m_TerritoryID && tradeData.TradeStatus != GLEnum.BuildingStatus.Completed)
			{
				rstTradeDataList.Add(tradeData);
			}
		}
		return rstTradeDataList;
	}

	/// <summary>
	/// Same condition as GetNeighborReceivingTradeDataList, counted without building a result list.
	/// </summary>
	public int GetNeighborReceivingTradeDataListCount()
	{
		int count = 0;
		List<TradeData> tradeDataList = GetNeighborTradeDataList();
		foreach (TradeData tradeData in tradeDataList)
		{
			if (tradeData.RTerritoryID == m_TerritoryID && tradeData.TradeStatus != GLEnum.BuildingStatus.Completed)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// With no neighbor data loaded it falls back to m_TradePossibleCount. Otherwise it counts
	/// neighbors with no send trade and no pending receive trade. Example: three neighbors, one
	/// sending and one whose receive trade is Completed, gives 2.
	/// </summary>
	public int GetNeighborWaitTradeDataListCount()
	{
		int count = 0;
		if(m_NeighborLandDataDict.Count == 0)
		{
			return m_TradePossibleCount;
		}
		else
		{
			foreach (KingdomData.NeighborLandData neighborLand in m_NeighborLandDataDict.Values)
			{
				TradeData sendingTrade = GetNeighborTradeData(neighborLand, true);
				TradeData recvingTrade = GetNeighborTradeData(neighborLand, false);
				if (recvingTrade == null && sendingTrade == null)
				{
					count++;
				}
			}
		}
		return count;
	}
	#endregion TradeData

	#region TradePromoData
	public void ClearTradePromoData()
	{
		m_TradePromotionDataDict.Clear();
	}

	/// <summary>
	/// Keyed by TerritoryID, so one promotion entry per territory; later duplicates are dropped
	/// with a warning.
	/// </summary>
	public void AddTradePromoData(KingdomData.TradePromotionData data)
	{
		if (m_TradePromotionDataDict.ContainsKey(data.TerritoryID) == true)
		{
			GL.Inst.DebugLogWarning("TerritoryData::AddTradePromoData(" + data.TerritoryID.ToString() + ") key has already existed!");
			return;
		}
		m_TradePromotionDataDict.Add(data.TerritoryID, data);
	}

	public List<KingdomData.TradePromotionData> GetTradePromoDataList()
	{
		// Returns a sorted copy using the element type's default comparison; the dictionary is
		// unchanged.
		List<KingdomData.TradePromotionData> rstDataList = new List<KingdomData.TradePromotionData>(m_TradePromotionDataDict.Values);
		rstDataList.Sort();
		return rstDataList;
	}
	#endregion TradePromoData

	#region TradeStatusData
	public void ClearTradeStatusData()
	{
		m_TradeStatusDataDict.Clear();
	}

	/// <summary>
	/// Keyed by TerritoryID, keeping the first status entry per territory.
	/// </summary>
	public void AddTradeStatusData(KingdomData.TradeStatusData data)
	{
		if (m_TradeStatusDataDict.ContainsKey(data.TerritoryID) == true)
		{
			GL.Inst.DebugLogWarning("TerritoryData::AddTradeStatusData(" + data.TerritoryID.ToString() + ") key has already existed!");
			return;
		}

		m_TradeStatusDataDict.Add(data.TerritoryID, data);
	}

	public List<KingdomData.TradeStatusData> GetTradeStatusDataList()
	{
		List<KingdomData.TradeStatusData> rstDataList = new List<KingdomData.TradeStatusData>(m_TradeStatusDataDict.Values);
		rstDataList.Sort();
		return rstDataList;
	}
	#endregion TradeStatusData

	#region NeighborTaxLandData
	public void ClearNeighborTaxKLandData()
	{
		m_NeighborTaxLandDataDict.Clear();
	}

	/// <summary>
	/// Keyed by TerritoryID; a repeated territory keeps its first tax entry.
	/// </summary>
	public void AddNeighborTaxKLandData(KingdomData.NeighborTaxLandData data)
	{
		if (m_NeighborTaxLandDataDict.ContainsKey(data.TerritoryID) == true)
		{
			GL.Inst.DebugLogWarning("TerritoryData::AddNeighborTaxKLandData(" + data.TerritoryID.ToString() + ") key has already existed!");
			return;
		}

		m_NeighborTaxLandDataDict.Add(data.TerritoryID, data);
	}
	#endregion NeighborLandData
	#endregion Trade Kingdom Data
}
