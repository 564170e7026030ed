/*
 * Requests information about moving an attribute slot from one hired hero (trans) to another
 * (target) under a given transfer type. Every reply refreshes the user's diamond count. On
 * success, the slot IDs the server returns are passed to the callback.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/HeroAttributeTransInfo")]
    public class HeroAttributeTransInfo : ProtocolBase
    {
        /// <summary>
        /// Hero and slot that receive the attribute, sent as "TargetHiredID" and "TargetSlotID".
        /// </summary>
        public long m_TargetHeroHiredID     = 0L;
        public int m_TargetSlotID           = 0;

        /// <summary>
        /// Hero and slot that supply the attribute, sent as "TransHiredID" and "TransSlotID".
        /// </summary>
        public long m_TransHeroHiredID      = 0L;
        public int m_TransSlotID            = 0;

        /// <summary>
        /// Sent as "TransType". The transmission request has no such field.
        /// </summary>
        public int m_TransType              = 0;

        public HeroAttributeTransInfo() : base()
		{
			
		}

        /// <summary>
		/// 프로토콜 헤더와 바디를 채워서 반환하는 함수
		/// </summary>
		/// <returns></returns>
		protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = (int)PROTOCOL.CS_HERO_TRANS_INFO_REQ;

            Dictionary<string, object> pocketDict = new Dictionary<string, object>
            {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "TargetHiredID", m_TargetHeroHiredID },
                { "TargetSlotID", m_TargetSlotID },

                { "TransHiredID", m_TransHeroHiredID },
                { "TransSlotID", m_TransSlotID },

                { "TransType", m_TransType },
            };

            return pocketDict;
        }

        /// <summary>
		/// 수신된 응답을 처리하기 위해서 호출이 되는 함수
		/// </summary>
		/// <param name="dataDict"></param>
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            HeroAttributeTransInfoCBData cbData     = new HeroAttributeTransInfoCBData();

            cbData.ResCode                          = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.InfoResCode                      = JsonUtil.GetIntValue(dataDict, "InfoResCode");

            // Runs before the success check, so diamonds are updated even on failure.
            DM.Inst.UserInfoData.ExtractDiaCount(dataDict);
            
            if(cbData.InfoResCode == (int)GL.ErrorCode.SUCCESS)
            {
                // Slot IDs are taken from the reply, not from the request fields, and are assigned
                // only on success.
                cbData.TargetSlotID = JsonUtil.GetIntValue(dataDict, "TargetSlotID");
                cbData.TransSlotID  = JsonUtil.GetIntValue(dataDict, "TransSlotID");
            }

            m_CallBack.Invoke(cbData);
        }
    }
}
