using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Loads the server config file (GET). The file is JSON: its ServerList fills GL's ServerCfg, and
    /// the language data and the server description URL go back to the caller.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/LoadServerConfig")]
    public class LoadServerConfig : ProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            // No packet: the file is fetched with GET.
            return null;
        }

        /// <summary>
        /// A static file, so the text is read as it is, without the reply's decrypt/decompress and
        /// ResCode check.
        /// </summary>
        protected override void ProcessWWWData(BestHTTP.HTTPResponse response) {
            Dictionary<string, object> dataDict = null;

            try {
                dataDict = JsonUtil.JsonDeserialize(Encoding.UTF8.GetString(response.Data));
            }
            catch (Exception e) {
                GL.Inst.DebugLogError(e.ToString());
            }

            if (dataDict == null) {
                CommonCBData errorData = new CommonCBData();
                errorData.ResCode = 99;
                errorData.ResMessage = "The server config data is null.";
                ProcessServerError(errorData);
                return;
            }

            ProcessResponse(dataDict);
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            LoadServerConfigCBData cbData = new LoadServerConfigCBData();

            GL.Inst.ServerCfg.SetServerData(dataDict);

            // The language keys (LangUrl, LangVersion, LangList, DefaultLang) sit beside ServerList.
            cbData.SupportLangData = new SupportLangData(dataDict);
            cbData.ServerDescUrl = JsonUtil.GetStringValue(dataDict, "ServerDescUrl");

            m_CallBack(cbData);
        }
    }
}
