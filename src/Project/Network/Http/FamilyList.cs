/*
 * Fetches one page of the family list and stores it in user data. The entries are placed by a
 * start index that the caller sets but that is never sent to the server.
 */
namespace Project.Network.Http
{
	using UnityEngine;
	using System.Collections.Generic;

	[AddComponentMenu("Project/Network/Http/Protocol/FamilyList")]
	public class FamilyList : ProtocolBase
	{
		public int m_StartIndex;
		public int m_PageIndex;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 2300;

			var req = new Dictionary<string, object>() {
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
				{ "PageIndex", m_PageIndex },
			};

			return req;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			var cbData = new FamilyListCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.CountPerPage = JsonUtil.GetIntValue(dataDict, "CountPerPage");
			cbData.FamilyCount = JsonUtil.GetLongValue(dataDict, "FamilyCount");
			DM.Inst.UserInfoData.ExtractFamilyLandList(m_StartIndex,dataDict);

			m_CallBack(cbData);
		}
	}
}
