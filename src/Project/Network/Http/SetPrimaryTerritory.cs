/*
 * Requests that m_TerritoryID become the primary territory. On a SUCCESS change code, the primary
 * territory data in the reply is extracted and PrimaryTerritoryID is set to the requested ID. The
 * Dia count is then extracted from every reply, success or not, before m_CallBack gets both result
 * codes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/SetPrimaryTerritory")]
    public class SetPrimaryTerritory : ProtocolBase {

        public long m_TerritoryID;

        ///////////////////////////////////////////////////////
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = (int)PROTOCOL_IN_GAME.S2C_SET_PRIMARY_TERRITORY;         
            return new Dictionary<string, object>{
                {PROTOCOLID_KEYSTRING, m_HeaderID},
                {"TerritoryID", m_TerritoryID}
            };
        }

        ///////////////////////////////////////////////////////
        protected override void ProcessResponse(Dictionary<string, object> dataDict) {

            SetPrimaryTerritoryCBData out_CBData = new SetPrimaryTerritoryCBData();

            //IN_GAME_RESULT_CODE
            out_CBData.ResCode = Project.JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            out_CBData.ChangeResCode = Project.JsonUtil.GetIntValue(dataDict, "ChangeResCode");
            if (out_CBData.ChangeResCode == (int)PRIMARY_TERRITORY_CHANGE_RESULT_CODE.SUCCESS) {

                DM.Inst.UserInfoData.ExtractPrimaryTerritoryData(dataDict);

                // The ID comes from the request field, not from the response, so it matches what
                // was asked for.
                DM.Inst.UserInfoData.PrimaryTerritoryID = m_TerritoryID;
            }
            // This runs outside the success check, so a failed change still refreshes the Dia
            // count.
            DM.Inst.UserInfoData.ExtractDiaCount(dataDict);

            m_CallBack(out_CBData);
        }
    }

}
