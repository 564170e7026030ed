/*
 * Sends a reward-receive request carrying a boast ID and a condition value, then reads back two
 * result codes into the callback data. The reply does not change any cached user state.
 */
namespace Project.Network.Http
{
	using UnityEngine;
	using System.Collections.Generic;

    [AddComponentMenu("Project/Network/Http/Protocol/FBBoastRewardReceive")]
    public class FBBoastRewardReceive : ProtocolBase
    {
		public int m_FBBoastID;
		public long m_ConditionValue;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 1963;

			var req = new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "FBBoastID", m_FBBoastID },
				{ "ConditionValue", m_ConditionValue },
			};

			return req;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			var cbData = new FBBoastRewardReceiveCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.ReceiveResCode = JsonUtil.GetIntValue(dataDict, "ReceiveResCode");
			// ReceiveResCode is only copied into the callback data, so the caller decides what a
			// failure means.
			m_CallBack(cbData);
        }
	}
}
