/*
 * Requests the manage-info code data table with protocol 1109 through CTProtocolBase.
 * IsLoadCodeData reports whether DM.CodeDataExtractor already holds the table. ReadCodeData and
 * SaveCodeData move the raw bytes through DM.Inst, and ExtractCodeData hands a JSON string to the
 * extractor. The request carries only the header ID.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    //-------------------------------------------------------------------------------------------------------------------
    [AddComponentMenu("Project/Network/Http/Protocol/ManageInfoCodeData")]
    public class ManageInfoCodeData : CTProtocolBase
    {
        public ManageInfoCodeData()
        {
            // The ID is set in the constructor, not in MakeSendingPacket, so it is already in
            // place before any override on this object runs.
            m_HeaderID = 1109;
        }

        protected override bool IsLoadCodeData
        {
            get
            {
                return DM.CodeDataExtractor.IsManageInfoDataLoad;
            }
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            return new Dictionary<string, object>() { { PROTOCOLID_KEYSTRING, m_HeaderID } };
        }

        protected override byte[] ReadCodeData()
        {
            return DM.Inst.ReadManageInfoCodeData();
        }

        protected override void SaveCodeData(byte[] codeData)
        {
            DM.Inst.SaveManageInfoCodeData(codeData);
        }

        protected override void ExtractCodeData(string jsonStr)
        {
            DM.CodeDataExtractor.ExtractManageInfoData(jsonStr);
        }
    }
}
