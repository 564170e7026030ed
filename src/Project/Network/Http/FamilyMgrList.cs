/*
 * Requests one page of the managed family list by page index and hands the reply to user data for
 * parsing. The page size and total family count are returned alongside the result code.
 */
namespace Project.Network.Http
{
	using UnityEngine;
	using System.Collections.Generic;

	[AddComponentMenu("Project/Network/Http/Protocol/FamilyMgrList")]
	public class FamilyMgrList : ProtocolBase
	{
		public int m_PageIndex;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 2301;

			var req = new Dictionary<string, object>() {
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
				{ "PageIndex", m_PageIndex },
			};

			return req;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
            var cbData = new FamilyMgrListCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.CountPerPage = JsonUtil.GetIntValue(dataDict, "CountPerPage");
            // FamilyCount is read as a long while CountPerPage is read as an int, so the callback
            // data holds them in different types.
            cbData.FamilyCount = JsonUtil.GetLongValue(dataDict, "FamilyCount");
            DM.Inst.UserInfoData.ExtractFamilyMgrList(dataDict);
			
			m_CallBack(cbData);
		}
	}
}
