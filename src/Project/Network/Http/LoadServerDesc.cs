using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Loads the description XML of the servers (GET) and hands its text back as it is.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/LoadServerDesc")]
    public class LoadServerDesc : ProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            // No packet: the file is fetched with GET.
            return null;
        }

        /// <summary>
        /// The reply is a text file, not a JSON reply, so it skips decrypt/decompress and the
        /// ResCode check.
        /// </summary>
        protected override void ProcessWWWData(BestHTTP.HTTPResponse response) {
            LoadServerDescCBData cbData = new LoadServerDescCBData();
            cbData.XMLString = Encoding.UTF8.GetString(response.Data);

            m_CallBack(cbData);
        }
    }
}
