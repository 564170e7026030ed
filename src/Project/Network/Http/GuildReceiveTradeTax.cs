/*
 * Claims trade tax from the guild in m_GuildID, which is sent under the key "TaxGuildID". On a
 * successful ReceiveResCode, the gold amount in the reply is passed to MyGuild as the Gold
 * resource change and also handed to the callback. On failure TaxGoldCount is never read from the
 * reply.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildReceiveTradeTax")]
    public class GuildReceiveTradeTax : ProtocolBase
    {
        /// <summary>
        /// Guild the tax is collected from. Note that the wire key is "TaxGuildID", not the field's
        /// name.
        /// </summary>
        public long m_GuildID = 0L;

        public GuildReceiveTradeTax() : base()
		{
			
		}

        /// <summary>
		/// 프로토콜 헤더와 바디를 채워서 반환하는 함수
		/// </summary>
		/// <returns></returns>
		protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = (int)PROTOCOL.CS_GUILD_RECEIVE_TRADE_TAX_REQ;

            Dictionary<string, object> pocketDict = new Dictionary<string, object>
            {
                { PROTOCOLID_KEYSTRING, m_HeaderID },                

                { "TaxGuildID", m_GuildID },
            };

            return pocketDict;
        }

        /// <summary>
		/// 수신된 응답을 처리하기 위해서 호출이 되는 함수
		/// </summary>
		/// <param name="dataDict"></param>
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            GuildReceiveTradeTaxCBData cbData   = new GuildReceiveTradeTaxCBData();

            cbData.ResCode                      = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.ReceiveResCode               = JsonUtil.GetIntValue(dataDict, "ReceiveResCode");

            if(cbData.ReceiveResCode == (int)GL.ErrorCode.SUCCESS)
            {
                // Read as a long and assigned into cbData first, so the callback sees the same
                // amount that is applied to the cached guild gold just below.
                cbData.TaxGoldCount  = JsonUtil.GetLongValue(dataDict, "TaxGoldCount");	                

                DM.Inst.GuildData.MyGuild.IncreaseGuildResData(GLEnum.GuildResourceType.Gold, cbData.TaxGoldCount);
            }           

            m_CallBack.Invoke(cbData);
        }
    }
}
