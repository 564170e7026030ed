/*
 * Asks the server to delete the comment with m_CommentID and reports ResCode and DeleteResCode to
 * m_CallBack. No local comment list is changed here, so a shown list stays as it was until it is
 * fetched again.
 */
namespace Project.Network.Http {
	using UnityEngine;
	using System.Collections.Generic;
	
	[AddComponentMenu ("Project/Network/Http/Protocol/HeroCommentDelete")]
	public class HeroCommentDelete : ProtocolBase
	{
		
		public long m_CommentID;
		
		public HeroCommentDelete()
		{
		}
		
		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 1902;
			Dictionary<string, object> packet = new Dictionary<string, object>() 
			{ 
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
				{ "CommentID", m_CommentID },
			};
			return packet;
		}
		
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{			
			HeroCommentDeleteCBData cbData = new HeroCommentDeleteCBData()
			{
				ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING),
				DeleteResCode = JsonUtil.GetIntValue(dataDict, "DeleteResCode"),
			};
			
			m_CallBack(cbData);
	    }
	}
	
}
