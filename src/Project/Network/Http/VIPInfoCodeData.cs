/*
 * Supplies the VIP info code data hooks of CTProtocolBase: a loaded flag from the code data
 * extractor, reading and saving of the raw bytes through DM.Inst, and parsing of the JSON text
 * into the extractor.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/VIPInfoCodeData")]
    public class VIPInfoCodeData : CTProtocolBase
    {
        public VIPInfoCodeData() : base()
        {
            // Unlike the ProtocolBase requests, this one sets the header id in the constructor, so
            // it is in place before MakeSendingPacket or any other member runs.
            m_HeaderID = 1110; //HttpHeaderDefine.CODE_VIP_INFO;
        }

        protected override bool IsLoadCodeData
        {
            get
            {
                return DM.CodeDataExtractor.IsVIPInfoDataLoad;
            }
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            Dictionary<string, object> dataDict = new Dictionary<string, object>()
            {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
            };

            return dataDict;
        }

        protected override byte[] ReadCodeData()
        {
            return DM.Inst.ReadVIPInfoCodeData();
        }

        protected override void SaveCodeData(byte[] codeData)
        {
            DM.Inst.SaveVIPInfoCodeData(codeData);
        }

        protected override void ExtractCodeData(string jsonStr)
        {
            DM.CodeDataExtractor.ExtractVIPInfoData(jsonStr);
        }
    }
}
