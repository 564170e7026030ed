/*
 * Requests a territory rename tied to a scene id and, when the server accepts it, renames the
 * primary territory in the local user info.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/VNChangeTerrName")]
    public class VNChangeTerrName : ProtocolBase
    {
        public int m_SceneID;
        public string m_TerritoryName;

        public VNChangeTerrName() : base() { }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 1671; //HttpHeaderDefine.VN_CHANGE_TERR_NAME;

            Dictionary<string, object> dataDict = new Dictionary<string, object>()
            {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "SceneID", m_SceneID },
                { "TerritoryName", m_TerritoryName },
            };

            return dataDict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            VNChangeTerrNameCBData proxyData = new VNChangeTerrNameCBData();
            proxyData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            proxyData.ChangeResCode = JsonUtil.GetIntValue(dataDict, "ChangeResCode");
            // A ChangeResCode other than 0 leaves the local name as it was. On 0 the sent
            // m_TerritoryName is applied, because no name is read from the reply.
            if(proxyData.ChangeResCode == 0)
            {
                DM.Inst.UserInfoData.ChangePrimaryTerritoryName(m_TerritoryName);
            }

            m_CallBack((CommonCBData)proxyData);
        }
    }
}
