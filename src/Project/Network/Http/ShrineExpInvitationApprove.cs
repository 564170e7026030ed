/*
 * Answers an invitation to a shrine exploration by approving or declining for one hired hero,
 * optionally as the hero master. The reply's approve code is put in the callback data together
 * with the hired ID and approve flag that were sent. On SUCCESS, the client's hero shrine
 * exploration data is cleared and rebuilt from the response. The Hellgate building level is read
 * only when the master flag was sent, and the territory's hero data callback fires before
 * m_CallBack.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/ShrineExpInvitationApprove")]
    public class ShrineExpInvitationApprove : ProtocolBase {

        public long m_ExplorationID = 0;
        public long m_HiredID = 0;

        /// <summary>
        /// Both flags are sent as booleans, as ApproveFlag and HeroMasterFlag. m_IsMasterFlag also
        /// decides whether the reply's HellgateBuildingLevel is read.
        /// </summary>
        public bool m_IsApproveFlag = false;
        public bool m_IsMasterFlag = false;

        ///////////////////////////////////////////////////////
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = (int)PROTOCOL_IN_GAME.S2C_SHRINE_EXP_INVITATION_APPROVE;          
            return new Dictionary<string, object> {
                {PROTOCOLID_KEYSTRING, m_HeaderID},               
                {"ExplorationID", m_ExplorationID},
                {"HiredID", m_HiredID},
                {"ApproveFlag", m_IsApproveFlag},
                {"HeroMasterFlag", m_IsMasterFlag}
            };
        }

        ///////////////////////////////////////////////////////
        protected override void ProcessResponse(Dictionary<string, object> dataDict) {

            ShrineExpInvitationApproveCBData out_CBData = new ShrineExpInvitationApproveCBData();
            //IN_GAME_RESULT_CODE
            out_CBData.ResCode = Project.JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            //SHRINE_EXP_INVITATION_APPROVE_RESULT_CODE
            out_CBData.ApproveResCode = Project.JsonUtil.GetIntValue(dataDict, "ApproveResCode");
            // Request values are copied into the result so that the receiver can tell which hero
            // and which answer the codes refer to.
            out_CBData.HiredID = m_HiredID;                                    
            out_CBData.IsApproveFlag = m_IsApproveFlag;
            if (out_CBData.ApproveResCode == (int)SHRINE_EXP_INVITATION_APPROVE_RESULT_CODE.SUCCESS) {
                
                // Clearing before deserializing means that entries missing from the reply do not
                // carry over from earlier data.
                TerritoryData t_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;
                //클라이언트에 있는 영웅 신사원정 데이터 삭제
                t_TerritoryData.ClearHeroShrineExpData();

                //변경된 영웅 신사원정 데이터 기록
                TerritoryDataSerializer.JsonDeserializeHeroShrineExpData(dataDict, t_TerritoryData);

                //변경된 요새 수성 데이터 기록
                if (m_IsMasterFlag) {
                    out_CBData.HellgateBuildingLevel = JsonUtil.GetIntValue(dataDict, "HellgateBuildingLevel");
                }

                //신사에 출정한 영웅 데이터가 변경되었기 때문에 업데이트
                if (t_TerritoryData.HeroDataUpdatedCallBack != null) {
                    t_TerritoryData.HeroDataUpdatedCallBack();
                }
            }

            m_CallBack(out_CBData);
        }
    }

}
