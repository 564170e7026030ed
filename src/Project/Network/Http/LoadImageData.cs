using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Loads an image file (GET) and hands its bytes back as they are.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/LoadImageData")]
    public class LoadImageData : ProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            // No packet: the file is fetched with GET.
            return null;
        }

        /// <summary>
        /// The reply is the image itself, so it skips decrypt/decompress and the ResCode check.
        /// </summary>
        protected override void ProcessWWWData(BestHTTP.HTTPResponse response) {
            LoadImageDataCBData cbData = new LoadImageDataCBData();
            cbData.ImageData = response.Data;

            m_CallBack(cbData);
        }
    }
}
