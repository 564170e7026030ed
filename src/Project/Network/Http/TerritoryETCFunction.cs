using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Runs one of the territory's miscellaneous functions; the function's values go into the packet as given.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/TerritoryETCFunction")]
    public class TerritoryETCFunction : ProtocolBase {
        public GLEnum.FuncType m_FuncType;
        public Dictionary<string, object> m_FuncValues;

        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1285;

            Dictionary<string, object> dataDict = new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "FuncType", (int)m_FuncType }
            };

            // The function's own values are sent beside FuncType, under their own keys.
            foreach (KeyValuePair<string, object> funcValue in m_FuncValues) {
                dataDict[funcValue.Key] = funcValue.Value;
            }

            return dataDict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            TerritoryETCFunctionCBData cbData = new TerritoryETCFunctionCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.FuncResCode = JsonUtil.GetIntValue(dataDict, "FuncResCode");

            DM.Inst.UserInfoData.ExtractDiaCount(dataDict);
            DM.TerritoryDataExtractor.ExtractResourceData(dataDict);

            m_CallBack(cbData);
        }
    }
}
