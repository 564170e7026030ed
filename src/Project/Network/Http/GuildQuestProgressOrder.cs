/*
 * Orders one progress step, m_QuestProgressType, on a guild quest entry. The reply's data for that
 * entry is parsed into MyGuild, and the per-quest update fires whatever the result codes say. The
 * callback receives both result codes, the requested progress type and a market URL taken from the
 * reply.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildQuestProgressOrder")]
    public class GuildQuestProgressOrder : ProtocolBase
    {
        public long m_OrderedID = 0;
        /// <summary>
        /// Progress step to request. It is sent cast to int as "ProgressType" and copied into the
        /// callback data, so the caller knows which step the reply answers.
        /// </summary>
        public GLEnum.GuildQuestProgressType m_QuestProgressType = 0;

        public GuildQuestProgressOrder() : base() {
            
        }

        /// <summary>
		/// 프로토콜 헤더와 바디를 채워서 반환하는 함수
		/// </summary>
		/// <returns></returns>
		protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = (int)PROTOCOL.CS_GUILD_MISSION_PROGRESS_ORDER_REQ;

            Dictionary<string, object> pocketDict = new Dictionary<string, object>
            {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "OrderedID", m_OrderedID },
                { "ProgressType", (int)m_QuestProgressType },
            };

            return pocketDict;
        }

        /// <summary>
		/// 수신된 응답을 처리하기 위해서 호출이 되는 함수
		/// </summary>
		/// <param name="dataDict"></param>
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            GuildQuestProgressOrderCBData cbData    = new GuildQuestProgressOrderCBData();

            cbData.ResCode                          = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.QuestResCode                     = JsonUtil.GetIntValue(dataDict, "QuestResCode");
            cbData.ProgressType                     = m_QuestProgressType;

            // No result-code check precedes this, so the entry is re-read from every reply.
            // MyGuild must already be loaded.
            DM.Inst.GuildData.MyGuild.ExtractGuildQuestData(m_OrderedID, dataDict);
            DM.Inst.GuildData.MyGuildQuestDataUpdate(m_OrderedID);

            // The market URL is read from every reply, whether the order succeeded or not.
            cbData.MarketURL                        = JsonUtil.GetStringValue(dataDict, CLIENTMARKETURL_KEYSTRING);

            m_CallBack.Invoke(cbData);
        }
    }
}
