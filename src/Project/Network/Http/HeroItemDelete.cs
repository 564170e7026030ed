/*
 * Deletes counted items, optionally from a hired hero, then refreshes hit points, storage and the
 * hero's item list whatever the result. On success, pending transfer entries for the deleted items
 * are dropped before the item callback and m_CallBack run.
 */
namespace Project.Network.Http {
	using UnityEngine;
	using System.Collections.Generic;
	
	[AddComponentMenu ("Project/Network/Http/Protocol/HeroItemDelete")]
	public class HeroItemDelete : ProtocolBase
	{
		
		public long m_HiredID;
		public int m_DeleteType; // GLEnum.HeroItemDeleteType 리스트를 보고 온다.
		/// <summary>
		/// Maps item gained ID to the count to delete. It must be non-null when sending, and each
		/// pair becomes one {ItemGainedID, ItemCount} entry in DeleteItemList.
		/// </summary>
		public Dictionary<long, int> m_DeleteItemDict;
		
		public HeroItemDelete()
		{
		}
		
		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 3001;
			
			Dictionary<string, object> packet = new Dictionary<string, object>();
			
			List<object> deleteItemList = new List<object>();
			Dictionary<string, object> listInfo = null;
			foreach(long itemGainedID in m_DeleteItemDict.Keys)
			{
				listInfo = new Dictionary<string, object>();
				listInfo.Add("ItemGainedID", itemGainedID);
				listInfo.Add("ItemCount", m_DeleteItemDict[itemGainedID]);
				deleteItemList.Add(listInfo);
			}
			
			packet.Add(PROTOCOLID_KEYSTRING, m_HeaderID);
			packet.Add("HiredID", m_HiredID);
			packet.Add("DeleteType", m_DeleteType);
			packet.Add("DeleteItemList", deleteItemList); 
			
			return packet;
		}
		
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{			
			HeroItemDeleteCBData cbData = new HeroItemDeleteCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.DeleteResCode = JsonUtil.GetIntValue(dataDict, "DeleteResCode");
			
			TerritoryData territoryData = DM.Inst.UserInfoData.CurrTerritoryData;
			TerritoryHeroData territoryHeroData = territoryData.GetHeroData(m_HiredID);
			
			// -1 stands for no hero; the null check covers IDs that are not held locally.
			if(m_HiredID != -1 && territoryHeroData != null)
			{
				territoryHeroData.HitPoint = JsonUtil.GetIntValue(dataDict, "HitPoint");
			}
			
			
			DM.TerritoryDataExtractor.ExtractTerritoryStorageDataList(dataDict);
			DM.TerritoryDataExtractor.ExtractUpdateHeroItemDataList(territoryHeroData, dataDict);
			
			// Deleted IDs are removed from the transfer data only when such data exists. Only the
			// IDs are passed, not the deleted counts.
			if(cbData.DeleteResCode == 0 && territoryData.IsExistHeroItemTransData())
			{
				foreach(long itemgainedID in m_DeleteItemDict.Keys)
				{
					territoryData.RemoveHeroTransItemData(itemgainedID);
				}
			}
			
			if(territoryData.HeroItemDataUpdatedCallBack != null)
			{
				territoryData.HeroItemDataUpdatedCallBack();
			}

			m_CallBack(cbData);
	    }
    }
	
}
