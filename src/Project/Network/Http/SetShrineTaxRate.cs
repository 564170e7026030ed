/*
 * Changes the kingdom tax rate of the current territory. m_TaxRate is sent as TaxRate and, on a
 * SUCCESS change code, written to KingdomTaxRate; other codes leave the stored rate unchanged.
 * Unlike the other shrine setters here, no Dia count is extracted from the reply.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/SetShrineTaxRate")]
    public class SetShrineTaxRate : ProtocolBase {

        /// <summary>
        /// Sent as a float with no range check in this class. The same value is stored locally
        /// after success.
        /// </summary>
        public float m_TaxRate = 0;

        ///////////////////////////////////////////////////////
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = (int)PROTOCOL_IN_GAME.S2C_SET_SHRINE_TAX_RATE;     
            return new Dictionary<string, object>{
                {PROTOCOLID_KEYSTRING, m_HeaderID},
                {"TaxRate", m_TaxRate} 
            };
        }

        ///////////////////////////////////////////////////////
        protected override void ProcessResponse(Dictionary<string, object> dataDict) {

            SetShrineTaxRateCBData out_CBData = new SetShrineTaxRateCBData();
            //IN_GAME_RESULT_CODE
            out_CBData.ResCode = Project.JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            //SET_SHRINE_TAXRATE_RESULT_CODE
            out_CBData.ChangeResCode = Project.JsonUtil.GetIntValue(dataDict, "ChangeResCode");
            if (out_CBData.ChangeResCode == (int)SET_SHRINE_TAXRATE_RESULT_CODE.SUCCESS) {
                
                DM.Inst.UserInfoData.CurrTerritoryData.KingdomTaxRate = this.m_TaxRate;
            }

            m_CallBack(out_CBData);
        }

    }

}
