/*
 * Tells the server which territory is current by sending m_TerritoryID. Only the general ResCode
 * is passed back through m_CallBack, and the reply changes no client data in this class.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/SetCurrentTerritory")]
    public class SetCurrentTerritory : ProtocolBase {

        /// <summary>
        /// Territory ID sent as TerritoryID. It stays 0 unless the caller assigns it before
        /// sending.
        /// </summary>
        public long m_TerritoryID = 0;

        ///////////////////////////////////////////////////////
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = (int)PROTOCOL_IN_GAME.S2C_SET_CURRENT_TERRITORY;          
            return new Dictionary<string, object>{
                {PROTOCOLID_KEYSTRING, m_HeaderID},
                {"TerritoryID", this.m_TerritoryID}
            };
        }

        ///////////////////////////////////////////////////////
        protected override void ProcessResponse(Dictionary<string, object> dataDict) {

            SetCurrentTerritoryCBData out_CBData = new SetCurrentTerritoryCBData();
            //IN_GAME_RESULT_CODE
            out_CBData.ResCode = Project.JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            m_CallBack(out_CBData);
        }
    }

}
