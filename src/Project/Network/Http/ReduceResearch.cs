/*
 * Speeds up research on tech m_TechType with protocol 1225, which is the only field sent. Every
 * reply refreshes the dia count and that tech's research data. A ReduceResCode of 0 also resets
 * the Research notify timer from m_StartTime and m_ReqTime and flags territory building status as
 * changed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/ReduceResearch")]
    public class ReduceResearch : ProtocolBase
    {
        public int m_TechType = 0;
        // 가속 사용 전 작업 종료 타임.
        public DateTime m_StartTime;
        // 가속 사용 요청하는 남은 세컨
        public long m_ReqTime = 0;

        public ReduceResearch()
        {
        }

        // 서버 전송
        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 1225;

            return new Dictionary<string, object>() { { PROTOCOLID_KEYSTRING, m_HeaderID }, { "TechType", m_TechType } };
        }

        // 서버 응답
        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            ReduceResearchCBData resCallBack = new ReduceResearchCBData();
            resCallBack.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            resCallBack.ReduceResCode = JsonUtil.GetIntValue(dataDict, "ReduceResCode");

            // 유저 일빼끼 정보 갱신
            DM.Inst.UserInfoData.ExtractDiaCount(dataDict);

            // 영토 연구 데이터 갱신
            DM.TerritoryDataExtractor.ExtractTechResearchData(m_TechType, dataDict);

            // m_StartTime and m_ReqTime are read only in this branch, so they matter only when the
            // reduce succeeds; the refreshes above run on every reply.
            if (0 == resCallBack.ReduceResCode)
            {
                DM.TerritoryDataExtractor.ResetNotifyTimer(GLEnum.CompleteType.Research, m_TechType, m_StartTime, m_ReqTime, dataDict);
                DM.TerritoryDataExtractor.TerritoryBuildingStatusChanged();
            }

            m_CallBack(resCallBack);
        }
    }
}
