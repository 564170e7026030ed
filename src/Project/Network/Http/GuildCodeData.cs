/*
 * Plugs guild code data into CTProtocolBase by supplying the load-state check and the read, save
 * and extract steps. Each step forwards to DM.Inst or DM.CodeDataExtractor. The packet carries
 * only the protocol id.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildCodeData")]
    public class GuildCodeData : global::Project.Network.Http.CTProtocolBase
    {
        public GuildCodeData()
        {
            // Set in the constructor rather than in MakeSendingPacket, so the id is present before
            // any packet is built.
            this.m_HeaderID = 1111;
        }

        // 코드데이터 로드 상태
        protected override bool IsLoadCodeData { get { return DM.CodeDataExtractor.IsGuildDataLoad; } }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            var ret_dict = new Dictionary<string, object>
            {
                {PROTOCOLID_KEYSTRING, this.m_HeaderID},
            };
            return ret_dict;
        }

        // 로컬에 저장된 코드데이터 읽기
        protected override byte[] ReadCodeData()
        {
            return DM.Inst.ReadGuildCodeData();
        }

        // 코드데이터 저장
        protected override void SaveCodeData(byte[] codeData)
        {
            DM.Inst.SaveGuildCodeData(codeData);
        }

        protected override void ExtractCodeData(string jsonStr)
        {
            DM.CodeDataExtractor.ExtractGuildData(jsonStr);
        }
    }
}
