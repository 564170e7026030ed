/*
 * Loads event code data through CTProtocolBase, supplying only what differs for events: the load
 * flag, how cached bytes are read and saved, and how the JSON is handed to ExtractEventData.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/EventCodeData")]
    public class EventCodeData : CTProtocolBase {
        /// <summary>
        /// The header ID is set in the constructor rather than in MakeSendingPacket, so m_HeaderID
        /// holds its value from construction onward, before any method runs.
        /// </summary>
        public EventCodeData() {
            m_HeaderID = 1113;
        }
        protected override bool IsLoadCodeData {
            get {
                return DM.CodeDataExtractor.IsEventDataLoad;
            }
        }

        protected override Dictionary<string, object> MakeSendingPacket() {
            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID }
            };
        }

        protected override byte[] ReadCodeData() {
            return DM.Inst.ReadEventCodeData();
        }

        protected override void SaveCodeData(byte[] codeData) {
            DM.Inst.SaveEventCodeData(codeData);
        }

        protected override void ExtractCodeData(string jsonStr) {
            DM.CodeDataExtractor.ExtractEventData(jsonStr);
        }
    }
}
