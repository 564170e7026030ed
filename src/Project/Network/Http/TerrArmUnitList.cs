/*
 * Sends header 1208 with m_KingdomID and m_LandID (as an int), and fills TerrArmUnitListCBData
 * with ResCode and ArmUnitResCode. The reply's unit list is extracted twice into the user info
 * data: once as a plain list, and once filed under the kingdom and land held in the fields. Both
 * fields must therefore still hold the requested values when the reply comes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Arm units stationed on one of the user's kingdom lands, asked before that land is abandoned.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/TerrArmUnitList")]
    public class TerrArmUnitList : ProtocolBase {
        public long m_KingdomID;
        public GLEnum.KingdomLandIndex m_LandID;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1208;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "KingdomID", m_KingdomID },
                { "LandID", (int)m_LandID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            TerrArmUnitListCBData cbData = new TerrArmUnitListCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.ArmUnitResCode = JsonUtil.GetIntValue(dataDict, "ArmUnitResCode");

            DM.Inst.UserInfoData.ExtractTerrArmUnitList(dataDict);
            // The key comes from the fields, not from the reply.
            DM.Inst.UserInfoData.ExtractUserTerrKLandArmUnitData(m_KingdomID, m_LandID, dataDict);

            m_CallBack(cbData);
        }
    }
}
