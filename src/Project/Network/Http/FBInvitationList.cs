/*
 * Requests the invitation list with nothing but the protocol ID. The whole response goes to user
 * data for parsing, then the callback fires with only the general result code.
 */
namespace Project.Network.Http
{
	using UnityEngine;
	using System.Collections.Generic;

	[AddComponentMenu("Project/Network/Http/Protocol/FBInvitationList")]
	public class FBInvitationList : ProtocolBase
	{

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 1962;

			var req = new Dictionary<string, object>() {
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
			};

			return req;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			var cbData = new FBInvitationListCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			// The extraction runs before m_CallBack, so a callback that reads UserInfoData already
			// finds the new list.
			DM.Inst.UserInfoData.ExtractFBInvitationList(dataDict);
			m_CallBack(cbData);
		}
	}
}
