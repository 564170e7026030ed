/*
 * Cancels a pending family request by ID. Only on a CancelResCode of 0 does it undo the local side
 * of the request, before calling back.
 */
namespace Project.Network.Http
{
	using UnityEngine;
	using System.Collections.Generic;

	[AddComponentMenu("Project/Network/Http/Protocol/FamilyRequestCancel")]
	public class FamilyRequestCancel : ProtocolBase
	{
		public long m_FamilyID;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 2315;

			var req = new Dictionary<string, object>() {
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
				{ "RUserID", m_FamilyID },
			};

			return req;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			var cbData = new FamilyRequestCancelCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.CancelResCode = JsonUtil.GetIntValue(dataDict, "CancelResCode");
			if(cbData.CancelResCode == 0){
				// Lowers the pending request count by one and sets the entry back to None. This
				// change is keyed by ID, while the request reply keys the same state change by
				// name.
				DM.Inst.UserInfoData.CurrFamilyReqCount--;
				DM.Inst.UserInfoData.ChangeFamilyStateData(m_FamilyID,GLEnum.FamilyState.None);
			}

			m_CallBack(cbData);
		}
	}
}
