/*
 * Speeds up an army unit's drilling, keyed by m_UnitType, with protocol 1235, which is the only
 * field sent. Every reply refreshes the dia count and the unit's drill data. On ReduceResCode 0,
 * the ArmUnitDrill notify timer is reset using m_StartTime and m_ReqTime, and then building status
 * is flagged as changed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/ReduceDrill")]
    public class ReduceDrill : ProtocolBase
    {
        /// <summary>
        /// Sent as is and reused as the timer key in ResetNotifyTimer, so it must not change before
        /// the response arrives.
        /// </summary>
        public int m_UnitType = 0;
        // 가속 사용 전 작업 종료 타임.
        public DateTime m_StartTime;
        // 가속 사용 요청하는 남은 세컨
        public long m_ReqTime = 0;

        public ReduceDrill()
        {
        }

        // 서버 전송
        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 1235;

            return new Dictionary<string, object>() { { PROTOCOLID_KEYSTRING, m_HeaderID }, { "UnitType", m_UnitType } };
        }

        // 서버 응답
        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            ReduceDrillCBData resCallBack = new ReduceDrillCBData();
            resCallBack.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            resCallBack.ReduceResCode = JsonUtil.GetIntValue(dataDict, "ReduceResCode");

            // 유저 일빼끼 정보 갱신
            DM.Inst.UserInfoData.ExtractDiaCount(dataDict);

            // 부대 채굴 정보 갱신
            DM.TerritoryDataExtractor.ExtractReduceArmUnitDrillData(m_UnitType, dataDict);

            if (0 == resCallBack.ReduceResCode)
            {
                DM.TerritoryDataExtractor.ResetNotifyTimer(GLEnum.CompleteType.ArmUnitDrill, m_UnitType, m_StartTime, m_ReqTime, dataDict);
                DM.TerritoryDataExtractor.TerritoryBuildingStatusChanged();
            }

            m_CallBack(resCallBack);
        }
    }
}
