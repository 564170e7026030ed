/*
 * Saves a corps setup (master hero, flag, formation and the hero at each position) and, on
 * success, rebuilds the local corps record. When a master is given, the troops of the master and
 * of every position hero are gathered onto the master and cleared from the others. The troop,
 * corps and hero callbacks fire only on success, before m_CallBack gets the result.
 */
namespace Project.Network.Http {
	using UnityEngine;
	using System.Collections.Generic;
	
	[AddComponentMenu ("Project/Network/Http/Protocol/HeroCorpsAssign")]
	public class HeroCorpsAssign : ProtocolBase
	{
		public long m_CorpsID;
		public long m_MasterHiredID;
		public int m_CorpsFlagID;
		public int m_FormationID;
		/// <summary>
		/// Maps position ID to hired ID. It must be non-null when sending, because
		/// MakeSendingPacket enumerates it without a check.
		/// </summary>
		public Dictionary<int, long> m_CorpsHeroDict;
		
		public HeroCorpsAssign()
		{
		}
		
		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 3010;
			
			Dictionary<string, object> packet = new Dictionary<string, object>();
			
			List<object> PositionList = new List<object>();
			Dictionary<string, object> listInfo = null;
			// Each entry becomes one {PositionID, HiredID} object in PositionList, in the
			// dictionary's enumeration order.
			foreach(int positionID in m_CorpsHeroDict.Keys)
			{
				listInfo = new Dictionary<string, object>();
				listInfo.Add("PositionID", positionID);
				listInfo.Add("HiredID", m_CorpsHeroDict[positionID]);
				PositionList.Add(listInfo);
			}
			
			packet.Add(PROTOCOLID_KEYSTRING, m_HeaderID);
			packet.Add("CorpsID", m_CorpsID);
			packet.Add("MasterHiredID", m_MasterHiredID);
			packet.Add("CorpsFlagID", m_CorpsFlagID);
			packet.Add("FormationID", m_FormationID);
			packet.Add("PositionList", PositionList);
			
			return packet;
		}
		
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			HeroCorpsAssignCBData cbData = new HeroCorpsAssignCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.AssignResCode = JsonUtil.GetIntValue(dataDict, "AssignResCode");
			
			if(cbData.AssignResCode == 0)
			{
				TerritoryData territoryData = DM.Inst.UserInfoData.CurrTerritoryData;
				
				HeroCorpsData corpsData = new HeroCorpsData();
				// Only CorpsID and CreatedTime come from the server; the other fields are copied
				// from this request, so they must still hold the values that were sent.
				corpsData.CorpsID = JsonUtil.GetLongValue(dataDict, "CorpsID");
				corpsData.CreatedTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "CreatedTime"));
				corpsData.MasterHiredID = m_MasterHiredID;
				corpsData.CorpsFlagID = m_CorpsFlagID;
				corpsData.FormationID = m_FormationID;
				
				// With no master (-1), the corps is stored without positions and no troops move.
				if(m_MasterHiredID == -1)
				{
					territoryData.UpdateHeroCorpsData(corpsData);
				}
				else
				{
					foreach(int positionID in m_CorpsHeroDict.Keys)
					{
						corpsData.AddPositionData(positionID, m_CorpsHeroDict[positionID]);
					}
					
					// Collects troop counts per unit type: the master's first, then those of each
					// position hero found locally.
					ArmCorpsTempData armCorpsTempData = new ArmCorpsTempData();
					armCorpsTempData.Territory = territoryData;
					
					TerritoryHeroData masterHeroData = territoryData.GetHeroData(m_MasterHiredID);
					if(masterHeroData != null)
					{
						foreach(int unitType in masterHeroData.GetArmUnitTypeList())
						{
							armCorpsTempData.AddArmUnitCount(unitType, masterHeroData.GetArmUnitCount(unitType));
						}
					}

					TerritoryHeroData heroData = null;
					// If the master's hired ID also appears as a position, its list is cleared
					// here and then refilled from the totals below.
					foreach(long hiredID in m_CorpsHeroDict.Values)
					{
						heroData = territoryData.GetHeroData(hiredID);
						if(heroData != null)
						{
							foreach(int unitType in heroData.GetArmUnitTypeList())
							{
								armCorpsTempData.AddArmUnitCount(unitType, heroData.GetArmUnitCount(unitType));
							}
							
							// This runs only when GetHeroData found the hero.
							heroData.ClearArmUnitList();
						}
					}

					// Skipped when the master hero is not found locally.
					if(masterHeroData != null)
					{
						// The master's list is cleared and refilled from the collected totals, so
						// it ends up holding all gathered troops.
						masterHeroData.ClearArmUnitList();
						foreach(int unitType in armCorpsTempData.GetArmUnitTypeList())
						{
							masterHeroData.SetArmUnitCount(unitType, armCorpsTempData.GetArmUnitCount(unitType));
						}
					}
					
					// The corps record is stored after the troops move, so both are current when
					// the callbacks below run.
					territoryData.UpdateHeroCorpsData(corpsData);
				}
				
				if(territoryData.ArmUnitCountUpdatedCallBack != null)
				{
					territoryData.ArmUnitCountUpdatedCallBack();
				}
				
				if(territoryData.HeroCorpsDataUpdateCallBack != null)
				{
					territoryData.HeroCorpsDataUpdateCallBack();
				}

				if(territoryData.HeroDataUpdatedCallBack != null)
				{
					territoryData.HeroDataUpdatedCallBack();
				}
			}
			
			m_CallBack(cbData);
		}
	}
	
}
