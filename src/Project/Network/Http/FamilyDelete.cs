/*
 * Sends a list of IDs to delete. Only when DeleteResCode is 0 does it remove the same IDs from the
 * cached family list, before calling back.
 */
namespace Project.Network.Http
{
	using UnityEngine;
	using System.Collections.Generic;

	[AddComponentMenu("Project/Network/Http/Protocol/FamilyDelete")]
	public class FamilyDelete : ProtocolBase
	{
		public List<long> m_FamilyIDList;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 2313;

			var req = new Dictionary<string, object>() {
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
				{ "RUserIDList", m_FamilyIDList },
			};

			return req;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			var cbData = new FamilyDeleteCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.DeleteResCode = JsonUtil.GetIntValue(dataDict, "DeleteResCode");
			if(cbData.DeleteResCode == 0){
				// The local list is pruned with the IDs that were sent, not IDs from the reply, so
				// m_FamilyIDList must stay unchanged until this response is handled.
				DM.Inst.UserInfoData.ExtractDeleteFamilyList(m_FamilyIDList);
			}
			m_CallBack(cbData);
		}
	}
}
