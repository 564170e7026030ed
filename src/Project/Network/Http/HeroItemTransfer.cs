/*
 * Moves items between storage, a hired hero's equipment and the inventory. The request sends three
 * lists of slot moves. The reply refreshes hit points, storage and the hero's items, then clears
 * the pending transfer data. The same clear and the same two callbacks also run on a server error,
 * so pending transfer state is dropped after either kind of reply.
 */
namespace Project.Network.Http {
	using UnityEngine;
	using System.Collections.Generic;
	
	[AddComponentMenu ("Project/Network/Http/Protocol/HeroItemTransfer")]
	public class HeroItemTransfer : ProtocolBase
	{
		
		public long m_HiredID;
		/// <summary>
		/// Must be non-null: it is enumerated without a check, unlike m_ItemList and m_InvenList.
		/// </summary>
		public List<HeroTransItemInfoData> m_ItemStoreList; // 장비 보관함
		public List<HeroTransItemInfoData> m_ItemList;		// 장비 목록
		public List<HeroTransItemInfoData> m_InvenList; //인벤
		
		public HeroItemTransfer()
		{
		}
		
		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 3000;
			
			Dictionary<string, object> packet = new Dictionary<string, object>();
			
			List<object> itemStorageList = new List<object>();
			List<object> itemList = new List<object>();
			List<object> invenList = new List<object>();
			Dictionary<string, object> listInfo = null;
			foreach(HeroTransItemInfoData heroTransItemInfoData in m_ItemStoreList)
			{
				listInfo = new Dictionary<string, object>();
				listInfo.Add("ItemGainedID", heroTransItemInfoData.ItemGainedID);
				listInfo.Add("SlotID", heroTransItemInfoData.SlotID);
				listInfo.Add("ItemCount", heroTransItemInfoData.ItemCount);
				itemStorageList.Add(listInfo);
			}

			// A null list is sent as an empty one, so the packet always carries all three list
			// keys.
			if(m_ItemList != null)
			{
				foreach(HeroTransItemInfoData item in m_ItemList)
				{
					listInfo = new Dictionary<string, object>();
					listInfo.Add("ItemGainedID", item.ItemGainedID);
					listInfo.Add("SlotID", item.SlotID);
					listInfo.Add("ItemCount", item.ItemCount);
					itemList.Add(listInfo);
				}
			}

			if(m_InvenList != null)
			{
				foreach(HeroTransItemInfoData item in m_InvenList)
				{
					listInfo = new Dictionary<string, object>();
					listInfo.Add("ItemGainedID", item.ItemGainedID);
					listInfo.Add("SlotID", item.SlotID);
					listInfo.Add("ItemCount", item.ItemCount);
					invenList.Add(listInfo);
				}
			}
			
			packet.Add(PROTOCOLID_KEYSTRING, m_HeaderID);
			packet.Add("HiredID", m_HiredID);
			packet.Add("ItemStorageList", itemStorageList); 
			packet.Add("ItemList", itemList);
			packet.Add("InvenList", invenList);
			
			return packet;
		}
		
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{			
			HeroItemTransferCBData cbData = new HeroItemTransferCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.TransResCode = JsonUtil.GetIntValue(dataDict, "TransResCode");
			
			TerritoryData territoryData = DM.Inst.UserInfoData.CurrTerritoryData;
			
			TerritoryHeroData territoryHeroData = territoryData.GetHeroData(m_HiredID);
			// -1 stands for no hero; the null check covers a hero that is not held locally.
			if(m_HiredID != -1 && territoryHeroData != null)
			{
				territoryHeroData.HitPoint = JsonUtil.GetIntValue(dataDict, "HitPoint");
			}
			
			DM.TerritoryDataExtractor.ExtractTerritoryStorageDataList(dataDict);
			DM.TerritoryDataExtractor.ExtractUpdateHeroItemDataList(territoryHeroData, dataDict);
			
			// Cleared regardless of TransResCode, and only after the new item data has been
			// extracted.
			territoryData.ClearHeroTransItemDataList();
			
			if(territoryData.HeroItemDataUpdatedCallBack != null)
			{
				territoryData.HeroItemDataUpdatedCallBack();
			}
			
			if(territoryData.HeroDataUpdatedCallBack != null)
			{
				territoryData.HeroDataUpdatedCallBack();
			}
			
			m_CallBack(cbData);
	    }
		
		/// <summary>
		/// On a server error, the pending transfer data is dropped and item and hero listeners are
		/// notified while the local item data stays as it was. The base error handling then runs
		/// last.
		/// </summary>
		protected override void ProcessServerError(CommonCBData cbData)
		{
			TerritoryData territoryData = DM.Inst.UserInfoData.CurrTerritoryData;
			territoryData.ClearHeroTransItemDataList();
			
			if(territoryData.HeroItemDataUpdatedCallBack != null)
			{
				territoryData.HeroItemDataUpdatedCallBack();
			}
			
			if(territoryData.HeroDataUpdatedCallBack != null)
			{
				territoryData.HeroDataUpdatedCallBack();
			}
			
			base.ProcessServerError(cbData);
		}
    }
	
}
