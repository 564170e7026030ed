/*
 * Posts a comment with the given text on a hero and passes both the common and the
 * comment-specific result codes to m_CallBack, without updating any local data.
 */
namespace Project.Network.Http {
	using UnityEngine;
	using System.Collections.Generic;
	
	[AddComponentMenu ("Project/Network/Http/Protocol/HeroComment")]
	public class HeroComment : ProtocolBase
	{
		
		public int m_HeroID;
		public string m_Contents;
		
		public HeroComment()
		{
		}
		
		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 1901;
			Dictionary<string, object> packet = new Dictionary<string, object>() 
			{ 
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
				{ "HeroID", m_HeroID },
				{ "Contents", m_Contents },
			};
			return packet;
		}
		
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{			
			// ResCode is the common result and CommentResCode the outcome of the comment itself;
			// both are only read here and left to the caller to act on.
			HeroCommentCBData cbData = new HeroCommentCBData()
			{
				ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING),
				CommentResCode = JsonUtil.GetIntValue(dataDict, "CommentResCode"),
			};
			
			m_CallBack(cbData);
	    }
	}
	
}
