/*
 * Removes hired heroes from a shrine exploration. The request carries the exploration ID, a shrine
 * owner flag and the hired IDs. The reply's DeleteResCode is passed to the callback, and no local
 * data is changed.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/ShrineExpMemberDelete")]
    public class ShrineExpMemberDelete : ProtocolBase {

        public long m_ExplorationID = 0;
        public bool m_ShrineOwnerFlag = false;
        /// <summary>
        /// Must be assigned before sending, because the foreach over it throws on null. An empty
        /// list sends an empty HiredIDList.
        /// </summary>
        public List<long> m_HiredIDList;

        ///////////////////////////////////////////////////////
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = (int)PROTOCOL_IN_GAME.S2C_SHRINE_EXP_MEMBER_DELETE;
            Dictionary<string, object> t_JsonData = new Dictionary<string, object>();
            t_JsonData.Add(PROTOCOLID_KEYSTRING, m_HeaderID);
            t_JsonData.Add("ExplorationID", m_ExplorationID);
            t_JsonData.Add("ShrineOwnerFlag", m_ShrineOwnerFlag);
            // Each long is boxed into a List<object> to match the object-valued packet. For
            // example, {5, 9} becomes a list of two boxed longs.
            List<object> t_HiredIDList = new List<object>();
            foreach (long hiredID in m_HiredIDList) {
                t_HiredIDList.Add((object)hiredID);
            }
            t_JsonData.Add("HiredIDList", t_HiredIDList);
            return t_JsonData;
        }

        ///////////////////////////////////////////////////////
        protected override void ProcessResponse(Dictionary<string, object> dataDict) {

            ShrineExpMemberDeleteCBData out_CBData = new ShrineExpMemberDeleteCBData();
            //IN_GAME_RESULT_CODE
            out_CBData.ResCode = Project.JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            //ShrineExpMemberDeleteCBData
            out_CBData.DeleteResCode = Project.JsonUtil.GetIntValue(dataDict, "DeleteResCode");
            
            m_CallBack(out_CBData);
        }
    }

}
