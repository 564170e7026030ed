/*
 * Sends a message title and body for the family and reports the general and send result codes. The
 * reply causes no change to cached data.
 */
namespace Project.Network.Http
{
	using UnityEngine;
	using System.Collections.Generic;

	[AddComponentMenu("Project/Network/Http/Protocol/FamilyMessageSend")]
	public class FamilyMessageSend : ProtocolBase
	{
		public string m_MessageTitle;
		public string  m_MessageContents;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 2316;

			var req = new Dictionary<string, object>() {
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
				{ "MessageTitle", m_MessageTitle },
				{ "MessageContents", m_MessageContents },
			};

			return req;
		}
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			var cbData = new FamilyMessageSendCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			// SendResCode is only copied into the callback data, so the caller alone reacts to a
			// failed send.
			cbData.SendResCode = JsonUtil.GetIntValue(dataDict, "SendResCode");
			m_CallBack(cbData);
		}
	}
}
