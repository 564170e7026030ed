/*
 * Requests header 1210 with no arguments. Unlike most replies here, nothing is kept in DM. Each
 * entry of the reply's TerritoryCrackList becomes a TerritoryCrackData holding the territory's
 * name and CrackCount, added in reply order, and the whole list goes to the callback.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Crack log of the user's territories: each territory's name and the crack count it gained or lost.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/TerritoryCrackList")]
    public class TerritoryCrackList : ProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1210;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            TerritoryCrackListCBData cbData = new TerritoryCrackListCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            // With an empty list the callback gets an empty TerritoryCrackDataList, never null,
            // because the field starts as a new list.
            foreach (Dictionary<string, object> crackDict in JsonUtil.GetListValue(dataDict, "TerritoryCrackList")) {
                TerritoryCrackListCBData.TerritoryCrackData crackData = new TerritoryCrackListCBData.TerritoryCrackData();
                // The name is read from the TerritoryNameValue key, not TerritoryName.
                crackData.TerritoryName = JsonUtil.GetStringValue(crackDict, "TerritoryNameValue");
                crackData.CrackCount = JsonUtil.GetIntValue(crackDict, "CrackCount");
                cbData.TerritoryCrackDataList.Add(crackData);
            }

            m_CallBack(cbData);
        }
    }
}
