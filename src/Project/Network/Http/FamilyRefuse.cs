/*
 * Refuses a pending family request by sending one ID and reports the general and refuse result
 * codes. No cached family data is touched.
 */
namespace Project.Network.Http
{
	using UnityEngine;
	using System.Collections.Generic;

	[AddComponentMenu("Project/Network/Http/Protocol/FamilyRefuse")]
	public class FamilyRefuse : ProtocolBase
	{
		public long m_FamilyID;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 2312;

			var req = new Dictionary<string, object>() {
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
				{ "RUserID", m_FamilyID },
			};

			return req;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			var cbData = new FamilyRefuseCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.RefuseResCode = JsonUtil.GetIntValue(dataDict, "RefuseResCode");

			m_CallBack(cbData);
		}
	}
}
