/*
 * Asks the server to make another guild member the master and, when the reply accepts it, updates
 * the cached guild so that member is master and the local user becomes a normal member. The caller
 * sets m_MemberUserID before sending. The same field is written into the request and read again
 * when the reply arrives, so it must not change in between.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/GuildMasterDelegate")]
    public class GuildMasterDelegate : ProtocolBase
    {
        /// <summary>
        /// User ID of the member who should become master. It is sent as "MemberUserID" and, on
        /// success, written into MyGuild.MasterUserID.
        /// </summary>
        public long m_MemberUserID = 0L;

        public GuildMasterDelegate() : base()
		{
			
		}

        /// <summary>
		/// 프로토콜 헤더와 바디를 채워서 반환하는 함수
		/// </summary>
		/// <returns></returns>
		protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = (int)PROTOCOL.CS_GUILD_MASTER_DELEGATE_REQ;

            Dictionary<string, object> pocketDict = new Dictionary<string, object>
            {
                { PROTOCOLID_KEYSTRING, m_HeaderID },                

                { "MemberUserID", m_MemberUserID },
            };

            return pocketDict;
        }

        /// <summary>
		/// 수신된 응답을 처리하기 위해서 호출이 되는 함수
		/// </summary>
		/// <param name="dataDict"></param>
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            GuildMasterDelegateCBData cbData = new GuildMasterDelegateCBData();

            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.DelegateResCode = JsonUtil.GetIntValue(dataDict, "DelegateResCode");

            // Only a DelegateResCode of 0 changes local state. Any other value leaves the cached
            // guild untouched and only reaches the callback.
            if (cbData.DelegateResCode == 0)
            {
                DM.Inst.GuildData.MyGuild.MasterUserID      = m_MemberUserID;
                DM.Inst.GuildData.MyGuild.AuthorityID       = (int)GLEnum.GuildAuthority.Normal; // 스스로 마스터는 팀원으로 할당
                // Both update calls run after the master ID and authority are assigned, so neither
                // one runs against a half-changed guild record.
                DM.Inst.GuildData.MyGuildDataUpdate();
                DM.Inst.GuildData.MyGuildAuthorityUpdate();
            }

            // The callback runs on every reply, whether or not the delegation succeeded.
            m_CallBack.Invoke(cbData);
        }
    }
}
