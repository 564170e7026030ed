/*
 * Claims a hero grade collection reward identified by a type and a step. On a SUCCESS receive
 * code, that type and step are recorded in the user's collection data before the callback runs.
 * Any other code leaves local data untouched and is only passed on to the caller.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/RewardHeroGradeCollect")]
    public class RewardHeroGradeCollect : ProtocolBase {

        /// <summary>
        /// m_Type and m_Step are sent as Type and Step, and after success they are passed unchanged
        /// to AddCollectionCollectionData.
        /// </summary>
        public int m_Type = 0;
        public int m_Step = 0;

        ///////////////////////////////////////////////////////
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = (int)PROTOCOL_IN_GAME.S2C_REWARD_HERO_GRADE_COLLECT;          
            return new Dictionary<string, object>{
                {PROTOCOLID_KEYSTRING, m_HeaderID},
                {"Type", m_Type},
                {"Step", m_Step}
            };
        }

        ///////////////////////////////////////////////////////
        protected override void ProcessResponse(Dictionary<string, object> dataDict) {

            RewardHeroGradeCollectCBData out_CBData = new RewardHeroGradeCollectCBData();
            //IN_GAME_RESULT_CODE
            out_CBData.ResCode = Project.JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            //REWARD_HERO_GRADE_COLLECT_CODE
            out_CBData.ReceiveResCode = Project.JsonUtil.GetIntValue(dataDict, "ReceiveResCode");
            if(out_CBData.ReceiveResCode == (int)REWARD_HERO_GRADE_COLLECT_CODE.SUCCESS) {
                DM.Inst.UserInfoData.AddCollectionCollectionData(m_Type, m_Step);
            }

            m_CallBack(out_CBData);
        }

    }

}
