/*
 * Loads the scene log list of one visual novel and rebuilds the current log data from it, with one
 * deserialized entry for each element of SceneLogList.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/VisualNovelLogList")]
    public class VisualNovelLogList : ProtocolBase
    {
        public int m_VisualNovelID;

        public VisualNovelLogList() : base() { }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 1650; //HttpHeaderDefine.VISUAL_NOVEL_LOG_LIST;

            Dictionary<string, object> dataDict = new Dictionary<string, object>()
            {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "VisualNovelID", m_VisualNovelID },
            };

            return dataDict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            VisualNovelLogListCBData proxyData = new VisualNovelLogListCBData();
            proxyData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            // The current log data is cleared first, whatever ResCode holds, so afterwards it
            // holds only the reply's entries; an empty list leaves it empty.
            DM.Inst.VNDataMgr.ClearCurrVisualNovelLogData();

            List<object> jsonList = JsonUtil.GetListValue(dataDict, "SceneLogList");

            VisualNovelLogData vnLogData = null;
            // The foreach casts each element to Dictionary<string, object>, so an element of any
            // other type throws InvalidCastException.
            foreach (Dictionary<string, object> jsonDict in jsonList)
            {
                vnLogData = UserInfoDataSerializer.DoJsonDeserializeVNLogData(jsonDict);
                DM.Inst.VNDataMgr.AddCurrVisualNovelLogData(vnLogData);
            }

            m_CallBack((CommonCBData)proxyData);
        }
    }
}
