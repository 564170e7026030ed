/*
 * Sends the Facebook ID to the server and returns only the general result code; the reply changes
 * no local data.
 */
namespace Project.Network.Http
{
	using UnityEngine;
	using System.Collections.Generic;

	[AddComponentMenu("Project/Network/Http/Protocol/FBLogin")]
	public class FBLogin : ProtocolBase
	{
		public long m_FacebookID;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 1960;

			var req = new Dictionary<string, object>() {
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
				{ "FacebookID", m_FacebookID },
			};

			return req;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			var cbData = new FBLoginCBData();
			// ResCode is the only field read, so any other content of the reply is ignored here.
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			m_CallBack(cbData);
		}
	}
}
