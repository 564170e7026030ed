/*
 * Loads the scene data of one visual novel and passes the reply to that novel's data object for
 * extraction.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/VisualNovelSceneDataList")]
    public class VisualNovelSceneDataList : ProtocolBase
    {
        public int m_VisualNovelID;

        public VisualNovelSceneDataList() : base() { }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 1651; //HttpHeaderDefine.VISUAL_NOVEL_SCENE_DATA_LIST;

            Dictionary<string, object> dataDict = new Dictionary<string, object>()
            {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "VisualNovelID", m_VisualNovelID },
            };

            return dataDict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            VisualNovelSceneDataListCBData proxyData = new VisualNovelSceneDataListCBData();
            proxyData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            // The result of GetVisualNovelData is used without a null check, so VNDataMgr must
            // already know the novel with m_VisualNovelID when the reply arrives.
            DM.Inst.VNDataMgr.GetVisualNovelData(m_VisualNovelID).ExtractVNSceneData(dataDict);

            m_CallBack((CommonCBData)proxyData);
        }
    }
}
