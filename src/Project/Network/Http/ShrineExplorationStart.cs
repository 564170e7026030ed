/*
 * Starts a shrine exploration and records when it ends. On a SUCCESS start code, the reply's
 * EndTime string is parsed. The result is stored both in the callback data and as the current
 * territory's hero shrine exploration end time for m_ExplorationID. The user-level exploration
 * updated callback fires for every reply, success or not, and m_CallBack runs last.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/ShrineExplorationStart")]
    public class ShrineExplorationStart : ProtocolBase {

        public long m_ExplorationID = 0;

        ///////////////////////////////////////////////////////
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = (int)PROTOCOL_IN_GAME.S2C_SHRINE_EXPLORATION_START;          
            return new Dictionary<string, object>{
                {PROTOCOLID_KEYSTRING, m_HeaderID},               
                {"ExplorationID", m_ExplorationID}
            };
        }

        ///////////////////////////////////////////////////////
        protected override void ProcessResponse(Dictionary<string, object> dataDict) {

            ShrineExplorationStartCBData out_CBData = new ShrineExplorationStartCBData();
            //IN_GAME_RESULT_CODE
            out_CBData.ResCode = Project.JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            //SHRINE_EXPLORATION_START_RESULT_CODE
            out_CBData.StartResCode = Project.JsonUtil.GetIntValue(dataDict, "StartResCode");
            if (out_CBData.StartResCode == (int)SHRINE_EXPLORATION_START_RESULT_CODE.SUCCESS) {
                //원정시작 완료 시간
                string t_EndTimeStr = JsonUtil.GetStringValue(dataDict, "EndTime");
                // The parsed time is kept in out_CBData first, so the same value is used for the
                // territory update below.
                out_CBData.EndTime = GL.Inst.TimeMgr.ParseExact(t_EndTimeStr);

                //원정데이터 업데이트
                TerritoryData t_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;                
                t_TerritoryData.UpdateHeroShrineExpEndTimeData(this.m_ExplorationID, out_CBData.EndTime);
            }

            //출정시작 업데이트 델리게이트 호출
            if (DM.Inst.UserInfoData.ShrineExplorationUpdatedCallBack != null) {
                DM.Inst.UserInfoData.ShrineExplorationUpdatedCallBack();
            }

            m_CallBack(out_CBData);
        }

    }

}
