/*
 * Code table protocol 1103. It gives CTProtocolBase the in-memory check, reading and saving of the
 * stored copy, and extraction, each through DM. The request itself carries only the protocol id.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/ArmUnitCodeData")]
    public class ArmUnitCodeData : CTProtocolBase {

        public ArmUnitCodeData() {
            // Set in the constructor: the base class looks the table's hash up by it before any
            // packet is built.
            m_HeaderID = 1103;
        }

        /// <summary>
        /// When this is true and the hashes match, CTProtocolBase calls back at once without
        /// reading anything or sending a request.
        /// </summary>
        protected override bool IsLoadCodeData {
            get { return DM.CodeDataExtractor.IsArmUnitDataLoad; }
        }

        protected override Dictionary<string, object> MakeSendingPacket() {
            return new Dictionary<string, object>() { { PROTOCOLID_KEYSTRING, m_HeaderID } };
        }

        protected override byte[] ReadCodeData() {
            return DM.Inst.ReadArmUnitCodeData();
        }

        protected override void SaveCodeData(byte[] codeData) {
            DM.Inst.SaveArmUnitCodeData(codeData);
        }

        protected override void ExtractCodeData(string jsonStr) {
            DM.CodeDataExtractor.ExtractArmUnitData(jsonStr);
        }
    }
}
