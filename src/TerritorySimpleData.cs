/*
 * Keeps a light summary of the player's territories and of which hired heroes are busy.
 * ExtractTerritorySimpleData clears everything and rebuilds it from a server dictionary. It makes
 * one TerrInfoData per territory, with its address, patrol heroes, building-deployed heroes and
 * training hero, and also fills a set of dispatching hero IDs. Queries then ask each territory or
 * the set whether a hero is patrolling, deployed, training or dispatched. TerrInfoData also sorts
 * territories by the sort order in the config.
 */
using UnityEngine;
using System.Collections.Generic;

public class TerritorySimpleData {

	public class TerrInfoData : System.IComparable<TerrInfoData> {
		long m_TerritoryID;
		string m_NameValue;
		long m_LordHeroHiredID;
		int m_WorldAddress;
		long m_KingdomAddress;
		int m_LandID;
		GLEnum.KingdomLandType m_LandType;
		
		List<long> m_PatrolHiredIDList;
		Dictionary<long, GLEnum.BuildingType> m_BuildDeployHeroHiredIDDict;

		long m_HeroTrainingHiredID;

		public TerrInfoData() 
		{
			m_PatrolHiredIDList = new List<long>();
			m_BuildDeployHeroHiredIDDict = new Dictionary<long, GLEnum.BuildingType>();
		}
		
		public long TerritoryID{ get{ return m_TerritoryID; } set{ m_TerritoryID = value; }}
		public string NameValue{ get{ return m_NameValue; } set{ m_NameValue = value; }}
		/// <summary>
		/// Name is formatted from the stored value on each read, not cached.
		/// </summary>
		public string Name { get{ return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents(m_NameValue); } }
		public long LordHeroHiredID{ get{ return m_LordHeroHiredID; } set{ m_LordHeroHiredID = value; }}
		public int WorldAddress{ get{ return m_WorldAddress; } set{ m_WorldAddress = value; }} 
		public long KingdomAddress{ get{ return m_KingdomAddress; } set{ m_KingdomAddress = value; }}
		public int LandID{ get{ return m_LandID; } set{ m_LandID = value; }}
		public GLEnum.KingdomLandType LandType{ get{ return m_LandType; } set{ m_LandType = value; }}
		public string Address { get{ return StringUtil.GetKingdomLandAddressString(WorldAddress, KingdomAddress, LandID); } }
		public List<long> PatrolHiredIDList { get{ return m_PatrolHiredIDList; } set{ m_PatrolHiredIDList = value; }}
		Dictionary<long, GLEnum.BuildingType> BuildDeployHeroHiredIDDict { get{ return m_BuildDeployHeroHiredIDDict; } set{ m_BuildDeployHeroHiredIDDict = value; }}
		public long HeroTrainingHiredID{ get{ return m_HeroTrainingHiredID; } set{ m_HeroTrainingHiredID = value;}}

		public bool IsPatrolHero(long hiredID) {
			return m_PatrolHiredIDList.Contains(hiredID);
		}

		/// <summary>
		/// A hero with no building entry gets BuildingType.None, which IsReadyHero also uses to
		/// mean "not deployed".
		/// </summary>
		public GLEnum.BuildingType GetDeployBuildingType(long hiredID) {
			GLEnum.BuildingType buildingType = GLEnum.BuildingType.None;
			if(m_BuildDeployHeroHiredIDDict.TryGetValue(hiredID, out buildingType) == true) {
				return buildingType;
			}
			return GLEnum.BuildingType.None;
		}

		public bool IsTrainingHero(long hiredID) {
			return (m_HeroTrainingHiredID == hiredID);
		}

		/// <summary>
		/// A hero is ready only when this territory has it in no building, no patrol and no
		/// training.
		/// </summary>
		public bool IsReadyHero(long hiredID) {
			return (GetDeployBuildingType(hiredID) == GLEnum.BuildingType.None && IsPatrolHero(hiredID) == false && IsTrainingHero(hiredID) == false);
		}

		/// <summary>
		/// Duplicate IDs are logged and ignored, so the list holds each hero once.
		/// </summary>
		public void AddPatrolHiredID(long hiredID) {
			if(m_PatrolHiredIDList.Contains(hiredID)) {
				GL.Inst.DebugLogWarning("TerritorySimpleData::TerrInfoData:: AddPatrolHiredID :: " + hiredID + " is already exist.");
				return;
			}
			
			m_PatrolHiredIDList.Add(hiredID);
		}

		public void AddDeployHiredID(long hiredID, GLEnum.BuildingType buildingType) {
			if(m_BuildDeployHeroHiredIDDict.ContainsKey(hiredID)) {
				GL.Inst.DebugLogWarning("TerritorySimpleData::TerrInfoData:: AddDeployHiredID :: Building::" + buildingType + " HiredID :" + hiredID + " is already exist.");
				return;
			}

			m_BuildDeployHeroHiredIDDict.Add(hiredID, buildingType);
		}

		/// <summary>
		/// Sort keys come from the config at each call. The negated reversed compare gives
		/// ascending order. Example: KingdomAddress 5 vs 7 gives -(7.CompareTo(5)) = -1, so 5 sorts
		/// first. Ties move on to the next address part and then to LandID.
		/// </summary>
		public int CompareTo(TerrInfoData other) {
			switch((GLEnum.SortOrderKingdom)DM.Inst.ConfigData.GetSortOrder(GLEnum.SortOrderType.Kingdom)) {
				case GLEnum.SortOrderKingdom.KingdomAddress:
					if(KingdomAddress != other.KingdomAddress) { return -other.KingdomAddress.CompareTo(KingdomAddress); }
					if(WorldAddress != other.WorldAddress) { return -other.WorldAddress.CompareTo(WorldAddress); }
					return -other.LandID.CompareTo(LandID);
				case GLEnum.SortOrderKingdom.WorldAddress:
					if(WorldAddress != other.WorldAddress) { return -other.WorldAddress.CompareTo(WorldAddress); }
					if(KingdomAddress != other.KingdomAddress) { return -other.KingdomAddress.CompareTo(KingdomAddress); }
					return -other.LandID.CompareTo(LandID);
				case GLEnum.SortOrderKingdom.TerritoryName:
					// String comparison of the formatted names.
					return Name.CompareTo(other.Name);
				case GLEnum.SortOrderKingdom.None: 
				// None, CreateDate and any other value order by TerritoryID.
				case GLEnum.SortOrderKingdom.CreateDate: return TerritoryID.CompareTo(other.TerritoryID);
			}
			
			return TerritoryID.CompareTo(other.TerritoryID);
		}
	}
	
	Dictionary<long, TerrInfoData> m_TerritoryDataDict;

	HashSet<long> m_DispatchingHiredIDHashSet;

	public TerritorySimpleData()
	{
		m_TerritoryDataDict = new Dictionary<long, TerrInfoData>();
		m_DispatchingHiredIDHashSet = new HashSet<long>();
	}

	/// <summary>
	/// Adding a hero already in the set does nothing.
	/// </summary>
	public void AddDispatchHiredID(long hiredID) {
		if(m_DispatchingHiredIDHashSet.Contains(hiredID)) {
			// already exist
			return;
		}
		
		m_DispatchingHiredIDHashSet.Add(hiredID);
	}
	
	/// <summary>
	/// Removing an ID that is not in the set does nothing.
	/// </summary>
	public void RemoveDispatchHiredID(long hiredID) {
		if(m_DispatchingHiredIDHashSet.Contains(hiredID)) {
			m_DispatchingHiredIDHashSet.Remove(hiredID);
		}
	}

	public bool IsDispatchHero(long hiredID) {
		return m_DispatchingHiredIDHashSet.Contains(hiredID);
	}

	/// <summary>
	/// True if any territory reports the hero as not ready. This includes patrol and training as
	/// well as building deployment; dispatch is not checked here.
	/// </summary>
	public bool IsDeployHero(long hiredID) {
		foreach(TerrInfoData terrInfoData in m_TerritoryDataDict.Values) {
			// each territory
			if(terrInfoData.IsReadyHero(hiredID) == false) {
				return true;
			}
		}
		return false;
	}

	public List<long> GetTerritoryIDList() {
		return new List<long>(m_TerritoryDataDict.Keys);
	}

	/// <summary>
	/// Returns null for an unknown territory ID.
	/// </summary>
	public TerrInfoData GetTerrInfoData(long terrID) {
		TerrInfoData terrInfoData = null;
		
		m_TerritoryDataDict.TryGetValue(terrID, out terrInfoData);
		
		return terrInfoData;
	}
	
	/// <summary>
	/// For duplicate territory IDs the first entry is kept and later ones are dropped.
	/// </summary>
	void AddTerrInfoData(TerrInfoData infoData) {
		if(m_TerritoryDataDict.ContainsKey(infoData.TerritoryID) == true) {
			return;
		}
		
		m_TerritoryDataDict.Add(infoData.TerritoryID, infoData);
	}

	void ClearTerritorySimpleData() {
		m_TerritoryDataDict.Clear();
		m_DispatchingHiredIDHashSet.Clear();
	}

	public void ExtractTerritorySimpleData(Dictionary<string,object> dataDict) {
		// Everything is cleared first, so this call fully replaces the previous data.
		ClearTerritorySimpleData();
		
		List<object> ownTerritoryListObject = JsonUtil.GetListValue(dataDict, "TerritoryList");

		TerrInfoData terrInfoData = null;
		foreach(Dictionary<string, object> tempDataDict in ownTerritoryListObject) {
			terrInfoData = new TerrInfoData();
			
			terrInfoData.TerritoryID = JsonUtil.GetLongValue(tempDataDict, "TerritoryID");
			terrInfoData.NameValue = JsonUtil.GetStringValue(tempDataDict, "TerritoryNameValue");
			terrInfoData.LordHeroHiredID = JsonUtil.GetLongValue(tempDataDict, "LordHeroHiredID");
			terrInfoData.WorldAddress = JsonUtil.GetIntValue(tempDataDict, "WorldAddress");
			terrInfoData.KingdomAddress = JsonUtil.GetLongValue(tempDataDict, "KingdomAddress");
			terrInfoData.LandID = JsonUtil.GetIntValue(tempDataDict, "LandID");
			terrInfoData.LandType = (GLEnum.KingdomLandType)JsonUtil.GetIntValue(tempDataDict, "LandType");
			
			List<object> patrolList = JsonUtil.GetListValue(tempDataDict, "HeroPatrolList");
			// Each list element is unboxed to long, so it must be a boxed long.
			foreach(long hiredID in patrolList) {
				terrInfoData.AddPatrolHiredID(hiredID);
			}
			
			List<object> buildingList = JsonUtil.GetListValue(tempDataDict, "LandList");
			foreach(Dictionary<string, object> buildingData in buildingList) {
				GLEnum.BuildingType buildingType = (GLEnum.BuildingType)JsonUtil.GetIntValue(buildingData, "BuildingType");
				// The hired ID is read with GetLongValue, so an ID past the int range is read as
				// the full value.
				long buildingHiredID = JsonUtil.GetLongValue(buildingData, "HiredID");
				
				terrInfoData.AddDeployHiredID(buildingHiredID, buildingType);
			}
			// -1 is passed as the default when the key is missing, so IsTrainingHero matches -1 in
			// that case.
			terrInfoData.HeroTrainingHiredID = JsonUtil.GetLongValue(tempDataDict, "HeroTrainingHiredID", -1);

			AddTerrInfoData(terrInfoData);		
		}
		
		List<object> dispatchingHiredIDListObject = JsonUtil.GetListValue(dataDict, "DispatchingHiredIDList");
		// Dispatching IDs are global, not per territory, and duplicates collapse in the set.
		foreach(long hiredID in dispatchingHiredIDListObject) {
			AddDispatchHiredID(hiredID);
		}
	}	
}
