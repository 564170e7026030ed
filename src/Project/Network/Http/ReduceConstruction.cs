/*
 * Speeds up construction on land m_LandID with protocol 1214; only the land ID is sent.
 * m_StartTime and m_ReqTime are never sent. They are used only after a successful reply, when they
 * go into ResetNotifyTimer for the Building completion type. The dia count and land data are
 * refreshed before the result code is checked.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/ReduceConstruction")]
    public class ReduceConstruction : ProtocolBase
    {
        public GLEnum.TerritoryLandIndex m_LandID;
        // 가속 사용 전 작업 종료 타임.
        public DateTime  m_StartTime;
        // 가속 사용 요청하는 남은 세컨
        public long m_ReqTime = 0;

        public ReduceConstruction()
        {
        }

        // 서버 전송
        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 1214;

            return new Dictionary<string, object>() { { PROTOCOLID_KEYSTRING, m_HeaderID }, { "LandID", (int)m_LandID } };
        }

        // 서버 응답
        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            ReduceConstructionCBData resCallBack = new ReduceConstructionCBData();
            resCallBack.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            resCallBack.ReduceResCode = JsonUtil.GetIntValue(dataDict, "ReduceResCode");

            // 유저 일빼끼 정보 갱신
            DM.Inst.UserInfoData.ExtractDiaCount(dataDict);

            // 건물 아이템 생산 정보 갱신
            DM.TerritoryDataExtractor.ExtractLandData(m_LandID, dataDict);

            // Only a ReduceResCode of 0 resets the building notify timer and flags building status
            // as changed, so after a failed reduce the timer is not touched here.
            if (0 == resCallBack.ReduceResCode)
            {
                DM.TerritoryDataExtractor.ResetNotifyTimer(GLEnum.CompleteType.Building, (int)m_LandID, m_StartTime, m_ReqTime, dataDict);
                DM.TerritoryDataExtractor.TerritoryBuildingStatusChanged();
            }

            m_CallBack(resCallBack);
        }
    }
}
