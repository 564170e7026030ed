using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Base of the code table protocols. CodeDataHashList hands the server's hash of every table to
    /// ParseCodeDataHashList; a table whose hash equals the one saved with its last download is
    /// taken from memory (IsLoadCodeData) or from the saved copy (ReadCodeData), and only a table
    /// whose hash differs (or that has no saved copy) is requested, saved and extracted.
    /// </summary>
    public abstract class CTProtocolBase : ProtocolBase {
        protected const string CODEDATAHASHLIST_KEYSTRING = "CodeDataHashList";
        protected const string CODEDATAHASH_KEYSTRING = "Hash";
        private const string SAVEDHASH_PREFSKEY = "CodeDataHash_";

        // ProtocolID -> hash of the table on the server, from the last CodeDataHashList reply.
        private static Dictionary<int, string> m_CodeDataHashDict = new Dictionary<int, string>();

        /// <summary>
        /// True when the table is already extracted in memory.
        /// </summary>
        protected abstract bool IsLoadCodeData { get; }
        protected abstract byte[] ReadCodeData();
        protected abstract void SaveCodeData(byte[] codeData);
        protected abstract void ExtractCodeData(string jsonStr);

        /// <summary>
        /// Reads "CodeDataHashList": [{ "ProtocolID": id, "Hash": "..." }, ...].
        /// </summary>
        public static void ParseCodeDataHashList(Dictionary<string, object> dataDict) {
            m_CodeDataHashDict.Clear();

            foreach (object element in JsonUtil.GetListValue(dataDict, CODEDATAHASHLIST_KEYSTRING)) {
                Dictionary<string, object> hashDict = element as Dictionary<string, object>;
                m_CodeDataHashDict[JsonUtil.GetIntValue(hashDict, PROTOCOLID_KEYSTRING)] = JsonUtil.GetStringValue(hashDict, CODEDATAHASH_KEYSTRING);
            }
        }

        public override void SendRequest() {
            string serverHash;
            if (m_CodeDataHashDict.TryGetValue(m_HeaderID, out serverHash) && serverHash == PlayerPrefs.GetString(SAVEDHASH_PREFSKEY + m_HeaderID, null)) {
                if (IsLoadCodeData) {
                    m_CallBack(new CommonCBData());
                    return;
                }

                byte[] codeData = ReadCodeData();
                if (codeData != null) {
                    ExtractCodeData(Encoding.UTF8.GetString(codeData));
                    m_CallBack(new CommonCBData());
                    return;
                }
            }

            base.SendRequest();
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            byte[] codeData = JsonUtil.JsonObjectToByteArray(dataDict);

            SaveCodeData(codeData);
            ExtractCodeData(Encoding.UTF8.GetString(codeData));

            string serverHash;
            if (m_CodeDataHashDict.TryGetValue(m_HeaderID, out serverHash)) {
                PlayerPrefs.SetString(SAVEDHASH_PREFSKEY + m_HeaderID, serverHash);
                PlayerPrefs.Save();
            }

            CommonCBData cbData = new CommonCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            m_CallBack(cbData);
        }
    }
}
