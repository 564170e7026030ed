/*
 * Uses an item, optionally on a hired hero, and applies the outcome. Hit points, storage and the
 * hero's inventory are refreshed on every reply. On success, the reward is set and the server's
 * KeyGroupList chooses which further parts of the reply are parsed. The item and hero callbacks
 * then fire before m_CallBack receives the result.
 */
namespace Project.Network.Http {
	using UnityEngine;
	using System;
	using System.Collections.Generic;
	
	[AddComponentMenu ("Project/Network/Http/Protocol/HeroItemConsume")]
	public class HeroItemConsume : ProtocolBase
	{
		
		public long m_HiredID;
		/// <summary>
		/// The item being used. It is read only on success, where it must be non-null because its
		/// ItemType is checked.
		/// </summary>
		public HeroItemData m_HeroItemData;
		public long m_ItemGainedID;
		public int m_ConsumeType;
		public int m_ItemCount;
		private HeroItemData heroItemData;

		
		public HeroItemConsume()
		{
		}
		
		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 3002;
			Dictionary<string, object> packet = new Dictionary<string, object>() 
			{ 
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
				{ "HiredID", m_HiredID },
				{ "ItemGainedID", m_ItemGainedID },
				{ "ConsumeType", m_ConsumeType },
				{ "ItemCount", m_ItemCount },
			};
			return packet;
		}
		
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			HeroItemConsumeCBData cbData = new HeroItemConsumeCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.ConsumeResCode = JsonUtil.GetIntValue(dataDict, "ConsumeResCode");
			
			TerritoryData territoryData = DM.Inst.UserInfoData.CurrTerritoryData;
			
			TerritoryHeroData heroData = territoryData.GetHeroData(m_HiredID);
			if(m_HiredID != -1 && heroData != null)
			{
				heroData.HitPoint = JsonUtil.GetIntValue(dataDict, "HitPoint");
			}
			
			DM.TerritoryDataExtractor.ExtractTerritoryStorageDataList(dataDict);
			DM.TerritoryDataExtractor.ExtractUpdateHeroInvenItemDataList(heroData, dataDict);
			
			if(cbData.ConsumeResCode == 0)
			{
				cbData.UseHeroItemData = m_HeroItemData;
				
				// An item that is not a random type is its own reward. Random hero and random item
				// types leave the reward to the KeyGroupList handling below.
				if(m_HeroItemData.ItemType != GLEnum.ItemType.RandomHero && 
					m_HeroItemData.ItemType != GLEnum.ItemType.RandomItem)
				{
					cbData.RewardHeroItemData = m_HeroItemData;
					{
						DM.Inst.UserInfoData.ExtractHeroItemRewardData(m_HeroItemData);
					}
				}

					
				List<object> KeyGroupList = JsonUtil.GetListValue(dataDict, "KeyGroupList");
				// Each entry must be a string naming a GLEnum.InfoUpdateType member, because the
				// foreach casts every element to string and Enum.Parse throws on an unknown name.
				// Names without a case below are parsed and ignored.
				foreach(string updateTypeStr in KeyGroupList)
				{
					GLEnum.InfoUpdateType updateType = (GLEnum.InfoUpdateType)Enum.Parse(typeof(GLEnum.InfoUpdateType), updateTypeStr);
					switch(updateType)
					{
					case GLEnum.InfoUpdateType.ShopItem:
						DM.TerritoryDataExtractor.ExtractItemUsingDataList(dataDict);
						break;
						
					case GLEnum.InfoUpdateType.TerrResource:
						DM.TerritoryDataExtractor.ExtractResourceData(dataDict);
						break;
						
					case GLEnum.InfoUpdateType.Quest:
						// A QuestID of -1 or lower means no quest, and cbData.UserQuestData stays
						// unset.
						int questID = JsonUtil.GetIntValue(dataDict, "QuestID");
						if(questID > -1)
						{
							UserQuestData userQuestData = new UserQuestData();
							userQuestData.QuestData = DM.Inst.GetQuestData(questID);
							userQuestData.MissionID = JsonUtil.GetIntValue(dataDict, "MissionID");
							userQuestData.ProgressType = GLEnum.QuestProgressType.Ordered;
							userQuestData.UserInfoData = DM.Inst.UserInfoData;
							userQuestData.OrderedID = JsonUtil.GetLongValue(dataDict, "OrderedID");
							userQuestData.MissionStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "MissionStartTime"));
							cbData.UserQuestData = userQuestData;
						}
						break;
						
					case GLEnum.InfoUpdateType.Message:
						DM.Inst.UserInfoData.ExtractUserMessageCount(dataDict);
						break;
						
					// This replaces RewardHeroItemData with the item whose ItemID the server
					// returned, so the caller sees the gained item rather than the one that was
					// used.
					case GLEnum.InfoUpdateType.RandomItem:
						DM.TerritoryDataExtractor.ExtractItemUsingDataList(dataDict);
						DM.TerritoryDataExtractor.ExtractHeroGainedItemDataList(dataDict);
						
						int ItemID = JsonUtil.GetIntValue(dataDict, "ItemID");
						HeroItemData gainedHeroItemData = DM.Inst.GetHeroItemData(ItemID);
						cbData.RewardHeroItemData = gainedHeroItemData;
						DM.Inst.UserInfoData.ExtractHeroItemRewardData(gainedHeroItemData);
						break;
						
					// Only the hero ID is passed back; no local hero data is added here.
					case GLEnum.InfoUpdateType.RandomHero:
						cbData.HeroID = JsonUtil.GetIntValue(dataDict, "HeroID");
						break;
					}
				}
			}
			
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
    }
	
}
