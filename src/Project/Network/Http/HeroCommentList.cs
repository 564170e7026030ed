/*
 * Fetches one page of comments for a hero, or its top comments when m_PageIndex is -1. The
 * comments are parsed into the shared hero comment data before m_CallBack receives the per-page
 * and total counts.
 */
namespace Project.Network.Http {
	using UnityEngine;
	using System.Collections.Generic;
	
	[AddComponentMenu ("Project/Network/Http/Protocol/HeroCommentList")]
	public class HeroCommentList : ProtocolBase
	{
		
		public int m_HeroID;
		public long m_PageIndex;
		
		public HeroCommentList()
		{
		}
		
		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 1900;
			Dictionary<string, object> packet = new Dictionary<string, object>() 
			{ 
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
				{ "HeroID", m_HeroID },
				{ "PageIndex", m_PageIndex },
			};
			return packet;
		}
		
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{			
			HeroCommentListCBData cbData = new HeroCommentListCBData()
			{
				ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING),
				CountPerPage = JsonUtil.GetIntValue(dataDict, "CountPerPage"),
				CommentCount = JsonUtil.GetLongValue(dataDict, "CommentCount"),
			};
			
			// -1 selects ParseTopUserCommentList; any other value, including 0, is treated as a
			// regular page and parsed into the user comment list.
			if(m_PageIndex == -1)
			{
				DM.Inst.HeroCommentData.ParseTopUserCommentList(dataDict);
			}
			else
			{
				DM.Inst.HeroCommentData.ParseUserCommentList(dataDict);
			}
			
			m_CallBack(cbData);
	    }
	}
	
}
