/*
 * Sends a request ID and a list of invitee IDs. It stores the invitation list that comes back and
 * reports both the general and the invite-specific result codes.
 */
namespace Project.Network.Http
{
	using UnityEngine;
	using System.Collections.Generic;

	[AddComponentMenu("Project/Network/Http/Protocol/FBInviteFriends")]
	public class FBInviteFriends : ProtocolBase
	{
		public long m_RequestID;
		public List<long> m_InviteeIDList;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 1961;

			var req = new Dictionary<string, object>() {
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
				{ "RequestID", m_RequestID },
				{ "FBInviteeIDList",  m_InviteeIDList},
			};
			return req;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			var cbData = new FBInviteFriendsCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.InviteResCode = JsonUtil.GetIntValue(dataDict, "InviteResCode");
			// The list is extracted whatever InviteResCode is, so the cache is refreshed from the
			// reply even when the invite itself failed.
			DM.Inst.UserInfoData.ExtractFBInvitationList(dataDict);
			m_CallBack(cbData);
		}
	}
}
