/*
 * Claims a bonus for one family entry and updates the stored dia count from the reply. Any
 * listener registered on FamilyListUpdateCallBack is then notified with the ID that was sent,
 * before the caller's own callback runs.
 */
namespace Project.Network.Http
{
	using UnityEngine;
	using System.Collections.Generic;

	[AddComponentMenu("Project/Network/Http/Protocol/FamilyBonusDiaReceive")]
	public class FamilyBonusDiaReceive : ProtocolBase
	{
		public long m_FamilyID;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 2314;

			var req = new Dictionary<string, object>() {
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
				{ "RUserID", m_FamilyID },
			};

			return req;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			var cbData = new FamilyBonusDiaReceiveCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.ReceiveResCode = JsonUtil.GetIntValue(dataDict, "ReceiveResCode");
			cbData.BonusDiaCount = JsonUtil.GetIntValue(dataDict, "BonusDiaCount");
			// The dia count is extracted and the listener notified regardless of ReceiveResCode,
			// so both also happen on failure replies.
			DM.Inst.UserInfoData.ExtractDiaCount(dataDict);
			if(DM.Inst.UserInfoData.FamilyListUpdateCallBack != null) {
				DM.Inst.UserInfoData.FamilyListUpdateCallBack(m_FamilyID);
			}
			m_CallBack(cbData);
		}
	}
}
