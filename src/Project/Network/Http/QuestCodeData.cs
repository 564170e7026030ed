/*
 * Handles the quest table the same way as the manage-info code data. Protocol 1106 is set in the
 * constructor. The CTProtocolBase overrides route the loaded flag, byte read and save through DM,
 * and send JSON extraction to DM.CodeDataExtractor.ExtractQuestData.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    //-------------------------------------------------------------------------------------------------------------------
    [AddComponentMenu("Project/Network/Http/Protocol/QuestCodeData")]
    public class QuestCodeData : CTProtocolBase
    {
        public QuestCodeData()
        {
            m_HeaderID = 1106;
        }

        protected override bool IsLoadCodeData
        {
            get
            {
                // The loaded flag lives in DM.CodeDataExtractor, not in this class, so every
                // instance sees the same state.
                return DM.CodeDataExtractor.IsQuestDataLoad;
            }
        }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            return new Dictionary<string, object>() { { PROTOCOLID_KEYSTRING, m_HeaderID } };
        }

        protected override byte[] ReadCodeData()
        {
            return DM.Inst.ReadQuestCodeData();
        }

        protected override void SaveCodeData(byte[] codeData)
        {
            DM.Inst.SaveQuestCodeData(codeData);
        }

        protected override void ExtractCodeData(string jsonStr)
        {
            DM.CodeDataExtractor.ExtractQuestData(jsonStr);
        }
    }
}
