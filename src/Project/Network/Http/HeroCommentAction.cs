/*
 * Sends an action of type m_ActionType on the comment with m_CommentID. It returns the common and
 * action result codes through m_CallBack and leaves local data untouched.
 */
namespace Project.Network.Http {
	using UnityEngine;
	using System.Collections.Generic;
	
	[AddComponentMenu ("Project/Network/Http/Protocol/HeroCommentAction")]
	public class HeroCommentAction : ProtocolBase
	{
		
		public long m_CommentID;
		public GLEnum.HeroCommentActionType m_ActionType;
		
		public HeroCommentAction()
		{
		}
		
		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 1903;
			// The action enum is sent as its integer value, so client and server enum numbering
			// must agree.
			Dictionary<string, object> packet = new Dictionary<string, object>() 
			{ 
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
				{ "CommentID", m_CommentID },
				{ "ActionType", (int)m_ActionType },
			};
			return packet;
		}
		
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{			
			HeroCommentActionCBData cbData = new HeroCommentActionCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.ActionResCode = JsonUtil.GetIntValue(dataDict, "ActionResCode");
			
			m_CallBack(cbData);
	    }
	}
	
}
