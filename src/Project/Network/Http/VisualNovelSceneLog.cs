/*
 * Reports a visual novel scene or branch choice to the server and returns the result code, plus
 * the hired log id on success. Item usage data in the reply is extracted in every case.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/VisualNovelSceneLog")]
    public class VisualNovelSceneLog : ProtocolBase
    {
        public int m_SceneID; // 첫 노드, 분기 노드는 -1
        public int m_BranchNodeID; // 첫 노드는 -1

        public VisualNovelSceneLog() : base() { }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 1660; //HttpHeaderDefine.VISUAL_NOVEL_SCENE_LOG;

            Dictionary<string, object> dataDict = new Dictionary<string, object>()
            {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "SceneID", m_SceneID },
                { "BranchNodeID", m_BranchNodeID },
            };

            return dataDict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            VisualNovelSceneLogCBData proxyData = new VisualNovelSceneLogCBData();
            proxyData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            proxyData.SceneLogResCode = JsonUtil.GetIntValue(dataDict, "SceneLogResCode");
            if (proxyData.SceneLogResCode == 0)
            {
                // HiredLogID is read only when SceneLogResCode is 0; otherwise the callback data
                // keeps its default value for that field.
                proxyData.HiredLogID = JsonUtil.GetLongValue(dataDict, "HiredLogID");
            }

            // This extraction sits outside the success check, so it runs for any SceneLogResCode.
            DM.TerritoryDataExtractor.ExtractItemUsingDataListOnly(dataDict);

            m_CallBack((CommonCBData)proxyData);
        }
    }
}
