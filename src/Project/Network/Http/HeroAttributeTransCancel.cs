/*
 * Sends a cancel for a hero attribute transfer, with no parameters. On a successful CancelResCode,
 * the reply is turned into a HeroUnitData.UpdateStat and attached to the callback data. Nothing is
 * written to shared state here, so applying the stats is up to the callback.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/HeroAttributeTransCancel")]
    public class HeroAttributeTransCancel : ProtocolBase
    {
        public HeroAttributeTransCancel() : base()
		{
			
		}

        /// <summary>
		/// 프로토콜 헤더와 바디를 채워서 반환하는 함수
		/// </summary>
		/// <returns></returns>
		protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = (int)PROTOCOL.CS_HERO_TRANS_CANCEL_REQ;

            Dictionary<string, object> pocketDict = new Dictionary<string, object>
            {
                { PROTOCOLID_KEYSTRING, m_HeaderID }
            };

            return pocketDict;
        }

        /// <summary>
		/// 수신된 응답을 처리하기 위해서 호출이 되는 함수
		/// </summary>
		/// <param name="dataDict"></param>
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            HeroAttributeTransCancelCBData cbData       = new HeroAttributeTransCancelCBData();

            cbData.ResCode                              = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.CancelResCode						= JsonUtil.GetIntValue(dataDict, "CancelResCode");

            if(cbData.CancelResCode == (int)GL.ErrorCode.SUCCESS)
            {
                // UpdateStat is assigned only here, so the callback must check CancelResCode
                // before using it.
                HeroUnitData.UpdateStat updateStat = new HeroUnitData.UpdateStat(dataDict);
                cbData.UpdateStat = updateStat;
            }

            m_CallBack.Invoke(cbData);
        }
    }
}
