/*
 * Supplies the tech code table to CTProtocolBase through its hooks. The request carries only
 * protocol id 1104. The stored table bytes are read and saved through DM.Inst, and the table's
 * JSON is handed to DM.CodeDataExtractor.ExtractTechData. IsLoadCodeData reports the extractor's
 * tech-load flag.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/TechCodeData")]
    public class TechCodeData : CTProtocolBase {

        public TechCodeData() {
            // Set in the constructor: the base class looks the table's hash up by it before any
            // packet is built.
            m_HeaderID = 1104;
        }

        /// <summary>
        /// Read straight from DM.CodeDataExtractor; nothing in this class sets the flag.
        /// </summary>
        protected override bool IsLoadCodeData {
            get { return DM.CodeDataExtractor.IsTechDataLoad; }
        }

        /// <summary>
        /// Unlike the ProtocolBase requests, the id is not assigned here, because the constructor
        /// has already set it.
        /// </summary>
        protected override Dictionary<string, object> MakeSendingPacket() {
            return new Dictionary<string, object>() { { PROTOCOLID_KEYSTRING, m_HeaderID } };
        }

        protected override byte[] ReadCodeData() {
            return DM.Inst.ReadTechCodeData();
        }

        protected override void SaveCodeData(byte[] codeData) {
            DM.Inst.SaveTechCodeData(codeData);
        }

        protected override void ExtractCodeData(string jsonStr) {
            DM.CodeDataExtractor.ExtractTechData(jsonStr);
        }
    }
}
