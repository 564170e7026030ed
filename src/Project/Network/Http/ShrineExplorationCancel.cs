/*
 * Cancels the shrine exploration with ID m_ExplorationID and reports the result. Only ResCode and
 * CancelResCode are read from the reply. No territory or hero data is changed here, even on
 * success, before m_CallBack receives the codes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/ShrineExplorationCancel")]
    public class ShrineExplorationCancel : ProtocolBase {

        /// <summary>
        /// ID of the exploration to cancel. It is 0 until the caller sets it, and it is sent as it
        /// stands.
        /// </summary>
        public long m_ExplorationID = 0;
                
        ///////////////////////////////////////////////////////
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = (int)PROTOCOL_IN_GAME.S2C_SHRINE_EXPLORATION_CANCEL;          
            return new Dictionary<string, object>{
                {PROTOCOLID_KEYSTRING, m_HeaderID},               
                {"ExplorationID", m_ExplorationID}
            };
        }

        ///////////////////////////////////////////////////////
        protected override void ProcessResponse(Dictionary<string, object> dataDict) {

            ShrineExplorationCancelCBData out_CBData = new ShrineExplorationCancelCBData();
            //IN_GAME_RESULT_CODE
            out_CBData.ResCode = Project.JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            //SHRINE_EXPLORATION_CANCEL_RESULT_CODE
            out_CBData.CancelResCode = Project.JsonUtil.GetIntValue(dataDict, "CancelResCode");

            m_CallBack(out_CBData);
        }
    }

}
