/*
 * Removes a number of units of one type. On a zero DeleteResCode it first applies the deletion
 * locally through SetDeleteArmUnit, then overwrites the territory's total for that unit type with
 * the server's TotalUnitCount.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/DeleteArmUnit")]
    public class DeleteArmUnit : ProtocolBase {
        public GLEnum.ArmUnitDeleteType m_DeleteUnitType;
        public int m_UnitType;
        public long m_UnitCount;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1233;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "DeleteType", (int)m_DeleteUnitType },
                { "UnitType", m_UnitType },
                { "UnitCount", m_UnitCount }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            DeleteArmUnitCBData returnData = new DeleteArmUnitCBData();

            returnData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            returnData.DeleteResCode = JsonUtil.GetIntValue(dataDict, "DeleteResCode");

            if (returnData.DeleteResCode == 0) {
                // The local deletion uses the request's own type and count, not data from the
                // reply.
                DM.TerritoryDataExtractor.SetDeleteArmUnit(m_DeleteUnitType, m_UnitType, m_UnitCount);

                // The server total replaces whatever the local update produced. For example, with
                // 100 units held and 30 deleted, the stored total becomes TotalUnitCount even if
                // the server's figure is not 70.
                long totalUnitCount = JsonUtil.GetLongValue(dataDict, "TotalUnitCount");
                TerritoryData currTerrData = DM.Inst.UserInfoData.CurrTerritoryData;
                currTerrData.UpdateTotalArmUnitDataCount(m_UnitType, totalUnitCount);
            }
            
            m_CallBack(returnData);
        }
    }
}
