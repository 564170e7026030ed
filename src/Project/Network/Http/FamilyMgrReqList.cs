/*
 * Requests one page of pending family requests by page index and passes the reply to user data for
 * parsing. It returns the page size and the total request count with the result code.
 */
namespace Project.Network.Http
{
	using UnityEngine;
	using System.Collections.Generic;

	[AddComponentMenu("Project/Network/Http/Protocol/FamilyMgrReqList")]
	public class FamilyMgrReqList : ProtocolBase
	{
		public int m_PageIndex;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 2302;

			var req = new Dictionary<string, object>() {
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
				{ "PageIndex", m_PageIndex },
			};

			return req;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			var cbData = new FamilyMgrReqListCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.CountPerPage = JsonUtil.GetIntValue(dataDict, "CountPerPage");
			// The total arrives under "FamilyRequestCount", not under the "FamilyCount" key that
			// the family list replies use.
			cbData.FamilyRequestCount = JsonUtil.GetLongValue(dataDict, "FamilyRequestCount");
			DM.Inst.UserInfoData.ExtractFamilyMgrReqList(dataDict);
			m_CallBack(cbData);
		}
	}
}
