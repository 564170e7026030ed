/*
 * Asks for a set of lands of one kingdom and writes each returned land into the user data under
 * m_KingdomID. The land indices go out as plain ints, and each entry in the reply's LandList is
 * matched back by its LandID.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Refreshes the given lands of the current kingdom.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/KingdomLandList")]
    public class KingdomLandList : ProtocolBase {
        public long m_KingdomID;
        public List<GLEnum.KingdomLandIndex> m_LandIDList;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1411;

            // Each enum index is cast to int in list order, so the packet carries numbers rather
            // than enum names.
            List<int> landIDList = new List<int>();
            foreach (GLEnum.KingdomLandIndex landID in m_LandIDList) {
                landIDList.Add((int)landID);
            }

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "KingdomID", m_KingdomID },
                { "LandIDList", landIDList }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            KingdomLandListCBData cbData = new KingdomLandListCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            foreach (Dictionary<string, object> landDict in JsonUtil.GetListValue(dataDict, "LandList")) {
                GLEnum.KingdomLandIndex landID = (GLEnum.KingdomLandIndex)JsonUtil.GetIntValue(landDict, "LandID");
                // Stored under m_KingdomID from the request, not under a kingdom ID read from the
                // reply.
                DM.Inst.UserInfoData.ExtractKingdomLandData(m_KingdomID, landID, landDict);
            }

            m_CallBack(cbData);
        }
    }
}
