/*
 * Sends a family request by lord name, then updates cached user data according to RequestResCode
 * before invoking the callback.
 */
namespace Project.Network.Http
{
	using UnityEngine;
	using System.Collections.Generic;

	[AddComponentMenu("Project/Network/Http/Protocol/FamilyRequest")]
	public class FamilyRequest : ProtocolBase
	{
		public string m_LordName;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 2310;

			var req = new Dictionary<string, object>() {
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
				{ "NickName", m_LordName },
			};

			return req;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			var cbData = new FamilyRequestCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.RequestResCode = JsonUtil.GetIntValue(dataDict, "RequestResCode");
			// Codes 0 and 4 both raise the pending request count and mark the named user as
			// waiting. Code 3 marks them as family directly without touching the count. Any other
			// code changes nothing locally.
			switch(cbData.RequestResCode)
			{
				case 0://正常
				case 4://戦争中
					++DM.Inst.UserInfoData.CurrFamilyReqCount;
					DM.Inst.UserInfoData.ChangeFamilyStateData(m_LordName,GLEnum.FamilyState.Wait);
					break;
				case 3: //推奨から family
					DM.Inst.UserInfoData.ChangeFamilyStateData(m_LordName,GLEnum.FamilyState.Family);
					break;
			}
			m_CallBack(cbData);
		}
	}
}
