/*
 * Approves a pending family request by sending a single ID. It reports the general and approve
 * result codes without changing any cached family data.
 */
namespace Project.Network.Http
{
	using UnityEngine;
	using System.Collections.Generic;

	[AddComponentMenu("Project/Network/Http/Protocol/FamilyApprove")]
	public class FamilyApprove : ProtocolBase
	{
		public long m_FamilyID;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 2311;

			var req = new Dictionary<string, object>() {
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
				{ "RUserID", m_FamilyID },
			};

			return req;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			var cbData = new FamilyApproveCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.ApproveResCode = JsonUtil.GetIntValue(dataDict, "ApproveResCode");

			m_CallBack(cbData);
		}
	}
}
