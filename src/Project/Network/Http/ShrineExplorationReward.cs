/*
 * Claims the reward of a finished shrine exploration. On a SUCCESS reward code, the message count
 * is updated and the current territory's hero data callback is invoked if one is set. Other codes
 * only reach m_CallBack. No reward data is read from the reply here.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/ShrineExplorationReward")]
    public class ShrineExplorationReward : ProtocolBase {

        /// <summary>
        /// Exploration ID to claim. It is sent as ExplorationID and is not used again when the
        /// reply arrives.
        /// </summary>
        public long m_ExplorationID = 0;

        ///////////////////////////////////////////////////////
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = (int)PROTOCOL_IN_GAME.S2C_SHRINE_EXPLORATION_REWARD;          
            return new Dictionary<string, object>{
                {PROTOCOLID_KEYSTRING, m_HeaderID},               
                {"ExplorationID", m_ExplorationID}
            };
        }

        ///////////////////////////////////////////////////////
        protected override void ProcessResponse(Dictionary<string, object> dataDict) {

            ShrineExplorationRewardCBData out_CBData = new ShrineExplorationRewardCBData();
            //IN_GAME_RESULT_CODE
            out_CBData.ResCode = Project.JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            //SHRINE_EXPLORATION_REWARD_RESULT_CODE
            out_CBData.RewardResCode = Project.JsonUtil.GetIntValue(dataDict, "RewardResCode");
            if (out_CBData.RewardResCode == (int)SHRINE_EXPLORATION_REWARD_RESULT_CODE.SUCCESS) {
                //메세지함 갯수 변경
                DM.Inst.UserInfoData.UpdateMessageCount();

                //신사에 출정한 영웅 데이터가 변경되었기 때문에 업데이트
                if (DM.Inst.UserInfoData.CurrTerritoryData.HeroDataUpdatedCallBack != null) {
                    DM.Inst.UserInfoData.CurrTerritoryData.HeroDataUpdatedCallBack();
                }
            }

            m_CallBack(out_CBData);
        }

    }

}
