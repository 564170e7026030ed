/*
 * Supplies the visual novel code data hooks of CTProtocolBase: a loaded flag, reading and saving
 * of the bytes through DM.Inst, and JSON extraction into the code data extractor.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/VisualNovelCodeData")]
    public class VisualNovelCodeData : CTProtocolBase
    {
        public VisualNovelCodeData() : base() {
            // The header id is fixed at construction, as in VIPInfoCodeData, so MakeSendingPacket
            // only copies it into the packet.
            m_HeaderID = 1105; //HttpHeaderDefine.CODE_VISUAL_NOVEL_DATA;
        }

        protected override bool IsLoadCodeData
        {
            get
            {
                return DM.CodeDataExtractor.IsVisualNovelDataLoad;
            }
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            Dictionary<string, object> dataDict = new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
            };

            return dataDict;
        }

        protected override byte[] ReadCodeData()
        {
            return DM.Inst.ReadVisualNovelCodeData();
        }

        protected override void SaveCodeData(byte[] codeData)
        {
            DM.Inst.SaveVisualNovelCodeData(codeData);
        }

        /// <summary>
        /// This hook receives JSON text, not the byte array that ReadCodeData and SaveCodeData
        /// handle.
        /// </summary>
        protected override void ExtractCodeData(string jsonStr)
        {
            DM.CodeDataExtractor.ExtractVisualNovelData(jsonStr);
        }
    }
}
