/*
 * Invites users to a shrine exploration. The request packs the invite type, the exploration ID and
 * the user IDs as a list of boxed objects. The reply's InviteResCode goes to the callback together
 * with ResCode, and no local state changes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/ShrineExplorationInvite")]
    public class ShrineExplorationInvite : ProtocolBase {

        public int m_InviteType = 0;
        public long m_ExplorationID = 0;
        /// <summary>
        /// Must be assigned before sending, because the loop over it throws on null. An empty list
        /// yields an empty InviteUserIDList.
        /// </summary>
        public List<long> m_InviteUserIDList;

        ///////////////////////////////////////////////////////
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = (int)PROTOCOL_IN_GAME.S2C_SHRINE_EXPLORATION_INVITE;
            Dictionary<string, object> t_JsonData = new Dictionary<string, object>();
            t_JsonData.Add(PROTOCOLID_KEYSTRING, m_HeaderID);
            t_JsonData.Add("InviteType", m_InviteType);
            t_JsonData.Add("ExplorationID", m_ExplorationID);
            // Copies the IDs in order, and duplicates are not removed. For example, {3, 8, 8} is
            // sent as three entries.
            List<object> o_List = new List<object>();
            foreach (long userID in m_InviteUserIDList) {
                o_List.Add((object)userID);
            }
            t_JsonData.Add("InviteUserIDList", o_List);
            return t_JsonData;
        }

        ///////////////////////////////////////////////////////
        protected override void ProcessResponse(Dictionary<string, object> dataDict) {

            ShrineExplorationInviteCBData out_CBData = new ShrineExplorationInviteCBData();
            //IN_GAME_RESULT_CODE
            out_CBData.ResCode = Project.JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            //SHRINE_EXPLORATION_INVITE_RESULT_CODE
            out_CBData.InviteResCode = Project.JsonUtil.GetIntValue(dataDict, "InviteResCode");

            m_CallBack(out_CBData);
        }
    }

}
